/*
 * Wraps stored-procedure calls for instructor records: paged listing, name search, single lookup,
 * create, update and delete. Each method creates a new DataOperation in the inherited
 * objDataOperation field, fills the inherited objParamList with typed input parameters, runs one
 * procedure, and disposes the DataOperation in its finally block. Read methods turn the first
 * result table into InstrcutorInfo objects with ToCollection. Every method writes an entry line
 * and, on success, an exit line to a per-call StringBuilder, and that trace is logged even when
 * the call throws. The connection, parameter list and DataSet live in fields shared by all
 * methods, so calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using CylaTec.DataAccess;
using CylaTec.Model;
using CylaTec.Utility;
using DbType = CylaTec.DataAccess.DbType;
using ParameterDirection = CylaTec.DataAccess.ParameterDirection;

namespace CylaTec.BusinessLogic
{
    public class BLInstructorInfo : BLCommonBase, IDisposable
    {
        /// <summary>
        /// method to dispose object
        /// </summary>
        public void Dispose()
        {
            // Passes cleanup to the Dispose(bool) overload inherited from BLCommonBase, then
            // suppresses finalization because cleanup has already run.
            Dispose(true);
            GC.SuppressFinalize(this);
        } 
        /// <summary>
        /// method to get instructors with paging
        /// </summary>
        public List<InstrcutorInfo> GetInstrcutorsPageByPage(int pageNo = 1)
        {
            // A new DataOperation is created for each call and disposed in finally, so it never
            // outlives this method.
            objDataOperation = new DataOperation();
            List<InstrcutorInfo> obj = new List<InstrcutorInfo>();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: GetInstrcutorsPageByPage() method on BLInstructorInfo.");
                ds = new DataSet();
                objParamList = new List<CommandParameters>();
                // pageNo defaults to 1. The page size comes from Constants.PageSize, not from the
                // caller, so every page request uses the same size.
                objParamList.Add(new CommandParameters(DbType.Int32, "@PageNo", pageNo, ParameterDirection.Input, 10));
                objParamList.Add(new CommandParameters(DbType.Int32, "@SizePage", Constants.PageSize, ParameterDirection.Input, 10));
                ds = objDataOperation.ExecuteDataSet("usp_Get_InstructorsPageByPage", objParamList, null);

                // When the procedure returns no table, or a first table with no rows, the empty
                // list created above is returned instead of null. Callers can iterate the result
                // without a null check.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    obj = AppExtentions.ToCollection<InstrcutorInfo>(ds.Tables[0]);
                }

                trace.Append("Exit From:GetInstrcutorsPageByPage() method on BLInstructorInfo.");
                return obj;

            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                // Logging is done in finally, not here.
                throw;
            }
            finally
            {
                // Runs on both success and failure. After an exception the trace holds only the
                // entry line, which shows the call started but did not finish.
                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
                if (ds != null)
                {
                    // obj was filled before this block runs, so disposing the DataSet here does
                    // not change the list that is returned.
                    ds.Dispose();
                }

                objDataOperation.Dispose();
            }
        }
        /// <summary>
        /// method to delete instructor
        /// </summary>
        public void DeleteInstructorDetail(long id)
        {
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: DeleteInstructorDetail() method on BLInstructorInfo.");

                objParamList = new List<CommandParameters>();
                // The ID is the only input. The affected-row count from ExecuteNonQuery is
                // discarded, so this method does not report whether a row was actually removed.
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", id, ParameterDirection.Input, 30));
                objDataOperation.ExecuteNonQuery("usp_Delete_InstructorInfo", objParamList);

                trace.Append("Exit From:DeleteInstructorDetail() method on BLInstructorInfo.");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
                objDataOperation.Dispose();
            }
        }
        /// <summary>
        /// method to get instructors search result with paging
        /// </summary>
        public List<InstrcutorInfo> GetInstrcutorSearchResultPageByPage(string searchTerm,int pageNo = 1)
        {
            objDataOperation = new DataOperation();
            List<InstrcutorInfo> obj = new List<InstrcutorInfo>();
            StringBuilder trace = new StringBuilder();
            
            try
            {
                trace.AppendLine("Entered In: GetInstrcutorSearchResultPageByPage() method on BLInstructorInfo.");
                ds = new DataSet();
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int32, "@PageNo", pageNo, ParameterDirection.Input, 10));
                objParamList.Add(new CommandParameters(DbType.Int32, "@SizePage", Constants.PageSize, ParameterDirection.Input, 10));
                // searchTerm is sent as @Name unchanged. A null or empty term is not checked here
                // and reaches the procedure as given.
                objParamList.Add(new CommandParameters(DbType.String, "@Name", searchTerm, ParameterDirection.Input, 200));
                ds = objDataOperation.ExecuteDataSet("usp_Get_InstructorSearchResult", objParamList, null);

                // Same rule as the unfiltered listing: if nothing matches, the caller gets an
                // empty list rather than null.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    obj = AppExtentions.ToCollection<InstrcutorInfo>(ds.Tables[0]);
                }

                trace.Append("Exit From:GetInstrcutorSearchResultPageByPage() method on BLInstructorInfo.");
                return obj;

            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
                if (ds != null)
                {
                    ds.Dispose();
                }

                objDataOperation.Dispose();
            }
        }

        /// <summary>
        /// method to add new instructor
        /// </summary>
        public void AddNewInstructor(InstrcutorInfo instructor)
        {
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: AddNewInstructor() method on BLInstructorInfo.");

                objParamList = new List<CommandParameters>();
                // Only Name, Email, ContactNo and CourseID are sent. Any ID already set on
                // instructor is ignored when creating.
                objParamList.Add(new CommandParameters(DbType.String, "@Name", instructor.Name, ParameterDirection.Input, 50));
                objParamList.Add(new CommandParameters(DbType.String, "@Email", instructor.Email, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.String, "@ContactNo", instructor.ContactNo, ParameterDirection.Input, 20));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID",instructor.CourseID, ParameterDirection.Input, 30));
                // The new row's ID is neither returned nor written back into instructor.
                objDataOperation.ExecuteNonQuery("usp_Create_InstructorInfo", objParamList);

                trace.Append("Exit From:AddNewInstructor() method on BLInstructorInfo.");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
                objDataOperation.Dispose();
            }
        }

        /// <summary>
        /// method to get instructor detail
        /// </summary>
        public InstrcutorInfo GetInstructor(InstrcutorInfo instructor)
        {
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: GetInstructor() method on BLInstructorInfo.");

                objParamList = new List<CommandParameters>();
                // Only instructor.ID is read from the argument; every other property is ignored.
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", instructor.ID, ParameterDirection.Input, 30));
                ds = objDataOperation.ExecuteDataSet("usp_get_InstructorInfo", objParamList, null);
                // The parameter is reassigned, not changed, so the caller's object keeps its
                // values. The method returns the first mapped row, or the default value when the
                // table has no rows. Tables[0] is read without checking Tables.Count, so a DataSet
                // with no tables throws here.
                instructor = ds.Tables[0].ToCollection<InstrcutorInfo>().FirstOrDefault();

                trace.Append("Exit From: GetInstructor() method on BLInstructorInfo.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
                // ds is a field shared with the other read methods, hence the null check before
                // disposal.
                if (ds != null)
                {
                    ds.Dispose();
                }

                objDataOperation.Dispose();
            }
            return instructor;
        }
        /// <summary>
        /// method to update instructor detail
        /// </summary>
        public void UpdateInstructor(InstrcutorInfo instructor)
        {
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: UpdateInstructor() method on BLInstructorInfo.");

                objParamList = new List<CommandParameters>();
                // The same four fields as AddNewInstructor, plus @ID to pick the row. Callers pass
                // the whole record, because the method has no notion of which fields changed.
                objParamList.Add(new CommandParameters(DbType.String, "@Name", instructor.Name, ParameterDirection.Input, 50));
                objParamList.Add(new CommandParameters(DbType.String, "@Email", instructor.Email, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.String, "@ContactNo", instructor.ContactNo, ParameterDirection.Input, 20));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", instructor.CourseID, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", instructor.ID, ParameterDirection.Input, 30));
                objDataOperation.ExecuteNonQuery("usp_Update_InstructorInfo", objParamList);

                trace.Append("Exit From: UpdateInstructor() method on BLInstructorInfo.");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
                // The DataOperation is disposed even if the update throws, so a failed update
                // leaves no open data object behind.
                objDataOperation.Dispose();
            }
        }

    }
}

/*
 * Reads and writes hole records for courses through stored procedures: a paged hole list, lookups
 * by id or by course and hole number, a hole-number availability check, create, update and delete
 * of holes and of their image or video, a bulk upload, and two course lists. Each data method puts
 * a fresh DataOperation into the inherited objDataOperation field, fills the inherited
 * objParamList with typed CommandParameters where the procedure takes input, runs one procedure,
 * and maps result tables to models with ToCollection. A StringBuilder gathers trace lines, and
 * every finally block writes it through LogManager and disposes the DataOperation and any
 * inherited DataSet, on success or failure. Since each call creates and disposes its own
 * DataOperation, no call depends on an earlier one having run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using CylaTec.DataAccess;
using CylaTec.Model;
using CylaTec.Utility;
using DbType = CylaTec.DataAccess.DbType;
using ParameterDirection = CylaTec.DataAccess.ParameterDirection;

namespace CylaTec.BusinessLogic
{
    /// <summary>
    /// The class is disposable so callers can wrap it in a using block, but each method already
    /// disposes the DataOperation it created before returning.
    /// </summary>
    public class BLHoleInfo : BLCommonBase, IDisposable
    {
        public void Dispose()
        {
            // Cleanup is handed to the Dispose(bool) overload with true, meaning an explicit call
            // rather than finalization, and the finalizer is then suppressed because that work is
            // done.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Returns one page of holes for the course. pageNo defaults to 1 and goes to the procedure
        /// with Constants.PageSize, so page 2 asks for the second block of that many rows.
        /// </summary>
        public List<DetailedHoleInfo> GetHolesList(long courseId, int pageNo = 1)
        {
            objDataOperation = new DataOperation();
            List<DetailedHoleInfo> lstHoles = new List<DetailedHoleInfo>();
            StringBuilder _log = new StringBuilder();
            try
            {
                _log.AppendLine("Entered In: GetHolesList() method on BLHoleInfo.");
                // The inherited ds and dt fields are reset here because the finally block disposes
                // both of them.
                ds = new DataSet();
                dt = new DataTable();
                objParamList = new List<CommandParameters>();
                // The trailing numbers are parameter sizes passed to CommandParameters along with
                // the type, name, value and direction.
                objParamList.Add(new CommandParameters(DbType.Int32, "@PageNo", pageNo, ParameterDirection.Input, 10));
                objParamList.Add(new CommandParameters(DbType.Int32, "@SizePage", Constants.PageSize, ParameterDirection.Input, 10));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", courseId, ParameterDirection.Input, 30));
                ds = objDataOperation.ExecuteDataSet("usp_Get_HoleInfoPageByPage", objParamList);
                // When the procedure returns no table or an empty first table, the empty list
                // created above is returned instead of null, so callers can iterate without a
                // check.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    lstHoles = ds.Tables[0].ToCollection<DetailedHoleInfo>();
                }
                _log.Append("Exit From:GetHolesList() method on BLHoleInfo.");
                return lstHoles;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The trace is written even when the call threw; in that case it holds only the
                // entry line, which shows the method was entered but not left normally.
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                dt.Dispose();
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }





        public void DeleteImage(HoleInfo objHoleInfo, bool forVideo = false)
        {
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: DeleteImage() method on BLHoleInfo.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", objHoleInfo.ID, ParameterDirection.Input, 10));
                if (forVideo)
                {
                    objDataOperation.ExecuteNonQuery("usp_Delete_Video", objParamList);
                }
                else
                {
                    objDataOperation.ExecuteNonQuery("usp_Delete_Image", objParamList);
                }


                _log.Append("Exit From: DeleteImage() method on BLHoleInfo.");

            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                // ds is not set in this method, so the null check guards against the shared field
                // never having been assigned by an earlier call.
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }

        /// <summary>
        /// Deletes the hole row identified by objHoleInfo.ID; only that property of the passed
        /// object is read.
        /// </summary>
        public void DeleteHole(HoleInfo objHoleInfo)
        {
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: DeleteHole() method on BLHoleInfo.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int32, "@ID", objHoleInfo.ID, ParameterDirection.Input, 10));
                objDataOperation.ExecuteNonQuery("usp_Delete_HoleInfo", objParamList);


                _log.Append("Exit From:DeleteHole() method on BLHoleInfo.");

            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }
        /// <summary>
        /// Returns the active course list already shaped as SelectListItem objects, for direct use
        /// in a drop-down.
        /// </summary>
        public IEnumerable<SelectListItem> GetActiveCourses()
        {
            List<SelectListItem> lstCourses = new List<SelectListItem>();
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: GetActiveCourses() method on BLHoleInfo.");
                // Tables[0] is read without a count check, so a procedure that returns no result
                // set makes this throw instead of returning an empty list.
                lstCourses = objDataOperation.ExecuteDataSet("usp_Get_ActiveCourseSelectList").Tables[0].ToCollection<SelectListItem>();
                _log.Append("Exit From:GetActiveCourses() method on BLHoleInfo.");
                return lstCourses;
            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }
        //update hol info
        public void UpdateHoleInfo(UpdateHole objUpdateHole)
        {
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: UpdateHoleInfo() method on BLHoleInfo.");
                objParamList = new List<CommandParameters>();
                // Every column of the edited hole goes to the procedure in one call, keyed by
                // HoleId and CourseId, so the caller must fill the whole UpdateHole, not just the
                // changed fields.
                objParamList.Add(new CommandParameters(DbType.Int64, "@HoleId", objUpdateHole.HoleId, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", objUpdateHole.CourseId, ParameterDirection.Input, 30));
                // The target names, ids and coordinates each travel as a single string of up to
                // 1000 characters rather than as separate rows.
                objParamList.Add(new CommandParameters(DbType.String, "@TargetNames", objUpdateHole.TargetNames, ParameterDirection.Input, 1000));
                objParamList.Add(new CommandParameters(DbType.String, "@TargetIds", objUpdateHole.TargetIds, ParameterDirection.Input, 1000));
                objParamList.Add(new CommandParameters(DbType.String, "@TargetLongitude", objUpdateHole.TargetLongitude, ParameterDirection.Input, 1000));
                objParamList.Add(new CommandParameters(DbType.String, "@TargetLatitude", objUpdateHole.TargetLatitude, ParameterDirection.Input, 1000));
                objParamList.Add(new CommandParameters(DbType.String, "@ImageUrl", objUpdateHole.ImageUrl, ParameterDirection.Input, 200));
                objParamList.Add(new CommandParameters(DbType.Int32, "@Par", objUpdateHole.Par, ParameterDirection.Input, 10));
                objParamList.Add(new CommandParameters(DbType.Decimal, "@Longitude", objUpdateHole.Longitude, ParameterDirection.Input, 15));
                objParamList.Add(new CommandParameters(DbType.Decimal, "@Latitude", objUpdateHole.Latitude, ParameterDirection.Input, 15));
                objParamList.Add(new CommandParameters(DbType.Int64, "@ModifiedBy", objUpdateHole.ModifiedBy, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Int32, "@Yardage", objUpdateHole.Yardage, ParameterDirection.Input, 8));
                objParamList.Add(new CommandParameters(DbType.Int32, "@Handicamp", objUpdateHole.Handicamp, ParameterDirection.Input, 8));
                // The description is sent with a very large size so long text is not cut off on
                // the way to the procedure.
                objParamList.Add(new CommandParameters(DbType.String, "@TextDesc", objUpdateHole.TextDesc, ParameterDirection.Input, 5000000));
                objParamList.Add(new CommandParameters(DbType.String, "@VideoUrl", objUpdateHole.VideoUrl, ParameterDirection.Input, 200));

                objDataOperation.ExecuteNonQuery("usp_Update_HoleInfo", objParamList);


                _log.Append("Exit From:UpdateHoleInfo() method on BLHoleInfo.");

            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }

        /// <summary>
        /// Only objHoleInfo.ID is read. The method returns a new object from the first row and
        /// leaves the caller's instance unchanged, because reassigning the parameter does not
        /// change the caller's reference.
        /// </summary>
        public HoleInfo GetHoleById(HoleInfo objHoleInfo)
        {
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: GetHoleById() method on BLHoleInfo.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", objHoleInfo.ID, ParameterDirection.Input, 30));
                // FirstOrDefault yields null when no row matches the ID, so callers must handle a
                // null result.
                objHoleInfo = objDataOperation.ExecuteDataSet("usp_Get_HoleById", objParamList).Tables[0].ToCollection<HoleInfo>().FirstOrDefault();
                _log.Append("Exit From:GetHoleById() method on BLHoleInfo.");
                return objHoleInfo;
            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }
        //get hole by hole no
        public HoleInfo GetHoleByCourseIdAndHoleNo(HoleInfo objHoleInfo)
        {
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: GetHoleByCourseIdAndHoleNo() method on BLHoleInfo.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", objHoleInfo.Course_ID, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Int32, "@HoleNo", objHoleInfo.HoleNo, ParameterDirection.Input, 9));
                objHoleInfo = objDataOperation.ExecuteDataSet("usp_Get_HoleByCourseIdAndHoleNo", objParamList).Tables[0].ToCollection<HoleInfo>().FirstOrDefault();
                _log.Append("Exit From:GetHoleByCourseIdAndHoleNo() method on BLHoleInfo.");
                return objHoleInfo;
            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }
        /// <summary>
        /// Asks the procedure whether holeNo is free or taken within courseId, for checking a hole
        /// number before CreateNewHole inserts it.
        /// </summary>
        public bool CheckHoleAvailability(long courseId, int holeNo)
        {
            bool result = false;
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: CheckHoleAvailability() method on BLHoleInfo.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", courseId, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Int32, "@HoleNo", holeNo, ParameterDirection.Input, 9));
                // The unboxing cast needs the first column of the first row to come back as a bit
                // value. A null result throws NullReferenceException and DBNull throws
                // InvalidCastException, so the procedure must always select a value.
                result = (bool)objDataOperation.ExecuteScalar("usp_Check_AvailabilityHoleNoForCourse", objParamList);
                _log.Append("Exit From:CheckHoleAvailability() method on BLHoleInfo.");
                return result;
            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }

        /// <summary>
        /// Inserts a hole and returns the new key that the procedure selects as its scalar result.
        /// </summary>
        public long CreateNewHole(CreateHoleInfo objHole)
        {
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: CreateNewHole() method on BLHoleInfo.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", objHole.CourseId, ParameterDirection.Input, 30));

                objParamList.Add(new CommandParameters(DbType.String, "@TargetNames", objHole.TargetNames, ParameterDirection.Input, 2000));
                // Target coordinate strings here are sized 2000, while UpdateHoleInfo sizes the
                // same kind of values at 1000.
                objParamList.Add(new CommandParameters(DbType.String, "@TargetLongitude", objHole.TargetLongitudes, ParameterDirection.Input, 2000));
                objParamList.Add(new CommandParameters(DbType.String, "@TargetLatitude", objHole.TargetLatitudes, ParameterDirection.Input, 2000));
                objParamList.Add(new CommandParameters(DbType.String, "@ImageUrl", objHole.ImageUrl, ParameterDirection.Input, 200));
                objParamList.Add(new CommandParameters(DbType.String, "@VideoUrl", objHole.VideoUrl, ParameterDirection.Input, 200));
                objParamList.Add(new CommandParameters(DbType.Int32, "@Par", objHole.Par, ParameterDirection.Input, 9));
                objParamList.Add(new CommandParameters(DbType.Decimal, "@Longitude", objHole.Longitude, ParameterDirection.Input, 20));
                objParamList.Add(new CommandParameters(DbType.Decimal, "@Latitude", objHole.Latitude, ParameterDirection.Input, 20));
                objParamList.Add(new CommandParameters(DbType.Int64, "@ModifiedBy", objHole.ModifiedBy, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Decimal, "@Yardage", objHole.Yardage, ParameterDirection.Input, 20));
                objParamList.Add(new CommandParameters(DbType.Int32, "@HoleNo", objHole.HoleNo, ParameterDirection.Input, 9));
                objParamList.Add(new CommandParameters(DbType.Int32, "@Handicamp", objHole.Handicamp, ParameterDirection.Input, 9));
                objParamList.Add(new CommandParameters(DbType.String, "@TextDesc", objHole.TextDesc, ParameterDirection.Input, 5000000));

                // The (long) cast unboxes, so it succeeds only if the scalar is a boxed Int64. An
                // int or decimal identity value from the procedure would throw
                // InvalidCastException even though the number fits.
                return (long)objDataOperation.ExecuteScalar("usp_Create_HoleInfo", objParamList);
            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }
        //get courses for hole configuration
        public List<CourseDetailForDdl> GetActiveCoursesList()
        {
            List<CourseDetailForDdl> lstCourses = new List<CourseDetailForDdl>();
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: GetActiveCourses() method on BLHoleInfo.");
                // As in GetActiveCourses, the first table is indexed directly, so a missing result
                // set throws rather than giving an empty list.
                lstCourses = objDataOperation.ExecuteDataSet("usp_Get_ActiveCourses").Tables[0].ToCollection<CourseDetailForDdl>();
                _log.Append("Exit From:GetActiveCourses() method on BLHoleInfo.");
                return lstCourses;
            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }

        //upload hole info 
        public void UploadHoleInfo(DataTable holeInfoList, long createdBy)
        {
            objDataOperation = new DataOperation();
            StringBuilder _log = new StringBuilder();

            try
            {
                _log.AppendLine("Entered In: UploadHoleInfo() method on BLHoleInfo.");
                objParamList = new List<CommandParameters>();

                // The DataTable itself is the value, declared as DbType.Xml under the name
                // @JsonUploadHole; how it is serialized is decided by DataOperation, so the
                // table's columns must match what usp_Upload_HoleInfo expects.
                objParamList.Add(new CommandParameters(DbType.Xml, "@JsonUploadHole", holeInfoList, ParameterDirection.Input, 10));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CreatedBy", createdBy, ParameterDirection.Input, 30));
                // This call uses ExecuteSqlNonQuery instead of the ExecuteNonQuery used by the
                // other write methods.
                objDataOperation.ExecuteSqlNonQuery("usp_Upload_HoleInfo", objParamList);
                _log.Append("Exit From: UploadHoleInfo() method on BLHoleInfo.");
            }
            catch
            {
                throw;
            }
            finally
            {
                // As in every method, the finally block logs the trace and disposes the
                // DataOperation whether the upload succeeded or threw.
                LogManager.LogManagerInstanse.WriteTraceLog(_log);
                _log = null;
                if (ds != null)
                {
                    ds.Dispose();
                }
                objDataOperation.Dispose();
            }
        }
    }
}

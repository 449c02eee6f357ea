/*
 * Serves three admin requests, a paged course list, a paged course search and a login check. Each
 * builds a new DataOperation and parameter list in the inherited fields, runs one stored procedure
 * through ExecuteDataSet and maps the first result table to model objects with ToCollection. Every
 * method records an entry line, and an exit line only on success, in a StringBuilder that its
 * finally block sends to the trace log. Dispose forwards to the inherited Dispose(bool), which
 * releases whatever the shared dt, ds and objDataOperation fields still hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CylaTec.DataAccess;
using CylaTec.Model;
using CylaTec.Utility;

namespace CylaTec.BusinessLogic
{
    /// <summary>
    /// All methods write to the same inherited fields, so two calls running at once on one instance
    /// would overwrite each other's DataSet, DataTable and DataOperation.
    /// </summary>
    public class BLAdminInfo : BLCommonBase, IDisposable
    {
        #region Public Function


        /// <summary>
        /// It is used Dispose the unmanaged object
        /// </summary>
        public void Dispose()
        {
            // Passing true makes BLCommonBase dispose each of dt, ds and objDataOperation that is
            // not null, and SuppressFinalize then skips finalization of this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// To get all courses of databases page by page
        /// </summary>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public List<CourseInfo> GetCoursesPageByPage(int pageNo = 1)
        {
            objDataOperation = new DataOperation();
            List<CourseInfo> lstCourseInfo = new List<CourseInfo>();
            StringBuilder sbuilder = new StringBuilder();

            try
            {
                sbuilder.AppendLine("Entered In: GetCoursesPageByPage() method on BLAdminInfo.");
                ds = new System.Data.DataSet();
                dt = new System.Data.DataTable();

                objParamList = new List<CommandParameters>();
                // The page number and Constants.PageSize go to the procedure unchecked, so a
                // pageNo of 0 or below reaches usp_Get_CoursesPageByPage as given, and the
                // procedure decides which rows form the page.
                objParamList.Add(new CommandParameters(DbType.Int32, "@PageNo", pageNo, ParameterDirection.Input, 10));
                objParamList.Add(new CommandParameters(DbType.Int32, "@SizePage", Constants.PageSize, ParameterDirection.Input, 10));

                ds = objDataOperation.ExecuteDataSet("usp_Get_CoursesPageByPage", objParamList);
                // An empty table or a set with no tables leaves lstCourseInfo as the empty list
                // created above, so callers get an empty list rather than null.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    lstCourseInfo = ds.Tables[0].ToCollection<CourseInfo>();        
                }

                // This is only reached on success, so when the procedure throws, the log written
                // in finally holds just the entry line.
                sbuilder.Append("Exit From:GetCoursesPageByPage() method on BLAdminInfo.");
                return lstCourseInfo;
            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
                // Releases the DataTable, DataSet and DataOperation that this call created, so
                // they are not held until Dispose.
                dt.Dispose();

                if (ds != null)
                {
                    ds.Dispose();
                }

                objDataOperation.Dispose();
            }
        }

        /// <summary>
        /// To search courses page by page
        /// </summary>
        /// <param name="seacrhTerm"></param>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public List<CourseInfo> GetCourseSearchResult(string seacrhTerm, int pageNo = 1)
        {
            objDataOperation = new DataOperation();
            List<CourseInfo> lstCourseInfo = new List<CourseInfo>();
            StringBuilder sbuilder = new StringBuilder();

            try
            {
                sbuilder.AppendLine("Entered In: GetCourseSearchResult() method on BLAdminInfo.");
                ds = new System.Data.DataSet();
                dt = new System.Data.DataTable();

                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.String, "@SeacrhTerm", seacrhTerm, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.Int32, "@PageNo", pageNo, ParameterDirection.Input, 8));
                objParamList.Add(new CommandParameters(DbType.Int32, "@SizePage", Constants.PageSize, ParameterDirection.Input, 8));

                ds = objDataOperation.ExecuteDataSet("usp_Get_CourseSearchResult", objParamList);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    lstCourseInfo = ds.Tables[0].ToCollection<CourseInfo>();            
                }

                sbuilder.Append("Exit From:GetCourseSearchResult() method on BLAdminInfo.");
                return lstCourseInfo;
            }
            catch
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
                dt.Dispose();

                if (ds != null)
                {
                    ds.Dispose();
                }

                objDataOperation.Dispose();
            }
        }

        /// <summary>
        /// To validate login from.
        /// </summary>
        /// <param name="objAdminInfo"></param>
        /// <returns></returns>
        public AdminInfo Login(AdminInfo objAdminInfo)
        {
            objDataOperation = new DataOperation();
            StringBuilder sbuilder = new StringBuilder();
             
            try
            {
                sbuilder.AppendLine("Entered In: Login() method on BLAdminInfo.");
                ds = new System.Data.DataSet();

                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.String, "@Email", objAdminInfo.Email, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.String, "@Password", objAdminInfo.Password, ParameterDirection.Input, 100));

                ds = objDataOperation.ExecuteDataSet("usp_Login", objParamList);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // When a row comes back, objAdminInfo is replaced by the first mapped
                    // AdminInfo. Otherwise the argument itself is returned unchanged, so a
                    // non-null result alone does not show that the credentials matched.
                    objAdminInfo = ds.Tables[0].ToCollection<AdminInfo>().FirstOrDefault();           
                }

                sbuilder.Append("Exit From:Login() method on BLAdminInfo.");
                return objAdminInfo;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Unlike the course methods, this finally block disposes neither ds nor the
                // DataOperation, so both stay in the inherited fields until Dispose.
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
        }

        #endregion        
    }
}

/*
 * Wraps the stored procedures for golf courses: a duplicate check on name and address, insert,
 * update, delete, lookups by ID or by URL, and reads of course detail and tee boxes. Every method
 * follows the same sequence. It creates a new DataOperation, builds a new parameter list in the
 * inherited fields objDataOperation and objParamList, runs one named procedure, and for reads maps
 * rows of the first result table to model objects with ToCollection. A StringBuilder gathers entry
 * and exit trace lines, which the finally block hands to LogManager whether the call succeeds or
 * throws. Because the fields are shared rather than local, each call replaces whatever the
 * previous call on this object left there.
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
    /// Gets objDataOperation, objParamList and the Dispose(bool) overload by inheritance, since
    /// none of them is declared here.
    /// </summary>
    public class BLCourseInfo : BLCommonBase, IDisposable
    {
        /// <summary>
        /// Passes true to the inherited Dispose(bool), then tells the runtime to skip this object's
        /// finalizer so cleanup is not repeated later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }
        /// <summary>
        /// This method check if the courese name with address is presenet or not.
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        public bool CheckCourseAvailability(CourseInfo course)
        {
            // The false start value is never returned as it stands: either the scalar overwrites
            // it or the call throws before the return.
            bool isExists = false;
            // A new DataOperation is created on every call and stored in the inherited field,
            // replacing the one from any earlier call.
            objDataOperation = new DataOperation();
            // Collects the entry line now and the exit line only if the procedure call returns, so
            // a failed call logs just the entry.
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: CheckCourseAvailability() method on BLCourseInfo.");
                objParamList = new List<CommandParameters>();
                // The name is sent as a string of up to 100 characters and the address up to the
                // 250 that AddNewCourse allows for it.
                objParamList.Add(new CommandParameters(DbType.String, "@Name", course.Name, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.String, "@Address", course.Address, ParameterDirection.Input, 250));
                // The unboxing cast needs the scalar to be a boxed Boolean; an integer, null or
                // DBNull result would throw here instead of giving false.
                isExists = (bool)objDataOperation.ExecuteScalar("usp_Check_AvailabilityForCourse", objParamList);
                objStringBuilder.Append("Exit From:Login() method on BLCourseInfo.");
            }
            catch (Exception)
            {
                // Rethrows the same exception with its stack trace intact; the finally block below
                // still runs first.
                throw;
            }
            finally
            {
                // Runs on success and on failure, so every call leaves at least its entry line in
                // the trace log.
                LogManager.LogManagerInstanse.WriteTraceLog(objStringBuilder);
                objStringBuilder = null;
            }
            return isExists;
        }
        /// <summary>
        /// This method is used for adding new course.
        /// </summary>
        /// <param name="course"></param>
        /// <param name="teeboxData"></param>
        public void AddNewCourse(CourseInfo course,string teeboxData)
        {
            // Same per-call setup as the other methods; nothing here checks for a duplicate, so
            // callers use CheckCourseAvailability first if they need that.
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {

                objStringBuilder.AppendLine("Entered In: AddNewCourse() method on BLCourseInfo.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.String, "@Name", course.Name, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.String, "@HeaderColor", course.HeaderColor, ParameterDirection.Input, 7));
                objParamList.Add(new CommandParameters(DbType.String, "@Address", course.Address, ParameterDirection.Input, 250));
                // CreatedBy goes as a 64-bit integer, matching the user ID type, while its final
                // size argument is 100.
                objParamList.Add(new CommandParameters(DbType.Int64, "@CreatedBy", course.CreatedBy, ParameterDirection.Input, 100));
                // HoleCount is sent as a 16-bit integer, so it must fit within the Int16 range.
                objParamList.Add(new CommandParameters(DbType.Int16, "@HoleCount", course.HoleCount, ParameterDirection.Input, 5));
                objParamList.Add(new CommandParameters(DbType.String, "@UniqueURL", course.UniqueURL, ParameterDirection.Input, 250));
                // The tee box data arrives already serialized by the caller and is passed through
                // unchanged as one string parameter.
                objParamList.Add(new CommandParameters(DbType.String, "@TeeBoxData", teeboxData, ParameterDirection.Input, 10000));
                // Returns no value, so the caller does not get the new course's ID from this
                // method; GetCourseIdByUrl can find it afterwards by its URL.
                objDataOperation.ExecuteNonQuery("usp_Add_CourseInfo", objParamList);
                objStringBuilder.Append("Exit From:AddNewCourse() method on BLCourseInfo.");
               
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(objStringBuilder);
                objStringBuilder = null;

            }
        }
        /// <summary>
        /// This method is used to Get course detail
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        public List<CourseDetail> GetCourseDetail(CourseInfo course)
        {
            // Replaced by the mapped list on success; the empty list is never returned if the
            // procedure call fails, because the exception propagates.
            List<CourseDetail> result = new List<CourseDetail>();
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: GetCourseDetail() method on BLCourseInfo.");
                objParamList = new List<CommandParameters>();
                // Only course.ID is read; the other properties of the passed object are ignored.
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", course.ID, ParameterDirection.Input, 30));
                // Only Tables[0] is mapped; any further result sets the procedure returns are
                // dropped.
                result = objDataOperation.ExecuteDataSet("usp_Get_CourseInfoDetail", objParamList).Tables[0].ToCollection<CourseDetail>();
                objStringBuilder.Append("Exit From:GetCourseDetail() method on BLCourseInfo.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(objStringBuilder);
                objStringBuilder = null;
            }
            return result;
        }
        /// <summary>
        ///   This method is used to Delete course.
        /// </summary>
        /// <param name="course"></param>
        public void DeleteCourse(CourseInfo course)
        {
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {

                objStringBuilder.AppendLine("Entered In: DeleteCourse() method on BLCourseInfo.");
                objParamList = new List<CommandParameters>();
                // Deletion is keyed only on course.ID.
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", course.ID, ParameterDirection.Input, 30));
                objDataOperation.ExecuteNonQuery("usp_Delete_CourseInfo", objParamList);
                objStringBuilder.Append("Exit From:DeleteCourse() method on BLCourseInfo.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(objStringBuilder);
                objStringBuilder = null;

            }
        }
        /// <summary>
        /// This method is used to Get course by Id.
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        public CourseInfo GetCourseById(CourseInfo course)
        {
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {

                objStringBuilder.AppendLine("Entered In: GetCourseById() method on BLCourseInfo.");
                objParamList = new List<CommandParameters>();
                // This procedure takes its key as @ID, not @CourseId as in the detail, update and
                // delete calls.
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", course.ID, ParameterDirection.Input, 30));
                // Reassigns the parameter rather than filling the caller's object. FirstOrDefault
                // gives null when no row matches and keeps only the first row when several do.
                course = objDataOperation.ExecuteDataSet("usp_Get_CoursesById", objParamList).Tables[0].ToCollection<CourseInfo>().FirstOrDefault();
                objStringBuilder.Append("Exit From:GetCourseById() method on BLCourseInfo.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(objStringBuilder);
                objStringBuilder = null;
            }
            return course;
        }
        /// <summary>
        /// Thid method is used to Update course.
        /// </summary>
        /// <param name="course"></param>
        /// <param name="teeData"></param>
        public  void UpdateCourse(CourseInfo course,string teeData)
        {
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {

                objStringBuilder.AppendLine("Entered In: UpdateCourse() method on BLCourseInfo.");
                objParamList = new List<CommandParameters>();
                // course.ID selects the row to change, and the remaining properties supply its new
                // values.
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", course.ID, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.String, "@Name", course.Name, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.String, "@Address", course.Address, ParameterDirection.Input, 250));
                // The model's HeaderColor is sent under the parameter name @BgColor here, while
                // AddNewCourse sends it as @HeaderColor.
                objParamList.Add(new CommandParameters(DbType.String, "@BgColor", course.HeaderColor, ParameterDirection.Input, 7));
                objParamList.Add(new CommandParameters(DbType.Int16, "@HoleCount", course.HoleCount, ParameterDirection.Input, 5));
                objParamList.Add(new CommandParameters(DbType.String, "@UniqueURL", course.UniqueURL, ParameterDirection.Input, 250));
                // As in AddNewCourse, the tee box set is replaced from one caller-built string
                // rather than updated row by row.
                objParamList.Add(new CommandParameters(DbType.String, "@TeeBoxData", teeData, ParameterDirection.Input, 10000));
                objDataOperation.ExecuteNonQuery("usp_Update_CourseInfo", objParamList);
                objStringBuilder.Append("Exit From:UpdateCourse() method on BLCourseInfo.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(objStringBuilder);
                objStringBuilder = null;
            }
        }
        /// <summary>
        /// This method is used to Get course id by url.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public long GetCourseIdByUrl(string url)
        {
            // Stays 0 only if the call throws, which never reaches the return; otherwise the
            // null-coalescing line below sets it.
            long result = 0;
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: GetCourseIdByUrl() method on BLCourseInfo.");
                objParamList = new List<CommandParameters>();
                // The URL is passed exactly as given, with no trimming or case change in this
                // method.
                objParamList.Add(new CommandParameters(DbType.String, "@URL", url, ParameterDirection.Input, 100));
                // The procedure returns a bigint. A null or DBNull result, as for an unknown
                // address, gives 0.
                result = (objDataOperation.ExecuteScalar("usp_Get_CourseIdByUrl", objParamList) as long?) ?? 0;
                // Only an Int64 boxed value passes the as long? test above, so a result of any
                // other numeric type also yields 0.
                objStringBuilder.AppendLine("Exit From:GetCourseIdByUrl() method on BLCourseInfo.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(objStringBuilder);
                objStringBuilder = null;   
            }
            return result;
        }
        /// <summary>
        ///   This method is used to Get list of teeboxes by course id.
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public List<TeeboxInfo> GetTeeboxesByCourseId(long courseId)
        {
            List<TeeboxInfo> result = new List<TeeboxInfo>();
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: GetTeeboxesByCourseId() method on BLCourseInfo.");
                objParamList = new List<CommandParameters>();
                // courseId is typically the value GetCourseIdByUrl returns. A 0 from there is
                // still sent and left to the procedure.
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", courseId, ParameterDirection.Input, 30));
                // Reads the tee boxes back as separate TeeboxInfo rows, although AddNewCourse and
                // UpdateCourse send them as one string.
                result = objDataOperation.ExecuteDataSet("usp_Get_TeeboxesByCourseId", objParamList).Tables[0].ToCollection<TeeboxInfo>();
                objStringBuilder.Append("Exit From: GetTeeboxesByCourseId() method on BLCourseInfo.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(objStringBuilder);
                objStringBuilder = null;
            }
            return result;
        }
    }
}

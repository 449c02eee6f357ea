/*
 * Wraps the stored procedures for food and beverage entries attached to a course: a paged listing,
 * a single read, insert, update and delete. Each method creates a new DataOperation and parameter
 * list in the fields inherited from BLCommonBase, runs one procedure and, for reads, maps the
 * first result table to FoodBeverageInfo objects. Entry and exit lines go to a StringBuilder that
 * the finally block writes to the trace log on success and on failure. Exceptions are rethrown
 * unchanged. AddFoodAndBeverageOrder returns the new row's ID, which GetFoodAndBeverageOrder and
 * the update and delete methods then take as their key.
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
    /// Relies on the inherited objDataOperation, objParamList and Dispose(bool), none of which is
    /// declared here.
    /// </summary>
    public class BLFoodBeverage : BLCommonBase, IDisposable
    {
        /// <summary>
        /// Calls the inherited Dispose(bool) with true and then suppresses finalization, so the
        /// finalizer does not clean up a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Every argument is optional. A call with none sends page 1, course ID 0 and an empty
        /// title, and the procedure decides how those values filter the rows.
        /// </summary>
        public List<FoodBeverageInfo> GetAllFoodAndBeverageOrder(int pageNo = 1, long courseId = 0, string title = "")
        {
            List<FoodBeverageInfo> result = new List<FoodBeverageInfo>();
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: GetAllFoodAndBeverageOrder() method on BLFoodBeverage.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int32, "@PageNo", pageNo, ParameterDirection.Input, 9));
                // The page size is not a parameter here but always comes from Constants.PageSize,
                // so every caller gets the same page length.
                objParamList.Add(new CommandParameters(DbType.Int32, "@SizePage", Constants.PageSize, ParameterDirection.Input, 9));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", courseId, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.String, "@Title", title, ParameterDirection.Input, 500));

                // Only the first result table is mapped, which holds the requested page rather
                // than the full set of rows.
                result = objDataOperation.ExecuteDataSet("usp_Get_FoodAndBeveragePageByPage", objParamList).Tables[0].ToCollection<FoodBeverageInfo>();
                objStringBuilder.Append("Exit From:GetAllFoodAndBeverageOrder() method on BLFoodBeverage.");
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
        /// This method is used to delete food and beverage.
        /// </summary>
        /// <param name="id"></param>
        public void DeleteFoodAndBeverageOrder(long id)
        {
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: DeleteFoodAndBeverageOrder() method on BLFoodBeverage.");
                objParamList = new List<CommandParameters>();
                // Deletion is keyed only on the row ID, with no course ID or user sent along.
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", id, ParameterDirection.Input, 30));
                objDataOperation.ExecuteNonQuery("usp_Delete_FoodAndBeverageInfo", objParamList);
                objStringBuilder.Append("Exit From: DeleteFoodAndBeverageOrder() method on BLFoodBeverage.");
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
        /// This method is used to Get food and beverage for editing.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public FoodBeverageInfo GetFoodAndBeverageOrder(long id)
        {
            // This new object never reaches the caller: it is replaced by the mapped row, or by
            // null when the ID matches no row.
            FoodBeverageInfo result = new FoodBeverageInfo();
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: GetFoodAndBeverageOrder() method on BLFoodBeverage.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", id, ParameterDirection.Input, 30));
                // FirstOrDefault keeps the first matching row and gives null for an unknown ID, so
                // callers must check for null.
                result = objDataOperation.ExecuteDataSet("usp_Get_FoodAndBeverage", objParamList).Tables[0].ToCollection<FoodBeverageInfo>().FirstOrDefault();
                objStringBuilder.Append("Exit From: GetFoodAndBeverageOrder() method on BLFoodBeverage.");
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
        /// This method is used to Add food and beverage.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public long AddFoodAndBeverageOrder(FoodBeverageInfo obj)
        {
            // Stays 0 only if the call throws, and in that case it is never returned.
            long returnId = 0;
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: AddFoodAndBeverageOrder() method on BLFoodBeverage.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.String, "@Title", obj.Title, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CreatedBy", obj.CreatedBy, ParameterDirection.Input, 30));
                // The HTML body goes as DbType.Text with the largest size argument of any
                // parameter here.
                objParamList.Add(new CommandParameters(DbType.Text, "@RawHtml", obj.RawHtml, ParameterDirection.Input, 10000));
                // UploadPath is sent only on insert; UpdateFoodAndBeverageOrder does not pass it,
                // so an update cannot change it.
                objParamList.Add(new CommandParameters(DbType.String, "@UploadPath", obj.UploadPath, ParameterDirection.Input, 200));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", obj.CourseID, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.String, "@WhenToShow", obj.WhenToShow, ParameterDirection.Input, 200));
                // The unboxing cast requires the scalar to be a boxed Int64, so the procedure must
                // return a bigint ID; null, DBNull or another numeric type would throw.
                returnId = (long)objDataOperation.ExecuteScalar("usp_Add_FoodAndBeverage", objParamList);
                objStringBuilder.Append("Exit From: AddFoodAndBeverageOrder() method on BLFoodBeverage.");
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
            return returnId;
        }
        /// <summary>
        /// This method is used to Update food and beverage.
        /// </summary>
        /// <param name="obj"></param>
        public void UpdateFoodAndBeverageOrder(FoodBeverageInfo obj)
        {
            objDataOperation = new DataOperation();
            StringBuilder objStringBuilder = new StringBuilder();
            try
            {
                objStringBuilder.AppendLine("Entered In: UpdateFoodAndBeverageOrder() method on BLFoodBeverage.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.String, "@Title", obj.Title, ParameterDirection.Input, 100));
                // Records the editing user as ModifiedBy, where the insert uses CreatedBy.
                objParamList.Add(new CommandParameters(DbType.Int64, "@ModifiedBy", obj.ModifiedBy, ParameterDirection.Input, 30));
                // obj.ID selects the row to change, and the other properties supply its new
                // values.
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", obj.ID, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Text, "@RawHtml", obj.RawHtml, ParameterDirection.Input, 10000));
                objParamList.Add(new CommandParameters(DbType.String, "@WhenToShow", obj.WhenToShow, ParameterDirection.Input, 200));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", obj.CourseID, ParameterDirection.Input, 30));
                // Returns nothing, so the caller cannot tell from this method whether any row
                // matched obj.ID.
                objDataOperation.ExecuteNonQuery("usp_Update_FoodAndBeverage", objParamList);
                objStringBuilder.Append("Exit From: UpdateFoodAndBeverageOrder() method on BLFoodBeverage.");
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
    }
}

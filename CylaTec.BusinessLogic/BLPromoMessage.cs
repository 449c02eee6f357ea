/*
 * Provides paged listing, single lookup, create, update and delete for promo messages by mapping
 * FlashMessageInfo properties onto stored-procedure parameters. Every method follows one pattern:
 * assign a new DataOperation to the inherited objDataOperation field, rebuild the inherited
 * objParamList, run a single procedure, and write the per-call trace to the log in finally whether
 * or not the call threw. Read methods turn the first result table into FlashMessageInfo objects
 * with ToCollection. They use the returned DataSet inline and do not store it in a field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CylaTec.DataAccess;
using CylaTec.Model;
using CylaTec.Utility;
using DbType = CylaTec.DataAccess.DbType;
using ParameterDirection = CylaTec.DataAccess.ParameterDirection;

namespace CylaTec.BusinessLogic
{

    public class BLPromoMessage : BLCommonBase, IDisposable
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
        /// method to get all promo messages
        /// </summary>
        public List<FlashMessageInfo> GetAllPromoMessages(int pageNo = 1, long courseId = 0 ,string title = "")
        {
            // Starts empty, but the assignment inside try replaces it with whatever ToCollection
            // returns.
            List<FlashMessageInfo> lstPromoMessages = new List<FlashMessageInfo>();
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: GetAllPromoMessages() method on BLPromoMessage.");
                
                objParamList = new List<CommandParameters>();
                // The page number and the fixed Constants.PageSize pick the page. courseId
                // defaults to 0 and title to an empty string; these defaults are passed to the
                // procedure as they are, so the procedure decides how they filter.
                objParamList.Add(new CommandParameters(DbType.Int32, "@PageNo", pageNo, ParameterDirection.Input, 9));
                objParamList.Add(new CommandParameters(DbType.Int32, "@SizePage", Constants.PageSize, ParameterDirection.Input, 9));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseId", courseId, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.String, "@Title", title, ParameterDirection.Input, 500));
                // Tables[0] is read without checking Tables.Count, so a result with no tables
                // throws here instead of giving an empty list.
                lstPromoMessages = objDataOperation.ExecuteDataSet("usp_Get_PromoMessagesPageByPage", objParamList, null).Tables[0].ToCollection<FlashMessageInfo>();

                trace.Append("Exit From:GetAllPromoMessages() method on BLPromoMessage.");

            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
            finally
            {

                // The trace is logged on both paths. A failed call leaves only the entry line in
                // the log.
                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
            }
            return lstPromoMessages;
        }
        /// <summary>
        /// method to Delete PromoMessage
        /// </summary>
        public void DeletePromoMessage(long id)
        {
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: DeletePromoMessage() method on BLPromoMessage.");

                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", id, ParameterDirection.Input, 30));
                // The affected-row count is discarded, so deleting an unknown ID raises nothing
                // from this method.
                objDataOperation.ExecuteNonQuery("usp_Delete_PromoMessage", objParamList);

                trace.Append("Exit From: DeletePromoMessage() method on BLPromoMessage.");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
            }
        }

        /// <summary>
        /// method to get PromoMessage detail
        /// </summary>
        public FlashMessageInfo GetPromoMessage(long id)
        {
            // This new instance is never returned. On success FirstOrDefault replaces it, and on
            // failure the exception propagates. A missing row therefore gives the default value,
            // not an empty object.
            FlashMessageInfo obj = new FlashMessageInfo();
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: GetPromoMessage() method on BLPromoMessage.");
                
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", id, ParameterDirection.Input, 30));
                // Only the first row is used; any further rows in the table are ignored.
                obj = objDataOperation.ExecuteDataSet("usp_Get_PromoMessage", objParamList, null).Tables[0].ToCollection<FlashMessageInfo>().FirstOrDefault();

                trace.Append("Exit From: GetPromoMessage() method on BLPromoMessage.");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
            }
            return obj;
        }

        /// <summary>
        /// method to Add PromoMessage
        /// </summary>
        public void AddPromoMessage(FlashMessageInfo obj)
        {
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: AddPromoMessage() method on BLPromoMessage.");

                objParamList = new List<CommandParameters>();
                // The caller must supply CreatedBy, because the method does not set it. RawHtml is
                // sent as DbType.Text with size 10000, while Title is declared with size 100.
                objParamList.Add(new CommandParameters(DbType.String, "@Title", obj.Title, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CreatedBy", obj.CreatedBy, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Text, "@RawHtml", obj.RawHtml, ParameterDirection.Input, 10000));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", obj.CourseID, ParameterDirection.Input, 30));
                // No ID comes back, so this method gives callers no way to learn the new record's
                // ID.
                objDataOperation.ExecuteNonQuery("usp_Add_PromoMessage", objParamList);

                trace.Append("Exit From: AddPromoMessage() method on BLPromoMessage.");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
            }
        }


        /// <summary>
        /// method to Update PromoMessage
        /// </summary>
        public void UpdatePromoMessage(FlashMessageInfo obj)
        {
            objDataOperation = new DataOperation();
            StringBuilder trace = new StringBuilder();

            try
            {
                trace.AppendLine("Entered In: UpdatePromoMessage() method on BLPromoMessage.");

                objParamList = new List<CommandParameters>();
                // Update sends ModifiedBy instead of CreatedBy and adds @ID to pick the row. The
                // other fields match AddPromoMessage, so the caller passes the full record.
                objParamList.Add(new CommandParameters(DbType.String, "@Title", obj.Title, ParameterDirection.Input, 100));
                objParamList.Add(new CommandParameters(DbType.Int64, "@ModifiedBy", obj.ModifiedBy, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", obj.ID, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Text, "@RawHtml", obj.RawHtml, ParameterDirection.Input, 10000));
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", obj.CourseID, ParameterDirection.Input, 30));
                objDataOperation.ExecuteNonQuery("usp_Update_PromoMessage", objParamList);

                trace.Append("Exit From: UpdatePromoMessage() method on BLPromoMessage.");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

                // Logs the trace whether or not the update threw; after a failure only the entry
                // line is present.
                LogManager.LogManagerInstanse.WriteTraceLog(trace);
                trace = null;
            }
        }

    }
}

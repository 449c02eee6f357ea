/*
 * Supplies course data to the app: seven lookups each take one long id and return the first table
 * of a stored procedure's DataSet, GetCurrentRounds requests rounds for a player name, email and
 * date, and SaveGameRound stores one round through ExecuteNonQuery. Every method puts a new
 * DataOperation and parameter list into the inherited fields. Each writes an entry line, and an
 * exit line on success, to the trace log in finally. None disposes its DataOperation, which stays
 * in objDataOperation until a later call overwrites the field or Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using CylaTec.DataAccess;
using CylaTec.Model;
using CylaTec.Utility;
using DbType = CylaTec.DataAccess.DbType;
using ParameterDirection = CylaTec.DataAccess.ParameterDirection;

namespace CylaTec.BusinessLogic
{
    /// <summary>
    /// The inherited dt and ds fields are never assigned in this class, so BLCommonBase's
    /// Dispose(bool) here only acts on the DataOperation left in objDataOperation.
    /// </summary>
    public class BLApp: BLCommonBase,IDisposable
    {
        /// <summary>
        /// To get Course Records List By Course ID From Database
        /// </summary>
        /// <param name="id">Course ID</param>
        /// <returns></returns>
        public DataTable Course(long id)
        {
            objDataOperation = new DataOperation();
            // This local hides the inherited dt field. The query result replaces the empty table
            // created here, and the returned table belongs to the caller, since nothing in this
            // class disposes it.
            DataTable dt = new DataTable();
            StringBuilder sbuilder = new StringBuilder();
            try
            {
                sbuilder.AppendLine("Entered In: Course() method on BLApp.");
                objParamList = new List<CommandParameters>();
                // Course sends the id as @ID, as HoleListWithTargets does, while the other lookups
                // use @CourseID. Each name has to match the parameter that its stored procedure
                // declares.
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", id, ParameterDirection.Input, 30));
                // Tables[0] expects at least one result table: a set with no tables makes the
                // indexer throw, while a table with no rows is returned as is, so callers must
                // check Rows.Count rather than test for null.
                dt = objDataOperation.ExecuteDataSet("usp_Get_Course", objParamList).Tables[0];
                sbuilder.Append("Exit From:Course() method on BLApp.");
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; finally still writes the trace log, and
                // the return below runs only when no exception occurred.
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
            return dt;
        } //End of Course(long id)

        /// <summary>
        /// To get Hole List For Scoring By Course ID From Database
        /// </summary>
        /// <param name="id">course ID</param>
        /// <returns></returns>
        public DataTable GetHoleListForScoring(long id)
        {
            objDataOperation = new DataOperation();
            DataTable dt = new DataTable();
            StringBuilder sbuilder = new StringBuilder();
            try
            {
                sbuilder.AppendLine("Entered In: GetHoleListForScoring() method on BLApp.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", id, ParameterDirection.Input, 30));
                // The hole rows come back as a raw DataTable with whatever columns
                // usp_Get_HoleListForScoring selects, and nothing here maps them to a model type.
                dt = objDataOperation.ExecuteDataSet("usp_Get_HoleListForScoring", objParamList).Tables[0];
                sbuilder.Append("Exit From: GetHoleListForScoring() method on BLApp.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
            return dt;
        } //End of GetHoleListForScoring(long id) 


        /// <summary>
        /// To get Hole Details With Target List By Course ID From Database
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetHoleTargetList(long id)
        {
            objDataOperation = new DataOperation();
            DataTable dt = new DataTable();
            StringBuilder sbuilder = new StringBuilder();
            try
            {
                sbuilder.AppendLine("Entered In: GetHoleTargetList() method on BLApp.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", id, ParameterDirection.Input, 30));
                // Only the procedure name differs from GetHoleListForScoring, so any difference
                // between the two results comes from the database side.
                dt = objDataOperation.ExecuteDataSet("usp_Get_HoleTargetList", objParamList).Tables[0];
                sbuilder.Append("Exit From: GetHoleTargetList() method on BLApp.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
            return dt;
        } //End of GetHoleTargetList(long id)

        /// <summary>
        /// To get Hole List With Targets By ID From Database
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable HoleListWithTargets(long id)
        {
            objDataOperation = new DataOperation();
            DataTable dt = new DataTable();
            StringBuilder sbuilder = new StringBuilder();
            try
            {
                sbuilder.AppendLine("Entered In: HoleListWithTargets() method on BLApp.");
                objParamList = new List<CommandParameters>();
                // The id is sent as @ID rather than @CourseID, and nothing here checks what kind
                // of id it is; usp_Get_HoleListWithTargets alone gives it meaning.
                objParamList.Add(new CommandParameters(DbType.Int64, "@ID", id, ParameterDirection.Input, 30));
                dt = objDataOperation.ExecuteDataSet("usp_Get_HoleListWithTargets", objParamList).Tables[0];
                sbuilder.Append("Exit From:HoleListWithTargets() method on BLApp.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
            return dt;
        }

        /// <summary>
        /// to get PromoMessage by corse ID.
        /// </summary>
        /// <param name="id">Course ID</param>
        /// <returns></returns>
        public DataTable GetPromoMessages(long id)
        {
            objDataOperation = new DataOperation();
            DataTable dt = new DataTable();
            StringBuilder sbuilder = new StringBuilder();
          
            try
            {
                sbuilder.AppendLine("Entered In: GetPromoMessages() method on BLApp.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", id, ParameterDirection.Input, 30));
                // A course with no promo messages gives an empty table, not null, provided the
                // procedure still returns its result set.
                dt = objDataOperation.ExecuteDataSet("usp_Get_PromoMessageById", objParamList).Tables[0];
                sbuilder.Append("Exit From: GetPromoMessages() method on BLApp.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
            return dt;
        } // End of GetPromoMessages(long id)

        /// <summary>
        /// To get Food Ordering by course Id
        /// </summary>
        /// <param name="id">course Id</param>
        /// <returns></returns>
        public DataTable GetFoodOrder(long id)
        {
            objDataOperation = new DataOperation();
            DataTable dt = new DataTable();
            StringBuilder sbuilder = new StringBuilder();
            try
            {
                sbuilder.AppendLine("Entered In: GetFoodOrder() method on BLApp.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", id, ParameterDirection.Input, 30));
                // Food order rows for the course come back untouched, so any ordering or filtering
                // happens in usp_Get_FoodOrder.
                dt = objDataOperation.ExecuteDataSet("usp_Get_FoodOrder", objParamList).Tables[0];
                sbuilder.Append("Exit From: GetFoodOrder() method on BLApp.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
            return dt;
        }

        /// <summary>
        /// To save game throung toutch
        /// </summary>
        /// <param name="postedData"></param>
        /// <returns></returns>
        public bool SaveGameRound(GameRoundInfo postedData)
        {
            // postedData must not be null, because reading RoundNo while building the first
            // parameter would throw before any database call, and finally would then log only the
            // entry line.
            objDataOperation = new DataOperation();
            StringBuilder sbuilder = new StringBuilder();      

            try
            {
                sbuilder.AppendLine("Entered In: SaveGameRound() method on BLApp.");
                objParamList = new List<CommandParameters>();
                // Each property of postedData maps one to one to a procedure parameter; RoundNo
                // and Course go as Int64 and PlayingDate as Date.
                objParamList.Add(new CommandParameters(DbType.Int64, "@RoundNo", postedData.RoundNo, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Int64, "@Course", postedData.Course, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.Date, "@PlayingDate", postedData.PlayingDate, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.String, "@PlayerName", postedData.PlayerName, ParameterDirection.Input, 2000));
                objParamList.Add(new CommandParameters(DbType.String, "@PlayerEmail", postedData.PlayerEmail, ParameterDirection.Input, 2000));
                objParamList.Add(new CommandParameters(DbType.String, "@IP", postedData.IP, ParameterDirection.Input, 2000));
                objParamList.Add(new CommandParameters(DbType.String, "@IMEI", postedData.IMEI, ParameterDirection.Input, 2000));
                objParamList.Add(new CommandParameters(DbType.String, "@MobileNo", postedData.MobileNo, ParameterDirection.Input, 2000));
                objParamList.Add(new CommandParameters(DbType.String, "@RoundData", postedData.RoundData, ParameterDirection.Input, 10000));

                // The return value of ExecuteNonQuery is discarded, so the number of rows that
                // usp_Create_GameRound touched does not affect the result.
                objDataOperation.ExecuteNonQuery("usp_Create_GameRound", objParamList);

                sbuilder.Append("Exit From:SaveGameRound() method on BLApp.");
                // Returns true whenever the insert call does not throw and never returns false, so
                // failures reach the caller only as exceptions.
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
        } // End of SaveGameRound(GameRoundInfo postedData)

        /// <summary>
        /// To get Current Rounds
        /// </summary>
        /// <param name="playerName"></param>
        /// <param name="playerEmail"></param>
        /// <param name="currentDate"></param>
        /// <returns></returns>
        public DataTable GetCurrentRounds(string playerName, string playerEmail, DateTime currentDate)
        {
            objDataOperation = new DataOperation();
            DataTable dt = new DataTable();
            StringBuilder sbuilder = new StringBuilder();
            try
            {
                sbuilder.AppendLine("Entered In: GetCurrentRounds() method on BLApp.");
                objParamList = new List<CommandParameters>();
                // The date goes in as DbType.Date next to the player's name and email. Null
                // strings are passed through as given, and usp_Get_CurrentRounds decides which
                // rounds count as current for that date.
                objParamList.Add(new CommandParameters(DbType.Date, "@PlayingDate", currentDate, ParameterDirection.Input, 30));
                objParamList.Add(new CommandParameters(DbType.String, "@PlayerName", playerName, ParameterDirection.Input, 2000));
                objParamList.Add(new CommandParameters(DbType.String, "@PlayerEmail", playerEmail, ParameterDirection.Input, 2000));
                dt = objDataOperation.ExecuteDataSet("usp_Get_CurrentRounds", objParamList).Tables[0];
                sbuilder.Append("Exit From:GetCurrentRounds() method on BLApp.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
            return dt;
        } // End of GetCurrentRounds()

       
        /// <summary>
        /// To Clear all Unmanage Object
        /// </summary>
        public void Dispose()
        {
            // Passing true lets BLCommonBase dispose its non-null fields, which in this class
            // means only the DataOperation from the most recent call. SuppressFinalize then skips
            // finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        } // End of Dispose()


        /// <summary>
        /// To get Instructors By Course
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public DataTable GetInstructorsByCourse(long courseId)
        {
            DataTable dtInstructor = new DataTable();
            objDataOperation = new DataOperation();
            StringBuilder sbuilder = new StringBuilder();
            try
            {
                sbuilder.AppendLine("Entered In: GetInstructorsByCourse() method on BLApp.");
                objParamList = new List<CommandParameters>();
                objParamList.Add(new CommandParameters(DbType.Int64, "@CourseID", courseId, ParameterDirection.Input, 30));
                // The table is returned even with no rows, so a course without instructors gives
                // an empty table rather than null.
                dtInstructor = objDataOperation.ExecuteDataSet("usp_get_InstructorForCourse", objParamList).Tables[0];               
                sbuilder.Append("Exit From: GetInstructorsByCourse() method on BLApp.");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LogManager.LogManagerInstanse.WriteTraceLog(sbuilder);
                sbuilder = null;
            }
            // dtInstructor is returned after finally has run, so the trace log entry is written
            // before the caller sees the table.
            return dtInstructor;
        } // End of GetInstructorsByCourse(long courseId)      
    }
}

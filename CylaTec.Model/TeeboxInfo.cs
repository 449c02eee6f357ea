/*
 * Describes one tee box, linked to its course through CourseID, with name, color, yardage, rating,
 * slope and status held as plain settable values.
 */
using System;
using System.Web;

namespace CylaTec.Model
{
    [Serializable]
    public class TeeboxInfo
    {
        private long pID;
        private long pCourseID;
        private string pName;
        private string pColor;
        private int pYardage;
        /// <summary>
        /// Rating is decimal while Slope and Yardage are int, so only the rating keeps a fractional
        /// part such as 72.4.
        /// </summary>
        private decimal pRating;
        private int pSlope;
        /// <summary>
        /// StatusID is Int16, matching CourseDetailForDdl.Status_ID rather than the byte used in
        /// CourseInfo and AdminInfo.
        /// </summary>
        private Int16 pStatusID;

        public long ID
        {
            get { return pID; }
            set { pID = value; }
        }
        public long CourseID
        {
            get { return pCourseID; }
            set { pCourseID = value; }
        }
        public string Name
        {
            get { return pName; }
            set { pName = value; }
        }
        public string Color
        {
            get { return pColor; }
            set { pColor = value; }
        }
        public int Yardage
        {
            get { return pYardage; }
            set { pYardage = value; }
        }
        public decimal Rating
        {
            get { return pRating; }
            set { pRating = value; }
        }
        public int Slope
        {
            get { return pSlope; }
            set { pSlope = value; }
        }
        public Int16 StatusID
        {
            get { return pStatusID; }
            set { pStatusID = value; }
        }
    }
}

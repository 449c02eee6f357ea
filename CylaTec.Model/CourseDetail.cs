/*
 * Carries a single flattened row that combines a course, one hole and one target on that hole,
 * plus hole media and a hole count, all as settable properties over private fields. Because every
 * level lives in one object, several holes or targets of one course take several instances. No
 * member computes or checks anything: values pass through unchanged, and unset ones stay at their
 * defaults.
 */
using System;
using System.Web;

namespace CylaTec.Model
{
    /// <summary>
    /// The serializable flag covers every private field below, including the three CreatedOn
    /// timestamps, which stay DateTime.MinValue when never set.
    /// </summary>
    [Serializable]
    public class CourseDetail
    {
        /// <summary>
        /// Fields fall into groups by prefix and position: course values here, hole values from
        /// HoleID and target values from TargetID, and each group has its own status and creation
        /// time.
        /// </summary>
        private long pCourseID;
        private string pCourseName;
        private string pCourseAddress;
        private string pHeaderBgColor;
        private Int16 pCourseStatus;
        private DateTime pCourseCreatedOn;

        private long pHoleID;
        /// <summary>
        /// Hole number, par and yardage are decimal here, while ClsHoleData keeps all three as int.
        /// Moving values into that type needs an explicit cast, which drops any fractional part.
        /// </summary>
        private decimal pHoleNo;
        /// <summary>
        /// Decimal coordinates keep exactly the digits assigned, rather than a binary
        /// floating-point approximation.
        /// </summary>
        private decimal pHoleLongitude;
        private decimal pHoleLatitude;
        private decimal pPar;
        private decimal pYardage;
        private string pImageUrl;
        private Int16 pHoleStatus;
        private DateTime pHoleCreatedOn;

        private long pTargetID;
        private string pTitle;
        private decimal pTargetLongitude;
        private decimal pTargetLatitude;
        private Int16 pTargetStatus;
        private DateTime pTargetCreatedOn;
        /// <summary>
        /// HoleCount is an Int16, so it tops out at 32767. Nothing here derives it from the hole
        /// fields.
        /// </summary>
        private Int16 pHoleCount;

        /// <summary>
        /// VideoUrl and TextDesc share their names with ClsHoleData members, and Handicamp with a
        /// JsonUploadHole member, so values can be matched between the types by name.
        /// </summary>
        private string pVideoUrl;
        private string pTextDesc;
        private int pHandicamp;

        public long CourseID
        {
            get { return pCourseID; }
            set { pCourseID = value; }
        }

        public string CourseName
        {
            get { return pCourseName; }
            set { pCourseName = value; }
        }

        public string CourseAddress
        {
            get { return pCourseAddress; }
            set { pCourseAddress = value; }
        }

        public string HeaderBgColor
        {
            get { return pHeaderBgColor; }
            set { pHeaderBgColor = value; }
        }

        public Int16 CourseStatus
        {
            get { return pCourseStatus; }
            set { pCourseStatus = value; }
        }

        public DateTime CourseCreatedOn
        {
            get { return pCourseCreatedOn; }
            set { pCourseCreatedOn = value; }
        }

        public long HoleID
        {
            get { return pHoleID; }
            set { pHoleID = value; }
        }

        public decimal HoleNo
        {
            get { return pHoleNo; }
            set { pHoleNo = value; }
        }

        public decimal HoleLongitude
        {
            get { return pHoleLongitude; }
            set { pHoleLongitude = value; }
        }

        public decimal HoleLatitude
        {
            get { return pHoleLatitude; }
            set { pHoleLatitude = value; }
        }

        public decimal Par
        {
            get { return pPar; }
            set { pPar = value; }
        }

        public decimal Yardage
        {
            get { return pYardage; }
            set { pYardage = value; }
        }

        public string ImageUrl
        {
            get { return pImageUrl; }
            set { pImageUrl = value; }
        }

        public Int16 HoleStatus
        {
            get { return pHoleStatus; }
            set { pHoleStatus = value; }
        }

        public DateTime HoleCreatedOn
        {
            get { return pHoleCreatedOn; }
            set { pHoleCreatedOn = value; }
        }

        public long TargetID
        {
            get { return pTargetID; }
            set { pTargetID = value; }
        }

        public string Title
        {
            get { return pTitle; }
            set { pTitle = value; }
        }

        public decimal TargetLongitude
        {
            get { return pTargetLongitude; }
            set { pTargetLongitude = value; }
        }

        public decimal TargetLatitude
        {
            get { return pTargetLatitude; }
            set { pTargetLatitude = value; }
        }

        public Int16 TargetStatus
        {
            get { return pTargetStatus; }
            set { pTargetStatus = value; }
        }

        public DateTime TargetCreatedOn
        {
            get { return pTargetCreatedOn; }
            set { pTargetCreatedOn = value; }
        }

        public Int16 HoleCount
        {
            get { return pHoleCount; }
            set { pHoleCount = value; }
        }

        public string VideoUrl
        {
            get { return pVideoUrl; }
            set { pVideoUrl = value; }
        }

        public string TextDesc
        {
            get { return pTextDesc; }
            set { pTextDesc = value; }
        }

        public int Handicamp
        {
            get { return pHandicamp; }
            set { pHandicamp = value; }
        }
    }
}

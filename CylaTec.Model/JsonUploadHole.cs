/*
 * Carries the data for uploading one hole: the owning CourseID, hole number, hole coordinates,
 * par, yardage and Handicamp, plus one named target with its own coordinates. Each property maps
 * one-to-one onto a private field, with no checks or conversions.
 */
using System;
using System.Web;

namespace CylaTec.Model
{
    /// <summary>
    /// Only one target fits per instance, so a hole with several targets needs several instances
    /// that repeat the hole values.
    /// </summary>
    [Serializable]
    public class JsonUploadHole
    {
        private long pCourseID;
        private int pHoleNo;
        /// <summary>
        /// Decimal coordinates keep the received digits exactly. HoleNo and Par are int, so a
        /// fractional value cannot be stored in either.
        /// </summary>
        private decimal pLongitude;
        private decimal pLatitude;
        private int pPar;
        private decimal pYardage;
        private int pHandicamp;
        private string pTarget;
        private decimal pTargetLongitude;
        private decimal pTargetLatitude;

        public long CourseID
        {
            get { return pCourseID; }
            set { pCourseID = value; }
        }

        public int HoleNo
        {
            get { return pHoleNo; }
            set { pHoleNo = value; }
        }

        public decimal Longitude
        {
            get { return pLongitude; }
            set { pLongitude = value; }
        }

        public decimal Latitude
        {
            get { return pLatitude; }
            set { pLatitude = value; }
        }

        public int Par
        {
            get { return pPar; }
            set { pPar = value; }
        }

        public decimal Yardage
        {
            get { return pYardage; }
            set { pYardage = value; }
        }

        public int Handicamp
        {
            get { return pHandicamp; }
            set { pHandicamp = value; }
        }

        public string Target
        {
            get { return pTarget; }
            set { pTarget = value; }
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
    }
}

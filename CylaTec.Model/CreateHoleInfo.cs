/*
 * Holds the form data for creating a hole, plus the course list for its drop-down; every property
 * is a plain setter with no checks.
 */
using System.Collections.Generic;
using System.Web.Mvc;
namespace CylaTec.Model
{
    [System.Serializable]
    public class CreateHoleInfo
    {
        public IEnumerable<SelectListItem> ActiveCourses { get; set; }
        public long CourseId { get; set; }
        public int HoleNo { get; set; }
        public int Par { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        /// <summary>
        /// Target names, latitudes and longitudes arrive as three separate strings; nothing here
        /// checks their format or that they match in length.
        /// </summary>
        public string TargetNames { get; set; }
        public string TargetLatitudes { get; set; }
        public string TargetLongitudes { get; set; }
        public string ImageUrl { get; set; }
        public long ModifiedBy { get; set; }
        public double Yardage { get; set; }
        public string VideoUrl { get; set; }
        public int Handicamp { get; set; }
        public string TextDesc { get; set; }
    }
}

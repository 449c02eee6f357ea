/*
 * Pairs the course drop-down list with a sequence of CourseDetail items for editing a hole.
 */
using System.Collections.Generic;
using System.Web.Mvc;
namespace CylaTec.Model
{
    [System.Serializable]
    public class EditHole
    {
        public IEnumerable<SelectListItem> ActiveCourses { get; set; }
        public IEnumerable<CourseDetail> HoleDetailWithTargets { get; set; }
    }
}

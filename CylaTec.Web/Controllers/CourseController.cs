/*
 * MVC controller for listing, searching, paging, viewing, creating, editing and deleting courses.
 * Each action opens its own BLAdminInfo or BLCourseInfo in a using block and disposes it before
 * building the result. List actions expect the returned list to hold a marker row with SNo 0 that
 * carries TotalPages, and show only the rows before it. Create and Edit posts join the tee fields
 * into one "#"-separated string for the business layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CylaTec.BusinessLogic;
using CylaTec.Filters;
using CylaTec.Model;
using CylaTec.Utility;

namespace CylaTec.Controllers
{
    /// <summary>
    /// Filters placed on the class apply to every action below.
    /// </summary>
    [HandleError]
    [AdminLogin]
    public class CourseController : Controller
    {
        // GET: /Course/
        public ActionResult Index()
        {
            var courses = new List<CourseInfo>();
            using (BLAdminInfo objBLAdminInfo = new BLAdminInfo())
            {
                courses = objBLAdminInfo.GetCoursesPageByPage(1);
            }

            // TotalItems is pages times page size, not an exact row count: 3 pages with PageSize
            // 10 gives 30. If no row has SNo 0, FirstOrDefault yields null and reading TotalPages
            // throws.
            ViewBag.TotalItems = (courses.Where(p => p.SNo == 0).FirstOrDefault().TotalPages) * Constants.PageSize;
            // TakeWhile stops at the first SNo 0 row, so rows after the marker are dropped too.
            return View(courses.TakeWhile(p => p.SNo != 0));
        }

        public ActionResult SearchResult(string searchTerm, int pageNo = 1)
        {
            var courses = new List<CourseInfo>();
            using (BLAdminInfo objBLAdminInfo = new BLAdminInfo())
            {
                courses = objBLAdminInfo.GetCourseSearchResult(searchTerm, pageNo);
            }
            // Same marker-row rule as Index.
            long totalPages = courses.Where(p => p.SNo == 0).FirstOrDefault().TotalPages;
            // Despite its name, TotalPages holds an item count (pages times page size), matching
            // Index's TotalItems.
            ViewBag.TotalPages = totalPages * Constants.PageSize;
            return PartialView("_PartialSeacrhResultCourse", courses.TakeWhile(p => p.SNo != 0).ToList());
        }

        public ActionResult GetNextResult(int pageno = 0)
        {
            // A missing pageno binds to the default 0, which sends the caller back to the full
            // Index page.
            if (pageno == 0)
                return RedirectToAction("Index");

            var courses = new List<CourseInfo>();
            using (BLAdminInfo objBLAdminInfo = new BLAdminInfo())
            {
                courses = objBLAdminInfo.GetCoursesPageByPage(pageno);
            }
            // No total is set here, unlike SearchResult.
            return PartialView("_PartialSeacrhResultCourse", courses.TakeWhile(p => p.SNo != 0));
        }

        public ActionResult Details(int id)
        {
            List<CourseDetail> objCourseDet = new List<CourseDetail>();
            try
            {
                using (BLCourseInfo objBLCourseInfo = new BLCourseInfo())
                {
                    objCourseDet = objBLCourseInfo.GetCourseDetail(new CourseInfo { ID = id });
                }
                // With no detail rows, one CourseDetail is built from the course record so the
                // view still gets a single-item list.
                if (objCourseDet.Count == 0)
                {
                    CourseInfo objCourse = new CourseInfo();
                    using (BLCourseInfo objBLCourseInfo = new BLCourseInfo())
                    {
                        objCourse = objBLCourseInfo.GetCourseById(new CourseInfo { ID = id });
                    }

                    objCourseDet = new List<CourseDetail>() {new CourseDetail(){
                    CourseID = objCourse.ID,
                    CourseAddress = objCourse.Address,
                    CourseCreatedOn = objCourse.CreatedOn,
                    CourseName = objCourse.Name,
                    CourseStatus = objCourse.Status_ID,
                    HeaderBgColor = objCourse.HeaderColor,
                    HoleCount = objCourse.HoleCount
                } };
                }

                return View(objCourseDet);
            }
            catch
            {
                // Any failure while loading, including the fallback lookup, lands on Index without
                // an error message.
                return RedirectToAction("Index");
            }
        }

        public ActionResult Create()
        {
            return View(new CourseInfo());
        }
        [HttpPost]
        public ActionResult Create(CourseInfo objCourseInfo)
        {
            try
            {
                //Admin Id
                var objAdminInfo = (AdminInfo)Session["LoggedUser"];
                // Reading ID throws if the session has no "LoggedUser", which is caught and shows
                // ClosePopup.
                objCourseInfo.CreatedBy = objAdminInfo.ID;

                //Teeboxes
                int teeCount = Convert.ToInt32(Request["txtTotalTeeBoxed"]);
                var teeboxes = new System.Text.StringBuilder();
                // The loop is inclusive, so teeCount 2 reads tee0, tee1 and tee2 and builds
                // "a#b#c". A missing count converts to 0 and reads only tee0; a missing tee field
                // appends nothing, leaving an empty slot between separators.
                for (int i = 0; i <= teeCount; i++)
                {
                    if (i != 0)
                    {
                        teeboxes.Append("#");
                    }
                    teeboxes.Append(Request["tee" + i]);
                }

                using (BLCourseInfo objBLCourseInfo = new BLCourseInfo())
                {
                    objBLCourseInfo.AddNewCourse(objCourseInfo, teeboxes.ToString());
                }

                TempData["Success"] = "Course saved successfully.";
                return RedirectToAction("Index");
            }
            catch
            {
                ViewBag.Url = "Course";
                // Failure renders the ClosePopup view, with ViewBag.Url telling it which section
                // to return to.
                return View("ClosePopup");
            }
        }

        public ActionResult Edit(int id)
        {
            var objCourse = new CourseInfo();
            try
            {
                var teeboxes = new List<TeeboxInfo>();
                using (BLCourseInfo objBLCourseInfo = new BLCourseInfo())
                {
                    // Course and teeboxes are read through one BLCourseInfo instance before it is
                    // disposed.
                    objCourse = objBLCourseInfo.GetCourseById(new CourseInfo { ID = id });
                    teeboxes = objBLCourseInfo.GetTeeboxesByCourseId(id);
                }
                ViewBag.Teeboxes = teeboxes;
                return View(objCourse);
            }
            catch
            {
                return RedirectToAction("Index");
            }
        }

        [HttpPost]
        public ActionResult Edit(CourseInfo course)
        {
            try
            {
                //Teeboxes
                int teeCount = Convert.ToInt32(Request["txtTotalTeeBoxed"]);
                var teeboxes = new System.Text.StringBuilder();
                // Same inclusive tee loop and "#" joining as Create.
                for (int i = 0; i <= teeCount; i++)
                {
                    if (i != 0)
                    {
                        teeboxes.Append("#");
                    }
                    teeboxes.Append(Request["tee" + i]);
                }

                using (BLCourseInfo objBLCourseInfo = new BLCourseInfo())
                {

                    // Unlike Create, CreatedBy is not set from the session here.
                    objBLCourseInfo.UpdateCourse(course, teeboxes.ToString());
                }

                TempData["Success"] = "Course updated successfully.";
                return RedirectToAction("Index");
            }
            catch
            {
                ViewBag.Url = "Course";
                return View("ClosePopup");
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            try
            {
                using (BLCourseInfo objBLCourseInfo = new BLCourseInfo())
                {
                    objBLCourseInfo.DeleteCourse(new CourseInfo { ID = id });
                }
                // Plain-text replies suit a script caller rather than a page view.
                return Content("Course deleted successfully !");
            }
            catch
            {
                // The 500 status lets the caller tell failure from success, since both bodies are
                // plain text.
                Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
                return Content("Internal server error !");
            }
        }
    }
}

/*
 * Lists, searches, shows, creates, edits and deletes instructors for admins (the AdminLogin filter
 * applies to every action). Each action opens a BL object in a using block so it is disposed after
 * the call. Paged lists from the BL layer carry an extra marker row with SNo 0 that holds
 * TotalPages. The actions read that row for the pager total and strip it from the rows they
 * display. Create and Edit fill a dropdown from BLHoleInfo.GetActiveCourses. Failed saves log the
 * exception and render ClosePopup.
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
    [HandleError]
    [AdminLogin]
    public class InstructorController : Controller
    {
        //
        // GET: /Instructor/

        public ActionResult Index()
        {
            //A common method 
            //Check how many pages are there. Take total count.
            //So that we can show the next page button or not
            List<InstrcutorInfo> list = new List<InstrcutorInfo>();
            using (BLInstructorInfo blInstructorInfo = new BLInstructorInfo())
            {
                list = blInstructorInfo.GetInstrcutorsPageByPage(1);
            }

            // The marker row is the one with SNo 0, and its TotalPages sets the pager size. For
            // example, 3 pages with a PageSize of 10 give TotalItems 30.
            long totalPages = list.Where(p => p.SNo == 0).FirstOrDefault().TotalPages;
            ViewBag.TotalItems = totalPages * Constants.PageSize;
            // TakeWhile stops at the first SNo 0 row, so the marker and any rows after it are left
            // out of the model.
            return View(list.TakeWhile(p => p.SNo != 0).ToList());
        }

        /// <summary>
        /// Method toget the next page of the Instructor list 
        /// </summary>
        /// <param name="pageno"></param>
        /// <returns></returns>
        public ActionResult GetNextPageOfInstructor(int pageno = 1)
        {
            List<InstrcutorInfo> list = new List<InstrcutorInfo>();
            using (BLInstructorInfo blInstructorInfo = new BLInstructorInfo())
            {
                list = blInstructorInfo.GetInstrcutorsPageByPage(pageno);
            }

            // Later pages only need rows, so no total is computed here and just the partial list
            // is returned.
            return PartialView("_InstructorList", list.TakeWhile(p => p.SNo != 0).ToList());
        }

        /// <summary>
        /// Method to get the next page of the Instructor list search result
        /// </summary>
        /// <param name="pageno"></param>
        /// <returns></returns>
        public ActionResult GetNextPageOfSearchResult(string searchTerm, int pageno = 1, string source = "")
        {
            List<InstrcutorInfo> list = new List<InstrcutorInfo>();
            using (BLInstructorInfo blInstructorInfo = new BLInstructorInfo())
            {
                list = blInstructorInfo.GetInstrcutorSearchResultPageByPage(searchTerm, pageno);
            }

            // The total is only computed when a caller passes a non-empty source, so the marker
            // row is read only on that request. Other pages render without ViewBag.TotalItems.
            if (!string.IsNullOrEmpty(source)) //This is send when for the first page
            {
                long totalPages = list.Where(p => p.SNo == 0).FirstOrDefault().TotalPages;
                ViewBag.TotalItems = totalPages * Constants.PageSize;
            }

            return View("_InstructorSearchResult", list.TakeWhile(p => p.SNo != 0).ToList());
        }

        //
        // GET: /Instructor/Details/5

        public ActionResult Details(int id)
        {
            using (BLInstructorInfo blInstructorInfo = new BLInstructorInfo())
            {
                // The lookup passes an InstrcutorInfo with only ID set. The BL layer takes the
                // record to find from that object rather than from a bare id.
                return View(blInstructorInfo.GetInstructor(new InstrcutorInfo { ID = id }));
            }
        }

        //
        // GET: /Instructor/Create

        public ActionResult Create()
        {
            using (BLHoleInfo objBLHoleInfo = new BLHoleInfo())
            {
                // The view needs the active-course list for its dropdown; the POST Create does not
                // reload it.
                ViewBag.DdlData = objBLHoleInfo.GetActiveCourses();
            }
            return View();
        }

        //
        // POST: /Instructor/Create

        [HttpPost]
        public ActionResult Create(InstrcutorInfo modelData)
        {
            try
            {
                using (BLInstructorInfo blInstructorInfo = new BLInstructorInfo())
                {
                    blInstructorInfo.AddNewInstructor(modelData);
                }

                TempData["Success"] = "Instructor created successfully.";

                // Redirecting after a successful save means a browser refresh does not post the
                // form again. TempData carries the success message across the redirect.
                return Redirect("~/Instructor/Create");
            }
            catch (Exception ex)
            {
                LogManager.LogManagerInstanse.WriteErrorLog(ex);
                // ViewBag.Error and ViewBag.Url feed the ClosePopup view, which shows the error
                // text.
                ViewBag.Error = "Unable to save the instructor.";
                ViewBag.Url = "Instructor";
                return View("ClosePopup");
            }
        }

        //
        // GET: /Instructor/Edit/5
        public ActionResult Edit(long id)
        {
            InstrcutorInfo modelData = new InstrcutorInfo();
            using (BLHoleInfo objBLHoleInfo = new BLHoleInfo())
            {
                // The course dropdown is loaded before the instructor record, using a separate BL
                // object.
                ViewBag.DdlData = objBLHoleInfo.GetActiveCourses();
            }
            using (BLInstructorInfo blInstructorInfo = new BLInstructorInfo())
            {
                //Take the Instructor to edit here
                modelData = blInstructorInfo.GetInstructor(new InstrcutorInfo
                {
                    ID = id
                });
            }
            return View(modelData);
        }

        //
        // POST: /Instructor/Edit/5

        [HttpPost]
        public ActionResult Edit(InstrcutorInfo modelData)
        {
            try
            {
                using (BLInstructorInfo blInstructorInfo = new BLInstructorInfo())
                {
                    blInstructorInfo.UpdateInstructor(modelData);
                }

                TempData["Success"] = "Instructor updated Successfully!";
                // The redirect goes back to the same edit page by ID, so the refreshed form shows
                // the saved values and the TempData message.
                return Redirect("~/Instructor/Edit/" + modelData.ID);
            }
            catch (Exception ex)
            {
                LogManager.LogManagerInstanse.WriteErrorLog(ex);
                ViewBag.Error = "Unable to save the instructor.";
                ViewBag.Url = "Instructor";
                return View("ClosePopup");
            }
        }

        //
        // POST: /Instructor/Delete/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(long id)
        {
            try
            {
                using (BLInstructorInfo blInstructorInfo = new BLInstructorInfo())
                {
                    blInstructorInfo.DeleteInstructorDetail(id);
                }

                // Returns plain text instead of a view, because the caller reads the response body
                // directly.
                return Content("Instructor deleted successfully !");
            }
            catch
            {
                // Setting 500 lets the caller tell a failed delete from a successful one. Unlike
                // Create and Edit, the exception here is not logged.
                Response.StatusCode = 500;

                return Content("Internal server error !");
            }
        }
    }
}

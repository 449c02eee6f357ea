/*
 * Admin MVC controller for promo messages (FlashMessageInfo records): paged listing and title
 * search, details, create and edit forms with a course dropdown, and delete. Each action opens a
 * BLPromoMessage (or BLHoleInfo) in a using block, so the business object is disposed before the
 * view renders. The listing actions take the page count from the last returned row and drop rows
 * whose SNo is 0 before rendering. Create and Edit posts URL-decode RawHtml, stamp the admin ID
 * from the "LoggedUser" session entry, and redirect back to the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CylaTec.Utility;
using CylaTec.Model;
using CylaTec.BusinessLogic;
using CylaTec.Filters;

namespace CylaTec.Controllers
{
    /// <summary>
    /// Every action, including the posts and Delete, runs under the AdminLogin and HandleError
    /// attributes.
    /// </summary>
    [AdminLogin]
    [HandleError]
    public class PromoMessageController : Controller
    {
        public ActionResult Index()
        {
            List<FlashMessageInfo> model = new List<FlashMessageInfo>();
            ViewBag.TotalItems = 0;
            using (var obj = new BLPromoMessage())
            {
                // Always requests page 1 with an empty title, so this is the unfiltered first
                // page.
                model = obj.GetAllPromoMessages(1, 0, "");
            }
            if (model != null && model.Count() > 0)
            {
                // The total page count is read from the last row, not from a separate call. With
                // TotalPages 3 and a page size of 10, TotalItems becomes 30, an upper bound rather
                // than an exact count.
                var totalItems = model.LastOrDefault().TotalPages;
                ViewBag.TotalItems = totalItems * Constants.PageSize;
                // Rows with SNo 0 are excluded from what the view receives.
                return View(model.Where(p => (p.SNo != 0)).ToList());
            }
            else
                return View(new List<FlashMessageInfo>());
        }

        /// <summary>
        /// Returns only the partial list for the requested page and does not set TotalItems.
        /// </summary>
        public ActionResult NextPage(int pageNo = 1)
        {
            List<FlashMessageInfo> model = new List<FlashMessageInfo>();
            using (var obj = new BLPromoMessage())
            {
                model = obj.GetAllPromoMessages(pageNo, 0, "");
            }
            if (model != null && model.Count() > 0)
                return View("_PartialMessageList", model.Where(p => (p.SNo != 0)).ToList());
            else
                return View("_PartialMessageList", new List<FlashMessageInfo>());
        }

        public ActionResult Search(string title)
        {
            List<FlashMessageInfo> model = new List<FlashMessageInfo>();
            ViewBag.TotalItems = 0;
            using (var obj = new BLPromoMessage())
            {
                // The title is passed through unchanged, so a null or empty title reaches
                // GetAllPromoMessages as is.
                model = obj.GetAllPromoMessages(1, 0, title);
            }
            if (model != null && model.Count() > 0)
            {
                var totalItems = model.LastOrDefault().TotalPages;
                ViewBag.TotalItems = totalItems * Constants.PageSize;
                return View("_PartialMessageList", model.Where(p => (p.SNo != 0)).ToList());
            }
            else
                return View("_PartialMessageList", new List<FlashMessageInfo>());
        }

        /// <summary>
        /// Works like Search but for a given page, and recomputes TotalItems on every call.
        /// </summary>
        public ActionResult NextSearchPage(string title, int pageNo = 1)
        {
            List<FlashMessageInfo> model = new List<FlashMessageInfo>();
            ViewBag.TotalItems = 0;
            using (var obj = new BLPromoMessage())
            {
                model = obj.GetAllPromoMessages(pageNo, 0, title);
            }
            if (model != null && model.Count() > 0)
            {
                var totalItems = model.LastOrDefault().TotalPages;
                ViewBag.TotalItems = totalItems * Constants.PageSize;
                return View("_PartialMessageList", model.Where(p => (p.SNo != 0)).ToList());
            }
            else
                return View("_PartialMessageList", new List<FlashMessageInfo>());
        }

        public ActionResult Details(long id)
        {
            FlashMessageInfo model = new FlashMessageInfo();
            using (var obj = new BLPromoMessage())
            {
                // The placeholder created above is replaced by whatever GetPromoMessage returns,
                // including null.
                model = obj.GetPromoMessage(id);
            }
            return View(model);
        }

        public ActionResult Create()
        {
            ViewBag.DdlData = new List<CourseDetailForDdl>();
            using (var obj = new BLHoleInfo())
            {
                // The empty default list is overwritten by the active courses list that feeds the
                // dropdown.
                ViewBag.DdlData = obj.GetActiveCoursesList();
            }
            return View(new FlashMessageInfo());
        }

        [HttpPost]
        public ActionResult Create(FlashMessageInfo modelData)
        {
            try
            {
                // This cast sits inside the try, so a missing or expired session ends in the
                // ClosePopup view rather than an unhandled error.
                var userId = ((AdminInfo)Session["LoggedUser"]).ID;
                using (var obj = new BLPromoMessage())
                {
                    // RawHtml arrives URL-encoded and is decoded before it is stored.
                    modelData.RawHtml = Server.UrlDecode(modelData.RawHtml);
                    modelData.CreatedBy = userId;
                    obj.AddPromoMessage(modelData);
                }
                TempData["Success"] = "Promo message created successfully.";
                // TempData survives this redirect, so the success message is shown on a fresh,
                // empty create form.
                return Redirect("~/PromoMessage/Create");
            }
            catch (Exception ex)
            {
                // The exception is logged, and the user sees only a generic message in the
                // popup-closing view.
                LogManager.LogManagerInstanse.WriteErrorLog(ex);
                ViewBag.Error = "Unable to save the promo message.";
                ViewBag.Url = "PromoMessage";
                return View("ClosePopup");
            }
        }

        public ActionResult Edit(long id)
        {
            ViewBag.DdlData = new List<CourseDetailForDdl>();
            using (var obj = new BLHoleInfo())
            {
                ViewBag.DdlData = obj.GetActiveCoursesList();
            }
            var model = new FlashMessageInfo();
            using (var obj = new BLPromoMessage())
            {
                model = obj.GetPromoMessage(id);
            }
            return View(model);
        }

        [HttpPost]
        public ActionResult Edit(FlashMessageInfo modelData)
        {
            try
            {
                var userId = ((AdminInfo)Session["LoggedUser"]).ID;
                using (var obj = new BLPromoMessage())
                {
                    // The same decoding is applied as in Create, so both paths store the HTML in
                    // one form.
                    modelData.RawHtml = Server.UrlDecode(modelData.RawHtml);
                    modelData.ModifiedBy = userId;
                    obj.UpdatePromoMessage(modelData);
                }
                TempData["Success"] = "Promo message updated successfully.";       
                // Redirects to the same record's edit page, which reloads it from storage.
                return Redirect("~/PromoMessage/Edit/" + modelData.ID);
            }
            catch (Exception ex)
            {
                LogManager.LogManagerInstanse.WriteErrorLog(ex);
                ViewBag.Error = "Unable to save the promo message.";
                ViewBag.Url = "PromoMessage";
                return View("ClosePopup");
            }
        }

        /// <summary>
        /// Needs a POST with a valid anti-forgery token. It answers with plain text rather than a
        /// view.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(long id)
        {
            try
            {
                using (var obj = new BLPromoMessage())
                {
                    obj.DeletePromoMessage(id);
                }
                return Content("Promo message deleted successfully !");
            }
            catch
            {
                // Any failure is returned as status 500 with a plain-text body. No log entry is
                // written here.
                Response.StatusCode = 500;
                return Content("Internal server error !");
            }
        }
    }
}

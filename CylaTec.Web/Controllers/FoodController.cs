/*
 * Carries out admin list, search, detail, create, edit and delete actions for food and beverage
 * orders by handing each request to a BLFoodBeverage instance that is opened and disposed inside a
 * using block. The list actions fetch one page, read the page count from the last returned row and
 * drop rows whose SNo is zero before rendering either the full view or the _PartialFoodList
 * partial. The GET forms for Create and Edit also load active courses from BLHoleInfo into
 * ViewBag.DdlData. The POST forms take the admin ID from Session["LoggedUser"], URL-decode
 * RawHtml, save, and redirect back to the same form with a TempData message; any exception renders
 * ClosePopup instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CylaTec.Model;
using CylaTec.BusinessLogic;
using CylaTec.Utility;
using CylaTec.Filters;

namespace CylaTec.Controllers
{
    /// <summary>
    /// Class-level filters, so AdminLogin and HandleError run for every action below.
    /// </summary>
    [AdminLogin]
    [HandleError]
    public class FoodController : Controller
    {
        /// <summary>
        /// Get's the Initial list of Food orders.
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            List<FoodBeverageInfo> _FoodList = new List<FoodBeverageInfo>();
            // Preset to zero so the view has a total even when no rows come back.
            ViewBag.TotalItems = 0;
            using (BLFoodBeverage _BLFood = new BLFoodBeverage())
            {
                _FoodList = _BLFood.GetAllFoodAndBeverageOrder(1, 0);
            }
            if (_FoodList != null && _FoodList.Count > 0)
            {
                // The page count is read from the last row of the result. The total is an
                // estimate, not an exact row count: with a page size of 10, a TotalPages of 4
                // gives 40.
                long TotalPages = _FoodList.LastOrDefault().TotalPages;
                ViewBag.TotalItems = TotalPages * Constants.PageSize;
                // Rows with SNo equal to zero are excluded from what the view displays.
                return View(_FoodList.Where(p => p.SNo != 0).ToList());
            }
            else
            {
                return View(new List<FoodBeverageInfo>());
            }
        }

        /// <summary>
        /// Get's the list of food orders based on "pageNo".
        /// </summary>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public ActionResult NextPage(int pageNo = 1)
        {
            List<FoodBeverageInfo> _FoodList = new List<FoodBeverageInfo>();
            using (BLFoodBeverage _BLFood = new BLFoodBeverage())
            {
                // Unlike Search, this leaves ViewBag.TotalItems unset, so the partial receives
                // only the rows for the requested page.
                _FoodList = _BLFood.GetAllFoodAndBeverageOrder(pageNo, 0);
            }
            if (_FoodList != null && _FoodList.Count > 0)
            {
                return View("_PartialFoodList", _FoodList.Where(p => p.SNo != 0).ToList());
            }
            else
            {
                return View("_PartialFoodList", new List<FoodBeverageInfo>());
            }
        }

        /// <summary>
        /// Searches the Food orders based on "title".
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public ActionResult Search(String title)
        {
            List<FoodBeverageInfo> _FoodList = new List<FoodBeverageInfo>();
            ViewBag.TotalItems = 0;
            using (BLFoodBeverage _BLFood = new BLFoodBeverage())
            {
                // A new search restarts at page 1 with the title filter, and recomputes TotalItems
                // for the filtered result.
                _FoodList = _BLFood.GetAllFoodAndBeverageOrder(1, 0, title);
            }
            if (_FoodList != null && _FoodList.Count > 0)
            {
                long TotalPages = _FoodList.LastOrDefault().TotalPages;
                ViewBag.TotalItems = TotalPages * Constants.PageSize;
                return View("_PartialFoodList", _FoodList.Where(p => p.SNo != 0).ToList());
            }
            else
            {
                return View("_PartialFoodList", new List<FoodBeverageInfo>());
            }
        }

        /// <summary>
        /// Get's the next page of Food order based on "title" and "pageNo".
        /// </summary>
        /// <param name="title"></param>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public ActionResult NextSearchPage(String title, int pageNo = 1)
        {
            List<FoodBeverageInfo> _FoodList = new List<FoodBeverageInfo>();
            ViewBag.TotalItems = 0;
            using (BLFoodBeverage _BLFood = new BLFoodBeverage())
            {
                // Same filtered query as Search, but for the requested page.
                _FoodList = _BLFood.GetAllFoodAndBeverageOrder(pageNo, 0, title);
            }
            if (_FoodList != null && _FoodList.Count > 0)
            {
                long TotalPages = _FoodList.LastOrDefault().TotalPages;
                ViewBag.TotalItems = TotalPages * Constants.PageSize;
                return View("_PartialFoodList", _FoodList.Where(p => p.SNo != 0).ToList());
            }
            else
            {
                return View("_PartialFoodList", new List<FoodBeverageInfo>());
            }
        }

        /// <summary>
        /// Get's the food order based on food order "id".
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult Details(long id)
        {
            FoodBeverageInfo _Order = new FoodBeverageInfo();
            using (BLFoodBeverage _BLOrder = new BLFoodBeverage())
            {
                // The business-layer result is passed to the view unchanged.
                _Order = _BLOrder.GetFoodAndBeverageOrder(id);
            }
            return View(_Order);
        }

        public ActionResult Create()
        {
            ViewBag.DdlData = new List<CourseDetailForDdl>();
            using (BLHoleInfo _BLHole = new BLHoleInfo())
            {
                // Active courses fill the dropdown list on the create form.
                ViewBag.DdlData = _BLHole.GetActiveCoursesList();
            }
            return View(new FoodBeverageInfo());
        }

        [HttpPost]
        public ActionResult Create(FoodBeverageInfo modelData)
        {
            try
            {
                // If the session has no LoggedUser, this cast throws and the catch below renders
                // ClosePopup.
                long _LoggedUserId = ((AdminInfo)Session["LoggedUser"]).ID;
                using (BLFoodBeverage _BLFood = new BLFoodBeverage())
                {
                    // RawHtml arrives URL-encoded from the form and is decoded before it is saved.
                    modelData.RawHtml = Server.UrlDecode(modelData.RawHtml);
                    modelData.CreatedBy = _LoggedUserId;
                    _BLFood.AddFoodAndBeverageOrder(modelData);
                }
                TempData["Success"] = "Food & beverage order created successfully.";
                // Redirects to the create form with modelData.ID in the URL, read after the add
                // call, and the TempData message is shown on that next request.
                return Redirect("~/Food/Create/" + modelData.ID);
            }
            catch
            {
                // Any failure here, including a save error, ends in the ClosePopup view, which
                // gets "Food" as its target URL.
                ViewBag.Url = "Food";
                return View("ClosePopup");
            }
        }

        public ActionResult Edit(long id)
        {
            ViewBag.DdlData = new List<CourseDetailForDdl>();
            using (BLHoleInfo _BLHole = new BLHoleInfo())
            {
                // The edit form needs the same course dropdown data as Create.
                ViewBag.DdlData = _BLHole.GetActiveCoursesList();
            }
            FoodBeverageInfo _Order = new FoodBeverageInfo();
            using (BLFoodBeverage _BLOrder = new BLFoodBeverage())
            {
                _Order = _BLOrder.GetFoodAndBeverageOrder(id);
            }
            return View(_Order);
        }

        [HttpPost]
        public ActionResult Edit(FoodBeverageInfo modelData)
        {
            try
            {
                long _LoggedUserId = ((AdminInfo)Session["LoggedUser"]).ID;
                using (BLFoodBeverage _BLFood = new BLFoodBeverage())
                {
                    modelData.RawHtml = Server.UrlDecode(modelData.RawHtml);
                    // Only ModifiedBy is stamped here. CreatedBy stays as posted by the form.
                    modelData.ModifiedBy = _LoggedUserId;
                    _BLFood.UpdateFoodAndBeverageOrder(modelData);
                }
                TempData["Success"] = "Food & beverage order updated successfully.";
                return Redirect("~/Food/Edit/" + modelData.ID);
            }
            catch
            {
                ViewBag.Url = "Food";
                return View("ClosePopup");
            }
        }

        /// <summary>
        /// Delete accepts only POST requests that carry a valid anti-forgery token, and it replies
        /// with plain text for a script caller.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(long id)
        {
            try
            {
                using (BLFoodBeverage _BLOrder = new BLFoodBeverage())
                {
                    _BLOrder.DeleteFoodAndBeverageOrder(id);
                }
                return Content("Food order deleted successfully !");
            }
            catch
            {
                // Setting status 500 lets the caller tell a failure apart from the success text.
                Response.StatusCode = 500;
                return Content("Internal server error !");
            }
        }
    }
}

/*
 * Handles the admin pages for the holes of a course: a paged list per course, showing and editing
 * one hole with its targets, creating a hole with an optional image and video, deleting a hole or
 * its media, and bulk upload from a JSON file. Actions that reach data open a short-lived
 * BLHoleInfo or BLCourseInfo in a using block, so no business object is shared between requests.
 * Uploaded media are named after the hole id plus an extension that GetExtension checks against
 * the two allow-lists. IsInFolder limits file deletes to the matching Content folder. Write
 * actions read the admin id from the LoggedUser session entry. Failures are answered with the
 * ClosePopup view, or with a 500 text reply for script callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CylaTec.BusinessLogic;
using CylaTec.Filters;
using CylaTec.Model;
using CylaTec.Utility;
using Newtonsoft.Json;

namespace CylaTec.Controllers
{
    [HandleError]
    [AdminLogin]
    public class HoleInfoController : Controller
    {
        /// <summary>
        /// Allow-list of image extensions. GetExtension compares against it ignoring case, so
        /// ".JPG" passes as well as ".jpg".
        /// </summary>
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
        /// <summary>
        /// Allow-list of video extensions, used the same way as ImageExtensions for the second
        /// uploaded file.
        /// </summary>
        private static readonly string[] VideoExtensions = { ".mp4", ".webm", ".ogv", ".mov" };

        /// <summary>
        /// View page
        /// </summary>
        /// <returns>view object</returns>
        public ActionResult Index()
        {
            try
            {
                List<SelectListItem> lstCourses = new List<SelectListItem>();

                using (BLHoleInfo objBLHoleInfo = new BLHoleInfo())
                {
                    lstCourses = objBLHoleInfo.GetActiveCourses().ToList();
                }

                if (lstCourses == null || lstCourses.Count == 0)
                {
                    lstCourses = new List<SelectListItem>();
                }
                // A "--Select--" entry with an empty value goes in at index 0 and is marked
                // selected. The dropdown therefore starts with no course chosen, even when the
                // business layer returns no courses.
                lstCourses.Insert(0, new SelectListItem { Text = "--Select--", Value = string.Empty, Selected = true });

                return View(lstCourses);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Return functional result for holess
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <returns>Partial view</returns>
        public PartialViewResult PartialList(int pageNumber = 1)
        {
            List<DetailedHoleInfo> lstHolesList;
            long lCourseId;
            int pageCount;
            try
            {
                lstHolesList = new List<DetailedHoleInfo>();
                // The course id comes from the request rather than a parameter. With no courseId
                // the action returns null, and the caller gets an empty response instead of a
                // list.
                if (Request["courseId"] != null)
                {
                    lCourseId = Convert.ToInt64(Request["courseId"]);
                    using (BLHoleInfo objBlHoleInfo = new BLHoleInfo())
                    {
                        lstHolesList = objBlHoleInfo.GetHolesList(lCourseId, pageNumber).ToList();
                        // The business layer mixes one row with SNo 0 into the page, and that row
                        // carries TotalPages. For example, TotalPages 3 gives TotalItems of 3
                        // times Constants.PageSize, which the pager uses. This line expects such a
                        // row to be present.
                        pageCount = lstHolesList.Where(p => p.SNo == 0).FirstOrDefault().TotalPages;
                        ViewBag.TotalItems = pageCount * Constants.PageSize;
                        // TakeWhile stops at the first row with SNo 0. Only the hole rows before
                        // that summary row reach the partial view, and any rows after it are
                        // dropped as well.
                        return PartialView("_PartialHoleList", lstHolesList.TakeWhile(p => p.SNo != 0).ToList());

                    }
                }
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// View page for the selected course
        /// </summary>
        /// <param name="id"></param>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public ActionResult Details(int id, int courseId)
        {
            List<CourseDetail> objCourseDetail = new List<CourseDetail> { };
            try
            {
                using (BLCourseInfo objBlCourseInfo = new BLCourseInfo())
                {
                    // GetCourseDetail returns the rows for every hole of the course, typically one
                    // per target, so the next step keeps only the rows of the requested hole.
                    objCourseDetail = objBlCourseInfo.GetCourseDetail(new CourseInfo { ID = courseId });
                    if (objCourseDetail != null && objCourseDetail.Count > 0)
                    {
                        objCourseDetail = objCourseDetail.Where(p => p.HoleID == id).ToList();
                    }
                }

                // An empty result means the course query had no row for this hole. The view is
                // then given a single row built from the hole and its course, with every target
                // field zeroed or empty, so it can still render.
                if (objCourseDetail.Count == 0)
                {
                    using (BLHoleInfo objBLHoleInfo = new BLHoleInfo())
                    {
                        HoleInfo objHoleInfo = objBLHoleInfo.GetHoleById(new HoleInfo { ID = id });
                        CourseInfo objCourseInfo = new CourseInfo();

                        using (BLCourseInfo objBLCourseInfo = new BLCourseInfo())
                        {
                            // The course is looked up through the hole's own Course_ID, not the
                            // courseId argument. The header colour, name and address therefore
                            // follow the course the hole belongs to.
                            objCourseInfo = objBLCourseInfo.GetCourseById(new CourseInfo { ID = objHoleInfo.Course_ID });
                        }

                        objCourseDetail = new List<CourseDetail> { new CourseDetail
                        {
                                CourseID=objHoleInfo.Course_ID,
                                CourseAddress =objCourseInfo.Address,
                                CourseCreatedOn =DateTime.MinValue,
                                CourseName= objCourseInfo.Name,
                                CourseStatus =0,
                                HeaderBgColor= objCourseInfo.HeaderColor,
                                HoleCreatedOn =objHoleInfo.CreatedOn,
                                HoleID=objHoleInfo.ID,
                                HoleLatitude=objHoleInfo.Latitude,
                                HoleLongitude=objHoleInfo.Longitude,
                                HoleNo=objHoleInfo.HoleNo,
                                HoleStatus=objHoleInfo.Status_ID,
                                ImageUrl=objHoleInfo.ImageUrl,
                                Par=objHoleInfo.Par,
                                TargetCreatedOn=DateTime.MinValue,
                                TargetID=0,
                                TargetLatitude=0.00M,
                                TargetLongitude=0.00M,
                                TargetStatus=0,
                                Title=string.Empty,
                                Yardage=objHoleInfo.Yardage,
                                VideoUrl =objHoleInfo.VideoUrl
                        } };
                    }
                }
                
                return View(objCourseDetail);
            }
            catch
            {
                // Any failure, such as an unknown hole id, closes the popup and sends the user
                // back to the HoleInfo page instead of showing an error page.
                ViewBag.Url = "HoleInfo";
                return View("ClosePopup");
            }
        }

        /// <summary>
        /// To create new holes
        /// </summary>
        /// <returns></returns>
        public ActionResult Create()
        {
            try
            {
                using (BLHoleInfo objBlHoleInfo=new BLHoleInfo())
                {
                    // The course dropdown data travels in ViewBag.DdlData. The model is an empty
                    // CreateHoleInfo.
                    ViewBag.DdlData = objBlHoleInfo.GetActiveCoursesList();
                }

                return View(new CreateHoleInfo());
            }
            catch (Exception)
            {
                // If the course list can't be loaded, the user goes back to the list page instead
                // of seeing a create form with no courses.
                return RedirectToAction("Index");
            }
        }

        /// <summary>
        /// To create new record
        /// </summary>
        /// <param name="objCreateHoleInfo"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Create(CreateHoleInfo objCreateHoleInfo)
        {
            try
            {
                string sImageUrl = string.Empty;
                string sVideoUrl = string.Empty;

                // The admin id comes from the LoggedUser session entry. If that entry is missing,
                // the cast fails and the request ends in the catch block with the ClosePopup view.
                long lLoggedUserId = ((AdminInfo)Session["LoggedUser"]).ID;
                objCreateHoleInfo.ModifiedBy = lLoggedUserId;

                // The first uploaded file is taken as the image and the second as the video, by
                // position. An empty file input arrives with ContentLength 0 and is skipped.
                if (Request.Files.Count > 0 && Request.Files[0].ContentLength>0)
                {
                    // The hole id isn't known until CreateNewHole returns, so the URL handed to it
                    // has "#" where the id goes. GetExtension runs here first, so a disallowed
                    // type throws before any record is created or any file saved.
                    sImageUrl = "Content/hole-images/#" + GetExtension(Request.Files[0], ImageExtensions);
                }

                if (Request.Files[1].ContentLength > 0)
                {
                    sVideoUrl = "Content/hole-videos/#" + GetExtension(Request.Files[1], VideoExtensions);
                }

                objCreateHoleInfo.ImageUrl = sImageUrl;
                objCreateHoleInfo.VideoUrl = sVideoUrl;

                // The three target fields are copied from the raw request only when TargetNames is
                // posted. Otherwise they are set to empty strings rather than left null.
                if (Request["TargetNames"] != null)
                {
                    objCreateHoleInfo.TargetLatitudes = Request["TargetLatitudes"];
                    objCreateHoleInfo.TargetLongitudes = Request["TargetLongitudes"];
                    objCreateHoleInfo.TargetNames = Request["TargetNames"];
                }
                else
                {
                    objCreateHoleInfo.TargetLatitudes = string.Empty;
                    objCreateHoleInfo.TargetLongitudes = string.Empty;
                    objCreateHoleInfo.TargetNames = string.Empty;
                }

                using (BLHoleInfo objBlHoleInfo =new BLHoleInfo())
                {
                    // The id returned for the new hole names the saved files. For example, id 42
                    // with "green.PNG" is saved as Content/hole-images/42.PNG under the site root,
                    // keeping the upload's extension case.
                    long hole_ID= objBlHoleInfo.CreateNewHole(objCreateHoleInfo);
                    if (Request.Files.Count > 0 && Request.Files[0].ContentLength > 0)
                    {
                        sImageUrl = "Content/hole-images/" + hole_ID + GetExtension(Request.Files[0], ImageExtensions);
                        Request.Files[0].SaveAs(Server.MapPath("~/" + sImageUrl));
                    }

                    if (Request.Files[1].ContentLength > 0)
                    {
                        sVideoUrl = "Content/hole-videos/" + hole_ID + GetExtension(Request.Files[1], VideoExtensions);
                        Request.Files[1].SaveAs(Server.MapPath("~/" + sVideoUrl));
                    }

                }

                // Jump to success page
                TempData["Success"] = "Hole info created successfully.";
                // The redirect back to the create form carries the success message in TempData,
                // which lasts for the next request only.
                return Redirect("~/HoleInfo/Create");
            }
            catch (Exception ex)
            {
                // The exception is logged before the user sees the generic message. This includes
                // a rejected file type from GetExtension.
                LogManager.LogManagerInstanse.WriteErrorLog(ex);
                ViewBag.Error = "Unable to save the hole info.";
                ViewBag.Url = "HoleInfo";
                return View("ClosePopup");
            }
        }

        /// <summary>
        /// To update existing record page display
        /// </summary>
        /// <param name="id"></param>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public ActionResult Edit(int id, int courseId)
        {
            List<SelectListItem> lstCourses = new List<SelectListItem>();
            List<CourseDetail> objCourseDetail = new List<CourseDetail> { };
            EditHole objEditHole = new EditHole();

            try
            {

                using (BLCourseInfo objBLCourseInfo=new BLCourseInfo())
                {
                    // Unlike Details, this filters the result of GetCourseDetail without checking
                    // it for null first.
                    objCourseDetail = objBLCourseInfo.GetCourseDetail(new CourseInfo { ID = courseId }).Where(p => p.HoleID == id).ToList();
                }
                    using (BLHoleInfo objBLHoleInfo = new BLHoleInfo())
                    {
                        // One BLHoleInfo supplies both the course list and, when no course row
                        // matched, the hole record used for the fallback.
                        lstCourses = objBLHoleInfo.GetActiveCourses().ToList();
                        if (objCourseDetail.Count == 0)
                        {
                                HoleInfo objHoleInfo = objBLHoleInfo.GetHoleById(new HoleInfo { ID = id });

                            // The fallback row leaves the course name, address and header colour
                            // empty. Unlike the one in Details, it also carries Handicamp and
                            // TextDesc, because the edit form needs them.
                            objCourseDetail = new List<CourseDetail> { new CourseDetail
                        {
                                CourseID=objHoleInfo.Course_ID,
                                CourseAddress =string.Empty,
                                CourseCreatedOn =DateTime.MinValue,
                                CourseName= string.Empty,
                                CourseStatus =0,
                                HeaderBgColor=string.Empty,
                                HoleCreatedOn =objHoleInfo.CreatedOn,
                                HoleID=objHoleInfo.ID,
                                HoleLatitude=objHoleInfo.Latitude,
                                HoleLongitude=objHoleInfo.Longitude,
                                HoleNo=objHoleInfo.HoleNo,
                                HoleStatus=objHoleInfo.Status_ID,
                                ImageUrl=objHoleInfo.ImageUrl,
                                Par=objHoleInfo.Par,
                                TargetCreatedOn=DateTime.MinValue,
                                TargetID=0,
                                TargetLatitude=0.00M,
                                TargetLongitude=0.00M,
                                TargetStatus=0,
                                Title=string.Empty,
                                Yardage=objHoleInfo.Yardage,
                                VideoUrl=objHoleInfo.VideoUrl,
                                Handicamp= objHoleInfo.Handicamp,
                                TextDesc= objHoleInfo.TextDesc
                            } };
                        }
                    }
                

                // The placeholder goes in at index 0 so the dropdown offers "--Select--" above the
                // active courses.
                lstCourses.Insert(0, new SelectListItem { Selected = true, Text = "--Select--", Value = string.Empty });
                // EditHole bundles the course dropdown and the hole rows, so the view receives a
                // single model.
                objEditHole = new EditHole { ActiveCourses = lstCourses, HoleDetailWithTargets = objCourseDetail };
                return View(objEditHole);
            }
            catch (Exception)
            {
                return RedirectToAction("Index");
            }
        }

        /// <summary>
        /// To update existing record
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Edit(int id, FormCollection collection)
        {
            try
            {
                int par = 0;
                double longitude = 0;
                double latitude = 0;
                string sImageURL = string.Empty;
                int holeCourseId = 0;
                int yardage = 0;
                int handicamp = 0;
                string sTextDesc = string.Empty;
                string sTargetName = string.Empty;
                string sTagetLongitude = string.Empty;
                string sTargetLatitude = string.Empty;
                string sTargetId = string.Empty;
                string sVideoUrl = string.Empty;

                // Each numeric field keeps 0 when it is posted empty. Text that isn't a number
                // makes Convert throw, which lands in the catch block with the ClosePopup view.
                if (!string.IsNullOrEmpty(Request["txtPar"]))
                {
                    par = Convert.ToInt32(Request["txtPar"]);
                }

                if (!string.IsNullOrEmpty(Request["txtYardage"]))
                {
                    yardage = Convert.ToInt32(Request["txtYardage"]);
                }

                if (!string.IsNullOrEmpty(Request["ddlActiveCourses"]))
                {
                    holeCourseId = Convert.ToInt32(Request["ddlActiveCourses"]);
                }

                if (!string.IsNullOrEmpty(Request["txtHoleLongi"]))
                {
                    longitude = Convert.ToDouble(Request["txtHoleLongi"]);
                }

                if (!string.IsNullOrEmpty(Request["txtHoleLati"]))
                {
                    latitude = Convert.ToDouble(Request["txtHoleLati"]);
                }

                // A new image is saved as the hole id plus its extension, so a new upload with the
                // same extension overwrites the earlier file. With no upload, the current URL is
                // kept from the txtPic field.
                if (Request.Files.Count > 0 && Request.Files[0].ContentLength > 0)
                {
                    sImageURL = "Content/hole-images/" + id + GetExtension(Request.Files[0], ImageExtensions);
                    Request.Files[0].SaveAs(Server.MapPath("~/" + sImageURL));
                }
                else
                {
                    sImageURL = Request["txtPic"];
                }

                // The video follows the same rule as the image. A new upload is saved under the
                // hole id, otherwise the txtVideoUrl field keeps the current URL.
                if (Request.Files[1].ContentLength > 0)
                {
                    sVideoUrl = "Content/hole-videos/" + id + GetExtension(Request.Files[1], VideoExtensions);
                    Request.Files[1].SaveAs(Server.MapPath("~/" + sVideoUrl));
                }
                else
                {
                    sVideoUrl = Request["txtVideoUrl"];
                }

                // The target names, coordinates and ids are passed through as posted strings
                // without parsing. Interpreting them is left to UpdateHoleInfo.
                if (!string.IsNullOrEmpty(Request["txtTarget"]))
                {
                    sTargetName = Request["txtTarget"];
                }

                if (!string.IsNullOrEmpty(Request["txtLongi"]))
                {
                    sTagetLongitude = Request["txtLongi"];
                }

                if (!string.IsNullOrEmpty(Request["txtLati"]))
                {
                    sTargetLatitude = Request["txtLati"];
                }

                if (!string.IsNullOrEmpty(Request["txtTargetId"]))
                {
                    sTargetId = Request["txtTargetId"];
                }

                if (!string.IsNullOrEmpty(Request["txtHandicamp"]))
                {
                    handicamp = Convert.ToInt32(Request["txtHandicamp"]);
                }

                if (!string.IsNullOrEmpty(Request["txtTextDesc"]))
                {
                    sTextDesc = Request["txtTextDesc"];
                }

                long lLoggedUserId = ((AdminInfo)Session["LoggedUser"]).ID;
                using (BLHoleInfo objBlHoleInfo=new BLHoleInfo())
                {
                    // All fields go to one UpdateHole call. Media files have already been written
                    // to disk by this point, so a failure here leaves a new file in place with the
                    // old URL still recorded.
                    objBlHoleInfo.UpdateHoleInfo(new UpdateHole
                    {
                        CourseId = holeCourseId,
                        HoleId = id,
                        ImageUrl = sImageURL,
                        Latitude = latitude,
                        Longitude = longitude,
                        ModifiedBy = lLoggedUserId,
                        Par = par,
                        TargetIds = sTargetId,
                        TargetLatitude = sTargetLatitude,
                        TargetLongitude = sTagetLongitude,
                        TargetNames = sTargetName,
                        Yardage = yardage,
                        Handicamp = handicamp,
                        TextDesc = sTextDesc,
                        VideoUrl = sVideoUrl
                    });
                }

                // Jump to success page
                TempData["Success"] = "Hole info updated successfully.";
                // The redirect reopens the edit page using the posted course id. That id is 0 if
                // the dropdown was left on "--Select--".
                return Redirect("~/HoleInfo/Edit?id=" + id + "&courseId=" + holeCourseId);
            }
            catch (Exception ex)
            {
                LogManager.LogManagerInstanse.WriteErrorLog(ex);
                ViewBag.Error = "Unable to save the hole info.";
                ViewBag.Url = "HoleInfo";
                return View("ClosePopup");
            }
        }

        /// <summary>
        /// To delete the existing record
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            try
            {
                using (BLHoleInfo objBlHoleInfo = new BLHoleInfo())
                {
                    objBlHoleInfo.DeleteHole(new HoleInfo { ID = id });
                }
                // The reply is plain text for the calling script, not a view.
                return Content("Hole info deleted successfully !");
            }
            catch
            {
                // The 500 status lets the calling script tell a failure from success, since both
                // replies are plain text.
                Response.StatusCode = 500; //Error display from js
                return Content("Internal server error !");
            }
        }

        /// <summary>
        /// To delete the existing image
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteImage(int id, string imageUrl)
        {
            try
            {
                using (BLHoleInfo objBlHoleInfo = new BLHoleInfo())
                {
                    // The record is updated first. The false flag picks the image variant of
                    // DeleteImage, and DeleteVideo passes true.
                    objBlHoleInfo.DeleteImage(new HoleInfo { ID = id }, false);
                    try
                    {
                        //Deleting file itself
                        string sImagePath = Server.MapPath("~/" + imageUrl);
                        if (IsInFolder(sImagePath, "~/Content/hole-images/") && System.IO.File.Exists(sImagePath))
                        {
                            System.IO.File.Delete(sImagePath);
                        }
                    }
                    catch
                    {

                    }
                }
                return Content("Image deleted successfully !");
            }
            catch
            {
                Response.StatusCode = 500; //Error display from js
                return Content("Internal server error !");
            }
        }

        /// <summary>
        /// Same steps as DeleteImage, but it passes true to DeleteImage and only deletes files
        /// inside the hole-videos folder.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteVideo(int id, string videoUrl)
        {
            try
            {
                using (BLHoleInfo objBlHoleInfo = new BLHoleInfo())
                {
                    objBlHoleInfo.DeleteImage(new HoleInfo { ID = id }, true);
                    try
                    {
                        //Deleting file itself
                        string sVideoPath = Server.MapPath("~/" + videoUrl);
                        if (IsInFolder(sVideoPath, "~/Content/hole-videos/") && System.IO.File.Exists(sVideoPath))
                        {
                            System.IO.File.Delete(sVideoPath);
                        }
                    }
                    catch
                    {

                    }
                }
                return Content("Video deleted successfully !");
            }
            catch
            {
                Response.StatusCode = 500; //Error display from js
                return Content("Internal server error !");
            }
        }

        /// <summary>
        /// Extension of an uploaded image or video; any other type is refused before anything is saved.
        /// </summary>
        private static string GetExtension(HttpPostedFileBase file, string[] allowed)
        {
            // Path.GetExtension returns the last dot segment with its original case. For example,
            // "clip.final.MP4" gives ".MP4", and a name without a dot gives an empty string, which
            // no list contains, so it throws.
            string sExtension = Path.GetExtension(file.FileName);
            if (!allowed.Contains(sExtension, StringComparer.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("File type not allowed: " + sExtension);
            }
            return sExtension;
        }

        private bool IsInFolder(string filePath, string folder)
        {
            // Both paths go through GetFullPath, which resolves ".." segments before the
            // comparison. The base always ends with one separator, so a sibling folder such as
            // "hole-images-old" doesn't pass as a prefix of "hole-images".
            string sBase = Path.GetFullPath(Server.MapPath(folder)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Upload info
        /// </summary>
        /// <returns></returns>
        
        public ActionResult BulkUploadHoleInfo()
        {
            // The form posts back to the overload below, which takes the uploaded JSON file.
            return View();
        }

        /// <summary>
        /// To upload holes info
        /// </summary>
        /// <param name="formData"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult BulkUploadHoleInfo(FormCollection formData)
        {
            try
            {
                long lLoggedUserId = ((AdminInfo)Session["LoggedUser"]).ID;
                // The temporary file name comes from the current time to the second in a 12-hour
                // format. For example, 3:04:05 PM on 7 March gives 07032024_030405.txt in the Temp
                // folder.
                string sFilePath = @"~/Temp/"+DateTime.Now.ToString("ddMMyyyy_hhmmss")+".txt";
                // Save uploaded file
                if (Request.Files.Count > 0 && Request.Files[0].ContentLength > 0)
                {
                    // With no file posted, nothing is saved. The ReadAllText that follows then
                    // fails, and the catch shows the invalid-format message.
                    Request.Files[0].SaveAs(Server.MapPath(sFilePath));
                }

                List<JsonUploadHole> objHoleList = new List<JsonUploadHole>();
                // The whole file is read into memory and the temporary copy is deleted before
                // parsing. The file is removed even when the JSON turns out to be invalid.
                string sJson = System.IO.File.ReadAllText(Server.MapPath(sFilePath));
                System.IO.File.Delete(Server.MapPath(sFilePath));
                // The file must hold a JSON array of JsonUploadHole objects. ToDataTable turns the
                // list into a table, so UploadHoleInfo receives every hole in a single call.
                objHoleList = JsonConvert.DeserializeObject<List<JsonUploadHole>>(sJson);

                using (BLHoleInfo objBlHoleInfo=new BLHoleInfo())
                {
                    objBlHoleInfo.UploadHoleInfo(AppExtentions.ToDataTable(objHoleList), lLoggedUserId);
                }
                ViewBag.Url = "HoleInfo";
                return View("ClosePopup");
            }
            catch (Exception)
            {
                // Every failure in this action, including a missing session or a database error,
                // is reported to the user as an invalid file format.
                ViewBag.UploadError = "Unable to upload data. Invalid file format.";
                return View();
            }

        }

    }
}

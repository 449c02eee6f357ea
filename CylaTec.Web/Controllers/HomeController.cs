/*
 * Handles admin sign-in and sign-out. The login POST copies the email and password into an
 * AdminInfo and passes it to BLAdminInfo.Login. A result with a non-empty FirstName counts as
 * success: the user is stored in Session["LoggedUser"] and given a forms-authentication ticket,
 * then sent to the course list. Failures go back to the GET Index with a TempData message.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using CylaTec.BusinessLogic;
using CylaTec.Filters;
using CylaTec.Model;
using CylaTec.Utility;

namespace CylaTec.Controllers
{
    [HandleError]
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Method to submit login form data
        /// </summary>
        /// <param name="formData"></param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        public ActionResult Index(FormCollection formData)
        {
            // The outer catch only receives what the inner catch rethrows after logging it, so any
            // error ends with the login view being shown again.
            try
            {
                //defining variable to save error/trace log
                StringBuilder log = new StringBuilder();

                //Initialize model
                AdminInfo modelData = new AdminInfo();

                try
                {
                    //Add log 
                    log.Append("Start From : Index() method in HomeController.cs");

                    #region Save model 

                    //Save form values in model
                    modelData.Email = formData["email"];
                    // No checks are made here; empty or missing fields reach Login as null or
                    // empty strings.
                    modelData.Password = formData["password"];


                    #endregion

                    using (BLAdminInfo objBLAdminInfo = new BLAdminInfo())
                    {
                        //Get the admin user
                        modelData = objBLAdminInfo.Login(modelData);

                        // Success is judged only by whether Login filled in FirstName, so a result
                        // with no first name is treated as an invalid login.
                        if (!string.IsNullOrEmpty(modelData.FirstName))
                        {
                            //Record the login in Session
                            Session["LoggedUser"] = modelData;
                            // The cookie is not persistent (false), and the ticket's user name is
                            // FirstName rather than the email.
                            FormsAuthentication.RedirectFromLoginPage(modelData.FirstName, false);

                            return RedirectToAction("Index", "Course");
                        }
                        else
                        {
                            // TempData survives the redirect below, so the GET Index view can
                            // still show the message.
                            TempData["Message"] = ErrorMessages.InvalidLogin;
                        }
                    }

                    //Log
                    log.Append("End From : Index() method in HomeController.cs");

                    return RedirectToAction("Index");
                }
                catch (Exception ex)
                {
                    //capture error during method execution
                    LogManager.LogManagerInstanse.WriteErrorLog(ex);
                    // Rethrowing still runs the finally block first, so the trace log is written
                    // before the outer catch returns the view.
                    throw;
                }
                finally
                {
                    //trace log file
                    LogManager.LogManagerInstanse.WriteTraceLog(log);
                    // On a successful login the early return skips the "End From" line, so that
                    // trace entry ends after the start line.
                    log = null;
                }
            }
            catch (Exception)
            {
                return View("Index");
            }
        }

        /// <summary>
        /// All three steps are needed. Clearing the session entry and abandoning the session remove
        /// the stored user, and SignOut removes the forms ticket.
        /// </summary>
        [AdminLogin]
        [HttpPost]
        public ActionResult LogOff()
        {
            Session["LoggedUser"] = null;
            FormsAuthentication.SignOut();
            Session.Abandon();

            return RedirectToAction("Index");
        }

        /// <summary>
        /// NonAction stops MVC from routing requests to this method, so it can only be called from
        /// code.
        /// </summary>
        [NonAction]
        public ActionResult AdminPanel()
        {
            return View();
        }


    }
}

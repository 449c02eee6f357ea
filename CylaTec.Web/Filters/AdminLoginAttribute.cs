using System.Web.Mvc;
using System.Web.Routing;
using CylaTec.Model;

namespace CylaTec.Filters
{
    /// <summary>
    /// Lets an action run only while Session["LoggedUser"] holds the logged-in admin; any other
    /// request is redirected to Home/Index, the login page.
    /// </summary>
    public class AdminLoginAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (!(filterContext.HttpContext.Session["LoggedUser"] is AdminInfo))
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary { { "controller", "Home" }, { "action", "Index" } });
            }
        }
    }
}

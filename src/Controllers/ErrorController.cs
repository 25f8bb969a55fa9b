/*
 * Renders error pages: each action copies the error message and HTTP status code from route data
 * into ViewBag for its view, then sends that code as the response status.
 */
using System.Web.Mvc;

namespace Vendor_Zenrino.Controllers
{
    /// <summary>
    /// Lets users who are not signed in still reach the error pages.
    /// </summary>
    [AllowAnonymous]
    public class ErrorController : Controller
    {
        public ActionResult Index()
        {

            ViewBag.errormessage = RouteData.Values["ErrorMessage"];
            ViewBag.status = RouteData.Values["httpStatusCode"];
            // Convert.ToInt32 turns a missing route value (null) into 0 and parses a string such
            // as "404" into 404.
            Response.StatusCode = System.Convert.ToInt32(RouteData.Values["httpStatusCode"]);
            // Keeps IIS from replacing this view with its own custom error page when the status is
            // an error code.
            Response.TrySkipIisCustomErrors = true;
            return View();
        }

        public ActionResult BadRequest()
        {

            ViewBag.errormessage = RouteData.Values["ErrorMessage"];
            ViewBag.status = RouteData.Values["httpStatusCode"];
            Response.StatusCode = System.Convert.ToInt32(RouteData.Values["httpStatusCode"]);
            Response.TrySkipIisCustomErrors = true;
            return View();
        }

        public ActionResult NotFound()
        {

            ViewBag.errormessage = RouteData.Values["ErrorMessage"];
            ViewBag.status = RouteData.Values["httpStatusCode"];
            Response.StatusCode = System.Convert.ToInt32(RouteData.Values["httpStatusCode"]);
            Response.TrySkipIisCustomErrors = true;
            return View();
        }

        public ActionResult InternalServer()
        {

            ViewBag.errormessage = RouteData.Values["ErrorMessage"];
            ViewBag.status = RouteData.Values["httpStatusCode"];
            Response.StatusCode = System.Convert.ToInt32(RouteData.Values["httpStatusCode"]);
            Response.TrySkipIisCustomErrors = true;
            return View();
        }
    }
}

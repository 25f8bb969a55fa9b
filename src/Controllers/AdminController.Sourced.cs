/*
 * Renders the Sourced admin page when the current user passes the page-access check, filling a
 * view model with user, brand and profile lists. Otherwise it redirects to the access-denied
 * action.
 */
using System;
using System.Web.Mvc;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        public ActionResult Sourced()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("Sourced", this.cUserId))
                {
                    SourcedViewModel model = new SourcedViewModel()
                    {
                        UserModelList = GetUser(),
                        BrandModelList = GetBrands(),
                        UserProfileModels = GetUserProfileModels(cUserId)
                    };
                    // BindSourcedViewModel receives the already populated model plus three empty
                    // strings and "0", and the model it returns replaces the local one before
                    // rendering.
                    model = BindSourcedViewModel(model, "", "", "", "0");
                    return View("Sourced", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

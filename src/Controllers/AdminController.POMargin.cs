/*
 * Serves the POMargin admin page. If the current user passes a page-access check for "POMargin",
 * it binds margin details with empty string arguments and "0", adds the user's profile, customers
 * and users, and renders the POMargin view. Otherwise it redirects to AccessDenied.
 */
using Newtonsoft.Json;
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        public ActionResult POMargin()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("POMargin", cUserId))
                {
                    POMarginViewModel POMargindetailvwmodel = new POMarginViewModel();
                    // The binder's return value replaces the new instance, so the lists assigned
                    // below go onto whichever object it returns.
                    POMargindetailvwmodel = BindPOMarginDetailsViewModel(POMargindetailvwmodel, "", "", "", "", "", "0");
                    POMargindetailvwmodel.UserProfileModels = GetUserProfileModels(cUserId);
                    POMargindetailvwmodel.CustomerModelList = GetCustomers();
                    POMargindetailvwmodel.UserModelList = GetUser();
                    return View("POMargin", POMargindetailvwmodel);
                }
                else
                    return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

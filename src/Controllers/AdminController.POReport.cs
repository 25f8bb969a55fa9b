/*
 * Serves two admin report pages from one partial controller. EnquiryReport takes a posted filter
 * form and turns each filter into a trimmed string or an empty one. It then refills the customer
 * and user lists and passes the filters to BindEnquiryReportViewModel, which builds the model the
 * view shows. POReport shows a blank purchase-order report form only when GetPageAccess allows it,
 * and otherwise redirects to the AccessDenied action. Both actions call SetDefaultInfo first.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Web.Security;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EnquiryReport(EnquiryReportViewModel model)
        {

            try
            {

                SetDefaultInfo();
                string csSearch = "";
                string csStartDate = "";
                string csEndDate = "";
                string csCustomer = "";
                string csUser = "";
                string csEnquiryType = "";
                string csType = "";
                // Each filter becomes its trimmed value, or an empty string when it is null or
                // blank: "  abc " gives "abc", while null or "   " gives "".
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    csSearch = (model.Search ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    csStartDate = (model.StartDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    csEndDate = (model.EndDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.Customer ?? "").Trim()))
                {
                    csCustomer = (model.Customer ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.User ?? "").Trim()))
                {
                    csUser = (model.User ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.EnquiryType ?? "").Trim()))
                {
                    csEnquiryType = (model.EnquiryType ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.Type ?? "").Trim()))
                {
                    csType = (model.Type ?? "").Trim();
                }
                // The lists for the dropdowns are reloaded from GetCustomers and GetUser before
                // the form is shown again.
                model.CustomerModelList = GetCustomers();
                model.UserModelList = GetUser();
                // The model is replaced by what BindEnquiryReportViewModel returns, given the
                // seven cleaned filters and the constant "1".
                model = BindEnquiryReportViewModel(model, csSearch, csStartDate, csEndDate, csCustomer, csUser, csEnquiryType, csType, "1");
                model.QuotePrice = model.QuotePrice;
                model.TAT = model.TAT;
                return View("EnquiryReport", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public ActionResult POReport()
        {

            try
            {
                // This runs before GetPageAccess, which reads cUserId.
                SetDefaultInfo();
                if (GetPageAccess("POReport", cUserId))
                {
                    // A new model with no filters set gets the current user's profile and the
                    // customer and user lists for the form.
                    POReportViewModel m = new POReportViewModel();
                    m.UserProfileModels = GetUserProfileModels(cUserId);
                    m.CustomerModelList = GetCustomers();
                    m.UserModelList = GetUser();
                    return View("POReport", m);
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

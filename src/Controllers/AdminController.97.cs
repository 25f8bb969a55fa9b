using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.ViewModels;
using Newtonsoft.Json;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.Owin.Security;
using System.Security.Claims;
using Microsoft.Owin.Security.Cookies;
using Microsoft.Owin.Host.SystemWeb;
using Microsoft.AspNet.Identity;
using System.Data.Common;
using System.Dynamic;
using Vendor_Zenrino.Extensions;
using Microsoft.AspNet.Identity.Owin;
using System.Web.Helpers;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Enquiry Report
        /// <summary>
        /// Shows the enquiry report page. The report is loaded with its default filter, and the
        /// profile, customer and user lists are loaded only after the page-access check passes.
        /// </summary>
        public ActionResult EnquiryReport()
        {
            try
            {
                // Called before the access check because the check and the profile lookup below
                // both read cUserId.
                SetDefaultInfo();

                if (GetPageAccess("EnquiryReport", cUserId))
                {
                    EnquiryReportViewModel EnquiryReportViewModel = new EnquiryReportViewModel();

                    // Default filter: every argument is blank except "QUOTED" and "0", so the page
                    // opens on quoted enquiries.
                    EnquiryReportViewModel = BindEnquiryReportViewModel(EnquiryReportViewModel, "", "", "", "", "", "QUOTED", "", "0");

                    EnquiryReportViewModel.UserProfileModels = GetUserProfileModels(cUserId);
                    EnquiryReportViewModel.CustomerModelList = GetCustomers();
                    EnquiryReportViewModel.UserModelList = GetUser();


                    return View("EnquiryReport", EnquiryReportViewModel);
                }
                else
                {
                    // Users without access get no report data and are sent to the AccessDenied
                    // action of this controller.
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}

using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Purchase Order Report
        [HttpPost]
        [ValidateInput(false)]
        public async Task<ActionResult> POReport(POReportViewModel model)
        {
            try
            {
                SetDefaultInfo();

                string po = "";
                string sdt = "";
                string edt = "";
                string cus = "";
                string user = "";

                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    po = (model.Search ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    sdt = (model.StartDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    edt = (model.EndDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.Customer ?? "").Trim()))
                {
                    cus = (model.Customer ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.User ?? "").Trim()))
                {
                    user = (model.User ?? "").Trim();
                }
                model = BindPOReportViewModel(model, po, sdt, edt, cus, user, "1");
                model.CustomerModelList = GetCustomers();
                model.UserModelList = GetUser();
                return View("POReport", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region Approve Quotation

        [HttpPost]
        [ValidateInput(false)]
        public async Task<ActionResult> QuotationApproved(QuotationApproveViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string en = "";
                string sdt = "";
                string edt = "";

                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    en = (model.Search ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    sdt = (model.StartDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    edt = (model.EndDate ?? "").Trim();
                }
                model = BindQuotationApprovedViewModel(model, en, sdt, edt, "1");
                return View("QuotationApproved", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

#if OTHER_VERSION // another version of this enum (Increment uses the one in .100); see README
        public enum Mode : int
        {
            AlphaNumeric = 1,
            Alpha = 2,
            Numeric = 3,
        }
#endif
    }
}

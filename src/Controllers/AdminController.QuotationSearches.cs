/*
 * Four POST search actions share one flow: call SetDefaultInfo, turn the posted Search, StartDate
 * and EndDate text into trimmed strings, pass them to a matching Bind...ViewModel helper, and
 * render the named view with the model it returns. A blank, whitespace-only or null field becomes
 * an empty string before binding. The Quotation action also sets the buyer billing address list
 * before binding. The QuotationApprove action binds without the extra "1" argument and adds user
 * profiles after binding.
 */
#nullable disable
#pragma warning disable SG0016

using System;
using System.Data.Entity;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Handles a search post for the EnquiryHold list. It returns the same view with the model
        /// rebuilt from the filter values.
        /// </summary>
        [HttpPost]
        public async System.Threading.Tasks.Task<ActionResult> EnquiryHold(EnquiryHoldViewModel model)
        {
            try
            {
                // Runs first in every action here, before any posted input is read.
                SetDefaultInfo();
                string search = "";
                string strdate = "";
                string enddate = "";
                // The null fallback plus Trim means null, "" and "   " all leave search as "",
                // while "  abc " becomes "abc". The two date fields follow the same rule, so the
                // binder only ever gets non-null trimmed strings.
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    search = (model.Search ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    strdate = (model.StartDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    enddate = (model.EndDate ?? "").Trim();
                }
                // The binder's return value replaces the posted model, so the view shows whatever
                // the binder builds, not the raw post.
                model = BindEnquiryHoldViewModel(model, search, strdate, enddate, "1");

                return View("EnquiryHold", model);
            }
            catch (Exception ex)
            {
                // Rethrows whatever was caught, so errors from binding or view lookup still reach
                // the caller.
                throw ex;
            }

        }

        [HttpPost]
        public async System.Threading.Tasks.Task<ActionResult> Quoted(QuotedViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string strdate = "";
                string enddate = "";

                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    search = (model.Search ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    strdate = (model.StartDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    enddate = (model.EndDate ?? "").Trim();
                }
                // Same normalise-then-bind flow as EnquiryHold, using BindQuotedViewModel.
                model = BindQuotedViewModel(model, search, strdate, enddate, "1");

                

                return View("Quoted", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        [HttpPost]
        public async System.Threading.Tasks.Task<ActionResult> Quotation(QuotationViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string strdate = "";
                string enddate = "";

                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    search = (model.Search ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    strdate = (model.StartDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    enddate = (model.EndDate ?? "").Trim();
                }
                // The billing addresses are set before binding. They reach the view only if the
                // model returned by BindQuotationViewModel still carries them.
                model.BuyerBillingAddressList = GetBuyerAddress();
                model = BindQuotationViewModel(model, search, strdate, enddate, "1");



                return View("Quotation", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        [HttpPost]
        public async System.Threading.Tasks.Task<ActionResult> QuotationApprove(QuotationApproveViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string strdate = "";
                string enddate = "";

                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    search = (model.Search ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    strdate = (model.StartDate ?? "").Trim();
                }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    enddate = (model.EndDate ?? "").Trim();
                }
                // Unlike the other three actions, this binder call gets only the three filter
                // strings.
                model = BindQuotationApproveViewModel(model, search, strdate, enddate);
                // User profiles are loaded for cUserId after binding, so they sit on the model the
                // view receives.
                model.UserProfileModels = GetUserProfileModels(cUserId);



                return View("QuotationApprove", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}

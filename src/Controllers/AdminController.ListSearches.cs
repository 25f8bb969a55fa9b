/*
 * Handles the filter-form posts for the admin list pages. Each action reads filter values from the
 * posted view model and turns each into a trimmed string, or "" when it is missing or blank. It
 * then passes those strings to the page's Bind...ViewModel helper and renders the view of the same
 * name with the model that helper returns. Some actions also attach user, customer or address
 * lookup lists, either before or after binding. VendorStocks works differently: a non-empty reset
 * value throws away the posted input instead of binding it.
 */
using System;
using System.Web.Mvc;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Models;
using System.Threading.Tasks;
using System.Data.Entity.Validation;
using System.Web;
using Vendor_Zenrino.Extensions;
namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// View POAssign to public async Task<ActionResult>
        /// </summary>
        #region View POAssign

        /// <summary>
        /// View POAssign to public async Task<ActionResult>
        /// </summary>
        #region View POAssign
        [HttpPost]
        public async Task<ActionResult> POAssign(POAssignViewModel model)
        {
            try
            {
                // This call comes first, ahead of any filter reading, as it does in every action
                // in this file.
                SetDefaultInfo();
                string search = "";
                string startdate = "";
                string enddate = "";
                // Interpolating with $"{...}" turns a null property into "" before Trim runs, so a
                // missing field cannot throw here. For example, Search = "  ABC " becomes "ABC",
                // while null or "   " leaves search as "". Whatever type StartDate and EndDate
                // have, their default string form is what goes on to the bind helper.
                if (!string.IsNullOrWhiteSpace($"{model.Search}".Trim())) { search = $"{model.Search}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.StartDate}".Trim())) { startdate = $"{model.StartDate}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.EndDate}".Trim())) { enddate = $"{model.EndDate}".Trim(); }

                // These lists are set before binding, so they are on the model the bind helper
                // receives. Because the helper's return value replaces model, the lists reach the
                // view only if the helper passes them through.
                model.UserModelList = GetUser();
                model.UserProfileModels = GetUserProfileModels(cUserId);
                // The helper gets the cleaned strings as separate arguments, so it does not need
                // to read or trim the raw Search and date fields itself.
                model = BindPOAssignViewModel(model, search, startdate, enddate);
                return View("POAssign", model);
            }
            catch (Exception ex)
            {
                // Any failure in the steps above goes back to the caller; this action handles none
                // of them itself.
                throw ex;
            }
        }


        #endregion
        #endregion




        /// <summary>
        /// View POSourced to public async Task<ActionResult>
        /// </summary>
        #region View POSourced

        /// <summary>
        /// View POSourced to public async Task<ActionResult>
        /// </summary>
        #region View POSourced
        [HttpPost]
        public async Task<ActionResult> POSourced(POSourcedViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string startdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace($"{model.Search}".Trim())) { search = $"{model.Search}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.StartDate}".Trim())) { startdate = $"{model.StartDate}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.EndDate}".Trim())) { enddate = $"{model.EndDate}".Trim(); }

                // Unlike POAssign, this action attaches no lookup lists, so the view gets only
                // what BindPOSourcedViewModel puts on the model.
                model = BindPOSourcedViewModel(model, search, startdate, enddate);
                return View("POSourced", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
        #endregion




        /// <summary>
        /// View POMargin to public async Task<ActionResult>
        /// </summary>
        #region View POMargin

        /// <summary>
        /// View POMargin to public async Task<ActionResult>
        /// </summary>
        #region View POMargin
        [HttpPost]
        public async Task<ActionResult> POMargin(POMarginViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string startdate = "";
                string enddate = "";
                string customer = "";
                string user = "";

                if (!string.IsNullOrWhiteSpace($"{model.Search}".Trim())) { search = $"{model.Search}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.StartDate}".Trim())) { startdate = $"{model.StartDate}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.EndDate}".Trim())) { enddate = $"{model.EndDate}".Trim(); }
                // Customer and User go through the same null-to-empty trimming as the other
                // filters. An unselected value arrives at the helper as "".
                if (!string.IsNullOrWhiteSpace($"{model.Customer}".Trim())) { customer = $"{model.Customer}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.User}".Trim())) { user = $"{model.User}".Trim(); }

                // The final argument is the fixed literal "1" on every request, and PurchaseOrders
                // passes the same literal to its own helper. Together with the customer and user
                // strings, this helper receives five filter values.
                model = BindPOMarginDetailsViewModel(model, search, startdate, enddate, customer, user, "1");
                // These lists are attached after binding, so they are present on the rendered
                // model whatever object the helper returns.
                model.CustomerModelList = GetCustomers();
                model.UserModelList = GetUser();
                return View("POMargin", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
        #endregion




        /// <summary>
        /// View POGenerate to public async Task<ActionResult>
        /// </summary>
        #region View POGenerate

        /// <summary>
        /// View POGenerate to public async Task<ActionResult>
        /// </summary>
        #region View POGenerate
        [HttpPost]
        public async Task<ActionResult> POGenerate(POGenerateViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string startdate = "";
                string enddate = "";

                if (!string.IsNullOrWhiteSpace($"{model.Search}".Trim())) { search = $"{model.Search}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.StartDate}".Trim())) { startdate = $"{model.StartDate}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.EndDate}".Trim())) { enddate = $"{model.EndDate}".Trim(); }

                // The billing address list is set before binding, so, as in POAssign, it stays on
                // the model only if BindPOGenerateViewModel keeps it.
                model.BuyerBillingAddressList = GetBuyerAddress();
                model = BindPOGenerateViewModel(model, search, startdate, enddate);
                return View("POGenerate", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
        #endregion




        /// <summary>
        /// View PurchaseOrders to public async Task<ActionResult>
        /// </summary>
        #region View PurchaseOrders

        /// <summary>
        /// View PurchaseOrders to public async Task<ActionResult>
        /// </summary>
        #region View PurchaseOrders
        [HttpPost]
        public async Task<ActionResult> PurchaseOrders(PurchaseOrdersViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string startdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace($"{model.Search}".Trim())) { search = $"{model.Search}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.StartDate}".Trim())) { startdate = $"{model.StartDate}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.EndDate}".Trim())) { enddate = $"{model.EndDate}".Trim(); }

                // The fixed literal "1" is passed here too, alongside the three cleaned filter
                // strings.
                model = BindPurchaseOrdersViewModel(model, search, startdate, enddate, "1");
                return View("PurchaseOrders", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
        #endregion




        /// <summary>
        /// View VendorStocks to public async Task<ActionResult>
        /// </summary>
        #region View VendorStocks

        /// <summary>
        /// View VendorStocks to public async Task<ActionResult>
        /// </summary>
        #region View VendorStocks
        [HttpPost]
        public async Task<ActionResult> VendorStocks(VendorStocksViewModel model, string reset)
        {
            try
            {
                SetDefaultInfo();
                // Any non-empty reset value, whatever its content, takes this branch; a null or ""
                // value goes to the bind branch.
                if (!string.IsNullOrEmpty(reset))
                {
                    // MVC HTML helpers show values held in ModelState ahead of the model's own
                    // properties. Clearing it makes the form render empty instead of echoing the
                    // posted input.
                    ModelState.Clear();
                    // The fresh model has not been through BindVendorStocksViewModel, so the view
                    // gets only the view model's default values.
                    model = new VendorStocksViewModel();
                }
                else
                {
                    // The posted form must bind VendorStockModels, because its SKU is read
                    // straight from it. Unlike the other filters, SKU gets no trimming or
                    // empty-string handling before it goes to the helper.
                    model = BindVendorStocksViewModel(model, model.VendorStockModels.SKU);
                }
                return View("VendorStocks", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
        #endregion




        /// <summary>
        /// View QuotationBackstage to public async Task<ActionResult>
        /// </summary>
        #region View QuotationBackstage

        /// <summary>
        /// View QuotationBackstage to public async Task<ActionResult>
        /// </summary>
        #region View QuotationBackstage
        [HttpPost]
        public async Task<ActionResult> QuotationBackstage(QuotationBackstageViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string startdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace($"{model.Search}".Trim())) { search = $"{model.Search}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.StartDate}".Trim())) { startdate = $"{model.StartDate}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.EndDate}".Trim())) { enddate = $"{model.EndDate}".Trim(); }

                model = BindQuotationBackstageViewModel(model, search, startdate, enddate);
                // Here the lookup lists are set after binding, so they reach the view whatever
                // object the bind helper returns. The profile lookup uses cUserId, the same key
                // the other actions in this file use.
                model.UserModelList = GetUser();
                model.UserProfileModels = GetUserProfileModels(cUserId);
                return View("QuotationBackstage", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
        #endregion




        /// <summary>
        /// View POBackstage to public async Task<ActionResult>
        /// </summary>
        #region View POBackstage

        /// <summary>
        /// View POBackstage to public async Task<ActionResult>
        /// </summary>
        #region View POBackstage
        [HttpPost]
        public async Task<ActionResult> POBackstage(POBackstageViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string search = "";
                string startdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace($"{model.Search}".Trim())) { search = $"{model.Search}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.StartDate}".Trim())) { startdate = $"{model.StartDate}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.EndDate}".Trim())) { enddate = $"{model.EndDate}".Trim(); }

                // Binding comes first and the user lists are added after it, the same order as
                // QuotationBackstage and the reverse of POAssign.
                model = BindPOBackstageViewModel(model, search, startdate, enddate);
                model.UserModelList = GetUser();
                model.UserProfileModels = GetUserProfileModels(cUserId);
                return View("POBackstage", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
        #endregion




        #region RegisteredVendor
        /// <summary>
        /// Unlike the other actions, this one filters by company name, state and city instead of a
        /// search term and a date range.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> RegisteredVendor(VendorInfoViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string name = "";
                string state = "";
                string city = "";

                // An empty string means no filter was given for that field; for example, a blank
                // City with State "  X " gives city = "" and state = "X".
                if (!string.IsNullOrWhiteSpace($"{model.CompanyName}".Trim())) { name = $"{model.CompanyName}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.State}".Trim())) { state = $"{model.State}".Trim(); }
                if (!string.IsNullOrWhiteSpace($"{model.City}".Trim())) { city = $"{model.City}".Trim(); }

                // The three cleaned strings go to the helper in name, state, city order.
                model = BindRegisteredVendorViewModel(model, name, state, city);
                // The profile models are added after binding, so they are always on the model this
                // action renders.
                model.UserProfileModels = GetUserProfileModels(cUserId);

                return View("RegisteredVendor", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
    }
}

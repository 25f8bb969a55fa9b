/*
 * Serves the POST side of several admin list screens: material pickups, stock, invoice requests,
 * enquiries and vendor sourcing. Each action follows the same path. SetDefaultInfo runs first. The
 * posted search text and dates are then turned into trimmed strings, where "" means no filter. A
 * Bind helper named after the screen fills the view model from those strings, and the result is
 * rendered with the view of the same name. Some actions also attach lookup lists such as
 * warehouses, users or the current user's profiles, keyed by cUserId. The catch blocks only
 * rethrow, so failures propagate to the MVC pipeline.
 */
using System;
using System.Threading.Tasks;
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
        /// Redisplays the material pickup list for a posted search term and optional start and end
        /// dates, then attaches the current user's profiles and the warehouse list.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> MaterialPickup(MaterialPickupViewModel model)
        {
            // Every action here calls this before it reads the posted model.
            SetDefaultInfo();
            try
            {
                string pOid = "";
                string strdate = "";
                string enddate = "";
                // Null becomes "" and surrounding spaces are dropped, so a blank or
                // whitespace-only value leaves pOid at "". For example "  PO-7 " gives "PO-7" and
                // "   " gives "". The dates stay strings and are not parsed here.
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim())) { pOid = (model.Search ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim())) { strdate = (model.StartDate ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim())) { enddate = (model.EndDate ?? "").Trim(); }

                // The binder's return value replaces model, so the two lists below are set on
                // whatever instance it hands back.
                model = BindMaterialPickupViewModel(model, pOid, strdate, enddate);
                // cUserId is read after SetDefaultInfo has run, as in every action that loads
                // profiles.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                model.WarehouseModelList = GetWarehouses();
                return View("MaterialPickup", model);
            }
            catch (Exception Ex)
            {
                // Nothing else happens here: no logging, view or status code is produced before
                // the exception leaves the action.
                throw Ex;
            }
        }


        /// <summary>
        /// Searches the stock list, with the same search and date handling as MaterialPickup plus
        /// an optional warehouse filter.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Stock(StockViewModel model)
        {
            SetDefaultInfo();
            try
            {
                string pOid = "";
                string strdate = "";
                string enddate = "";
                string whse = "";
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim())) { pOid = (model.Search ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim())) { strdate = (model.StartDate ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim())) { enddate = (model.EndDate ?? "").Trim(); }
                // Unlike the other fields, Warehouse is not trimmed. Null or whitespace gives "",
                // but " A1 " is passed on with its spaces.
                if (!string.IsNullOrWhiteSpace((model.Warehouse))) { whse = ((model.Warehouse)); }

                // Here the warehouse list is attached before binding, so it is already on the
                // model BindStockViewModel receives. The view gets whatever instance that method
                // returns.
                model.WarehouseModelList = GetWarehouses();
                model = BindStockViewModel(model, pOid, strdate, enddate, whse);
                model.UserProfileModels = GetUserProfileModels(cUserId);
                return View("Stock", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Builds the invoice-request screen, filtered by the trimmed PO id and customer PO number.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> RequestInvoice(RequestInvoiceViewModel model)
        {
            // Runs before the posted ids are read, as in the other actions.
            SetDefaultInfo();

            try
            {
                string pOid = "";
                string CPO = "";
                // POId and CustomerPO are trimmed the same way. Either one may end up as "" and is
                // then passed to the binder as an empty filter.
                if (!string.IsNullOrWhiteSpace((model.POId ?? "").Trim())) { pOid = (model.POId ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.CustomerPO ?? "").Trim())) { CPO = (model.CustomerPO ?? "").Trim(); }

                // Profiles are added after binding, so they land on the returned model.
                model = BindRequestInvoiceViewModel(model, pOid, CPO);
                model.UserProfileModels = GetUserProfileModels(cUserId);
                return View("RequestInvoice", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }


        /// <summary>
        /// Takes the same input and lookups as RequestInvoice on the same view model type, but is
        /// bound by BindRequestedInvoiceViewModel and rendered with the RequestedInvoice view.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> RequestedInvoice(RequestInvoiceViewModel model)
        {
            SetDefaultInfo();

            try
            {
                string pOid = "";
                string CPO = "";
                if (!string.IsNullOrWhiteSpace((model.POId ?? "").Trim())) { pOid = (model.POId ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.CustomerPO ?? "").Trim())) { CPO = (model.CustomerPO ?? "").Trim(); }

                model = BindRequestedInvoiceViewModel(model, pOid, CPO);
                model.UserProfileModels = GetUserProfileModels(cUserId);
                return View("RequestedInvoice", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        #region Enquiries
        /// <summary>
        /// Searches the enquiry list, with the search term carried as enqid. Unlike most actions
        /// here, it attaches no user profiles.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Enquiries(EnquiriesViewModel model)
        {
            SetDefaultInfo();
            try
            {
                string enqid = "";
                string strdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim())) { enqid = (model.Search ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim())) { strdate = (model.StartDate ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim())) { enddate = (model.EndDate ?? "").Trim(); }

                // Passes the literal "1" as the last binder argument, as VenSource, Sourced and
                // EnquiryRegret do, while VenSourced passes "C".
                model = BindEnquiriesViewModel(model, enqid, strdate, enddate, "1");
                return View("Enquiries", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Loads the user list and the current user's profiles before binding, so
        /// BindEnquiryAssignViewModel receives a model that already carries them.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> EnquiryAssign(EnquiryAssignViewModel model)
        {
            SetDefaultInfo();
            try
            {
                string enqid = "";
                string strdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim())) { enqid = (model.Search ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim())) { strdate = (model.StartDate ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim())) { enddate = (model.EndDate ?? "").Trim(); }
                model.UserModelList = GetUser();
                model.UserProfileModels = GetUserProfileModels(cUserId);
                // The view shows whatever instance the binder returns, so the lists set above
                // reach it only if that instance still holds them.
                model = BindEnquiryAssignViewModel(model, enqid, strdate, enddate);
                return View("EnquiryAssign", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }


        /// <summary>
        /// Vendor sourcing list, with the same search and date handling as Enquiries. No profile or
        /// warehouse lists are added.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> VenSource(VenSourceViewModel model)
        {
            SetDefaultInfo();
            try
            {
                string enqid = "";
                string strdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim())) { enqid = (model.Search ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim())) { strdate = (model.StartDate ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim())) { enddate = (model.EndDate ?? "").Trim(); }

                model = BindVenSourceViewModel(model, enqid, strdate, enddate, "1");
                return View("VenSource", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        #endregion


        /// <summary>
        /// The only action here that passes "C" rather than "1" to its binder. It also attaches the
        /// user's profiles after binding.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> VenSourced(VenSourcedViewModel model)
        {
            SetDefaultInfo();

            try
            {
                string enqid = "";
                string strdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim())) { enqid = (model.Search ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim())) { strdate = (model.StartDate ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim())) { enddate = (model.EndDate ?? "").Trim(); }

                // The binder filters on the status it is given: a made request's rows are "C".
                model = BindVenSourcedViewModel(model, enqid, strdate, enddate, "C");
                // Set after binding so that it lands on the model the binder returned.
                model.UserProfileModels = GetUserProfileModels(cUserId);

                return View("VenSourced", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }



        /// <summary>
        /// Same trimmed enquiry id and dates as Enquiries, bound with "1" and rendered without
        /// extra lookup lists.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Sourced(SourcedViewModel model)
        {
            SetDefaultInfo();

            try
            {
                string enqid = "";
                string strdate = "";
                string enddate = "";
                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim())) { enqid = (model.Search ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim())) { strdate = (model.StartDate ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim())) { enddate = (model.EndDate ?? "").Trim(); }

                model = BindSourcedViewModel(model, enqid, strdate, enddate, "1");
                return View("Sourced", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
       

        /// <summary>
        /// Follows the Enquiries pattern, with BindEnquiryRegretViewModel and the EnquiryRegret
        /// view.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> EnquiryRegret(EnquiryRegretViewModel model)
        {
            SetDefaultInfo();
            try
            {
                string enqid = "";
                string strdate = "";
                string enddate = "";

                if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim())) { enqid = (model.Search ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim())) { strdate = (model.StartDate ?? "").Trim(); }
                if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim())) { enddate = (model.EndDate ?? "").Trim(); }

                // The dates are handed over as trimmed raw text, so any format checking or parsing
                // happens inside the binder, if anywhere.
                model = BindEnquiryRegretViewModel(model, enqid, strdate, enddate, "1");
                return View("EnquiryRegret", model);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }
}

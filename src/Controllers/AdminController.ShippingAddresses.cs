/*
 * Handles the admin pages for a customer's shipping addresses: posting a reset, update or create,
 * loading one address for editing, and deleting an address unless a purchase order refers to it.
 * It also opens a contact-detail page. Each public action first calls SetDefaultInfo and then
 * checks GetPageAccess before touching data. The POST action chooses a branch from the button that
 * was posted and writes through the Entity Framework context. On every non-exception path it then
 * rebuilds the customer's address list and stores the encrypted customer id in TempData. The
 * private helpers wrap any exception in a new one whose message adds context fields joined by
 * "@~@".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Web.Security;
using Vendor_Zenrino.Models;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Web.UI.WebControls;
using Vendor_Zenrino.ViewModels;
using System.Data.Entity.Core.Objects;
using System.Reflection;
using Vendor_Zenrino.Extensions;
using System.Web.UI;
using System.Threading.Tasks;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region ShippingAddress
        // SetShippingAddressValue
        private void SetShippingAddressValue(string id)
        {
            // A null, empty or whitespace id leaves TempData["q"] untouched. Otherwise the query
            // text is built and encrypted, so id "42" becomes "id=42" before EncryptReqUrl runs.
            // The result is stored under "q" for the next view or request to read.
            try
            {
                if (!string.IsNullOrWhiteSpace(id))
                {
                    string qStr = "id=" + id;
                    string enqStr = EncDecExtensions.EncryptReqUrl(qStr);
                    TempData["q"] = enqStr;
                }
            }
            catch (Exception ex)
            {
                // The new message joins the original message, actionType, actionName,
                // controllerName and this method's name with "@~@". The original exception is kept
                // as the inner exception.
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        // BindShippingAddressViewModel
        private ShippingAddressViewModel BindShippingAddressViewModel(ShippingAddressViewModel model, int id)
        {
            try
            {
                // The inner join with States replaces the stored state key with the state's Name
                // for display. An address whose State value has no matching States row is left out
                // of the list.
                model.CustomerShippingAddressModelList = (from tbl in context.CustomerShippingAddresses
                                                          join sts in context.States on tbl.State equals sts.Id
                                                          where tbl.CustomerId == id
                                                          select new CustomerShippingAddressModel
                                                          {
                                                              Id = tbl.Id,
                                                              CustomerId = tbl.CustomerId,
                                                              Region = tbl.Region,
                                                              State = sts.Name,
                                                              District = tbl.District,
                                                              City = tbl.City,
                                                              Address = tbl.Address,
                                                              Pincode = tbl.Pincode,
                                                          }).ToList();

                // Only the company name is fetched. When no customer has this id, CustomerModels
                // keeps its existing CompanyName and CustomerId.
                var customer = (from bil in context.Customers
                                where bil.CustomerId == id
                                select new
                                {
                                    CompanyName = bil.CompanyName,
                                }).FirstOrDefault();

                if (customer != null)
                {
                    model.CustomerModels.CompanyName = customer.CompanyName;
                    model.CustomerModels.CustomerId = id;
                }
                model.StateModelList = GetStateList();

                return model;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        // POST: ShippingAddress
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ShippingAddress(ShippingAddressViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                // All three shipping-address actions check the same page key, "ShippingAddress",
                // so one permission governs viewing, editing and deleting.
                if (!GetPageAccess("ShippingAddress", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                int id = model.CustomerModels.CustomerId;
                // Removing these CustomerModels entries means errors on those properties cannot
                // make ModelState.IsValid false. Validity then depends on the remaining posted
                // fields.
                ModelState.Remove("CustomerModels.CountryId");
                ModelState.Remove("CustomerModels.Region");
                ModelState.Remove("CustomerModels.State");
                ModelState.Remove("CustomerModels.GroupName");
                ModelState.Remove("CustomerModels.IndType");
                ModelState.Remove("CustomerModels.IndNature");
                ModelState.Remove("CustomerModels.CINNo");
                ModelState.Remove("CustomerModels.Turnover");
                // A non-empty reset value takes priority over update. When both are empty, the
                // request is treated as a create.
                if (!string.IsNullOrEmpty(reset))//For Reset
                {
                    // Clearing ModelState makes the view render the new empty model instead of the
                    // posted values.
                    ModelState.Clear();
                    model = new ShippingAddressViewModel();
                }
                else//For Save and Edit
                {
                    if (!string.IsNullOrEmpty(update))//If Update
                    {
                        if (ModelState.IsValid)
                        {
                            // A null Id becomes "" and is trimmed before the lookup, so a missing
                            // Id finds no row and falls to the "Bad Request" branch.
                            string cId = (model.CustomerShippingAddressModels.Id ?? "").Trim();
                            var bcadd = context.CustomerShippingAddresses.Where(d => d.Id == cId).FirstOrDefault();
                            if (bcadd != null)
                            {
                                // Region, State and District are stored exactly as posted. City,
                                // Address and Pincode are trimmed, and null becomes "".
                                bcadd.Region = model.CustomerShippingAddressModels.Region;
                                bcadd.State = model.CustomerShippingAddressModels.State;
                                bcadd.District = model.CustomerShippingAddressModels.District;
                                bcadd.City = (model.CustomerShippingAddressModels.City ?? "").Trim();
                                bcadd.Address = (model.CustomerShippingAddressModels.Address ?? "").Trim();
                                bcadd.Pincode = (model.CustomerShippingAddressModels.Pincode ?? "").Trim();
                                bcadd.SysModified = localDateTime;
                                bcadd.SysModifier = cUserId;
                                await context.SaveChangesAsync();
                                ViewBag.SucMsg = "Shipping Address has been updated successfully.";
                            }
                            else
                            {
                                ModelState.AddModelError("", "Bad Request");
                            }
                            // After an update attempt the form is emptied whether or not a row was
                            // found.
                            ModelState.Clear();
                            model = new ShippingAddressViewModel();
                        }
                        else
                        {
                            // Each field-level error message is added again under the empty key,
                            // so it also shows as a model-level error. The field entries stay in
                            // place.
                            List<string> errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                            foreach (var item in errors)
                            {
                                ModelState.AddModelError("", item);
                            }
                        }
                    }
                    else //If Save and Edit and Save(not Update)
                    {
                        if (ModelState.IsValid)
                        {
                            // The duplicate check compares the trimmed posted address with the
                            // Address of every row, across all customers. `+ ""` turns null into
                            // "", so " 12 Main St " is checked as "12 Main St".
                            List<CustomerShippingAddress> accLst = context.CustomerShippingAddresses.Where(d => d.Address == (model.CustomerShippingAddressModels.Address + "").Trim()).ToList();
                            if (accLst.Count == 0)
                            {
                                // The new row takes CustomerId from the posted CustomerModels and
                                // gets status "A". Its created and modified stamps are both set to
                                // the same time and user.
                                var bcadd = new CustomerShippingAddress
                                {
                                    CustomerId = model.CustomerModels.CustomerId,
                                    Region = model.CustomerShippingAddressModels.Region,
                                    State = model.CustomerShippingAddressModels.State,
                                    District = model.CustomerShippingAddressModels.District,
                                    City = (model.CustomerShippingAddressModels.City ?? "").Trim(),
                                    Address = (model.CustomerShippingAddressModels.Address ?? "").Trim(),
                                    Pincode = (model.CustomerShippingAddressModels.Pincode ?? "").Trim(),
                                    Status = "A",
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId,
                                };
                                context.CustomerShippingAddresses.Add(bcadd);
                                await context.SaveChangesAsync();
                                ModelState.Clear();
                                ViewBag.SucMsg = "Shipping Address has been created successfully.";
                                model = new ShippingAddressViewModel();
                            }
                            else
                            {
                               // The model is not cleared here, so the posted values are shown
                               // again with the error.
                               ViewBag.ErrMsg = "Shipping Address already exist!";
                            }
                        }
                        else
                        {
                            List<string> errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                            foreach (var item in errors)
                            {
                                ModelState.AddModelError("", item);
                            }
                        }
                    }
                }
                model = BindShippingAddressViewModel(model, id);
                SetShippingAddressValue(id.ToString() ?? "");
                return View("ShippingAddress", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //EditShippingAddress
        public ActionResult EditShippingAddress(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ShippingAddress", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // PopShippingAddressModels returns a fresh model with only the address fields
                // filled, and it replaces the empty one.
                ShippingAddressViewModel model = new ShippingAddressViewModel();
                model = PopShippingAddressModels(id);
                // The owning customer's id is read from the address row. It is then used to look
                // up the company name for the form header.
                int cstId = (context.CustomerShippingAddresses.Where(d => d.Id == id).FirstOrDefault()).CustomerId;

                var customer = (from bil in context.Customers
                                where bil.CustomerId == cstId
                                select new
                                {
                                    CompanyName = bil.CompanyName,
                                }).FirstOrDefault();
                if(customer != null)
                {
                    model.CustomerModels.CompanyName = customer.CompanyName;
                    model.CustomerModels.CustomerId = cstId;
                }
                // Unlike BindShippingAddressViewModel, this fills the state and district lists but
                // not the list of existing addresses.
                model.StateModelList = GetStateList();
                model.DistrictModelList = GetDistrictList();

                return View("ShippingAddress", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        //PopShippingAddressModels
        private ShippingAddressViewModel PopShippingAddressModels(string id)
        {
            try
            {
                ShippingAddressViewModel model = new ShippingAddressViewModel();
                // There is no join here, so State holds the stored key rather than the state name
                // shown in the list. CustomerId is not copied. An unknown id leaves
                // CustomerShippingAddressModels null.
                model.CustomerShippingAddressModels = (from tbl in context.CustomerShippingAddresses
                                                       where (tbl.Id == id)
                                                       select new CustomerShippingAddressModel
                                                       {
                                                           Id = tbl.Id,
                                                           Region = tbl.Region,
                                                           State = tbl.State,
                                                           District = tbl.District,
                                                           City = tbl.City,
                                                           Address = tbl.Address,
                                                           Pincode = tbl.Pincode,
                                                       }).FirstOrDefault();

                return model;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        //DeleteShippingAddress
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteShippingAddress(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ShippingAddress", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // Any purchase order whose CustomerShipAdd equals this id, ignoring case, blocks
                // the delete.
                List<PurOrd> puLst = context.PurOrds.Where(d => d.CustomerShipAdd.ToUpper() == id.ToUpper()).ToList(); // the PO screen stores it upper-cased
                // The owning customer id is read before the row is removed, for use in the
                // redirect. If no row matches, FirstOrDefault yields 0.
                int cstId = context.CustomerShippingAddresses.Where(d => d.Id == id).Select(d => d.CustomerId).FirstOrDefault();
                if (puLst.Count == 0)
                {
                    ShippingAddressDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }

                // Messages travel in TempData because ViewBag does not survive a redirect. The
                // redirect returns to the same customer's address page, or id "0" when the address
                // was not found.
                return RedirectToAction("ShippingAddress", new { id = cstId.ToString() });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        // ShippingAddressDelete
        private void ShippingAddressDelete(string id)
        {
            try
            {
                // SingleOrDefault throws if more than one row has this id, and the exception is
                // then wrapped below. If no row matches, nothing is removed.
                var bcadd = context.CustomerShippingAddresses.SingleOrDefault(d => d.Id == id);
                if (bcadd != null)
                {
                    context.CustomerShippingAddresses.Remove(bcadd);
                    // The delete is saved synchronously, before the caller sets its success
                    // message.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        #endregion
        #region Item Line Wise Customer In-active status(2-Dec-2019)
        // CustomerContactDetail
        public ActionResult CustomerContactDetail(string id)
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("CustomerContactDetail", cUserId))
                {
                    // int.Parse throws on a null or non-numeric id, and the catch block rethrows
                    // that exception.
                    int cId = int.Parse(id);
                    CustomerContactDetailViewModel model = new CustomerContactDetailViewModel();
                    // The encrypted "id=…" value is placed in TempData before the view model is
                    // bound.
                    SetCustomerContactDetailValue(id);
                    model = BindCustomerContactDetailViewModel(model, cId);

                    return View("CustomerContactDetail", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //SetCustomerContactDetailValue
        private void SetCustomerContactDetailValue(string id)
        {
            try
            {
                // This does the same as SetShippingAddressValue: a blank id stores nothing, and
                // otherwise "id=" plus the id is encrypted into TempData["q"].
                if (!string.IsNullOrWhiteSpace(id))
                {
                    string qStr = "id=" + id;
                    string enqStr = EncDecExtensions.EncryptReqUrl(qStr);
                    TempData["q"] = enqStr;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        #endregion
    }
}

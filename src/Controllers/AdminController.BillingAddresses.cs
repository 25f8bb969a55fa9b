/*
 * Manages a customer's billing addresses and opens the shipping address page for a customer id.
 * The BillingAddress post reads the customer id from the form and drops validation entries for
 * several customer fields. It then resets, updates or adds an address, and always rebinds that
 * customer's address list, joined to States so state names are shown. EditBillingAddress loads one
 * address and the owning customer's company name. DeleteBillingAddress refuses while a purchase
 * order refers to the address, then redirects back to the same customer's list. Every action calls
 * SetDefaultInfo and then checks page access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.CodeDom;
using Newtonsoft.Json.Linq;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Billing Address
        /// <summary>
        /// Builds the customer's address list with an inner join from each address's State to
        /// States.Id. The list therefore shows the state name, and it leaves out any address whose
        /// State matches no row in States.
        /// </summary>
        private BillingAddressViewModel BindBillingAddressViewModel(BillingAddressViewModel model, int id)
        {
            try
            {
                model.CustomerBillingAddressModelList = context.CustomerBillingAddresses
                    .Join(context.States,
                        tbl => tbl.State,
                        sts => sts.Id,
                        (tbl, sts) => new { tbl, sts }).Where(t => t.tbl.CustomerId == id)
                    .Select(t => new CustomerBillingAddressModel
                    {
                        Id = t.tbl.Id,
                        CustomerId = t.tbl.CustomerId,
                        Region = t.tbl.Region,
                        State = t.sts.Name,
                        District = t.tbl.District,
                        City = t.tbl.City,
                        Address = t.tbl.Address,
                        Pincode = t.tbl.Pincode,
                        GSTNo = t.tbl.GSTNo,
                        PANNo = t.tbl.PANNo
                    }).ToList();

                // The company name and customer id are copied into CustomerModels only when the
                // customer exists. Otherwise the header fields keep whatever the model already
                // held.
                var customer = context.Customers.Where(bil => bil.CustomerId == id).Select(bil => new { bil.CompanyName }).FirstOrDefault();
                if (customer != null)
                {
                    model.CustomerModels.CompanyName = customer.CompanyName;
                    model.CustomerModels.CustomerId = id;
                }

                // StateModelList is refreshed on every call, so dropdowns are filled after a reset
                // or a failed validation too.
                model.StateModelList = GetStateList();
                return model;
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> BillingAddress(BillingAddressViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("BillingAddress", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // Read before any branch can replace model with a new BillingAddressViewModel.
                // This keeps the list and header below on the same customer after a reset or a
                // successful save.
                int id = model.CustomerModels.CustomerId;

                // Removing these ModelState entries means errors on these customer fields cannot
                // make ModelState.IsValid false below. They must be removed before the first
                // IsValid check.
                ModelState.Remove("CustomerModels.CountryId");
                ModelState.Remove("CustomerModels.Region");
                ModelState.Remove("CustomerModels.State");
                ModelState.Remove("CustomerModels.GroupName");
                ModelState.Remove("CustomerModels.IndType");
                ModelState.Remove("CustomerModels.IndNature");
                ModelState.Remove("CustomerModels.CINNo");
                ModelState.Remove("CustomerModels.Turnover");

                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new BillingAddressViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // The Id is trimmed before the row lookup, and a null Id becomes an empty
                        // string.
                        string cId = (model.CustomerBillingAddressModels.Id ?? "").Trim();
                        var bilRow = context.CustomerBillingAddresses.Where(d => d.Id == cId).FirstOrDefault();
                        if (bilRow != null)
                        {
                            // Region, State and District are copied exactly as posted. The
                            // free-text fields are trimmed, and GSTNo and PANNo are also
                            // upper-cased, so " ab12cd " is stored as "AB12CD".
                            bilRow.Region = model.CustomerBillingAddressModels.Region;
                            bilRow.State = model.CustomerBillingAddressModels.State;
                            bilRow.District = model.CustomerBillingAddressModels.District;
                            bilRow.City = (model.CustomerBillingAddressModels.City ?? "").Trim();
                            bilRow.Address = (model.CustomerBillingAddressModels.Address ?? "").Trim();
                            bilRow.Pincode = (model.CustomerBillingAddressModels.Pincode ?? "").Trim();
                            bilRow.GSTNo = (model.CustomerBillingAddressModels.GSTNo ?? "").Trim().ToUpper();
                            bilRow.PANNo = (model.CustomerBillingAddressModels.PANNo ?? "").Trim().ToUpper();
                            bilRow.SysModified = localDateTime;
                            bilRow.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Billing Address has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // After any update attempt the form is emptied, because stale ModelState
                        // values would otherwise be rendered over the new model.
                        ModelState.Clear();
                        model = new BillingAddressViewModel();
                    }
                    else
                    {
                        // Repeats each field error at model level (the empty key), so it also
                        // shows in a summary that lists only model-level errors.
                        List<string> errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var item in errors)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // The duplicate test matches the trimmed address text only. It looks
                        // across every customer's billing addresses, not just this customer's.
                        var checkBilAddress = context.CustomerBillingAddresses.Where(d => d.Address == (model.CustomerBillingAddressModels.Address + "").Trim()).ToList();
                        if (checkBilAddress.Count == 0)
                        {
                            // New addresses get Status "A" and are tied to the customer id posted
                            // in CustomerModels.
                            CustomerBillingAddress tbl = new CustomerBillingAddress
                            {
                                CustomerId = model.CustomerModels.CustomerId,
                                Region = model.CustomerBillingAddressModels.Region,
                                State = model.CustomerBillingAddressModels.State,
                                District = model.CustomerBillingAddressModels.District,
                                City = (model.CustomerBillingAddressModels.City ?? "").Trim(),
                                Address = (model.CustomerBillingAddressModels.Address ?? "").Trim(),
                                Pincode = (model.CustomerBillingAddressModels.Pincode ?? "").Trim(),
                                GSTNo = (model.CustomerBillingAddressModels.GSTNo ?? "").Trim().ToUpper(),
                                PANNo = (model.CustomerBillingAddressModels.PANNo ?? "").Trim().ToUpper(),
                                Status = "A",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            context.CustomerBillingAddresses.Add(tbl);
                            await context.SaveChangesAsync();
                            ModelState.Clear();
                            ViewBag.SucMsg = "Billing Address has been created successfully.";
                            model = new BillingAddressViewModel();
                        }
                        else
                        {
                            ViewBag.ErrMsg = "BillingAddress already exist!";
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
                // Binding uses the id captured earlier, since model may be a new instance by now.
                // SetBillingAddressValue then receives that id as text.
                model = BindBillingAddressViewModel(model, id);
                SetBillingAddressValue((id.ToString()) ?? "");

                return View("BillingAddress", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fills the form from the address with this id, then looks the address up again to find
        /// its customer, so the header can show the company name. Unlike the post, this action sets
        /// DistrictModelList and does not load the customer's address list.
        /// </summary>
        public ActionResult EditBillingAddress(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("BillingAddress", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                BillingAddressViewModel vwModel = new BillingAddressViewModel();
                vwModel = PopBillingAddressModels(id);
                int cstId = context.CustomerBillingAddresses.Where(d => d.Id == id).FirstOrDefault().CustomerId;
                var customer = context.Customers.Where(bil => bil.CustomerId == cstId).Select(bil => new { bil.CompanyName }).FirstOrDefault();
                if (customer != null)
                {
                    vwModel.CustomerModels.CompanyName = customer.CompanyName;
                    vwModel.CustomerModels.CustomerId = cstId;
                }

                vwModel.StateModelList = GetStateList();
                vwModel.DistrictModelList = GetDistrictList();
                return View("BillingAddress", vwModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Projects the address fields and keeps State as the stored value, not the state name used
        /// in the list. There is no Status filter, and an unknown id leaves
        /// CustomerBillingAddressModels null.
        /// </summary>
        private BillingAddressViewModel PopBillingAddressModels(string id)
        {
            BillingAddressViewModel vwModel;
            try
            {
                vwModel = new BillingAddressViewModel();

                vwModel.CustomerBillingAddressModels = context.CustomerBillingAddresses.Where(tbl => tbl.Id == id)
                    .Select(tbl => new CustomerBillingAddressModel
                    {
                        Id = tbl.Id,
                        Region = tbl.Region,
                        State = tbl.State,
                        District = tbl.District,
                        City = tbl.City,
                        Address = tbl.Address,
                        Pincode = tbl.Pincode,
                        GSTNo = tbl.GSTNo,
                        PANNo = tbl.PANNo
                    }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Query errors are rethrown with the original message, the action and controller
                // names and this method's name joined by "@~@". The original exception is kept as
                // the inner exception.
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
            return vwModel;
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteBillingAddress(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("BillingAddress", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Any purchase order whose CustomerBillAdd equals the id, ignoring case, blocks
                // the delete.
                var lst = context.PurOrds.Where(d => d.CustomerBillAdd.ToUpper() == id.ToUpper()).ToList(); // the PO screen stores it upper-cased
                // The customer id is read before deleting because the redirect needs it and the
                // row is gone afterwards. For an id with no address, FirstOrDefault on the int
                // projection returns 0, so the redirect goes to id "0".
                int cstId = context.CustomerBillingAddresses.Where(d => d.Id == id).Select(d => d.CustomerId).FirstOrDefault();
                if (lst.Count == 0)
                {
                    BillingAddressDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("BillingAddress", new { id = cstId.ToString() });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes the address with this Id and saves at once. A missing id does nothing, and a
        /// duplicated Id makes SingleOrDefault throw, which is wrapped with context.
        /// </summary>
        private void BillingAddressDelete(string id)
        {
            try
            {
                CustomerBillingAddress tbl = context.CustomerBillingAddresses.SingleOrDefault(d => d.Id == id);
                if (tbl != null)
                {
                    context.CustomerBillingAddresses.Remove(tbl);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }
        #endregion
        #region Shipping Address
        /// <summary>
        /// int.Parse throws on a null or non-numeric id before any page data is set, and the catch
        /// rethrows that exception. The original string goes to SetShippingAddressValue and the
        /// parsed number goes to BindShippingAddressViewModel.
        /// </summary>
        public ActionResult ShippingAddress(string id)
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("ShippingAddress", cUserId))
                {
                    int d = int.Parse(id);
                    ShippingAddressViewModel vwModel = new ShippingAddressViewModel();
                    SetShippingAddressValue(id);
                    vwModel = BindShippingAddressViewModel(vwModel, d);
                    return View("ShippingAddress", vwModel);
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

        #endregion
    }
}

/*
 * Serves the admin pages for customers: a blank add form with a proposed customer number, a post
 * that resets the form, updates a customer's header fields, or creates a customer with its billing
 * address, shipping address and contact in one save, an edit form with its post, and the billing
 * address page. Each public action calls SetDefaultInfo before it checks page access with
 * GetPageAccess and cUserId, and sends unauthorised users to AccessDenied. All rows are read and
 * written through the shared context, with localDateTime and cUserId used as audit stamps.
 * SetEditCustomerValue and SetBillingAddressValue both store the result of EncryptReqUrl for
 * "id=<id>" in TempData["q"], so a later request can read it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Security.Cryptography;
using System.Web.Security;
using Vendor_Zenrino.ViewModels;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Vendor_Zenrino.Extensions;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Shows the add form after checking the "AddCustomer" page key, with its dropdown lists
        /// filled and the next customer number filled in.
        /// </summary>
        public ActionResult AddCustomer()

        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("AddCustomer", cUserId))
                {
                    CustomerViewModel model = new CustomerViewModel();

                    model = BindAddCustomerViewModel(model);

                    int cstMaxId = 0;
                    // Only customers with a non-empty CompanyName count toward the maximum. If
                    // there are none, the number is taken from tbl_customer_master in maincontext,
                    // where customer_id is held as text and read with int.Parse. For example, if
                    // the highest CustomerId is 105, the form proposes 106.
                    var lsresult = context.Customers.Where(d => d.CompanyName != "").ToList();
                    if (lsresult.Count() > 0)
                    {
                        cstMaxId = lsresult.Max(d => d.CustomerId);
                    }
                    else
                    {
                        var maxValue = maincontext.tbl_customer_master.Max(d => d.customer_id);
                        cstMaxId = int.Parse(maxValue);

                    }
                    // The number is only a proposal shown on the form. The post stores whatever
                    // CustomerId comes back in the model.
                    model.CustomerModels.CustomerId = cstMaxId + 1;

                    return View("AddCustomer", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

            }
            catch (Exception ex)
            { throw ex; }

        }
        /// <summary>
        /// Fills the country, state, group name, industry type and user lists of the view model.
        /// Both add actions call it so the view always has its dropdowns, including when it is
        /// shown again after a post.
        /// </summary>
        private CustomerViewModel BindAddCustomerViewModel(CustomerViewModel model)
        {
            try
            {
                SetDefaultInfo();

                model.CountryModelList = GetCountryList();
                model.StateModelList = GetStateList();
                model.GroupNameModelList = GetGroupNameList();
                model.IndTypeModelList = GetIndustryType();
                model.UserModelList = GetUser();
                return model;
            }
            catch (Exception ex)
            {
                // The wrapped message joins the original message, actionType, actionName,
                // controllerName and this method's name with "@~@" between them. The original
                // exception is kept as the inner exception.
                string exMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, ex);
            }
        }
        /// <summary>
        /// Chooses one of three paths by which submit value is non-empty. A non-empty reset wins
        /// first, then update; if both are empty, a valid model creates a new customer.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> AddCustomer(CustomerViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("AddCustomer", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!String.IsNullOrEmpty(reset))
                {
                    // Clearing ModelState is needed because otherwise the HTML helpers would show
                    // the posted values again instead of the new empty model.
                    ModelState.Clear();
                    model = new CustomerViewModel();
                }
                else if (!String.IsNullOrEmpty(update))
                {
                    // Does the same update as the EditCustomer post. It finds the customer by the
                    // posted CustomerId and changes only the customer row; addresses and contact
                    // rows are left as they are.
                    if (ModelState.IsValid)
                    {
                        Vendor_Zenrino.Models.Customer cu = null;

                        int cId = model.CustomerModels.CustomerId;
                        cu = context.Customers.Where(d => d.CustomerId == cId).FirstOrDefault();

                        if (cu != null)
                        {

                            cu.CountryId = model.CustomerModels.CountryId;
                            cu.Region = model.CustomerModels.Region;
                            cu.State = model.CustomerModels.State;
                            cu.CompanyName = model.CustomerModels.CompanyName.Trim();
                            cu.GroupName = model.CustomerModels.GroupName;
                            cu.IndType = model.CustomerModels.IndType;
                            cu.IndNature = model.CustomerModels.IndNature;
                            cu.Turnover = model.CustomerModels.Turnover;
                            cu.AssignUser = model.CustomerModels.AssignUser;
                            // A null CINNo is stored as an empty string; any other value is stored
                            // in upper case.
                            cu.CINNo = (model.CustomerModels.CINNo ?? "").ToUpper();

                            // Only the modified stamps change here, so SysCreated and SysCreator
                            // keep their first values.
                            cu.SysModified = localDateTime;
                            cu.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Customer has been updated successfully.";

                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        // The form comes back empty so that another entry can be made.
                        model = new CustomerViewModel();
                    }
                    else
                    {

                        // Copies every field error message to the model level under the empty key,
                        // so each one also shows in a validation summary.
                        var errors = ModelState.Values.SelectMany(v => v.Errors)
                                 .Select(x => x.ErrorMessage)
                                 .ToList();
                        foreach (var err in errors)
                        {
                            ModelState.AddModelError("", err);
                        }
                    }
                }
                else if (ModelState.IsValid)

                {
                    // Checks for a duplicate by comparing lower-cased stored names with the posted
                    // name, lower-cased and trimmed. A null posted name becomes "" through the +
                    // "" concatenation. For example, a posted " Acme Ltd " matches a stored "ACME
                    // LTD", because both sides become "acme ltd".
                    var cust = context.Customers.Where(d => d.CompanyName.ToLower() == (model.CustomerModels.CompanyName + "").ToLower().Trim()).ToList();
                    if (cust.Count == 0)
                    {
                        // The new customer takes the posted CustomerId, Status "A", and the
                        // current user and time in both the created and the modified stamps.
                        Vendor_Zenrino.Models.Customer cm = new Vendor_Zenrino.Models.Customer()
                        {
                            CountryId = model.CustomerModels.CountryId,
                            Region = model.CustomerModels.Region,
                            State = model.CustomerModels.State,
                            CustomerId = model.CustomerModels.CustomerId,
                            CompanyName = model.CustomerModels.CompanyName.Trim(),
                            GroupName = model.CustomerModels.GroupName,
                            IndType = model.CustomerModels.IndType,
                            IndNature = model.CustomerModels.IndNature,
                            Turnover = model.CustomerModels.Turnover,
                            AssignUser = model.CustomerModels.AssignUser,
                            CINNo = (model.CustomerModels.CINNo??"").ToUpper(),
                            Status = "A",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.Customers.Add(cm);

                        // Uses the same CustomerId to tie this row to the customer. The posted
                        // billing Address must not be null, because it is trimmed without a null
                        // check. GSTNo is upper-cased; PANNo is stored exactly as posted.
                        CustomerBillingAddress ba = new CustomerBillingAddress()
                        {
                            CustomerId = model.CustomerModels.CustomerId,
                            Address = model.CustomerBillingAddressModels.Address.Trim(),
                            Region = model.CustomerBillingAddressModels.Region,
                            State = model.CustomerBillingAddressModels.State,
                            District = model.CustomerBillingAddressModels.District,
                            City = model.CustomerBillingAddressModels.City,
                            Pincode = model.CustomerBillingAddressModels.Pincode,
                            GSTNo = (model.CustomerBillingAddressModels.GSTNo??"").ToUpper(),
                            PANNo = model.CustomerBillingAddressModels.PANNo,
                            Status = "A",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.CustomerBillingAddresses.Add(ba);

                        // The shipping fields are used only when IsSame compares equal to false.
                        // Any other value copies the billing fields, so a ticked "same" box gives
                        // a shipping row that duplicates the billing address.
                        CustomerShippingAddress sa = new CustomerShippingAddress()
                        {
                            CustomerId = model.CustomerModels.CustomerId,
                            Address = model.CustomerShippingAddressModels.IsSame == false ?
                                    model.CustomerShippingAddressModels.Address.Trim() : model.CustomerBillingAddressModels.Address.Trim(),
                            Region = model.CustomerShippingAddressModels.IsSame == false ?
                                    model.CustomerShippingAddressModels.Region : model.CustomerBillingAddressModels.Region,
                            State = model.CustomerShippingAddressModels.IsSame == false ? model.CustomerShippingAddressModels.State : model.CustomerBillingAddressModels.State,
                            District = model.CustomerShippingAddressModels.IsSame == false ? model.CustomerShippingAddressModels.District : model.CustomerBillingAddressModels.District,
                            City = model.CustomerShippingAddressModels.IsSame == false ? model.CustomerShippingAddressModels.City : model.CustomerBillingAddressModels.City,
                            Pincode = model.CustomerShippingAddressModels.IsSame == false ? model.CustomerShippingAddressModels.Pincode : model.CustomerBillingAddressModels.Pincode,
                            Status = "A",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.CustomerShippingAddresses.Add(sa);

                        // Each text field of the contact is null-coalesced to "" and trimmed, and
                        // the email is also lower-cased. MobileNo is stored as posted.
                        CustomerContactDetail cd = new CustomerContactDetail()
                        {
                            CustomerId = model.CustomerModels.CustomerId,
                            Name = (model.CustomerContactDetailModels.Name ?? "").Trim(),
                            Email = (model.CustomerContactDetailModels.Email ?? "").ToLower().Trim(),
                            MobileNo = model.CustomerContactDetailModels.MobileNo,
                            Department = (model.CustomerContactDetailModels.Department ?? "").Trim(),
                            Designation = (model.CustomerContactDetailModels.Designation ?? "").Trim(),
                            Status = "A",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.CustomerContactDetails.Add(cd);

                        // All four new rows go through one SaveChangesAsync call, so Entity
                        // Framework writes them in a single transaction and keeps all of them or
                        // none.
                        await context.SaveChangesAsync();


                        ModelState.Clear();
                        ViewBag.SucMsg = "Customer has been added successfully.";
                        model = new CustomerViewModel();
                    }
                    else
                    {
                        // The posted model is kept here, so the user sees what was entered next to
                        // the message.
                        ViewBag.ErrMsg = "Customer already exist!";
                    }
                }
                else
                {
                    var errors = ModelState.Values.SelectMany(v => v.Errors)
                             .Select(x => x.ErrorMessage)
                             .ToList();
                    foreach (var err in errors)
                    {
                        ModelState.AddModelError("", err);
                    }

                }
                // The lists are rebound on every path, whether after a reset, a success, a
                // duplicate or invalid input, because each of these shows the same view again.
                model = BindAddCustomerViewModel(model);

                return View("AddCustomer", model);
            }
            catch (Exception ex)
            { throw ex; }
        }


        /// <summary>
        /// Access is checked against the "Customers" page key, not "EditCustomer". The id has to be
        /// numeric, because PopCustomerModels parses it with int.Parse.
        /// </summary>
        public ActionResult EditCustomer(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Customers", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                CustomerViewModel model = new CustomerViewModel();
                SetEditCustomerValue(id);
                model = PopCustomerModels(id);
                // This replaces the list from GetStateListAll that PopCustomerModels set with the
                // list from GetStateList.
                model.StateModelList = GetStateList();
                return View("EditCustomer", model);
            }
            catch (Exception ex)
            { throw ex; }
        }
        /// <summary>
        /// Does nothing for a null or blank id, so any earlier TempData["q"] value stays. For
        /// example, id "42" stores the result of EncryptReqUrl for "id=42".
        /// </summary>
        private void SetEditCustomerValue(string id)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(id) == false)
                {
                    string _args = "id=" + id;
                    string encryptUrl = _args.EncryptReqUrl();
                    TempData["q"] = encryptUrl;
                }
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, ex);
            }
        }
        /// <summary>
        /// Builds the edit model for one customer number. It fills every dropdown list, then
        /// projects the matching Customer row into a CustomerModel inside the query. If no row
        /// matches, CustomerModels is left null.
        /// </summary>
        private CustomerViewModel PopCustomerModels(string id)
        {
            try
            {
                int cstId = int.Parse(id);
                CustomerViewModel model = new CustomerViewModel();
                model.CountryModelList = GetCountryList();
                // Uses GetStateListAll, unlike the add form, which uses GetStateList.
                model.StateModelList = GetStateListAll();
                model.UserModelList = GetUser();
                model.GroupNameModelList = GetGroupNameList();
                model.IndTypeModelList = GetIndustryType();
                model.CustomerModels = context.Customers.Where(tbl => tbl.CustomerId == cstId).Select(tbl => new CustomerModel
                {
                    Id = tbl.Id,
                    CountryId = tbl.CountryId,
                    Region = tbl.Region,
                    State = tbl.State,
                    CustomerId = tbl.CustomerId,
                    CompanyName = tbl.CompanyName,
                    GroupName = tbl.GroupName,
                    IndType = tbl.IndType,
                    IndNature = tbl.IndNature,
                    Turnover = tbl.Turnover,
                    CINNo = tbl.CINNo,
                    AssignUser = tbl.AssignUser,
                }).FirstOrDefault();

                return model;
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, ex);
            }
        }
        /// <summary>
        /// Handles only the update; the update and reset arguments are not read.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> EditCustomer(CustomerViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Customers", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // The id is read before the model may be replaced with an empty one, because the
                // reload at the end needs it.
                int cId = model.CustomerModels.CustomerId;

                if (ModelState.IsValid)
                {

                    Vendor_Zenrino.Models.Customer cu = null;

                    cu = context.Customers.Where(d => d.CustomerId == cId).FirstOrDefault();

                    if (cu != null)
                    {

                        // Only the customer's header fields change; billing, shipping and contact
                        // rows are not touched here.
                        cu.CountryId = model.CustomerModels.CountryId;
                        cu.Region = model.CustomerModels.Region;
                        cu.State = model.CustomerModels.State;
                        cu.CompanyName = model.CustomerModels.CompanyName.Trim();
                        cu.GroupName = model.CustomerModels.GroupName;
                        cu.IndType = model.CustomerModels.IndType;
                        cu.IndNature = model.CustomerModels.IndNature;
                        cu.Turnover = model.CustomerModels.Turnover;
                        cu.AssignUser = model.CustomerModels.AssignUser;
                        cu.CINNo = (model.CustomerModels.CINNo??"").ToUpper();

                        cu.SysModified = localDateTime;
                        cu.SysModifier = cUserId;
                        await context.SaveChangesAsync();
                        ViewBag.SucMsg = "Customer has been updated successfully.";

                    }
                    else
                    {
                        ModelState.AddModelError("", "Bad Request");
                    }
                    // After the model is replaced, the view is not built from this empty model: it
                    // is built from the reload further down.
                    ModelState.Clear();
                    model = new CustomerViewModel();
                }
                else
                {

                    // Copies each field error message to the model level under the empty key, so
                    // it also appears in a validation summary.
                    var errors = ModelState.Values.SelectMany(v => v.Errors)
                             .Select(x => x.ErrorMessage)
                             .ToList();
                    foreach (var err in errors)
                    {
                        ModelState.AddModelError("", err);
                    }
                }

                // cId.ToString() is never null, so the "" fallback does not take effect. The
                // customer number is stored in TempData["q"] through SetBillingAddressValue.
                SetBillingAddressValue(cId.ToString() ?? "");
                model = PopCustomerModels(cId.ToString()); // the customer again, with its lists

                return View("EditCustomer", model);
            }
            catch (Exception ex)
            { throw ex; }
        }


        /// <summary>
        /// Checks the "BillingAddress" page key, then parses id with int.Parse, so a missing or
        /// non-numeric id throws. It stores id in TempData["q"] before BindBillingAddressViewModel
        /// builds the model for that customer number.
        /// </summary>
        public ActionResult BillingAddress(string id)
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("BillingAddress", cUserId))
                {
                    int cstId = int.Parse(id);
                    BillingAddressViewModel model = new BillingAddressViewModel();
                    SetBillingAddressValue(id);
                    model = BindBillingAddressViewModel(model, cstId);

                    return View("BillingAddress", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ex)
            { throw ex; }
        }
        /// <summary>
        /// Works the same way as SetEditCustomerValue: a null or blank id leaves TempData["q"] as
        /// it is, and any other id is stored as the result of EncryptReqUrl for "id=&lt;id&gt;".
        /// </summary>
        private void SetBillingAddressValue(string id)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(id) == false)
                {
                    string _args = "id=" + id;
                    string encryptUrl = _args.EncryptReqUrl();
                    TempData["q"] = encryptUrl;
                }
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, ex);
            }
        }
    }
}

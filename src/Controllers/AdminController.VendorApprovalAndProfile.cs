/*
 * Admin actions for editing, approving, deleting, blocking, unblocking and profiling vendors, and
 * for listing customers. PopVendorInfoViewModel reads one vendor and its rows in the related
 * tables, matched by VendorCode. BindVendorsInfoViewModel adds the active lookup lists, and
 * BindVendorProfileViewModel uses both to swap stored keys for display names. The actions that
 * edit or change vendors check page access first and redirect to AccessDenied when it is refused.
 * Each state change is written with a single SaveChanges, and the matching list page is then
 * rebuilt and rendered in the same response. Helper failures are rethrown wrapped in a message
 * that joins the original text and request details with "@~@".
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Backend employees

        #region Vendor Information

        /// <summary>
        /// Opens the VendorInfo edit form for the vendor whose Id matches id, with its saved values
        /// and the dropdown lists in one model.
        /// </summary>
        public ActionResult EditVendorInfo(string id)
        {
            try
            {
                // Runs ahead of the access check, as in every action in this file.
                SetDefaultInfo();
                // Editing is gated by the same "RegisteredVendor" page permission as approval and
                // deletion.
                if (!GetPageAccess("RegisteredVendor", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                VendorInfoViewModel model = new VendorInfoViewModel();
                // The order matters: the populated model is built first, and the lookup lists are
                // then added onto that same instance.
                model = PopVendorInfoViewModel(id);
                model = BindVendorsInfoViewModel(model);

                return View("VendorInfo", model);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Adds every dropdown list to the given model and returns it. Each list holds only rows
        /// with Status "1" and maps the row Id to Key and a display text to Value.
        /// </summary>
        private VendorInfoViewModel BindVendorsInfoViewModel(VendorInfoViewModel model)
        {
            try
            {
                // Brands and states show Name, categories show Description, and the other lookups
                // show their own type or term column.
                model.BrandModelList = context.ProductBrands.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Name }).ToList();
                model.CategoryModelList = context.ProductCategorys.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Description }).ToList();
                // The warehouse text joins code and name with a dash, so code "W01" and name
                // "Main" display as "W01-Main".
                model.WarehouseModelList = context.Warehouses.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.WarehouseCode + "-" + lst.WarehouseName }).ToList();

                model.OperationModelList = context.Operations.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.OperationType }).ToList();
                model.TradeTypeModelList = context.TradeTypes.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.TrdType }).ToList();
                model.DeliveryModeModelList = context.DeliveryModes.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.DlvrMode }).ToList();
                model.LegalStatusModelList = context.LegalStatuses.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.LglStatus }).ToList();

                model.PaymentTermModelList = context.PaymentTerms.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.PymtTerm }).ToList();
                model.PackagingTermModelList = context.PackagingTerms.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.PkgTerm }).ToList();
                model.InvoicingTermModelList = context.InvoicingTerms.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.InvTerms }).ToList();

                model.SellerPanelUsageModelList = context.SellerPanelUsages.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.SlrPnlUsage }).ToList();
                model.VendorSourceModelList = context.VendorSources.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.VendSource }).ToList();
                // AcceptReturns has no table; its keys "1" and "0" match the strings
                // PopVendorInfoViewModel makes from the stored bool. Add appends, so binding the
                // same model twice would list Yes and No twice.
                model.AcceptReturnsModelList.Add(new KeysValuesModel() { Key = "1", Value = "Yes" });
                model.AcceptReturnsModelList.Add(new KeysValuesModel() { Key = "0", Value = "No" });

                // State and country lists serve the vendor address and also the pickup, billing
                // and return addresses.
                model.StateModelList = context.States.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Name }).ToList();
                model.CountryModelList = context.Countries.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Name }).ToList();

                model.BankNameModelList = context.Banks.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Name }).ToList();
                model.CreditTypeModelList = context.CreditTypes.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.CrdType }).ToList();

                model.PayInitFormModelList = context.PaymentInitationForms.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.FormType }).ToList();
                model.CreditNoteTermsModelList = context.CreditNoteTerms.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.CrdNotTrms }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                // The message joins the original text, actionType, actionName, controllerName and
                // this method's name with "@~@". The caught exception stays as the inner
                // exception.
                string newEx = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(newEx, ex);
            }
        }

        /// <summary>
        /// Returns a model for the vendor whose Id equals id. Each related section comes from the
        /// first row sharing the vendor's VendorCode.
        /// </summary>
        private VendorInfoViewModel PopVendorInfoViewModel(string id)
        {
            try
            {
                // Fills every part of the VendorInfo form for editing; the callers add the dropdown
                // lists afterwards through BindVendorsInfoViewModel.
                VendorInfoViewModel model = new VendorInfoViewModel();
                var vendor = context.VendorInfos.Where(tbl => tbl.Id == id).FirstOrDefault();
                // An unknown id yields a fresh model with no vendor data and no further queries.
                if (vendor == null)
                {
                    return model;
                }
                // All related tables are matched on this code, not on the vendor's Id.
                string vCode = vendor.VendorCode;
                // CategoryIds and BrandIds each run their own query at once through ToArray,
                // giving every linked id. The bool AcceptReturns is turned into "1" or "0" so it
                // matches the dropdown keys.
                model.VendorInfoModels = new VendorInfoModel
                {
                    LId = vendor.LId,
                    Id = vendor.Id,
                    VendorCode = vendor.VendorCode,
                    CompanyName = vendor.CompanyName,
                    CompanyLogo = vendor.CompanyLogo,
                    ContactPerson = vendor.ContactPerson,
                    Email = vendor.Email,
                    Contact1 = vendor.Contact1,
                    Contact2 = vendor.Contact2,
                    City = vendor.City,
                    State = vendor.State,
                    Country = vendor.Country,
                    Fax = vendor.Fax,
                    WebsiteURL = vendor.WebsiteURL,
                    Category = vendor.Category,
                    Brand = vendor.Brand,
                    CategoryIds = context.VendorCategories.Where(d => d.VendorCode == vCode).Select(d => d.CategoryId).ToArray(),
                    BrandIds = context.VendorBrands.Where(d => d.VendorCode == vCode).Select(d => d.BrandId).ToArray(),
                    WarehouseCode = vendor.WarehouseCode,
                    OperationsModel = vendor.OperationsModel,
                    TradeType = vendor.TradeType,
                    DeliveryMode = vendor.DeliveryMode,
                    LegalStatus = vendor.LegalStatus,
                    AcceptReturns = vendor.AcceptReturns ? "1" : "0",
                    PaymentTerms = vendor.PaymentTerms,
                    PackagingTerms = vendor.PackagingTerms,
                    InvoicingTerms = vendor.InvoicingTerms,
                    SellerPanelUsage = vendor.SellerPanelUsage,
                    VendorSource = vendor.VendorSource,
                    Agreement = vendor.Agreement,
                    IsActive = vendor.IsActive,
                    Approved = vendor.Approved
                };
                // The login account is found through the vendor's LId. Its Email fills
                // RegisterViewModels only when that user exists; otherwise the field is left as
                // the model's default.
                var login = context.Users.Where(d => d.Id == vendor.LId).FirstOrDefault();
                if (login != null)
                {
                    model.RegisterViewModels.Email = login.Email;
                }
                // Pickup, billing and return addresses live in one VendorContacts row. If there
                // are several rows, only the first is used, and with none the ?? gives an empty
                // model so the view never gets null here.
                model.VendorContactModels = context.VendorContacts.Where(tbl => tbl.VendorCode == vCode).Select(tbl => new VendorContactModel
                {
                    Id = tbl.Id,
                    VendorCode = tbl.VendorCode,
                    PickAddrLin1 = tbl.PickAddrLin1,
                    PickAddrLin2 = tbl.PickAddrLin2,
                    PickContact1 = tbl.PickContact1,
                    PickContact2 = tbl.PickContact2,
                    PickEmail = tbl.PickEmail,
                    PickLandmark = tbl.PickLandmark,
                    PickCity = tbl.PickCity,
                    PickState = tbl.PickState,
                    PickCountry = tbl.PickCountry,
                    PickPincode = tbl.PickPincode,
                    BilAddrLin1 = tbl.BilAddrLin1,
                    BilAddrLin2 = tbl.BilAddrLin2,
                    BilContact1 = tbl.BilContact1,
                    BilContact2 = tbl.BilContact2,
                    BilEmail = tbl.BilEmail,
                    BilLandmark = tbl.BilLandmark,
                    BilCity = tbl.BilCity,
                    BilState = tbl.BilState,
                    BilCountry = tbl.BilCountry,
                    BilPincode = tbl.BilPincode,
                    RetAddrLin1 = tbl.RetAddrLin1,
                    RetAddrLin2 = tbl.RetAddrLin2,
                    RetContact1 = tbl.RetContact1,
                    RetContact2 = tbl.RetContact2,
                    RetEmail = tbl.RetEmail,
                    RetLandmark = tbl.RetLandmark,
                    RetCity = tbl.RetCity,
                    RetState = tbl.RetState,
                    RetCountry = tbl.RetCountry,
                    RetPincode = tbl.RetPincode
                }).FirstOrDefault() ?? new VendorContactModel();
                // Tax details follow the same rule: the first row for the code, or an empty
                // VendorTaxModel.
                model.VendorTaxModels = context.VendorTaxes.Where(tbl => tbl.VendorCode == vCode).Select(tbl => new VendorTaxModel
                {
                    Id = tbl.Id,
                    VendorCode = tbl.VendorCode,
                    PANNo = tbl.PANNo,
                    PANImage = tbl.PANImage,
                    GSTIN = tbl.GSTIN,
                    GSTINImage = tbl.GSTINImage,
                    SignatureImage = tbl.SignatureImage
                }).FirstOrDefault() ?? new VendorTaxModel();
                // BankId holds a key into the bank list, which BindVendorProfileViewModel later
                // turns into a bank name.
                model.VendorBankModels = context.VendorBanks.Where(tbl => tbl.VendorCode == vCode).Select(tbl => new VendorBankModel
                {
                    Id = tbl.Id,
                    VendorCode = tbl.VendorCode,
                    BankId = tbl.BankId,
                    AccountNo = tbl.AccountNo,
                    IFSCCode = tbl.IFSCCode,
                    BeneficiaryName = tbl.BeneficiaryName,
                    CanChqImage = tbl.CanChqImage
                }).FirstOrDefault() ?? new VendorBankModel();
                // CreditType, PayInitForm and CreditNoteTerms hold lookup keys; the other credit
                // fields are copied as stored.
                model.VendorCreditModels = context.VendorCredits.Where(tbl => tbl.VendorCode == vCode).Select(tbl => new VendorCreditModel
                {
                    Id = tbl.Id,
                    VendorCode = tbl.VendorCode,
                    SecurityAccount = tbl.SecurityAccount,
                    CreditDays = tbl.CreditDays,
                    Amount = tbl.Amount,
                    CreditType = tbl.CreditType,
                    PayInitForm = tbl.PayInitForm,
                    CreditNoteTerms = tbl.CreditNoteTerms,
                    SpecialTerms = tbl.SpecialTerms
                }).FirstOrDefault() ?? new VendorCreditModel();
                // The additional document fields are copied as stored, with an empty model when no
                // row exists.
                model.VendorAdtlInfoModels = context.VendorAdtlInfos.Where(tbl => tbl.VendorCode == vCode).Select(tbl => new VendorAdtlInfoModel
                {
                    Id = tbl.Id,
                    VendorCode = tbl.VendorCode,
                    ShpEstbCert = tbl.ShpEstbCert,
                    AuthDlrPrf = tbl.AuthDlrPrf,
                    CpyPrtnDeedCOI = tbl.CpyPrtnDeedCOI,
                    MSMERegsCert = tbl.MSMERegsCert
                }).FirstOrDefault() ?? new VendorAdtlInfoModel();
                return model;
            }
            catch (Exception ex)
            {
                string newEx = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(newEx, ex);
            }
        }
        #endregion

        #region Registered vendor

        /// <summary>
        /// Marks the vendor as approved and active, then shows the registered-vendor list again.
        /// </summary>
        public ActionResult ApproveVendor(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("RegisteredVendor", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Single throws when no vendor, or more than one, has this Id. The error then
                // reaches the outer catch before anything is saved.
                VendorInfo vendorInfo = context.VendorInfos.Single(d => d.Id == id);
                if (vendorInfo != null)
                {
                    // Approval also activates the vendor, so both flags become true in one save.
                    vendorInfo.Approved = true;
                    vendorInfo.IsActive = true;
                }

                // Writes the change before the list is rebuilt, so the rebuilt list reads the new
                // state.
                context.SaveChanges();

                VendorInfoViewModel model = new VendorInfoViewModel();
                // The three empty strings go to BindRegisteredVendorViewModel as given; the page
                // is rendered in this response, not by a redirect.
                model = BindRegisteredVendorViewModel(model, "", "", "");
                model.UserProfileModels = GetUserProfileModels(cUserId);

                return View("RegisteredVendor", model);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Only a POST carrying a valid anti-forgery token reaches this delete.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteVendor(string id)
        {
            try
            {
                SetDefaultInfo();

                if (!GetPageAccess("RegisteredVendor", this.cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // Every lookup runs before any removal. Single throws if the vendor lacks exactly
                // one contact, bank, tax, credit or additional-info row, and the delete then stops
                // with nothing removed.
                VendorInfo vExist = context.VendorInfos.Single(d => d.Id == id);
                VendorContact cExist = context.VendorContacts.Single(d => d.VendorCode == vExist.VendorCode);
                VendorBank bExist = context.VendorBanks.Single(d => d.VendorCode == vExist.VendorCode);
                VendorTax tExist = context.VendorTaxes.Single(d => d.VendorCode == vExist.VendorCode);
                VendorCredit crExist = context.VendorCredits.Single(d => d.VendorCode == vExist.VendorCode);
                VendorAdtlInfo adtlExist = context.VendorAdtlInfos.Single(d => d.VendorCode == vExist.VendorCode);

                // Brand and category links can be zero or many per vendor, so they are loaded as
                // lists instead of through Single.
                List<VendorBrand> lstBrdCode = context.VendorBrands.Where(d => d.VendorCode == vExist.VendorCode).ToList();
                List<VendorCategory> lstCatCode = context.VendorCategories.Where(d => d.VendorCode == vExist.VendorCode).ToList();

                // Removals are only tracked until SaveChanges, so the order of these calls does
                // not matter to the database.
                context.VendorInfos.Remove(vExist);
                context.VendorContacts.Remove(cExist);
                context.VendorBanks.Remove(bExist);
                context.VendorTaxes.Remove(tExist);
                context.VendorCredits.Remove(crExist);
                context.VendorAdtlInfos.Remove(adtlExist);

                context.VendorBrands.RemoveRange(lstBrdCode);
                context.VendorCategories.RemoveRange(lstCatCode);

                // One SaveChanges writes every removal together; in Entity Framework it runs as a
                // single transaction, so a failure leaves all rows in place.
                context.SaveChanges();

                VendorInfoViewModel model = new VendorInfoViewModel();
                // Rebuilds the registered-vendor list after the delete, the same way ApproveVendor
                // does.
                model = BindRegisteredVendorViewModel(model, "", "", "");
                model.UserProfileModels = GetUserProfileModels(cUserId);

                return View("RegisteredVendor", model);
            }
            catch (Exception ex) { throw ex; }
        }

        #endregion

        #region Approved Vendors

        /// <summary>
        /// Deactivates a vendor through the "ApprovedVendor" permission and then shows the
        /// approved-vendor page again.
        /// </summary>
        public ActionResult BlockVendor(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ApprovedVendor", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // As in ApproveVendor, Single throws on a missing or repeated Id.
                VendorInfo vendorInfo = context.VendorInfos.Single(d => d.Id == id);
                if (vendorInfo != null)
                {
                    // Only IsActive changes; Approved is left as it is.
                    vendorInfo.IsActive = false;
                }

                context.SaveChanges();

                VendorInfoViewModel model = new VendorInfoViewModel();
                model = BindApprovedVendorViewModel(model);
                model.UserProfileModels = GetUserProfileModels(cUserId);

                return View("ApprovedVendor", model);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Reverses BlockVendor by setting IsActive back to true, without touching Approved, and
        /// renders the same page.
        /// </summary>
        public ActionResult UnblockVendor(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ApprovedVendor", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                VendorInfo vendorInfo = context.VendorInfos.Single(d => d.Id == id);
                if (vendorInfo != null)
                {
                    vendorInfo.IsActive = true;
                }

                context.SaveChanges();

                VendorInfoViewModel model = new VendorInfoViewModel();
                model = BindApprovedVendorViewModel(model);
                model.UserProfileModels = GetUserProfileModels(cUserId);
                return View("ApprovedVendor", model);
            }
            catch (Exception ex) { throw ex; }
        }

        #endregion

        #region Vendor Profile

        /// <summary>
        /// Shows a read-only profile of the vendor whose Id is id, with stored keys swapped for
        /// display names.
        /// </summary>
        public ActionResult VendorProfile(string id)
        {
            try
            {
                SetDefaultInfo();

                VendorProfileViewModel model = new VendorProfileViewModel();

                // The model created on the previous line is replaced by the one built here.
                model = BindVendorProfileViewModel(id);
                return View("VendorProfile", model);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Builds the display model from a populated vendor model and a separate, freshly bound set
        /// of lookup lists.
        /// </summary>
        private VendorProfileViewModel BindVendorProfileViewModel(string id)
        {
            try
            {
                // The vendor's saved form, with the keys of its dropdown choices shown as their
                // names (a key no list holds is shown as it is).
                VendorInfoViewModel vendor = PopVendorInfoViewModel(id);
                // A new empty model is bound only to get the lists, so the vendor's values are
                // never mixed into it.
                VendorInfoViewModel lists = BindVendorsInfoViewModel(new VendorInfoViewModel());
                // name returns the Value of the first list entry whose Key matches, ignoring case.
                // With Key "7" and Value "North", "7" becomes "North"; a key in no list, such as
                // "99", is returned unchanged.
                Func<List<KeysValuesModel>, string, string> name = (list, key) =>
                {
                    var item = list.FirstOrDefault(d => string.Equals(d.Key, key, StringComparison.OrdinalIgnoreCase));
                    return item != null ? item.Value : key;
                };
                VendorProfileViewModel model = new VendorProfileViewModel();
                model.VendorInfoModels = vendor.VendorInfoModels;
                // The vendor's own sections are changed in place. The key fields now hold names,
                // so this model cannot be posted back as edit data.
                model.VendorInfoModels.State = name(lists.StateModelList, model.VendorInfoModels.State);
                model.VendorInfoModels.Country = name(lists.CountryModelList, model.VendorInfoModels.Country);
                model.VendorInfoModels.WarehouseCode = name(lists.WarehouseModelList, model.VendorInfoModels.WarehouseCode);
                model.VendorInfoModels.OperationsModel = name(lists.OperationModelList, model.VendorInfoModels.OperationsModel);
                model.VendorInfoModels.TradeType = name(lists.TradeTypeModelList, model.VendorInfoModels.TradeType);
                model.VendorInfoModels.DeliveryMode = name(lists.DeliveryModeModelList, model.VendorInfoModels.DeliveryMode);
                model.VendorInfoModels.LegalStatus = name(lists.LegalStatusModelList, model.VendorInfoModels.LegalStatus);
                // AcceptReturns maps "1" to "Yes" and "0" to "No" through the fixed two-entry
                // list.
                model.VendorInfoModels.AcceptReturns = name(lists.AcceptReturnsModelList, model.VendorInfoModels.AcceptReturns);
                model.VendorInfoModels.PaymentTerms = name(lists.PaymentTermModelList, model.VendorInfoModels.PaymentTerms);
                model.VendorInfoModels.PackagingTerms = name(lists.PackagingTermModelList, model.VendorInfoModels.PackagingTerms);
                model.VendorInfoModels.InvoicingTerms = name(lists.InvoicingTermModelList, model.VendorInfoModels.InvoicingTerms);
                model.VendorInfoModels.SellerPanelUsage = name(lists.SellerPanelUsageModelList, model.VendorInfoModels.SellerPanelUsage);
                model.VendorInfoModels.VendorSource = name(lists.VendorSourceModelList, model.VendorInfoModels.VendorSource);
                // Linked brand ids are joined into one text: ids "B1" and "B2" with names Alpha
                // and Beta give "Alpha, Beta". No ids give an empty string, and the stored Brand
                // and Category text is overwritten.
                model.VendorInfoModels.Brand = string.Join(", ", (model.VendorInfoModels.BrandIds ?? new string[0]).Select(d => name(lists.BrandModelList, d)));
                model.VendorInfoModels.Category = string.Join(", ", (model.VendorInfoModels.CategoryIds ?? new string[0]).Select(d => name(lists.CategoryModelList, d)));
                // State and country are translated for each of the three contact addresses.
                model.VendorContactModels = vendor.VendorContactModels;
                model.VendorContactModels.PickState = name(lists.StateModelList, model.VendorContactModels.PickState);
                model.VendorContactModels.PickCountry = name(lists.CountryModelList, model.VendorContactModels.PickCountry);
                model.VendorContactModels.BilState = name(lists.StateModelList, model.VendorContactModels.BilState);
                model.VendorContactModels.BilCountry = name(lists.CountryModelList, model.VendorContactModels.BilCountry);
                model.VendorContactModels.RetState = name(lists.StateModelList, model.VendorContactModels.RetState);
                model.VendorContactModels.RetCountry = name(lists.CountryModelList, model.VendorContactModels.RetCountry);
                model.VendorBankModels = vendor.VendorBankModels;
                // After this line, BankId holds the bank's name, not its id.
                model.VendorBankModels.BankId = name(lists.BankNameModelList, model.VendorBankModels.BankId);
                model.VendorCreditModels = vendor.VendorCreditModels;
                model.VendorCreditModels.CreditType = name(lists.CreditTypeModelList, model.VendorCreditModels.CreditType);
                model.VendorCreditModels.PayInitForm = name(lists.PayInitFormModelList, model.VendorCreditModels.PayInitForm);
                model.VendorCreditModels.CreditNoteTerms = name(lists.CreditNoteTermsModelList, model.VendorCreditModels.CreditNoteTerms);
                // Tax and additional-info sections hold no lookup keys, so they are passed through
                // unchanged.
                model.VendorTaxModels = vendor.VendorTaxModels;
                model.VendorAdtlInfoModels = vendor.VendorAdtlInfoModels;
                return model;
            }
            catch (Exception ex)
            {
                string newEx = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(newEx, ex);
            }
        }

        #endregion


        #region Customer

        /// <summary>
        /// Shows the customer list, built by BindCustomersViewModel, to users with the "Customers"
        /// page permission; everyone else is sent to AccessDenied.
        /// </summary>
        public ActionResult Customers()
        {
            try
            {
                SetDefaultInfo();
                // Access is checked before any customer data is loaded.
                bool hasAccess = GetPageAccess("Customers", this.cUserId);

                if (hasAccess)
                {
                    CustomersViewModel model = new CustomersViewModel();
                    model = BindCustomersViewModel(model);

                    return View("Customers", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion


        #endregion
    }
}

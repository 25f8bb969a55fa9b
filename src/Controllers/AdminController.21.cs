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

        public ActionResult EditVendorInfo(string id)
        {
            try
            {
                SetDefaultInfo();

                VendorInfoViewModel model = new VendorInfoViewModel();
                model = PopVendorInfoViewModel(id);
                model = BindVendorsInfoViewModel(model);

                return View("VendorInfo", model);
            }
            catch (Exception ex) { throw ex; }
        }

        private VendorInfoViewModel BindVendorsInfoViewModel(VendorInfoViewModel model)
        {
            try
            {
                model.BrandModelList = context.ProductBrands.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Name }).ToList();
                model.CategoryModelList = context.ProductCategorys.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Description }).ToList();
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
                model.AcceptReturnsModelList.Add(new KeysValuesModel() { Key = "1", Value = "Yes" });
                model.AcceptReturnsModelList.Add(new KeysValuesModel() { Key = "0", Value = "No" });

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
                string newEx = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(newEx, ex);
            }
        }
        #endregion

        #region Registered vendor

        public ActionResult ApproveVendor(string id)
        {
            try
            {
                SetDefaultInfo();
                VendorInfo vendorInfo = context.VendorInfos.Single(d => d.Id == id);
                if (vendorInfo != null)
                {
                    vendorInfo.Approved = true;
                    vendorInfo.IsActive = true;
                }

                context.SaveChanges();

                VendorInfoViewModel model = new VendorInfoViewModel();
                model = BindRegisteredVendorViewModel(model, "", "", "");
                model.UserProfileModels = GetUserProfileModels(cUserId);

                return View("RegisteredVendor", model);
            }
            catch (Exception ex) { throw ex; }
        }

        public ActionResult DeleteVendor(string id)
        {
            try
            {
                SetDefaultInfo();

                VendorInfo vExist = context.VendorInfos.Single(d => d.Id == id);
                VendorContact cExist = context.VendorContacts.Single(d => d.VendorCode == vExist.VendorCode);
                VendorBank bExist = context.VendorBanks.Single(d => d.VendorCode == vExist.VendorCode);
                VendorTax tExist = context.VendorTaxes.Single(d => d.VendorCode == vExist.VendorCode);
                VendorCredit crExist = context.VendorCredits.Single(d => d.VendorCode == vExist.VendorCode);
                VendorAdtlInfo adtlExist = context.VendorAdtlInfos.Single(d => d.VendorCode == vExist.VendorCode);

                List<VendorBrand> lstBrdCode = context.VendorBrands.Where(d => d.VendorCode == vExist.VendorCode).ToList();
                List<VendorCategory> lstCatCode = context.VendorCategories.Where(d => d.VendorCode == vExist.VendorCode).ToList();

                context.VendorInfos.Remove(vExist);
                context.VendorContacts.Remove(cExist);
                context.VendorBanks.Remove(bExist);
                context.VendorTaxes.Remove(tExist);
                context.VendorCredits.Remove(crExist);
                context.VendorAdtlInfos.Remove(adtlExist);

                context.VendorBrands.RemoveRange(lstBrdCode);
                context.VendorCategories.RemoveRange(lstCatCode);

                context.SaveChanges();

                VendorInfoViewModel model = new VendorInfoViewModel();
                model = BindRegisteredVendorViewModel(model, "", "", "");
                model.UserProfileModels = GetUserProfileModels(cUserId);

                return View("RegisteredVendor", model);
            }
            catch (Exception ex) { throw ex; }
        }

        #endregion

        #region Approved Vendors

        public ActionResult BlockVendor(string id)
        {
            try
            {
                SetDefaultInfo();

                VendorInfo vendorInfo = context.VendorInfos.Single(d => d.Id == id);
                if (vendorInfo != null)
                {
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

        public ActionResult UnblockVendor(string id)
        {
            try
            {
                SetDefaultInfo();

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

        public ActionResult VendorProfile(string id)
        {
            try
            {
                SetDefaultInfo();

                VendorProfileViewModel model = new VendorProfileViewModel();

                model = BindVendorProfileViewModel(id);
                return View("VendorProfile", model);
            }
            catch (Exception ex) { throw ex; }
        }

        #endregion


        #region Customer

        public ActionResult Customers()
        {
            try
            {
                SetDefaultInfo();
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

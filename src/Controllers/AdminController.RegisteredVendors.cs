using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.ViewModels;
using System.Reflection;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        private VendorInfoViewModel BindRegisteredVendorViewModel(VendorInfoViewModel model, string cmpname, string sts, string cty)
        {
            try
            {
                DbSet<VendorBrand> tblVendorBrnObj = context.VendorBrands;
                DbSet<ProductBrand> tblProdBrnObj = context.ProductBrands;
                var vendorBrands = (from brn in tblVendorBrnObj
                                    join pbrn in tblProdBrnObj on brn.BrandId equals pbrn.Id
                                    select new { brn.VendorCode, Brands = pbrn.Name }).ToList();
                var tblbrn = (from brn in vendorBrands
                              group brn by new { brn.VendorCode } into k
                              select new
                              {
                                  VendorCode = k.Key.VendorCode,
                                  Brands = string.Join(",", k.Select(d => d.Brands).ToList())
                              }).ToList();
                DbSet<VendorCategory> tblVendorCtgObj = context.VendorCategories;
                DbSet<ProductCategory> tblProdCtgObj = context.ProductCategorys;
                var vendorCtgs = (from ctg in tblVendorCtgObj
                                  join pctg in tblProdCtgObj on ctg.CategoryId equals pctg.Id
                                   select new { ctg.VendorCode, Category = pctg.Description }).ToList();
                var tblctg = (from brn in vendorCtgs
                              group brn by new { brn.VendorCode } into k
                              select new
                              {
                                  VendorCode = k.Key.VendorCode,
                                  Categories = string.Join(",", k.Select(d => d.Category).ToList())
                              }).ToList();
                model.VendorInfoModelList = (from v in (from tbl in context.VendorInfos.ToList()
                                                        join tblctg_ in tblctg on tbl.VendorCode equals tblctg_.VendorCode into tbctg_
                                                        from tbct in tbctg_.DefaultIfEmpty()
                                                        join tblbrn_ in tblbrn on tbl.VendorCode equals tblbrn_.VendorCode into tbbrn_
                                                        from tbbn in tbbrn_.DefaultIfEmpty()
                                                        select new { tbl, tbct, tbbn })
                                             join tbluprf in context.UserProfiles.ToList() on v.tbl.SysCreator equals tbluprf.LId into tbup
                                             from tbuprf in tbup.DefaultIfEmpty()
                                             where v.tbl.Approved == false
                                                && ((cmpname ?? "") == "" || (v.tbl.CompanyName ?? "").ToUpper().Contains(cmpname.ToUpper()))
                                                && ((sts ?? "") == "" || (v.tbl.State ?? "").ToUpper().Contains(sts.ToUpper()))
                                                && ((cty ?? "") == "" || (v.tbl.City ?? "").ToUpper().Contains(cty.ToUpper()))
                                             orderby v.tbl.SysCreated descending
                                             select new VendorInfoModel
                                             {
                                                 Id = v.tbl.Id,
                                                 VendorCode = v.tbl.VendorCode,
                                                 CompanyName = v.tbl.CompanyName,
                                                 ContactPerson = v.tbl.ContactPerson,
                                                 Contact1 = v.tbl.Contact1,
                                                 Contact2 = v.tbl.Contact2,
                                                 Email = v.tbl.Email,
                                                 WebsiteURL = v.tbl.WebsiteURL,
                                                 Category = (v.tbct != null) ? v.tbct.Categories : "",
                                                 Brand = (v.tbbn != null) ? v.tbbn.Brands : "",
                                                 City = v.tbl.City,
                                                 State = v.tbl.State,
                                                 Country = v.tbl.Country,
                                                 SysCreator = (tbuprf != null) ? tbuprf.Name : ""
                                             }).Take(100).ToList();
                return model;
            }
            catch (Exception ex)
            {
                string errmsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(errmsg, ex);
            }
        }
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> RegisteredVendor(VendorInfoViewModel model)
        {
            bool temp; bool ans; string tempMsg;
            string mvs = string.Empty;
            bool mailsend = false;
            string vdrnm = string.Empty;
            string cpynm = string.Empty;
            string superuserid = "22DC39E1-07E5-4D1B-BC67-105F614F7464";
            if (model.btnGo == Convert.ToString(ActionType.List))
            {
                if (((model.txtSrcCompanyName == null) || (model.txtSrcCompanyName == "")) && ((model.ddlVendorState == "Select") || (model.ddlVendorState == null) || (model.ddlVendorState == "")) &&
                    ((model.ddlVendorCity == "Select") || (model.ddlVendorCity == null) || (model.ddlVendorCity == "")))
                {
                    TempData["tempMsg"] = "Info@~@Please Select Either Company Name or City or State to search";
                    return RedirectToAction("RegisteredVendor");
                }
                model = BindRegisteredVendorViewModel(model, model.txtSrcCompanyName, model.ddlVendorState, model.ddlVendorCity);
                model.ddlVendorState = ((model.ddlVendorState == null) || (model.ddlVendorState == "")) ? "Select" : model.ddlVendorState;
                model.ddlVendorCity = ((model.ddlVendorCity == null) || (model.ddlVendorCity == "")) ? "Select" : model.ddlVendorCity;
                model.VendorInfoModelList = model.VendorInfoModelList.Where(
                                                            c => ((model.txtSrcCompanyName == null) || (model.txtSrcCompanyName == "") || (c.CompanyName.Contains(model.txtSrcCompanyName))) &&
                                                            ((model.ddlVendorState == "Select") || (c.State.Contains(model.ddlVendorState))) &&
                                                            ((model.ddlVendorCity == "Select") || (c.City.Contains(model.ddlVendorCity)))
                                                            ).ToList();
                if ((model.VendorInfoModelList == null) || (model.VendorInfoModelList.Count() == 0))
                {
                    TempData["tempMsg"] = "Info@~@No New Vendor available for review";
                    return View("RegisteredVendor", model);
                }
                model.UserProfileModels.BackLinkURL = GetNotificationDetail("VendorApproval", 0);
                return View("RegisteredVendor", model);
            }
            if (model.btnRedirect == Convert.ToString(ActionType.NewTab))
            {
                //Code for Pdf, Start
                if (RegisterVendorPDF(model.VendorInfoModels.VendorCode) == false)
                {
                    TempData["tempMsg"] = TempData["tempMsg"];
                    return View("RegisteredVendor", model);
                }
                //Code for Pdf, End
            }
            if (model.btnClear == Convert.ToString(ActionType.Clear))
            {
                ModelState.Clear();
                model = BindRegisteredVendorViewModel(model, "", "", "");
                if ((model.VendorInfoModelList == null) || (model.VendorInfoModelList.Count() == 0))
                {
                    TempData["tempMsg"] = "Info@~@No New Vendor available for review";
                    return RedirectToAction("RegisteredVendor");
                }
                model.UserProfileModels.BackLinkURL = GetNotificationDetail("VendorApproval", 0);
                return View("RegisteredVendor", model);
            }
            if (model.btnCancel == Convert.ToString(ActionType.Cancel))
            {
                if (logoutUser())
                {
                    return RedirectToAction("Login", "Account");
                }
            }
            if (model.btnBackLink == Convert.ToString(ActionType.OnBackLink))
            {
                return RedirectToAction("Index", "Home");
            }
            if (ModelState.IsValid)
            {
                if (model.btnSubmit == Convert.ToString(ActionType.Submit))
                {
                    if (model.VendorInfoModels.Approved == true)
                    {
                        if ((model.ActionStatus == Convert.ToString(ActionStatus.LikeApprove)) || (model.ActionStatus == Convert.ToString(ActionStatus.Approve)))
                        {
                            mailsend = true;
                            var vendor = await context.VendorInfos.FindAsync(model.VendorInfoModels.Id);
                            vendor.Approved = model.VendorInfoModels.Approved;
                            vendor.SysModifyer = cUserId; vendor.SysModified = DateTime.Now;
                            vdrnm = vendor.VendorCode;
                            cpynm = vendor.CompanyName;
                        }
                        if ((model.ActionStatus == Convert.ToString(ActionStatus.Reject)))
                        {
                            mailsend = false;
                            var ven = await context.VendorInfos.SingleAsync(vn => vn.VendorCode == model.VendorInfoModels.VendorCode);
                            context.VendorInfos.Remove(ven);

                            //Code to Remove form User Profile, Start
                            try
                            {
                                if (ven.SysCreator == superuserid)
                                {
                                    var userprofile = await context.UserProfiles.SingleAsync(wd => wd.VendorCode == ven.VendorCode && wd.LId == ven.SysCreator && wd.Id == ven.Id);
                                    if (userprofile != null)
                                        context.UserProfiles.Remove(userprofile);
                                }
                            }
                            catch { }
                            //Code to Remove form User Profile, End
                            vdrnm = ven.VendorCode;
                            cpynm = ven.CompanyName;
                        }
                        if (model.ActionStatus == Convert.ToString(ActionStatus.LikeApprove))
                        {
                            mvs = "Vendor - " + cpynm + "@" + "Status - " + "Approved";
                        }
                        if (model.ActionStatus == Convert.ToString(ActionStatus.Approve))
                        {
                            mvs = "Vendor - " + cpynm + "@" + "Status - " + "Approved" + "@" + "Vendor Code - " + vdrnm + "@" + "Login URI - " + GetSettingValue("AutoMail", "ApproveMatter");
                        }
                        if (model.ActionStatus == Convert.ToString(ActionStatus.Reject))
                        {
                            mvs = "Vendor - " + cpynm + "@" + "Status - " + "Rejected";
                        }
                    }
                    else
                    {
                        TempData["tempMsg"] = "Info@~@Please Activate Vendor to Approve your profile";
                        return RedirectToAction("RegisteredVendor", "Admin");
                    }

                    await context.SaveChangesAsync();
                    if (mailsend)
                        ans = SendMailApprove("VendorApproved", model.VendorInfoModels.Email, mvs);
                    else
                        ans = SendMailApprove("VendorRejected", model.VendorInfoModels.Email, mvs);
                    string tempmsg = ans == true ? "Success" : "Error";
                    TempData["tempMsg"] = tempmsg + "@~@" + Convert.ToString(TempData["tempMsg"]);

                    model = BindRegisteredVendorViewModel(model, "", "", "");
                    return RedirectToAction("RegisteredVendor", "Admin");
                }
            }
            else
            {
                foreach (string modelStateKey in ModelState.Keys)
                {
                    var modelStateVal = ModelState[modelStateKey];
                    foreach (ModelError error in modelStateVal.Errors)
                    {
                        tempMsg = error.ErrorMessage;
                    }
                }
                TempData["tempMsg"] = "Error@~@" + Convert.ToString(TempData["tempMsg"]);
            }
            model = BindRegisteredVendorViewModel(model, "", "", "");
            return RedirectToAction("RegisteredVendor", "Admin");
        }
#endif
        public ActionResult VendorInfo()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess(Convert.ToString(PageAccess.VendorInfo), cUserId) == true)
                {
                    VendorInfoViewModel model = new VendorInfoViewModel();
                    model = BindVendorsInfoViewModel(model);
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    model.VendorInfoModels.VendorCode = GetSettingValue(VendorSetting.SetGrp, VendorSetting.SetName);
                    return View(Convert.ToString(PageAccess.VendorInfo), model);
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
    }
}

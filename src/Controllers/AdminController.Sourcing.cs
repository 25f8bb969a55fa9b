using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Drawing.Imaging;
using System.Web;
using System.Linq;
using System.Net.Mail;
using System.Web.Mvc;
using System.Threading.Tasks;
using System.Data;
using Newtonsoft.Json;
using System.Xml.Linq;
using System.Xml.XPath;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        public async Task<ActionResult> Sourced(SourcedViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string enqno = "", vendor1 = "", vendor2 = "", vendor3 = "";               
                var mailList = new List<VendorMailModel>();
                var vendor1List = new List<EnquiryProduct>();
                var vendor2List = new List<EnquiryProduct>();
                var vendor3List = new List<EnquiryProduct>();
                List<VendorMailModel> bccvendorList = new List<VendorMailModel>();
                using (transaction = context.Database.BeginTransaction())
                {
                    var userProfile = context.UserProfiles.FirstOrDefault(d => d.UserId == cUserId);
                    var enquiryNo = model.EnquiryNo;
                    var listPrice = model.ListPrice;
                    var vendor1Price = model.Vendor1Price;
                    var vendor2Price = model.Vendor2Price;
                    var vendor3Price = model.Vendor3Price;
                    var vendor1Discount = model.Vendor1Discount;
                    var vendor2Discount = model.Vendor2Discount;
                    var vendor3Discount = model.Vendor3Discount;

                    var enquiry = context.Enquiries.FirstOrDefault(d => d.EnqNo == enquiryNo && d.Status == "A");
                    if (enquiry != null)
                    {
                        enqno = enquiry.EnqPId;
                        enquiry.ListPrice = listPrice;
                        enquiry.Vendor1Price = vendor1Price;
                        enquiry.Vendor1Discount = vendor1Discount;
                        enquiry.Vendor2Price = vendor2Price;
                        enquiry.Vendor2Discount = vendor2Discount;
                        enquiry.Vendor3Price = vendor3Price;
                        enquiry.Vendor3Discount = vendor3Discount;
                        enquiry.EnqSourcedBy = userProfile.Id;
                        enquiry.Status = "S";
                        context.SaveChanges();

                        var enqvendors = context.Database.SqlQuery<EnquiryVendor>("select * from EnquiryVendor where EnqId = @p0 order by FormNo", enqno).ToList();
                        foreach (var enqvendor in enqvendors)
                        {
                            if (enqvendor.FormNo == 1)
                            {
                                vendor1 = enqvendor.VendorId;
                                vendor1List = context.Database.SqlQuery<EnquiryProduct>("select * from EnquiryProduct where EnqId = @p0 and VendorId=@p1 and IsDeleted<>1", enqno, vendor1).ToList();
                                var vendorProduct = vendor1List.Where(d => d.Quantity > 0).ToList();
                                var vendor = context.VendorInfos.FirstOrDefault(d => d.Id == vendor1);
                                var items = vendorProduct.Select(d => new VendorItem
                                {
                                    SlNo = d.SlNo.ToString(),
                                    ModelNo = d.ModelNo,
                                    VendorModelNo = d.VModelNo,
                                    Barcode = d.Barcode,
                                    Description = d.Description,
                                    Qty = d.Quantity.ToString()
                                }).ToList();
                                if (vendor != null)
                                {
                                    if (!string.IsNullOrEmpty(vendor.VendorContact_1_Email))
                                    {
                                        var hasSameVendor = mailList.Any(d => d.To == vendor.VendorContact_1_Email);
                                        if (hasSameVendor)
                                        {
                                            var existVendor = mailList.FirstOrDefault(d => d.To == vendor.VendorContact_1_Email);
                                            existVendor.Items.AddRange(items);
                                        }
                                        else
                                        {
                                            mailList.Add(new VendorMailModel
                                            {
                                                To = vendor.VendorContact_1_Email,
                                                CC = vendor.VendorContact_2_Email,
                                                From = "purchase@supplier-portal.example",
                                                Subject = "Request for Quote",
                                                EnquiryDate = vendor.SysCreated.ToString("dd/MM/yyyy"),
                                                VendorId = vendor.Id,
                                                EnqId = enqno,
                                                Contact1 = vendor.VendorContact_1,
                                                Contact2 = vendor.VendorContact_2,
                                                Items = items,
                                                LastDate = vendor.SysCreated.AddDays(3).ToString("dd/MM/yyyy")
                                            });
                                        }
                                    }
                                }
                            }
                            else if (enqvendor.FormNo == 2)
                            {
                                vendor2 = enqvendor.VendorId;
                                vendor2List = context.Database.SqlQuery<EnquiryProduct>("select * from EnquiryProduct where EnqId = @p0 and VendorId=@p1 and IsDeleted<>1", enqno, vendor2).ToList();
                                var vendorProduct = vendor2List.Where(d => d.Quantity > 0).ToList();
                                var vendor = context.VendorInfos.FirstOrDefault(d => d.Id == vendor2);
                                var items = vendorProduct.Select(d => new VendorItem
                                {
                                    SlNo = d.SlNo.ToString(),
                                    ModelNo = d.ModelNo,
                                    VendorModelNo = d.VModelNo,
                                    Barcode = d.Barcode,
                                    Description = d.Description,
                                    Qty = d.Quantity.ToString()
                                }).ToList();
                                if (vendor != null)
                                {
                                    if (!string.IsNullOrEmpty(vendor.VendorContact_1_Email))
                                    {
                                        var hasSameVendor = mailList.Any(d => d.To == vendor.VendorContact_1_Email);
                                        if (hasSameVendor)
                                        {
                                            var existVendor = mailList.FirstOrDefault(d => d.To == vendor.VendorContact_1_Email);
                                            existVendor.Items.AddRange(items);
                                        }
                                        else
                                        {
                                            mailList.Add(new VendorMailModel
                                            {
                                                To = vendor.VendorContact_1_Email,
                                                CC = vendor.VendorContact_2_Email,
                                                From = "purchase@supplier-portal.example",
                                                Subject = "Request for Quote",
                                                EnquiryDate = vendor.SysCreated.ToString("dd/MM/yyyy"),
                                                VendorId = vendor.Id,
                                                EnqId = enqno,
                                                Contact1 = vendor.VendorContact_1,
                                                Contact2 = vendor.VendorContact_2,
                                                Items = items,
                                                LastDate = vendor.SysCreated.AddDays(3).ToString("dd/MM/yyyy")
                                            });
                                        }
                                    }
                                }
                            }
                            else if (enqvendor.FormNo == 3)
                            {
                                vendor3 = enqvendor.VendorId;
                                vendor3List = context.Database.SqlQuery<EnquiryProduct>("select * from EnquiryProduct where EnqId = @p0 and VendorId=@p1 and IsDeleted<>1", enqno, vendor3).ToList();
                                var vendorProduct = vendor3List.Where(d => d.Quantity > 0).ToList();
                                var vendor = context.VendorInfos.FirstOrDefault(d => d.Id == vendor3);
                                var items = vendorProduct.Select(d => new VendorItem
                                {
                                    SlNo = d.SlNo.ToString(),
                                    ModelNo = d.ModelNo,
                                    VendorModelNo = d.VModelNo,
                                    Barcode = d.Barcode,
                                    Description = d.Description,
                                    Qty = d.Quantity.ToString()
                                }).ToList();
                                if (vendor != null)
                                {
                                    if (!string.IsNullOrEmpty(vendor.VendorContact_1_Email))
                                    {
                                        var hasSameVendor = mailList.Any(d => d.To == vendor.VendorContact_1_Email);
                                        if (hasSameVendor)
                                        {
                                            var existVendor = mailList.FirstOrDefault(d => d.To == vendor.VendorContact_1_Email);
                                            existVendor.Items.AddRange(items);
                                        }
                                        else
                                        {
                                            mailList.Add(new VendorMailModel
                                            {
                                                To = vendor.VendorContact_1_Email,
                                                CC = vendor.VendorContact_2_Email,
                                                From = "purchase@supplier-portal.example",
                                                Subject = "Request for Quote",
                                                EnquiryDate = vendor.SysCreated.ToString("dd/MM/yyyy"),
                                                VendorId = vendor.Id,
                                                EnqId = enqno,
                                                Contact1 = vendor.VendorContact_1,
                                                Contact2 = vendor.VendorContact_2,
                                                Items = items,
                                                LastDate = vendor.SysCreated.AddDays(3).ToString("dd/MM/yyyy")
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                    transaction.Commit();     
                    string msgbody = CompositePrintBody(vendor1List, vendor2List, vendor3List);
                    foreach (var ml in mailList)
                    {
                        int vendorcount = context.EmailLogs.Where(d => d.VendorId == ml.VendorId && d.EnqId == ml.EnqId).Count();
                        if (vendorcount < 1)
                        {
                            bccvendorList.Add(ml);
                        }
                    }
                    foreach (var vendor in bccvendorList)
                    {
                        string ccData = (string.IsNullOrEmpty(vendor.Contact1)) ? "" : (string.IsNullOrEmpty(vendor.Contact2)) ? vendor.Contact1 : vendor.Contact1 + "; " + vendor.Contact2;
                        ccData = vendor.CC;
                        if (!string.IsNullOrEmpty(ccData))
                        {
                            ccData = ccData.Replace(";", "");
                            await PostMail(vendor.From, vendor.To, ccData, vendor.Subject, msgbody, "ENQ_ISSUE");
                        }
                        else
                        {
                            await PostMail(vendor.From, vendor.To, "", vendor.Subject, msgbody,"ENQ_ISSUE");
                        }
                        using (transaction = context.Database.BeginTransaction())
                        {
                            var emailLog = new EmailLog();
                            emailLog.FromEmail = vendor.From;
                            emailLog.ToEmail = vendor.To;
                            emailLog.CCEmail = vendor.CC;
                            emailLog.Contact1 = vendor.Contact1;
                            emailLog.Contact2 = vendor.Contact2;
                            emailLog.Subject = vendor.Subject;
                            emailLog.Body = msgbody;
                            emailLog.Module = "ENQ_ISSUE";
                            emailLog.VendorId = vendor.VendorId;
                            emailLog.EnqId = vendor.EnqId;
                            emailLog.EmailDate = DateTime.Today;
                            context.EmailLogs.Add(emailLog);
                            context.SaveChanges();
                            transaction.Commit();
                        }
                    }
                   await CreatePurchaseOrder(vendor1List,vendor1, enqno);
                   await CreatePurchaseOrder(vendor2List,vendor2, enqno);
                   await CreatePurchaseOrder(vendor3List,vendor3, enqno);

                }
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    return Json(new { success = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(new { success = true, message = "" }, JsonRequestBehavior.AllowGet);
        }
#endif

        public JsonResult UpdateProductBrandModal(string enqpid, string prod, string mdl, string brand)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Sourced", cUserId))
                {
                    return Json(new { success = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                var userProfile = new UserProfileModel();
                userProfile = GetUserProfileModels(cUserId);
                using (transaction = context.Database.BeginTransaction())
                {
                    var enqproduct = context.Enquiries.Single(d => d.EnqPId == enqpid);
                    enqproduct.ProductId = prod;
                    enqproduct.ModelNo = mdl;
                    enqproduct.BrandId = brand;
                    context.SaveChanges();                    
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { success = true, message = "" }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult UpdateSourced(string enqs)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Sourced", cUserId))
                {
                    return Json(new { success = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (enqs.Count() == 0)
                {
                    return Json(new { success = false, message = "Select atleast one enq collection." }, JsonRequestBehavior.AllowGet);
                }
                var jsonenqs = JsonConvert.DeserializeObject<List<EnquiryModel>>(enqs);
                var userProfile = new UserProfileModel();
                userProfile = GetUserProfileModels(cUserId);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var jsonenq in jsonenqs)
                    {
                        string vendor1 = "", vendor2 = "", vendor3 = "";
                        var vendorInfo1 = context.VendorInfos.FirstOrDefault(d => d.CompanyName == jsonenq.Vendor1Id);
                        if (vendorInfo1 != null) { vendor1 = vendorInfo1.Id; }
                        if (!string.IsNullOrEmpty(jsonenq.Vendor2Id))
                        {
                            var vendorInfo2 = context.VendorInfos.FirstOrDefault(d => d.CompanyName == jsonenq.Vendor2Id);
                            if (vendorInfo2 != null) { vendor2 = vendorInfo2.Id; }
                        }
                        if (!string.IsNullOrEmpty(jsonenq.Vendor3Id))
                        {
                            var vendorInfo3 = context.VendorInfos.FirstOrDefault(d => d.CompanyName == jsonenq.Vendor3Id);
                            if (vendorInfo3 != null) { vendor3 = vendorInfo3.Id; }
                        }
                        var enquiry = context.Enquiries.FirstOrDefault(d => d.EnqPId == jsonenq.EnqPId && d.Status == "A");
                        if (enquiry != null)
                        {
                            enquiry.Quantity = jsonenq.OrderedQuantity;
                            enquiry.ListPrice = jsonenq.ListPrice;                            
                            enquiry.Vendor1Id = vendor1;
                            enquiry.Vendor1Price = jsonenq.Vendor1Price;
                            enquiry.Vendor1Discount = jsonenq.Vendor1Discount;
                            enquiry.Vendor2Id = vendor2;
                            enquiry.Vendor2Price = jsonenq.Vendor2Price;
                            enquiry.Vendor2Discount = jsonenq.Vendor2Discount;
                            enquiry.Vendor3Id = vendor3;
                            enquiry.Vendor3Price = jsonenq.Vendor3Price;
                            enquiry.Vendor3Discount = jsonenq.Vendor3Discount;
                            enquiry.GST = jsonenq.GST;
                            enquiry.EnqSourcedBy = userProfile.Id;
                            enquiry.Status = "S";
                            context.SaveChanges();
                        }
                        var importSource = context.ImportSources.FirstOrDefault(d => d.EnqPId == jsonenq.EnqPId);
                        if(importSource!=null)
                        {
                            context.ImportSources.Remove(importSource);
                            context.SaveChanges();
                        }                       
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { success = true, message = "" }, JsonRequestBehavior.AllowGet);
        }
        public JsonResult EnquiryRegretList(string enqNos, string regrmk)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Sourced", cUserId))
                {
                    return Json(new { success = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (enqNos.Count() == 0)
                {
                    return Json(new { success = false, message = "Select atleast one enq collection." }, JsonRequestBehavior.AllowGet);
                }
                var jsonenqs = JsonConvert.DeserializeObject<List<string>>(enqNos);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var jsonenq in jsonenqs)
                    {
                        var enq = context.Enquiries.FirstOrDefault(d => d.EnqPId == jsonenq);
                        if (enq != null)
                        {
                            enq.Status = "REG";
                            var enqregretremarks = context.EnquiryRegretRemarks.Where(d => d.EnqPId == enq.EnqPId).ToList();
                            if (enqregretremarks.Count() > 0)
                            {
                                foreach (var enqregretremark in enqregretremarks) { enqregretremark.Status = false; }
                                var remark = new EnquiryRegretRemark
                                {
                                    EnqPId = jsonenq,
                                    Remark = regrmk,
                                    Status = true,
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                };
                                context.EnquiryRegretRemarks.Add(remark);
                            }
                            else
                            {
                                var remark = new EnquiryRegretRemark
                                {
                                    EnqPId = jsonenq,
                                    Remark = regrmk,
                                    Status = true,
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                };
                                context.EnquiryRegretRemarks.Add(remark);
                            }
                        }
                        context.SaveChanges();
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { success = true, message = "" }, JsonRequestBehavior.AllowGet);
        }
        public ActionResult ImportSource()
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Sourced", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var model = new ImportSourceViewModel();
                return View("ImportSource",model);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]        
        public async Task<ActionResult> ImportSource(ImportSourceViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Sourced", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                string strFileName = "", strFilePath = "";                
                string filePath = Server.MapPath("~/Content/upload/srcexcel/");
                var file = Request.Files["ImportSources.SourceExcel"];
                if (file != null && file.ContentLength > 0)
                {
                    var uid = Guid.NewGuid();
                    var ext = Path.GetExtension(file.FileName).ToLower();
                    if (ext == ".xls" || ext == ".xlsx")
                    {
                        strFileName = uid + ext;
                        file.SaveAs((Path.Combine(filePath, strFileName)));
                        strFilePath = filePath + strFileName;
                    }
                }
                var strArray = strFileName.Split('.');
                var filename = strArray[0] ?? "";
                var filetype = strArray.Length > 1 ? strArray[1] ?? "" : "";
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new ImportSourceViewModel();
                }
                else if(filetype=="xls" || filetype == "xlsx")
                {
                    model.ImportSourceList = ImportSourceExcel(strFilePath);
                    using (transaction = context.Database.BeginTransaction())
                    {
                        context.ImportSources.AddRange(model.ImportSourceList);
                        await context.SaveChangesAsync();
                        ModelState.Clear();
                        ViewBag.SucMsg = "Enquiry has been imported successfully.";
                        model = new ImportSourceViewModel();
                        transaction.Commit();
                    }                        
                }
                model = BindImportSourceViewModel(model);
                return View("SourceExcel", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }
    }
}

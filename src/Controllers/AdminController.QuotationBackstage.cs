using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Data.Entity;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Vendor_Zenrino.Extensions;
using System.Web.UI;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> QuotationBackstage(QuotationBackstageViewModel model)
        {
            try
            {
                SetDefaultInfo();
               
               
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.Message);
            }

            return View(model);
        }
#endif
        [HttpPost]
        public JsonResult UpdateQuotationBackstage(string enqIds, string sts)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("QuotationBackstage", cUserId))
                    return Json(new { success = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                if (enqIds.Count() == 0)
                    return Json(new { success = false, message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);

                List<string> lstIDs = JsonConvert.DeserializeObject<List<string>>(enqIds);

                using (transaction = context.Database.BeginTransaction())
                {
                   
                    foreach(var id in lstIDs)
                    {
                        Enquiry obj = context.Enquiries.Single(d => d.EnqPId == id);
                        if (sts=="A")
                        {
                            obj.Status = "I";
                            obj.EnqAssignTo = "";
                            var vpono = context.Quotations.Where(d => d.EnqPId == id).FirstOrDefault();
                            if (vpono != null)
                            {
                                var list = context.Quotations.Where(d => d.QuotationNumber == vpono.QuotationNumber).ToList();
                                if (list.Count() > 0)
                                {
                                    context.Quotations.RemoveRange(list);
                                  
                                }
                            }
                        }
                        if (sts=="S")
                        {
                            obj.Status = "A";
                            obj.VendorId = null;
                            obj.VendorPrice = 0;
                            obj.Vendor1Id = null;
                            obj.Vendor1Price = 0;
                            obj.Vendor2Id = null;
                            obj.Vendor2Price = 0;
                            obj.Vendor3Id = null;
                            obj.Vendor3Price = 0;
                            var vpono = context.Quotations.Where(d => d.EnqPId == id).FirstOrDefault();
                            if (vpono != null)
                            {
                                var list = context.Quotations.Where(d => d.QuotationNumber == vpono.QuotationNumber).ToList();
                                if (list.Count() > 0)
                                {
                                    context.Quotations.RemoveRange(list);

                                }
                            }
                        }
                        if (sts == "Q")
                        {
                            obj.Status = "S";
                            var vpono = context.Quotations.Where(d => d.EnqPId == id).FirstOrDefault();
                            if (vpono != null)
                            {
                                var list = context.Quotations.Where(d => d.QuotationNumber == vpono.QuotationNumber).ToList();
                                if (list.Count() > 0)
                                {
                                    context.Quotations.RemoveRange(list);

                                }
                            }
                        }
                        if (sts == "G")
                        {
                            obj.Status = "Q";
                            var vpono = context.Quotations.Where(d => d.EnqPId == id).FirstOrDefault();
                            if (vpono != null)
                            {
                                var list = context.Quotations.Where(d => d.QuotationNumber == vpono.QuotationNumber).ToList();
                                if (list.Count() > 0)
                                {
                                    context.Quotations.RemoveRange(list);

                                }
                            }
                        }
                        if (sts == "AP")
                        {
                            
                            var vpono = context.Quotations.Where(d => d.EnqPId == id).FirstOrDefault();
                            if (vpono != null)
                            {
                                var list = context.Quotations.Where(d => d.QuotationNumber == vpono.QuotationNumber).ToList();
                                if (list.Count() > 0)
                                {
                                    foreach (var item in list)
                                    {
                                        Enquiry objEnq = context.Enquiries.Single(d => d.EnqPId == item.EnqPId);
                                        objEnq.Status = "G";
                                        item.Status = "G";

                                    }
                                }
                            }
                        }
                       
                        context.SaveChanges();
                    }
                  
                    transaction.Commit();
                }
            }
            catch (Exception e)
            {

                return Json(new { success = false, message = e.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { success = true, message = "" }, JsonRequestBehavior.AllowGet);
        }
        public ActionResult ApprovedVendor()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("ApprovedVendor", cUserId))
                {
                    VendorInfoViewModel vendor1 = new VendorInfoViewModel();
                    vendor1 = BindApprovedVendorViewModel(vendor1);
                    return View("ApprovedVendor", vendor1);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

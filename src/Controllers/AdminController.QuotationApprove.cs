using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Data.Entity;
using System.Web.Mvc;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Mail;
using System.Collections.Generic;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> QuotationApprove(QuotationApproveViewModel model)
        {
            if (ModelState.IsValid)
            {
                var chkpr = context.PRBills.Where(d => d.BillType == "QP" && d.BillNumber == model.QuotationNumber && d.Department == Department.Purchase);
                if (chkpr.Count() > 0)
                {
                    return Json(new { success = false, responseText = "Report Already Approved." }, JsonRequestBehavior.AllowGet);
                }

                var chkct = context.PRBills.Where(d => d.BillType == "CP" && d.Department == Department.Contract && d.QuotationNumber == model.QuotationNumber);
                if (chkct.Count() > 0)
                {
                    return Json(new { success = false, responseText = "Report Already Approved." }, JsonRequestBehavior.AllowGet);
                }
            }
            return View();
        }
#endif
        public JsonResult ApproveQuotation(string enqIds)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("QuotationApprove", cUserId))
                {
                    return Json(new { success = false, responseText = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (enqIds.Count() == 0)
                {
                    return Json(new { success = false, responseText = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                }
                List<string> list = JsonConvert.DeserializeObject<List<string>>(enqIds);
                UserProfileModel up = new UserProfileModel();
                up = GetUserProfileModels(cUserId);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (string item in list)
                    {
                        var cm1 = item.Split(',');
                        if (cm1.Count() > 1)
                        {
                            foreach (var sid in cm1)
                            {
                                var Plist = context.Enquiries.Where(d => d.EnqId == sid && d.Status == "G").ToList();
                                foreach (var i in Plist)
                                {
                                    i.Status = "AP";
                                    i.EnqApprovedBy = up.Id;
                                    context.SaveChanges();
                                }

                                var qlist = context.Quotations.Where(d => d.EnqId == sid && d.Status == "G").ToList();
                                foreach (var j in qlist)
                                {
                                    j.Status = "AP";
                                    j.EnqADate = localDateTime;
                                    context.SaveChanges();
                                }
                            }
                        }
                        else
                        {
                            foreach (var sid in cm1)
                            {
                                var Plist = context.Enquiries.Where(d => d.EnqId == sid && d.Status == "G").ToList();
                                foreach (var i in Plist)
                                {
                                    i.Status = "AP";
                                    i.EnqApprovedBy = up.Id;
                                    context.SaveChanges();
                                }

                                var qlist = context.Quotations.Where(d => d.EnqId == sid && d.Status == "G").ToList();
                                foreach (var j in qlist)
                                {
                                    j.Status = "AP";
                                    j.EnqADate = localDateTime;
                                    context.SaveChanges();
                                }
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, responseText = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { success = true, responseText = "" }, JsonRequestBehavior.AllowGet);
        }
        public ActionResult QuotationNotApproved(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("QuotationApprove", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var qlst = context.Quotations.Where(d => d.QuotationNumber == id).ToList();
                if (qlst.Count() > 0)
                {
                    foreach (var r in qlst)
                    {
                        var Plist = context.Enquiries.Single(d => d.EnqPId == r.EnqPId);
                        Plist.Status = "S";
                    }
                    context.Quotations.RemoveRange(qlst);
                    context.SaveChanges();
                }
                return RedirectToAction("QuotationApprove");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public JsonResult QuotationNotApprovedList(string quotNos, string napprmk)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("QuotationApprove", cUserId))
                {
                    return Json(new { success = false, responseText = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (quotNos.Count() == 0)
                {
                    return Json(new { success = false, responseText = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                }
                List<string> list = JsonConvert.DeserializeObject<List<string>>(quotNos);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (string id in list)
                    {
                        var qlst = context.Quotations.Where(d => d.QuotationNumber == id).ToList();
                        if (qlst.Count() > 0)
                        {
                            foreach (var r in qlst)
                            {
                                var Plist = context.Enquiries.Single(d => d.EnqPId == r.EnqPId);
                                Plist.Status = "S";

                                var erlst = context.EnquiryNotApprovedRemarks.Where(d => d.EnqPId == r.EnqPId).ToList();
                                if (erlst.Count() > 0)
                                {
                                    foreach (var e in erlst)
                                    {
                                        e.Status = false;
                                    }
                                    EnquiryNotApprovedRemark enar = new EnquiryNotApprovedRemark
                                    {
                                        EnqPId = r.EnqPId,
                                        Remark = napprmk,
                                        Status = true,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };
                                    context.EnquiryNotApprovedRemarks.Add(enar);
                                }
                                else
                                {
                                    EnquiryNotApprovedRemark enar = new EnquiryNotApprovedRemark
                                    {
                                        EnqPId = r.EnqPId,
                                        Remark = napprmk,
                                        Status = true,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };
                                    context.EnquiryNotApprovedRemarks.Add(enar);
                                }
                            }
                            context.Quotations.RemoveRange(qlst);
                            context.SaveChanges();
                        }
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, responseText = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { success = true, responseText = "" }, JsonRequestBehavior.AllowGet);
        }
        public ActionResult QuotationApproved()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("QuotationApproved", cUserId))
                {
                    QuotationApproveViewModel vm = new QuotationApproveViewModel();
                    vm = BindQuotationApprovedViewModel(vm, "", "", "", "0");
                    return View("QuotationApproved", vm);
                }

                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PRApproval(PRApprovalViewModel model)
        {
            try
            {
                SetDefaultInfo();
                PRApproval pRApproval = context.PRApprovals.SingleOrDefault(d => d.PrAppid == model.PrAppid);
                PurRqu purRqu = context.PurRqus.Single(d => d.PrCode == model.PrCode);
                if (pRApproval != null)
                {
                    pRApproval.Status = model.Status;
                    pRApproval.UpdatedDate = localDateTime;
                    pRApproval.UpdatedBy = cUserId;
                    await context.SaveChangesAsync();
                    int Prcount = context.PRApprovals.Count(a => a.PrCode == model.PrCode);
                    int PrAcount = context.PRApprovals.Count(a => a.PrCode == model.PrCode && (a.Status == "RPA" || a.Status == "RPR"));
                    if (Prcount == PrAcount)
                    {
                        purRqu.Status = "RPA";
                        await context.SaveChangesAsync();
                    }
                    else
                    {
                        purRqu.Status = "CPA";
                        await context.SaveChangesAsync();
                    }
                }
                PRApprovalViewModel newmodel = new PRApprovalViewModel();
                newmodel.PurRqu = context.PurRqus.Where(d => d.Draft == true && d.CreatedBy == cUserId).OrderBy(d => d.PrCode).ToList();
                foreach (var item in newmodel.PurRqu)
                {
                    item.PRApprovals = context.PRApprovals.Where(d => d.PrCode == item.PrCode && d.Status == "CPA" && d.Who == cUserId).ToList();
                }              
                return View("PRApproval", newmodel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
#endif

        [HttpPost]
        public JsonResult ApprovePaymentRequest(string vpoIds)
        {
            List<string> vpoIdList;

            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PRApproval", cUserId))
                {
                    return Json(new { status = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }

                if (vpoIds.Count() == 0)
                {
                    return Json(new { status = false, message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                }
                vpoIdList = JsonConvert.DeserializeObject<List<string>>(vpoIds);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (string id in vpoIdList)
                    {
                        PORequestPayment porequestpayment = context.PORequestPayments.Single(d => d.PmntReqNo == id);
                        porequestpayment.Status = "RPA";
                        porequestpayment.PADate = localDateTime;
                        context.SaveChanges();
                        List<POGenerate> pogenerate = context.POGenerates.Where(d => d.VPONumber == porequestpayment.VPONumber && (d.Status == "RP" || d.Status == "RPP" || d.Status == "RPC")).ToList();
                        if (pogenerate.Count() > 0)
                        {
                            foreach (POGenerate item in pogenerate)
                            {
                                item.Status = "RPA";
                                item.PADate = localDateTime;
                                PurOrd purord = context.PurOrds.FirstOrDefault(d => d.POPId == item.POPId);
                                purord.Status = "RPA";
                                context.SaveChanges();
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                return Json(new { status = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = "" }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult PaymentProcessing()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("PRApproval", cUserId))
                {
                    PaymentProcessingViewModel model = new PaymentProcessingViewModel();
                    model = BindPaymentProcessingViewModel(model, "", "", "");
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("PaymentProcessing", model);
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

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Security.Claims;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Data.Entity;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Payment Req
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> RequestPayment(RequestPaymentViewModel model)
        {
            try
            {
                if (model.VOPNumber == null || model.VOPNumber == "" || model.VOPNumber == "String" || model.VOPNumber == "string")
                {
                    return Json(new { Result = 0, Msg = "VOP No. Must have Unique Value" });
                }
                else
                {
                    VOPGenerate mGI = context.VOPGenerates.Where(d => d.VOPNumber == model.VOPNumber).SingleOrDefault();
                    if (mGI == null)
                    {
                        return Json(new { Result = 0, Msg = "Please Enter Correct VOP No." });
                    }

                    else
                    {
                        double vPAmount = (double)mGI.NetAmount, requestAmt = (double)model.RequestAmount;
                        if (requestAmt == 0 || requestAmt > vPAmount)
                        {
                            return Json(new { Result = 0, Msg = "Please enter valid request value. You have requested more than PO value!" });
                        }
                    }
                }
                string tslipPath = "", bankSlip = "";
                if (ModelState.IsValid)
                {
                    VPaymentRequest pRequest = new VPaymentRequest
                    {
                        RequestType = model.RequestType,
                        VOPNumber = model.VOPNumber,
                        VPNumber = model.VPNumber,
                        ChequeNumber = model.ChequeNumber,
                        ChequeDate = model.ChequeDate,
                        SignedDate = model.SignedDate,
                        RequestDate = DateTime.Now,
                        RequestTill = DateTime.UtcNow.ToString("MMMM") + " " + DateTime.Now.Year.ToString(),
                        ChequeAmt = model.RequestAmount,
                        TdsSlip = tslipPath,
                        ManagerRemark = model.ManagerRemark,
                        VendorRemark = model.VendorRemark,
                        TDSAmount = model.TDSAmount,
                        BankSlip = bankSlip,
                        Status = "NC",
                        SysCreated = localDateTime,
                        SysCreator = cUserId,
                    };
                    context.VPaymentRequests.Add(pRequest);
                    await context.SaveChangesAsync();
                    
                    if (model.VPIDList.Count() > 0)
                    {
                        int i = 0;
                        foreach (var a in model.VPIDList)
                        {
                            if (a != null)
                            {
                                if (model.InvVoucherAmountPaidList[i] == null || model.InvVoucherAmountPaidList[i] == "")
                                {
                                    i++;
                                    continue;
                                }
                                else
                                {
                                    VPOPayment invMatch = new VPOPayment
                                    {
                                        VPMReqID = pRequest.Id,
                                        VOPNumber = model.VOPNumber,
                                        VOPId = model.VOPIdList[i],
                                        VPId = model.VPIDList[i],
                                        VPNumber = model.VPNumberList[i],
                                        BillDate = model.BillDateList[i],
                                        InvVoucherAmtPaid = double.Parse(model.InvVoucherAmountPaidList[i]),
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId
                                    };
                                    context.VPOPayments.Add(invMatch);
                                }
                            }
                            i++;
                        }
                        await context.SaveChangesAsync();
                    }

                    var reqs = context.VPOPayments.Where(d => d.VOPNumber == model.VOPNumber).ToList();
                    foreach (var r in reqs)
                    {
                        VPayment rBill = context.VPayments.Where(d => d.Id == r.VPId).SingleOrDefault();
                        rBill.Status = "PR";
                    }
                    VOPGenerate po = context.VOPGenerates.Where(d => d.VOPNumber == model.VOPNumber).SingleOrDefault();
                    po.Status = "RP";

                    await context.SaveChangesAsync();

                    return Json(new { Result = 1, Msg = "Request Payment Added", Data = "<a target='_blank' href='#'></a>" });
                }
                else
                {
                    return Json(new { Result = 0, Msg = "Bad request" });
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
#endif
        #endregion

        #region
        public ActionResult PORequestPayment(string id)
        {
            
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("PORequestPayment", cUserId))
                {
                    PORequestPaymentViewModel model = new PORequestPaymentViewModel
                    {
                        UserProfileModels = GetUserProfileModels(cUserId),
                    };
                    model = BindPORequestPaymentViewModel(model, id);
                    return View("PORequestPayment", model);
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
        private PORequestPaymentViewModel BindPORequestPaymentViewModel(PORequestPaymentViewModel model, string id)
        {
            try
            {
                model.PORequestPaymentModelList = context.PORequestPayments
                  .ToList().Where(rt => rt.VPONumber == id)
                   .Select(rt => new PORequestPaymentModel
                   {

                       Id = rt.Id,
                       VPONumber = rt.VPONumber,
                       PmntReqNo = rt.PmntReqNo,
                       PaymentType = rt.PaymentType,
                       PaymentMode = rt.PaymentMode,
                       NoOfDays = rt.NoOfDays,
                       MaterialStatus = rt.MaterialStatus,
                       LeadTime = rt.LeadTime,
                       AdvanceValue = rt.AdvanceValue,
                       PDCChequeValue = rt.PDCChequeValue,
                       Priority = rt.Priority,
                       Remark = rt.Remark,
                       PIUpload = rt.PIUpload,
                       Status = rt.Status

                   }).ToList();


                model.PORequestPaymentModels.VPONumber = id;
                
                model.PORequestPaymentModels.Amount = (from b in context.POGenerates
                                                       where b.VPONumber == id
                                                       select b).FirstOrDefault().NetAmount;
                List<PORequestPayment> p = context.PORequestPayments
                .Where(d => d.VPONumber == id)
                .ToList();
                double cValues = Math.Round(p.Sum(d => d.AdvanceValue) + p.Sum(d => d.PDCChequeValue), 2);
                List<POGenerate> mP = context.POGenerates
                .Where(d => d.VPONumber == id)
                .ToList();
                double nAmount = mP.FirstOrDefault().NetAmount;


                model.PORequestPaymentModels.Amount = Math.Round(nAmount - cValues, 2);
                return model;
            }
            catch (Exception ex)
            {
                var actionDesc = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(actionDesc, ex);
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PORequestPayment(PORequestPaymentViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                
                if (!GetPageAccess("PORequestPayment", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                string vpoNo = model.PORequestPaymentModels.VPONumber, reqslip = "";
                if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        reqslip = "";
                        var directory = Server.MapPath("~/Content/upload/popayment/");
                        var pslip = Request.Files["PORequestPaymentModels.PIUpload"];
                        string poid = (model.PORequestPaymentModels.Id ?? "").Trim();
                        var grObj = context.PORequestPayments.FirstOrDefault(d => d.Id == poid);

                        if (grObj != null)
                        {
                            if (pslip != null && pslip.ContentLength > 0)
                            {
                                reqslip = GetUploadFileName(vpoNo, pslip.FileName);
                            }
                            else
                            {
                                reqslip = grObj.PIUpload ?? "";
                            }

                            grObj.PaymentType = model.PORequestPaymentModels.PaymentType;
                            grObj.NoOfDays = model.PORequestPaymentModels.NoOfDays;
                            grObj.PaymentMode = model.PORequestPaymentModels.PaymentMode;
                            grObj.MaterialStatus = model.PORequestPaymentModels.MaterialStatus;
                            grObj.LeadTime = model.PORequestPaymentModels.LeadTime;
                            grObj.AdvanceValue = model.PORequestPaymentModels.AdvanceValue;
                            grObj.PDCChequeValue = model.PORequestPaymentModels.PDCChequeValue;
                            grObj.Priority = model.PORequestPaymentModels.Priority;
                            grObj.PIUpload = reqslip;
                            grObj.Remark = model.PORequestPaymentModels.Remark;
                            grObj.SysModified = localDateTime;
                            grObj.SysModifier = cUserId;
                            await context.SaveChangesAsync();


                            List<PORequestPayment> p = context.PORequestPayments
                        .Where(d => d.VPONumber == model.PORequestPaymentModels.VPONumber)
                        .ToList();
                            double cValues = Math.Round(p.Sum(d => d.AdvanceValue) + p.Sum(d => d.PDCChequeValue), 2);
                            List<POGenerate> mP = context.POGenerates
                           .Where(d => d.VPONumber == model.PORequestPaymentModels.VPONumber)
                           .ToList();
                            double nAmount = mP.FirstOrDefault().NetAmount;


                            if (cValues == 0)
                            {
                                foreach (var r in mP)
                                {
                                    r.Status = "AP";
                                    PurOrd j = context.PurOrds.Single(d => d.POPId == r.POPId);
                                    j.Status = "AP";
                                }
                            }
                            else if (cValues >= nAmount)
                            {
                                foreach (var r in mP)
                                {
                                    r.Status = "RPC";
                                    PurOrd j = context.PurOrds.Single(d => d.POPId == r.POPId);
                                    j.Status = "RPC";
                                }
                            }
                            else
                            {
                                foreach (var r in mP)
                                {
                                    r.Status = "RPP";
                                    PurOrd j = context.PurOrds.Single(d => d.POPId == r.POPId);
                                    j.Status = "RPP";
                                }
                            }
                            await context.SaveChangesAsync();

                            ViewBag.SucMsg = "Payment Request has been updated successfully.";
                            if (pslip != null && pslip.ContentLength > 0)
                            {
                                pslip.SaveAs(Path.Combine(directory, reqslip));
                            }
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        if (model.PORequestPaymentModels.PDCChequeValue + model.PORequestPaymentModels.AdvanceValue != 0)
                        {
                            var paymentNo = GetPaymentRequestNo();

                            var pan = ""; reqslip = Server.MapPath("~/Content/upload/popayment/");
                            var pslip = Request.Files["PORequestPaymentModels.PIUpload"];
                            if (pslip != null && pslip.ContentLength > 0)
                            {
                                pan = GetUploadFileName(vpoNo, pslip.FileName);
                            }
                            PORequestPayment p = new PORequestPayment
                            {
                                VPONumber = model.PORequestPaymentModels.VPONumber,
                                PmntReqNo = paymentNo,
                                PADate = localDateTime,
                                PaymentType = model.PORequestPaymentModels.PaymentType,
                                NoOfDays = model.PORequestPaymentModels.NoOfDays,
                                PaymentMode = model.PORequestPaymentModels.PaymentMode,
                                MaterialStatus = model.PORequestPaymentModels.MaterialStatus,
                                LeadTime = model.PORequestPaymentModels.LeadTime,
                                AdvanceValue = model.PORequestPaymentModels.AdvanceValue,
                                PDCChequeValue = model.PORequestPaymentModels.PDCChequeValue,
                                Priority = model.PORequestPaymentModels.Priority,
                                PIUpload = pan,
                                Remark = model.PORequestPaymentModels.Remark,
                                Status = "RP",                                
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            context.PORequestPayments.Add(p);
                            await context.SaveChangesAsync();

                            List<PORequestPayment> a = context.PORequestPayments
                            .Where(d => d.VPONumber == model.PORequestPaymentModels.VPONumber)
                            .ToList();
                            double cValues = Math.Round(a.Sum(d => d.AdvanceValue) + a.Sum(d => d.PDCChequeValue), 2);
                            List<POGenerate> mGI = context.POGenerates
                               .Where(d => d.VPONumber == model.PORequestPaymentModels.VPONumber)
                               .ToList();
                            double nAmount = mGI.FirstOrDefault().NetAmount;



                            if (cValues == 0)
                            {
                                foreach (var r in mGI)
                                {
                                    r.Status = "AP";
                                    PurOrd mg = context.PurOrds.Single(d => d.POPId == r.POPId);
                                    mg.Status = "AP";
                                }
                            }
                            else if (cValues >= nAmount)
                            {
                                foreach (var r in mGI)
                                {
                                    r.Status = "RPC";
                                    PurOrd mg = context.PurOrds.Single(d => d.POPId == r.POPId);
                                    mg.Status = "RPC";
                                }
                            }
                            else
                            {
                                foreach (var r in mGI)
                                {
                                    r.Status = "RPP";
                                    PurOrd mg = context.PurOrds.Single(d => d.POPId == r.POPId);
                                    mg.Status = "RPP";
                                }
                            }


                            await context.SaveChangesAsync();

                            if (pslip != null && pslip.ContentLength > 0)
                            {
                                pslip.SaveAs(Path.Combine(reqslip, pan));
                            }
                            ViewBag.SucMsg = "Payment Request has been done successfully.";
                            ModelState.Clear();
                        }
                        else
                        {
                            ViewBag.ErrMsg = "Please enter advance value or credit value.";
                        }
                    }
                    else
                    {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                ModelState.Clear();
                model = new PORequestPaymentViewModel()
                {
                };
                model = BindPORequestPaymentViewModel(model, vpoNo);
                return View("PORequestPayment", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private string GetPaymentRequestNo()
        {
            string postNo = "";
            DateTime invDate = DateTime.Now;
            var lInvoice = context.PORequestPayments
                .Where(d => (d.SysCreated.Month == invDate.Month && d.SysCreated.Year == invDate.Year))
                .OrderByDescending(d => d.SysCreated).FirstOrDefault();
            if (lInvoice != null)
            {
                if (lInvoice.PmntReqNo != null && lInvoice.PmntReqNo != "")
                {
                    postNo = lInvoice.PmntReqNo.Substring(lInvoice.PmntReqNo.Length - 4);
                    postNo = (Convert.ToInt32(postNo) + 1).ToString();
                    postNo = postNo.PadLeft(4, '0');
                }
                else
                {
                    postNo = "0001";
                }
            }
            else
            {
                postNo = "0001";
            }

            string yy = invDate.ToString("yy"), mm = invDate.ToString("MM");
            string invoiceNo = "PREQ-" + yy + mm + postNo;
            return invoiceNo;
        }
        private static string GetUploadFileName(string baseName, string fileName)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            string result = new string(((baseName ?? "") + Path.GetExtension(fileName)).Select(c => invalid.Contains(c) ? '_' : c).ToArray()).TrimEnd(' ', '.');
            if (BlockedUploadExtensions.Contains(Path.GetExtension(result), StringComparer.OrdinalIgnoreCase))
            {
                result = result.Replace('.', '_');
            }
            return result;
        }
        public ActionResult EditPORequestPayment(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PORequestPayment", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                PORequestPaymentViewModel model = new PORequestPaymentViewModel();
                string poNumber = context.PORequestPayments.Where(d => d.Id==id).FirstOrDefault().VPONumber;
                model = BindPORequestPaymentViewModel(model, poNumber);
                model.PORequestPaymentModels = PopPORequestPaymentModels(id).PORequestPaymentModels;
                return View("PORequestPayment", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}

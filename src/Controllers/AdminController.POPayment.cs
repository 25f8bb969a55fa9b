using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Linq;
using System.Data.Entity;
using System.IO;
using System.Security.Policy;
using System.Net;
using System.Web;
using System.Linq.Expressions;
using System.Reflection;
using System.Globalization;
using System.Text;
using Newtonsoft.Json.Linq;
using static System.Net.WebRequestMethods;
using File = System.IO.File;
using Vendor_Zenrino.Extensions;
using Newtonsoft.Json;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Security.Cryptography;
using System.Data;


namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PaymentProcessing(PaymentProcessingViewModel model)
        {
            try
            {
                SetDefaultInfo();
                var item = context.POGenerates.Where(d => d.VPONumber == model.PaymentProcessingModels.VPONumber).Distinct().FirstOrDefault();
                if (model.PaymentProcessingModels.VPONumber != null)
                {
                    string InvoiceID = model.PaymentProcessingModels.VPONumber;
                    string year = item.POCreateDate.Year.ToString();
                    string month = item.POCreateDate.ToString("MMMM");
                    string Plant = item.SPlant;
                    string Vendor = item.VendorCode;
                    StringBuilder sBuilder = new StringBuilder();
                    string site = sBuilder.Append(Server.MapPath("~/Content/upload/POPayment/")).Append(Plant).Append("/").Append(Vendor).Append("/").Append(year).Append("/").Append(month).Append("/").Append("POPayment").Append("/").Append(InvoiceID).ToString();
                    var doesItExists = Directory.Exists(site);
                    List<HttpPostedFileBase> myFile = new List<HttpPostedFileBase>() { model.PaymentProcessingModels.PaymentSlip, model.PaymentProcessingModels.PaymentSlip1 };
                    if (!doesItExists && myFile[0] != null)
                    {
                        Directory.CreateDirectory(site);
                    }
                    string areaPath = site;
                    List<string> li = new List<string>();
                    for (var i = 0; myFile.Count > i; i++)
                    {
                        if (myFile[i] != null && !string.IsNullOrEmpty(myFile[i].FileName))
                        {
                            string fileName = GetUploadFileName(Path.GetFileNameWithoutExtension(myFile[i].FileName), myFile[i].FileName);
                            myFile[i].SaveAs(Path.Combine(areaPath, fileName));
                            string SystemWebCachingCacheHelper = Url.Action("DownloadFilePOPaymentProcess", "Account", new
                            {
                                id = Path.Combine(areaPath, fileName).Replace(@"\", "/").Replace(@"//app-server.example/site/public_html/", " / "),
                                filename = fileName,
                                area = myFile[i].FileName == null || myFile[i].FileName == "" ? "" : "contractorattchments"
                            });
                            DbSet POPaymentFilestemp = context.POPaymentFiles;
                            POPaymentFilestemp.Add(new POPaymentFiles
                            {
                                POPaymentAttachments = myFile[i].FileName,
                                GUID = InvoiceID,
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            });
                            await context.SaveChangesAsync();
                            if (myFile[i].FileName == null || myFile[i].FileName == "")
                            {
                                li.Add("");
                            }
                            else
                            {
                                li.Add(SystemWebCachingCacheHelper);
                            }
                        }
                        else
                        {
                            ViewBag.ErrMsg = "Please upload a file.";
                            return View("POGenerate", model);
                        }
                    }

                    DbSet POInvoicetemp = context.POPaymentProcesses;
                    POInvoicetemp.Add(new POPaymentProcess
                    {
                        VPONumber = model.PaymentProcessingModels.VPONumber,
                        InvoiceNumber = model.PaymentProcessingModels.InvoiceNumber,
                        SPlant = item.SPlant,
                        InvoiceAmount = model.PaymentProcessingModels.InvoiceAmount,
                        InvoiceAttachments = li[0],
                        POPaymentAttachments = li[1],
                        SysCreated = localDateTime,
                        SysCreator = cUserId,
                        SysModified = localDateTime,
                        SysModifier = cUserId
                    });

                    var invoices = this.context.POGenerates.Where(b => b.VPONumber == model.PaymentProcessingModels.VPONumber).ToList();
                    if (invoices.Count > 0)
                    {
                        foreach (var invoice in invoices)
                        {
                            invoice.Status = "POPP";
                            invoice.SysModified = localDateTime;
                            invoice.SysModifier = cUserId;
                        }
                        await this.context.SaveChangesAsync();
                        ViewBag.SucMsg = "Payment Processing has been done successfully.";
                    }

                    DbSet POInvoicetemp1 = context.POInvoices;
                    POInvoicetemp1.Add(new POInvoice
                    {
                        VPONumber = model.PaymentProcessingModels.VPONumber,
                        InvoiceNumber = model.PaymentProcessingModels.InvoiceNumber,
                        InvoiceDate = model.PaymentProcessingModels.InvoiceDate,
                        InvoiceAmount = model.PaymentProcessingModels.InvoiceAmount,
                        SysCreated = localDateTime,
                        SysCreator = cUserId,
                        SysModified = localDateTime,
                        SysModifier = cUserId
                    });

                    await this.context.SaveChangesAsync();

                }
                ModelState.Clear();
                model = new PaymentProcessingViewModel() { DisableControls = false };
                model.PaymentProcessingModels = new PaymentProcessingModel();
                return View("POGenerate", model);
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    ViewBag.ErrMsg = e.InnerException.InnerException != null ? e.InnerException.InnerException.Message : e.InnerException.Message;
                else
                    ViewBag.ErrMsg = e.Message;
                return View("POGenerate", model);
            }
        }
#endif

        public ActionResult POPayment(string id)
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("POPayment", cUserId))
                {
                    POPaymentViewModel model = new POPaymentViewModel()
                    {
                        UserProfileModels = GetUserProfileModels(cUserId)
                    };
                    model = BindPOPaymentViewModel(model, id);
                    return View("POPayment", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private POPaymentViewModel BindPOPaymentViewModel(POPaymentViewModel model, string id)
        {
            try
            {
                PORequestPayment rp = context.PORequestPayments.Where(d => d.PmntReqNo == id).FirstOrDefault();
                model.POPaymentModelList = context.POPayments.ToList().Where(rt => rt.PmntReqNo == id).
                Select(rt => new POPaymentModel
                {
                    Id = rt.Id,
                    VPONumber = rt.VPONumber,
                    PaymentMode = rt.PaymentMode,
                    Amount = rt.Amount,
                    NoOfDays = rt.NoOfDays,
                    PaymentDate = rt.PaymentDate.ToString(dpDateFormat),
                    PaymentSlip = rt.PaymentSlip,
                    Remark = rt.Remark
                }).ToList();
                model.POPaymentModels.VPONumber = rp.VPONumber;
                model.POPaymentModels.PmntReqNo = rp.PmntReqNo;
                model.POPaymentModels.ReqPaymentMode = rp.PaymentMode;
                model.POPaymentModels.ReqAAmount = rp.AdvanceValue;
                model.POPaymentModels.ReqPDCAmount = rp.PDCChequeValue;
                model.POPaymentModels.PaymentMode = rp.PaymentMode;
                List<POGenerate> pg = context.POGenerates.Where(d => d.VPONumber == rp.VPONumber).ToList();
                double NetAmount = pg.FirstOrDefault().NetAmount;
                model.POPaymentModels.VendorAmount = NetAmount;
                model.POPaymentModels.Amount = rp.AdvanceValue + rp.PDCChequeValue - model.POPaymentModelList.Sum(d => d.Amount);
                return model;
            }
            catch (Exception e)
            {
                string msg = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, e);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> POPayment(POPaymentViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POPayment", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                string lpq = model.POPaymentModels.VPONumber;
                string prNo = model.POPaymentModels.PmntReqNo;
                if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        string paymentslip = "";
                        string directory = Server.MapPath("~/Content/upload/popayment/");
                        HttpPostedFileBase pslip = Request.Files["POPaymentModels.PaymentSlip"];
                        string poid = (model.POPaymentModels.Id ?? "").Trim();
                        POPayment pop = context.POPayments.FirstOrDefault(d => d.Id == poid);
                        if (pop != null)
                        {
                            if (pslip != null && pslip.ContentLength > 0)
                            {
                                paymentslip = GetUploadFileName(lpq + "-" + prNo, pslip.FileName);
                                if (!IsWithinFolder(directory, paymentslip))
                                {
                                    throw new HttpException(400, "Bad Request");
                                }
                            }
                            else
                            {
                                paymentslip = pop.PaymentSlip ?? "";
                            }
                            pop.PaymentMode = model.POPaymentModels.PaymentMode;
                            pop.Amount = model.POPaymentModels.Amount;
                            pop.NoOfDays = model.POPaymentModels.NoOfDays;
                            pop.ChequeNo = (model.POPaymentModels.ChequeNo ?? "").Trim();
                            pop.PaymentDate = DateTime.ParseExact(model.POPaymentModels.PaymentDate, dpDateFormat, CultureInfo.InvariantCulture);
                            pop.PaymentSlip = paymentslip;
                            pop.SysModified = localDateTime;
                            pop.SysModifier = cUserId;
                            await context.SaveChangesAsync();

                            List<POPayment> pp = context.POPayments.Where(d => d.VPONumber == model.POPaymentModels.VPONumber).ToList();
                            double amt = pp.Sum(d => d.Amount);
                            List<POGenerate> pg = context.POGenerates.Where(d => d.VPONumber == model.POPaymentModels.VPONumber).ToList();
                            double NetAmount = pg.FirstOrDefault().NetAmount;
                            if (amt >= NetAmount)
                            {
                                foreach (POGenerate d in pg)
                                {
                                    d.Status = "PPC";
                                    PurOrd po = context.PurOrds.Single(x => x.POPId == d.POPId);
                                    po.Status = "PPC";
                                }
                            }
                            else
                            {
                                foreach (POGenerate d in pg)
                                {
                                    d.Status = "PPP";
                                    PurOrd po = context.PurOrds.Single(x => x.POPId == d.POPId);
                                    po.Status = "PPP";
                                }
                            }

                            List<POPayment> reqPayments = context.POPayments.Where(d => d.PmntReqNo == model.POPaymentModels.PmntReqNo).ToList();
                            double paidAmt = Math.Round(reqPayments.Sum(d => d.Amount), 2);
                            List<PORequestPayment> rp = context.PORequestPayments.Where(d => d.PmntReqNo == model.POPaymentModels.PmntReqNo).ToList();
                            double ReqAmt = Math.Round(rp.Sum(d => d.AdvanceValue) + rp.Sum(d => d.PDCChequeValue), 2);
                            if (paidAmt >= ReqAmt)
                            {
                                foreach (PORequestPayment r in rp)
                                {
                                    r.Status = "PPC";
                                }
                            }
                            else
                            {
                                foreach (PORequestPayment r in rp)
                                {
                                    r.Status = "PPP";
                                }
                            }
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Payment Processing has been updated successfully.";
                            if (pslip != null && pslip.ContentLength > 0)
                            {
                                pslip.SaveAs(Path.Combine(directory, paymentslip));
                            }
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                    }
                    else
                    {
                        List<string> validationErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string er in validationErrors)
                            ModelState.AddModelError("", er);
                    }
                }
                else if (ModelState.IsValid)
                {
                    if (model.POPaymentModels.Amount != 0.0)
                    {
                        string fileName = "";
                        string paymentslip = Server.MapPath("~/Content/upload/popayment/");
                        HttpPostedFileBase pslip = Request.Files["POPaymentModels.PaymentSlip"];

                        if (pslip != null && pslip.ContentLength > 0)
                        {
                            fileName = GetUploadFileName(lpq + "-" + prNo, pslip.FileName);
                            if (!IsWithinFolder(paymentslip, fileName))
                            {
                                throw new HttpException(400, "Bad Request");
                            }
                        }
                        POPayment pp = new POPayment()
                        {
                            VPONumber = model.POPaymentModels.VPONumber,
                            PmntReqNo = model.POPaymentModels.PmntReqNo,
                            PaymentMode = model.POPaymentModels.PaymentMode,
                            Amount = model.POPaymentModels.Amount,
                            NoOfDays = model.POPaymentModels.NoOfDays,
                            ChequeNo = (model.POPaymentModels.ChequeNo ?? "").Trim(),
                            PaymentDate = DateTime.ParseExact(model.POPaymentModels.PaymentDate, dpDateFormat, CultureInfo.InvariantCulture),
                            PaymentSlip = fileName,
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId,
                        };
                        context.POPayments.Add(pp);
                        await context.SaveChangesAsync();
                        List<POPayment> pp1 = context.POPayments.Where(d => d.VPONumber == model.POPaymentModels.VPONumber).ToList();
                        double stAmt = Math.Round(pp1.Sum(d => d.Amount), 2);
                        List<POGenerate> pg = context.POGenerates.Where(d => d.VPONumber == model.POPaymentModels.VPONumber).ToList();
                        double NetAmount = pg.FirstOrDefault().NetAmount;
                        if (stAmt >= NetAmount)
                        {
                            foreach (POGenerate d in pg)
                            {
                                d.Status = "PPC";
                                PurOrd po = context.PurOrds.Single(x => x.POPId == d.POPId);
                                po.Status = "PPC";
                            }
                        }
                        else
                        {
                            foreach (POGenerate d in pg)
                            {
                                d.Status = "PPP";
                                PurOrd po = context.PurOrds.Single(x => x.POPId == d.POPId);
                                po.Status = "PPP";
                            }
                        }
                        List<POPayment> pp2 = context.POPayments.Where(d => d.PmntReqNo == model.POPaymentModels.PmntReqNo).ToList();
                        double amt = Math.Round(pp2.Sum(d => d.Amount), 2);
                        List<PORequestPayment> rp = context.PORequestPayments.Where(d => d.PmntReqNo == model.POPaymentModels.PmntReqNo).ToList();
                        double ReqAmt = Math.Round(rp.Sum(d => d.AdvanceValue) + rp.Sum(d => d.PDCChequeValue), 2);
                        if (amt >= ReqAmt)
                        {
                            foreach (PORequestPayment r in rp)
                            {
                                r.Status = "PPC";
                            }
                        }
                        else
                        {
                            foreach (PORequestPayment r in rp)
                            {
                                r.Status = "PPP";
                            }
                        }
                        await context.SaveChangesAsync();
                        if (pslip != null && pslip.ContentLength > 0)
                        {
                            pslip.SaveAs(Path.Combine(paymentslip, fileName));
                        }
                        ViewBag.SucMsg = "Payment Processing has been done successfully.";
                        ModelState.Clear();
                    }
                    else
                    {
                        ViewBag.ErrMsg = "Payment already done...!";
                        ModelState.Clear();
                    }
                }
                else
                {
                    List<string> validationErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (string er in validationErrors)
                        ModelState.AddModelError("", er);
                }
                ModelState.Clear();
                model = new POPaymentViewModel();
                model = BindPOPaymentViewModel(model, prNo);
                return View("POPayment", model);
            }
            catch (Exception act)
            {
                throw act;
            }
        }

        private static bool IsWithinFolder(string folder, string fileName)
        {
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(folder, fileName));
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        public ActionResult EditPOPayment(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POPayment", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                POPaymentViewModel model = new POPaymentViewModel();
                string pmntReqNo = context.POPayments.Where(d => d.Id == id).FirstOrDefault().PmntReqNo;
                model = BindPOPaymentViewModel(model, pmntReqNo);
                model.POPaymentModels = PopPOPaymentModels(id).POPaymentModels;
                return View("POPayment", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

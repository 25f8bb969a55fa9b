namespace Vendor_Zenrino.Controllers
{
    using Extensions;
    using Models;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Mvc;
    using ViewModels;

    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> POBackstage(POBackstageViewModel model)
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("POBackstage", cUserId))
                {
                    var PODetailList = (from d in context.PurOrds
                                        where d.Quantity > 0 && (d.Status == "P" || d.Status == "A" || d.Status == "S" || d.Status == "G" || d.Status == "I" || d.Status == "AR" || d.Status == "RP" || d.Status == "AP")
                                        select d).ToList();

                    if (!string.IsNullOrEmpty(model.POStartDate))
                    {
                        DateTime poStartDate = Convert.ToDateTime(model.POStartDate);
                        PODetailList = PODetailList.FindAll(d => d.ModifyDate.Date >= poStartDate.Date).ToList();
                    }

                    if (!string.IsNullOrEmpty(model.POEndDate))
                    {
                        DateTime poEndDate = Convert.ToDateTime(model.POEndDate);
                        PODetailList = PODetailList.FindAll(d => d.ModifyDate.Date <= poEndDate.Date).ToList();
                    }

                    if (!string.IsNullOrEmpty(model.CompanyCode))
                    {
                        PODetailList = PODetailList.FindAll(d => d.CompanyCode.ToLower() == model.CompanyCode.ToLower()).ToList();
                    }

                    if (!string.IsNullOrEmpty(model.Location))
                    {
                        PODetailList = PODetailList.FindAll(d => d.Location.ToLower() == model.Location.ToLower()).ToList();
                    }            
          
                    return View(PODetailList);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }
#endif

        [HttpPost]
        public JsonResult UpdatePOBackstage(string poIds, string sts)
        {
            try
            {
                SetDefaultInfo();

                if (!GetPageAccess("POBackstage", cUserId))
                {
                    return Json(new { Status = false, Message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }

                if (poIds.Count() == 0)
                {
                    return Json(new { Status = false, Message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                }

                List<string> poIdList = JsonConvert.DeserializeObject<List<string>>(poIds);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (string id in poIdList)
                    {
                        var pod = context.PurOrds.Single(d => d.POPId == id);

                        if (sts == "A")
                        {
                            pod.Status = "I";
                            pod.POAssignTo = "";

                            var vpono = context.POGenerates.Where(d => d.POPId == id).FirstOrDefault();

                            if (vpono != null)
                            {
                                var poGenList = context.POGenerates.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (poGenList.Count() > 0)
                                {
                                    context.POGenerates.RemoveRange(poGenList);
                                }

                                var payRequestList = context.PORequestPayments.Where(d => d.VPONumber == vpono.VPONumber).FirstOrDefault();
                                if (payRequestList != null)
                                {
                                    context.PORequestPayments.Remove(payRequestList);
                                }

                                var paymentList = context.POPayments.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (paymentList.Count() > 0)
                                {
                                    context.POPayments.RemoveRange(paymentList);
                                }
                            }
                        }

                        if (sts == "S")
                        {
                            pod.Status = "A";

                            var vpono = context.POGenerates.Where(d => d.POPId == id).FirstOrDefault();

                            if (vpono != null)
                            {
                                var poGenList = context.POGenerates.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (poGenList.Count() > 0)
                                {
                                    context.POGenerates.RemoveRange(poGenList);
                                }

                                var payRequestList = context.PORequestPayments.Where(d => d.VPONumber == vpono.VPONumber).FirstOrDefault();
                                if (payRequestList != null)
                                {
                                    context.PORequestPayments.Remove(payRequestList);
                                }

                                var paymentList = context.POPayments.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (paymentList.Count() > 0)
                                {
                                    context.POPayments.RemoveRange(paymentList);
                                }
                            }
                        }

                        if (sts == "G")
                        {
                            pod.Status = "S";
                            pod.VendorPrice = pod.VendorPrice / pod.Quantity;

                            var vpono = context.POGenerates.Where(d => d.POPId == id).FirstOrDefault();

                            if (vpono != null)
                            {
                                var poGenList = context.POGenerates.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (poGenList.Count() > 0)
                                {
                                    context.POGenerates.RemoveRange(poGenList);
                                }

                                var payRequestList = context.PORequestPayments.Where(d => d.VPONumber == vpono.VPONumber).FirstOrDefault();
                                if (payRequestList != null)
                                {
                                    context.PORequestPayments.Remove(payRequestList);
                                }

                                var paymentList = context.POPayments.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (paymentList.Count() > 0)
                                {
                                    context.POPayments.RemoveRange(paymentList);
                                }
                            }
                        }

                        if (sts == "AP")
                        {
                            var vpono = context.POGenerates.Where(d => d.POPId == id).FirstOrDefault();

                            if (vpono != null)
                            {
                                var poGenList = context.POGenerates.Where(d => d.VPONumber == vpono.VPONumber).ToList();

                                if (poGenList.Count() > 0)
                                {
                                    foreach (POGenerate poGen in poGenList)
                                    {
                                        var po_Pid = context.PurOrds.Single(d => d.POPId == poGen.POPId);
                                        po_Pid.Status = "G";
                                        poGen.Status = "G";
                                    }
                                }

                                var payRequestList = context.PORequestPayments.Where(d => d.VPONumber == vpono.VPONumber).FirstOrDefault();
                                if (payRequestList != null)
                                {
                                    context.PORequestPayments.Remove(payRequestList);
                                }

                                var paymentList = context.POPayments.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (paymentList.Count() > 0)
                                {
                                    context.POPayments.RemoveRange(paymentList);
                                }

                            }
                        }

                        if (sts == "RP")
                        {
                            var vpono = context.POGenerates.Where(d => d.POPId == id).FirstOrDefault();

                            if (vpono != null)
                            {
                                var poGenList = context.POGenerates.Where(d => d.VPONumber == vpono.VPONumber).ToList();

                                if (poGenList.Count() > 0)
                                {
                                    foreach (POGenerate poGen in poGenList)
                                    {
                                        var po_Pid = context.PurOrds.Single(d => d.POPId == poGen.POPId);
                                        po_Pid.Status = "AP";
                                        poGen.Status = "AP";
                                    }
                                }

                                var payRequestList = context.PORequestPayments.Where(d => d.VPONumber == vpono.VPONumber).FirstOrDefault();
                                if (payRequestList != null)
                                {
                                    context.PORequestPayments.Remove(payRequestList);
                                }

                                var paymentList = context.POPayments.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (paymentList.Count() > 0)
                                {
                                    context.POPayments.RemoveRange(paymentList);
                                }

                            }
                        }

                        if (sts == "RPA")
                        {
                            pod.Status = "RP";
                            var vpono = context.POGenerates.Where(d => d.POPId == id).FirstOrDefault();

                            if (vpono != null)
                            {
                                var poGenList = context.POGenerates.Where(d => d.VPONumber == vpono.VPONumber).ToList();

                                if (poGenList.Count() > 0)
                                {
                                    foreach (POGenerate poGen in poGenList)
                                    {
                                        var po_Pid = context.PurOrds.Single(d => d.POPId == poGen.POPId);
                                        po_Pid.Status = "RP";
                                        poGen.Status = "RP";
                                    }
                                }

                                var paymentList = context.POPayments.Where(d => d.VPONumber == vpono.VPONumber).ToList();
                                if (paymentList.Count() > 0)
                                {
                                    context.POPayments.RemoveRange(paymentList);
                                }

                            }
                        }
                        context.SaveChanges();
                    }

                    transaction.Commit();
                }
            }
            catch (Exception exp)
            {
                return Json(new { Status = false, Message = exp.Message }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { Status = true, Message = "" }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult QuotationBackstage()
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("QuotationBackstage", cUserId))
                {
                    var model = new QuotationBackstageViewModel { UserModelList = GetUser() };
                    model.UserProfileModels = GetUserProfileModels(cUserId);

                    return View("QuotationBackstage", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{

    public partial class AdminController : Controller
    {

            private POPaymentViewModel PopPOPaymentModels(string id)
        {
            try
            {
                var popdet = context.POPayments.Where(d => d.Id == id).FirstOrDefault();
                var pordet = context.PORequestPayments.Where(d => d.PmntReqNo == popdet.PmntReqNo).FirstOrDefault();
                var pogener = context.POGenerates.Where(d => d.VPONumber == pordet.VPONumber).ToList();
                var amount = pogener.FirstOrDefault().NetAmount;
                var model = new POPaymentViewModel()
                {

                    POPaymentModels = context.POPayments.ToList().Where(tbl => tbl.Id == id).Select(tbl => new POPaymentModel
                    {
                        Id = tbl.Id,
                        VPONumber = tbl.VPONumber,

                        PmntReqNo = popdet.PmntReqNo,
                        VendorAmount = amount,
                        ReqPaymentMode = pordet.PaymentMode,
                        ReqAAmount = pordet.AdvanceValue,
                        ReqPDCAmount = pordet.PDCChequeValue,
                        PaymentMode = tbl.PaymentMode,
                        NoOfDays = tbl.NoOfDays,
                        Amount = tbl.Amount,
                        PaymentDate = tbl.PaymentDate.ToString(dpDateFormat),
                        PaymentSlip = tbl.PaymentSlip,

                        Remark = tbl.Remark
                    }).FirstOrDefault(),
                };

                return model;
            }
            catch (Exception ex)
            {
                string exceptionMsg = ex.Message.ToString() + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                Exception exNEW = new Exception(exceptionMsg, ex);
                throw exNEW;
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeletePOPayment(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POPayment", cUserId))
                    return RedirectToAction("AccessDenied", "Admin");
                var Poptype = context.POPayments.Where(d => d.Id == id).FirstOrDefault();
                //fetch this master
                var prno = Poptype != null ? Poptype.PmntReqNo : "";
                //delete this master
                if (Poptype != null)
                {
                    POPaymentDelete(id);

                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    //error message for restricting user not to delete
                    TempData["ErrMsg"] = "You can't delete this record because this record is using in product.";
                }
                POPaymentViewModel model = new POPaymentViewModel();
                model = BindPOPaymentViewModel(model, prno);
                return View("POPayment", model);



            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        private void POPaymentDelete(string id)
        {
            try
            {
                string pmntid = context.POPayments.Where(d => d.Id == id).FirstOrDefault().PmntReqNo;
                var upd = context.POPayments.SingleOrDefault(d => d.Id == id);
                if (upd != null)
                {
                    context.POPayments.Remove(upd);
                    context.SaveChanges();
                }

                //update status when delete poayment for particular VPONumber
                //Starts//
                string vpno = context.PORequestPayments.Where(d => d.PmntReqNo == pmntid).FirstOrDefault().VPONumber;
                var pmntprd = context.POPayments.Where(d => d.VPONumber == vpno).ToList();
                double pmntsm = Math.Round(pmntprd.Sum(d => d.Amount), 2);
                var pog = context.POGenerates.Where(d => d.VPONumber == vpno).ToList();
                var pogamt = pog.FirstOrDefault().NetAmount;
                if (pmntsm >= pogamt)
                {
                    foreach (var p in pog)
                    {
                        p.Status = "PPC";
                        var pur = context.PurOrds.Single(d => d.POPId == p.POPId);
                        pur.Status = "PPC";
                    }
                }
                else
                {
                    foreach (var p in pog)
                    {
                        p.Status = "PPP";
                        //purcahse order update
                        var pur = context.PurOrds.Single(d => d.POPId == p.POPId);
                        pur.Status = "PPP";
                    }
                }

                var popmt = context.POPayments.Where(d => d.PmntReqNo == pmntid).ToList();
                double popmtsm = Math.Round(popmt.Sum(d => d.Amount), 2);
                //PORequestPayment Fpor status updated

                var poreqpmt = context.PORequestPayments.Where(d => d.PmntReqNo == pmntid).ToList();
                double poreqsm = Math.Round(poreqpmt.Sum(d => d.AdvanceValue) + poreqpmt.Sum(d => d.PDCChequeValue), 2);
                if (popmtsm >= poreqsm)
                {
                    foreach (var p in poreqpmt)
                    {
                        p.Status = "PPC";
                    }
                }
                else
                {
                    foreach (var p in poreqpmt)
                    {
                        p.Status = "PPP";
                    }
                }
                context.SaveChanges();
                //Ends//
            }
            catch (Exception ex)
            {
                string exceptionMsg = ex.Message.ToString() + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                Exception exNEW = new Exception(exceptionMsg, ex);
                throw exNEW;
            }
        }

        public ActionResult PaymentDetails(string id)
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("PaymentDetails", cUserId))
                {
                    POPaymentViewModel model = new POPaymentViewModel() { UserProfileModels = GetUserProfileModels(cUserId) };
                    model = BindPaymentDetailsViewModel(model, "");
                    return View("PaymentDetails", model);
                }
                else
                    return RedirectToAction("AccessDenied", "Admin");


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private POPaymentViewModel BindPaymentDetailsViewModel(POPaymentViewModel model, string sdate)
        {
            try
            {

                DateTime sdt = new DateTime();
                if (!string.IsNullOrWhiteSpace(sdate))
                {
                    sdt = DateTime.ParseExact(sdate, dpDateFormat, System.Globalization.CultureInfo.InvariantCulture);

                }
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string empType = model.UserProfileModels.EmpType;
                string empId = model.UserProfileModels.Id;
                var podetails = (from pog in context.POGenerates
                                 join po in context.PurOrds on pog.POPId equals po.POPId
                                 where po.POAssignTo == (empType == "User" ? empId : po.POAssignTo)
                                 select new { pog, po }).ToList();


                var podetailsDistinct = podetails.Select(c => new
                {
                    POId = c.pog.POId,
                    PONumber = c.po.PONumber,
                    VPONumber = c.pog.VPONumber
                }).Distinct().ToList();

                model.POPaymentModelList = (from rt in context.POPayments.ToList()
                                            join pog in podetailsDistinct on rt.VPONumber equals pog.VPONumber

                                            select new { rt, pog }).Where(c => c.rt.SysCreated.Date == (sdate != "" ? sdt.Date : localDateTime.Date)).Select(c => new POPaymentModel
                                            {
                                                Id = c.rt.Id,
                                                VPONumber = c.rt.VPONumber,
                                                POId = c.pog.POId,
                                                PONumber = c.pog.PONumber,
                                                PaymentMode = c.rt.PaymentMode,
                                                Amount = c.rt.Amount,
                                                NoOfDays = c.rt.NoOfDays,
                                                PaymentDate = c.rt.PaymentDate.ToString(dpDateFormat),
                                                PaymentSlip = c.rt.PaymentSlip,
                                                Remark = c.rt.Remark,
                                                SubmitDate = c.rt.SysCreated.ToString(dpDateFormat)
                                            }).ToList().Distinct().ToList();

                return model;
            }
            catch (Exception ex)
            {

                string exceptionMsg = ex.Message.ToString() + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                Exception exNEW = new Exception(exceptionMsg, ex);
                throw exNEW;
            }
        }
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PaymentDetails(POPaymentViewModel model)
        {
            try
            {
                SetDefaultInfo();
                string pnumber = "PY" + DateTime.Now.ToString("yyMMddhhmmss");
                PaymentDetails paytyp = new PaymentDetails();
                paytyp.Id = pnumber;
                paytyp.PettyCashId = model.VPONumber;
                paytyp.PettyCashRefNo ="502";
                paytyp.Amount = model.Amount;
                paytyp.PaymentMode = model.PaymentMode;
                paytyp.RefNo = model.Id;
                string suprefnumber = context.PaymentTypes.Where(d => d.Id == model.PaymentMode).FirstOrDefault().TorvolinPaymentRefNo;
                if (model.PaymentMode == "After Advance Payment" || model.PaymentMode == "PDC" || model.PaymentMode == "Other")
                {
                    paytyp.SuppPaymentRefNo = model.PmntReqNo;
                }
                else
                {
                    paytyp.SuppPaymentRefNo = suprefnumber;
                }
                paytyp.NoOfDays = model.NoOfDays;
                paytyp.CreatedBy = cUserId;
                paytyp.SysCreated = DateTime.Now;
                paytyp.ChangedBy = cUserId;
                paytyp.SysChanged = DateTime.Now;

                
                context.PaymentDetails.Add(paytyp);
                await context.SaveChangesAsync();

                TempData["SucMsg"] = "Payment Saved Successfully";

                return RedirectToAction("PaymentDetails", "Admin", new { id = pnumber });
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("", ex.Message);
                return View(model);
            }
        }
#endif

           public ActionResult MaterialPickup()
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("MaterialPickup", cUserId))
                {
                    MaterialPickupViewModel model = new MaterialPickupViewModel();
                    model = BindMaterialPickupViewModel(model, "", "","");
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    model.WarehouseModelList = GetWarehouses();
                    return View("MaterialPickup", model);
                }
                else
                    return RedirectToAction("AccessDenied", "Admin");


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}

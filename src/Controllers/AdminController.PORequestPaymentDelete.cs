/*
 * Deletes one payment request for a purchase order and re-derives that order's status from the
 * requests that remain. PopPORequestPaymentModels builds the view model for a single request, with
 * Amount set to the order's outstanding balance. DeletePORequestPayment checks page access, calls
 * PORequestPaymentDelete with the same id, then re-renders the request page for the deleted row's
 * VPO number. PORequestPaymentDelete saves the removal first, then recomputes the requested total
 * and sets a matching Status on each POGenerate row and on its PurOrd. PRApproval renders the
 * approval page for users with access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        private PORequestPaymentViewModel PopPORequestPaymentModels(string id)
        {
            try
            {
                // The VPO number links this request to its sibling requests and to the POGenerate
                // rows, so the sums below include this request itself.
                string vpoNumber = context.PORequestPayments.Where(d => d.Id == id).FirstOrDefault().VPONumber;
                List<PORequestPayment> lstRequestPayment = context.PORequestPayments.Where(d => d.VPONumber == vpoNumber).ToList();
                // Both advance and cheque values count as paid, e.g. advances 1000 and 500.25 plus
                // a cheque of 200 give 1700.25.
                double paidAmont = Math.Round((lstRequestPayment.Sum(d => d.AdvanceValue) + lstRequestPayment.Sum(d => d.PDCChequeValue)), 2);
                List<POGenerate> lstPOGenerate = context.POGenerates.Where(d => d.VPONumber == vpoNumber).ToList();
                // Only the first POGenerate row's NetAmount is used as the order total.
                double Totalamount = lstPOGenerate.FirstOrDefault().NetAmount;
                // With a net amount of 5000 and 1700.25 already requested, Amount becomes 3299.75.
                double venamount = Totalamount - paidAmont;
                // Every field is copied from the stored request except Amount, which holds the
                // remaining balance for the whole VPO number rather than this request's own value.
                PORequestPaymentViewModel vm = new PORequestPaymentViewModel
                {
                    PORequestPaymentModels = context.PORequestPayments
                    .Where(tbl => tbl.Id == id)
                    .Select(tbl => new PORequestPaymentModel
                    {
                        Id = tbl.Id,
                        Amount = venamount,
                        VPONumber = tbl.VPONumber,
                        PmntReqNo = tbl.PmntReqNo,
                        PaymentType = tbl.PaymentType,
                        PaymentMode = tbl.PaymentMode,
                        NoOfDays = tbl.NoOfDays,
                        MaterialStatus = tbl.MaterialStatus,
                        LeadTime = tbl.LeadTime,
                        AdvanceValue = tbl.AdvanceValue,
                        PDCChequeValue = tbl.PDCChequeValue,
                        Priority = tbl.Priority,
                        Remark = tbl.Remark,
                        PIUpload = tbl.PIUpload
                    }).FirstOrDefault(),
                };
                return vm;
            }
            catch (Exception ex)
            {
                // Context is joined with "@~@" separators, and the original exception is kept as
                // the inner exception.
                var innerMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(innerMessage, ex);
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeletePORequestPayment(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PORequestPayment", cUserId)) { return RedirectToAction("AccessDenied", "Admin"); }
                // The row is read before deletion so that its VPO number can still be used to
                // rebuild the page afterwards.
                PORequestPayment isexist = context.PORequestPayments.Where(d => d.Id == id).FirstOrDefault();
                string vpoNumber = isexist != null ? isexist.VPONumber : null;
                if (isexist != null)
                {
                    PORequestPaymentDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    // This branch is reached only when no request has the given id.
                    TempData["ErrMsg"] = "You can't delete this record because this record is using in product.";
                    return RedirectToAction("RequestPayment");
                }
                PORequestPaymentViewModel viewModel = new PORequestPaymentViewModel();
                // The list is rebuilt for the same VPO number, so the user stays on that order's
                // requests.
                viewModel = BindPORequestPaymentViewModel(viewModel, vpoNumber);
                return View("PORequestPayment", viewModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private void PORequestPaymentDelete(string id)
        {
            try
            {
                PORequestPayment del = context.PORequestPayments.SingleOrDefault(d => d.Id == id);
                if (del != null)
                {
                    context.PORequestPayments.Remove(del);
                    // This first save commits the removal, so the query below no longer counts the
                    // deleted request.
                    context.SaveChanges();
                }

                string vpo = del.VPONumber;
                List<PORequestPayment> lstRequestPayment = context.PORequestPayments.Where(d => d.VPONumber == vpo).ToList();
                double paidAmont = Math.Round((lstRequestPayment.Sum(d => d.AdvanceValue) + lstRequestPayment.Sum(d => d.PDCChequeValue)), 2);
                List<POGenerate> lstPOGenerate = context.POGenerates.Where(d => d.VPONumber == vpo).ToList();
                double Totalamount = lstPOGenerate.FirstOrDefault().NetAmount;
                // Status is chosen from the remaining total, e.g. with a net amount of 5000: a
                // total of 0 gives AP, 5000 or more gives RPC, and 1700.25 gives RPP.
                if (paidAmont == 0)
                {
                    foreach (var item in lstPOGenerate)
                    {
                        item.Status = "AP"; //final approval
                        // Single throws unless exactly one PurOrd has this POPId; that exception
                        // is wrapped by the catch below.
                        PurOrd pur = context.PurOrds.Single(d => d.POPId == item.POPId);
                        pur.Status = "AP";
                    }
                }
                else if (paidAmont >= Totalamount)
                {
                    foreach (var item in lstPOGenerate)
                    {
                        item.Status = "RPC"; //Requested payment complete
                        PurOrd pur = context.PurOrds.Single(d => d.POPId == item.POPId);
                        pur.Status = "RPC";
                    }
                }
                else
                {
                    foreach (var item in lstPOGenerate)
                    {
                        item.Status = "RPP"; //Requested payment Part
                        PurOrd pur = context.PurOrds.Single(d => d.POPId == item.POPId);
                        pur.Status = "RPP";
                    }
                }

                // The status changes go out in a second save, separate from the deletion committed
                // above.
                context.SaveChanges();

            }
            catch (Exception ex)
            {
                var innerMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(innerMessage, ex);
            }
        }

        public ActionResult PRApproval()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("PRApproval", cUserId))
                {
                    PRApprovalViewModel viewModel = new PRApprovalViewModel();
                    // Empty filter arguments load the approval list unfiltered.
                    viewModel = BindPRApprovalViewModel(viewModel, "", "", "");
                    viewModel.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("PRApproval", viewModel);
                }
                else { return RedirectToAction("AccessDenied", "Admin"); }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

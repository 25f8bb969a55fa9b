/*
 * Admin pages for three lookup tables (delivery modes, invoicing terms and legal statuses):
 * listing them, creating and renaming entries, loading one for editing and deleting unused ones.
 * Each action calls SetDefaultInfo first, then GetPageAccess with the page's key and the current
 * user, and redirects to AccessDenied when access is refused. The form POST picks its branch from
 * which button value arrived: reset, update or create. Each branch ends by refilling the list and
 * re-rendering the same view. Deletion is refused while any VendorInfo still points at the id, and
 * the outcome travels to the list page through TempData.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region DeliveryMode
        /// <summary>
        /// One POST handles three actions. A non-empty reset wins over update, and a post with
        /// neither value creates a new delivery mode.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public async Task<ActionResult> DeliveryMode(DeliveryModeViewModel model, string update, string reset)
        {
            try
            {
                // SetDefaultInfo runs before cUserId is read for the access check and before
                // localDateTime is used for the audit stamps.
                SetDefaultInfo();
                if (!GetPageAccess("DeliveryMode", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!String.IsNullOrEmpty(reset))
                {
                    // ModelState is cleared before the model is replaced because MVC HTML helpers
                    // show posted ModelState values over model values. Without this, the emptied
                    // form would still show what was typed.
                    ModelState.Clear();
                    model = new DeliveryModeViewModel();
                }
                else if (!String.IsNullOrEmpty(update))
                {

                    if (ModelState.IsValid)
                    {
                        // A null Id becomes an empty string and is trimmed before the lookup.
                        string cId = (model.DeliveryModeModels.Id ?? "").Trim();
                        DeliveryMode deliveryMode = context.DeliveryModes.Where(d => d.Id == cId).FirstOrDefault();
                        if (deliveryMode != null)
                        {
                            // Names are stored trimmed and upper-cased, both here and on create.
                            // An update touches only the name and the modified stamps; the created
                            // stamps stay as they were.
                            deliveryMode.DlvrMode = (model.DeliveryModeModels.DlvrMode ?? "").Trim().ToUpper();
                            deliveryMode.SysModified = localDateTime;
                            deliveryMode.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "DeliveryMode has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // After a found or not-found update, the form is emptied so the page
                        // returns to its create state.
                        ModelState.Clear();
                        model = new DeliveryModeViewModel();
                    }
                    else
                    {
                        // Every field error is copied again under the empty key, so a validation
                        // summary that shows only model-level errors also lists them. The original
                        // field entries remain as well.
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // Adding "" turns a null name into an empty string before Trim. Any
                        // existing row with this text blocks the insert.
                        List<DeliveryMode> search = context.DeliveryModes.Where(d => d.DlvrMode == (model.DeliveryModeModels.DlvrMode + "").Trim()).ToList();
                        if (search.Count == 0)
                        {
                            // Status "1" is the value PopDeliveryModeModels filters on, so a row
                            // created here can later be loaded for editing. No Id is assigned in
                            // this code.
                            DeliveryMode deliveryMode = new DeliveryMode()
                            {
                                DlvrMode = (model.DeliveryModeModels.DlvrMode ?? "").Trim().ToUpper(),
                                Status = "1",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            context.DeliveryModes.Add(deliveryMode);
                            await context.SaveChangesAsync();
                            ModelState.Clear();
                            ViewBag.SucMsg = "DeliveryMode has been created successfully.";
                            model = new DeliveryModeViewModel();
                        }
                        else
                        {
                            // On a duplicate, the posted model and ModelState are kept, so the
                            // form shows the rejected input again.
                            ViewBag.ErrMsg = "DeliveryMode already exist!";
                        }
                    }
                    else
                    {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // Every branch reaches this point, including reset and validation failure, so the
                // page is re-rendered in the same request rather than redirected.
                model = BindDeliveryModeViewModel(model);
                return View("DeliveryMode", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        /// <summary>
        /// Opens the DeliveryMode view with one record loaded into the form. If the id matches no
        /// row with Status "1", DeliveryModeModels is null and only the list is filled.
        /// </summary>
        public ActionResult EditDeliveryMode(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("DeliveryMode", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // The new instance is replaced straight away by the one PopDeliveryModeModels
                // returns.
                var model = new DeliveryModeViewModel();
                model = PopDeliveryModeModels(id);
                model = BindDeliveryModeViewModel(model);
                return View("DeliveryMode", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private DeliveryModeViewModel PopDeliveryModeModels(string id)
        {
            try
            {
                DeliveryModeViewModel viewModel = new DeliveryModeViewModel();
                // Only active rows (Status "1") match. FirstOrDefault yields null when none does,
                // and it is not an error.
                viewModel.DeliveryModeModels = context.DeliveryModes.Where(tbl => tbl.Id == id && tbl.Status == "1")
                .Select(tbl => new DeliveryModeModel
                {
                    Id = tbl.Id,
                    DlvrMode = tbl.DlvrMode
                }).FirstOrDefault();

                return viewModel;
            }
            catch (Exception e)
            {
                // The error is wrapped in the same format as the other helpers, with this method's
                // name as the last part.
                string strErrorMessage = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(strErrorMessage, e);
            }
        }

        /// <summary>
        /// Deletion goes through a POST with an anti-forgery token, and it runs only after the same
        /// page-access check as the form.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteDeliveryMode(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("DeliveryMode", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Any VendorInfo whose DeliveryMode equals this id blocks the delete. The matching
                // rows are loaded only so they can be counted.
                List<VendorInfo> search = context.VendorInfos.Where(d => d.DeliveryMode == id).ToList();
                if (search.Count == 0)
                {
                    DeliveryModeDelete(id);
                    // TempData is used instead of ViewBag because the action ends in a redirect,
                    // and TempData survives to the next request.
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("DeliveryMode");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void DeliveryModeDelete(string id)
        {
            try
            {
                // SingleOrDefault throws if more than one row has this id, and that exception is
                // wrapped below. When no row matches, nothing is removed or saved. Status is not
                // checked here.
                var decisionMattersItem = context.DeliveryModes.SingleOrDefault(d => d.Id == id);
                if (decisionMattersItem != null)
                {
                    context.DeliveryModes.Remove(decisionMattersItem);
                    // The save is synchronous here, unlike the awaited saves in the form action.
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                string strErrorMessage = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(strErrorMessage, e);
            }
        }
        #endregion

        #region InvoicingTerm
        /// <summary>
        /// GET for the invoicing-term page: after the access check it shows an empty form above the
        /// full list.
        /// </summary>
        public ActionResult InvoicingTerm()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("InvoicingTerm", cUserId))
                {
                    var model = new InvoicingTermViewModel();
                    model = BindInvoicingTermViewModel(model);
                    return View("InvoicingTerm", model);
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

        private InvoicingTermViewModel BindInvoicingTermViewModel(InvoicingTermViewModel model)
        {
            try
            {
                // Projects every InvoicingTerm row, whatever its Status, into Id/InvTerms pairs.
                // Only the list is replaced, so a record that EditInvoicingTerm loaded into
                // InvoicingTermModels is still there.
                model.InvoicingTermModelList = context.InvoicingTerms
                    .Select(tbl => new InvoicingTermModel
                    {
                        Id = tbl.Id,
                        InvTerms = tbl.InvTerms
                    }).ToList();

                return model;
            }
            catch (Exception e)
            {
                string strErrorMessage = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(strErrorMessage, e);
            }
        }

        /// <summary>
        /// Follows the same reset, update and create flow as the DeliveryMode POST, against
        /// InvoicingTerms and their InvTerms text.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public async Task<ActionResult> InvoicingTerm(InvoicingTermViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("InvoicingTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!String.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new InvoicingTermViewModel();
                }
                else if (!String.IsNullOrEmpty(update))
                {

                    if (ModelState.IsValid)
                    {
                        // A null Id is treated as an empty string before the row lookup.
                        string cId = (model.InvoicingTermModels.Id ?? "").Trim();
                        InvoicingTerm InvoicingTerm = context.InvoicingTerms.Where(d => d.Id == cId).FirstOrDefault();
                        if (InvoicingTerm != null)
                        {
                            // Like delivery modes, the terms are stored trimmed and upper-cased.
                            InvoicingTerm.InvTerms = (model.InvoicingTermModels.InvTerms ?? "").Trim().ToUpper();
                            InvoicingTerm.SysModified = localDateTime;
                            InvoicingTerm.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "InvoicingTerm has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // ModelState is cleared and the model replaced after either update
                        // outcome, which returns the form to its create state.
                        ModelState.Clear();
                        model = new InvoicingTermViewModel();
                    }
                    else
                    {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // A null term becomes an empty string before Trim, and any row with
                        // matching text stops the insert.
                        List<InvoicingTerm> search = context.InvoicingTerms.Where(d => d.InvTerms == (model.InvoicingTermModels.InvTerms + "").Trim()).ToList();
                        if (search.Count == 0)
                        {
                            // New terms get Status "1" so that PopInvoicingTermModels can find
                            // them later. Both the created and modified stamps are set to the same
                            // user and time.
                            InvoicingTerm InvoicingTerm = new InvoicingTerm()
                            {
                                InvTerms = (model.InvoicingTermModels.InvTerms ?? "").Trim().ToUpper(),
                                Status = "1",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            context.InvoicingTerms.Add(InvoicingTerm);
                            await context.SaveChangesAsync();
                            ModelState.Clear();
                            ViewBag.SucMsg = "InvoicingTerm has been created successfully.";
                            model = new InvoicingTermViewModel();
                        }
                        else
                        {
                            // On a duplicate, the posted input and ModelState are left in place so
                            // the form keeps what the user entered.
                            ViewBag.ErrMsg = "InvoicingTerm already exist!";
                        }
                    }
                    else
                    {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // The list is refilled after every branch, including reset and errors, before the
                // same view is returned.
                model = BindInvoicingTermViewModel(model);
                return View("InvoicingTerm", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Loads one term into the InvoicingTerm view for editing. An id with no active row leaves
        /// InvoicingTermModels null.
        /// </summary>
        public ActionResult EditInvoicingTerm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("InvoicingTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var model = new InvoicingTermViewModel();
                model = PopInvoicingTermModels(id);
                model = BindInvoicingTermViewModel(model);
                return View("InvoicingTerm", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private InvoicingTermViewModel PopInvoicingTermModels(string id)
        {
            try
            {
                InvoicingTermViewModel viewModel = new InvoicingTermViewModel();
                // Only rows with Status "1" are matched, and FirstOrDefault returns null when
                // there is none.
                viewModel.InvoicingTermModels = context.InvoicingTerms.Where(tbl => tbl.Id == id && tbl.Status == "1")
                .Select(tbl => new InvoicingTermModel
                {
                    Id = tbl.Id,
                    InvTerms = tbl.InvTerms
                }).FirstOrDefault();

                return viewModel;
            }
            catch (Exception e)
            {
                string strErrorMessage = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(strErrorMessage, e);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteInvoicingTerm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("InvoicingTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Any VendorInfo whose InvoicingTerms field equals this id blocks the delete, and
                // the user is told why through TempData.
                List<VendorInfo> search = context.VendorInfos.Where(d => d.InvoicingTerms == id).ToList();
                if (search.Count == 0)
                {
                    InvoicingTermDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("InvoicingTerm");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void InvoicingTermDelete(string id)
        {
            try
            {
                // SingleOrDefault throws on a duplicate id, and the exception is wrapped with
                // context below. If no row matches, nothing is removed.
                var decisionMattersItem = context.InvoicingTerms.SingleOrDefault(d => d.Id == id);

                if (decisionMattersItem != null)
                {
                    context.InvoicingTerms.Remove(decisionMattersItem);
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                string strErrorMessage = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(strErrorMessage, e);
            }
        }
        #endregion

        #region LegalStatus
        /// <summary>
        /// GET for the legal-status page, guarded by the "LegalStatus" page key. It returns a new
        /// model with only the list filled.
        /// </summary>
        public ActionResult LegalStatus()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("LegalStatus", cUserId))
                {
                    LegalStatusViewModel model = new LegalStatusViewModel();
                    model = BindLegalStatusViewModel(model);
                    return View("LegalStatus", model);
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

        private LegalStatusViewModel BindLegalStatusViewModel(LegalStatusViewModel model)
        {
            try
            {
                // Every LegalStatus row is projected into Id/LglStatus pairs, with no Status
                // filter, and replaces whatever list the model held.
                model.LegalStatusModelList = context.LegalStatuses
                    .Select(tbl => new LegalStatusModel
                    {
                        Id = tbl.Id,
                        LglStatus = tbl.LglStatus
                    }).ToList();

                return model;
            }
            catch (Exception e)
            {
                // Failures are wrapped with the action type, action, controller and this method's
                // name, and the original exception is kept inside.
                string strErrorMessage = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(strErrorMessage, e);
            }
        }
        #endregion

    }
}

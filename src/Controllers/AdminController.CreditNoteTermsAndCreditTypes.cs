/*
 * Runs the admin pages for credit note terms and credit types, and shows the delivery mode list.
 * Credit note terms and credit types follow the same cycle. A POST resets the form, renames an
 * entry by its trimmed Id, or adds a new upper-cased entry when none has the same text. An edit
 * action loads one entry with Status "1" into the form. A delete is refused while any
 * VendorCredits row still names the id. Each action calls SetDefaultInfo and checks GetPageAccess
 * for its page key before touching data, and each POST rebinds the full list before showing the
 * view.
 */
using Vendor_Zenrino.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.Entity;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.ViewModels;
using System.Reflection;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Reset takes priority over update, and a post with neither button is handled as a save of
        /// a new credit note term. The view is always rebuilt through BindCreditNoteTermViewModel.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> CreditNoteTerm(CreditNoteTermViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CreditNoteTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    // Clearing ModelState stops the helpers from rendering the posted values into
                    // the empty form.
                    ModelState.Clear();
                    model = new CreditNoteTermViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // The Id is trimmed and a null Id becomes an empty string before the row
                        // lookup.
                        var cId = (model.CreditNoteTermModels.Id ?? "").Trim();
                        var term = context.CreditNoteTerms.Where(d => d.Id == cId).FirstOrDefault();
                        if (term != null)
                        {
                            // The text is stored trimmed and upper-cased, so " 30 days " becomes
                            // "30 DAYS". The modified stamps record the current user and
                            // localDateTime.
                            term.CrdNotTrms = (model.CreditNoteTermModels.CrdNotTrms ?? "").Trim().ToUpper();
                            term.SysModified = localDateTime;
                            term.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Credit Note Term has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // The form is cleared after any update attempt, so the page goes back to
                        // adding a new term.
                        ModelState.Clear();
                        model = new CreditNoteTermViewModel();
                    }
                    else
                    {
                        // Each field error is added again under the empty key, so model-level
                        // summaries show it while the user's input stays in the form.
                        List<string> errorlist = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string e in errorlist)
                        {
                            ModelState.AddModelError("", e);
                        }
                    }
                }
                else if (ModelState.IsValid)
                {
                    // The duplicate test uses the trimmed text as typed, without upper-casing,
                    // against entries that were saved upper-cased.
                    var existing = context.CreditNoteTerms.Where(d => d.CrdNotTrms == (model.CreditNoteTermModels.CrdNotTrms + "").Trim()).ToList();
                    if (existing.Count == 0)
                    {
                        // Status "1" is the value PopCreditNoteTermModels requires when it loads a
                        // term for editing.
                        CreditNoteTerm rd = new CreditNoteTerm()
                        {
                            CrdNotTrms = (model.CreditNoteTermModels.CrdNotTrms ?? "").Trim().ToUpper(),
                            Status = "1",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.CreditNoteTerms.Add(rd);
                        await context.SaveChangesAsync();
                        ModelState.Clear();
                        ViewBag.SucMsg = "Credit Note Term has been created successfully.";
                        model = new CreditNoteTermViewModel();
                    }
                    else
                    {
                        ViewBag.ErrMsg = "CreditNoteTerm already exist!";
                    }
                }
                else
                {
                    List<string> errorlist = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (string e in errorlist)
                    {
                        ModelState.AddModelError("", e);
                    }
                }
                // Every branch ends here, so the term list is rebuilt even after a reset or a
                // failed validation.
                model = BindCreditNoteTermViewModel(model);
                return View("CreditNoteTerm", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fills the form with PopCreditNoteTermModels and adds the full list. If no active term
        /// has this id, CreditNoteTermModels is null.
        /// </summary>
        public ActionResult EditCreditNoteTerm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CreditNoteTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                CreditNoteTermViewModel cViewModel = new CreditNoteTermViewModel();
                cViewModel = PopCreditNoteTermModels(id);
                cViewModel = BindCreditNoteTermViewModel(cViewModel);
                return View("CreditNoteTerm", cViewModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The two Where calls combine as AND, so only a term with both this Id and Status "1" is
        /// returned. Errors are wrapped with the "@~@" context message built from
        /// MethodBase.GetCurrentMethod.
        /// </summary>
        private CreditNoteTermViewModel PopCreditNoteTermModels(string id)
        {
            CreditNoteTermViewModel nData = new CreditNoteTermViewModel();
            try
            {
                nData.CreditNoteTermModels = context.CreditNoteTerms
                    .Where(tbl => tbl.Id == id)
                    .Where(tbl => tbl.Status == "1")
                    .Select(tbl => new CreditNoteTermModel
                    {
                        Id = tbl.Id,
                        CrdNotTrms = tbl.CrdNotTrms
                    }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                string exMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMsg, ex);
            }
            return nData;
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCreditNoteTerm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CreditNoteTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // The CreditNoteTerms column of VendorCredits holds the term id, and any exact
                // match blocks the delete. This comparison does no case folding.
                var used = context.VendorCredits.Where(d => d.CreditNoteTerms == id).ToList();
                if (used.Count == 0)
                {
                    // The result message goes into TempData so it survives the redirect below.
                    CreditNoteTermDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("CreditNoteTerm");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes the term with this Id and saves at once. A missing id does nothing, and a
        /// duplicated Id makes SingleOrDefault throw, which is wrapped with context.
        /// </summary>
        private void CreditNoteTermDelete(string id)
        {
            try
            {
                CreditNoteTerm term = context.CreditNoteTerms.SingleOrDefault(d => d.Id == id);
                if (term != null)
                {
                    context.CreditNoteTerms.Remove(term);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string exMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMsg, ex);
            }
        }
        /// <summary>
        /// Shows an empty credit type form above the full list, or redirects to AccessDenied when
        /// the user lacks the CreditType page.
        /// </summary>
        public ActionResult CreditType()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("CreditType", cUserId))
                {
                    CreditTypeViewModel model = new CreditTypeViewModel();
                    model = BindCreditTypeViewModel(model);
                    return View("CreditType", model);
                }
                else
                    return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists every credit type, whatever its Status, as Id and CrdType. The GET, POST and edit
        /// actions all call this helper.
        /// </summary>
        private CreditTypeViewModel BindCreditTypeViewModel(CreditTypeViewModel model)
        {
            try
            {
                model.CreditTypeModelList = context.CreditTypes
                    .Select(tbl => new CreditTypeModel
                    {
                        Id = tbl.Id,
                        CrdType = tbl.CrdType,
                    }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                string exMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMsg, ex);
            }
        }
        /// <summary>
        /// Follows the same reset, update and save flow as the credit note term post, applied to
        /// CreditType rows.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> CreditType(CreditTypeViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CreditType", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new CreditTypeViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // The Id is trimmed and a null Id becomes an empty string before the
                        // lookup.
                        var cId = (model.CreditTypeModels.Id ?? "").Trim();
                        var creditType = context.CreditTypes.Where(d => d.Id == cId).FirstOrDefault();
                        if (creditType != null)
                        {
                            // Credit type text is stored trimmed and upper-cased, so " advance "
                            // becomes "ADVANCE".
                            creditType.CrdType = (model.CreditTypeModels.CrdType ?? "").Trim().ToUpper();
                            creditType.SysModified = localDateTime;
                            creditType.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "CreditType has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // ModelState is cleared and the model replaced, so the page returns to an
                        // empty add form after any update attempt.
                        ModelState.Clear();
                        model = new CreditTypeViewModel();
                    }
                    else
                    {
                        List<string> errorlist = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string e in errorlist)
                        {
                            ModelState.AddModelError("", e);
                        }
                    }
                }
                else if (ModelState.IsValid)
                {
                    // A new credit type is added only when no row has this exact trimmed text. The
                    // comparison is not upper-cased, even though saved values are.
                    var existing = context.CreditTypes.Where(d => d.CrdType == (model.CreditTypeModels.CrdType + "").Trim()).ToList();
                    if (existing.Count == 0)
                    {
                        // New credit types get Status "1", which PopCreditTypeModels requires when
                        // it loads one for editing.
                        CreditType rd = new CreditType()
                        {
                            CrdType = (model.CreditTypeModels.CrdType ?? "").Trim().ToUpper(),
                            Status = "1",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.CreditTypes.Add(rd);
                        await context.SaveChangesAsync();
                        ModelState.Clear();
                        ViewBag.SucMsg = "Credit Type has been created successfully.";
                        model = new CreditTypeViewModel();
                    }
                    else
                    {
                        ViewBag.ErrMsg = "Credit Type already exist!";
                    }
                }
                else
                {
                    List<string> errorlist = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (string e in errorlist)
                    {
                        ModelState.AddModelError("", e);
                    }
                }
                // The credit type list is rebuilt on every path before the view is returned.
                model = BindCreditTypeViewModel(model);
                return View("CreditType", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Loads one active credit type into the form, then adds the full list. If no active credit
        /// type has this id, CreditTypeModels is null.
        /// </summary>
        public ActionResult EditCreditType(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CreditType", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                CreditTypeViewModel cViewModel = new CreditTypeViewModel();
                cViewModel = PopCreditTypeModels(id);
                cViewModel = BindCreditTypeViewModel(cViewModel);
                return View("CreditType", cViewModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns a credit type only when both its Id and a Status of "1" match. Errors are
        /// rethrown with the "@~@" context message.
        /// </summary>
        private CreditTypeViewModel PopCreditTypeModels(string id)
        {
            CreditTypeViewModel nData = new CreditTypeViewModel();
            try
            {
                nData.CreditTypeModels = context.CreditTypes
                    .Where(tbl => tbl.Id == id)
                    .Where(tbl => tbl.Status == "1")
                    .Select(tbl => new CreditTypeModel
                    {
                        Id = tbl.Id,
                        CrdType = tbl.CrdType,
                    }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                string exMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMsg, ex);
            }
            return nData;
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCreditType(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CreditType", cUserId))
                    return RedirectToAction("AccessDenied", "Admin");
                // The CreditType column of VendorCredits holds the credit type id, and an exact
                // match on it blocks the delete.
                var used = context.VendorCredits.Where(d => d.CreditType == id).ToList();
                if (used.Count == 0)
                {
                    CreditTypeDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("CreditType");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes the credit type with this Id and saves at once. A missing id does nothing, and
        /// SingleOrDefault throws if more than one row has the Id.
        /// </summary>
        private void CreditTypeDelete(string id)
        {
            try
            {
                CreditType creditType = context.CreditTypes.SingleOrDefault(d => d.Id == id);
                if (creditType != null)
                {
                    context.CreditTypes.Remove(creditType);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string exMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMsg, ex);
            }
        }
        /// <summary>
        /// Shows the delivery mode page with an empty form and the full list, or redirects to
        /// AccessDenied when the user lacks the DeliveryMode page.
        /// </summary>
        public ActionResult DeliveryMode()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("DeliveryMode", cUserId))
                {
                    DeliveryModeViewModel model = new DeliveryModeViewModel();
                    model = BindDeliveryModeViewModel(model);
                    return View("DeliveryMode", model);
                }
                else
                    return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists every delivery mode, whatever its Status, as Id and DlvrMode. Query errors are
        /// wrapped with the same "@~@" context message as the other helpers.
        /// </summary>
        private DeliveryModeViewModel BindDeliveryModeViewModel(DeliveryModeViewModel model)
        {
            try
            {
                model.DeliveryModeModelList = context.DeliveryModes
                    .Select(tbl => new DeliveryModeModel
                    {
                        Id = tbl.Id,
                        DlvrMode = tbl.DlvrMode,
                    }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                string exMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMsg, ex);
            }
        }
    }
}

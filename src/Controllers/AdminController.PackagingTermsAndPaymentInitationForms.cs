/*
 * Maintains two lookup tables, packaging terms and payment initiation form types, and lists
 * payment terms. Each POST action runs SetDefaultInfo, checks page access for the current user,
 * then branches on which submit value arrived: reset, update, or create. Every branch then
 * rebuilds the full list and re-renders the same view. Edit actions load one active row into the
 * form half of the view model and reuse that view. Delete actions refuse to remove a row that
 * another table still references, and report the outcome through TempData across a redirect.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web.Mvc;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.ViewModels;
using System.Transactions;
using Vendor_Zenrino.Models;
using System;
using System.Threading.Tasks;
using System.Dynamic;
using System.Security.Cryptography;
using System.Web.Configuration;
using System.Web.Security;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Packaging Term Option 
        /// <summary>
        /// Handles the create, update and reset posts for packaging terms from one form. The submit
        /// button's name picks the branch. A non-empty reset value wins even if update is also
        /// present, then update. Any other post is treated as a create.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PackagingTerm(PackagingTermViewModel model, string update, string reset)
        {
            try
            {
                // Called first in every action here, before any use of cUserId or localDateTime.
                SetDefaultInfo();
                if (!GetPageAccess("PackagingTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Reset discards posted values: clearing ModelState stops the view from
                // re-rendering old input, so the form comes back empty.
                if (!string.IsNullOrEmpty(reset))
                {
                    #region Clear
                    ModelState.Clear();
                    model = new PackagingTermViewModel();
                    #endregion
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    // The update branch runs only when model binding and validation passed.
                    // Otherwise the collected messages are re-added below.
                    if (ModelState.IsValid)
                    {
                        #region Update

                        // A null Id becomes an empty string, so the lookup finds no row and the
                        // request falls to the Bad Request branch.
                        string id = (model.PackagingTermModels.Id ?? "").Trim();
                        PackagingTerm tbl = context.PackagingTerms.Where(d => d.Id == id).FirstOrDefault();
                        if (tbl != null)
                        {
                            // Terms are stored trimmed and upper-cased, so a posted " fob " is
                            // saved as "FOB".
                            tbl.PkgTerm = (model.PackagingTermModels.PkgTerm ?? "").Trim().ToUpper();
                            // Records who last changed the row and when, leaving the creation
                            // stamps untouched.
                            tbl.SysModified = this.localDateTime;
                            tbl.SysModifier = cUserId;

                            // Saves only the tracked changes on the loaded entity. Nothing is
                            // attached or added here.
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "PackagingTerm has been updated successfully.";
                        }
                        else
                        {
                            // A message under the empty key belongs to the form as a whole rather
                            // than to one field.
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // ModelState is cleared whether or not the row was found. The form then
                        // renders from the fresh empty model instead of the posted values.
                        ModelState.Clear();
                        model = new PackagingTermViewModel();
                        #endregion
                    }
                    else
                    {
                        #region Error Msg

                        // Gathers every field's error text and adds each again under the empty
                        // key, so all messages can appear in one summary.
                        var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string s in errors)
                        {
                            ModelState.AddModelError("", s);
                        }
                        #endregion
                    }
                }
                else
                {
                    // Create path, reached when neither reset nor update was posted.
                    if (ModelState.IsValid)
                    {
                        #region Save
                        // Duplicate check: appending an empty string turns a null term into "",
                        // and the trimmed input is compared with the stored PkgTerm values. Only
                        // the count of matches is used.
                        var tbl = context.PackagingTerms.Where(d => d.PkgTerm == (model.PackagingTermModels.PkgTerm + "").Trim()).ToList();
                        if (tbl.Count == 0)
                        {
                            // No Id is set here. Status "1" marks the row as active, which is the
                            // value the edit lookup requires.
                            PackagingTerm tblPackagingTerm = new PackagingTerm
                            {
                                PkgTerm = (model.PackagingTermModels.PkgTerm ?? "").Trim().ToUpper(),
                                Status = "1",
                                SysCreated = this.localDateTime,
                                SysCreator = cUserId,
                                SysModified = this.localDateTime,
                                SysModifier = cUserId
                            };
                            // Add only queues the insert. The awaited SaveChangesAsync writes it.
                            context.PackagingTerms.Add(tblPackagingTerm);
                            await context.SaveChangesAsync();
                            // Cleared only after a successful save. On a duplicate the posted
                            // value stays in the form so the user can correct it.
                            ModelState.Clear();
                            ViewBag.SucMsg = "Packaging Term has been created successfully.";
                            model = new PackagingTermViewModel();
                        }
                        else
                        {
                            // Uses ViewBag rather than TempData because this action renders the
                            // view directly and does not redirect.
                            ViewBag.ErrMsg = "Packaging Term already exist!";
                        }
                        #endregion
                    }
                    else
                    {
                        #region Error Msg

                        var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string s in errors)
                        {
                            ModelState.AddModelError("", s);
                        }
                        #endregion
                    }
                }
                #region View Model Bind
                // The list is rebuilt on every path, after any save, so the table in the view
                // reflects the change just made.
                model = BindPackagingTermViewModel(model);
                #endregion
                return View("PackagingTerm", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Opens the packaging term page with one term loaded for editing. If the id matches no
        /// active row, the form half of the model is null while the list still renders.
        /// </summary>
        public ActionResult EditPackagingTerm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PackagingTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // This empty model is replaced by the lookup result on the next step.
                PackagingTermViewModel model = new PackagingTermViewModel();
                #region Pupolate Model
                model = PopPackagingTermModels(id);
                #endregion
                #region View model Bind
                model = BindPackagingTermViewModel(model);
                #endregion
                return View("PackagingTerm", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a view model whose form part holds the single row with this Id and Status "1".
        /// With no match, FirstOrDefault leaves PackagingTermModels null.
        /// </summary>
        private PackagingTermViewModel PopPackagingTermModels(string id)
        {
            try
            {
                PackagingTermViewModel model = new PackagingTermViewModel();
                #region Title
                model.PackagingTermModels = (from tbl in context.PackagingTerms
                                               where tbl.Id == id && tbl.Status == "1"
                                               select new PackagingTermModel
                                               {
                                                   Id = tbl.Id,
                                                   PkgTerm = tbl.PkgTerm
                                               }).FirstOrDefault();
                #endregion
                return model;
            }
            catch (Exception exception)
            {
                // Wraps the failure with context joined by "@~@": the original message, the action
                // type, action name, controller name and this method's name. The original
                // exception is kept as the inner exception.
                var exMessage = exception.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, exception);
            }
        }

        /// <summary>
        /// Deletes a packaging term only when no VendorInfo row refers to it. Both outcomes set a
        /// TempData message, which survives the redirect back to the list page, where ViewBag would
        /// not.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeletePackagingTerm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PackagingTerm", this.cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // VendorInfo stores the packaging term by the same id string. Any match blocks the
                // delete.
                var vendorInfoList = context.VendorInfos.Where(d => d.PackagingTerms == id).ToList();

                if (vendorInfoList.Count == 0)
                {
                    // Deletion happens in a helper that saves immediately, so the success message
                    // is set only after that save returns without throwing.
                    PackagingTermDelete(id);
                    #region Sucess Msg
                    TempData["SucMsg"] = "Deleted successfully.";
                    #endregion
                }
                else
                {
                    #region Error Msg
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                    #endregion
                }
                // Redirecting after the POST leaves the browser on a GET, so refreshing the page
                // does not repeat the delete.
                return RedirectToAction("PackagingTerm");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Removes the row with the given Id, or does nothing if none exists. SingleOrDefault
        /// throws if more than one row matches, and the catch below wraps that error too.
        /// </summary>
        private void PackagingTermDelete(string id)
        {
            try
            {
                PackagingTerm objPackagingTerm = context.PackagingTerms.SingleOrDefault(d => d.Id == id);
                if (objPackagingTerm != null)
                {
                    context.PackagingTerms.Remove(objPackagingTerm);
                    // The synchronous save commits the removal at once, before the caller sets its
                    // success message.
                    context.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                var exMessage = exception.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, exception);
            }
        }
        #endregion 

        #region Payment Initation Form
        /// <summary>
        /// Shows the payment initiation form page with an empty form and the full list, or
        /// redirects to AccessDenied when the page is not permitted.
        /// </summary>
        public ActionResult PaymentInitationForm()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("PaymentInitationForm", this.cUserId))
                {
                    var model = new PaymentInitationFormViewModel();
                    #region View Model Bind
                    model = BindPaymentInitationFormViewModel(model);
                    #endregion
                    return View("PaymentInitationForm", model);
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

        /// <summary>
        /// Fills the list with the Id and FormType of every payment initiation form row. Status is
        /// not filtered, unlike the edit lookup, which requires "1".
        /// </summary>
        private PaymentInitationFormViewModel BindPaymentInitationFormViewModel(PaymentInitationFormViewModel model)
        {
            try
            {
                #region Title
                // The query is materialised with ToList, so the view receives loaded rows rather
                // than a deferred query.
                model.PaymentInitationFormModelList = (from tbl in context.PaymentInitationForms
                                                       select new PaymentInitationFormModel
                                                       {
                                                           Id = tbl.Id,
                                                           FormType = tbl.FormType

                                                       }).ToList();
                #endregion
                return model;
            }
            catch (Exception exception)
            {
                var exMessage = exception.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, exception);
            }
        }

        /// <summary>
        /// Same three-way flow as the packaging term post, applied to payment initiation form
        /// types: reset, then update, otherwise create.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PaymentInitationForm(PaymentInitationFormViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PaymentInitationForm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    #region Clear
                    ModelState.Clear();
                    model = new PaymentInitationFormViewModel();
                    #endregion
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        #region Update

                        // A null Id becomes an empty string, which matches no row and leads to the
                        // Bad Request branch.
                        string id = (model.PaymentInitationFormModels.Id ?? "").Trim();
                        PaymentInitationForm tbl = context.PaymentInitationForms.Where(d => d.Id == id).FirstOrDefault();
                        if (tbl != null)
                        {
                            // FormType is stored trimmed and upper-cased, matching how new rows
                            // are created.
                            tbl.FormType = (model.PaymentInitationFormModels.FormType ?? "").Trim().ToUpper();
                            tbl.SysModified = this.localDateTime;
                            tbl.SysModifier = cUserId;

                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "PaymentInitationForm has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // Cleared on both outcomes, so the form renders empty after an update
                        // attempt.
                        ModelState.Clear();
                        model = new PaymentInitationFormViewModel();
                        #endregion
                    }
                    else
                    {
                        #region Error Msg

                        // Re-adds each validation message under the empty key for the summary
                        // area.
                        var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string s in errors)
                        {
                            ModelState.AddModelError("", s);
                        }
                        #endregion
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        #region Save
                        // Duplicate check against the trimmed input. A null FormType becomes ""
                        // through the empty-string append.
                        var tbl = context.PaymentInitationForms.Where(d => d.FormType == (model.PaymentInitationFormModels.FormType + "").Trim()).ToList();
                        if (tbl.Count == 0)
                        {
                            // New rows start with Status "1", the value
                            // PopPaymentInitationFormModels filters on. Created and modified
                            // stamps both start as the current user and time.
                            PaymentInitationForm tblPaymentInitationForm = new PaymentInitationForm
                            {
                                FormType = (model.PaymentInitationFormModels.FormType ?? "").Trim().ToUpper(),
                                Status = "1",
                                SysCreated = this.localDateTime,
                                SysCreator = cUserId,
                                SysModified = this.localDateTime,
                                SysModifier = cUserId
                            };
                            context.PaymentInitationForms.Add(tblPaymentInitationForm);
                            await context.SaveChangesAsync();
                            // Clearing after the save lets the form render blank for the next
                            // entry.
                            ModelState.Clear();
                            ViewBag.SucMsg = "PaymentInitationForm has been created successfully.";
                            model = new PaymentInitationFormViewModel();
                        }
                        else
                        {
                            // On a duplicate the model is kept, so the entered value stays visible
                            // alongside the error.
                            ViewBag.ErrMsg = "PaymentInitationForm already exist!";
                        }
                        #endregion
                    }
                    else
                    {
                        #region Error Msg

                        var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string s in errors)
                        {
                            ModelState.AddModelError("", s);
                        }
                        #endregion
                    }
                }
                #region View Model Bind
                // The list is reloaded on every branch before the view renders.
                model = BindPaymentInitationFormViewModel(model);
                #endregion
                return View("PaymentInitationForm", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Loads one payment initiation form row into the form for editing and reuses the main
        /// view. An unknown or inactive id leaves the form part null.
        /// </summary>
        public ActionResult EditPaymentInitationForm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PaymentInitationForm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Overwritten by the lookup on the next step.
                PaymentInitationFormViewModel model = new PaymentInitationFormViewModel();
                #region Pupolate Model
                model = PopPaymentInitationFormModels(id);
                #endregion
                #region View model Bind
                model = BindPaymentInitationFormViewModel(model);
                #endregion
                return View("PaymentInitationForm", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns a view model whose form part is the active row with this Id, or null when none
        /// matches.
        /// </summary>
        private PaymentInitationFormViewModel PopPaymentInitationFormModels(string id)
        {
            try
            {
                PaymentInitationFormViewModel model = new PaymentInitationFormViewModel();
                #region Title
                model.PaymentInitationFormModels = (from tbl in context.PaymentInitationForms
                                               where tbl.Id == id && tbl.Status == "1"
                                               select new PaymentInitationFormModel
                                               {
                                                   Id = tbl.Id,
                                                   FormType = tbl.FormType
                                               }).FirstOrDefault();
                #endregion
                return model;
            }
            catch (Exception exception)
            {
                // The same "@~@"-joined context message used throughout, with the original
                // exception kept as inner.
                var exMessage = exception.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, exception);
            }
        }

        /// <summary>
        /// Deletes a payment initiation form type only when no VendorCredits row refers to it
        /// through PayInitForm.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeletePaymentInitationForm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PaymentInitationForm", this.cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Despite the variable name, this checks VendorCredits. Only the count of matching
                // rows decides the branch.
                var vendorInfoList = context.VendorCredits.Where(d => d.PayInitForm == id).ToList();

                if (vendorInfoList.Count == 0)
                {
                    PaymentInitationFormDelete(id);
                    #region Sucess Msg
                    TempData["SucMsg"] = "Deleted successfully.";
                    #endregion
                }
                else
                {
                    #region Error Msg
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                    #endregion
                }
                // Post-redirect-get back to the list, carrying the TempData message.
                return RedirectToAction("PaymentInitationForm");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Removes the row with this Id if present and commits at once. More than one match makes
        /// SingleOrDefault throw, and the catch wraps it.
        /// </summary>
        private void PaymentInitationFormDelete(string id)
        {
            try
            {
                PaymentInitationForm objPaymentInitationForm = context.PaymentInitationForms.SingleOrDefault(d => d.Id == id);
                if (objPaymentInitationForm != null)
                {
                    context.PaymentInitationForms.Remove(objPaymentInitationForm);
                    context.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                var exMessage = exception.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, exception);
            }
        }
        #endregion 

        #region Payment Term
        /// <summary>
        /// Read-only page listing payment terms after the access check. No form is populated.
        /// </summary>
        public ActionResult PaymentTerm()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("PaymentTerm", this.cUserId))
                {
                    var model = new PaymentTermViewModel();
                    #region View Model Bind
                    model = BindPaymentTermViewModel(model);
                    #endregion
                    return View("PaymentTerm", model);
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

        /// <summary>
        /// Lists every payment term's Id and PymtTerm with no status filter. Any query failure is
        /// rethrown with the "@~@"-joined context message.
        /// </summary>
        private PaymentTermViewModel BindPaymentTermViewModel(PaymentTermViewModel model)
        {
            try
            {
                #region Title
                model.PaymentTermModelList = (from tbl in context.PaymentTerms
                                                   select new PaymentTermModel
                                                   {
                                                       Id = tbl.Id,
                                                       PymtTerm = tbl.PymtTerm

                                                   }).ToList();
                #endregion
                return model;
            }
            catch (Exception exception)
            {
                var exMessage = exception.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, exception);
            }
        }
        #endregion  
    }
}

/*
 * Admin screens that list, create, edit and delete legal statuses and operations, plus a list-only
 * page for packaging terms. Every public action calls SetDefaultInfo, then GetPageAccess with the
 * page key, and redirects to AccessDenied when access is refused. A single POST action per table
 * handles reset, update and create, deciding by which submit value is non-empty. The edit actions
 * load one row into the form model and render the same view, so the next POST carries its Id. The
 * delete actions first check VendorInfos for references, then remove the row and redirect with a
 * TempData message. The private helpers rethrow failures with the action context appended.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Reflection;
using Vendor_Zenrino.Extensions;
using System.Data;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Handles both create and update for the legal status form. The pressed submit button
        /// arrives as a non-empty update or reset string, and a post with neither is treated as a
        /// create. Every path that does not throw or fail the access check ends by rendering the
        /// LegalStatus view rather than redirecting.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> LegalStatus(LegalStatusViewModel model, string update, string reset)
        {
            try
            {
                // SetDefaultInfo is called before cUserId and localDateTime are read, here and in
                // every other action in this file.
                SetDefaultInfo();
                // Edit and delete for legal statuses check the same "LegalStatus" page key, so one
                // grant covers the whole screen.
                if (!GetPageAccess("LegalStatus", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Reset is tested first, so it takes precedence when both buttons' values are
                // posted. ModelState is cleared because the MVC HTML helpers would otherwise
                // redisplay the posted values instead of the empty new model.
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new LegalStatusViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // A null Id becomes an empty string so Trim cannot throw; the trimmed
                        // value is the key used for the lookup.
                        var cId = (model.LegalStatusModels.Id ?? "").Trim();
                        LegalStatus dbr = context.LegalStatuses.Where(d => d.Id == cId).FirstOrDefault();
                        if (dbr != null)
                        {
                            // The name is stored trimmed and uppercased, so " sole proprietor " is
                            // saved as "SOLE PROPRIETOR". The audit fields record who made the
                            // change and when.
                            dbr.LglStatus = (model.LegalStatusModels.LglStatus ?? "").Trim().ToUpper();
                            dbr.SysModified = localDateTime;
                            dbr.SysModifier = cUserId;
                            await context.SaveChangesAsync();

                            ViewBag.SucMsg = "LegalStatus has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // After an update attempt the model is replaced with an empty one, so the
                        // re-rendered page shows a blank form in create mode.
                        ModelState.Clear();
                        model = new LegalStatusViewModel();
                    }
                    else
                    {
                        // The messages are copied into a list first because AddModelError below
                        // writes to the same ModelState that this query reads. Adding them under
                        // the empty key lets a summary that shows only model-level errors list
                        // them.
                        var errorList = (from item in ModelState.Values
                                         from error in item.Errors
                                         select error.ErrorMessage).ToList();

                        foreach (var message in errorList)
                        {
                            ModelState.AddModelError("", message);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // Duplicate check before inserting. The input is trimmed, and appending ""
                        // turns a null into an empty string so the comparison still runs.
                        List<LegalStatus> lst = context.LegalStatuses.Where(d => d.LglStatus == (model.LegalStatusModels.LglStatus + "").Trim()).ToList();
                        if (lst.Count == 0)
                        {
                            // New rows get Status "1", which is the value PopLegalStatusModels
                            // filters on, so they can be edited. They also get identical creation
                            // and modification stamps. Id is not assigned here.
                            LegalStatus dbr = new LegalStatus()
                            {
                                LglStatus = (model.LegalStatusModels.LglStatus ?? "").Trim().ToUpper(),

                                Status = "1",

                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId,
                            };
                            context.LegalStatuses.Add(dbr);
                            await context.SaveChangesAsync();

                            // Clearing ModelState and replacing the model makes the form blank
                            // after a successful create. When a duplicate is found, the posted
                            // values stay on the form for correction.
                            ModelState.Clear();
                            ViewBag.SucMsg = "Legal Status has been created successfully.";
                            model = new LegalStatusViewModel();
                        }
                        else
                        {
                            // ViewBag is enough here because the view is rendered directly in this
                            // request, not after a redirect.
                            ViewBag.ErrMsg = "LegalStatus already exist!";
                        }
                    }
                    else
                    {
                        var errorList = (from item in ModelState.Values
                                         from error in item.Errors
                                         select error.ErrorMessage).ToList();

                        foreach (var message in errorList)
                        {
                            ModelState.AddModelError("", message);
                        }
                    }
                }
                // BindLegalStatusViewModel is applied on every non-redirect path, after any
                // SaveChangesAsync has completed.
                model = BindLegalStatusViewModel(model);
                return View("LegalStatus", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// GET edit: loads the chosen row into the form model and renders the same LegalStatus view
        /// used for create. A following POST with the update button then carries this Id into the
        /// update branch.
        /// </summary>
        public ActionResult EditLegalStatus(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("LegalStatus", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                LegalStatusViewModel model = new LegalStatusViewModel();
                // The model built by PopLegalStatusModels replaces the empty one. Its
                // LegalStatusModels is null when the id is unknown or the row's Status is not "1".
                model = PopLegalStatusModels(id);
                model = BindLegalStatusViewModel(model);

                return View("LegalStatus", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns a view model whose LegalStatusModels holds only the Id and LglStatus of the row
        /// with this id and Status "1", or null when no row matches.
        /// </summary>
        private LegalStatusViewModel PopLegalStatusModels(string id)
        {
            LegalStatusViewModel legalStatusViewModel = new LegalStatusViewModel();
            try
            {
                var cId = id;
                legalStatusViewModel.LegalStatusModels = context.LegalStatuses.Where(tbl => tbl.Id == cId && tbl.Status == "1").Select(tbl => new LegalStatusModel()
                {
                    Id = tbl.Id,
                    LglStatus = tbl.LglStatus
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // The message joins the error with the context fields using "@~@". A timeout here
                // yields "<message>@~@" + actionType + "@~@" + actionName + "@~@" + controllerName
                // + "@~@PopLegalStatusModels", and the original exception is kept as
                // InnerException.
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
            return legalStatusViewModel;
        }
        /// <summary>
        /// Deletes a legal status only when no VendorInfo row refers to it through its LegalStatus
        /// field. Both outcomes redirect to the list, so the message goes through TempData, which
        /// survives the redirect where ViewBag would not.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteLegalStatus(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("LegalStatus", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // The vendor rows are loaded only so they can be counted; a single match is enough
                // to block the delete.
                List<Models.VendorInfo> lst = context.VendorInfos.Where(d => d.LegalStatus == id).ToList(); 
                if (lst.Count == 0)
                {
                    LegalStatusDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("LegalStatus");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes the row with this Id if it exists, and does nothing when none matches.
        /// SingleOrDefault throws if more than one row has the Id, and that exception is then
        /// wrapped like the others.
        /// </summary>
        private void LegalStatusDelete(string id)
        {
            try
            {
                LegalStatus dbr = context.LegalStatuses.Where(d => d.Id == id).SingleOrDefault();
                if (dbr != null)
                {
                    context.LegalStatuses.Remove(dbr);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }
        /// <summary>
        /// GET page for operations, guarded by the "Operation" page key. It renders the form with
        /// the list filled by BindOperationViewModel.
        /// </summary>
        public ActionResult Operation()
        {
            try
            {
                SetDefaultInfo();
                bool access = GetPageAccess("Operation", cUserId);
                if (access)
                {
                    OperationViewModel model = new OperationViewModel();
                    model = BindOperationViewModel(model);
                    return View("Operation", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fills OperationModelList with the Id and OperationType of every Operation row. There is
        /// no Status filter, so rows of any status are listed, unlike the edit lookup, which
        /// requires Status "1".
        /// </summary>
        private OperationViewModel BindOperationViewModel(OperationViewModel model)
        {
            try
            {
                model.OperationModelList = context.Operations.Select(tbl => new OperationModel()
                {
                    Id = tbl.Id,
                    OperationType = tbl.OperationType
                }).ToList();

                return model;
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }
        /// <summary>
        /// Same reset, update and create flow as the legal status POST, applied to the Operations
        /// table and to the OperationModels part of the view model.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Operation(OperationViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Operation", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new OperationViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // A null Id becomes an empty string before trimming; an Id with no
                        // matching row leads to the Bad Request branch.
                        var cId = (model.OperationModels.Id ?? "").Trim();
                        Operation dbr = context.Operations.Where(d => d.Id == cId).FirstOrDefault();
                        if (dbr != null)
                        {
                            // OperationType is saved trimmed and uppercased, the same way
                            // LglStatus is.
                            dbr.OperationType = (model.OperationModels.OperationType ?? "").Trim().ToUpper();
                            dbr.SysModified = localDateTime;
                            dbr.SysModifier = cUserId;
                            await context.SaveChangesAsync();

                            ViewBag.SucMsg = "Operation has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        model = new OperationViewModel();
                    }
                    else
                    {
                        // The errors are materialized before being re-added as model-level errors,
                        // because the loop writes to the ModelState being read.
                        var errorList = (from item in ModelState.Values
                                         from error in item.Errors
                                         select error.ErrorMessage).ToList();

                        foreach (var message in errorList)
                        {
                            ModelState.AddModelError("", message);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // Duplicate check on OperationType, using the trimmed input, with a null
                        // input treated as an empty string.
                        List<Operation> lst = context.Operations.Where(d => d.OperationType == (model.OperationModels.OperationType + "").Trim()).ToList();
                        if (lst.Count == 0)
                        {
                            // Status "1" makes the new row visible to PopOperationModels, so it
                            // can be edited later.
                            Operation dbr = new Operation()
                            {
                                OperationType = (model.OperationModels.OperationType ?? "").Trim().ToUpper(),

                                Status = "1",

                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId,
                            };
                            context.Operations.Add(dbr);
                            await context.SaveChangesAsync();

                            ModelState.Clear();
                            ViewBag.SucMsg = "Operation has been created successfully.";
                            model = new OperationViewModel();
                        }
                        else
                        {
                            ViewBag.ErrMsg = "Operation already exist!";
                        }
                    }
                    else
                    {
                        var errorList = (from item in ModelState.Values
                                         from error in item.Errors
                                         select error.ErrorMessage).ToList();

                        foreach (var message in errorList)
                        {
                            ModelState.AddModelError("", message);
                        }
                    }
                }
                // The list is rebound on every non-redirect path before the Operation view is
                // rendered.
                model = BindOperationViewModel(model);
                return View("Operation", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// GET edit for operations: fills the form from PopOperationModels and reuses the Operation
        /// view. OperationModels is null when the id is unknown or the row's Status is not "1".
        /// </summary>
        public ActionResult EditOperation(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Operation", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                OperationViewModel model = new OperationViewModel();
                model = PopOperationModels(id);
                model = BindOperationViewModel(model);

                return View("Operation", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds an OperationViewModel holding the Id and OperationType of the row with this id
        /// and Status "1". Database errors are rethrown with the "@~@" context string.
        /// </summary>
        private OperationViewModel PopOperationModels(string id)
        {
            OperationViewModel operationViewModel = new OperationViewModel();
            try
            {
                var cId = id;
                operationViewModel.OperationModels = context.Operations.Where(tbl => tbl.Id == cId && tbl.Status == "1").Select(tbl => new OperationModel()
                {
                    Id = tbl.Id,
                    OperationType = tbl.OperationType
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
            return operationViewModel;
        }
        /// <summary>
        /// Deletes an operation only when no VendorInfo row refers to it through OperationsModel.
        /// The result is reported through TempData because the action redirects back to the list.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteOperation(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Operation", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Every matching vendor row is loaded only to be counted; any match keeps the
                // operation row in place.
                List<Models.VendorInfo> lst = context.VendorInfos.Where(d => d.OperationsModel == id).ToList();
                if (lst.Count == 0)
                {
                    OperationDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("Operation");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes the operation with this Id if one exists and saves at once; an unknown id
        /// changes nothing.
        /// </summary>
        private void OperationDelete(string id)
        {
            try
            {
                Operation dbr = context.Operations.Where(d => d.Id == id).SingleOrDefault();
                if (dbr != null)
                {
                    context.Operations.Remove(dbr);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }
        /// <summary>
        /// GET page for packaging terms, guarded by the "PackagingTerm" page key. It shows the form
        /// and the list from BindPackagingTermViewModel.
        /// </summary>
        public ActionResult PackagingTerm()
        {
            try
            {
                SetDefaultInfo();
                bool access = GetPageAccess("PackagingTerm", cUserId);
                if (access)
                {
                    PackagingTermViewModel model = new PackagingTermViewModel();
                    model = BindPackagingTermViewModel(model);
                    return View("PackagingTerm", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fills PackagingTermModelList with the Id and PkgTerm of every PackagingTerm row, without
        /// filtering on status.
        /// </summary>
        private PackagingTermViewModel BindPackagingTermViewModel(PackagingTermViewModel model)
        {
            try
            {
                model.PackagingTermModelList = context.PackagingTerms.Select(tbl => new PackagingTermModel()
                {
                    Id = tbl.Id,
                    PkgTerm = tbl.PkgTerm
                }).ToList();

                return model;
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The exception is wrapped with the same "@~@"-joined context as the other
                // helpers, so callers get one message format across this controller.
                throw new Exception(message, ex);
            }
        }
    }
}

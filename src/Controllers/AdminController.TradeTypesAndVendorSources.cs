/*
 * Handles the admin maintenance pages for trade types and vendor sources, plus the listing page
 * for industry types, inside the partial AdminController. Each action first calls SetDefaultInfo
 * and checks GetPageAccess for its page name, and redirects to AccessDenied when that check fails.
 * One POST action per entity does three jobs, chosen by which submit button arrived: reset clears
 * the form, update renames an existing row, and anything else creates a row after a duplicate
 * check. Edit actions load one active row into the same view. Delete actions refuse to remove a
 * row that any VendorInfo still references. Helper errors are rethrown wrapped in a message that
 * joins context fields with "@~@".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Reflection;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region 3. Trade Type

        /// <summary>
        /// Shared POST for the trade type form. The update and reset parameters carry the value of
        /// whichever submit button was pressed, so a non-empty reset wins over update, and a post
        /// with neither is treated as a create.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> TradeType(TradeTypeViewModel model, string update, string reset)
        {
            try
            {
                // Called before cUserId and localDateTime are read by the access check and the
                // audit fields below.
                SetDefaultInfo();
                // Page access uses the same key, "TradeType", for this action, the edit action and
                // the delete action.
                if (!GetPageAccess("TradeType", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                if (!string.IsNullOrEmpty(reset))
                {
                    // Clearing ModelState lets the view render the fresh empty model instead of
                    // echoing the posted field values.
                    ModelState.Clear();
                    model = new TradeTypeViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // The Id comes back from the posted form. A null Id becomes an empty
                        // string so that Trim does not throw.
                        var cId = (model.TradeTypeModels.Id ?? "").Trim();
                        var userRow = context.TradeTypes.Where(d => d.Id == cId).FirstOrDefault();
                        if (userRow != null)
                        {
                            // Names are stored trimmed and upper-cased, so " steel " is saved as
                            // "STEEL". Only the name and the modified audit fields change, and
                            // Status is left as it was.
                            userRow.TrdType = (model.TradeTypeModels.TrdType ?? "").Trim().ToUpper();

                            userRow.SysModified = localDateTime;
                            userRow.SysModifier = cUserId;

                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "TradeType has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }

                        // After the update branch runs, the form is reset to an empty model, so
                        // the next submit carries no Id.
                        ModelState.Clear();
                        model = new TradeTypeViewModel();
                    }
                    else
                    {
                        // Field-level errors are copied under the empty key so a model-level
                        // summary shows them too. The originals stay in place.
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
                        // Duplicate check before inserting: it matches rows whose stored TrdType
                        // equals the trimmed input, with no Status filter, so a row of any status
                        // blocks the create.
                        var findRowList = (from d in context.TradeTypes
                                           where d.TrdType == ((model.TradeTypeModels.TrdType ?? "") + "").Trim()
                                           select d).ToList();
                        if (findRowList.Count == 0)
                        {
                            // New rows start with Status "1", the value PopTradeTypeModels
                            // requires. They use one timestamp and one user for both the created
                            // and modified audit fields.
                            var data = new TradeType()
                            {
                               
                            TrdType = (model.TradeTypeModels.TrdType ?? "").Trim().ToUpper(),
                              
                               
                                Status = "1",


                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };

                            context.TradeTypes.Add(data);

                            await context.SaveChangesAsync();

                            ModelState.Clear();
                            ViewBag.SucMsg = "TradeType has been created successfully.";
                            // Replacing the model after a successful create empties the form for
                            // the next entry.
                            model = new TradeTypeViewModel();
                        }
                        else
                        {
                            // Nothing is inserted and the posted model is kept, so the user sees
                            // their input next to the error.
                            ViewBag.ErrMsg = "TradeType already exist!";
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
                // Every branch ends here, so the list is rebound from the database after any
                // change and the view shows the current rows.
                model = BindTradeTypeViewModel(model);
                return View("TradeType", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Loads one trade type into the shared TradeType view. Its Id then travels back with the
        /// form, so a submit through the update button takes the update path.
        /// </summary>
        public ActionResult EditTradeType(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("TradeType", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var model = new TradeTypeViewModel();
                // The empty model made just above is replaced by the one PopTradeTypeModels
                // builds.
                model = PopTradeTypeModels(id);
                model = BindTradeTypeViewModel(model);

                return View("TradeType", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Populate Models

        /// <summary>
        /// Builds a view model holding the single row whose Id matches and whose Status is "1". If
        /// no row matches, TradeTypeModels is left null. Only Id and TrdType are projected.
        /// </summary>
        private TradeTypeViewModel PopTradeTypeModels(string id)
        {
            try
            {
                var model = new TradeTypeViewModel()
                {
                    TradeTypeModels = context
.TradeTypes.Where(tbl => tbl.Id == id && tbl.Status == "1")
                    .Select(tbl => new TradeTypeModel { Id = tbl.Id, TrdType = tbl.TrdType }).FirstOrDefault()
                };

                return model;
            }
            catch (Exception ex)
            {
                // The error is rethrown wrapped, with the original as the inner exception. Its
                // message joins the original text, actionType, actionName, controllerName and this
                // method's name with "@~@".
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                 MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }

        #endregion

        /// <summary>
        /// Deletes a trade type only when no VendorInfo row references it, then redirects to the
        /// TradeType page. The outcome goes into TempData so it survives the redirect.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteTradeType(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("TradeType", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // The reference check compares VendorInfos.TradeType with the id passed in.
                var exceptionCheck1 = (from d in context.VendorInfos
                                       where d.TradeType == id select d).ToList();

                if (exceptionCheck1.Count == 0)
                {
                    TradeTypeDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("TradeType");
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Removes the row with the given Id and saves at once. An unknown Id does nothing, while
        /// more than one match makes SingleOrDefault throw, and that error is wrapped below.
        /// </summary>
        private void TradeTypeDelete(string id)
        {
            try
            {
                var data = context.TradeTypes.SingleOrDefault(d => d.Id == id);

                if (data != null)
                {
                   
                    context.TradeTypes.Remove(data);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                 MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }

        #endregion

        #region 4. Vendor Source

        /// <summary>
        /// GET for the vendor source page: after the access check it shows an empty form above the
        /// list of vendor sources.
        /// </summary>
        public ActionResult VendorSource()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("VendorSource", cUserId))
                {
                    var model = new VendorSourceViewModel();
                    model = BindVendorSourceViewModel(model);
                    return View("VendorSource", model);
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

        /// <summary>
        /// Fills VendorSourceModelList with every VendorSources row, taking Id and name only and
        /// applying no Status filter. A listed row whose Status is not "1" will come back null from
        /// PopVendorSourceModels.
        /// </summary>
        private VendorSourceViewModel BindVendorSourceViewModel(VendorSourceViewModel model)
        {
            try
            {
                model.VendorSourceModelList = context
.VendorSources
                    .Select(tbl => new VendorSourceModel()
                    {
                      
                        Id = tbl.Id,
                        VendSource = tbl.VendSource,
                        
                    }).ToList();

                return model;
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                 MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }
        /// <summary>
        /// Follows the same reset, update and create flow as TradeType, applied to VendorSources
        /// under the "VendorSource" page permission.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> VendorSource(VendorSourceViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("VendorSource", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new VendorSourceViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        var cId = (model.VendorSourceModels.Id ?? "").Trim();
                        var userRow = context.VendorSources.Where(d => d.Id == cId).FirstOrDefault();
                        if (userRow != null)
                        {
                            // Stored trimmed and upper-cased, the same as on create.
                            userRow.VendSource = (model.VendorSourceModels.VendSource ?? "").Trim().ToUpper();

                            userRow.SysModified = localDateTime;
                            userRow.SysModifier = cUserId;

                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "VendorSource has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }

                        ModelState.Clear();
                        model = new VendorSourceViewModel();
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
                else
                {
                    if (ModelState.IsValid)
                    {
                        // Duplicate check of the trimmed input against all rows, whatever their
                        // Status. A match sets ErrMsg and nothing is inserted.
                        var findRowList = (from d in context.VendorSources
                                           where d.VendSource == ((model.VendorSourceModels.VendSource ?? "") + "").Trim()
                                           select d).ToList();
                        if (findRowList.Count == 0)
                        {
                            // New vendor sources start active with Status "1" and share one
                            // timestamp and one user across the four audit fields.
                            var data = new VendorSource()
                            {

                                VendSource = (model.VendorSourceModels.VendSource ?? "").Trim().ToUpper(),


                                Status = "1",


                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };

                            context.VendorSources.Add(data);

                            await context.SaveChangesAsync();

                            ModelState.Clear();
                            ViewBag.SucMsg = "VendorSource has been created successfully.";
                            model = new VendorSourceViewModel();
                        }
                        else
                        {
                            ViewBag.ErrMsg = "VendorSource already exist!";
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
                // Rebinds the list on every path so the page reflects the save just made.
                model = BindVendorSourceViewModel(model);
                return View("VendorSource", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Loads an active vendor source into the form for editing, together with the full list.
        /// </summary>
        public ActionResult EditVendorSource(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("VendorSource", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var model = new VendorSourceViewModel();
                model = PopVendorSourceModels(id);
                model = BindVendorSourceViewModel(model);

                return View("VendorSource", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Populate Models

        /// <summary>
        /// Returns a view model whose VendorSourceModels holds the matching row's Id and name. It
        /// is null when the Id is unknown or the row's Status is not "1".
        /// </summary>
        private VendorSourceViewModel PopVendorSourceModels(string id)
        {
            try
            {
                var model = new VendorSourceViewModel()
                {
                    VendorSourceModels = context
.VendorSources.Where(tbl => tbl.Id == id && tbl.Status == "1")
                    .Select(tbl => new VendorSourceModel { Id = tbl.Id, VendSource = tbl.VendSource }).FirstOrDefault()
                };

                return model;
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                 MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }

        #endregion

        /// <summary>
        /// Deletes a vendor source only when no VendorInfo references it. The result message goes
        /// through TempData because the action ends in a redirect.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteVendorSource(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("VendorSource", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // The reference check compares VendorInfos.VendorSource with the id passed in.
                var exceptionCheck1 = (from d in context.VendorInfos
                                       where d.VendorSource == id
                                       select d).ToList();

                if (exceptionCheck1.Count == 0)
                {
                    VendorSourceDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }

                return RedirectToAction("VendorSource");
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Removes the row with the given Id and saves immediately. An unknown Id does nothing, and
        /// failures are wrapped with the "@~@" context message.
        /// </summary>
        private void VendorSourceDelete(string id)
        {
            try
            {
                var data = context.VendorSources.SingleOrDefault(d => d.Id == id);

                if (data != null)
                {
                    context.VendorSources.Remove(data);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                 MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }

        #endregion

        #region 5. Industry Type

        /// <summary>
        /// GET for the industry type page: after the access check it shows an empty form and the
        /// list built by BindIndustryTypeViewModel.
        /// </summary>
        public ActionResult IndustryType()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("IndustryType", cUserId))
                {
                    var model = new IndustryTypeViewModel();
                    model = BindIndustryTypeViewModel(model);
                    return View("IndustryType", model);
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

        /// <summary>
        /// Loads every IndustryTypes row, Id and IndType only, into IndustryTypeModelList. The
        /// passed model is changed in place and returned.
        /// </summary>
        private IndustryTypeViewModel BindIndustryTypeViewModel(IndustryTypeViewModel model)
        {
            try
            {
                model.IndustryTypeModelList = context
                    .IndustryTypes
                    .Select(tbl => new IndustryTypeModel()
                    {
                        
                        Id = tbl.Id,
                        IndType = tbl.IndType,
                        
                    }).ToList();

                return model;
            }
            catch (Exception ex)
            {
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                 MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }

        #endregion

    }
}

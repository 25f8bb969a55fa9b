/*
 * Admin screens for SKUs and warehouses, a bank list page, and a unit-of-measure delete helper,
 * all backed by the shared `context`. Each public action first calls SetDefaultInfo and then
 * GetPageAccess with its page name, and redirects to AccessDenied when that check fails. GET
 * actions build a view model through a Bind method that loads the lookup lists. Edit actions first
 * load one record through a Pop method and then bind the lists, rendering the same view so the
 * form posts back as an update. POST actions pick a path from which submit value arrived (reset,
 * update, or otherwise create), and delete actions look for referencing rows before calling a
 * private delete helper whose errors are rethrown with context joined by "@~@".
 */
using System;
using System.Collections.Generic;
using System.Data;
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
        // Delete
        void UOMDelete(string id)
        {
            // A missing id is a no-op: SaveChanges runs only when a matching row was found and
            // removed.
            try
            {
                var entity = context.Uoms.SingleOrDefault(d => d.Id == id);
                if (entity != null) { context.Uoms.Remove(entity); context.SaveChanges(); }
            }
            catch (Exception e)
            {
                // The rethrown message is the original message followed by actionType, actionName,
                // controllerName and this method's name, each joined by "@~@"; the original
                // exception is kept as the inner exception.
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, e);
            }
        }
        /// <summary>
        /// GET for the SKU page: an empty form plus the list of active SKUs, or a redirect when the
        /// page check fails.
        /// </summary>
        public ActionResult SKU()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("SKU", this.cUserId) == true)
                {
                    SKUViewModel model = new SKUViewModel();
                    // BindSKUViewModel fills the list onto the same instance and returns it, so
                    // the reassignment keeps the empty form.
                    model = BindSKUViewModel(model);
                    return View("SKU", model);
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
        /// Loads only rows with Status "1", projected to Id and SKUNo; the form part of the model
        /// is left as passed in.
        /// </summary>
        private SKUViewModel BindSKUViewModel(SKUViewModel model)
        {
            try
            {
                model.SKUModelList = context.SKUs.Where(tbl => tbl.Status == "1").Select(tbl => new SKUModel { Id = tbl.Id, SKUNo = tbl.SKUNo }).ToList();
                return model;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// The posted form reaches one of three paths: a non-empty reset value clears the form, a
        /// non-empty update value edits an existing row, and anything else creates a new SKU.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> SKU(SKUViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("SKU", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Reset is tested first, so it wins when both reset and update arrive.
                if (!string.IsNullOrEmpty(reset))
                {
                    // Clearing ModelState stops the view from refilling the inputs with the posted
                    // values after the model is replaced.
                    ModelState.Clear();
                    model = new SKUViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // A null Id becomes "", which matches no row, so the request ends in the
                        // "Bad Request" branch.
                        string cId = (model.SKUModels.Id ?? "").Trim();
                        var vformatDuplicate = context.SKUs.Where(d => d.Id == cId).FirstOrDefault();
                        if (vformatDuplicate != null)
                        {
                            // Only SKUNo and the modified stamp change; Status and the created
                            // stamp stay. Example: " ab12 " is stored as "AB12".
                            vformatDuplicate.SKUNo = (model.SKUModels.SKUNo ?? "").Trim().ToUpper();
                            vformatDuplicate.SysModified = this.localDateTime; vformatDuplicate.SysModifier = this.cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "SKU has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // Whether or not the row was found, the form is reset to an empty model.
                        ModelState.Clear();
                        model = new SKUViewModel();
                    }
                    else
                    {
                        // Each field-level error message is added again under the empty key so it
                        // also appears in a model-level summary.
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in allErrors) { ModelState.AddModelError("", error); }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // The duplicate check and the insert share one transaction; leaving the
                        // using block without Commit rolls the transaction back.
                        using (transaction = context.Database.BeginTransaction())
                        {
                            // The check compares the trimmed text as typed, while new rows are
                            // stored upper-cased, so whether "ab12" finds an existing "AB12"
                            // depends on the database's string comparison; appending "" turns a
                            // null SKUNo into "".
                            var dDuplicate = context.SKUs.Where(d => d.SKUNo == (model.SKUModels.SKUNo + "").Trim()).ToList();
                            if (dDuplicate.Count == 0)
                            {
                                // New SKUs start active (Status "1") with created and modified
                                // stamps set to the same time and user.
                                SKU entity = new SKU { SKUNo = (model.SKUModels.SKUNo ?? "").Trim().ToUpper(), Status = "1", SysCreated = this.localDateTime, SysCreator = this.cUserId, SysModified = this.localDateTime, SysModifier = this.cUserId };
                                context.SKUs.Add(entity);
                                await context.SaveChangesAsync();
                                ModelState.Clear();
                                ViewBag.SucMsg = "SKU has been created successfully.";
                                model = new SKUViewModel();
                                // Commit comes after SaveChangesAsync, so the insert becomes
                                // permanent only once the save has succeeded.
                                transaction.Commit();
                            }
                            else
                            {
                                // On a duplicate the posted model is kept, so the user sees their
                                // entry alongside the error.
                                ViewBag.ErrMsg = "SKU already exist!";
                            }
                        }
                    }
                    else
                    {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in allErrors) { ModelState.AddModelError("", error); }
                    }
                }
                // The list is rebound on every path, because the model may have been replaced by a
                // new, empty one above.
                model = BindSKUViewModel(model);
                return View("SKU", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Edit loads one SKU into the form and renders the SKU view, so the same form then posts
        /// back with the update button.
        /// </summary>
        public ActionResult EditSKU(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("SKU", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                SKUViewModel model = new SKUViewModel();
                // The freshly built model is discarded; PopSKUModels returns its own instance.
                model = PopSKUModels(id);
                model = BindSKUViewModel(model);
                return View("SKU", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private SKUViewModel PopSKUModels(string id)
        {
            try
            {
                SKUViewModel model = new SKUViewModel();
                // Only an active row is returned; an unknown or inactive id leaves SKUModels null.
                model.SKUModels = context.SKUs.Where(tbl => tbl.Id == id && tbl.Status == "1").Select(tbl => new SKUModel { Id = tbl.Id, SKUNo = tbl.SKUNo }).FirstOrDefault();
                return model;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, e);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteSKU(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("SKU", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Deletion is blocked when any purchase order row has SKUNo equal to the posted
                // id.
                var vProduct = context.PurOrds.Where(d => d.SKUNo == id).FirstOrDefault();
                if (vProduct == null)
                {
                    // SKUDelete removes by Id; the outcome message goes into TempData because the
                    // action ends in a redirect, and TempData survives into the next request.
                    SKUDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is using in product.";
                }
                return RedirectToAction("SKU");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Delete
        void SKUDelete(string id)
        {
            try
            {
                // SingleOrDefault throws when more than one row matches, and that exception is
                // wrapped like any other.
                var entity = context.SKUs.SingleOrDefault(d => d.Id == id);
                if (entity != null) { context.SKUs.Remove(entity); context.SaveChanges(); }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, e);
            }
        }
        /// <summary>
        /// GET for the warehouse page; after binding, the code field is prefilled with the value
        /// stored under WOSetting's group and name.
        /// </summary>
        public ActionResult Warehouse()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("Warehouse", this.cUserId) == true)
                {
                    WarehouseViewModel model = new WarehouseViewModel();
                    model = BindWarehouseViewModel(model);
                    string SetVal = GetSettingValue(WOSetting.SetGrp, WOSetting.SetName);
                    model.WarehouseModels.WarehouseCode = SetVal;
                    return View("Warehouse", model);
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

        private WarehouseViewModel BindWarehouseViewModel(WarehouseViewModel model)
        {
            try
            {
                // Active warehouses (Status "1"), ordered by WarehouseCode, with every displayed
                // column copied into WarehouseModel.
                model.WarehouseModelList = context.Warehouses.Where(tbl => tbl.Status == "1").OrderBy(tbl => tbl.WarehouseCode).Select(tbl => new WarehouseModel
                {
                    Id = tbl.Id,
                    WarehouseCode = tbl.WarehouseCode,
                    WarehouseName = tbl.WarehouseName,
                    Incharge = tbl.Incharge,
                    Contact1 = tbl.Contact1,
                    Contact2 = tbl.Contact2,
                    AddressLine1 = tbl.AddressLine1,
                    AddressLine2 = tbl.AddressLine2,
                    Landmark = tbl.Landmark,
                    City = tbl.City,
                    State = tbl.State,
                    Country = tbl.Country,
                    Pincode = tbl.Pincode,
                    Status = tbl.Status
                }).ToList();
                // The state and country dropdowns list only active rows, as Key = Id and Value =
                // Name pairs.
                model.StateModelList = context.States.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Name }).ToList();
                model.CountryModelList = context.Countries.Where(lst => lst.Status == "1").Select(lst => new KeysValuesModel { Key = lst.Id, Value = lst.Name }).ToList();
                return model;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Same reset, update and create flow as the SKU POST, with text normalisation and the
        /// stored-code setting added.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Warehouse(WarehouseViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Warehouse", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new WarehouseViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        string bId = (model.WarehouseModels.Id ?? "").Trim();
                        string vBank = textInfo.ToTitleCase((model.WarehouseModels.WarehouseName ?? "").Trim().ToLower());
                        var vformatDuplicate = context.Warehouses.Where(d => d.Id == bId).FirstOrDefault();
                        if (vformatDuplicate != null)
                        {
                            // The code is trimmed and upper-cased; State, Country, the contacts
                            // and Pincode are only trimmed, because they are stored as given.
                            vformatDuplicate.WarehouseCode = (model.WarehouseModels.WarehouseCode ?? "").Trim().ToUpper();
                            // ToLower comes before ToTitleCase because TextInfo.ToTitleCase leaves
                            // all-capital words unchanged: "NEW DELHI" would stay as it is, while
                            // "new delhi" becomes "New Delhi".
                            vformatDuplicate.WarehouseName = textInfo.ToTitleCase((model.WarehouseModels.WarehouseName ?? "").Trim().ToLower());
                            vformatDuplicate.Incharge = textInfo.ToTitleCase((model.WarehouseModels.Incharge ?? "").Trim().ToLower());
                            vformatDuplicate.Contact1 = (model.WarehouseModels.Contact1 ?? "").Trim();
                            vformatDuplicate.Contact2 = (model.WarehouseModels.Contact2 ?? "").Trim();
                            vformatDuplicate.AddressLine1 = textInfo.ToTitleCase((model.WarehouseModels.AddressLine1 ?? "").Trim().ToLower());
                            vformatDuplicate.AddressLine2 = textInfo.ToTitleCase((model.WarehouseModels.AddressLine2 ?? "").Trim().ToLower());
                            vformatDuplicate.City = textInfo.ToTitleCase((model.WarehouseModels.City ?? "").Trim().ToLower());
                            vformatDuplicate.State = (model.WarehouseModels.State ?? "").Trim();
                            vformatDuplicate.Country = (model.WarehouseModels.Country ?? "").Trim();
                            vformatDuplicate.Pincode = (model.WarehouseModels.Pincode ?? "").Trim();
                            vformatDuplicate.SysModified = this.localDateTime; vformatDuplicate.SysModifier = this.cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Warehouse has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        model = new WarehouseViewModel();
                    }
                    else
                    {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in allErrors) { ModelState.AddModelError("", error); }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        using (transaction = context.Database.BeginTransaction())
                        {
                            // Duplicates are detected by WarehouseCode only, so two warehouses may
                            // share a name.
                            var dDuplicate = context.Warehouses.Where(d => d.WarehouseCode == (model.WarehouseModels.WarehouseCode + "").Trim()).ToList();
                            if (dDuplicate.Count == 0)
                            {
                                string vBank = textInfo.ToTitleCase((model.WarehouseModels.WarehouseName ?? "").Trim().ToLower());
                                Warehouse entity = new Warehouse
                                {
                                    WarehouseCode = (model.WarehouseModels.WarehouseCode ?? "").Trim().ToUpper(),
                                    WarehouseName = textInfo.ToTitleCase((model.WarehouseModels.WarehouseName ?? "").Trim().ToLower()),
                                    Incharge = textInfo.ToTitleCase((model.WarehouseModels.Incharge ?? "").Trim().ToLower()),
                                    Contact1 = (model.WarehouseModels.Contact1 ?? "").Trim(),
                                    Contact2 = (model.WarehouseModels.Contact2 ?? "").Trim(),
                                    AddressLine1 = textInfo.ToTitleCase((model.WarehouseModels.AddressLine1 ?? "").Trim().ToLower()),
                                    AddressLine2 = textInfo.ToTitleCase((model.WarehouseModels.AddressLine2 ?? "").Trim().ToLower()),
                                    City = textInfo.ToTitleCase((model.WarehouseModels.City ?? "").Trim().ToLower()),
                                    State = (model.WarehouseModels.State ?? "").Trim(),
                                    Country = (model.WarehouseModels.Country ?? "").Trim(),
                                    Pincode = (model.WarehouseModels.Pincode ?? "").Trim(),
                                    Status = "1",
                                    SysCreated = this.localDateTime,
                                    SysCreator = this.cUserId,
                                    SysModified = this.localDateTime,
                                    SysModifier = this.cUserId
                                };
                                context.Warehouses.Add(entity);
                                await context.SaveChangesAsync();
                                ModelState.Clear();
                                ViewBag.SucMsg = "Warehouse has been created successfully.";
                                // After a successful insert, the new code is written to the
                                // WOSetting value that the page later uses to prefill the code
                                // field, before the transaction commits.
                                SetSettingValue(WOSetting.SetGrp, WOSetting.SetName, model.WarehouseModels.WarehouseCode);
                                model = new WarehouseViewModel();
                                transaction.Commit();
                            }
                            else
                            {
                                ViewBag.ErrMsg = "Warehouse Code already exist!";
                            }
                        }
                    }
                    else
                    {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in allErrors) { ModelState.AddModelError("", error); }
                    }
                }
                // The list is rebound on every path, because the model may have been replaced.
                model = BindWarehouseViewModel(model);
                string SetVal = GetSettingValue(WOSetting.SetGrp, WOSetting.SetName);
                // The code field is overwritten with the stored setting on every path, including
                // after a duplicate-code error, which replaces the value the user posted.
                model.WarehouseModels.WarehouseCode = SetVal;
                return View("Warehouse", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Unlike the GET page, no setting prefill happens here, so the form shows the record's own
        /// code.
        /// </summary>
        public ActionResult EditWarehouse(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Warehouse", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                WarehouseViewModel model = new WarehouseViewModel();
                model = PopWarehouseModels(id);
                model = BindWarehouseViewModel(model);
                return View("Warehouse", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private WarehouseViewModel PopWarehouseModels(string id)
        {
            try
            {
                WarehouseViewModel model = new WarehouseViewModel();
                // An unknown or inactive id leaves WarehouseModels null.
                model.WarehouseModels = context.Warehouses.Where(tbl => tbl.Id == id && tbl.Status == "1").Select(tbl => new WarehouseModel
                {
                    Id = tbl.Id,
                    WarehouseCode = tbl.WarehouseCode,
                    WarehouseName = tbl.WarehouseName,
                    Incharge = tbl.Incharge,
                    Contact1 = tbl.Contact1,
                    Contact2 = tbl.Contact2,
                    AddressLine1 = tbl.AddressLine1,
                    AddressLine2 = tbl.AddressLine2,
                    Landmark = tbl.Landmark,
                    City = tbl.City,
                    State = tbl.State,
                    Country = tbl.Country,
                    Pincode = tbl.Pincode,
                    Status = tbl.Status
                }).FirstOrDefault();
                return model;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, e);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteWarehouse(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Warehouse", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // The posted id is a warehouse code: it is mapped to the row Id, and that Id is
                // compared with VendorInfos.WarehouseCode to find linked records.
                string whId = context.Warehouses.Where(d => d.WarehouseCode == id).Select(d => d.Id).FirstOrDefault();
                var vGuest = context.VendorInfos.Where(d => d.WarehouseCode == whId).ToList();
                if (vGuest.Count == 0)
                {
                    // WarehouseDelete is given the code, not the Id, and deletes by WarehouseCode.
                    WarehouseDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record linked with Guest.";
                }
                return RedirectToAction("Warehouse");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Delete
        void WarehouseDelete(string id)
        {
            try
            {
                // Matching is on WarehouseCode; two rows with the same code make SingleOrDefault
                // throw, and the exception is wrapped.
                var entity = context.Warehouses.SingleOrDefault(d => d.WarehouseCode == id);
                if (entity != null) { context.Warehouses.Remove(entity); context.SaveChanges(); }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, e);
            }
        }
        /// <summary>
        /// GET for the bank page: the bank list, or a redirect when the page check fails.
        /// </summary>
        public ActionResult Bank()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("Bank", this.cUserId) == true)
                {
                    BankViewModel model = new BankViewModel();
                    model = BindBankViewModel(model);
                    return View("Bank", model);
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
        private BankViewModel BindBankViewModel(BankViewModel model)
        {
            try
            {
                // Every bank row is listed, with no status filter or ordering, unlike the SKU and
                // warehouse lists.
                model.BankModelList = context.Banks.Select(tbl => new BankModel { Id = tbl.Id, Name = tbl.Name }).ToList();
                return model;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, e);
            }
        }
    }
}

/*
 * Continues the partial AdminController with the product category POST, edit and delete actions,
 * the full seller panel usage screen, and the entry point of the state screen. The category and
 * seller panel usage screens follow one path: SetDefaultInfo, a page access check, then reset,
 * update or create chosen by the posted button, and finally a rebind of the table list. Edit
 * actions load one Status "1" row into the shared view, and Delete actions first look for
 * referencing rows. Category creation runs in a transaction and records the new code in a setting,
 * which both category actions read back into the Code field.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.Entity;
using System.Security.Cryptography;
using System.Security.Principal;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using System.Data.Entity.Migrations;
#endregion

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region ProductCategory
        /// <summary>
        /// Reset is checked before update, and a request with neither value creates a new category.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ProductCategory(ProductCategoryViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ProductCategory", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new ProductCategoryViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // A null id is coalesced to "" before Trim; the lookup below matches on Id
                        // only, without the Status filter used when loading for edit.
                        string cId = (model.ProductCategoryModels.Id ?? "").Trim();
                        var f = context.ProductCategorys.Where(d => d.Id == cId).FirstOrDefault();
                        if (f != null)
                        {
                            // Code is stored trimmed and upper-cased, but Description only
                            // trimmed, e.g. " ab1 " and " Bolts " become "AB1" and "Bolts"; the
                            // list still shows both upper-cased because
                            // BindProductCategoryViewModel converts them when reading.
                            f.Code = (model.ProductCategoryModels.Code ?? "").Trim().ToUpper();
                            f.Description = (model.ProductCategoryModels.Description ?? "").Trim();
                            f.SysModified = localDateTime;
                            f.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "ProductCategory has been updated successfully.";
                        }
                        else {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // Runs for both found and not-found ids, after which the model is replaced
                        // with an empty one.
                        ModelState.Clear();
                        model = new ProductCategoryViewModel();
                    }
                    else
                    {
                        // Copies each message under the empty model-level key so that summaries of
                        // model-level errors show them as well.
                        var allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x=>x.ErrorMessage).ToList();
                        foreach (var error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // The transaction is stored in the controller's transaction field rather
                        // than a local. Leaving the using block without Commit, as the duplicate
                        // branch or an exception does, disposes it uncommitted, so the insert is
                        // rolled back.
                        using (transaction = context.Database.BeginTransaction())
                        {
                            // (x + "") guards against a null code before Trim, and this check runs
                            // inside the transaction, before the insert.
                            var list = context.ProductCategorys.Where(d => d.Code == (model.ProductCategoryModels.Code + "").Trim()).ToList();
                            if (list.Count == 0)
                            {
                                var ProductCategory = new ProductCategory();
                                ProductCategory.Code = (model.ProductCategoryModels.Code ?? "").Trim().ToUpper();
                                ProductCategory.Description = (model.ProductCategoryModels.Description ?? "").Trim();
                                // Status "1" is the value PopProductCategoryModels filters on, so
                                // a new category is editable straight away.
                                ProductCategory.Status = "1";
                                ProductCategory.SysCreated = localDateTime;
                                ProductCategory.SysCreator = cUserId;
                                ProductCategory.SysModified = localDateTime;
                                ProductCategory.SysModifier = cUserId;
                                context.ProductCategorys.Add(ProductCategory);
                                // The row is saved here but becomes durable only with the Commit
                                // below, after the setting is written.
                                await context.SaveChangesAsync();
                                ModelState.Clear();
                                ViewBag.SucMsg = "ProductCategory has been created successfully.";
                                // Stores the code as posted, not the trimmed upper-case form saved
                                // on the row. It must run before the next line, which replaces
                                // model and its code.
                                SetSettingValue(IUSetting.SetGrp, IUSetting.SetName, model.ProductCategoryModels.Code);
                                model = new ProductCategoryViewModel();
                                // Commit is the last step, so an exception from SetSettingValue
                                // leaves the new category uncommitted.
                                transaction.Commit();
                            }
                            else
                            {
                                ViewBag.ErrMsg = "Product Category already exist!";
                            }
                        }
                    }
                    else
                    {
                        var allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // The list is rebound in every branch, and the model's Code is then set to the
                // stored setting value, whichever branch ran.
                model = BindProductCategoryViewModel(model);
                var cCode = GetSettingValue(IUSetting.SetGrp, IUSetting.SetName);
                // Relies on ProductCategoryModels being non-null; after reset or success the model
                // is a fresh instance, otherwise it is the posted one.
                model.ProductCategoryModels.Code = cCode;
                return View("ProductCategory", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Unlike the POST action, this does not overwrite Code with the setting, so the form shows
        /// the stored code of the row being edited; an unknown or inactive id leaves
        /// ProductCategoryModels null.
        /// </summary>
        public ActionResult EditProductCategory(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ProductCategory", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                ProductCategoryViewModel model = new ProductCategoryViewModel();
                model = PopProductCategoryModels(id);
                model = BindProductCategoryViewModel(model);
                return View("ProductCategory", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// viewModel is declared outside the try so the return after the catch compiles; the catch
        /// always throws, so that return is reached only on success.
        /// </summary>
        private ProductCategoryViewModel PopProductCategoryModels(string id)
        {
            ProductCategoryViewModel viewModel;
            try
            {
                viewModel = new ProductCategoryViewModel();
                // Loads Code and Description as stored, without the upper-casing the list applies.
                viewModel.ProductCategoryModels = context.ProductCategorys.Where(tbl => tbl.Id == id && tbl.Status == "1").Select(tbl => new ProductCategoryModel { Id = tbl.Id, Code = tbl.Code, Description = tbl.Description }).FirstOrDefault();

            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
            return viewModel;
        }
        /// <summary>
        /// A category stays while any PurOrds row carries its id in PrdCtgryId. The outcome message
        /// travels in TempData because the action redirects.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteProductCategory(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ProductCategory", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Fetches all referencing rows only to test the count.
                var list = context.PurOrds.Where(d => d.PrdCtgryId == id).ToList();
                if (list.Count == 0)
                {
                    ProductCategoryDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("ProductCategory");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private void ProductCategoryDelete(string id)
        {
            try
            {
                // SingleOrDefault throws when more than one row has this id. With no row nothing
                // is removed, yet the caller still reports success.
                var prodemo = context.ProductCategorys.SingleOrDefault(d => d.Id == id);
                if (prodemo != null)
                {
                    context.ProductCategorys.Remove(prodemo);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        #endregion

        #region SellerPanelUsage
        /// <summary>
        /// First load of the seller panel usage screen: it checks access key "SellerPanelUsage" and
        /// shows an empty form above the full list.
        /// </summary>
        public ActionResult SellerPanelUsage()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("SellerPanelUsage", cUserId))
                {
                    SellerPanelUsageViewModel model = new SellerPanelUsageViewModel();
                    model = BindSellerPanelUsageViewModel(model);
                    return View("SellerPanelUsage", model);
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
        private SellerPanelUsageViewModel BindSellerPanelUsageViewModel(SellerPanelUsageViewModel model)
        {
            try
            {
                // Projects every row, whatever its Status, keeping only Id and SlrPnlUsage.
                model.SellerPanelUsageModelList = context.SellerPanelUsages.Select(tbl => new SellerPanelUsageModel { Id = tbl.Id, SlrPnlUsage = tbl.SlrPnlUsage }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        /// <summary>
        /// Same three-way flow as the category POST, but creation uses no transaction and no
        /// setting.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> SellerPanelUsage(SellerPanelUsageViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("SellerPanelUsage", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new SellerPanelUsageViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // The update lookup uses only the trimmed posted Id; an id with no
                        // matching row ends in the Bad Request branch.
                        string cId = (model.SellerPanelUsageModels.Id ?? "").Trim();
                        var f = context.SellerPanelUsages.Where(d => d.Id == cId).FirstOrDefault();
                        if (f != null)
                        {
                            // Stored trimmed and upper-cased, matching what the create branch
                            // writes.
                            f.SlrPnlUsage = (model.SellerPanelUsageModels.SlrPnlUsage ?? "").Trim().ToUpper();
                            f.SysModified = localDateTime;
                            f.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "SellerPanelUsage has been updated successfully.";
                        }
                        else {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        model = new SellerPanelUsageViewModel();
                    }
                    else
                    {
                        var allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x=>x.ErrorMessage).ToList();
                        foreach (var error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // (x + "") makes a null entry "" before Trim. Any row with the same text
                        // blocks the insert and leaves the posted value in the form, since
                        // ModelState is cleared only on success.
                        var list = context.SellerPanelUsages.Where(d => d.SlrPnlUsage == (model.SellerPanelUsageModels.SlrPnlUsage + "").Trim()).ToList();
                        if (list.Count == 0)
                        {
                            var SellerPanelUsage = new SellerPanelUsage();
                            SellerPanelUsage.SlrPnlUsage = (model.SellerPanelUsageModels.SlrPnlUsage ?? "").Trim().ToUpper();
                            // Status "1" lets PopSellerPanelUsageModels load the new row for
                            // editing.
                            SellerPanelUsage.Status = "1";
                            SellerPanelUsage.SysCreated = localDateTime;
                            SellerPanelUsage.SysCreator = cUserId;
                            SellerPanelUsage.SysModified = localDateTime;
                            SellerPanelUsage.SysModifier = cUserId;
                            context.SellerPanelUsages.Add(SellerPanelUsage);
                            await context.SaveChangesAsync();
                            ModelState.Clear();
                            ViewBag.SucMsg = "SellerPanelUsage has been created successfully.";
                            model = new SellerPanelUsageViewModel();
                        }
                        else
                        {
                            ViewBag.ErrMsg = "Seller Panel Usage already exist!";
                        }
                    }
                    else
                    {
                        var allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // Rebinds from context.SellerPanelUsages after every branch, so the list includes
                // anything saved above.
                model = BindSellerPanelUsageViewModel(model);
                return View("SellerPanelUsage", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Loads one active row into the shared SellerPanelUsage view; if nothing matches,
        /// SellerPanelUsageModels is left null.
        /// </summary>
        public ActionResult EditSellerPanelUsage(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("SellerPanelUsage", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                SellerPanelUsageViewModel model = new SellerPanelUsageViewModel();
                model = PopSellerPanelUsageModels(id);
                model = BindSellerPanelUsageViewModel(model);
                return View("SellerPanelUsage", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same shape as PopProductCategoryModels: declared outside the try and filled from the
        /// first row with this Id and Status "1".
        /// </summary>
        private SellerPanelUsageViewModel PopSellerPanelUsageModels(string id)
        {
            SellerPanelUsageViewModel viewModel;
            try
            {
                viewModel = new SellerPanelUsageViewModel();
                viewModel.SellerPanelUsageModels = context.SellerPanelUsages.Where(tbl => tbl.Id == id && tbl.Status == "1").Select(tbl => new SellerPanelUsageModel { Id = tbl.Id, SlrPnlUsage = tbl.SlrPnlUsage }).FirstOrDefault();

            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
            return viewModel;
        }
        /// <summary>
        /// Deletion is blocked while any VendorInfos row names this id in its SellerPanelUsage
        /// column.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteSellerPanelUsage(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("SellerPanelUsage", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var list = context.VendorInfos.Where(d => d.SellerPanelUsage == id).ToList();
                if (list.Count == 0)
                {
                    SellerPanelUsageDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("SellerPanelUsage");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Missing rows are skipped. Failures, including more than one row with the id, are
        /// rethrown wrapped with the "@~@"-joined action context and this method's name.
        /// </summary>
        private void SellerPanelUsageDelete(string id)
        {
            try
            {
                var sellerpanelusage = context.SellerPanelUsages.SingleOrDefault(d => d.Id == id);
                if (sellerpanelusage != null)
                {
                    context.SellerPanelUsages.Remove(sellerpanelusage);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        #endregion

        #region State
        /// <summary>
        /// SetStateValue runs before BindStateViewModel, so for a non-blank id TempData["q"] is
        /// already set when the model is bound.
        /// </summary>
        public ActionResult State(string id)
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("State", cUserId))
                {
                    StateViewModel model = new StateViewModel();
                    SetStateValue(id);
                    model = BindStateViewModel(model,id);
                    return View("State", model);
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
        /// Only a non-blank id is stored; null, "" or whitespace leaves TempData["q"] as it was.
        /// </summary>
        private void SetStateValue(string id)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(id))
                {
                    // Builds a query-string pair, e.g. id "12" gives "id=12", which EncryptReqUrl
                    // then transforms before the result is kept in TempData["q"].
                    string finalUrl = "id=" + id;
                    finalUrl = finalUrl.EncryptReqUrl();
                    TempData["q"] = finalUrl;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
        #endregion
    }

}

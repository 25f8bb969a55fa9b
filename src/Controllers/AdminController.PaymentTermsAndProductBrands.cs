/*
 * Handles the admin screens for payment terms and product brands, plus the list binding and first
 * load of the product category screen, as part of the partial AdminController. Each screen follows
 * one path: a GET action builds a view model and binds the table list, and a POST action runs
 * SetDefaultInfo, checks page access, then picks reset, update or create by which button value was
 * posted. Edit actions load one active row into the same view, and Delete actions refuse removal
 * while another table still references the id. All actions share the controller's context, cUserId
 * and localDateTime. Private helpers wrap failures in a message joined with "@~@" and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using System.Security.Claims;
using System.Threading.Tasks;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Net.Mail;
using System.Net.Http;
using Newtonsoft.Json;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Handles all three buttons of the payment term form. Only the clicked button posts a
        /// non-empty value, and the order of the checks below means reset wins over update; a
        /// request with neither value is treated as create.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PaymentTerm(PaymentTermViewModel model,
                                          string update,
                                           string reset)
        {
            try
            {
                // Runs before the access check, since cUserId and localDateTime are read only
                // after this call.
                SetDefaultInfo();

                // The edit and delete actions check the same page key "PaymentTerm", so one grant
                // covers the whole screen.
                if (!GetPageAccess("PaymentTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }


                // Reset Button Click
                if (!string.IsNullOrEmpty(reset))
                {
                    // Clearing ModelState is what makes the form show empty; without it the HTML
                    // helpers would redisplay the posted values over the new empty model.
                    ModelState.Clear();
                    model = new PaymentTermViewModel();
                }
                // Update Button Click
                else if (!string.IsNullOrEmpty(update))
                {

                    if (ModelState.IsValid)
                    {

                        // A null id is coalesced to "" before Trim, so Trim never runs on null.
                        var cId = (model.PaymentTermModels.Id ?? "").Trim();

                        // Looks up by Id alone, without the Status "1" filter that
                        // PopPaymentTermModels applies.
                        var item = context.PaymentTerms.Where(d => d.Id == cId).FirstOrDefault();

                        if (item != null)
                        {
                            // Stored trimmed and upper-cased, e.g. " net 30 " becomes "NET 30";
                            // the create branch stores the same normalised form.
                            item.PymtTerm = (model.PaymentTermModels.PymtTerm ?? "").Trim().ToUpper();


                            // Only the modified stamp changes on update; SysCreated and SysCreator
                            // keep their creation values.
                            item.SysModified = localDateTime;
                            item.SysModifier = cUserId;

                            await context.SaveChangesAsync();

                            ViewBag.SucMsg = "PaymentTerm has been updated successfully.";

                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }

                        // Runs after both the found and the not-found outcomes, and the model is
                        // then replaced, so the form is rendered empty.
                        ModelState.Clear();

                        model = new PaymentTermViewModel();

                    }
                    else
                    {
                        // Each validation message is added again under the empty key, the
                        // model-level entry, so a summary that shows only model-level errors lists
                        // them too.
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors)
                            .Select(x => x.ErrorMessage).ToList();

                        foreach (string error in errorList)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // Submit Button Click
                else
                {
                    if (ModelState.IsValid)
                    {
                        // (x + "") turns a null term into "" before Trim, so the duplicate lookup
                        // never calls Trim on null.
                        var item = context.PaymentTerms.Where(d => d.PymtTerm == (model.PaymentTermModels.PymtTerm + "").Trim()).ToList();

                        // Any existing row with the same term blocks the insert; only the count is
                        // used.
                        if (item.Count == 0)
                        {
                            // New rows get Status "1", the value PopPaymentTermModels filters on,
                            // so a freshly created term can be opened for editing at once; the
                            // created and modified stamps start equal.
                            var addItem = new PaymentTerm
                            {
                                PymtTerm = (model.PaymentTermModels.PymtTerm ?? "").Trim().ToUpper(),
                                Status = "1",


                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId

                            };

                            context.PaymentTerms.Add(addItem);
                            await context.SaveChangesAsync();
                            // ModelState is cleared only on success, so after a duplicate the
                            // posted text stays in the form.
                            ModelState.Clear();

                            ViewBag.SucMsg = "PaymentTerm has been created successfully.";
                            model = new PaymentTermViewModel();

                        }
                        else
                        {
                            ViewBag.ErrMsg = "PaymentTerm already exist!";
                        }
                    }
                    else
                    {
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors)
                            .Select(x => x.ErrorMessage).ToList();

                        foreach (string error in errorList)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // Every branch reaches this call with the model it left behind: a fresh one after
                // reset or success, the posted one otherwise.
                model = BindPaymentTermViewModel(model);
                return View("PaymentTerm", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads one payment term into the same PaymentTerm view that handles creation, so edit and
        /// create share one page.
        /// </summary>
        public ActionResult EditPaymentTerm(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PaymentTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // This instance is replaced on the next line, because PopPaymentTermModels builds
                // its own view model.
                var model = new PaymentTermViewModel();

                model = PopPaymentTermModels(id);

                model = BindPaymentTermViewModel(model);

                return View("PaymentTerm", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Fills only the single-item part of the view model; it is null when no row has this Id
        /// with Status "1", e.g. an unknown or inactive id.
        /// </summary>
        private PaymentTermViewModel PopPaymentTermModels(string id)
        {
            try
            {
                var model = new PaymentTermViewModel();
                model.PaymentTermModels = context.PaymentTerms
                .Where(tbl => tbl.Id == id && tbl.Status == "1")
                .Select(tbl => new Models.PaymentTermModel
                {
                    Id = tbl.Id,
                    PymtTerm = tbl.PymtTerm,

                }).FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                // The wrapper message joins the original message, actionType, actionName,
                // controllerName and this method's name with "@~@", and keeps the original as the
                // inner exception.
                string err = ex.Message + "@~@"
                            + actionType + "@~@"
                            + actionName + "@~@"
                            + controllerName + "@~@"
                            + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(err, ex);
            }
        }

        /// <summary>
        /// Refuses deletion while any VendorInfos row stores this id in its PaymentTerms column;
        /// otherwise it removes the term. Either way it redirects back to the list.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeletePaymentTerm(string id)
        {
            try
            {
                SetDefaultInfo();

                if (!GetPageAccess("PaymentTerm", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // Loads every referencing vendor row only to count them; a single match is enough
                // to block the delete.
                var VendorInfo = context.VendorInfos.Where(d => d.PaymentTerms == id).ToList();

                if (VendorInfo.Count == 0)
                {
                    PaymentTermDelete(id);
                    // TempData carries the message because the result is a redirect, and TempData
                    // survives into the request that renders the list page.
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }



                return RedirectToAction("PaymentTerm");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// SingleOrDefault throws if more than one row shares the id. A missing row is skipped, and
        /// DeletePaymentTerm then still sets the success message.
        /// </summary>
        private void PaymentTermDelete(string id)
        {
            try
            {
                var model = context.PaymentTerms.SingleOrDefault(d => d.Id == id);
                if (model != null)
                {
                    context.PaymentTerms.Remove(model);
                    // Saves synchronously, unlike the async create and update paths.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string err = ex.Message + "@~@"
                            + actionType + "@~@"
                            + actionName + "@~@"
                            + controllerName + "@~@"
                            + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(err, ex);
            }
        }


        /// <summary>
        /// First load of the brand screen: it checks "ProductBrand" access, then shows an empty
        /// form above the bound brand list.
        /// </summary>
        public ActionResult ProductBrand()
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("ProductBrand", cUserId))
                {
                    var model = new ProductBrandViewModel();
                    model = BindProductBrandViewModel(model);
                    return View("ProductBrand", model);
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
        private ProductBrandViewModel BindProductBrandViewModel(ProductBrandViewModel model)
        {
            try
            {

                // Projects every brand row, whatever its Status, into the list, carrying only Id
                // and Name.
                model.ProductBrandModelList = context.ProductBrands
                .Select(tbl => new Models.ProductBrandModel
                {
                    Id = tbl.Id,
                    Name = tbl.Name,

                })
                .ToList();

                return model;
            }
            catch (Exception ex)
            {
                string err = ex.Message + "@~@"
                            + actionType + "@~@"
                            + actionName + "@~@"
                            + controllerName + "@~@"
                            + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(err, ex);
            }
        }


        /// <summary>
        /// Follows the same reset, update and create flow as the payment term POST, applied to
        /// brand names.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ProductBrand(ProductBrandViewModel model,
                                          string update,
                                           string reset)
        {
            try
            {
                SetDefaultInfo();

                if (!GetPageAccess("ProductBrand", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }


                // Reset Button Click
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new ProductBrandViewModel();
                }
                // Update Button Click
                else if (!string.IsNullOrEmpty(update))
                {

                    if (ModelState.IsValid)
                    {

                        var cId = (model.ProductBrandModels.Id ?? "").Trim();

                        // As with payment terms, this lookup ignores Status, unlike
                        // PopProductBrandModels.
                        var item = context.ProductBrands.Where(d => d.Id == cId).FirstOrDefault();

                        if (item != null)
                        {
                            // Brand names are stored trimmed and upper-cased, e.g. " blue line "
                            // becomes "BLUE LINE".
                            item.Name = (model.ProductBrandModels.Name ?? "").Trim().ToUpper();


                            item.SysModified = localDateTime;
                            item.SysModifier = cUserId;

                            await context.SaveChangesAsync();

                            ViewBag.SucMsg = "ProductBrand has been updated successfully.";

                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }

                        ModelState.Clear();

                        model = new ProductBrandViewModel();

                    }
                    else
                    {
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors)
                            .Select(x => x.ErrorMessage).ToList();

                        foreach (string error in errorList)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // Submit Button Click
                else
                {
                    if (ModelState.IsValid)
                    {
                        // Null names become "" via (x + "") before Trim; a non-empty match list
                        // means the name is taken.
                        var item = context.ProductBrands.Where(d => d.Name == (model.ProductBrandModels.Name + "").Trim()).ToList();

                        if (item.Count == 0)
                        {
                            // Status "1" matches the filter in PopProductBrandModels, so the new
                            // brand can be edited immediately.
                            var addItem = new ProductBrand
                            {
                                Name = (model.ProductBrandModels.Name ?? "").Trim().ToUpper(),
                                Status = "1",


                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId

                            };

                            context.ProductBrands.Add(addItem);
                            await context.SaveChangesAsync();
                            ModelState.Clear();

                            ViewBag.SucMsg = "ProductBrand has been created successfully.";
                            model = new ProductBrandViewModel();

                        }
                        else
                        {
                            ViewBag.ErrMsg = "ProductBrand already exist!";
                        }
                    }
                    else
                    {
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors)
                            .Select(x => x.ErrorMessage).ToList();

                        foreach (string error in errorList)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // Rebinds the list from context.ProductBrands after every branch, so the table
                // includes any name saved above.
                model = BindProductBrandViewModel(model);
                return View("ProductBrand", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens one brand in the shared ProductBrand view; an unknown or inactive id leaves
        /// ProductBrandModels null.
        /// </summary>
        public ActionResult EditProductBrand(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ProductBrand", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                var model = new ProductBrandViewModel();

                model = PopProductBrandModels(id);

                model = BindProductBrandViewModel(model);

                return View("ProductBrand", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Returns a new view model whose only filled part is the first active brand with this Id,
        /// or null when none matches.
        /// </summary>
        private ProductBrandViewModel PopProductBrandModels(string id)
        {
            try
            {
                var model = new ProductBrandViewModel();
                model.ProductBrandModels = context.ProductBrands
                .Where(tbl => tbl.Id == id && tbl.Status == "1")
                .Select(tbl => new Models.ProductBrandModel
                {
                    Id = tbl.Id,
                    Name = tbl.Name,

                }).FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                string err = ex.Message + "@~@"
                            + actionType + "@~@"
                            + actionName + "@~@"
                            + controllerName + "@~@"
                            + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(err, ex);
            }
        }

        /// <summary>
        /// Brand deletion is blocked by purchase orders: any PurOrds row whose BrandId equals this
        /// id keeps the brand. The local named VendorInfo holds those purchase order rows.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteProductBrand(string id)
        {
            try
            {
                SetDefaultInfo();

                if (!GetPageAccess("ProductBrand", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                var VendorInfo = context.PurOrds.Where(d => d.BrandId == id).ToList();

                if (VendorInfo.Count == 0)
                {
                    ProductBrandDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }



                return RedirectToAction("ProductBrand");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same shape as PaymentTermDelete: a missing row causes no change, and duplicate ids make
        /// SingleOrDefault throw, which is wrapped with the "@~@" context.
        /// </summary>
        private void ProductBrandDelete(string id)
        {
            try
            {
                var model = context.ProductBrands.SingleOrDefault(d => d.Id == id);
                if (model != null)
                {
                    context.ProductBrands.Remove(model);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string err = ex.Message + "@~@"
                            + actionType + "@~@"
                            + actionName + "@~@"
                            + controllerName + "@~@"
                            + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(err, ex);
            }
        }

        /// <summary>
        /// First load of the category screen: besides binding the list, it pre-fills the Code field
        /// from a stored setting.
        /// </summary>
        public ActionResult ProductCategory()
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("ProductCategory", cUserId))
                {
                    var model = new ProductCategoryViewModel();
                    model = BindProductCategoryViewModel(model);

                    // Reads the setting under IUSetting.SetGrp and IUSetting.SetName; the create
                    // path of the category POST writes the code posted with a successful create
                    // into this same setting.
                    var SetGroup = GetSettingValue(IUSetting.SetGrp, IUSetting.SetName);
                    // Assumes the new view model already has a non-null ProductCategoryModels,
                    // since the bind call above fills only the list.
                    model.ProductCategoryModels.Code = SetGroup;

                    return View("ProductCategory", model);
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
        /// Projects every category, whatever its Status, and upper-cases Code and Description only
        /// for display; the stored Description keeps the case it was saved with.
        /// </summary>
        private ProductCategoryViewModel BindProductCategoryViewModel(ProductCategoryViewModel model)
        {
            try
            {

                model.ProductCategoryModelList = context.ProductCategorys
                .Select(tbl => new Models.ProductCategoryModel
                {
                    Id = tbl.Id,
                    Code = tbl.Code.ToUpper(),
                    Description = tbl.Description.ToUpper()
                })
                .ToList();

                return model;
            }
            catch (Exception ex)
            {
                string err = ex.Message + "@~@"
                            + actionType + "@~@"
                            + actionName + "@~@"
                            + controllerName + "@~@"
                            + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(err, ex);
            }
        }

    }
}

/*
 * Serves the admin pages for a customer's contact people and for the product approval flow. A
 * contact form post is handled by one of three branches (reset, update or create), chosen by which
 * submit value arrived, and then the customer's contact list and company name are reloaded from
 * the database before the view is rendered. Edit and delete look up a contact by its string Id and
 * resolve the CustomerId that owns it. A delete is refused while any purchase order carries that
 * customer. AppSelProducts moves chosen products to Status "1" and, inside one transaction,
 * creates or tops up the vendor stock row with the same vendor code and SKU. The list pages read
 * products or stock through inner joins to the vendor, category, brand and UOM tables.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Security;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
    /// <summary>
    /// Fills the contact list with every contact whose CustomerId equals id. When that customer
    /// exists, it also copies the company name and id into CustomerModels. The code writes into
    /// model.CustomerModels without creating it, so the model passed in must already hold one.
    /// </summary>
    private CustomerContactDetailViewModel BindCustomerContactDetailViewModel(CustomerContactDetailViewModel model, int id)
    {
      try
      {
        model.CustomerContactDetailModelList = (from tbl in context.CustomerContactDetails
                                                where tbl.CustomerId == id
                                                select new CustomerContactDetailModel
                                                {
                                                  Id = tbl.Id,
                                                  Name = tbl.Name,
                                                  Email = tbl.Email,
                                                  MobileNo = tbl.MobileNo,
                                                  Department = tbl.Department,
                                                  Designation = tbl.Designation
                                                }).ToList();
        // Only CompanyName is projected. When no customer matches, the contact list is still set
        // but CustomerModels is left as it came in.
        var companyName = (from bil in context.Customers where bil.CustomerId == id select new { bil.CompanyName }).FirstOrDefault();
        if (companyName != null)
        {
          model.CustomerModels.CompanyName = companyName.CompanyName;
          model.CustomerModels.CustomerId = id;
        }

        return model;
      }
      catch (Exception ex)
      {
        // The new message joins the original message, action type, action name, controller name
        // and the current method's name, with "@~@" between each part.
        string msg = ex.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
        throw new Exception(msg, ex.InnerException);
      }
    }
        /// <summary>
        /// Handles every post of the contact form. A non-empty reset value clears the form.
        /// Otherwise a non-empty update value edits an existing contact. Otherwise a valid model is
        /// added as a new contact.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> CustomerContactDetail(CustomerContactDetailViewModel model, string update, string reset)
        {
            try
            {
                // The page access check runs before any branch, so a denied user is redirected and
                // nothing is read or saved.
                SetDefaultInfo();
                if (!GetPageAccess("CustomerContactDetail", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // The customer id is taken before any branch can replace model with an empty one,
                // so the rebind at the end still loads this same customer after a reset, update or
                // create.
                int id = model.CustomerModels.CustomerId;

                // The form posts only contact fields, so the validation entries for these customer
                // fields are dropped; otherwise their errors would make ModelState.IsValid false
                // on every post.
                ModelState.Remove("CustomerModels.CountryId");

                ModelState.Remove("CustomerModels.Region");
                ModelState.Remove("CustomerModels.State");
                ModelState.Remove("CustomerModels.GroupName");
                ModelState.Remove("CustomerModels.IndType");
                ModelState.Remove("CustomerModels.IndNature");
                ModelState.Remove("CustomerModels.CINNo");
                ModelState.Remove("CustomerModels.Turnover");


                // Reset is tested first, so when both reset and update values are posted, reset
                // wins.
                if (!String.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new CustomerContactDetailViewModel();
                }
                else if (!String.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // A null Id becomes an empty string, and the trimming keeps stray spaces
                        // from the form from breaking the match on the stored Id.
                        var cId =  (model.CustomerContactDetailModels.Id ?? "").Trim();

                        var vData = context.CustomerContactDetails.Where(d => d.Id == cId).FirstOrDefault();
                        if (vData != null)
                        {
                            // Each edited field is trimmed, and a null value is stored as an empty
                            // string.
                            vData.Name = (model.CustomerContactDetailModels.Name ?? "").Trim();
                            vData.Email = (model.CustomerContactDetailModels.Email ?? "").Trim();
                            vData.MobileNo = (model.CustomerContactDetailModels.MobileNo ?? "").Trim();
                            vData.Department = (model.CustomerContactDetailModels.Department ?? "").Trim();
                            vData.Designation = (model.CustomerContactDetailModels.Designation ?? "").Trim();

                            // The modified time and user are stamped only on the update path,
                            // before the single save.
                            vData.SysModified = localDateTime; vData.SysModifier = cUserId;
                            await context.SaveChangesAsync();

                            ViewBag.SucMsg = "Contact Detail has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // The state is cleared and the model rebuilt whether or not the contact
                        // was found, so the form comes back empty.
                        ModelState.Clear();
                        model = new CustomerContactDetailViewModel();
                    }
                    else
                    {
                        // Each field error is copied again under the empty key, the model-level
                        // key, so a summary of model-level errors also lists them.
                        var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var item in errors)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                }
                else if (ModelState.IsValid)
                {
                    // A new contact counts as a duplicate when a contact of the same customer
                    // already has this trimmed name. For example, a posted "Ravi " is checked as
                    // "Ravi". The + "" turns a null name into an empty string before Trim.
                    var isExist = context.CustomerContactDetails.Where(d => d.Name == (model.CustomerContactDetailModels.Name + "").Trim() && d.CustomerId == id).ToList();
                    if (isExist.Count == 0)
                    {

                        // Name, Email and MobileNo are stored exactly as posted, while Department
                        // and Designation are trimmed with null turned into an empty string.
                        // Created and modified stamps both take the current time and user.
                        var vData = new CustomerContactDetail()
                        {
                            CustomerId = model.CustomerModels.CustomerId,

                            Name = model.CustomerContactDetailModels.Name,
                            Email = model.CustomerContactDetailModels.Email,
                            MobileNo = model.CustomerContactDetailModels.MobileNo,
                            Department = (model.CustomerContactDetailModels.Department ?? "").Trim(),
                            Designation = (model.CustomerContactDetailModels.Designation ?? "").Trim(),

                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.CustomerContactDetails.Add(vData);
                        await context.SaveChangesAsync();

                        // MVC input helpers prefer posted values held in ModelState over the
                        // model, so clearing it lets the new empty model render blank inputs.
                        ModelState.Clear();

                        ViewBag.SucMsg = "Contact Detail has been created successfully.";
                        model = new CustomerContactDetailViewModel();
                    }
                    else
                    {
                        // On a duplicate the posted model is kept, so the form still shows what
                        // was typed.
                        ViewBag.ErrMsg = "Contact Detail already exist!";
                    }
                }
                else
                {
                    var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (var item in errors)
                    {
                        ModelState.AddModelError("", item);
                    }
                }

                // Every branch ends here, so the list of this customer's contacts is loaded fresh
                // after any change.
                model = BindCustomerContactDetailViewModel(model, id);

                SetCustomerContactDetailValue(id.ToString() ?? "");

                return View("CustomerContactDetail", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Opens the contact form for one contact: it loads the contact's fields, then finds the
        /// customer that owns the contact and adds that customer's company name and id.
        /// </summary>
        public ActionResult EditCustomerContactDetail(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CustomerContactDetail", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                CustomerContactDetailViewModel model = new CustomerContactDetailViewModel();
                // The empty model is replaced, and CustomerContactDetailModels is null when no
                // contact has this Id.
                model = PopCustomerContactDetailModels(id);

                // The owning customer is read from the contact row itself, not from the request.
                int cstId = context.CustomerContactDetails.Where(d => d.Id == id).FirstOrDefault().CustomerId;
                var companyName = (from bil in context.Customers where bil.CustomerId == cstId select new { bil.CompanyName }).FirstOrDefault();
                if (companyName != null)
                {
                    model.CustomerModels.CompanyName = companyName.CompanyName;
                    model.CustomerModels.CustomerId = cstId;
                }
                return View("CustomerContactDetail", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds a view model holding only the single contact with this Id. The contact list and
        /// customer fields are not filled here.
        /// </summary>
        private CustomerContactDetailViewModel PopCustomerContactDetailModels(string id)
        {
            try
            {
                CustomerContactDetailViewModel model = new CustomerContactDetailViewModel();
                
                // FirstOrDefault leaves CustomerContactDetailModels null when no row matches.
                model.CustomerContactDetailModels = context.CustomerContactDetails.Where(tbl => tbl.Id == id).Select(tbl => new CustomerContactDetailModel()
                {
                    Id = tbl.Id,
                    Name = tbl.Name,
                    Email = tbl.Email,
                    MobileNo = tbl.MobileNo,
                    Department = tbl.Department,
                    Designation = tbl.Designation
                }).FirstOrDefault();

                return model;
            }
            catch (Exception ex)
            {
                string msg = ex.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                // Uses the same "@~@" layout, and keeps the caught exception as the inner
                // exception.
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Deletes one contact unless its customer appears on a purchase order, then returns to
        /// that customer's contact page with a TempData message, which survives the redirect.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCustomerContactDetail(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CustomerContactDetail", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // CustomerId is selected before FirstOrDefault, so an unknown contact id gives the
                // int default 0, not null.
                int cstId = context.CustomerContactDetails.Where(d => d.Id == id).Select(d => d.CustomerId).FirstOrDefault();
                string cstNo = cstId.ToString();
                // PurOrds stores CustomerId as text, so the number is compared as a string; for
                // example, customer 42 is matched as "42". Any order for the customer blocks
                // deleting any of its contacts.
                var moduleUseCheck = context.PurOrds.Where(d => d.CustomerId == cstNo).ToList();
                if (moduleUseCheck.Count == 0)
                {
                    CustomerContactDetailDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }

                // The redirect carries the customer id as the route value id.
                return RedirectToAction("CustomerContactDetail", new { id = cstId.ToString() });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes the contact with this Id and saves at once. When no row matches it does nothing.
        /// SingleOrDefault throws when more than one row has the Id, and that exception is wrapped
        /// below.
        /// </summary>
        private void CustomerContactDetailDelete(string id)
        {
            try
            {
                var SingRow = context.CustomerContactDetails.SingleOrDefault(d => d.Id == id);
                if (SingRow != null)
                {
                    context.CustomerContactDetails.Remove(SingRow);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

    /// <summary>
    /// Renders the vendor stock page with a new, empty VendorStocksViewModel; no stock list is
    /// loaded in this action.
    /// </summary>
    public ActionResult VendorStocks()
    {
      try
      {
        SetDefaultInfo();

        VendorStocksViewModel model = new VendorStocksViewModel();

        return View("VendorStocks", model);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Shows the products already approved into stock.
    /// </summary>
    public ActionResult ApprovedProducts()
    {
            try
            {
                SetDefaultInfo();

                ProductsViewModel model = new ProductsViewModel();
                model = BindApprovedProductViewModel(model);

                return View("ApprovedProducts", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    /// <summary>
    /// Shows the products still waiting for approval, for selection and posting to AppSelProducts.
    /// </summary>
    public ActionResult ApproveProducts()
    {
            try
            {
                SetDefaultInfo();

                ProductsViewModel model = new ProductsViewModel();
                model = BindApproveProductsViewModel(model);

                return View("ApproveProducts", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Approves the posted products and returns JSON with isValid and message instead of a
        /// view, so a script can report the outcome.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult AppSelProducts(string prdIds)
        {
            try
            {
                SetDefaultInfo();

                // Count here counts the characters of the raw string. An empty string gets the
                // error reply, while "[]" passes, becomes an empty list, commits nothing and
                // returns isValid true.
                if (prdIds.Count() == 0)
                {
                    return Json(new { isValid = false, message = "Select atleast one employee collection." }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    // prdIds must be a JSON array of product id strings, such as ["P1","P7"].
                    var prdModels = JsonConvert.DeserializeObject<List<string>>(prdIds);

                    // All products in the request share one database transaction. If an exception
                    // leaves before Commit, disposing the transaction rolls back the saves made so
                    // far.
                    using (transaction = context.Database.BeginTransaction())
                    {
                        foreach (var id in prdModels)
                        {
                            // Single throws when no product has this id. The catch below then
                            // turns that into an isValid false reply with the exception's message.
                            var products = context.Products.Single(d => d.Id == id);
                            products.Status = "1";
                            context.SaveChanges();

                            var apPrd = context.Products.Where(d => d.Id == id).FirstOrDefault();

                            // A stock line is matched to the product by both SKU and VendorCode,
                            // so the same SKU from two vendors gives two stock lines.
                            var vsData = context.VendorStocks.Where(d => d.SKU == apPrd.SKU && d.VendorCode == apPrd.VendorCode).FirstOrDefault();
                            if (vsData == null)
                            {
                                // A product with no stock line yet gets a new one copied from it,
                                // already at Status "1".
                                var saveBilling = new VendorStock()
                                {
                                    VendorCode = apPrd.VendorCode,
                                    SKU = apPrd.SKU,
                                    Name = apPrd.Name,
                                    Description = apPrd.Description,
                                    Category = apPrd.Category,
                                    Brand = apPrd.Brand,
                                    UOM = apPrd.UOM,
                                    MRP = apPrd.MRP,
                                    TransferPrice = apPrd.TransferPrice,
                                    GST = apPrd.GST,
                                    HSN = apPrd.HSN,
                                    LeadTime = apPrd.LeadTime,
                                    Inventory = apPrd.Inventory,

                                    Status = "1",

                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                };
                                context.VendorStocks.Add(saveBilling);
                            }
                            else
                            {
                                // For an existing stock line, MRP and TransferPrice are replaced
                                // by the product's values, while inventory is added, not replaced.
                                vsData.MRP = apPrd.MRP;
                                vsData.TransferPrice = apPrd.TransferPrice;
                                // Both inventories are parsed with the invariant culture, with a
                                // blank value counted as 0. For example, stock "12.5" plus product
                                // "3" is stored as "15.5".
                                vsData.Inventory = (Convert.ToDouble(string.IsNullOrWhiteSpace(vsData.Inventory) ? "0" : vsData.Inventory, System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(string.IsNullOrWhiteSpace(apPrd.Inventory) ? "0" : apPrd.Inventory, System.Globalization.CultureInfo.InvariantCulture)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            context.SaveChanges();
                        }
                        // The commit runs only after every id has been processed, so the approvals
                        // take effect together.
                        transaction.Commit();
                    }
                    return Json(new { isValid = true, message = "" }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad JSON string, is reported in the reply instead of
                // being thrown.
                return Json(new { isValid = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Shows every product, whatever its Status.
        /// </summary>
        public ActionResult Products()
    {
            try
            {
                SetDefaultInfo();

                ProductsViewModel model = new ProductsViewModel();
                model = BindProductsViewModel(model);

                return View("Products", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private ProductsViewModel BindApprovedProductViewModel(ProductsViewModel model)
        {
            // Products approved into stock (Status "1").
            model.ProductModelList = GetProductModelList("1");
            return model;
        }

        private ProductsViewModel BindApproveProductsViewModel(ProductsViewModel model)
        {
            // Products read from a sheet and waiting for approval (Status "0").
            model.ProductModelList = GetProductModelList("0");
            return model;
        }

        private ProductsViewModel BindProductsViewModel(ProductsViewModel model)
        {
            // Every product, approved or waiting.
            model.ProductModelList = GetProductModelList(null);
            return model;
        }

        /// <summary>Products of the given Status (all when null) with their vendor, category, brand and UOM names, newest first.</summary>
        private List<ProductModel> GetProductModelList(string status)
        {
            try
            {
                // These are inner joins, so a product with no matching vendor, category, brand or
                // UOM row is left out of every list. A null status makes the first test true, so
                // no Status filter applies.
                return (from tbl in context.Products
                        join ven in context.VendorInfos on tbl.VendorCode equals ven.VendorCode
                        join ctg in context.ProductCategorys on tbl.Category equals ctg.Id
                        join brd in context.ProductBrands on tbl.Brand equals brd.Id
                        join uom in context.Uoms on tbl.UOM equals uom.Id
                        where status == null || tbl.Status == status
                        orderby tbl.SysCreated descending
                        select new ProductModel
                        {
                            Id = tbl.Id,
                            VendorCode = tbl.VendorCode,
                            CompanyName = ven.CompanyName,
                            SKU = tbl.SKU,
                            Name = tbl.Name,
                            Description = tbl.Description,
                            Category = ctg.Description,
                            Brand = brd.Name,
                            UOM = uom.UOM,
                            TransferPrice = tbl.TransferPrice,
                            MRP = tbl.MRP,
                            HSN = tbl.HSN,
                            GST = tbl.GST,
                            Inventory = tbl.Inventory,
                            LeadTime = tbl.LeadTime,
                            Status = tbl.Status,
                            SysCreated = tbl.SysCreated
                        }).ToList();
            }
            catch (Exception ex)
            {
                string msg = ex.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Loads vendor stock lines with their vendor, category, brand and UOM names, sorted by
        /// company name and then SKU. The inner joins drop stock lines with no matching lookup
        /// rows.
        /// </summary>
        private VendorStocksViewModel BindVendorStocksViewModel(VendorStocksViewModel model, string sku)
        {
            try
            {
                // The vendors' stock lines; a blank SKU lists them all.
                sku = (sku ?? "").Trim();
                // When the trimmed SKU is empty, each row's SKU is compared with itself, so no SKU
                // filter applies. Otherwise only the exact SKU matches.
                model.VendorStockModelList = (from tbl in context.VendorStocks
                                              join ven in context.VendorInfos on tbl.VendorCode equals ven.VendorCode
                                              join ctg in context.ProductCategorys on tbl.Category equals ctg.Id
                                              join brd in context.ProductBrands on tbl.Brand equals brd.Id
                                              join uom in context.Uoms on tbl.UOM equals uom.Id
                                              where tbl.SKU == (sku == "" ? tbl.SKU : sku)
                                              orderby ven.CompanyName, tbl.SKU
                                              select new VendorStockModel
                                              {
                                                  Id = tbl.Id,
                                                  VendorCode = tbl.VendorCode,
                                                  CompanyName = ven.CompanyName,
                                                  SKU = tbl.SKU,
                                                  Name = tbl.Name,
                                                  Description = tbl.Description,
                                                  Category = ctg.Description,
                                                  Brand = brd.Name,
                                                  UOM = uom.UOM,
                                                  TransferPrice = tbl.TransferPrice,
                                                  MRP = tbl.MRP,
                                                  HSN = tbl.HSN,
                                                  GST = tbl.GST,
                                                  Inventory = tbl.Inventory,
                                                  LeadTime = tbl.LeadTime,
                                                  Status = tbl.Status
                                              }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                string msg = ex.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

    /// <summary>
    /// Renders the ProductExcels view with the model that BindProductExcelsViewModel returns.
    /// </summary>
    public ActionResult ProductExcels()
    {
      try
      {
        SetDefaultInfo();

        ProductsViewModel model = new ProductsViewModel();
        model = BindProductExcelsViewModel(model);

        return View("ProductExcels", model);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    }
}

/*
 * Imports products from uploaded Excel sheets and maintains the unit-of-measure lookup for the
 * admin area. ProductExcels saves the upload and calls ReadExcel, which parses the sheet and
 * resolves category, brand and UOM for each row into the shared prdcol field. ProductExcels then
 * inserts those rows as products inside a database transaction, so ReadExcel must run before the
 * insert loop reads prdcol. The Uom actions list, create, edit and delete units, each checking
 * page access first. Every action ends by rebinding its view model from the database, so the lists
 * shown reflect what was just saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Models;
using System.Threading.Tasks;
using System.Web.UI;
using Vendor_Zenrino.Extensions;



namespace Vendor_Zenrino.Controllers
    {
    public partial class AdminController : Controller
        {
        /// <summary>
        /// Fills the vendor choices and the uploaded-excel list for the ProductExcels view and
        /// returns the same model instance. Only vendors that are both approved and active are
        /// offered. Only excel records with Status "1" are listed, each joined to its vendor for
        /// the contact person and upper-cased company name. A record whose vendor code matches no
        /// vendor drops out of the inner join.
        /// </summary>
        private ProductsViewModel BindProductExcelsViewModel(ProductsViewModel model)
            {
            try
                {
                model.VendorModelList = (from lst in context.VendorInfos
                                         where lst.Approved == true && lst.IsActive == true
                                         select new KeysValuesModel
                                             {
                                             Key = lst.VendorCode,
                                             Value = lst.CompanyName
                                             }).ToList();



                model.ProductExcelModelList = (from tbl in context.ProductExcels
                                               join ven in context.VendorInfos on tbl.VendorCode equals ven.VendorCode
                                               where tbl.Status == "1"
                                               select new ProductExcelModel
                                                   {
                                                   Id = tbl.Id,
                                                   VendorCode = tbl.VendorCode.ToUpper() + "",
                                                   VendorName = ven.ContactPerson,
                                                   Company = ven.CompanyName.ToUpper() + "",
                                                   PrdExcel = tbl.PrdExcel
                                                   }).ToList();
                return model;
                }
            catch (Exception Ex)
                {
                // On failure the message is rebuilt as the original text followed by the action
                // type, action name, controller name and this method's name, joined by "@~@", a
                // delimiter that lets the parts be separated again; the other private helpers use
                // the same pattern.
                string exMessage = Ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodInfo.GetCurrentMethod().Name;
                throw new Exception(exMessage, Ex.InnerException);
                }
            }
        /// <summary>
        /// Handles the upload form: it stores the file, reads its rows and inserts them as new
        /// products for the vendor chosen in the form. A reset button clears the form instead, and
        /// in every case the view is rebound and shown again.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async System.Threading.Tasks.Task<ActionResult> ProductExcels(ProductsViewModel model, string update, string reset)
            {
            try
                {
                SetDefaultInfo();
                string CombinedImageName = "";
                string CombinedFilePath = "";
                string strgcontent = Server.MapPath("~/Content/upload/adminexcel/");
                // The file comes from the form field named after the model property. A missing or
                // empty upload leaves CombinedImageName as "", and nothing is imported.
                var postedImage = Request.Files["ProductExcelModels.PrdExcel"];
                if (postedImage != null && postedImage.ContentLength > 0)
                    {
                    var fileName = Guid.NewGuid();
                    string postedExt = Path.GetExtension(postedImage.FileName).ToLower();
                    // Only .xls and .xlsx are saved, matched without regard to case because the
                    // extension was lower-cased. The file gets a new GUID name, so two uploads
                    // with the same original name do not collide. Files of other types are not
                    // saved and lead to no import.
                    if (postedExt == ".xls" || postedExt == ".xlsx")
                        {
                        CombinedImageName = fileName + postedExt;
                        postedImage.SaveAs(Path.Combine(strgcontent, CombinedImageName));
                        CombinedFilePath = strgcontent + CombinedImageName;
                        }
                    }
                // The GUID contains hyphens but no dots, so the split yields name and extension.
                // For example, "3f2b…9c1a.xlsx" gives ["3f2b…9c1a", "xlsx"] and fileExt "xlsx".
                // With no saved file, splitting "" gives [""] and fileExt stays "".
                String[] parts = CombinedImageName.Split('.');
                string fileCompleteName = "";
                string fileExt = "";
                fileCompleteName = parts[0];
                fileExt = parts.Length > 1 ? parts[1] : "";
                // Reset takes priority over the import, and the model and its validation state are
                // discarded. A file posted alongside it has already been saved to disk above.
                if (!String.IsNullOrEmpty(reset))
                    {
                    ModelState.Clear();
                    model = new ProductsViewModel();
                    }
                else
                    {
                    // The import runs only when the form validates and a spreadsheet was saved.
                    // Any row that ReadExcel cannot resolve throws before the transaction opens,
                    // so no products from that file are inserted.
                    if (ModelState.IsValid)
                        {
                        if (fileExt == "xls" || fileExt == "xlsx")
                            {
                            // Extracting the data from excel
                            dt = ReadExcel(CombinedFilePath, fileExt);
                            var VendorCode = model.ProductExcelModels.VendorCode;

                            // The transaction is held in a field and disposed by the using block.
                            // If SaveChangesAsync throws, Commit is never reached and the inserts
                            // are rolled back on dispose.
                            using (transaction = context.Database.BeginTransaction())
                                {
                                List<Product> insertToTable = new List<Product>();
                                #region // Database transaction
                                #region // Inserting product
                                // prdcol was filled by ReadExcel just above, and each entry
                                // becomes one Product. Each is pending with Status "0" and is
                                // stamped with the current user and local time as both creation
                                // and modification.
                                foreach (ProductModel prd in prdcol)
                                    {

                                    // Category, brand and UOM are looked up again by the Ids that
                                    // ReadExcel already resolved, which costs one query each per
                                    // row.
                                    Product _productModel = new Product
                                        {
                                        VendorCode = VendorCode,
                                        SKU = prd.SKU,
                                        Name = prd.Name,
                                        Description = prd.Description,
                                        Category = context.ProductCategorys.Where(d => d.Id == prd.Category).FirstOrDefault().Id,
                                        Brand = context.ProductBrands.Where(d => d.Id == prd.Brand).FirstOrDefault().Id,
                                        UOM = context.Uoms.Where(d => d.Id == prd.UOM).FirstOrDefault().Id,
                                        MRP = prd.MRP,
                                        TransferPrice = prd.TransferPrice,
                                        GST = prd.GST,
                                        HSN = prd.HSN, 
                                        LeadTime=prd.LeadTime,
                                        Inventory=prd.Inventory,
                                        Status = "0",
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                        };
                                    insertToTable.Add(_productModel);

                                    }

                                // All rows are added and saved in one SaveChangesAsync call, so
                                // either the whole sheet is stored or, on failure, none of it.
                                context.Products.AddRange(insertToTable);
                                await context.SaveChangesAsync();
                                ModelState.Clear();
                                ViewBag.SucMsg = "Product has been added successfully.";
                                model = new ProductsViewModel();
                                transaction.Commit();
                                #endregion
                                #endregion           
                                }
                            }
                        }
                    else
                        {
                        // Each field error is copied under the empty key, the model-level entry,
                        // so a validation summary limited to model errors lists them too.
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors)
                                    .Select(x => x.ErrorMessage)
                                    .ToList();
                        foreach (string error in allErrors)
                            {
                            ModelState.AddModelError("", error);
                            }
                        }
                    }
                model = BindProductExcelsViewModel(model);
                return View("ProductExcels", model);
                }
            catch (Exception Ex)
                {
                throw Ex;
                }
            }
        /// <summary>
        /// Opens the saved spreadsheet, loads its first sheet into a DataTable and converts the
        /// rows into ProductModel entries in the shared prdcol field, which ProductExcels reads
        /// afterwards. It returns the table itself; fileExt plays no part in reading.
        /// </summary>
        private DataTable ReadExcel(string path, string fileExt)
            {
            try
                {
                // First sheet of the uploaded .xls/.xlsx (the format is found from the file), first
                // row as the header, cells by position. Each later row with
                // a SKU or a Name becomes a ProductModel in prdcol, by column position:
                // SKU, Name, Description, Category, Brand, UOM, MRP, TransferPrice, GST, HSN,
                // LeadTime, Inventory. Category, Brand and UOM may be given by Id or by their
                // description / name / UOM text; prdcol holds the Id.
                DataTable table;
                // The stream is opened read-only, and both stream and reader are disposed as soon
                // as the sheet has been copied into the table.
                using (FileStream stream = System.IO.File.Open(path, FileMode.Open, FileAccess.Read))
                using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                    {
                    table = ReadFirstSheet(reader);
                    }

                // The three lookup tables are loaded into memory once, so each row is matched
                // without further queries.
                var categories = context.ProductCategorys.Select(d => new { d.Id, d.Description }).ToList();
                var brands = context.ProductBrands.Select(d => new { d.Id, d.Name }).ToList();
                var uoms = context.Uoms.Select(d => new { d.Id, d.UOM }).ToList();
                // Reads a cell as trimmed text in invariant culture. A column index past the
                // sheet's last column yields "" rather than throwing, so shorter sheets leave
                // trailing fields empty.
                Func<DataRow, int, string> cellText = (r, i) => i < table.Columns.Count ? Convert.ToString(r[i], System.Globalization.CultureInfo.InvariantCulture).Trim() : "";
                // Empty text becomes 0. Other text is parsed with "." as the decimal separator, so
                // "18" gives 18.0 and "2499.50" gives 2499.5, and non-numeric text throws.
                Func<string, double> toDouble = s => s == "" ? 0 : Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture);

                prdcol = new List<ProductModel>();
                for (int r = 0; r < table.Rows.Count; r++)
                    {
                    DataRow dr = table.Rows[r];
                    string SKU = cellText(dr, 0);
                    string Name = cellText(dr, 1);
                    // Rows with neither SKU nor Name are skipped as blank, even if other cells
                    // hold values.
                    if (SKU == "" && Name == "")
                        {
                        continue;
                        }
                    string Category = cellText(dr, 3);
                    string Brand = cellText(dr, 4);
                    string UOM = cellText(dr, 5);
                    // Each lookup takes the first entry whose Id, or whose trimmed description,
                    // name or UOM text, equals the cell ignoring case. An empty cell therefore
                    // matches only an entry whose Id or text is also empty.
                    var ctg = categories.FirstOrDefault(d => string.Equals(d.Id, Category, StringComparison.OrdinalIgnoreCase) || string.Equals((d.Description ?? "").Trim(), Category, StringComparison.OrdinalIgnoreCase));
                    var brd = brands.FirstOrDefault(d => string.Equals(d.Id, Brand, StringComparison.OrdinalIgnoreCase) || string.Equals((d.Name ?? "").Trim(), Brand, StringComparison.OrdinalIgnoreCase));
                    var uom = uoms.FirstOrDefault(d => string.Equals(d.Id, UOM, StringComparison.OrdinalIgnoreCase) || string.Equals((d.UOM ?? "").Trim(), UOM, StringComparison.OrdinalIgnoreCase));
                    // One unresolved lookup aborts the whole file. The exception leaves prdcol
                    // partly filled, and ProductExcels never reaches its insert.
                    if (ctg == null || brd == null || uom == null)
                        {
                        // The reported row adds 2 to the zero-based index: one for the header row
                        // and one because spreadsheet numbering starts at 1. So r = 0 is reported
                        // as "Row 2".
                        throw new Exception("Row " + (r + 2).ToString() + ": category, brand or UOM not found.");
                        }
                    // LeadTime is optional, and an empty cell stays null. Otherwise the number is
                    // rounded to the nearest whole value, with Convert.ToInt32 rounding halves to
                    // the even neighbour: "7.6" gives 8, "7.5" gives 8 and "6.5" gives 6.
                    string LeadTime = cellText(dr, 10);
                    prdcol.Add(new ProductModel
                        {
                        SKU = SKU,
                        Name = Name,
                        Description = cellText(dr, 2),
                        Category = ctg.Id,
                        Brand = brd.Id,
                        UOM = uom.Id,
                        MRP = toDouble(cellText(dr, 6)),
                        TransferPrice = toDouble(cellText(dr, 7)),
                        GST = toDouble(cellText(dr, 8)),
                        HSN = cellText(dr, 9),
                        LeadTime = LeadTime == "" ? (int?)null : Convert.ToInt32(toDouble(LeadTime)),
                        Inventory = cellText(dr, 11)
                        });
                    }
                return table;
                }
            catch (Exception ex)
                {
                string exMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, ex);
                }
            }
        /// <summary>
        /// Rejects an uploaded excel record and shows the list again. Setting Status to "0" removes
        /// the record from that list, which holds only Status "1".
        /// </summary>
        public ActionResult RejectProductExcel(string id)
            {
            try
                {
                // The id argument carries both the record id and the rejection remark, joined by
                // "-#$". For example, "12-#$Wrong prices" yields id "12" and remark "Wrong
                // prices", and a remark that itself contains "-#$" is cut at that point.
                string[] Ids = id.Split(new string[] { "-#$" }, StringSplitOptions.None);
                id = Ids[0];
                String Remark = Ids[1];

                SetDefaultInfo();
                // Single throws when no record, or more than one, has this id.
                var type = context.ProductExcels.Single(d => d.Id == id);

                if (type != null)
                    {
                    type.Status = "0";
                    type.Remark = Remark;
                    }

                context.SaveChanges();

                ProductsViewModel model1 = new ProductsViewModel();
                model1 = BindProductExcelsViewModel(model1);
                return View("ProductExcels", model1);
                }
            catch (Exception Ex)
                {
                throw Ex;
                }
            }

        /// <summary>
        /// Shows the UOM page to users with access to it and redirects others to the access-denied
        /// page.
        /// </summary>
        public ActionResult Uom()
            {
            try
                {
                SetDefaultInfo();
                if (!GetPageAccess("Uom", cUserId))
                    {
                    return RedirectToAction("AccessDenied", "Admin");
                    }
                UomViewModel model = new UomViewModel();
                model = BindUomViewModel(model);
                return View("Uom", model);
                }
            catch (Exception Ex)
                {
                throw Ex;
                }
            }
        /// <summary>
        /// Lists only active units (Status "1") for the page's table. It returns the same model
        /// instance with its form values untouched.
        /// </summary>
        private UomViewModel BindUomViewModel(UomViewModel model)
            {
            try
                {
                model.UomModelList = (from tbl in context.Uoms
                                      where tbl.Status == "1"
                                      select new UomModel
                                          {
                                          Id = tbl.Id,
                                          UOM = tbl.UOM
                                          }).ToList();
                return model;
                }
            catch (Exception ex)
                {
                string exMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, ex);
                }
            }

        /// <summary>
        /// One form serves three actions, chosen by which submit button posted a value: reset
        /// clears the form, update edits the unit whose Id is in the form, and anything else
        /// creates a new unit.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async System.Threading.Tasks.Task<ActionResult> Uom(UomViewModel model, string update, string reset)
            {
            try
                {
                SetDefaultInfo();
                if (!GetPageAccess("Uom", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!String.IsNullOrEmpty(reset))
                    {
                    ModelState.Clear();
                    model = new UomViewModel();
                    }
                else if (!String.IsNullOrEmpty(update))
                    {
                    if (ModelState.IsValid)
                        {
                        // The Id is trimmed before the lookup, with null treated as "".
                        string UomId = (model.UomModels.Id ?? "").Trim();
                        var commonLookup = context.Uoms.Where(d => d.Id == UomId).FirstOrDefault();

                        if (commonLookup != null)
                            {
                            // Unit text is stored trimmed and upper-cased, so " kg " becomes "KG".
                            // Only the text and the modification stamps change, and Status is left
                            // as it is.
                            commonLookup.UOM = (model.UomModels.UOM ?? "").Trim().ToUpper();
                            commonLookup.SysModified = localDateTime;
                            commonLookup.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "UOM has been updated successfully.";
                            }
                        else
                            {
                            ModelState.AddModelError("", "Bad Request");
                            }
                        // After an update attempt the form is emptied, so the page returns to
                        // create mode.
                        ModelState.Clear();
                        model = new UomViewModel();
                        }
                    else
                        {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors)
                                    .Select(x => x.ErrorMessage)
                                    .ToList();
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
                        using (transaction = context.Database.BeginTransaction())
                            {
                            #region // Database transaction
                            #region // Checking for UOM already exist?
                            // The duplicate check compares stored units with the trimmed entry as
                            // typed, while the new row is saved upper-cased. Whether "kg" finds an
                            // existing "KG" therefore depends on the database's comparison rules.
                            var commonLookup = context.Uoms.Where(d => d.UOM == (model.UomModels.UOM + "").Trim()).ToList();

                            if (commonLookup.Count == 0)
                                {
                                // Status "1" makes the new unit appear at once in the list and in
                                // edit lookups.
                                Uom uom = new Uom
                                    {
                                    UOM = (model.UomModels.UOM ?? "").Trim().ToUpper(),
                                    Status = "1",
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                    };
                                context.Uoms.Add(uom);
                                await context.SaveChangesAsync();
                                ModelState.Clear();
                                ViewBag.SucMsg = "UOM has been created successfully.";
                                model = new UomViewModel();
                                // Commit runs only after a successful insert. On the duplicate
                                // branch the transaction is disposed without committing, which
                                // changes nothing because nothing was written.
                                transaction.Commit();
                                }
                            #endregion
                            else
                                {
                                ViewBag.ErrMsg = "UOM already exist!";
                                }
                            #endregion
                            }
                        }
                    else
                        {
                        List<string> allErrors = ModelState.Values.SelectMany(v => v.Errors)
                                    .Select(x => x.ErrorMessage)
                                    .ToList();
                        foreach (string error in allErrors)
                            {
                            ModelState.AddModelError("", error);
                            }
                        }
                    }
                model = BindUomViewModel(model);
                return View("Uom", model);
                }
            catch (Exception Ex)
                {
                throw Ex;
                }
            }

        /// <summary>
        /// Loads one active unit into the form for editing, with the full list shown below it.
        /// </summary>
        public ActionResult EditUom(string id)
            {
            try
                {
                SetDefaultInfo();
                if (!GetPageAccess("Uom", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                UomViewModel model = new UomViewModel();

                model = PopUomModels(id);
                model = BindUomViewModel(model);
                return View("Uom", model);
                }
            catch (Exception Ex)
                {
                throw Ex;
                }
            }
        /// <summary>
        /// Builds a fresh model whose form part holds the unit with this Id if it exists and is
        /// active. Otherwise UomModels is left null.
        /// </summary>
        private UomViewModel PopUomModels(string id)
            {
            try
                {
                UomViewModel model = new UomViewModel();
                model.UomModels = (from tbl in context.Uoms
                                   where tbl.Id == id && tbl.Status == "1"
                                   select new UomModel
                                       {
                                       Id = tbl.Id,
                                       UOM = tbl.UOM,
                                       }).FirstOrDefault();
                return model;
                }
            catch (Exception ex)
                {
                string exMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, ex);
                }
            }
        /// <summary>
        /// Deletes a unit only when no purchase order refers to it by UnitId. The outcome message
        /// is kept in TempData so it survives the redirect back to the Uom page.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteUom(string id)
            {
            try
                {
                SetDefaultInfo();
                if (!GetPageAccess("Uom", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Any matching order, counted after the orders are loaded, blocks the delete.
                var po = context.PurOrds.Where(d => d.UnitId == id).ToList();
                if (po.Count == 0)
                    {
                    UOMDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                    }
                else
                    {
                    TempData["ErrMsg"] = "You can't delete this record because this record is using in product.";
                    }
                return RedirectToAction("Uom");
                }
            catch (Exception Ex)
                {
                throw Ex;
                }
            }
        }
    }

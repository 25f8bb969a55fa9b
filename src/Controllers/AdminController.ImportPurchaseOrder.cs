/*
 * Imports purchase orders from an uploaded Excel workbook and serves the manual purchase order
 * entry page with its lookup data. The GET import action lists the current user's earlier uploads.
 * The POST action saves the upload under a GUID-based name, checks its extension and passes the
 * path to ImportPurchaseOrderExcel. That method turns each non-blank sheet row into a PurOrd,
 * resolving customer, user, category, brand, unit and SKU names to their ids. The parsed rows and
 * one ImportPurchaseOrder record for the file are then saved inside a database transaction.
 * GetPOId builds the next PO number within the current month, and three JSON actions return
 * customer details and addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.Entity;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Threading.Tasks;
using System.IO;
using System.Configuration;
using System.Data.OleDb;
using Vendor_Zenrino.Extensions;
using System.Data.SqlClient;
using iTextSharp.text.pdf;
using iTextSharp.text;
namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        public ActionResult ImportPurchaseOrder()
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PurchaseOrders", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                PurchaseOrderViewModel model = new PurchaseOrderViewModel();
                model = BindImportPurchaseOrderViewModel(model);
                return View("ImportPurchaseOrder", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private PurchaseOrderViewModel BindImportPurchaseOrderViewModel(PurchaseOrderViewModel model)
        {
            try
            {
                // The list is filtered by SysCreator, so each user sees only the files they
                // imported. Only Id and the stored file name are projected.
                model.ImportPurchaseOrderModelList = context.ImportPurchaseOrders.Where(tbl => tbl.SysCreator == cUserId).Select(tbl => new ImportPurchaseOrderModel()
                {
                    Id = tbl.Id,
                    PurchaseOrderExcel = tbl.PurchaseOrderExcel
                }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                // The original message and the action, controller and method names are joined with
                // "@~@", and the caught exception is kept as the inner one.
                string exMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exMessage, ex);
            }
        }
        [HttpPost, ValidateAntiForgeryToken]
        public async Task<ActionResult> ImportPurchaseOrder(PurchaseOrderViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PurchaseOrders", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                string newimgFileName = "";
                string fullFileName = "";
                // Server.MapPath turns this virtual folder under the web root into the disk path
                // the upload is written to.
                string spath = Server.MapPath("~/Content/upload/poexcel/");
                HttpPostedFileBase imgFile = Request.Files["ImportPurchaseOrderModels.PurchaseOrderExcel"];
                // With no file, or an empty one, newimgFileName and fullFileName stay empty. The
                // extension check then fails, so nothing is imported and no message is shown.
                if ((imgFile != null) && imgFile.ContentLength > 0)
                {
                    Guid g = Guid.NewGuid();
                    // The GUID keeps stored names distinct when several uploads share the same
                    // original file name.
                    newimgFileName = GetUploadFileName(g.ToString(), imgFile.FileName);
                    // The file is saved before the reset and validation checks, so it is written
                    // to disk on every post that carries a file, reset included.
                    imgFile.SaveAs(Path.Combine(spath, newimgFileName));
                    fullFileName = spath + newimgFileName;
                }
                // The extension is the text between the first and second dot. Example: "abc.xlsx"
                // splits into "abc" and "xlsx", giving "xlsx". A name with no dot gives an empty
                // extension, and "a.b.xlsx" gives "b".
                string[] AftrSplitFileName = newimgFileName.Split('.');
                string beforesplitfilename = AftrSplitFileName[0] ?? "";
                string aftersplitfilename = AftrSplitFileName.Length > 1 ? AftrSplitFileName[1] ?? "" : "";

                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new PurchaseOrderViewModel();
                }
                else if (ModelState.IsValid)
                {
                    // Only xls and xlsx pass, compared without regard to case. Any other extension
                    // falls through with no import and no message.
                    if (aftersplitfilename.Equals("xls", StringComparison.OrdinalIgnoreCase) || aftersplitfilename.Equals("xlsx", StringComparison.OrdinalIgnoreCase))
                    {
                        // The workbook is read and every lookup is done before the transaction
                        // opens. A row that fails to parse or resolve throws here, and nothing
                        // reaches the database.
                        model.PurOrdList = ImportPurchaseOrderExcel(fullFileName);
                        // transaction is a controller field, not a local. Disposing it at the end
                        // of the using block rolls back when Commit was not reached, so a failed
                        // save leaves neither the import record nor any order rows.
                        using (transaction = context.Database.BeginTransaction())
                        {
                            // One import record per uploaded file stores the saved name with
                            // Status "1". It is added in the same save as the order rows.
                            ImportPurchaseOrder objImport = new ImportPurchaseOrder()
                            {
                                PurchaseOrderExcel = newimgFileName,
                                Status = "1",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            context.ImportPurchaseOrders.Add(objImport);

                            List<PurOrd> purOrds = new List<PurOrd>();
                            foreach (PurOrd item in model.PurOrdList)
                            {
                                // Each parsed row is copied into a new entity, with audit fields
                                // filled from the current user and localDateTime. POAssignTo is
                                // left empty and Status is "I".
                                PurOrd purOrd = new PurOrd()
                                {
                                    CustomerId = item.CustomerId,
                                    CustomerBillAdd = item.CustomerBillAdd,
                                    CustomerShipAdd = item.CustomerShipAdd,
                                    POType = item.POType,
                                    PONumber = item.PONumber,
                                    OrderDate = item.OrderDate,
                                    ExpDlvDate = item.ExpDlvDate,
                                    POAssignTo = "",
                                    POCreatedBy = item.POCreatedBy,
                                    POSentBy = item.POSentBy,
                                    POId = item.POId,
                                    POPId = item.POPId,
                                    CstMtrlCode = item.CstMtrlCode,
                                    ProductId = item.ProductId,
                                    ModelNo = item.ModelNo,
                                    PrdCtgryId = item.PrdCtgryId,
                                    HSNCode = item.HSNCode,
                                    BrandId = item.BrandId,
                                    SKUNo = item.SKUNo,
                                    SpcRemark = item.SpcRemark,
                                    Quantity = item.Quantity,
                                    UnitId = item.UnitId,
                                    Price = item.Price,
                                    GST = item.GST,
                                    Discount = item.Discount,
                                    Notes = item.Notes,
                                    POFile = "Hi",
                                    Status = "I",
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                };
                                purOrds.Add(purOrd);
                            }
                            // AddRange queues all rows at once, and the single SaveChangesAsync
                            // below writes them together with the import record.
                            context.PurOrds.AddRange(purOrds);

                            await context.SaveChangesAsync();
                            // Clearing ModelState and replacing the model empties the form after a
                            // successful import. This happens before the commit.
                            ModelState.Clear();
                            ViewBag.SucMsg = "Purchase Order has been imported successfully.";
                            model = new PurchaseOrderViewModel();
                            transaction.Commit();
                        }
                    }
                }
                else
                {
                    // On an invalid post, every property error is copied under the empty key so a
                    // model-level summary lists it.
                    List<string> errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (string error in errors)
                    {
                        ModelState.AddModelError("", error);
                    }
                }
                // Every path ends here, so the user's import list is refreshed before the view
                // renders.
                model = BindImportPurchaseOrderViewModel(model);
                return View("ImportPurchaseOrder", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one unsaved PurOrd per sheet row whose first cell is non-blank, in sheet order.
        /// Any failed lookup, date parse or number conversion throws and stops the whole import.
        /// </summary>
        public List<PurOrd> ImportPurchaseOrderExcel(string spath)
        {
            List<PurOrd> purOrds = new List<PurOrd>();
            string zenrinoVendConSetting = ConfigurationManager.ConnectionStrings["ZenrinoVendConSetting"].ConnectionString;
            using (FileStream connection = System.IO.File.Open(spath, FileMode.Open, FileAccess.Read))
            {
                int POPIdcount = 1;

                // One PO number is taken for the whole file, so every row in the sheet shares the
                // same POId.
                var CurrentPOId = GetPOId().ToUpper();
                using (ExcelDataReader.IExcelDataReader dr = ExcelDataReader.ExcelReaderFactory.CreateReader(connection))
                {
                    // Only the first sheet is read; ReadFirstSheet returns it as a DataTable.
                    DataTable dt = ReadFirstSheet(dr);
                    // Cells are read by position, so columns 0 to 22 must follow exactly this
                    // order. A null cell becomes an empty string before trimming.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string SrNo = (dt.Rows[i][0]?.ToString() ?? "").Trim();
                        // A blank first column skips the row and does not advance POPIdcount, so
                        // blank rows leave no gaps in the line numbers.
                        if (SrNo != "")
                        {
                            string CustomerId = (dt.Rows[i][1]?.ToString() ?? "").Trim();
                            string CustomerBillAdd = (dt.Rows[i][2]?.ToString() ?? "").Trim();
                            string CustomerShipAdd = (dt.Rows[i][3]?.ToString() ?? "").Trim();
                            string POType = (dt.Rows[i][4]?.ToString() ?? "").Trim();
                            string PONumber = (dt.Rows[i][5]?.ToString() ?? "").Trim();
                            string ExtraInfo = (dt.Rows[i][6]?.ToString() ?? "").Trim();
                            string OrderDate = (dt.Rows[i][7]?.ToString() ?? "").Trim();
                            string ExpDlvDate = (dt.Rows[i][8]?.ToString() ?? "").Trim();
                            string CstMtrlCode = (dt.Rows[i][9]?.ToString() ?? "").Trim();
                            string SKUNo = (dt.Rows[i][10]?.ToString() ?? "").Trim();
                            string ProductId = (dt.Rows[i][11]?.ToString() ?? "").Trim();
                            string ModelNo = (dt.Rows[i][12]?.ToString() ?? "").Trim();
                            string Category = (dt.Rows[i][13]?.ToString() ?? "").Trim();
                            string Brand = (dt.Rows[i][14]?.ToString() ?? "").Trim();
                            string HSNCode = (dt.Rows[i][15]?.ToString() ?? "").Trim();
                            string Unit = (dt.Rows[i][16]?.ToString() ?? "").Trim();
                            string SpcRemark = (dt.Rows[i][17]?.ToString() ?? "").Trim();
                            string Quantity = (dt.Rows[i][18]?.ToString() ?? "").Trim();
                            string unitPrice = (dt.Rows[i][19]?.ToString() ?? "").Trim();
                            string GST = (dt.Rows[i][20]?.ToString() ?? "").Trim();
                            string Discount = (dt.Rows[i][21]?.ToString() ?? "").Trim();
                            string SentBy = (dt.Rows[i][22]?.ToString() ?? "").Trim();

                            // When the reader already returns a DateTime, the cell is used as it
                            // is. Otherwise the text must match dpDateFormat exactly or ParseExact
                            // throws.
                            DateTime q_date = dt.Rows[i][7] is DateTime ? (DateTime)dt.Rows[i][7] : DateTime.ParseExact(OrderDate, dpDateFormat, provider);
                            DateTime lc_date = dt.Rows[i][8] is DateTime ? (DateTime)dt.Rows[i][8] : DateTime.ParseExact(ExpDlvDate, dpDateFormat, provider);

                            // The sender name is matched against user profiles ignoring case, and
                            // the same id is stored as both creator and sender.
                            var user = context.UserProfiles.Where(d => d.Name.ToUpper() == SentBy.ToUpper()).FirstOrDefault().Id;
                            // The customer name in the sheet is replaced by its customer_id from
                            // maincontext, matched ignoring case.
                            CustomerId = maincontext.tbl_customer_master.Where(d => d.name.ToLower() == CustomerId.ToLower()).FirstOrDefault().customer_id;
                            // Category, brand and unit are resolved the same way, from display
                            // text to ids with case-insensitive matches.
                            var PrdCtgryId = context.ProductCategorys.Where(d => d.Description.ToLower() == Category.ToLower()).FirstOrDefault().Id;
                            var BrandId = context.ProductBrands.Where(d => d.Name.ToLower() == Brand.ToLower()).FirstOrDefault().Id;
                            var UnitId = context.Uoms.Where(d => d.UOM.ToLower() == Unit.ToLower()).FirstOrDefault().Id;

                            var SKUId = "";
                            // The SKU column is optional. When it is blank, SKUId stays empty and
                            // no lookup is made.
                            if (!string.IsNullOrWhiteSpace(SKUNo))
                            {
                                SKUId = context.SKUs.Where(d => d.SKUNo.ToLower() == SKUNo.ToLower()).FirstOrDefault().Id;
                            }

                            Quantity = Quantity == "" ? "0" : Quantity;
                            unitPrice = unitPrice == "" ? "0" : unitPrice;
                            GST = GST == "" ? "0" : GST;
                            Discount = Discount == "" ? "0" : Discount;

                            // Line ids append the running counter to the file's PO number.
                            // Example: with POId PO-yyMM0012, the first three non-blank rows get
                            // PO-yyMM0012/1, /2 and /3.
                            string POPId = CurrentPOId + "/" + POPIdcount.ToString();

                            PurOrd objob = context.PurOrds.Where(d => d.POPId == POPId).FirstOrDefault();

                            // POType and ProductId are upper-cased. ModelNo and the other text
                            // fields keep the sheet's casing, and Notes is set to an empty string.
                            PurOrd purOrd = new PurOrd()
                            {
                                CustomerId = CustomerId,
                                CustomerBillAdd = CustomerBillAdd,
                                CustomerShipAdd = CustomerShipAdd,
                                POType = POType.ToUpper(),
                                PONumber = PONumber,
                                OrderDate = q_date,
                                ExpDlvDate = lc_date,
                                POAssignTo = "",
                                POCreatedBy = user,
                                POSentBy = user,
                                POId = CurrentPOId,
                                POPId = POPId,
                                CstMtrlCode = CstMtrlCode,
                                ProductId = ProductId.ToUpper(),
                                ModelNo = ModelNo,
                                PrdCtgryId = PrdCtgryId,
                                HSNCode = HSNCode,
                                BrandId = BrandId,
                                SKUNo = SKUId,
                                SpcRemark = SpcRemark,
                                Quantity = Convert.ToDouble(Quantity),
                                UnitId = UnitId,
                                Price = Convert.ToDouble(unitPrice),
                                GST = Convert.ToDouble(GST),
                                Discount = Convert.ToDouble(Discount),
                                Notes = "",
                                Status = "I"
                            };

                            purOrds.Add(purOrd);
                            POPIdcount++;
                        }
                    }
                }
            }
            return purOrds;
        }
        public ActionResult PurchaseOrder()
        {
            try
            {
                SetDefaultInfo();
                // This page uses the access key "PurchaseOrder", separate from the
                // "PurchaseOrders" key checked by the import actions.
                bool pageAccess = GetPageAccess("PurchaseOrder", cUserId);
                if (pageAccess)
                {
                    // The dropdown sources for the entry form are all loaded before the view
                    // renders.
                    PurchaseOrderViewModel model = new PurchaseOrderViewModel
                    {
                        CustomerModelList = GetCustomers(),
                        ProductCategoryModelList = GetProductCategories(),
                        BrandModelList = GetBrands(),
                        SKUModelList = GetSKU(),
                        UnitModelList = GetUnit(),
                        UserModelList = GetUser()
                    };
                    // The next PO number is computed when the page opens and shown on the form.
                    string POId = GetPOId();
                    model.PurOrdModels.POId = POId;
                    return View("PurchaseOrder", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds "PO-" followed by a two-digit year, a two-digit month and a four-digit sequence
        /// counted within the current calendar month.
        /// </summary>
        private string GetPOId()
        {
            string value = "";
            DateTime invDate = System.DateTime.Now;
            // Only orders whose SysCreated falls in the current month and year are considered, so
            // the sequence starts again at 0001 each month.
            var PurOrdList = context.PurOrds.Where(d => d.SysCreated.Month == invDate.Month && d.SysCreated.Year == invDate.Year).OrderByDescending(d => d.SysCreated).ToList();
            // Rows whose POPId contains at least one '/' qualify. The highest POId by string order
            // wins, which matches numeric order while all of them share the same prefix and a
            // four-digit tail.
            var PurOrd = PurOrdList.Where(rt => rt.POPId.Split('/').Length >= 2).OrderByDescending(d => d.POId).FirstOrDefault();
            if (PurOrd != null)
            {
                // The last four characters are the sequence. Example: a top POId ending in "0041"
                // becomes 41, then 42, then "0042" after padding.
                value = PurOrd.POId.Substring(PurOrd.POId.Length - 4);
                value = (Convert.ToInt32(value) + 1).ToString();
                value = value.PadLeft(4, '0');
            }
            else
            {
                // With no qualifying order this month, the sequence starts at 0001.
                value = "0001";
            }

            var yr = invDate.ToString("yy");
            var mt = invDate.ToString("MM");
            string dv = "PO-" + yr + mt + value;

            return dv;
        }

        /// <summary>
        /// Returns the id and g_name of the matching customer as JSON. AllowGet lets the page fetch
        /// it with a GET request.
        /// </summary>
        public JsonResult GetPOCreatedBy(string cstid)
        {
            var model = (from cst in maincontext.tbl_customer_master
                         where cst.customer_id == cstid
                         select new
                         {
                             cst.customer_id,
                             cst.g_name
                         }).Distinct().ToList();
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCustomerBillAdd(string cstid)
        {
            // Each billing address becomes an id plus a label of address and state joined by " -
            // ". Distinct drops identical pairs.
            var model = (from tbl in maincontext.tbl_customer_billing_address_master
                         where tbl.customer_id == cstid
                         select new
                         {
                             Id = tbl.id,
                             Value = tbl.address + " - " + tbl.state
                         }).Distinct().ToList();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetCustomerShipAdd(string cstid)
        {
            // Same shape as the billing list, but read from the shipping address table.
            var model = (from tbl in maincontext.tbl_customer_shiping_address_master
                         where tbl.customer_id == cstid
                         select new
                         {
                             Id = tbl.id,
                             Value = tbl.address + " - " + tbl.state
                         }).Distinct().ToList();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
    }

}

using ClosedXML.Excel;
using ExcelDataReader;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// strdate and enddate are accepted but play no part in the query.
        /// </summary>
        private StockViewModel BindStockViewModel(StockViewModel model, string poid, string strdate, string enddate, string warehouse)
        {
            try
            {
                SetDefaultInfo();
                // Invoice requests are summed per code, product, model and brand across all
                // warehouses, unlike stock, which is filtered by warehouse; a warehouse view
                // subtracts every request for the item.
                var qry2 = (from tbl in context.RequestInvoices
                            group tbl by new { CstMtrlCode = tbl.CstMtrlCode, ProductId = tbl.ProductId, ModelNo = tbl.ModelNo, BrandId = tbl.BrandId } into k
                            select new
                            {
                                // The grouping key must match the key used for stock below, field
                                // for field, or the join finds no requests.
                                k.Key.CstMtrlCode,
                                k.Key.ProductId,
                                k.Key.ModelNo,
                                k.Key.BrandId,
                                RQuantity = k.Sum(d => d.Quantity),
                            }).Distinct().OrderBy(x => x.ProductId).ToList();
                // A blank poid or warehouse turns its filter into a self-comparison, so it matches
                // every row; poid is tried against both the material code and the product id.
                var qry1 = (from tbl in context.InvStocks.Where(tbl =>
                            (tbl.CstMtrlCode == (string.IsNullOrEmpty(poid) ? tbl.CstMtrlCode : poid) ||
                             tbl.ProductId == (string.IsNullOrEmpty(poid) ? tbl.ProductId : poid)) &&
                            tbl.Warehouse == (string.IsNullOrEmpty(warehouse) ? tbl.Warehouse : warehouse))
                            group tbl by new { CstMtrlCode = tbl.CstMtrlCode, ProductId = tbl.ProductId, ModelNo = tbl.ModelNo, BrandId = tbl.BrandId } into k
                            select new
                            {
                                k.Key.CstMtrlCode,
                                k.Key.ProductId,
                                k.Key.ModelNo,
                                k.Key.BrandId,
                                IQuantity = k.Sum(d => d.Quantity),
                                Price = k.OrderByDescending(d => d.SysCreated).FirstOrDefault().Price
                            }).Distinct().OrderBy(x => x.ProductId).ToList();

                // Left join: stock with no invoice requests keeps its full quantity, since a
                // missing request group counts as 0. Example: 10 stocked and 3 requested gives 7.
                var qry = (from tbl in qry1
                           join tbre in qry2
                           on new { CstMtrlCode = tbl.CstMtrlCode, ProductId = tbl.ProductId, ModelNo = tbl.ModelNo, BrandId = tbl.BrandId }
                       equals new { CstMtrlCode = tbre.CstMtrlCode, ProductId = tbre.ProductId, ModelNo = tbre.ModelNo, BrandId = tbre.BrandId }
                       into tblreq
                           from req in tblreq.DefaultIfEmpty()
                           select new
                           {
                               CstMtrlCode = tbl.CstMtrlCode,
                               Product = tbl.ProductId,
                               ModelNo = tbl.ModelNo,
                               BrandId = tbl.BrandId,
                               Quantity = tbl.IQuantity - (req == null ? 0 : req.RQuantity),
                               Price = tbl.Price
                           }).ToList();
                // Rows whose brand id has no entry in ProductBrands are dropped by this inner
                // join, and items netting to zero are hidden; negative results, where requests
                // exceed stock, stay listed.
                List<PurchaseOrdersModel> listPOs1 = (from tbl in qry
                                                      join brnd in context.ProductBrands
                                                      on tbl.BrandId equals brnd.Id
                                                      where tbl.Quantity != 0
                                                      select new PurchaseOrdersModel()
                                                      {
                                                          CstMtrlCode = tbl.CstMtrlCode,
                                                          Product = tbl.Product,
                                                          ModelNo = tbl.ModelNo,
                                                          Brand = brnd.Name,
                                                          Quantity = tbl.Quantity,
                                                          Price = tbl.Price
                                                      }).ToList();

                model.PurchaseOrdersModelList = listPOs1;
                return model;
            }
            catch (Exception ex)
            {
                // Context fields are packed into the message with "@~@" separators, and the
                // original exception is kept as the inner exception.
                string argUrl = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(argUrl, ex);
            }
        }
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Stock(StockViewModel model)
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("Stock", cUserId))
                {
                    bool IsInvalid = false;
                    string warehouse = model.ddlWarehouse;
                    model.PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
                    // IsInvalid is always false at this point, so the unfiltered branch below does
                    // not run.
                    if (IsInvalid == false)
                    {
                        // Both buttons run the same search, so the exported rows match what the
                        // page would show for the same filters.
                        if (model.BtnSearch == "Search" || model.BtnSearch == "Export")
                        {
                            model = BindStockViewModel(model, model.txtPOs, model.txtStart, model.txtEnd, warehouse);
                            SetupDatatable(model.PODTModel, model.PurchaseOrdersModelList);
                            if (model.BtnSearch == "Export")
                            {
                                using (var workbook = new XLWorkbook())
                                {
                                    var worksheet = workbook.Worksheets.Add("Sheet1");
                                    var currentRow = 1;
                                    worksheet.Cell(currentRow, 1).Value = "CstMtrlCode";
                                    worksheet.Cell(currentRow, 2).Value = "Product";
                                    worksheet.Cell(currentRow, 3).Value = "ModelNo";
                                    worksheet.Cell(currentRow, 4).Value = "Brand";
                                    worksheet.Cell(currentRow, 5).Value = "Quantity";
                                    worksheet.Cell(currentRow, 6).Value = "Price";
                                    foreach (var user in model.PurchaseOrdersModelList)
                                    {
                                        currentRow++;
                                        worksheet.Cell(currentRow, 1).Value = user.CstMtrlCode;
                                        worksheet.Cell(currentRow, 2).Value = user.Product;
                                        worksheet.Cell(currentRow, 3).Value = user.ModelNo;
                                        worksheet.Cell(currentRow, 4).Value = user.Brand;
                                        worksheet.Cell(currentRow, 5).Value = user.Quantity;
                                        worksheet.Cell(currentRow, 6).Value = user.Price;
                                    }

                                    using (var stream = new MemoryStream())
                                    {
                                        workbook.SaveAs(stream);
                                        // The workbook is saved in full before ToArray copies the
                                        // bytes, so the download is complete.
                                        stream.Flush();
                                        byte[] byteArray = stream.ToArray();
                                        string FileName = "Stock";
                                        // The date holds slashes, so the file name sent to the
                                        // browser contains them.
                                        FileName = FileName + " " + DateTime.Now.ToString("dd/MM/yyyy");
                                        return File(byteArray, System.Net.Mime.MediaTypeNames.Application.Octet, FileName + ".xlsx");
                                    }
                                }
                            }
                            else
                            {
                                return View(model);
                            }
                        }
                        else
                        {
                            return View(model);
                        }
                    }
                    else
                    {
                        model = BindStockViewModel(model, "", "", "", warehouse);
                        SetupDatatable(model.PODTModel, model.PurchaseOrdersModelList);
                        return View(model);
                    }
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged with the current user and the page redirects to
                // the GET Stock action, so the posted filters are lost.
                TempData[Message.DangerMessage] = Message.DetailsNotFound;
                UserActionLog model1 = new UserActionLog();
                model1.Controller = "Admin";
                model1.Action = "Stock";
                model1.LogDatetime = DateTime.Now;
                model1.Message = ex.Message;
                model1.UserId = CurrentUser.Id;
                context.UserActionLogs.Add(model1);
                // If saving the log throws too, that exception leaves this handler uncaught.
                context.SaveChanges();
                return RedirectToAction("Stock", "Admin");
            }
        }
#endif
        public ActionResult RequestInvoice()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("RequestInvoice", cUserId))
                {
                    RequestInvoiceViewModel model = new RequestInvoiceViewModel();
                    model = BindRequestInvoiceViewModel(model);
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("RequestInvoice", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }
        }
    }
}

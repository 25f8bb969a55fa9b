/*
 * Records supplier invoices against requested-invoice numbers, lists invoiced orders waiting for
 * stock-out, records a dispatch for them and lists what has been dispatched. The RequestInvoices
 * lines sharing one RInvoiceNo carry the progress: an invoice upload marks them "IU" and a
 * stock-out marks them "SO". The stock-out list shows non-"SO" lines that have an upload row, and
 * the dispatched list shows "SO" lines joined to their dispatch rows. Every action calls
 * SetDefaultInfo before reading cUserId or checking page access. A posted file is checked by
 * extension and written to disk only after SaveChangesAsync completes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using System.Linq;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.IO;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Data.Entity;
using System.Reflection;
using System.Threading.Tasks;
using iTextSharp.text.html.simpleparser;
using System.Security.Principal;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Creates or updates the RequestInvoiceUpload row for the posted RInvoiceNo, marks that
        /// number's request lines "IU", optionally stores the scanned invoice, and redirects back
        /// to the RequestedInvoice list in every non-throwing case.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PORequestInvoiceUpload(PORequestInvoiceUploadViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("RequestedInvoice", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // rnvNo is the key shared by RequestInvoiceUploads and RequestInvoices, and it
                // also forms the stored file name.
                var rnvNo = model.RequestInvoiceUploadModels.RInvoiceNo;
                // Removing these PurOrdModels keys means errors on them cannot make
                // ModelState.IsValid false; only the remaining bound fields decide it.
                ModelState.Remove("PurOrdModels.POType");
                ModelState.Remove("PurOrdModels.POPId");
                ModelState.Remove("PurOrdModels.ProductId");
                ModelState.Remove("PurOrdModels.PrdCtgryId");
                ModelState.Remove("PurOrdModels.BrandId");
                ModelState.Remove("PurOrdModels.UnitId");
                ModelState.Remove("PurOrdModels.POFile");



                if (ModelState.IsValid)
                {
                    string reqInvoice = "";
                    string directory = Server.MapPath("~/Content/upload/poreqinvoice/");
                    // The file is read from Request.Files by the input's model-path name rather
                    // than taken from the bound model.
                    HttpPostedFileBase pslip = Request.Files["RequestInvoiceUploadModels.InvUpload"];
                    // A file with a disallowed extension ends the request before any database
                    // change; a missing or zero-length file passes and means "no new file".
                    if (pslip != null && pslip.ContentLength > 0 && !IsPermittedUploadExtension(pslip.FileName))
                    {
                        return RedirectToAction("RequestedInvoice", "Admin");
                    }

                    // An existing upload row for this number is updated in place; otherwise a new
                    // row is added in the else branch.
                    var e = context.RequestInvoiceUploads.Where(d => d.RInvoiceNo == rnvNo).FirstOrDefault();
                    if (e != null)
                    {
                        if (pslip != null && pslip.ContentLength > 0)
                        {
                            // The file is named from the request number plus the original
                            // extension, so "RI001" with "scan.PDF" becomes "RI001.PDF", and a
                            // re-upload with the same extension overwrites the earlier file.
                            reqInvoice = Path.GetFileName(rnvNo + Path.GetExtension(pslip.FileName));

                        }
                        else
                        {
                            // Without a new file the previously stored name is kept, with null
                            // turned into "".
                            reqInvoice = e.InvUpload ?? "";
                        }

                        // A null invoice number is stored as ""; otherwise it is trimmed and
                        // upper-cased, so " inv-7 " becomes "INV-7".
                        e.InvoiceNo = (model.RequestInvoiceUploadModels.InvoiceNo ?? "").Trim().ToUpper();
                        // ParseExact throws if the text does not match dpDateFormat exactly, and
                        // the exception leaves the method before anything is saved.
                        e.InvoiceDate = DateTime.ParseExact(model.RequestInvoiceUploadModels.InvoiceDate, dpDateFormat, provider);
                        e.InvUpload = reqInvoice;
                        e.SysModified = localDateTime;
                        e.SysModifier = cUserId;



                        // Every request line sharing the number is marked, so an invoice covering
                        // several lines moves them all together; with no matching lines only the
                        // upload row changes.
                        var podetails = context.RequestInvoices.Where(d => d.RInvoiceNo == rnvNo).ToList();

                        foreach (var m in podetails)
                        {
                        m.Status = "IU";
                        }

                        // One SaveChangesAsync commits the upload row and the status changes
                        // together.
                        await context.SaveChangesAsync();
                        ViewBag.SucMsg = "Invoice has been updated successfully.";

                        // The file is written only after the save succeeds, so a failed save
                        // leaves no orphan file on disk.
                        if (pslip != null && pslip.ContentLength > 0)
                        {
                            pslip.SaveAs(Path.Combine(directory, reqInvoice));
                        }
                    }
                    else
                    {
                        if (pslip != null && pslip.ContentLength > 0)
                        {
                            reqInvoice = Path.GetFileName(rnvNo + Path.GetExtension(pslip.FileName));
                        }
                        else
                        {
                            // A new row without a file stores "" rather than null;
                            // BindStockOutViewModel only excludes null InvUpload, so this invoice
                            // still appears on the stock-out list.
                            reqInvoice = "";
                        }

                        // Created and modified stamps start equal; the update branch changes only
                        // the modified pair.
                        var inv = new RequestInvoiceUpload
                        {
                            RInvoiceNo = rnvNo,
                            InvoiceNo = (model.RequestInvoiceUploadModels.InvoiceNo ?? "").Trim().ToUpper(),
                            InvoiceDate = DateTime.ParseExact(model.RequestInvoiceUploadModels.InvoiceDate, dpDateFormat, provider),
                            InvUpload = reqInvoice,
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };

                        context.RequestInvoiceUploads.Add(inv);

                        var podetails = context.RequestInvoices.Where(d => d.RInvoiceNo == rnvNo).ToList();

                        foreach (var m in podetails)
                        {
                        m.Status = "IU";
                        }

                        await context.SaveChangesAsync();

                        if (pslip != null && pslip.ContentLength > 0)
                        {
                            pslip.SaveAs(Path.Combine(directory, reqInvoice));
                        }


                        ViewBag.SucMsg = "Invoice has been added successfully.";
                    }
                }
                else
                {
                    // Collected errors are copied to the model-level key, and the action then
                    // redirects just as the success path does.
                    var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (var error in errors)
                    {
                        ModelState.AddModelError("", error);
                    }
                }

                return RedirectToAction("RequestedInvoice", "Admin");


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Shows the stock-out list built by BindStockOutViewModel when the user has "StockOut"
        /// page access.
        /// </summary>
        public ActionResult StockOut()
        {
            try
            {
                SetDefaultInfo();
                var auth = GetPageAccess("StockOut", cUserId);
                if (auth)
                {
                    var model = new StockOutViewModel();
                    model = BindStockOutViewModel(model);
                    model.UserProfileModels = GetUserProfileModels(cUserId);

                    return View("StockOut", model);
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
        /// Fills the stock-out list. The first join and filters are built as one query over
        /// context, and ToList materialises one distinct row per request line and upload. PurOrds
        /// and the maincontext customer table are then loaded whole and joined in memory, because
        /// the two data sources cannot be combined in one query. The final join on POId drops
        /// invoices whose order fails the status or assignment filter.
        /// </summary>
        private StockOutViewModel BindStockOutViewModel(StockOutViewModel model)
        {
            try
            {
                SetDefaultInfo();
                model.UserProfileModels = GetUserProfileModels(cUserId);
                // empType decides the assignment filter below: for "User" only orders whose
                // POAssignTo equals the user's Id pass. For any other type POAssignTo is compared
                // with itself, which is true in memory even when it is null, so every matching
                // order passes.
                string empType = model.UserProfileModels.EmpType;
                string empLoginId = model.UserProfileModels.Id;

                var reqInv = context.RequestInvoices;
                var reqInVp = context.RequestInvoiceUploads;
                var purOrds = context.PurOrds;

                // Orders must have status "MRP", "MRC" or "MR". OrderDate is formatted to text
                // before Distinct, so anonymous rows compare by their values.
                model.PurchaseOrdersModelList = reqInv.Join(reqInVp, req => req.RInvoiceNo, invup => invup.RInvoiceNo,
                            (req, invup) => new { req, invup }).Where(x => x.req.Status != "SO" && x.invup.InvUpload != null)
                            .Select(y => new { y.req.POId, y.req.RInvoiceNo, y.invup.InvoiceNo, y.invup.InvUpload, y.invup.InvoiceDate }).Distinct().ToList()
                            .Join(purOrds.ToList().Join(maincontext.tbl_customer_master.ToList(), tbl => tbl.CustomerId, cst => cst.customer_id, (tbl, cst) => new { tbl, cst })
                                  .Where(c => (c.tbl.Status == "MRP" || c.tbl.Status == "MRC" || c.tbl.Status == "MR") && c.tbl.POAssignTo == (empType == "User" ? empLoginId : c.tbl.POAssignTo))
                                  .Select(c => new { OrderDate = c.tbl.OrderDate.ToString(dpDateFormat), c.tbl.PONumber, CustomerName = c.cst.name, c.tbl.POId }).Distinct().ToList(), req => req.POId, po => po.POId, (req, po) => new PurchaseOrdersModel
                                  {
                                      OrderDate = po.OrderDate,
                                      PONumber = po.PONumber,
                                      CustomerName = po.CustomerName,
                                      POId = po.POId,
                                      RInvoiceNo = req.RInvoiceNo,
                                      InvUpload = req.InvUpload,
                                      InvoiceNo = req.InvoiceNo,
                                      InvUploadDate=req.InvoiceDate.ToString(dpDateFormat)
                                  }).Distinct().ToList();

                return model;
            }
            catch (Exception ex)
            {
                // The rethrown message joins the original message, action type, action name,
                // controller name and method name with "@~@" between them, and keeps the original
                // exception as the inner exception.
                string[] errParams = { ex.Message.ToString(), "@~@", this.actionType, "@~@", this.actionName, "@~@", this.controllerName, "@~@", MethodBase.GetCurrentMethod().Name };
                string joined = string.Join("", errParams);
                throw new Exception(joined, ex);
            }
        }

        /// <summary>
        /// Prefills the dispatch form for one request number with that number's invoice number and
        /// date.
        /// </summary>
        public ActionResult POStockOut(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("StockOut", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var model = new StockOutViewModel();
                model.PODispatchDetailModels.RInvoiceNo = id;
                // If no upload row exists for id, inv is null and the next line throws.
                var inv = context.RequestInvoiceUploads.Where(d => d.RInvoiceNo == id).FirstOrDefault();
                model.PODispatchDetailModels.InvoiceNo = inv.InvoiceNo;
                model.PODispatchDetailModels.InvoiceDate = inv.InvoiceDate.ToString(dpDateFormat);
                return View("POStockOut", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Records a dispatch for a request number and marks its request lines "SO". This removes
        /// the lines from the stock-out list and lets BindDispatchedViewModel pick them up.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> POStockOut(StockOutViewModel model)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("StockOut", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var rnvNo = model.PODispatchDetailModels.RInvoiceNo;
                if (ModelState.IsValid)
                {
                    string bilT = "";
                    string directory = Server.MapPath("~/Content/upload/postockout/");
                    HttpPostedFileBase pslip = Request.Files["PODispatchDetailModels.BilT"];
                    // A disallowed extension returns to the list before any row is added.
                    if (pslip != null && pslip.ContentLength > 0 && !IsPermittedUploadExtension(pslip.FileName))
                    {
                        return RedirectToAction("StockOut", "Admin");
                    }
                    if (pslip != null && pslip.ContentLength > 0)
                    {
                        // The bilty file is named from the trimmed, upper-cased LR/AWB number, so
                        // " ab12 " with "bill.jpg" becomes "AB12.jpg"; an empty LR/AWB number
                        // gives just ".jpg".
                        bilT = Path.GetFileName((model.PODispatchDetailModels.LRAwbNo ?? "").Trim().ToUpper() + Path.GetExtension(pslip.FileName));
                    }
                    else
                    {
                        bilT = "";
                    }
                    // Both dates are parsed inside the initializer, so a bad date throws before
                    // the row reaches the context.
                    var stockOut = new PODispatchDetail
                    {
                       RInvoiceNo = rnvNo,
                       TransCourier = (model.PODispatchDetailModels.TransCourier ?? "").Trim().ToUpper(),
                       LRAwbNo = (model.PODispatchDetailModels.LRAwbNo ?? "").Trim().ToUpper(),
                       BilT = bilT,
                       StockOutDate = DateTime.ParseExact(model.PODispatchDetailModels.StockOutDate, dpDateFormat, provider),
                       CourierCharges = model.PODispatchDetailModels.CourierCharges,
                       ExpDelvDate = DateTime.ParseExact(model.PODispatchDetailModels.ExpDelvDate, dpDateFormat, provider),
                       Remarks = (model.PODispatchDetailModels.Remarks ?? "").Trim(),
                       Status = "SO",
                       SysCreated = localDateTime,
                       SysCreator = cUserId,
                       SysModified = localDateTime,
                       SysModifier = cUserId
                    };

                    // Nothing here looks for an existing dispatch row; posting twice for one
                    // number adds a second row, and the dispatched list then shows one row for
                    // each.
                    context.PODispatchDetails.Add(stockOut);


                    // All lines of the request number are marked together, mirroring the "IU" step
                    // in the upload action.
                    var podetails = context.RequestInvoices.Where(d => d.RInvoiceNo == rnvNo).ToList();

                    foreach (var m in podetails)
                    {
                        m.Status = "SO";
                    }
                    // The dispatch row and the status changes are committed in one save, and the
                    // file is written only after it.
                    await context.SaveChangesAsync();

                    if (pslip != null && pslip.ContentLength > 0)
                    {
                        pslip.SaveAs(Path.Combine(directory, bilT));
                    }
                    ViewBag.SucMsg = "PO has been successfully dispatched.";
                }
                else
                {
                    var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (var error in errors)
                    {
                        ModelState.AddModelError("", error);
                    }
                }
                // Valid and invalid posts both return to the stock-out list.
                return RedirectToAction("StockOut", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Shows dispatched orders built by BindDispatchedViewModel when the user has "Dispatched"
        /// page access.
        /// </summary>
        public ActionResult Dispatched()
        {
            try
            {
                SetDefaultInfo();
                var auth = GetPageAccess("Dispatched", cUserId);
                if (auth)
                {
                    var model = new StockOutViewModel();
                    model = BindDispatchedViewModel(model);
                    model.UserProfileModels = GetUserProfileModels(cUserId);

                    return View("Dispatched", model);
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
        /// Fills the dispatched list in the same two stages as BindStockOutViewModel, adding an
        /// inner join to PODispatchDetails and applying no InvUpload filter. "SO" lines with no
        /// dispatch row or no upload row are dropped.
        /// </summary>
        private StockOutViewModel BindDispatchedViewModel(StockOutViewModel model)
        {
            try
            {
                SetDefaultInfo();
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string empType = model.UserProfileModels.EmpType;
                string empLoginId = model.UserProfileModels.Id;

                var reqInv = context.RequestInvoices;
                var reqInVp = context.RequestInvoiceUploads;
                var poDispatch = context.PODispatchDetails;
                // The descending sort runs on the materialised rows before the in-memory join.
                // Enumerable.Join yields results in outer-sequence order and Distinct keeps first
                // occurrences, so the newest-first order reaches the model. The same order and
                // assignment filters as the stock-out list apply, and Status is always set to
                // "SO".
                var purOrds = context.PurOrds;

                // Stocked-out invoices (status SO) with their upload and dispatch details, newest stock-out first.
                model.PurchaseOrdersModelList = reqInv.Join(reqInVp, req => req.RInvoiceNo, invup => invup.RInvoiceNo,
                            (req, invup) => new { req, invup }).Where(x => x.req.Status == "SO")
                            .Join(poDispatch, x => x.req.RInvoiceNo, dsp => dsp.RInvoiceNo, (x, dsp) => new { x.req, x.invup, dsp })
                            .Select(y => new { y.req.POId, y.req.RInvoiceNo, y.invup.InvoiceNo, y.invup.InvUpload, y.invup.InvoiceDate, y.dsp.TransCourier, y.dsp.LRAwbNo, y.dsp.BilT, y.dsp.CourierCharges, y.dsp.Remarks, y.dsp.ExpDelvDate, y.dsp.StockOutDate }).Distinct().ToList()
                            .OrderByDescending(y => y.StockOutDate)
                            .Join(purOrds.ToList().Join(maincontext.tbl_customer_master.ToList(), tbl => tbl.CustomerId, cst => cst.customer_id, (tbl, cst) => new { tbl, cst })
                                  .Where(c => (c.tbl.Status == "MRP" || c.tbl.Status == "MRC" || c.tbl.Status == "MR") && c.tbl.POAssignTo == (empType == "User" ? empLoginId : c.tbl.POAssignTo))
                                  .Select(c => new { OrderDate = c.tbl.OrderDate.ToString(dpDateFormat), c.tbl.PONumber, CustomerName = c.cst.name, c.tbl.POId }).Distinct().ToList(), req => req.POId, po => po.POId, (req, po) => new PurchaseOrdersModel
                                  {
                                      OrderDate = po.OrderDate,
                                      PONumber = po.PONumber,
                                      CustomerName = po.CustomerName,
                                      POId = po.POId,
                                      RInvoiceNo = req.RInvoiceNo,
                                      InvUpload = req.InvUpload,
                                      InvoiceNo = req.InvoiceNo,
                                      InvUploadDate = req.InvoiceDate.ToString(dpDateFormat),
                                      TransCourier = req.TransCourier,
                                      LRAwbNo = req.LRAwbNo,
                                      BilT = req.BilT,
                                      CourierCharges = req.CourierCharges,
                                      DispatchRemarks = req.Remarks,
                                      ExpDelvDate = req.ExpDelvDate.ToString(dpDateFormat),
                                      Status = "SO"
                                  }).Distinct().ToList();

                return model;
            }
            catch (Exception ex)
            {
                string[] errParams = { ex.Message.ToString(), "@~@", this.actionType, "@~@", this.actionName, "@~@", this.controllerName, "@~@", MethodBase.GetCurrentMethod().Name };
                string joined = string.Join("", errParams);
                throw new Exception(joined, ex);
            }
        }

        /// <summary>
        /// Shows the enquiries page when the user has "Enquiries" access, binding it with
        /// BindEnquiriesViewModel and the fixed arguments "", "", "" and "0".
        /// </summary>
        public ActionResult Enquiries()
        {

            try
            {
                SetDefaultInfo();
                var auth = GetPageAccess("Enquiries", cUserId);
                if (auth)
                {
                    var model = new EnquiriesViewModel();
                    model = BindEnquiriesViewModel(model, "", "", "", "0");
                    model.UserProfileModels = GetUserProfileModels(cUserId);

                    return View("Enquiries", model);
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
        /// The extension list shared by both upload actions; entries include the leading dot.
        /// </summary>
        private static readonly string[] PermittedUploadExtensions = { ".pdf", ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff", ".doc", ".docx", ".xls", ".xlsx" };

        private static bool IsPermittedUploadExtension(string fileName)
        {
            // A null name is treated as "". Path.GetExtension returns only the last extension with
            // its dot, so "x.pdf.exe" gives ".exe" and is rejected.
            var ext = Path.GetExtension(fileName ?? "");
            // A name without an extension is rejected. Matching ignores case, so "scan.PDF" is
            // accepted.
            return !string.IsNullOrEmpty(ext) && PermittedUploadExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase);
        }

    }
}

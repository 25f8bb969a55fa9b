/*
 * Builds the purchase-order list for the admin request-invoice screen, scoped to the logged-in
 * user. It loads stock, purchase-order, customer and request-invoice tables into memory and rolls
 * them up with LINQ. Stock rows are counted per invoice and per purchase-order line. Each eligible
 * PO line gets a request status and a vendor-invoice count, and these are then folded into one row
 * per purchase order. SetDefaultInfo runs first, because cUserId, dpDateFormat and the names used
 * in the error trace appear to come from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.ViewModels;
using System.Web.UI;
using System.Data;
using System.Dynamic;
using Newtonsoft.Json;
using System.Transactions;
using Vendor_Zenrino.Models;
using System.Reflection;
using Vendor_Zenrino.Extensions;
using System.Security.Cryptography;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data.Entity.Validation;
using System.Data.OleDb;
namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.UserProfileModels and model.PurchaseOrdersModelList and returns the same
        /// model instance. An empty poid or cpo turns off filtering on POId or on PONumber.
        /// </summary>
        private RequestInvoiceViewModel BindRequestInvoiceViewModel(RequestInvoiceViewModel model, string poid = "", string cpo = "")
        {
            try
            {
                SetDefaultInfo();
                // Fetch user profile details
                model.UserProfileModels = GetUserProfileModels(cUserId);

                // The employee type decides the scope below: a "User" sees only POs assigned to
                // their own Id, and any other type sees every PO.
                string loggedUserType = model.UserProfileModels.EmpType;
                string loggedUserId = model.UserProfileModels.Id;

                // Fetch all records
                List<InvStock> listInvStock = context.InvStocks.ToList();
                // Gives one row per distinct vendor invoice on each PO line, with that invoice's
                // total stock quantity. Two stock rows for INV1 on the same line collapse into one
                // row.
                var listInv = listInvStock.GroupBy(tbl => new { tbl.POId, tbl.POPId, tbl.VPONumber, tbl.VendorInvoice })
                                          .Select(k => new
                                          {
                                              POId = k.Key.POId,
                                              POPId = k.Key.POPId,
                                              VPONumber = k.Key.VPONumber,
                                              VendorInvoice = k.Key.VendorInvoice,
                                              Quantity = k.Sum(d => d.Quantity)
                                          })
                                          .Distinct()
                                          .OrderBy(d => d.POId)
                                          .ToList();

                // Counts the distinct invoices per PO line. For example, a line with INV1 and INV2
                // gets InvoiceCount 2.
                var listInvSum = listInv.GroupBy(tbl => new { tbl.POId, tbl.POPId, tbl.VPONumber })
                                          .Select(k => new
                                          {
                                              POId = k.Key.POId,
                                              POPId = k.Key.POPId,
                                              VPONumber = k.Key.VPONumber,
                                              InvoiceCount = k.Count(),
                                              InvQty = k.Sum(d => d.Quantity)
                                          })
                                          .Distinct()
                                          .ToList();

                // Counts invoice rows per POId across all of its lines. This is used only as a
                // join target further down.
                var listInvCnt = listInv.GroupBy(tbl => new { tbl.POId })
                                         .Select(k => new
                                         {
                                             POId = k.Key.POId,
                                             InvoiceCount = k.Count()
                                         })
                                         .Distinct()
                                         .ToList();

                List<POGenerate> listPO = context.POGenerates.ToList();
                List<PurOrd> listPurOrd = context.PurOrds.ToList();

                List<tbl_customer_master> tblcmlist = maincontext.tbl_customer_master.ToList();

                // Joins generated POs to purchase orders by POPId, then to customers by
                // CustomerId. It keeps statuses MRC, MRP and MR only. Each conditional compares a
                // column with itself when that filter is off, so the condition passes. POQty sums
                // the generated quantities for each line, and OrderDate becomes a display string.
                var listPOCreated = listPO.Join(listPurOrd, tbl => tbl.POPId, po => po.POPId, (tbl, po) => new { tbl, po })
                                          .Join(tblcmlist, c => c.po.CustomerId, cst => cst.customer_id, (c, cst) => new { c, cst })
                                          .Where(c => (c.c.tbl.Status == "MRC" || c.c.tbl.Status == "MRP" || c.c.tbl.Status == "MR")
                                                      && c.c.po.POAssignTo == (loggedUserType == "User" ? loggedUserId : c.c.po.POAssignTo)
                                                      && c.c.tbl.POId == (poid == "" ? c.c.tbl.POId : poid) && c.c.po.PONumber == (cpo == "" ? c.c.po.PONumber : cpo))
                                          .GroupBy(c => new
                                          {
                                              c.c.po.OrderDate,
                                              c.c.po.PONumber,
                                              c.c.tbl.VPONumber,
                                              c.c.tbl.POId,
                                              c.c.tbl.POPId,
                                              c.cst.name
                                          }, c => c.c.tbl)
                                          .Select(k => new
                                          {
                                              OrderDate = k.Key.OrderDate.ToString(dpDateFormat),
                                              PONumber = k.Key.PONumber,
                                              VPONumber = k.Key.VPONumber,
                                              CustomerName = k.Key.name,
                                              POId = k.Key.POId,
                                              POPId = k.Key.POPId,
                                              POQty = k.Sum(d => d.Quantity)
                                          })
                                          .Distinct()
                                          .OrderBy(d => d.POId)
                                          .ToList();

                List<RequestInvoice> listRequestInvoice = context.RequestInvoices.ToList();

                // Totals the requested quantity per PO line. SysCreated takes the first record of
                // each group in list order.
                var listRequestInvoiceCombined = listRequestInvoice.GroupBy(tbl => new { tbl.VPONumber, tbl.POId, tbl.POPId })
                    .Select(k => new
                    {
                        VPONumber = k.Key.VPONumber,
                        POId = k.Key.POId,
                        POPId = k.Key.POPId,
                        Quantity = k.Sum(d => d.Quantity),
                        SysCreated = k.FirstOrDefault().SysCreated
                    }).Distinct().ToList();

                // Left joins each PO line to its invoice summary and its request total, both on
                // POPId. Lines with no stock or no request still appear, with null on the missing
                // side.
                var listPOStatus =
                        (from cem in listPOCreated
                         join stk in listInvSum on cem.POPId equals stk.POPId
                         into cstk
                         from postk in cstk.DefaultIfEmpty()
                         join poreq in listRequestInvoiceCombined on cem.POPId equals poreq.POPId
                         into cpre
                         from pre in cpre.DefaultIfEmpty()
                         select new
                         {
                             // Status compares the requested total with POQty. For a POQty of 10,
                             // a request total of 4 gives "Partial", 10 or more gives "Success",
                             // and no request or a zero total gives "Pending". VendorInvoice
                             // becomes "" when the line has no stock invoices.
                             OrderDate = cem.OrderDate,
                             PONumber = cem.PONumber,
                             VPONumber = cem.VPONumber,
                             CustomerName = cem.CustomerName,
                             POId = cem.POId,
                             POPId = cem.POPId,
                             Status = ((pre != null ? pre.Quantity : 0) != 0) ? (pre.Quantity < cem.POQty ? "Partial" : "Success") : "Pending",
                             VendorInvoice = postk == null ? "" : postk.InvoiceCount.ToString()

                         }).Distinct().ToList();

                // Keeps only lines that have at least one vendor invoice and POIds that appear in
                // stock. It then merges lines into one row per PO and status, summing their
                // invoice counts: lines with 2 and 1 invoices and the same status show "3". A PO
                // whose lines have different statuses yields one row per status.
                model.PurchaseOrdersModelList = listPOStatus
                     .Join(listInvCnt, tb => tb.POId, stkcnt => stkcnt.POId, (tb, stkcnt) => new { tb, stkcnt })
                     .Where(c => c.tb.VendorInvoice != "")
                     .GroupBy(c => new { c.tb.OrderDate, c.tb.PONumber, c.tb.CustomerName, c.tb.POId, c.tb.Status }, c => c.tb)
                     .Select(k => new PurchaseOrdersModel
                     {
                         OrderDate = k.Key.OrderDate,
                         PONumber = k.Key.PONumber,
                         CustomerName = k.Key.CustomerName,
                         POId = k.Key.POId,
                         Status = k.Key.Status,
                         VendorInvoice = k.Sum(d => Convert.ToInt32(d.VendorInvoice)).ToString()
                     }).Distinct().ToList();
                return model;
            }
            catch (Exception ex)
            {
                // Rethrows with the message, action type, action name, controller name and this
                // method's name joined by "@~@". The original exception is kept as the inner
                // exception.
                var trace = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(trace, ex);
            }
        }
    }
}

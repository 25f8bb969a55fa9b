/*
 * Lists invoice requests for purchase orders and opens the page where an invoice is uploaded
 * against one request. The list method reads whole tables into memory with ToList and counts
 * vendor invoices per order from stock entries. It joins each request to its creator, to its
 * upload if there is one, and to its order and customer, then sorts and maps the rows for the
 * view. The upload action checks page access first, then loads the existing upload for the request
 * number or starts an empty one carrying that number. Errors in the two private helpers are
 * rethrown with the action, controller and method names joined by "@~@".
 */
using Vendor_Zenrino.Models;
using System;
using System.Data;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data.SqlClient;
using Microsoft.CSharp.RuntimeBinder;
using System.Dynamic;
using System.Linq;
using System.Web.Mvc.Ajax;
using Newtonsoft.Json;
using System.Data.Entity;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.ViewModels;
using System.Security.Claims;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Requested Invoice

        /// <summary>
        /// Fills the model's profile and order rows. poid narrows the rows to one internal order id
        /// and cpo to one customer order number; an empty string for either means no filter.
        /// </summary>
        private RequestInvoiceViewModel BindRequestedInvoiceViewModel(RequestInvoiceViewModel model, string poid = "", string cpo = "")
        {
            try
            {
                SetDefaultInfo();
                model.UserProfileModels = GetUserProfileModels(cUserId);
                // Emptype and Id drive the order filter below: a "User" sees only orders assigned
                // to their own Id, and any other type sees all orders.
                string Emptype = model.UserProfileModels.EmpType;
                string Id = model.UserProfileModels.Id;

                // Totals the quantity for each order and vendor invoice pair. For example, stock
                // rows (P1, A, 2), (P1, A, 3) and (P1, B, 1) give (P1, A, 5) and (P1, B, 1).
                var InvQty = (from tbl in context.InvStocks.ToList()
                              group tbl by new { tbl.POId, tbl.VendorInvoice } into k
                              select new
                              {
                                  k.Key.POId,
                                  k.Key.VendorInvoice,
                                  Qty = k.Sum(d => d.Quantity),
                              }).Distinct().OrderBy((d) => d.POId).ToList();
                // Gives one row per order with the number of distinct vendor invoices it has.
                // Continuing the example, P1 gets InvoiceCount 2 and Qty 6.
                var InvoiceCount = (from tbl in InvQty.ToList()
                                    group tbl by new { tbl.POId } into k
                                    select new
                                    {
                                        k.Key.POId,
                                        InvoiceCount = k.Count(),
                                        Qty = k.Sum(d => d.Qty),
                                    }).Distinct().ToList();
                // The inner join to UserProfiles keeps only requests whose SysCreator matches a
                // profile LId. GroupJoin with DefaultIfEmpty keeps requests that have no upload
                // and gives them empty strings for the upload fields. A request with several
                // uploads yields one row per upload.
                var reqList = context.RequestInvoices.ToList().Join(context.UserProfiles.ToList(),
                           req => req.SysCreator, rby => rby.LId, (req, rby) => new { req, rby })
                           .GroupJoin(context.RequestInvoiceUploads.ToList(),
                           c => c.req.RInvoiceNo, invup => invup.RInvoiceNo, (c, reqinv) => new { c, reqinv })
                           .SelectMany(c => c.reqinv.DefaultIfEmpty(), (c, rein) => new
                           {
                               POId = c.c.req.POId,
                               RInvoiceNo = c.c.req.RInvoiceNo,
                               PReqDate = c.c.req.SysCreated,
                               InvoiceNo = rein != null ? rein.InvoiceNo : "",
                               InvUpload = rein != null ? rein.InvUpload : "",
                               InvUploadDate = rein != null ? rein.InvoiceDate.ToString(dpDateFormat) : "",
                               RequestedBy = c.c.rby.Name,
                               Status = c.c.req.Status
                           }).Distinct().ToList();
                // Selects orders in status MR, MRP or MRC together with their customer. Each
                // conditional comparison becomes a value compared with itself when its input is
                // empty or the user is not a "User", which switches that filter off. An order with
                // no matching PurOrds or customer row is dropped by the inner joins.
                var PO = (from tbl in context.POGenerates.ToList()
                          join po in context.PurOrds.ToList()
                          on tbl.POPId equals po.POPId
                          join cst in maincontext.tbl_customer_master.ToList()
                          on po.CustomerId equals cst.customer_id
                          where (tbl.Status == "MR" || tbl.Status == "MRP" || tbl.Status == "MRC") && po.POAssignTo == (Emptype == "User" ? Id : po.POAssignTo)
                                && tbl.POId == (poid == "" ? tbl.POId : poid) && po.PONumber == (cpo == "" ? po.PONumber : cpo)
                          select new
                          {
                              OrderDate = po.OrderDate.ToString(dpDateFormat),
                              PONumber = po.PONumber,
                              CustomerName = cst.name,
                              POId = tbl.POId,
                          }).Distinct().ToList();
                // Requests whose order did not pass the order filter drop out here. The left join
                // to InvoiceCount leaves VendorInvoice empty for orders that have no stock
                // entries.
                var po1 = (from r in reqList
                           join p in PO
                           on r.POId equals p.POId
                           join q in InvoiceCount
                           on p.POId equals q.POId into ps
                           from pq in ps.DefaultIfEmpty()
                           select new
                           {
                               OrderDate = p.OrderDate,
                               PONumber = p.PONumber,
                               CustomerName = p.CustomerName,
                               POId = p.POId,
                               RInvoiceNo = r.RInvoiceNo,
                               PReqDate = r.PReqDate,
                               InvoiceNo = r.InvoiceNo,
                               InvUpload = r.InvUpload,
                               InvUploadDate = r.InvUploadDate,
                               RequestedBy = r.RequestedBy,
                               Status = r.Status,
                               VendorInvoice = pq?.InvoiceCount.ToString() ?? "",

                           }).Distinct().ToList();
                // Sorts newest request first on the raw SysCreated value before it is formatted,
                // so the order follows time rather than the text of the formatted date.
                model.PurchaseOrdersModelList = (from req in po1.OrderByDescending((req) => req.PReqDate)
                                                 select new PurchaseOrdersModel
                                                 {
                                                     OrderDate = req.OrderDate,
                                                     PONumber = req.PONumber,
                                                     CustomerName = req.CustomerName,
                                                     POId = req.POId,
                                                     RInvoiceNo = req.RInvoiceNo,
                                                     PReqDate = req.PReqDate.ToString(dpDateFormat),
                                                     InvoiceNo = req.InvoiceNo,
                                                     InvUpload = req.InvUpload,
                                                     InvUploadDate = req.InvUploadDate,
                                                     RequestedBy = req.RequestedBy,
                                                     Status = req.Status,
                                                     VendorInvoice = req.VendorInvoice
                                                 }).Distinct().ToList();
                return model;
            }
            catch (Exception ex)
            {
                // Packs the original message, action type, action name, controller and method name
                // into one string joined by "@~@", and keeps the original exception as the inner
                // one.
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }

        #endregion

        #region Requested Invoice Upload
        /// <summary>
        /// Opens the upload page for the request invoice number passed as id. Users without access
        /// to the RequestedInvoice page are redirected to AccessDenied instead.
        /// </summary>
        public ActionResult PORequestInvoiceUpload(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("RequestedInvoice", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                PORequestInvoiceUploadViewModel model = new PORequestInvoiceUploadViewModel();

                model = PopPORequestInvoiceUploadViewModel(id);
                // No upload exists yet for this number, so a blank model is built that carries the
                // request number and an empty file name for the view.
                if (model.RequestInvoiceUploadModels == null)
                {
                    model = new PORequestInvoiceUploadViewModel();
                    model.RequestInvoiceUploadModels.RInvoiceNo = id;
                    model.RequestInvoiceUploadModels.InvUpload = "";
                }

                return View("PORequestInvoiceUpload", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Looks up the upload row for a request invoice number and takes the first match. Its
        /// invoice date is formatted with dpDateFormat, and a missing file name becomes an empty
        /// string.
        /// </summary>
        private PORequestInvoiceUploadViewModel PopPORequestInvoiceUploadViewModel(string id)
        {
            try
            {
                PORequestInvoiceUploadViewModel model = new PORequestInvoiceUploadViewModel();
                // The upload of this request invoice number, if any; with none, RequestInvoiceUploadModels
                // stays null so the caller starts a fresh upload.
                model.RequestInvoiceUploadModels = context.RequestInvoiceUploads.Where(tbl => tbl.RInvoiceNo == id).ToList().Select(tbl => new RequestInvoiceUploadModel
                {
                    Id = tbl.Id,
                    RInvoiceNo = tbl.RInvoiceNo,
                    InvoiceNo = tbl.InvoiceNo,
                    InvUpload = tbl.InvUpload ?? "",
                    InvoiceDate = tbl.InvoiceDate.ToString(dpDateFormat),
                    Status = tbl.Status,
                    SysCreated = tbl.SysCreated,
                    SysCreator = tbl.SysCreator,
                    SysModified = tbl.SysModified,
                    SysModifier = tbl.SysModifier
                }).FirstOrDefault();

                return model;
            }
            catch (Exception ex)
            {
                // Uses the same error wrapping as the list method, naming this method instead.
                string message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }
        #endregion

       
    }
}

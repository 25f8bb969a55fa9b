/*
 * Builds the list of vendor purchase-order lines that are waiting for payment-request approval and
 * stores it in model.PurchaseOrdersModelList. It reads POGenerates rows with status RP, RPP or RPC
 * and totals their selling and vendor prices for each vendor PO number. It then joins customer,
 * vendor and assignee details and filters by PO id or number, by order-date range and, for "User"
 * employees, by assignment. Finally it attaches any matching payment request and rewraps any
 * exception with controller and action context.
 */
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Runtime.Remoting.Contexts;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.IO.Compression;
using Newtonsoft.Json;
using System.Reflection;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills the passed model in place and returns it. An empty poid means no PO filter, and
        /// blank dates mean no date filter.
        /// </summary>
        private PRApprovalViewModel BindPRApprovalViewModel(PRApprovalViewModel model, string poid, string strdate, string enddate)
        {
            try
            {
                // Both dates stay at DateTime.MinValue when their input is blank. The range filter
                // below is applied only when both strdate and enddate are non-blank.
                DateTime sdt = new DateTime();
                DateTime dt = new DateTime();
                if (!String.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws when the text does not match dpDateFormat; the catch below
                    // rewraps that exception.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!String.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // The profile's EmpType and Id are used later to limit "User" employees to the
                // orders assigned to them.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string emptype = model.UserProfileModels.EmpType;
                string id = model.UserProfileModels.Id;
                // Per-line selling price is the discounted price times quantity, plus GST as a
                // percentage. For example, Price 100, Discount 10, Quantity 2 and GST 18 give 180
                // + 32.4 = 212.4. VendorPrice is not multiplied by quantity, so VendorPrice 100
                // with GST 18 gives 118.
                var listgt = (from tbl in context.POGenerates
                              join po in context.PurOrds
                              on tbl.POPId equals po.POPId
                              where tbl.Status == "RP" || tbl.Status == "RPP" || tbl.Status == "RPC"
                              select new
                              {
                                  POId = tbl.POId,
                                  VPONumber = tbl.VPONumber,
                                  VendorId = tbl.VendorId,
                                  SelPrice = ((tbl.Price - po.Discount) * tbl.Quantity) + (((tbl.Price - po.Discount) * tbl.Quantity * tbl.GST) / 100),
                                  NetAmount = tbl.NetAmount,
                                  VendorPrice = tbl.VendorPrice + ((tbl.VendorPrice * tbl.GST) / 100),
                                  Status = tbl.Status
                              }).ToList();
                // The first grouping collapses lines that share POId, VPONumber and NetAmount,
                // summing their selling and vendor prices.
                var listim = (from pr in listgt
                              group pr by new {pr.POId, pr.VPONumber, pr.NetAmount } into g
                              select new 
                              {
                                  POId = g.Key.POId,
                                  VPONumber = g.Key.VPONumber,
                                  NetAmount = g.Key.NetAmount,
                                  SelPrice = g.Sum(d => d.SelPrice),
                                  VendorPrice = g.Sum(d => d.VendorPrice)
                              }).ToList();
                // The second grouping merges different POIds that share a VPONumber and NetAmount.
                // Their ids are joined into one comma-separated string, such as "P1,P2", and their
                // totals are added together.
                var listgv = (from pr in listim
                              group pr by new { pr.VPONumber, pr.NetAmount } into g
                              select new 
                              {
                                  POId = String.Join(",", g.Select(d => d.POId)),
                                  VPONumber = g.Key.VPONumber,
                                  SelPrice = g.Sum(d => d.SelPrice),
                                  VendorPrice = g.Sum(d => d.VendorPrice),
                                  NetAmount = g.Key.NetAmount
                              }).ToList();
                // Every source is materialised with ToList, so these joins run in memory. All
                // joins are inner joins, so a row without a matching customer, vendor or assignee
                // profile is dropped. Each POGenerates row of a VPONumber matches the same
                // aggregate, which yields repeated rows that the grouping below collapses.
                var list = (from c in context.POGenerates.ToList()
                            join pg in listgv on c.VPONumber equals pg.VPONumber
                            join po in context.PurOrds.ToList() on c.POPId equals po.POPId
                            join cst in maincontext.tbl_customer_master.ToList() on po.CustomerId equals cst.customer_id
                            join ven in context.VendorInfos.ToList() on c.VendorId equals ven.Id
                            join poasn in context.UserProfiles.ToList() on po.POAssignTo equals poasn.Id
                            where (c.POId == (poid == "" ? c.POId : poid) || po.PONumber == (poid == "" ? po.PONumber : poid)) && ((!String.IsNullOrWhiteSpace(strdate) && !String.IsNullOrWhiteSpace(enddate)) ? (po.OrderDate.Date >= sdt.Date && po.OrderDate.Date <= dt.Date) : po.OrderDate.Date == po.OrderDate.Date) && (c.Status == "RP" || c.Status == "RPP" || c.Status == "RPC")
                                    && po.POAssignTo == (emptype == "User" ? id : po.POAssignTo)
                            orderby po.OrderDate descending
                            select new
                            {
                                PODate = po.OrderDate,
                                custName = cst.name,
                                POId = pg.POId,
                                VendorName = ven.CompanyName,
                                VPONumber = pg.VPONumber,
                                PONumber = po.PONumber,
                                VendorPrice = pg.VendorPrice,
                                NetAmount = pg.NetAmount,
                                SelPrice = pg.SelPrice,
                                POAssignTo = poasn.Name,
                                LMRemarks = c.LMRemarks,
                                Status = c.Status
                            }
                        into g
                            group g by new { g.PODate, g.LMRemarks, g.custName, g.POId, g.VendorName, g.VPONumber, g.PONumber, g.NetAmount, g.SelPrice, g.VendorPrice, g.POAssignTo, g.Status } into ge
                            select new
                            {
                                PODate = ge.Key.PODate,
                                CustName = ge.Key.custName,
                                POId = ge.Key.POId,
                                VendorName = ge.Key.VendorName,
                                VPONumber = ge.Key.VPONumber,
                                PONumber = ge.Key.PONumber,
                                VendorPrice = Math.Round(ge.Key.NetAmount, 2),
                                SelPrice = Math.Round(ge.Key.SelPrice, 2),
                                MGNAmt = Math.Round((ge.Key.SelPrice - ge.Key.NetAmount) * 100 / ge.Key.SelPrice, 2),
                                POAssignTo = ge.Key.POAssignTo,
                                Remarks = ge.Key.LMRemarks,
                                Status = ge.Key.Status
                            }).Distinct().ToList();
                // This left-joins payment requests by VPONumber. Where a request exists, the row
                // is kept only if the request status is "RP". Where none exists, the row is kept
                // only if the line's own status is "RP". So RPP and RPC lines appear only through
                // an RP payment request.
                var reqpay = (from tbl in list
                              join pi in context.PORequestPayments.ToList()
                              on tbl.VPONumber equals pi.VPONumber into pipg
                              from pp in pipg.DefaultIfEmpty()
                              where (pp != null ? pp.Status == "RP" : tbl.Status == "RP")
                              group tbl by new
                              {
                                  CustmName = tbl.CustName,
                                  POId = tbl.POId,
                                  VendorId = tbl.VendorName,
                                  VPONumber = tbl.VPONumber,
                                  Margin = tbl.MGNAmt,
                                  VendorPrice = tbl.VendorPrice,
                                  SelPrice = tbl.SelPrice,
                                  Remarks = tbl.Remarks,
                                  PmntReqNo = pp != null ? pp.PmntReqNo : "",
                                  PmntReqDt = pp != null ? pp.SysCreated : Convert.ToDateTime("01/01/1900"),
                                  PORemarks = pp != null ? pp.Remark : "",
                                  PIUpload = pp != null ? pp.PIUpload : ""
                              } into gd
                              select new
                              {
                                  // Rows with the same VPO, prices and request are merged here.
                                  // Their distinct PO numbers, order dates and assignee names are
                                  // each joined with commas.
                                  PONumber = String.Join(",", gd.Select(d => d.PONumber).Distinct()),
                                  PODate = String.Join(",", gd.Select(d => d.PODate.ToString(dpDateFormat)).Distinct()),
                                  VPONumber = gd.Key.VPONumber,
                                  POId = gd.Key.POId,
                                  CustName = gd.Key.CustmName,
                                  VendorId = gd.Key.VendorId,
                                  VendorPrice = gd.Key.VendorPrice,
                                  Price = gd.Key.SelPrice,
                                  MGNAmt = gd.Key.Margin,
                                  POAssignTo = String.Join(",", gd.Select(d => d.POAssignTo).Distinct()),
                                  Remarks = gd.Key.Remarks,
                                  PmntReqNo = gd.Key.PmntReqNo,
                                  PReqDate = gd.Key.PmntReqDt,
                                  PORRemarks = gd.Key.PORemarks,
                                  PIUpload = gd.Key.PIUpload
                              }).Distinct().ToList();
                // The ordering is applied before grouping; GroupBy in LINQ to Objects keeps
                // first-occurrence order, so groups come out with the newest payment request
                // first. The request date becomes a dpDateFormat string at this step.
                model.PurchaseOrdersModelList = (from tbl in reqpay
                                                 orderby tbl.PReqDate descending
                                                 group tbl by new
                                                 {
                                                     CustomerName = tbl.CustName,
                                                     POId = tbl.POId,
                                                     PONumber = tbl.PONumber,
                                                     OrderDate = tbl.PODate,
                                                     VendorId = tbl.VendorId,
                                                     VPONumber = tbl.VPONumber,
                                                     POAssignTo = tbl.POAssignTo,
                                                     Margin = tbl.MGNAmt,
                                                     VendorPrice = tbl.VendorPrice,
                                                     Price = tbl.Price,
                                                     LMRemarks = tbl.Remarks,
                                                     PmntReqNo = tbl != null ? tbl.PmntReqNo : "",
                                                     PReqDate = tbl != null ? tbl.PReqDate.ToString(dpDateFormat) : "",
                                                     PORRemarks = tbl != null ? tbl.PORRemarks : "",
                                                     PIUpload = tbl != null ? tbl.PIUpload : ""
                                                 } into pg
                                                 select new PurchaseOrdersModel
                                                 {
                                                     PONumber = pg.Key.PONumber,
                                                     OrderDate = pg.Key.OrderDate,
                                                     VPONumber = pg.Key.VPONumber,
                                                     POId = pg.Key.POId,
                                                     CustomerName = pg.Key.CustomerName,
                                                     VendorId = pg.Key.VendorId,
                                                     VendorPrice = pg.Key.VendorPrice,
                                                     Price = pg.Key.Price,
                                                     Margin = pg.Key.Margin,
                                                     POAssignTo = pg.Key.POAssignTo,
                                                     LMRemarks = pg.Key.LMRemarks,
                                                     PmntReqNo = pg.Key.PmntReqNo,
                                                     PReqDate = pg.Key.PReqDate,
                                                     PORRemarks = pg.Key.PORRemarks,
                                                     PIUpload = pg.Key.PIUpload
                                                 }).Distinct().ToList();
                // The same model instance that was passed in is returned, now carrying the profile
                // and the order list.
                return model;
            }
            catch (Exception ex)
            {
                // The message joins the original text, action type, action name, controller name
                // and this method's name with "@~@" separators, and the original exception is kept
                // as the inner exception.
                string errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorMessage, ex);
            }
        }
    }
}

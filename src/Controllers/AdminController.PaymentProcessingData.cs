/*
 * Builds the payment-processing list by joining generated purchase-order lines, purchase orders,
 * customers, vendors, assignees and payment requests, then filtering and summarising them into at
 * most 1000 PurchaseOrdersModel rows. Prices are first totalled per VPONumber and then attached
 * back to each line. An optional PO id and date range narrow the result, and profiles with EmpType
 * "User" see only POs assigned to them. Any failure is rethrown with the controller, action and
 * method names added.
 */
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills UserProfileModels and PurchaseOrdersModelList on the model it receives and returns
        /// that same instance. poid may match a POGenerate POId or a purchase order PONumber, and
        /// an empty string turns that filter off.
        /// </summary>
        private PaymentProcessingViewModel BindPaymentProcessingViewModel(PaymentProcessingViewModel model, string poid, string strdate,
            string enddate)
        {
            // Every exception, including a FormatException from a bad date, is rethrown as a new
            // Exception whose message joins the original message, actionType, actionName,
            // controllerName and the method name with "@~@", keeping the original as
            // InnerException.
            try
            {
                DateTime sdt;
                DateTime dt;
                // Each bound keeps default(DateTime) when its string is null or whitespace.
                dt = default(DateTime);
                sdt = default(DateTime);
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // Only text in the exact dpDateFormat pattern parses; anything else throws and
                    // ends in the catch.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);

                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);

                }
                // The current user's EmpType and Id drive the POAssignTo filter further down.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                var emptype = model.UserProfileModels.EmpType;
                var id = model.UserProfileModels.Id;
                var pogen = context.POGenerates;
                var poo = context.PurOrds;
                // This step runs in the database and joins each line in one of the eight payment
                // statuses to its purchase order. SelPrice is the discounted line total plus GST:
                // Price 120, Discount 20, Quantity 3 and GST 18 give 300 + 54 = 354. VendorPrice
                // adds GST to the unit vendor price without multiplying by Quantity.
                var hpogen = (from tbl in pogen
                              join po in poo on tbl.POPId equals po.POPId
                              where
                                   tbl.Status == "RPC" || tbl.Status == "RPP" || tbl.Status == "RPA" || tbl.Status == "PPP" || tbl.Status == "PPC" || tbl.Status == "MR" || tbl.Status == "MRC" || tbl.Status == "MRP"
                              select new
                              {
                                  tbl.POId,
                                  tbl.VPONumber,
                                  tbl.VendorId,
                                  SelPrice = (tbl.Price - po.Discount) * tbl.Quantity + (tbl.Price - po.Discount) * tbl.Quantity * tbl.GST / 100,
                                  NetAmount = tbl.NetAmount,
                                  VendorPrice = tbl.VendorPrice + (tbl.VendorPrice * tbl.GST / 100),
                                  Status = tbl.Status
                              }).ToList();
                // This in-memory step sums prices for lines that share POId, VPONumber and
                // NetAmount.
                var pr = (from tbl in hpogen
                          group tbl by new { tbl.POId, tbl.VPONumber, tbl.NetAmount } into g

                          select new
                          {
                              g.Key.POId,
                              g.Key.VPONumber,
                              SelPrice = g.Sum(d => d.SelPrice),
                              VendorPrice = g.Sum(d => d.VendorPrice),
                              g.Key.NetAmount
                          }).ToList();
                // Rows of one VPONumber and NetAmount are merged, and their POIds are joined with
                // commas, so "A" and "B" become "A,B".
                var vpr = (from tbl in pr
                           group tbl by new { tbl.VPONumber, tbl.NetAmount } into g
                           select new
                           {
                               POId = string.Join(",", g.Select(d => d.POId)),
                               g.Key.VPONumber,
                               SelPrice = g.Sum(d => d.SelPrice),
                               VendorPrice = g.Sum(d => d.VendorPrice),
                               g.Key.NetAmount
                           }).ToList();
                // The full POGenerates table is loaded, and each line is joined to its VPONumber
                // totals. This join and the next three run over in-memory lists.
                var pogendata = (from info in context.POGenerates.ToList()
                                 join inf in vpr on info.VPONumber equals inf.VPONumber
                                 select new
                                 {
                                     tbl = info,
                                     pg = inf
                                 });
                var podataa = (from inf in pogendata
                               join info in context.PurOrds.ToList() on inf.tbl.POPId equals info.POPId
                               select new
                               {
                                   tbl = inf.tbl,
                                   pg = inf.pg,
                                   po = info
                               });
                // Customers come from maincontext, a separate context, which is why this join runs
                // in memory. Purchase orders with no matching customer_id are dropped.
                var podatac = (from inf in podataa
                               join info in maincontext.tbl_customer_master.ToList() on inf.po.CustomerId equals info.customer_id
                               select new
                               {
                                   tbl = inf.tbl,
                                   pg = inf.pg,
                                   po = inf.po,
                                   cst = info
                               });

                // Lines whose vendor or assignee is missing are dropped. Unless either date string
                // is "", PADate must fall between sdt and dt by calendar day, inclusive. For
                // EmpType "User" only the user's own POs pass, while other types compare
                // POAssignTo with itself.
                var dataa = (from inf in podatac
                             join ven in context.VendorInfos.ToList() on inf.tbl.VendorId equals ven.Id
                             join poasn in context.UserProfiles.ToList() on inf.po.POAssignTo equals poasn.Id
                             where
                                   (inf.tbl.POId == (poid == "" ? inf.tbl.POId : poid) || inf.po.PONumber == (poid == "" ? inf.po.PONumber : poid)) &&
                                   (strdate != "" && enddate != "" ? inf.tbl.PADate.Date >= sdt.Date && inf.tbl.PADate.Date <= dt.Date : inf.tbl.PADate.Date == inf.tbl.PADate.Date)
                                   && (inf.tbl.Status == "RPC" || inf.tbl.Status == "RPP" || inf.tbl.Status == "RPA" || inf.tbl.Status == "PPP" || inf.tbl.Status == "PPC" || inf.tbl.Status == "MR" || inf.tbl.Status == "MRC" || inf.tbl.Status == "MRP")
                                   && inf.po.POAssignTo == (emptype == "User" ? id : inf.po.POAssignTo)
                             orderby inf.tbl.PADate descending, inf.po.OrderDate descending
                             group inf.po by new
                             {
                                 inf.po.OrderDate,
                                 inf.tbl.PADate,
                                 inf.cst.name,
                                 inf.pg.POId,
                                 ven.CompanyName,
                                 inf.tbl.VPONumber, inf.po.PONumber,
                                 inf.pg.VendorPrice,
                                 inf.pg.NetAmount,
                                 inf.pg.SelPrice,
                                 inf.tbl.Status,
                                 POAsnTo = poasn.Name,
                                 inf.tbl.LMRemarks
                             } into g

                             select new
                             {
                                 // VendorPrice shows the rounded NetAmount. Margin is the
                                 // percentage of SelPrice left after NetAmount: SelPrice 1000 and
                                 // NetAmount 850 give 150 * 100 / 1000 = 15.
                                 g.Key.PONumber,
                                 g.Key.PADate,
                                 g.Key.OrderDate,
                                 g.Key.VPONumber,
                                 g.Key.POId,
                                 CustomerName = g.Key.name,
                                 VendorId = g.Key.CompanyName,
                                 VendorPrice = Math.Round(g.Key.NetAmount, 2),
                                 Price = Math.Round(g.Key.SelPrice, 2),
                                 Margin = Math.Round((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice, 2),
                                 g.Key.Status,
                                 POAssignTo = g.Key.POAsnTo,
                                 g.Key.LMRemarks
                             }).Distinct().ToList();

                // All payment requests are loaded and matched by VPONumber. Because PmntReqNo is a
                // grouping key, a row can appear once for each matching request.
                var prlist = (from prp in context.PORequestPayments
                              select prp).ToList();

                // Rows with no request, or whose request has no Status, keep their own status,
                // which is already limited to the same set. Rows with a request pass only if its
                // status is RPA, PPP or PPC.
                var pmnt = (from tbl in dataa
                            join pi in prlist on tbl.VPONumber equals pi.VPONumber into pipg
                            from pp in pipg.DefaultIfEmpty()
                            where
                            (pp?.Status == null ? tbl.Status == "RPC" || tbl.Status == "RPP" || tbl.Status == "RPA" || tbl.Status == "PPP" || tbl.Status == "PPC" || tbl.Status == "MR" || tbl.Status == "MRC" || tbl.Status == "MRP" :
                            pp?.Status == "RPA" || pp?.Status == "PPP" || pp?.Status == "PPC")
                            group tbl by new
                            {
                                // PRStatus falls back to "" when there is no request or no request
                                // status, so it is never null. PADate takes the request's date
                                // unless that date formats as 01/01/1900 or 01-01-1900.
                                tbl.CustomerName,
                                tbl.POId,
                                tbl.VendorId,
                                tbl.VPONumber,
                                tbl.Margin,
                                tbl.VendorPrice,
                                tbl.Price,
                                tbl.LMRemarks,
                                tbl.Status,
                                PRStatus = pp == null ? "" : pp?.Status ?? "",
                                PADate = pp == null ? tbl.PADate : (pp.PADate.ToString(dpDateFormat) != "01/01/1900" && pp.PADate.ToString(dpDateFormat) != "01-01-1900" ? pp.PADate : tbl.PADate),
                                PmntReqNo = (pp != null ? pp.PmntReqNo : ""),
                                PORRemarks = (pp != null ? pp.Remark : ""),
                                PIUpload = (pp != null ? pp.PIUpload : ""),
                            } into g
                            select new
                            {
                                // PONumber, OrderDate and POAssignTo become distinct comma lists.
                                // PRStatus is never null, so Status always uses the first branch:
                                // RPA maps to Pending, RPC to Success and RPP to Partial. Any
                                // other value falls back to the line status, where RP and RPA map
                                // to Pending, PPP to Partial, and PPC, MR, MRP, MRC and RPC to
                                // Success. For example, a request with PPC on a line with MR gives
                                // Success.
                                PONumber = string.Join(",", g.Select(d => d.PONumber).Distinct()),
                                g.Key.PADate,
                                OrderDate = string.Join(",", g.Select(d => d.OrderDate.ToString(dpDateFormat)).Distinct()),
                                g.Key.VPONumber,
                                g.Key.POId,
                                g.Key.CustomerName,
                                g.Key.VendorId,
                                g.Key.VendorPrice,
                                g.Key.Price,
                                g.Key.Margin,
                                Status = g.Key.PRStatus != null ? g.Key.PRStatus == "RPA" ? "Pending" : g.Key.PRStatus == "RPC" ? "Success" : g.Key.PRStatus == "RPP" ? "Partial" : g.Key.Status == "RP" ? "Pending" : g.Key.Status == "RPA" ? "Pending" :
                            g.Key.Status == "PPP" ? "Partial" : g.Key.Status == "PPC" ? "Success" :
                            g.Key.Status == "MR" ? "Success" :
                            g.Key.Status == "MRP" ? "Success" :
                            g.Key.Status == "MRC" ? "Success" :
                            g.Key.Status == "RPC" ? "Success" : ""
                                            : "",
                                POAssignTo = string.Join(",", g.Select(d => d.POAssignTo).Distinct()),
                                g.Key.LMRemarks,
                                g.Key.PmntReqNo,
                                g.Key.PORRemarks,
                                g.Key.PIUpload
                            }).Distinct().ToList();
                // Rows are sorted while PADate is still a DateTime, so order follows real dates,
                // and only the 1000 newest are kept.
                model.PurchaseOrdersModelList = pmnt.OrderByDescending(tbl => tbl.PADate).Select(tbl => new PurchaseOrdersModel
                {
                    PONumber = tbl.PONumber,
                    PADate = tbl.PADate.ToString(dpDateFormat),
                    OrderDate = tbl.OrderDate,
                    VPONumber = tbl.VPONumber,
                    POId = tbl.POId,
                    CustomerName = tbl.CustomerName,
                    VendorId = tbl.VendorId,
                    VendorPrice = tbl.VendorPrice,
                    Price = tbl.Price,
                    Margin = tbl.Margin,
                    Status = tbl.Status,
                    POAssignTo = tbl.POAssignTo,
                    LMRemarks = tbl.LMRemarks,
                    PmntReqNo = tbl.PmntReqNo,
                    PORRemarks = tbl.PORRemarks,
                    PIUpload = tbl.PIUpload,

                }).Take(1000).ToList();
                return (model);
            }
            catch (Exception objErr) { string strMessage = objErr.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name; throw new Exception(strMessage, objErr); }
        }
    }
}

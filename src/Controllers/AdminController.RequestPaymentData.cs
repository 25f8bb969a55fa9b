/*
 * Builds the rows of a request-payment listing from purchase-order data and stores them on the
 * view model passed in. The method first totals GST-inclusive selling and vendor prices per vendor
 * PO number in a database query. It then joins those totals in memory with the order, customer,
 * vendor, assignee and payment-request tables. Rows are filtered by an optional PO id or PO
 * number, an optional order-date range and the employee type of the profile loaded for cUserId,
 * and duplicates are collapsed by grouping. Any failure is rethrown wrapped with the controller's
 * action and method names.
 */
using System.Data.Entity.Core.Objects;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using System;
using System.Data.Entity;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Xml.Serialization;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region POView
        /// <summary>
        /// Returns the same model instance it was given, with UserProfileModels and
        /// PurchaseOrdersModelList filled in; an empty poid matches every order.
        /// </summary>
        private RequestPaymentViewModel BindRequestPaymentViewModel(RequestPaymentViewModel model, string poid, string strdate, string enddate)
        {
            try
            {
                // Both dates stay default when their strings are blank; the range filter below
                // decides whether to use them by testing the raw strings against "".
                DateTime sdt = default;
                DateTime dt = default;
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // EmpType and Id drive the assignment filter below: an EmpType of "User" limits
                // rows to orders assigned to that Id, and any other type sees all assignees.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string Emptype = model.UserProfileModels.EmpType;
                string UserId = model.UserProfileModels.Id;
                // Runs in the database up to ToList. SelPrice is the discounted unit price times
                // quantity plus GST: Price 100, Discount 10, Quantity 2 and GST 18 give 180 + 32.4
                // = 212.4. VendorPrice adds GST to the vendor's price the same way.
                var poAssignTo = context.POGenerates.Join(context.PurOrds, tbl => tbl.POPId, po => po.POPId, (tbl, po) => new { tbl, po })
                     .Where(h => h.tbl.Status == "AP" || h.tbl.Status == "RPP" || h.tbl.Status == "RPC" || h.tbl.Status == "RP" || h.tbl.Status == "PPP")
                     .Select(bns => new
                     {
                         bns.tbl.POId,
                         bns.tbl.VPONumber,
                         bns.tbl.VendorId,
                         SelPrice = (bns.tbl.Price - bns.po.Discount) * (bns.tbl.Quantity) + ((bns.tbl.Price - bns.po.Discount) * (bns.tbl.Quantity) * (bns.tbl.GST) / 100),
                         NetAmount = (bns.tbl.NetAmount),
                         VendorPrice = (bns.tbl.VendorPrice) + ((bns.tbl.VendorPrice) * (bns.tbl.GST) / 100),
                         bns.tbl.Status,
                     }).ToList();
                // Sums the line values per PO id within each vendor PO number and net amount.
                var poAssingdList = poAssignTo.GroupBy(pr => new
                {
                    pr.POId,
                    pr.VPONumber,
                    pr.NetAmount
                })
                .Select(g => new
                {
                    g.Key.POId,
                    g.Key.VPONumber,
                    SelPrice = g.Sum(d => d.SelPrice),
                    VendorPrice = g.Sum(d => d.VendorPrice),
                    g.Key.NetAmount,
                }).ToList();

                // Merges the PO ids sharing a vendor PO number and net amount into one
                // comma-separated POId, e.g. "12,15", and sums their prices.
                var poAssingdPrice = poAssingdList.GroupBy(pr => new
                {
                    pr.VPONumber,
                    pr.NetAmount
                })
                .Select(g => new
                {
                    POId = string.Join(",", g.Select(d => d.POId)),
                    g.Key.VPONumber,
                    SelPrice = g.Sum(d => d.SelPrice),
                    VendorPrice = g.Sum(d => d.VendorPrice),
                    g.Key.NetAmount
                }).ToList();
                // Every table is loaded with ToList so the joins run in memory; customers come
                // from maincontext, and one LINQ to Entities query cannot span two contexts. POId
                // is taken from the merged totals, so it holds the comma-separated list rather
                // than the row's own id. When either date string is empty the date test compares
                // OrderDate with itself, which keeps orders of any date.
                var listdataa = context.POGenerates.ToList().Join(poAssingdPrice, tbl => tbl.VPONumber, pg => pg.VPONumber, (tbl, pg) => new { tbl, pg }).Join(context.PurOrds.ToList(), c => c.tbl.POPId, po => po.POPId, (c, po) => new { c, po })
                    .Join(maincontext.tbl_customer_master.ToList(), c => c.po.CustomerId, cst => cst.customer_id, (c, cst) => new { c, cst })
                    .Join(context.VendorInfos.ToList(), c => c.c.c.tbl.VendorId, ven => ven.Id, (c, ven) => new { c, ven })
                    .Join(context.UserProfiles.ToList(), c => c.c.c.po.POAssignTo, poasn => poasn.Id, (c, poasn) => new { c, poasn }).Where(c => (c.c.c.c.c.tbl.POId == (poid == "" ? c.c.c.c.c.tbl.POId : poid) || c.c.c.c.po.PONumber == (poid == "" ? c.c.c.c.po.PONumber : poid)) && ((strdate != "" && enddate != "") ? (c.c.c.c.po.OrderDate.Date >= sdt.Date && c.c.c.c.po.OrderDate.Date <= dt.Date) : (c.c.c.c.po.OrderDate.Date == c.c.c.c.po.OrderDate.Date)) && (c.c.c.c.c.tbl.Status == "AP" || c.c.c.c.c.tbl.Status == "RP" || c.c.c.c.c.tbl.Status == "RPC" || c.c.c.c.c.tbl.Status == "RPP" || c.c.c.c.c.tbl.Status == "PPP") && (c.c.c.c.po.POAssignTo == (Emptype == "User" ? UserId : c.c.c.c.po.POAssignTo)))
                    .Select(c => new
                    {
                        c.c.c.c.po.OrderDate,
                        c.c.c.c.c.tbl.POADate,
                        c.c.c.cst.name,
                        c.c.c.c.c.pg.POId,
                        c.c.ven.CompanyName,
                        c.c.c.c.c.tbl.VPONumber,
                        c.c.c.c.po.PONumber,
                        c.c.c.c.c.pg.VendorPrice,
                        c.c.c.c.c.pg.NetAmount,
                        c.c.c.c.c.pg.SelPrice,
                        c.c.c.c.c.tbl.Status,
                        POAsnTo = c.poasn.Name,
                        c.c.c.c.c.tbl.LMRemarks
                    });
                // Grouping on every selected field removes the duplicates the joins produce for
                // one vendor PO. VendorPrice here shows NetAmount, not the summed vendor price.
                // Margin is the share of the selling price kept: SelPrice 212.4 and NetAmount 180
                // give 32.4 × 100 / 212.4 ≈ 15.25. Status RPC maps to Success, RPP and PPP to
                // Partial, and AP and RP to Pending.
                var poDataList = listdataa
                    .GroupBy(g => new
                    {
                        g.POADate,
                        g.name,
                        g.POId,
                        g.CompanyName,
                        g.VPONumber, g.PONumber, g.OrderDate, g.VendorPrice,
                        g.NetAmount,
                        g.SelPrice,
                        g.Status, g.POAsnTo, g.LMRemarks
                    })
                    .Select(g => new
                    {
                        g.Key.PONumber,
                        g.Key.POADate,
                        g.Key.OrderDate,
                        g.Key.VPONumber,
                        g.Key.POId,
                        CustomerName = g.Key.name,
                        VendorId = g.Key.CompanyName,
                        VendorPrice = Math.Round(g.Key.NetAmount, 2),
                        Price = Math.Round(g.Key.SelPrice, 2),
                        Margin = Math.Round(((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice), 2),
                        Status = g.Key.Status == "RPC" ? "Success" : (g.Key.Status == "RPP" ? "Partial" : ((g.Key.Status == "PPP") ? "Partial" : "Pending")),
                        POAssignTo = g.Key.POAsnTo,
                        g.Key.LMRemarks
                    }).Distinct().ToList();
                // Left join with payment requests by vendor PO number; a PO without one gets an
                // empty PIUpload, and each distinct PIUpload value yields its own row. GroupBy
                // keeps groups in first-appearance order, so the descending POADate sort carries
                // into the result, while PO numbers, order dates and assignees within a group
                // become distinct comma-separated values.
                model.PurchaseOrdersModelList = poDataList
                  .GroupJoin(context.PORequestPayments.ToList(), tbl => tbl.VPONumber, pi => pi.VPONumber, (tbl, pipg) => new { tbl, pipg })
                  .SelectMany(c => c.pipg.DefaultIfEmpty(), (c, pp) => new { c, pp })
                  .OrderByDescending(c => c.c.tbl.POADate)
                  .GroupBy(c => new
                  {
                      c.c.tbl.POADate,
                      c.c.tbl.CustomerName,
                      c.c.tbl.POId,
                      c.c.tbl.VendorId,
                      c.c.tbl.VPONumber,
                      c.c.tbl.Margin,
                      c.c.tbl.VendorPrice,
                      c.c.tbl.Price,
                      c.c.tbl.LMRemarks,
                      c.c.tbl.Status,
                      PIUpload = c.pp != null ? c.pp.PIUpload : ""
                  }, c => c.c.tbl)
                  .Select(g => new PurchaseOrdersModel
                  {
                      PONumber = string.Join(",", g.Select(d => d.PONumber).Distinct()),
                      POADate = g.Key.POADate.ToString(dpDateFormat),
                      OrderDate = string.Join(",", g.Select(d => d.OrderDate.ToString(dpDateFormat)).Distinct()),
                      VPONumber = g.Key.VPONumber,
                      POId = g.Key.POId,
                      CustomerName = g.Key.CustomerName,
                      VendorId = g.Key.VendorId,
                      VendorPrice = g.Key.VendorPrice,
                      Price = g.Key.Price,
                      Margin = g.Key.Margin,
                      Status = g.Key.Status,
                      POAssignTo = string.Join(",", g.Select(d => d.POAssignTo).Distinct()),
                      LMRemarks = g.Key.LMRemarks,
                      PIUpload = g.Key.PIUpload
                  }).Distinct().ToList();
                return model;
            }
            catch (Exception ex)
            {
                // The message joins the original text with action type, action name, controller
                // name and this method's name using "@~@" separators, and keeps the original
                // exception as InnerException.
                Exception ex1 = new Exception(ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, ex);
                throw ex1;
            }
        }
        #endregion POView
    }
}

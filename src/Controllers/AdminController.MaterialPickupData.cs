/*
 * Fills a MaterialPickupViewModel with purchase-order lines whose generated POs have status PPP,
 * PPC or MRP. GST-inclusive selling and vendor prices are first totalled per vendor PO number.
 * Those totals are then joined back to orders, customers, vendors and assignees in memory. The
 * rows are filtered by an optional PO id or number, an optional order-date range and, for users of
 * type User, by assignment to the current user. Rows that differ only in PO number, order date or
 * assignee are merged, with those values comma-joined.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        private MaterialPickupViewModel BindMaterialPickupViewModel(MaterialPickupViewModel model, string poid, string strdate, string enddate)
        {
            try
            {
                // Both dates start as DateTime.MinValue. They only take part in filtering when
                // both strings are non-blank, so a single date is ignored.
                DateTime sdt = new DateTime(), dt = new DateTime();
                if (!String.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws on text that does not match dpDateFormat, and the catch
                    // below wraps that error.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }

                if (!String.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // The current user's EmpType and Id decide below whether results are limited to
                // orders assigned to that user.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string emptype = model.UserProfileModels.EmpType;
                string id = model.UserProfileModels.Id;

                // SelPrice is the discounted line total plus GST as a percentage. For example,
                // Price 100, Discount 10, Quantity 2 and GST 18 give 180 + 32.4 = 212.4.
                var PurOrdList = (from tbl in context.POGenerates
                                  join po in context.PurOrds on tbl.POPId equals po.POPId
                                  where (tbl.Status == "PPP" || tbl.Status == "PPC" || tbl.Status == "MRP")
                                  select new { tbl.POId, tbl.VPONumber, tbl.VendorId, SelPrice = ((tbl.Price - po.Discount) * tbl.Quantity) + ((((tbl.Price - po.Discount) * tbl.Quantity) * tbl.GST) / 100), tbl.NetAmount, VendorPrice = tbl.VendorPrice + ((tbl.VendorPrice * tbl.GST) / 100), tbl.Status }).ToList();


                // Sums prices per POId, keeping VPONumber and NetAmount so the next step can
                // regroup by them.
                var resultFData = PurOrdList.GroupBy(pr => new { pr.POId, pr.VPONumber, pr.NetAmount }).Select(g => new { g.Key.POId, g.Key.VPONumber, SelPrice = g.Select(d => d.SelPrice).Sum(), VendorPrice = g.Select(d => d.VendorPrice).Sum(), g.Key.NetAmount }).ToList();

                // Collapses POIds that share a VPONumber and NetAmount into one comma-separated
                // POId string with combined totals.
                var resultSData = resultFData.GroupBy(pr => new { pr.VPONumber, pr.NetAmount }).Select(g => new { POId = String.Join(",", g.Select(d => d.POId)), g.Key.VPONumber, SelPrice = g.Select(d => d.SelPrice).Sum(), VendorPrice = g.Select(d => d.VendorPrice).Sum(), g.Key.NetAmount }).ToList();

                // Every table is materialized so the join can span context, maincontext and the
                // in-memory totals. An empty poid disables the id/number filter. The date range is
                // inclusive on the date part. The displayed VendorPrice is NetAmount, and Margin
                // is the share of SelPrice above it; for example, SelPrice 200 and NetAmount 150
                // give 25. PPC and MRP display as Pending, while PPP displays as blank.
                var results = (from tbl in context.POGenerates.ToList()
                               join pg in resultSData on new { tbl.VPONumber, tbl.NetAmount } equals new { pg.VPONumber, pg.NetAmount }
                               join po in context.PurOrds.ToList() on tbl.POPId equals po.POPId
                               join cst in maincontext.tbl_customer_master.ToList() on po.CustomerId equals cst.customer_id
                               join ven in context.VendorInfos.ToList() on tbl.VendorId equals ven.Id
                               join poasn in context.UserProfiles.ToList() on po.POAssignTo equals poasn.Id
                               where (tbl.POId == (poid == "" ? tbl.POId : poid) || po.PONumber == (poid == "" ? po.PONumber : poid))
                               && (!String.IsNullOrWhiteSpace(strdate) && !String.IsNullOrWhiteSpace(enddate) ? (po.OrderDate.Date >= sdt.Date && po.OrderDate.Date <= dt.Date) : (po.OrderDate.Date == po.OrderDate.Date))
                               && (tbl.Status == "PPP" || tbl.Status == "PPC" || tbl.Status == "MRP")
                               && po.POAssignTo == (emptype == "User" ? id : po.POAssignTo)
                               orderby po.OrderDate descending
                               group po by new { po.OrderDate, cst.name, pg.POId, ven.CompanyName, pg.VPONumber, po.PONumber, pg.VendorPrice, pg.NetAmount, pg.SelPrice, tbl.Status, POAsnTo = poasn.Name, tbl.LMRemarks } into g
                               select new { g.Key.PONumber, g.Key.OrderDate, g.Key.VPONumber, g.Key.POId, CustomerName = g.Key.name, VendorId = g.Key.CompanyName, VendorPrice = Math.Round(g.Key.NetAmount, 2), Price = Math.Round(g.Key.SelPrice, 2), Margin = Math.Round((((g.Key.SelPrice - g.Key.NetAmount) * 100) / g.Key.SelPrice), 2), Status = g.Key.Status == "PPC" ? "Pending" : g.Key.Status == "MRP" ? "Pending" : "", POAssignTo = g.Key.POAsnTo, g.Key.LMRemarks }).Distinct();



                // Groups on everything except PONumber, OrderDate and POAssignTo, so one vendor PO
                // spanning several orders becomes a single row.
                model.PurchaseOrdersModelList = (from tbl in results.ToList().OrderByDescending(tbl => tbl.OrderDate)
                                                 group tbl by new { tbl.CustomerName, tbl.POId, tbl.VPONumber, tbl.VendorId, tbl.VendorPrice, tbl.Price, tbl.Margin, tbl.Status, tbl.LMRemarks } into g
                                                 select new PurchaseOrdersModel
                                                 {
                                                     // Distinct keeps each PO number once even when
                                                     // several source rows repeat it.
                                                     PONumber = string.Join(",", g.Select(d => d.PONumber).Distinct()),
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
                                                     LMRemarks = g.Key.LMRemarks
                                                 }).Distinct().ToList();
            }
            catch (Exception e)
            {

                // Rethrows with the original as inner exception and appends the action type,
                // action name, controller name and this method's name, each separated by "@~@".
                throw new Exception(e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }

            // Returns the same instance it was given, now populated.
            return model;
        }        
    }
}

/*
 * Builds the purchase-order approval list for the admin area. It reads generated vendor purchase
 * orders with status G, prices them from their order lines, and fills
 * model.PurchaseOrdersModelList with one formatted row per approval entry. Prices are totalled
 * first per POId and then per vendor PO number and net amount. Those totals are joined back onto
 * the order, customer, vendor and user records for display. The optional poid and date strings
 * narrow the rows, and a profile whose EmpType is User sees only orders assigned to it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills and returns the same model instance that was passed in. poid may hold either a
        /// POId or a PONumber, and strdate and enddate must match dpDateFormat exactly, because
        /// ParseExact throws on any other layout and the catch below wraps that error.
        /// </summary>
        private POApproveViewModel BindPOApproveViewModel(POApproveViewModel model, string poid, string strdate, string enddate)
        {
            try
            {
                // Both dates stay at the DateTime default when their strings are blank. They are
                // only compared when both strings are non-empty, so a single supplied date has no
                // effect on the filter.
                DateTime sdt = new DateTime();
                DateTime dt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // The current user's profile decides the visibility rule applied in the big query:
                // emptype selects whether the assignee filter is active, and id is the value it
                // compares against.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                var emptype = model.UserProfileModels.EmpType;
                var id = model.UserProfileModels.Id;

                // Runs against context and is then materialised by ToList, so all the arithmetic
                // below it happens in memory. Each row's SelPrice is the discounted line total
                // plus GST on it. For example, Price 110, Discount 10, Quantity 2 and GST 18 give
                // 100 × 2 = 200, plus 200 × 18 / 100 = 36, which is 236. VendorPrice adds GST to
                // the vendor's unit price in the same way.
                var poapprove = (from tbl in context.POGenerates
                                 join po in context.PurOrds on tbl.POPId equals po.POPId
                                 where tbl.Status == "G"
                                 select new
                                 {
                                     tbl.POId,
                                     tbl.VPONumber,
                                     tbl.VendorId,
                                     SelPrice = (tbl.Price - po.Discount) * tbl.Quantity + (tbl.Price - po.Discount) * tbl.Quantity * tbl.GST / 100,
                                     tbl.NetAmount,
                                     VendorPrice = tbl.VendorPrice + tbl.VendorPrice * tbl.GST / 100,
                                     tbl.Status,
                                 }).ToList();
                // Collapses the order lines into one row per POId, VPONumber and NetAmount,
                // summing both prices across that order's lines.
                var vponumber = (from r in poapprove
                                 group r by new
                                 {
                                     r.POId,
                                     r.VPONumber,
                                     r.NetAmount
                                 } into g
                                 select new
                                 {
                                     POId = g.Key.POId,
                                     VPONumber = g.Key.VPONumber,
                                     SelPrice = g.Sum(d => d.SelPrice),
                                     VendorPrice = g.Sum(d => d.VendorPrice),
                                     NetAmount = g.Key.NetAmount,
                                 }
                                 ).ToList();
                // Merges every POId that shares a vendor PO number and net amount into one row.
                // Their ids are joined with commas, for example "12,15", and their prices are
                // summed again. That joined string becomes the POId shown to the user.
                var model_PurOrdModelsList = (from r in vponumber
                                              group r by new
                                              {
                                                  r.VPONumber,
                                                  r.NetAmount
                                              } into g
                                              select new
                                              {
                                                  POId = string.Join(",", g.Select(x => x.POId)),
                                                  VPONumber = g.Key.VPONumber,
                                                  SelPrice = g.Sum(d => d.SelPrice),
                                                  VendorPrice = g.Sum(d => d.VendorPrice),
                                                  NetAmount = g.Key.NetAmount,
                                              }
                                 ).ToList();
                // Every source table is pulled into memory with ToList before joining, because the
                // grouped list above is a local collection. Customers come from maincontext rather
                // than context. The assignee join is an inner join, so rows whose POAssignTo has
                // no matching profile are dropped. The assign-by, sourced-by and generate-by joins
                // are left joins, and their names become "" when no profile matches.
                var purchaseordersmodel = (from tbl in context.POGenerates.ToList()
                                           join pg in model_PurOrdModelsList on new { tbl.VPONumber, tbl.NetAmount } equals new { pg.VPONumber, pg.NetAmount }
                                           join po in context.PurOrds.ToList() on tbl.POPId equals po.POPId
                                           join cst in maincontext.tbl_customer_master.ToList() on po.CustomerId equals cst.customer_id
                                           join ven in context.VendorInfos.ToList() on tbl.VendorId equals ven.Id
                                           join poasn in context.UserProfiles.ToList() on po.POAssignTo equals poasn.Id
                                           join poasnby in context.UserProfiles.ToList() on po.POAssignBy equals poasnby.Id into tpb
                                           from tbpasb in tpb.DefaultIfEmpty()
                                           join posrcby in context.UserProfiles.ToList() on po.POSourcedBy equals posrcby.Id into tsrc
                                           from tbtsrcb in tsrc.DefaultIfEmpty()
                                           join pogenby in context.UserProfiles.ToList() on po.POGenerateBy equals pogenby.Id into tgen
                                           from tbtgen in tgen.DefaultIfEmpty()
                                           where (tbl.POId == (poid == "" ? tbl.POId : poid) || po.PONumber == (poid == "" ? po.PONumber : poid)) && ((strdate != "" && enddate != "" ? po.OrderDate.Date >= sdt.Date && po.OrderDate.Date <= dt.Date : po.OrderDate.Date == po.OrderDate.Date)) && tbl.Status == "G" && po.POAssignTo == (emptype == "User" ? id : po.POAssignTo)
                                           orderby tbl.POGDate descending
                                           group po by new
                                           {
                                               // The grouping keeps only distinct key combinations;
                                               // the grouped PurOrd rows themselves are never read,
                                               // only g.Key.
                                               po.PONumber,
                                               po.OrderDate,
                                               tbl.POGDate,
                                               cst.name,
                                               pg.POId,
                                               ven.CompanyName,
                                               tbl.VPONumber,
                                               pg.VendorPrice,
                                               pg.NetAmount,
                                               pg.SelPrice,
                                               POAssignTo = poasn.Name,
                                               POAssignBy = tbpasb != null ? tbpasb.Name : "",
                                               POSourcedBy = tbtsrcb != null ? tbtsrcb.Name : "",
                                               POGenerateBy = tbtgen != null ? tbtgen.Name : "",
                                               tbl.LMRemarks
                                           } into g
                                           select new
                                           {
                                               // VendorPrice shows the rounded NetAmount rather
                                               // than the summed vendor price. Margin is a
                                               // percentage of the selling price. For example,
                                               // SelPrice 236 and NetAmount 200 give 36 × 100 / 236
                                               // = 15.254…, which rounds to 15.25. Distinct then
                                               // removes duplicate rows by value, since these are
                                               // anonymous types.
                                               PONumber = g.Key.PONumber,
                                               POGDate = g.Key.POGDate,
                                               OrderDate = g.Key.OrderDate,
                                               VPONumber = g.Key.VPONumber,
                                               POId = g.Key.POId,
                                               CustomerName = g.Key.name,
                                               VendorId = g.Key.CompanyName,
                                               VendorPrice = Math.Round(g.Key.NetAmount, 2),
                                               Price = Math.Round(g.Key.SelPrice, 2),
                                               Margin = Math.Round((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice, 2),
                                               POAssignTo = g.Key.POAssignTo,
                                               POAssignBy = g.Key.POAssignBy,
                                               POSourcedBy = g.Key.POSourcedBy,
                                               POGenerateBy = g.Key.POGenerateBy,
                                               LMRemarks = g.Key.LMRemarks,
                                           }
                                          ).Distinct().ToList();
                // Sorting before grouping makes the groups come out newest POGDate first, because
                // GroupBy in LINQ to Objects keeps the order in which each key is first seen.
                model.PurchaseOrdersModelList = (from r in purchaseordersmodel
                                                 orderby r.POGDate descending
                                                 group r by new
                                                 {
                                                     r.POGDate,
                                                     r.CustomerName,
                                                     r.POId,
                                                     r.VendorId,
                                                     r.VPONumber,
                                                     r.VendorPrice,
                                                     r.Price,
                                                     r.Margin,
                                                     r.LMRemarks
                                                 } into g
                                                 select new PurchaseOrdersModel()
                                                 {
                                                     // Rows that differ only in PONumber, order date or
                                                     // the people involved are folded into one entry.
                                                     // Each of those fields becomes a comma-separated
                                                     // list of its distinct values, and dates are
                                                     // formatted with dpDateFormat.
                                                     PONumber = string.Join(",", g.Select(d => d.PONumber).Distinct()),
                                                     POGDate = g.Key.POGDate.ToString(dpDateFormat),
                                                     OrderDate = string.Join(",", g.Select(d => d.OrderDate.ToString(dpDateFormat)).Distinct()),
                                                     VPONumber = g.Key.VPONumber,
                                                     POId = g.Key.POId,
                                                     CustomerName = g.Key.CustomerName,
                                                     VendorId = g.Key.VendorId,
                                                     VendorPrice = g.Key.VendorPrice,
                                                     Price = g.Key.Price,
                                                     Margin = g.Key.Margin,
                                                     POAssignTo = string.Join(",", g.Select(d => d.POAssignTo).Distinct()),
                                                     POAssignBy = string.Join(",", g.Select(d => d.POAssignBy).Distinct()),
                                                     POSourcedBy = string.Join(",", g.Select(d => d.POSourcedBy).Distinct()),
                                                     POGenerateBy = string.Join(",", g.Select(d => d.POGenerateBy).Distinct()),
                                                     LMRemarks = g.Key.LMRemarks
                                                 }).Distinct().ToList();

                return model;
            }
            catch (Exception ex)
            {
                // Rethrows with the original exception kept as InnerException. The message gets
                // actionType, actionName, controllerName and this method's name appended, each
                // separated by "@~@".
                throw new Exception(
                    ex.Message +
                    "@~@" + actionType +
                    "@~@" + actionName +
                    "@~@" + controllerName +
                    "@~@" + MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}

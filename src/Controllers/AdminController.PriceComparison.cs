/*
 * Builds two partial views of purchase-order data from the shared _db context. AllPurchaseOrders
 * joins generated purchase orders to their order lines and lookup tables to compute per-line list
 * price, selling price and total. PriceComparisonpartially rolls order lines up per vendor PO
 * number, compares summed list prices with the vendor's net amount to get a margin, and attaches
 * any payment-request upload. Each query is evaluated in memory after POGenerates is materialised
 * with ToList.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AspNetIdentity.WebApi.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        /// <summary>
        /// All joins are inner joins, so a generated PO is left out when its order line, category,
        /// brand, unit or assignee has no matching row.
        /// </summary>
        public ActionResult AllPurchaseOrders()
        {
            var products = from gen in _db.POGenerates.ToList()
                           join po in _db.PurOrds on gen.POPId equals po.POPId
                           join prdctg in _db.ProductCategorys on po.PrdCtgryId equals prdctg.Id
                           join brnd in _db.ProductBrand on po.BrandId equals brnd.Id
                           join unt in _db.UomData on po.UnitId equals unt.Id
                           join asn in _db.UserProfiles on po.POAssignTo equals asn.Id
                           select new
                           {
                               // ProductName is filled from the assignee's Name in UserProfiles,
                               // not from a product table.
                               ProductName = asn.Name,
                               ProductId = po.ProductId,
                               ModelNo = po.ModelNo,
                               Brand = brnd.Name,
                               UOM = unt.UOM,
                               HSNCode = po.HSNCode,
                               PnFDesc = po.SpcRemark,
                               IndLeadTime = gen.IndLeadTime,
                               Quantity = po.Quantity,
                               VendorPrice = po.VendorPrice,
                               VendorDiscount = po.VendorDiscount,
                               VendorDiscountPer = (po.ListPrice == 0) ? 0 : po.VendorDiscount,
                               GST = po.GST,
                               ListPrice = (po.ListPrice == 0) ? (po.VendorPrice / po.Quantity) : po.ListPrice,
                               SelPrice = (po.ListPrice == 0) ? (po.VendorPrice / po.Quantity) : po.ListPrice - (po.ListPrice * po.VendorDiscount / 100),
                               ProdTotal = (po.ListPrice == 0) ? po.VendorPrice : ((po.ListPrice - (po.ListPrice * po.VendorDiscount / 100)) * po.Quantity),
                           };

            return PartialView("_PurchaseOrderPartiallarge", products);
        }

        public ActionResult PriceComparisonpartially(String id)
        {
            // Every PurOrds row is loaded, with ListPrice renamed SelPrice and VendorTotalPrice
            // renamed NetAmount.
            var pr = (from po in _db.PurOrds
                      select new
                      {
                          POId = po.POPId,
                          po.VPONumber,
                          po.CustomerId,
                          SelPrice = po.ListPrice,
                          po.VendorPrice,
                          NetAmount = po.VendorTotalPrice,
                          po.Status
                      }).ToList();

            // Sums list and vendor prices per order line group sharing POId, VPONumber and
            // NetAmount.
            var g1 = pr.GroupBy(p => new { p.POId, p.VPONumber, p.NetAmount }).Select(g => new
            {
                g.Key.POId,
                g.Key.VPONumber,
                SelPrice = g.Sum(d => d.SelPrice),
                VendorPrice = g.Sum(d => d.VendorPrice),
                g.Key.NetAmount
            });

            // Merges groups that share a VPONumber and NetAmount, joining their POIds into one
            // string such as "7,9" and adding their sums.
            var g2 = g1.GroupBy(p => new { p.VPONumber, p.NetAmount }).Select(g => new
            {
                POId = string.Join(",", g.Select(d => d.POId)),
                g.Key.VPONumber,
                SelPrice = g.Sum(d => d.SelPrice),
                VendorPrice = g.Sum(d => d.VendorPrice),
                g.Key.NetAmount
            });

            // Grouping on every displayed field collapses the duplicate rows produced when one
            // vendor PO matches several order lines.
            var grp = from tbl in _db.POGenerates.ToList()
                      join pg in g2 on tbl.VPONumber equals pg.VPONumber
                      join po in _db.PurOrds on tbl.POPId equals po.POPId
                      join cst in _db.tbl_customer_masters on po.CustomerId equals cst.customer_id
                      join ven in _db.VendorInfos on tbl.VendorId equals ven.Id
                      join poasn in _db.UserProfiles on po.POAssignTo equals poasn.Id
                      group po by new { po.OrderDate, tbl.POADate, cst.name, pg.POId, ven.CompanyName, tbl.VPONumber, po.PONumber, pg.VendorPrice, pg.NetAmount, pg.SelPrice, tbl.Status, POAsnTo = poasn.Name, tbl.LMRemarks }
                          into g
                          select new
                          {
                              g.Key.PONumber,
                              g.Key.POADate,
                              g.Key.OrderDate,
                              g.Key.VPONumber,
                              g.Key.POId,
                              CustomerName = g.Key.name,
                              VendorId = g.Key.CompanyName,
                              Price = Math.Round(g.Key.NetAmount, 2),
                              VendorPrice = Math.Round(g.Key.SelPrice, 2),
                              Margin = (g.Key.SelPrice == 0) ? 0 : Math.Round(((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice), 2),
                              Status = (g.Key.Status == "RPC") ? "Success" : (g.Key.Status == "RPP") ? ("Partial") : (g.Key.Status == "PPP") ? ("Partial") : ("Pending"),
                              g.Key.POAsnTo,
                              g.Key.LMRemarks,
                          };


            // Left join on payment requests: a PO with none still appears with an empty
            // ReqPIUpload, while one with several requests appears once per request; rows are
            // ordered newest POADate first.
            var grp1 = from tbl in grp
                       join pi in _db.PORequestPayments on tbl.VPONumber equals pi.VPONumber into pipg
                       from pp in pipg.DefaultIfEmpty()
                       orderby tbl.POADate descending
                       select new
                       {
                           DtPOIDate = tbl.POADate,
                           CustomerName = tbl.CustomerName,
                           POId = tbl.POId,
                           VendorId = tbl.VendorId,
                           VPONumber = tbl.VPONumber,
                           Margin = tbl.Margin,
                           VendorPrice = tbl.VendorPrice,
                           Price = tbl.Price,
                           LMRemarks = tbl.LMRemarks,
                           Status = tbl.Status,
                           ReqPIUpload = pp != null ? pp.PIUpload : ""
                       };
            // grp1 is a deferred query, so the joins run when the view enumerates it.
            return PartialView("_POPaymentRequestACK", grp1);
        }
    }
}

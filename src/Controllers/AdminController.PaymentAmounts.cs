/*
 * Builds an admin list of vendor purchase-order amounts. It totals vendor price, net amount and
 * selling price per PO and vendor PO number, adds customer, vendor company and assignee names, and
 * works out a margin percentage. The whole result is loaded from the database first. It is then
 * narrowed by an optional order-date range and trimmed to the columns the view shows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {

        public ActionResult PAmount(string FromDate = "", string ToDate = "")
        {
            // The raw date strings go back to the view as received, even when they fail to parse.
            ViewBag.fd = FromDate;
            ViewBag.td = ToDate;
            using (var context = new DB_DRARATECEntities())
            {
                // Each POGenerate row is joined back to per vendor PO totals, so the same totals
                // repeat for every line of a vendor PO; the outer grouping collapses those repeats.
                var data = (from tbl in context.POGenerates
                            join pg in (from gen in context.POGenerates
                                        group gen by new { gen.POId, gen.VPONumber } into grp
                                        select new
                                        {
                                            // Totals are per PO and vendor PO number, so each
                                            // vendor PO within one order gets its own sums.
                                            POId = grp.Key.POId,
                                            VPONumber = grp.Key.VPONumber,
                                            VendorPrice = grp.Sum(s => s.VendorPrice),
                                            NetAmount = grp.Sum(s => s.NetAmount),
                                            SelPrice = grp.Sum(s => s.SelPrice)
                                        })
                            on new { tbl.POId, tbl.VPONumber } equals new { pg.POId, pg.VPONumber }
                            join po in context.PurOrds
                            on tbl.POId equals po.POId
                            join cst in context.tbl_customer_master
                            on po.CustomerId equals cst.customer_id
                            join ven in context.VendorInfoes
                            on tbl.VendorId equals ven.Id
                            join poasn in context.UserProfiles
                            on po.POAssignTo equals poasn.Id
                            orderby po.OrderDate descending
                            group po by new
                            {
                                // The totals, status and remarks are part of the key, so a vendor
                                // PO whose lines differ in Status or LMRemarks yields one row per
                                // distinct combination.
                                po.OrderDate, cst.name, pg.POId, ven.CompanyName, pg.VPONumber, po.PONumber, pg.VendorPrice, pg.NetAmount, pg.SelPrice, tbl.Status, POAsnTo = poasn.Name, tbl.LMRemarks
                            } into g
                            select new
                            {
                                PONumber = g.Key.PONumber,
                                OrderDate = g.Key.OrderDate,
                                VPONumber = g.Key.VPONumber,
                                POId = g.Key.POId,
                                CustomerName = g.Key.name,
                                VendorId = g.Key.CompanyName,
                                VendorPrice = Math.Round(g.Key.NetAmount, 2),
                                Price = Math.Round(g.Key.SelPrice, 2),
                                Margin = g.Key.SelPrice == 0 ? 0 : Math.Round(((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice), 2),
                                Status = g.Key.Status == "PPC" ? "Pending" : g.Key.Status == "MRP" ? "Pending" : "",
                                POAsnTo = g.Key.POAsnTo,
                                LMRemarks = g.Key.LMRemarks
                            }).OrderByDescending(x => x.OrderDate).ToList();

                DateTime fd;
                DateTime td;
                // Filtering runs in memory on the already loaded list, and only when FromDate
                // parses; otherwise all rows are kept and ToDate is ignored.
                if (!String.IsNullOrEmpty(FromDate) && DateTime.TryParse(FromDate, out fd))
                {
                    // An empty or unparseable ToDate leaves the range open-ended.
                    if (!DateTime.TryParse(ToDate, out td))
                        td = DateTime.MaxValue;
                    // Setting the end to 23:59:59 of its day makes the ToDate day inclusive. For
                    // DateTime.MaxValue this stays in range, since its date plus 23:59:59 does not
                    // overflow.
                    td = td.Date + new TimeSpan(23, 59, 59);
                    data = data.Where(x => x.OrderDate >= fd && x.OrderDate <= td).ToList();
                }
                // PONumber, OrderDate and POAsnTo are dropped here, so the view gets only these
                // nine columns, still newest order first.
                var tb = data.Select(t => new { t.CustomerName, t.POId, t.VPONumber, t.VendorId, t.VendorPrice, t.Price, t.Margin, t.Status, t.LMRemarks }).ToList();

                return View(tb);
            }
        }
    }
        }

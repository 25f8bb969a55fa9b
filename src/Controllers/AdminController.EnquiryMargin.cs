/*
 * Builds a JSON margin report for quotations that are not deleted, have EnqMode "0" and have at
 * least one matching purchase-order row. Price figures are summed per enquiry and quotation, then
 * per quotation, so a quotation spanning several enquiries gets one set of totals with its enquiry
 * ids joined by commas. Those totals are joined in memory with customer, vendor and user records,
 * duplicate rows are collapsed by grouping, and a margin percentage is taken from the quote and
 * vendor totals. The rows are sorted by generation date, newest first, and returned as JSON.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Dynamic;
using System.Data;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.AspNet.Identity;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Takes no input and returns raw JSON text rather than a view; the shown code only reads
        /// configuration and the database.
        /// </summary>
        public ActionResult EnquiryMargin()
        {
            string serverDir = Convert.ToString(ConfigurationManager.AppSettings["UserFiles"]).Trim();
            // One context serves all three queries; the last query is deferred until the ToList
            // near the end, so the context must still be usable there.
            var context = new ApplicationDbContext();

            // Inner joins drop any quotation that lacks a matching enquiry, quote line or PO row,
            // and each match adds its own row, so the sums below add one price per joined row;
            // AsEnumerable moves the second projection into memory.
            var jse = (from po in context.Quotations
                       join tbl in context.FetchEnquiry on po.EnqPId equals tbl.EnqPId
                       join qt in context.QuoteModel on po.QuotationNumber equals qt.QuotationNumber
                       join pg in context.tblPO on po.QuotationNumber equals pg.QuotationNumber
                       where po.IsDeleted == false && po.EnqMode == "0"
                       select new
                       {
                           EnquiryDate = tbl.EnquiryDate,
                           EnqGDate = po.EnqGDate,
                           CustomerName = tbl.CustomerName,
                           EnqId = tbl.EnqId,
                           VendorId = po.VendorName,
                           QuotationNumber = po.QuotationNumber,
                           VendorPrice = qt.VendorPrice,
                           QuotePrice = qt.QuotePrice,
                           NetAmount = qt.NetAmount,
                           Price = qt.Price,
                           LMRemarks = po.LMRemarks
                       }).AsEnumerable()
                       .Select(g => new
                       {
                           EnqId = g.EnqId,
                           QuotationNumber = g.QuotationNumber,
                           VendorId = g.VendorId,
                           Price = g.Price,
                           VendorPrice = g.VendorPrice,
                           QuotePrice = g.QuotePrice,
                           NetAmount = g.NetAmount,
                           LMRemarks = g.LMRemarks
                       }).ToList();

            // Two-stage totals: for quotation Q1 with NetAmount 500, where enquiry E1 has quote
            // prices 100 and 200 and E2 has 50, the first grouping gives (E1, 300) and (E2, 50),
            // and the second gives one row ("E1,E2", 350).
            var jsres = jse.GroupBy(pr => new { pr.EnqId, pr.QuotationNumber, pr.NetAmount })
                    .Select(g => new
                    {
                        EnqId = g.Key.EnqId,
                        QuotationNumber = g.Key.QuotationNumber,
                        Price = g.Sum(d => d.Price),
                        VendorPrice = g.Sum(d => d.VendorPrice),
                        QuotePrice = g.Sum(d => d.QuotePrice),
                        NetAmount = g.Key.NetAmount
                    }).ToList()
                    .GroupBy(pr => new { pr.QuotationNumber, pr.NetAmount })
                    .Select(g => new
                    {
                        EnqId = string.Join(",", g.Select(d => d.EnqId)),
                        QuotationNumber = g.Key.QuotationNumber,
                        Price = g.Sum(d => d.Price),
                        VendorPrice = g.Sum(d => d.VendorPrice),
                        QuotePrice = g.Sum(d => d.QuotePrice),
                        NetAmount = g.Key.NetAmount
                    }).ToList();

            // Because the first source is AsEnumerable, every join here runs in memory against
            // fully loaded tables. Rows whose EnqAssignTo has no matching user are dropped, while
            // the other three user joins are left joins.
            var jsone = from tbl in context.Quotations.AsEnumerable()
                        join pg in jsres on tbl.QuotationNumber equals pg.QuotationNumber
                        join po in context.FetchEnquiry on tbl.EnqPId equals po.EnqPId
                        join cst in context.tbl_customer_master on po.CustomerId equals cst.customer_id
                        join ven in context.tbvendors on tbl.VendorId equals ven.Id
                        join poasn in context.Users on po.EnqAssignTo equals poasn.Id
                        join poasnby in context.Users on po.EnqAssignBy equals poasnby.Id into tpb
                        from tbpasb in tpb.DefaultIfEmpty()
                        join posrcby in context.Users on po.EnqSourcedBy equals posrcby.Id into tsrc
                        from tbtsrcb in tsrc.DefaultIfEmpty()
                        join posrcby in context.Users on po.EnqGenerateBy equals posrcby.Id into tgen
                        from tbtgen in tgen.DefaultIfEmpty()
                        orderby tbl.EnqGDate descending
                        group po by new
                        {
                            // Only the key is used afterwards, so rows identical in every field
                            // below collapse into one, and a missing optional user becomes an
                            // empty string.
                            po.EnquiryDate,
                            tbl.EnqGDate,
                            cst.name,
                            pg.EnqId,
                            ven.CompanyName,
                            tbl.QuotationNumber,
                            pg.VendorPrice,
                            pg.QuotePrice,
                            pg.NetAmount,
                            pg.Price,
                            EnqAssignTo = poasn.Name,
                            EnqAssignBy = tbpasb != null ? tbpasb.Name : "",
                            EnqSourcedBy = tbtsrcb != null ? tbtsrcb.Name : "",
                            EnqGenerateBy = tbtgen != null ? tbtgen.Name : "",
                            tbl.LMRemarks
                        } into g
                        select new
                        {
                            // Margin is the share of the quote price left after vendor cost,
                            // computed from the unrounded totals: quote 350 and vendor 280 give
                            // (70 × 100) / 350 = 20.00; a zero quote price yields 0 instead of
                            // dividing by zero.
                            EnqGDate = g.Key.EnqGDate,
                            EnquiryDate = g.Key.EnquiryDate,
                            QuotationNumber = g.Key.QuotationNumber,
                            EnqId = g.Key.EnqId,
                            CustomerName = g.Key.name,
                            VendorId = g.Key.CompanyName,
                            VendorPrice = Math.Round(g.Key.VendorPrice, 2),
                            QuotePrice = Math.Round(g.Key.QuotePrice, 2),
                            Margin = g.Key.QuotePrice != 0 ? Math.Round(((g.Key.QuotePrice - g.Key.VendorPrice) * 100) / g.Key.QuotePrice, 2) : 0,
                            EnqAssignTo = g.Key.EnqAssignTo,
                            EnqAssignBy = g.Key.EnqAssignBy,
                            EnqSourcedBy = g.Key.EnqSourcedBy,
                            EnqGenerateBy = g.Key.EnqGenerateBy,
                            LMRemarks = g.Key.LMRemarks
                        };
            // The ToList here runs the deferred query above; the projection omits EnquiryDate and
            // the four user-name fields from the output.
            var jsonData = jsone.OrderByDescending(tbl => tbl.EnqGDate)
            .Select(tbl => new
            {
                EnqGDate = tbl.EnqGDate,
                CustomerName = tbl.CustomerName,
                EnqId = tbl.EnqId,
                VendorId = tbl.VendorId,
                QuotationNumber = tbl.QuotationNumber,
                VendorPrice = tbl.VendorPrice,
                QuotePrice = tbl.QuotePrice,
                Margin = tbl.Margin,
                LMRemarks = tbl.LMRemarks
            }).ToList();

            // Json.NET serializes the anonymous objects with their property names as JSON keys.
            return Content(JsonConvert.SerializeObject(jsonData), "application/json");
        }
    }
}

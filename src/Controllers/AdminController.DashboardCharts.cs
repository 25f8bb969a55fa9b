using System;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;



namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        // --> Purchase Order Margin 
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> POMargin(POMarginViewModel model)
        {
            SetDefaultInfo();

            // --> i. Initialization
            var cusId = model.Customer.CustomerId.ToString() != "" ? model.Customer.CustomerId : "0";
            // A missing date falls back to the current time, so a missing From and To give a range
            // of a single moment.
            var from = model.From != null ? model.From : DateTime.Now;
            var to = model.To != null ? model.To : DateTime.Now;
            var includeFrom = model.IncludeFrom;
            var includeTo = model.IncludeTo;

            // --> ii. Initialization
            var pOMargin = await context.updateMIpobymipoid(from, to, cusId, Convert.ToInt32(2), Convert.ToInt32(model.MinSalesMarginOn0).ToString(), Convert.ToInt32(model.MinCostMarginOn0).ToString(), includeFrom, includeTo);
            model.PurOrders = pOMargin;



            // --> iii. Customer Query
            if (model.CustomerId != null)
            {
                // This filter runs in memory on the procedure's result and replaces the unfiltered
                // list set above.
                model.PurOrders = pOMargin.Where(x => x.customerid == model.CustomerId);
            }


            return View(model);
        }
#endif
        // --> Charts
        public JsonResult GetEnquiryChart()
        {
              SetDefaultInfo();

            // A new DateTimeFormatInfo is culture-invariant, so month abbreviations are English
            // ("Jan".."Dec") whatever the server culture.
            var monthFormat = new System.Globalization.DateTimeFormatInfo();

            // ToList loads every enquiry into memory before grouping. The final order comes from
            // the Year/Month1 sort, not the first OrderBy.
            var chart = context.Enquiries
                .ToList()
                .OrderBy(es => es.EnquiryDate)
                .GroupBy(es => new { es.EnquiryDate.Month, es.EnquiryDate.Year })
                .Select(enq => new {
                    enq.Key.Year,
                    Month1 = enq.Key.Month,
                    Month = monthFormat.GetAbbreviatedMonthName(enq.Key.Month),
                    Count = enq.Count()
                })
                .OrderBy(d => d.Year)
                .ThenBy(d => d.Month1)
                .ToList();

            return Json(chart, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetPOChart()
        {
            var PO = context.PurOrds;

            var monthFormat = new System.Globalization.DateTimeFormatInfo();

            // Projecting before ToList means only the date and amount are fetched. Month1 keeps
            // the numeric month for sorting, because the abbreviated names would sort
            // alphabetically.
            var pOChart = PO
                .Select(po => new { po.OrderDate, po.OrderDate.Month, po.OrderDate.Year, Amount = po.Quantity * po.Price })
                .ToList()
                .OrderBy(p => p.OrderDate)
                .GroupBy(p => new { p.OrderDate.Month, p.OrderDate.Year })
                .Select(pot => new
                {
                    pot.Key.Year,
                    Month1 = pot.Key.Month,
                    Month = monthFormat.GetAbbreviatedMonthName(pot.Key.Month),
                    Amount = Math.Round(pot.Sum(d => d.Amount))
                })
                .OrderBy(d => d.Year)
                .ThenBy(d => d.Month1)
                .ToList();

            // JsonResult refuses GET requests unless AllowGet is given.
            return Json(pOChart, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetPOEVChart()
        {
            // Same as GetPOChart except that orders for these three customer ids are excluded.
            var PO = context.PurOrds
                .Where
                (po => po.CustomerId != "560994"
                    && po.CustomerId != "561009"
                    && po.CustomerId != "560854");

            var monthFormat = new System.Globalization.DateTimeFormatInfo();

            // Math.Round with no mode rounds halves to even: 2.5 gives 2 and 3.5 gives 4.
            var pOChart = PO
                .Select(po => new { po.OrderDate, po.OrderDate.Month, po.OrderDate.Year, Amount = po.Quantity * po.Price })
                .ToList()
                .OrderBy(p => p.OrderDate)
                .GroupBy(p => new { p.OrderDate.Month, p.OrderDate.Year })
                .Select(pot => new
                {
                    pot.Key.Year,
                    Month1 = pot.Key.Month,
                    Month = monthFormat.GetAbbreviatedMonthName(pot.Key.Month),
                    Amount = Math.Round(pot.Sum(d => d.Amount))
                })
                .OrderBy(d => d.Year)
                .ThenBy(d => d.Month1)
                .ToList();

            return Json(pOChart, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetQuotedChart()
        {
            var quote = context.Quotations;
            var enquiry = context.Enquiries;

            // Typing the key selectors as expressions keeps the Join on IQueryable, so the join
            // and the "AP" filter run in the database before ToList.
            Expression<System.Func<Quotation, string>> k = qt => qt.EnqPId;
            Expression<System.Func<Enquiry, string>> m = en => en.EnqPId;

            var monthFormat = new System.Globalization.DateTimeFormatInfo();

            // Inner join: quotations with no enquiry of the same EnqPId are dropped, and a
            // quotation matching several enquiries is counted once per match. Amount comes from
            // the enquiry's Quantity and QuotePrice, and Quantity in the output is the number of
            // joined rows, not units.
            var pOChart = quote
                .Join(enquiry, k, m, (qt, en) => new { qt, en })
                .Where(qot => qot.qt.Status == "AP")
                .Select(pot => new
                {
                    pot.qt.EnqADate,
                    pot.qt.EnqADate.Month,
                    pot.qt.EnqADate.Year,
                    Amount = pot.en.Quantity * pot.en.QuotePrice,
                })
                .ToList()
                .OrderBy(p => p.EnqADate)
                .GroupBy(p => new { p.Month, p.Year })
                .Select(quot => new
                {
                    quot.Key.Year,
                    Month1 = quot.Key.Month,
                    Month = monthFormat.GetAbbreviatedMonthName(quot.Key.Month),
                    Quantity = quot.Count(),
                    Amount = Math.Round(quot.Sum(d => d.Amount)),
                })
                .OrderBy(d => d.Year)
                .ThenBy(d => d.Month1)
                .ToList();

            return Json(pOChart, JsonRequestBehavior.AllowGet);
        }
    }
}

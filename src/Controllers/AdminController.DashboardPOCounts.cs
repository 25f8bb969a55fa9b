/*
 * Fills the purchase-order part of the admin dashboard model with order counts and total values
 * (quantity times price) for several periods: last financial year, last month, yesterday, today,
 * this month, this financial year and all time. Financial years run from 1 April to 31 March. Each
 * period is its own query on context.PurOrds, loaded into a list, then counted and summed in
 * memory. Any exception is rethrown with a message that joins the action, controller and method
 * names with "@~@".
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using DataTable = System.Data.DataTable;
using System.Security.Claims;
using System.Net.Mail;
using System.Data.Entity.Validation;
using System.Security.Principal;
using System.Reflection;
using System.Data.Entity;
using System.Globalization;
using System.Net.NetworkInformation;
namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Writes into model.POCountModels, so that object must already exist, and returns the same
        /// model instance.
        /// </summary>
        private IndexViewModel BindPOCountViewModel(IndexViewModel model)
        {
            try
            {
                SetDefaultInfo();
                // The financial-year bounds are based on DateTime.Now, while the month and day
                // windows further down use localDateTime.
                DateTime currDt = DateTime.Now;
                int Mnth = currDt.Month;
                int Yr = currDt.Year;
                // Months after March open the year on 1 April of the current year, so month 5 of
                // year Y gives 01-04-Y to 31-03-(Y+1). January to March belong to the year that
                // began the previous April, so month 2 gives 01-04-(Y-1) to 31-03-Y.
                string strYr = Mnth > 3 ? "01-04-" + currDt.Year.ToString() : "01-04-" + (currDt.Year - 1).ToString();
                string endYr = Mnth > 3 ? "31-03-" + (currDt.Year + 1).ToString() : "31-03-" + (currDt.Year).ToString();
                // The previous financial year is the current one with both bounds moved back one
                // year. The exact format and invariant culture keep the parse from depending on
                // server locale.
                DateTime lstrYr = DateTime.ParseExact(strYr, "dd-MM-yyyy", CultureInfo.InvariantCulture).AddYears(-1);
                DateTime lendYr = DateTime.ParseExact(endYr, "dd-MM-yyyy", CultureInfo.InvariantCulture).AddYears(-1);
                DateTime strYre = DateTime.ParseExact(strYr, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime endYre = DateTime.ParseExact(endYr, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime LastYear = localDateTime.AddYears(-1);
                DateTime lMonth = localDateTime.AddMonths(-1);
                DateTime LastWeek = localDateTime.AddDays(-7);
                DateTime yesterDay = localDateTime.AddDays(-1);



                // Order Counter
                DateTime lendYrNext = lendYr.Date.AddDays(1);
                // The amount is worked out in the query, and ToList fetches one row per order.
                // Count and Sum then run on that list, and an empty list gives 0 for both.
                var OorderValueLYr = context.PurOrds.Where(rt => rt.OrderDate >= lstrYr.Date && rt.OrderDate < lendYrNext).Select(rt => new { Amount = rt.Quantity * rt.Price }).ToList();
                // The end bound is midnight after 31 March, so orders placed at any time on that
                // day are counted.
                model.POCountModels.OLastYear = OorderValueLYr.Count();
                model.POCountModels.OLastYearValue = Math.Round(OorderValueLYr.Sum(d => d.Amount));

                // Matching on year and month works across January because AddMonths(-1) rolls back
                // to December of the year before.
                var OorderValueLMonth = context.PurOrds.Where(ol => ol.OrderDate.Year == lMonth.Year && ol.OrderDate.Month == lMonth.Month).Select(ol => new { Amount = ol.Quantity * ol.Price }).ToList();
                model.POCountModels.OLastMonth = OorderValueLMonth.Count();
                model.POCountModels.OLastMonthValue = Math.Round(OorderValueLMonth.Sum(d => d.Amount));


                // All three date parts are compared, and AddDays(-1) handles the rollover at the
                // start of a month or year.
                var OorderValueLYstr = context.PurOrds.Where(ol => ol.OrderDate.Year == yesterDay.Year && ol.OrderDate.Day == yesterDay.Day && ol.OrderDate.Month == yesterDay.Month).Select(ol => new { Amount = ol.Quantity * ol.Price }).ToList();
                model.POCountModels.OYesterday = OorderValueLYstr.Count();
                model.POCountModels.OYesterdayValue = Math.Round(OorderValueLYstr.Sum(d => d.Amount));

                var OorderValueCToday = context.PurOrds.Where(ol => ol.OrderDate.Day == localDateTime.Day && ol.OrderDate.Month == localDateTime.Month && ol.OrderDate.Year == localDateTime.Year).Select(ol => new { Amount = ol.Quantity * ol.Price }).ToList();
                model.POCountModels.OToday = OorderValueCToday.Count();
                model.POCountModels.OTodayValue = Math.Round(OorderValueCToday.Sum(d => d.Amount));
                var OorderValueCMonth = context.PurOrds.Where(ol => ol.OrderDate.Month == localDateTime.Month && ol.OrderDate.Year == localDateTime.Year).Select(ol => new { Amount = ol.Quantity * ol.Price }).ToList();
                model.POCountModels.OCMonth = OorderValueCMonth.Count();
                model.POCountModels.OCMonthValue = Math.Round(OorderValueCMonth.Sum(d => d.Amount));

                DateTime endYreNext = endYre.Date.AddDays(1);
                // Uses the same half-open range as the last-year query, ending at midnight after
                // 31 March.
                var OorderValueCYear = context.PurOrds.Where(rt => rt.OrderDate >= strYre.Date && rt.OrderDate < endYreNext).Select(rt => new { Amount = rt.Quantity * rt.Price }).ToList();
                model.POCountModels.OCYear = OorderValueCYear.Count();
                model.POCountModels.OCYearValue = Math.Round(OorderValueCYear.Sum(d => d.Amount));
                // No filter here, so every purchase order is loaded to get the all-time count and
                // value.
                var OorderValueCTotal = context.PurOrds.Select(ol => new { Amount = ol.Quantity * ol.Price }).ToList();
                model.POCountModels.OTotal = OorderValueCTotal.Count();
                model.POCountModels.OTotalValue = Math.Round(OorderValueCTotal.Sum(d => d.Amount));
                return model;
            }
            catch (Exception ex)
            {
                var errorMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is kept as the inner exception, and the message carries
                // the route context.
                throw new Exception(errorMessage, ex);
            }
        }
    }
}

/*
 * Fills the dashboard's quotation counters on an IndexViewModel for seven periods: last financial
 * year, last month, yesterday, today, current month, current financial year and all time. For each
 * period it joins each quotation to its enquiry by EnqPId, values it as Quantity times QuotePrice,
 * and stores the count and the rounded total on model.QuotCountModels. Financial years run from 1
 * April to 31 March. The method calls SetDefaultInfo before any query and reads the controller's
 * context and localDateTime, and it rethrows failures wrapped with the action and controller
 * details.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Globalization;
using System.Web.UI;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.ViewModels;
using System.Net.NetworkInformation;
using System.Web;
using System.Web.Mvc;
using System.Collections.Concurrent;
using iTextSharp.text;
using System.Security.Policy;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {

        /// <summary>
        /// Writes into and returns the same model instance, so QuotCountModels must already be
        /// non-null; otherwise the first assignment throws and is wrapped by the catch below.
        /// </summary>
        private IndexViewModel BindQuotCountViewModel(IndexViewModel model)
        {
            try
            {
                SetDefaultInfo();

                DateTime localDate = DateTime.Now;

                int month = localDate.Month;

                // Months January to March belong to the financial year that began the previous
                // April: on 15 Feb 2024 month is 2, giving 01-04-2023 to 31-03-2024, while on 10
                // Jul 2024 it gives 01-04-2024 to 31-03-2025.
                var fYear = month <= 3 ? "01-04-" + (localDate.Year - 1).ToString() : "01-04-" + localDate.Year.ToString();
                var tYear = month <= 3 ? "31-03-" + localDate.Year.ToString() : "31-03-" + (localDate.Year + 1).ToString();

                // The previous financial year is the current one shifted back a year, so on 15 Feb
                // 2024 it spans 1 Apr 2022 to 31 Mar 2023.
                DateTime lstrYr = DateTime.ParseExact(fYear, "dd-MM-yyyy", CultureInfo.InvariantCulture).AddYears(-1);
                DateTime lendYr = DateTime.ParseExact(tYear, "dd-MM-yyyy", CultureInfo.InvariantCulture).AddYears(-1);

                DateTime strYr = DateTime.ParseExact(fYear, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime endYr = DateTime.ParseExact(tYear, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                // These day-after dates serve as exclusive upper bounds, so a quotation stamped at
                // any time on 31 March still passes the strict "<" test (for example, endYrNext is
                // 1 Apr 2024).
                DateTime lendYrNext = lendYr.Date.AddDays(1);
                DateTime endYrNext = endYr.Date.AddDays(1);

                // Only Year and Month of this value are compared, so the day clamping done by
                // AddMonths does not matter, and January correctly yields December of the previous
                // year.
                DateTime lMonth = localDateTime.AddMonths(-1);
                // Yesterday can fall in another month or year (1 Jan 2024 gives 31 Dec 2023),
                // which is why its query below compares day, month and year together.
                DateTime yster = localDateTime.AddDays(-1);

                // Every query uses an inner join, so a quotation whose EnqPId has no enquiry is
                // neither counted nor valued. ToList loads all matching rows, and Count and Sum
                // then run in memory; an empty period gives 0 for both.
                var lstyearQuot = (from ol in context.Quotations
                                   join en in context.Enquiries on ol.EnqPId equals en.EnqPId                                   
                                   where ol.EnqADate >= lstrYr.Date && ol.EnqADate < lendYrNext
                                   select new
                                   {
                                       Amount = en.Quantity * en.QuotePrice
                                   }).ToList();

                model.QuotCountModels.OLastYear = lstyearQuot.Count();
                model.QuotCountModels.OLastYearValue = Math.Round(lstyearQuot.Sum(d => d.Amount));

                var lstmonthQuot = (from ol in context.Quotations
                                    join en in context.Enquiries on ol.EnqPId equals en.EnqPId                                    
                                    where
                                    (ol.EnqADate.Year == lMonth.Year && ol.EnqADate.Month == lMonth.Month)
                                    select new
                                    {
                                        Amount = en.Quantity * en.QuotePrice
                                    }).ToList();

                model.QuotCountModels.OLastMonth = lstmonthQuot.Count();
                model.QuotCountModels.OLastMonthValue = Math.Round(lstmonthQuot.Sum(d => d.Amount));

                var ydayQuot = (from ol in context.Quotations
                                join en in context.Enquiries on ol.EnqPId equals en.EnqPId                                
                                where
                                (ol.EnqADate.Year == yster.Year && ol.EnqADate.Day == yster.Day && ol.EnqADate.Month == yster.Month)
                                select new
                                {
                                    Amount = en.Quantity * en.QuotePrice
                                }).ToList();

                model.QuotCountModels.OYesterday = ydayQuot.Count();
                model.QuotCountModels.OYesterdayValue = Math.Round(ydayQuot.Sum(d => d.Amount));


                // Today is taken from localDateTime, while the financial-year bounds above come
                // from DateTime.Now.
                var TodayQuot = (from ol in context.Quotations
                                 join en in context.Enquiries on ol.EnqPId equals en.EnqPId                                 
                                 where
                                 (ol.EnqADate.Day == localDateTime.Day && ol.EnqADate.Month == localDateTime.Month
                                 && ol.EnqADate.Year == localDateTime.Year)
                                 select new
                                 {
                                     Amount = en.Quantity * en.QuotePrice
                                 }).ToList();

                model.QuotCountModels.OToday = TodayQuot.Count();
                model.QuotCountModels.OTodayValue = Math.Round(TodayQuot.Sum(d => d.Amount));

                //Current Month Quotations
                var cmonthQuot = (from ol in context.Quotations
                                  join en in context.Enquiries on ol.EnqPId equals en.EnqPId                                  
                                  where
                                  (ol.EnqADate.Month == localDateTime.Month && ol.EnqADate.Year == localDateTime.Year)
                                  select new
                                  {
                                      Amount = en.Quantity * en.QuotePrice
                                  }).ToList();

                model.QuotCountModels.OCMonth = cmonthQuot.Count();
                model.QuotCountModels.OCMonthValue = Math.Round(cmonthQuot.Sum(d => d.Amount));

                //This Financial Year
                var yeartQuot = (from ol in context.Quotations
                                 join en in context.Enquiries on ol.EnqPId equals en.EnqPId                                 
                                 where
                                 (ol.EnqADate >= strYr.Date && ol.EnqADate < endYrNext)
                                 select new
                                 {
                                     Amount = en.Quantity * en.QuotePrice
                                 }).ToList();

                model.QuotCountModels.OCYear = yeartQuot.Count(); 
                model.QuotCountModels.OCYearValue = Math.Round(yeartQuot.Sum(d => d.Amount));

                // This query has no date filter, so it covers every joined quotation, and its
                // totals are at least those of any period above.
                var totalQuot = (from ol in context.Quotations
                                 join en in context.Enquiries on ol.EnqPId equals en.EnqPId
                                 select new
                                 {
                                     Amount = en.Quantity * en.QuotePrice
                                 }).ToList();


                model.QuotCountModels.OTotal = totalQuot.Count();
                model.QuotCountModels.OTotalValue = Math.Round(totalQuot.Sum(d => d.Amount));

                return model;
            }
            catch (Exception ex)
            {
                // Joins the original message with the action type, action name, controller name
                // and this method's name using the "@~@" separator, and keeps the original
                // exception as the inner exception.
                var exceptionMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                Exception exceptionforMethod = new Exception(exceptionMessage, ex);
                throw exceptionforMethod;
            }
        }
    }
}

/*
 * Fills the purchase-order completion section of an admin dashboard with counts and rounded values
 * for seven time windows. BindPOCompleteViewModel joins purchase orders to invoice requests on
 * POPId and filters each join by the invoice request's SysCreated timestamp. It then counts the
 * rows and sums Quantity times Price in memory. Fiscal years run from 1 April to 31 March, while
 * the day and month windows are measured against the class member localDateTime rather than the
 * clock read here. Any failure is rethrown with the action and controller context added to its
 * message.
 */
using System.Web.Mvc;
using System;
using System.Linq;
using System.Reflection;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;


namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Writes into the POCompleteCountModels object already held by model and returns the same
        /// instance, so that property must be non-null on entry.
        /// </summary>
        private IndexViewModel BindPOCompleteViewModel(IndexViewModel model)
        {
            try
            {
                SetDefaultInfo();
                // This clock reading only picks the fiscal year; the day and month windows below
                // use localDateTime instead.
                DateTime localTime = DateTime.Now;
                int Month = localTime.Month;
                string strtDate;
                // January to March belong to the fiscal year that began the previous April: in
                // February 2025 the start is 01-04-2024, and in May 2025 it is 01-04-2025.
                if (Month <= 3)
                {
                    strtDate = "01-04-" + (localTime.Year - 1).ToString();
                }
                else
                {
                    strtDate = "01-04-" + localTime.Year.ToString();
                }
                // The end date uses the same split: February 2025 gives 31-03-2025, and May 2025
                // gives 31-03-2026.
                string endDate;
                if (Month <= 3)
                {
                    endDate = "31-03-" + (localTime.Year).ToString();
                }
                else
                {
                    endDate = "31-03-" + (localTime.Year + 1).ToString();
                }

                // Convert.ToDateTime reads these day-month-year strings using the current
                // culture's date format. Shifting both ends back one year gives the previous
                // fiscal year, so a current year starting 1 April 2024 yields 1 April 2023 to 31
                // March 2024.
                DateTime lstrYr = Convert.ToDateTime(strtDate).AddYears(-1);
                DateTime lendYr = Convert.ToDateTime(endDate).AddYears(-1);

                DateTime strYr = Convert.ToDateTime(strtDate);
                DateTime endYr = Convert.ToDateTime(endDate);

                // Exclusive upper bounds: midnight after the last day of each year.
                DateTime lendYrNext = lendYr.Date.AddDays(1);
                DateTime endYrNext = endYr.Date.AddDays(1);

                // AddMonths and AddDays roll across boundaries, so 15 January 2025 gives December
                // 2024 and 1 March gives the last day of February.
                DateTime localDateTimeLast = localDateTime.AddMonths(-1);
                DateTime yesterday = localDateTime.AddDays(-1);

                // Each invoice request that matches a purchase order yields its own row, so an
                // order with two invoice requests is counted and summed twice.
                var query1 = (from rt in context.PurOrds
                              join ri in context.RequestInvoices
                              on rt.POPId equals ri.POPId
                              where ri.SysCreated >= lstrYr.Date && ri.SysCreated < lendYrNext
                              select new
                              {
                                  rt,
                                  ri
                              });
                // ToList runs the query against the database; Count and Sum then work on the
                // fetched rows, and an empty window gives 0 for both.
                var lastYear = (from s in query1
                                select new
                                {
                                    Amount = s.rt.Quantity * s.rt.Price
                                }).ToList();

                model.POCompleteCountModels.OLastYear = lastYear.Count();
                // Math.Round without a digits argument rounds to a whole number and sends
                // midpoints to the even neighbour, so 2.5 becomes 2.
                model.POCompleteCountModels.OLastYearValue = Math.Round(lastYear.Sum(d => d.Amount));
                // Last month is matched on the calendar year and month of SysCreated, not on a
                // rolling 30-day span.
                var query2 = (from ol in context.PurOrds
                              join ri in context.RequestInvoices
                              on ol.POPId equals ri.POPId
                              where ri.SysCreated.Year == localDateTimeLast.Year && ri.SysCreated.Month == localDateTimeLast.Month
                              select new
                              {
                                  ol,
                                  ri
                              });
                var lastMonth = (from s in query2
                                 select new
                                 {
                                     Amount = s.ol.Quantity * s.ol.Price
                                 }).ToList();

                model.POCompleteCountModels.OLastMonth = lastMonth.Count();
                model.POCompleteCountModels.OLastMonthValue = Math.Round(lastMonth.Sum(d => d.Amount));
                // Yesterday is matched on its year, month and day parts, so the time of day stored
                // in SysCreated is ignored.
                var query3 = (from ol in context.PurOrds
                              join ri in context.RequestInvoices
                              on ol.POPId equals ri.POPId
                              where ri.SysCreated.Year == yesterday.Year && ri.SysCreated.Day == yesterday.Day && ri.SysCreated.Month == yesterday.Month
                              select new
                              {
                                  ol,
                                  ri
                              });
                var lastDay = (from s in query3
                               select new
                               {
                                   Amount = s.ol.Quantity * s.ol.Price
                               }).ToList();

                model.POCompleteCountModels.OYesterday = lastDay.Count();
                model.POCompleteCountModels.OYesterdayValue = Math.Round(lastDay.Sum(d => d.Amount));
                // Today uses the same year, month and day match, taken from localDateTime.
                var query4 = (from ol in context.PurOrds
                              join ri in context.RequestInvoices
                              on ol.POPId equals ri.POPId
                              where ri.SysCreated.Day == localDateTime.Day && ri.SysCreated.Month == localDateTime.Month && ri.SysCreated.Year == localDateTime.Year
                              select new
                              {
                                  ol,
                                  ri
                              });

                var today = (from s in query4
                             select new
                             {
                                 Amount = s.ol.Quantity * s.ol.Price
                             }).ToList();


                model.POCompleteCountModels.OToday = today.Count();
                model.POCompleteCountModels.OTodayValue = Math.Round(today.Sum(d => d.Amount));

                // This window covers the calendar month of localDateTime, matched by year and
                // month only.
                var query5 = (from ol in context.PurOrds
                              join ri in context.RequestInvoices
                              on ol.POPId equals ri.POPId
                              where ri.SysCreated.Month == localDateTime.Month && ri.SysCreated.Year == localDateTime.Year
                              select new
                              {
                                  ol,
                                  ri
                              });

                var thisMonth = (from s in query5
                                 select new
                                 {
                                     Amount = s.ol.Quantity * s.ol.Price
                                 }).ToList();

                model.POCompleteCountModels.OCMonth = thisMonth.Count();
                model.POCompleteCountModels.OCMonthValue = Math.Round(thisMonth.Sum(t => t.Amount));

                // This window covers the current fiscal year, from its start date through all of
                // 31 March by way of the exclusive endYrNext bound.
                var query6 = (from rt in context.PurOrds
                              join ri in context.RequestInvoices
                              on rt.POPId equals ri.POPId
                              where ri.SysCreated >= strYr.Date && ri.SysCreated < endYrNext
                              select new
                              {
                                  rt,
                                  ri
                              });
                var thisYear = (from s in query6
                                select new
                                {
                                    Amount = s.rt.Quantity * s.rt.Price
                                }).ToList();

                model.POCompleteCountModels.OCYear = thisYear.Count();
                model.POCompleteCountModels.OCYearValue = Math.Round(thisYear.Sum(t => t.Amount));

                // There is no date filter here, so every joined order and invoice request pair in
                // the tables is counted and summed.
                var total = (from s in context.PurOrds
                             join ri in context.RequestInvoices
                             on s.POPId equals ri.POPId
                             select new
                             {
                                 Amount = s.Quantity * s.Price
                             }).ToList();
                model.POCompleteCountModels.OTotal = total.Count();
                model.POCompleteCountModels.OTotalValue = Math.Round(total.Sum(d => d.Amount));
                return model;
            }
            catch (Exception ex)
            {
                // Packs the exception message, actionType, actionName, controllerName and this
                // method's name into one string separated by "@~@", and keeps the original
                // exception as the inner exception.
                string strEx = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(strEx, ex);
            }
        }
    }
}

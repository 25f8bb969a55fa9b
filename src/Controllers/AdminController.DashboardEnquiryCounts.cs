/*
 * Builds the enquiry-count figures for the admin dashboard by filling model.EnqCountModels with
 * one database count per period and category. Periods are the previous and current April-to-March
 * year, last month, the last seven days, yesterday, today, the current month and all time. The "O"
 * figures count every enquiry, split by Type "STANDARD" or "NON STANDARD"; the "P" figures leave
 * out Status "AP" and "REG". Hold and regret counts for the current month are added, and any
 * failure is rethrown with the controller context attached.
 */
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Security.Cryptography;
using iTextSharp.text;
using System.Drawing.Printing;
using System.Xml.Schema;
using System.Reflection;
using System.Data.Entity.Validation;
using System.Data.Entity.Infrastructure;
using System.Net.Mail;
using System.Security.Claims;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.EnqCountModels on the instance passed in and returns that same instance.
        /// Each figure is a separate query against context.Enquiries, so counts taken at slightly
        /// different moments may not add up exactly if rows change in between.
        /// </summary>
        IndexViewModel BindEnqCountViewModel(IndexViewModel model)
        {
            try
            {
                // Runs before any date below is worked out, including the reads of localDateTime.
                SetDefaultInfo();

                // The financial-year bounds use DateTime.Now, while the rolling periods further
                // down use localDateTime, so the two sets follow different clocks if those values
                // differ.
                DateTime CDS = DateTime.Now;
                int cm = CDS.Month;
                int cy = CDS.Year;
                // A month above 3 means April or later, so the year began on 1 April this calendar
                // year; otherwise it began on 1 April last year. Example: 15 Feb 2024 gives
                // "01-04-2023" to "31-03-2024", and 10 May 2024 gives "01-04-2024" to
                // "31-03-2025".
                string cDate = cm > 3 ? "01-04-" + CDS.Year.ToString() : "01-04-" + (CDS.Year - 1).ToString();
                string cyear = cm > 3 ? "31-03-" + (CDS.Year + 1).ToString() : "31-03-" + CDS.Year.ToString();
                // Convert.ToDateTime parses with the current thread culture, so these strings are
                // read as day-month-year only under a culture with that order. Shifting both
                // bounds back one year gives the previous financial year, for example 1 Apr 2022
                // to 31 Mar 2023.
                DateTime lstrYr = Convert.ToDateTime(cDate).AddYears(-1);
                DateTime lendYr = Convert.ToDateTime(cyear).AddYears(-1);
                DateTime strYr = Convert.ToDateTime(cDate);
                DateTime endYr = Convert.ToDateTime(cyear);
                // Exclusive upper bounds: midnight after the last day of each year.
                DateTime lendYrNext = lendYr.Date.AddDays(1);
                // With "< endYrNext" an enquiry at 18:00 on 31 March still counts, which "<=
                // endYr" at midnight would miss.
                DateTime endYrNext = endYr.Date.AddDays(1);
                // These rolling reference points keep the current time of day; only some of the
                // queries below compare full timestamps, and the rest match calendar fields.
                DateTime lastYear = localDateTime.AddYears(-1);
                DateTime lastMonth = localDateTime.AddMonths(-1);
                DateTime last7days = localDateTime.AddDays(-7);
                DateTime yesterday = localDateTime.AddDays(-1);
                #region oStatics
                // The start day counts from midnight and the end day in full, whatever the time.
                var oLastYear = context.Enquiries.Where(rt => rt.EnquiryDate >= lstrYr.Date &&
                                                         rt.EnquiryDate < lendYrNext).ToList();
                // ToList loads every matching row and then counts it in memory, whereas the
                // Count(predicate) calls further down count in the database.
                model.EnqCountModels.OLastYear = oLastYear.Count();
                var oLastYearS = context.Enquiries.Where(rt => rt.EnquiryDate >= lstrYr.Date &&
                                                         rt.EnquiryDate < lendYrNext && rt.Type == "STANDARD").ToList();
                model.EnqCountModels.OLastYearS = oLastYearS.Count();
                var oLastYearN = context.Enquiries.Where(rt => rt.EnquiryDate >= lstrYr.Date &&
                                       rt.EnquiryDate < lendYrNext && rt.Type == "NON STANDARD").ToList();
                model.EnqCountModels.OLastYearN = oLastYearN.Count();

                // Only Month and Year of lastMonth are compared, so the day AddMonths lands on
                // does not matter. For example, 31 March gives 28 or 29 February, so the whole of
                // February is counted. The Year check keeps January's "last month" at December of
                // the previous year.
                model.EnqCountModels.OLastMonth = context.Enquiries.Count(d =>
                   d.EnquiryDate.Month == lastMonth.Month && d.EnquiryDate.Year == lastMonth.Year);
                model.EnqCountModels.OLastMonthS = context.Enquiries.Count(d =>
                  d.EnquiryDate.Month == lastMonth.Month && d.EnquiryDate.Year == lastMonth.Year && d.Type == "STANDARD");
                model.EnqCountModels.OLastMonthN = context.Enquiries.Count(d =>
                d.EnquiryDate.Month == lastMonth.Month && d.EnquiryDate.Year == lastMonth.Year && d.Type == "NON STANDARD");
                // This is a rolling window of 7 times 24 hours ending at localDateTime's time, not
                // seven whole calendar days. Rows dated after localDateTime also pass the strict
                // ">" test. It has no type split.
                model.EnqCountModels.OLast7Days = context.Enquiries.Count(d =>
                                                       d.EnquiryDate > last7days);
                // Matching Day, Month and Year selects the whole calendar day of yesterday
                // regardless of the time stored on the enquiry.
                model.EnqCountModels.OYesterday = context.Enquiries.Count(d =>
                                                       d.EnquiryDate.Day == yesterday.Day
                                                       && d.EnquiryDate.Month == yesterday.Month
                                                       && d.EnquiryDate.Year == yesterday.Year);
                model.EnqCountModels.OYesterdayS = context.Enquiries.Count(d =>
                                                      d.EnquiryDate.Day == yesterday.Day
                                                      && d.EnquiryDate.Month == yesterday.Month
                                                      && d.EnquiryDate.Year == yesterday.Year
                                                      && d.Type == "STANDARD");
                model.EnqCountModels.OYesterdayN = context.Enquiries.Count(d =>
                                                       d.EnquiryDate.Day == yesterday.Day
                                                       && d.EnquiryDate.Month == yesterday.Month
                                                       && d.EnquiryDate.Year == yesterday.Year
                                                       && d.Type == "NON STANDARD");
                model.EnqCountModels.OToday = context.Enquiries.Count(d =>
                                                       d.EnquiryDate.Day == localDateTime.Day
                                                       && d.EnquiryDate.Month == localDateTime.Month
                                                       && d.EnquiryDate.Year == localDateTime.Year);
                model.EnqCountModels.OTodayS = context.Enquiries.Count(d =>
                                                       d.EnquiryDate.Day == localDateTime.Day
                                                       && d.EnquiryDate.Month == localDateTime.Month
                                                       && d.EnquiryDate.Year == localDateTime.Year
                                                       && d.Type == "STANDARD");
                model.EnqCountModels.OTodayN = context.Enquiries.Count(d =>
                                                       d.EnquiryDate.Day == localDateTime.Day
                                                       && d.EnquiryDate.Month == localDateTime.Month
                                                       && d.EnquiryDate.Year == localDateTime.Year
                                                       && d.Type == "NON STANDARD");

                // These cover the whole current calendar month taken from localDateTime, including
                // any rows dated later in the month.
                model.EnqCountModels.OCMonth = context.Enquiries.Count(d =>
                 d.EnquiryDate.Month == localDateTime.Month && d.EnquiryDate.Year == localDateTime.Year);
                model.EnqCountModels.OCMonthS = context.Enquiries.Count(d =>
                       d.EnquiryDate.Month == localDateTime.Month && d.EnquiryDate.Year == localDateTime.Year && d.Type == "STANDARD");
                model.EnqCountModels.OCMonthN = context.Enquiries.Count(d =>
                       d.EnquiryDate.Month == localDateTime.Month && d.EnquiryDate.Year == localDateTime.Year && d.Type == "NON STANDARD");

                // This uses the same start-inclusive, end-exclusive bounds as the previous-year
                // query above, but for the current April-to-March year.
                var oCurrentYear = context.Enquiries.Where(rt => rt.EnquiryDate >= strYr.Date &&
                                                               rt.EnquiryDate < endYrNext).ToList();
                model.EnqCountModels.OCYear = oCurrentYear.Count();
                // This counts all rows with no date or type filter.
                model.EnqCountModels.OTotal = context.Enquiries.Count();
                #endregion
                #region PStatics
                // The "P" figures keep every enquiry whose Status is neither "AP" nor "REG", so
                // "HOL" and any other status count here. Unlike the "O" block, the previous year
                // and the last month are not split by type.
                var pLastYear = context.Enquiries.Where(rt => rt.EnquiryDate >= lstrYr.Date &&
                                                        rt.EnquiryDate < lendYrNext &&
                                                        rt.Status != "AP" && rt.Status != "REG").ToList();
                model.EnqCountModels.PLastYear = pLastYear.Count();

                model.EnqCountModels.PLastMonth = context.Enquiries.Count(d =>
                d.EnquiryDate.Month == lastMonth.Month
                && d.EnquiryDate.Year == lastMonth.Year
                && d.Status != "AP"
                && d.Status != "REG");

                model.EnqCountModels.PLast7Days = context.Enquiries.Count(d =>
                                                       d.EnquiryDate > last7days
                                                       && d.Status != "AP"
                                                       && d.Status != "REG");
                // Yesterday and today are split by type here, with each query adding its own Type
                // test alongside the two Status exclusions.
                model.EnqCountModels.PYesterdayS = context.Enquiries.Count(d =>
                    d.EnquiryDate.Day == yesterday.Day
                    && d.EnquiryDate.Month == yesterday.Month
                    && d.EnquiryDate.Year == yesterday.Year
                    && d.Status != "AP"
                    && d.Type == "STANDARD"
                    && d.Status != "REG");
                model.EnqCountModels.PYesterdayN = context.Enquiries.Count(d =>
                                                       d.EnquiryDate.Day == yesterday.Day
                                                       && d.EnquiryDate.Month == yesterday.Month
                                                       && d.EnquiryDate.Year == yesterday.Year
                                                       && d.Status != "AP"
                                                       && d.Type == "NON STANDARD"
                                                       && d.Status != "REG");
                model.EnqCountModels.PTodayS = context.Enquiries.Count(d =>
                                                       d.EnquiryDate.Day == localDateTime.Day
                                                       && d.EnquiryDate.Month == localDateTime.Month
                                                       && d.EnquiryDate.Year == localDateTime.Year
                                                       && d.Status != "AP"
                                                       && d.Type == "STANDARD"
                                                       && d.Status != "REG");
                model.EnqCountModels.PTodayN = context.Enquiries.Count(d =>
                                                       d.EnquiryDate.Day == localDateTime.Day
                                                       && d.EnquiryDate.Month == localDateTime.Month
                                                       && d.EnquiryDate.Year == localDateTime.Year
                                                       && d.Status != "AP"
                                                       && d.Type == "NON STANDARD"
                                                       && d.Status != "REG");
                model.EnqCountModels.PCMonthS = context.Enquiries.Count(d =>
                   d.EnquiryDate.Month == localDateTime.Month
                   && d.EnquiryDate.Year == localDateTime.Year
                   && d.Status != "AP"
                   && d.Type == "STANDARD"
                   && d.Status != "REG");
                model.EnqCountModels.PCMonthN = context.Enquiries.Count(d =>
                      d.EnquiryDate.Month == localDateTime.Month
                      && d.EnquiryDate.Year == localDateTime.Year
                      && d.Status != "AP"
                      && d.Type == "NON STANDARD"
                      && d.Status != "REG");
                // This counts only Status "REG" in the current month, which is the set the "P"
                // queries leave out.
                model.EnqCountModels.CMRegret = context.Enquiries.Count(d =>
                      d.EnquiryDate.Month == localDateTime.Month
                      && d.EnquiryDate.Year == localDateTime.Year
                      && d.Status == "REG");
                // Enquiries on "HOL" are also included in PCMonth below, because that query
                // excludes only "AP" and "REG".
                model.EnqCountModels.CMHold = context.Enquiries.Count(d =>
                      d.EnquiryDate.Month == localDateTime.Month
                      && d.EnquiryDate.Year == localDateTime.Year
                      && d.Status == "HOL");
                // This is the current-month figure without a type split, so it should equal
                // PCMonthS plus PCMonthN only when every row's Type is one of those two values.
                model.EnqCountModels.PCMonth = context.Enquiries.Count(d =>
                      d.EnquiryDate.Month == localDateTime.Month
                      && d.EnquiryDate.Year == localDateTime.Year
                      && d.Status != "AP"
                      && d.Status != "REG");
                var pCurrentYear = context.Enquiries.Where(rt => rt.EnquiryDate >= strYr.Date &&
                                                         rt.EnquiryDate < endYrNext
                                                         && rt.Status != "AP" && rt.Status != "REG").ToList();
                model.EnqCountModels.PCYear = pCurrentYear.Count();
                // This count has no date filter and covers every enquiry whose Status is not "AP"
                // or "REG".
                model.EnqCountModels.PTotal = context.Enquiries.Count(d => d.Status != "AP" && d.Status != "REG");
                #endregion
                return model;
            }
            catch (Exception ex)
            {
                // The message joins the original text with actionType, actionName, controllerName
                // and this method's name, separated by "@~@". Anything that reads these messages
                // must split on that token. The original exception is kept as InnerException, and
                // a partly filled model is not returned.
                string host = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(host, ex);
            }
        }
    }
}

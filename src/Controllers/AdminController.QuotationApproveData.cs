/*
 * Builds the list of quotations in status "G" for one user's view: it parses an optional date
 * range, loads the current user's profile, totals each quotation's vendor and quote prices
 * including GST, computes the margin percentage, and stores the rows in model.EnquiriesModelList.
 * It relies on controller state shared with the rest of the partial class: context and maincontext
 * for data, cUserId for the user, dpDateFormat for parsing and printing dates, and actionType,
 * actionName and controllerName for error messages. Prices are summed in memory in three passes:
 * per enquiry, then per quotation, then joined to names and people before a final merge.
 */
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Web.UI;
using Newtonsoft.Json;
using Vendor_Zenrino.ViewModels;
using System.Net.Mail;
using System.Data.Entity;
using System.Dynamic;
using System.Globalization;
using System.Reflection;
using iTextSharp.text.pdf;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using System.Web.UI.WebControls;
using System.Data.OleDb;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills and returns the same model instance it is given; enqid, strdate and enddate may
        /// each be null or empty, which removes that filter.
        /// </summary>
        private QuotationApproveViewModel BindQuotationApproveViewModel(QuotationApproveViewModel model,string enqid,string strdate,string enddate)
        {
            try
            {
                // Both dates stay at DateTime.MinValue when their text is blank, but they are only
                // compared when both strdate and enddate are present, so a single date restricts
                // nothing.
                DateTime sdt = new DateTime();
                DateTime dt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // A string that does not match dpDateFormat throws FormatException here, which
                    // the catch below wraps and rethrows.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // An EmpType of "User" later restricts rows to enquiries assigned to this
                // profile's Id; any other type sees every assignee.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                var emptype = model.UserProfileModels.EmpType;
                var id = model.UserProfileModels.Id;
                // Each row carries GST-inclusive totals: unit price times quantity plus that
                // amount times GST/100, so a QuotePrice of 100, Quantity 2 and GST 18 gives 200 +
                // 36 = 236.
                var pgen = (from tbl in context.Quotations
                            join po in context.Enquiries on tbl.EnqPId equals po.EnqPId
                            where tbl.Status == "G"
                            select new
                            {
                                tbl.EnqId,
                                tbl.QuotationNumber,
                                tbl.VendorId,
                                Price = tbl.TotalAmount,
                                QuotePrice = po.QuotePrice * tbl.Quantity + po.QuotePrice * tbl.Quantity * tbl.GST / 100,
                                tbl.NetAmount,
                                VendorPrice = tbl.VendorPrice * tbl.Quantity + tbl.VendorPrice * tbl.Quantity * tbl.GST / 100,
                                tbl.Status
                            }).ToList();
                // Sums the per-line totals for each enquiry within a quotation, keeping NetAmount
                // in the key so differing net amounts stay in separate groups.
                var grpgen = (from pr in pgen
                              group pr by new { pr.EnqId, pr.QuotationNumber, pr.NetAmount } into g
                              select new
                              {
                                  g.Key.EnqId,
                                  g.Key.QuotationNumber,
                                  Price = g.Sum(d => d.Price),
                                  VendorPrice = g.Sum(d => d.VendorPrice),
                                  QuotePrice = g.Sum(d => d.QuotePrice),
                                  g.Key.NetAmount,
                              }).ToList();
                // Merges the enquiries of one quotation into a single row, joining their EnqIds
                // with commas, for example "E1,E2", and adding their totals.
                var grpgen2 = (from pr in grpgen
                               group pr by new { pr.QuotationNumber, pr.NetAmount } into g
                               select new
                               {
                                   EnqId = string.Join(",", g.Select(d => d.EnqId)),
                                   g.Key.QuotationNumber,
                                   Price = g.Sum(d => d.Price),
                                   VendorPrice = g.Sum(d => d.VendorPrice),
                                   QuotePrice = g.Sum(d => d.QuotePrice),
                                   g.Key.NetAmount
                               }).ToList();
                // Every table here is read fully with ToList, so the joins and filters run in
                // memory; the assignee join is inner and drops rows without a matching profile,
                // while assigned-by, sourced-by and generated-by are left joins that become ""
                // when missing. The enqid filter compares each quotation row's own EnqId, yet the
                // row keeps the comma-joined EnqId of the whole quotation.
                var tabgen = (from tbl in context.Quotations.ToList()
                              join pg in grpgen2 on tbl.QuotationNumber equals pg.QuotationNumber
                              join po in context.Enquiries.ToList() on tbl.EnqPId equals po.EnqPId
                              join cst in maincontext.tbl_customer_master.ToList() on po.CustomerId equals cst.customer_id
                              join ven in context.VendorInfos.ToList() on tbl.VendorId equals ven.Id
                              join poasn in context.UserProfiles.ToList() on po.EnqAssignTo equals poasn.Id
                              join tpb in context.UserProfiles.ToList() on po.EnqAssignBy equals tpb.Id into tpbGroup
                              from tbpasb in tpbGroup.DefaultIfEmpty()
                              join tsrc in context.UserProfiles.ToList() on po.EnqSourcedBy equals tsrc.Id into tsrcGroup
                              from tbtsrcb in tsrcGroup.DefaultIfEmpty()
                              join tgen in context.UserProfiles.ToList() on po.EnqGenerateBy equals tgen.Id into tgenGroup
                              from tbtgen in tgenGroup.DefaultIfEmpty()
                              where tbl.EnqId == (string.IsNullOrEmpty(enqid) ? tbl.EnqId : enqid) && (!string.IsNullOrEmpty(strdate) && !string.IsNullOrEmpty(enddate) ? po.EnquiryDate.Date >= sdt.Date && po.EnquiryDate.Date <= dt.Date : po.EnquiryDate.Date == po.EnquiryDate.Date) && tbl.Status == "G" && po.EnqAssignTo == (emptype == "User" ? id : po.EnqAssignTo)
                              orderby tbl.EnqGDate descending
                              group po by new
                              {
                                  // The key also holds the enquiry date and the four people names,
                                  // so one quotation can still yield several rows here until the
                                  // final grouping below merges them.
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
                                  // Margin is the share of the quote left after the vendor price,
                                  // rounded to two places: a quote of 236 against a vendor price
                                  // of 200 gives 36 × 100 / 236 = 15.25.
                                  g.Key.EnqGDate,
                                  g.Key.EnquiryDate,
                                  g.Key.QuotationNumber,
                                  g.Key.EnqId,
                                  CustomerName = g.Key.name,
                                  VendorId = g.Key.CompanyName,
                                  VendorPrice = Math.Round(g.Key.VendorPrice, 2),
                                  QuotePrice = Math.Round(g.Key.QuotePrice, 2),
                                  Margin = Math.Round((g.Key.QuotePrice - g.Key.VendorPrice) * 100 / g.Key.QuotePrice, 2),
                                  g.Key.EnqAssignTo,
                                  g.Key.EnqAssignBy,
                                  g.Key.EnqSourcedBy,
                                  g.Key.EnqGenerateBy,
                                  g.Key.LMRemarks
                              }).Distinct().ToList();
                // Rows that differ only in enquiry date or people collapse into one, with those
                // values joined as distinct comma-separated lists; GroupBy keeps first-seen order,
                // so the newest EnqGDate stays first.
                model.EnquiriesModelList = tabgen.OrderByDescending(tbl => tbl.EnqGDate)
                    .GroupBy(tbl => new { tbl.EnqGDate, tbl.CustomerName, tbl.EnqId, tbl.VendorId, tbl.QuotationNumber, tbl.VendorPrice, tbl.QuotePrice, tbl.Margin, tbl.LMRemarks })
                    .Select(g => new EnquiriesModel
                {
                    EnqGDate = g.Key.EnqGDate.ToString(dpDateFormat),
                    EnquiryDate = string.Join(",", g.Select(d => d.EnquiryDate.ToString(dpDateFormat)).Distinct()),
                    QuotationNumber = g.Key.QuotationNumber,
                    EnqId = g.Key.EnqId,
                    CustomerName = g.Key.CustomerName,
                    VendorId = g.Key.VendorId,
                    VendorPrice = g.Key.VendorPrice,
                    QuotePrice = g.Key.QuotePrice,
                    Margin = g.Key.Margin,
                    EnqAssignTo = string.Join(",", g.Select(d => d.EnqAssignTo).Distinct()),
                    EnqAssignBy = string.Join(",", g.Select(d => d.EnqAssignBy).Distinct()),
                    EnqSourcedBy = string.Join(",", g.Select(d => d.EnqSourcedBy).Distinct()),
                    EnqGenerateBy = string.Join(",", g.Select(d => d.EnqGenerateBy).Distinct()),
                    LMRemarks = g.Key.LMRemarks,
                }).Distinct().ToList();
                return model;
            }
            catch (Exception ex)
            {
                // The message joins the error text with the action type, action name, controller
                // and this method's name using "@~@" as separator, and the original exception is
                // kept as the inner exception.
                var exceptionString = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(exceptionString, ex);
            }
        }
    }
}

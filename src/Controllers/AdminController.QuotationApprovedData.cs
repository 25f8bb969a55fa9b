/*
 * Builds the approved-quotation report on the given view model. It reads quotations with status
 * "AP" and their enquiries, then rolls the amounts up per quotation number and net amount. It
 * joins the totals back to quotations, customers, vendors and user profiles in memory, and filters
 * by enquiry id, approval date and the caller's assignment. The rows are then grouped into
 * EnquiriesModel items. It uses the class's context, maincontext, dpDateFormat, cUserId and
 * GetUserProfileModels.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.UserProfileModels and model.EnquiriesModelList and returns the same model
        /// instance. strdate and enddate must match dpDateFormat. An sts of "0" limits the list to
        /// 100 rows; any other value returns every row.
        /// </summary>
        private QuotationApproveViewModel BindQuotationApprovedViewModel(QuotationApproveViewModel model, string enqid, string strdate, string enddate, string sts)
        {
            try
            {
                // A blank date string leaves its variable at default(DateTime). The range filter
                // below applies only when both strings are non-empty, so the default value is then
                // never compared.
                DateTime sdt, dt;
                dt = new DateTime();
                sdt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws FormatException when the text does not match dpDateFormat
                    // exactly, and the catch below rewraps that exception.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }

                // Get login user details
                model.UserProfileModels = GetUserProfileModels(cUserId);
                // An EmpType of "User" later limits rows to enquiries whose EnqAssignTo equals
                // this profile Id. Any other type sees every approved quotation.
                var emptype = model.UserProfileModels.EmpType;
                var id = model.UserProfileModels.Id;

                // Computes GST-inclusive line amounts for each approved quotation row. For
                // example, a QuotePrice of 100, a Quantity of 2 and a GST of 18 give 200 + 200 ×
                // 18 / 100 = 236. VendorPrice uses the same formula with the quotation's own
                // VendorPrice.
                var query = ((from tbl in context.Quotations
                              join po in context.Enquiries on tbl.EnqPId equals po.EnqPId
                              select new { tbl, po }).Where(h => h.tbl.Status == "AP")).Select(pr => new { pr.tbl.EnqId, pr.tbl.QuotationNumber, pr.tbl.VendorId, Price = pr.tbl.TotalAmount, QuotePrice = pr.po.QuotePrice * pr.tbl.Quantity + pr.po.QuotePrice * pr.tbl.Quantity * pr.tbl.GST / 100.0, NetAmount = pr.tbl.NetAmount, VendorPrice = pr.tbl.VendorPrice * pr.tbl.Quantity + pr.tbl.VendorPrice * pr.tbl.Quantity * pr.tbl.GST / 100.0, Status = pr.tbl.Status }).ToList();

                // The first roll-up sums the lines of one enquiry within one quotation. The key
                // also includes NetAmount, so rows of the same quotation with different NetAmount
                // values stay apart.
                var query1 = (from pr in query group pr by new { pr.EnqId, pr.QuotationNumber, pr.NetAmount } into g select new { g.Key.EnqId, g.Key.QuotationNumber, Price = g.Sum(d => d.Price), VendorPrice = g.Sum(d => d.VendorPrice), QuotePrice = g.Sum(d => d.QuotePrice), g.Key.NetAmount }).ToList();

                // The second roll-up merges the enquiries that share a quotation number and net
                // amount. EnqId becomes a comma-joined list such as "E1,E2", and the three amounts
                // are summed across those enquiries.
                var query2 = (from pr in query1 group pr by new { pr.QuotationNumber, pr.NetAmount } into g select new { EnqId = string.Join(",", g.Select(d => d.EnqId)), g.Key.QuotationNumber, Price = g.Sum(d => d.Price), VendorPrice = g.Sum(d => d.VendorPrice), QuotePrice = g.Sum(d => d.QuotePrice), g.Key.NetAmount }).ToList();

                // Every source is loaded fully with ToList, so these joins and filters run in
                // memory. The customer, vendor and assigned-to joins are inner joins, so a row
                // lacking any of them is dropped. The other four profile joins are left joins and
                // give "" when no profile matches. An empty enqid disables the id filter, and the
                // date range is inclusive and compares dates only.
                var query3 = (from tbl in context.Quotations.ToList()
                              join pg in query2 on tbl.QuotationNumber equals pg.QuotationNumber
                              join po in context.Enquiries.ToList() on tbl.EnqPId equals po.EnqPId
                              join cst in maincontext.tbl_customer_master.ToList() on po.CustomerId equals cst.customer_id
                              join ven in context.VendorInfos.ToList() on tbl.VendorId equals ven.Id
                              join poasn in context.UserProfiles.ToList() on po.EnqAssignTo equals poasn.Id
                              join poasnby in context.UserProfiles.ToList() on po.EnqAssignBy equals poasnby.Id into tpb
                              from poasbb in tpb.DefaultIfEmpty()
                              join posrc in context.UserProfiles.ToList() on po.EnqSourcedBy equals posrc.Id into tsrc
                              from posb in tsrc.DefaultIfEmpty()
                              join pogen in context.UserProfiles.ToList() on po.EnqGenerateBy equals pogen.Id into tgen
                              from pogb in tgen.DefaultIfEmpty()
                              join poapr in context.UserProfiles.ToList() on po.EnqApprovedBy equals poapr.Id into tapr
                              from poapb in tapr.DefaultIfEmpty()
                              where (tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid))
                              && ((strdate != "" && enddate != "" ? (tbl.EnqADate.Date >= sdt.Date && tbl.EnqADate.Date <= dt.Date) : (tbl.EnqADate.Date == tbl.EnqADate.Date)) && (tbl.Status == "AP"))
                              && (po.EnqAssignTo == (emptype == "User" ? id : po.EnqAssignTo))
                              orderby tbl.EnqADate descending
                              select new { po.EnquiryDate, tbl.EnqADate, cst.name, pg.EnqId, ven.CompanyName, tbl.QuotationNumber, pg.VendorPrice, pg.QuotePrice, pg.NetAmount, pg.Price, poasn.Name, EnqAssignBy = poasbb == null ? "" : poasbb.Name, EnqSourcedBy = posb == null ? "" : posb.Name, EnqGenerateBy = pogb == null ? "" : pogb.Name, EnqApprovedBy = poapb == null ? "" : poapb.Name, tbl.LMRemarks }).ToList();

                // Margin is the percentage of QuotePrice kept after the vendor cost. For example,
                // a QuotePrice of 236 and a VendorPrice of 200 give (36 × 100 / 236) ≈ 15.25.
                // Distinct on the anonymous type compares field values, which drops duplicates
                // that several quotation rows of one quotation number produce.
                var ndata = (from c in query3 select new { c.EnqADate, c.EnquiryDate, c.QuotationNumber, c.EnqId, CustomerName = c.name, VendorId = c.CompanyName,
                                 VendorPrice = System.Math.Round(c.VendorPrice, 2), QuotePrice = System.Math.Round(c.QuotePrice, 2), Margin = System.Math.Round(((c.QuotePrice - c.VendorPrice) * 100 / c.QuotePrice), 2), EnqAssignTo = c.Name, c.EnqAssignBy, c.EnqSourcedBy, c.EnqGenerateBy, c.EnqApprovedBy, c.LMRemarks }).Distinct().ToList();
                // Both branches build the same projection. The only difference is the Take(100) in
                // the "0" branch.
                if (sts != "0")
                {
                    // Rows are sorted newest-approval first before grouping. The group key holds
                    // everything except EnquiryDate and the five person names, so those values are
                    // joined with commas after removing duplicates.
                    model.EnquiriesModelList = (from g in (from tbl in ndata
                                                           orderby tbl.EnqADate descending
                                                           group tbl by new { tbl.EnqADate, tbl.CustomerName, tbl.EnqId, tbl.VendorId, tbl.QuotationNumber, tbl.VendorPrice, tbl.QuotePrice, tbl.Margin, tbl.LMRemarks })
                                                select new EnquiriesModel
                                                {
                                                    // Output dates use dpDateFormat, the same format the
                                                    // date filters are parsed with.
                                                    EnqADate = g.Key.EnqADate.ToString(dpDateFormat),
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
                                                    EnqApprovedBy = string.Join(",", g.Select(d => d.EnqApprovedBy).Distinct()),
                                                    LMRemarks = g.Key.LMRemarks
                                                }).Distinct().ToList();
                }
                else
                {
                    // Take(100) keeps the first 100 groups in order of their newest approval date.
                    model.EnquiriesModelList = (from g in (from tbl in ndata
                                                           orderby tbl.EnqADate descending
                                                           group tbl by new { tbl.EnqADate, tbl.CustomerName, tbl.EnqId, tbl.VendorId, tbl.QuotationNumber, tbl.VendorPrice, tbl.QuotePrice, tbl.Margin, tbl.LMRemarks })
                                                select new EnquiriesModel
                                                {
                                                    EnqADate = g.Key.EnqADate.ToString(dpDateFormat),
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
                                                    EnqApprovedBy = string.Join(",", g.Select(d => d.EnqApprovedBy).Distinct()),
                                                    LMRemarks = g.Key.LMRemarks
                                                }).Distinct().Take(100).ToList();
                }
                // The caller's model object is modified in place and returned.
                return model;
            }
            catch (Exception ex)
            {
                // Rethrows with the original message, action type, action name, controller name
                // and method name joined by "@~@". The original exception is kept as the inner
                // exception.
                throw new Exception(ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}

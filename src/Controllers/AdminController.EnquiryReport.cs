/*
 * Serves the admin enquiry report page and builds its model. EnquiryReport checks page access,
 * then calls BindEnquiryReportViewModel with a fixed set of filters and adds the customer and user
 * lists before rendering the "EnquiryReport" view. BindEnquiryReportViewModel loads the enquiry,
 * customer, category, brand, unit, user profile and vendor tables into memory and joins them
 * there. It then filters and orders the rows and projects them into EnquiriesModel rows. Last, it
 * caps the row count, totals the quoted value and averages the turnaround days.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Globalization;
using Vendor_Zenrino.Models;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.ViewModels;
using Newtonsoft.Json;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Security.Claims;
using System.Data.Common;
using System.Dynamic;
using Vendor_Zenrino.Extensions;
using System.Web.Helpers;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Enquiry Report
        public ActionResult EnquiryReport()
        {
            try
            {
                SetDefaultInfo();

                // Access is checked against the "EnquiryReport" page key for cUserId. A user
                // without access gets a redirect to Admin/AccessDenied and no data is loaded.
                if (GetPageAccess("EnquiryReport", cUserId))
                {
                    EnquiryReportViewModel EnquiryReportViewModel = new EnquiryReportViewModel();

                    // The first load passes only "QUOTED" and "0". It shows lines quoted or
                    // beyond, with no date, customer, user or type filter, capped at the newest
                    // 1000.
                    EnquiryReportViewModel = BindEnquiryReportViewModel(EnquiryReportViewModel, "", "", "", "", "", "QUOTED", "", "0");

                    // This reloads UserProfileModels after the bind and adds the full customer and
                    // user lists to the same model before the view gets it.
                    EnquiryReportViewModel.UserProfileModels = GetUserProfileModels(cUserId);
                    EnquiryReportViewModel.CustomerModelList = GetCustomers();
                    EnquiryReportViewModel.UserModelList = GetUser();


                    return View("EnquiryReport", EnquiryReportViewModel);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills the enquiry report: enquiry lines by enquiry date range, customer, assigned user,
        /// enquiry type and type, newest first. Blank filters are off. The enquiry type "QUOTED"
        /// keeps the lines quoted or beyond (Q, G, AP); any other value matches the enquiry's own
        /// EnqType. TAT is the number of days from the enquiry date to the quote; QuotePrice and
        /// TAT on the model give the total quoted value and the average TAT of the listed lines.
        /// Users whose EmpType is "User" see only enquiries assigned to them; sts "0" keeps the
        /// newest 1000 lines.
        /// </summary>
        private EnquiryReportViewModel BindEnquiryReportViewModel(EnquiryReportViewModel model, string search, string strdate, string enddate, string customer, string user, string enqtype, string type, string sts)
        {
            try
            {
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string emptype = model.UserProfileModels.EmpType;
                string id = model.UserProfileModels.Id;
                // Both dates stay at DateTime.MinValue when their strings are blank. The query
                // uses them only when both strdate and enddate are non-empty, so a single date on
                // its own applies no date filter.
                DateTime dt = new DateTime();
                DateTime sdt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws when the text does not match dpDateFormat exactly. The
                    // catch below wraps that error and rethrows it.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // The "QUOTED" test is done once here, so the where clause uses a bool instead of
                // comparing strings on every row.
                bool quoted = enqtype == "QUOTED";
                // Every source table is read in full with ToList, so the joins and filters run in
                // memory. The customer join is an inner join, which drops enquiries whose
                // CustomerId has no customer row. The other joins use DefaultIfEmpty, so a missing
                // category, brand, unit, user or vendor leaves null, which the projection turns
                // into "". Rows are ordered by enquiry date and then creation time, both newest
                // first, with EnqPId ascending as the last tie-break.
                var list = (from tbl in context.Enquiries.ToList()
                            join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                            join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id into tpctg
                            from tblprdctg in tpctg.DefaultIfEmpty()
                            join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id into tpbrnd
                            from tblbrnd in tpbrnd.DefaultIfEmpty()
                            join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id into tpunt
                            from tblunt in tpunt.DefaultIfEmpty()
                            join enqcrt in context.UserProfiles.ToList() on tbl.EnqCreatedBy equals enqcrt.Id into tpcrt
                            from tblenqcrt in tpcrt.DefaultIfEmpty()
                            join enqasn in context.UserProfiles.ToList() on tbl.EnqAssignTo equals enqasn.Id into tpasn
                            from tblenqasn in tpasn.DefaultIfEmpty()
                            join tsrc in context.UserProfiles.ToList() on tbl.EnqSourcedBy equals tsrc.Id into tsb
                            from tblsrc in tsb.DefaultIfEmpty()
                            join ven in context.VendorInfos.ToList() on tbl.VendorId equals ven.Id into tpven
                            from tblven in tpven.DefaultIfEmpty()
                            where ((tbl.EnqId == (search == "" ? tbl.EnqId : search)) || (tbl.EnqPId == (search == "" ? tbl.EnqPId : search)))
                            && (strdate != "" && enddate != "" ? (tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date) : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date)
                            && tbl.CustomerId == (customer == "" ? tbl.CustomerId : customer)
                            && tbl.EnqAssignTo == (user == "" ? tbl.EnqAssignTo : user)
                            && (enqtype == "" || (quoted ? (tbl.Status == "Q" || tbl.Status == "G" || tbl.Status == "AP") : tbl.EnqType == enqtype))
                            && tbl.Type == (type == "" ? tbl.Type : type)
                            && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                            orderby tbl.EnquiryDate descending, tbl.SysCreated descending, tbl.EnqPId
                            select new EnquiriesModel
                            {
                                // TotalPrice is Quantity times QuotePrice, so 4 at 250 gives 1000.
                                // QuotedDate and TAT are blank for lines whose QuotedDate is still
                                // MinValue. Otherwise TAT counts whole days between the two dates,
                                // so an enquiry on the 3rd quoted on the 7th gives "4".
                                Id = tbl.Id,
                                EnqId = tbl.EnqId,
                                EnqType = tbl.EnqType,
                                Type = tbl.Type,
                                CustomerName = cst.name,
                                EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                EndDate = tbl.EndDate.ToString(dpDateFormat),
                                EnqCreatedBy = tblenqcrt != null ? tblenqcrt.Name : "",
                                EnqAssignTo = tblenqasn != null ? tblenqasn.Name : "",
                                EnqSourcedBy = tblsrc != null ? tblsrc.Name : "",
                                EnqPId = tbl.EnqPId,
                                CstMtrlCode = tbl.CstMtrlCode,
                                Product = tbl.ProductId,
                                ModelNo = tbl.ModelNo,
                                PrdCtgry = tblprdctg != null ? tblprdctg.Description : "",
                                HSNCode = tbl.HSNCode,
                                Unit = tblunt != null ? tblunt.UOM : "",
                                Brand = tblbrnd != null ? tblbrnd.Name : "",
                                SKUNo = tbl.SKUNo,
                                SpcRemark = tbl.SpcRemark,
                                Quantity = tbl.Quantity,
                                Price = tbl.Price,
                                ListPrice = tbl.ListPrice,
                                VendorId = tblven != null ? tblven.CompanyName : "",
                                VendorPrice = tbl.VendorPrice,
                                Margin = tbl.Margin,
                                QuotePrice = tbl.QuotePrice,
                                QuoteDiscount = tbl.QuoteDiscount,
                                TotalPrice = tbl.Quantity * tbl.QuotePrice,
                                GST = tbl.GST,
                                QuotedDate = tbl.QuotedDate > DateTime.MinValue ? tbl.QuotedDate.ToString(dpDateFormat) : "",
                                TAT = tbl.QuotedDate > DateTime.MinValue ? (tbl.QuotedDate.Date - tbl.EnquiryDate.Date).TotalDays.ToString() : "",
                                Status = tbl.Status,
                                Notes = tbl.Notes
                            }).ToList();

                // Any other sts value keeps every row. Take runs after the ordering, so the 1000
                // kept rows are the newest.
                if (sts == "0")
                {
                    list = list.Take(1000).ToList();
                }
                model.EnquiriesModelList = list;

                // Summary of the listed lines: total quoted value and average TAT in days.
                model.QuotePrice = Math.Round(list.Sum(d => d.TotalPrice), 2);
                var tats = list.Where(d => !string.IsNullOrEmpty(d.TAT)).Select(d => Convert.ToDouble(d.TAT)).ToList();
                // An empty list, or one with no quoted lines, gives a TAT of 0 instead of letting
                // Average throw on an empty sequence.
                model.TAT = tats.Count > 0 ? Math.Round(tats.Average(), 2) : 0;

                return model;
            }
            catch (Exception ex)
            {
                // The message joins the error text, actionType, actionName, controllerName and
                // this method's name with "@~@" separators. The original exception is kept as the
                // inner exception.
                string msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }
        #endregion
    }
}

/*
 * Serves the admin screens' search and lookup requests as part of AdminController. Most actions
 * read filter values from the request and run either a LINQ query on `_context` or a
 * stored-procedure method on it, then put the rows in ViewBag and render a partial view. Several
 * queries limit rows to the signed-in user's tenants, taken from `user` through CommonUtilities.
 * Hand-written queries page by page number starting at 1, with 20 or 30 rows per page. The
 * stored-procedure searches pass the page number through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Vendor_Zenrino.Common;
using Vendor_Zenrino.Context;

using Vendor_Zenrino.DAL;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Models.ViewModel;
using Vendor_Zenrino.Services;
using Vendor_Zenrino.Views.Admin.Shared;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        #region Common
        /// <summary>
        /// Returns the encrypted form of the given url as JSON under the key Result, using
        /// Security.Encrypt.
        /// </summary>
        public ActionResult GetEncryptedUrl(string url)
        {
            return Json(new { Result = Security.Encrypt(url) });
        }

        /// <summary>
        /// Returns the value of Security.MonthWithDay as JSON under the key Result.
        /// </summary>
        public ActionResult GetUrlKey()
        {
            return Json(new { Result = Security.MonthWithDay() });
        }

        /// <summary>
        /// Maps a template type to a site-relative path. The comparisons are exact and
        /// case-sensitive. Any type not listed returns an empty string in Result. The four values
        /// differ, so at most one branch sets the path.
        /// </summary>
        public ActionResult GetDownloadFile(string type)
        {
            var filepath = "";
            if (type == "SKU")
            {
                filepath = "/Content/Contents/SKU-Template.xlsx";
            }
            if (type == "VENDORINFO")
            {
                filepath = "/Content/Contents/Vendor-Template.xlsx";
            }
            if (type == "LEADGENVENDORINFO")
            {
                filepath = "/Content/Contents/LeadGen_Vendor_Info.xlsx";
            }
            if (type == "LEADGENVENDORINFO-NOT-ONBOARDED")
            {
                filepath = "/Content/Contents/LeadGen_Vendor_Info_NOT_ONBOARDED.xlsx";
            }
            return Json(new { Result = filepath });
        }




        #endregion Common

        #region Index

        #region Re-Update
        public ActionResult ReUpdate()
        {
            return View("Views/Admin/Re-Update/Index");
        }
        #endregion Re-Update

        #region SKUs
        /// <summary>
        /// Returns SKUs with the given status for the user's tenants, newest SysModified first.
        /// Date bounds are optional. Because &amp;&amp; binds tighter than ||, a non-null vendors
        /// list also requires HSN to be non-null, while a null list drops both conditions. Skip(0)
        /// with Take(PageNo * 20) returns every row up to the end of the requested page, not that
        /// page alone: PageNo 3 yields up to 60 rows, and PageNo 0 yields none.
        /// </summary>
        public List<SKU> GetSKUsList(DateTime? fromDate, DateTime? toDate, string vendors, int PageNo, string status)
        {


            // A null TenantIds stays null here and is passed to GetValues_Tenant as is, so any
            // comma-separated list becomes an array of tenant id strings.
            var Tenantts = user.TenantIds != null ? user.TenantIds.Split(',') : null;
            var tenants = Common.CommonUtilities.GetValues_Tenant(Tenantts).listval;

            return _context.SKUs
                .Where(sku => sku.Status == status
                    && (fromDate == null || sku.SysCreated >= fromDate)
                    && (toDate == null || sku.SysCreated <= toDate)
                    && (vendors == null || vendors.Split(',').Contains(sku.VCode) && sku.HSN != null)
                    && tenants.Contains(sku.tenantId))
                .OrderByDescending(x => x.SysModified)
                .Skip(0)
                .Take(PageNo * 20)
                .ToList();
        }

        /// <summary>
        /// Filtering and paging happen inside the stored procedure; this action only renders its
        /// result in the recent-SKUs partial.
        /// </summary>
        public ActionResult SearchSKUs(DateTime? fromDate, DateTime? toDate, string vendors, int PageNo, string status)
        {
            ViewBag.SKUs = _context.SP_GetSKUBySearch(fromDate, toDate, vendors, PageNo, status);


            return View("Views/Admin/SKU/Content/_RecentSKUs");
        }

        /// <summary>
        /// Redirects to the action named by type on this controller, so type must match an action
        /// name.
        /// </summary>
        public ActionResult GetPageRefresh(string type)
        {
            return RedirectToAction(type);
        }
        #endregion SKUs

        #region Categories
        /// <summary>
        /// A null key becomes "", and k == "" then matches every category with the given status.
        /// Pages hold 30 rows and start at 1, so PageNo 2 skips 30 rows.
        /// </summary>
        public ActionResult SearchCategories(string key, int PageNo, string status)
        {
            var k = key ?? "";
            ViewBag.Categories = _context.Categories
                .Where(ct => (ct.Category1.Contains(k) || ct.SubCatgory.Contains(k) || k == "") && ct.Status == status)
                .OrderByDescending(x => x.Category1)
                .ThenByDescending(x => x.SubCatgory)
                .Skip((PageNo - 1) * 30)
                .Take(30)
                .ToList();

            return View("Views/Admin/Category/Content/_RecentCategories");
        }
        #endregion Categories

        #region Category Number Reason model

        /// <summary>
        /// A row with a null name matches only when the key is empty, because the null check comes
        /// before Contains.
        /// </summary>
        public ActionResult SearchCategoryNrs(string key, int PageNo, string status)
        {
            var k = key ?? "";
            ViewBag.CategoryNrs = _context.CategoryNumberReasons
                .Where(ct => ((ct.CategoryNumberReasonName != null && ct.CategoryNumberReasonName.Contains(k)) || k == "") && (ct.Status == status))
                .OrderByDescending(x => x.CategoryNumberReasonId)
                .Skip((PageNo - 1) * 30)
                .Take(30)
                .ToList();

            return View("Views/Admin/CatNumberReason/Content/_RecentCategoryNrs");
        }
        #endregion Category Number Reason model

        #region  Nature of Complaint Reason model

        public ActionResult SearchComplaintReasons(string key, int PageNo, string status)
        {
            var k = key ?? "";
            ViewBag.ComplaintReasons = _context.ComplaintReasons
                .Where(ct => ((ct.ComplaintReasonName != null && ct.ComplaintReasonName.Contains(k)) || k == "") && (ct.Status == status))
                .OrderByDescending(x => x.ComplaintReasonId)
                .Skip((PageNo - 1) * 30)
                .Take(30)
                .ToList();

            return View("Views/Admin/CompliantReason/Content/_RecentComplaintReasons");
        }
        #endregion Nature of Complaint Reason model

        #region POT
        /// <summary>
        /// Defaults to a seven-day window. A missing toDate becomes the current time, and a missing
        /// fromDate becomes seven days before toDate, whether or not toDate was given. Results are
        /// the user's tenants' purchase orders, newest first, 20 per page.
        /// </summary>
        public ActionResult SearchPurOrder(DateTime? fromDate, DateTime? toDate, int PageNo)
        {
            var tenantIds = CommonUtilities.Tenants(_context, user);
            var todate = toDate ?? DateTime.Now;
            var fromdate = fromDate ?? todate.AddDays(-7);
            ViewBag.PurchaseOrderList = _context.PurOrds
                .Where(ct => (ct.SysCreated >= fromdate)
                    && (ct.SysCreated <= todate)
                    && (tenantIds.Contains(ct.TenantId)))
                .OrderByDescending(ct => ct.SysCreated)
                .Skip((PageNo - 1) * 20)
                .Take(20)
                .ToList();

            return View("Views/Admin/PurchaseOrder/Content/_PurchaseOrders");
        }
        #endregion POT

        #region POGenerate
        public ActionResult SearchPOGenerate(DateTime? fromDate, DateTime? toDate, int PageNo)
        {
            ViewBag.POGenerates = _context.SP_GetPOGenerateBtwFromAndToDates(fromDate, toDate, PageNo);

            return View("Views/Admin/POGenerate/Content/_RecentPOGenerates");
        }
        #endregion POGenerate

        #region POGenerateApproved
        /// <summary>
        /// Passes the signed-in user's Id so the procedure can scope the approved list to that
        /// user.
        /// </summary>
        public ActionResult SearchPOGenerateApproved(DateTime? fromDate, DateTime? toDate)
        {

            // Convert.ToDateTime turns a null date into DateTime.MinValue, so a missing fromDate
            // searches from the earliest date. A missing toDate ends the range at the current time.
            ViewBag.PoGenerateApproved = _context.sp_Admin_POApprovedLM_Search(Convert.ToDateTime(fromDate),Convert.ToDateTime(toDate ?? DateTime.Now),user.Id);



            return View("Views/Admin/POGenerateApproved/Content/_POGeneratedApproveds");
        }
        #endregion POGenerateApproved

        #region POGenerateInValid
        /// <summary>
        /// Both dates are required here and reduced to their date part before comparison. Only rows
        /// with LMStatus 2 are kept, and only those whose PayDue has not yet passed at request
        /// time.
        /// </summary>
        public ActionResult SearchPOGenerateInValid(DateTime fromDate, DateTime toDate)
        {
            ViewBag.POGenerateInValids= _context.VW_Get_POInvalidDetails.Where(x => x.POGDate >= fromDate.Date && x.POGDate <= toDate.Date && x.LMStatus == 2 && x.PayDue >= DateTime.Now).ToList();
            return View("Views/Admin/POGenerateInValid/Content/_POGenerateInValids");
        }
        #endregion POGenerateInValid

        #region PORequestPayment
        /// <summary>
        /// Keeps unpaid requests (Status false) in the user's tenants that are either not yet
        /// approved, or approved with neither invoice-by-combo nor invoice-by-mail set. Rows are
        /// filtered by SysCreated but ordered by VPOGDate descending. Date defaults and 20-row
        /// pages follow the same rules as SearchPurOrder.
        /// </summary>
        public List<PORequestPayment> GetPORequestPaymentList(DateTime? fromDate, DateTime? toDate, int PageNo)
        {
            var tenantIds = CommonUtilities.Tenants(_context, user);
            var todate = toDate ?? DateTime.Now;
            var fromdate = fromDate ?? todate.AddDays(-7);
            return _context.PORequestPayments
                .Where(ct => (ct.SysCreated >= fromdate)
                    && (ct.SysCreated <= todate)
                    && (ct.ApprovedBy == null
                        || (ct.InvoiceByCombo == false
                            && ct.InvoiceByMail == false))
                    && (ct.Status == false)
                    && (tenantIds.Contains(ct.TenantId)))
                .OrderByDescending(ct => ct.VPOGDate)
                .Skip((PageNo - 1) * 20)
                .Take(20)
                .ToList();
        }

        /// <summary>
        /// Uses GetPORequestPaymentList, so the list and the rendered partial share one filter.
        /// </summary>
        public ActionResult SearchPORequestPayment(DateTime? fromDate, DateTime? toDate, int PageNo)
        {
            ViewBag.PORequestPayments = GetPORequestPaymentList(fromDate, toDate, PageNo);

            return View("Views/Admin/PORequestPayment/Content/_RecentPORequestPayments");
        }
        #endregion PORequestPayment

        #region RequestInvoice
        /// <summary>
        /// Uses the same date-window defaults, tenant scope and 20-row pages as the payment-request
        /// list, with no status filter, ordered by POGDate.
        /// </summary>
        public List<RequestInvoice> GetRequestInvoiceList(DateTime? fromDate, DateTime? toDate, int PageNo)
        {
            var tenantIds = CommonUtilities.Tenants(_context, user);
            var todate = toDate ?? DateTime.Now;
            var fromdate = fromDate ?? todate.AddDays(-7);
            return _context.RequestInvoices
                .Where(ct => (ct.SysCreated >= fromdate)
                    && (ct.SysCreated <= todate)
                    && (tenantIds.Contains(ct.TenantId)))
                .OrderByDescending(ct => ct.POGDate)
                .Skip((PageNo - 1) * 20)
                .Take(20)
                .ToList();
        }

        public ActionResult SearchRequestInvoice(DateTime? fromDate, DateTime? toDate, int PageNo)
        {
            ViewBag.RequestInvoices = GetRequestInvoiceList(fromDate, toDate, PageNo);

            return View("Views/Admin/RequestInvoice/Content/_RecentRequestInvoices");
        }
        #endregion RequestInvoice

        #region VendorInfo

        /// <summary>
        /// Passes key, status, page and hsn to the vendor-search stored procedure, which does the
        /// filtering and paging.
        /// </summary>
        public ActionResult SearchVendorInfo(string key, int PageNo, string status, string hsn)
        {
            ViewBag.VendorInfos = _context.SP_GetVendorBySearch(key, status, PageNo, hsn);

            return View("Views/Admin/VendorInfo/Content/_RecentVendorInfos");
        }

        /// <summary>
        /// Calls the same procedure as SearchVendorInfo but passes 0 as the page number, and
        /// renders the export partial instead of the on-screen list.
        /// </summary>
        public ActionResult SearchVendorInfoExport(string key, string status, string hsn)
        {
            ViewBag.VendorInfos = _context.SP_GetVendorBySearch(key, status, 0, hsn);
            return View("Views/Admin/VendorInfo/Content/_RecentVendorInfosExport");
        }

        #endregion VendorInfo
        #endregion Index
    }
}

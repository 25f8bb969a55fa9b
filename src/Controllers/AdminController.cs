using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using System.Threading;
using System.Globalization;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        private ApplicationDbContext context;
        private ZenrinoMainConSetting maincontext;
        private DbContextTransaction transaction;
        private CultureInfo cultureInfo;
        private readonly CultureInfo provider;
        private readonly TextInfo textInfo;
        private readonly TimeZoneInfo tzi;
        private DateTime localDateTime;
        private readonly string dbDateTimeFormat;
        private readonly string dbDateFormat;
        private readonly string dbTimeFormat;
        private readonly string dpDateTimeFormat;
        private readonly string dpDateFormat;
        private readonly string dpTimeFormat;
#if OTHER_VERSION // Office Interop fields, never used; Interop isn't available here
        private Microsoft.Office.Interop.Excel.Application xlApp;
        private Microsoft.Office.Interop.Excel.Workbook xlWorkbook;
        private Microsoft.Office.Interop.Excel._Worksheet xlWorksheet;
        private Microsoft.Office.Interop.Excel.Range xlRange;
#endif
        private DataTable dt;

        private string actionType;
        private string actionName;
        private string controllerName;
        private string cUserId;
        private ApplicationUserManager _userManager;
        private ApplicationSignInManager _signInManager;
        private List<ProductModel> prdcol;
        private const string XsrfKey = "<xsrf-key>";

        public AdminController()
        {
            this.context = new ApplicationDbContext();
            this.maincontext = new ZenrinoMainConSetting();

            cultureInfo = Thread.CurrentThread.CurrentCulture;
            textInfo = cultureInfo.TextInfo;
            tzi = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            provider = CultureInfo.InvariantCulture;
            dbDateTimeFormat = "yyyy-MM-dd hh:mm:ss zzz";
            dbDateFormat = "yyyy-MM-dd";
            dbTimeFormat = "hh:mm tt";

            dbDateTimeFormat = "dd-MM-yyyy hh:mm tt";
            dpDateFormat = "dd/MM/yyyy";
            dpTimeFormat = "hh:mm tt";
        }
        public AdminController(ApplicationUserManager userManager, ApplicationSignInManager signInManager)
        {
            UserManager = userManager;
            SignInManager = signInManager;
        }
        public ApplicationUserManager UserManager
        {
            get
            {
                return _userManager ?? HttpContext.GetOwinContext().GetUserManager<ApplicationUserManager>();
            }
            private set
            {
                _userManager = value;
            }
        }
        public ApplicationSignInManager SignInManager
        {
            get
            {
                return _signInManager ?? HttpContext.GetOwinContext().Get<ApplicationSignInManager>();
            }
            private set
            {
                _signInManager = value;
            }
        }
        [ChildActionOnly]
        public ActionResult PartialTopLeftNavBar()
        {
            try
            {
                SetDefaultInfo();
                string UserId = User.Identity.GetUserId();
                var TopLeftNavBarViewModel = new TopLeftNavBarViewModel
                {
                    UserProfileModels = GetUserProfileModels(UserId)
                };

                // Render action view name
                string actionName = ControllerContext.ParentActionViewContext.RouteData.Values["action"].ToString();
                String ViewName = "";
                ViewName = "_PartialTopLeftNavBar";

                return PartialView(ViewName, TopLeftNavBarViewModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private UserProfileModel GetUserProfileModels(string cUId)
        {
            try
            {
                UserProfileModel profiledata = new UserProfileModel();
                profiledata = context.UserProfiles.Where(d => d.LId == cUId).Select(d => new UserProfileModel
                {
                    Id = d.Id,
                    LId = d.LId,
                    Name = d.Name,
                    Designation = d.Designation,
                    ProfileImage = d.ProfileImage + "",
                    EmpType = d.EmpType,
                    MobileNo1 = d.MobileNo1,
                    MobileNo2 = d.MobileNo2,
                    Email = d.Email

                }).FirstOrDefault();
                if (profiledata == null)
                {
                    profiledata = context.VendorInfos.Where(d => d.LId == cUId).Select(d => new UserProfileModel
                    {
                        Id = d.Id,
                        LId = d.LId,
                        SVCode = d.VendorCode,
                        Name = d.CompanyName,
                        ProfileImage = d.CompanyLogo + "",
                    }).FirstOrDefault();
                }
                return profiledata;
            }
            catch (Exception ex)
            {
                string msz = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodInfo.GetCurrentMethod().Name;
                throw new Exception(msz, ex);
            }
        }
        [ChildActionOnly]
        public ActionResult Menu()
        {
            SetDefaultInfo();
            PageNameViewModel pg = new PageNameViewModel();
            pg = BindUserPermissionPageNameViewModel(pg);
            return PartialView("_Menu", pg);
        }
        private void SetDefaultInfo()
        {
            try
            {
                actionType = Request.HttpMethod;
                actionName = ControllerContext.RouteData.Values["action"].ToString();
                controllerName = ControllerContext.RouteData.Values["controller"].ToString();
                cUserId = User.Identity.GetUserId();
                DateTime utcDateTime = DateTime.UtcNow;
                localDateTime = TimeZoneInfo.ConvertTimeFromUtc(utcDateTime, tzi);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private bool GetPageAccess(string pgname, string cId)
        {
            bool br = false;
            string EmpType = context.UserProfiles.Where(d => d.LId == cId).Select(d => d.EmpType).FirstOrDefault();
            if (EmpType != "SupAdmin")
            {
                List<string> list = (from pg in context.PageNames
                                     join up in context.UserPermissions on pg.Id equals up.PageId
                                     where (up.UserId == cId && up.PageAccess == true)
                                     select new
                                     {
                                         PageName = (pg.Name + "").Replace(" ", System.String.Empty),

                                     }).ToList().Select(c => c.PageName).ToList();
                if (list.Contains(pgname))
                {
                    br = true;
                }
            }
            else
            {
                br = true;
            }
            return br;
        }
        public ActionResult AccessDenied()
        {
            try
            {
                SetDefaultInfo();
                return View("AccessDenied");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public ActionResult Index()
        {
            try
            {
                SetDefaultInfo();

                var IndexViewModel = new IndexViewModel();
                IndexViewModel = BindVendorCountViewModel(IndexViewModel);
                IndexViewModel = BindEnqCountViewModel(IndexViewModel);
                IndexViewModel = BindPOCountViewModel(IndexViewModel);
                IndexViewModel = BindQuotCountViewModel(IndexViewModel);
                IndexViewModel = BindPOPendingViewModel(IndexViewModel);
                IndexViewModel = BindPOCompleteViewModel(IndexViewModel);
                IndexViewModel = BindPOMarginViewModel(IndexViewModel);
                IndexViewModel = BindRegisterViewModel(IndexViewModel);
                IndexViewModel = BindApprovedViewModel(IndexViewModel);
                return View("Index", IndexViewModel);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private PageNameViewModel BindUserPermissionPageNameViewModel(PageNameViewModel model)
        {
            try
            {
                // The signed-in user's pages: every page for a SupAdmin, else the pages granted
                // through UserPermissions.PageAccess. PageName is the page's name without spaces,
                // which is the action the menu links to (as GetPageAccess compares it).
                var profile = context.UserProfiles.Where(d => d.LId == cUserId).FirstOrDefault();
                string EmpType = profile == null ? "" : profile.EmpType;
                var pageList = (from pg in context.PageNames
                                join grp in context.PageGroups on pg.GroupId equals grp.Id
                                select new
                                {
                                    pg.Id,
                                    pg.SeqNo,
                                    pg.Name,
                                    pg.PTitle,
                                    pg.GroupId,
                                    pg.IsSubPage,
                                    pg.Status,
                                    GroupSeq = grp.SeqNo,
                                    GroupName = grp.Name,
                                    grp.GTitle
                                }).ToList();
                if (EmpType != "SupAdmin")
                {
                    List<string> pageIds = context.UserPermissions
                        .Where(up => up.UserId == cUserId && up.PageAccess == true)
                        .Select(up => up.PageId)
                        .ToList();
                    pageList = pageList.Where(d => pageIds.Contains(d.Id)).ToList();
                }
                model.PageNameModelList = pageList
                    .OrderBy(d => d.GroupSeq).ThenBy(d => d.SeqNo)
                    .Select(d => new PageNameModel
                    {
                        Id = d.Id,
                        SeqNo = d.SeqNo,
                        PageName = (d.Name + "").Replace(" ", System.String.Empty),
                        PTitle = d.PTitle,
                        GroupId = d.GroupId,
                        GroupName = d.GroupName,
                        GTitle = d.GTitle,
                        IsSubPage = d.IsSubPage,
                        Status = d.Status,
                        PageAccess = "true"
                    }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                string msz = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodInfo.GetCurrentMethod().Name;
                throw new Exception(msz, ex);
            }
        }
        private IndexViewModel BindPOPendingViewModel(IndexViewModel model)
        {
            try
            {
                SetDefaultInfo();
                // Pending orders: order lines with no invoice request yet (the complement of
                // BindPOCompleteViewModel), counted and valued by OrderDate over the same periods
                // as BindPOCountViewModel.
                HashSet<string> invoiced = new HashSet<string>(context.RequestInvoices.Select(ri => ri.POPId).ToList());
                var pending = context.PurOrds
                    .Select(po => new { po.POPId, po.OrderDate, Amount = po.Quantity * po.Price })
                    .ToList()
                    .Where(po => !invoiced.Contains(po.POPId))
                    .Select(po => new KeyValuePair<DateTime, double>(po.OrderDate, po.Amount))
                    .ToList();
                FillPOCountModel(model.POPendingCountModels, pending);
                return model;
            }
            catch (Exception ex)
            {
                string msz = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodInfo.GetCurrentMethod().Name;
                throw new Exception(msz, ex);
            }
        }
        private IndexViewModel BindPOMarginViewModel(IndexViewModel model)
        {
            try
            {
                SetDefaultInfo();
                // Margin: the billed lines of generated vendor POs (POGenerates with their order
                // line and invoice request, as in BindPOMarginDetailsViewModel), counted by the
                // invoice request's SysCreated over the same periods as BindPOCompleteViewModel;
                // the value is the margin amount, sale (price less discount) minus vendor cost of
                // the billed quantity.
                var margins = (from tbl in context.POGenerates
                               join po in context.PurOrds on tbl.POPId equals po.POPId
                               join ri in context.RequestInvoices on tbl.POPId equals ri.POPId
                               select new
                               {
                                   ri.SysCreated,
                                   BillQuantity = ri.Quantity,
                                   po.Price,
                                   po.Discount,
                                   tbl.VendorPrice,
                                   tbl.Quantity
                               }).ToList()
                               .Select(d => new KeyValuePair<DateTime, double>(d.SysCreated,
                                   (d.BillQuantity * (d.Price - d.Discount)) - (d.Quantity == 0 ? 0 : (d.VendorPrice / d.Quantity) * d.BillQuantity)))
                               .ToList();
                FillPOCountModel(model.POMarginCountModels, margins);
                return model;
            }
            catch (Exception ex)
            {
                string msz = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodInfo.GetCurrentMethod().Name;
                throw new Exception(msz, ex);
            }
        }
        /// <summary>
        /// Counts and sums dated amounts into the dashboard's periods: last financial year, last month,
        /// the last 7 days, yesterday, today, this month, this financial year (April to March) and in all.
        /// </summary>
        private void FillPOCountModel(POCountModel count, List<KeyValuePair<DateTime, double>> rows)
        {
            DateTime currDt = DateTime.Now;
            string strYr = currDt.Month > 3 ? "01-04-" + currDt.Year.ToString() : "01-04-" + (currDt.Year - 1).ToString();
            string endYr = currDt.Month > 3 ? "31-03-" + (currDt.Year + 1).ToString() : "31-03-" + (currDt.Year).ToString();
            DateTime strYre = DateTime.ParseExact(strYr, "dd-MM-yyyy", CultureInfo.InvariantCulture);
            DateTime endYre = DateTime.ParseExact(endYr, "dd-MM-yyyy", CultureInfo.InvariantCulture);
            DateTime lstrYr = strYre.AddYears(-1);
            DateTime lendYr = endYre.AddYears(-1);
            DateTime lMonth = localDateTime.AddMonths(-1);
            DateTime yesterDay = localDateTime.AddDays(-1);

            var lastYear = rows.Where(d => d.Key >= lstrYr.Date && d.Key.Date <= lendYr.Date).ToList();
            count.OLastYear = lastYear.Count();
            count.OLastYearValue = Math.Round(lastYear.Sum(d => d.Value));

            var lastMonth = rows.Where(d => d.Key.Year == lMonth.Year && d.Key.Month == lMonth.Month).ToList();
            count.OLastMonth = lastMonth.Count();
            count.OLastMonthValue = Math.Round(lastMonth.Sum(d => d.Value));

            var last7Days = rows.Where(d => d.Key.Date >= localDateTime.Date.AddDays(-7) && d.Key.Date < localDateTime.Date).ToList();
            count.OLast7Days = last7Days.Count();
            count.OLast7DaysValue = Math.Round(last7Days.Sum(d => d.Value));

            var yesterday = rows.Where(d => d.Key.Date == yesterDay.Date).ToList();
            count.OYesterday = yesterday.Count();
            count.OYesterdayValue = Math.Round(yesterday.Sum(d => d.Value));

            var today = rows.Where(d => d.Key.Date == localDateTime.Date).ToList();
            count.OToday = today.Count();
            count.OTodayValue = Math.Round(today.Sum(d => d.Value));

            var thisMonth = rows.Where(d => d.Key.Year == localDateTime.Year && d.Key.Month == localDateTime.Month).ToList();
            count.OCMonth = thisMonth.Count();
            count.OCMonthValue = Math.Round(thisMonth.Sum(d => d.Value));

            var thisYear = rows.Where(d => d.Key >= strYre.Date && d.Key.Date <= endYre.Date).ToList();
            count.OCYear = thisYear.Count();
            count.OCYearValue = Math.Round(thisYear.Sum(d => d.Value));

            count.OTotal = rows.Count();
            count.OTotalValue = Math.Round(rows.Sum(d => d.Value));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.Owin.Security;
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
            string EmpType = context.UserProfiles.Where(d => d.LId == cId).FirstOrDefault().EmpType;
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
    }
}

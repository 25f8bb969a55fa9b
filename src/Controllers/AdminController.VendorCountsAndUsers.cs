/*
 * Builds the admin dashboard and user pages: a monthly JSON series comparing purchase-order value
 * with approved quotation value, vendor registration counts, the latest unapproved and approved
 * vendors, and the active user list and add-user form. The Bind helpers fill the view model passed
 * in and return it, reading through the shared context; the vendor-count helper relies on
 * localDateTime, which SetDefaultInfo sets. The actions call SetDefaultInfo, then GetPageAccess
 * with a page name and cUserId, and render the view only when access is granted, otherwise
 * redirecting to AdminController's AccessDenied action.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        public JsonResult GetConversionChart()
        {
            // Orders of December 2021 are dropped. Three customer ids are also left out.
            var dt = context.PurOrds.Where(po => po.CustomerId != "560994" && po.CustomerId != "561009" && po.CustomerId != "560854" && !(po.OrderDate.Month == 12 && po.OrderDate.Year == 2021));
            // The filter and projection run in the database, but ToList pulls the rows into
            // memory, so the grouping by order month and year below is done in memory.
            var POList = dt.Select(po => new { PQMonth = po.OrderDate.Month, PQYear = po.OrderDate.Year, PQAmount = po.Quantity * po.Price }).ToList();
            var POListG = POList.GroupBy(po => new { po.PQMonth, po.PQYear }).Select(k => new { k.Key.PQMonth, k.Key.PQYear, PQAmount = k.Sum(d => d.PQAmount) }).ToList();
            // Quotations with status "AP" are joined to their enquiry on EnqPId; each is valued as
            // enquiry Quantity times QuotePrice and dated by the quotation's EnqADate.
            var QTList = context.Quotations.Join(context.Enquiries, qt => qt.EnqPId, en => en.EnqPId, (qt, en) => new { qt, en }).Where(w => w.qt.Status == "AP").Select(h => new { PQMonth = h.qt.EnqADate.Month, PQYear = h.qt.EnqADate.Year, PQAmount = h.en.Quantity * h.en.QuotePrice }).ToList();
            var QTListG = QTList.GroupBy(qt => new { qt.PQMonth, qt.PQYear }).Select(k => new { k.Key.PQMonth, k.Key.PQYear, PQAmount = k.Sum(d => d.PQAmount) }).ToList();
            // This is an inner join on month and year, so a month appears only if it has both
            // orders and approved quotations. For example, 4500 of orders against 6000 of
            // quotations gives 4500 / 6000 * 100 = 75, shown as "75 %".
            var QPList = QTListG.Join(POListG, qt => new { qt.PQMonth, qt.PQYear }, po => new { po.PQMonth, po.PQYear }, (qt, po) => new
            {
                PQYear = qt.PQYear,
                PQMonth = qt.PQMonth,
                Month1 = new System.Globalization.DateTimeFormatInfo().GetAbbreviatedMonthName(qt.PQMonth),
                POAmount = po.PQAmount,
                QTAmount = qt.PQAmount,
                Percent = (Math.Round(po.PQAmount / qt.PQAmount * 100)).ToString() + " %"
            }).OrderBy(d => d.PQYear).ThenBy(d => d.PQMonth).ToList();
            // AllowGet lets this JSON be returned to a GET request; without it MVC rejects GET
            // calls that return JSON.
            return Json(QPList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fills the four registration counts by comparing the date parts of SysCreated with
        /// localDateTime, so it counts calendar days, months and years rather than rolling windows.
        /// </summary>
        private IndexViewModel BindVendorCountViewModel(IndexViewModel model)
        {
            try
            {
                SetDefaultInfo();
                // AddDays carries across month and year ends: on 1 Jan 2022 yesterday is 31 Dec
                // 2021, and all three parts are compared.
                DateTime Yes1 = localDateTime.AddDays(-1);
                // currMonth and currYear both hold today's date; only their Month and Year parts
                // are used.
                DateTime currMonth = localDateTime.Date;
                DateTime currYear = localDateTime.Date;

                // Counts rows in VendorInfos created on today's calendar day.
                model.VendorCountModels.Today = context.VendorInfos
                        .Where(d => d.SysCreated.Day == localDateTime.Day && d.SysCreated.Month == localDateTime.Month && d.SysCreated.Year == localDateTime.Year)
                        .Count();
                model.VendorCountModels.Yesterday = context.VendorInfos
                        .Where(d => d.SysCreated.Day == Yes1.Day && d.SysCreated.Month == Yes1.Month && d.SysCreated.Year == Yes1.Year)
                        .Count();
                model.VendorCountModels.CMonth = context.VendorInfos
                        .Where(d => d.SysCreated.Month == currMonth.Month && d.SysCreated.Year == currMonth.Year)
                        .Count();
                // Includes every vendor created since 1 January of the current year, so it is
                // never smaller than the month count.
                model.VendorCountModels.CYear = context.VendorInfos
                        .Where(d => d.SysCreated.Year == currYear.Year)
                        .Count();

                return model;
            }
            catch (Exception ex)
            {
                // The original message is followed by the action type, action name, controller
                // name and this method's name, all joined with "@~@", and the original exception
                // is kept as the inner exception.
                string InnerExceptionMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(InnerExceptionMessage, ex);
            }
        }

        /// <summary>
        /// Returns at most six vendors that are not yet approved, newest first.
        /// </summary>
        private IndexViewModel BindRegisterViewModel(IndexViewModel model)
        {
            try
            {
                // Sorting by SysCreated before Take(6) keeps the six most recently created rows;
                // fewer rows leave a shorter list, and none leaves an empty one.
                model.RegisterVendorInfoModelList = context.VendorInfos.Where(tbl => tbl.Approved == false)
                    .OrderByDescending(tbl => tbl.SysCreated)
                    .Select(tbl => new VendorInfoModel
                    {
                        Id = tbl.Id,
                        VendorCode = tbl.VendorCode,
                        CompanyName = tbl.CompanyName,
                        ContactPerson = tbl.ContactPerson,
                        Contact1 = tbl.Contact1,
                        Contact2 = tbl.Contact2,
                        Email = tbl.Email,
                        WebsiteURL = tbl.WebsiteURL,
                        Category = tbl.Category,
                        Brand = tbl.Brand,
                        City = tbl.City,
                        State = tbl.State,
                        Country = tbl.Country,
                    })
                    .Take(6)
                    .ToList();

                return model;
            }
            catch (Exception ex)
            {
                string InnerExceptionMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(InnerExceptionMessage, ex);
            }
        }

        private IndexViewModel BindApprovedViewModel(IndexViewModel model)
        {
            try
            {
                // Mirrors the unapproved list but keeps only Approved == true rows, again the six
                // newest by SysCreated.
                model.ApprovedVendorInfoModelList = context.VendorInfos.Where(tbl => tbl.Approved == true)
                    .OrderByDescending(tbl => tbl.SysCreated)
                     .Select(tbl => new VendorInfoModel
                     {
                         Id = tbl.Id,
                         VendorCode = tbl.VendorCode,
                         CompanyName = tbl.CompanyName,
                         ContactPerson = tbl.ContactPerson,
                         Contact1 = tbl.Contact1,
                         Contact2 = tbl.Contact2,
                         Email = tbl.Email,
                         WebsiteURL = tbl.WebsiteURL,
                         Category = tbl.Category,
                         Brand = tbl.Brand,
                         City = tbl.City,
                         State = tbl.State,
                         Country = tbl.Country,
                     })
                    .Take(6)
                    .ToList();

                return model;
            }
            catch (Exception ex)
            {
                string InnerExceptionMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(InnerExceptionMessage, ex);
            }
        }

        public ActionResult Users()
        {
            try
            {
                SetDefaultInfo();
                // Access is checked against the page key "Users" for the current user id set by
                // SetDefaultInfo.
                Boolean pageaccess = GetPageAccess("Users", cUserId);
                if (pageaccess)
                {
                    UserProfileViewModel model = new UserProfileViewModel();
                    model = BindUserProfilesViewModel(model);
                    return View("Users", model);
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

        private UserProfileViewModel BindUserProfilesViewModel(UserProfileViewModel model)
        {
            try
            {
                // ToList loads every user profile first, so the Status "1" filter and the sort by
                // EmpType then Name run in memory. Null mobile numbers become empty strings before
                // trimming, and SVCode is upper-cased.
                model.UserProfileModelList = context.UserProfiles.ToList().Where(tbl => tbl.Status == "1")
                    .OrderBy(tbl => tbl.EmpType)
                    .ThenBy(tbl => tbl.Name)
                    .Select(tbl => new UserProfileModel
                    {
                        Id = tbl.Id,
                        SVCode = tbl.SVCode.ToUpper(),
                        Name = tbl.Name,
                        CompanyName = tbl.CompanyName,
                        Designation = tbl.Designation,
                        MobileNo1 = (tbl.MobileNo1 ?? "").Trim(),
                        MobileNo2 = (tbl.MobileNo2 ?? "").Trim(),
                        Email = tbl.Email,
                        EmpType = tbl.EmpType,
                        ProfileImage = tbl.ProfileImage,
                        Status = tbl.Status,
                    })
                    .ToList();
                return model;
            }
            catch (Exception ex)
            {
                string InnerExceptionMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(InnerExceptionMessage, ex);
            }
        }
        public ActionResult AddUser()
        {
            try
            {
                SetDefaultInfo();
                Boolean pageaccess = GetPageAccess("AddUser", cUserId);
                if (pageaccess)
                {
                    UserProfileViewModel model = new UserProfileViewModel();
                    // The new user's SVCode is pre-filled from the setting found by the group and
                    // name held in USRSetting, before the form is shown.
                    string GetSystemID = GetSettingValue(USRSetting.SetGrp, USRSetting.SetName);
                    model.UserProfileModels.SVCode = GetSystemID;
                    return View("AddUser", model);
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
    }

}

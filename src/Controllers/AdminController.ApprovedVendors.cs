using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        #region defined variables
#if OTHER_VERSION // the same fields stand in AdminController.cs
        private ApplicationDbContext context;
        string actionType = null;
        string actionName = null;
        string controllerName = null;
        string cUserId;
#endif
        #endregion
        #region defined class methods
        private VendorInfoViewModel BindApprovedVendorViewModel(VendorInfoViewModel model)
        {
            try
            {
                #region Loads List Items

                #region Brand
                var tblbrn = context.VendorBrands;
                var tblpbrn = context.ProductBrands;
                // Brand names are joined on the server, but grouping and string.Join run
                // client-side after ToList, since string.Join cannot be translated to SQL.
                var tblbrnpbrn = from brn in tblbrn
                                 join pbrn in tblpbrn on brn.BrandId equals pbrn.Id
                                 select new { brn.VendorCode, Brands = pbrn.Name };
                // Linq Group By
                var tblbrnlist = (from brn in tblbrnpbrn.ToList()
                                  group brn by new { brn.VendorCode } into k
                                  select new
                                  {
                                      // One row per vendor code with its brand names
                                      // comma-separated, e.g. two brands "A" and "B" give "A,B".
                                      // Vendors without brands get no row here.
                                      k.Key.VendorCode,
                                      Brands = string.Join(",", (from d in k select d.Brands))
                                  }).ToList();

                // Joins run in memory over all vendor rows; the approval filter is applied only
                // after the joins, so unapproved vendors are still loaded.
                var vbrn = from v in context.VendorInfos.ToList()
                           join p in tblbrnlist on v.VendorCode equals p.VendorCode into tbl
                           from tblbn in tbl.DefaultIfEmpty()
                           select new { v, tblbn };
                #endregion
                #region Category
                var tblctg = context.VendorCategories;
                var tblpctg = context.ProductCategorys;

                // Categories use the product category Description, not a name, as the listed text.
                var tblbrnpctg = from ctg in tblctg
                                 join pctg in tblpctg on ctg.CategoryId equals pctg.Id
                                 select new { ctg.VendorCode, Category = pctg.Description };
                // Linq Group By
                var tblctglist = (from brn in tblbrnpctg.ToList()
                                  group brn by new { brn.VendorCode } into k
                                  select new
                                  {
                                      k.Key.VendorCode,
                                      Categories = string.Join(",", (from d in k select d.Category))
                                  }).ToList();

                // Left join keeps vendors lacking categories; tblct is then null and maps to an
                // empty string below.
                var vbrnctg = from c in vbrn
                              join p in tblctglist on c.v.VendorCode equals p.VendorCode into tbl
                              from tblct in tbl.DefaultIfEmpty()
                              select new { c, tblct };
                #endregion
                #region Profile
                // UserProfiles is fully loaded and matched on SysCreator to LId; a creator with no
                // profile yields an empty SysCreator instead of dropping the vendor.
                var tblprf = (from f in vbrnctg
                              join l in context.UserProfiles.ToList() on f.c.v.SysCreator equals l.LId into tbluprf
                              from l in tbluprf.DefaultIfEmpty()
                              select new { f, l })
                    .Where(x => x.f.c.v.Approved == true)
                    .Select(x => new VendorInfoModel()
                    {
                        Id = x.f.c.v.Id,
                        VendorCode = x.f.c.v.VendorCode,
                        CompanyName = x.f.c.v.CompanyName,
                        ContactPerson = x.f.c.v.ContactPerson,
                        Contact1 = x.f.c.v.Contact1,
                        Contact2 = x.f.c.v.Contact2,
                        Email = x.f.c.v.Email,
                        WebsiteURL = x.f.c.v.WebsiteURL,

                        Category = x.f.tblct != null ? x.f.tblct.Categories : "",
                        Brand = x.f.c.tblbn != null ? x.f.c.tblbn.Brands : "",

                        City = x.f.c.v.City,
                        State = x.f.c.v.State,
                        Country = x.f.c.v.Country,
                        SysCreator = x.l != null ? x.l.Name : "",
                        IsActive = x.f.c.v.IsActive,


                    }).ToList();
                #endregion

                model.VendorInfoModelList = tblprf;


                #endregion



                return model;
            }
            catch (Exception ex)
            {
                // Message fields are separated by "@~@" so a handler can split out the action
                // type, action name, controller and method; the original exception stays as the
                // inner exception.
                var error = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + (MethodBase.GetCurrentMethod().Name);
                throw new Exception(error, ex);
            }
        }



        public ActionResult RegisteredVendor()
        {
            try
            {
                // Must run before the access check because it supplies cUserId.
                SetDefaultInfo();
                if (GetPageAccess("RegisteredVendor", cUserId))
                {
                    VendorInfoViewModel model = new VendorInfoViewModel();
                    // Empty strings are passed for all three filter arguments.
                    model = BindRegisteredVendorViewModel(model, "", "", "");
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("RegisteredVendor", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }
        #endregion
    }
}

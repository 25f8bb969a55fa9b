using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {       
        private QuotedViewModel BindQuotedViewModel(QuotedViewModel model, string enqid, string strdate, string enddate, string sts)
        {
            // Two separate contexts are used: customers live in the second one, everything else in
            // the first. Neither is disposed here, so their lifetime ends with garbage collection.
            var context = new ApplicationDbContext();
            var maincontext = new TalraVioEntities();
           
            
            try
            {
                // Both bounds start at DateTime.MinValue. If enddate is blank, dt stays at
                // MinValue, and `SysCreated <= dt` then passes no row, so the list comes back
                // empty. If strdate is blank, sdt stays at MinValue and there is no lower bound.
                DateTime dt = default(DateTime);
                DateTime sdt = default(DateTime);
              
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact with the invariant culture needs the text to match dpDateFormat
                    // exactly, or it throws FormatException. That exception is wrapped by the
                    // catch below.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    // The end date parses to midnight at the start of that day. Since SysCreated
                    // is compared with its time of day, enquiries created later on the end date
                    // fall outside the range. For example, an end date of the 10th keeps 23:59 on
                    // the 9th but drops 09:00 on the 10th.
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
              
             

                // The current user's profile is loaded before the query, and any failure here is
                // wrapped by the same catch. The profile is put on the model whatever the list
                // query returns.
                model.UserProfileModels = GetUserProfileModels(cUserId);

                var emptype = model.UserProfileModels.EmpType;
                var id = model.UserProfileModels.Id;


                // Only the exact string "0" selects the unfiltered newest-hundred list. Any other
                // value, including null or an empty string, selects the branch filtered by enqid,
                // and that branch has no row limit.
                if (sts != "0")
                {
                    // Every table is pulled into memory with ToList before joining, so the joins
                    // run as LINQ to Objects. That is what lets rows from two different contexts
                    // (customers from maincontext, the rest from context) be joined in one query.
                    // Any filter added here runs only after whole tables have been loaded.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList()

                                                    join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                                                    join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id

                                                    join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id

                                                    join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                                    join tblsku in context.SKUs.ToList() on tbl?.SKUNo equals tblsku?.SKUNo into k
                                                    from tblsku in k.DefaultIfEmpty()

                                                    join enqcrt in context.UserProfiles.ToList() on tbl.EnqCreatedBy equals enqcrt.Id

                                                    join enqasn in context.UserProfiles.ToList() on tbl.EnqAssignTo equals enqasn.Id
                                                    join enqasnby in context.UserProfiles.ToList() on tbl.EnqAssignBy equals enqasnby.Id into tpb
                                                    from tbpasb in tpb.DefaultIfEmpty()

                                                    join ven1 in context.VendorInfos.ToList() on tbl.Vendor1Id equals ven1.Id

                                                    join ven2 in context.VendorInfos.ToList() on tbl.Vendor2Id equals ven2.Id into ven2tbl
                                                    from vn2tb in ven2tbl.DefaultIfEmpty()
                                                    join ven3 in context.VendorInfos.ToList() on tbl.Vendor3Id equals ven3.Id into ven3tbl
                                                    from vn3tb in ven3tbl.DefaultIfEmpty()
                                                    where (tbl.IsActive ?? false) && tbl.SysCreated >= sdt
                                                && tbl.SysCreated <= dt && tbl.EnqPId == enqid
                                                    orderby tbl.SysCreated descending, tbl.EnqPId
                                                    select new EnquiriesModel
                                                    {
                                                        // The `cst != null` check never changes the result,
                                                        // because the customer join is an inner join and cst
                                                        // is always set here. The null-conditional on tblsku
                                                        // and tbpasb is what matters: both come from
                                                        // DefaultIfEmpty and are null when nothing matched.
                                                        Id = tbl.Id,
                                                        CustomerId = tbl.CustomerId,
                                                        CustomerName = cst != null ? cst.customer_name : "",
                                                        PrdCtgryid = tbl.PrdCtgryId,
                                                        PrdCtgry = prdctg.Name,
                                                        BrandId = tbl.BrandId,
                                                        Brand = brnd.Name,
                                                        StockLeft = tbl.StockLeft,
                                                        UnitId = tbl.UnitId,
                                                        Unit = unt.Name,
                                                        ModelNo = tbl.ModelNo,
                                                        Make = tbl.Make,
                                                        Description = tbl.Description,
                                                        Quantity = tbl.Quantity,
                                                        DeliveryLoc = tbl.DeliveryLoc,
                                                        DeliveryDays = tbl.DeliveryDays,
                                                        LastPrice = tbl.LastPrice,
                                                        BestPriceQuoted = tbl.BestPriceQuoted,
                                                        QuotedPrice1 = tbl.QuotedPrice1,
                                                        QuotedPrice2 = tbl.QuotedPrice2,
                                                        QuotedPrice3 = tbl.QuotedPrice3,
                                                        PriceAfterNgtn = tbl.PriceAfterNgtn,
                                                        PartNumber = tbl.PartNumber,
                                                        SerialNumber = tbl.SerialNumber,
                                                        PrjcName = tbl.PrjcName,
                                                        SKUNo = tbl.SKUNo,
                                                        SKUCatId = tblsku?.SKUCtgry,
                                                        EnqCreatedBy = tbl.EnqCreatedBy,
                                                        EnqCreatedName = enqcrt.Fullname,
                                                        EnqAssignTo = tbl.EnqAssignTo,
                                                        EnqAssignName = enqasn.Fullname,
                                                        EnqAssignBy = tbl.EnqAssignBy,
                                                        EnqAssignByName = tbpasb?.Fullname,
                                                        FollowupDate = tbl.FollowupDate,
                                                        FollowupDateString = tbl.FollowupDate != null ? ((DateTime)tbl.FollowupDate).ToString(dpDateFormat) : "",
                                                        NextFollowupDate = tbl.NextFollowupDate,
                                                        NextFollowupDateString = tbl.NextFollowupDate != null ? ((DateTime)tbl.NextFollowupDate).ToString(dpDateFormat) : "",
                                                        ExpectClosureDate = tbl.ExpectClosureDate,
                                                        ExpectClosureDateString = tbl.ExpectClosureDate != null ? ((DateTime)tbl.ExpectClosureDate).ToString(dpDateFormat) : "",
                                                        BudgetTotalPrice = tbl.BudgetTotalPrice,
                                                        Vendor1Id = tbl.Vendor1Id,
                                                        Vendor1Name = tbl.Vendor1Id != null ? ven1.VendorName : "",
                                                        MarginA = tbl.MarginA,
                                                        Price1A = tbl.Price1A,
                                                        POno1 = tbl.POno1,
                                                        Status1 = tbl.Status1,
                                                        QuotedPrice1A = tbl.QuotedPrice1A,
                                                        RemarksA = tbl.RemarksA,
                                                        Vendor2Id = tbl.Vendor2Id,
                                                        Vendor2Name = tbl.Vendor2Id != null ? vn2tb.VendorName : "",
                                                        MarginB = tbl.MarginB,
                                                        Price2B = tbl.Price2B,
                                                        POno2 = tbl.POno2,
                                                        Status2 = tbl.Status2,
                                                        QuotedPrice2A = tbl.QuotedPrice2A,
                                                        RemarksB = tbl.RemarksB,
                                                        Vendor3Id = tbl.Vendor3Id,
                                                        Vendor3Name = tbl.Vendor3Id != null ? vn3tb.VendorName : "",
                                                        MarginC = tbl.MarginC,
                                                        Price3C = tbl.Price3C,
                                                        POno3 = tbl.POno3,
                                                        Status3 = tbl.Status3,
                                                        QuotedPrice3A = tbl.QuotedPrice3A,
                                                        RemarksC = tbl.RemarksC
                                                    }).ToList();
                }
                else
                {
                    // This is the same query as the filtered branch, without the parent-enquiry
                    // condition. The two select lists must be kept field-for-field identical, or
                    // the screen will show different columns depending on sts.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList() 

                                                    join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                                                    join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id

                                                    join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id

                                                    join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                                    join tblsku in context.SKUs.ToList() on tbl?.SKUNo equals tblsku?.SKUNo into k
                                                    from tblsku in k.DefaultIfEmpty()

                                                    join enqcrt in context.UserProfiles.ToList() on tbl.EnqCreatedBy equals enqcrt.Id

                                                    join enqasn in context.UserProfiles.ToList() on tbl.EnqAssignTo equals enqasn.Id
                                                    join enqasnby in context.UserProfiles.ToList() on tbl.EnqAssignBy equals enqasnby.Id into tpb
                                                    from tbpasb in tpb.DefaultIfEmpty()

                                                    join ven1 in context.VendorInfos.ToList() on tbl.Vendor1Id equals ven1.Id

                                                    join ven2 in context.VendorInfos.ToList() on tbl.Vendor2Id equals ven2.Id into ven2tbl
                                                    from vn2tb in ven2tbl.DefaultIfEmpty()
                                                    join ven3 in context.VendorInfos.ToList() on tbl.Vendor3Id equals ven3.Id into ven3tbl
                                                    from vn3tb in ven3tbl.DefaultIfEmpty()
                                                    where (tbl.IsActive ?? false) && tbl.SysCreated >= sdt
                                                && tbl.SysCreated <= dt
                                                    orderby tbl.SysCreated descending, tbl.EnqPId
                                                    select new EnquiriesModel
                                                    {
                                                        // Vendor names fall back to "" only when the vendor
                                                        // id itself is null. For vendors 2 and 3, a non-null
                                                        // id with no matching VendorInfo row leaves vn2tb or
                                                        // vn3tb null, and reading VendorName then throws.
                                                        Id = tbl.Id,
                                                        CustomerId = tbl.CustomerId,
                                                        CustomerName = cst != null ? cst.customer_name : "",
                                                        PrdCtgryid = tbl.PrdCtgryId,
                                                        PrdCtgry = prdctg.Name,
                                                        BrandId = tbl.BrandId,
                                                        Brand = brnd.Name,
                                                        StockLeft = tbl.StockLeft,
                                                        UnitId = tbl.UnitId,
                                                        Unit = unt.Name,
                                                        ModelNo = tbl.ModelNo,
                                                        Make = tbl.Make,
                                                        Description = tbl.Description,
                                                        Quantity = tbl.Quantity,
                                                        DeliveryLoc = tbl.DeliveryLoc,
                                                        DeliveryDays = tbl.DeliveryDays,
                                                        LastPrice = tbl.LastPrice,
                                                        BestPriceQuoted = tbl.BestPriceQuoted,
                                                        QuotedPrice1 = tbl.QuotedPrice1,
                                                        QuotedPrice2 = tbl.QuotedPrice2,
                                                        QuotedPrice3 = tbl.QuotedPrice3,
                                                        PriceAfterNgtn = tbl.PriceAfterNgtn,
                                                        PartNumber = tbl.PartNumber,
                                                        SerialNumber = tbl.SerialNumber,
                                                        PrjcName = tbl.PrjcName,
                                                        SKUNo = tbl.SKUNo,
                                                        SKUCatId = tblsku?.SKUCtgry,
                                                        EnqCreatedBy = tbl.EnqCreatedBy,
                                                        EnqCreatedName = enqcrt.Fullname,
                                                        EnqAssignTo = tbl.EnqAssignTo,
                                                        EnqAssignName = enqasn.Fullname,
                                                        EnqAssignBy = tbl.EnqAssignBy,
                                                        EnqAssignByName = tbpasb?.Fullname,
                                                        FollowupDate = tbl.FollowupDate,
                                                        FollowupDateString = tbl.FollowupDate != null ? ((DateTime)tbl.FollowupDate).ToString(dpDateFormat) : "",
                                                        NextFollowupDate = tbl.NextFollowupDate,
                                                        NextFollowupDateString = tbl.NextFollowupDate != null ? ((DateTime)tbl.NextFollowupDate).ToString(dpDateFormat) : "",
                                                        ExpectClosureDate = tbl.ExpectClosureDate,
                                                        ExpectClosureDateString = tbl.ExpectClosureDate != null ? ((DateTime)tbl.ExpectClosureDate).ToString(dpDateFormat) : "",
                                                        BudgetTotalPrice = tbl.BudgetTotalPrice,
                                                        Vendor1Id = tbl.Vendor1Id,
                                                        Vendor1Name = tbl.Vendor1Id != null ? ven1.VendorName : "",
                                                        MarginA = tbl.MarginA,
                                                        Price1A = tbl.Price1A,
                                                        POno1 = tbl.POno1,
                                                        Status1 = tbl.Status1,
                                                        QuotedPrice1A = tbl.QuotedPrice1A,
                                                        RemarksA = tbl.RemarksA,
                                                        Vendor2Id = tbl.Vendor2Id,
                                                        Vendor2Name = tbl.Vendor2Id != null ? vn2tb.VendorName : "",
                                                        MarginB = tbl.MarginB,
                                                        Price2B = tbl.Price2B,
                                                        POno2 = tbl.POno2,
                                                        Status2 = tbl.Status2,
                                                        QuotedPrice2A = tbl.QuotedPrice2A,
                                                        RemarksB = tbl.RemarksB,
                                                        Vendor3Id = tbl.Vendor3Id,
                                                        Vendor3Name = tbl.Vendor3Id != null ? vn3tb.VendorName : "",
                                                        MarginC = tbl.MarginC,
                                                        Price3C = tbl.Price3C,
                                                        POno3 = tbl.POno3,
                                                        Status3 = tbl.Status3,
                                                        QuotedPrice3A = tbl.QuotedPrice3A,
                                                        RemarksC = tbl.RemarksC
                                                    }).Take<EnquiriesModel>(100).ToList();
                }

                // The same model instance that was passed in is filled and returned. Callers may
                // rely on either the argument or the return value.
                return model;
            }
            catch (Exception ex)
            {
                // The message joins the original text with action, controller and method names,
                // separated by "@~@". Whatever reads it must split on that exact token. The
                // original exception is kept as InnerException so its stack trace survives.
                string msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }


        }
    }
}

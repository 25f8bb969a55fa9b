/*
 * Builds the list of assigned enquiries for the vendor-source view by filtering enquiry records
 * and joining them with customer, product category, brand, unit, SKU and user-profile lookups. The
 * method parses optional date bounds, loads the current user's profile, and then runs one of two
 * identical queries chosen by the status flag; the only difference is a 1000-row cap. Only
 * enquiries with Status "A" and no VSStatus are kept, and users whose EmpType is "User" see only
 * enquiries assigned to them. Any failure is rethrown wrapped with the action, controller and
 * method names joined by a delimiter.
 */
using System;
using System.Data.SqlClient;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Web;
using System.Reflection;
using System.Xml.Serialization;
using System.Globalization;
using Vendor_Zenrino.Extensions;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills the passed-in model and returns that same instance. An empty enqid means no
        /// enquiry filter. Non-blank strdate and enddate must match dpDateFormat exactly, or
        /// ParseExact throws and the catch below wraps the error.
        /// </summary>
        private VenSourceViewModel BindVenSourceViewModel(VenSourceViewModel model, string enqid, string strdate, string enddate, string sts)
        {
            try
            {
                DateTime sdt; DateTime dt;
                // A bound that is not parsed keeps DateTime.MinValue. The query's date filter
                // checks the raw strings against "", not the parsed values.
                dt = default(DateTime); sdt = default(DateTime);
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // InvariantCulture keeps parsing independent of the server's regional
                    // settings, so the same input string always yields the same date.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }

                // The profile loaded for cUserId decides visibility. With EmpType "User", the
                // query keeps only rows whose EnqAssignTo equals this profile's Id. Any other
                // EmpType leaves EnqAssignTo compared with itself, which keeps every assignee.
                model.UserProfileModels = GetUserProfileModels(cUserId);

                var emptype = model.UserProfileModels.EmpType;
                var id = model.UserProfileModels.Id;

                // Any sts other than "0" returns every matching row. With "0", the else branch
                // keeps only the first 1000 rows after ordering.
                if (sts != "0")
                {
                    // Each table is fully loaded with ToList before joining, so the joins, filters
                    // and sorting all run in memory. Customer, category, brand, unit, creator and
                    // assignee are inner joins, so an enquiry missing any of those rows is
                    // dropped. SKU and assigner are left joins, so a missing match gives null. The
                    // date range applies only when both strings are non-empty and is inclusive on
                    // the date part; for example, 01 to 05 keeps enquiries dated on the 5th.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList()
                                                join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                                                join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id
                                                join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id
                                                join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                                join tblsku in context.SKUs.ToList() on tbl?.SKUNo equals tblsku.SKUNo into k
                                                from tblsku in k.DefaultIfEmpty()
                                                join enqcrt in context.UserProfiles.ToList() on tbl.EnqCreatedBy equals enqcrt.Id
                                                join enqasn in context.UserProfiles.ToList() on tbl.EnqAssignTo equals enqasn.Id
                                                join tpb in context.UserProfiles.ToList() on tbl.EnqAssignBy equals tpb.Id into lep
                                                from tbpasb in lep.DefaultIfEmpty()
                                                where tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid)
                                                    && (strdate != "" && enddate != "" ? (tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date) : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date)
                                                    && tbl.Status == "A" && tbl.VSStatus == null
                                                    && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                orderby tbl.SysCreated descending, tbl.EnqPId
                                                select new EnquiriesModel()
                                                {
                                                    // Because the where clause keeps only Status "A",
                                                    // the status mapping here always yields "Assign".
                                                    // TotalPrice is computed per row; for example,
                                                    // Quantity 3 and Price 250 give 750. Dates are
                                                    // turned back into strings with dpDateFormat.
                                                    // EnqAssignBy becomes "" and SKUNo becomes null when
                                                    // their left joins found nothing.
                                                    Id = tbl.Id,
                                                    EnqId = tbl.EnqId,
                                                    CustomerName = cst.name,
                                                    EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                    EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                    EnqCreatedBy = enqcrt.Name,
                                                    EnqAssignTo = enqasn.Name,
                                                    EnqAssignBy = (tbpasb != null ? tbpasb.Name : ""),
                                                    EnqSentBy = tbl.EnqCreatedBy,
                                                    EnqPId = tbl.EnqPId,
                                                    Product = tbl.ProductId,
                                                    ModelNo = tbl.ModelNo,
                                                    PrdCtgry = prdctg.Description,
                                                    HSNCode = tbl.HSNCode,
                                                    Unit = unt.UOM,
                                                    Brand = brnd.Name,
                                                    SKUNo = tblsku?.SKUNo,
                                                    SpcRemark = tbl.SpcRemark,
                                                    Quantity = tbl.Quantity,
                                                    Price = tbl.Price,
                                                    TotalPrice = tbl.Quantity * tbl.Price,
                                                    CstMtrlCode = tbl.CstMtrlCode,
                                                    Status = tbl.Status == "I" ? "Pending" : tbl.Status == "A" ? "Assign" : "",
                                                    Notes = tbl.Notes,
                                                }).ToList();
                }
                else
                {
                    // Same joins, filters and projection as the branch above. Ordering by
                    // SysCreated descending, then EnqPId, means Take(1000) keeps the 1000 most
                    // recently created rows. With 1500 matches, the 500 oldest are left out.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList()
                                                join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                                                join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id
                                                join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id
                                                join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                                join tblsku in context.SKUs.ToList() on tbl?.SKUNo equals tblsku.SKUNo into k
                                                from tblsku in k.DefaultIfEmpty()
                                                join enqcrt in context.UserProfiles.ToList() on tbl.EnqCreatedBy equals enqcrt.Id
                                                join enqasn in context.UserProfiles.ToList() on tbl.EnqAssignTo equals enqasn.Id
                                                join tpb in context.UserProfiles.ToList() on tbl.EnqAssignBy equals tpb.Id into lep
                                                from tbpasb in lep.DefaultIfEmpty()
                                                where tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid)
                                                    && (strdate != "" && enddate != "" ? (tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date) : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date)
                                                    && tbl.Status == "A"
                                                    && tbl.VSStatus == null//to have normal avpc status follow
                                                    && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                orderby tbl.SysCreated descending, tbl.EnqPId
                                                select new EnquiriesModel()
                                                {
                                                    // Projection identical to the first branch, so a
                                                    // change to the fields shown must be made in both
                                                    // places to keep the two result lists consistent.
                                                    Id = tbl.Id,
                                                    EnqId = tbl.EnqId,
                                                    CustomerName = cst.name,
                                                    EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                    EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                    EnqCreatedBy = enqcrt.Name,
                                                    EnqAssignTo = enqasn.Name,
                                                    EnqAssignBy = (tbpasb != null ? tbpasb.Name : ""),
                                                    EnqSentBy = tbl.EnqCreatedBy,
                                                    EnqPId = tbl.EnqPId,
                                                    Product = tbl.ProductId,
                                                    ModelNo = tbl.ModelNo,
                                                    PrdCtgry = prdctg.Description,
                                                    HSNCode = tbl.HSNCode,
                                                    Unit = unt.UOM,
                                                    Brand = brnd.Name,
                                                    SKUNo = tblsku?.SKUNo,
                                                    SpcRemark = tbl.SpcRemark,
                                                    Quantity = tbl.Quantity,
                                                    Price = tbl.Price,
                                                    TotalPrice = tbl.Quantity * tbl.Price,
                                                    CstMtrlCode = tbl.CstMtrlCode,
                                                    Status = tbl.Status == "I" ? "Pending" : tbl.Status == "A" ? "Assign" : "",
                                                    Notes = tbl.Notes,
                                                }).Take(1000).ToList();
                }


                // Callers receive the same model object they passed in, now holding
                // UserProfileModels and EnquiriesModelList.
                return model;
            }
            catch (Exception ex)
            {
                // The message, actionType, actionName, controllerName and the current method name
                // are joined with "@~@" so a caller can split them apart. The original exception
                // is passed as the inner exception, which keeps its type and stack trace.
                var source = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodInfo.GetCurrentMethod().Name;
                throw new Exception(source, ex);
            }
        }
    }
}

/*
 * Builds the enquiry list for the admin "sourced" view by loading enquiries and their lookup
 * tables into memory, joining them, filtering by enquiry id, date range, status and assignee, and
 * projecting each row into an EnquiriesModel. BindSourcedViewModel relies on controller state set
 * elsewhere in the partial class: dpDateFormat for parsing and formatting dates, cUserId for the
 * current user, the context and maincontext data sources, and the action and controller names used
 * when wrapping errors. The status argument only decides whether the result is capped at 1000
 * rows.
 */
using System;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Newtonsoft.Json;
using static iTextSharp.text.pdf.AcroFields;
using System.Security.Cryptography;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.UserProfileModels and model.EnquiriesModelList and returns the same model
        /// instance. A blank enqid means no id filter, and a date range applies only when both date
        /// strings are non-empty. When the current user's EmpType is "User", only enquiries
        /// assigned to that user are listed; any other type sees every assignee.
        /// </summary>
        private SourcedViewModel BindSourcedViewModel(SourcedViewModel model, string enqid, string strdate, string enddate, string sts)
        {
            try
            {
                // Both dates start as DateTime.MinValue and keep that value when their string is
                // blank. In that case the query's date test falls back to a condition that is true
                // for every row, so the default value is never compared.
                DateTime dt = new DateTime();
                DateTime sdt = new DateTime();
                // ParseExact with the invariant culture accepts only the exact dpDateFormat
                // pattern. Any other input throws a FormatException, which the catch below wraps.
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // The profile is loaded first because the EmpType and Id it supplies are captured
                // by the query filters that follow.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string emptype = model.UserProfileModels.EmpType;
                string id = model.UserProfileModels.Id;
                // Both branches run the same query. The only difference is that sts "0" keeps at
                // most 1000 rows, while any other value returns every match.
                if (sts != "0")
                {
                    // Each ToList() loads the whole table into memory, so the joins, filters and
                    // ordering run as LINQ to Objects over the full tables. The customer,
                    // category, brand, unit, creator and assignee joins are inner joins, so an
                    // enquiry missing any of those rows is dropped. The SKU and assigned-by joins
                    // use DefaultIfEmpty as left joins, which is why tblsku and tbpasb can be
                    // null. The date range compares only the date part and includes both ends, so
                    // an enquiry at 23:59 on the end date is kept.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList()
                                                join cst in maincontext.tbl_customer_master.ToList()
                                                on tbl.CustomerId equals cst.customer_id
                                                join prdctg in context.ProductCategorys.ToList()
                                                on tbl.PrdCtgryId equals prdctg.Id
                                                join brnd in context.ProductBrands.ToList()
                                                on tbl.BrandId equals brnd.Id
                                                join unt in context.Uoms.ToList()
                                                on tbl.UnitId equals unt.Id
                                                join skus in context.SKUs.ToList()
                                                on tbl.SKUNo equals skus.SKUNo into k
                                                from tblsku in k.DefaultIfEmpty()
                                                join enqcrt in context.UserProfiles.ToList()
                                                on tbl.EnqCreatedBy equals enqcrt.Id
                                                join enqasn in context.UserProfiles.ToList()
                                                on tbl.EnqAssignTo equals enqasn.Id
                                                join enqasnby in context.UserProfiles.ToList()
                                                on tbl.EnqAssignBy equals enqasnby.Id into tpb
                                                from tbpasb in tpb.DefaultIfEmpty()
                                                where
                                                 tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid)
                                                    && ((strdate != "" && enddate != "") ? (tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date) : (tbl.EnquiryDate.Date == tbl.EnquiryDate.Date))
                                                    && tbl.Status == "A" && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                orderby tbl.SysCreated descending, tbl.EnqPId
                                                select new EnquiriesModel
                                                {
                                                    // TotalPrice is computed here rather than read from
                                                    // the table, for example Quantity 4 and Price 25
                                                    // give 100. Because the filter keeps only status
                                                    // "A", Status always maps to "Assign" in this
                                                    // result. Dates are written back as strings in
                                                    // dpDateFormat.
                                                    Id = tbl.Id,
                                                    EnqId = tbl.EnqId,
                                                    CustomerName = cst.name,
                                                    EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                    EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                    EnqCreatedBy = enqcrt.Name,
                                                    EnqAssignTo = enqasn.Name,
                                                    EnqAssignBy = tbpasb != null ? tbpasb.Name : "",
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
                                                    Notes = tbl.Notes
                                                }).ToList();
                }
                else
                {
                    // Rows are ordered newest SysCreated first and then by EnqPId before
                    // Take(1000) runs, so the cap keeps the most recent rows. For example, with
                    // 1500 matching enquiries, the 1000 newest are returned.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList()
                                                join cst in maincontext.tbl_customer_master.ToList()
                                                on tbl.CustomerId equals cst.customer_id
                                                join prdctg in context.ProductCategorys.ToList()
                                                on tbl.PrdCtgryId equals prdctg.Id
                                                join brnd in context.ProductBrands.ToList()
                                                on tbl.BrandId equals brnd.Id
                                                join unt in context.Uoms.ToList()
                                                on tbl.UnitId equals unt.Id
                                                join skus in context.SKUs.ToList()
                                                on tbl.SKUNo equals skus.SKUNo into k
                                                from tblsku in k.DefaultIfEmpty()
                                                join enqcrt in context.UserProfiles.ToList()
                                                on tbl.EnqCreatedBy equals enqcrt.Id
                                                join enqasn in context.UserProfiles.ToList()
                                                on tbl.EnqAssignTo equals enqasn.Id
                                                join enqasnby in context.UserProfiles.ToList()
                                                on tbl.EnqAssignBy equals enqasnby.Id into tpb
                                                from tbpasb in tpb.DefaultIfEmpty()
                                                where
                                                 tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid)
                                                    && ((strdate != "" && enddate != "") ? (tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date) : (tbl.EnquiryDate.Date == tbl.EnquiryDate.Date))
                                                    && tbl.Status == "A" && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                orderby tbl.SysCreated descending, tbl.EnqPId
                                                select new EnquiriesModel
                                                {
                                                    // The projection matches the other branch field for
                                                    // field, so both modes give views the same row
                                                    // shape. EnqAssignBy becomes an empty string and
                                                    // SKUNo becomes null when their left joins find no
                                                    // row.
                                                    Id = tbl.Id,
                                                    EnqId = tbl.EnqId,
                                                    CustomerName = cst.name,
                                                    EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                    EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                    EnqCreatedBy = enqcrt.Name,
                                                    EnqAssignTo = enqasn.Name,
                                                    EnqAssignBy = tbpasb != null ? tbpasb.Name : "",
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
                                                    Notes = tbl.Notes
                                                }).Take(1000).ToList();
                }
                // The caller gets back the instance it passed in, now holding the profile and the
                // enquiry list.
                return model;
            }

            catch (Exception ex)
            {
                // The new message joins the original message, actionType, actionName,
                // controllerName and this method's name with "@~@" separators. The original
                // exception is kept as the inner exception, so its stack trace is preserved.
                throw new Exception(ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}

/*
 * Fills a quotation view model with enquiry rows for the signed-in user. The rows join enquiries
 * and their lookup tables with a customer master read through a second context.
 * BindQuotationViewModel parses the optional date range and loads the caller's profile to decide
 * whether rows are limited to that user. It then runs one in-memory join, keeps only quoted or
 * approved enquiries and orders them newest first. A status argument of "0" caps the list at 100
 * rows, and any failure is rethrown with a message that carries the controller's action context.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using System.Web.Security;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Quotation Module
        /// <summary>
        /// Changes the passed model and returns that same instance. An enqid of "" matches every
        /// enquiry id, and sts only chooses between the capped and the uncapped list. The strdate
        /// and enddate bounds apply inclusively by calendar day, and only when both strings are
        /// non-empty. Both branches share the same joins, filter, ordering and projection, so a
        /// change to one must be made in the other too.
        /// </summary>
        private QuotationViewModel BindQuotationViewModel(QuotationViewModel model, string enqid, string strdate, string enddate, string sts)
        {
            try
            {
                // Both dates start at DateTime.MinValue and stay there when their string is null
                // or whitespace.
                DateTime sdt, dt = new DateTime();
                sdt = new DateTime();
                // ParseExact with the invariant culture throws a FormatException when the text
                // does not match dpDateFormat exactly. That exception lands in the catch below and
                // is rethrown with context.
                if(!string.IsNullOrWhiteSpace(strdate))
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                if (!string.IsNullOrWhiteSpace(enddate))
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                // The profile for cUserId supplies the employee type and id that limit which rows
                // the where clause keeps.
                model.UserProfileModels = GetUserProfileModels(cUserId);

                // When emptype is "User", only enquiries whose EnqAssignTo equals id are kept. Any
                // other type compares EnqAssignTo with itself and so sees every assignee's
                // enquiries.
                string emptype = model.UserProfileModels.EmpType;
                string id = model.UserProfileModels.Id;

                // Only active not-approved remarks are loaded, once, before either branch runs;
                // ToList materialises them before they are joined.
                var enqnrmarklst = context.EnquiryNotApprovedRemarks.Where(d => d.Status == true).ToList();

                // Any sts other than "0", including null, returns every matching row; "0" keeps
                // only the first 100 after ordering.
                if (sts != "0")
                {
                    // Each source table is fully read with ToList before joining, so all joins and
                    // filtering run in memory over every row. Customer, category, brand, unit,
                    // creator and assignee are inner joins, so an enquiry missing any of these
                    // matches is dropped. SKU, assigned-by, sourced-by, vendor and remark are left
                    // joins through DefaultIfEmpty and may be null. An EnqPId with two active
                    // remarks yields two rows. Only status "Q" or "AP" passes, ordered by
                    // SysCreated descending, then EnqPId ascending.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList().AsEnumerable()
                                                join cst in maincontext.tbl_customer_master.ToList().AsEnumerable() on tbl.CustomerId equals cst.customer_id
                                                join prdctg in context.ProductCategorys.ToList().AsEnumerable() on tbl.PrdCtgryId equals prdctg.Id
                                                join brnd in context.ProductBrands.ToList().AsEnumerable() on tbl.BrandId equals brnd.Id
                                                join unt in context.Uoms.ToList().AsEnumerable() on tbl.UnitId equals unt.Id
                                                join tblsku in context.SKUs.ToList().AsEnumerable() on tbl?.SKUNo equals tblsku.SKUNo into k
                                                from tblsku in k.DefaultIfEmpty()
                                                join enqcrt in context.UserProfiles.ToList().AsEnumerable() on tbl.EnqCreatedBy equals enqcrt.Id
                                                join enqasn in context.UserProfiles.ToList().AsEnumerable() on tbl.EnqAssignTo equals enqasn.Id
                                                join tpasb in context.UserProfiles.ToList().AsEnumerable() on tbl.EnqAssignBy equals tpasb.Id into tpb
                                                from tpasb in tpb.DefaultIfEmpty()
                                                join tsrc in context.UserProfiles.ToList().AsEnumerable() on tbl.EnqSourcedBy equals tsrc.Id into tsb
                                                from tsrc in tsb.DefaultIfEmpty()
                                                join tblenqsrc in context.VendorInfos.ToList().AsEnumerable() on tbl?.VendorId equals tblenqsrc.Id into tpsrc
                                                from tblenqsrc in tpsrc.DefaultIfEmpty()
                                                join tblenqnrmk in enqnrmarklst.AsEnumerable() on tbl?.EnqPId equals tblenqnrmk.EnqPId into tprmk
                                                from tblenqnrmk in tprmk.DefaultIfEmpty()
                                                where tbl.EnqId == ((enqid == "") ? tbl.EnqId : enqid) && (strdate != "" && enddate != "" ? tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date) && (tbl.Status == "Q" || tbl.Status == "AP") && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                orderby tbl.SysCreated descending, tbl.EnqPId
                                                select new EnquiriesModel
                                                {
                                                    // Dates are turned into dpDateFormat strings. A
                                                    // missing assigned-by or sourced-by user becomes "",
                                                    // while a missing SKU, vendor or remark gives null.
                                                    // VendorId receives the vendor's company name rather
                                                    // than its id.
                                                    Id = tbl.Id,
                                                    EnqId = tbl.EnqId,
                                                    CustomerName = cst.name,
                                                    EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                    EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                    EnqCreatedBy = enqcrt.Name,
                                                    EnqAssignTo = enqasn.Name,
                                                    EnqAssignBy = tpasb != null ? tpasb.Name : "",
                                                    EnqSourcedBy = tsrc != null ? tsrc.Name : "",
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
                                                    CstMtrlCode = tbl.CstMtrlCode,
                                                    VendorId = tblenqsrc?.CompanyName,
                                                    VendorPrice = tbl.VendorPrice,
                                                    QuotePrice = tbl.QuotePrice,
                                                    QuotedDate = tbl.QuotedDate.ToString(dpDateFormat),
                                                    GST = tbl.GST,
                                                    Status = tbl.Status == "S" ? "Sourced" : tbl.Status,
                                                    NotAppRemark = tblenqnrmk?.Remark
                                                }).ToList();
                }
                else
                {
                    // Same query as the uncapped branch, except that Take(100) runs after
                    // ordering. With 250 matching enquiries, the 100 with the latest SysCreated
                    // are kept. Every table is still read in full first, so the cap trims only the
                    // result.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList().AsEnumerable()
                                                join cst in maincontext.tbl_customer_master.ToList().AsEnumerable() on tbl.CustomerId equals cst.customer_id
                                                join prdctg in context.ProductCategorys.ToList().AsEnumerable() on tbl.PrdCtgryId equals prdctg.Id
                                                join brnd in context.ProductBrands.ToList().AsEnumerable() on tbl.BrandId equals brnd.Id
                                                join unt in context.Uoms.ToList().AsEnumerable() on tbl.UnitId equals unt.Id
                                                join tblsku in context.SKUs.ToList().AsEnumerable() on tbl?.SKUNo equals tblsku.SKUNo into k
                                                from tblsku in k.DefaultIfEmpty()
                                                join enqcrt in context.UserProfiles.ToList().AsEnumerable() on tbl.EnqCreatedBy equals enqcrt.Id
                                                join enqasn in context.UserProfiles.ToList().AsEnumerable() on tbl.EnqAssignTo equals enqasn.Id
                                                join tpasb in context.UserProfiles.ToList().AsEnumerable() on tbl.EnqAssignBy equals tpasb.Id into tpb
                                                from tpasb in tpb.DefaultIfEmpty()
                                                join tsrc in context.UserProfiles.ToList().AsEnumerable() on tbl.EnqSourcedBy equals tsrc.Id into tsb
                                                from tsrc in tsb.DefaultIfEmpty()
                                                join tblenqsrc in context.VendorInfos.ToList().AsEnumerable() on tbl?.VendorId equals tblenqsrc.Id into tpsrc
                                                from tblenqsrc in tpsrc.DefaultIfEmpty()
                                                join tblenqnrmk in enqnrmarklst.AsEnumerable() on tbl?.EnqPId equals tblenqnrmk.EnqPId into tprmk
                                                from tblenqnrmk in tprmk.DefaultIfEmpty()
                                                where tbl.EnqId == ((enqid == "") ? tbl.EnqId : enqid) && (strdate != "" && enddate != "" ? tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date) && (tbl.Status == "Q" || tbl.Status == "AP") && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                orderby tbl.SysCreated descending, tbl.EnqPId
                                                select new EnquiriesModel
                                                {
                                                    // This projection matches the uncapped branch field
                                                    // for field, so edit both together.
                                                    Id = tbl.Id,
                                                    EnqId = tbl.EnqId,
                                                    CustomerName = cst.name,
                                                    EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                    EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                    EnqCreatedBy = enqcrt.Name,
                                                    EnqAssignTo = enqasn.Name,
                                                    EnqAssignBy = tpasb != null ? tpasb.Name : "",
                                                    EnqSourcedBy = tsrc != null ? tsrc.Name : "",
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
                                                    CstMtrlCode = tbl.CstMtrlCode,
                                                    VendorId = tblenqsrc?.CompanyName,
                                                    VendorPrice = tbl.VendorPrice,
                                                    QuotePrice = tbl.QuotePrice,
                                                    QuotedDate = tbl.QuotedDate.ToString(dpDateFormat),
                                                    GST = tbl.GST,
                                                    Status = tbl.Status == "S" ? "Sourced" : tbl.Status,
                                                    NotAppRemark = tblenqnrmk?.Remark
                                                }).Take(100).ToList();
                }
                // The caller's model comes back with UserProfileModels and EnquiriesModelList
                // replaced.
                return model;
            }
            catch (Exception ex)
            {
                // The message joins the original text, actionType, actionName, controllerName and
                // this method's name with "@~@" so a handler can split it into parts. A date parse
                // failure, for example, yields "<error
                // text>@~@<actionType>@~@<actionName>@~@<controllerName>@~@BindQuotationViewModel".
                string msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is passed as InnerException, so its type and stack trace
                // stay reachable from the wrapped exception.
                throw new Exception(msg, ex);
            }
        }
        #endregion
    }
}

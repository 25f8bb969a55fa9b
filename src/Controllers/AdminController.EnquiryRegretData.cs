using System;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Reflection;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Data;
using System.Net.Mail;
using System.Web.Configuration;
using System.Data.Entity;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills the given model with the regretted enquiry lines (Status "REG") and returns that
        /// same instance. The enquiry id, date range and current user narrow the rows. A non-"0"
        /// sts returns every match, while "0" caps the list at the first 1000 rows after sorting.
        /// </summary>
        private EnquiryRegretViewModel BindEnquiryRegretViewModel(EnquiryRegretViewModel model, string enqid, string strdate, string enddate, string sts)
        {
            // Any failure inside, including a bad date string or a query error, is rethrown by the
            // catch below with context added to the message.
            try
            {
                // Stays at DateTime's default (MinValue) when strdate is blank. The query uses it
                // only when both dates are present, so the default value never filters anything.
                var sdt = new DateTime();
                DateTime dt = new DateTime();

                // A missing start date alone leaves sdt at its default. The date filter then
                // switches off entirely rather than becoming open-ended on one side.
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws FormatException unless strdate matches dpDateFormat
                    // exactly. The catch below wraps that exception.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    // The end date is compared by .Date in the query, so any time part here is
                    // ignored and the whole end day is included.
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }

                // The profile is loaded before the queries because its EmpType and Id decide whose
                // enquiries are visible.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                // When this equals "User", only enquiries assigned to this profile's Id are
                // returned. Any other value returns enquiries for every assignee.
                var emptype = model.UserProfileModels.EmpType;
                var id = model.UserProfileModels.Id;

                // Only active regret remarks are loaded, and they are loaded once so that either
                // branch can left-join them in memory by EnqPId.
                var regrlst = context.EnquiryRegretRemarks
                    .Where(d => d.Status == true).ToList();

                // Both branches run the same query. The only difference is that "0" keeps at most
                // 1000 rows, while any other value, including null, keeps all of them.
                if (sts != "0")
                {
                    // Each source is materialised with ToList, so every table, including the
                    // customer master from the second context, is read in full and the joins run
                    // in memory. Inner joins drop an enquiry that has no matching customer,
                    // category, brand, unit, creator or assignee. SKU, assigner and remark are
                    // left joins and may be null. If an EnqPId has two active remarks, that
                    // enquiry appears twice, once per remark. A null or empty enqid matches every
                    // EnqId, and the ternary on dates compares EnquiryDate.Date with itself, so
                    // that filter is always true when either date is missing. Rows are ordered
                    // newest SysCreated first, with ties broken by EnqPId ascending.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList()
                                                join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                                                join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id
                                                join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id
                                                join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                                join sku in context.SKUs.ToList() on tbl?.SKUNo equals sku.SKUNo into tsku
                                                from tblsku in tsku.DefaultIfEmpty()
                                                join enqcrt in context.UserProfiles.ToList() on tbl.EnqCreatedBy equals enqcrt.Id
                                                join enqasn in context.UserProfiles.ToList() on tbl.EnqAssignTo equals enqasn.Id
                                                join enqasnby in context.UserProfiles.ToList() on tbl.EnqAssignBy equals enqasnby.Id into tpb
                                                from tbpasb in tpb.DefaultIfEmpty()
                                                join rmk in regrlst on tbl?.EnqPId equals rmk.EnqPId into tprmk
                                                from tblerrmk in tprmk.DefaultIfEmpty()
                                                where tbl.EnqId == (string.IsNullOrEmpty(enqid) ? tbl.EnqId : enqid) && (!string.IsNullOrWhiteSpace(strdate) && !string.IsNullOrWhiteSpace(enddate) ? tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date)
                                                && tbl.Status == "REG" && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                orderby tbl.SysCreated descending, tbl.EnqPId
                                                select new EnquiriesModel
                                                {
                                                    // EnqAssignBy falls back to "" when no assigning
                                                    // profile matched. SKUNo and RegretRemark become
                                                    // null when their left joins found nothing.
                                                    // EnqSentBy carries the creator's id, while
                                                    // EnqCreatedBy carries the creator's name.
                                                    // TotalPrice is computed per row, so Quantity 5 and
                                                    // Price 20 give 100.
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
                                                    RegretRemark = tblerrmk?.Remark,
                                                    Notes = tbl.Notes
                                                }).ToList();
                }
                else
                {
                    // Same joins, filters and ordering as the other branch. Because Take follows
                    // orderby, the 1000 rows kept are the most recently created ones.
                    model.EnquiriesModelList = (from tbl in context.Enquiries.ToList()
                                                join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                                                join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id
                                                join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id
                                                join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                                join sku in context.SKUs.ToList() on tbl?.SKUNo equals sku.SKUNo into tsku
                                                from tblsku in tsku.DefaultIfEmpty()
                                                join enqcrt in context.UserProfiles.ToList() on tbl.EnqCreatedBy equals enqcrt.Id
                                                join enqasn in context.UserProfiles.ToList() on tbl.EnqAssignTo equals enqasn.Id
                                                join enqasnby in context.UserProfiles.ToList() on tbl.EnqAssignBy equals enqasnby.Id into tpb
                                                from tbpasb in tpb.DefaultIfEmpty()
                                                join rmk in regrlst on tbl?.EnqPId equals rmk.EnqPId into tprmk
                                                from tblerrmk in tprmk.DefaultIfEmpty()
                                                where tbl.EnqId == (string.IsNullOrEmpty(enqid) ? tbl.EnqId : enqid) && (!string.IsNullOrWhiteSpace(strdate) && !string.IsNullOrWhiteSpace(enddate) ? tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date)
                                                && tbl.Status == "REG" && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                orderby tbl.SysCreated descending, tbl.EnqPId
                                                select new EnquiriesModel
                                                {
                                                    // Projection is identical to the other branch. Any
                                                    // new field must be added in both places, or the two
                                                    // sts paths will return differently shaped data.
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
                                                    RegretRemark = tblerrmk?.Remark,
                                                    Notes = tbl.Notes
                                                }).Take(1000).ToList();
                }

                // The caller's model is mutated and returned, so the caller may use either
                // reference.
                return model;
            }
            catch (Exception ex)
            {
                // The exception message is joined with the current action, controller and method
                // names using the "@~@" separator, so whatever reads the log can split it back
                // into fields.
                var errorlog = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is kept as InnerException, so its type and stack survive
                // the wrap even though the outer type is plain Exception.
                throw new Exception(errorlog, ex);
            }
        }
    }
}

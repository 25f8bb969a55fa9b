/*
 * Builds the admin enquiry list by joining enquiry rows with customer, category, brand, unit, SKU,
 * quotation and user data, then filtering by enquiry id and date range. The filtered rows are
 * projected into EnquiriesModel items and stored on the view model passed in. Any failure is
 * rethrown with the controller and action context added.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Linq.Expressions;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Vendor_Zenrino.Extensions;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.EnquiriesModelList and returns the same instance. An enqid of "" matches
        /// every enquiry. An sts of "0" limits the result to 1000 rows.
        /// </summary>
        private EnquiriesViewModel BindEnquiriesViewModel(EnquiriesViewModel model, string enqid, string strdate, string enddate, string sts)
        {
            try
            {
                // Unparsed bounds stay at DateTime.MinValue, the default value.
                DateTime sdt = new DateTime();
                DateTime dt = new DateTime();
                // ParseExact throws FormatException when strdate does not match dpDateFormat, and
                // the catch below wraps that exception.
                if (!string.IsNullOrWhiteSpace(strdate))
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                if (!string.IsNullOrWhiteSpace(enddate))
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);

                // Each ToList loads a whole table into memory, so the joins and filters run as
                // LINQ to Objects. Customer, category, brand and unit are inner joins, so an
                // enquiry without a match in any of them is left out. SKU, quotation and assigned
                // user are left joins that yield null. The date filter is skipped only when
                // strdate or enddate equals "". A null date still applies the filter, with its
                // bound at MinValue. Status codes map to stage labels, for example "S" becomes
                // "Quoted" and unknown codes become "".
                var enquiries = (from tbl in context.Enquiries.ToList()
                                 join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                                 join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id
                                 join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id
                                 join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                 join sku in context.SKUs.ToList() on tbl.SKUNo equals sku.SKUNo into k
                                 from tblsku in k.DefaultIfEmpty()
                                 join pog in context.Quotations.ToList() on tbl.EnqPId equals pog.EnqPId into tbpog
                                 from tblpog in tbpog.DefaultIfEmpty()
                                 join usr in context.UserProfiles.ToList() on tbl.EnqAssignTo equals usr.Id into tps
                                 from tblenqasn in tps.DefaultIfEmpty()
                                 where tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid)
                                       && ((strdate == "" || enddate == "")
                                           || (tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date))
                                 orderby tbl.EnquiryDate descending, tbl.EnqPId
                                 select new EnquiriesModel
                                 {
                                     // Distinct compares EnquiriesModel instances, so duplicate
                                     // rows from several matching Quotations records collapse
                                     // only if that type defines value equality.
                                     Id = tbl.Id,
                                     EnqId = tbl.EnqId,
                                     CustomerName = cst.name,
                                     EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                     EndDate = tbl.EndDate.ToString(dpDateFormat),
                                     EnqAssignTo = tblenqasn?.Name,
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
                                     Status = tbl.Status,
                                     CurrentStage = tbl.Status == "AP" ? "Quot Approved"
                                                  : tbl.Status == "G" ? "Quot Approve"
                                                  : tbl.Status == "Q" ? "Quotation"
                                                  : tbl.Status == "S" ? "Quoted"
                                                  : tbl.Status == "A" ? "Sourced"
                                                  : tbl.Status == "I" ? "Assign"
                                                  : tbl.Status == "REG" ? "Regret"
                                                  : ""
                                 }).Distinct();

                // Any sts other than "0", including null, returns every matching row.
                if (sts != "0")
                {
                    model.EnquiriesModelList = enquiries.ToList();
                }
                else
                {
                    // Take runs after the orderby, so this keeps the 1000 newest rows by
                    // EnquiryDate.
                    model.EnquiriesModelList = enquiries.Take(1000).ToList();
                }
                return model;
            }
            catch (Exception ex)
            {
                // The original message, actionType, actionName, controllerName and this method's
                // name are joined with "@~@" into one string.
                string objParam = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is kept as InnerException, so its stack trace survives
                // the rethrow.
                throw new Exception(objParam, ex);
            }
        }
    }
}

/*
 * Builds the list of sourced enquiry lines (status "S", shown as "Sourced") for an admin screen,
 * filling a caller-supplied QuotedViewModel with the current user's profile and one EnquiriesModel
 * row per line. BindQuotedViewModel parses the optional date bounds with the controller-wide
 * dpDateFormat and loads the profile for cUserId. It then runs one of two near-identical LINQ
 * queries, chosen by sts. Each query pulls whole tables from ApplicationDbContext and
 * ZenrinoMainConSetting into memory with ToList and joins them there, so filtering, ordering and
 * the 100-row cap all happen after the rows are fetched. Any failure is rethrown wrapped, with a
 * message that joins the error text and the controller's action and method names with "@~@".
 */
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
        /// <summary>
        /// Mutates and returns the same model instance. enqid matches an enquiry number exactly,
        /// strdate and enddate must be in dpDateFormat, and sts picks the query branch. The result
        /// is ordered newest SysCreated first, with ties broken by ascending EnqPId.
        /// </summary>
        private QuotedViewModel BindQuotedViewModel(QuotedViewModel model, string enqid, string strdate, string enddate, string sts)
        {
            // Enquiries, products, users and vendors are read through this context, while
            // customers come from the separate context below. A LINQ query cannot join across two
            // contexts on the server, so the join only works because each source is materialized
            // with ToList first.
            var context = new ApplicationDbContext();
            // Only tbl_customer_master is read from this context; it supplies the customer name
            // through the customer_id join.
            var maincontext = new ZenrinoMainConSetting();
           
            
            // The try also covers the date parsing and the profile load, so a bad date string ends
            // in the same wrapped exception as a query failure.
            try
            {
                // Both bounds start at DateTime.MinValue. The date range is used only when both
                // strdate and enddate are given; otherwise there is no date filter.
                DateTime dt = default(DateTime);
                // default(DateTime) is DateTime.MinValue, so an unparsed bound keeps that value
                // when it reaches the where clause.
                DateTime sdt = default(DateTime);
              
                // The whitespace check keeps blank input away from ParseExact, which would
                // otherwise throw a FormatException for an empty or spaced-out string.
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact with InvariantCulture needs the text to match dpDateFormat
                    // exactly, whatever the server culture is. Any mismatch, such as a different
                    // separator or a missing leading zero that the format demands, throws and is
                    // caught by the handler below.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // The end bound uses the same format and the same rules as the start bound. A bad
                // end date fails the whole call; it is not ignored.
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    // The range compares the date part of EnquiryDate, so the end date counts in
                    // full.
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
              
             

                // The profile has to be loaded before either query runs, because its EmpType and
                // Id feed the assignee condition in the where clause. The profile is also handed
                // back to the view on the model.
                model.UserProfileModels = GetUserProfileModels(cUserId);

                // EmpType is compared with the exact, case-sensitive string "User". Any other
                // value, including null, turns the assignee condition into a self-comparison, so
                // that caller sees every assignee's lines.
                var emptype = model.UserProfileModels.EmpType;
                // For a "User" caller, only lines whose EnqAssignTo equals this Id pass the
                // filter. For example, a user whose Id is 7 sees only lines assigned to 7.
                var id = model.UserProfileModels.Id;


                // Only the exact string "0" selects the unfiltered newest-hundred list. Any other
                // value, including null or an empty string, selects the branch filtered by enqid
                // (blank enqid: no filter), and that branch has no row limit. Both list the
                // sourced lines (status "S"); plain users ("User") see only their own.
                if (sts != "0")
                {
                    // The where clause runs in memory after every join. When there is no date
                    // range, its else arm compares EnquiryDate with itself and keeps every row; a
                    // blank enqid likewise compares EnqId with itself. The SKU, assign-by,
                    // sourced-by and three vendor joins are left joins, so a missing match keeps
                    // the line. Every join, inner or left, repeats a line once per matching row,
                    // so a customer_id or user Id that appears twice in its table would list the
                    // same enquiry line twice. The else branch below repeats this query, so a
                    // change to one join or condition has to be made in both.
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
                                                    join enqsrc in context.UserProfiles.ToList() on tbl.EnqSourcedBy equals enqsrc.Id into tsb
                                                    from tbsrc in tsb.DefaultIfEmpty()

                                                    join ven1 in context.VendorInfos.ToList() on tbl.Vendor1Id equals ven1.Id into ven1tbl
                                                    from vn1tb in ven1tbl.DefaultIfEmpty()

                                                    join ven2 in context.VendorInfos.ToList() on tbl.Vendor2Id equals ven2.Id into ven2tbl
                                                    from vn2tb in ven2tbl.DefaultIfEmpty()
                                                    join ven3 in context.VendorInfos.ToList() on tbl.Vendor3Id equals ven3.Id into ven3tbl
                                                    from vn3tb in ven3tbl.DefaultIfEmpty()
                                                    where tbl.Status == "S" && ((strdate != "" && enddate != "") ? (tbl.EnquiryDate.Date >= sdt.Date
                                                && tbl.EnquiryDate.Date <= dt.Date) : (tbl.EnquiryDate.Date == tbl.EnquiryDate.Date))
                                                && tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid)
                                                && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                    orderby tbl.SysCreated descending, tbl.EnqPId
                                                    select new EnquiriesModel
                                                    {
                                                        // The customer, category, brand, unit, creator and
                                                        // assignee joins are inner joins, so a line with no
                                                        // match in any one of them is left out. The null
                                                        // checks on tblsku, tbpasb, tbsrc and the vendors
                                                        // matter: they come from DefaultIfEmpty and are null
                                                        // when nothing matched.
                                                        Id = tbl.Id,
                                                        EnqId = tbl.EnqId,
                                                        CustomerName = cst.name,
                                                        EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                        EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                        EnqPId = tbl.EnqPId,
                                                        CstMtrlCode = tbl.CstMtrlCode,
                                                        Product = tbl.ProductId,
                                                        PrdCtgry = prdctg.Description,
                                                        HSNCode = tbl.HSNCode,
                                                        Brand = brnd.Name,
                                                        Unit = unt.UOM,
                                                        ModelNo = tbl.ModelNo,
                                                        SpcRemark = tbl.SpcRemark,
                                                        Quantity = tbl.Quantity,
                                                        Price = tbl.Price,
                                                        ListPrice = tbl.ListPrice,
                                                        GST = tbl.GST,
                                                        SKUNo = tbl.SKUNo,
                                                        EnqCreatedBy = enqcrt.Name,
                                                        EnqSentBy = tbl.EnqCreatedBy,
                                                        EnqAssignTo = enqasn.Name,
                                                        EnqAssignBy = tbpasb != null ? tbpasb.Name : "",
                                                        EnqSourcedBy = tbsrc != null ? tbsrc.Name : "",
                                                        Vendor1Id = vn1tb != null ? vn1tb.CompanyName : "",
                                                        Vendor1Price = tbl.Vendor1Price,
                                                        Vendor1Discount = tbl.Vendor1Discount,
                                                        Vendor2Id = vn2tb != null ? vn2tb.CompanyName : "",
                                                        Vendor2Price = tbl.Vendor2Price,
                                                        Vendor2Discount = tbl.Vendor2Discount,
                                                        Vendor3Id = vn3tb != null ? vn3tb.CompanyName : "",
                                                        Vendor3Price = tbl.Vendor3Price,
                                                        Vendor3Discount = tbl.Vendor3Discount,
                                                        Status = tbl.Status == "S" ? "Sourced" : tbl.Status,
                                                        Notes = tbl.Notes
                                                    }).ToList();
                }
                else
                {
                    // This is the same query as the filtered branch, without the enquiry-number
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
                                                    join enqsrc in context.UserProfiles.ToList() on tbl.EnqSourcedBy equals enqsrc.Id into tsb
                                                    from tbsrc in tsb.DefaultIfEmpty()

                                                    join ven1 in context.VendorInfos.ToList() on tbl.Vendor1Id equals ven1.Id into ven1tbl
                                                    from vn1tb in ven1tbl.DefaultIfEmpty()

                                                    join ven2 in context.VendorInfos.ToList() on tbl.Vendor2Id equals ven2.Id into ven2tbl
                                                    from vn2tb in ven2tbl.DefaultIfEmpty()
                                                    join ven3 in context.VendorInfos.ToList() on tbl.Vendor3Id equals ven3.Id into ven3tbl
                                                    from vn3tb in ven3tbl.DefaultIfEmpty()
                                                    where tbl.Status == "S" && ((strdate != "" && enddate != "") ? (tbl.EnquiryDate.Date >= sdt.Date
                                                && tbl.EnquiryDate.Date <= dt.Date) : (tbl.EnquiryDate.Date == tbl.EnquiryDate.Date))
                                                && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                                                    orderby tbl.SysCreated descending, tbl.EnqPId
                                                    select new EnquiriesModel
                                                    {
                                                        // Vendor names fall back to "" when no VendorInfo row
                                                        // matches the vendor id, which is the case for an
                                                        // empty second or third vendor.
                                                        Id = tbl.Id,
                                                        EnqId = tbl.EnqId,
                                                        CustomerName = cst.name,
                                                        EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                        EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                        EnqPId = tbl.EnqPId,
                                                        CstMtrlCode = tbl.CstMtrlCode,
                                                        Product = tbl.ProductId,
                                                        PrdCtgry = prdctg.Description,
                                                        HSNCode = tbl.HSNCode,
                                                        Brand = brnd.Name,
                                                        Unit = unt.UOM,
                                                        ModelNo = tbl.ModelNo,
                                                        SpcRemark = tbl.SpcRemark,
                                                        Quantity = tbl.Quantity,
                                                        Price = tbl.Price,
                                                        ListPrice = tbl.ListPrice,
                                                        GST = tbl.GST,
                                                        SKUNo = tbl.SKUNo,
                                                        EnqCreatedBy = enqcrt.Name,
                                                        EnqSentBy = tbl.EnqCreatedBy,
                                                        EnqAssignTo = enqasn.Name,
                                                        EnqAssignBy = tbpasb != null ? tbpasb.Name : "",
                                                        EnqSourcedBy = tbsrc != null ? tbsrc.Name : "",
                                                        Vendor1Id = vn1tb != null ? vn1tb.CompanyName : "",
                                                        Vendor1Price = tbl.Vendor1Price,
                                                        Vendor1Discount = tbl.Vendor1Discount,
                                                        Vendor2Id = vn2tb != null ? vn2tb.CompanyName : "",
                                                        Vendor2Price = tbl.Vendor2Price,
                                                        Vendor2Discount = tbl.Vendor2Discount,
                                                        Vendor3Id = vn3tb != null ? vn3tb.CompanyName : "",
                                                        Vendor3Price = tbl.Vendor3Price,
                                                        Vendor3Discount = tbl.Vendor3Discount,
                                                        Status = tbl.Status == "S" ? "Sourced" : tbl.Status,
                                                        Notes = tbl.Notes
                                                    }).Take<EnquiriesModel>(100).ToList();
                }

                // The caller gets back the same object it passed in, now holding the profile and
                // the list. The list is empty, not null, when no line passes the filters.
                return model;
            }
            catch (Exception ex)
            {
                // Builds the message as the original text followed by actionType, actionName,
                // controllerName and the method name, each separated by "@~@". For a bad date, for
                // example, it would read: the FormatException text, "@~@", the action type, "@~@",
                // the action name, "@~@", the controller name, "@~@BindQuotedViewModel". Anything
                // that splits this message on "@~@" depends on these five parts staying in this
                // order.
                string msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is kept as InnerException, so its type and stack trace
                // can still be recovered. The outer type is plain Exception, though, so a caller
                // that catches FormatException or a data-access exception type directly will not
                // match it.
                throw new Exception(msg, ex);
            }


        }
    }
}

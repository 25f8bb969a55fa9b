/*
 * Builds the purchase-order listing for a PO generation screen by filling a view model with the
 * current user's profile and a flat list of sourced purchase-order lines. It parses an optional
 * date range and reads the caller's employee type and id. It then loads whole tables from two data
 * contexts into memory and joins them line by line to resolve the customer, category, brand, unit,
 * SKU, the users involved, the vendor and any active not-approved remark. The joined rows are
 * filtered by PO id or number, date range, status and assignee, then sorted and projected into
 * PurchaseOrdersModel items. Any failure is rethrown with controller and action context attached.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Profile;
using System.Web.Security;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {


        /// <summary>
        /// Fills and returns the same model instance it receives, setting UserProfileModels and
        /// PurchaseOrdersModelList, so model must not be null. poid selects lines by POId or
        /// PONumber, with "" meaning all lines. strdate and enddate must match dpDateFormat exactly
        /// when they are not blank. Callers get either a populated model or an exception whose
        /// message carries routing context.
        /// </summary>
        private POGenerateViewModel BindPOGenerateViewModel(POGenerateViewModel model, string poid, string strdate, string enddate)
        {
            // Everything sits inside this try, including date parsing, the profile lookup and data
            // loading. Any error, such as a FormatException from a badly formatted date, therefore
            // leaves through the single rethrow at the bottom.
            try
            {

                // Both bounds start at DateTime.MinValue. The filter reads them only when strdate
                // and enddate are both non-blank, so an unparsed default never narrows the list.
                DateTime sdt = default(DateTime), dt = default(DateTime);


                // Each date is parsed on its own. If only one of the two is supplied it is still
                // parsed, so a malformed value still throws, but the filter ignores it because the
                // range test needs both values.
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact with the invariant culture accepts only text that matches the
                    // dpDateFormat pattern exactly. Anything else, including extra spaces or a
                    // different separator, throws and is reported through the catch below.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }

                // enddate gets the same treatment as strdate and the same rules apply to it.
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    // Nothing checks that the end falls on or after the start. For a reversed
                    // range such as the 10th to the 5th, no order date is both on or after the
                    // 10th and on or before the 5th, so the list comes back empty rather than
                    // failing.
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }

                // The profile loaded for cUserId decides which lines are visible below.
                // GetUserProfileModels must return a non-null profile here, because EmpType and Id
                // are read from it straight away.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                // The filter compares emptype with "User" using ordinary string equality, which is
                // case-sensitive. A value such as "user" or "USER" would therefore not restrict
                // the list to the caller's own assignments.
                string emptype = model.UserProfileModels.EmpType;
                // id is matched against POAssignTo, the same user key the query uses to join the
                // assignee's profile.
                string id = model.UserProfileModels.Id;

                // Only remarks with Status true take part. The list is loaded once here and then
                // used as an in-memory join source keyed by POPId. If two active remarks share a
                // POPId, the joined line appears twice, once with each remark, because the left
                // join yields one row per match.
                var npr = context.PONotApprovedRemarks.Where(d => d.Status == true).ToList();

                // Every source is materialised with ToList() before joining, so each table is read
                // in full, and the joins, filter and sort all run in memory. This also lets rows
                // from context and maincontext be combined in one query. The query nests from the
                // inside out: each layer joins one more table onto the anonymous row built by the
                // layer within it and copies the earlier fields forward. A plain join drops a
                // purchase-order line whose key has no match. A join written with into ...
                // DefaultIfEmpty keeps the line and leaves the new field null.
                model.PurchaseOrdersModelList = (from k in
                                                    (from j in
                                                        (from h1 in
                                                            (from g1 in (from f1 in (from h in (from g in
                                                                                (from f in (from e in
                                                                                                (from d in
                                                                                                    (from c in
                                                                                                        (from tbl in
                                                                                                          (from a in context.PurOrds.ToList()
                                                                                                           join b in maincontext.tbl_customer_master.ToList()
                                                                                                           on a.CustomerId equals b.customer_id
                                                                                                           select new
                                                                                                           {
                                                                                                               // In the innermost layer, each PurOrds line is
                                                                                                               // paired with its customer through CustomerId =
                                                                                                               // customer_id. A line whose CustomerId has no
                                                                                                               // customer is dropped. A customer id that appeared
                                                                                                               // twice in the master table would list the line
                                                                                                               // twice.
                                                                                                               tbl = a,
                                                                                                               cst = b
                                                                                                           })
                                                                                                         join prdctg in context.ProductCategorys.ToList()
                                                                                                         on tbl.tbl.PrdCtgryId equals prdctg.Id
                                                                                                         select new
                                                                                                         {
                                                                                                             // Adds the product category by PrdCtgryId. This join
                                                                                                             // is required, so a line without a matching category
                                                                                                             // leaves the result.
                                                                                                             tbl = tbl.tbl,
                                                                                                             cst = tbl.cst,
                                                                                                             prdctg = prdctg
                                                                                                         })
                                                                                                         join brnd in context.ProductBrands.ToList()
                                                                                                         on c.tbl.BrandId equals brnd.Id
                                                                                                         select new
                                                                                                         {
                                                                                                             // Adds the brand by BrandId, which is also a
                                                                                                             // required match.
                                                                                                             tbl = c.tbl,
                                                                                                             cst = c.cst,
                                                                                                             prdctg = c.prdctg,
                                                                                                             brnd = brnd
                                                                                                         })
                                                                                                         join unt in context.Uoms.ToList()
                                                                                                         on d.tbl.UnitId equals unt.Id
                                                                                                         select new
                                                                                                         {
                                                                                                             // Adds the unit of measure by UnitId, a required
                                                                                                             // match; its UOM text becomes the Unit shown for the
                                                                                                             // line.
                                                                                                             tbl = d.tbl,
                                                                                                             cst = d.cst,
                                                                                                             prdctg = d.prdctg,
                                                                                                             brnd = d.brnd,
                                                                                                             unt = unt
                                                                                                         })
                                                                                                         join tblsku in context.SKUs.ToList()
                                                                                                         on e.tbl.SKUNo equals tblsku.SKUNo
                                                                                                         into k
                                                                                                         from tblsku in k.DefaultIfEmpty()
                                                                                                         select new
                                                                                                         {
                                                                                                             // SKU is the first optional join. A line whose SKUNo
                                                                                                             // has no SKU row is kept with tblsku null, and the
                                                                                                             // projection turns that into a null SKUNo.
                                                                                                             tbl = e.tbl,
                                                                                                             cst = e.cst,
                                                                                                             prdctg = e.prdctg,
                                                                                                             brnd = e.brnd,
                                                                                                             unt = e.unt,
                                                                                                             tblsku = tblsku
                                                                                                         })
                                                                                                         join temp in context.UserProfiles.ToList()
                                                                                                         on f.tbl.POCreatedBy equals temp.Id

                                                                                                         select new
                                                                                                         {
                                                                                                             // Adds the creator's profile by POCreatedBy. This
                                                                                                             // join is required, so a line whose creator has no
                                                                                                             // UserProfiles row is not listed.
                                                                                                             tbl = f.tbl,
                                                                                                             cst = f.cst,
                                                                                                             prdctg = f.prdctg,
                                                                                                             brnd = f.brnd,
                                                                                                             unt = f.unt,
                                                                                                             tblsku = f.tblsku,
                                                                                                             pocrt = temp
                                                                                                         })
                                                                                                         join temp in context.UserProfiles.ToList()
                                                                                                         on g.tbl.POAssignTo equals temp.Id

                                                                                                         select new
                                                                                                         {
                                                                                                             // Adds the assignee's profile by POAssignTo, which
                                                                                                             // is also required. A line whose assignee matches no
                                                                                                             // profile is left out for every employee type, even
                                                                                                             // before the assignee filter runs.
                                                                                                             tbl = g.tbl,
                                                                                                             cst = g.cst,
                                                                                                             prdctg = g.prdctg,
                                                                                                             brnd = g.brnd,
                                                                                                             unt = g.unt,
                                                                                                             tblsku = g.tblsku,
                                                                                                             pocrt = g.pocrt,
                                                                                                             poasn = temp
                                                                                                         })
                                                                                                         join temp in context.UserProfiles.ToList()
                                                                                                         on h.tbl.POAssignBy equals temp.Id
                                                                                                         into tpb
                                                                                                         from tbpasb in tpb.DefaultIfEmpty()
                                                                                                         select new
                                                                                                         {
                                                                                                             // Adds the profile of whoever assigned the line, by
                                                                                                             // POAssignBy, as an optional join. With no match,
                                                                                                             // tbpasb stays null and the projection shows an
                                                                                                             // empty name.
                                                                                                             tbl = h.tbl,
                                                                                                             cst = h.cst,
                                                                                                             prdctg = h.prdctg,
                                                                                                             brnd = h.brnd,
                                                                                                             unt = h.unt,
                                                                                                             tblsku = h.tblsku,
                                                                                                             pocrt = h.pocrt,
                                                                                                             poasn = h.poasn,
                                                                                                             tbpasb = tbpasb
                                                                                                         })
                                                                                                         join temp in context.UserProfiles.ToList()
                                                                                                         on f1.tbl.POSourcedBy equals temp.Id
                                                                                                         into tsrc
                                                                                                         from tbtsrcb in tsrc.DefaultIfEmpty()
                                                                                                         select new
                                                                                                         {
                                                                                                             // Adds the profile of whoever sourced the line, by
                                                                                                             // POSourcedBy. The join is optional and behaves the
                                                                                                             // same way, so a missing profile becomes an empty
                                                                                                             // name.
                                                                                                             tbl = f1.tbl,
                                                                                                             cst = f1.cst,
                                                                                                             prdctg = f1.prdctg,
                                                                                                             brnd = f1.brnd,
                                                                                                             unt = f1.unt,
                                                                                                             tblsku = f1.tblsku,
                                                                                                             pocrt = f1.pocrt,
                                                                                                             poasn = f1.poasn,
                                                                                                             tbpasb = f1.tbpasb,
                                                                                                             tbtsrcb = tbtsrcb
                                                                                                         })
                                                                            join temp in context.VendorInfos.ToList()
                                                                            on g1.tbl.VendorId equals temp.Id
                                                                            into tpsrc
                                                                            from tblposrc in tpsrc.DefaultIfEmpty()
                                                                            select new
                                                                            {
                                                                                // Adds the vendor from VendorInfos by VendorId as an
                                                                                // optional join. A line without a matching vendor
                                                                                // keeps tblposrc null and shows a null vendor name.
                                                                                tbl = g1.tbl,
                                                                                cst = g1.cst,
                                                                                prdctg = g1.prdctg,
                                                                                brnd = g1.brnd,
                                                                                unt = g1.unt,
                                                                                tblsku = g1.tblsku,
                                                                                pocrt = g1.pocrt,
                                                                                poasn = g1.poasn,
                                                                                tbpasb = g1.tbpasb,
                                                                                tbtsrcb = g1.tbtsrcb,
                                                                                tblposrc = tblposrc
                                                                            })
                                                            join tprmk in npr
                                                            on h1.tbl.POPId equals tprmk.POPId
                                                            into tpsrcprmk
                                                            from tblponrmk in tpsrcprmk.DefaultIfEmpty()
                                                            select new
                                                            {
                                                                // The last layer attaches the active not-approved
                                                                // remark by POPId as an optional join. The where
                                                                // clause and ordering that follow act on these fully
                                                                // joined rows, so no table is narrowed before the
                                                                // joins run.
                                                                tbl = h1.tbl,
                                                                cst = h1.cst,
                                                                prdctg = h1.prdctg,
                                                                brnd = h1.brnd,
                                                                unt = h1.unt,
                                                                tblsku = h1.tblsku,
                                                                pocrt = h1.pocrt,
                                                                poasn = h1.poasn,
                                                                tbpasb = h1.tbpasb,
                                                                tbtsrcb = h1.tbtsrcb,
                                                                tblposrc = h1.tblposrc,
                                                                tblponrmk = tblponrmk
                                                            })

                                                        where (j.tbl.POId == (poid == "" ? j.tbl.POId : poid) || j.tbl.PONumber == (poid == "" ? j.tbl.PONumber : poid))
                                                        && (((!string.IsNullOrWhiteSpace(strdate) && !string.IsNullOrWhiteSpace(enddate)) ? j.tbl.OrderDate.Date >= sdt.Date && j.tbl.OrderDate.Date <= dt.Date : j.tbl.OrderDate.Date == j.tbl.OrderDate.Date) && j.tbl.Status == "S")
                                                        && (j.tbl.POAssignTo == (emptype == "User" ? id : j.tbl.POAssignTo))
                                                        select j)
                                                     orderby k.tbl.SysCreated descending,
                                                     k.tbl.POPId ascending
                                                     select new PurchaseOrdersModel
                                                     {
                                                         // When poid is "", each comparison in the where
                                                         // clause is against the row's own value, so every id
                                                         // matches. Otherwise a line is kept when either POId
                                                         // or PONumber equals poid. Because the test is
                                                         // against "" and not null, a null poid keeps only
                                                         // rows whose POId or PONumber is null. Only lines
                                                         // with Status "S" are listed. The date test is
                                                         // inclusive on both ends and compares dates only, so
                                                         // a range of one day to the same day keeps that
                                                         // whole day. A null or whitespace date argument
                                                         // counts as not supplied, so no date range is
                                                         // applied. When emptype is
                                                         // "User", only lines assigned to the caller's id are
                                                         // kept; any other type sees every assignee. Rows are
                                                         // ordered newest SysCreated first, and lines sharing
                                                         // a timestamp are ordered by POPId ascending.
                                                         Id = k.tbl.Id,
                                                         PONumber = k.tbl.PONumber,
                                                         POId = k.tbl.POId,
                                                         POFile = k.tbl.POFile,
                                                         CustomerName = k.cst.name,
                                                         OrderDate = k.tbl.OrderDate.ToString(dpDateFormat).ToString(),
                                                         ExpDlvDate = k.tbl.ExpDlvDate.ToString(dpDateFormat).ToString(),
                                                         POCreatedBy = k.pocrt.Name,
                                                         POAssignTo = k.poasn.Name,
                                                         POSentBy = k.tbl.POCreatedBy,
                                                         POAssignBy = k.tbpasb != null ? k.tbpasb.Name : "",
                                                         POSourcedBy = k.tbtsrcb != null ? k.tbtsrcb.Name : "",
                                                         POPId = k.tbl.POPId,
                                                         Product = k.tbl.ProductId,
                                                         ModelNo = k.tbl.ModelNo,
                                                         PrdCtgry = k.prdctg.Description,
                                                         HSNCode = k.tbl.HSNCode,
                                                         Unit = k.unt.UOM,
                                                         Brand = k.brnd.Name,
                                                         SKUNo = k.tblsku?.SKUNo,
                                                         SpcRemark = k.tbl.SpcRemark,
                                                         Quantity = k.tbl.Quantity,
                                                         Price = k.tbl.Price,
                                                         ListPrice = k.tbl.ListPrice,
                                                         Discount = k.tbl.Discount,
                                                         CstMtrlCode = k.tbl.CstMtrlCode,
                                                         EnqId = k.tbl.EnqId,
                                                         VendorId = k.tblposrc?.CompanyName,
                                                         VendorPrice = k.tbl.VendorPrice,
                                                         VendorDiscount = k.tbl.VendorDiscount,
                                                         GST = k.tbl.GST,
                                                         Status = (k.tbl.Status == "S" ? "Sourced" : k.tbl.Status),
                                                         NotAppRemark = k.tblponrmk?.Remark
                                                     }).ToList();

                // The instance passed in is returned, now holding both the profile and the list.
                // When nothing matches, an empty list is assigned, not null. Every listed line
                // shows Status "Sourced", because the filter keeps only lines with status "S".
                // POCreatedBy carries the creator's Name, POSentBy carries the raw POCreatedBy
                // key, and VendorId carries the vendor's CompanyName. OrderDate and ExpDlvDate
                // become strings formatted with dpDateFormat, the same pattern used to parse the
                // range arguments.
                return model;
            }
            catch (Exception e)
            {
                // The message parts are joined with "@~@" in a fixed order: the original message,
                // actionType, actionName, controllerName, then this method's name from reflection.
                // For example, a FormatException from a bad strdate yields its own message
                // followed by the four context values, each after "@~@". Splitting on that
                // separator gives five parts in this order, unless one of the parts itself
                // contains the separator.
                string errorMsg = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodInfo.GetCurrentMethod().Name;
                // The original exception is passed as the inner exception, so its type and stack
                // trace are kept while the outer one is a plain Exception. Callers that catch a
                // specific type such as FormatException will not match it at this level and must
                // inspect InnerException instead.
                throw new Exception(errorMsg, e);
            }
        }
    }
}

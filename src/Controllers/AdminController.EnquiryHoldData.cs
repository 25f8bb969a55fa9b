/*
 * Builds the admin view of enquiries that are on hold by parsing an optional date range, loading
 * the current user's profile and the active hold remarks, and then running one in-memory join over
 * enquiries, customers, product data and users. The result goes into the view model's enquiry
 * list, and the method returns the same model instance it was given. Any failure is rethrown as a
 * new exception whose message carries routing context, with the original attached as the inner
 * exception.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using System.Reflection;
using System.Globalization;
using Newtonsoft.Json;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
/// <summary>
/// Fills UserProfileModels and EnquiriesModelList on the passed model. When sts is "0" the list is
/// capped at 1000 rows; any other sts value returns every match.
/// </summary>
private EnquiryHoldViewModel BindEnquiryHoldViewModel(EnquiryHoldViewModel model, string enqid, string strdate, string enddate, string sts)
{
try
{
// Both dates stay at DateTime's default unless the caller supplies text. A value that does not
// match dpDateFormat makes ParseExact throw, and the catch block below wraps that exception.
DateTime sdt = default(DateTime), dt = default(DateTime);
if (!string.IsNullOrWhiteSpace(strdate))
{
sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
}

if (!string.IsNullOrWhiteSpace(enddate))
{
dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
}

// EmpType and Id from the current user's profile drive the assignment filter. For example, with
// EmpType "User" and Id 7, only enquiries whose EnqAssignTo is 7 are kept; for any other EmpType,
// the assignee is not restricted.
model.UserProfileModels = GetUserProfileModels(cUserId);
var emptype = model.UserProfileModels.EmpType;
var id = model.UserProfileModels.Id;
// Only remarks with Status true can attach to an enquiry. Because the join below is keyed on
// EnqPId, an enquiry with two active remarks appears twice in the result, once per remark.
var holdRemarks = (context.EnquiryHoldRemarks.Where(d => d.Status == true)).ToList();
// Both branches run the same query and differ only in the Take(1000) applied when sts is "0".
if (sts != "0")
{
// Enquiries and the customer master are fully materialised first, so the joins, filter and sort
// run in memory. Customer, category, brand, unit, creator and assignee are inner joins, so an
// enquiry missing any of them is dropped. SKU, assigned-by user and hold remark are left joins.
// The date range applies only when both strdate and enddate are non-empty; with one or neither,
// every date passes. An empty enqid matches all enquiries. Only rows with status "HOL" are kept,
// sorted newest SysCreated first and then by EnqPId.
model.EnquiriesModelList = (from tbl in (context.Enquiries).ToList()
                            join cst in (maincontext.tbl_customer_master.ToList()) on tbl.CustomerId equals
                      cst.customer_id
                            join prdctg in context.ProductCategorys on tbl.PrdCtgryId equals prdctg.Id
                            join brnd in context.ProductBrands on tbl.BrandId equals brnd.Id
                            join unt in context.Uoms on tbl.UnitId equals unt.Id
                            join k in context.SKUs on tbl.SKUNo equals k.SKUNo into tblskuTemp
                            from tblsku in tblskuTemp.DefaultIfEmpty()
                            join enqcrt in context.UserProfiles on tbl.EnqCreatedBy equals enqcrt.Id
                            join enqasn in context.UserProfiles on tbl.EnqAssignTo equals enqasn.Id
                            join tpb in context.UserProfiles on tbl.EnqAssignBy equals tpb.Id into tpbTemp
                            from tbpasb in tpbTemp.DefaultIfEmpty()
                            join tprmk in holdRemarks on tbl.EnqPId equals tprmk.EnqPId into tprmkTemp
                            from tblerrmk in tprmkTemp.DefaultIfEmpty()
                            where tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid) && (strdate != "" && enddate != "" ? tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date) && tbl.Status == "HOL"
                            && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                            orderby tbl.SysCreated descending, tbl.EnqPId
                            select new EnquiriesModel
                            {
                                // Dates are formatted back to strings with dpDateFormat.
                                // TotalPrice is computed here as Quantity times Price (for
                                // example, 3 × 50 gives 150), and the null-conditional reads give
                                // null SKUNo and HoldRemark when the left joins found no match.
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
                                HoldRemark = tblerrmk?.Remark,
                                Notes = tbl.Notes
                            }).ToList();
}
else
{
// The full joined and sorted sequence is built before Take(1000) trims it, so the cap limits the
// rows returned rather than the work done.
model.EnquiriesModelList = (from tbl in (context.Enquiries).ToList()
                            join cst in (maincontext.tbl_customer_master.ToList()) on tbl.CustomerId equals
                      cst.customer_id
                            join prdctg in context.ProductCategorys on tbl.PrdCtgryId equals prdctg.Id
                            join brnd in context.ProductBrands on tbl.BrandId equals brnd.Id
                            join unt in context.Uoms on tbl.UnitId equals unt.Id
                            join k in context.SKUs on tbl.SKUNo equals k.SKUNo into tblskuTemp
                            from tblsku in tblskuTemp.DefaultIfEmpty()
                            join enqcrt in context.UserProfiles on tbl.EnqCreatedBy equals enqcrt.Id
                            join enqasn in context.UserProfiles on tbl.EnqAssignTo equals enqasn.Id
                            join tpb in context.UserProfiles on tbl.EnqAssignBy equals tpb.Id into tpbTemp
                            from tbpasb in tpbTemp.DefaultIfEmpty()
                            join tprmk in holdRemarks on tbl.EnqPId equals tprmk.EnqPId into tprmkTemp
                            from tblerrmk in tprmkTemp.DefaultIfEmpty()
                            where tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid) && (strdate != "" && enddate != "" ? tbl.EnquiryDate.Date >= sdt.Date && tbl.EnquiryDate.Date <= dt.Date : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date) && tbl.Status == "HOL"
                            && tbl.EnqAssignTo == (emptype == "User" ? id : tbl.EnqAssignTo)
                            orderby tbl.SysCreated descending, tbl.EnqPId
                            select new EnquiriesModel
                            {
                                // The projection is identical to the uncapped branch, so any
                                // change to one must be repeated in the other to keep the two
                                // outputs consistent.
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
                                HoldRemark = tblerrmk?.Remark,
                                Notes = tbl.Notes
                            }).Take(1000).ToList();
}

// The same model instance that was passed in is returned, now populated.
return model;
}
catch (Exception ex)
{
// The parts are joined with the "@~@" separator in a fixed order: message, actionType, actionName,
// controllerName, then this method's name as reported by reflection.
var exceptionMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
throw new Exception(exceptionMessage, ex);
}
}
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Configuration;
using System.Web.Helpers;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Data.SqlClient;
using System.Security.Claims;
using System.Net.Mail;
using System.IO.Compression;
using System.Xml.Serialization;
using Newtonsoft.Json;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Imaging;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {

        /// <summary>
        /// Inputs are trimmed, and a missing or blank input becomes "". The query methods test for
        /// "" to decide whether to filter at all.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> POApproved(POApproveViewModel model)
        {
            SetDefaultInfo();
            try
            {
                String search = "";
                String startDate = "";
                String endDate = "";
                if (!String.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    search = (model.Search ?? "").Trim();
                }

                if (!String.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    startDate = (model.StartDate ?? "").Trim();
                }

                if (!String.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    endDate = (model.EndDate ?? "").Trim();
                }
                // The binder returns a new model, which replaces the posted one, so the view gets
                // the bound results.
                model = BindPOApprovedViewModel(model, search, startDate, endDate, "1");
                return View("POApproved", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inputs are trimmed, and a missing or blank input becomes "". The query methods test for
        /// "" to decide whether to filter.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> POApprove(POApproveViewModel model)
        {
            SetDefaultInfo();
            try
            {
                String search = "";
                String startDate = "";
                String endDate = "";
                if (!String.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
                {
                    search = (model.Search ?? "").Trim();
                }

                if (!String.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
                {
                    startDate = (model.StartDate ?? "").Trim();
                }

                if (!String.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
                {
                    endDate = (model.EndDate ?? "").Trim();
                }
                model = BindPOApproveViewModel(model, search, startDate, endDate);
                // The profile list is loaded for the current user after binding, so it is set on
                // the model the binder returns.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                return View("POApprove", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Lists orders whose approval date (POADate) falls in the range, excluding the statuses
        /// listed in the query. A plain "User" sees only orders assigned to their own session id.
        /// </summary>
#if OTHER_VERSION // another version of this action; see README
        public List<PurchaseOrdersModel> GetPOApproved(string poid, string strdate, string enddate)
        {
            DateTime sdt, dt;

            using (var db = new Numen_VendorEntities())
            {
                // Both session values must already be set; a missing key makes ToString throw
                // before any query runs.
                String emptype = Session["emptype"].ToString();

                string id = Session["Sid"].ToString();
                // The range filter in the query applies only when both strdate and enddate are
                // non-empty, so sdt and dt matter only in that case.
                if (strdate == "" && enddate == "")
                {
                    sdt = Convert.ToDateTime("2000-01-01").Date;
                    dt = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd")).Date;
                }
                else
                {
                    // An empty start is replaced in strdate as well as sdt so that an end date
                    // given alone still turns on the range filter, running from the fixed earliest
                    // date through the end date.
                    if (strdate == "")
                    {
                        strdate = "2000-01-01";
                        sdt = Convert.ToDateTime("2000-01-01").Date;
                        dt = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd")).Date;
                    }
                    else
                    {
                        sdt = Convert.ToDateTime(strdate).Date;
                        dt = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd")).Date;
                    }
                    // With a start date but no end date, enddate is set to today, so the range
                    // runs from the start date through today.
                    if (enddate == "")
                    {
                        enddate = System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        dt = Convert.ToDateTime(enddate).Date;
                    }

                }
                // AsEnumerable makes every join, filter and grouping below run in memory over the
                // loaded rows, which is why .Date and ToString(dpDateFormat) can be used inside
                // the query.
                var query = (from tbl in db.POGenerate.AsEnumerable()
                             join po in db.PurOrd on tbl.PONumber equals po.PONumber
                             join cust in db.tbl_customer_master on tbl.BillTo equals cust.obdavik_Customer
                             join ven in db.VendorInfo on tbl.VendorId equals ven.VendCode
                             join ep in db.UserProfile on tbl.POAssignTo equals ep.UserProfileId
                             join ab in db.UserProfile on tbl.POAssignBy equals ab.UserProfileId into leftjoin1
                             from y in leftjoin1.DefaultIfEmpty()
                             join wb in db.UserProfile on tbl.POSourcedBy equals wb.UserProfileId into leftjoin2
                             from x in leftjoin2.DefaultIfEmpty()
                             join cb in db.UserProfile on tbl.POGenerateBy equals cb.UserProfileId into leftjoin3
                             from z in leftjoin3.DefaultIfEmpty()
                             join apb in db.UserProfile on tbl.POApprovedBy equals apb.UserProfileId into leftjoin4
                             from w in leftjoin4.DefaultIfEmpty()
                             where tbl.POId == (poid == "" ? tbl.POId : poid) ||
                             po.PONumber == (poid == "" ? po.PONumber : poid)
                             where (strdate != "" && enddate != "") ? tbl.POADate.Date >= sdt.Date && tbl.POADate.Date <= dt.Date : tbl.POADate.Date == tbl.POADate.Date
                             where po.Status != "I" && po.Status != "A" && po.Status != "S" && po.Status != "G"
                             where po.POAssignTo == (emptype == "User" ? id : po.POAssignTo)
                             select new
                             {
                                 // The sort by PONumber happens before grouping, and in-memory
                                 // GroupBy keeps groups in order of first appearance, so the list
                                 // is ordered by the highest PONumber in each group.
                                 tbl.PONumber,
                                 tbl.POADate,
                                 po.OrderDate,
                                 tbl.VPONumber,
                                 tbl.POId,
                                 tbl.CustomerName,
                                 tbl.VendorId,
                                 tbl.VendorPrice,
                                 tbl.Price,
                                 tbl.Margin,
                                 tbl.POAssignTo,
                                 tbl.POAssignBy,
                                 tbl.POSourcedBy,
                                 tbl.POGenerateBy,
                                 tbl.POApprovedBy,
                                 tbl.LMRemarks
                             }
                        ).OrderByDescending(o => o.PONumber).GroupBy(g => new
                        {
                            g.POADate,
                            g.VPONumber,
                            g.POId,
                            g.CustomerName,
                            g.VendorId,
                            g.VendorPrice,
                            g.Price,
                            g.Margin,
                            g.LMRemarks
                        }).Select(g => new PurchaseOrdersModel
                        {
                            PONumber = string.Join(",", g.Select(d => d.PONumber).Distinct()),
                            POADate = g.Key.POADate.ToString(dpDateFormat),
                            OrderDate = string.Join(",", g.Select(d => d.OrderDate.ToString(dpDateFormat)).Distinct()),
                            VPONumber = g.Key.VPONumber,
                            POId = g.Key.POId,
                            CustomerName = g.Key.CustomerName,
                            VendorId = g.Key.VendorId,
                            VendorPrice = g.Key.VendorPrice,
                            Price = g.Key.Price,
                            Margin = g.Key.Margin,
                            POAssignTo = string.Join(",", g.Select(d => d.POAssignTo).Distinct()),
                            POAssignBy = string.Join(",", g.Select(d => d.POAssignBy).Distinct()),
                            POSourcedBy = string.Join(",", g.Select(d => d.POSourcedBy).Distinct()),
                            POGenerateBy = string.Join(",", g.Select(d => d.POGenerateBy).Distinct()),
                            POApprovedBy = string.Join(",", g.Select(d => d.POApprovedBy).Distinct()),
                            LMRemarks = g.Key.LMRemarks
                        }).ToList();
                return query;
            }
        }
#endif

        /// <summary>
        /// Lists orders with status "G", filtered on the order's OrderDate rather than a date on
        /// the generate record. A plain "User" sees only orders assigned to their own session id.
        /// </summary>
#if OTHER_VERSION // another version of this action; see README
        public List<PurchaseOrdersModel> GetPOGenerate(string poid, string strdate, string enddate)
        {
            DateTime sdt, dt;
            using (var db = new Numen_VendorEntities())
            {
                // Both session values must already be set; a missing key makes ToString throw
                // before any query runs.
                String emptype = Session["emptype"].ToString();

                string id = Session["Sid"].ToString();
                if (strdate == "" && enddate == "")
                {
                    sdt = Convert.ToDateTime("2000-01-01").Date;
                    dt = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd")).Date;
                }
                else
                {
                    // An empty start is replaced in strdate too, so an end date given alone still
                    // filters from the fixed earliest date through that end date.
                    if (strdate == "")
                    {
                        strdate = "2000-01-01";
                        sdt = Convert.ToDateTime("2000-01-01").Date;
                        dt = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd")).Date;
                    }
                    else
                    {
                        sdt = Convert.ToDateTime(strdate).Date;
                        dt = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd")).Date;
                    }
                    // With a start date but no end date, enddate is set to today and the order-date
                    // range runs from the start date through today.
                    if (enddate == "")
                    {
                        enddate = System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        dt = Convert.ToDateTime(enddate).Date;
                    }

                }
                // The joins to customer, vendor and the assigned-to profile are inner joins, so a
                // row without a match in any of them is dropped; the other profile joins are left
                // joins and never drop a row.
                var query = (from tbl in db.POGenerate.AsEnumerable()
                             join po in db.PurOrd on tbl.PONumber equals po.PONumber
                             join cust in db.tbl_customer_master on tbl.BillTo equals cust.obdavik_Customer
                             join ven in db.VendorInfo on tbl.VendorId equals ven.VendCode
                             join ep in db.UserProfile on tbl.POAssignTo equals ep.UserProfileId
                             join ab in db.UserProfile on tbl.POAssignBy equals ab.UserProfileId into leftjoin1
                             from y in leftjoin1.DefaultIfEmpty()
                             join wb in db.UserProfile on tbl.POSourcedBy equals wb.UserProfileId into leftjoin2
                             from x in leftjoin2.DefaultIfEmpty()
                             join cb in db.UserProfile on tbl.POGenerateBy equals cb.UserProfileId into leftjoin3
                             from z in leftjoin3.DefaultIfEmpty()
                             where tbl.POId == (poid == "" ? tbl.POId : poid) ||
                             po.PONumber == (poid == "" ? po.PONumber : poid)
                             where (strdate != "" && enddate != "") ? po.OrderDate.Date >= sdt.Date && po.OrderDate.Date <= dt.Date : po.OrderDate.Date == po.OrderDate.Date
                             where tbl.Status == "G"
                             where po.POAssignTo == (emptype == "User" ? id : po.POAssignTo)
                             
                             select new
                             {
                                 // Rows that agree on every key field become one entry, with PO
                                 // numbers, order dates and staff ids joined by commas and
                                 // de-duplicated. Because the sort runs first, groups appear by
                                 // their highest PONumber.
                                 tbl.PONumber,
                                 tbl.POGDate,
                                 po.OrderDate,
                                 tbl.VPONumber,
                                 tbl.POId,
                                 tbl.CustomerName,
                                 tbl.VendorId,
                                 tbl.VendorPrice,
                                 tbl.Price,
                                 tbl.Margin,
                                 tbl.POAssignTo,
                                 tbl.POAssignBy,
                                 tbl.POSourcedBy,
                                 tbl.POGenerateBy,
                                 tbl.LMRemarks
                             }
                        ).OrderByDescending(o => o.PONumber).GroupBy(g => new
                        {
                            g.POGDate,
                            g.VPONumber,
                            g.POId,
                            g.CustomerName,
                            g.VendorId,
                            g.VendorPrice,
                            g.Price,
                            g.Margin,
                            g.LMRemarks
                        }).Select(g => new PurchaseOrdersModel
                        {
                            PONumber = string.Join(",", g.Select(d => d.PONumber).Distinct()),
                            POGDate = g.Key.POGDate.ToString(dpDateFormat),
                            OrderDate = string.Join(",", g.Select(d => d.OrderDate.ToString(dpDateFormat)).Distinct()),
                            VPONumber = g.Key.VPONumber,
                            POId = g.Key.POId,
                            CustomerName = g.Key.CustomerName,
                            VendorId = g.Key.VendorId,
                            VendorPrice = g.Key.VendorPrice,
                            Price = g.Key.Price,
                            Margin = g.Key.Margin,
                            POAssignTo = string.Join(",", g.Select(d => d.POAssignTo).Distinct()),
                            POAssignBy = string.Join(",", g.Select(d => d.POAssignBy).Distinct()),
                            POSourcedBy = string.Join(",", g.Select(d => d.POSourcedBy).Distinct()),
                            POGenerateBy = string.Join(",", g.Select(d => d.POGenerateBy).Distinct()),
                            LMRemarks = g.Key.LMRemarks
                        }).ToList();
                return query;
            }
        }
#endif


    }
}

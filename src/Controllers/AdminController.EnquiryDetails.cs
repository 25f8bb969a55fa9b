/*
 * Loads the login record for an employee id and, based on its employee_type_id, runs one of three
 * similar in-memory query pipelines over purchase-order data. Each pipeline builds rows with
 * vendor PO, customer, vendor, assignee, price and margin. It then left-joins payment-request
 * records by VPONumber and filters both sides by status codes. The resulting list becomes the
 * view's model. Type "17" and type "18" each have their own pipeline, and every other type uses
 * the first one.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.UI;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using System.Net.Mime;
using iTextSharp.text;
using iTextSharp.text.pdf;


namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : System.Web.Mvc.Controller
    {
        /// <summary>
        /// The id is used twice: it is matched against tbl_login.emp_id, and in the first two
        /// branches its string form is matched against UserProfiles.Id to keep only orders assigned
        /// to that user.
        /// </summary>
        public ActionResult EDetails(int id)
        {
            // The context is created here and shared by every query in the chosen branch.
            shri_zalrivoEntities2 dbEntity = new shri_zalrivoEntities2();
            // A tbl_login row must exist for id, because the type checks below read
            // employee_type_id from this result with no null check.
            var user_details = dbEntity.tbl_login.Where(m => m.emp_id == id).FirstOrDefault();

            // Covers every employee type except "17" and "18", so those two values are handled
            // only by the later branches.
            if (user_details.employee_type_id != "17" && user_details.employee_type_id != "18")
            {
                // POGenerates is materialised with ToList first, so every later Join enumerates
                // the other DbSets in memory rather than in one SQL query. The inner query pairs
                // POGenerates with PurchaseRequestToVendors on POPId and groups by VPONumber and
                // NetAmount. Each POGenerate row is then joined to that aggregate by VPONumber,
                // then to its PurOrd, customer, vendor and assignee, and limited to orders
                // assigned to id.
                var tbls = dbEntity.POGenerates.ToList()
                           .Join((from pr in (from pg in dbEntity.POGenerates
                                              join tbl in dbEntity.PurchaseRequestToVendors
                                              on pg.POPId equals tbl.POPId
                                              select new { pg.POId, tbl.VPONumber, pg.SelPrice, pg.VendorPrice, pg.NetAmount }).ToList()
                                  group pr by new { pr.VPONumber, pr.NetAmount } into g
                                  select new
                                  {
                                      // POIds are concatenated without de-duplication, and prices
                                      // are summed per joined row. For example, POId 5 matched to
                                      // two vendor-request rows with SelPrice 100 gives POId "5,5"
                                      // and SelPrice 200.
                                      POId = string.Join(",", g.Select(d => d.POId)),
                                      VPONumber = g.Key.VPONumber,
                                      SelPrice = g.Sum(d => d.SelPrice),
                                      VendorPrice = g.Sum(d => d.VendorPrice),
                                      NetAmount = g.Key.NetAmount,
                                  }),
                                  tbl => tbl.VPONumber, pg => pg.VPONumber, (tbl, pg) => new { tbl, pg })
                           .Join(dbEntity.PurOrds, c => c.tbl.POPId, po => po.POPId, (c, po) => new { c, po })
                           .Join(dbEntity.tbl_customer_master, c => c.po.CustomerId, cst => cst.customer_id, (c, cst) => new { c, cst })
                           .Join(dbEntity.VendorInfoes, c => c.c.c.tbl.VendorId, ven => ven.Id, (c, ven) => new { c, ven })
                           .Join(dbEntity.UserProfiles, c => c.c.c.po.POAssignTo, poasn => poasn.Id, (c, poasn) => new { c, poasn })
                           .Where(m => m.poasn.Id == id.ToString())
                           .OrderByDescending(m => m.c.c.c.po.OrderDate)
                           .ToList()
                .GroupBy(m => new
                {
                    m.c.c.c.po.OrderDate,
                    m.c.c.cst.name,
                    m.c.c.c.c.pg.POId,
                    m.c.ven.CompanyName,
                    m.c.c.c.c.pg.VPONumber,
                    m.c.c.c.po.PONumber,
                    m.c.c.c.c.pg.VendorPrice,
                    m.c.c.c.c.pg.NetAmount,
                    m.c.c.c.c.pg.SelPrice,
                    POAsnTo = m.poasn.Name,
                    m.c.c.c.c.tbl.LMRemarks,
                    m.c.c.c.c.tbl.Status,
                }, m => m.c.c.c.po)
                .Select(g => new
                {
                    PONumber = g.Key.PONumber,
                    OrderDate = g.Key.OrderDate,
                    VPONumber = g.Key.VPONumber,
                    POId = g.Key.POId,
                    CustomerName = g.Key.name,
                    VendorId = g.Key.CompanyName,
                    VendorPrice = (Math.Round(g.Key.NetAmount, 2)),
                    Price = (Math.Round(g.Key.SelPrice, 2)),
                    Margin = (Math.Round(((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice), 2)),
                    POAssignTo = g.Key.POAsnTo,
                    LMRemarks = g.Key.LMRemarks,
                    Status = g.Key.Status,
                }).ToList();

                // This is a left join, so a VPONumber with no payment request still yields one row
                // with pp null. When payment rows exist, the payment's own Status decides and only
                // "RP" passes. Otherwise the PO row's Status must be "RP". A VPONumber with
                // several "RP" payment rows produces one output row per payment.
                var vpno = (from tbl in tbls
                           join pi in dbEntity.PORequestPayments
                           on tbl.VPONumber equals pi.VPONumber
                           into pipg
                           from pp in pipg.DefaultIfEmpty()
                            where pp != null ? pp.Status == "RP" : tbl.Status == "RP"
                            select new
                            {
                                // Rows without a payment request get empty strings and a 1 January
                                // 1900 date instead of nulls. Because day and month are both 01,
                                // the parse gives the same date under either day/month culture
                                // order. The GroupBy above uses a key of every displayed field, so
                                // identical joined rows are already collapsed to one. Margin was
                                // computed as (SelPrice − NetAmount) × 100 / SelPrice rounded to 2
                                // places, for example (150 − 120) × 100 / 150 = 20.00, and needs a
                                // non-zero SelPrice.
                                CustomerName = tbl.CustomerName,
                                POId = tbl.POId,
                                VendorId = tbl.VendorId,
                                VPONumber = tbl.VPONumber,
                                Margin = tbl.Margin,
                                VendorPrice = tbl.VendorPrice,
                                Price = tbl.Price,
                                LMRemarks = tbl.LMRemarks,
                                PmntReqNo = pp == null ? "" : pp.PmntReqNo,
                                PReqDate = pp == null ?  Convert.ToDateTime("01/01/1900"): pp.SysCreated ,
                                PORRemarks = pp == null ? "" : pp.Remark,
                                PIUpload = pp == null ? "" : pp.PIUpload
                            })
                         .ToList();

                // In this branch the model is a list of anonymous objects, unlike the
                // TotalSListModel lists passed by the other two branches.
                return View(vpno);

            }
            // Same join chain as the first branch, but with two-stage price aggregation, PADate in
            // the grouping key, and ordering by PADate and then OrderDate.
            if (user_details.employee_type_id == "17")
            {
                var tbls = dbEntity.POGenerates.ToList()
                              .Join((from pr in (from pg in dbEntity.POGenerates
                                                 join tbl in dbEntity.PurchaseRequestToVendors
                                                 on pg.POPId equals tbl.POPId
                                                 select new { pg.POId, tbl.VPONumber, pg.SelPrice, pg.VendorPrice, pg.NetAmount }).ToList()
                                     group pr by new { pr.POId, pr.VPONumber, pr.NetAmount } into g
                                     select new
                                     {
                                         // The first grouping stage merges rows that share POId,
                                         // VPONumber and NetAmount. Each POId therefore appears
                                         // once in the comma list built next, though its prices
                                         // are still summed over every matched vendor-request row.
                                         POId = g.Key.POId,
                                         VPONumber = g.Key.VPONumber,
                                         SelPrice = g.Sum(d => d.SelPrice),
                                         VendorPrice = g.Sum(d => d.VendorPrice),
                                         NetAmount = g.Key.NetAmount,
                                     }
                                     into pr
                                     group pr by new { pr.VPONumber, pr.NetAmount } into g
                                     select new
                                     {
                                         // The second stage groups the per-POId totals by
                                         // VPONumber and NetAmount. For example, POIds 5 and 7
                                         // with SelPrice 100 and 50 become POId "5,7" with
                                         // SelPrice 150.
                                         POId = string.Join(",", g.Select(d => d.POId)),
                                         VPONumber = g.Key.VPONumber,
                                         SelPrice = g.Sum(d => d.SelPrice),
                                         VendorPrice = g.Sum(d => d.VendorPrice),
                                         NetAmount = g.Key.NetAmount,
                                     }),
                                     tbl => tbl.VPONumber, pg => pg.VPONumber, (tbl, pg) => new { tbl, pg })
                              .Join(dbEntity.PurOrds, c => c.tbl.POPId, po => po.POPId, (c, po) => new { c, po })
                              .Join(dbEntity.tbl_customer_master, c => c.po.CustomerId, cst => cst.customer_id, (c, cst) => new { c, cst })
                              .Join(dbEntity.VendorInfoes, c => c.c.c.tbl.VendorId, ven => ven.Id, (c, ven) => new { c, ven })
                              .Join(dbEntity.UserProfiles, c => c.c.c.po.POAssignTo, poasn => poasn.Id, (c, poasn) => new { c, poasn })
                              .Where(m => m.poasn.Id == id.ToString())
                              .OrderByDescending(m => m.c.c.c.c.tbl.PADate)
                              .ThenByDescending(m => m.c.c.c.po.OrderDate)
                              .ToList()
                   .GroupBy(m => new
                   {
                       m.c.c.c.po.OrderDate,
                       m.c.c.c.c.tbl.PADate,
                       m.c.c.cst.name,
                       m.c.c.c.c.pg.POId,
                       m.c.ven.CompanyName,
                       m.c.c.c.c.tbl.VPONumber,
                       m.c.c.c.po.PONumber,
                       m.c.c.c.c.pg.VendorPrice,
                       m.c.c.c.c.pg.NetAmount,
                       m.c.c.c.c.pg.SelPrice,
                       m.c.c.c.c.tbl.Status,
                       POAsnTo = m.poasn.Name,
                       m.c.c.c.c.tbl.LMRemarks,
                   }, m => m.c.c.c.po)
                   .Select(g => new
                   {
                       PONumber = g.Key.PONumber,
                       PADate = g.Key.PADate,
                       OrderDate = g.Key.OrderDate,
                       VPONumber = g.Key.VPONumber,
                       POId = g.Key.POId,
                       CustomerName = g.Key.name,
                       VendorName = g.Key.CompanyName,
                       VendorPrice = (Math.Round(g.Key.NetAmount, 2)),
                       Price = (Math.Round(g.Key.SelPrice, 2)),
                       Margin = (Math.Round(((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice), 2)),
                       Status = g.Key.Status,
                       POAssignTo = g.Key.POAsnTo,
                       LMRemarks = g.Key.LMRemarks,
                   }).ToList();

                // The test pp?.Status == null is true both when no payment request exists and when
                // one exists with a null Status. In that case the PO row's Status must be one of
                // eight codes. Otherwise the payment Status must be "RPA", "PPP" or "PPC". For
                // example, a PO with Status "MR" and no payment row is kept, while one whose
                // payment Status is "RP" is dropped.
                var vpno = (from tbl in tbls
                            join pi in dbEntity.PORequestPayments
                            on tbl.VPONumber equals pi.VPONumber
                            into pipg
                            from pp in pipg.DefaultIfEmpty()
                            where pp?.Status == null
                            ? (tbl.Status == "RPC" || tbl.Status == "RPP" || tbl.Status == "RPA" || tbl.Status == "PPP" || tbl.Status == "PPC" || tbl.Status == "MR" || tbl.Status == "MRC" || tbl.Status == "MRP")
                            : (pp.Status == "RPA" || pp.Status == "PPP" || pp.Status == "PPC")
                            select new TotalSListModel
                            {
                                // PONumber, OrderDate and POAssignTo are not copied here, so they
                                // keep their TotalSListModel defaults in this branch's view model.
                                PADate = tbl.PADate,
                                CustomerName = tbl.CustomerName,
                                POId = tbl.POId,
                                VendorName = tbl.VendorName,
                                VPONumber = tbl.VPONumber,    
                                VendorPrice = tbl.VendorPrice,
                                Price = tbl.Price,
                                Margin = tbl.Margin,
                                LMRemarks = tbl.LMRemarks,
                                PmntReqNo = pp == null ? "" : pp.PmntReqNo,
                                PReqDate = pp == null ?  Convert.ToDateTime("01/01/1900"): pp.SysCreated ,
                                PORRemarks = pp == null ? "" : pp.Remark,
                                PIUpload = pp == null ? "" : pp.PIUpload,
                                Status = tbl.Status,
                            })
                         .ToList();
                return View(vpno);
            }
            // Type "18" sees orders for every assignee, because this pipeline has no Where on
            // UserProfiles.Id. The inner join to UserProfiles still drops orders whose POAssignTo
            // matches no profile.
            if(user_details.employee_type_id == "18")
            {
                // The aggregation matches the type "17" pipeline, but rows are ordered by PADate
                // only. An intermediate Select flattens the joined fields before grouping. The
                // credit_terms and po values it carries are not part of the grouping key.
                var tbls = dbEntity.POGenerates.ToList()
           .Join((from pr in (from pg in dbEntity.POGenerates
                              join tbl in dbEntity.PurchaseRequestToVendors
                              on pg.POPId equals tbl.POPId
                              select new { pg.POId, tbl.VPONumber, pg.SelPrice, pg.VendorPrice, pg.NetAmount }).ToList()
                  group pr by new { pr.POId, pr.VPONumber, pr.NetAmount } into g
                  select new
                  {
                      POId = g.Key.POId,
                      VPONumber = g.Key.VPONumber,
                      SelPrice = g.Sum(d => d.SelPrice),
                      VendorPrice = g.Sum(d => d.VendorPrice),
                      NetAmount = g.Key.NetAmount,
                  }
                  into pr
                  group pr by new { pr.VPONumber, pr.NetAmount } into g
                  select new
                  {
                      POId = string.Join(",", g.Select(d => d.POId)),
                      VPONumber = g.Key.VPONumber,
                      SelPrice = g.Sum(d => d.SelPrice),
                      VendorPrice = g.Sum(d => d.VendorPrice),
                      NetAmount = g.Key.NetAmount,
                  }),
                  tbl => tbl.VPONumber, pg => pg.VPONumber, (tbl, pg) => new { tbl, pg })
           .Join(dbEntity.PurOrds, c => c.tbl.POPId, po => po.POPId, (c, po) => new { c, po })
           .Join(dbEntity.tbl_customer_master, c => c.po.CustomerId, cst => cst.customer_id, (c, cst) => new { c, cst })
           .Join(dbEntity.VendorInfoes, c => c.c.c.tbl.VendorId, ven => ven.Id, (c, ven) => new { c, ven })
           .Join(dbEntity.UserProfiles, c => c.c.c.po.POAssignTo, poasn => poasn.Id, (c, poasn) => new { c, poasn })
           .OrderByDescending(m => m.c.c.c.c.tbl.PADate)
           .ToList()
               .Select(m => new
               {
                   m.c.c.c.po.OrderDate,
                   m.c.c.c.c.tbl.PADate,
                   m.c.c.cst.name,
                   m.c.c.c.c.pg.POId,
                   m.c.ven.CompanyName,
                   m.c.c.c.c.tbl.VPONumber,
                   m.c.c.c.po.PONumber,
                   m.c.c.c.c.pg.VendorPrice,
                   m.c.c.c.c.pg.NetAmount,
                   m.c.c.c.c.pg.SelPrice,
                   m.c.c.c.c.tbl.Status,
                   m.poasn.Name,
                   m.c.c.c.c.tbl.LMRemarks,
                   m.c.c.cst.credit_terms,
                   m.c.c.c.po,
               })
                .GroupBy(tbl => new { tbl.PADate, tbl.OrderDate, tbl.name, tbl.CompanyName, tbl.NetAmount, tbl.SelPrice, tbl.VPONumber, tbl.PONumber, tbl.Status, tbl.POId, tbl.VendorPrice, tbl.LMRemarks, tbl.Name })
                .Select(g => new TotalSListModel
                {
                    PONumber = g.Key.PONumber,
                    PADate = g.Key.PADate,
                    OrderDate = g.Key.OrderDate,
                    VPONumber = g.Key.VPONumber,
                    POId = g.Key.POId,
                    CustomerName = g.Key.name,
                    VendorName = g.Key.CompanyName,
                    VendorPrice = (Math.Round(g.Key.NetAmount, 2)),
                    Price = (Math.Round(g.Key.SelPrice, 2)),
                    Margin = (Math.Round(((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice), 2)),
                    Status = g.Key.Status,
                    POAssignTo = g.Key.Name,
                    LMRemarks = g.Key.LMRemarks,
                }).ToList();
                // The condition pp != null makes this an inner join in effect, so only POs with a
                // payment request whose Status is "RP", "RPC", "PPA", "PPP" or "PPC" appear. There
                // is one row per matching payment.
                var vpno = (from tbl in tbls
                            join pi in dbEntity.PORequestPayments
                            on tbl.VPONumber equals pi.VPONumber
                            into pipg
                            from pp in pipg.DefaultIfEmpty()
                            where pp != null && ((pp.Status == "RP" || pp.Status == "RPC") || (pp.Status == "PPA" || pp.Status == "PPP" || pp.Status == "PPC"))
                            select new TotalSListModel
                            {
                                // Only PmntReqNo is taken from the payment row. PReqDate,
                                // PORRemarks and PIUpload keep their defaults, unlike in the other
                                // two branches.
                                PADate = tbl.PADate,
                                CustomerName = tbl.CustomerName,
                                POId = tbl.POId,
                                VendorName = tbl.VendorName,
                                VPONumber = tbl.VPONumber,  
                                VendorPrice = tbl.VendorPrice,
                                Price = tbl.Price,
                                Margin = tbl.Margin,
                                LMRemarks = tbl.LMRemarks,
                                Status = tbl.Status,
                                PmntReqNo = pp.PmntReqNo,
                                POAssignTo = tbl.POAssignTo,
                            })
               .ToList();

                // Returns the payment-filtered list, which carries POAssignTo because this branch
                // spans all assignees.
                return View(vpno);
            }
            return View();
        }

    }

}

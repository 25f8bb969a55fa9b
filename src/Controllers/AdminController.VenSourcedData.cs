/*
 * Builds the vendor-sourced list for the current user and returns it on the given model. Optional
 * start and end dates are parsed, then vendor-source rows are joined in memory with enquiries,
 * vendor info and the assigned user. Rows sharing a VSNo, vendor, assignee and creation time are
 * merged into one line whose enquiry ids are comma-joined, and each line gets a count of vendor
 * mail rows for its VSNo. A status of "0" shows status "C" records capped at 1000 joined rows,
 * while any other status is matched exactly.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Data.Entity;
using System.Globalization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web;
using System.Data.SqlClient;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Sets model.UserProfileModels and model.VenSourceModelList and returns the same instance;
        /// only an empty enqid turns off the VSNo filter.
        /// </summary>
        private VenSourcedViewModel BindVenSourcedViewModel(VenSourcedViewModel model,string enqid, string strdate, string enddate, string sts) // for get record data for VenSourced
        {
            try
            {
                    // Both dates stay at DateTime.MinValue when their string is blank; the date
                    // filter below uses them only when strdate and enddate are both non-empty.
                    DateTime sdt, dt;
                    sdt = dt = new DateTime();
                    if (!string.IsNullOrWhiteSpace(strdate))
                    {
                        // ParseExact throws when the text does not match dpDateFormat; the catch
                        // block rewraps that error.
                        sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                    }
                    if (!string.IsNullOrWhiteSpace(enddate))
                    {
                        dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                    }

                    // An EmpType of "User" limits rows to enquiries assigned to this profile's Id;
                    // any other type sees enquiries for every assignee.
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    var emptype = model.UserProfileModels.EmpType;
                    var id = model.UserProfileModels.Id;

                    if (sts != "0")
                    {
                        // Each ToList loads a whole table, so the joins and filters run in memory.
                        // Inner joins drop any source row without a matching enquiry, vendor or
                        // assignee. Dates are compared by day, so a range ending on the 5th still
                        // includes a row created on the 5th at 23:59.
                        var venSourceModel = from tbl in context.VenSources.ToList()
                                             join enq in context.Enquiries.ToList() on
                                             tbl.EnqPId equals enq.EnqPId
                                             join ven in context.VendorInfos.ToList() on tbl.Vendor equals ven.Id
                                             join enqasn in context.UserProfiles.ToList() on enq.EnqAssignTo equals enqasn.Id
                                             where tbl.VSNo == (enqid == "" ? tbl.VSNo : enqid) &&
                                             (strdate != "" && enddate != "" ? tbl.SysCreated.Date >= sdt.Date && tbl.SysCreated.Date <= dt.Date : tbl.SysCreated.Date == tbl.SysCreated.Date) &&
           (sts != "0" ? tbl.Status == sts : tbl.Status == tbl.Status) && enq.EnqAssignTo == (emptype == "User" ? id : enq.EnqAssignTo)
                                             orderby tbl.SysCreated descending, tbl.VSNo
                                             select new { tbl.Id, tbl.VSNo, Vendor = ven.CompanyName, EnqAssignTo = enqasn.Name, enq.EnqPId, SourcedDate = tbl.SysCreated };

                        // The mail count per VSNo is grouped by the database; only the pairs of
                        // VSNo and count are loaded.
                        var emailCount = context.VendorMailCounts.GroupBy(tbl => new { tbl.VSNo }).Select(k => new { CVSNo = k.Key.VSNo, VCount = k.Count() }).ToList();

                        // For example, two rows with VSNo V1, the same vendor, the same assignee
                        // and the same SysCreated but enquiries E1 and E2 become one line with
                        // EnqPId "E1, E2". The key uses the full timestamp, so rows created at
                        // different times stay separate.
                        var venSourceModelData = venSourceModel.ToList().GroupBy(tbl => new { tbl.VSNo, tbl.Vendor, tbl.EnqAssignTo, tbl.SourcedDate }).Select(k => new { VSNo = k.Key.VSNo, Vendor = k.Key.Vendor, EnqAssignTo = k.Key.EnqAssignTo, EnqPId = String.Join(", ", k.Select(d => d.EnqPId)), SourcedDate = k.Key.SourcedDate }).OrderByDescending(tbl => tbl.SourcedDate).ThenBy(tbl => tbl.VSNo).ToList();


                        // A left join keeps lines with no mail rows, and those lines show
                        // EmailSend "0".
                        var data = from tbl in venSourceModelData
                                   join vmc in emailCount on tbl.VSNo equals vmc.CVSNo into tblvmc
                                   from tbvm in tblvmc.DefaultIfEmpty()
                                   select new VenSourceModel
                                   {
                                       VSNo = tbl.VSNo,
                                       EmailSend = tbvm == null ? "0" : tbvm.VCount.ToString(),
                                       Vendor = tbl.Vendor,
                                       EnqAssignTo = tbl.EnqAssignTo,
                                       EnqPId = tbl.EnqPId,
                                       SourcedDate = tbl.SourcedDate.ToString(dpDateFormat),
                                   };
                        model.VenSourceModelList = data.ToList();
                    }
                    else
                    {
                        // Take(1000) caps joined rows before grouping, so the merged list can hold
                        // fewer than 1000 lines.
                        var venSourceModel = (from tbl in context.VenSources.ToList()
                                             join enq in context.Enquiries.ToList() on
                                             tbl.EnqPId equals enq.EnqPId
                                             join ven in context.VendorInfos.ToList() on tbl.Vendor equals ven.Id
                                             join enqasn in context.UserProfiles.ToList() on enq.EnqAssignTo equals enqasn.Id
                                             where tbl.VSNo == (enqid == "" ? tbl.VSNo : enqid) &&
                                             (strdate != "" && enddate != "" ? tbl.SysCreated.Date >= sdt.Date && tbl.SysCreated.Date <= dt.Date : tbl.SysCreated.Date == tbl.SysCreated.Date) &&
           tbl.Status == "C" && enq.EnqAssignTo == (emptype == "User" ? id : enq.EnqAssignTo)
                                             orderby tbl.SysCreated descending, tbl.VSNo
                                             select new { tbl.Id, tbl.VSNo, Vendor = ven.CompanyName, EnqAssignTo = enqasn.Name, enq.EnqPId, SourcedDate = tbl.SysCreated }).Take(1000);

                        var venSourceModelData = venSourceModel.GroupBy(tbl => new { tbl.VSNo, tbl.Vendor, tbl.EnqAssignTo, tbl.SourcedDate }).Select(k => new { VSNo = k.Key.VSNo, Vendor = k.Key.Vendor, EnqAssignTo = k.Key.EnqAssignTo, EnqPId = String.Join(", ", k.Select(d => d.EnqPId)), SourcedDate = k.Key.SourcedDate }).OrderByDescending(tbl => tbl.SourcedDate).ThenBy(tbl => tbl.VSNo).ToList();

                        var emailCount = context.VendorMailCounts.GroupBy(tbl => new { tbl.VSNo }).Select(k => new { CVSNo = k.Key.VSNo, VCount = k.Count() }).ToList();

                        var data = from tbl in venSourceModelData
                                   join vmc in emailCount on tbl.VSNo equals vmc.CVSNo into tblvmc
                                   from tbvm in tblvmc.DefaultIfEmpty()
                                   select new VenSourceModel
                                   {
                                       VSNo = tbl.VSNo,
                                       EmailSend = tbvm == null ? "0" : tbvm.VCount.ToString(),
                                       Vendor = tbl.Vendor,
                                       EnqAssignTo = tbl.EnqAssignTo,
                                       EnqPId = tbl.EnqPId,
                                       SourcedDate = tbl.SourcedDate.ToString(dpDateFormat),
                                   };
                        model.VenSourceModelList = data.ToList();
                    }


                    return model;
            }
            catch (Exception ex)
            {
                // Packs the error text and the action, controller and method names, joined by
                // "@~@", into the new exception's message, and keeps the original as its inner
                // exception.
                var param = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodInfo.GetCurrentMethod().Name;
                throw new Exception(param, ex);
            }
        }
    }
}

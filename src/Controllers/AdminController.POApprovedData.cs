/*
 * Builds the list of purchase orders shown on the approved-PO screen, narrowed by an optional PO
 * id or number, an optional date range, the caller's employee type and a row cap. It prices each
 * generated PO line with discount and GST, then combines the lines that share a vendor PO number
 * and net amount. It joins these with customers, vendors and the people assigned to each order.
 * Lines are flattened into one display row per vendor PO, where several PO numbers, dates or names
 * are joined with commas. Any failure is rethrown with the controller, action and method names
 * attached.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Globalization;
using System.Linq;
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

		private POApproveViewModel BindPOApprovedViewModel(POApproveViewModel model, string poid, string strdate, string enddate, string sts)
		{
			try
			{
				// When a date string is blank its variable keeps DateTime's default value; the
				// range filter below reads both values only when both strings are non-empty.
				DateTime sdt = new DateTime(), dt = new DateTime();
				if (!string.IsNullOrWhiteSpace(strdate))
				{
					sdt = DateTime.ParseExact(strdate, @dpDateFormat, CultureInfo.InvariantCulture);
				}
				if (!string.IsNullOrWhiteSpace(enddate))
			{
				dt = DateTime.ParseExact(enddate, @dpDateFormat, CultureInfo.InvariantCulture);
			}
				model.UserProfileModels = GetUserProfileModels(cUserId);
				// An employee type of "User" limits the result to orders assigned to this
				// profile's Id; any other type sees every order.
				string emptype = model.UserProfileModels.EmpType;
				string id = model.UserProfileModels.Id;

				// Statuses I, A, S and G are excluded here, and again on the order itself further
				// down. SelPrice is the discounted price times quantity plus GST as a percent; for
				// example, price 100, discount 10, quantity 2 and GST 10 give 180 + 18 = 198.
				var pgsData =
					(from tbl in context.POGenerates
					 join po in context.PurOrds on tbl.POPId equals po.POPId
					 where tbl.Status != "I" && tbl.Status != "A" && tbl.Status != "S" && tbl.Status != "G"
					 select new
					 {
						 tbl.POId,
						 tbl.VPONumber,
						 tbl.VendorId,
						 SelPrice = (tbl.Price - po.Discount) * tbl.Quantity + (tbl.Price - po.Discount) * tbl.Quantity * tbl.GST / 100,
						 tbl.NetAmount,
						 VendorPrice = tbl.VendorPrice + tbl.VendorPrice * tbl.GST / 100,
						 tbl.Status
					 }).ToList();

				// The first grouping sums the line prices per POId. The second merges the POIds
				// that share a vendor PO number and net amount into one row, so P1 and P2 become
				// "P1,P2" with their prices added.
				var pgs = pgsData.GroupBy(p1 => new { p1.POId, p1.VPONumber, p1.NetAmount }).Select(g => new { POId = g.Key.POId, VPONumber = g.Key.VPONumber, SelPrice = g.Sum(d => d.SelPrice), VendorPrice = g.Sum(d => d.VendorPrice), NetAmount = g.Key.NetAmount }).ToList();
				var pgsBind = pgs.GroupBy(p1 => new { p1.VPONumber, p1.NetAmount }).Select(g => new { POId = string.Join(",", g.Select(d => d.POId)), VPONumber = g.Key.VPONumber, SelPrice = g.Sum(d => d.SelPrice), VendorPrice = g.Sum(d => d.VendorPrice), NetAmount = g.Key.NetAmount }).ToList();

				// Every table is loaded with ToList, so the joins run in memory, including the
				// join with the in-memory pgsBind list and the customer table from the second
				// context. The assignee join is inner, so an order without a matching assignee
				// drops out. The assigned-by, sourced-by, generated-by and approved-by joins are
				// outer joins that fall back to "".
				var temp =
					(from tbl in context.POGenerates.ToList()
					 join pg in pgsBind on new { tbl.VPONumber, tbl.NetAmount } equals new { pg.VPONumber, pg.NetAmount }
					 join po in context.PurOrds.ToList() on tbl.POPId equals po.POPId
					 join cst in maincontext.tbl_customer_master.ToList() on po.CustomerId equals cst.customer_id
					 join ven in context.VendorInfos.ToList() on tbl.VendorId equals ven.Id
					 join poasn in context.UserProfiles.ToList() on po.POAssignTo equals poasn.Id
					 join poasnby in context.UserProfiles.ToList() on po.POAssignBy equals poasnby.Id into tpb
					 from tbpasb in tpb.DefaultIfEmpty()
					 join posrcby in context.UserProfiles.ToList() on po.POSourcedBy equals posrcby.Id into tsrc
					 from tbtsrcb in tsrc.DefaultIfEmpty()
					 join pogenby in context.UserProfiles.ToList() on po.POGenerateBy equals pogenby.Id into tgen
					 from tbtgen in tgen.DefaultIfEmpty()
					 join poaprby in context.UserProfiles.ToList() on po.POApprovedBy equals poaprby.Id into tapr
					 from tbaprby in tapr.DefaultIfEmpty()
					 where (tbl.POId == (poid == "" ? tbl.POId : poid) || po.PONumber == (poid == "" ? po.PONumber : poid))
						 && ((strdate != "" && enddate != "") ? (tbl.POADate.Date >= sdt.Date && tbl.POADate.Date <= dt.Date) : (tbl.POADate.Date == tbl.POADate.Date))
						 && po.Status != "I" && po.Status != "A" && po.Status != "S" && po.Status != "G"
						 && po.POAssignTo == (emptype == "User" ? id : po.POAssignTo)
					 orderby tbl.POADate descending
					 group po by new
					 {
						 po.OrderDate,
						 tbl.POADate,
						 cst.name,
						 pg.POId,
						 ven.CompanyName,
						 tbl.VPONumber,
						 po.PONumber,
						 pg.VendorPrice,
						 pg.NetAmount,
						 pg.SelPrice,
						 POAsnTo = poasn.Name,
						 POAssignBy = tbpasb != null ? tbpasb.Name : "",
						 POSourcedBy = tbtsrcb != null ? tbtsrcb.Name : "",
						 POGenerateBy = tbtgen != null ? tbtgen.Name : "",
						 POApprovedBy = tbaprby != null ? tbaprby.Name : "",
						 tbl.LMRemarks
					 } into g
					 select new
					 {
						 // VendorPrice in the output holds the rounded NetAmount, and the summed
						 // pg.VendorPrice serves only as a grouping key. Margin is the percent of
						 // SelPrice left after NetAmount, so SelPrice 200 and NetAmount 150 give
						 // 25.
						 PONumber = g.Key.PONumber,
						 POADate = g.Key.POADate,
						 OrderDate = g.Key.OrderDate,
						 VPONumber = g.Key.VPONumber,
						 POId = g.Key.POId,
						 CustomerName = g.Key.name,
						 VendorId = g.Key.CompanyName,
						 VendorPrice = Math.Round(g.Key.NetAmount, 2),
						 Price = Math.Round(g.Key.SelPrice, 2),
						 Margin = Math.Round(((g.Key.SelPrice - g.Key.NetAmount) * 100 / g.Key.SelPrice), 2),
						 POAssignTo = g.Key.POAsnTo,
						 POAssignBy = g.Key.POAssignBy,
						 POSourcedBy = g.Key.POSourcedBy,
						 POGenerateBy = g.Key.POGenerateBy,
						 POApprovedBy = g.Key.POApprovedBy,
						 LMRemarks = g.Key.LMRemarks
					 }).Distinct().ToList();

				// Any sts other than "0" returns every row. "0" returns only the first 100 rows.
				if (sts != "0")
				{
					// Enumerable.GroupBy keeps the order in which each key is first met, so the
					// rows stay newest-first by POADate. In each row, the PO numbers, order dates
					// and names that differ within it are joined with commas.
					model.PurchaseOrdersModelList = temp.OrderByDescending(tbl => tbl.POADate).GroupBy(tbl => new { tbl.POADate, tbl.CustomerName, tbl.POId, tbl.VendorId, tbl.VPONumber, tbl.Margin, tbl.VendorPrice, tbl.Price, tbl.LMRemarks }).Select(m => new PurchaseOrdersModel { PONumber = string.Join(",", m.Select(d => d.PONumber).Distinct()), POADate = m.Key.POADate.ToString(dpDateFormat), OrderDate = string.Join(",", m.Select(d => d.OrderDate.ToString(dpDateFormat)).Distinct()), VPONumber = m.Key.VPONumber, POId = m.Key.POId, CustomerName = m.Key.CustomerName, VendorId = m.Key.VendorId, VendorPrice = m.Key.VendorPrice, Price = m.Key.Price, Margin = m.Key.Margin, POAssignTo = string.Join(",", m.Select(d => d.POAssignTo).Distinct()), POAssignBy = string.Join(",", m.Select(d => d.POAssignBy).Distinct()), POSourcedBy = string.Join(",", m.Select(d => d.POSourcedBy).Distinct()), POGenerateBy = string.Join(",", m.Select(d => d.POGenerateBy).Distinct()), POApprovedBy = string.Join(",", m.Select(d => d.POApprovedBy).Distinct()), LMRemarks=m.Key.LMRemarks }).Distinct().ToList();
				}
				else
				{
					// Because the newest-first order holds after grouping, Take(100) keeps the 100
					// most recent vendor PO rows.
					model.PurchaseOrdersModelList = temp.OrderByDescending(tbl => tbl.POADate).GroupBy(tbl => new { tbl.POADate, tbl.CustomerName, tbl.POId, tbl.VendorId, tbl.VPONumber, tbl.Margin, tbl.VendorPrice, tbl.Price, tbl.LMRemarks }).Select(m => new PurchaseOrdersModel { PONumber = string.Join(",", m.Select(d => d.PONumber).Distinct()), POADate = m.Key.POADate.ToString(dpDateFormat), OrderDate = string.Join(",", m.Select(d => d.OrderDate.ToString(dpDateFormat)).Distinct()), VPONumber = m.Key.VPONumber, POId = m.Key.POId, CustomerName = m.Key.CustomerName, VendorId = m.Key.VendorId, VendorPrice = m.Key.VendorPrice, Price = m.Key.Price, Margin = m.Key.Margin, POAssignTo = string.Join(",", m.Select(d => d.POAssignTo).Distinct()), POAssignBy = string.Join(",", m.Select(d => d.POAssignBy).Distinct()), POSourcedBy = string.Join(",", m.Select(d => d.POSourcedBy).Distinct()), POGenerateBy = string.Join(",", m.Select(d => d.POGenerateBy).Distinct()), POApprovedBy = string.Join(",", m.Select(d => d.POApprovedBy).Distinct()), LMRemarks = m.Key.LMRemarks }).Distinct().Take(100).ToList();
				}
				return model;

			}
			catch (Exception ee)
			{
				// The message, action, controller and method names are joined with "@~@" into the
				// new exception's message, and the original exception is kept as its inner
				// exception.
				string[] Details = { ee.Message, actionType, actionName, controllerName, System.Reflection.MethodBase.GetCurrentMethod().Name };
				throw new Exception(string.Join("@~@", Details), ee);
			}
		}
	}
}

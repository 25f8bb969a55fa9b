/*
 * Serves the admin sales reports built from purchase-order data. Index gates the admin landing
 * page on sign-in. POCount renders a current-month order report as a full view, DateWisePOCount
 * renders a report for a chosen date range as a partial view, and GetPOCount returns order rows as
 * JSON for a grid that posts sort and paging fields. Each report builds one large raw SQL string
 * joining purchase orders with order lines, customers, vendors, profiles, invoices, credit notes
 * and debit notes, reads it through a SqlDataReader, and maps each row into a model, turning NULL
 * aggregates into 0. GetCompanyName and GetTotalSales are static helpers that take their inputs as
 * arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using Vendor_Zenrino.Models;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.AspNet.Identity.EntityFramework;
using System.Security.Claims;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Vendor_Zenrino.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data.Entity;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        // GET: Admin

        public ActionResult Index()
        {
            // Only signed-in users reach the admin view; anonymous requests are sent to the
            // Account controller's Login action instead.
            if (HttpContext.User.Identity.IsAuthenticated)
            {
                try
                {
                    // Builds an Identity user manager over a new ApplicationDbContext and looks up
                    // the current user by id. If creating the manager or the lookup throws, the
                    // catch below sends the user to Logout rather than showing an error page.
                    UserManager<ApplicationUser> userManager = new UserManager<ApplicationUser>(new UserStore<ApplicationUser>(new ApplicationDbContext()));
                    ApplicationUser user = userManager.FindById(User.Identity.GetUserId());

                    // The view is returned with no model, so anything it shows must come from its
                    // own markup or later requests.
                    return View();
                }
                catch (Exception ex)
                {
                    return RedirectToAction("Logout", "Account");
                }

            }
            else
            {
                return RedirectToAction("Login", "Account");
            }
        }

        #region Sales

        /// <summary>
        /// Row model for DateWisePOCount: each instance holds one purchase order together with its
        /// invoice, debit note and credit note totals from the SQL result. That action fills only
        /// part of these properties. The rest keep their type defaults (0, null or
        /// DateTime.MinValue), so views must not expect them to be set.
        /// </summary>
        public class NetSales
        {
            public string CustomerName { get; set; }
            public int NetCount { get; set; }
            public double NetSalesAmount { get; set; }
            public double NetPurchaseAmount { get; set; }
            public double TotalPurchaseAmount { get; set; }
            public double TotalSalesAmount { get; set; }
            public int CreditCount { get; set; }
            public double CreditNoteAmount { get; set; }
            public int DebitCount { get; set; }
            public double DebitNoteAmount { get; set; }
            public int DifferenceCount { get; set; }
            public double DifferenceAmount { get; set; }
            public string PONumber { get; set; }
            /// <summary>
            /// Run id read from the nsRunID column of the report query; Convert.ToInt32 throws if
            /// that column is NULL.
            /// </summary>
            public int nsRunId { get; set; }
            public string Record { get; set; }
            public int CustomerId { get; set; }
            public DateTime OrderDate { get; set; }
            public string GenerateBy { get; set; }
            public string Name { get; set; }
            public int VendorId { get; set; }
            public int TotalQuantity { get; set; }
            public double TotalPrice { get; set; }
            public string VendorName { get; set; }
            /// <summary>
            /// Number of invoice item rows found for the order and customer, or 0 when the invoice
            /// join found none.
            /// </summary>
            public int InvoiceCount { get; set; }
            public double SalesAmount { get; set; }
            public double PurchaseAmount { get; set; }
            /// <summary>
            /// Customer id from the invoice join. It is 0 when the order has no matching invoice,
            /// which also means InvoiceCount and the invoice amounts are 0.
            /// </summary>
            public int Cst { get; set; }
            /// <summary>
            /// Order id from the debit-note join. ToString on a DBNull gives an empty string, so
            /// this is empty when the order has no debit note.
            /// </summary>
            public string cposi { get; set; }
            public double DebitAmount { get; set; }
            public double Difference { get; set; }
            public double TotalPurchasePrice { get; set; }
            public double Margin { get; set; }
            /// <summary>
            /// Sum of CreditNoteAmount and DebitAmount, computed in C# after both have been
            /// defaulted to 0. Example: credit 150 and no debit note gives 150 + 0 = 150.
            /// </summary>
            public double TotalDebitCredit { get; set; }

        }
        /// <summary>
        /// Selects the tbl_divisions row whose id equals v, with v concatenated into the SQL text.
        /// It returns the reader value at index v converted to a string, so v serves both as the
        /// row filter and as the column index.
        /// </summary>
        public static string GetCompanyName(int v)
        {
            vendorEntities context = new vendorEntities();
            ArrayList tempList = new ArrayList();
            string Zallanor = "select * from tbl_divisions where id ='" + v + "'";
            SqlDataReader dr1 = context.ExecuteStoreQuery<SqlDataReader>(Zallanor).FirstOrDefault();
            return dr1[v].ToString();
        }
        /// <summary>
        /// Counts SalesViews rows for the given division whose customer_date falls between
        /// startDate and endDate. Each date is turned into text, cut to its first 11 characters,
        /// trimmed, and compared as a string, with both bounds inclusive through &gt;= 0 and &lt;=
        /// 0. Because the test is textual, the bounds must use the same layout as that prefix or
        /// the range will not match as dates. The single &amp; in the lambda is a logical AND on
        /// the bool results. A new vendorEntities context is created on every call.
        /// </summary>
        public static int GetTotalSales(int Divi, string startDate, string endDate)
        {
            int totalsales = 0;
            vendorEntities db = new vendorEntities();
            totalsales = db.SalesViews.Where(x => x.division == Divi & x.customer_date.ToString().Substring(0, 11).Trim().CompareTo(startDate) >= 0 & x.customer_date.ToString().Substring(0, 11).Trim().CompareTo(endDate) <= 0).Count();
            return totalsales;
        }

        #endregion
        /// <summary>
        /// Produces the JSON payload for the order grid. It first reads the requested sort, then
        /// runs the combined order query and maps each row into a POCount. Next it looks up an
        /// approval status per customer, and finally reports a total taken from a separate count
        /// rather than from the list itself.
        /// </summary>
        private ActionResult GetPOCount()
        {

            var filter = "";
            var temp = "";
            string tempDate = "";
            try
            {
                // The sort fields use the order[0][column] and order[0][dir] form names. The
                // column index picks a property name: for example, column 3 with dir desc gives
                // filter " ORDER BY NetSalesAmount desc". Any index outside 0 to 10 maps to the
                // literal 1. Any exception while reading the form here is swallowed, and the
                // action carries on with whatever filter holds.
                if (Request.Form["order[0][column]"] != null)
                {
                    var col = Request.Form["order[0][column]"];
                    var dir = Request.Form["order[0][dir]"];
                    switch (col)
                    {
                        case "0":
                            temp += "xxxx";
                            break;
                        case "1":
                            temp += "CustomerName";
                            break;
                        case "2":
                            temp += "NetCount";
                            break;
                        case "3":
                            temp += "NetSalesAmount";
                            break;
                        case "4":
                            temp += "TotalSalesAmount";
                            break;
                        case "5":
                            temp += "NetPurchaseAmount";
                            break;
                        case "6":
                            temp += "TotalPurchaseAmount";
                            break;
                        case "7":
                            temp += "CreditCount";
                            break;
                        case "8":
                            temp += "CreditNoteAmount";
                            break;
                        case "9":
                            temp += "DebitCount";
                            break;
                        case "10":
                            temp += "DebitNoteAmount";
                            break;
                        default:
                            temp = "1";
                            break;
                    }
                    filter += " " + "ORDER BY" + " " + temp + " " + dir;

                }
            }
            catch (Exception)
            {
                // Ignore
            }

            var where = "WHERE  year(sentDate) > 2020 ";
            // Requires length to be an integer string, and start as well when length is above 1;
            // otherwise int.Parse throws out of the action. Example: start 20 and length 10 give
            // pageNumber 20 / 10 + 1 = 3. A length of 0 or 1 leaves pageNumber at 0, which also
            // avoids dividing by zero.
            var pageSize = int.Parse(Request.Form["length"]);
            var pageNumber = 0;
            if (pageSize > 1)
                pageNumber = int.Parse(Request.Form["start"]) / pageSize + 1;

            List<POCount> salesanalysis = new List<POCount>();
            var context = new vendorEntities();
            // The innermost part unions two grouped selects that differ by their Record filter:
            // one accepts a fixed value or an empty Record, the other a second fixed value. Each
            // tags its rows with a POSource label and sums qty, qty*offer_price and
            // qty*purchase_price per order; UNION drops rows repeated across the two. Outer left
            // joins keyed on PONumber then add credit note quantity and amount, and debit note
            // selling totals limited to packing slips that appear on no credit note (falseid rows
            // with no trueid match). The last joins add debit and credit note purchase-price
            // totals.
            string Zallanor = "SELECT * FROM   (SELECT  * FROM (SELECT    * FROM ( SELECT  zenrino_sales_test.dbo.tbl_po_master.PONumber,     zenrino_sales_test.dbo.tbl_po_master.GenerateBy,     zenrino_sales_test.dbo.tbl_po_master.RequisitionType,     'Netsuite' AS POSource,     zenrino_vendor_core.dbo.tbl_profile.FirstName+' '+zenrino_vendor_core.dbo.tbl_profile.LastName AS uploadedBy,     CONVERT ( VARCHAR, zenrino_sales_test.dbo.tbl_po_master.OrderDate, 103 ) OrderDate,     zenrino_sales_test.dbo.tbl_po_master.VendorId,     zenrino_vendor_core.dbo.vendors.name AS VendorName,     zenrino_sales_test.dbo.tbl_po_master.customer_id,     zenrino_sales_test.dbo.tbl_customer_master.name AS CustomerName,     CONVERT ( VARCHAR, zenrino_sales_test.dbo.tbl_online_purchase_order.sentDate, 103 ) AS sentDate,     SUM ( zenrino_sales_test.dbo.tbl_online_purchase_order.qty ) AS Qty,   SUM( zenrino_sales_test.dbo.tbl_online_purchase_order.qty * zenrino_sales_test.dbo.tbl_online_purchase_order.offer_price ) AS offerPrice,   SUM( zenrino_sales_test.dbo.tbl_online_purchase_order.qty * zenrino_sales_test.dbo.tbl_online_purchase_order.purchase_price ) AS purchasePrice FROM zenrino_sales_test.dbo.tbl_po_master LEFT JOIN zenrino_sales_test.dbo.tbl_po_item_detail ON zenrino_sales_test.dbo.tbl_po_master.PONumber = zenrino_sales_test.dbo.tbl_po_item_detail.PONumber LEFT JOIN zenrino_sales_test.dbo.tbl_online_purchase_order ON zenrino_sales_test.dbo.tbl_po_item_detail.item_id = zenrino_sales_test.dbo.tbl_online_purchase_order.item_id_custom LEFT JOIN zenrino_sales_test.dbo.tbl_customer_master ON zenrino_sales_test.dbo.tbl_po_master.customer_id = zenrino_sales_test.dbo.tbl_customer_master.customer_id LEFT JOIN zenrino_vendor_core.dbo.vendors ON zenrino_sales_test.dbo.tbl_po_master.VendorId = zenrino_vendor_core.dbo.vendors.vendorid LEFT JOIN zenrino_vendor_core.dbo.tbl_profile ON zenrino_sales_test.dbo.tbl_po_master.GenerateBy=zenrino_vendor_core.dbo.tbl_profile.Employee_id WHERE zenrino_sales_test.dbo.tbl_po_master.VPONumber IS NOT NULL AND ( Record = 'NetSuite' OR Record = '' ) GROUP BY zenrino_sales_test.dbo.tbl_po_master.VPONumber,    zenrino_sales_test.dbo.tbl_po_master.GenerateBy,    zenrino_vendor_core.dbo.tbl_profile.FirstName+' '+zenrino_vendor_core.dbo.tbl_profile.LastName,     zenrino_sales_test.dbo.tbl_po_master.PONumber,     zenrino_sales_test.dbo.tbl_po_master.RequisitionType,     RawQuery,     zenrino_sales_test.dbo.tbl_po_master.OrderDate,     zenrino_sales_test.dbo.tbl_po_master.VendorId,     zenrino_vendor_core.dbo.vendors.name,     zenrino_sales_test.dbo.tbl_po_master.customer_id,     zenrino_sales_test.dbo.tbl_customer_master.name,     CONVERT ( VARCHAR, zenrino_sales_test.dbo.tbl_online_purchase_order.sentDate, 103 ) 	UNION SELECT    zenrino_sales_test.dbo.tbl_po_master.PONumber,     zenrino_sales_test.dbo.tbl_po_master.RequisitionType,     'sae' AS POSource,       zenrino_vendor_core.dbo.tbl_profile.FirstName+' '+ zenrino_vendor_core.dbo.tbl_profile.LastName AS uploadedBy,     CONVERT ( VARCHAR, zenrino_sales_test.dbo.tbl_po_master.OrderDate, 103 ) OrderDate,     zenrino_sales_test.dbo.tbl_po_master.VendorId,     zenrino_vendor_core.dbo.vendors.name AS VendorName,     zenrino_sales_test.dbo.tbl_po_master.customer_id,     zenrino_sales_test.dbo.tbl_customer_master.name AS CustomerName,     CONVERT ( VARCHAR, zenrino_sales_test.dbo.tbl_online_purchase_order.sentDate, 103 ) AS sentDate,     SUM ( zenrino_sales_test.dbo.tbl_online_purchase_order.qty ) AS Qty ,  SUM( zenrino_sales_test.dbo.tbl_online_purchase_order.qty * zenrino_sales_test.dbo.tbl_online_purchase_order.offer_price ) AS offerPrice,   SUM( zenrino_sales_test.dbo.tbl_online_purchase_order.qty * zenrino_sales_test.dbo.tbl_online_purchase_order.purchase_price ) AS purchasePrice FROM zenrino_sales_test.dbo.tbl_po_master LEFT JOIN zenrino_sales_test.dbo.tbl_po_item_detail ON zenrino_sales_test.dbo.tbl_po_master.PONumber = zenrino_sales_test.dbo.tbl_po_item_detail.PONumber LEFT JOIN zenrino_sales_test.dbo.tbl_online_purchase_order ON zenrino_sales_test.dbo.tbl_po_item_detail.item_id = zenrino_sales_test.dbo.tbl_online_purchase_order.item_id_custom LEFT JOIN zenrino_sales_test.dbo.tbl_customer_master ON zenrino_sales_test.dbo.tbl_po_master.customer_id = zenrino_sales_test.dbo.tbl_customer_master.customer_id LEFT JOIN zenrino_vendor_core.dbo.vendors ON zenrino_sales_test.dbo.tbl_po_master.VendorId = zenrino_vendor_core.dbo.vendors.vendorid LEFT JOIN zenrino_vendor_core.dbo.tbl_profile ON zenrino_sales_test.dbo.tbl_po_master.GenerateBy=zenrino_vendor_core.dbo.tbl_profile.Employee_id WHERE zenrino_sales_test.dbo.tbl_po_master.VPONumber IS NOT NULL AND Record = 'sae' GROUP BY zenrino_sales_test.dbo.tbl_po_master.VPONumber,   zenrino_sales_test.dbo.tbl_po_master.PONumber,   zenrino_vendor_core.dbo.tbl_profile.FirstName+' '+ zenrino_vendor_core.dbo.tbl_profile.LastName,     zenrino_sales_test.dbo.tbl_po_master.PONumber,     zenrino_sales_test.dbo.tbl_po_master.RequisitionType,     RawQuery,     zenrino_sales_test.dbo.tbl_po_master.PortalUploadedDate,     zenrino_sales_test.dbo.tbl_po_master.OrderDate,     zenrino_sales_test.dbo.tbl_po_master.VendorId,     zenrino_vendor_core.dbo.vendors.name,     zenrino_sales_test.dbo.tbl_po_master.customer_id,     zenrino_sales_test.dbo.tbl_customer_master.name,     CONVERT ( VARCHAR, zenrino_sales_test.dbo.tbl_online_purchase_order.sentDate, 103 ))AS POdata)AS VPOData LEFT JOIN ( SELECT   zenrino_sales_test.dbo.tbl_cn_master.POId, SUM ( zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.qty ) AS CNQty, SUM ( zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.amount ) AS CNAmount   FROM zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail, zenrino_sales_test.dbo.tbl_cn_master   WHERE    zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.credit_note_id = zenrino_sales_test.dbo.tbl_cn_master.cn_number  AND    zenrino_sales_test.dbo.tbl_cn_master.POId != ''  GROUP BY    zenrino_sales_test.dbo.tbl_cn_master.POId     )AS OSCNData     ON VPOData.PONumber = OSCNData.POId 	)AS Finaldata LEFT JOIN (SELECT falseid.POId,falseid.OSNDAmount FROM (SELECT zenrino_sales_test.dbo.tbl_dn_item_detail.pckslip AS id,zenrino_sales_test.dbo.tbl_dn_item_detail.POId, SUM( zenrino_sales_test.dbo.tbl_dn_item_detail.qty ) AS DNQty,    SUM( zenrino_sales_test.dbo.tbl_dn_item_detail.selling_price * zenrino_sales_test.dbo.tbl_dn_item_detail.qty ) AS OSNDAmount  FROM zenrino_sales_test.dbo.tbl_dn_master, zenrino_sales_test.dbo.tbl_dn_item_detail  WHERE    zenrino_sales_test.dbo.tbl_dn_item_detail.dn_id = zenrino_sales_test.dbo.tbl_dn_master.dn_id  AND    zenrino_sales_test.dbo.tbl_dn_master.POId != ''  GROUP BY    zenrino_sales_test.dbo.tbl_dn_item_detail.pckslip,zenrino_sales_test.dbo.tbl_dn_item_detail.POId)AS falseid LEFT JOIN (SELECT  zenrino_sales_test.dbo.tbl_dn_master.pckslip AS id  FROM zenrino_sales_test.dbo.tbl_dn_master INNER JOIN zenrino_sales_test.dbo.tbl_dn_item_detail ON zenrino_sales_test.dbo.tbl_dn_item_detail.dn_id = zenrino_sales_test.dbo.tbl_dn_master.dn_id INNER JOIN zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail ON zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.pckslip = zenrino_sales_test.dbo.tbl_dn_master.pckslip INNER JOIN zenrino_sales_test.dbo.tbl_cn_master ON zenrino_sales_test.dbo.tbl_cn_master.cn_number = zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.credit_note_id  GROUP BY zenrino_sales_test.dbo.tbl_dn_master.pckslip)AS trueid ON falseid.id=trueid.id WHERE trueid.id IS NULL )AS OSByDNData  ON Finaldata.PONumber = OSByDNData.POId LEFT JOIN (SELECT    zenrino_sales_test.dbo.tbl_dn_master.POId,     SUM( zenrino_sales_test.dbo.tbl_dn_item_detail.qty * zenrino_sales_test.dbo.tbl_dn_item_detail.purchase_price ) AS DNpurchasePrice 	FROM zenrino_sales_test.dbo.tbl_dn_master,    zenrino_sales_test.dbo.tbl_dn_item_detail,	    zenrino_sales_test.dbo.tbl_online_purchase_order	WHERE    zenrino_sales_test.dbo.tbl_online_purchase_order.item_id_custom = zenrino_sales_test.dbo.tbl_dn_item_detail.item_id	AND    zenrino_sales_test.dbo.tbl_dn_item_detail.dn_id = zenrino_sales_test.dbo.tbl_dn_master.dn_id	AND    zenrino_sales_test.dbo.tbl_dn_master.POId != ''	GROUP BY    zenrino_sales_test.dbo.tbl_dn_master.POId)AS DNpurchasePriceData ON Finaldata.PONumber = DNpurchasePriceData.POId LEFT JOIN (SELECT    zenrino_sales_test.dbo.tbl_cn_master.POId, 	SUM( zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.qty * zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.purchase_price ) AS CNpurchasePrice 	FROM zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail, zenrino_sales_test.dbo.tbl_cn_master	WHERE    zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.credit_note_id = zenrino_sales_test.dbo.tbl_cn_master.cn_number	AND    zenrino_sales_test.dbo.tbl_cn_master.POId != ''	GROUP BY    zenrino_sales_test.dbo.tbl_cn_master.POId)AS CNpurchasePriceData ON Finaldata.PONumber = CNpurchasePriceData.POId";
            // Rows are read one at a time from the reader returned by the query call, and dr1 is
            // closed before the per-customer lookups below open their own readers.
            SqlDataReader dr1 = context.ExecuteStoreQuery<SqlDataReader>(Zallanor).FirstOrDefault();
            while (dr1.Read())
            {
                // Convert.ToString turns DBNull into an empty string, so the text fields never
                // hold null. The credit and debit columns come from left joins and are NULL for
                // orders without notes, so each is checked against DBNull.Value and replaced with
                // 0 before conversion.
                salesanalysis.Add(new POCount
                {
                    PONumber = Convert.ToString(dr1["PONumber"]),
                    GenerateBy = Convert.ToString(dr1["GenerateBy"]),
                    RequisitionType = Convert.ToString(dr1["RequisitionType"]),
                    POSource = Convert.ToString(dr1["POSource"]),
                    uploadedBy = Convert.ToString(dr1["uploadedBy"]),
                    OrderDate = Convert.ToString(dr1["OrderDate"]),
                    VendorId = Convert.ToString(dr1["VendorId"]),
                    VendorName = Convert.ToString(dr1["VendorName"]),
                    customer_id = Convert.ToString(dr1["customer_id"]),
                    CustomerName = Convert.ToString(dr1["CustomerName"]),
                    sentDate = Convert.ToString(dr1["sentDate"]),
                    Qty =Convert.ToInt32(dr1["Qty"]),
                    offerPrice = Convert.ToDouble(dr1["offerPrice"]),
                    purchasePrice = Convert.ToDouble(dr1["purchasePrice"]),
                    CNAmount = dr1["CNAmount"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["CNAmount"]),
                    CNQty = dr1["CNQty"] == DBNull.Value ? 0 : Convert.ToInt32(dr1["CNQty"]),
                    OSNDAmount = dr1["OSNDAmount"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["OSNDAmount"]),
                    DNQty = dr1["DNQty"] == DBNull.Value ? 0 : Convert.ToInt32(dr1["DNQty"]),
                    DNpurchasePrice = dr1["DNpurchasePrice"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["DNpurchasePrice"]),
                    CNpurchasePrice = dr1["CNpurchasePrice"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["CNpurchasePrice"]),
                });
            }
            dr1.Close();

            // Runs one parameterised lookup in tbl_customer_approved for every row, so a list of N
            // orders costs N extra queries. When a row exists, status is set to that row's
            // customer_id; otherwise status is left as it was. A null customer_id is sent as an
            // empty string. Each reader is closed before the next iteration.
            foreach (POCount s in salesanalysis)
            {
                Zallanor = "SELECT * FROM tbl_customer_approved WHERE customer_id=@customerId";
                SqlDataReader dr = context.ExecuteStoreQuery<SqlDataReader>(Zallanor, new SqlParameter("@customerId", s.customer_id ?? "")).FirstOrDefault();
                if (dr.Read())
                {
                    s.status = Convert.ToInt32(dr["customer_id"]);
                }
                dr.Close();
            }
            // The total comes from a separate count of POCounts entries with offerPrice above
            // zero, not from salesanalysis.Count, so it can differ from the number of rows
            // returned.
            var Total = db.POCounts.Where(x=>x.offerPrice>0).Count();
            // success is always 1 once this point is reached, and both total fields carry the same
            // count. AllowGet lets the JSON be returned to GET requests as well as POSTs.
            return Json(new
            {
                success = 1,
                salesanalysis = salesanalysis,
                iTotalRecords = Total,
                iTotalDisplayRecords =Total
            }, "application/json", Encoding.UTF8, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the date-range order report as a partial view. Dates arrive as dd/MM/yyyy text
        /// and are converted to yyyyMMdd for comparison with SQL's style-112 dates. Only approved
        /// orders with the fixed Record value whose order date lies in the range are included, each
        /// joined with invoice, debit note and credit note totals.
        /// </summary>
        public ActionResult DateWisePOCount(string fromDate, string toDate)
        {
            // If either bound is null or empty, both are reset to today, so a request that sends
            // only one date still gets a single-day report for today.
            if (fromDate == null || toDate == null || fromDate == "" || toDate == "")
            {
                fromDate = DateTime.Now.ToString("dd/MM/yyyy");
                toDate = DateTime.Now.ToString("dd/MM/yyyy");
            }
            vendorEntities context = new vendorEntities();
            List<NetSales> poCount = new List<NetSales>();
            // The bounds are stored after defaulting, so the view sees the range actually used.
            ViewBag.fromDate = fromDate;
            ViewBag.toDate = toDate;
            DateTime now = DateTime.Now;

            // ParseExact with dd/MM/yyyy throws FormatException for text in any other layout. The
            // yyyyMMdd output sorts the same way as the dates, which lets the SQL BETWEEN on
            // style-112 text act as an inclusive date range.
            string startDate = DateTime.ParseExact(fromDate, "dd/MM/yyyy", null).ToString("yyyyMMdd");
            string endDate = DateTime.ParseExact(toDate, "dd/MM/yyyy", null).ToString("yyyyMMdd");

            // POJoin groups approved orders with the fixed Record value whose OrderDate, formatted
            // as yyyyMMdd, lies between startDate and endDate. InvoiceJoin adds invoice count and
            // sales and purchase amounts per order and customer, using only invoices with
            // master_type_id 1 that are not marked Deleted. DebitJoin adds debit note selling
            // totals per order. The same date and approval filter is repeated in each subquery, so
            // every aggregate covers the same set of orders. DebitAmount is 0 unless the order has
            // an invoice, and CreditNoteAmount sums qty*purchase_price over credit note lines for
            // ac_trans_id, defaulting to 0.
            string Zallanor = "select * , isnull((select sum(qty*purchase_price) from zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail where credit_note_id = ac_trans_id),0) as 'CreditNoteAmount',ROund(Difference,0) from (select *,(Case When (POAmount>5000) THEN POAmount-5000 else  0 end) 'Margin',(POAmount-NetInvoiceAmount )  'Difference',case when InvoiceCount>0 THEN DebitAmount else 0 end as 'DebitAmount' from (	SELECT	 TOP 100 PERCENT 	zenrino_sales_test.dbo.tbl_po_master .PONumber PONumber, run_id 'nsRunID',Record 'Record',	CONVERT(int,zenrino_sales_test.dbo.tbl_po_master.customer_id) CustomerId,	                    CONVERT(VARCHAR(10), zenrino_sales_test.dbo.tbl_po_master.OrderDate, 103) OrderDate,	                    zenrino_sales_test.dbo.tbl_po_master.GenerateBy GenerateBy,	                    zenrino_vendor_core.dbo.tbl_profile.Firstname+' '+LastName 'Name',	                    CONVERT(int,zenrino_sales_test.dbo.tbl_po_master.VendorId) VendorId,	                    SUM(zenrino_sales_test.dbo.tbl_online_purchase_order.qty) TotalQuantity,	                    SUM(zenrino_sales_test.dbo.tbl_online_purchase_order.qty * zenrino_sales_test.dbo.tbl_online_purchase_order.offer_price) AS TotalPrice,	                    SUM(zenrino_sales_test.dbo.tbl_online_purchase_order.qty * zenrino_sales_test.dbo.tbl_online_purchase_order.offer_price) AS TotalPurchasePrice,	                    zenrino_vendor_core.dbo.vendors.name VendorName,	                    zenrino_sales_test.dbo.tbl_customer_master.name CustomerName	                    FROM zenrino_sales_test.dbo.tbl_po_master	                    LEFT JOIN zenrino_sales_test.dbo.tbl_po_item_detail ON (zenrino_sales_test.dbo.tbl_po_master.PONumber = zenrino_sales_test.dbo.tbl_po_item_detail.PONumber)	                    LEFT JOIN zenrino_sales_test.dbo.tbl_online_purchase_order ON (zenrino_sales_test.dbo.tbl_po_item_detail.item_id = zenrino_sales_test.dbo.tbl_online_purchase_order.item_id_custom)	                    LEFT JOIN zenrino_sales_test.dbo.tbl_customer_master ON (zenrino_sales_test.dbo.tbl_po_master.customer_id = zenrino_sales_test.dbo.tbl_customer_master.customer_id)	                    LEFT JOIN zenrino_vendor_core.dbo.vendors ON zenrino_sales_test.dbo.tbl_po_master.VendorId = zenrino_vendor_core.dbo.vendors.vendorid	                    LEFT JOIN zenrino_vendor_core.dbo.tbl_profile ON zenrino_sales_test.dbo.tbl_po_master.GenerateBy = zenrino_vendor_core.dbo.tbl_profile.Email	                 	                    	                    	                    where CONVERT(VARCHAR, zenrino_sales_test.dbo.tbl_po_master.OrderDate,112) Between '" + startDate + "' and '" + endDate + "'	                    and zenrino_sales_test.dbo.tbl_po_master.Approval='Approved' and Record='NetSuite'	                    group by 	                    zenrino_sales_test.dbo.tbl_po_master.PONumber,	                    customer_id,	                    zenrino_sales_test.dbo.tbl_po_master.OrderDate,	                    GenerateBy,	                    VendorId,Record,Firstname,LastName,	                     CompanyName,	                    zenrino_vendor_core.dbo.vendors.name,	                    zenrino_sales_test.dbo.tbl_customer_master.name,run_id	                    order by 	                    OrderDate desc	                    ) as POJoin left join (SELECT	                    zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.po_number AS InvPo,	                    count(zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.po_number) as InvoiceCount,	                    sum(zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.offer_price * zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.qty) AS SalesAmount	                    ,sum(cost_price * qty) as PurchaseAmount ,customer_id Cst	                    FROM	                    zenrino_sales_test.dbo.tbl_customer_invoice_master	                    inner JOIN zenrino_sales_test.dbo.tbl_customer_invoice_item_detail ON zenrino_sales_test.dbo.tbl_customer_invoice_master.inv_number = zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.inv_no	                    WHERE        zenrino_sales_test.dbo.tbl_customer_invoice_master.master_type_id = 1 	                    AND zenrino_sales_test.dbo.tbl_customer_invoice_master.COmment_by_accounts <>'Deleted'  and zenrino_sales_test.dbo.tbl_customer_invoice_master.po_number Is Not Null	                 and zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.po_number in	                    (SELECT PONumber FROM zenrino_sales_test.dbo.tbl_po_master	                    where CONVERT(VARCHAR, zenrino_sales_test.dbo.tbl_po_master.OrderDate,112) Between '" + startDate + "' and '" + endDate + "'	                    and zenrino_sales_test.dbo.tbl_po_master.Approval='Approved' and Record='NetSuite'	                    group by PONumber	                    )	                 group by zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.po_number,customer_id)as InvoiceJoin on POJoin.PONumber=InvoiceJoin.InvPo and CustomerId=Cst 	                 left join 	                 (SELECT	                    zenrino_sales_test.dbo.tbl_dn_master.POId cposi ,	                    sum(zenrino_sales_test.dbo.tbl_dn_item_detail.selling_price * zenrino_sales_test.dbo.tbl_dn_item_detail.qty) as DebitAmount	                    FROM 	                    zenrino_sales_test.dbo.tbl_dn_item_detail 	                    RIGHT JOIN zenrino_sales_test.dbo.tbl_dn_master ON zenrino_sales_test.dbo.tbl_dn_item_detail.dn_id = zenrino_sales_test.dbo.tbl_dn_master.dn_id 	                    where zenrino_sales_test.dbo.tbl_dn_master.POId in (SELECT PONumber FROM zenrino_sales_test.dbo.tbl_po_master	                    where CONVERT(VARCHAR, zenrino_sales_test.dbo.tbl_po_master.OrderDate,112) Between '" + startDate + "' and '" + endDate + "'	                   and zenrino_sales_test.dbo.tbl_po_master.Approval='Approved' and Record='NetSuite'	                    group by PONumber)	                    group by zenrino_sales_test.dbo.tbl_dn_master.POId)as DebitJoin on POJoin.PONumber=DebitJoin.CPOsi 	                    )as tmp ";
            SqlDataReader dr1 = context.ExecuteStoreQuery<SqlDataReader>(Zallanor).FirstOrDefault();
            while (dr1.Read())
            {
                // OrderDate arrives as style-103 text (dd/mm/yyyy), and Convert.ToDateTime parses
                // it with the current culture. Columns from the invoice and debit joins are NULL
                // for orders without such records, so they are checked against DBNull before
                // conversion. Columns converted without that check throw if NULL. DebitAmount is
                // read twice, once for its own field and once inside TotalDebitCredit.
                poCount.Add(new NetSales
                {
                    PONumber = dr1["PONumber"].ToString(),
                    nsRunId = Convert.ToInt32(dr1["nsRunId"]),
                    Record = dr1["Record"].ToString(),
                    CustomerId = Convert.ToInt32(dr1["CustomerId"]),
                    OrderDate = Convert.ToDateTime(dr1["OrderDate"]),
                    GenerateBy = dr1["GenerateBy"].ToString(),
                    Name = dr1["Name"].ToString(),
                    VendorId = Convert.ToInt32(dr1["VendorId"]),
                    TotalQuantity = Convert.ToInt32(dr1["TotalQuantity"]),
                    TotalPrice = Convert.ToDouble(dr1["TotalPrice"]),
                    VendorName = dr1["VendorName"].ToString(),
                    CustomerName = dr1["CustomerName"].ToString(),
                    InvoiceCount = dr1["InvoiceCount"] == DBNull.Value ? 0 : Convert.ToInt32(dr1["InvoiceCount"]),
                    SalesAmount = dr1["SalesAmount"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["SalesAmount"]),
                    PurchaseAmount = dr1["PurchaseAmount"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["PurchaseAmount"]),
                    Cst = dr1["Cst"] == DBNull.Value ? 0 : Convert.ToInt32(dr1["Cst"]),
                    cposi = dr1["cposi"].ToString(),
                    DebitAmount = dr1["DebitAmount"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["DebitAmount"]),
                    Difference = dr1["Difference"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["Difference"]),
                    TotalPurchasePrice = Convert.ToDouble(dr1["TotalPurchasePrice"]),
                    Margin = Convert.ToDouble(dr1["Margin"]),
                    CreditNoteAmount = Convert.ToDouble(dr1["CreditNoteAmount"]),
                    TotalDebitCredit=Convert.ToDouble(dr1["CreditNoteAmount"])+(dr1["DebitAmount"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["DebitAmount"]))

                });
            }
            // The reader is closed only when the loop finishes normally; no try block here
            // redirects on failure, so an exception propagates out of the action.
            dr1.Close();
            // Returned as a partial view, so only the report fragment is rendered, without a
            // layout.
            return PartialView(poCount);
        }
        /// <summary>
        /// Renders the current-month order report for signed-in users. Orders uploaded this month
        /// are joined with this month's online order lines, with invoices uploaded in the previous
        /// month, and with this month's debit notes. Rows whose creator name contains one of
        /// several fixed substrings are skipped. Any failure sends the user back to Index.
        /// </summary>
        public ActionResult POCount()
        {
            if (HttpContext.User.Identity.IsAuthenticated)
            {
                try
                {
                    vendorEntities context = new vendorEntities();
                    List<POCount> pocont = new List<POCount>();
                    DateTime now = DateTime.Now;

                    // Builds the SQL date windows as yyyy-MM-dd text. On day 15 of a month,
                    // AddMonths(-1) followed by subtracting 14 days gives the 1st of the previous
                    // month. Subtracting 15 days from the 15th gives the last day of the previous
                    // month. lastDayOfMonth uses DaysInMonth, so it gives day 28, 29, 30 or 31 as
                    // the month requires.
                    string todayDate = DateTime.Now.ToString("yyyyMMdd");
                    DateTime date = DateTime.Now;
                    var firstDayOfMonth = new DateTime(date.Year, date.Month, 1).ToString("yyyy-MM-dd");
                    var firstDayLastMonth = date.AddMonths(-1).AddDays(-(date.Day - 1)).ToString("yyyy-MM-dd");
                    var lastDayLastMonth = date.AddDays(-(date.Day)).ToString("yyyy-MM-dd");
                    var lastDayOfMonth = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("yyyy-MM-dd");
                    // POData selects approved orders with the fixed Record value uploaded between
                    // the first and last day of this month. It joins online order lines created in
                    // the same window that have cancelQty 0 and qty above 0, matched on po_number.
                    // InvoiceJoin brings in invoices uploaded in the previous month
                    // (master_type_id 1, meta_category 1, not marked Deleted), matched on order
                    // number, customer and ship id. DebitJoin adds this month's debit note totals.
                    // CreditNoteAmount uses only credit note lines carrying the table-wide latest
                    // uploadedDate, defaulting to 0.
                    string Zallanor = "select *,isnull((select sum(qty*purchase_price) from zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail where credit_note_id = ac_trans_id and zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail.uploadedDate = (SELECT MAX(uploadedDate) AS MaxDateTime FROM zenrino_sales_test.dbo.tbl_customer_creditnote_item_detail)),0) as 'CreditNoteAmount' from ( SELECT	 TOP 100 PERCENT  POData.PONumber 'PONumber', run_id 'nsRunID',Record 'Record',Ship_id 'Ship',qty 'qty',	CONVERT(int,POData.customer_id) CustomerId, POData.uploadedDate,CONVERT(VARCHAR(10), POData.OrderDate, 103)  'OrderDate',POData.GenerateBy 'GenerateBy',Firstname+' '+LastName 'Name',CONVERT(int,POData.VendorId) VendorId,	SUM(qty) TotalQuantity, SUM(qty* offer_price) AS TotalPrice,SUM(qty* offer_price) AS TotalPurchasePrice,	VendorName,CustomerName,count(paymentDate) as PaymentCount ,paymentDate,ShipDate 	from (SELECT	 TOP 100 PERCENT 	zenrino_sales_test.dbo.tbl_po_master .PONumber PONumber, run_id 'nsRunID',Record 'Record',	CONVERT(int,zenrino_sales_test.dbo.tbl_po_master.customer_id) CustomerId,	                    zenrino_sales_test.dbo.tbl_po_master.uploadedDate,	                    CONVERT(VARCHAR(10), zenrino_sales_test.dbo.tbl_po_master.OrderDate, 112) OrderDate,	                    zenrino_sales_test.dbo.tbl_po_master.GenerateBy GenerateBy,	                    zenrino_vendor_core.dbo.tbl_profile.Firstname+' '+LastName 'Name',	                    CONVERT(int,zenrino_sales_test.dbo.tbl_po_master.VendorId) VendorId,	                    zenrino_vendor_core.dbo.vendors.name VendorName,	                    zenrino_sales_test.dbo.tbl_customer_master.name CustomerName                      FROM zenrino_sales_test.dbo.tbl_po_master	                      LEFT JOIN zenrino_sales_test.dbo.tbl_customer_master ON (zenrino_sales_test.dbo.tbl_po_master.customer_id = zenrino_sales_test.dbo.tbl_customer_master.customer_id)	                      LEFT JOIN zenrino_vendor_core.dbo.vendors ON zenrino_sales_test.dbo.tbl_po_master.VendorId = zenrino_vendor_core.dbo.vendors.vendorid	                      LEFT JOIN zenrino_vendor_core.dbo.tbl_profile ON zenrino_sales_test.dbo.tbl_po_master.GenerateBy = zenrino_vendor_core.dbo.tbl_profile.Email where CONVERT(date, zenrino_sales_test.dbo.tbl_po_master.uploadedDate) Between '" + firstDayOfMonth + "' and '" + lastDayOfMonth + "' and zenrino_sales_test.dbo.tbl_po_master.Approval='Approved' AND  Record='NetSuite'	                    group by 	                    zenrino_sales_test.dbo.tbl_po_master.PONumber,	                    customer_id,	                    zenrino_sales_test.dbo.tbl_po_master.OrderDate,	                    GenerateBy,	                    VendorId,Record,Firstname,LastName,	                     CompanyName,	                    zenrino_vendor_core.dbo.vendors.name,	                    zenrino_sales_test.dbo.tbl_customer_master.name,run_id,zenrino_sales_test.dbo.tbl_po_master.uploadedDate	                    order by 	                    uploadedDate desc)as POData left join (SELECT zenrino_sales_test.dbo.tbl_online_purchase_order.po_number POID,offer_price,qty,ship_id,paymentDate,shipping_date ShipDate FROM zenrino_sales_test.dbo.tbl_online_purchase_order WHERE	 zenrino_sales_test.dbo.tbl_online_purchase_order.cancelQty = 0 AND	                 zenrino_sales_test.dbo.tbl_online_purchase_order.qty > 0	                 and CONVERT(date, zenrino_sales_test.dbo.tbl_online_purchase_order.created_at ) Between '" + firstDayOfMonth + "' and '" + lastDayOfMonth + "')as onlinepo on POData.PONumber=onlinepo.POID)as POcount left join (SELECT	inv_number	                    ,zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.inv_no	                    , zenrino_sales_test.dbo.tbl_customer_invoice_master.inv_uploadedDate 'CreationDate',sum(orig_price*qty) 'NetPrice'	                      ,sum(offer_price * qty) AS InvoiceAmount	                    ,sum(cost_price * qty) as PurchaseAmount ,customer_id Cst,	zenrino_sales_test.dbo.tbl_customer_invoice_master.ship_id 'Ship'	                    FROM	                    zenrino_sales_test.dbo.tbl_customer_invoice_master	                    LEFT JOIN zenrino_sales_test.dbo.tbl_customer_invoice_item_detail ON zenrino_sales_test.dbo.tbl_customer_invoice_master.inv_number = zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.inv_no	                    WHERE        zenrino_sales_test.dbo.tbl_customer_invoice_master.master_type_id = 1 and zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.meta_category='1'	                    AND zenrino_sales_test.dbo.tbl_customer_invoice_master.COmment_by_accounts <>'Deleted'  and zenrino_sales_test.dbo.tbl_customer_invoice_master.po_number  Is Not NULL		                 and CONVERT(date,zenrino_sales_test.dbo.tbl_customer_invoice_master.inv_uploadedDate ) Between '" + firstDayLastMonth + "' and	                    '" + lastDayLastMonth + "'	                 group by inv_number, zenrino_sales_test.dbo.tbl_customer_invoice_item_detail.inv_no ,customer_id,zenrino_sales_test.dbo.tbl_customer_invoice_master.inv_uploadedDate ,zenrino_sales_test.dbo.tbl_customer_invoice_master.ship_id)as InvoiceJoin on POcount.PONumber=InvoiceJoin.inv_no and CustomerId=Cst  and POcount.Ship=InvoiceJoin.Ship    left join 	                 (SELECT	                    zenrino_sales_test.dbo.tbl_dn_master.POId cposi ,	                   sum(zenrino_sales_test.dbo.tbl_dn_item_detail.qty* selling_price) AS DebitAmount	                    FROM 	                    zenrino_sales_test.dbo.tbl_dn_item_detail 	                    RIGHT JOIN zenrino_sales_test.dbo.tbl_dn_master ON zenrino_sales_test.dbo.tbl_dn_item_detail.dn_id = zenrino_sales_test.dbo.tbl_dn_master.dn_id 	                         where CONVERT(date,zenrino_sales_test.dbo.tbl_dn_master.uploadedDate ) Between '" + firstDayOfMonth + "' and	                    '" + lastDayOfMonth + "' group by zenrino_sales_test.dbo.tbl_dn_master.POId)as DebitJoin on POcount.PONumber=DebitJoin.cposi)as tmp";
                SqlDataReader dr1 = context.ExecuteStoreQuery<SqlDataReader>(Zallanor).FirstOrDefault();
                while (dr1.Read())
                {
                    // A row is skipped when its Name contains any of five fixed substrings;
                    // Contains is case-sensitive, so only exact-case matches are dropped.
                    if (dr1["Name"].ToString().Contains("Avery") || dr1["Name"].ToString().Contains("Blake") || dr1["Name"].ToString().Contains("Corin") || dr1["Name"].ToString().Contains("Dana") || dr1["Name"].ToString().Contains("Ellis"))
                    {
                        continue;
                    }
                    // The inner query already turns OrderDate into yyyyMMdd text, and the outer
                    // CONVERT with style 103 applied to text leaves it unchanged, so it is parsed
                    // with the exact yyyyMMdd pattern. NetPrice and InvoiceAmount come from the
                    // invoice left join and default to 0 when NULL. Convert.ToString yields an
                    // empty string for a missing inv_number or CreationDate.
                    pocont.Add(new POCount
                    {
                        PONumber = Convert.ToString(dr1["PONumber"]),
                    
                        nsRunId = Convert.ToInt32(dr1["nsRunId"]),
                        Record = dr1["Record"].ToString(),
                        CustomerId = Convert.ToInt32(dr1["CustomerId"]),
                        uploadedDate = Convert.ToDateTime(dr1["uploadedDate"]),
                        OrderDate = DateTime.ParseExact(dr1["OrderDate"].ToString(), "yyyyMMdd", null),
                        GenerateBy = dr1["GenerateBy"].ToString(),
                        Name = dr1["Name"].ToString(),
                        VendorId = Convert.ToInt32(dr1["VendorId"]),
                        TotalQuantity = Convert.ToInt32(dr1["TotalQuantity"]),
                        TotalPrice = Convert.ToDouble(dr1["TotalPrice"]),
                        TotalPurchasePrice = Convert.ToDouble(dr1["TotalPurchasePrice"]),
                        VendorName = dr1["VendorName"].ToString(),
                        CustomerName = dr1["CustomerName"].ToString(),
                        PaymentCount = Convert.ToInt32(dr1["PaymentCount"]),
                        paymentDate = Convert.ToString(dr1["paymentDate"]),
                        ShipDate = Convert.ToString(dr1["ShipDate"]),
                        Ship = Convert.ToInt32(dr1["Ship"]),
                        qty = Convert.ToInt32(dr1["qty"]),
                        inv_number = Convert.ToString(dr1["inv_number"]),
                        NetPrice=dr1["NetPrice"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["NetPrice"]),
                        CreationDate = Convert.ToString(dr1["CreationDate"]),
                        InvoiceAmount = dr1["InvoiceAmount"] == DBNull.Value ? 0 : Convert.ToDouble(dr1["InvoiceAmount"])
                    });
                }
                // The reader is closed only after all rows are mapped; if mapping throws, control
                // goes to the catch below instead.
                dr1.Close();
                return View(pocont);
                }

                catch(Exception e)
                {
                    // Any exception from building the query, reading rows or mapping them leads
                    // here, and the user is sent to Index with no error shown.
                    return RedirectToAction("Index");
                }
            }
            else
            {
                // Anonymous requests are redirected to the Account controller's Login action.
                return RedirectToAction("Login", "Account");
            }
        }
    }
}

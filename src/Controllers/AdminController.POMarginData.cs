/*
 * Builds the purchase-order margin report rows for the admin pages by joining PO generation,
 * customer order, invoice, category, brand, customer, vendor and user rows, then computing buy and
 * sell totals and a margin percentage for each row. A status flag picks the mode: "0" lists only
 * invoices created yesterday, and any other value applies the caller's PO, customer, user and
 * date-range filters. Any failure is rethrown with the controller's action context added to the
 * message.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.Security;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Newtonsoft.Json;
using Vendor_Zenrino.Extensions;
using System.Security.Claims;
using Newtonsoft.Json.Linq;
using System.Data.Sql;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.POMarginModelList and returns the same model instance. poid, customer and
        /// user act as wildcards only when exactly ""; a null argument is compared against the
        /// column as is and so narrows the result.
        /// </summary>
        private POMarginViewModel BindPOMarginDetailsViewModel(POMarginViewModel model, string poid, string strdate, string enddate, string customer, string user,string sts)
        {
            try
            {
                // Runs before anything else, and so before localDateTime and dpDateFormat are read
                // below.
                SetDefaultInfo();
                // A blank date string leaves its variable at DateTime.MinValue. A null string
                // still counts as non-empty in the range test further down, so it would filter
                // from or to MinValue.
                DateTime dt = new DateTime();
                DateTime sdt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws a FormatException when the text does not match
                    // dpDateFormat exactly. The catch block wraps it like any other error.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // In the "0" mode the poid, customer, user and date arguments are ignored.
                if(sts=="0")
                {
                    // "Yesterday" is one day before localDateTime. Comparing day, month and year
                    // together matches the whole calendar day whatever the time part holds.
                    DateTime yster = localDateTime.AddDays(-1);
                    // ToList loads each full table into memory, so the joins run in LINQ to
                    // Objects and can mix rows from context and maincontext. Every join is inner:
                    // a PO without an invoice, category, brand, customer, vendor or assigned user
                    // yields no row. Each invoice for a POPId pairs with each POGenerate row
                    // sharing that POPId.
                    model.POMarginModelList = (from tbl in context.POGenerates.ToList()
                                               join po in context.PurOrds.ToList() on tbl.POPId equals po.POPId
                                               join ri in context.RequestInvoices.ToList() on tbl.POPId equals ri.POPId
                                               join prdctg in context.ProductCategorys.ToList() on po.PrdCtgryId equals prdctg.Id
                                               join brnd in context.ProductBrands.ToList() on po.BrandId equals brnd.Id
                                               join cst in maincontext.tbl_customer_master.ToList() on po.CustomerId equals cst.customer_id
                                               join ven in context.VendorInfos on tbl.VendorId equals ven.Id
                                               join pos in context.UserProfiles on po.POAssignTo equals pos.Id
                                               where ri.SysCreated.Day==yster.Day && ri.SysCreated.Month==yster.Month && ri.SysCreated.Year==yster.Year
                                               select new POMarginModel
                                               {
                                                   // The margin uses the discounted sale price, while
                                                   // SellingTotalPrice uses the undiscounted one.
                                                   // Example: Price 100, Discount 10, invoice Quantity
                                                   // 5, VendorPrice 300, buy Quantity 10 gives unit
                                                   // cost 30, net sale 450 and cost 150. (450 − 150) ×
                                                   // 100 / 450 = 66.666…, which rounds to 66.67.
                                                   // RemainingQuantity is computed per invoice row, not
                                                   // across all invoices of the PO.
                                                   Id = tbl.Id,
                                                   CustomerName = cst.name,
                                                   PONumber = po.PONumber,
                                                   POId = tbl.POId,
                                                   POPId = tbl.POPId,
                                                   POAssignTo = pos.Name,
                                                   BillDate = ri.SysCreated.ToString(dpDateFormat),
                                                   Product = po.ProductId,
                                                   ModelNo = po.ModelNo,
                                                   Category = prdctg.Description,
                                                   Brand = brnd.Name,
                                                   POQuantity = po.Quantity,
                                                   BillQuantity = ri.Quantity,
                                                   RemainingQuantity = po.Quantity - ri.Quantity,
                                                   SalePrice = po.Price,
                                                   Vendor = ven.CompanyName,
                                                   VPONumber = tbl.VPONumber,
                                                   BuyingQuantity = tbl.Quantity,
                                                   BuyingUnitPrice = (tbl.VendorPrice / tbl.Quantity),
                                                   BuyingTotalPrice = tbl.VendorPrice,
                                                   SellingQuantity = ri.Quantity,
                                                   SellingTotalPrice = po.Price * ri.Quantity,
                                                   Margin = Math.Round((((ri.Quantity * (po.Price - po.Discount)) - ((tbl.VendorPrice / tbl.Quantity) * ri.Quantity)) * 100) / (ri.Quantity * (po.Price - po.Discount)), 2)
                                               }).ToList();
                }
                else
                {
                    // Each ternary turns an empty argument into the row's own value, so that
                    // condition always holds. poid matches either the PO's POId or its PONumber.
                    // The date range applies only when both strdate and enddate are non-empty. It
                    // is inclusive on date parts, so an invoice at 23:59 on the end date still
                    // counts. With one or neither date given, no date filter applies.
                    model.POMarginModelList = (from tbl in context.POGenerates.ToList()
                                               join po in context.PurOrds.ToList() on tbl.POPId equals po.POPId
                                               join ri in context.RequestInvoices.ToList() on tbl.POPId equals ri.POPId
                                               join prdctg in context.ProductCategorys.ToList() on po.PrdCtgryId equals prdctg.Id
                                               join brnd in context.ProductBrands.ToList() on po.BrandId equals brnd.Id
                                               join cst in maincontext.tbl_customer_master.ToList() on po.CustomerId equals cst.customer_id
                                               join ven in context.VendorInfos on tbl.VendorId equals ven.Id
                                               join pos in context.UserProfiles on po.POAssignTo equals pos.Id
                                               where (tbl.POId == (poid == "" ? tbl.POId : poid) || po.PONumber == (poid == "" ? po.PONumber : poid))
                                               && cst.customer_id == (customer == "" ? cst.customer_id : customer) && po.POAssignTo == (user == "" ? po.POAssignTo : user) && (strdate != "" && enddate != "" ? (ri.SysCreated.Date >= sdt.Date && ri.SysCreated.Date <= dt.Date) : (ri.SysCreated.Date == ri.SysCreated.Date))
                                               select new POMarginModel
                                               {
                                                   // The projection here matches the "0" branch field
                                                   // for field. A change to one needs the same change
                                                   // in the other, or the two modes will disagree.
                                                   Id = tbl.Id,
                                                   CustomerName = cst.name,
                                                   PONumber = po.PONumber,
                                                   POId = tbl.POId,
                                                   POPId = tbl.POPId,
                                                   POAssignTo = pos.Name,
                                                   BillDate = ri.SysCreated.ToString(dpDateFormat),
                                                   Product = po.ProductId,
                                                   ModelNo = po.ModelNo,
                                                   Category = prdctg.Description,
                                                   Brand = brnd.Name,
                                                   POQuantity = po.Quantity,
                                                   BillQuantity = ri.Quantity,
                                                   RemainingQuantity = po.Quantity - ri.Quantity,
                                                   SalePrice = po.Price,
                                                   Vendor = ven.CompanyName,
                                                   VPONumber = tbl.VPONumber,
                                                   BuyingQuantity = tbl.Quantity,
                                                   BuyingUnitPrice = (tbl.VendorPrice / tbl.Quantity),
                                                   BuyingTotalPrice = tbl.VendorPrice,
                                                   SellingQuantity = ri.Quantity,
                                                   SellingTotalPrice = po.Price * ri.Quantity,
                                                   Margin = Math.Round((((ri.Quantity * (po.Price-po.Discount)) - ((tbl.VendorPrice / tbl.Quantity) * ri.Quantity)) * 100) / (ri.Quantity * (po.Price - po.Discount)), 2)
                                               }).ToList();
                }
                // The model passed in is returned after being modified, not a copy.
                return model;
            }
            catch (Exception err)
            {
                // Joins the error text, actionType, actionName, controllerName and this method's
                // name with "@~@" separators, giving a single string a reader can split back into
                // those parts.
                string msg = err.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                // Passing err as the inner exception keeps the original type and stack trace under
                // the new message.
                throw new Exception(msg, err);
            }
        }
    }
}

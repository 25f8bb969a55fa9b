/*
 * Builds the purchase order list for the admin assignment screen. It parses optional date bounds,
 * loads orders, customers, categories, brands, units, SKUs and user profiles into memory, and
 * joins them. It then filters by an optional PO id or number, an optional date range and status
 * "I" or "A", and projects each row into a PurchaseOrdersModel set on the given view model. Any
 * failure is rethrown with the action, controller and method names added.
 */
using System;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc; 
using Newtonsoft.Json;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Font = iTextSharp.text.Font;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Net.Mail;
using System.Reflection;
using Vendor_Zenrino.Controllers;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller 
	{ 
		/// <summary>
		/// Fills PurchaseOrdersModelList on the caller's model and returns that same instance. An
		/// empty poid matches every order, and both date strings must use dpDateFormat.
		/// </summary>
		private POAssignViewModel BindPOAssignViewModel(POAssignViewModel model,string poid,string strdate,string enddate)
        {
            try
            {
                // Both bounds stay at DateTime.MinValue unless parsed, and the query reads them
                // only when both strings are present.
                DateTime sdt,dt;
                dt = new DateTime();
                sdt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws if the text does not match dpDateFormat exactly, and the
                    // catch below wraps that exception.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // Each ToList loads a whole table, so the joins run in memory across context and
                // maincontext. Orders with no matching customer, category, brand, unit or creator
                // are dropped. SKU and assignee are left joins, so k and tpoasn can be null. When
                // poid is "", both id tests compare a field with itself and always pass. The date
                // range applies only when both bounds are given; with one or none, dates are not
                // filtered. Rows are sorted newest SysCreated first, then by POPId ascending.
                model.PurchaseOrdersModelList = (from tbl in context.PurOrds.ToList()
                                                 join cst in maincontext.tbl_customer_master.ToList()
                                                 on tbl.CustomerId equals cst.customer_id 
                                                 join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id 
                                                 join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id 
                                                 join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id 
                                                 join tblsku in context.SKUs.ToList() on tbl?.SKUNo equals tblsku?.SKUNo into ps1
                                                 from k in ps1.DefaultIfEmpty()
                                                 join pocrt in context.UserProfiles.ToList() on tbl.POCreatedBy equals pocrt.Id 
                                                 join tps in context.UserProfiles.ToList() 
                                                 on tbl?.POAssignTo equals tps?.Id into ps2
                                                 from tpoasn in ps2.DefaultIfEmpty() 
                                                 where (   tbl.POId == (poid == "" ? tbl.POId : poid)  
                                                        || tbl.PONumber == (poid == "" ? tbl.PONumber : poid) )  
                                                    && ( !string.IsNullOrWhiteSpace(strdate) && !string.IsNullOrWhiteSpace(enddate) ?
                                                          ( tbl.OrderDate.Date >= sdt.Date && tbl.OrderDate.Date <= dt.Date) :
                                                          ( tbl.OrderDate.Date == tbl.OrderDate.Date ) 
                                                       ) 
                                                    && ( tbl.Status == "I" || tbl.Status == "A")
                                                 orderby tbl.SysCreated descending, tbl.POPId 
                                                 select new PurchaseOrdersModel                                     
                                                 {
                                                     // TotalPrice subtracts the discount per unit before
                                                     // multiplying: quantity 10, price 50 and discount 5
                                                     // give 10 × 45 = 450. Status maps "I" to Pending and
                                                     // "A" to Assign.
                                                     Id = tbl.Id,
                                                     PONumber = tbl.PONumber,
                                                     POId = tbl.POId, 
                                                     POFile = tbl.POFile, 
                                                     CustomerName = cst.name,
                                                     OrderDate = tbl.OrderDate.ToString(dpDateFormat),
                                                     ExpDlvDate = tbl.ExpDlvDate.ToString(dpDateFormat), 
                                                     POCreatedBy = pocrt.Name,  
                                                     POAssignTo = tpoasn?.Name, 
                                                     POSentBy = tbl.POCreatedBy,
                                                     POPId = tbl.POPId, 
                                                     Product = tbl.ProductId, 
                                                     ModelNo = tbl.ModelNo, 
                                                     PrdCtgry = prdctg.Description, 
                                                     HSNCode = tbl.HSNCode, 
                                                     Unit = unt.UOM, 
                                                     Brand = brnd.Name, 
                                                     SKUNo = k?.SKUNo, 
                                                     SpcRemark = tbl.SpcRemark, 
                                                     Quantity = tbl.Quantity, 
                                                     Price = tbl.Price, 
                                                     Discount = tbl.Discount, 
                                                     TotalPrice = (tbl.Quantity * (tbl.Price - tbl.Discount)), 
                                                     GST = tbl.GST, 
                                                     CstMtrlCode = tbl.CstMtrlCode, 
                                                     Status = ( tbl.Status == "I" ? "Pending" : tbl.Status == "A" ? "Assign" : "" ) 
                                                 }
                                                ).ToList();
                return model;
            }
            catch (Exception exMsg)
            {
                // The original message and the context names are joined with "@~@" separators, and
                // the caught exception is kept as the inner exception.
                String eMsg = exMsg.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                exMsg = new Exception(eMsg, exMsg);
                throw exMsg;
            }
        } 
    }
}

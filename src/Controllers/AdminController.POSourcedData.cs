/*
 * Builds the admin list of active purchase orders for a view model, filtered by an optional PO id
 * or number, an optional order-date range and, for employees of type "User", only the orders
 * assigned to them. The current user's profile is loaded first because its EmpType and Id drive
 * that last filter. Orders are then joined in memory with customer, category, brand, unit, SKU and
 * user-profile rows and flattened into display rows. Any failure is rethrown with the action type,
 * action name, controller name and method name joined to the message by "@~@".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using System.Data.Entity;
using Vendor_Zenrino.ViewModels;
using Document = iTextSharp.text.Document;
using System.Web.Configuration;
using System.Reflection;
using Vendor_Zenrino.Migrations;
using Newtonsoft.Json.Linq;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills UserProfileModels and PurchaseOrdersModelList on the given model and returns that
        /// same instance; poid, strdate and enddate may be empty to turn off their filters.
        /// </summary>
        private POSourcedViewModel BindPOSourcedViewModel(POSourcedViewModel model, string poid, string strdate, string enddate)
        {
            try
            {
                // Both dates stay at DateTime.MinValue when their strings are blank; the where
                // clause applies the range only when both strdate and enddate are non-empty.
                DateTime sdt = new DateTime();
                DateTime dt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws a FormatException when the text does not match
                    // dpDateFormat exactly; the catch below wraps it like any other error.
                    sdt = DateTime.ParseExact(strdate,
                     dpDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate,
                     dpDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                }

                // EmpType and Id are copied out so the query can limit "User" employees to orders
                // where POAssignTo equals their Id; any other EmpType sees every assignee.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string emptype = model.UserProfileModels.EmpType;
                string id = model.UserProfileModels.Id;
                // Each ToList loads a whole table, so every join and filter runs in memory, which
                // lets rows from context and maincontext be combined. Inner joins drop orders
                // lacking a customer, category, brand, unit, creator or assignee; SKU and assigner
                // are left joins. An empty poid compares each order with itself, so all match;
                // otherwise "PO12" matches on POId or PONumber. Only status "A" passes, sorted
                // newest SysCreated first, then by POPId.
                model.PurchaseOrdersModelList = (from tbl in context.PurOrds.ToList()
                                                 join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                                                 join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id
                                                 join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id
                                                 join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                                 join sku in context.SKUs.ToList() on tbl.SKUNo equals sku.SKUNo into k
                                                 from tblsku in k.DefaultIfEmpty()
                                                 join pocrt in context.UserProfiles.ToList() on tbl.POCreatedBy equals pocrt.Id
                                                 join poasn in context.UserProfiles.ToList() on tbl.POAssignTo equals poasn.Id
                                                 join poasnby in context.UserProfiles.ToList() on tbl.POAssignBy equals poasnby.Id into tpb
                                                 from tbpasb in tpb.DefaultIfEmpty()
                                                 where
                                                 (
                                                    (tbl.POId == (poid == "" ? tbl.POId : poid) || tbl.PONumber == (poid == "" ? tbl.PONumber : poid))
                                                    && (strdate != "" && enddate != "" ? (tbl.OrderDate.Date >= sdt.Date && tbl.OrderDate.Date <= dt.Date) : (tbl.OrderDate.Date == tbl.OrderDate.Date))
                                                    && (tbl.Status == "A")
                                                    && (tbl.POAssignTo == (emptype == "User" ? id : tbl.POAssignTo))
                                                 )
                                                 orderby tbl.SysCreated descending, tbl.POPId
                                                 select new PurchaseOrdersModel
                                                 {
                                                     // TotalPrice applies the discount per unit: Quantity
                                                     // 10, Price 50, Discount 5 gives 10 × 45 = 450.
                                                     // Because only status "A" passes the filter, Status
                                                     // here is always "Assign". SKUNo is null when no SKU
                                                     // matched, and POSentBy holds the creator's id
                                                     // rather than a name.
                                                     Id = tbl.Id,
                                                     PONumber = tbl.PONumber,
                                                     POId = tbl.POId,
                                                     POFile = tbl.POFile,
                                                     CustomerName = cst.name,
                                                     OrderDate = tbl.OrderDate.ToString(dpDateFormat),
                                                     ExpDlvDate = tbl.ExpDlvDate.ToString(dpDateFormat),
                                                     POCreatedBy = pocrt.Name,
                                                     POAssignTo = poasn.Name,
                                                     POAssignBy = tbpasb != null ? tbpasb.Name : "",
                                                     POSentBy = tbl.POCreatedBy,
                                                     POPId = tbl.POPId,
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
                                                     Discount = tbl.Discount,
                                                     TotalPrice = tbl.Quantity * (tbl.Price - tbl.Discount),
                                                     GST = tbl.GST,
                                                     CstMtrlCode = tbl.CstMtrlCode,
                                                     Status = tbl.Status == "I" ? "Pending" : tbl.Status == "A" ? "Assign" : "",
                                                     Notes = tbl.Notes
                                                 }).ToList();
                // The returned model is the same object passed in, now populated.
                return model;
            }
            catch (Exception ex)
            {
                // The "@~@" separator lets whatever reads this message split out the error text
                // and the controller context that produced it.
                string newErrorMessage = ex.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(newErrorMessage, ex);
            }
        }
    }
}

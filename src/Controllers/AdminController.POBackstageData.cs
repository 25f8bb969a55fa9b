/*
 * Builds the list of purchase orders for the backstage view, optionally narrowed to one order
 * number and an order-date range. Each order is joined in memory with its generated vendor PO,
 * customer, category, brand, unit, SKU, creator and assignee, then projected into a display model.
 * Dates are formatted with dpDateFormat, and each status code is translated into a stage name. Any
 * failure is rethrown with controller and action context appended.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.PurchaseOrdersModelList and returns the same model instance. An empty poid
        /// matches every order; otherwise an order matches when either its POId or its PONumber
        /// equals poid.
        /// </summary>
        private POBackstageViewModel BindPOBackstageViewModel(POBackstageViewModel model, string poid,string strdate, string enddate)
        {
            try
            {
                // Both dates stay at DateTime.MinValue unless supplied; they are only compared
                // when both strings are non-blank, so a single supplied date is parsed but never
                // filters.
                var sdt = default(DateTime);
                var dt = default(DateTime);
                if (!String.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact requires the string to match dpDateFormat exactly; a mismatch
                    // throws, and the catch below rethrows it with context.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat,
                                         System.Globalization.CultureInfo.InvariantCulture);
                }
                if (!String.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat,
                                         System.Globalization.CultureInfo.InvariantCulture);
                }
                // Every source table is materialised with ToList before joining, so the joins and
                // filters run in memory, and customers come from maincontext rather than context.
                // Customer, category, brand, unit and creator are inner joins, so an order without
                // a match in any of them is dropped. The generated PO, SKU and assignee are left
                // joins that leave nulls. Without both dates, the date clause compares OrderDate
                // with itself and passes every row. Orders with status "PPC" are excluded. Results
                // are sorted newest SysCreated first, with ties ordered by POPId.
                var Orders = (from tbl in context.PurOrds.ToList()
                                                        join g in context.POGenerates.ToList()
                                                        on tbl.POPId equals g.POPId into tblpogen
                                                        from tbpo in tblpogen.DefaultIfEmpty()
                                                        join tbl_cust in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals tbl_cust.customer_id
                                                        join tbl_prdctgry in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals tbl_prdctgry.Id
                                                        join tbl_prdbrnd in context.ProductBrands.ToList()
                                                        on tbl.BrandId equals tbl_prdbrnd.Id
                                                        join tbl_unit in context.Uoms.ToList()
                                                        on tbl.UnitId equals tbl_unit.Id
                                                        join tblk in context.SKUs.ToList()
                                                        on tbl?.SKUNo equals tblk.Id into tsk
                                                        from tblsku in tsk.DefaultIfEmpty()
                                                        join tbl_poctdby in context.UserProfiles.ToList() on tbl.POCreatedBy equals tbl_poctdby.Id
                                                        join tbl_poatnby in context.UserProfiles.ToList() on tbl?.POAssignTo equals tbl_poatnby.Id into tpatn
                                                        from tblpoasn in tpatn.DefaultIfEmpty()
                                                        where (tbl.POId == (poid != "" ? poid : tbl.POId) || tbl.PONumber == (poid != "" ? poid : tbl.PONumber)) &&
                                                        (!String.IsNullOrWhiteSpace(strdate) && !String.IsNullOrWhiteSpace(enddate) ? tbl.OrderDate.Date >= sdt.Date && tbl.OrderDate.Date <= dt.Date : tbl.OrderDate.Date == tbl.OrderDate.Date) &&
                                                        tbl.Status != "PPC"
                                                        orderby tbl.SysCreated descending, tbl.POPId
                                                        select new PurchaseOrdersModel()
                                                        {
                                                            // Missing left-join rows become "" for VPONumber and
                                                            // null for POAssignTo and SKUNo. TotalPrice
                                                            // subtracts the discount per unit before
                                                            // multiplying: quantity 10, price 50, discount 5
                                                            // gives 10 * (50 - 5) = 450. CurrentStage maps
                                                            // status codes to stage names, with both "RPA" and
                                                            // "PPP" shown as PaymentProcessing and any unlisted
                                                            // code shown as an empty string.
                                                            Id = tbl.Id,
                                                            PONumber = tbl.PONumber,
                                                            POId = tbl.POId,
                                                            POFile = tbl.POFile,
                                                            CustomerName = tbl_cust.name,
                                                            VPONumber = tbpo != null ? tbpo.VPONumber : "",
                                                            OrderDate = tbl.OrderDate.ToString(dpDateFormat),
                                                            ExpDlvDate = tbl.ExpDlvDate.ToString(dpDateFormat),
                                                            POCreatedBy = tbl_poctdby.Name,
                                                            POAssignTo = tblpoasn?.Name,
                                                            POSentBy = tbl.POCreatedBy,
                                                            POPId = tbl.POPId,
                                                            Product = tbl.ProductId,
                                                            ModelNo = tbl.ModelNo,
                                                            PrdCtgry = tbl_prdctgry.Description,
                                                            HSNCode = tbl.HSNCode,
                                                            Unit = tbl_unit.UOM,
                                                            Brand = tbl_prdbrnd.Name,
                                                            SKUNo = tblsku?.SKUNo,
                                                            SpcRemark = tbl.SpcRemark,
                                                            Quantity = tbl.Quantity,
                                                            Price = tbl.Price,
                                                            Discount = tbl.Discount,
                                                            TotalPrice = tbl.Quantity * (tbl.Price - tbl.Discount),
                                                            GST = tbl.GST,
                                                            CstMtrlCode = tbl.CstMtrlCode,
                                                            CurrentStage = tbl.Status == "I" ? "Assign" : tbl.Status == "A" ? "Sourced" : tbl.Status == "S" ? "Generate" :
                                                                                    tbl.Status == "G" ? "POApproval" :
                                                                                    tbl.Status == "AP" ? "RequestPayment" : tbl.Status == "RP" ? "PRApproval" :
                                                                                    tbl.Status == "RPA" ? "PaymentProcessing" : tbl.Status == "PPP" ? "PaymentProcessing" : tbl.Status == "PPC" ? "MaterialPickup" : tbl.Status == "MR" ? "MaterialReceive" : ""
                                                        }).ToList();
                // The list replaces whatever the model previously held; with no matches it is an
                // empty list, not null.
                model.PurchaseOrdersModelList = Orders;
                return model;
            }
            catch (Exception Ex)
            {
                // The message joins the original text, actionType, actionName, controllerName and
                // the current method name with "@~@" separators, and the original exception is
                // kept as the inner exception.
                string strErrorMessage = Ex.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(strErrorMessage, Ex);
            }


        }
}
}

/*
 * Builds the purchase-order line list for an admin view. It loads purchase-order rows and their
 * lookup tables into memory, joins them, and filters by an order id or number and an optional date
 * range. Each surviving row becomes a PurchaseOrdersModel with a computed total and a display
 * stage. The helper relies on class fields: the data contexts context and maincontext, the date
 * format dpDateFormat, and actionType, actionName and controllerName for error text. Callers pass
 * in a model and get the same instance back with only PurchaseOrdersModelList set, and any failure
 * surfaces as a wrapped exception rather than a partial result.
 */
using Newtonsoft.Json;
using System;
using System.Data.Entity;
using System.Linq;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data.Entity.Validation;
using System.Globalization;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.ViewModels;
using System.Data;
using System.Reflection;
using System.Web.Security.AntiXss;


namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.PurchaseOrdersModelList and returns the same model object. poid selects rows
        /// whose POId or PONumber equals it, and an empty poid selects every row. strdate and
        /// enddate bound OrderDate inclusively and are parsed with dpDateFormat. sts chooses
        /// between a list capped at 100 rows ("0") and the full list (any other value).
        /// </summary>
        private PurchaseOrdersViewModel BindPurchaseOrdersViewModel(PurchaseOrdersViewModel model, string poid, string strdate, string enddate, string sts)
        {
            // Parsing, querying and mapping all run inside this block, so a FormatException from
            // ParseExact ends up wrapped by the catch below, like any query failure.
            try
            {
                // Both bounds start at default(DateTime), midnight of 0001-01-01, and keep that
                // value when their input string is null, empty or whitespace.
                DateTime sdt = default(DateTime);
                DateTime dt = default(DateTime);
                // A blank start date skips parsing here; the range test in the query is then
                // applied or skipped according to its own check against "".
                if (!String.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact needs the input to match dpDateFormat exactly, so a string in any
                    // other layout throws instead of being guessed.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!String.IsNullOrWhiteSpace(enddate))
                {
                    // The end bound is parsed with the same format. Only its date part is used
                    // later, so the time of day of an order never excludes it from the last day.
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                // Both branches run the same joins, filter, ordering and projection. The only
                // difference is that "0" keeps the 100 rows with the newest OrderDate, while other
                // values return everything.
                if (sts == "0")
                {
                    // The joins run in memory over fully loaded tables, which lets rows from
                    // context and maincontext be combined. Customer, category, brand and unit are
                    // inner joins, so a PO line missing any of them is dropped. SKU, PO
                    // generation, payment request and invoice request are left joins that leave a
                    // null entry when nothing matches; a null key such as a missing VPONumber
                    // finds no match. Several matches multiply a line, and Distinct over the
                    // anonymous rows collapses copies whose projected fields are all equal. For
                    // CurrentStage, an invoice request decides first, then a payment request, then
                    // the PO line's own Status: for example a line with status "RPC" and no
                    // related rows shows "Payment Processing", because the earlier "RPC" test
                    // decides. The result is ordered newest OrderDate first, then by POPId
                    // ascending.
                    var data = context.PurOrds
                        .ToList()
                        .Join(maincontext.tbl_customer_master.ToList(),
                        tbl => tbl.CustomerId, cst => cst.customer_id,
                        (tbl, cst) => new { tbl = tbl, cst = cst })
                        .Join(context.ProductCategorys.ToList(), c => c.tbl.PrdCtgryId, prdctg => prdctg.Id, (c, prdctg) => new { c = c, prdctg = prdctg })
                        .Join(context.ProductBrands.ToList(), c => c.c.tbl.BrandId, brnd => brnd.Id, (c, brnd) => new { c = c, brnd = brnd })
                        .Join(context.Uoms.ToList(), c => c.c.c.tbl.UnitId, unt => unt.Id, (c, unt) => new { c = c, unt = unt })
                        .GroupJoin(context.SKUs.ToList(), c => c.c.c.c.tbl?.SKUNo, k => k.SKUNo, (c, k) => new { c = c, tblsku = k })
                        .SelectMany(p => p.tblsku.DefaultIfEmpty(), (c, tblsku) => new { c = c, tblsku = tblsku })
                        .GroupJoin(context.POGenerates.ToList(), c => c.c.c.c.c.c.tbl?.POPId, tbpog => tbpog.POPId, (c, tbpog) => new { c = c, tbpog = tbpog })
                        .SelectMany(p => p.tbpog.DefaultIfEmpty(), (c, tblpog) => new { c = c, tblpog = tblpog })
                        .GroupJoin(context.PORequestPayments.ToList(), c => c.tblpog?.VPONumber, tbpo => tbpo.VPONumber, (c, tbpo) => new { c = c, tbpo = tbpo })
                        .SelectMany(p => p.tbpo.DefaultIfEmpty(), (c, tblporp) => new { c = c, tblporp = tblporp })
                        .GroupJoin(context.RequestInvoices.ToList(), c => c.c.c.c.c.c.c.c.c.c.tbl?.POPId, tbri => tbri.POPId, (c, tbri) => new { c = c, tbri = tbri })
                        .SelectMany(p => p.tbri.DefaultIfEmpty(), (c, tblri) => new { c = c, tblri = tblri })
                        .Where(c => (c.c.c.c.c.c.c.c.c.c.c.c.tbl.POId == (poid == "" ? c.c.c.c.c.c.c.c.c.c.c.c.tbl.POId : poid) || c.c.c.c.c.c.c.c.c.c.c.c.tbl.PONumber == (poid == "" ? c.c.c.c.c.c.c.c.c.c.c.c.tbl.PONumber : poid))
                                    && (strdate != "" && enddate != "" ? (c.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.Date >= sdt.Date && c.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.Date <= dt.Date) : c.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.Date == c.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.Date))
                        .OrderByDescending(tbl => tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate)
                        .ThenBy(tbl => tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.POPId)
                        .Select(tbl => new
                        {
                            Id = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Id,
                            PONumber = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.PONumber,
                            POId = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.POId,
                            POFile = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.POFile,
                            CustomerName = tbl.c.c.c.c.c.c.c.c.c.c.c.cst.name,
                            OrderDate = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.ToString(dpDateFormat),
                            ExpDlvDate = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.ExpDlvDate.ToString(dpDateFormat),
                            POPId = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.POPId,
                            Product = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.ProductId,
                            ModelNo = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.ModelNo,
                            PrdCtgry = tbl.c.c.c.c.c.c.c.c.c.c.prdctg.Description,
                            HSNCode = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.HSNCode,
                            Unit = tbl.c.c.c.c.c.c.c.c.unt.UOM,
                            Brand = tbl.c.c.c.c.c.c.c.c.c.brnd.Name,
                            SKUNo = tbl.c.c.c.c.c.c.tblsku?.SKUNo,
                            SpcRemark = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.SpcRemark,
                            Quantity = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Quantity,
                            Price = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Price,
                            Discount = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Discount,
                            TotalPrice = (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Quantity) * (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Price - tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Discount),
                            GST = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.GST,
                            CstMtrlCode = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.CstMtrlCode,
                            Status = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status,
                            CurrentStage = tbl.tblri == null ? tbl.c.c.tblporp == null ?
                            (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "I" ? "Assign" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "A" ? "Sourced" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "S" ? "Generate" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "G" ? "POApproval" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "AP" ? "RequestPayment" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RP" ? "PRApproval" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RPA" ? "Payment Processing" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RPC" ? "Payment Processing" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RPC" ? "PRApproval" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RPP" ? "PRApproval" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "PPP" ? "Payment Processing" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "PPC" ? "Material Pickup" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "MR" ? "Material Receive" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "MRP" ? "Material Receive" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "MRC" ? "Material Receive" : "")))))))))))))))
                            : (tbl.c.c.tblporp.Status == "RP" ? "PRApproval" : (tbl.c.c.tblporp.Status == "RPA" ? "Payment Processing" : (tbl.c.c.tblporp.Status == "RPP" ? "PRApproval" : (tbl.c.c.tblporp.Status == "RPC" ? "PRApproval" : (tbl.c.c.tblporp.Status == "PPP" ? "Payment Processing" : (tbl.c.c.tblporp.Status == "PPC" ? "Payment Processing" : "")))))) : (tbl.tblri.Status == "RI" ? "Requested Invoice" : (tbl.tblri.Status == "IU" ? "Stock Out" : (tbl.tblri.Status == "SO" ? "Dispatched" : "")))
                        })
                        .Distinct()
                        .Take(100)
                        .ToList();

                    // Copies each projected row into a PurchaseOrdersModel field for field.
                    // TotalPrice was already worked out as Quantity times (Price minus Discount):
                    // 5 units at 200 with a discount of 20 give 5 × 180 = 900. OrderDate and
                    // ExpDlvDate arrive as strings formatted with dpDateFormat. The second
                    // Take(100) keeps this branch's cap in place at the model level as well.
                    model.PurchaseOrdersModelList = data.Select(tbl => new PurchaseOrdersModel
                    {
                        Id = tbl.Id,
                        PONumber = tbl.PONumber,
                        POId = tbl.POId,
                        POFile = tbl.POFile,
                        CustomerName = tbl.CustomerName,
                        OrderDate = tbl.OrderDate,
                        ExpDlvDate = tbl.ExpDlvDate,
                        POPId = tbl.POPId,
                        Product = tbl.Product,
                        ModelNo = tbl.ModelNo,
                        PrdCtgry = tbl.PrdCtgry,
                        HSNCode = tbl.HSNCode,
                        Unit = tbl.Unit,
                        Brand = tbl.Brand,
                        SKUNo = tbl.SKUNo,
                        SpcRemark = tbl.SpcRemark,
                        Quantity = tbl.Quantity,
                        Price = tbl.Price,
                        Discount = tbl.Discount,
                        TotalPrice = tbl.TotalPrice,
                        GST = tbl.GST,
                        CstMtrlCode = tbl.CstMtrlCode,
                        Status = tbl.Status,
                        CurrentStage = tbl.CurrentStage
                    }).Distinct().Take(100).ToList();
                }
                else
                {
                    // Same query as the capped branch with the limit removed, so every matching
                    // line is loaded, joined and returned. With an empty poid and no date range,
                    // that means every purchase-order line that has a customer, category, brand
                    // and unit.
                    var data = context.PurOrds
                        .ToList()
                        .Join(maincontext.tbl_customer_master.ToList(),
                        tbl => tbl.CustomerId, cst => cst.customer_id,
                        (tbl, cst) => new { tbl = tbl, cst = cst })
                        .Join(context.ProductCategorys.ToList(), c => c.tbl.PrdCtgryId, prdctg => prdctg.Id, (c, prdctg) => new { c = c, prdctg = prdctg })
                        .Join(context.ProductBrands.ToList(), c => c.c.tbl.BrandId, brnd => brnd.Id, (c, brnd) => new { c = c, brnd = brnd })
                        .Join(context.Uoms.ToList(), c => c.c.c.tbl.UnitId, unt => unt.Id, (c, unt) => new { c = c, unt = unt })
                        .GroupJoin(context.SKUs.ToList(), c => c.c.c.c.tbl?.SKUNo, k => k.SKUNo, (c, k) => new { c = c, tblsku = k })
                        .SelectMany(p => p.tblsku.DefaultIfEmpty(), (c, tblsku) => new { c = c, tblsku = tblsku })
                        .GroupJoin(context.POGenerates.ToList(), c => c.c.c.c.c.c.tbl?.POPId, tbpog => tbpog.POPId, (c, tbpog) => new { c = c, tbpog = tbpog })
                        .SelectMany(p => p.tbpog.DefaultIfEmpty(), (c, tblpog) => new { c = c, tblpog = tblpog })
                        .GroupJoin(context.PORequestPayments.ToList(), c => c.tblpog?.VPONumber, tbpo => tbpo.VPONumber, (c, tbpo) => new { c = c, tbpo = tbpo })
                        .SelectMany(p => p.tbpo.DefaultIfEmpty(), (c, tblporp) => new { c = c, tblporp = tblporp })
                        .GroupJoin(context.RequestInvoices.ToList(), c => c.c.c.c.c.c.c.c.c.c.tbl?.POPId, tbri => tbri.POPId, (c, tbri) => new { c = c, tbri = tbri })
                        .SelectMany(p => p.tbri.DefaultIfEmpty(), (c, tblri) => new { c = c, tblri = tblri })
                        .Where(c => (c.c.c.c.c.c.c.c.c.c.c.c.tbl.POId == (poid == "" ? c.c.c.c.c.c.c.c.c.c.c.c.tbl.POId : poid) || c.c.c.c.c.c.c.c.c.c.c.c.tbl.PONumber == (poid == "" ? c.c.c.c.c.c.c.c.c.c.c.c.tbl.PONumber : poid))
                                    && (strdate != "" && enddate != "" ? (c.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.Date >= sdt.Date && c.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.Date <= dt.Date) : c.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.Date == c.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.Date))
                        .OrderByDescending(tbl => tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate)
                        .ThenBy(tbl => tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.POPId)
                        .Select(tbl => new
                        {
                            Id = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Id,
                            PONumber = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.PONumber,
                            POId = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.POId,
                            POFile = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.POFile,
                            CustomerName = tbl.c.c.c.c.c.c.c.c.c.c.c.cst.name,
                            OrderDate = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.OrderDate.ToString(dpDateFormat),
                            ExpDlvDate = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.ExpDlvDate.ToString(dpDateFormat),
                            POPId = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.POPId,
                            Product = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.ProductId,
                            ModelNo = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.ModelNo,
                            PrdCtgry = tbl.c.c.c.c.c.c.c.c.c.c.prdctg.Description,
                            HSNCode = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.HSNCode,
                            Unit = tbl.c.c.c.c.c.c.c.c.unt.UOM,
                            Brand = tbl.c.c.c.c.c.c.c.c.c.brnd.Name,
                            SKUNo = tbl.c.c.c.c.c.c.tblsku?.SKUNo,
                            SpcRemark = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.SpcRemark,
                            Quantity = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Quantity,
                            Price = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Price,
                            Discount = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Discount,
                            TotalPrice = (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Quantity) * (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Price - tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Discount),
                            GST = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.GST,
                            CstMtrlCode = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.CstMtrlCode,
                            Status = tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status,
                            CurrentStage = tbl.tblri == null ? tbl.c.c.tblporp == null ?
                            (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "I" ? "Assign" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "A" ? "Sourced" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "S" ? "Generate" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "G" ? "POApproval" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "AP" ? "RequestPayment" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RP" ? "PRApproval" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RPA" ? "Payment Processing" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RPC" ? "Payment Processing" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RPC" ? "PRApproval" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "RPP" ? "PRApproval" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "PPP" ? "Payment Processing" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "PPC" ? "Material Pickup" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "MR" ? "Material Receive" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "MRP" ? "Material Receive" : (tbl.c.c.c.c.c.c.c.c.c.c.c.tbl.Status == "MRC" ? "Material Receive" : "")))))))))))))))
                            : (tbl.c.c.tblporp.Status == "RP" ? "PRApproval" : (tbl.c.c.tblporp.Status == "RPA" ? "Payment Processing" : (tbl.c.c.tblporp.Status == "RPP" ? "PRApproval" : (tbl.c.c.tblporp.Status == "RPC" ? "PRApproval" : (tbl.c.c.tblporp.Status == "PPP" ? "Payment Processing" : (tbl.c.c.tblporp.Status == "PPC" ? "Payment Processing" : "")))))) : (tbl.tblri.Status == "RI" ? "Requested Invoice" : (tbl.tblri.Status == "IU" ? "Stock Out" : (tbl.tblri.Status == "SO" ? "Dispatched" : "")))
                        })
                        .Distinct()
                        .ToList();

                    // Maps the uncapped rows into PurchaseOrdersModel in the order the query
                    // produced, keeping the newest OrderDate first and then POPId ascending.
                    model.PurchaseOrdersModelList = data.Select(tbl => new PurchaseOrdersModel
                    {
                        Id = tbl.Id,
                        PONumber = tbl.PONumber,
                        POId = tbl.POId,
                        POFile = tbl.POFile,
                        CustomerName = tbl.CustomerName,
                        OrderDate = tbl.OrderDate,
                        ExpDlvDate = tbl.ExpDlvDate,
                        POPId = tbl.POPId,
                        Product = tbl.Product,
                        ModelNo = tbl.ModelNo,
                        PrdCtgry = tbl.PrdCtgry,
                        HSNCode = tbl.HSNCode,
                        Unit = tbl.Unit,
                        Brand = tbl.Brand,
                        SKUNo = tbl.SKUNo,
                        SpcRemark = tbl.SpcRemark,
                        Quantity = tbl.Quantity,
                        Price = tbl.Price,
                        Discount = tbl.Discount,
                        TotalPrice = tbl.TotalPrice,
                        GST = tbl.GST,
                        CstMtrlCode = tbl.CstMtrlCode,
                        Status = tbl.Status,
                        CurrentStage = tbl.CurrentStage
                    }).Distinct().ToList();
                }
                // The caller's model is changed in place; returning it allows chaining but creates
                // no copy.
                return model;
            }
            catch (Exception ex)
            {
                // The message joins five parts with "@~@" in a fixed order: the original error
                // text, actionType, actionName, controllerName and this method's name taken by
                // reflection.
                string outputErrMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is passed as the inner exception, so its type and stack
                // trace stay reachable from the new one.
                throw new Exception(outputErrMsg, ex);
            }
        }
    }
}

/*
 * Builds the purchase-order report for the admin controller. It loads the caller's profile and
 * parses the optional date range. It then loads each table fully into memory and joins them there,
 * filtering on purchase order, customer, assignee and order date. Each row becomes a
 * PurchaseOrdersModel with a computed line total and a readable current stage. Any failure is
 * rethrown with context attached.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Globalization;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using System.Data.Entity.Validation;
using System.Data.Entity.Infrastructure;
using Vendor_Zenrino.ViewModels;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Web.UI;
using System.Security.Cryptography;
using System.Security.Claims;
using System.Web.Security;


namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
		 #region POReport
	 /// <summary>
	 /// Fills and returns the same model it receives. An empty string for poid, customer or user
	 /// turns that filter off. For sts "0" the list is capped and a grand total is set.
	 /// </summary>
	 private POReportViewModel BindPOReportViewModel(POReportViewModel model, string poid, string strdate, string enddate,string customer,string user,string sts)
        {
            try
            {
                // The profile's EmpType and Id are read here so that "User" accounts can later be
                // limited to the orders assigned to them.
                model.UserProfileModels = GetUserProfileModels(cUserId);
                string emptype = model.UserProfileModels.EmpType;
                string id = model.UserProfileModels.Id;
                // Both bounds stay at DateTime.MinValue unless parsed. The date filter below
                // applies whenever neither string is exactly empty, so a null or whitespace bound
                // leaves it at year 1.
                DateTime dt = new DateTime();
                DateTime sdt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws when the text does not match dpDateFormat. The catch block
                    // below wraps that exception.
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                }
                // Every source is turned into a list with ToList before joining, so the joins and
                // filters run in memory. Category, brand, unit and customer are inner joins, so an
                // order missing any of them is dropped. SKU, generated PO, payment request,
                // invoice and assignee are left joins and may be null. The payment join keys on
                // tblpog?.VPONumber, which is null when no generated PO exists. A PO number in
                // poid matches either POId or PONumber. Results are ordered newest order date
                // first, then by POPId.
                var list =
                 (from tbl in context.PurOrds.ToList()
                  join cst in maincontext.tbl_customer_master.ToList() on tbl.CustomerId equals cst.customer_id
                  join prdctg in context.ProductCategorys .ToList() on tbl.PrdCtgryId equals prdctg.Id
                  join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id
                  join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                  join k in context.SKUs.ToList() on tbl.SKUNo equals k.SKUNo into tbsku
                  from tblsku in tbsku.DefaultIfEmpty()
                  join tbpog in context.POGenerates.ToList() on tbl.POPId equals tbpog.POPId into po
                  from tblpog in po.DefaultIfEmpty()
                  join tbpo in context.PORequestPayments.ToList() on tblpog?.VPONumber equals tbpo.VPONumber into pr
                  from tblporp in pr.DefaultIfEmpty()
                  join tbri in context.RequestInvoices.ToList() on tbl.POPId equals tbri.POPId into ri
                  from tblri in ri.DefaultIfEmpty()
                  join tps in context.UserProfiles.ToList() on tbl.POAssignTo equals tps.Id into poasn
                  from tblpoasn in poasn.DefaultIfEmpty()
                  where ((tbl.POId == (poid == "" ? tbl.POId : poid)) || (tbl.PONumber == (poid == "" ? tbl.PONumber : poid)))
                  && (cst.customer_id == (customer == "" ? cst.customer_id : customer)) && ((tbl.POAssignTo == (user == "" ? tbl.POAssignTo : user)) && (strdate != "" && enddate != "" ? ((tbl.OrderDate.Date >= sdt.Date) && (tbl.OrderDate.Date <= dt.Date)) : tbl.OrderDate.Date == tbl.OrderDate.Date)) && (tbl.POAssignTo == (emptype == "User" ? id : tbl.POAssignTo ))
                  orderby tbl.OrderDate descending, tbl.POPId
                  select new {
                 // The stage is chosen by precedence. An invoice row wins ("RI", "IU" or "SO").
                 // Next comes a payment request row, then the order's own Status. For example,
                 // Status "AP" with neither row gives "RequestPayment", and an unmatched code
                 // gives an empty string. TotalPrice is Quantity times (Price minus Discount), so
                 // 3 × (100 − 10) = 270. Distinct on these anonymous objects compares every
                 // projected value, which removes rows repeated by one-to-many left joins.
                 tbl_ID = tbl.Id
                 ,
                 tbl_PONumber = tbl.PONumber
                 ,
                 tbl_POId = tbl.POId
                 ,
                 tbl_POFile = tbl.POFile
                 ,
                 tbl_CustomerName = cst.name
                 ,
                 tbl_OrderDate = tbl.OrderDate.ToString(dpDateFormat)
                 ,
                 tbl_ExpDlvDate = tbl.ExpDlvDate.ToString(dpDateFormat)
                 ,
                 tbl_POAssignTo = tblpoasn?.Name
                 ,
                 tbl_POPId = tbl.POPId
                 ,
                 tbl_Product = tbl.ProductId
                 ,
                 tbl_ModelNo = tbl.ModelNo
                 ,
                 tbl_PrdCtgry = prdctg.Description
                 ,
                 tbl_HSNCode = tbl.HSNCode
                 ,
                 tbl_Unit = unt.UOM
                 ,
                 tbl_Brand = brnd.Name
                 ,
                 tbl_SKUNo = tblsku?.SKUNo
                 ,
                 tbl_SpcRemark = tbl.SpcRemark
                 ,
                 tbl_Quantity = tbl.Quantity
                 ,
                 tbl_Price = tbl.Price
                 ,
                 tbl_Discount = tbl.Discount
                 ,
                 tbl_TotalPrice = tbl.Quantity*(tbl.Price-tbl.Discount)
                 ,
                 tbl_GST = tbl.GST
                 ,
                 tbl_CstMtrlCode=tbl.CstMtrlCode
                 ,
                 tbl_Status = tbl.Status
                 ,
                 tbl_CurrentStage=(tblri == null? (tblporp == null? (tbl.Status == "I"? "Assign" : (tbl.Status == "A"? "Sourced" : (tbl.Status == "S"? "Generate" : (tbl.Status == "G"? "POApproval" : (tbl.Status == "AP"? "RequestPayment" : (tbl.Status== "RP"? "PRApproval": (tbl.Status=="RPA" ? "Payment Processing" : (tbl.Status == "RPC"? "Payment Processing" : ( tbl.Status == "RPC"? "PRApproval" : ( tbl.Status == "RPP"? "PRApproval" :(tbl.Status == "PPP" ? "Payment Processing": (tbl.Status == "PPC" ? "Material Pickup":(tbl.Status=="MR" ? "Material Receive" : (tbl.Status=="MRP" ? "Material Receive":(tbl.Status=="MRC" ? "Material Receive": ""))))))))))))))) : 
                (tblporp.Status == "RP" ? "PRApproval" : (tblporp.Status == "RPA" ? "Payment Processing": (tblporp.Status == "RPP" ? "PRApproval" : (tblporp.Status == "RPC" ? "PRApproval" 
                : (tblporp.Status == "PPP" ? "Payment Processing" : (tblporp.Status == "PPC" ? "Payment Processing" : ""))))))):(tblri.Status=="RI" ? "Requested Invoice" : (tblri.Status=="IU" ? "Stock Out" : (tblri.Status=="SO" ? "Dispatched":""))))
                 }).Distinct().ToList();
                // Copies each projected row field by field into the view model type. The list
                // keeps the order set by the query.
                model.PurchaseOrdersModelList = list.Select(tbl => new PurchaseOrdersModel
                {
                    Id = tbl.tbl_ID,
                    PONumber = tbl.tbl_PONumber,
                    POId = tbl.tbl_POId,
                    POFile = tbl.tbl_POFile,
                    CustomerName = tbl.tbl_CustomerName,
                    OrderDate = tbl.tbl_OrderDate,
                    ExpDlvDate = tbl.tbl_ExpDlvDate,
                    POAssignTo = tbl.tbl_POAssignTo,
                    POPId = tbl.tbl_POPId,
                    Product = tbl.tbl_Product,
                    ModelNo = tbl.tbl_ModelNo,
                    PrdCtgry = tbl.tbl_PrdCtgry,
                    HSNCode = tbl.tbl_HSNCode,
                    Unit = tbl.tbl_Unit,
                    Brand = tbl.tbl_Brand,
                    SKUNo = tbl.tbl_SKUNo,
                    SpcRemark = tbl.tbl_SpcRemark,
                    Quantity = tbl.tbl_Quantity,
                    Price = tbl.tbl_Price,
                    Discount = tbl.tbl_Discount,
                    TotalPrice = tbl.tbl_TotalPrice,
                    GST = tbl.tbl_GST,
                    CstMtrlCode=tbl.tbl_CstMtrlCode,
                    Status = tbl.tbl_Status,
                    CurrentStage=tbl.tbl_CurrentStage
                }).Distinct().ToList();

                // Only sts "0" caps the list at the first 1000 rows and computes a total. Other
                // values keep the full list and do not set TotalPrice here.
                if (sts == "0")
                {
                    model.PurchaseOrdersModelList = model.PurchaseOrdersModelList.Take(1000).ToList();
                    // The total sums only the capped rows and is rounded with Math.Round's default
                    // midpoint rule. This assumes PurchaseOrdersModels is already non-null on the
                    // incoming model.
                    model.PurchaseOrdersModels.TotalPrice = Math.Round(model.PurchaseOrdersModelList.Sum(d => d.TotalPrice));
                }

                return model;
            }
            catch (Exception e)
            {
                // The message joins the error text, action type, action name, controller name and
                // this method's name with "@~@". The original exception is kept as the inner
                // exception.
                string action = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(action, e);
            }
        }



        #endregion POReport
    }
}

/*
 * Reads the current user's pending imported purchase-order rows (status "N"), turns them into
 * display models with customer, vendor, last-vendor and brand names looked up from other tables,
 * and then deletes those same rows so they appear in only one result. Any failure is rethrown with
 * the action, controller and method names packed into the message.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        #region ImportPOSource
        /// <summary>
        /// Fills the list on the model passed in and returns that same instance, so the caller's
        /// object is changed rather than copied.
        /// </summary>
        private ImportPOSourceViewModel BindImportPOSourceViewModel(ImportPOSourceViewModel model)
        {
            try
            {
                // Each source is loaded with ToList first, so the joins and the filter run in
                // memory. The customer join is inner, so a row whose Customer has no match is
                // dropped. Vendor, last vendor and brand are left joins, so a missing match gives
                // empty text or "Brand not Available".
                model.ImportPOSourceModelList = (from tbl in context.ImportPOSources.ToList()
                                                 join cst in maincontext.tbl_customer_master.ToList() on tbl.Customer equals cst.customer_id
                                                 join tblven in context.VendorInfos.ToList() on tbl.Vendor equals tblven.Id
                                                 into c
                                                 from ven in c.DefaultIfEmpty()
                                                 join tblve in context.VendorInfos.ToList() on tbl.LastVendor equals tblve.Id
                                                 into ce
                                                 from lven in ce.DefaultIfEmpty()
                                                 join tblbrn in context.ProductBrands.ToList() on tbl.Brand equals tblbrn.Id
                                                 into cbr
                                                 from tbbr in cbr.DefaultIfEmpty()
                                                 where tbl.SysCreator == cUserId && tbl.Status == "N"
                                                 select new ImportPOSourceModel
                                                 {
                                                     Id = tbl.Id,
                                                     Customer = cst.name,
                                                     CustomerPONo = tbl.CustomerPONo,
                                                     POPId = tbl.POPId,
                                                     EnqPId = tbl.EnqPId,
                                                     Product = tbl.Product,
                                                     ModelNo = tbl.ModelNo,
                                                     Brand = tbbr != null ? tbbr.Name : "Brand not Available",
                                                     SalePrice = tbl.SalePrice,
                                                     Quantity = tbl.Quantity,
                                                     ListPrice = tbl.ListPrice,
                                                     Vendor = ven != null ? ven.CompanyName : "",
                                                     VendorPrice = tbl.VendorPrice,
                                                     VendorDiscount = tbl.VendorDiscount,
                                                     LastVendor = lven != null ? lven.CompanyName : "",
                                                     LastVendorPrice = tbl.LastVendorPrice,
                                                     GST = tbl.GST,
                                                 }).ToList();
                //Remove data from Table stored by login user
                var modelList = context.ImportPOSources.Where(d => d.Status == "N" && d.SysCreator == cUserId).ToList();
                // The result list above is already materialized, so removing the rows here does
                // not empty the returned model. A later call for the same user will not find these
                // rows again.
                context.ImportPOSources.RemoveRange(modelList);
                // Nothing is deleted in the database until this save runs.
                context.SaveChanges();
                return model;
            }
            catch (Exception ex)
            {
                // The error message, action type, action name, controller name and this method's
                // name are joined with the "@~@" separator into a single string.
                string actionResult = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is kept as the inner exception, so its stack trace is not
                // lost.
                throw new Exception(actionResult, ex);
            }
        }
        #endregion
    }
}

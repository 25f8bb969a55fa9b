/*
 * Builds the current user's list of pending import rows for display and then deletes those rows.
 * Import rows, vendors and brands come from one data context and customers from another, and they
 * are joined in memory. Because the same call removes the rows it has just read, the returned list
 * afterwards holds data no longer stored in ImportSources.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Data.Entity;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using System.Web;

namespace Vendor_Zenrino.Controllers
{
    [EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills model.ImportSourceModelList and returns the same model instance; as a side effect
        /// it deletes the rows it lists, so a later call will not find those rows again.
        /// </summary>
        private ImportSourceViewModel BindImportSourceViewModel(ImportSourceViewModel model)
        {
            try
            {
                // Each source is materialised with ToList first, so the joins run in memory, which
                // lets customers from maincontext join rows from context. The customer join is
                // inner: a row whose Customer matches no customer_id is left out of the list,
                // though the delete below still removes it. The vendor and brand joins are left
                // joins, so a missing Vendor2 gives an empty name and a missing Brand gives "Brand
                // not Available".
                model.ImportSourceModelList = (from tbl in context.ImportSources.ToList()
                                               join cst in maincontext.tbl_customer_master.ToList()
                                               on tbl.Customer equals cst.customer_id
                                               join ven1 in context.VendorInfos.ToList()
                                               on tbl.Vendor1 equals ven1.Id into tblven1_join
                                               from tbve1 in tblven1_join.DefaultIfEmpty()
                                               join ven2 in context.VendorInfos.ToList()
                                               on tbl.Vendor2 equals ven2.Id into tblven2_join
                                               from tbve2 in tblven2_join.DefaultIfEmpty()
                                               join ven3 in context.VendorInfos.ToList()
                                               on tbl.Vendor3 equals ven3.Id into tblven3_join
                                               from tbve3 in tblven3_join.DefaultIfEmpty()
                                               join brn in context.ProductBrands.ToList()
                                               on tbl.Brand equals brn.Id into tblbrn_join
                                               from tbbr in tblbrn_join.DefaultIfEmpty()
                                               where tbl.Status == "N" && tbl.SysCreator == cUserId
                                               select new ImportSourceModel
                                               {
                                                   Id = tbl.Id,
                                                   Customer = cst.name,
                                                   EnqPId = tbl.EnqPId,
                                                   Product = tbl.Product,
                                                   ModelNo = tbl.ModelNo,
                                                   Brand = (tbbr != null ? tbbr.Name : "Brand not Available"),
                                                   TargetPrice = tbl.TargetPrice,
                                                   Quantity = tbl.Quantity,
                                                   ListPrice = tbl.ListPrice,
                                                   Vendor1 = (tbve1 != null ? tbve1.CompanyName : ""),
                                                   Vendor1Price = tbl.Vendor1Price,
                                                   Vendor1Discount = tbl.Vendor1Discount,
                                                   Vendor2 = (tbve2 != null ? tbve2.CompanyName : ""),
                                                   Vendor2Price = tbl.Vendor2Price,
                                                   Vendor2Discount = tbl.Vendor2Discount,
                                                   Vendor3 = (tbve3 != null ? tbve3.CompanyName : ""),
                                                   Vendor3Price = tbl.Vendor3Price,
                                                   Vendor3Discount = tbl.Vendor3Discount,
                                                   GST = tbl.GST
                                               }).ToList();
                // This runs after the list is materialised, so the returned items are already
                // copied before rows matching the same Status "N" and creator test are removed and
                // saved.
                var lstDelete = context.ImportSources.Where(d=>d.Status == "N" && d.SysCreator == cUserId).ToList();
                context.ImportSources.RemoveRange(lstDelete);
                context.SaveChanges();
                return model;
            }
            catch (Exception ex)
            {
                // Wraps the error with its message, actionType, actionName, controllerName and
                // this method's name, separated by "@~@", and keeps the original as the inner
                // exception.
                string status = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(status, ex);
            }}
    }
}

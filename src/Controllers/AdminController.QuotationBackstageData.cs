/*
 * Builds the enquiry list for the quotation backstage view by reading whole enquiry, customer,
 * category, brand, unit, SKU and quotation tables into memory and joining them there. Optional
 * filters narrow the rows to one enquiry id and an inclusive date range. Rows are projected into
 * EnquiriesModel with a readable stage label, and the result is capped at 1000. Any failure is
 * rethrown with the controller's action and method context appended.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        // Functions   
        private QuotationBackstageViewModel BindQuotationBackstageViewModel(QuotationBackstageViewModel model, string enqid, string strdate, string enddate)
        {
            try
            {
                // Both dates stay DateTime.MinValue when their input is blank. The range filter
                // only applies when both strings are non-blank, and then those defaults are never
                // compared.
                DateTime sdt = new DateTime(), dt = new DateTime();
                // ParseExact throws when the text does not match dpDateFormat exactly; that
                // exception is caught below and wrapped with context.
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    sdt = DateTime.ParseExact(strdate, dpDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    dt = DateTime.ParseExact(enddate, dpDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                }

                // Customer, category, brand and unit are inner joins, so an enquiry missing any of
                // them is dropped; SKU and quotation are left joins, so those may be null. An
                // empty enqid compares EnqId with itself, which lets every enquiry through. When
                // either date is blank the date test also compares a value with itself, so no
                // range applies. Bounds compare only the date part, so an enquiry at 15:30 on the
                // end date is kept. Status codes map to labels, e.g. "S" gives "Quoted"; an
                // unknown code gives an empty string.
                model.EnquiriesModelList = context.Enquiries.ToList().Join(maincontext.tbl_customer_master.ToList(), tbl => tbl.CustomerId, cst => cst.customer_id, (tbl, cst) => new { tbl = tbl, cst = cst })
                .Join(context.ProductCategorys.ToList(), c => c.tbl.PrdCtgryId, prdctg => prdctg.Id, (c, prdctg) => new { c = c, prdctg = prdctg })
                .Join(context.ProductBrands.ToList(), c => c.c.tbl.BrandId, brnd => brnd.Id, (c, brnd) => new { c = c, brnd = brnd })
                .Join(context.Uoms.ToList(), c => c.c.c.tbl.UnitId, unt => unt.Id, (c, unt) => new { c = c, unt = unt })
                .GroupJoin(context.SKUs.ToList(), c => c.c.c.c.tbl?.SKUNo, k => k.SKUNo, (c, k) => new { c = c, k = k })
                 .SelectMany(c => c.k.DefaultIfEmpty(), (c, tblsku) => new { c = c, tblsku = tblsku })
                  .GroupJoin(context.Quotations.ToList(), c => c.c.c.c.c.c.tbl?.EnqPId, tbpog => tbpog.EnqPId, (c, tbpog) => new { c = c, tbpog = tbpog })
                .SelectMany(c => c.tbpog.DefaultIfEmpty(), (c, tblpog) => new { c = c, tblpog = tblpog })
                .Where(c => c.c.c.c.c.c.c.c.tbl.EnqId == (string.IsNullOrEmpty(enqid) ? c.c.c.c.c.c.c.c.tbl.EnqId : enqid)
                        && (!string.IsNullOrWhiteSpace(strdate) && !string.IsNullOrWhiteSpace(enddate) ? c.c.c.c.c.c.c.c.tbl.EnquiryDate.Date >= sdt.Date && c.c.c.c.c.c.c.c.tbl.EnquiryDate.Date <= dt.Date : c.c.c.c.c.c.c.c.tbl.EnquiryDate.Date == c.c.c.c.c.c.c.c.tbl.EnquiryDate.Date))
                .OrderByDescending(c => c.c.c.c.c.c.c.c.tbl.EnquiryDate)
                .ThenBy(c => c.c.c.c.c.c.c.c.tbl.EnqPId)
                .Select(c => new EnquiriesModel
                {
                    Id = c.c.c.c.c.c.c.c.tbl.Id,
                    EnqId = c.c.c.c.c.c.c.c.tbl.EnqId,
                    CustomerName = c.c.c.c.c.c.c.c.cst.name,
                    EnquiryDate = c.c.c.c.c.c.c.c.tbl.EnquiryDate.ToString(dpDateFormat),
                    EndDate = c.c.c.c.c.c.c.c.tbl.EndDate.ToString(dpDateFormat),
                    EnqPId = c.c.c.c.c.c.c.c.tbl.EnqPId,
                    Product = c.c.c.c.c.c.c.c.tbl.ProductId,
                    ModelNo = c.c.c.c.c.c.c.c.tbl.ModelNo,
                    PrdCtgry = c.c.c.c.c.c.c.prdctg.Description,
                    HSNCode = c.c.c.c.c.c.c.c.tbl.HSNCode,
                    Unit = c.c.c.c.c.unt.UOM,
                    Brand = c.c.c.c.c.c.brnd.Name,
                    SKUNo = c.c.c.tblsku?.SKUNo,
                    SpcRemark = c.c.c.c.c.c.c.c.tbl.SpcRemark,
                    Quantity = c.c.c.c.c.c.c.c.tbl.Quantity,
                    Price = c.c.c.c.c.c.c.c.tbl.Price,
                    TotalPrice = c.c.c.c.c.c.c.c.tbl.Quantity * c.c.c.c.c.c.c.c.tbl.Price,
                    CstMtrlCode = c.c.c.c.c.c.c.c.tbl.CstMtrlCode,
                    Status = c.c.c.c.c.c.c.c.tbl.Status,
                    CurrentStage = c.c.c.c.c.c.c.c.tbl.Status == "AP" ? "Quot Approved" : c.c.c.c.c.c.c.c.tbl.Status == "G" ? "Quot Approve" : c.c.c.c.c.c.c.c.tbl.Status == "Q" ? "Quotation" : c.c.c.c.c.c.c.c.tbl.Status == "S" ? "Quoted" : c.c.c.c.c.c.c.c.tbl.Status == "A" ? "Sourced" : c.c.c.c.c.c.c.c.tbl.Status == "I" ? "Assign" : ""
                }).Distinct().Take(1000).ToList();

                // The same model instance passed in is returned with EnquiriesModelList replaced.
                return model;
            }
            catch (Exception ex)
            {
                // The parts are joined with "@~@", so a reader can split the message into the
                // error text, action type, action name, controller and method.
                var newMessage = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is kept as InnerException, so its stack trace is not
                // lost.
                throw new Exception(newMessage, ex);
            }
        }
    }
}

/*
 * Turns the rows of an uploaded spreadsheet into ImportSource records and serves the EnquiryRegret
 * admin page. ImportSourceExcel reads the first worksheet by column position and skips rows with a
 * blank first cell. It swaps customer, brand and vendor names for their ids through
 * case-insensitive lookups, and it swaps blank numbers for zero. It returns the records without
 * saving them. EnquiryRegret checks page access for the current user, then builds and binds its
 * view model or redirects to AccessDenied.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Builds one ImportSource per non-blank row of the file at spath, in sheet order. Rows are
        /// not deduplicated, so a repeated row yields two records. A missing file makes File.Open
        /// throw before any row is read.
        /// </summary>
        public List<ImportSource> ImportSourceExcel(string spath)
        {
            List<ImportSource> oilist = new List<ImportSource>();
            string excelConnectionString = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR=YES;\"", spath);
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ZenrinoVendConSetting"].ConnectionString;
            System.IO.FileStream excelStream = System.IO.File.Open(spath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            // The using block closes the file stream after the reader is done, whether the loop
            // finishes or throws.
            using (excelStream)
            {
                // The first worksheet is read with ExcelDataReader; its first row is the header.
                using (ExcelDataReader.IExcelDataReader dr = ExcelDataReader.ExcelReaderFactory.CreateReader(excelStream))
                {
                    // Columns are read by index, so the sheet's column order must match the
                    // assignments below. Header names are never checked.
                    DataTable dt = ReadFirstSheet(dr);

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // A null cell falls back to "" and a DBNull cell's ToString gives "", so
                        // both count as blank. Trim then turns a whitespace-only cell into "" as
                        // well.
                        string FirstCell = (dt.Rows[i][0]?.ToString() != null ? dt.Rows[i][0]?.ToString() : "").Trim();
                        // Only rows with text in column 0 are imported, and column 0 itself is not
                        // copied to the record. Trailing empty rows in the sheet are skipped here.
                        if (FirstCell != "")
                        {
                            // Columns 1 to 18 are read in order: customer, enquiry id, product,
                            // brand, model, target price, quantity, list price, three vendor
                            // name/price/discount triples, then GST. For example, a cell holding "
                            // Acme " becomes "Acme".
                            string Customer = (dt.Rows[i][1]?.ToString() != null ? dt.Rows[i][1]?.ToString() : "").Trim();
                            string InqPId = (dt.Rows[i][2]?.ToString() != null ? dt.Rows[i][2]?.ToString() : "").Trim();
                            string Product = (dt.Rows[i][3]?.ToString() != null ? dt.Rows[i][3]?.ToString() : "").Trim();
                            string Brand = (dt.Rows[i][4]?.ToString() != null ? dt.Rows[i][4]?.ToString() : "").Trim();
                            string ModelNo = (dt.Rows[i][5]?.ToString() != null ? dt.Rows[i][5]?.ToString() : "").Trim();
                            string TargetPrice = (dt.Rows[i][6]?.ToString() != null ? dt.Rows[i][6]?.ToString() : "").Trim();
                            string Quantity = (dt.Rows[i][7]?.ToString() != null ? dt.Rows[i][7]?.ToString() : "").Trim();
                            string ListPrice = (dt.Rows[i][8]?.ToString() != null ? dt.Rows[i][8]?.ToString() : "").Trim();
                            string Vendor1 = (dt.Rows[i][9]?.ToString() != null ? dt.Rows[i][9]?.ToString() : "").Trim();
                            string Vendor1Price = (dt.Rows[i][10]?.ToString() != null ? dt.Rows[i][10]?.ToString() : "").Trim();
                            string Vendor1Discount = (dt.Rows[i][11]?.ToString() != null ? dt.Rows[i][11]?.ToString() : "").Trim();
                            string Vendor2 = (dt.Rows[i][12]?.ToString() != null ? dt.Rows[i][12]?.ToString() : "").Trim();
                            string Vendor2Price = (dt.Rows[i][13]?.ToString() != null ? dt.Rows[i][13]?.ToString() : "").Trim();
                            string Vendor2Discount = (dt.Rows[i][14]?.ToString() != null ? dt.Rows[i][14]?.ToString() : "").Trim();
                            string Vendor3 = (dt.Rows[i][15]?.ToString() != null ? dt.Rows[i][15]?.ToString() : "").Trim();
                            string Vendor3Price = (dt.Rows[i][16]?.ToString() != null ? dt.Rows[i][16]?.ToString() : "").Trim();
                            string Vendor3Discount = (dt.Rows[i][17]?.ToString() != null ? dt.Rows[i][17]?.ToString() : "").Trim();
                            string VendorGST = (dt.Rows[i][18]?.ToString() != null ? dt.Rows[i][18]?.ToString() : "").Trim();

                            // The customer name is matched without regard to case against
                            // maincontext's customer table, and the first match's customer_id
                            // replaces the name. An unknown name becomes "", so the record keeps
                            // no trace of the original text.
                            var cminfo = maincontext.tbl_customer_master.Where(d => d.name.ToLower() == Customer.ToLower()).FirstOrDefault();
                            Customer = cminfo != null ? cminfo.customer_id : "";


                            // Brand is resolved the same way against context's ProductBrands. Each
                            // row issues five lookups in all: one customer, one brand and three
                            // vendors.
                            var pbinfo = context.ProductBrands.Where(d => d.Name.ToLower() == Brand.ToLower()).FirstOrDefault();
                            if (pbinfo != null)
                            {
                                Brand = pbinfo.Id;
                            }
                            else
                            {
                                Brand = "";
                            }
                            Quantity = Quantity == "" ? "0" : Quantity;

                            TargetPrice = TargetPrice == "" ? "0" : TargetPrice;
                            ListPrice = ListPrice == "" ? "0" : ListPrice;

                            // Each vendor slot is resolved by CompanyName, case-insensitively, to
                            // the vendor's Id, or to "" when no vendor matches. A blank vendor
                            // name goes through the same query.
                            var cvini = context.VendorInfos.Where(d => d.CompanyName.ToLower() == Vendor1.ToLower()).FirstOrDefault();
                            if (cvini != null)
                            {
                                Vendor1 = cvini.Id;
                            }
                            else
                            {
                                Vendor1 = "";
                            }
                            // An unmatched vendor keeps its own price and discount, which default
                            // to 0 only when the cells are blank.
                            Vendor1Price = Vendor1Price == "" ? "0" : Vendor1Price;
                            Vendor1Discount = Vendor1Discount == "" ? "0" : Vendor1Discount;

                            var cvbnf = context.VendorInfos.Where(d => d.CompanyName.ToLower() == Vendor2.ToLower()).FirstOrDefault();
                            if (cvbnf != null)
                            {
                                Vendor2 = cvbnf.Id;
                            }
                            else
                            {
                                Vendor2 = "";
                            }
                            Vendor2Price = Vendor2Price == "" ? "0" : Vendor2Price;
                            Vendor2Discount = Vendor2Discount == "" ? "0" : Vendor2Discount;

                            var cvabc = context.VendorInfos.Where(d => d.CompanyName.ToLower() == Vendor3.ToLower()).FirstOrDefault();
                            if (cvabc != null)
                            {
                                Vendor3 = cvabc.Id;
                            }
                            else
                            {
                                Vendor3 = "";
                            }
                            Vendor3Price = Vendor3Price == "" ? "0" : Vendor3Price;
                            Vendor3Discount = Vendor3Discount == "" ? "0" : Vendor3Discount;

                            VendorGST = VendorGST == "" ? "0" : VendorGST;

                            // Product is stored upper-cased. Status starts as "N", and the created
                            // and modified stamps share the same localDateTime and cUserId values.
                            ImportSource pd = new ImportSource
                            {
                                Customer = Customer,
                                EnqPId = InqPId,
                                Product = Product.ToUpper(),
                                ModelNo = ModelNo,
                                Brand = Brand,
                                Quantity = Convert.ToDouble(Quantity),
                                TargetPrice = Convert.ToDouble(TargetPrice),
                                ListPrice = Convert.ToDouble(ListPrice),
                                Vendor1 = Vendor1,
                                Vendor1Price = Convert.ToDouble(Vendor1Price),
                                Vendor1Discount = Convert.ToDouble(Vendor1Discount),
                                Vendor2 = Vendor2,
                                Vendor2Price = Convert.ToDouble(Vendor2Price),
                                Vendor2Discount = Convert.ToDouble(Vendor2Discount),
                                Vendor3 = Vendor3,
                                Vendor3Price = Convert.ToDouble(Vendor3Price),
                                Vendor3Discount = Convert.ToDouble(Vendor3Discount),
                                GST = Convert.ToDouble(VendorGST),
                                Status = "N",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            oilist.Add(pd);
                        }

                    }
                }
            }
            // Returns an empty list when no row has a non-blank first cell.
            return oilist;
        }

        /// <summary>
        /// Renders the EnquiryRegret page for users who have access to it and redirects everyone
        /// else.
        /// </summary>
        public ActionResult EnquiryRegret()
        {
            try
            {
                // SetDefaultInfo runs before the access check, which reads cUserId.
                SetDefaultInfo();
                var hasPageAccess = GetPageAccess("EnquiryRegret", cUserId);
                if (hasPageAccess)
                {
                    EnquiryRegretViewModel vm = new EnquiryRegretViewModel
                    {
                        UserModelList = GetUser(),
                        UserProfileModels = GetUserProfileModels(cUserId)
                    };

                    // The view model is bound with three empty strings and "0" before the first
                    // render.
                    vm = BindEnquiryRegretViewModel(vm, "", "", "", "0");

                    return View("EnquiryRegret", vm);
                }
                // Without page access, control goes to the Admin controller's AccessDenied action
                // instead of rendering the view.
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is passed on to the caller.
                throw ex;
            }
        }
    }
}

/*
 * Imports purchase-order sourcing rows from an Excel sheet and applies sourcing decisions to
 * purchase orders. ImportPOSourceExcel streams the workbook through ReadFirstSheet into a
 * DataTable. It then maps each row with a non-empty first cell to an ImportPOSource, replacing
 * customer, brand and vendor names with ids and turning blank numbers into zero; nothing is saved
 * there. UpdatePurchaseOrderSourced takes a JSON list of order lines and, inside one database
 * transaction, either stamps vendor data on a PurOrd whose quantity matches or splits it into a
 * reduced original plus a new suffixed line. GetProductDetWMatCode and POGenerate support the
 * related pages.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Data.Entity;
using Vendor_Zenrino.Models;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {

        #region Excel



        public List<ImportPOSource> ImportPOSourceExcel(string spath)
        {
            List<ImportPOSource> li = new List<ImportPOSource>();
           
            string conStr = ConfigurationManager.ConnectionStrings["ZenrinoVendConSetting"].ConnectionString;

            //Open the Excel work book
            using (System.IO.FileStream excelConnection = System.IO.File.Open(spath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // ExcelDataReader picks the reader for the workbook format from the stream
                // contents.
                using (ExcelDataReader.IExcelDataReader dReader = ExcelDataReader.ExcelReaderFactory.CreateReader(excelConnection))
                {
                    // The indexes below are the sheet's column positions and are not in field
                    // order, e.g. brand is column 5 and model number is column 6.
                    DataTable dt = ReadFirstSheet(dReader);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        
                        // A DBNull cell turns into an empty string here, and rows whose first cell
                        // is blank are skipped entirely.
                        string POCode = dt.Rows[i][0]?.ToString().Trim() ?? "";
                        if (POCode != "")
                        {
                            string Customer = dt.Rows[i][1]?.ToString().Trim() ?? "";
                            string CustomerPONo = dt.Rows[i][2]?.ToString().Trim() ?? "";
                            string POPId = dt.Rows[i][3]?.ToString().Trim() ?? "";
                            string Product = dt.Rows[i][4]?.ToString().Trim() ?? "";
                            string ModelNo = dt.Rows[i][6]?.ToString().Trim() ?? "";
                            string Brand = dt.Rows[i][5]?.ToString().Trim() ?? "";
                            string Quantity = dt.Rows[i][8]?.ToString().Trim() ?? "";
                            string SalePrice = dt.Rows[i][7]?.ToString().Trim() ?? "";
                            string ListPrice = dt.Rows[i][10]?.ToString().Trim() ?? "";
                            string Vendor = dt.Rows[i][12]?.ToString().Trim() ?? "";
                            string VendorPrice = dt.Rows[i][13]?.ToString().Trim() ?? "";
                            string VendorDiscount = dt.Rows[i][14]?.ToString().Trim() ?? "";
                            string EnqPId=dt.Rows[i][11]?.ToString().Trim() ?? "";
                            string LastVendor = dt.Rows[i][15]?.ToString().Trim() ?? "";
                            string LastVendorPrice = dt.Rows[i][16]?.ToString().Trim() ?? "";
                            string GST = dt.Rows[i][9]?.ToString().Trim() ?? "";



                            // The customer is matched by name without regard to case, and the name
                            // is replaced by its customer_id.
                            Customer=maincontext.tbl_customer_master.Where(d => d.name.ToLower() == Customer.ToLower()).FirstOrDefault().customer_id;

                            // Brand names are resolved to ids in the same case-insensitive way; an
                            // unknown brand becomes an empty string.
                            var br=context.ProductBrands.Where(d=>d.Name.ToLower()==Brand.ToLower()).FirstOrDefault();
                            if(br!=null)
                            {
                                Brand = br.Id;

                            }
                            else
                            {
                                Brand = "";
                            }
                            Quantity = Quantity == "" ? "0" : Quantity;
                            SalePrice = SalePrice == "" ? "0" : SalePrice;
                            ListPrice = ListPrice == "" ? "0" : ListPrice;
                            GST = GST == "" ? "0" : GST;

                            // Vendor and last vendor are resolved by company name, and an unknown
                            // name becomes an empty string.
                            var vend = context.VendorInfos.Where(d => d.CompanyName.ToLower() == Vendor.ToLower()).FirstOrDefault();
                            if(vend!=null)
                            {
                                Vendor = vend.Id;
                            }
                            else
                            {
                                Vendor = "";
                            }
                            VendorPrice = VendorPrice == "" ? "0" : VendorPrice;
                            VendorDiscount = VendorDiscount == "" ? "0" : VendorDiscount;

                            var lvend = context.VendorInfos.Where(d => d.CompanyName.ToLower() == LastVendor.ToLower()).FirstOrDefault();
                            if (lvend != null)
                            {
                                LastVendor = lvend.Id;
                            }
                            else
                            {
                                LastVendor = "";
                            }
                            LastVendorPrice = LastVendorPrice == "" ? "0" : LastVendorPrice;

                            // Each imported row starts with status "N" and is stamped with the
                            // current user and localDateTime for both creation and modification.
                            ImportPOSource pos = new ImportPOSource()
                            {
                                Customer = Customer,
                                CustomerPONo = CustomerPONo,
                                POPId = POPId,
                                Product = Product.ToUpper(),
                                ModelNo = ModelNo,
                                Brand = Brand,
                                Quantity = Convert.ToDouble(Quantity),
                                SalePrice = Convert.ToDouble(SalePrice),
                                ListPrice = Convert.ToDouble(ListPrice),
                                Vendor = Vendor,
                                VendorPrice = Convert.ToDouble(VendorPrice),
                                VendorDiscount = Convert.ToDouble(VendorDiscount),
                                EnqPId=EnqPId,
                                LastVendor = LastVendor,
                                LastVendorPrice = Convert.ToDouble(LastVendorPrice),
                                GST = Convert.ToDouble(GST),
                                Status = "N",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            li.Add(pos);
                        }
                      
                    }
                }
            }
            // The list is returned unsaved, and the caller decides what to persist.
            return li;
        }

        /// <summary>
        /// Reads the first sheet (Sheet1) the way the OLE DB query "Select * from [Sheet1$]" with
        /// HDR=YES did: the first row is the header, the later rows' cells are read by position.
        /// </summary>
        private static DataTable ReadFirstSheet(ExcelDataReader.IExcelDataReader reader)
        {
            // All columns are typed object, so cells keep the reader's own types until the caller
            // converts them.
            DataTable table = new DataTable();
            bool header = true;
            while (reader.Read())
            {
                // Columns are added as wider rows appear and are named Column1, Column2 and so on;
                // earlier, narrower rows keep DBNull in the added columns.
                for (int i = table.Columns.Count; i < reader.FieldCount; i++)
                {
                    table.Columns.Add("Column" + (i + 1).ToString(), typeof(object));
                }
                // The header row is dropped but still sizes the columns, so a header wider than
                // the data keeps its positions.
                if (header)
                {
                    header = false;
                    continue;
                }
                DataRow row = table.NewRow();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // DataRow cannot store null, so missing cells become DBNull.Value.
                    row[i] = reader.GetValue(i) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }


 

        #endregion

        #region Export


        public JsonResult GetProductDetWMatCode(string matcode)
        {
            // Order lines and enquiries with the same material code are unioned, and at most one
            // projected record is returned, with SKU, product, model, category, brand, HSN, unit,
            // remark, quantity, price, GST and discount.
            var pl = context.PurOrds.Where(cst => cst.CstMtrlCode == matcode).OrderByDescending(cst => cst.SysCreated).Select(cst => new gg<string, string, string, string, string, string, string, string, double, double, double, double> { Item1 = cst.SKUNo, Item2 = cst.ProductId, Item3 = cst.ModelNo, Item4 = cst.PrdCtgryId, Item5 = cst.BrandId, Item6 = cst.HSNCode, Item7 = cst.UnitId, Item8 = cst.SpcRemark, Item9 = cst.Quantity, Item10 = cst.Price, Item11 = cst.GST, Item12 = cst.Discount }).
                Union(context.Enquiries.Where(cst => cst.CstMtrlCode == matcode).OrderByDescending(cst => cst.SysCreated).Select(cst => new gg<string, string, string, string, string, string, string, string, double, double, double, double> { Item1 = cst.SKUNo, Item2 = cst.ProductId, Item3 = cst.ModelNo, Item4 = cst.PrdCtgryId, Item5 = cst.BrandId, Item6 = cst.HSNCode, Item7 = cst.UnitId, Item8 = cst.SpcRemark, Item9 = cst.Quantity, Item10 = cst.Price, Item11 = cst.GST, Item12 = cst.Discount })).
                Distinct().Take(1).ToList();
            return Json(pl, JsonRequestBehavior.AllowGet);
        }

        public JsonResult UpdatePurchaseOrderSourced(string pos)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POSourced", cUserId))
                {
                    return Json(new { success = false, responseText = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                // Count() counts the characters of the raw JSON string, so this rejects only an
                // empty string.
                if (pos.Count() == 0)
                {
                    return Json(new { success = false, responseText = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                }
                var posl = JsonConvert.DeserializeObject<List<PurOrdModel>>(pos);
                var currprof = new UserProfileModel();
                currprof = GetUserProfileModels(cUserId);
                // The transaction is also stored in the controller's transaction field. If an
                // exception occurs before Commit, disposal rolls back every per-line SaveChanges
                // below.
                using (var transaction = this.transaction = context.Database.BeginTransaction())
                {
                    foreach (var p in posl)
                    {
                        // The grid's VendorId holds a company name, and only an approved, active
                        // vendor with that name is matched.
                        var vendorid = context.VendorInfos.Where(d => d.CompanyName == p.VendorId && d.Approved == true && d.IsActive == true).FirstOrDefault().Id ?? "";
                        // Single throws unless exactly one PurOrd has this POPId, which ends the
                        // loop and skips Commit.
                        var po = context.PurOrds.Where(d => d.POPId == p.POPId).Single();
                        // When the full quantity is ordered, the existing line is updated in place
                        // and marked "S".
                        if (po.Quantity == p.OrderedQuantity)
                        {
                            po.EnqId = p.EnqId;
                            po.VendorId = vendorid;
                            po.VendorPrice = p.VendorPrice;
                            po.LastVendorId = vendorid;
                            po.LastVendorPrice = p.VendorPrice;
                            po.POSourcedBy = currprof.Id;
                            po.GST = Convert.ToDouble(p.GST);
                            po.ListPrice = p.ListPrice;
                            po.VendorDiscount = p.VendorDiscount;
                            po.Status = "S";
                            context.SaveChanges();  
                        }
                        else
                        {


							//Deducting the qty in orig po
							var popid = po.POPId;
							var newp = "";
							// A POPId with two slashes is already a split line, e.g. "P1/5/2". Its
							// base "P1/5" is used to find the most recently created sibling, e.g.
							// "P1/5/3", as the numbering point.
							if (popid.Count(d => d == '/') == 2)
							{
								var spl = po.POPId.Split('/');
								popid = spl[0] + "/" + spl[1];
                                newp= context.PurOrds.Where(d => d.POId == po.POId && d.POPId.StartsWith(popid + "/")).OrderByDescending(d => d.SysCreated).FirstOrDefault().POPId;
                            }
							else
							{
								// An unsplit POPId such as "P1/5" is renamed "P1/5/1", and that
								// becomes the numbering point; popid keeps the base "P1/5".
								newp = po.POPId + "/1";
								po.POPId = newp;
							}
							// The original keeps the remainder, e.g. 10 on order with 4 sourced
							// leaves 6.
							po.Quantity = po.Quantity - p.OrderedQuantity;

                            //Adding new po

                            var lnum = newp.Split('/')[2] ?? "";
                            // The third segment is the last suffix, e.g. "P1/5/3" gives 3 and the
                            // new line becomes "P1/5/4", while a freshly renamed "P1/5/1" gives
                            // "P1/5/2".
                            var num = Convert.ToInt32(lnum);
                            


                            // The new line copies the customer, order and product fields of the
                            // original, takes the sourced quantity and the vendor pricing from the
                            // grid, and is marked "S".
                            var prd = new PurOrd()
                            {
                                CustomerId = po.CustomerId,
                                CustomerBillAdd = po.CustomerBillAdd,
                                CustomerShipAdd = po.CustomerShipAdd,
                                POType = po.POType,
                                OrderDate = po.OrderDate,
                                ExpDlvDate = po.ExpDlvDate,
                                POAssignTo = po.POAssignTo,
                                POAssignBy = po.POAssignBy,
                                POCreatedBy = po.POCreatedBy,
                                POSentBy = po.POSentBy,
                                POSourcedBy = currprof.Id,
                                POFile = po.POFile,
                                PONumber = po.PONumber,
                                POId=po.POId,
                                POPId = popid + "/" + ++num,
                                ProductId = po.ProductId,
                                ModelNo = po.ModelNo,
                                PrdCtgryId = po.PrdCtgryId,
                                HSNCode = po.HSNCode,
                                BrandId = po.BrandId,
                                SKUNo = po.SKUNo,
                                SpcRemark = po.SpcRemark,
                                Quantity = p.OrderedQuantity,
                                UnitId = po.UnitId,
                                Price = po.Price,
                                ListPrice = p.ListPrice,
                                VendorDiscount = p.VendorDiscount,
                                GST = Convert.ToDouble(p.GST),
                                CstMtrlCode = po.CstMtrlCode,
                                Discount = po.Discount,
                                Notes = po.Notes,
                                EnqId = p.EnqId,
                                VendorId = vendorid,
                                VendorPrice = p.VendorPrice,
                                LastVendorId = vendorid,
                                LastVendorPrice = p.VendorPrice,
                                Status = "S",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            context.PurOrds.Add(prd);
							// Saving per line within the transaction lets a later grid row's
							// sibling lookup see the lines added by earlier rows.
							context.SaveChanges();
                        }
					}
                    transaction.Commit();
                }
                return Json(new { success = true, responseText = "" }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception er)
            {
                // Failures are reported as JSON with the exception message instead of being
                // rethrown.
                return Json(new { success = false, responseText = er.Message }, JsonRequestBehavior.AllowGet);
            }
        }


        #endregion

        public ActionResult POGenerate()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("POGenerate", cUserId))
                {

                    // The buyer billing addresses are loaded before BindPOGenerateViewModel fills
                    // the rest, and the empty filters load the list unfiltered.
                    POGenerateViewModel vm = new POGenerateViewModel()
                    {
                        BuyerBillingAddressList = GetBuyerAddress()
                    };
                    vm=BindPOGenerateViewModel(vm, "","", "");
                    return View("POGenerate", vm);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception c)
            {
                throw c;
            }
        }
    }
}

namespace Vendor_Zenrino.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Mvc;
    using System.Configuration;
    using Newtonsoft.Json;
    using Vendor_Zenrino.Extensions;
    using Vendor_Zenrino.Models;
    using Vendor_Zenrino.ViewModels;

    public partial class AdminController : Controller
    {
        # region Enquiry
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Enquiries(EnquiriesViewModel model)
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("Enquiry", this.cUserId))
                {
                    if (ModelState.IsValid)
                    {
                        model.EnquiryList = (from tbl in this.context.Enquiries
                                             where tbl.EnqId == model.EnquiriesModel.EnqId
                                             select tbl).ToList();
                    }
                    return View(model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
#endif
        # endregion

        # region ImportEnquiry
        public ActionResult ImportEnquiry()
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Enquiries", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                EnquiryViewModel model = new EnquiryViewModel();
                model = BindImportEnquiryViewModel(model);
                return View("ImportEnquiry", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private EnquiryViewModel BindImportEnquiryViewModel(EnquiryViewModel model)
        {
            try
            {
                model.ImportEnquiryModelList = (from tbl in this.context.ImportEnquiries
                                                where tbl.SysCreator == this.cUserId
                                                select new ImportEnquiryModel
                                                {
                                                    Id = tbl.Id,
                                                    EnquiryExcel = tbl.EnquiryExcel
                                                }).ToList();


                return model;
            }
            catch (Exception e)
            {
                string st = e.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(st, e);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ImportEnquiry(EnquiryViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Enquiries", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                string fileName = "";
                string path = "";
                string excelPath = Server.MapPath("~/Content/upload/enqexcel/");
                var postedFile = Request.Files["ImportEnquiryModels.EnquiryExcel"];
                if (postedFile != null && postedFile.ContentLength > 0)
                {
                    fileName = GetUploadFileName(Guid.NewGuid().ToString(), postedFile.FileName);
                    postedFile.SaveAs((Path.Combine(excelPath, fileName)));
                    path = excelPath + fileName;
                }
                var splitString = fileName.Split('.');
                var name = splitString[0] ?? "";
                var extension = splitString.Length > 1 ? (splitString[1] ?? "") : "";

                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new EnquiryViewModel();
                }
                else if (ModelState.IsValid)
                {
                    if (extension.Equals("xls", StringComparison.OrdinalIgnoreCase) || extension.Equals("xlsx", StringComparison.OrdinalIgnoreCase))
                    {

                        model.EnquiryList = ImportEnquiryExcel(path);

                        #region Transaction
                        using (this.transaction = context.Database.BeginTransaction())
                        #endregion
                        {
                            ImportEnquiry importEnquiries = new ImportEnquiry()
                            {
                                EnquiryExcel = fileName,
                                Status = "1",
                                SysCreated = this.localDateTime,
                                SysCreator = this.cUserId,
                                SysModified = this.localDateTime,
                                SysModifier = this.cUserId
                            };
                            context.ImportEnquiries.Add(importEnquiries);

                            var enquiryList = new List<Enquiry>();
                            foreach (var l in model.EnquiryList)
                            {
                                Enquiry enquiry = new Enquiry()
                                {
                                    CustomerId = l.CustomerId,
                                    CustomerBillAdd = l.CustomerBillAdd,
                                    CustomerShipAdd = l.CustomerShipAdd,

                                    EnqType = (l.EnqType ?? "").ToUpper(),
                                    Type = (l.Type ?? "").ToUpper(),
                                    EnquiryDate = l.EnquiryDate,
                                    EndDate = l.EndDate,
                                    QuotedDate = this.localDateTime,
                                    EnqAssignTo = "",
                                    EnqCreatedBy = l.EnqCreatedBy,
                                    EnqSentBy = l.EnqSentBy,
                                    EnqId = l.EnqId,
                                    EnqPId = l.EnqPId,
                                    ProductId = l.ProductId,
                                    ModelNo = l.ModelNo,
                                    PrdCtgryId = l.PrdCtgryId,
                                    HSNCode = l.HSNCode,
                                    BrandId = l.BrandId,
                                    SKUNo = l.SKUNo,
                                    SpcRemark = l.SpcRemark,
                                    Quantity = l.Quantity,
                                    UnitId = l.UnitId,
                                    Price = l.Price,
                                    CstMtrlCode = l.CstMtrlCode,
                                    Notes = l.Notes,

                                    Status = "I",
                                    SysCreated = this.localDateTime,
                                    SysCreator = this.cUserId,
                                    SysModified = this.localDateTime,
                                    SysModifier = this.cUserId

                                };
                                enquiryList.Add(enquiry);
                            }
                            context.Enquiries.AddRange(enquiryList);
                            await context.SaveChangesAsync();

                            ModelState.Clear();
                            ViewBag.SucMsg = "Enquiry has been imported successfully.";
                            model = new EnquiryViewModel();
                            transaction.Commit();
                        }
                    }
                }
                else
                {
                    var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (var item in errors)
                    {
                        ModelState.AddModelError("", item);
                    }
                }

                model = BindImportEnquiryViewModel(model);
                return View("ImportEnquiry", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public List<Enquiry> ImportEnquiryExcel(string spath)
        {
            List<Enquiry> EnquiryList = new List<Enquiry>();
            var excelConnectionString = string.Format(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=""Excel 12.0 Xml;HDR=YES;""", spath);
            var conStr = ConfigurationManager.ConnectionStrings["ZenrinoVendConSetting"].ConnectionString;

            // The first sheet is read with ExcelDataReader (first row as the header), cells by position.
            var excelStream = System.IO.File.Open(spath, FileMode.Open, FileAccess.Read);
            using (excelStream)
            {
                var i = 1;
                var qtnid = this.GetEnqId().ToUpper();
                using (ExcelDataReader.IExcelDataReader excelDataReader = ExcelDataReader.ExcelReaderFactory.CreateReader(excelStream))
                {
                    DataTable data = ReadFirstSheet(excelDataReader);
                    for (int j = 0; j < data.Rows.Count; j++)
                    {
                        var eQotationId = (data.Rows[j][0]?.ToString() ?? "").Trim();

                        if (eQotationId != "")
                        {
                            var CustomerId = (data.Rows[j][1]?.ToString() ?? "").Trim();
                            var CustomerBillAdd = (data.Rows[j][2]?.ToString() ?? "").Trim();
                            var CustomerShipAdd = (data.Rows[j][3]?.ToString() ?? "").Trim();
                            var EnqType = (data.Rows[j][4]?.ToString() ?? "").Trim();
                            var Type = (data.Rows[j][5]?.ToString() ?? "").Trim();

                            var EnquiryDate = (data.Rows[j][7]?.ToString() ?? "").Trim();
                            var EndDate = (data.Rows[j][8]?.ToString() ?? "").Trim();
                            var CstMtrlCode = (data.Rows[j][9]?.ToString() ?? "").Trim();
                            var SKUNo = (data.Rows[j][10]?.ToString() ?? "").Trim();
                            var ProductId = (data.Rows[j][11]?.ToString() ?? "").Trim();
                            var ModelNo = (data.Rows[j][12]?.ToString() ?? "").Trim();
                            var Category = (data.Rows[j][13]?.ToString() ?? "").Trim();
                            var Brand = (data.Rows[j][14]?.ToString() ?? "").Trim();
                            var HSNCode = (data.Rows[j][15]?.ToString() ?? "").Trim();
                            var Unit = (data.Rows[j][16]?.ToString() ?? "").Trim();
                            var SpcRemark = (data.Rows[j][17]?.ToString() ?? "").Trim();
                            var Quantity = (data.Rows[j][18]?.ToString() ?? "").Trim();
                            var Price = (data.Rows[j][19]?.ToString() ?? "").Trim();
                            var SentBy = (data.Rows[j][20]?.ToString() ?? "").Trim();

                            DateTime sd = data.Rows[j][7] is DateTime ? (DateTime)data.Rows[j][7] : DateTime.ParseExact(EnquiryDate, this.dpDateFormat, this.provider);
                            DateTime ed = data.Rows[j][8] is DateTime ? (DateTime)data.Rows[j][8] : DateTime.ParseExact(EndDate, this.dpDateFormat, this.provider);
                            var prEmp = this.context.UserProfiles.Where(d => d.Name.ToUpper() == SentBy.ToUpper()).FirstOrDefault().Id;

                            CustomerId = this.maincontext.tbl_customer_master.Where(d => d.name.ToLower() == CustomerId.ToLower()).FirstOrDefault().customer_id;
                            var prdCtrgry = this.context.ProductCategorys.Where(d => d.Description.ToLower() == Category.ToLower()).FirstOrDefault().Id;
                            var pBrand = this.context.ProductBrands.Where(d => d.Name.ToLower() == Brand.ToLower()).FirstOrDefault().Id;
                            var pUnit = this.context.Uoms.Where(d => d.UOM.ToLower() == Unit.ToLower()).FirstOrDefault().Id;
                            var pSKU = "";
                            if (!string.IsNullOrWhiteSpace(SKUNo))
                            {
                                pSKU = this.context.SKUs.Where(d => d.SKUNo.ToLower() == SKUNo.ToLower()).FirstOrDefault().Id;
                            }

                            Quantity = Quantity == "" ? "0" : Quantity;
                            Price = Price == "" ? "0" : Price;

                            string pEnqPId = qtnid + "/" + i.ToString();
                            Enquiry edetail = this.context.Enquiries.Where(d => d.EnqPId == pEnqPId).FirstOrDefault();

                            Enquiry eItem = new Enquiry()
                            {
                                CustomerId = CustomerId,
                                CustomerBillAdd = CustomerBillAdd,
                                CustomerShipAdd = CustomerShipAdd,
                                EnqType = (EnqType ?? "").ToUpper(),
                                Type = Type,
                                EnquiryDate = sd,
                                EndDate = ed,
                                EnqAssignTo = "",
                                EnqCreatedBy = prEmp,
                                EnqSentBy = prEmp,
                                EnqId = qtnid,
                                EnqPId = pEnqPId,
                                CstMtrlCode = CstMtrlCode,
                                ProductId = ProductId.ToUpper(),
                                ModelNo = ModelNo,
                                PrdCtgryId = prdCtrgry,
                                HSNCode = HSNCode,
                                BrandId = pBrand,
                                SKUNo = pSKU,
                                SpcRemark = SpcRemark,
                                Quantity = Convert.ToDouble(Quantity),
                                UnitId = pUnit,
                                Price = Convert.ToDouble(Price),
                                Notes = "",
                                Status = "I"
                            };
                            EnquiryList.Add(eItem);
                            i++;
                        }
                    }
                }
            }
            return EnquiryList;
        }
        # endregion

        # region Enquiry
        public ActionResult Enquiry()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("Enquiry", this.cUserId))
                {

                    EnquiryViewModel model = new EnquiryViewModel()
                    {
                        CustomerModelList = GetCustomers(),
                        ProductCategoryModelList = GetProductCategories(),
                        BrandModelList = GetBrands(),
                        SKUModelList = GetSKU(),
                        UnitModelList = GetUnit(),
                        UserModelList = GetUser()
                    };

                    string id = GetEnqId();
                    model.EnquiryModels.EnqId = id;

                    return View("Enquiry", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private string GetEnqId()
        {
            string invId = "";
            DateTime invDate = DateTime.Now;
            var invList = (from tbl in context.Enquiries where tbl.SysCreated.Month == invDate.Month && tbl.SysCreated.Year == invDate.Year orderby tbl.SysCreated descending select tbl).ToList();
            Enquiry rfvid = (from rt in invList where rt.EnqPId.Split('/').Length == 2 orderby rt.SysCreated descending select rt).FirstOrDefault();
            if (rfvid != null)
            {
                invId = rfvid.EnqId.Substring(rfvid.EnqId.Length - 4);
                invId = (Convert.ToInt32(invId) + 1).ToString() ?? "";
                invId = invId.PadLeft(4, '0');
            }
            else
            {
                invId = "0001";
            }

            var yr = invDate.ToString("yy");
            var mn = invDate.ToString("MM");
            var qn = "ENQ-" + yr + mn + invId;

            return qn;
        }

        [HttpPost]
        public JsonResult InsertEnquiry(string enq)
        {
            #region Transaction
            using (this.transaction = context.Database.BeginTransaction())
            #endregion
            {
                try
                {
                    SetDefaultInfo();
                    if (!GetPageAccess("Enquiry", this.cUserId))
                    {
                        return Json(new { success = "", fail = "Access denied." }, JsonRequestBehavior.AllowGet);
                    }

                    List<EnquiryModel> model = JsonConvert.DeserializeObject<List<EnquiryModel>>(enq);
                    string enqId = GetEnqId().ToUpper();

                    string type = model.FirstOrDefault().EnqType.Trim().ToUpper();

                    DateTime sd = DateTime.ParseExact(model.FirstOrDefault().EnquiryDate, this.dpDateFormat, this.provider);
                    DateTime ed = DateTime.ParseExact(model.FirstOrDefault().EndDate, this.dpDateFormat, this.provider);
                    string CustomerId = model.FirstOrDefault().CustomerId.Trim().ToUpper();
                    string CustomerBillAdd = model.FirstOrDefault().CustomerBillAdd.Trim().ToUpper();
                    string CustomerShipAdd = model.FirstOrDefault().CustomerShipAdd.Trim().ToUpper();
                    string EnqCreatedBy = model.FirstOrDefault().EnqSentBy;
                    string EnqSentBy = model.FirstOrDefault().EnqSentBy;


                    var edetail = (from d in this.context.Enquiries where d.EnqId == enqId select d).FirstOrDefault();
                    if (edetail == null)
                    {
                        var eItem = new List<Enquiry>();
                        var i = 1;
                        foreach (var lin in model)
                        {
                            var eType = lin.Type.Trim().ToUpper();
                            var prdCtrgry = (from d in this.context.ProductCategorys where d.Description.ToLower() == lin.PrdCtgryId.ToLower() select d).FirstOrDefault().Id;
                            var pBrand = (from d in this.context.ProductBrands where d.Name.ToLower() == lin.BrandId.ToLower() select d).FirstOrDefault().Id;
                            var pUnit = (from d in this.context.Uoms where d.UOM.ToLower() == lin.UnitId.ToLower() select d).FirstOrDefault().Id;
                            var pSKU = "";
                            if (!string.IsNullOrWhiteSpace(lin.SKUNo))
                            {
                                pSKU = (from d in this.context.SKUs where d.SKUNo.ToLower() == lin.SKUNo.ToLower() select d).FirstOrDefault().Id;
                            }
                           
                            string pEnqPId = enqId + "/" + i.ToString();
                            Enquiry edetail1 = this.context.Enquiries.Where(d => d.EnqPId == pEnqPId).FirstOrDefault();
                            if (edetail1 == null)
                            {
                                var item = new Enquiry()
                                {
                                    CustomerId = CustomerId,
                                    CustomerBillAdd = CustomerBillAdd,
                                    CustomerShipAdd = CustomerShipAdd,
                                    EnqType = (type ?? "").ToUpper(),
                                    Type = (eType ?? "").ToUpper(),
                                    EnquiryDate = sd,
                                    EndDate = ed,
                                    QuotedDate = this.localDateTime,
                                    EnqAssignTo = "",
                                    EnqCreatedBy = EnqCreatedBy,
                                    EnqSentBy = EnqSentBy,
                                    EnqId = enqId,
                                    EnqPId = pEnqPId,
                                    ProductId = (lin.ProductId ?? "").Trim().ToUpper(),
                                    ModelNo = lin.ModelNo,
                                    PrdCtgryId = prdCtrgry,
                                    HSNCode = lin.HSNCode,
                                    BrandId = pBrand,
                                    SKUNo = pSKU,
                                    SpcRemark = lin.SpcRemark,
                                    Quantity = lin.Quantity,
                                    UnitId = pUnit,
                                    Price = lin.Price,
                                    CstMtrlCode = lin.CstMtrlCode,
                                    Notes = lin.Notes,
                                    Status = "I",
                                    SysCreated = this.localDateTime,
                                    SysCreator = this.cUserId,
                                    SysModified = this.localDateTime,
                                    SysModifier = this.cUserId
                                };
                                eItem.Add(item);
                                i++;
                            }
                        }
                        this.context.Enquiries.AddRange(eItem);
                    }
                    this.context.SaveChanges();
                    this.transaction.Commit();
                    TempData["SucMsg"] = "Enquiry has been inserted successfully.";
                    return Json(new { success = "", fail = "" }, JsonRequestBehavior.AllowGet);
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    string st = e.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                    return Json(new { success = "", fail = st }, JsonRequestBehavior.AllowGet);
                }
                finally { if (transaction != null) { transaction.Dispose(); } }
            }
        }

        public ActionResult EditEnquiry(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Enquiries", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                EnquiryViewModel model = new EnquiryViewModel();
                model = PopEnquiryModels(id);

                return View("EditEnquiry", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private EnquiryViewModel PopEnquiryModels(string id)
        {
            try
            {
                var enquiry = (from tbl in this.context.Enquiries where tbl.Id == id select tbl).FirstOrDefault();
                var CustomerBillAdd = enquiry.CustomerBillAdd;
                var CustomerShipAdd = enquiry.CustomerShipAdd;

                EnquiryViewModel model = new EnquiryViewModel()
                {
                    CustomerModelList = GetCustomers(),
                    CustomerBilAddModelList = GetCustomerBillAddress(enquiry.CustomerId),
                    CustomerShipAddModelList = GetCustomerShipAddress(enquiry.CustomerId),
                    ProductCategoryModelList = GetProductCategories(),
                    BrandModelList = GetBrands(),
                    SKUModelList = GetSKU(),
                    UnitModelList = GetUnit(),

                    EnquiryModels = (from tbl in this.context.Enquiries.ToList()
                                     where tbl.Id == id
                                     select new EnquiryModel
                                     {
                                         Id = tbl.Id,
                                         CustomerId = tbl.CustomerId,
                                         CustomerBillAdd = tbl.CustomerBillAdd,
                                         CustomerShipAdd = tbl.CustomerShipAdd,
                                         EnqId = tbl.EnqId,
                                         EnqType = tbl.EnqType,
                                         Type = tbl.Type,
                                         EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                         EndDate = tbl.EndDate.ToString(dpDateFormat),
                                         ProductId = tbl.ProductId,
                                         ModelNo = tbl.ModelNo,
                                         PrdCtgryId = tbl.PrdCtgryId,
                                         HSNCode = tbl.HSNCode,
                                         UnitId = tbl.UnitId,
                                         BrandId = tbl.BrandId,
                                         SKUNo = tbl.SKUNo,
                                         SpcRemark = tbl.SpcRemark,
                                         Quantity = tbl.Quantity,
                                         Price = tbl.Price,
                                         CstMtrlCode = tbl.CstMtrlCode,
                                         Status = tbl.Status,
                                         Notes = tbl.Notes
                                     }).FirstOrDefault()
                };
                return model;

            }
            catch (Exception e)
            {
                string st = e.Message + "@~@" + this.actionType + "@~@" + this.actionName + "@~@" + this.controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(st, e);
            }
        }
        # endregion


    }
}

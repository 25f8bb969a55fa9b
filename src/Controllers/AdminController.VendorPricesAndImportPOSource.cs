/*
 * Serves an admin screen's vendor lookups and its spreadsheet import of sourced PO rows. The JSON
 * actions read enquiry and vendor tables through two data contexts and return anonymous rows for
 * client-side use. The import action pair works in order: the GET checks access and shows an empty
 * model. The POST stores an uploaded .xls or .xlsx under a GUID name, parses it with
 * ImportPOSourceExcel and inserts the rows inside one transaction. Both import actions call
 * SetDefaultInfo before checking "POSourced" page access for cUserId.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        public JsonResult GetVendorPrice(string enqid)
        {
            var query = maincontext.tbl_inquiry_sourced_master.Where(cst => cst.pid == enqid);            
            // Distinct removes rows where vendor name, price and customer name all repeat.
            var cust = query.Select(cst => new { VendorName = cst.vname, VendorPrice = cst.l1price, CustomerName = cst.name }).Distinct().ToList();
            // With no sourced rows, this plain object serializes as an empty JSON object rather
            // than an array.
            object Vendors = new object();
            if (cust.Count > 0)
            {

                 // Because cust is a List, this is an in-memory inner join over all VendorInfos,
                 // matched case-insensitively on name (for example, "ABC Ltd" matches "abc ltd").
                 // Vendors without a VendorInfo row are dropped. Approved becomes the string "1"
                 // only when it is true, so false or null gives "0".
                 Vendors = cust.Join(context.VendorInfos, rt => rt.VendorName.ToLower(), ven => ven.CompanyName.ToLower(), (rt, ven) => new { rt.VendorName, rt.VendorPrice, rt.CustomerName,
                     Approved = ven.Approved == true ? "1" : "0"
                   }).Distinct().ToList();
            }
          
            return Json(Vendors, JsonRequestBehavior.AllowGet);
        }
      
        public JsonResult GetVendorList(string Prefix)
        {
            // Autocomplete source limited to vendors that are both approved and active.
            var query = context.VendorInfos.Where(cst => cst.CompanyName.Contains(Prefix)).Where(cst => cst.Approved == true && cst.IsActive==true);
            // Id and Name both carry the company name, de-duplicated and sorted alphabetically.
            var cust = query.Select(cst => new { Id = cst.CompanyName, Name = cst.CompanyName }).Distinct().OrderBy(d => d.Name).ToList();
            return Json(cust, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Method fetches list of active vendors matching the enquiry's brand, model or product.
        /// </summary>
        public JsonResult GetVendorbyPBM(string enqpid)
        {
            var query = context.Enquiries.Where(pd => pd.EnqPId == enqpid);
            // Takes the brand, product and model of the first enquiry with this EnqPId.
            var pdet = query.Select(pd => new { pd.ModelNo, pd.ProductId, pd.BrandId }).FirstOrDefault();
            var query1 = context.Enquiries.Join(context.VendorInfos, enq => enq.VendorId, ven => ven.Id, (enq, ven) => new { enq, ven });
            var query2 = query1.Where(v => (v.enq.BrandId.Contains(pdet.BrandId) || v.enq.ModelNo.Contains(pdet.ModelNo) || v.enq.ProductId.Contains(pdet.ProductId)) && v.ven.IsActive == true);
            var data = query2.Select(b => new { Name = b.ven.CompanyName }).Distinct().ToList();

            // The model number is matched only when it is non-empty. Contains("") is true for any
            // string, so an empty model number would match every active vendor's enquiry.
            if (pdet.ModelNo != "")
            {
                var query11 = context.Enquiries.Join(context.VendorInfos, enq => enq.VendorId, ven => ven.Id, (enq, ven) => new { enq, ven });
                // An enquiry qualifies if its brand, model or product contains the source
                // enquiry's value and its vendor is active.
                var query22 = query11.Where(v => (v.enq.BrandId.Contains(pdet.BrandId) || v.enq.ModelNo.Contains(pdet.ModelNo) || v.enq.ProductId.Contains(pdet.ProductId)) && v.ven.IsActive == true);
                data = query22.Select(b => new { Name = b.ven.CompanyName }).Distinct().ToList();
            }
            else
            {
                var query11 = context.Enquiries.Join(context.VendorInfos, enq => enq.VendorId, ven => ven.Id, (enq, ven) => new { enq, ven });
                // Same match without the model number.
                var query22 = query11.Where(v => (v.enq.BrandId.Contains(pdet.BrandId) || v.enq.ProductId.Contains(pdet.ProductId)) && v.ven.IsActive == true);
                data = query22.Select(b => new { Name = b.ven.CompanyName }).Distinct().ToList();
            }

            return Json(data, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Method fetch all vendor list from vendor list.
        /// </summary>
        public JsonResult GetAllVendorList(string Prefix)
        {
            // Same as GetVendorList, but without the approved and active filters.
            var query = context.VendorInfos.Where(cst => cst.CompanyName.Contains(Prefix));
            var cust = query.Select(cst => new { Id = cst.CompanyName, Name = cst.CompanyName }).Distinct().OrderBy(d => d.Name).ToList();
            return Json(cust, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Method returns  import po source -> views
        /// </summary>
        /// <returns></returns>
        public ActionResult ImportPOSource()
        {
            try
            {
                SetDefaultInfo();
                // Users without POSourced access are redirected before any view is built.
                if (!GetPageAccess("POSourced", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                ImportPOSourceViewModel model = new ImportPOSourceViewModel();
                return View("ImportPOSource", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method submits import po source -> views
        /// </summary>
        /// <param name="model"></param>
        /// <param name="update"></param>
        /// <param name="reset"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ImportPOSource(ImportPOSourceViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POSourced", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                string POSourceExcelFileName = "";
                string filePath = "";
                // Physical folder for stored uploads.
                string POSourcefilename_excel = Server.MapPath("~/Content/upload/posrcexcel/");
                // The form field key follows the nested model property name.
                var prodExcel = Request.Files["ImportPOSources.POSourceExcel"];
                if (prodExcel != null && prodExcel.ContentLength > 0)
                {
                    // A missing extension becomes empty, so it fails both comparisons and nothing
                    // is saved.
                    string uploadExt = Path.GetExtension(prodExcel.FileName) ?? "";
                    if (uploadExt.Equals(".xls", StringComparison.OrdinalIgnoreCase) || uploadExt.Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                    {
                        Guid g;
                        g = Guid.NewGuid();
                        // The user's file name is replaced by a GUID, so "report.XLSX" is stored
                        // as "<guid>.XLSX" and uploads don't collide.
                        POSourceExcelFileName = g.ToString() + uploadExt;
                        prodExcel.SaveAs(Path.Combine(POSourcefilename_excel, POSourceExcelFileName));
                        // This concatenation depends on the MapPath result ending in a slash.
                        filePath = POSourcefilename_excel + POSourceExcelFileName;
                    }
                }
                // A GUID string has hyphens but no dots, so this splits into name and extension.
                // When nothing was saved, the name is "" and fileExt is empty, so neither branch
                // below runs.
                var fileNameArray = POSourceExcelFileName.Split('.');
                string fileName = fileNameArray[0] ?? "";
                string fileExt = fileNameArray.Length > 1 ? fileNameArray[1] ?? "" : "";
                // Reset takes precedence over an uploaded file.
                if (!String.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new ImportPOSourceViewModel();
                }
                else if (fileExt.Equals("xls", StringComparison.OrdinalIgnoreCase) || fileExt.Equals("xlsx", StringComparison.OrdinalIgnoreCase))
                {
                    model.ImportPOSourceList = ImportPOSourceExcel(filePath);
                    // The rows are inserted with one SaveChanges. If it throws, Commit is skipped
                    // and disposing the transaction rolls back.
                    using (transaction = context.Database.BeginTransaction())
                    {
                        context.ImportPOSources.AddRange(model.ImportPOSourceList);
                        await context.SaveChangesAsync();
                        // Clearing ModelState and replacing the model makes the form render empty
                        // alongside the success message.
                        ModelState.Clear();
                        ViewBag.SucMsg = "PO Sourced has been imported successfully.";
                        model = new ImportPOSourceViewModel();
                        transaction.Commit();
                    }
                }
                // Runs on every path that is not redirected: reset, import, or no valid file.
                model = BindImportPOSourceViewModel(model);
                return View("POSourceExcel", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        public ActionResult MaterialReceiveHistory(string id)
        {
            try
            {
                SetDefaultInfo();
                PurchaseOrdersViewModel poModel = new PurchaseOrdersViewModel
                {
                    PurchaseOrdersModelList = (from s in context.InvStocks.ToList()
                                               join po in context.POGenerates on s.POPId equals po.POPId
                                               join ven in context.VendorInfos on po.VendorId equals ven.Id
                                               where s.POId == id
                                               group s by new
                                               {
                                                   s.POId,
                                                   s.VPONumber,
                                                   ven.CompanyName,
                                                   s.VendorInvoice,
                                                   s.SysCreated
                                               } into k
                                               select new PurchaseOrdersModel
                                               {
                                                   MRcvDate = k.Key.SysCreated.ToString(dpDateFormat),
                                                   POId = k.Key.POId,
                                                   VendorId = k.Key.CompanyName,
                                                   VPONumber = k.Key.VPONumber,
                                                   VendorInvoice = k.Key.VendorInvoice
                                               }).ToList()
                };
                return View("MaterialReceiveHistory", poModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> RequestInvoice(RequestInvoiceViewModel model)
        {
            string fileName = "";
            string fileExtension;
            string imageFilePath = "";
            var errorMsg = "";
            var trueFalse = "";

            try {
                SetDefaultInfo();
                var getRequestInvoiceId = GetRequestInvoiceId();

                string path = "\\Meldarel_Images\\RequestInvoice\\";
                string imagePath = "/Meldarel_Images/RequestInvoice/";
                if (model.ImageFile != null)
                {
                    if (model.ImageFile.ContentLength > 0 && model.ImageFile.ContentLength <= 5000000)
                    {
                        fileExtension = Path.GetExtension(model.ImageFile.FileName);
                        if (fileExtension.ToLower() == ".jpg" || fileExtension.ToLower() == ".jpeg" || fileExtension.ToLower() == ".png" || fileExtension.ToLower() == ".gif" || fileExtension.ToLower() == ".bmp")
                        {
                            fileName = Path.GetRandomFileName() + System.IO.Path.GetExtension(model.ImageFile.FileName);
                            var TargetingPath = Server.MapPath(path);
                            var setImagePath = Path.Combine(TargetingPath, fileName);
                            imageFilePath = imagePath + fileName;
                            model.ImageFile.SaveAs(setImagePath);

                            RequestInvoice request = new RequestInvoice
                            {
                                RInvoiceNo = getRequestInvoiceId,
                                POId = model.POId,
                                ProductId = model.ProductId,
                                Quantity = model.Quantity,
                                Status = "RI",
                                Remarks = model.Remarks,
                                ContactNo = model.ContactNo,
                                ContactPerson = model.ContactPerson,
                                ImageName = fileName,
                                ImagePath = imageFilePath,
                                SysCreated = DateTime.Now,
                                SysCreator = User.Identity.GetUserId(),
                                SysModified = DateTime.Now,
                                SysModifier = User.Identity.GetUserId(),
                            };
                            context.RequestInvoices.Add(request);
                        }
                        else
                        {
                            errorMsg = "Please Upload Images of extension .jpg, .jpeg, .png, .gif and .bmp ";
                            trueFalse = "false";
                            Response.Write("<script language='javascript'>window.alert('" + errorMsg + "');window.location='RequestedInvoice'</script>");
                            return new EmptyResult();
                        }
                    }
                    else if (model.ImageFile.ContentLength > 5000000)
                    {
                        errorMsg = "File size more then 5 MB. Please upload less then 5MB.";
                        trueFalse = "false";
                        Response.Write("<script language='javascript'>window.alert('" + errorMsg + "');window.location='RequestedInvoice'</script>");
                        return new EmptyResult();
                    }
                    else if (model.ImageFile.ContentLength == 0)
                    {
                        errorMsg = "Please upload valid image.";
                        trueFalse = "false";
                        Response.Write("<script language='javascript'>window.alert('" + errorMsg + "');window.location='RequestedInvoice'</script>");
                        return new EmptyResult();
                    }
                    await context.SaveChangesAsync();
                }
                else
                {
                    RequestInvoice requests = new RequestInvoice
                    {
                        RInvoiceNo = getRequestInvoiceId,
                        POId = model.POId,
                        ProductId = model.ProductId,
                        Quantity = model.Quantity,
                        Status = model.Status,
                        Remarks = model.Remarks,
                        ContactNo = model.ContactNo,
                        ContactPerson = model.ContactPerson,
                        ImageName = "",
                        ImagePath = "",
                        SysCreated = DateTime.Now,
                        SysCreator = User.Identity.GetUserId(),
                        SysModified = DateTime.Now,
                        SysModifier = User.Identity.GetUserId(),
                    };
                    context.RequestInvoices.Add(requests);
                    await context.SaveChangesAsync();
                }
                TempData["SucMsg"] = "Invoice has been requested successfully.";
                return RedirectToAction("RequestedInvoice");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
#endif

        private string GetRequestInvoiceId()
        {
            var id = "";
            DateTime invDate = DateTime.Now;
            //Get Last Invoice No.
            var lastProduct = context.RequestInvoices.Where(d => d.SysCreated.Month == invDate.Month && d.SysCreated.Year == invDate.Year).OrderByDescending(d => d.SysCreated).FirstOrDefault();

            if (lastProduct != null)
            {
                id = lastProduct.RInvoiceNo.Substring(lastProduct.RInvoiceNo.Length - 4);
                id = (Convert.ToInt32(id) + 1).ToString();
                id = id.PadLeft(4, '0');
            }
            else
                id = "0001";

            string year = invDate.ToString("yy");
            string month = invDate.ToString("MM");
            string FY = string.Concat("RINV-", year, month, id);
            return FY;
        }

        [HttpPost]
        public JsonResult UpsertPORequestInvoice(string po)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("RequestInvoice", cUserId))
                {
                    return Json(new { success = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (po.Count() == 0)
                {
                    return Json(new
                    {
                        success = false,
                        message = "Select atleast one Item collection."
                    }, JsonRequestBehavior.AllowGet);
                }
                var transactionDt = new List<RequestInvoice>();

                var requestInvoiceModel = JsonConvert.DeserializeObject<List<RequestInvoiceModel>>(po);
                transaction = context.Database.BeginTransaction();
                try
                {
                    var vpoNumber = "";
                    string RInvoiceNo = GetRequestInvoiceId();
                    foreach (var item in requestInvoiceModel)
                    {
                        if (item.Quantity == 0)
                        {
                            continue;
                        }
                        var tblpurOrds = context.PurOrds.Where(d => d.POPId == item.POPId).FirstOrDefault();
                        vpoNumber = context.POGenerates.Where(d => d.POPId == item.POPId).FirstOrDefault().VPONumber;

                        var transactionmodel = new RequestInvoice
                        {
                            RInvoiceNo = RInvoiceNo,
                            VPONumber = vpoNumber,
                            POId = tblpurOrds.POId,
                            POPId = item.POPId,
                            CstMtrlCode = tblpurOrds.CstMtrlCode,
                            ProductId = tblpurOrds.ProductId,
                            ModelNo = tblpurOrds.ModelNo,
                            BrandId = tblpurOrds.BrandId,
                            SKUNo = tblpurOrds.SKUNo,
                            Quantity = item.Quantity,
                            Status = "RI",
                            Remarks = item.Remarks,
                            ContactNo = item.ContactNo,
                            ContactPerson = item.ContactPerson,
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId,
                        };

                        transactionDt.Add(transactionmodel);
                    }
                    context.RequestInvoices.AddRange(transactionDt);
                    context.SaveChanges();
                    transaction.Commit();
                    TempData["SucMsg"] = "Invoice has been requested successfully.";
                }
                finally
                {
                    if (transaction != null)
                    {
                        transaction.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    message = ex.Message
                }, JsonRequestBehavior.AllowGet);
            }
            return Json(new
            {
                success = true,
                message = ""
            }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult RequestedInvoice()
        {
            try
            {
                SetDefaultInfo();
                var data = GetPageAccess("RequestedInvoice", cUserId);
                if (data)
                {
                    RequestInvoiceViewModel model = new RequestInvoiceViewModel();
                    model = BindRequestedInvoiceViewModel(model);
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("RequestedInvoice", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Security.Claims;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data.Entity.Validation;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> MaterialPickup(MaterialPickupViewModel model)
        {
            var transaction = context.Database.BeginTransaction();

            try
            {
                SetDefaultInfo();

                if (string.IsNullOrEmpty(model.PurOrdIds))
                {
                    TempData["ErrMsg"] = "Please select at least one item for pickup request.";
                    return RedirectToAction("Requests");
                }

                string[] poIds = model.PurOrdIds.TrimEnd(',').Split(',');

                foreach (string poId in poIds)
                {
                    string pickupId = model.VendorId + "-PCK-" + context.Database.SqlQuery<int>(@"Select isnull((max(pickuprequestit.POPId))+1,1) from pickuprequestit").Single().ToString().PadLeft(6, '0');
                    string pickupNumber = "";

                    decimal pickupQty = decimal.Parse(Request.Form["Quantity_" + poId]);

                    decimal noDCs = context.Database.SqlQuery<int>(@"Select COUNT(*) from DeliveryChallans Where POId = @p0 and MIRStatus!='CAN'", int.Parse(poId)).Single();

                    if (noDCs == 0)
                        pickupNumber = model.VendorId + "-EMR-" + (int.Parse(context.Database.SqlQuery<int>(@"Select isnull(Max(POId),0) from PickupRequests Where VendorId = @p0", model.VendorId).SingleOrDefault().ToString().PadLeft(6, '0')) + 1).ToString();
                    else
                        pickupNumber = model.VendorId + "-EMR-" + (int.Parse(context.Database.SqlQuery<int>(@"Select isnull(Max(POId),0) from PickupRequests Where VendorId = @p0", model.VendorId).SingleOrDefault().ToString().PadLeft(6, '0')) + 1).ToString();

                    var pickupRequestIt = new PickupRequestIt()
                    {
                        PickupId = pickupId,
                        PickupNumber = pickupNumber,
                        POId = int.Parse(poId),
                        POPId = int.Parse(Request.Form["POPId_" + poId]),
                        ProductId = Request.Form["ProductId_" + poId],
                        Quantity = decimal.Parse(Request.Form["Quantity_" + poId]),
                        Notes = Request.Form["POPId_" + poId],
                        PickupStatus = "PRC",
                        SysCreated = localDateTime,
                        SysCreator = cUserId,
                        SysModified = localDateTime,
                        SysModifier = cUserId
                    };
                    context.PickupRequestIt.Add(pickupRequestIt);
                    context.SaveChanges();

                    var pr = context.Database.SqlQuery<PickupRequest>(@"Select * from PickupRequests Where VendorId = @p0 And PickupNumber =@p1", model.VendorId, pickupNumber).FirstOrDefault();
                    var prId = 0;
                    if (pr == null)
                    {
                        var lastPRId = context.Database.SqlQuery<int>(@"Select isnull((max(PickupId))+1,1) from PickupRequests").SingleOrDefault();
                        prId = lastPRId == 0 ? 1 : lastPRId;
                        var pickupRequest = new PickupRequest()
                        {
                            PickupId = prId.ToString(),
                            PickupNumber = pickupNumber,
                            VendorId = model.VendorId,
                            PcikupDate = model.PickupDate,
                            Remarks = model.Remarks,
                            PickupStatus = "PRC",
                            IsViewed = false,
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.PickupRequests.Add(pickupRequest);
                        context.SaveChanges();
                    }                  

                    var purOrdPopId = Request.Form["POPId_" + poId];
                    var purOrd = context.PurOrds.Where(d => d.POPId == purOrdPopId).First();
                    purOrd.Status = "PRC";
                    context.SaveChanges();

                    if (prId == 0)
                    {
                        var prIt = pr;
                        prId = int.Parse(prIt.PickupId);
                    }                 

                    var pickupRequestSs = new PickupRequestSs()
                    {
                        PickupId = prId.ToString(),
                        ApprovedQty = Math.Round(decimal.Parse(Request.Form["Quantity_" + poId]), 3),
                        SysCreated = localDateTime,
                        SysCreator = cUserId,
                        SysModified = localDateTime,
                        SysModifier = cUserId
                    };
                    context.PickupRequestSs.Add(pickupRequestSs);
                    context.SaveChanges();
                }

                transaction.Commit();
                TempData["SucMsg"] = "Pickup requested successfully.";
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                TempData["ErrMsg"] = ex.Message;
                actionType = TempData["ActionType"].ToString();
                actionName = TempData["ActionName"].ToString();
                controllerName = TempData["ControllerName"].ToString();
                TempData["ErrMsg"] = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                return Json(new { error = "", value = TempData["ErrMsg"] }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { error = "", value = "" }, JsonRequestBehavior.AllowGet);
        }
#endif
        public JsonResult UpsertMaterialReceive(string po)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("MaterialPickup", cUserId))
                {
                    return Json(new { status = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (po.Count() == 0)
                {
                    return Json(new { status = false, message = "Select atleast one Item collection." }, JsonRequestBehavior.AllowGet);
                }
                var invStocks = new List<InvStock>();

                List<InvStockModel> invStockModel = JsonConvert.DeserializeObject<List<InvStockModel>>(po);

                using (transaction = context.Database.BeginTransaction())
                {
                    var pONumber = "";

                    foreach (var stockModel in invStockModel)
                    {
                        if (stockModel.Quantity != 0)
                        {
                            var purcOrd = context.PurOrds.FirstOrDefault(d => d.POPId == stockModel.POPId);
                            pONumber = context.POGenerates.FirstOrDefault(d => d.POPId == stockModel.POPId).VPONumber;

                            var invStock = new InvStock()
                            {
                                VPONumber = pONumber,
                                POId = purcOrd.POId,
                                POPId = stockModel.POPId,
                                CstMtrlCode = purcOrd.CstMtrlCode,
                                ProductId = (purcOrd.ProductId ?? "").Trim().ToUpper(),
                                ModelNo = purcOrd.ModelNo,
                                PrdCtgryId = purcOrd.PrdCtgryId,
                                HSNCode = purcOrd.HSNCode,
                                BrandId = purcOrd.BrandId,
                                SKUNo = purcOrd.SKUNo,
                                SpcRemark = purcOrd.SpcRemark,
                                Quantity = stockModel.Quantity,
                                UnitId = purcOrd.UnitId,
                                Price = purcOrd.VendorPrice / purcOrd.Quantity,
                                GST = purcOrd.GST,
                                VendorId = purcOrd.VendorId,
                                VendorInvoice = "Hi",
                                Warehouse = stockModel.Warehouse,
                                DelvExecutive = stockModel.DelvExecutive,
                                Status = "PO",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            invStocks.Add(invStock);
                        }
                    }

                    context.InvStocks.AddRange(invStocks);
                    context.SaveChanges();

                    foreach (var vpo in invStocks.Select(d => d.VPONumber).Distinct().ToList())
                    {
                        pONumber = vpo;
                        var totPdRec = context.InvStocks.Where(d => d.VPONumber == pONumber).Sum(d => d.Quantity);
                        var totPdQty = context.POGenerates.Where(d => d.VPONumber == pONumber).Sum(d => d.Quantity);
                        if (totPdRec == totPdQty)
                        {
                            var poGenerates = context.POGenerates.Where(d => d.VPONumber == pONumber).ToList();
                            foreach (var pog in poGenerates)
                            {
                                var purO = context.PurOrds.Single(d => d.POPId == pog.POPId);
                                purO.Status = "MRC";
                                pog.Status = "MRC";
                            }
                        }
                        else if (totPdRec < totPdQty)
                        {
                            var poGenerates = context.POGenerates.Where(d => d.VPONumber == pONumber).ToList();
                            foreach (var pog in poGenerates)
                            {
                                var purO = context.PurOrds.Single(d => d.POPId == pog.POPId);
                                purO.Status = "MRP";
                                pog.Status = "MRP";
                            }
                        }
                    }

                    context.SaveChanges();
                    transaction.Commit();
                    TempData["SucMsg"] = "Material Received successfully.";
                }
            }
            catch (Exception ex)
            {
                return Json(new { status = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { status = true, message = "" }, JsonRequestBehavior.AllowGet);
        }
        public ActionResult UpdateMaterialReceive(FormCollection frmClcn)
        {
            var popid = frmClcn["POPId"];
            popid = popid.Split(',')[0];
            var pONumber = context.POGenerates.Where(d => d.POPId == popid).FirstOrDefault().VPONumber;
            using (transaction = context.Database.BeginTransaction())
            {
                try
                {
                    SetDefaultInfo();
                    if (!GetPageAccess("MaterialPickup", cUserId))
                    {
                        return Json(new { status = "", message = "Access denied." }, JsonRequestBehavior.AllowGet);
                    }

                    HttpFileCollectionBase files = Request.Files;
                    HttpPostedFileBase file = files[0];
                    string serverpath1 = Server.MapPath("~/Content/upload/veninvoice/");
                    string FileName1 = "";
                    string ymdd = (DateTime.Now.Hour).ToString() + (DateTime.Now.Minute).ToString() + (DateTime.Now.Second).ToString();
                    if (file != null && file.ContentLength > 0)
                    {
                        FileName1 = GetUploadFileName(pONumber + "-" + ymdd, file.FileName);
                        file.SaveAs(Path.Combine(serverpath1, FileName1));
                    }
                    var invStocks = context.InvStocks.Where(d => d.VPONumber == pONumber && d.Notes != "VI").ToList();
                    if (invStocks.Count > 0)
                    {
                        foreach (var invSto in invStocks)
                        {
                            invSto.VendorInvoice = FileName1;
                            invSto.Notes = "VI";
                        }

                    }
                    context.SaveChanges();
                    transaction.Commit();
                    TempData["SucMsg"] = "Material has been received successfully.";
                    return Json(new { status = "", message = "" }, JsonRequestBehavior.AllowGet);
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    var invStocks = context.InvStocks.Where(d => d.VPONumber == pONumber && d.Notes != "VI").ToList();
                    context.InvStocks.RemoveRange(invStocks);
                    context.SaveChanges();
                    var totalQtyRcd = context.InvStocks.Where(d => d.VPONumber == pONumber).Sum(d => d.Quantity);
                    var totalQtyPurchased = context.POGenerates.Where(d => d.VPONumber == pONumber).Sum(d => d.Quantity);

                    if (totalQtyRcd == totalQtyPurchased)
                    {
                        var purOrds = context.POGenerates.Where(d => d.VPONumber == pONumber).ToList();
                        foreach (var pur in purOrds)
                        {

                            var purO = context.PurOrds.Single(d => d.POPId == pur.POPId);
                            purO.Status = "MRC";
                            pur.Status = "MRC";
                        }
                    }
                    else if (totalQtyRcd < totalQtyPurchased)
                    {
                        var purOrds = context.POGenerates.Where(d => d.VPONumber == pONumber).ToList();
                        foreach (var pur in purOrds)
                        {
                            var purO = context.PurOrds.Single(d => d.POPId == pur.POPId);
                            purO.Status = "MRP";
                            pur.Status = "MRP";
                        }
                    }
                    context.SaveChanges();
                    var msg = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                    return Json(new { status = "", message = msg }, JsonRequestBehavior.AllowGet);
                }
            }
        }
        #region StockList
        public ActionResult Stock()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("Stock", cUserId))
                {
                    var sVM = new StockViewModel();
                    sVM = BindStockViewModel(sVM, "", "", "","");
                    sVM.UserProfileModels = GetUserProfileModels(cUserId);
                    sVM.WarehouseModelList = GetWarehouses();
                    return View("Stock", sVM);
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
        #endregion
    }
}

/*
 * Admin actions for purchase orders. An order is stored as one PurOrd row per line: the rows share
 * a POId, and each row gets a POPId of the form POId/n. InsertPurchaseOrder builds these rows from
 * a JSON array. UpdatePurchaseOrder attaches an uploaded file to rows that already exist for a
 * POId, and deletes them if that step fails. The edit actions copy header fields to every row of
 * the order but line fields only to the edited row. Each action calls SetDefaultInfo and then
 * GetPageAccess with cUserId before doing any work. Uploads go through GetPOUploadFilePath. The
 * two JSON actions share the controller's transaction field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Reflection;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using System.IO;
using Newtonsoft.Json;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Purchase Order

        /// <summary>
        /// Expects po to be a JSON array of PurOrdModel. The header values come from the first
        /// element, and every element becomes one row. It returns JSON whose failed value is empty
        /// on success, or holds the error text otherwise.
        /// </summary>
        [HttpPost]
        public JsonResult InsertPurchaseOrder(string po)
        {
            // The transaction starts before the access check. On an access-denied return the
            // finally block disposes it without a commit, so nothing is written.
            transaction = context.Database.BeginTransaction();
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PurchaseOrder", cUserId))
                {
                    return Json(new { success = "", failed = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                // An empty array makes FirstOrDefault return null, so the next field read throws.
                // The catch then rolls back and reports the message.
                var pomodlist = JsonConvert.DeserializeObject<List<PurOrdModel>>(po);
                // Computed once per request, so every row of this order gets the same POId.
                string poId = GetPOId().ToUpper();
                var potype = pomodlist.FirstOrDefault().POType.Trim().ToUpper();
                // Dates must match dpDateFormat exactly under provider. Any other text throws
                // FormatException, which is handled by the catch below.
                var poDate = DateTime.ParseExact(pomodlist.FirstOrDefault().OrderDate, dpDateFormat, provider);
                var expDlvDate = DateTime.ParseExact(pomodlist.FirstOrDefault().ExpDlvDate, dpDateFormat, provider);
                var poNum = pomodlist.FirstOrDefault().PONumber.Trim().ToUpper();
                var customerId = pomodlist.FirstOrDefault().CustomerId.Trim().ToUpper();
                var custBillAdd = pomodlist.FirstOrDefault().CustomerBillAdd.Trim().ToUpper();
                var custShipAdd = pomodlist.FirstOrDefault().CustomerShipAdd.Trim().ToUpper();
                var poCreatedBy = pomodlist.FirstOrDefault().POSentBy;
                var poSentBy = pomodlist.FirstOrDefault().POSentBy;
                // If a row already has this POId and PONumber, no rows are added. SaveChanges then
                // has nothing new to write, and the response still reports success.
                var purOrder = context.PurOrds.Where(d => d.POId == poId && d.PONumber == poNum).FirstOrDefault();
                if (purOrder == null)
                {
                    List<PurOrd> places = new List<PurOrd>();
                    // Line counter for POPId. It grows only when a row is actually added. Example:
                    // poId "PO1" with three lines gives "PO1/1", "PO1/2" and "PO1/3".
                    int i = 1;
                    foreach (var pur in pomodlist)
                    {
                        // Category, brand and unit are matched by text, case-insensitively,
                        // because ToLower is applied on both sides. A name with no match makes
                        // FirstOrDefault null and .Id throws, which rolls back the whole order.
                        string prdCatId = context.ProductCategorys.Where(d => d.Description.ToLower() == pur.PrdCtgryId.ToLower()).FirstOrDefault().Id;
                        string brandId = context.ProductBrands.Where(d => d.Name.ToLower() == pur.BrandId.ToLower()).FirstOrDefault().Id;
                        string unit = context.Uoms.Where(d => d.UOM.ToLower() == pur.UnitId.ToLower()).FirstOrDefault().Id;
                        // A blank SKU text is stored as an empty string with no lookup; only a
                        // non-blank value is resolved to an Id.
                        var skuno = "";
                        if (!string.IsNullOrWhiteSpace(pur.SKUNo))
                        {
                            skuno = context.SKUs.Where(d => d.SKUNo.ToLower() == pur.SKUNo.ToLower()).FirstOrDefault().Id;
                        }
                        string poPrdId = poId + "/" + i.ToString();
                        // This checks rows already saved in the database, not the rows held in
                        // places that are waiting to be added.
                        var poPrd = context.PurOrds.Where(d => d.POPId == poPrdId).FirstOrDefault();

                        if (poPrd == null)
                        {
                            // New rows get Status "I". GST is parsed from text with the current
                            // culture, so a null or non-numeric value throws and the whole order
                            // is rolled back.
                            PurOrd po1 = new PurOrd()
                            {
                                CustomerId = customerId,
                                CustomerBillAdd = custBillAdd,
                                CustomerShipAdd = custShipAdd,
                                POType = potype,
                                OrderDate = poDate,
                                ExpDlvDate = expDlvDate,
                                POAssignTo = "",
                                POCreatedBy = poCreatedBy,
                                POSentBy = poSentBy,
                                POFile = "hi",
                                PONumber = poNum,
                                POId = poId,
                                POPId = poPrdId,
                                ProductId = (pur.ProductId??"").Trim().ToUpper(),
                                ModelNo = pur.ModelNo,
                                PrdCtgryId = prdCatId,
                                HSNCode = pur.HSNCode,
                                BrandId = brandId,
                                SKUNo = skuno,
                                SpcRemark = pur.SpcRemark,
                                Quantity = pur.Quantity,
                                UnitId = unit,
                                Price = pur.Price,
                                GST = double.Parse(pur.GST),
                                CstMtrlCode = pur.CstMtrlCode,
                                Discount = pur.Discount.ToString() == "" ? 0 : pur.Discount,
                                Notes = pur.Notes,
                                Status = "I",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            places.Add(po1);
                            i = i + 1;
                        }
                    }
                    // AddRange only stages the rows; they are written by the SaveChanges below,
                    // inside the transaction.
                    context.PurOrds.AddRange(places);
                }
                context.SaveChanges();
                transaction.Commit();
                return Json(new { success = "", failed = "" });
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                // The error text joins the message, actionType, actionName, controllerName and
                // this method's name with "@~@" so the caller can split it into parts.
                var error = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                return Json(new { success = "", failed = error });
            }
            finally
            {
                // transaction is a field of the controller, not a local variable, so it is checked
                // for null before Dispose.
                if(transaction!=null)
                {
                    transaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves the first posted file as the POId plus the original extension, for example POId
        /// "PO1" and "scan.pdf" give "PO1.pdf". It then writes that name into POFile on every row
        /// of the order. With no file, POFile on every row is set to an empty string.
        /// </summary>
        [HttpPost]
        public ActionResult UpdatePurchaseOrder(FormCollection frmClcn)
        {
           // poid is read before the try block so that the catch can use it to find the rows to
           // remove.
           string poid = frmClcn["POId"];
            transaction = context.Database.BeginTransaction();
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PurchaseOrder", cUserId))
                {
                    return Json(new { success = "", failed = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                
                HttpFileCollectionBase files = Request.Files;
                // Only the first file in the request is used; any further files are ignored.
                HttpPostedFileBase file = files.Count > 0 ? files[0] : null;
                string path = Server.MapPath("~/Content/upload/poupload/");
                string fileName = "";
                if (file != null && file.ContentLength > 0)
                {
                    fileName = poid + Path.GetExtension(file.FileName);
                    // The file is written to disk before the database step. If the path is
                    // rejected, the exception goes to the catch, which deletes this order's rows.
                    file.SaveAs(GetPOUploadFilePath(path, fileName));
                }


                var listPO = context.PurOrds.Where(d => d.POId == poid).ToList();
                // When no rows exist for poid, nothing changes, but the method still commits and
                // reports success.
                if (listPO.Count > 0)
                {
                    foreach (var potbl in listPO)
                    {
                        potbl.POFile = fileName;
                    }
                }
                context.SaveChanges();
                transaction.Commit();
                // TempData keeps the message for the next request, since this action returns JSON
                // and not a view.
                TempData["SucMsg"] = "Purchase order has been inserted successfully.";
                return Json(new { success = "", failed = "" });
            }
            catch (Exception ex)
            {
                // After the rollback, every row with this POId is deleted outside the transaction
                // and saved. A failure here therefore also removes the order created by
                // InsertPurchaseOrder. An exception from this SaveChanges leaves the catch
                // unhandled, although the finally block still runs.
                transaction.Rollback();
                var plist = context.PurOrds.Where(d => d.POId == poid).ToList();
                context.PurOrds.RemoveRange(plist);
                context.SaveChanges();
                var error = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                return Json(new { success = "", failed = error });
            }
            finally
            {
                if (transaction != null)
                {
                    transaction.Dispose();
                }
            }
        }

        /// <summary>
        /// File extensions refused for purchase order uploads. The match is case-insensitive, so
        /// ".ASPX" is blocked just like ".aspx".
        /// </summary>
        private static readonly string[] BlockedUploadExtensions = new[]
        {
            ".aspx", ".asp", ".asa", ".asax", ".ascx", ".ashx", ".asmx", ".axd", ".cdx", ".cer", ".idc", ".master",
            ".cshtml", ".vbhtml", ".config", ".svc", ".soap", ".rem", ".xamlx", ".shtml", ".shtm", ".stm",
            ".html", ".htm", ".xhtml", ".svg", ".js", ".php", ".jsp", ".exe", ".dll", ".bat", ".cmd", ".ps1"
        };

        /// <summary>
        /// Turns folder into an absolute path and adds a trailing separator. Without it, a file in
        /// a sibling folder such as "poupload2" would pass the prefix check. It then combines and
        /// normalizes the file name and returns the full path, or throws InvalidOperationException.
        /// </summary>
        private static string GetPOUploadFilePath(string folder, string fileName)
        {
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves ".." segments, so a name like "..\x.pdf" ends up outside
            // baseFull and fails the check below. A null name becomes an empty string.
            string fullPath = Path.GetFullPath(Path.Combine(baseFull, fileName ?? ""));
            string ext = Path.GetExtension(fullPath) ?? "";
            // Rejects three cases: a path outside the folder, a path equal to the folder itself
            // (an empty name), and a blocked extension.
            if (!fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseFull.Length
                || BlockedUploadExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Invalid purchase order file name.");
            }
            return fullPath;
        }

        /// <summary>
        /// Loads the edit form for a single row, looked up by its Id. It checks access under the
        /// page key "PurchaseOrders".
        /// </summary>
        public ActionResult EditPurchaseOrder(string id)
        {
            try
            {
                SetDefaultInfo();                
                if (!GetPageAccess("PurchaseOrders", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var purOrderViewModel = new PurchaseOrderViewModel();
                purOrderViewModel = PopPurchaseOrderModels(id);
                return View("EditPurchaseOrder", purOrderViewModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the dropdown lists and the row model. If no row has this id, the address lists
        /// are queried with an empty customer id and PurOrdModels is null.
        /// </summary>
        private PurchaseOrderViewModel PopPurchaseOrderModels(string id)
        {
            try
            {
                var purOrd = context.PurOrds.Where(d => d.Id == id).FirstOrDefault();
                // ToList pulls every PurOrd row into memory before filtering. Because of that,
                // ToString(dpDateFormat, provider) runs in C# instead of being translated by LINQ
                // to Entities.
                var PurOrdViewModel = new PurchaseOrderViewModel()
                {
                    CustomerModelList = GetCustomers(),
                    CustomerBilAddModelList = GetCustomerBillAddress(purOrd != null ? purOrd.CustomerId : ""),
                    CustomerShipAddModelList = GetCustomerShipAddress(purOrd != null ? purOrd.CustomerId : ""),
                    ProductCategoryModelList = GetProductCategories(),
                    BrandModelList = GetBrands(),
                    SKUModelList = GetSKU(),
                    UnitModelList = GetUnit(),
                    PurOrdModels = context.PurOrds.ToList().Where(tbl => tbl.Id == id).Select(tbl => new PurOrdModel
                    {
                        Id = tbl.Id,
                        CustomerId = tbl.CustomerId,
                        CustomerBillAdd = tbl.CustomerBillAdd,
                        CustomerShipAdd= tbl.CustomerShipAdd,
                        POType = tbl.POType,
                        PONumber = tbl.PONumber,
                        OrderDate = tbl.OrderDate.ToString(dpDateFormat, provider),
                        ExpDlvDate = tbl.ExpDlvDate.ToString(dpDateFormat, provider),
                        ProductId = tbl.ProductId,
                        ModelNo = tbl.ModelNo,
                        PrdCtgryId = tbl.PrdCtgryId,
                        HSNCode = tbl.HSNCode,
                        UnitId = tbl.UnitId,
                        BrandId = tbl.BrandId,
                        SKUNo = tbl.SKUNo,
                        SpcRemark = tbl.SpcRemark,
                        Quantity=tbl.Quantity,
                        Price=tbl.Price,
                        GST=(tbl.GST).ToString()??"",
                        Discount = tbl.Discount,
                        CstMtrlCode = tbl.CstMtrlCode,
                        Status = tbl.Status,
                        Notes = tbl.Notes
                    }).FirstOrDefault()
                };
                return PurOrdViewModel;
            }
            catch (Exception ex)
            {
                var error = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(error, ex);
            }
        }

        /// <summary>
        /// Reads billing addresses from maincontext, not context. Rows with an empty name are
        /// skipped. Each entry uses the id as a string Key and "address - state" as its Value.
        /// Distinct drops duplicate pairs.
        /// </summary>
        private List<KeysValuesModel> GetCustomerBillAddress(string cstid)
        {
            try
            {
                var CstBillAdds = new List<KeysValuesModel>();
                
                    CstBillAdds = maincontext.tbl_customer_billing_address_master.Where(tbl => tbl.name != "" && tbl.customer_id == cstid).OrderBy(tbl => tbl.name).Select(tbl => new KeysValuesModel
                    {
                        Key = "" + tbl.id,
                        Value = tbl.address + " - " + tbl.state
                    }).Distinct().ToList();

                return CstBillAdds;
            }
            catch (Exception ex)
            {
                var error = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(error, ex);
            }
        }

        /// <summary>
        /// Same as the billing lookup above, but reads the shipping address table.
        /// </summary>
        private List<KeysValuesModel> GetCustomerShipAddress(string cstid)
        {
            try
            {
                var CstShipAdds = new List<KeysValuesModel>();
                
                    CstShipAdds = maincontext.tbl_customer_shiping_address_master.Where(tbl => tbl.name != "" && tbl.customer_id == cstid).OrderBy(tbl => tbl.name).Select(tbl => new KeysValuesModel
                    {
                        Key = "" + tbl.id,
                        Value = tbl.address + " - " + tbl.state
                    }).Distinct().ToList();

                return CstShipAdds;
            }
            catch (Exception ex)
            {
                var error = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(error, ex);
            }
        }

        /// <summary>
        /// If reset is posted, the model is cleared. Otherwise the form is validated and saved.
        /// Either way the view is rebuilt from the database through PopPurchaseOrderModels, so it
        /// shows the stored values.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> EditPurchaseOrder(PurchaseOrderViewModel model,
                                                                string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PurchaseOrders", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // pId is taken before reset replaces the model, so a reset still reloads the same
                // row.
                string pId = (model.PurOrdModels.Id ?? "").Trim();
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new PurchaseOrderViewModel();
                }
                else
                {
                    // These keys are removed from ModelState so that missing values for them do
                    // not fail IsValid.
                    ModelState.Remove("PurOrdModels.POId");
                    ModelState.Remove("PurOrdModels.POPId");
                    ModelState.Remove("PurOrdModels.POFile");
                    if (ModelState.IsValid)
                    {
                        pId = (model.PurOrdModels.Id??"").Trim();
                        var purOrder = context.PurOrds.Where(d => d.Id == pId).FirstOrDefault();
                        var poId = purOrder.POId;
                        // The list includes the edited row itself, so that row gets the header
                        // changes as well as the line changes below.
                        var listPurOrds = context.PurOrds.Where(d => d.POId == poId).ToList();
                        if (purOrder != null)
                        {
                            var fileUpd = Request.Files["PurOrdModels.POFileU"];
                            string path = Server.MapPath("~/Content/upload/poupload/");
                            string fileName = "";
                            if (fileUpd != null && fileUpd.ContentLength > 0)
                            {
                                fileName = poId + Path.GetExtension(fileUpd.FileName);
                                fileUpd.SaveAs(GetPOUploadFilePath(path, fileName));
                            }
                            else
                            {
                                // With no new upload, the existing file name from the first row of
                                // the order is kept.
                                fileName = listPurOrds.FirstOrDefault().POFile;
                            }

                            // Header fields (customer, addresses, type, number and dates) are
                            // copied to every row of the order so they stay the same across all of
                            // them.
                            foreach (var ponew in listPurOrds)
                            {
                                ponew.CustomerId = model.PurOrdModels.CustomerId;
                                ponew.CustomerBillAdd = model.PurOrdModels.CustomerBillAdd;
                                ponew.CustomerShipAdd = model.PurOrdModels.CustomerShipAdd;
                                ponew.POType = model.PurOrdModels.POType;
                                ponew.PONumber = model.PurOrdModels.PONumber.Trim();
                                ponew.OrderDate = DateTime.ParseExact(model.PurOrdModels.OrderDate, dpDateFormat, provider);
                                ponew.ExpDlvDate = DateTime.ParseExact(model.PurOrdModels.ExpDlvDate, dpDateFormat, provider);
                                ponew.POFile = fileName;
                            }
                            // Adding "" turns a null CstMtrlCode into an empty string before Trim
                            // is called.
                            purOrder.CstMtrlCode = (model.PurOrdModels.CstMtrlCode+"").Trim();
                            purOrder.SKUNo = model.PurOrdModels.SKUNo;
                            purOrder.ProductId = (model.PurOrdModels.ProductId ?? "").Trim().ToUpper();
                            purOrder.ModelNo = (model.PurOrdModels.ModelNo ?? "").Trim().ToUpper();
                            purOrder.PrdCtgryId = model.PurOrdModels.PrdCtgryId;
                            purOrder.HSNCode = (model.PurOrdModels.HSNCode ?? "").Trim().ToUpper();
                            purOrder.BrandId = model.PurOrdModels.BrandId;
                            purOrder.UnitId = model.PurOrdModels.UnitId;
                            purOrder.SpcRemark = model.PurOrdModels.SpcRemark;
                            purOrder.Quantity = model.PurOrdModels.Quantity;
                            purOrder.Price = model.PurOrdModels.Price;
                            purOrder.GST = double.Parse(model.PurOrdModels.GST);
                            purOrder.Discount = model.PurOrdModels.Discount;
                            purOrder.Notes = model.PurOrdModels.Notes;
                            purOrder.SysModified = localDateTime;
                            purOrder.SysModifier = cUserId;
                            // One SaveChangesAsync call writes both the header changes and the
                            // line changes. No explicit transaction is used here.
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Purchase Order has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        model = new PurchaseOrderViewModel();
                    }
                    else
                    {
                        // Collects the validation errors and adds them again under the model-level
                        // key "".
                        var allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in allErrors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // Replaces whatever model was built above with a fresh load for pId.
                model = PopPurchaseOrderModels(pId);
                return View("EditPurchaseOrder", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes only the row whose Id matches, not the other rows that share its POId. The error
        /// message is shown when no such row exists. Both outcomes redirect to PurchaseOrders.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeletePurchaseOrder(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PurchaseOrders", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var list = context.PurOrds.Where(d => d.Id == id)
                                           .Select(tbl => new { poid = tbl.POId }).ToList();
                if (list.Count != 0)
                {
                    PurchaseOrderDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("PurchaseOrders");


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes the rows matching id and saves at once. Errors are wrapped with the same "@~@"
        /// context string used elsewhere.
        /// </summary>
        private void PurchaseOrderDelete(string id)
        {
            try
            {
                var rs = context.PurOrds.Where(d => d.Id == id).ToList();
                if (rs.Count != 0)
                {
                    context.PurOrds.RemoveRange(rs);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(error, ex);
            }
        }

        #endregion

        #region PO Assign

        /// <summary>
        /// Displays the PO assignment page. The user list is set first, then BindPOAssignViewModel
        /// runs with three empty filter values and returns the model, and finally the current
        /// user's profile is added.
        /// </summary>
        public ActionResult POAssign()
        {
            try
            {
                SetDefaultInfo();                
                if (GetPageAccess("POAssign", cUserId))
                {
                    var pOAssignViewModel = new POAssignViewModel();
                    pOAssignViewModel.UserModelList = GetUser();
                    pOAssignViewModel = BindPOAssignViewModel(pOAssignViewModel, "", "", "");
                    pOAssignViewModel.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("POAssign", pOAssignViewModel);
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

/*
 * Serves the admin screens that edit approval levels and open purchase-order tracking. Each action
 * first calls SetDefaultInfo, then checks GetPageAccess for the current user and sends denied
 * users to AccessDenied. To edit, EditApprovalLevel loads one active row's Level1 and Level2 id
 * lists into the form. The ApprovalLevel post then joins the chosen ids back into comma-separated
 * strings and saves them. Both actions finish with BindApprovalLevelViewModel, which fills the
 * user dropdowns and the grid of active rows shown by the same view.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using System.Collections.Generic;
using Vendor_Zenrino.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.Helpers;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using Vendor_Zenrino.Extensions;
using System.Net.Configuration;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Fills both level dropdowns from GetAdministratorUser and builds the grid; any other
        /// values already on the passed model are kept.
        /// </summary>
        private ApprovalLevelViewModel BindApprovalLevelViewModel(ApprovalLevelViewModel model)
        {
            try
            {
                model.Level1UserModelList = GetAdministratorUser();
                model.Level2UserModelList = GetAdministratorUser();

                // Each row shows the names of its own Level1/Level2 profile ids. Ids that match no
                // profile are dropped, so the list can be shorter than the stored ids.
                var lvlusers = context.UserProfiles.Select(tbl => new { tbl.Id, tbl.Name }).ToList();

                // ToList loads every approval level first, so the Status test and the Split calls
                // run in memory. For example, Level1 "A,B" where only profile A exists, named "X",
                // shows as "X".
                model.ApprovalLevelModelList = context.ApprovalLevels.ToList().Where(tbl => tbl.Status == "1").Select(tbl => new ApprovalLevelModel()
                {
                    Id = tbl.Id,
                    Level1 = string.Join(",", lvlusers.Where(u => (tbl.Level1 ?? "").Split(',').Contains(u.Id)).Select(u => u.Name)),
                    LevelValue=tbl.LevelValue,
                    Level2 = string.Join(",", lvlusers.Where(u => (tbl.Level2 ?? "").Split(',').Contains(u.Id)).Select(u => u.Name))
                }).ToList();

                return model;
            }
            catch (Exception ex)
            {
                // Joins the exception text, action type, action name, controller name and this
                // method's name with "@~@" separators, and keeps the original exception as the
                // inner one.
                string msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName
                    + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;

                throw new Exception(msg, ex);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ApprovalLevel(ApprovalLevelViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ApprovalLevel", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Reset is checked before update, so it wins if both are posted. Clearing
                // ModelState stops the view from refilling the empty model with the posted values.
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new ApprovalLevelViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // A missing Id is treated as an empty string and trimmed before the
                        // lookup.
                        string cId = (model.ApprovalLevelModels.Id ?? "").Trim();

                        ApprovalLevel appUpdate = context.ApprovalLevels.Where(d => d.Id == cId).FirstOrDefault();
                        if (appUpdate != null)
                        {
                            // The selected ids are stored in the order they were posted, in the
                            // same comma-separated form that PopApprovalLevelModels splits.
                            appUpdate.Level1 = string.Join(",", model.ApprovalLevelModels.Level1arr);
                            appUpdate.LevelValue = model.ApprovalLevelModels.LevelValue;
                            appUpdate.Level2 = string.Join(",", model.ApprovalLevelModels.Level2arr);
                            appUpdate.SysModified = localDateTime;
                            appUpdate.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Approval Level has been updated successfully.";
                        }
                        else
                        {
                            // An unknown Id saves nothing, but the form is still cleared below.
                            ModelState.AddModelError("", "Bad Request");

                        }
                        // After a save or a failed lookup the form is emptied, so the page returns
                        // blank with a refreshed grid.
                        ModelState.Clear();
                        model = new ApprovalLevelViewModel();

                    }
                    else
                    {
                        // Re-adds each field error under the empty key, which holds model-level
                        // errors. The posted model is kept so the user can correct it.
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string str in errorList)
                        {
                            ModelState.AddModelError("", str);
                        }
                    }
                }
                model = BindApprovalLevelViewModel(model);
                return View("ApprovalLevel", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //approval level
        public ActionResult EditApprovalLevel(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("ApprovalLevel", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
               
                ApprovalLevelViewModel model = new ApprovalLevelViewModel();

                // Replaces the model created above. If no active row has this id,
                // ApprovalLevelModels is null and the form shows empty.
                model = PopApprovalLevelModels(id);
                model = BindApprovalLevelViewModel(model);
                return View("ApprovalLevel", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds the active row with the given id and splits its stored comma lists into arrays for
        /// the form. For example, "3,5" becomes ["3","5"].
        /// </summary>
        private ApprovalLevelViewModel PopApprovalLevelModels(string id)
        {
            try
            {
                ApprovalLevelViewModel model = new ApprovalLevelViewModel
                {

                    ApprovalLevelModels = (from tbl in context.ApprovalLevels.ToList()
                                         where tbl.Id == id && tbl.Status == "1"
                                         select new ApprovalLevelModel
                                         {
                                             Id = tbl.Id,
                                             Level1arr = tbl.Level1.Split(','),
                                             LevelValue = tbl.LevelValue,
                                             Level2arr = tbl.Level2.Split(',')
                                         }).FirstOrDefault()

                };

                return model;
            }
            catch (Exception ex)
            {
                string msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName
                    + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        //PO tracking

        public ActionResult PurchaseOrders()
        {
            try
            {
                SetDefaultInfo();
                if(GetPageAccess("PurchaseOrders",cUserId))
                { 
                PurchaseOrdersViewModel viewModel = new PurchaseOrdersViewModel();
                // Opens the page with three empty strings and "0" as the filter arguments.
                viewModel = BindPurchaseOrdersViewModel(viewModel, "", "", "", "0");

                // The profile of the current user is attached after binding, so the bind step does
                // not overwrite it.
                viewModel.UserProfileModels = GetUserProfileModels(cUserId);
                
                return View("PurchaseOrders", viewModel);

            
                }

                // Reached only when GetPageAccess denies the page.
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

    }
}

/*
 * Handles the admin pages for state records and a read-only trade-type list. The State POST action
 * uses the same reset, update or create branching as the shipping-address page. It then rebinds
 * the full state list, the country list and, when an id was posted, the selected state. EditState
 * loads one state for the form. DeleteState refuses to delete while any vendor record names the
 * state id, compared without regard to case. Lookups of a single state only match rows with Status
 * "1", the status given to every newly created state. The private helpers wrap exceptions with
 * context fields joined by "@~@".
 */
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Hosting;
using Vendor_Zenrino.Extensions;
using System.Net.Mail;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region State Setup
        private StateViewModel BindStateViewModel(StateViewModel model, string id)
        {
            try
            {
                // The join with Countries puts the country name into CountryId for display. Rows
                // are sorted by country name, then region, then state name, and a state with no
                // matching country is left out.
                model.StateModelList = (from tbl in context.States
                                            join cnt in context.Countries on tbl.CountryId equals cnt.Id
                                            orderby cnt.Name, tbl.Region, tbl.Name
                                            select new StateModel
                                            {
                                                Id = tbl.Id,
                                                CountryId = cnt.Name,
                                                Region = tbl.Region,
                                                Name = tbl.Name
                                            }).ToList();

                model.CountryModelList = GetCountryList();

                // A blank id leaves StateModels as it was. A non-blank id with no row of Status
                // "1" sets it to null.
                if (!string.IsNullOrWhiteSpace(id))
                {
                    // Here CountryId keeps the stored key rather than the country name, so the
                    // form edits the key.
                    model.StateModels = context.States.Where(tbl => tbl.Id == id && tbl.Status == "1")
                                                              .Select(tbl => new StateModel
                                                              {
                                                                  Id = tbl.Id,
                                                                  CountryId = tbl.CountryId,
                                                                  Region = tbl.Region,
                                                                  Name = tbl.Name
                                                              }).FirstOrDefault();
                }
                return model;
            }
            catch (Exception ex)
            {
                // The wrapped message adds actionType, actionName, controllerName and the method
                // name after the original message.
                string m = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(m, ex);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> State(StateViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("State", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                string id = model.StateModels.Id;
                if (!String.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new StateViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        string cId = (model.StateModels.Id ?? "").Trim();
                        var dt = context.States.Where(d => d.Id == cId).FirstOrDefault();
                        if (dt != null)
                        {
                            dt.CountryId = model.StateModels.CountryId;
                            dt.Region = model.StateModels.Region;
                            // The name is trimmed and upper-cased, so "  goa " is stored as "GOA".
                            dt.Name = (model.StateModels.Name ?? "").Trim().ToUpper();
                            dt.SysModified = localDateTime;
                            dt.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "State has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        model = new StateViewModel();
                    }
                    else
                    {
                        // Each field error is copied under the empty key so it also appears as a
                        // model-level error.
                        var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in errorList)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // Any state in any country whose name equals the trimmed posted name
                        // counts as a duplicate.
                        List<Models.State> mList = context.States.Where(d => d.Name == (model.StateModels.Name + "").Trim()).ToList();
                        if (mList.Count == 0)
                        {
                            Models.State tbl = new Models.State();
                            tbl.CountryId = model.StateModels.CountryId;
                            tbl.Region = model.StateModels.Region;
                            tbl.Name = (model.StateModels.Name ?? "").Trim().ToUpper();
                            // Status "1" is the value that PopStateModels and BindStateViewModel
                            // filter on, so a newly created state can be edited.
                            tbl.Status = "1";
                            tbl.SysCreated = localDateTime;
                            tbl.SysCreator = cUserId;
                            tbl.SysModified = localDateTime;
                            tbl.SysModifier = cUserId;
                            context.States.Add(tbl);
                            await context.SaveChangesAsync();
                            ModelState.Clear();
                            ViewBag.SucMsg = "State has been created successfully.";
                            model = new StateViewModel();
                        }
                        else
                        {
                            ViewBag.ErrMsg = "State already exist!";
                        }
                    }
                    else
                    {
                        var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in errorList)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                model = BindStateViewModel(model, id);
                SetStateValue(id);
                return View("State", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public ActionResult EditState(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("State", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                StateViewModel model = new StateViewModel();
                // The encrypted id is stored first. PopStateModels then fills StateModels, and
                // BindStateViewModel adds the lists and loads the same state again.
                SetStateValue(id);
                model = PopStateModels(id);
                model = BindStateViewModel(model, id);
                return View("State", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private StateViewModel PopStateModels(string id)
        {
            try
            {
                StateViewModel returnModel = new StateViewModel();
                // Only a state with Status "1" is returned. Any other id leaves StateModels null.
                returnModel.StateModels = context.States.Where(tbl => tbl.Id == id && tbl.Status == "1")
                                                                 .Select(tbl => new StateModel
                                                                 {
                                                                     Id = tbl.Id,
                                                                     CountryId = tbl.CountryId,
                                                                     Region = tbl.Region,
                                                                     Name = tbl.Name,
                                                                 }).FirstOrDefault();
                return returnModel;
            }
            catch (Exception ex)
            {
                string m = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(m, ex);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteState(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("State", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // A null id becomes "" before upper-casing. Each vendor's State is also
                // upper-cased, so "ka" and "KA" match.
                string srcStr = (id ?? "").ToUpper();
                List<VendorInfo> li = context.VendorInfos.Where(d => d.State.ToUpper() == srcStr).ToList();
                if (li.Count == 0)
                {
                    StateDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                // The redirect goes to the State action without an id, so no state is preselected.
                return RedirectToAction("State");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void StateDelete(string id)
        {
            try
            {
                // SingleOrDefault throws if two rows share the id. A missing row is ignored.
                var aList = context.States.SingleOrDefault(d => d.Id == id);
                if (aList != null)
                {
                    context.States.Remove(aList);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                string m = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(m, ex);
            }
        }
        #endregion

        #region TradeType Setup

        /// <summary>
        /// /Trade Type
        /// </summary>
        public ActionResult TradeType()
        {
            try
            {
                SetDefaultInfo();
                // Only users granted the "TradeType" page see the list. Everyone else is
                // redirected to AccessDenied.
                if (GetPageAccess("TradeType", cUserId))
                {
                    var model = new TradeTypeViewModel();
                    model = BindTradeTypeViewModel(model);
                    return View("TradeType", model);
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


        private TradeTypeViewModel BindTradeTypeViewModel(TradeTypeViewModel model)
        {
            try
            {
                // Every trade type is listed with only Id and TrdType, with no filtering or
                // ordering applied.
                model.TradeTypeModelList = context.TradeTypes.Select(tbl => new TradeTypeModel
                {
                    Id = tbl.Id,
                    TrdType = tbl.TrdType,

                }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                string m = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(m, ex);
            }
        }
        #endregion
    }
}

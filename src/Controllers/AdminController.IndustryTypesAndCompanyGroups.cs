/*
 * Maintains two lookup tables, industry types and company groups, through list, edit, save and
 * delete actions, and opens the approval level page. For each table, one POST action handles three
 * cases depending on the button pressed. Reset clears the form, update renames the record found by
 * Id, and otherwise a new record is created after a case-insensitive duplicate check. Names are
 * stored trimmed and upper-cased. Edit actions fill the form from an active record and render the
 * same view as the list. Delete actions refuse while any Customer refers to the record's Id, and
 * otherwise remove it through a private helper that rethrows errors with context attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region INDUSTRY TYPE 
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> IndustryType(IndustryTypeViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("IndustryType", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Reset takes priority over update: when both are posted, only the form is
                // cleared.
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new IndustryTypeViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // The record is looked up by the posted Id after trimming; a null Id
                        // becomes an empty string, which matches nothing unless a row has an empty
                        // Id.
                        string cId = (model.IndustryTypeModels.Id ?? "").Trim();
                        IndustryType cedit = context.IndustryTypes.Where(d => d.Id == cId).FirstOrDefault();
                        if (cedit != null)
                        {
                            // The new name is stored trimmed and upper-cased. Only the name and
                            // the modification stamp change, and Status keeps its earlier value.
                            cedit.IndType = (model.IndustryTypeModels.IndType ?? "").Trim().ToUpper();
                            cedit.SysModified = localDateTime;
                            cedit.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Industry Type has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // ModelState is cleared and the model replaced whether or not the record
                        // was found, so the form comes back empty after any valid update post.
                        ModelState.Clear();
                        model = new IndustryTypeViewModel();
                    }
                    else
                    {
                        // Each property error is copied under the empty key so a model-level
                        // summary lists it.
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var item in errorList)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                }
                else
                {
                    // Neither reset nor update was posted, so this branch creates a new record.
                    if (ModelState.IsValid)
                    {
                        // Both sides are lower-cased, so input "steel" matches a stored "STEEL".
                        // The input is trimmed, while stored values are compared as they are.
                        var INDUSTRY = context.IndustryTypes.Where(d => d.IndType.ToLower() == model.IndustryTypeModels.IndType.ToLower().Trim()).ToList();
                        if (INDUSTRY.Count == 0)
                        {
                            // New records start with Status "1", the value PopIndustryTypeModels
                            // requires when loading a record for editing.
                            IndustryType cat = new IndustryType()
                            {
                                IndType = (model.IndustryTypeModels.IndType ?? "").Trim().ToUpper(),
                                Status = "1",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            context.IndustryTypes.Add(cat);
                            await context.SaveChangesAsync();
                            ModelState.Clear();
                            ViewBag.SucMsg = "Industry Type has been created successfully.";
                            model = new IndustryTypeViewModel();
                        }
                        else
                        {
                            // On a duplicate, ModelState and the model are kept, so the form shows
                            // the posted name for correction.
                            ViewBag.ErrMsg = "IndustryType already exist!";
                        }
                    }
                    else
                    {
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var item in errorList)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                }
                // All three branches end here, so the view always receives the model after
                // BindIndustryTypeViewModel has run on it.
                model = BindIndustryTypeViewModel(model);
                return View("IndustryType", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public ActionResult EditIndustryType(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("IndustryType", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                IndustryTypeViewModel model = new IndustryTypeViewModel();
                // PopIndustryTypeModels returns a fresh view model, replacing the instance created
                // above. The form is then rendered on the same view as the list.
                model = PopIndustryTypeModels(id);
                model = BindIndustryTypeViewModel(model);
                return View("IndustryType", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private IndustryTypeViewModel PopIndustryTypeModels(string id)
        {
            IndustryTypeViewModel model = new IndustryTypeViewModel();
            try
            {
                model = new IndustryTypeViewModel();
                // Only records with Status "1" are loaded. An unknown or inactive id leaves
                // IndustryTypeModels null.
                model.IndustryTypeModels = (from tbl in context.IndustryTypes
                                            where tbl.Id == id && tbl.Status == "1"
                                            select new IndustryTypeModel
                                            {
                                                Id = tbl.Id,
                                                IndType = tbl.IndType,
                                            }).FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                string ex2 = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(ex2, ex);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteIndustryType(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("IndustryType", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Customers store the industry type Id in IndType. Any customer holding this id
                // blocks the delete and sets the error message instead.
                List<Customer> Co = context.Customers.Where(d => d.IndType == id).ToList();
                if (Co.Count == 0)
                {
                    IndustryTypeDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                // TempData carries the message across this redirect to the list page.
                return RedirectToAction("IndustryType");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void IndustryTypeDelete(string id)
        {
            try
            {
                // SingleOrDefault gives null when no row matches, which skips the delete, and
                // throws when more than one row has the id.
                IndustryType industrytype = context.IndustryTypes.SingleOrDefault(d => d.Id == id);
                if (industrytype != null)
                {
                    context.IndustryTypes.Remove(industrytype);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // The message is joined with the action, controller and method names using "@~@",
                // and the original exception is kept as the inner one.
                string ex2 = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(ex2, ex);
            }
        }
        #endregion

        #region COMPANY GROUP  
        public ActionResult CompanyGroup()
        {
            try
            {
                SetDefaultInfo();
                // The list page renders only when access is granted; otherwise the user is
                // redirected to AccessDenied.
                if (GetPageAccess("CompanyGroup", cUserId))
                {
                    CompanyGroupViewModel model = new CompanyGroupViewModel();
                    model = BindCompanyGroupViewModel(model);
                    return View("CompanyGroup", model);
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

        private CompanyGroupViewModel BindCompanyGroupViewModel(CompanyGroupViewModel model)
        {
            try
            {
                // Every group is listed regardless of Status, while the edit loader accepts only
                // Status "1".
                model.CompanyGroupModelList = (from tbl in context.CompanyGroups
                                               select new CompanyGroupModel
                                               {
                                                   Id = tbl.Id,
                                                   GroupName = tbl.GroupName,
                                               }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                string ex2 = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(ex2, ex);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> CompanyGroup(CompanyGroupViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CompanyGroup", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Same three-way flow as IndustryType: reset first, then update when that button
                // was posted, otherwise create.
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new CompanyGroupViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // The posted Id is trimmed, and a null becomes an empty string before the
                        // lookup.
                        string cId = (model.CompanyGroupModels.Id ?? "").Trim();
                        CompanyGroup cedit = context.CompanyGroups.Where(d => d.Id == cId).FirstOrDefault();
                        if (cedit != null)
                        {
                            // Only the group name and the modification stamp change; the name is
                            // trimmed and upper-cased like on create.
                            cedit.GroupName = (model.CompanyGroupModels.GroupName ?? "").Trim().ToUpper();
                            cedit.SysModified = localDateTime;
                            cedit.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Group Name has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // The form is emptied after any valid update post, whether the group was
                        // found or not.
                        ModelState.Clear();
                        model = new CompanyGroupViewModel();
                    }
                    else
                    {
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var item in errorList)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        // Comparing lower-cased names means "north" matches a stored "NORTH". The
                        // input is trimmed and the stored value is not.
                        var companygroup = context.CompanyGroups.Where(d => d.GroupName.ToLower() == model.CompanyGroupModels.GroupName.ToLower().Trim()).ToList();
                        if (companygroup.Count == 0)
                        {
                            // New groups get Status "1", so they can be loaded by
                            // PopCompanyGroupModels for editing.
                            CompanyGroup cat = new CompanyGroup()
                            {
                                GroupName = (model.CompanyGroupModels.GroupName ?? "").Trim().ToUpper(),
                                Status = "1",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            };
                            context.CompanyGroups.Add(cat);
                            await context.SaveChangesAsync();
                            ModelState.Clear();
                            ViewBag.SucMsg = "Group Name has been created successfully.";
                            model = new CompanyGroupViewModel();
                        }
                        else
                        {
                            // The posted name stays in the form when it already exists, so it can
                            // be corrected and sent again.
                            ViewBag.ErrMsg = "Group Name already exist!";
                        }
                    }
                    else
                    {
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var item in errorList)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                }
                // Every branch ends here, so the group list is rebuilt from the database before
                // rendering.
                model = BindCompanyGroupViewModel(model);
                return View("CompanyGroup", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public ActionResult EditCompanyGroup(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CompanyGroup", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                CompanyGroupViewModel model = new CompanyGroupViewModel();
                // The loaded model replaces the empty one, and binding then adds the full group
                // list for the shared view.
                model = PopCompanyGroupModels(id);
                model = BindCompanyGroupViewModel(model);
                return View("CompanyGroup", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private CompanyGroupViewModel PopCompanyGroupModels(string id)
        {
            CompanyGroupViewModel model = new CompanyGroupViewModel();
            try
            {
                model = new CompanyGroupViewModel();
                // An unknown id, or a group whose Status is not "1", leaves CompanyGroupModels
                // null.
                model.CompanyGroupModels = (from tbl in context.CompanyGroups
                                            where tbl.Id == id && tbl.Status == "1"
                                            select new CompanyGroupModel
                                            {
                                                Id = tbl.Id,
                                                GroupName = tbl.GroupName,
                                            }).FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                string ex2 = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(ex2, ex);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCompanyGroup(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("CompanyGroup", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Customer.GroupName holds the group Id here, so any customer with this value
                // blocks the delete.
                List<Customer> Co = context.Customers.Where(d => d.GroupName == id).ToList();
                if (Co.Count == 0)
                {
                    CompanyGroupDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("CompanyGroup");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void CompanyGroupDelete(string id)
        {
            try
            {
                // SingleOrDefault throws if more than one group has this id; with none it returns
                // null and nothing is removed.
                CompanyGroup companygroup = context.CompanyGroups.SingleOrDefault(d => d.Id == id);
                if (companygroup != null)
                {
                    context.CompanyGroups.Remove(companygroup);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception carries the action, controller and method names joined
                // with "@~@" and keeps the original as its inner exception.
                string ex2 = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(ex2, ex);
            }
        }
        #endregion

        #region APPROVAL LEVEL FOR APPROVAL
        public ActionResult ApprovalLevel()
        {
            try
            {
                SetDefaultInfo();
                // The approval level page opens only with "ApprovalLevel" access.
                if (GetPageAccess("ApprovalLevel", cUserId))
                {
                    ApprovalLevelViewModel model = new ApprovalLevelViewModel();
                    // BindApprovalLevelViewModel fills the new model before it reaches the view.
                    model = BindApprovalLevelViewModel(model);
                    return View("ApprovalLevel", model);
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

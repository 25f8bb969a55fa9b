/*
 * Serves the admin screens that assign per-page access to users and maintain group titles and page
 * listings. The UserPermission post resolves a user from the posted user code and builds the grid
 * through GetGroups or GetGroupsWithPermission. Both fold joined group and page rows into one
 * PageNameModel per group, with the page labels joined by commas, and BindUPViewModel then fills
 * the user picker. UpsertUserPermission replaces a user's rows wholesale inside one database
 * transaction: it deletes through DeleteAllUserPermission and then inserts. The group and page GET
 * actions check GetPageAccess first and rebind their lists on every render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using System.Reflection;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Microsoft.AspNet.Identity;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Data;
using Vendor_Zenrino.Extensions;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region User Permission
        /// <summary>
        /// Builds the permission grid with no user data: it joins each group to its pages, labels
        /// each side as Name#Title and groups by group, so each PageNameModel carries all of its
        /// page labels joined by ", ". PageAccess receives the same joined labels as PageName.
        /// Example: group seq 1 "Admin#Setup" with pages "Users#User List" and "Roles#Role List"
        /// gives PageName "Users#User List, Roles#Role List". Groups with no pages drop out of the
        /// inner join.
        /// </summary>
        private UserPermissionViewModel GetGroups(UserPermissionViewModel model)
        {
            var pageList = context.PageGroups
                .Join(context.PageNames, tbl => tbl.Id, pg => pg.GroupId, (tbl, pg) => new
                {
                    GroupSeq = tbl.SeqNo,
                    GroupName = tbl.Name + "#" + tbl.GTitle,
                    PageSeq = pg.SeqNo,
                    PageName = pg.Name + "#" + pg.PTitle
                })
                .OrderBy(d => new { d.GroupSeq, d.PageSeq })
                .ToList();
            // GroupBy in LINQ to Objects keeps rows in their source order inside each group, so
            // the page labels appear in the order pageList delivered them.
            var groupList = pageList
                .GroupBy(pg => new { pg.GroupSeq, pg.GroupName })
                .Select(k => new
                {
                    GroupSeq = k.Key.GroupSeq,
                    GroupName = k.Key.GroupName,
                    PageName = string.Join(", ", k.Select(d => d.PageName)),
                    PageAccess = string.Join(", ", k.Select(d => d.PageName))
                })
                .ToList();
            // The final list is ordered by group sequence only; the order of pages within a group
            // comes from the joined strings.
            model.PageModelList = groupList
                .Select(ls => new PageNameModel
                {
                    SeqNo = ls.GroupSeq,
                    GroupName = ls.GroupName,
                    PageName = ls.PageName,
                    PageAccess = ls.PageAccess
                })
                .OrderBy(d => d.SeqNo)
                .ToList();
            return model;
        }

        /// <summary>
        /// Has the same shape as GetGroups, but groups where the user has no permission rows are
        /// absent entirely, so an empty PageModelList means the user has nothing stored.
        /// </summary>
        private UserPermissionViewModel GetGroupsWithPermission(UserPermissionViewModel model, string userId)
        {
            try
            {
                // As GetGroups, over the pages that have a UserPermissions row for this user; PageAccess
                // lists each page's access ("True"/"False") in the same order as PageName.
                var pageList = context.PageGroups
                    .Join(context.PageNames, tbl => tbl.Id, pg => pg.GroupId, (tbl, pg) => new { tbl, pg })
                    .Join(context.UserPermissions, d => d.pg.Id, up => up.PageId, (d, up) => new { d.tbl, d.pg, up })
                    .Where(d => d.up.UserId == userId)
                    .Select(d => new
                    {
                        GroupSeq = d.tbl.SeqNo,
                        GroupName = d.tbl.Name + "#" + d.tbl.GTitle,
                        PageSeq = d.pg.SeqNo,
                        PageName = d.pg.Name + "#" + d.pg.PTitle,
                        PageAccess = d.up.PageAccess
                    })
                    .ToList()
                    .OrderBy(d => d.GroupSeq).ThenBy(d => d.PageSeq)
                    .ToList();
                // Example: a group whose two pages are stored as true and false yields PageAccess
                // "True, False", matching position by position the two labels in PageName.
                var groupList = pageList
                    .GroupBy(pg => new { pg.GroupSeq, pg.GroupName })
                    .Select(k => new
                    {
                        GroupSeq = k.Key.GroupSeq,
                        GroupName = k.Key.GroupName,
                        PageName = string.Join(", ", k.Select(d => d.PageName)),
                        PageAccess = string.Join(", ", k.Select(d => d.PageAccess.ToString()))
                    })
                    .ToList();
                model.PageModelList = groupList
                    .Select(ls => new PageNameModel
                    {
                        SeqNo = ls.GroupSeq,
                        GroupName = ls.GroupName,
                        PageName = ls.PageName,
                        PageAccess = ls.PageAccess
                    })
                    .OrderBy(d => d.SeqNo)
                    .ToList();
                return model;
            }
            catch (Exception ex)
            {
                // The exception is rewrapped with its message, action type, action name,
                // controller name and this method's name joined by "@~@", and the original is kept
                // as InnerException.
                String errMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                    MethodBase.GetCurrentMethod().Name;
                throw new Exception(errMsg, ex);
            }
        }

        /// <summary>
        /// Fills the user picker from users that have both a login and a profile (Users.Id matched
        /// to UserProfiles.LId), leaving out EmpType "SupAdmin" and sorting by name. The key is the
        /// user code (SVCode), which is what UserPermission and UpsertUserPermission use to look
        /// users up.
        /// </summary>
        private UserPermissionViewModel BindUPViewModel(UserPermissionViewModel model)
        {
            try
            {
                model.KeysValuesModelList = context.Users
                    .Join(context.UserProfiles, br => br.Id, au => au.LId, (br, au) => new { br, au })
                    .Where(d => d.au.EmpType != "SupAdmin")
                    .OrderBy(d => d.au.Name)
                    .Select(d => new KeysValuesModel
                    {
                        Key = d.au.SVCode,
                        Value = d.au.Name
                    }).ToList();
                return model;
            }
            catch (Exception ex)
            {
                String errMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                    MethodBase.GetCurrentMethod().Name;
                throw new Exception(errMsg, ex);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UserPermission(UserPermissionViewModel model, string search, string reset)
        {
            try
            {
                SetDefaultInfo();
                // Maps the chosen user code to its login id; the result is null when no profile
                // has that code.
                string userId = context.UserProfiles.Where(d => d.SVCode == model.AddUserModels.UserCode).Select(d => d.LId).FirstOrDefault();
                // A reset request and an unresolvable user both yield a fresh model with the full
                // group list and the user picker. ModelState is cleared so posted values are not
                // echoed back.
                if (!String.IsNullOrEmpty(reset) || String.IsNullOrEmpty(userId))
                {
                    ModelState.Clear();
                    model = BindUPViewModel(GetGroups(new UserPermissionViewModel()));
                }
                else if (!String.IsNullOrEmpty(search))
                {
                    // On a search the grid shows the user's stored permissions. When the user has
                    // none, it falls back to the unassigned grid from GetGroups so that every page
                    // is still listed.
                    model = GetGroupsWithPermission(model, userId);
                    if (model.PageModelList.Count() > 0)
                    {
                        model = GetGroupsWithPermission(model, userId);
                    }
                    else
                    {
                        model = GetGroups(model);
                    }
                    // Only the reset and search branches refill the picker; a post with neither
                    // returns the posted model to the view as it came in.
                    model = BindUPViewModel(model);
                }
                return View("UserPermission", model);
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
        }

        /// <summary>
        /// Saves the full permission set for one user from the client grid. pgn is a JSON array of
        /// UserPermissionModel: UserId carries the user code, Name carries the page name with
        /// underscores in place of spaces, and Checked is the string "true" when access is granted.
        /// A blank act changes only the wording of the success message.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult UpsertUserPermission(string pgn, string act)
        {
            // The transaction is opened before the access check so that the finally block always
            // has one to dispose. The deletion and the insertion both save on this context and
            // therefore commit or roll back together.
            transaction = context.Database.BeginTransaction();
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("UserPermission", cUserId))
                {
                    return Json(new { ERROR = "", ERRMSG = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                string userId1 = User.Identity.GetUserId();
                List<UserPermissionModel> upm = JsonConvert.DeserializeObject<List<UserPermissionModel>>(pgn);
                // The user code is taken from the first entry only, and every row is written for
                // that one user. An empty array makes FirstOrDefault return null, and the
                // exception this throws is handled by the catch, so the client receives the error
                // text.
                string empCode = upm.FirstOrDefault().UserId;
                string userId = context.UserProfiles.Where(d => d.SVCode == empCode).FirstOrDefault().LId;
                // Existing rows are removed first, so the posted list replaces the stored set
                // rather than merging with it; pages missing from pgn lose their rows entirely.
                DeleteAllUserPermission(userId);

                List<UserPermission> list = new List<UserPermission>();
                foreach (UserPermissionModel obj in upm)
                {
                    bool pga = false;
                    // Only the exact lower-case string "true" grants access; "True" or null stores
                    // false.
                    if (obj.Checked == "true")
                    {
                        pga = true;
                    }
                    // Example: "User_Permission" is looked up as "User Permission". A name that
                    // matches no page makes FirstOrDefault return null and throws, which rolls
                    // back the deletion as well.
                    string pgnme = obj.Name.Replace("_", " ");
                    string pid = context.PageNames.Where(d => d.Name == pgnme).FirstOrDefault().Id;
                    UserPermission item = new UserPermission
                    {
                        UserId = userId,
                        PageId = pid,
                        PageAccess = pga,
                        SysCreated = localDateTime,
                        SysCreator = cUserId,
                        SysModified = localDateTime,
                        SysModifier = cUserId
                    };
                    list.Add(item);
                }
                context.UserPermissions.AddRange(list);
                context.SaveChanges();
                string action = "updated";
                if (String.IsNullOrWhiteSpace(act))
                {
                    action = "inserted";
                }
                transaction.Commit();
                // TempData keeps this message for the next request, since the JSON response
                // carries an empty ERRMSG on success.
                TempData["SucMsg"] = "User Permission has been " + action + " successfully.";
                return Json(new { ERROR = "", ERRMSG = "" }, JsonRequestBehavior.AllowGet);
                
            }
            catch (Exception ex)
            {
                // Undoes the deletion as well as any inserted rows. The error then goes back as
                // JSON in ERRMSG rather than being thrown.
                transaction.Rollback();
                String errMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                    MethodBase.GetCurrentMethod().Name;
                return Json(new { ERROR = "", ERRMSG = errMsg }, JsonRequestBehavior.AllowGet);
            }
            finally { transaction?.Dispose(); }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Saves immediately. When called from UpsertUserPermission, this runs inside that method's
        /// open transaction.
        /// </summary>
        internal void DeleteAllUserPermission(string userId)
        {
            List<UserPermission> list = context.UserPermissions.Where(d => d.UserId == userId).ToList();
            context.UserPermissions.RemoveRange(list);
            context.SaveChanges();
        }

        #endregion

        #region Group Name
        /// <summary>
        /// Shows every group for editing; users without GroupName access are redirected to
        /// AccessDenied.
        /// </summary>
        public ActionResult GroupName()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("GroupName", cUserId))
                {
                    PageGroupViewModel model = new PageGroupViewModel();
                    model = BindGroupNameViewModel(model);
                    return View("GroupName", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
        }

        /// <summary>
        /// There are three paths: reset clears the form, update changes only the title of the group
        /// named by Id, and any other post redisplays the form. Each path ends by reloading the
        /// group list.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> GroupName(PageGroupViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("GroupName", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!String.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new PageGroupViewModel();
                }
                else if (!String.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // Id and title are trimmed, with null treated as empty, so a missing Id
                        // matches no group and leads to the Bad Request branch.
                        string cId = (model.PageGroupModels.Id ?? "").Trim();
                        PageGroup PageObj = context.PageGroups.FirstOrDefault(d => d.Id == cId);
                        if (PageObj != null)
                        {
                            PageObj.GTitle = (model.PageGroupModels.GTitle ?? "").Trim();
                            PageObj.SysModified = localDateTime;
                            PageObj.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Group Name has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        model = new PageGroupViewModel();
                    }
                    else
                    {
                        // Validation errors are added again under the empty key so that they also
                        // appear in the model-level summary.
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string msg in errorList)
                        {
                            ModelState.AddModelError("", msg);
                        }
                    }
                }
                model = BindGroupNameViewModel(model);
                return View("GroupName", model);
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
        }
        /// <summary>
        /// Reuses the GroupName view with the form prefilled by PopGroupNameModels; an unknown or
        /// inactive id leaves PageGroupModels null.
        /// </summary>
        public ActionResult EditGroupName(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("GroupName", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                PageGroupViewModel model = new PageGroupViewModel();
                model = PopGroupNameModels(id);
                model = BindGroupNameViewModel(model);
                return View("GroupName", model);
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
        }

        private PageGroupViewModel PopGroupNameModels(string id)
        {
            try
            {
                PageGroupViewModel model = new PageGroupViewModel();
                // Only groups with Status "1" are loaded. Name is copied for display, while the
                // update path saves only GTitle.
                model.PageGroupModels = context.PageGroups.Where(tbl => tbl.Id == id && tbl.Status == "1")
                    .Select(tbl => new PageGroupModel
                {
                    Id = tbl.Id,
                    GroupName = tbl.Name,
                    GTitle = tbl.GTitle,
                }).FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                    MethodBase.GetCurrentMethod().Name;
                throw new Exception(errMsg, ex);
            }
        }

        private PageGroupViewModel BindGroupNameViewModel(PageGroupViewModel model)
        {
            try
            {
                // Lists every group regardless of Status, ordered by SeqNo.
                model.PageGroupModelList = (context.PageGroups.OrderBy(tbl => tbl.SeqNo)
                    .Select(tbl => new PageGroupModel
                    {
                        Id = tbl.Id,
                        GroupName = tbl.Name,
                        GTitle = tbl.GTitle,
                    }).ToList());
                return model;
            }
            catch (Exception ex)
            {
                String errMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                    MethodBase.GetCurrentMethod().Name;
                throw new Exception(errMsg, ex);
            }
        }
        #endregion

        #region Page Name
        /// <summary>
        /// Read-only listing of pages ordered by SeqNo, shown only to users with PageName access.
        /// </summary>
        public ActionResult PageName()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("PageName", cUserId))
                {
                    PageNameViewModel model = new PageNameViewModel();
                    model = BindPageNameViewModel(model);
                    return View("PageName", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
        }

        private PageNameViewModel BindPageNameViewModel(PageNameViewModel model)
        {
            try
            {
                model.PageNameModelList = (context.PageNames.OrderBy(tbl => tbl.SeqNo)
                    .Select(tbl => new PageNameModel
                    {
                        Id = tbl.Id,
                        PageName = tbl.Name,
                        PTitle = tbl .PTitle,
                    }).ToList());
                return model;
            }
            catch (Exception ex)
            {
                String errMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                    MethodBase.GetCurrentMethod().Name;
                throw new Exception(errMsg, ex);
            }
        }
        #endregion
    }
}

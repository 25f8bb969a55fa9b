/*
 * Admin actions for editing page titles and for opening the PO backstage page. EditPageName loads
 * an active page record by id into a view model and renders the PageName view. The edit form posts
 * back to PageName, which either saves the trimmed title with audit fields or clears the form,
 * depending on which submit button was pressed. Each public action first calls SetDefaultInfo and
 * then checks GetPageAccess for cUserId, redirecting to AccessDenied when access is refused. Both
 * page-name actions pass their model through BindPageNameViewModel before rendering.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

using Vendor_Zenrino.Extensions;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region Page Name
        /// <summary>
        /// Only the clicked submit button sends its value, so at most one of update and reset is
        /// non-empty; with neither, the form is simply redisplayed.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> PageName(PageNameViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PageName", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    // Clearing ModelState stops the MVC helpers from refilling the form with the
                    // posted values, so the new empty model is what gets shown.
                    ModelState.Clear();
                    model = new PageNameViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // A null id becomes an empty string, so the lookup finds no row and takes
                        // the Bad Request branch instead of throwing.
                        string cId = (model.PageNameModels.Id ?? "").Trim();
                        PageName pageNames = context.PageNames.Where(d => d.Id == cId).FirstOrDefault();
                        if (pageNames != null)
                        {
                            pageNames.PTitle = (model.PageNameModels.PTitle ?? "").Trim();
                            // SysModified and SysModifier record when the title was changed and
                            // which user changed it.
                            pageNames.SysModified = localDateTime;
                            pageNames.SysModifier = cUserId;

                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Page Name has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        model = new PageNameViewModel();
                    }
                    else
                    {
                        // Copies each field-level error message under the empty key, so the
                        // messages also show as model-level errors.
                        var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var lis in errorList)
                        {
                            ModelState.AddModelError("", lis);
                        }
                    }
                }
                // Runs on every path through the action, including reset, a successful update and
                // invalid input.
                model = BindPageNameViewModel(model);
                return View("PageName", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public ActionResult EditPageName(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("PageName", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                PageNameViewModel vModel = new PageNameViewModel();

                // When no active row matches id, PageNameModels is left null in the returned
                // model.
                vModel = PopPageNameModels(id);

                vModel = BindPageNameViewModel(vModel);
                return View("PageName", vModel);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private PageNameViewModel PopPageNameModels(string id)
        {
            try
            {
                PageNameViewModel vModels = new PageNameViewModel();

                // Only rows whose Status is "1" are loaded, and FirstOrDefault gives null when
                // none match.
                vModels.PageNameModels = context.PageNames.Where(tbl => tbl.Id == id && tbl.Status == "1").Select(tbl => new PageNameModel
                {
                    Id = tbl.Id,
                    PageName = tbl.Name,
                    PTitle = tbl.PTitle,
                }).FirstOrDefault();

                return vModels;
            }
            catch (Exception ex)
            {
                // The message joins the exception text, actionType, actionName, controllerName and
                // this method's name with "@~@", and the original exception is kept as the inner
                // exception.
                string error = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(error, ex);
            }
        }
        #endregion

        #region PO Backstage
        public ActionResult POBackstage()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("POBackstage", cUserId))
                {
                    POBackstageViewModel model = new POBackstageViewModel();

                    // The view model holds the full user list plus the profile of the signed-in
                    // user.
                    model.UserModelList = GetUser();
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("POBackstage", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}

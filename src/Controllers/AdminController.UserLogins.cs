/*
 * Manages staff logins in the admin area: it links a new ASP.NET Identity account to an existing
 * user profile, resets a login's password, removes a login and opens the user permission page. A
 * profile is tied to its login through UserProfile.LId, which holds the Identity user Id and is
 * set to an empty string when the link is removed. The UserLogin POST chooses between reset,
 * password update and account creation by which submit button value arrived. Each action calls
 * SetDefaultInfo and checks GetPageAccess before doing any work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Security;
using Microsoft.AspNet.Identity;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System.Net.Mail;
using System.Data.OleDb;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using System.Data.Common;
using System.Reflection;
using Vendor_Zenrino.Extensions;
using System.Web.Security.AntiXss;
using Newtonsoft.Json.Linq;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region User Login Entry

        /// <summary>
        /// On the update path, the posted UserLoginModels.Id is a profile Id, not a login Id. The
        /// new password comes from RegisterViewModels.Password on both the update and create paths.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> UserLogin(UserLoginViewModel model, string update, string reset)

        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("UserLogin", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new UserLoginViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        string eId = model.UserLoginModels.Id;
                        var iExist = context.UserProfiles.Where(d => d.Id == eId).FirstOrDefault();

                        if (iExist != null)
                        {
                            // The profile's LId leads to the Identity user. That user's UserName
                            // is passed on because ChangeUserPassword looks users up by name
                            // first.
                            var appUserId = context.Users.Where(d => d.Id == iExist.LId).FirstOrDefault().UserName;
                            await ChangeUserPassword(appUserId, model.RegisterViewModels.Password);
                            ViewBag.SucMsg = "Password has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        model = new UserLoginViewModel();
                    }
                    else
                    {
                        var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var error in errors)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {

                        // Created before the try so the catch below can roll back the Identity
                        // account if a later step throws.
                        Models.ApplicationUser user = new ApplicationUser();
                        try
                        {
                            var stfId = User.Identity.GetUserId();
                            // The e-mail doubles as the user name, so FindByName below finds the
                            // account by the same text.
                            user = new ApplicationUser { UserName = model.RegisterViewModels.Email, Email = model.RegisterViewModels.Email };

                            var result = await UserManager.CreateAsync(user, model.RegisterViewModels.Password);
                            if (result.Succeeded)
                            {
                                ApplicationUser asppUser = UserManager.FindByName(model.RegisterViewModels.Email);
                                // Every login created here gets the "StfUser" role.
                                UserManager.AddToRoles(asppUser.Id, "StfUser");
                                // Single requires exactly one profile with this SVCode. Zero or
                                // several matches throw, which sends control to the rollback
                                // catch.
                                UserProfile UserProfile = context.UserProfiles.Single(d => d.SVCode == model.UserLoginModels.UserCode);
                                UserProfile.LId = asppUser.Id;

                                context.SaveChanges();

                                // A confirmation token is generated and mailed as a link to
                                // Account/ConfirmEmail. The link is built with the request's own
                                // scheme, so it uses http or https to match the request.
                                var code = await UserManager.GenerateEmailConfirmationTokenAsync(user.Id);
                                var code1 = code;
                                var callbackUrl = Url.Action("ConfirmEmail", "Account", new { userId = user.Id, code = code1 }, protocol: Request.Url.Scheme);
                                await UserManager.SendEmailAsync(user.Id, "Confirm your account", "Please confirm your account by clicking this link: <a href=\"" + callbackUrl + "\">link</a>");
                                ModelState.Clear();
                                ViewBag.SucMsg = "User Login has been created successfully.";
                                model = new UserLoginViewModel();
                            }
                            else
                            {
                                AddErrors(result);
                            }

                        }
                        catch (Exception ee)
                        {
                            // Rollback: deletes the Identity account, blanks LId on profiles
                            // already loaded in the context that point to it, saves, then
                            // rethrows.
                            if (user != null)
                            {
                                UserManager.Delete(user);
                                context.UserProfiles.Local.Where(d => d.LId == user.Id).ToList().ForEach(d => d.LId = "");
                                context.SaveChanges();
                            }
                            throw ee;
                        }

                    }

                    else
                    {
                        // Only the first error of each failing field is copied to the model-level
                        // summary.
                        var errors = ModelState
                                  .Where(x => x.Value.Errors.Count > 0)
                                  .Select(x => x.Value.Errors)
                                  .ToList();

                        foreach (var error in errors)
                        {
                            ModelState.AddModelError("", error[0].ErrorMessage);
                        }
                    }



                }
                model = BindUserLoginViewModel(model);
                return View("UserLogin", model);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens a login for editing by its Identity user Id and copies the login's user name into
        /// the register form's Email field.
        /// </summary>
        public ActionResult EditUserLogin(string id)
        {

            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("UserLogin", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                UserLoginViewModel model = new UserLoginViewModel();
                model = PopUserLoginModels(model, id);
                model.RegisterViewModels.Email = model.UserLoginModels.Email;
                model = BindUserLoginViewModel(model);

                return View("UserLogin", model);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Joins Identity users to profiles on Id = LId and maps the pair for the given user Id
        /// into UserLoginModels, which becomes null when nothing matches. The passed model is
        /// changed in place and also returned.
        /// </summary>
        private UserLoginViewModel PopUserLoginModels(UserLoginViewModel model, string id)
        {
            try
            {
                UserLoginViewModel mdl = model;
                mdl.UserLoginModels = context.Users
               .Join(context.UserProfiles,
               tbl => tbl.Id,
               emp => emp.LId,
               (tbl, emp) => new
               {
                   tbl,
                   emp
               }).Where(x => x.tbl.Id == id)
                .Select(x => new UserLoginModel()
                {
                    Id = x.emp.Id + "",
                    LId = x.emp.LId,
                    UserCode = x.emp.SVCode,
                    Designation = x.emp.Designation,
                    Email = x.tbl.UserName
                }).FirstOrDefault();
                return model;
            }

            catch (Exception ex)
            {
                string strEx = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(strEx, ex);
            }
        }

        /// <summary>
        /// Deletes a login without checking other references. The profile is kept and only
        /// unlinked.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteUserLogin(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("UserLogin", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                UserLoginDelete(id);
                TempData["SucMsg"] = "Deleted successfully.";
                return RedirectToAction("UserLogin");


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes the Identity user and blanks the linked profile's LId, and both changes are
        /// saved in one SaveChanges call. An unknown id does nothing.
        /// </summary>
        private void UserLoginDelete(String id)
        {
            try
            {
                var User = context.Users.SingleOrDefault(d => d.Id + "" == id);
                if (User != null)
                {
                    context.Users.Remove(User);

                    var UserProfile = context.UserProfiles.Where(d => d.LId == id).FirstOrDefault();
                    if (UserProfile != null)
                    {
                        UserProfile.LId = "";
                    }

                    context.SaveChanges();
                }

            }

            catch (Exception ex)
            {
                string strEx = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(strEx, ex);
            }
        }



        /// <summary>
        /// Sets a new password without needing the old one, by issuing a reset token and spending
        /// it at once. Any failure, including an unknown user or a rejected password, is thrown
        /// with the Identity errors joined by spaces and wrapped with the "@~@" context.
        /// </summary>
        private async Task<IdentityResult> ChangeUserPassword(string userId, string password)
        {
            try
            {
                // UserLogin passes the login's UserName; an Id is taken as well.
                ApplicationUser user = await UserManager.FindByNameAsync(userId) ?? await UserManager.FindByIdAsync(userId);
                if (user == null)
                {
                    throw new Exception("Bad Request");
                }
                string token = await UserManager.GeneratePasswordResetTokenAsync(user.Id);
                IdentityResult result = await UserManager.ResetPasswordAsync(user.Id, token, password);
                if (!result.Succeeded)
                {
                    throw new Exception(string.Join(" ", result.Errors));
                }
                return result;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(strEx, ex);
            }
        }

        /// <summary>
        /// Copies each Identity error message into ModelState under the empty key so the form shows
        /// why the account creation failed.
        /// </summary>
        private void AddErrors(IdentityResult result)
        {
            foreach (var error in result.Errors)
            {
                ModelState.AddModelError("", error);
            }
        }

        #endregion

        #region User Permission

        /// <summary>
        /// GET for the permission page: after the access check, BindUPViewModel fills the model
        /// first and then GetGroups adds to it.
        /// </summary>
        public ActionResult UserPermission()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("UserPermission", cUserId))
                {
                    UserPermissionViewModel model = new UserPermissionViewModel();

                    model = BindUPViewModel(model);
                    model = GetGroups(model);
                    return View("UserPermission", model);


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

/*
 * Manages user profiles for the admin area: creating and editing profiles with an optional photo,
 * soft-deleting them, and listing which profiles have a login. AddUser serves both create and edit
 * from one form and picks the path from the update and reset values; EditUser fills that form
 * through PopUserProfileModels. A new profile's code is checked for uniqueness and then written to
 * a setting, which is read back to prefill the code field whenever the form is shown again.
 * DeleteUser only sets Status to "0", and PopUserProfileModels and the unlinked list in
 * BindUserLoginViewModel read only Status "1" rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using System.Web;
using System.Web.Configuration;
using System.Security.Claims;
using System.Threading.Tasks;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using System.IO;
using System.Data.Entity;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft;
using Microsoft.CSharp;
using System.Web.Hosting;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Data;
using System.Drawing;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Reset clears the form, update edits the profile whose Id was posted, and any other valid
        /// post creates a profile. Every path that completes ends on the AddUser view with lists
        /// rebound and the code field prefilled from the setting.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> AddUser(UserProfileViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("AddUser", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Photos are stored in this folder under a generated file name; the profile row
                // holds only that name.
                string empImgDir = Server.MapPath("~/Content/upload/employee/");
                string empImg = "";

                HttpPostedFileBase img1 = null;

                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new UserProfileViewModel();
                }
                else if (!string.IsNullOrEmpty(update))
                {
                    if (ModelState.IsValid)
                    {
                        // The photo is picked by its form field name; other uploaded parts are
                        // ignored.
                        foreach (string file in Request.Files)
                        {
                            if (file == "UserProfileModels.ProfileImage")
                            {
                                img1 = Request.Files[file];
                            }
                        }

                        String FileSizeErrorMsg = " image is too large, maximum allowed size is 1 MB";
                        String FileTypeErrorMsg = " should be in jpg, jpeg, png format.";

                        // Type and size are checked only when a non-empty file was sent. Each
                        // failure adds its own message, so one upload can report both.
                        if (img1 != null && img1.ContentLength > 0)
                        {
                            if (!FileValidate.IsLengthValid(img1))
                            {
                                ModelState.AddModelError(string.Empty, "Image" + FileSizeErrorMsg);
                            }

                            if (!FileValidate.IsFileTypeValid(img1))
                            {
                                ModelState.AddModelError(string.Empty, "Image" + FileTypeErrorMsg);
                            }
                        }

                        if (!ModelState.IsValid)
                        {
                            // The posted code is saved and applied again after binding, so the
                            // form shown again for an edit keeps this record's code.
                            string svCode = model.UserProfileModels.SVCode;
                            model = BindUserProfilesViewModel(model);
                            model.UserProfileModels.SVCode = svCode;
                            return View("AddUser", model);
                        }

                        if (img1 != null && img1.ContentLength > 0)
                        {
                            // The stored name is a new GUID plus the uploaded extension; for
                            // example, "photo.jpg" becomes "<guid>.jpg". Uploads therefore do not
                            // collide and do not keep the client's file name.
                            Guid guid = Guid.NewGuid();
                            empImg = guid + Path.GetExtension(img1.FileName);
                        }

                        string eId = model.UserProfileModels.Id;
                        UserProfile tblEmployee = context.UserProfiles.Where(d => d.Id== eId).FirstOrDefault();
                        if (tblEmployee != null)
                        {
                            tblEmployee.SVCode = model.UserProfileModels.SVCode;
                            tblEmployee.Name = model.UserProfileModels.Name;
                            // Only an empty string is replaced with "9999999999"; a null number is
                            // stored as null.
                            tblEmployee.MobileNo1 = model.UserProfileModels.MobileNo1 == "" ? "9999999999" : model.UserProfileModels.MobileNo1;
                            tblEmployee.MobileNo2 = model.UserProfileModels.MobileNo2 == "" ? "9999999999" : model.UserProfileModels.MobileNo2;
                            tblEmployee.Email = model.UserProfileModels.Email;
                            tblEmployee.EmpType = model.UserProfileModels.EmpType; 
                            tblEmployee.Designation = model.UserProfileModels.Designation;
                            // Without a new upload, the existing image is kept, or
                            // "default-avatar.png" is used when none was set.
                            tblEmployee.ProfileImage = empImg == "" ? (tblEmployee.ProfileImage ?? "default-avatar.png") : empImg;
                            // Saving an edit also sets Status back to "1", so editing a
                            // soft-deleted profile makes it active again.
                            tblEmployee.Status = "1";
                            tblEmployee.SysModified = localDateTime;
                            tblEmployee.SysModifier = cUserId;

                            await context.SaveChangesAsync();

                            // The file is written only after the row has saved, so a failed save
                            // writes no image.
                            if (img1 != null && img1.ContentLength > 0)
                                img1.SaveAs(Path.Combine(empImgDir, empImg));

                            ViewBag.SucMsg = "User has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        ModelState.Clear();
                        model = new UserProfileViewModel();
                    }
                    else
                    {
                        // Errors are copied under the empty key so the validation summary lists
                        // them.
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string item in errorList)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                }
                else
                {
                    if (ModelState.IsValid)
                    {
                        foreach (string file in Request.Files)
                        {
                            if (file == "UserProfileModels.ProfileImage")
                            {
                                img1 = Request.Files[file];
                            }
                        }

                        String FileSizeErrorMsg = " image is too large, maximum allowed size is 1 MB";
                        String FileTypeErrorMsg = " should be in jpg, jpeg, png format.";

                        if (img1 != null && img1.ContentLength > 0)
                        {
                            if (!FileValidate.IsLengthValid(img1))
                            {
                                ModelState.AddModelError(string.Empty, "Image" + FileSizeErrorMsg);
                            }

                            if (!FileValidate.IsFileTypeValid(img1))
                            {
                                ModelState.AddModelError(string.Empty, "Image" + FileTypeErrorMsg);
                            }
                        }

                        if (!ModelState.IsValid)
                        {
                            model = BindUserProfilesViewModel(model);
                            // On a create with image errors, the code field is refilled from the
                            // setting rather than from the posted value.
                            model.UserProfileModels.SVCode = GetSettingValue(USRSetting.SetGrp, USRSetting.SetName);
                            return View("AddUser", model);
                        }

                        if (img1 != null && img1.ContentLength > 0)
                        {
                            Guid guid = Guid.NewGuid();
                            empImg = guid + Path.GetExtension(img1.FileName);
                        }

                        // Uniqueness is checked against the trimmed, upper-cased code; for
                        // example, " ab12 " is looked up as "AB12".
                        string empCode = (model.UserProfileModels.SVCode ?? "").Trim().ToUpper();
                        UserProfile tblEmployee = context.UserProfiles.Where(d => d.SVCode == empCode).FirstOrDefault();
                        if (tblEmployee == null)
                        {
                            UserProfile emp = new UserProfile
                            {
                                SVCode = model.UserProfileModels.SVCode,
                                Name = model.UserProfileModels.Name,
                                MobileNo1 = model.UserProfileModels.MobileNo1 == "" ? "9999999999" : model.UserProfileModels.MobileNo1,
                                MobileNo2 = model.UserProfileModels.MobileNo2 == "" ? "9999999999" : model.UserProfileModels.MobileNo2,
                                Email = model.UserProfileModels.Email,
                                EmpType = model.UserProfileModels.EmpType, 
                                Designation = model.UserProfileModels.Designation,
                                ProfileImage = empImg == "" ? "default-avatar.png" : empImg,                                
                                Status = "1",
                                SysCreated = localDateTime,
                                SysCreator = cUserId, 
                                SysModified = localDateTime,
                                SysModifier = cUserId
                            }; 

                            context.UserProfiles.Add(emp);
                            context.SaveChanges();

                            

                            if (img1 != null && img1.ContentLength > 0)
                                img1.SaveAs(Path.Combine(empImgDir, empImg));

                           

                            ModelState.Clear();
                            ViewBag.SucMsg = "User has been created successfully.";

                            // The normalized code of the new profile is written to the setting,
                            // which is read back at the end of this action to prefill the next
                            // form.
                            SetSettingValue(USRSetting.SetGrp, USRSetting.SetName, empCode);
                            model = new UserProfileViewModel();
                        }
                        else
                        {
                            ModelState.AddModelError("", "User code already exists.");
                        }
                    }
                    else
                    {
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string item in errorList)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                } 
                model = BindUserProfilesViewModel(model);
                // This runs on every path that reaches it, so after an edit or a validation error
                // the code field shows the setting value rather than the posted code.
                string employeeCode = GetSettingValue(USRSetting.SetGrp, USRSetting.SetName);
                model.UserProfileModels.SVCode = employeeCode;
                return View("AddUser", model);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Requires access to the Users page rather than AddUser, then shows the AddUser view
        /// prefilled with the profile.
        /// </summary>
        public ActionResult EditUser(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Users", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                UserProfileViewModel model = new UserProfileViewModel();
                model = PopUserProfileModels(model, id);
                return View("AddUser", model);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
 
        private UserProfileViewModel PopUserProfileModels(UserProfileViewModel model, string id)
        {
            try
            {
                // All profiles are loaded with ToList before filtering, so the Id and Status "1"
                // test runs in memory. A missing or deleted profile leaves UserProfileModels null.
                // Mobile numbers are trimmed, with null read as empty.
                model.UserProfileModels = context.UserProfiles.ToList().Where(tbl => tbl.Id == id && tbl.Status =="1").Select(tbl => new UserProfileModel
                {
                    Id = tbl.Id,
                    SVCode = tbl.SVCode,
                    Name = tbl.Name,
                    CompanyName = tbl.CompanyName,
                    Designation = tbl.Designation, 
                    MobileNo1 = (tbl.MobileNo1 ?? "").Trim(),
                    MobileNo2 = (tbl.MobileNo2 ?? "").Trim(),
                    Email = tbl.Email, 
                    EmpType = tbl.EmpType,
                    ProfileImage = tbl.ProfileImage,
                    Status = tbl.Status,
                }).FirstOrDefault();


                return model;
            }
            catch (Exception e)
            {
                // The "@~@"-joined context and this method's name are added to the message, and
                // the original exception is kept as InnerException.
                string errorStack = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorStack, e);
            }
        }

        /// <summary>
        /// Soft delete: the row stays and only its Status changes. An unknown id changes nothing,
        /// but the success message is still set before redirecting to Users.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteUser(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Users", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                UserDelete(id);
                TempData["SucMsg"] = "Deleted successfully.";

                return RedirectToAction("Users");
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        private void UserDelete(string id)
        {
            try
            {
                // SingleOrDefault throws if more than one profile has this Id; the catch rewraps
                // that exception with the method context.
                UserProfile tblUsr = context.UserProfiles.SingleOrDefault(d => d.Id == id);
                if (tblUsr != null)
                {
                    tblUsr.Status = "0";
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                string errorStack = e.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorStack, e);
            }
        }

        /// <summary>
        /// Listing page that opens only for users with UserLogin access.
        /// </summary>
        public ActionResult UserLogin()
        {
            try
            {
                SetDefaultInfo();
                bool confPage = GetPageAccess("UserLogin", cUserId);
                if (confPage)
                {
                    UserLoginViewModel model = new UserLoginViewModel();

                    model = BindUserLoginViewModel(model);
                    return View("UserLogin", model);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private UserLoginViewModel BindUserLoginViewModel(UserLoginViewModel model)
        {
            try
            {
                // First list: every profile joined to a login account, whatever its Status, with
                // Email taken from the account's UserName rather than from the profile's Email. It
                // is ordered by name, then by designation.
                model.UserLoginModelList = (from u in context.Users
                                            join e in context.UserProfiles on u.Id equals e.LId

                                            orderby e.Name, e.Designation
                                            select new UserLoginModel
                                            {
                                                Id = e.Id,
                                                LId = e.LId,
                                                UserCode = e.SVCode,
                                                UserName = e.Name,
                                                Email = u.UserName,
                                                Designation = e.Designation
                                            }).ToList();

                // Second list: active profiles with no linked login. Appending "" turns a null LId
                // into the empty string, so null and empty both count as unlinked.
                model.UserProfileModelList = context.UserProfiles.Where(e => e.Status == "1" && e.LId +"" =="")
    .OrderBy(e => e.Name).ThenBy(e => e.Designation).Select(e => new UserProfileModel
    {
        Id = e.Id,
        SVCode = e.SVCode,
        Name = e.Name,
        Email = e.Email,
        Designation = e.Designation,
        MobileNo1 = e.MobileNo1 
    }).ToList();

                return model;
            }
            catch (Exception err)
            {
                // Failures are rewrapped with the "@~@"-joined context, and the original is kept
                // as InnerException.
                string errorStack = err.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(errorStack, err);
            }
        }
    }
}

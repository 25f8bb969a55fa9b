/*
 * Handles admin create, rename, list and delete of banks and countries, and shows the credit note
 * term list page, all through the shared context. Each action calls SetDefaultInfo, then checks
 * GetPageAccess for its page key and redirects to AccessDenied when that check fails. One POST
 * action per entity serves three buttons. A non-empty reset clears the form, a non-empty update
 * renames the row whose Id was posted, and a post with neither adds a new row when no row has the
 * same name. Every POST branch then rebinds the full list and returns the same view. Edit actions
 * load one active row into the form, and delete actions refuse while another table still refers to
 * the row.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Security;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

#endregion

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// The submit button names choose the branch, and reset takes priority over update. A post
        /// with neither button is treated as a save of a new bank. For example, a post with update
        /// set and BankModels.Id " 7 " trims the id to "7", loads that bank and stores the new
        /// name.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Bank(BankViewModel model, string update, string reset)
        {
            try
            {
                // Runs before the access check, and before anything below reads cUserId or
                // localDateTime.
                SetDefaultInfo();
                if (!GetPageAccess("Bank", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    // MVC's HTML helpers render values from ModelState ahead of the model. Without
                    // this Clear, the posted input would reappear in the blank form.
                    ModelState.Clear();
                    model = new BankViewModel();
                }
                else if (!string.IsNullOrEmpty(update)) // Immediary After Update Submit
                {
                    if (ModelState.IsValid)
                    {
                        // The posted Id is trimmed before matching, and a null Id becomes an empty
                        // string instead of causing an error.
                        var cId = (model.BankModels.Id ?? string.Empty).Trim();
                        var entity =
                            context.Banks.Where(d => d.Id == cId)
                                .FirstOrDefault();
                        if (entity != null)
                        {
                            // Names are stored trimmed and upper-cased, so " abc bank " is saved
                            // as "ABC BANK". SysModified and SysModifier record when the change
                            // was made and which user made it.
                            entity.Name = (model.BankModels.Name ?? string.Empty).Trim().ToUpper();
                            entity.SysModified = localDateTime;
                            entity.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Bank has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }

                        // After any update attempt the form is replaced by an empty one, so the
                        // page goes back to adding a new bank.
                        ModelState.Clear();
                        model = new BankViewModel();
                    }
                    else
                    {
                        // Copies each field error message into the model-level entry (the empty
                        // key), so it also appears in a validation summary that hides property
                        // errors. The posted model is kept, so the user's input is shown again.
                        var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage)
                            .ToList();
                        foreach (var err in errorList)
                        {
                            ModelState.AddModelError("", err);
                        }
                    }
                }
                else if (ModelState.IsValid) // Immediary After Save Submit
                {
                    // The duplicate test compares the trimmed name as typed, while saved names are
                    // upper-cased. Whether "abc" matches an existing "ABC" therefore depends on
                    // the database's string comparison.
                    var info = context.Banks.Where(d => d.Name == (model.BankModels.Name + "").Trim()).ToList();
                    if (info.Count == 0)
                    {
                        // New banks get Status "1", which is the value PopBankModels requires when
                        // it loads a bank for editing. The created and modified stamps both get
                        // the current user and localDateTime.
                        var entity = new Bank
                        {
                            Name = (model.BankModels.Name ?? string.Empty).Trim().ToUpper(),

                            Status = "1",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.Banks.Add(entity);
                        await context.SaveChangesAsync();
                        // ModelState is cleared before the model is replaced, so the form after a
                        // save renders empty instead of showing the posted name.
                        ModelState.Clear();

                        ViewBag.SucMsg = "Bank has been created successfully.";
                        model = new BankViewModel();
                    }
                    else
                    {
                        ViewBag.ErrMsg = "Bank already exist!";
                    }
                }
                else
                {
                    var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (var err in errorList)
                    {
                        ModelState.AddModelError("", err);
                    }
                }
                // Every branch that reaches the view passes through here, so the bank list is
                // rebuilt even after a validation failure or a reset.
                model = BindBankViewModel(model);
                return View("Bank", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Loads the bank into the form through PopBankModels, then fills the list. If no active
        /// bank has this id, BankModels is null when the view receives it.
        /// </summary>
        public ActionResult EditBank(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Bank", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var model = new BankViewModel();
                model = PopBankModels(id);
                model = BindBankViewModel(model);
                return View("Bank", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Projects only Id and Name from the bank with this Id and Status "1", and FirstOrDefault
        /// returns null when no row matches. Any query error is rethrown with a message that joins
        /// the original text, actionType, actionName, controllerName and this method's name with
        /// "@~@". The original exception is kept as the inner exception.
        /// </summary>
        private BankViewModel PopBankModels(string id)
        {
            BankViewModel model;
            try
            {
                model = new BankViewModel();
                model.BankModels = context.Banks
                    .Where(tbl => tbl.Id == id && tbl.Status == "1")
                    .Select(tbl => new BankModel
                    {
                        Id = tbl.Id,
                        Name = tbl.Name
                    }).FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                var exceptionMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                   System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exceptionMsg, ex);
            }
        }
        /// <summary>
        /// Deletion is refused while any VendorBanks row has this BankId. The result message goes
        /// into TempData because the response is a redirect, and TempData lasts into the next
        /// request while ViewBag does not.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteBank(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Bank", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
               
                List<VendorBank> info = context.VendorBanks.Where(d => d.BankId == id).ToList();
                if (info.Count == 0)
                {
                    BankDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }

                return RedirectToAction("Bank");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Removes the bank with this Id and saves at once. An id that matches no row does nothing.
        /// SingleOrDefault throws if more than one row has the same Id, and that error is wrapped
        /// in the same way as in the other helpers.
        /// </summary>
        private void BankDelete(string id)
        {
            try
            {
                var entity = context.Banks.SingleOrDefault(d => d.Id == id);
                if (entity != null)
                {
                    context.Banks.Remove(entity);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                var exceptionMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                   System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exceptionMsg, ex);
            }
        }
        /// <summary>
        /// Shows an empty country form above the full country list. Users without access to the
        /// Country page are sent to AccessDenied.
        /// </summary>
        public ActionResult Country()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("Country", cUserId))
                {
                    var model = new CountryViewModel();
                    model = BindCountryViewModel(model);
                    return View("Country", model);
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
        /// <summary>
        /// Lists every country, whatever its Status, as Id and Name only. The list is queried fresh
        /// on each call.
        /// </summary>
        private CountryViewModel BindCountryViewModel(CountryViewModel model)
        {
            try
            {
                model.CountryModelList = context.Countries.Select(tbl => new CountryModel
                {
                    Id = tbl.Id,
                    Name = tbl.Name
                }).ToList();

                return model;
            }
            catch (Exception ex)
            {
                var exceptionMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                   System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exceptionMsg, ex);
            }
        }
        /// <summary>
        /// Follows the same flow as the Bank post, applied to Country rows: reset, update by the
        /// trimmed Id, or add when no country has the trimmed name.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Country(CountryViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Country", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new CountryViewModel();
                }
                else if (!string.IsNullOrEmpty(update)) // Immediary After Update Submit
                {
                    if (ModelState.IsValid)
                    {
                        var cId = (model.CountryModels.Id ?? string.Empty).Trim();
                        var entity =
                            context.Countries.Where(d => d.Id == cId)
                                .FirstOrDefault();
                        if (entity != null)
                        {
                            // The stored name is trimmed and upper-cased, so " india " becomes
                            // "INDIA".
                            entity.Name = (model.CountryModels.Name ?? string.Empty).Trim().ToUpper();
                            entity.SysModified = localDateTime;
                            entity.SysModifier = cUserId;
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Country has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }

                        ModelState.Clear();
                        model = new CountryViewModel();
                    }
                    else
                    {
                        var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage)
                            .ToList();
                        foreach (var err in errorList)
                        {
                            ModelState.AddModelError("", err);
                        }
                    }
                }
                else if (ModelState.IsValid) // Immediary After Save Submit
                {
                    // Like the bank check, this compares the trimmed name without upper-casing it,
                    // against names that were saved upper-cased.
                    var info = context.Countries.Where(d => d.Name == (model.CountryModels.Name + "").Trim()).ToList();
                    if (info.Count == 0)
                    {
                        // Status "1" makes the new country loadable by PopCountryModels for later
                        // edits.
                        var entity = new Country
                        {
                            Name = (model.CountryModels.Name ?? string.Empty).Trim().ToUpper(),

                            Status = "1",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        context.Countries.Add(entity);
                        await context.SaveChangesAsync();
                        ModelState.Clear();

                        ViewBag.SucMsg = "Country has been created successfully.";
                        model = new CountryViewModel();
                    }
                    else
                    {
                        ViewBag.ErrMsg = "Country already exist!";
                    }
                }
                else
                {
                    var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                    foreach (var err in errorList)
                    {
                        ModelState.AddModelError("", err);
                    }
                }
                model = BindCountryViewModel(model);
                return View("Country", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fills the form from the active country with this id, then adds the full list. If no
        /// active country has this id, CountryModels is null.
        /// </summary>
        public ActionResult EditCountry(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Country", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var model = new CountryViewModel();
                model = PopCountryModels(id);
                model = BindCountryViewModel(model);
                return View("Country", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Only a country with this Id and Status "1" is loaded. Query errors are wrapped with the
        /// same "@~@" context message as the other helpers.
        /// </summary>
        private CountryViewModel PopCountryModels(string id)
        {
            CountryViewModel model;
            try
            {
                model = new CountryViewModel();
                model.CountryModels = context.Countries
                    .Where(tbl => tbl.Id == id && tbl.Status == "1")
                    .Select(tbl => new CountryModel
                    {
                        Id = tbl.Id,
                        Name = tbl.Name
                    }).FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                var exceptionMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                   System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exceptionMsg, ex);
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCountry(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Country", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // A null id becomes an empty string before ToUpper, and both sides of the
                // comparison are upper-cased, so "ab" and "AB" count as the same reference.
                // CountryDelete still receives the id as it was posted.
                string countryId = (id ?? "").ToUpper();
                // The Country column of each VendorInfo row is compared with the id, and any match
                // blocks the delete.
                List<VendorInfo> vList = context.VendorInfos.Where(d => d.Country.ToUpper() == countryId).ToList();
                if (vList.Count == 0)
                {
                    CountryDelete(id);
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }

                return RedirectToAction("Country");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes the country with this Id and saves at once. A missing id does nothing, and a
        /// duplicated Id makes SingleOrDefault throw, which is then wrapped with context.
        /// </summary>
        private void CountryDelete(string id)
        {
            try
            {
                var entity = context.Countries.SingleOrDefault(d => d.Id == id);
                if (entity != null)
                {
                    context.Countries.Remove(entity);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                var exceptionMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                   System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exceptionMsg, ex);
            }
        }


        //Credit Note Term

        public ActionResult CreditNoteTerm()
        {
            try
            {
                SetDefaultInfo();
                // Gives the credit note term page an empty form and the full list of terms.
                if (GetPageAccess("CreditNoteTerm", cUserId))
                {
                    var model = new CreditNoteTermViewModel();
                    model = BindCreditNoteTermViewModel(model);
                    return View("CreditNoteTerm", model);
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
        /// <summary>
        /// Fills the list with the Id and CrdNotTrms text of every credit note term, whatever its
        /// Status. The list GET action, the POST action and the edit action all use this helper.
        /// </summary>
        private CreditNoteTermViewModel BindCreditNoteTermViewModel(CreditNoteTermViewModel model)
        {
            try
            {
                model.CreditNoteTermModelList = context.CreditNoteTerms.Select(tbl => new CreditNoteTermModel
                {
                    Id = tbl.Id,
                    CrdNotTrms = tbl.CrdNotTrms
                }).ToList();

                return model;
            }
            catch (Exception ex)
            {
                var exceptionMsg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" +
                                   System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(exceptionMsg, ex);
            }
        }


    }
}

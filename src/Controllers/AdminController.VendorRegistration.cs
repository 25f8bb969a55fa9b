/*
 * Handles a posted vendor form in one of three modes chosen by the submit values: reset, register
 * when update is empty, or update otherwise. Registration creates a login in the VenUser role and
 * writes uploaded logo and document images under generated names. It then inserts the vendor's
 * info, contact, tax, bank, credit, additional-info, brand and category rows in one transaction
 * and emails a confirmation link. On an exception it rolls back or deletes what was stored, then
 * rethrows. Update rewrites the rows of the vendor found by its posted Id and saves once. Paths
 * that don't throw pass the model through BindVendorsInfoViewModel and render the VendorInfo view.
 */
using Vendor_Zenrino.ViewModels;
using Microsoft.AspNet.Identity;
using System.IO;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Linq;
using Vendor_Zenrino.Models;
using System.Data.Entity;
using Vendor_Zenrino.Extensions;
using System.Security.Policy;
using System.Web.UI;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        //VendorInfo POST
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> VendorInfo(VendorInfoViewModel model, string update, string reset)
        {
            try
            {
                // Runs first on every post, whichever mode the submit values select.
                SetDefaultInfo();

                // rowId carries the vendor's key through the branches. During registration it
                // holds the new login's Id, which the cleanup uses to find the vendor row. During
                // update it holds the posted vendor Id, which reloads the form at the end. It
                // stays empty in the reset branch.
                string rowId = ""; ;           
                // The reset test comes first, so a post carrying both a reset and an update value
                // only clears the form.
                if (!string.IsNullOrEmpty(reset))
                {
                    // ModelState is cleared before the model is replaced because the MVC HTML
                    // helpers render values held in ModelState ahead of model properties. Without
                    // this, the old posted values would reappear in the blank form.
                    ModelState.Clear();
                    model = new VendorInfoViewModel();
                    // The reset form is pre-filled from the same setting that registration reads.
                    // Registration overwrites the posted code with a fresh read at save time
                    // anyway.
                    model.VendorInfoModels.VendorCode = GetSettingValue(VendorSetting.SetGrp, VendorSetting.SetName);
                }
                else if (string.IsNullOrEmpty(update))
                {
                    // Remove unnecessary ModelState errors 
                    ModelState.Remove("VendorContactModels.VendorCode");
                    // The child sections carry their own VendorCode fields, but every child row
                    // built below takes its code from VendorInfoModels.VendorCode. Without these
                    // removals, an empty child code would fail the IsValid check.
                    ModelState.Remove("VendorBankModels.VendorCode");
                    ModelState.Remove("VendorTaxModels.VendorCode");
                    ModelState.Remove("VendorCreditModels.VendorCode");
                    ModelState.Remove("VendorAdtlInfoModels.VendorCode");

                    // Only a model whose remaining errors are all gone reaches the transaction.
                    // Otherwise the errors are copied to the summary in the else branch, and no
                    // login or row is created.
                    if (ModelState.IsValid)
                    {
                        // transaction is a controller member, not a local, and it is opened on the
                        // shared context. Besides rolling it back, the catch also deletes the
                        // login itself through UserManager.Delete.
                        using (transaction = context.Database.BeginTransaction())
                        {
                            // UserName stays null until the real user is built. The catch uses
                            // that null to skip deleting a login that was never attempted.
                            ApplicationUser user = new ApplicationUser();
                            // committed turns true right after Commit, so the catch knows whether
                            // Rollback may still be called. Failures in the setting update or the
                            // confirmation e-mail come after the commit and skip the rollback.
                            bool committed = false;
                            try
                            {
                                string userId = User.Identity.GetUserId();
                                // The e-mail address doubles as the user name, so FindByName below
                                // looks the account up by that same address.
                                user = new ApplicationUser { UserName = model.RegisterViewModels.Email, Email = model.RegisterViewModels.Email };
                                // CreateAsync reports refusals, such as a duplicate user name or a
                                // password the validator rejects, through result rather than by
                                // throwing. Those go to AddErrors, and nothing else in this branch
                                // runs.
                                var result = await UserManager.CreateAsync(user, model.RegisterViewModels.Password);
                                
                                // Everything that stores the vendor sits under this success test,
                                // so a refused account produces no vendor rows and no files.
                                if (result.Succeeded)
                                {
                                    // The stored account is read back by name to get the Id that
                                    // the role assignment, the vendor row's LId and rowId all
                                    // share.
                                    var currentUser = UserManager.FindByName(model.RegisterViewModels.Email);
                                    UserManager.AddToRoles(currentUser.Id, "VenUser");

                                    // rowId is set only after the account exists, which lets the
                                    // catch look for a vendor row by LId. A failure before this
                                    // point leaves rowId empty, and that lookup is skipped.
                                    rowId = currentUser.Id;

                                    // To save image in logo folder
                                    string _logoImg = "";
                                    // Logo images go in the logo folder. Every document image
                                    // further down goes in the doc folder, which is mapped again
                                    // for each group.
                                    string _logoserverPath = Server.MapPath("~/Content/upload/vendor/logo/");

                                    HttpPostedFileBase logoFile = Request.Files["CompanyLogo"];
                                    // A logo counts as uploaded only when the field is present and
                                    // has content. An absent field and a zero-length one both
                                    // store an empty logo name.
                                    if (logoFile != null && logoFile.ContentLength > 0)
                                    {
                                        // GetUploadFileName builds the stored name from a fresh
                                        // GUID and the client's file name. The row and the SaveAs
                                        // call below both use this one variable, so the column
                                        // always names the file actually written.
                                        _logoImg = GetUploadFileName(Guid.NewGuid().ToString(), logoFile.FileName);
                                    }
                                    else
                                    {
                                        _logoImg = "";
                                    }

                                    // The posted vendor code is replaced by the value read from
                                    // the settings store, so a code typed or altered in the form
                                    // is never the one saved. This same value is written back to
                                    // the setting after the commit.
                                    model.VendorInfoModels.VendorCode = GetSettingValue(VendorSetting.SetGrp, VendorSetting.SetName);
                                    // Text is normalised before storage. The code is trimmed and
                                    // uppercased, city, state and country are uppercased, and the
                                    // contact person is lowered then title-cased, so "sales HEAD"
                                    // becomes "Sales Head". AcceptReturns is true only for the
                                    // exact string "1"; "true", "yes" or null all give false. Both
                                    // the creation and modification stamps take localDateTime and
                                    // cUserId. Only this row trims the code; the child rows below
                                    // apply ToUpper alone, so they match it when the setting value
                                    // has no surrounding spaces.
                                    var resul = new VendorInfo
                                    {
                                        LId = currentUser.Id,
                                        VendorCode = (model.VendorInfoModels.VendorCode ?? "").Trim().ToUpper(), //Comparison
                                        CompanyName = (model.VendorInfoModels.CompanyName ?? "").Trim(),
                                        Email = (model.VendorInfoModels.Email ?? "").Trim(),
                                        CompanyLogo = _logoImg,
                                        Contact1 = (model.VendorInfoModels.Contact1 ?? "").Trim(),
                                        Contact2 = (model.VendorInfoModels.Contact2 ?? "").Trim(),
                                        Fax = (model.VendorInfoModels.Fax ?? "").Trim(),
                                        ContactPerson = textInfo.ToTitleCase((model.VendorInfoModels.ContactPerson ?? "").Trim().ToLower()),
                                        WebsiteURL = model.VendorInfoModels.WebsiteURL,
                                        State = (model.VendorInfoModels.State ?? "").ToUpper(),
                                        City = (model.VendorInfoModels.City ?? "").ToUpper(),
                                        Country = (model.VendorInfoModels.Country ?? "").ToUpper(),
                                        WarehouseCode = (model.VendorInfoModels.WarehouseCode ?? "").Trim(),
                                        OperationsModel = model.VendorInfoModels.OperationsModel,
                                        TradeType = model.VendorInfoModels.TradeType,
                                        DeliveryMode = model.VendorInfoModels.DeliveryMode,
                                        LegalStatus = model.VendorInfoModels.LegalStatus,
                                        AcceptReturns = model.VendorInfoModels.AcceptReturns == "1",
                                        PaymentTerms = model.VendorInfoModels.PaymentTerms,
                                        PackagingTerms = model.VendorInfoModels.PackagingTerms,
                                        InvoicingTerms = model.VendorInfoModels.InvoicingTerms,
                                        SellerPanelUsage = model.VendorInfoModels.SellerPanelUsage,
                                        VendorSource = model.VendorInfoModels.VendorSource,
                                        Agreement = model.VendorInfoModels.Agreement,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };

                                    //Save image in logo folder
                                    if (logoFile != null && logoFile.ContentLength > 0)
                                    {
                                        // The logo is written to disk before SaveChanges and the
                                        // commit, so the file already exists when the row naming
                                        // it is inserted.
                                        logoFile.SaveAs(Path.Combine(_logoserverPath, _logoImg));
                                    }
                                    //Contact Details
                                    var result1 = new VendorContact
                                    {
                                        VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                        PickAddrLin1 = model.VendorContactModels.PickAddrLin1,
                                        PickAddrLin2 = model.VendorContactModels.PickAddrLin2,
                                        PickContact1 = model.VendorContactModels.PickContact1,
                                        PickContact2 = model.VendorContactModels.PickContact2,
                                        PickEmail = model.VendorContactModels.PickEmail,
                                        PickLandmark = model.VendorContactModels.PickLandmark,
                                        PickCity = model.VendorContactModels.PickCity,
                                        PickState = model.VendorContactModels.PickState,
                                        PickCountry = model.VendorContactModels.PickCountry,
                                        PickPincode = model.VendorContactModels.PickPincode,

                                        BilAddrLin1 = model.VendorContactModels.BilAddrLin1,
                                        BilAddrLin2 = model.VendorContactModels.BilAddrLin2,
                                        BilContact1 = model.VendorContactModels.BilContact1,
                                        BilContact2 = model.VendorContactModels.BilContact2,
                                        BilEmail = model.VendorContactModels.BilEmail,
                                        BilLandmark = model.VendorContactModels.BilLandmark,
                                        BilCity = model.VendorContactModels.BilCity,
                                        BilState = model.VendorContactModels.BilState,
                                        BilCountry = model.VendorContactModels.BilCountry,
                                        BilPincode = model.VendorContactModels.BilPincode,

                                        RetAddrLin1 = model.VendorContactModels.RetAddrLin1,
                                        RetAddrLin2 = model.VendorContactModels.RetAddrLin2,
                                        RetContact1 = model.VendorContactModels.RetContact1,
                                        RetContact2 = model.VendorContactModels.RetContact2,
                                        RetEmail = model.VendorContactModels.RetEmail,
                                        RetLandmark = model.VendorContactModels.RetLandmark,
                                        RetCity = model.VendorContactModels.RetCity,
                                        RetState = model.VendorContactModels.RetState,
                                        RetCountry = model.VendorContactModels.RetCountry,
                                        RetPincode = model.VendorContactModels.RetPincode,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };
                                    
                                    //To save images in doc folder
                                    string _gstinImg = "", _panImg = "", _signImg = "";
                                    // The GSTIN, PAN and signature images each get their own
                                    // generated name. An absent upload stores an empty name in the
                                    // matching column.
                                    string _docserverPath = Server.MapPath("~/Content/upload/vendor/doc/");

                                    // The Request.Files keys carry the view-model prefix, so they
                                    // must match the names of the form's file inputs exactly. A
                                    // renamed input yields null here and an empty image name.
                                    HttpPostedFileBase gstinFile = Request.Files["VendorTaxModels.GSTINImage"];
                                    HttpPostedFileBase panFile = Request.Files["VendorTaxModels.PANImage"];
                                    HttpPostedFileBase signFile = Request.Files["VendorTaxModels.SignatureImage"];

                                    if (gstinFile != null && gstinFile.ContentLength > 0)
                                    {
                                        _gstinImg = GetUploadFileName(Guid.NewGuid().ToString(), gstinFile.FileName);
                                    }
                                    else
                                    {
                                        _gstinImg = "";
                                    }
                                    if (panFile != null && panFile.ContentLength > 0)
                                    {
                                        _panImg = GetUploadFileName(Guid.NewGuid().ToString(), panFile.FileName);
                                    }
                                    else
                                    {
                                        _panImg = "";
                                    }

                                    if (signFile != null && signFile.ContentLength > 0)
                                    {
                                        _signImg = GetUploadFileName(Guid.NewGuid().ToString(), signFile.FileName);
                                    }
                                    else
                                    {
                                        _signImg = "";
                                    }

                                    //Tax Details
                                    var result2 = new VendorTax
                                    {
                                        VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                        PANNo = (model.VendorTaxModels.PANNo ?? "").ToUpper(),
                                        GSTIN = (model.VendorTaxModels.GSTIN ?? "").ToUpper(),
                                        PANImage = _panImg,
                                        GSTINImage = _gstinImg,
                                        SignatureImage = _signImg,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };

                                    //Save images in doc folder
                                    if (gstinFile != null && gstinFile.ContentLength > 0)
                                    {
                                        // The three tax images are saved only after the VendorTax
                                        // entity has taken their names. Each save reuses the same
                                        // upload check, so a file is written exactly when its name
                                        // is non-empty.
                                        gstinFile.SaveAs(Path.Combine(_docserverPath, _gstinImg));
                                    }
                                    if (panFile != null && panFile.ContentLength > 0)
                                    {
                                        panFile.SaveAs(Path.Combine(_docserverPath, _panImg));
                                    }
                                    if (signFile != null && signFile.ContentLength > 0)
                                    {
                                        signFile.SaveAs(Path.Combine(_docserverPath, _signImg));
                                    }
                                    // _canImg stays empty unless a non-empty cheque image is
                                    // posted.
                                    string _canImg = "";
                                    // This maps the same doc folder again. Bank, tax and
                                    // certificate images share one directory and are kept apart
                                    // only by their GUID-based names.
                                    string _docserverPath1 = Server.MapPath("~/Content/upload/vendor/doc/");

                                    // The cancelled-cheque image is the bank section's only file.
                                    HttpPostedFileBase canFile = Request.Files["VendorBankModels.CanChqImage"];
                                    if (canFile != null && canFile.ContentLength > 0)
                                    {
                                        _canImg = GetUploadFileName(Guid.NewGuid().ToString(), canFile.FileName);
                                    }
                                    else
                                    {
                                        _canImg = "";
                                    }
                                    
                                    //Bank Details
                                    var result3 = new VendorBank
                                    {
                                        VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                        BankId = model.VendorBankModels.BankId,
                                        IFSCCode = (model.VendorBankModels.IFSCCode ?? "").Trim().ToUpper(),
                                        AccountNo = (model.VendorBankModels.AccountNo ?? "").Trim().ToUpper(),
                                        BeneficiaryName = textInfo.ToTitleCase((model.VendorBankModels.BeneficiaryName ?? "").Trim().ToLower()),
                                        CanChqImage = _canImg,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };
                                    //Save images in doc folder
                                    if (canFile != null && canFile.ContentLength > 0)
                                    {
                                        // The file is written after the VendorBank entity has
                                        // taken _canImg, so the disk name and the stored column
                                        // agree.
                                        canFile.SaveAs(Path.Combine(_docserverPath1, _canImg));
                                    }
                                    //Credit Details
                                    var result4 = new VendorCredit
                                    {
                                        VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                        CreditType = model.VendorCreditModels.CreditType,
                                        CreditNoteTerms = model.VendorCreditModels.CreditNoteTerms,
                                        CreditDays = (model.VendorCreditModels.CreditDays ?? "").Trim(),
                                        Amount = model.VendorCreditModels.Amount,
                                        PayInitForm = model.VendorCreditModels.PayInitForm,
                                        SecurityAccount = model.VendorCreditModels.SecurityAccount,
                                        SpecialTerms = model.VendorCreditModels.SpecialTerms,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };

                                    //To save image in doc folder
                                    string _shpImg = "", _authImg = "", _copyImg = "", _certImg = "";
                                    // The four additional-information certificates follow the same
                                    // pattern: generated names are chosen first, the
                                    // VendorAdtlInfo entity is built from them, and then the files
                                    // are written to the doc folder.
                                    string _docserverPath2 = Server.MapPath("~/Content/upload/vendor/doc/");

                                    // Each key pairs with the column of the same name:
                                    // ShpEstbCert, AuthDlrPrf, CpyPrtnDeedCOI and MSMERegsCert.
                                    // The initializer below keeps that pairing, and any new
                                    // certificate must follow it.
                                    HttpPostedFileBase shpFile = Request.Files["VendorAdtlInfoModels.ShpEstbCert"];
                                    HttpPostedFileBase authFile = Request.Files["VendorAdtlInfoModels.AuthDlrPrf"];
                                    HttpPostedFileBase copyFile = Request.Files["VendorAdtlInfoModels.CpyPrtnDeedCOI"];
                                    HttpPostedFileBase certFile = Request.Files["VendorAdtlInfoModels.MSMERegsCert"];

                                    if (authFile != null && authFile.ContentLength > 0)
                                    {
                                        _authImg = GetUploadFileName(Guid.NewGuid().ToString(), authFile.FileName);
                                    }
                                    else
                                    {
                                        _authImg = "";
                                    }
                                    if (shpFile != null && shpFile.ContentLength > 0)
                                    {
                                        _shpImg = GetUploadFileName(Guid.NewGuid().ToString(), shpFile.FileName);
                                    }
                                    else
                                    {
                                        _shpImg = "";
                                    }

                                    if (copyFile != null && copyFile.ContentLength > 0)
                                    {
                                        _copyImg = GetUploadFileName(Guid.NewGuid().ToString(), copyFile.FileName);
                                    }
                                    else
                                    {
                                        _copyImg = "";
                                    }
                                    if (certFile != null && certFile.ContentLength > 0)
                                    {
                                        _certImg = GetUploadFileName(Guid.NewGuid().ToString(), certFile.FileName);
                                    }
                                    else
                                    {
                                        _certImg = "";
                                    }

                                    //Additional Information Details
                                    var result5 = new VendorAdtlInfo
                                    {
                                        VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                        AuthDlrPrf = _authImg,
                                        CpyPrtnDeedCOI = _copyImg,
                                        MSMERegsCert = _certImg,
                                        ShpEstbCert = _shpImg,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };
                                    //Save images in doc folder
                                    if (authFile != null && authFile.ContentLength > 0)
                                    {
                                        // Each SaveAs uses the variable that was assigned to the
                                        // matching column, so the names in the table point at the
                                        // files written here.
                                        authFile.SaveAs(Path.Combine(_docserverPath2, _authImg));
                                    }
                                    if (shpFile != null && shpFile.ContentLength > 0)
                                    {
                                        shpFile.SaveAs(Path.Combine(_docserverPath2, _shpImg));
                                    }
                                    if (copyFile != null && copyFile.ContentLength > 0)
                                    {
                                        copyFile.SaveAs(Path.Combine(_docserverPath2, _copyImg));
                                    }
                                    if (certFile != null && certFile.ContentLength > 0)
                                    {
                                        certFile.SaveAs(Path.Combine(_docserverPath2, _certImg));
                                    }

                                    // One VendorBrand row is built per selected brand id, each
                                    // with Status "1". The list is not deduplicated, so BrandIds
                                    // {3, 7, 7} produce three rows, and an empty list adds none.
                                    List<VendorBrand> obj = new List<VendorBrand>();
                                    foreach (var item in model.VendorInfoModels.BrandIds)
                                    {
                                        var act = new VendorBrand()
                                        {
                                            VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                            BrandId = item,
                                            Status = "1",
                                            SysCreated = localDateTime,
                                            SysCreator = cUserId,
                                            SysModified = localDateTime,
                                            SysModifier = cUserId
                                        };
                                        obj.Add(act);
                                    }

                                    // Categories mirror brands: CategoryIds {2, 9} give two
                                    // VendorCategory rows, each with the vendor's uppercased code
                                    // and Status "1".
                                    List<VendorCategory> obj1 = new List<VendorCategory>();
                                    foreach (var item in model.VendorInfoModels.CategoryIds)
                                    {
                                        var act = new VendorCategory()
                                        {
                                            VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                            CategoryId = item,
                                            Status = "1",
                                            SysCreated = localDateTime,
                                            SysCreator = cUserId,
                                            SysModified = localDateTime,
                                            SysModifier = cUserId
                                        };
                                        obj1.Add(act);
                                    }

                                    //Multiple tables data save code
                                    context.VendorInfos.Add(resul);
                                    // These calls only stage the entities. Nothing reaches the
                                    // database until the single SaveChanges below, which inserts
                                    // the vendor row, its five detail rows and every brand and
                                    // category link together inside the open transaction.
                                    context.VendorContacts.Add(result1);
                                    context.VendorTaxes.Add(result2);
                                    context.VendorBanks.Add(result3);
                                    context.VendorCredits.Add(result4);
                                    context.VendorAdtlInfos.Add(result5);
                                    context.VendorBrands.AddRange(obj);
                                    context.VendorCategories.AddRange(obj1);

                                    // If SaveChanges throws, committed is still false, so the
                                    // catch rolls the transaction back before deleting the login.
                                    context.SaveChanges();

                                    // Commit makes the inserts permanent. From here on a failure
                                    // no longer rolls back; the catch removes the rows by query
                                    // instead.
                                    transaction.Commit();
                                    committed = true;

                                    // The setting is written only after the commit, so a
                                    // registration that fails before committing leaves the stored
                                    // code as it was for the next attempt.
                                    SetSettingValue(VendorSetting.SetGrp, VendorSetting.SetName, model.VendorInfoModels.VendorCode);

                                    // The confirmation token is issued for the committed account.
                                    // Because a protocol is passed, the callback URL is absolute,
                                    // taking its scheme from the current request.
                                    var code = await UserManager.GenerateEmailConfirmationTokenAsync(user.Id);
                                    var callbackUrl = Url.Action("ConfirmEmail", "Account", new { userId = user.Id, code = code }, protocol: Request.Url.Scheme);
                                    // callbackUrl is placed into the HTML body as it is. A failure
                                    // while sending lands in the catch with committed already
                                    // true, which then deletes the login and the vendor rows found
                                    // through rowId.
                                    await UserManager.SendEmailAsync(user.Id, "Confirm your account", "Please confirm your account by clicking this link: <a href=\"" + callbackUrl + "\">link</a>");
                                    // ModelState is cleared so that the blank model assigned below
                                    // renders empty fields instead of the posted values.
                                    ModelState.Clear();
                                    ViewBag.SucMsg = "Vendor info has been registered successfully. A confirmation link has been sent to your registered email id.";
                                    // This blank model still passes through
                                    // BindVendorsInfoViewModel at the end of the method before the
                                    // view is rendered.
                                    model = new VendorInfoViewModel();//Form reset
                                }
                                else
                                {
                                    // A refused CreateAsync leaves no account and no staged rows.
                                    // AddErrors receives the identity result, and the transaction
                                    // ends uncommitted when the using block closes.
                                    AddErrors(result);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Rollback is only called before Commit. After a commit the flag
                                // skips it, and the deletes below undo the stored rows instead.
                                if (!committed)
                                {
                                    transaction.Rollback();
                                }
                                // A non-null UserName means the real account object was built, so
                                // Delete is attempted whenever the failure came at or after
                                // account creation.
                                if (user.UserName != null)
                                {
                                    UserManager.Delete(user);
                                    // rowId is non-empty only once the account was found by name.
                                    // That is the case where vendor rows may have been stored with
                                    // LId equal to that account's Id.
                                    if (!string.IsNullOrWhiteSpace(rowId))
                                    {
                                        string vendCode = "";
                                        // The vendor row is located by LId, and its VendorCode
                                        // then finds every child row. If no vendor row exists,
                                        // vendCode stays empty and all the child deletes are
                                        // skipped.
                                        var results = context.VendorInfos.Where(d => d.LId == rowId).FirstOrDefault();
                                        if (results != null)
                                        {
                                            vendCode = results.VendorCode;
                                            context.VendorInfos.Remove(results);
                                        }

                                        // Each single-row child table is read with FirstOrDefault
                                        // and removed if present. Brand and category links can be
                                        // several rows, so they are fetched and removed as whole
                                        // lists.
                                        if (!string.IsNullOrWhiteSpace(vendCode))
                                        {
                                            // Contact Details                           
                                            var result1 = context.VendorContacts.Where(d => d.VendorCode == vendCode).FirstOrDefault();
                                            if (result1 != null)
                                            {
                                                context.VendorContacts.Remove(result1);
                                            }

                                            // Tax Details
                                            var result2 = context.VendorTaxes.Where(d => d.VendorCode == vendCode).FirstOrDefault();
                                            if (result2 != null)
                                            {
                                                context.VendorTaxes.Remove(result2);
                                            }

                                            // Bank Details
                                            var result3 = context.VendorBanks.Where(d => d.VendorCode == vendCode).FirstOrDefault();
                                            if (result3 != null)
                                            {
                                                context.VendorBanks.Remove(result3);
                                            }

                                            // Credit Details
                                            var result4 = context.VendorCredits.Where(d => d.VendorCode == vendCode).FirstOrDefault();
                                            if (result4 != null)
                                            {
                                                context.VendorCredits.Remove(result4);
                                            }

                                            // Additional Information Details
                                            var result5 = context.VendorAdtlInfos.Where(d => d.VendorCode == vendCode).FirstOrDefault();
                                            if (result5 != null)
                                            {
                                                context.VendorAdtlInfos.Remove(result5);
                                            }

                                            // A vendor holds one brand row per brand, so all of
                                            // them are fetched. RemoveRange is skipped when there
                                            // are none.
                                            var results1 = context.VendorBrands.Where(d => d.VendorCode == vendCode).ToList();
                                            if (results1.Count() > 0)
                                            {
                                                context.VendorBrands.RemoveRange(results1);

                                            }

                                            var results2 = context.VendorCategories.Where(d => d.VendorCode == vendCode).ToList();
                                            if (results2.Count() > 0)
                                            {
                                                context.VendorCategories.RemoveRange(results2);
                                            }

                                            // This one SaveChanges applies every removal staged in
                                            // this block, the vendor row's included.
                                            context.SaveChanges();
                                        }
                                    }
                                }

                                // The exception is thrown again after cleanup, so the caller still
                                // sees the failure and no view is rendered for this post.
                                throw ex;
                            }
                        }
                    }
                    else
                    {
                        // Every property error is copied under the empty key, the model-level slot
                        // a validation summary reads. Each message then appears both beside its
                        // field and in the summary.
                        var errors = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (var item in errors)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }
                }


                //To update records based on the selected vendor code
                else if (!string.IsNullOrEmpty(update))
                {
                    // Update drops the same child VendorCode errors as registration, and
                    // additionally the password error.
                    ModelState.Remove("VendorContactModels.VendorCode");
                    ModelState.Remove("VendorBankModels.VendorCode");
                    ModelState.Remove("VendorTaxModels.VendorCode");
                    ModelState.Remove("VendorCreditModels.VendorCode");
                    ModelState.Remove("VendorAdtlInfoModels.VendorCode");
                    ModelState.Remove("RegisterViewModels.Password"); // the login is not changed here
                    // The vendor is identified by the posted Id, trimmed. A null Id becomes an
                    // empty string.
                    rowId = (model.VendorInfoModels.Id ?? "").Trim();


                    //Bank and Tax Validation
                    var isE = context.VendorInfos.Where(d => d.Id == rowId).FirstOrDefault();
                    // If a cancelled-cheque image is already stored, the upload becomes optional
                    // on update. Its ModelState entry is removed, so IsValid ignores an absent
                    // file.
                    var eid = context.VendorBanks.Where(d => d.VendorCode == isE.VendorCode).FirstOrDefault().CanChqImage;
                    if (!string.IsNullOrEmpty(eid))
                    {
                        ModelState.Remove("VendorBankModels.CanChqImage");
                    }
                    // GSTIN and PAN images are relaxed the same way. Each removal depends only on
                    // its own stored column, and the signature image gets no such removal here.
                    var emp = context.VendorTaxes.Where(d => d.VendorCode == isE.VendorCode).FirstOrDefault();
                    if (!string.IsNullOrEmpty(emp.GSTINImage))
                    {
                        ModelState.Remove("VendorTaxModels.GSTINImage");
                    }
                    // A stored PAN image removes only the PAN upload requirement, whatever the
                    // GSTIN image holds.
                    if (!string.IsNullOrEmpty(emp.PANImage))
                    {
                        ModelState.Remove("VendorTaxModels.PANImage");
                    }
                    // Validation runs only after the conditional removals above. If errors remain,
                    // the messages are copied to the summary and no update is made.
                    if (ModelState.IsValid)
                    {
                        //Vendor Info
                        string _imageName = "";

                        //save image to centralized folder
                        string _serverPath = Server.MapPath("~/Content/upload/vendor/logo/");

                        HttpPostedFileBase logoFile = Request.Files["CompanyLogo"];

                        // rowId is recomputed from the same posted Id, giving the same value as at
                        // the top of this branch.
                        rowId = (model.VendorInfoModels.Id ?? "").Trim();

                        // isExist is tracked by the context, so the assignments below are picked
                        // up as changes and written by the single SaveChangesAsync at the end.
                        var isExist = context.VendorInfos.Where(d => d.Id == rowId).FirstOrDefault();
                        
                        if (isExist != null)
                        {
                            // Unlike registration, these values are stored as posted, without
                            // trimming, case changes or title-casing.
                            isExist.CompanyName = model.VendorInfoModels.CompanyName;

                            // A new logo gets a fresh generated name. Without an upload the stored
                            // name is kept, with null becoming empty, so an update never clears an
                            // existing logo.
                            if (logoFile != null && logoFile.ContentLength > 0)
                            {
                                _imageName = GetUploadFileName(Guid.NewGuid().ToString(), logoFile.FileName);
                            }
                            else
                            {
                                _imageName = isExist.CompanyLogo ?? "";
                            }

                            isExist.CompanyLogo = _imageName;
                            isExist.ContactPerson = model.VendorInfoModels.ContactPerson;
                            isExist.Email = model.VendorInfoModels.Email;
                            isExist.Contact1 = model.VendorInfoModels.Contact1;
                            isExist.Contact2 = model.VendorInfoModels.Contact2;
                            isExist.City = model.VendorInfoModels.City;
                            isExist.State = model.VendorInfoModels.State;
                            isExist.Country = model.VendorInfoModels.Country;
                            isExist.Fax = model.VendorInfoModels.Fax;
                            isExist.WebsiteURL = model.VendorInfoModels.WebsiteURL;
                            // Category and Brand are copied onto the vendor row here, in addition
                            // to the separate link rows rebuilt further down.
                            isExist.Category = model.VendorInfoModels.Category;
                            isExist.Brand = model.VendorInfoModels.Brand;
                            isExist.WarehouseCode = model.VendorInfoModels.WarehouseCode;
                            isExist.OperationsModel = model.VendorInfoModels.OperationsModel;
                            isExist.TradeType = model.VendorInfoModels.TradeType;
                            isExist.DeliveryMode = model.VendorInfoModels.DeliveryMode;
                            isExist.LegalStatus = model.VendorInfoModels.LegalStatus;
                            // The rule is the same as at registration: only the exact string "1"
                            // yields true.
                            isExist.AcceptReturns = model.VendorInfoModels.AcceptReturns == "1";
                            isExist.PaymentTerms = model.VendorInfoModels.PaymentTerms;
                            isExist.PackagingTerms = model.VendorInfoModels.PackagingTerms;
                            isExist.InvoicingTerms = model.VendorInfoModels.InvoicingTerms;
                            isExist.SellerPanelUsage = model.VendorInfoModels.SellerPanelUsage;
                            isExist.VendorSource = model.VendorInfoModels.VendorSource;
                            isExist.Agreement = model.VendorInfoModels.Agreement;
                            // Only the modification stamps change; SysCreated and SysCreator keep
                            // their registration values.
                            isExist.SysModified = localDateTime;
                            isExist.SysModifier = cUserId;
                        }

                        //Bind VendorContactModels -- Contact Info
                        var results = context.VendorContacts.Where(d => d.VendorCode == isExist.VendorCode).FirstOrDefault();
                        // Child rows are found by the stored code on isExist, not by the posted
                        // code, so a code edited in the form does not point the update at another
                        // vendor's rows.
                        if (results != null)
                        {
                            results.PickAddrLin1 = model.VendorContactModels.PickAddrLin1;
                            results.PickAddrLin2 = model.VendorContactModels.PickAddrLin2;
                            results.PickContact1 = model.VendorContactModels.PickContact1;
                            results.PickContact2 = model.VendorContactModels.PickContact2;
                            results.PickEmail = model.VendorContactModels.PickEmail;
                            results.PickLandmark = model.VendorContactModels.PickLandmark;
                            results.PickCity = model.VendorContactModels.PickCity;
                            results.PickState = model.VendorContactModels.PickState;
                            results.PickCountry = model.VendorContactModels.PickCountry;
                            results.PickPincode = model.VendorContactModels.PickPincode;

                            results.BilAddrLin1 = model.VendorContactModels.BilAddrLin1;
                            results.BilAddrLin2 = model.VendorContactModels.BilAddrLin2;
                            results.BilContact1 = model.VendorContactModels.BilContact1;
                            results.BilContact2 = model.VendorContactModels.BilContact2;
                            results.BilEmail = model.VendorContactModels.BilEmail;
                            results.BilLandmark = model.VendorContactModels.BilLandmark;
                            results.BilCity = model.VendorContactModels.BilCity;
                            results.BilState = model.VendorContactModels.BilState;
                            results.BilCountry = model.VendorContactModels.BilCountry;
                            results.BilPincode = model.VendorContactModels.BilPincode;

                            results.RetAddrLin1 = model.VendorContactModels.RetAddrLin1;
                            results.RetAddrLin2 = model.VendorContactModels.RetAddrLin2;
                            results.RetContact1 = model.VendorContactModels.RetContact1;
                            results.RetContact2 = model.VendorContactModels.RetContact2;
                            results.RetEmail = model.VendorContactModels.RetEmail;
                            results.RetLandmark = model.VendorContactModels.RetLandmark;
                            results.RetCity = model.VendorContactModels.RetCity;
                            results.RetState = model.VendorContactModels.RetState;
                            results.RetCountry = model.VendorContactModels.RetCountry;
                            results.RetPincode = model.VendorContactModels.RetPincode;
                            results.SysModified = localDateTime;
                            results.SysModifier = cUserId;

                            if (logoFile != null && logoFile.ContentLength > 0)
                            {
                                logoFile.SaveAs(Path.Combine(_serverPath, _imageName));
                            }
                        }

                        //To save image in centralized folder
                        string _docImg = "";
                        string _serverPath1 = Server.MapPath("~/Content/upload/vendor/doc/");

                        // The cheque image is read from the same key that registration uses.
                        HttpPostedFileBase checkFile = Request.Files["VendorBankModels.CanChqImage"];

                        //Bind VendorBankModels -- Bank Info
                        var result1 = context.VendorBanks.Where(d => d.VendorCode == isExist.VendorCode).FirstOrDefault();
                        // If there is no bank row, a "Bad Request" model error is added, but the
                        // other sections are still updated and saved.
                        if (result1 != null)
                        {
                            result1.BankId = model.VendorBankModels.BankId;
                            // IFSCCode is uppercased, and the beneficiary name is lowered then
                            // title-cased, so "ACCOUNTS dept" becomes "Accounts Dept". AccountNo
                            // is stored as posted, without the Trim and ToUpper that registration
                            // applies.
                            result1.IFSCCode = (model.VendorBankModels.IFSCCode ?? "").ToUpper();
                            result1.AccountNo = model.VendorBankModels.AccountNo;
                            result1.BeneficiaryName = textInfo.ToTitleCase((model.VendorBankModels.BeneficiaryName ?? "").Trim().ToLower());
                            if (checkFile != null && checkFile.ContentLength > 0)
                            {
                                _docImg = GetUploadFileName(Guid.NewGuid().ToString(), checkFile.FileName);
                            }
                            else
                            {
                                // Without a new upload, the stored cheque image name is kept. That
                                // matches the earlier removal of the required-file error when a
                                // stored image exists.
                                _docImg = result1.CanChqImage ?? "";
                            }
                            result1.CanChqImage = _docImg;
                            result1.SysModified = localDateTime;
                            result1.SysModifier = cUserId;

                            // The file is saved under the name just assigned, and only when a
                            // non-empty upload arrived.
                            if (checkFile != null && checkFile.ContentLength > 0)
                            {
                                checkFile.SaveAs(Path.Combine(_serverPath1, _docImg));
                            }
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        //To save images in centralized folder
                        string _taxImg = "", _panImg = "", _sigImg = "";
                        string _serverPath2 = Server.MapPath("~/Content/upload/vendor/doc/");

                        HttpPostedFileBase taxFile = Request.Files["VendorTaxModels.GSTINImage"];
                        HttpPostedFileBase panFile = Request.Files["VendorTaxModels.PANImage"];
                        HttpPostedFileBase sigFile = Request.Files["VendorTaxModels.SignatureImage"];
                        //Bind VendorTaxModels -- Tax Info
                        var result2 = context.VendorTaxes.Where(d => d.VendorCode == isExist.VendorCode).FirstOrDefault();
                        // The GSTIN, PAN and signature images each keep their stored names unless
                        // a new file arrives. GSTIN and PANNo text are stored as posted, without
                        // the uppercasing that registration applies.
                        if (result2 != null)
                        {
                            result2.GSTIN = model.VendorTaxModels.GSTIN;
                            if (taxFile != null && taxFile.ContentLength > 0)
                            {
                                _taxImg = GetUploadFileName(Guid.NewGuid().ToString(), taxFile.FileName);
                            }
                            else
                            {
                                _taxImg = result2.GSTINImage ?? "";
                            }
                            result2.GSTINImage = _taxImg;
                            result2.PANNo = model.VendorTaxModels.PANNo;
                            if (panFile != null && panFile.ContentLength > 0)
                            {
                                _panImg = GetUploadFileName(Guid.NewGuid().ToString(), panFile.FileName);
                            }
                            else
                            {
                                _panImg = result2.PANImage ?? "";
                            }
                            result2.PANImage = _panImg;
                            if (sigFile != null && sigFile.ContentLength > 0)
                            {
                                _sigImg = GetUploadFileName(Guid.NewGuid().ToString(), sigFile.FileName);
                            }
                            else
                            {
                                _sigImg = result2.SignatureImage ?? "";
                            }
                            result2.SignatureImage = _sigImg;
                            result2.SysModified = localDateTime;
                            result2.SysModifier = cUserId;

                            // New tax images are written after all three names are on the entity.
                            // A kept name triggers no write, so files already on disk are left as
                            // they are.
                            if (taxFile != null && taxFile.ContentLength > 0)
                            {
                                taxFile.SaveAs(Path.Combine(_serverPath2, _taxImg));
                            }
                            if (panFile != null && panFile.ContentLength > 0)
                            {
                                panFile.SaveAs(Path.Combine(_serverPath2, _panImg));
                            }
                            if (sigFile != null && sigFile.ContentLength > 0)
                            {
                                sigFile.SaveAs(Path.Combine(_serverPath2, _sigImg));
                            }
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        //Bind VendorCreditModels -- Credit Info
                        var result3 = context.VendorCredits.Where(d => d.VendorCode == isExist.VendorCode).FirstOrDefault();
                        // Credit terms are overwritten field by field. CreditDays is stored as
                        // posted here, while registration trims it.
                        if (result3 != null)
                        {
                            result3.CreditType = model.VendorCreditModels.CreditType;
                            result3.CreditNoteTerms = model.VendorCreditModels.CreditNoteTerms;
                            result3.CreditDays = model.VendorCreditModels.CreditDays;
                            result3.Amount = model.VendorCreditModels.Amount;
                            result3.PayInitForm = model.VendorCreditModels.PayInitForm;
                            result3.SecurityAccount = model.VendorCreditModels.SecurityAccount;
                            result3.SpecialTerms = model.VendorCreditModels.SpecialTerms;
                            result3.SysModified = localDateTime;
                            result3.SysModifier = cUserId;
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }

                        string _shpImg = "", _authImg = "", _copyImg = "", _certImg = "";
                        string _serverPath3 = Server.MapPath("~/Content/upload/vendor/doc/");

                        HttpPostedFileBase shpFile = Request.Files["VendorAdtlInfoModels.ShpEstbCert"];
                        HttpPostedFileBase authFile = Request.Files["VendorAdtlInfoModels.AuthDlrPrf"];
                        HttpPostedFileBase copyFile = Request.Files["VendorAdtlInfoModels.CpyPrtnDeedCOI"];
                        HttpPostedFileBase certFile = Request.Files["VendorAdtlInfoModels.MSMERegsCert"];

                        //Bind VendorAdtlInfoModels -- AdtlInfo Details
                        var result4 = context.VendorAdtlInfos.Where(d => d.VendorCode == isExist.VendorCode).FirstOrDefault();
                        // The additional-information row drives both its certificates and the
                        // brand and category rebuild. If the row is absent, none of these are
                        // updated and a "Bad Request" error is added.
                        if (result4 != null)
                        {

                            // Each certificate keeps its stored name unless a new non-empty file
                            // is posted, the same keep-or-replace rule as the bank and tax images.
                            if (authFile != null && authFile.ContentLength > 0)
                            {
                                _authImg = GetUploadFileName(Guid.NewGuid().ToString(), authFile.FileName);
                            }
                            else
                            {
                                _authImg = result4.AuthDlrPrf ?? "";
                            }
                            result4.AuthDlrPrf = _authImg;
                            if (shpFile != null && shpFile.ContentLength > 0)
                            {
                                _shpImg = GetUploadFileName(Guid.NewGuid().ToString(), shpFile.FileName);
                            }
                            else
                            {
                                _shpImg = result4.ShpEstbCert ?? "";
                            }
                            result4.ShpEstbCert = _shpImg;

                            if (copyFile != null && copyFile.ContentLength > 0)
                            {
                                _copyImg = GetUploadFileName(Guid.NewGuid().ToString(), copyFile.FileName);
                            }
                            else
                            {
                                _copyImg = result4.CpyPrtnDeedCOI ?? "";
                            }
                            result4.CpyPrtnDeedCOI = _copyImg;
                            if (certFile != null && certFile.ContentLength > 0)
                            {
                                _certImg = GetUploadFileName(Guid.NewGuid().ToString(), certFile.FileName);
                            }
                            else
                            {
                                _certImg = result4.MSMERegsCert ?? "";
                            }
                            result4.MSMERegsCert = _certImg;


                            result4.SysModified = localDateTime;
                            result4.SysModifier = cUserId;

                            // Only certificates with a new upload are written, each under the name
                            // just stored in its column.
                            if (authFile != null && authFile.ContentLength > 0)
                            {
                                authFile.SaveAs(Path.Combine(_serverPath3, _authImg));
                            }
                            if (shpFile != null && shpFile.ContentLength > 0)
                            {
                                shpFile.SaveAs(Path.Combine(_serverPath3, _shpImg));
                            }
                            if (copyFile != null && copyFile.ContentLength > 0)
                            {
                                copyFile.SaveAs(Path.Combine(_serverPath3, _copyImg));
                            }
                            if (certFile != null && certFile.ContentLength > 0)
                            {
                                certFile.SaveAs(Path.Combine(_serverPath3, _certImg));
                            }
                            //BrandID
                            var results1 = context.VendorBrands.Where(d => d.VendorCode == isExist.VendorCode).ToList();
                            // Brand links are replaced, not merged: every stored row for the
                            // vendor is removed, and one row per posted id is added. With stored
                            // {1, 2} and posted {2, 5}, both rows are removed and 2 and 5 are
                            // inserted, with fresh SysCreated stamps.
                            if (results1.Count() > 0)
                            {
                                context.VendorBrands.RemoveRange(results1);

                            }
                            List<VendorBrand> obj = new List<VendorBrand>();
                            // The new rows take the posted code, uppercased, while the old rows
                            // were found by isExist.VendorCode. The two must agree for the next
                            // update to find these rows again.
                            foreach (var item in model.VendorInfoModels.BrandIds)
                            {
                                var act = new VendorBrand()
                                {
                                    VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                    BrandId = item,
                                    Status = "1",
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                };
                                obj.Add(act);
                            }
                            context.VendorBrands.AddRange(obj);
                            //Catrgory
                            var results2 = context.VendorCategories.Where(d => d.VendorCode == isExist.VendorCode).ToList();
                            // Categories are replaced the same way as brands, with both the
                            // removal and the insertion staged for the one save below.
                            if (results2.Count() > 0)
                            {
                                context.VendorCategories.RemoveRange(results2);
                            }

                            List<VendorCategory> obj1 = new List<VendorCategory>();
                            foreach (var item in model.VendorInfoModels.CategoryIds)
                            {
                                var act = new VendorCategory()
                                {
                                    VendorCode = (model.VendorInfoModels.VendorCode ?? "").ToUpper(),//Comparison
                                    CategoryId = item,
                                    Status = "1",
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                };
                                obj1.Add(act);
                            }
                            context.VendorCategories.AddRange(obj1);
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        // One asynchronous save writes every change staged in this branch: the
                        // edited rows, the removed links and the new ones.
                        await context.SaveChangesAsync();
                        ViewBag.SucMsg = "Vendor Info has been updated successfully.";
                        // ModelState is cleared so that the model chosen below renders instead of
                        // the posted values.
                        ModelState.Clear();                       
                        model = new VendorInfoViewModel();//Form reset                        
                    }
                    else
                    {
                        // As in registration, each property error is repeated under the empty key
                        // for the summary.
                        var errors1 = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        
                        foreach (var item in errors1)
                        {
                            ModelState.AddModelError("", item);
                        }
                    }                   
                    // This runs after both success and validation failure. It replaces the model,
                    // including the blank one built above, with what PopVendorInfoViewModel
                    // returns for rowId.
                    model= PopVendorInfoViewModel(rowId);//Form retain
                }
                // Every branch that doesn't throw reaches this line: the reset, registration and
                // update models all go through BindVendorsInfoViewModel before the VendorInfo view
                // is rendered by name.
                model = BindVendorsInfoViewModel(model);
                return View("VendorInfo", model);
            }
            catch (Exception ex)
            {
                // Anything thrown in the branches, including the exception rethrown by the
                // registration cleanup, passes on to the caller from here.
                throw ex;
            }
        }
    }
}

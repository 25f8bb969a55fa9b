/*
 * Serves the admin area's pages and page fragments: couriers, SSO users and their role mappings,
 * vendor sources, vendor data export and update, and the vendor and contract searches for claim
 * proposals. Each action passes its input to a static AdminViewModel method and wraps the result
 * as a full view, a partial view, JSON, a file or a plain string. Three of the write actions check
 * the AdminLoginID session entry and return an empty string without it. The export redirects to
 * the login page instead. The four claim-proposal search actions each copy the session company
 * code into TempData before building their model.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.Controllers
{
    [Extensions.EncryptedActionParameter]
    public partial class AdminController : Controller
    {
        // Admin Dashboard Home
        public virtual ActionResult Index()
        {
            return View();
        }

        #region Courier
        public virtual ActionResult CourierList()
        {
            // The whole courier list from AdminViewModel is the model of the CourierList view,
            // which is named explicitly.
            List<tblCourier> tblcourierList = AdminViewModel.Get_Couriers();
            return View("CourierList", tblcourierList);
        }

        public virtual PartialViewResult EditCourierInfo(tblCourier tblC)
        {
            // The posted courier goes whole to Get_CourierByID, and the lookup's result, not the
            // posted object, fills the edit partial.
            return PartialView("_partialEditCourier", AdminViewModel.Get_CourierByID(tblC));
        }

        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this post, so courier
        /// fields containing markup-like text are not rejected before the action runs.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public virtual string SaveEditSaveCourier(tblCourier tblC)
        {
            {

                // The save runs only when the session holds AdminLoginID. "Edit" selects
                // AddEditCourier's mode, and its returned string goes straight back to the caller.
                if (Session["AdminLoginID"] != null)
                {
                    return AdminViewModel.AddEditCourier(tblC, "Edit");
                }
                else
                {
                    // Without a login the reply is an empty string rather than a redirect, so the
                    // calling script must read an empty reply as nothing saved.
                    return "";
                }
            }
        }
        #endregion Courier

        #region SSO USER        

        public virtual PartialViewResult SSOuserList()
        {
            // SSO users come back as DL.SSOUserInfo records and are rendered as a partial for
            // loading into an existing page.
            List<DL.SSOUserInfo> obj = AdminViewModel.Get_SSOUsers();

            return PartialView("_partialSSOList", obj);
        }

        public virtual PartialViewResult ViewSSOUser(string SSOId)
        {
            return PartialView("_partialViewSSOuser", AdminViewModel.Get_SSOUserBySSOId(SSOId));
        }
        #endregion SSO USER

        #region SSO USER Strategy
        public virtual PartialViewResult SSORoleStrategyList(string SSOId)
        {
            List<ROLES> objROLES = AdminViewModel.Get_SSORolesBySSOId(SSOId);
            // ViewBag carries SSOId into the partial alongside its model, which is only the list
            // of ROLES.
            ViewBag.SSOId = SSOId;
            return PartialView("_partialSSORoleStrategy", objROLES);
        }

        [HttpPost, ValidateInput(false)]
        public virtual string AddEditSSORoleStrategy(ROLES objRole, long SSOID)
        {
            // Copies the posted ROLES fields into a new mapping record for AddEditSSORoleStrategy.
            tbl_ROLE_MAPPING objROLE = new tbl_ROLE_MAPPING();
            // The cast narrows long to int, so SSOID must lie within int range. In the default
            // unchecked context, larger values wrap instead of throwing.
            objROLE.SSOID = (int)SSOID;
            // Requires the AdminLoginSSO session entry. If that entry is missing, ToString throws
            // before anything is saved.
            objROLE.Modifiedby = Session["AdminLoginSSO"].ToString();
            objROLE.ROLEID = objRole.RoleID;
            // Each role flag must convert to a single char. A value Convert.ToChar cannot convert
            // throws here, still before the save.
            objROLE.UserRole = Convert.ToChar(objRole.UserRole);
            objROLE.Reportrole = Convert.ToChar(objRole.ReportRole);
            objROLE.VENDORTYPE = Convert.ToChar(objRole.VENDORTYPE);

            // The string from AddEditSSORoleStrategy is the whole response body.
            return AdminViewModel.AddEditSSORoleStrategy(objROLE);
        }
        #endregion SSO USER Strategy

        #region Vendor Source
        public virtual ActionResult VendorSourceList()
        {
            List<VendorSource> tblvsrList = AdminViewModel.Get_VendorSource();
            return View("VendorSourceList", tblvsrList);
        }

        public virtual PartialViewResult EditVndrSource(VendorSource tblvsr, ProvisionalBuyerDetail pb)
        {
            // Only the ProvisionalBuyerDetail argument pb is used for the lookup that fills the
            // edit partial.
            return PartialView("_partialEditVsrsouce", AdminViewModel.Get_VendorSourceByID(pb));
        }

        [HttpPost, ValidateInput(false)]
        public virtual string SaveVndrSource(ProvisionalBuyerDetail pb)
        {
            {

                if (Session["AdminLoginID"] != null)
                {
                    // Uses the same AdminLoginID gate as the courier save, returning
                    // AddEditVendorSource's string or an empty one.
                    return AdminViewModel.AddEditVendorSource(pb);
                }
                else
                {
                    return "";
                }

            }
        }
        #endregion Vendor Source



        #region code for export to excel and csv
        public virtual ActionResult ExportDataByModelMasterVendor(List<tblVendor> obj, string extension, string filename, string SSOID, string vendorname)
        {
            if (Session["AdminLoginId"] != null)
            {
                // ExportExcel builds the file bytes from the posted vendor list together with
                // extension, filename, SSOID and vendorname.
                byte[] data = AdminViewModel.ExportExcel(obj, extension, filename, SSOID, vendorname);
                // The content type is the MIME mapping of filename with ".csv" appended, so
                // "data.txt" gives "text/plain.csv". Filename is also the download name.
                return File(data, MimeMapping.GetMimeMapping(filename) + ".csv", filename);
            }
            else { return RedirectToAction("Login", "Login"); }


        }
        #endregion code for export to excel and csv



        #region Code to Update Vendor Profile
        public virtual ActionResult UpdateVendorProfile()
        {
            return View();
        }
        public virtual string Action_UpdateMasterVendordata(string ToDate, string FromDate)
        {
            {

                if (Session["AdminLoginID"] != null)
                {
                    // ToDate and FromDate are passed as raw strings in that order, with no parsing
                    // in this action.
                    return AdminViewModel.VendorData_Update(ToDate, FromDate);
                }
                else
                {
                    return "";
                }


            }

        }
        #endregion  Code to Update Vendor Profile



        #region Vendor List code for claim proposals and Invoice

        #region Vendor Search for claim proposals and Invoice
        public virtual ActionResult Getvendornamelist(string Prefix)
        {
            var vendorname = AdminViewModel.Vendorname(Prefix);
            // AllowGet is needed because MVC refuses to send JSON results for GET requests by
            // default. The matches for Prefix are returned as they come.
            return Json(vendorname, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// function to search list of vendors for claim proposals 
        /// </summary>
        /// <param name="CompanyCode"></param>
        /// <param name="VendorName"></param>
        /// <returns></returns>
        public virtual ActionResult VendorListSearchClmPsl(long CompanyCode, string VendorName)
        {
            // Stores 0 when the VendoCompanyCode session entry is null or matches either string
            // check. Otherwise it stores the entry's Convert.ToInt64 value, so "4100" becomes
            // 4100, and a non-numeric entry throws. TempData keeps the value until a later request
            // reads it.
            TempData["AdminLogVendoCompanyCode"] = (Session["VendoCompanyCode"] == "" || Session["VendoCompanyCode"] == "0" || Session["VendoCompanyCode"] == null) ? 0 : Convert.ToInt64(Session["VendoCompanyCode"]);
            // The CompanyCode parameter, not the session value, is what goes into building the
            // model.
            var model = Index_Methodclaimpsl(CompanyCode, VendorName);
            return PartialView("_partialVendorList", model);
        }
        #endregion  Vendor Search for claim proposals and Invoice

        /// <summary>
        /// method defined to show vendor lists admin level for claim proposals
        /// </summary>
        /// <returns></returns>
        /// <param name="CompanyCode"></param>
        /// <param name="VendorName"></param>
        public virtual PartialViewResult AdminVendListModelWindow(long CompanyCode, string VendorName)
        {
            // Uses the same TempData step as VendorListSearchClmPsl and the same model builder.
            // Only the partial rendered, _newVendorList, differs.
            TempData["AdminLogVendoCompanyCode"] = (Session["VendoCompanyCode"] == "" || Session["VendoCompanyCode"] == "0" || Session["VendoCompanyCode"] == null) ? 0 : Convert.ToInt64(Session["VendoCompanyCode"]);
            var model = Index_Methodclaimpsl(CompanyCode, VendorName);
            return PartialView("_newVendorList", model);
        }
        #endregion Vendor List code for claim proposals and Invoice



        #region Contract List code for claim proposals

        #region this code for Contract List search click
        /// <summary>
        /// function to search list of vendors for claim proposals
        /// </summary>
        /// <param name="CompanyCode"></param>
        /// <param name="VendorName"></param>
        /// <returns></returns>
        public virtual ActionResult VendorContractListClmPs(long CompanyCode, string VendorName)
        {
            TempData["AdminLogVendoCompanyCode"] = (Session["VendoCompanyCode"] == "" || Session["VendoCompanyCode"] == "0" || Session["VendoCompanyCode"] == null) ? 0 : Convert.ToInt64(Session["VendoCompanyCode"]);
            // The contract search builds its model with Index_MethodContractcompclmpsl from the
            // same two parameters.
            var model = Index_MethodContractcompclmpsl(CompanyCode, VendorName);
            return PartialView("_partialContractlist", model);
        }
        #endregion  this code for Contract List search click

        /// <summary>
        /// method defined to search composite vendor lists admin level for claim proposals
        /// </summary>
        /// <returns></returns>
        /// <param name="CompanyCode"></param>
        /// <param name="VendorName"></param>
        public virtual PartialViewResult AdminCpVendContractList(long CompanyCode, string VendorName)
        {
            // Uses the same TempData step and model as VendorContractListClmPs, rendered instead
            // through _newContractlist.
            TempData["AdminLogVendoCompanyCode"] = (Session["VendoCompanyCode"] == "" || Session["VendoCompanyCode"] == "0" || Session["VendoCompanyCode"] == null) ? 0 : Convert.ToInt64(Session["VendoCompanyCode"]);
            var model = Index_MethodContractcompclmpsl(CompanyCode, VendorName);
            return PartialView("_newContractlist", model);
        }
        #endregion Contract List code for claim proposals
    }
}

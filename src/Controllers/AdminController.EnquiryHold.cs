using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region VendorPayment
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> EnquiryHold(EnquiryHoldViewModel model)
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("EnquiryHold", cUserId))
                {

                    return RedirectToAction("EnquiryHold", "Admin");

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
#endif


        public ActionResult HoldSourced(string id)
        {
            try
            {
                SetDefaultInfo();

                if (!GetPageAccess("EnquiryHold", cUserId))
                    return RedirectToAction("AccessDenied", "Admin");

                Enquiry mData = context.Enquiries.Where(d => d.EnqPId == id).FirstOrDefault();

                if (mData != null)
                {
                    mData.Status = "A";

                    context.SaveChanges();

                    TempData["SucMsg"] = "Sourced successfully.";

                }
                else
                    TempData["ErrMsg"] = "You can't sourced this record because this record is used with others.";


                return RedirectToAction("EnquiryHold");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region Quoted
        public ActionResult Quoted()
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("Quoted", cUserId))
                {
                    QuotedViewModel model = new QuotedViewModel()
                    {
                        UserModelList = GetUser(),
                        UserProfileModels = GetUserProfileModels(cUserId),
                    };


                    model = BindQuotedViewModel(model, "", "", "", "0");
                    return View("Quoted", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        #endregion
    }
}

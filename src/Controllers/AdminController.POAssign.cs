using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using Newtonsoft.Json;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> POAssign(POAssignViewModel model)
        {


            return View();


        }
#endif

        public JsonResult AssignPurchaseOrder(string poIds, string asn)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POAssign", this.cUserId))
                    return Json(new { msg = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                if (poIds.Count() == 0)
                    return Json(new { msg = false, message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                var collection = JsonConvert.DeserializeObject<List<string>>(poIds);
                UserProfileModel userDetails = new UserProfileModel();
                userDetails = GetUserProfileModels(this.cUserId);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var id in collection)
                    {
                        PurOrd po = context.PurOrds.Single(d => d.POPId == id);
                        po.POAssignTo = asn;
                        po.POAssignBy = userDetails.Id;
                        po.Status = "A";
                        context.SaveChanges();
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                return Json(new { msg = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { msg = true, message = "" }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult POSourced()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("POSourced", this.cUserId))
                {
                    POSourcedViewModel model = new POSourcedViewModel();
                    model.UserModelList = GetUser();
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    model = BindPOSourcedViewModel(model, "", "", "");
                    return View("POSourced", model);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return RedirectToAction("AccessDenied", "Admin");
        }

    }
}

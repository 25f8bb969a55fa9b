using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using System.Threading.Tasks;
using System.Data.Entity;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Newtonsoft.Json;
using Vendor_Zenrino.Extensions;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> POApprove(POApproveViewModel model)
        {
            try
            {
                SetDefaultInfo();
                List<string> poIds = JsonConvert.DeserializeObject<List<string>>(model.PONods);
                if (poIds.Count() > 0)
                {
                    UserProfileModel user = new UserProfileModel();
                    user = GetUserProfileModels(cUserId);
                    using (transaction = context.Database.BeginTransaction())
                    {
                        foreach (string id in poIds)
                        {
                            var ids = id.Split(',');
                            if (ids.Count() > 1)
                            {
                                foreach (var sid in ids)
                                {
                                    var purorddata = context.PurOrds.Where(d => d.POId == sid && d.Status == "G").ToList();
                                    foreach (var data in purorddata)
                                    {
                                        data.Status = "AP";
                                        data.POApprovedBy = user.Id;
                                        context.SaveChanges();
                                    }
                                    var pogedata = context.POGenerates.Where(d => d.POId == sid && d.Status == "G").ToList();
                                    foreach (var data in pogedata)
                                    {
                                        data.Status = "AP";
                                        data.POADate = localDateTime;
                                        context.SaveChanges();
                                    }
                                }
                            }
                            else
                            {
                                var purorddata = context.PurOrds.Where(d => d.POId == id && d.Status == "G").ToList();
                                foreach (var data in purorddata)
                                {
                                    data.Status = "AP";
                                    data.POApprovedBy = user.Id;
                                    context.SaveChanges();
                                }
                                var pogedata = context.POGenerates.Where(d => d.POId == id && d.Status == "G").ToList();
                                foreach (var data in pogedata)
                                {
                                    data.Status = "AP";
                                    data.POADate = localDateTime;
                                    context.SaveChanges();
                                }
                            }
                        }
                        transaction.Commit();
                    }
                    return await POApproveCurrentModel(model);
                }
                else
                {
                    ModelState.AddModelError("message", "Select atleast one po collection.");
                    return await POApproveCurrentModel(model);
                }
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("message", ex.Message);
                return await POApproveCurrentModel(model);
            }
        }
#endif
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult ApprovePO(string poIds)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POApprove", cUserId))
                {
                    return Json(new { success = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (poIds.Count() == 0)
                    return Json(new { success = false, message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                List<string> pids = JsonConvert.DeserializeObject<List<string>>(poIds);
                UserProfileModel user = new UserProfileModel();
                user = GetUserProfileModels(cUserId);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (string id in pids)
                    {
                        var ids = id.Split(',');
                        if (ids.Count() > 1)
                        {
                            foreach (var sid in ids)
                            {
                                var purorddata = context.PurOrds.Where(d => d.POId == sid && d.Status == "G").ToList();
                                foreach (var data in purorddata)
                                {
                                    data.Status = "AP";
                                    data.POApprovedBy = user.Id;
                                    context.SaveChanges();
                                }
                                var pogedata = context.POGenerates.Where(d => d.POId == sid && d.Status == "G").ToList();
                                foreach (var data in pogedata)
                                {
                                    data.Status = "AP";
                                    data.POADate = localDateTime;
                                    context.SaveChanges();
                                }
                            }
                        }
                        else
                        {
                            var purorddata = context.PurOrds.Where(d => d.POId == id && d.Status == "G").ToList();
                            foreach (var data in purorddata)
                            {
                                data.Status = "AP";
                                data.POApprovedBy = user.Id;
                                context.SaveChanges();
                            }
                            var pogedata = context.POGenerates.Where(d => d.POId == id && d.Status == "G").ToList();
                            foreach (var data in pogedata)
                            {
                                data.Status = "AP";
                                data.POADate = localDateTime;
                                context.SaveChanges();
                            }
                        }
                    }
                    transaction.Commit();
                }

                return Json(new { success = true, message = "" }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult PONotApproved(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POApprove", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                var pogedata = context.POGenerates.Where(d => d.VPONumber == id).ToList();
                if (pogedata.Count() > 0)
                {
                    foreach (var data in pogedata)
                    {
                        var purorddata = context.PurOrds.Single(d => d.POPId == data.POPId);
                        purorddata.VendorPrice = purorddata.VendorPrice / purorddata.Quantity;
                        purorddata.Status = "S";
                    }
                    context.POGenerates.RemoveRange(pogedata);
                    context.SaveChanges();
                }
                return RedirectToAction("POApprove");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult PONotApprovedList(string vpoNos, string napprmk)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("POApprove", cUserId))
                {
                    return Json(new { success = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (vpoNos.Count() == 0)
                    return Json(new { success = false, message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                List<string> vpoids = JsonConvert.DeserializeObject<List<string>>(vpoNos);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (string id in vpoids)
                    {
                        var pogedata = context.POGenerates.Where(d => d.VPONumber == id).ToList();
                        if (pogedata.Count() > 0)
                        {
                            foreach (var data in pogedata)
                            {
                                var purorddata = context.PurOrds.Single(d => d.POPId == data.POPId);
                                purorddata.VendorPrice = purorddata.VendorPrice / purorddata.Quantity;
                                purorddata.Status = "S";
                                var camodelrecord = context.PONotApprovedRemarks.Where(d => d.POPId == data.POPId).ToList();
                                if (camodelrecord.Count() > 0)
                                {
                                    PONotApprovedRemark camodel;
                                    foreach (var ca in camodelrecord)
                                    {
                                        ca.Status = false;
                                    }
                                    camodel = new PONotApprovedRemark()
                                    {
                                        POPId = data.POPId,
                                        Remark = napprmk,
                                        Status = true,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };
                                    context.PONotApprovedRemarks.Add(camodel);
                                }
                                else
                                {
                                    PONotApprovedRemark camodel = new PONotApprovedRemark()
                                    {
                                        POPId = data.POPId,
                                        Remark = napprmk,
                                        Status = true,
                                        SysCreated = localDateTime,
                                        SysCreator = cUserId,
                                        SysModified = localDateTime,
                                        SysModifier = cUserId
                                    };
                                    context.PONotApprovedRemarks.Add(camodel);
                                }
                            }
                            context.POGenerates.RemoveRange(pogedata);
                            context.SaveChanges();
                        }
                    }
                    transaction.Commit();
                }

                return Json(new { success = true, message = "" }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }
        public ActionResult POApproved()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("POApproved", cUserId))
                {
                    POApproveViewModel viewmodel = new POApproveViewModel();
                    viewmodel = BindPOApprovedViewModel(viewmodel, "", "", "", "0");
                    return View("POApproved", viewmodel);
                }
                else
                    return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

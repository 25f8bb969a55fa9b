using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        // POST: Vendor_Zenrino/Admin/EnquiryRegret
#if OTHER_VERSION // another version of this action; see README
        [HttpPost, ValidateAntiForgeryToken]
        public async Task<ActionResult> EnquiryRegret(EnquiryRegretViewModel model)
        {
            try
            {
                SetDefaultInfo();
                using (var context = new ApplicationDbContext())
                {
                    await context.Enquiries.Where(d => d.EnqPId.Equals(model.ENQPId)).ForEachAsync(e =>
                    {
                        e.IsRegrest = model.IsRegret;
                        e.RegrestRemarks = model.RegretRemark;
                        e.RegretAddedBy = cUserId;
                        e.RegretDate = (localDateTime).ToString(StaticFields.DateFormat);
                    });
                    await context.SaveChangesAsync();
                }

                TempData["SucMsg"] = "Added or Updated successfully.";
                return RedirectToAction("EnquiryRegret");
            }
            catch (Exception exd)
            {
                throw exd;
            }
        }
#endif

        // GET: Vendor_Zenrino/Admin/RegretSourced
        public ActionResult RegretSourced(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("EnquiryRegret", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                Models.Enquiry obj = context.Enquiries.Where(d => d.EnqPId == id).FirstOrDefault();

                if (obj != null)
                {
                    obj.Status = "A";
                    context.SaveChanges();

                    TempData["SucMsg"] = "Restored successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't regrest this record because this record is used with others.";
                }

                return RedirectToAction("EnquiryRegret");
            }
            catch (Exception exd)
            {
                throw exd;
            }
        }

        // POST: Vendor_Zenrino/Admin/EnquiryHoldList
        [HttpPost]
        public JsonResult EnquiryHoldList(string enqNos, string regrmk)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Sourced", cUserId))
                    return Json(new
                    {
                        success = false,
                        message = "Access denied."
                    }, JsonRequestBehavior.AllowGet);

                if (enqNos.Count() == 0)
                    return Json(new
                    {
                        success = false,
                        message = "Select atleast one enq collection."
                    }, JsonRequestBehavior.AllowGet);

                List<string> lsenqNos = JsonConvert.DeserializeObject<List<string>>(enqNos);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var id in lsenqNos)
                    {
                        var enq = context.Enquiries.Where(d => d.EnqPId == id).FirstOrDefault();
                        if (enq != null)
                        {
                            enq.Status = "HOL";

                            var hrems = context.EnquiryHoldRemarks.Where(d => d.EnqPId == enq.EnqPId).ToList();
                            if (hrems.Count() > 0)
                            {
                                foreach (var item in hrems)
                                {
                                    item.Status = false;
                                }

                                EnquiryHoldRemark hrem1 = new EnquiryHoldRemark
                                {
                                    EnqPId = id,
                                    Remark = regrmk,
                                    Status = true,
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                };
                                context.EnquiryHoldRemarks.Add(hrem1);
                            }
                            else
                            {
                                EnquiryHoldRemark hrem2 = new EnquiryHoldRemark
                                {
                                    EnqPId = id,
                                    Remark = regrmk,
                                    Status = true,
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId
                                };
                                context.EnquiryHoldRemarks.Add(hrem2);
                            }
                        }
                        context.SaveChanges();
                    }
                    transaction.Commit();
                }

                return Json(new
                {
                    success = true,
                    message = ""
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception exd)
            {
                return Json(new
                {
                    success = false,
                    message = exd.Message
                }, JsonRequestBehavior.AllowGet);
            }
        }

        // GET: Vendor_Zenrino/Admin/EnquiryHold
        public ActionResult EnquiryHold()
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("EnquiryHold", cUserId))
                {
                    var vm = new EnquiryHoldViewModel()
                    {
                        UserModelList = GetUser(),
                        UserProfileModels = GetUserProfileModels(cUserId)
                    };

                    vm = BindEnquiryHoldViewModel(vm, "", "", "", "0");
                    return View("EnquiryHold", vm);
                }

                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception exd)
            {
                throw exd;
            }
        }
    }
}

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web.Mvc;
using System.Web.UI;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using EntityState = System.Data.Entity.EntityState;
using File = System.IO.File;
using iTextSharp.text.pdf;
using System.Data;
using System.Data.Entity;
using System.Threading.Tasks;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        public async Task<ActionResult> VenSource(VenSourceViewModel model)
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess(ConstantData.VenSource, cUserId)) // Check Roles
                {
                    if (TryToSave(model))
                    {
                        return RedirectToAction(model.SysControlName);
                    }
                    else
                    {
                        TempData["ErrorMessage"] = "Error : Save Fail!";
                    }
                    if (model.SysControlName == "VenSource") model = BindVenSourceViewModel(model);

                    if (model.SysControlName == "VenSourced") BindVenSourcedViewModel(model);

                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    return View(model.SysControlName, model);
                }

                return RedirectToAction("AccessDenied", ConstantData.Admin);
            }
            catch (Exception ex)
            {
                TempData["ErrorMessage"] = ex.Message;
                SetDefaultInfo();
                if (model.SysControlName == "VenSource") model = BindVenSourceViewModel(model);
                if (model.SysControlName == "VenSourced") BindVenSourcedViewModel(model);
                return View(model.SysControlName, model);
            }
        }
#endif

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult UpdateVenSource(string enqs)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("VenSource", cUserId))
                {
                    return Json(new { success = false, message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (enqs.Count() == 0)
                    return Json(new { success = false, message = "Select atleast one enq collection." }, JsonRequestBehavior.AllowGet);

                var EnqList = JsonConvert.DeserializeObject<List<EnquiryModel>>(enqs);
                var item = new UserProfileModel();
                var venSources = new List<VenSource>();
                item = GetUserProfileModels(cUserId);
                #region 

                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var jsonItem in EnqList)
                    {
                        var Vendor1Id = "";
                        var vendorInfo = context.VendorInfos.Where(d => d.CompanyName == jsonItem.Vendor1Id).FirstOrDefault();
                        if (vendorInfo != null)
                        {
                            Vendor1Id = vendorInfo.Id;
                            // into Vensource
                            var venSource = new VenSource
                            {
                                EnqPId = jsonItem.EnqPId,
                                VSNo = "",
                                Quantity = jsonItem.Quantity,
                                Price = jsonItem.Price,
                                Vendor = Vendor1Id,
                                EmailSend = "",
                                Status = "A",
                                SysCreated = localDateTime,
                                SysCreator = cUserId,
                                SysModified = localDateTime,
                                SysModifier = cUserId,
                            };
                            venSources.Add(venSource);
                            // Update Enquiry
                            var Enqupdate = context.Enquiries.Where(d => d.EnqPId == jsonItem.EnqPId).FirstOrDefault();
                            Enqupdate.VSStatus = "S";
                        }
                    }
                    foreach (var jsonItem in EnqList)
                    {
                        var Vendor2Id = "";
                        if (!string.IsNullOrEmpty(jsonItem.Vendor2Id))
                        {
                            var jsonenVendorInfo = context.VendorInfos.Where(d => d.CompanyName == jsonItem.Vendor2Id).FirstOrDefault();
                            if (jsonenVendorInfo != null)
                            {
                                Vendor2Id = jsonenVendorInfo.Id;
                                // into Vensource
                                var venSource2 = new VenSource
                                {
                                    EnqPId = jsonItem.EnqPId,
                                    VSNo = "",
                                    Quantity = jsonItem.Quantity,
                                    Price = jsonItem.Price,
                                    Vendor = Vendor2Id,
                                    EmailSend = "",
                                    Status = "A",
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId,
                                };
                                venSources.Add(venSource2);
                            }
                        }
                    }
                    foreach (var jsonItem in EnqList)
                    {
                        var Vendor3Id = "";
                        if (!string.IsNullOrEmpty(jsonItem.Vendor3Id))
                        {
                            var vendor3Info = context.VendorInfos.Where(d => d.CompanyName == jsonItem.Vendor3Id).FirstOrDefault();
                            if (vendor3Info != null)
                            {
                                Vendor3Id = vendor3Info.Id;
                                // into Vensource
                                var venSource3 = new VenSource
                                {
                                    EnqPId = jsonItem.EnqPId,
                                    VSNo = "",
                                    Quantity = jsonItem.Quantity,
                                    Price = jsonItem.Price,
                                    Vendor = Vendor3Id,
                                    EmailSend = "",
                                    Status = "A",
                                    SysCreated = localDateTime,
                                    SysCreator = cUserId,
                                    SysModified = localDateTime,
                                    SysModifier = cUserId,
                                };
                                venSources.Add(venSource3);
                            }
                        }
                    }
                    context.VenSources.AddRange(venSources);
                    context.SaveChanges();
                    var fVen = context.VenSources.ToList()
                        .Join(venSources, r => r.EnqPId,
                        m => m.EnqPId, (r, m) => new
                        {
                            r
                        }).Where(c => c.r.EmailSend == "" && c.r.VSNo == "").GroupBy(c => new
                        {
                            c.r.Vendor
                        }, (c => c.r)).Select(k => new
                        {
                            Vendor = k.Key.Vendor,
                            EnqPNum = k.Count(),
                            Id = string.Join(",", k.Select(d => d.Id))
                        }).ToList().Distinct().ToList();
                    var counter = 1;
                    foreach (var ven in fVen)
                    {
                        string VenSourceId = GetVenSourceId();
                        var result = ven.Id.Split(',');
                        foreach (var _result in result)
                        {
                            var venSourceInfo = context.VenSources.Where(d => d.Id == _result).FirstOrDefault();
                            venSourceInfo.VSNo = VenSourceId;
                            venSourceInfo.Ranking = counter;
                            venSourceInfo.Status = "C";
                            context.SaveChanges();
                        }
                        counter++;
                    }
                    transaction.Commit();
                }
                #endregion
                return Json(new { success = true, message = "" }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message }, JsonRequestBehavior.AllowGet);

            }
        }

        private string GetVenSourceId()
        {
            var VenSourceId = "";
            var invDate = DateTime.Now;

            var v = context.VenSources.Where(d => d.SysCreated.Month == invDate.Month && d.SysCreated.Year == invDate.Year
                                     && d.VSNo != "").OrderByDescending(d => d.SysCreated).Distinct().ToList();

            var result = v.Select(rt => rt).OrderByDescending(d => d.VSNo).FirstOrDefault();

            if (result != null)
            {
                VenSourceId = result.VSNo.Substring(result.VSNo.Length - 4);
                VenSourceId = (Convert.ToInt32(VenSourceId) + 1).ToString() ?? "";
                VenSourceId = VenSourceId.PadLeft(4, '0');
            }
            else
            {
                VenSourceId = "0001";
            }

            var Year = invDate.ToString("yy");
            var Month = invDate.ToString("MM");

            string vendorSourceId = "VS-" + Year + Month + VenSourceId;
            return vendorSourceId;
        }

        public ActionResult VenSourced()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("VenSourced", cUserId))
                {
                    var model = new VenSourcedViewModel();
                    model = BindVenSourcedViewModel(model, "", "", "", "0"); // For First Time Loading.
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("VenSourced", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

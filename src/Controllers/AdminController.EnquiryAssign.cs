using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Newtonsoft.Json;
using System.Web.Routing;
using System.Runtime.CompilerServices;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> EnquiryAssign(EnquiryAssignViewModel model)
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("EnquiryAssign", cUserId))
                {
                    if (ModelState.IsValid)
                    {
                        if (model.EnqType != "0" && model.DepartmentId == "0" ||
                                    model.EnqType != "0" && model.CategotyId == "0"
                                    || model.MarkeId == null)
                        {
                            ModelState.AddModelError("SomeError", "Plese, chacke it.");
                            model = BindEnquiryAssignEmptyViewModel(model);
                            await Task.FromResult(0);
                            return View(model);
                        }
                        UserProfileModel UML = new UserProfileModel();

                        UML = GetUserProfileModels(cUserId);

                        string cPersonReceived = GetUserProfileModels(cUserId).FullName;


                        foreach (var id in model.MarkeId)
                        {
                            Enquiry enquiry = new Enquiry();
                            enquiry.EnqPId = Guid.NewGuid().ToString();
                            enquiry.InquiryFor = model.InquiryFor;
                            enquiry.PratyTypeId = "0000";
                            enquiry.EnqDate = model.EnqDate;
                            enquiry.EnqOrgId = model.EnqType;
                            enquiry.EnqPersonId = cPersonReceived;
                            enquiry.Status = "R";
                            enquiry.Remarks = "";

                            var JobType =  await context.Job_Cost_Structure.FirstOrDefaultAsync(a => a.Job_Id == model.JobType);
                            enquiry.Job_Type = JobType != null ?JobType.Job_Cost_Description:model.JobType ;
                            enquiry.TypeOfWork = model.TypeOfWork;

                            switch (model.EnqType)
                            {
                                case "0":
                                    {
                                        enquiry.EnqShop = "HO";
                                        enquiry.EnqDepart = "HO";
                                        enquiry.EnqCategory = "HO";
                                        enquiry.EnqAssignTo = model.AssignTo;
                                        break;
                                    }
                                case "1":
                                    {
                                        enquiry.EnqShop = "Factory";
                                        enquiry.EnqDepart = "Factory";
                                        enquiry.EnqCategory = "Factory";
                                        enquiry.EnqAssignTo = model.FactoryManager;                                        
                                        break;
                                    }
                                case "2":
                                    {
                                        enquiry.EnqShop = "Branch";
                                        enquiry.EnqDepart = "Branch";
                                        enquiry.EnqCategory = "Branch";
                                        enquiry.EnqAssignTo = model.EnqAssignTo;                                       
                                        break;
                                    }
                                case "3":
                                    {
                                        var UnitShop = await context.UnitShopModels.FindAsync(model.EnqShop);
                                        enquiry.EnqShop = UnitShop.UnitShopName;
                                        var archStructure = await context.ArchStructures.FirstOrDefaultAsync(act => act.DepartmentCode == model.DepartmentId);
                                        enquiry.EnqDepart = archStructure.DepartmentName;
                                        var archStructure1 = await context.ArchStructures.FirstOrDefaultAsync( act => act.DepartmentCode == model.CategotyId);
                                        enquiry.EnqCategory = archStructure1.DepartmentName ;
                                        enquiry.EnqAssignTo = model.EnqAssignTo;
                                        break;
                                    }
                            }

                            enquiry.EnqAssignBy = UML.Id;
                            enquiry.Requirmentment = model.Requirmentment;
                            enquiry.LeadTime1 = model.LeadTime1;
                            enquiry.LeadTime2 = model.LeadTime2;
                            enquiry.EnqBrandId = id;
                            context.Enquiries.Add(enquiry);
                            await context.SaveChangesAsync();
                        }
                        return RedirectToAction("SSendRecense");
                    }

                    model = BindEnquiryAssignEmptyViewModel(model);
                    await Task.FromResult(0);
                    return View(model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("SomeError", ex.Message);
                model = BindEnquiryAssignEmptyViewModel(model);
                await Task.FromResult(0);
                return View(model);
            }
        }
#endif

        [HttpPost]
        public JsonResult AssignEnquiry(string enqIds,string asn)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("EnquiryAssign", cUserId))
                {
                    return Json(new { Success = false, Message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                if (enqIds.Count() == 0)
                {
                    return Json(new { Success = false, Message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                }

                var enqArrays = JsonConvert.DeserializeObject<List<string>>(enqIds);

                UserProfileModel UML = new UserProfileModel();
                UML = GetUserProfileModels(cUserId);

                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var id in enqArrays)
                    {
                        var enquiry = context.Enquiries.Single(d => d.EnqPId == id);
                        enquiry.EnqAssignTo = asn;
                        enquiry.EnqAssignBy = UML.Id;
                        enquiry.Status = "A";
                        context.SaveChanges();
                    }
                    transaction.Commit();
                }

                return Json(new { Success = true, Message =""}, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { Success = false, Message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult VenSource()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("VenSource", cUserId))
                {
                    VenSourceViewModel venSourceViewModel = new VenSourceViewModel()
                    {
                        UserModelList = GetUser(),
                        BrandModelList = GetBrands(),
                        UserProfileModels = GetUserProfileModels(cUserId)
                    };
                    venSourceViewModel = BindVenSourceViewModel(venSourceViewModel, "", "", "", "0");
                    return View("VenSource", venSourceViewModel);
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

    }
}

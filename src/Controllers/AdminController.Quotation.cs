using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.Entity;
using System.Web.Mvc;
using System.Data.OleDb;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Security.Cryptography;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region QUOTATION
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Quotation(QuotationViewModel model)
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("ClosedEnquiry", cUserId))
                {
                    QuotationViewModel quotationViewModel = new QuotationViewModel();
                    quotationViewModel.UserProfileModels = GetUserProfileModels(cUserId);
                    quotationViewModel.cUserId = cUserId;
                    quotationViewModel.localDateTime = localDateTime;

                    model.enqP = model.enqP == null ? new List<EnquiryP>() : model.enqP;

                    for (int i = 0; i < model.enqP.Count; i++)
                    {
                        if (model.enqP[i].EnqPId != 0)
                        {
                            EnquiryP enquiryP = context.EnquiriesP.Where(w => w.EnqPId == model.enqP[i].EnqPId).FirstOrDefault();

                            enquiryP.EnqADate = localDateTime;
                            enquiryP.EnqGDate = localDateTime;
                            enquiryP.PADate = localDateTime;
                            enquiryP.EnqGenerateBy = cUserId;
                            enquiryP.Status = "G";

                            enquiryP.SysModified = localDateTime;
                            enquiryP.SysModifier = cUserId;
                            context.Entry(enquiryP).State = System.Data.Entity.EntityState.Modified;
                            context.SaveChanges();
                        }
                    }


                    quotationViewModel = BindQuotationViewModel(quotationViewModel, "G", "G", "");
                    quotationViewModel.CustomerMasters = await GetCustomerMaster();
                    quotationViewModel.RoleName = GetUserRole();
                    ViewBag.ErrorMessage = "";
                    return View("Quotation", quotationViewModel);

                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
#endif

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult UpdateQuotation(string enq)
        {
            try
            {
                SetDefaultInfo();

                if (!GetPageAccess("Quotation", cUserId))
                {
                    return Json(new { Success = false, Message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }

                if (enq.Count() == 0)
                {
                    return Json(new { Success = false, Message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                }
                var qtNo = "";
                qtNo = GetQuotationNo();

                UserProfileModel userProfile = new UserProfileModel();
                userProfile = GetUserProfileModels(cUserId);

                List<Quotation> quotation=new List<Quotation>();

                List<QuotationModel> enqModel = JsonConvert.DeserializeObject<List<QuotationModel>>(enq);
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var quot in enqModel)
                    {
                        var enquiry = context.Enquiries.Where(d => d.EnqPId == quot.EnqPId).FirstOrDefault();
                        
                        enquiry.Status = "G";
                        enquiry.Discount = quot.Discount;
                        enquiry.EnqGenerateBy = userProfile.Id;
                        quotation.Add(new Quotation
                        {
                            QuotationNumber = qtNo,
                            EnqId = enquiry.EnqId,
                            EnqPId = quot.EnqPId,
                            Price = enquiry.Price,
                            GST = enquiry.GST,
                            Quantity = enquiry.Quantity,
                            VendorId = enquiry.VendorId,
                            VendorPrice = enquiry.VendorPrice,
                            IndLeadTime = quot.IndLeadTime,
                            CustomerBillingAddress = quot.CustomerBillingAddress,
                            IsShippingAddressSame = quot.IsShippingAddressSame,
                            BuyerShippingName = quot.BuyerShippingName,
                            BuyerBillingAddress = quot.BuyerBillingAddress,
                            BuyerShippingAddress = quot.BuyerShippingAddress,
                            BuyerShippingCity = quot.BuyerShippingCity,
                            BuyerShippingState = quot.BuyerShippingState,
                            BuyerShippingPincode = quot.BuyerShippingPincode,
                            BuyerShippingContact = quot.BuyerShippingContact,
                            BuyerShippingGST = quot.BuyerShippingGST,
                            BuyerShippingPAN = quot.BuyerShippingPAN,
                            PNFAmount = quot.PNFAmount,
                            FreightAmount = quot.FreightAmount,
                            TotalAmount = quot.TotalAmount,
                            CGSTAmount = quot.CGSTAmount,
                            SGSTAmount = quot.SGSTAmount,
                            IGSTAmount = quot.IGSTAmount,
                            TotalAmountGST = quot.TotalAmountGST,
                            NetAmount = quot.NetAmount,
                            FrieghtTerms = quot.FrieghtTerms,
                            InStock = quot.InStock,
                            LeadTime = quot.LeadTime,
                            ModeOfTransport = quot.ModeOfTransport,
                            PackFwdCharges = quot.PackFwdCharges,
                            PaymentTerms = quot.PaymentTerms,
                            EnqType = quot.EnqType,
                            Remarks = quot.Remarks,
                            LMRemarks = quot.LMRemarks,
                            Misc = quot.Misc,
                            Warranty = quot.Warranty,
                            ValidityOfQuot = quot.ValidityOfQuot,
                            TACondition = quot.TACondition,
                            EnqADate = localDateTime,
                            PADate = localDateTime,
                            EnqGDate = localDateTime,
                            Status = "G",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        });
                        context.SaveChanges();
                    }
                    context.Quotations.AddRange(quotation);
                    context.SaveChanges();
                    transaction.Commit();
                    

                }
            }
            catch (Exception ex)
            {
                return Json(new { Success = false, Message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { Success = true, Message = "" }, JsonRequestBehavior.AllowGet);
        }

        private string GetQuotationNo()
        {
            string pNo = "";
            DateTime invDate = DateTime.Now;
            var inv = context.Quotations.Where(d => d.SysCreated.Month == invDate.Month && d.SysCreated.Year == invDate.Year).OrderByDescending(d => d.SysCreated).FirstOrDefault();
            if (inv != null)
            {
                pNo = inv.QuotationNumber.Substring(inv.QuotationNumber.Length - 4);
                Int32 pNoInt = Convert.ToInt32(pNo) + 1;
                pNo = pNoInt.ToString() ?? "";
                pNo = pNo.PadLeft(4, '0');
            }
            else
            {
                pNo = "0001";
            }
            var year1 = invDate.ToString("yy");
            var month1 = invDate.ToString("MM");
            var qtNo = "QT-" + year1 + month1 + pNo;
            return qtNo;
        }
        #endregion
        public ActionResult QuotationApprove()
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("QuotationApprove", cUserId))
                {
                    QuotationApproveViewModel quotationApproveViewModel = new QuotationApproveViewModel();
                    quotationApproveViewModel = BindQuotationApproveViewModel(quotationApproveViewModel, "", "", "");
                    quotationApproveViewModel.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("QuotationApprove", quotationApproveViewModel);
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

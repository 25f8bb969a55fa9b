/*
 * Edits, deletes and opens the assignment screen for enquiries. Each public action first calls
 * SetDefaultInfo and checks page access for the current user before it touches data. EditEnquiry
 * finds the chosen enquiry row. It copies the customer, address, type and date fields onto every
 * row that shares its EnqId, changes the line fields on the chosen row only, and saves once.
 * DeleteEnquiry checks that rows exist for the id and hands the removal to EnquiryDelete. The
 * outcome reaches the list page through TempData.
 */
namespace Vendor_Zenrino.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using Vendor_Zenrino.Models;
    using Vendor_Zenrino.ViewModels;

    /// <summary>
    /// This class responsible for all subroutine works
    /// </summary>
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Edits the enquiry.
        /// </summary>
        /// <returns></returns>
        #region Edit Enquiry 

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> EditEnquiry(EnquiryViewModel model, string update, string reset)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Enquiries", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }

                // qId is read before the reset branch replaces the model, so a reset still reloads
                // the same enquiry at the end of the method.
                string qId = (model.EnquiryModels.Id ?? "").Trim();
                if (!string.IsNullOrEmpty(reset))
                {
                    ModelState.Clear();
                    model = new EnquiryViewModel();
                }
                else
                {
                    // These three keys are removed from ModelState before IsValid is read, so
                    // errors recorded on them do not block the save.
                    ModelState.Remove("EnquiryModels.EnqId");
                    ModelState.Remove("EnquiryModels.EnqPId");
                    ModelState.Remove("EnquiryModels.EnqFile");

                    if (ModelState.IsValid)
                    {
                        qId = (model.EnquiryModels.Id ?? "").Trim();
                        var enquiry = context.Enquiries.Where(d => d.Id == qId).FirstOrDefault();

                        // enquiry may be null here. The null-conditional keeps this line from
                        // throwing, and the null check below decides whether anything is saved.
                        string enqId = enquiry?.EnqId;
                        // currencyList holds every row with the same EnqId, the chosen one
                        // included. Example: an enquiry has three rows and the second is edited.
                        // The customer, addresses, type and both dates change on all three, while
                        // the fields set after the loop change only the second.
                        var currencyList = context.Enquiries.Where(d => d.EnqId == enqId).ToList();

                        if (enquiry != null)
                        {
                            foreach (var c in currencyList)
                            {
                                c.CustomerId = model.EnquiryModels.CustomerId;
                                c.CustomerBillAdd = model.EnquiryModels.CustomerBillAdd;
                                c.CustomerShipAdd = model.EnquiryModels.CustomerShipAdd;
                                c.EnqType = model.EnquiryModels.EnqType;
                                // ParseExact throws a FormatException when the posted text does
                                // not match dpDateFormat exactly. Nothing has been saved at that
                                // point, and the exception leaves through the catch block.
                                c.EnquiryDate = DateTime.ParseExact(model.EnquiryModels.EnquiryDate, dpDateFormat, provider);
                                c.EndDate = DateTime.ParseExact(model.EnquiryModels.EndDate, dpDateFormat, provider);
                            }

                            // From here the values apply only to the row picked by qId. Product,
                            // model and HSN codes are trimmed and upper-cased, and a null
                            // CstMtrlCode becomes an empty string through the concatenation.
                            enquiry.Type = model.EnquiryModels.Type;
                            enquiry.CstMtrlCode = (model.EnquiryModels.CstMtrlCode + "").Trim();
                            enquiry.SKUNo = model.EnquiryModels.SKUNo;
                            enquiry.ProductId = (model.EnquiryModels.ProductId ?? "").Trim().ToUpper();
                            enquiry.ModelNo = (model.EnquiryModels.ModelNo ?? "").Trim().ToUpper();
                            enquiry.PrdCtgryId = model.EnquiryModels.PrdCtgryId;
                            enquiry.HSNCode = (model.EnquiryModels.HSNCode ?? "").Trim().ToUpper();
                            enquiry.BrandId = model.EnquiryModels.BrandId;
                            enquiry.UnitId = model.EnquiryModels.UnitId;
                            enquiry.SpcRemark = model.EnquiryModels.SpcRemark;
                            enquiry.Quantity = model.EnquiryModels.Quantity;
                            enquiry.Price = model.EnquiryModels.Price;
                            enquiry.Notes = model.EnquiryModels.Notes;

                            // The modification stamp goes on the chosen row only; the sibling rows
                            // changed in the loop keep their earlier stamp.
                            enquiry.SysModified = localDateTime;
                            enquiry.SysModifier = cUserId;
                          
                            // One save writes the shared-field changes on all sibling rows
                            // together with the line changes on the chosen row.
                            await context.SaveChangesAsync();
                            ViewBag.SucMsg = "Enquiry has been updated successfully.";
                        }
                        else
                        {
                            ModelState.AddModelError("", "Bad Request");
                        }
                        model = new EnquiryViewModel();
                    }
                    else
                    {
                        // Messages from every property entry are added again under the empty key,
                        // so a model-level validation summary also lists them. The property
                        // entries keep their own copies.
                        List<string> errorList = ModelState.Values.SelectMany(v => v.Errors).Select(x => x.ErrorMessage).ToList();
                        foreach (string error in errorList)
                        {
                            ModelState.AddModelError("", error);
                        }
                    }
                }
                // Every path ends here: reset, success, not found and invalid input. The view
                // model is rebuilt from stored data for qId, so after a save the page shows what
                // the database now holds.
                model = PopEnquiryModels(qId);
                return View("EditEnquiry", model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Deletes the enquiry.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        #region Delete Enquiry
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteEnquiry(string id)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Enquiries", cUserId))
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
                // Only existence is checked. When no row has this id, the error text below is set
                // and nothing is removed.
                var item1 = context.Enquiries.Where(d => d.Id == id).ToList();
                if (item1.Count != 0)
                {
                    EnquiryDelete(id);
                    // TempData outlives the redirect below, so the Enquiries page can read the
                    // message on the next request.
                    TempData["SucMsg"] = "Deleted successfully.";
                }
                else
                {
                    TempData["ErrMsg"] = "You can't delete this record because this record is used with others.";
                }
                return RedirectToAction("Enquiries");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Enquiries the delete.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private void EnquiryDelete(string id)
        {
            try
            {
                // Rows are queried again by Id, and all matches are removed together in one save.
                var item = context.Enquiries.Where(d => d.Id == id).ToList();
                if (item.Count != 0)
                {
                    context.Enquiries.RemoveRange(item);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // The original message, action type, action name, controller name and method name
                // are joined with the "@~@" separator. The caught exception is kept as the inner
                // exception.
                var message = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(message, ex);
            }
        }
        #endregion

        /// <summary>
        /// Enquiries the assign.
        /// </summary>
        /// <returns></returns>
        #region Enquiry Assign

        public ActionResult EnquiryAssign()
        {
            try
            {
                SetDefaultInfo();
                bool isvalid = GetPageAccess("EnquiryAssign", cUserId);
                if (isvalid)
                {
                    EnquiryAssignViewModel model = new EnquiryAssignViewModel();
                    // The user list is set before binding, so BindEnquiryAssignViewModel receives
                    // a model that already carries it. The method's return value then replaces the
                    // local model.
                    model.UserModelList = GetUser();
                    model = BindEnquiryAssignViewModel(model, "", "", "");
                    // Profile data for the signed-in user is attached after binding, onto the
                    // model that binding returned.
                    model.UserProfileModels = GetUserProfileModels(cUserId);
                    return View("EnquiryAssign", model);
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
        #endregion
    }
}

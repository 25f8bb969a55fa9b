using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region "Core Methods"
        
        List<KeysValuesModel> GetBuyerAddress()
        {
            try
            {
                List<KeysValuesModel> lstbill = new List<KeysValuesModel>();

                // Distinct runs on the projected Key/Value pairs, and rows with an empty name are
                // left out; a null name is not excluded by this test.
                lstbill = (maincontext.tbl_consignor_master.Where(tbl => tbl.name != "").OrderBy(tbl => tbl.name).Select(tbl => new KeysValuesModel() { Key = tbl.id + "", Value = tbl.name + " - " + tbl.State })).Distinct().ToList();

                return lstbill;

            }
            catch (Exception ex)
            {
                // The rethrown message joins the error, action type, action, controller and method
                // names with "@~@" so they can be split apart later.
                string strDetails = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(strDetails, ex);
            }
        }
        #endregion


        public JsonResult GetCustomerByName(string cstid)
        {



            // ToList loads every customer into memory before filtering, so the match is
            // case-insensitive in .NET; a null cstid or customer name throws here.
            var lstCustomer = maincontext.tbl_customer_master.ToList().Where((cst =>
            {
                return cst.name.ToLower() == cstid.ToLower();
            })).
            Select((cst =>
            {
                // Distinct removes duplicates only when both Id and Name are equal, since
                // anonymous types compare by all members.
                return new { Id = cst.customer_id, Name = cst.name + " - " + cst.state };
            })).Distinct().ToList();

            return Json(lstCustomer, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetVendorPaymentTerms(string venid)
        {
            // Vendors are joined to their payment term by id and matched by company name ignoring
            // case; only active vendors count, and Distinct keeps each term once.
            var vendordetails = context.VendorInfos.Join(context.PaymentTerms, ven => ven.PaymentTerms, 
                pt => pt.Id, (ven, pt) => new { ven, pt }).Where(@t => @t.ven.CompanyName.ToLower() == venid.ToLower() && @t.ven.IsActive == true).Select(@t => new { PTerms = @t.pt.PymtTerm }).Distinct().ToList();
            return Json(vendordetails, JsonRequestBehavior.AllowGet);
        }
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> POGenerate(POGenerateViewModel model)
        {

            // Throws a NullReferenceException before the transaction opens if the session has no
            // "Id".
            String Userid = Session["Id"].ToString();
            // The financial year is taken once and stored on the order record at save time.
            string FY = getFinancialYear();
            
            ViewModels.POViewModel mdl = new ViewModels.POViewModel();
           
            Result_2Lakh findvend = new Result_2Lakh();
            string  geneType = "";
            bool committed = false;

            using (var contextTransaction = context.Database.BeginTransaction())
            {
                try
                {
                    // Orders of 200000 or less write no rows and send no mail; the model is only
                    // relabelled "System" and the action redirects. The limit is inclusive, so
                    // exactly 200000 takes this path.
                    if (model.TotalPOValue <= 200000)
                    {
                        model.SelectedPOType = "System";
                        geneType = "System";
                    }
                    else
                    {
                        // findvend reads the vendor's e-mail fields by company name without the
                        // IsActive filter used below; it stays null when no vendor matches.
                        findvend = context.VendorInfos.Where(ven => ven.CompanyName == model.SelectedVendor).
                        Select(ven => new Result_2Lakh() { Email1 = ven.Email, Email2 = ven.Email2, Email3 = ven.Email3, Email4 = ven.Email4 }).FirstOrDefault();


                        // FirstOrDefault gives null when no active vendor has this company name,
                        // and the record is still saved with a null VendorId.
                        String val = context.VendorInfos.Where(x => x.CompanyName == model.SelectedVendor && x.IsActive == true).Select(cls => cls.Id).FirstOrDefault();
                        mdl.VendorId = val;
                        if (model.SelectedPOType == "Manual")
                        {
                            mdl = new ViewModels.POViewModel();
                            String vendorid = context.VendorInfos.Where(x => x.CompanyName == model.SelectedVendor && x.IsActive == true).
                                                       Select(cls => cls.Id).FirstOrDefault();
                            String pfbank = context.ClientBanks.Where(x => x.IsActive == true).
                           Select(cls => cls.Id).FirstOrDefault();

                            List<String> gstType = context.VendorGSTs.Where(x => x.VendorId == vendorid && x.IsActive == true).
                                       Select(cls => cls.GstType).ToList();
                            mdl.VendorId = vendorid;
                            mdl.Consignee = model.SelectTCST;
                            mdl.OrderDate = Convert.ToDateTime(model.SelectedPODate);
                            mdl.Subtotal = Convert.ToDecimal(model.SelectedTotalValue);
                            mdl.TotalPOValue = Convert.ToDecimal(model.TotalPOValue);
                            mdl.BuyerAddress = model.SelectTCST;
                            mdl.VendorAddress = model.SelectedVendor;
                            mdl.TotalAdvAmt = Convert.ToDecimal(model.SelectedTotalValue);
                            mdl.PFBankName = pfbank;
                            if (model.IGSTP)
                            {
                                // gstType comes from the vendor's active GST rows in query order;
                                // an empty list throws here, and the SGST+CGST branch needs at
                                // least two rows or gstType[1] throws.
                                mdl.GSTType = gstType[0];
                            }
                            else if (model.SGSTP && model.CGSTP)
                            {
                                mdl.GSTType = gstType[1];
                            }
                            else
                                mdl.GSTType = gstType[0];
                            geneType = model.SelectedPOType;
                        }
                        else
                        {
                            String vendorid = context.VendorInfos.Where(x => x.CompanyName == model.SelectedVendor && x.IsActive == true).
                                  Select(cls => cls.Id).FirstOrDefault();
                            String pfbank = context.ClientBanks.Where(x => x.IsActive == true).
                           Select(cls => cls.Id).FirstOrDefault();
                            List<String> gstType = context.VendorGSTs.Where(x => x.VendorId == vendorid && x.IsActive == true).
                                       Select(cls => cls.GstType).ToList();
                            mdl.VendorId = vendorid;
                            mdl.Consignee = model.SelectTCST;
                            mdl.OrderDate = Convert.ToDateTime(model.SelectedPODate);
                            mdl.Subtotal = Convert.ToDecimal(model.SelectedTotalValue);
                            mdl.TotalPOValue = Convert.ToDecimal(model.TotalPOValue);
                            mdl.BuyerAddress = model.SelectTCST;
                            mdl.VendorAddress = model.SelectedVendor;
                            mdl.TotalAdvAmt = Convert.ToDecimal(model.SelectedTotalValue);
                            mdl.PFBankName = pfbank;
                            if (model.IGSTP)
                            {
                                mdl.GSTType = gstType[0];
                            }
                            else if (model.SGSTP && model.CGSTP)
                            {
                                mdl.GSTType = gstType[1];
                            }
                            else
                                mdl.GSTType = gstType[0];



                        }
                        // SelectedPOType is rewritten to "Manually" or "Automatically" only after
                        // geneType has captured the raw value, so POType and POGenType hold
                        // different wordings of the same choice.
                        if (model.SelectedPOType == "Manual")
                            model.SelectedPOType = "Manually";
                        else
                            model.SelectedPOType = "Automatically";
                        PO_GenerationFile poFile = new PO_GenerationFile();
                        poFile.IsSent = Isemail_Sent.Not_Sent;
                        // PONo starts empty and IsSent as Not_Sent, so the file record marks an
                        // order not yet numbered or mailed.
                        poFile.PONo = "";
                        poFile.VendorName = model.SelectedVendor;
                        poFile.TCST = model.SelectTCST;
                        poFile.TotalPOValue = Convert.ToDecimal(model.TotalPOValue);
                        poFile.POType = model.SelectedPOType;
                        poFile.POGenType = geneType;
                        poFile.DateofPO = DateTime.Now;
                        poFile.POPaymentTerms = model.SelectedPOPTERMS;

                        // The same session user id is stored as the file's creator and the order's
                        // OrderedBy.
                        poFile.CreatedBy = mdl.OrderedBy = Userid;
                        poFile.CreatedDate = DateTime.Now;
                        mdl.FY = FY;

                        context.POViewModels.Add(mdl);
                        context.PO_GenerationFile.Add(poFile);


                    }


                    await context.SaveChangesAsync();
                    contextTransaction.Commit();
                    committed = true;
                    if (model.TotalPOValue <= 200000)
                    {
                        return RedirectToAction("POGeneration");
                    }
                    else
                    {
                        // Mail goes out only after the commit, so a failed send never removes the
                        // saved order; mdl.Id is read here after SaveChangesAsync has run.
                        SendMail.SendMailfunc("PO_SENDTOMAIN", context.GeneralMailSettings.ToList(), mdl.VendorId, mdl.Id);
                        return RedirectToAction("POGeneration");
                    }
                    
                  
                    



                }
                catch (Exception ex)
                {

                    // A failure after the commit, such as the mail send, keeps the saved order and
                    // redirects to POGeneration; an earlier failure rolls back and is rethrown.
                    if (committed)
                        return RedirectToAction("POGeneration");
                    contextTransaction.Rollback();
                    string strDetails = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                    throw new Exception(strDetails, ex);
                }
            }
            return RedirectToAction("POGeneration");
        }
#endif



    }
}

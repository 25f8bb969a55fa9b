using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region POST

        //Post Quoted
#if OTHER_VERSION // another version of this action; see README
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Quoted(QuotedViewModel model)
        {
            try
            {
                var reqenqp = context.EnqRequests
                        .Where(d => d.Id == model.EnqReqId).FirstOrDefault();

                var vcompany = reqenqp.Vendor.CompanyName ?? "";
                var vcompanymail = reqenqp.Vendor.Email;

                var reqenqreqp = context.EnqRequests
                                        .Where(d => d.Id == model.EnqReqId)
                                        .FirstOrDefault();

                var buyerenqp = context.CustUsers
                                        .Where(d => d.CustomerId == reqenqp.CustomerId)
                                        .FirstOrDefault();

                var buyerenqammendp = context.CustUsers
                                        .Where(d => d.CustomerId == reqenqreqp.CustomerId)
                                        .FirstOrDefault();

                var listenquiryids = new List<string>();

                foreach (LineRow lr in model.LineRows)
                {
                    if (!String.IsNullOrEmpty(lr.EnqId))
                    {
                        var argenqp = context.Enquiries
                                        .Where(d => d.Id == lr.EnqId).FirstOrDefault();

                        argenqp.VendorPriceLC = Convert.ToDouble(lr.VenPrice);
                        argenqp.VendorDiscount = Convert.ToDouble(lr.VenDisc);

                        argenqp.QuotePrice = Convert.ToDouble(lr.QtPrice);
                        argenqp.QuoteDiscount = Convert.ToDouble(lr.QtDisc);
                        argenqp.QuotedDate = localDateTime;

                        argenqp.Status = "Q";

                        context.Enquiries.Attach(argenqp);
                        context.Entry(argenqp).State = EntityState.Modified;
                        context.SaveChanges();

                        listenquiryids.Add(argenqp.Id);

                    }
                }

                #region E-mail To Buyer

                var cvendor = GlobalData.p_CTM.Where(s => (s.cm_cd ?? "").ToUpper()
                                                        == (vcompany.Split('-')[0] ?? "").ToUpper())
                                                        .FirstOrDefault();

                var ctmb = new tbl_customer_master();

                if (cvendor != default(tbl_customer_master))
                {
                    var bl = cvendor.cm_bill_bp_code;

                    var cblto = GlobalData.p_CTM.Where(d => d.cm_bp_code == bl)
                                    .FirstOrDefault();

                    if (cblto != default(tbl_customer_master))
                        ctmb = cblto;
                    else
                        ctmb = cvendor;
                }

                var sbc = new StringBuilder();

                sbc.Append("<html>");

                sbc.Append("<head>");

                sbc.Append("<style>");

                sbc.Append("table, th, td {");

                sbc.Append("border: 1px solid black;");

                sbc.Append("border-collapse: collapse;");

                sbc.Append("}");

                sbc.Append("th, td {");

                sbc.Append("padding: 5px;");

                sbc.Append("}");

                sbc.Append("</style>");

                sbc.Append("</head>");

                sbc.Append("<body>");

                sbc.Append("<h4 style='color:darkseagreen;font-family:Open Sans, sans-serif;'>");

                sbc.Append("Kind Attn: " + buyerenqp.User.CustomerName + ",");

                sbc.Append("</h4>");

                sbc.Append("<h4 style='color:darkseagreen;font-family:Open Sans, sans-serif;'>");

                var vendorname = ctmb?.cm_name ?? "";

                var vendorcode = ctmb?.cm_cd ?? String.Empty;

                sbc.Append("RFx particulars from " + vendorname + "(" + vendorcode + ")");

                sbc.Append(", kindly open the below link and take appropriate action.");

                sbc.Append("</h4>");

                sbc.Append("<h5 style='color:darkseagreen;font-family:Open Sans, sans-serif;'>");

                string drhead = "";

                if (model.EnqReqId == "20d3b472-4657-4523-b4fb-8a53207b48e2"
                        || model.EnqReqId == "2ab8857b-7190-4f30-b31b-d919e9031116"
                        || model.EnqReqId == "7f9a94e9-5c1f-4cd1-90db-4b7bfa0a2e23"
                        || model.EnqReqId == "8ad6b60d-4eac-47f7-a43b-4ae4d7bc68f0"
                        || model.EnqReqId == "9b4820d1-be24-422d-b382-45c8f1f7e8f3"
                        || model.EnqReqId == "cbc986f4-12b8-4284-9cc2-fe7c09bec1f4"
                        || model.EnqReqId == "3393ca1a-55f1-4f7f-97e6-13859a7c79e5"
                        || model.EnqReqId == "5799f02d-7552-4fbe-9d85-f2f4d625cf52"
                        || model.EnqReqId == "9881b8b2-94df-4391-af25-9feec141b459"
                        || model.EnqReqId == "e46768f4-65fc-4b50-a47c-f5923b1fd775")
                {
                    drhead = "" + reqenqreqp.Vendor?.CompanyName
                                + " - " + reqenqreqp.Customer?.CompanyName
                                + "-QA : ID " + model.EnqReqId;

                    sbc.Append("</h5>");

                    sbc.Append("<h5 style='color:darkseagreen;font-family:Open Sans, sans-serif;'>");

                    sbc.Append("<a " + (" href='http://www.portal.example/Customer/Quotation/" + reqenqreqp.Id + "'> View Amendment </a>"));

                    sbc.Append("</h5>");
                }
                else
                {
                    drhead = "" + reqenqreqp.Vendor?.CompanyName
                                + " - " + reqenqreqp.Customer?.CompanyName
                                + "-RFQ : ID " + model.EnqReqId;

                    sbc.Append("<a " + (" href='http://www.portal.example/Customer/Quotation/" + reqenqreqp.Id + "'> View RFQ </a>"));

                    sbc.Append("</h5>");
                }

                sbc.Append("<br />");

                sbc.Append("<div>");

                sbc.Append("<table style='font-family:Open Sans, sans-serif;font-size:14px;'>");

                sbc.Append("<thead>");

                sbc.Append("<tr>");

                sbc.Append("<th colspan='2'>");

                sbc.Append(drhead);

                sbc.Append("</th>");

                sbc.Append("</tr>");

                sbc.Append("<tr>");

                sbc.Append("<th>");

                sbc.Append("Item Code");

                sbc.Append("</th>");

                sbc.Append("<th>");

                sbc.Append("Item Description");

                sbc.Append("</th>");

                sbc.Append("<th>");

                sbc.Append("Quantity");

                sbc.Append("</th>");

                sbc.Append("<th>");

                sbc.Append("UOM");

                sbc.Append("</th>");

                sbc.Append("</tr>");

                sbc.Append("</thead>");

                sbc.Append("<tbody>");

                foreach (var d in reqenqreqp.RfqItems)
                {
                    sbc.Append("<tr>");

                    sbc.Append("<td>");
                    sbc.Append(d.ItemCode);
                    sbc.Append("</td>");

                    sbc.Append("<td>");
                    sbc.Append(d.ItemName);
                    sbc.Append("</td>");

                    sbc.Append("<td>");
                    sbc.Append(d.DispatchQty);
                    sbc.Append("</td>");

                    sbc.Append("<td>");
                    sbc.Append(d.UnitMeasure);
                    sbc.Append("</td>");

                    sbc.Append("</tr>");
                }

                sbc.Append("</tbody>");

                sbc.Append("</table>");

                sbc.Append("</div>");

                sbc.Append("</body>");

                sbc.Append("</html>");

                var fromAddress = new MailAddress("no-reply@portal.example");

                var toAddresses = new MailAddress(model.MailTo);

                SmtpClient benqsmtp = new SmtpClient();

                var ben = buyerenqp.User.Email;

                var benc = buyerenqammendp.User.Email;

                var bensm = context.Users.Where(ds => ds.Id == buyerenqp.UserId).FirstOrDefault().ManagerEmail;

                var bensmc = context.Users.Where(ds => ds.Id == buyerenqammendp.UserId).FirstOrDefault().ManagerEmail;

                var benmails = new List<string>();

                benmails.Add(ben);

                benmails.Add(benc);

                benmails.Add(bensm);

                benmails.Add(bensmc);

                benmails.Add(vcompanymail);

                benmails.Add("purchase.desk@portal.example");

                string fromPassword = System.Configuration.ConfigurationManager.AppSettings["NoReplySmtpPassword"];

                var smtp = new SmtpClient
                {
                    Host = "smtpout.asia.secureserver.net",
                    Port = 465,
                    EnableSsl = false,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    UseDefaultCredentials = false,
                    Credentials = new NetworkCredential(fromAddress.Address, fromPassword)
                };

                var message = new MailMessage(fromAddress, toAddresses);

                foreach (string s in benmails.Where(a => !String.IsNullOrWhiteSpace(a)).Distinct())
                {
                    smtp.Send(new MailMessage(fromAddress.Address, s, (CultureInfo.CurrentCulture.TextInfo?.ToTitleCase(vendorname) ?? "")
                                + " " + reqenqreqp.Vendor.CompanyName
                                + " " + reqenqreqp.Customer.CompanyName + " " + drhead, sbc.ToString()) { IsBodyHtml = true });
                }

                #endregion

                return Json(new { Msg = "Quotation Saved." });
            }
            catch (Exception e)
            {
                return Json(new { Msg = e.Message });
            }
        }
#endif

        //Update Quoted
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult UpdateQuoted(string enqs)
        {
            try
            {
                SetDefaultInfo();
                if (!GetPageAccess("Quoted", cUserId))
                {
                    return Json(new { Status = false, Msg = "Access denied." }, JsonRequestBehavior.AllowGet);
                }

                if (enqs.Count() == 0)
                {
                    return Json(new
                    {
                        Status = false,
                        Msg = "Select atleast one enq collection."
                    }, JsonRequestBehavior.AllowGet);
                }

                var enqss = JsonConvert.DeserializeObject<List<EnquiryModel>>(enqs);

                var empEnq = new UserProfileModel();

                empEnq = GetUserProfileModels(cUserId);

                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var enqq in enqss)
                    {
                        var vsid = (enqq.VendorId.Split('-')[0] ?? "").Trim();

                        var vid = context.VendorInfos.Where(d => d.CompanyName == vsid).FirstOrDefault().Id ?? "";

                        var svenc = context.Enquiries.Where(d => d.EnqPId == enqq.EnqPId).Single();

                        svenc.VendorId = vid;
                        svenc.VendorPrice = enqq.VendorPrice;
                        svenc.VendorDiscount = enqq.VendorDiscount;
                        svenc.QuotePrice = enqq.QuotePrice;
                        svenc.QuoteDiscount = enqq.QuoteDiscount;
                        svenc.Margin = enqq.Margin;
                        svenc.EnqSourcedBy = empEnq.Id;
                        svenc.QuotedDate = localDateTime;
                        svenc.Status = "Q";

                        context.SaveChanges();
                    }

                    transaction.Commit();
                }

                return Json(new
                {
                    Status = true,
                    Msg = ""
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    Status = false,
                    Msg = ex.Message
                }, JsonRequestBehavior.AllowGet);
            }
        }

        #endregion

        #region Other

        //Customer - Payment Terms
        public JsonResult GetCustomerPaymentTerms(string cstid)
        {
            var lkp = maincontext.tbl_customer_master;

            var lc = lkp.Select(ven => new
            {
                PTerms = ""
            }).Distinct().ToList();

            return Json(lc, JsonRequestBehavior.AllowGet);
        }

        #endregion

        public ActionResult Quotation()
        {
            try
            {
                SetDefaultInfo();

                if (GetPageAccess("Quotation", cUserId))
                {
                    var viewmodel = new QuotationViewModel
                    {
                        BuyerBillingAddressList = GetBuyerAddress()
                    };

                    viewmodel = BindQuotationViewModel(viewmodel, "", "", "", "0");

                    return View("Quotation", viewmodel);
                }
                else
                {
                    return RedirectToAction("AccessDenied", "Admin");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

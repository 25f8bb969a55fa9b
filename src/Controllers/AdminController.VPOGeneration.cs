/*
 * Turns a JSON list of purchase-order lines into one vendor purchase order (VPO) and, when its
 * margin is low, mails it out for approval. UpdatePOGenerate checks page access, takes a new VPO
 * number and, inside one database transaction, marks each referenced PurOrd as generated and adds
 * a matching POGenerate row. After the commit it rebuilds the VPO from the saved rows, joins
 * customer, vendor and user names, and works out sale price, vendor price and margin. If the
 * overall margin is under 15 and the vendor total is above the configured LevelValue, it emails an
 * HTML table to each Level2 user. HtmlEncodeMailText escapes text before it goes into that mail.
 */
using Vendor_Zenrino.Extensions;
using System;
using System.Web.Mvc;
using Newtonsoft.Json;
using Vendor_Zenrino.Models;
using System.Data.Entity;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.Net.Mail;
using System.Net;
using System.Linq;
using iTextSharp.text.pdf;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using System.Drawing.Imaging;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Expects po to be a JSON array of POGenerateModel objects; every element goes under the
        /// same VPO number from GetVPONo. Answers with JSON carrying error and Message: error true
        /// means nothing was saved, error false means the VPO was committed, even if Message then
        /// holds a mail failure.
        /// </summary>
        public JsonResult UpdatePOGenerate(string po)
        {
            try
            {
                // Runs first because cUserId, used by the access check and as SysCreator and
                // SysModifier, is read after it.
                SetDefaultInfo();
                if (!GetPageAccess("POGenerate", cUserId))
                {
                    return Json(new { error = true, Message = "Access denied." }, JsonRequestBehavior.AllowGet);
                }
                // Count() here counts the characters of the raw string, so only an empty string is
                // refused; a null string throws and comes back through the outer catch, and "[]"
                // passes and commits a VPO with no lines.
                if (po.Count() == 0)
                {
                    return Json(new { error = true, Message = "Select atleast one po collection." }, JsonRequestBehavior.AllowGet);
                }
                //Update Startus of PO 
                string requestno = GetVPONo();
                UserProfileModel userModels = new UserProfileModel();
                // The profile supplies the Id stored as POGenerateBy and the name, designation,
                // phone and email in the mail signature.
                userModels = GetUserProfileModels(cUserId);
                // POGenerate rows are collected here and only added to the context after the loop,
                // so the saves inside the loop write just the PurOrd changes.
                List<POGenerate> pogenerates = new List<POGenerate>();
                var po_list = JsonConvert.DeserializeObject<List<POGenerateModel>>(po);
                // Uses the shared transaction field; if any step before Commit throws, disposing
                // it uncommitted rolls back every PurOrd update already saved.
                using (transaction = context.Database.BeginTransaction())
                {
                    foreach (var p in po_list)
                    {
                        // A POPId with no PurOrd leaves _po null, so the next line throws and the
                        // whole request is rolled back with error true.
                        var _po = context.PurOrds.Where(d => d.POPId == p.POPId).FirstOrDefault();
                        _po.Status = "G";
                        _po.POGenerateBy = userModels.Id;
                        // The vendor price from the client is written both to the PurOrd and to
                        // the new POGenerate row.
                        _po.VendorPrice = p.VendorPrice;
                        // Price, GST, Quantity, VendorId and the last-vendor fields come from the
                        // stored PurOrd, while prices, addresses, terms and totals come from the
                        // client model; all four dates get the same localDateTime.
                        POGenerate pogenerate = new POGenerate()
                        {
                            VPONumber = requestno,
                            POId = _po.POId,
                            POPId = p.POPId,
                            Price = _po.Price,
                            GST = _po.GST,
                            IndLeadTime = p.IndLeadTime,
                            Quantity = _po.Quantity,
                            VendorId = _po.VendorId,
                            VendorPrice = p.VendorPrice,
                            LastVendorId = _po.LastVendorId,
                            LastVendorPrice = _po.LastVendorPrice,
                            VendorBillingAddress = p.VendorBillingAddress,
                            IsShippingAddressSame = p.IsShippingAddressSame,
                            BuyerShippingName = p.BuyerShippingName,
                            BuyerBillingAddress = p.BuyerBillingAddress,
                            BuyerShippingAddress = p.BuyerShippingAddress,
                            BuyerShippingCity = p.BuyerShippingCity,
                            BuyerShippingState = p.BuyerShippingState,
                            BuyerShippingPincode = p.BuyerShippingPincode,
                            BuyerShippingContact = p.BuyerShippingContact,
                            BuyerShippingGST = p.BuyerShippingGST,
                            BuyerShippingPAN = p.BuyerShippingPAN,
                            PNFAmount = p.PNFAmount,
                            FreightAmount = p.FreightAmount,
                            TotalAmount = p.TotalAmount,
                            CGSTAmount = p.CGSTAmount,
                            SGSTAmount = p.SGSTAmount,
                            IGSTAmount = p.IGSTAmount,
                            TotalAmountGST = p.TotalAmountGST,
                            NetAmount = p.NetAmount,
                            FrieghtTerms = p.FrieghtTerms,
                            InStock = p.InStock,
                            LeadTime = p.LeadTime,
                            ModeOfTransport = p.ModeOfTransport,
                            PackFwdCharges = p.PackFwdCharges,
                            PaymentTerms = p.PaymentTerms,
                            POType = p.POType,
                            Remarks = p.Remarks,
                            LMRemarks = p.LMRemarks,
                            Misc = p.Misc,
                            Warranty = p.Warranty,
                            ValidityOfPO = p.ValidityOfPO,
                            TACondition = p.TACondition,
                            POADate = localDateTime,
                            PADate = localDateTime,
                            POGDate = localDateTime,
                            Status = "G",
                            SysCreated = localDateTime,
                            SysCreator = cUserId,
                            SysModified = localDateTime,
                            SysModifier = cUserId
                        };
                        pogenerates.Add(pogenerate);
                        // Saves this line's PurOrd status change inside the still-open
                        // transaction.
                        context.SaveChanges();
                    }
                    context.POGenerates.AddRange(pogenerates);
                    context.SaveChanges();
                    // The commit happens before approvers are looked up or mailed, so a lookup or
                    // mail failure leaves the order saved and is returned with a success response.
                    transaction.Commit();
                    try
                    {
                    // Only the first ApprovalLevels row is read; if there is none, the LevelValue
                    // check throws and ends in the inner catch with error false.
                    var tbl_approval_level = context.ApprovalLevels.Select(tbl => new { tbl.Level1, tbl.LevelValue, tbl.Level2 }).FirstOrDefault();
                    // Reads back just the rows of this VPO. Per row, sale price is the discounted
                    // price times quantity plus GST: Price 100, Discount 10, Quantity 2, GST 18
                    // gives 180 + 32.4 = 212.4; vendor price gets the same GST percent added.
                    var po_not_generated = (from tbl in context.POGenerates
                                            join ppo in context.PurOrds
                                            on tbl.POPId equals ppo.POPId
                                            where tbl.VPONumber == requestno
                                            select new
                                            {
                                                POId = tbl.POId,
                                                VPONumber = tbl.VPONumber,
                                                VendorId = tbl.VendorId,
                                                SelPrice = (tbl.Price - ppo.Discount) * tbl.Quantity + ((tbl.Price - ppo.Discount) * tbl.Quantity * tbl.GST) / 100,
                                                NetAmount = tbl.NetAmount,
                                                VendorPrice = tbl.VendorPrice + ((tbl.VendorPrice * tbl.GST) / 100),
                                                Status = tbl.Status
                                            }).ToList();

                    // Adds up the rows of each POId; NetAmount stays in the key because it is
                    // taken as one value per VPO, not summed.
                    var lst = po_not_generated.GroupBy(pr => new { pr.POId, pr.VPONumber, pr.NetAmount }).Select(g => new
                    {
                        POId = g.Key.POId,
                        VPONumber = g.Key.VPONumber,
                        SelPrice = g.Sum(d => d.SelPrice),
                        VendorPrice = g.Sum(d => d.VendorPrice),
                        NetAmount = g.Key.NetAmount,
                    }).ToList();

                    // Merges all POIds of the VPO into one comma-joined POId string with summed
                    // prices, so lst1 holds one entry per VPO and NetAmount pair.
                    var lst1 = lst.GroupBy(pr => new { pr.VPONumber, pr.NetAmount }).Select(g => new {
                        POId = String.Join(",", g.Select(d => d.POId)),
                        VPONumber = g.Key.VPONumber,
                        SelPrice = g.Sum(d => d.SelPrice),
                        VendorPrice = g.Sum(d => d.VendorPrice),
                        NetAmount = g.Key.NetAmount,
                    }).ToList();
                    // Each table is loaded whole with ToList and joined in memory, since customers
                    // come from maincontext, a different context. These are inner joins, so a row
                    // lacking a customer, vendor or any of the four user profiles drops out.
                    var final_list = (from tbl in context.POGenerates.ToList()
                                      join pg in lst1 on new { tbl.VPONumber, tbl.NetAmount } equals new { pg.VPONumber, pg.NetAmount }
                                      join ppo in context.PurOrds.ToList() on tbl.POPId equals ppo.POPId
                                      join cst in maincontext.tbl_customer_master.ToList() on ppo.CustomerId equals cst.customer_id
                                      join ven in context.VendorInfos.ToList() on tbl.VendorId equals ven.Id
                                      join poasn in context.UserProfiles.ToList() on ppo.POAssignTo equals poasn.Id
                                      join poasnby in context.UserProfiles.ToList() on ppo.POAssignBy equals poasnby.Id
                                      join posrcby in context.UserProfiles.ToList() on ppo.POSourcedBy equals posrcby.Id
                                      join pogenby in context.UserProfiles.ToList() on ppo.POGenerateBy equals pogenby.Id
                                      orderby tbl.POGDate descending
                                      group po by new
                                      {
                                          // Only the group keys are read afterwards, so the
                                          // grouped element does not matter; one group is one
                                          // distinct combination of these keys.
                                          ppo.PONumber,
                                          ppo.OrderDate,
                                          tbl.POGDate,
                                          cst.name,
                                          pg.POId,
                                          ven.CompanyName,
                                          tbl.VPONumber,
                                          pg.VendorPrice,
                                          pg.NetAmount,
                                          pg.SelPrice,
                                          POAssignTo = poasn.Name,
                                          POAssignBy = poasnby.Name,
                                          POSourcedBy = posrcby.Name,
                                          POGenerateBy = pogenby.Name,
                                          tbl.LMRemarks
                                      } into g
                                      select new
                                      {
                                          // The vendor price shown is NetAmount, not the summed
                                          // vendor price from lst1. Margin is the share of sale
                                          // price left after it: SelPrice 200 and NetAmount 170
                                          // give (30 × 100) / 200 = 15.
                                          PONumber = g.Key.PONumber,
                                          POGDate = g.Key.POGDate,
                                          OrderDate = g.Key.OrderDate,
                                          VPONumber = g.Key.VPONumber,
                                          POId = g.Key.POId,
                                          CustomerName = g.Key.name,
                                          VendorId = g.Key.CompanyName,
                                          VendorPrice = Math.Round(g.Key.NetAmount, 2),
                                          Price = Math.Round(g.Key.SelPrice, 2),
                                          Margin = Math.Round(((g.Key.SelPrice - g.Key.NetAmount) * 100) / g.Key.SelPrice, 2),
                                          POAssignTo = g.Key.POAssignTo,
                                          POAssignBy = g.Key.POAssignBy,
                                          POSourcedBy = g.Key.POSourcedBy,
                                          POGenerateBy = g.Key.POGenerateBy,
                                          LMRemarks = g.Key.LMRemarks
                                      }).Distinct().ToList();

                    // Collapses rows that differ only in PO number, order date or assigned user
                    // names, joining each of those with distinct comma-separated values; dates are
                    // formatted with dpDateFormat, so the mail shows text dates.
                    var pofinaldata = final_list.OrderByDescending(tbl => tbl.POGDate).GroupBy(tbl => new { tbl.POGDate, tbl.CustomerName, tbl.POId, tbl.VendorId, tbl.VPONumber, tbl.VendorPrice, tbl.Price, tbl.Margin, tbl.LMRemarks }).Select(g => new { PONumber = String.Join(",", g.Select(d => d.PONumber).Distinct()), POGDate = g.Key.POGDate.ToString(dpDateFormat), OrderDate = String.Join(",", g.Select(d => d.OrderDate.ToString(dpDateFormat)).Distinct()), VPONumber = g.Key.VPONumber, POId = g.Key.POId, CustomerName = g.Key.CustomerName, VendorId = g.Key.VendorId, VendorPrice = g.Key.VendorPrice, Price = g.Key.Price, Margin = g.Key.Margin, POAssignTo = String.Join(",", g.Select(d => d.POAssignTo).Distinct()), POAssignBy = String.Join(",", g.Select(d => d.POAssignBy).Distinct()), POSourcedBy = String.Join(",", g.Select(d => d.POSourcedBy).Distinct()), POGenerateBy = String.Join(",", g.Select(d => d.POGenerateBy).Distinct()), LMRemarks = g.Key.LMRemarks }).Distinct().ToList();
                    // The margin is taken over the totals of all rows, so two rows at 10 and 8
                    // give a value between 8 and 10, which counts as low.
                    var sum = pofinaldata.Count == 0 ? 0 : (pofinaldata.Sum(d => d.Price) - pofinaldata.Sum(d => d.VendorPrice)) * 100 / pofinaldata.Sum(d => d.Price);
                    // With no rows both sum and this total are 0, so mail is sent only when
                    // LevelValue is below zero.
                    var sumVendorPrice = pofinaldata.Sum(d=>d.VendorPrice);
                    // Mail goes out only when the overall margin is under 15 and the summed vendor
                    // price exceeds the configured LevelValue.
                    if (sum < 15 && sumVendorPrice > tbl_approval_level.LevelValue)
                    {
                        // Level2 holds comma-separated UserProfile Ids, one mail per Id.
                        var levels = tbl_approval_level.Level2.Split(',');
                        foreach (var level in levels){
                            // An Id that matches no profile throws here; mails already sent stay
                            // sent and the rest are skipped.
                            var le = context.UserProfiles.Where(d => d.Id == level).FirstOrDefault().Email;
                            // The table is rebuilt for each recipient, so every approver gets the
                            // same rows.
                            var str = "<table border=" + 1 + " cellpadding=" + 0 + " cellspacing=" + 0 + " width = " + 800 + "><tr bgcolor='#dddddd'><th width='5%'>SNo</th><th width='7%'>Gen. Date</th><th width='7%'>Order Date</th><th width='10%'>Customer</th><th width='8%'>PO Number</th><th width='8%'>PO Id</th><th width='8%'>VPO Number</th><th width='10%'>Vendor</th><th width='10%'>Vendor Price</th><th width='7%'>Sale Price</th><th width='7%'>Margin</th><th width='15%'>LM Remarks</th><th width='8%'>PO Sourced By</th><th width='8%'>PO Generate By</th></tr>";
                            // Serial number starts at 1 for each recipient's table.
                            int no = 1;
                            foreach (var vendordetail in pofinaldata)
                            {
                                // Text cells go through HtmlEncodeMailText; the three numeric
                                // columns are written as they format.
                                str = str + "<tr><td style='text-align:center'>" + no + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.POGDate) + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.OrderDate) + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.CustomerName) + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.PONumber) + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.POId) + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.VPONumber) + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.VendorId) + "</td><td style='text-align:center'>" + vendordetail.VendorPrice + "</td><td style='text-align:center'>" + vendordetail.Price + "</td><td style='text-align:center'>" + vendordetail.Margin + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.LMRemarks) + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.POSourcedBy) + "</td><td style='text-align:center'>" + HtmlEncodeMailText(vendordetail.POGenerateBy) + "</td></tr>";
                                no++;
                            }

                            str += "</table>";
                            // The using disposes the message once it has been sent or the send has
                            // thrown.
                            using (var msg = new MailMessage("Purchase Desk <purchase@procurement.example>", le))
                            {
                                // The VPO number in the subject matches the VPONumber column of
                                // the table.
                                msg.Subject = "VPO for Approval - " + requestno;
                                // The signature is the generating user's profile, each field
                                // HTML-encoded.
                                msg.Body = "<font face='Book Antiqua, serif' size='3px' color='#000000'>Dear Sir/Madam, <br /> We have a requirement as per the below-mentioned details and Specifications. Kindly share your best prices along with the availability for the same. </font> <br /> <br />" + str + "<br /><font face='Book Antiqua, serif' size='3px' color='#000000'>Looking forward to hear from you soon. Feel free to revert us for any further clarifications.</font> <br/><br/><br/><br/><br/>Best Regards,<br/><br/><br/><font color='#f7751f'>"+ HtmlEncodeMailText(userModels.Name) + "</font><br/><br/>"+ HtmlEncodeMailText(userModels.Designation) + "<br/><br/>"+ HtmlEncodeMailText(userModels.MobileNo1) + "<br/><br/><font color='#f7751f'>"+ HtmlEncodeMailText(userModels.Email) + "</font>";
                                msg.IsBodyHtml = true;
                                // EnableSsl stays on unless SmtpEnableSsl is exactly "false"; a
                                // missing setting keeps it on.
                                var smtp = new SmtpClient
                                {
                                    Host = System.Configuration.ConfigurationManager.AppSettings["SmtpHost"],
                                    EnableSsl = System.Configuration.ConfigurationManager.AppSettings["SmtpEnableSsl"] != "false"
                                };
                                // The login account is fixed here, with only its password taken
                                // from the SmtpPassword setting.
                                NetworkCredential NetworkCred = new NetworkCredential("purchase@procurement.example", System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                                smtp.Credentials = NetworkCred;
                                // The mail server and its port come from the SmtpHost / SmtpPort
                                // settings; with EnableSsl it starts TLS before authenticating.
                                smtp.Port = System.Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"]);
                                // A send failure lands in the inner catch; the VPO is already
                                // committed either way.
                                smtp.Send(msg);
                            }
                        }
                    }
                    }
                    catch (Exception mailEx)
                    {
                        // error is false because the VPO was saved; Message carries the exception
                        // text so the caller can show it.
                        return Json(new { error = false, Message = mailEx.Message }, JsonRequestBehavior.AllowGet);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures before the commit come back as the exception message, and nothing
                // was saved.
                return Json(new { error = true, Message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
            // Reached after a commit when mail was either not needed or sent to every Level2 user.
            return Json(new { error = false, Message = "" }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Turns any value into text and HTML-encodes it so characters such as &lt; or &amp; in
        /// names and remarks show as text in the mail table; null becomes an empty cell.
        /// </summary>
        private static string HtmlEncodeMailText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }
    }
}

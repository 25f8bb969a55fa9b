/*
 * Builds a quotation document for one quotation number, stores it under the site's Content folder
 * and sends the same bytes to the browser as a PDF download. DownloadQuotation reads the quotation
 * rows, takes customer billing and shipping addresses from maincontext and the buyer from the
 * consignor table, then collects line items by joining enquiry lines with brand, unit and assignee
 * lookups. Each line's price, discount and GST split are computed and written as formatted strings
 * into a QuotationTemplate.DataTemplate. The rounded net amount is spelled out by the recursive
 * Words helper, and QuotationTemplate.CreateSheet turns the filled template into the file bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity.Validation;
using System.Data.Entity;
using Vendor_Zenrino.Models;
using System.Web.Helpers;
using System.IO;
using System.Data;
using Vendor_Zenrino.Extensions;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {



        public ActionResult DownloadQuotation(string id)
        {
            try
            {
                SetDefaultInfo();
                // qt is used only at the end, when CreateSheet turns the filled DataTemplate into
                // the bytes that are saved and streamed.
                QuotationTemplate qt = new QuotationTemplate();

                // The quotation queries in this action share one filter, QuotationNumber equal to
                // id and Status not "G", so the header, totals and lines all come from the same
                // quotation rows.
                List<Models.Quotation> quotation = context.Quotations.Where(d => d.QuotationNumber == id && d.Status != "G").ToList();
                // If no row matches, FirstOrDefault returns null and this line throws a
                // NullReferenceException, which leaves the action through the catch block.
                string enqId = quotation.FirstOrDefault().EnqId;
                List<Models.Enquiry> purchaseOrder = context.Enquiries.Where(d => d.EnqId == enqId && d.Status == "AP").ToList();

                // EnqDate comes from the quotation's SysCreated, formatted with the dpDateFormat
                // field, and EnquiryId stays blank.
                QuotationTemplate.DataTemplate dt = new QuotationTemplate.DataTemplate
                {
                    QuotationNumber = quotation.FirstOrDefault().QuotationNumber,
                    EnquiryId = "",
                    EnqDate = quotation.FirstOrDefault().SysCreated.ToString(dpDateFormat)
                };

                // Whole tables are loaded with ToList and joined in memory on
                // CustomerBillingAddress against customer_id in the customer, billing and shipping
                // tables. A null customer_id becomes "", so it can only match an empty
                // CustomerBillingAddress. If a customer has several billing or shipping rows,
                // FirstOrDefault keeps the first pairing the joins produce.
                var info = (from vb in context.Quotations.ToList()
                            join cst in maincontext.tbl_customer_master.ToList()
                            on vb.CustomerBillingAddress equals cst.customer_id ?? ""
                            join bil in maincontext.tbl_customer_billing_address_master.ToList()
                            on vb.CustomerBillingAddress equals bil.customer_id ?? ""
                            join shp in maincontext.tbl_customer_shiping_address_master.ToList()
                            on vb.CustomerBillingAddress equals shp.customer_id ?? ""
                            where vb.QuotationNumber == id && vb.Status != "G"
                            select new
                            {
                                // BuyerBillingAddress is carried as text and later parsed as the
                                // id of a consignor row, so it must hold a whole number.
                                BuyerId = vb.BuyerBillingAddress,
                                Name = cst.name,
                                GST = "",
                                Add = bil.address,
                                City = bil.city,
                                State = bil.state,
                                Pincode = bil.pincode,
                                Contact = "",
                                Pan = bil.pan,

                                SBuyerId = vb.BuyerBillingAddress,
                                SName = cst.name,
                                SGST = "",
                                SAdd = shp.address,
                                SCity = shp.city,
                                SState = shp.state,
                                SPincode = shp.pincode,
                                SContact = "",
                                SPan = ""
                            }).FirstOrDefault();



                // The customer name and billing address fill the Vendor block; VCode is blank, and
                // GSTIN and Contact receive the empty strings set in the projection. When the
                // joins find no customer, info is null and this block throws.
                dt.Vendor = new QuotationTemplate.InvoiceHeader
                {
                    VCode = "",
                    Name = info.Name,
                    Address = info.Add,
                    City = info.City,
                    State = info.State,
                    Pin = info.Pincode,
                    Contact = info.Contact,
                    GSTIN = info.GST,
                    PAN = info.Pan
                };

                // int.Parse throws a FormatException when BuyerBillingAddress is not numeric, and
                // the action stops here.
                int buyerId = int.Parse(info.BuyerId);
                // This lookup runs in the database through maincontext. The consignor row fills
                // the Buyer block, and its name is reused in the saved file name.
                var buyerData = (from vb in maincontext.tbl_consignor_master
                                 where vb.id == buyerId
                                 select new
                                 {
                                     Name = vb.name,
                                     Add = vb.Address,
                                     City = vb.City,
                                     State = vb.State,
                                     Pincode = vb.pincode,
                                     Contact = vb.telno,
                                     GST = vb.gst,
                                     Pan = vb.pan
                                 }).FirstOrDefault();

                dt.Buyer = new QuotationTemplate.InvoiceHeader
                {
                    Name = buyerData.Name,
                    Address = buyerData.Add,
                    City = buyerData.City,
                    State = buyerData.State,
                    Pin = buyerData.Pincode,
                    Contact = buyerData.Contact,
                    GSTIN = buyerData.GST,
                    PAN = buyerData.Pan
                };

                if (quotation.FirstOrDefault().IsShippingAddressSame == "1")
                {
                    dt.Shipper = new QuotationTemplate.InvoiceHeader
                    {
                        Name = info.SName,
                        Address = info.SAdd,
                        City = info.SCity,
                        State = info.SState,
                        Pin = info.SPincode,
                        Contact = info.SContact,
                        GSTIN = info.SGST,
                        PAN = info.SPan,
                    };
                }
                else
                {
                    dt.Shipper = new QuotationTemplate.InvoiceHeader
                    {
                        Name = info.SName,
                        Address = info.SAdd,
                        City = info.SCity,
                        State = info.SState,
                        Pin = info.SPincode,
                        Contact = info.SContact,
                        GSTIN = info.SGST,
                        PAN = info.SPan,
                    };
                }

                // This Where is applied to the database query before the projection. main holds
                // the quotation-level totals and terms taken from the first matching row.
                var main = (from gen in context.Quotations.Where(gen => gen.QuotationNumber == id && gen.Status != "G")
                            select new
                            {
                                AmountInWords = string.Empty,
                                Remarks = gen.Remarks,
                                PNFAmount = gen.PNFAmount,
                                FreightAmount = gen.FreightAmount,
                                AmountBeforeTax = gen.TotalAmount,
                                AddCgst = gen.CGSTAmount,
                                AddSgst = gen.SGSTAmount,
                                AddIgst = gen.IGSTAmount,
                                AmountGST = gen.TotalAmountGST,
                                AmountAfterTax = gen.NetAmount,
                                Packaging = gen.PackFwdCharges,
                                Freight = gen.FrieghtTerms,
                                ModeOfTransport = gen.ModeOfTransport,
                                Warranty = gen.Warranty,
                                LeadTime = gen.LeadTime,
                                InStock = gen.InStock,
                                PaymentTerms = gen.PaymentTerms,
                                ValidityOfQuot = gen.ValidityOfQuot,
                                TACondition = gen.TACondition
                            }).FirstOrDefault();

                // Each quotation row is paired with every enquiry line that shares its EnqPId,
                // giving one item per enquiry line. The inner joins drop any line whose category,
                // brand, unit or assignee is not found, and the category join acts only as that
                // filter.
                var enqList = (from gen in context.Quotations.ToList()
                               join po in context.Enquiries.ToList()
                            on gen.EnqPId equals po.EnqPId
                               join prdctg in context.ProductCategorys.ToList()
                               on po.PrdCtgryId equals prdctg.Id
                               join brnd in context.ProductBrands.ToList()
                               on po.BrandId equals brnd.Id
                               join unt in context.Uoms.ToList()
                               on po.UnitId equals unt.Id
                               join asn in context.UserProfiles.ToList()
                               on po.EnqAssignTo equals asn.Id
                               where gen.QuotationNumber == id && gen.Status != "G"
                               select new
                               {
                                   // The price columns depend on ListPrice. When it is 0, the line
                                   // uses QuotePrice with Discount; otherwise it uses ListPrice
                                   // with QuoteDiscount, and ListPrice, UnitPrice and Amount all
                                   // follow the same choice. Example: ListPrice 0, QuotePrice
                                   // 1000, Discount 10 and Quantity 3 give UnitPrice 1000 −
                                   // 1000×10/100 = 900 and Amount 2700.
                                   AssignTo = asn.Name,
                                   Product = po.ProductId,
                                   IndLeadTime = gen.IndLeadTime,
                                   ModelNo = po.ModelNo,
                                   CstMtrlCode = po.CstMtrlCode,
                                   Brand = brnd.Name,
                                   Unit = unt.UOM,
                                   HSNCode = po.HSNCode,
                                   SpcRemark = po.SpcRemark,
                                   Quantity = po.Quantity,
                                   VendorPrice = po.VendorPrice,
                                   VendorDiscount = po.VendorDiscount,
                                   Discount = po.ListPrice == 0 ? po.Discount : po.QuoteDiscount,
                                   QuoteDiscount = po.QuoteDiscount,
                                   GST = po.GST,
                                   ListPrice = po.ListPrice == 0 ? po.QuotePrice : po.ListPrice,
                                   UnitPrice = po.ListPrice == 0 ?
                                po.QuotePrice - (po.QuotePrice * po.Discount) / 100
                                : po.ListPrice - (po.ListPrice * po.QuoteDiscount) / 100,
                                   Amount = po.ListPrice == 0 ?
                                (po.QuotePrice - (po.QuotePrice * po.Discount) / 100) * po.Quantity
                                : (po.ListPrice - (po.ListPrice * po.QuoteDiscount) / 100) * po.Quantity
                               }).ToList();

                // counter numbers the items from 1 in the order enqList returns them, and that
                // number fills the SNo column.
                int counter = 1;
                dt.Items = new List<QuotationTemplate.Item>();
                foreach (var item in enqList)
                {
                    QuotationTemplate.Item itm = new QuotationTemplate.Item();
                    itm.SNo = counter.ToString();
                    itm.CstMatCode = item.CstMtrlCode;
                    itm.ProductDesc = item.Product;
                    itm.Make = item.Brand;
                    itm.MNo = item.ModelNo;
                    itm.Spc = item.SpcRemark;
                    itm.UOM = item.Unit;
                    itm.HSN = item.HSNCode;
                    itm.Qty = (item.Quantity.ToString()) ?? "";
                    itm.IndLeadTime = item.IndLeadTime;
                    // A nonzero IGST total on the quotation puts each line's whole GST rate under
                    // IGST and shows CGST and SGST as zero. Otherwise the rate is split evenly
                    // between CGST and SGST. Example: Amount 2700 at GST 18 gives IGST 486.00 in
                    // the first case, or CGST and SGST of 243.00 each in the second.
                    if (main.AddIgst != 0)
                    {
                        itm.CGST = new QuotationTemplate.GST { Percentage = "0", Value = "0" };
                        itm.SGST = new QuotationTemplate.GST { Percentage = "0", Value = "0" };
                        itm.IGST = new QuotationTemplate.GST { Percentage = item.GST + "%", Value = ((item.Amount * item.GST) / 100).ToString("n2") };

                    }
                    else
                    {
                        itm.CGST = new QuotationTemplate.GST { Percentage = (item.GST / 2) + "%", Value = ((item.Amount * (item.GST / 2)) / 100).ToString("n2") };
                        itm.SGST = new QuotationTemplate.GST { Percentage = (item.GST / 2) + "%", Value = ((item.Amount * (item.GST / 2)) / 100).ToString("n2") };
                        itm.IGST = new QuotationTemplate.GST { Percentage = "0", Value = "0" };
                    }
                    // The numeric columns use the "n2" format, which gives two decimals with the
                    // current culture's group separators, so 2700 becomes "2,700.00" where commas
                    // group digits.
                    itm.Discount = item.Discount.ToString("n2") + " %";
                    itm.ListPrice = item.ListPrice.ToString("n2");
                    itm.UnitPrice = item.UnitPrice.ToString("n2");
                    itm.Amount = item.Amount.ToString("n2");
                    double total = item.Amount + Convert.ToDouble(itm.CGST.Value) + Convert.ToDouble(itm.SGST.Value) + Convert.ToDouble(itm.IGST.Value);
                    itm.Total = total.ToString("n2");
                    dt.Items.Add(itm);
                    counter++;
                }
                // Math.Round rounds a midpoint to the nearest even number, so 3186.5 becomes 3186
                // and 3187.5 becomes 3188. This whole figure feeds both the amount in words and
                // TotalAmountAfterTax.
                var dcm = Convert.ToDouble(Math.Round(main.AmountAfterTax));
                string numInWord = dcm.ToString() ?? "";
                // The rounded value goes through its string form into an int for Words, so it must
                // fit the int range.
                int num = Convert.ToInt32(numInWord);
                // For 3186, Words gives "Three Thousand One Hundred and Eighty Six", and the
                // literals wrap it as "Indian Rupees … Only" with two spaces before Only.
                string numberInWords = "Indian Rupees " + Words(num) + "  Only";
                dt.BankDetails = "";
                dt.AmountInWords = numberInWords;
                dt.PNFAmount = main.PNFAmount.ToString("n2");
                dt.FreightAmount = main.FreightAmount.ToString("n2");
                dt.TotalAmountBeforeTax = main.AmountBeforeTax.ToString("n2");
                dt.AddCGST = main.AddCgst.ToString("n2");
                dt.AddSGST = main.AddSgst.ToString("n2");
                dt.AddIGST = main.AddIgst.ToString("n2");
                dt.TaxAmountGST = main.AmountGST.ToString("n2");
                // TotalAmountAfterTax shows the rounded figure, so a net amount of 3186.4 prints
                // as "3,186.00", while the other totals keep their decimals.
                dt.TotalAmountAfterTax = dcm.ToString("n2");
                dt.IncoTerms = main.TACondition;
                dt.PackagingCharges = main.Packaging;
                dt.Freight = main.Freight;
                dt.ModeOfTransport = main.ModeOfTransport;
                dt.Warranty = main.Warranty;
                dt.LeadTime = main.LeadTime;
                dt.InStock = main.InStock;
                dt.PaymentTerms = main.PaymentTerms;
                dt.ValidityOfQuot = main.ValidityOfQuot;
                dt.Remarks = main.Remarks;
                // The assignee name comes from the first item. When enqList is empty,
                // FirstOrDefault returns null and this line throws.
                dt.EnqAssignTo = enqList.FirstOrDefault().AssignTo;

                // The same byte array is written to disk below and then streamed to the client.
                byte[] result = qt.CreateSheet(dt);
                string folderPath = "Quotations";
                // The file name joins the buyer's name with the current time on a 12-hour clock
                // plus the AM/PM designator. Two downloads for the same buyer within one second
                // get the same name, and WriteAllBytes then replaces the earlier file.
                string fileName = buyerData.Name + "-" + DateTime.Now.ToString("dd.MM.yy-hh.mm.ss.tt") + ".pdf";
                // Files are grouped by year and then by month under ~/Content/Quotations, and the
                // month number has no leading zero, so month three is the folder "3".
                string FilePaths = Server.MapPath("~/Content/" + folderPath + "/" + DateTime.Now.Year.ToString() + "/" + DateTime.Now.Month.ToString());
                // CreateDirectory also creates any missing parent folders, so the year folder need
                // not exist beforehand.
                if (!Directory.Exists(FilePaths))
                {
                    Directory.CreateDirectory(FilePaths);
                }

                string file = FilePaths + "/" + fileName;
                System.IO.File.WriteAllBytes(file, result);
                Response.ContentType = "application/pdf";
                // The attachment disposition makes the browser save the PDF under the same name as
                // the stored copy.
                Response.AppendHeader("Content-Disposition", "attachment; filename=\"" + fileName + "\"");
                Response.BinaryWrite(result);
                // The PDF bytes are the whole answer; nothing is rendered after them.
                return new EmptyResult();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The amount in words in the Indian numbering system (crore, lakh, thousand, hundred),
        /// e.g. 1250075 gives "Twelve Lakh Fifty Thousand and Seventy Five".
        /// </summary>
        private string Words(int number)
        {
            try
            {
                // Recursive calls below pass only nonzero quotients, so "Zero" is returned only
                // when the top-level amount is 0 and never appears inside a longer amount.
                if (number == 0)
                    return "Zero";
                // Math.Abs(int.MinValue) throws an OverflowException, which the catch below wraps.
                if (number < 0)
                    return "Minus " + Words(Math.Abs(number));

                string words = "";
                // Place values are taken largest first: the quotient is spelled by a recursive
                // call and the remainder carries on. The crore quotient can exceed 99, so
                // int.MaxValue begins "Two Hundred and Fourteen Crore".
                if ((number / 10000000) > 0)
                {
                    words += Words(number / 10000000) + " Crore ";
                    number %= 10000000;
                }
                if ((number / 100000) > 0)
                {
                    words += Words(number / 100000) + " Lakh ";
                    number %= 100000;
                }
                if ((number / 1000) > 0)
                {
                    words += Words(number / 1000) + " Thousand ";
                    number %= 1000;
                }
                if ((number / 100) > 0)
                {
                    words += Words(number / 100) + " Hundred ";
                    number %= 100;
                }
                if (number > 0)
                {
                    // "and" is added only when a higher place was already written, so 305 gives
                    // "Three Hundred and Five" while 5 alone gives "Five".
                    if (words != "")
                        words += "and ";

                    var unitsMap = new[] { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
                    var tensMap = new[] { "Zero", "Ten", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

                    // Below 20 the number indexes unitsMap directly. Otherwise the tens digit
                    // picks from tensMap and a nonzero units digit is appended, so 86 gives
                    // "Eighty Six" and 40 gives "Forty".
                    if (number < 20)
                        words += unitsMap[number];
                    else
                    {
                        words += tensMap[number / 10];
                        if ((number % 10) > 0)
                            words += " " + unitsMap[number % 10];
                    }
                }
                // Trim removes the trailing space a place name leaves when nothing follows it, so
                // 100 gives "One Hundred".
                return words.Trim();
            }
            catch (Exception ex)
            {
                // The message joins the original message, the actionType, actionName and
                // controllerName fields and the method name with "@~@", and the original exception
                // is kept as the inner one. Every recursive level has this catch, so an error in a
                // nested call is wrapped once for each level it passes through.
                string msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }
    }
}

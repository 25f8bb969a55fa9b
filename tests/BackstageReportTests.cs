/*
 * End-to-end tests of the admin backstage and report screens, driven over HTTP through Site and
 * the QuotFlow helpers. PurchaseOrder builds a customer PO line with the same posts the PO screens
 * make: insert, assign, source and, optionally, generate onto a VPO. Each test then moves lines
 * back a stage or reads a report, and checks the rendered table cells. Rows are found by their
 * data-popid or data-enqpid attribute, and dates are chosen so a report filter includes or
 * excludes the lines a test made.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Vendor_Zenrino.Tests
{
    public class BackstageReportTests
    {
        /// <summary>A customer PO of one line on the given day, assigned, sourced from the test vendor and
        /// (when generate) put on a VPO as the PO screens do; returns PO number and line id.</summary>
        private static async Task<(string PONumber, string POPId)> PurchaseOrder(Site s, DateTime day, double qty, double price, double vendorTotal, bool generate)
        {
            // A fresh PO number per call keeps the searches below matching only this call's line.
            var poNumber = "CPO" + Site.Uid();
            var who = await QuotFlow.AdminProfileId(s);
            var ven = await QuotFlow.Vendor(s);
            var json = JsonSerializer.Serialize(new[] { new {
                POType = "STANDARD", OrderDate = QuotFlow.D(day), ExpDlvDate = QuotFlow.D(day.AddDays(10)), PONumber = poNumber, CustomerId = QuotFlow.CustomerId,
                CustomerBillAdd = QuotFlow.CustomerId, CustomerShipAdd = QuotFlow.CustomerId, POSentBy = who, PrdCtgryId = QuotFlow.Category, BrandId = QuotFlow.Brand,
                UnitId = QuotFlow.Unit, ProductId = "P" + poNumber, ModelNo = "M1", HSNCode = "8481", SpcRemark = "", Quantity = qty, Price = price, GST = "18",
                Discount = 0, CstMtrlCode = "CM1", Notes = "" } });
            string popid = null;
            // Up to three attempts: each posts the insert, then scans the POReport search for the
            // PO number for a data-popid. The loop ends once one is found, and the assert below
            // fails the test if none is found after the third.
            for (int attempt = 0; attempt < 3 && popid == null; attempt++)
            {
                // The gate is held only around the insert post and released in finally even when
                // the post throws. It is not held during the search that follows.
                await QuotFlow.Gate.WaitAsync();
                try { await s.PostForm("Admin/InsertPurchaseOrder", QuotFlow.F("po", json)); }
                finally { QuotFlow.Gate.Release(); }
                var m = Regex.Match(await QuotFlow.SearchPage(s, "POReport", poNumber), "data-popid=\"([^\"]*)\"");
                popid = m.Success ? m.Groups[1].Value : null;
            }
            Assert.NotNull(popid);
            // Assignment takes a JSON array of line ids and the admin's profile id as assignee;
            // its reply reports success in msg.
            var asn = await QuotFlow.PostJson(s, "Admin/AssignPurchaseOrder", QuotFlow.F("poIds", JsonSerializer.Serialize(new[] { popid }), "asn", who));
            Assert.True(asn.GetProperty("msg").GetBoolean(), asn.ToString());
            var src = await QuotFlow.PostJson(s, "Admin/UpdatePurchaseOrderSourced", QuotFlow.F("pos", JsonSerializer.Serialize(new[] { new {
                // VendorPrice here is per unit: a vendorTotal of 800 over qty 2 gives 400, while
                // the generate post below sends the whole 800.
                POPId = popid, VendorId = ven, OrderedQuantity = qty, VendorPrice = vendorTotal / qty, EnqId = "", GST = "18", ListPrice = 0, VendorDiscount = 0 } })));
            Assert.True(src.GetProperty("success").GetBoolean(), src.ToString());
            if (generate)
            {
                // The buyer billing address is the option value listed for the named consignor on
                // the Quotation page.
                var consignor = QuotFlow.OptionValue((await s.GetPage("Admin/Quotation")).Body, "Zenrino Procurement - Uttar Pradesh");
                // GST is 18 % of the vendor total, split evenly between CGST and SGST with no
                // IGST: for 800 that is 144, so 72 each and a net of 944.
                var tax = vendorTotal * 18 / 100;
                await QuotFlow.Gate.WaitAsync();
                try
                {
                    await s.PostForm("Admin/UpdatePOGenerate", QuotFlow.F("po", JsonSerializer.Serialize(new[] { new {
                        POPId = popid, VendorPrice = vendorTotal, IndLeadTime = "1 week", VendorBillingAddress = "", BuyerBillingAddress = consignor, IsShippingAddressSame = "1",
                        PNFAmount = 0, FreightAmount = 0, TotalAmount = vendorTotal, CGSTAmount = tax / 2, SGSTAmount = tax / 2, IGSTAmount = 0, TotalAmountGST = tax,
                        NetAmount = vendorTotal + tax, POType = "STANDARD", PaymentTerms = "30 Days" } })));
                }
                finally { QuotFlow.Gate.Release(); }
                // Once generated, the line's backstage row reads POApproval. With generate false
                // the line stays at Generate, as the POReport test checks.
                var row = QuotFlow.Row(await QuotFlow.SearchPage(s, "POBackstage", poNumber), "data-popid", popid);
                Assert.Contains("<td>POApproval</td>", row);
            }
            return (poNumber, popid);
        }

        [Fact]
        public async Task POBackstage_GeneratedLine_BackToSourced_ItsVpoRowsGone()
        {
            using var s = Site.Admin();
            var (po, popid) = await PurchaseOrder(s, QuotFlow.IstNow, 2, 500, 800, true);
            var before = QuotFlow.Row(await QuotFlow.SearchPage(s, "POBackstage", po), "data-popid", popid);
            // The VPO number is read off the row before the move, so its absence can be checked
            // afterwards.
            var vpo = Regex.Match(before, "<td>(VPO[^<]*)</td>").Groups[1].Value;
            Assert.NotEqual("", vpo);

            // sts G sends the selected lines back to the Generate stage; this endpoint reports its
            // outcome in Status.
            var r = await QuotFlow.PostJson(s, "Admin/UpdatePOBackstage", QuotFlow.F("poIds", JsonSerializer.Serialize(new[] { popid }), "sts", "G"));
            Assert.True(r.GetProperty("Status").GetBoolean(), r.ToString());

            var after = QuotFlow.Row(await QuotFlow.SearchPage(s, "POBackstage", po), "data-popid", popid);
            Assert.Contains("<td>Generate</td>", after);
            Assert.DoesNotContain(vpo, after);

            // Error paths: nothing selected, and a line that does not exist.
            var none = await QuotFlow.PostJson(s, "Admin/UpdatePOBackstage", QuotFlow.F("poIds", "", "sts", "G"));
            Assert.False(none.GetProperty("Status").GetBoolean());
            var unknown = await QuotFlow.PostJson(s, "Admin/UpdatePOBackstage", QuotFlow.F("poIds", JsonSerializer.Serialize(new[] { "NO-SUCH/1" }), "sts", "G"));
            Assert.False(unknown.GetProperty("Status").GetBoolean());
        }

        [Fact]
        public async Task QuotationBackstage_QuotedAndGeneratedLines_BackOneStage()
        {
            using var s = Site.Admin();
            var p = "QB" + Site.Uid();
            // Two one-unit lines on one enquiry, suffixed Q and G for the stage each will be sent
            // back from. Both are sourced and quoted, but only the second is generated into
            // quotation qt.
            var ids = await QuotFlow.Enquiry(s, QuotFlow.OwnDay(), "RFQ", (p + "Q", 1, 100), (p + "G", 1, 100));
            var enqId = QuotFlow.EnqId(ids[0]);
            await QuotFlow.Sourced(s, ids, 1, 80, 80);
            await QuotFlow.Quote(s, ids, 80, 100);
            var qt = await QuotFlow.Generate(s, enqId, new List<string> { ids[1] }, 100, 18, 0, 0);

            var list = await QuotFlow.SearchPage(s, "QuotationBackstage", enqId);
            // Before the move the first line sits at stage Q (Quotation) and the second at G (Quot
            // Approve).
            Assert.Contains("<td>Q</td><td>Quotation</td>", QuotFlow.Row(list, "data-enqpid", ids[0]));
            Assert.Contains("<td>G</td><td>Quot Approve</td>", QuotFlow.Row(list, "data-enqpid", ids[1]));

            // Each move steps a line back one stage: Q to S (Quoted) and G to Q (Quotation).
            // Unlike the PO endpoint, this one answers with success.
            var q = await QuotFlow.PostJson(s, "Admin/UpdateQuotationBackstage", QuotFlow.F("enqIds", JsonSerializer.Serialize(new[] { ids[0] }), "sts", "Q"));
            Assert.True(q.GetProperty("success").GetBoolean(), q.ToString());
            var g = await QuotFlow.PostJson(s, "Admin/UpdateQuotationBackstage", QuotFlow.F("enqIds", JsonSerializer.Serialize(new[] { ids[1] }), "sts", "G"));
            Assert.True(g.GetProperty("success").GetBoolean(), g.ToString());

            list = await QuotFlow.SearchPage(s, "QuotationBackstage", enqId);
            Assert.Contains("<td>S</td><td>Quoted</td>", QuotFlow.Row(list, "data-enqpid", ids[0]));
            Assert.Contains("<td>Q</td><td>Quotation</td>", QuotFlow.Row(list, "data-enqpid", ids[1]));
            // The first line is listed again among quoted lines, and quotation qt no longer awaits
            // approval.
            Assert.NotNull(QuotFlow.Row(await QuotFlow.SearchPage(s, "Quoted", enqId), "data-enqpid", ids[0]));
            Assert.Null(QuotFlow.Row(await QuotFlow.SearchPage(s, "QuotationApprove", enqId), "data-quotno", qt));

            var unknown = await QuotFlow.PostJson(s, "Admin/UpdateQuotationBackstage", QuotFlow.F("enqIds", JsonSerializer.Serialize(new[] { "NO-SUCH/1" }), "sts", "Q"));
            Assert.False(unknown.GetProperty("success").GetBoolean());
        }

        [Fact]
        public async Task POMargin_InvoicedLine_ListedForItsDates_WithMarginFromSaleAndVendorValues()
        {
            using var s = Site.Admin();
            // Sold 4 at 250; bought 4 for 800 in all (200 each); 3 invoiced: (750 - 600) × 100 / 750 = 20 %.
            var (po, popid) = await PurchaseOrder(s, QuotFlow.IstNow, 4, 250, 800, true);
            // An invoice is requested for 3 of the 4 units; the margin below is worked on those 3.
            var ri = await QuotFlow.PostJson(s, "Admin/UpsertPORequestInvoice", QuotFlow.F("po", JsonSerializer.Serialize(new[] { new {
                POPId = popid, Quantity = 3, Remarks = "", ContactNo = "9800000000", ContactPerson = "Store" } })));
            Assert.True(ri.GetProperty("success").GetBoolean(), ri.ToString());

            var today = QuotFlow.D(QuotFlow.IstNow);
            // Both ends of the date window are today, with the test customer and no user filter.
            var row = QuotFlow.Row(await QuotFlow.SearchPage(s, "POMargin", po, today, today, "Customer", QuotFlow.CustomerId, "User", ""), "data-popid", popid);
            Assert.NotNull(row);
            // The cells trace the example above: 4 ordered, 3 invoiced, 1 left (4 − 3), sale price
            // 250, 4 bought at 200 (800 / 4) for 800, then 3 invoiced worth 750 at a 20 % margin.
            Assert.Contains("<td>4</td><td>3</td><td>1</td><td>250</td><td>4</td><td>200</td><td>800</td><td>3</td><td>750</td><td class=\"margin\">20</td>", row);

            var otherDays = QuotFlow.D(QuotFlow.IstNow.AddDays(-3));
            // A window three days back leaves today's line out.
            Assert.Null(QuotFlow.Row(await QuotFlow.SearchPage(s, "POMargin", po, otherDays, otherDays), "data-popid", popid));
            // The opening page lists yesterday's invoices only.
            Assert.Null(QuotFlow.Row((await s.GetPage("Admin/POMargin")).Body, "data-popid", popid));
        }

        [Fact]
        public async Task POReport_ListsTheLinesOfTheChosenDates_AndCustomer()
        {
            using var s = Site.Admin();
            var day = QuotFlow.OwnDay();
            var (po1, popid1) = await PurchaseOrder(s, day, 2, 100, 150, false);
            var (po2, popid2) = await PurchaseOrder(s, day, 5, 10, 40, false);

            // With no PO number, the search covers the whole day; the two lines made here are
            // picked out by id.
            var list = await QuotFlow.SearchPage(s, "POReport", "", QuotFlow.D(day), QuotFlow.D(day), "Customer", "", "User", "");
            var r1 = QuotFlow.Row(list, "data-popid", popid1);
            Assert.Contains("<td>" + po1 + "</td>", r1);
            Assert.Contains("<td>" + QuotFlow.D(day) + "</td>", r1);
            Assert.Contains("<td>2</td><td>100</td><td>0</td><td>200</td>", r1);
            // The line was not generated, so it still stands at the Generate stage.
            Assert.Contains("<td>Generate</td>", r1);
            Assert.Contains("<td>5</td><td>10</td><td>0</td><td>50</td>", QuotFlow.Row(list, "data-popid", popid2));

            var nextDay = QuotFlow.D(day.AddDays(1));
            Assert.Null(QuotFlow.Row(await QuotFlow.SearchPage(s, "POReport", "", nextDay, nextDay), "data-popid", popid1));
            // A customer filter of 1002 drops the line made for the test customer.
            var otherCustomer = await QuotFlow.SearchPage(s, "POReport", "", QuotFlow.D(day), QuotFlow.D(day), "Customer", "1002");
            Assert.Null(QuotFlow.Row(otherCustomer, "data-popid", popid1));
        }

        [Fact]
        public async Task EnquiryReport_ListsTheLinesOfTheChosenDates_ByEnquiryTypeAndType_WithQuoteValueAndTAT()
        {
            using var s = Site.Admin();
            var day = QuotFlow.OwnDay();
            var p = "ER" + Site.Uid();
            // A unique enquiry type lets the first report query return only this test's lines.
            var type = "T" + Site.Uid();
            // Three units of the first product and one of the second; only the first is sourced at
            // 90 and quoted at 120.
            var ids = await QuotFlow.Enquiry(s, day, type, (p + "Q", 3, 100), (p + "O", 1, 100));
            await QuotFlow.Sourced(s, new List<string> { ids[0] }, 3, 90);
            await QuotFlow.Quote(s, new List<string> { ids[0] }, 90, 120);

            var all = await QuotFlow.EnquiryReport(s, day, type);
            Assert.NotNull(QuotFlow.Row(all, "data-enqpid", ids[0]));
            Assert.NotNull(QuotFlow.Row(all, "data-enqpid", ids[1]));

            // Filtering by QUOTED keeps the quoted line and drops the one that was never sourced.
            var quoted = await QuotFlow.EnquiryReport(s, day, "QUOTED");
            Assert.Null(QuotFlow.Row(quoted, "data-enqpid", ids[1]));
            var row = QuotFlow.Row(quoted, "data-enqpid", ids[0]);
            // TAT is the number of days from the enquiry day to today in IST; an enquiry day five
            // days back gives 5.
            var tat = (QuotFlow.IstNow.Date - day.Date).TotalDays;
            // Unit quote 120 and line value 3 × 120 = 360, followed by the quote date (today) and
            // the TAT.
            Assert.Contains("<td>120</td><td>360</td>", row);
            Assert.Contains("<td>" + QuotFlow.D(QuotFlow.IstNow) + "</td><td>" + tat + "</td>", row);
            // The day holds only this enquiry: the quote value is its 3 × 120, the average TAT its own.
            Assert.Contains("<span id=\"quoteprice\">360</span>", quoted);
            Assert.Contains("<span id=\"tat\">" + tat + "</span>", quoted);

            // The NON STANDARD filter and the following day each leave the line out.
            Assert.Null(QuotFlow.Row(await QuotFlow.EnquiryReport(s, day, "", "NON STANDARD"), "data-enqpid", ids[0]));
            Assert.Null(QuotFlow.Row(await QuotFlow.EnquiryReport(s, day.AddDays(1), ""), "data-enqpid", ids[0]));
        }
    }
}

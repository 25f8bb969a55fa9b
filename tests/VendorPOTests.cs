/*
 * Tests the vendor purchase order flow. A sourced PO's lines become one VPO through
 * UpdatePOGenerate, and that VPO is then approved or sent back from POApprove; the approver mail
 * is checked against the approval level. Generate rebuilds the JSON the POGenerate page would send
 * by reading each listed row's data attributes, and VpoRow and Vpo pick out the resulting VPO row
 * and number. After each step, the tests read the list pages again to see where the PO or VPO now
 * stands. The mail test rewrites the approval level before generating.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Vendor_Zenrino.Tests
{
    /// <summary>Vendor purchase orders — generation with the approver mail, approval, rejection.</summary>
    public class VendorPOTests
    {
        /// <summary>What the POGenerate page posts for the checked lines of a PO: each line's vendor value
        /// (unit vendor price x quantity) and the VPO's totals with IGST at each line's rate.</summary>
        private static async Task<JsonElement> Generate(Site site, string poNumber, string lmRemark = "")
        {
            // Rows of the PO waiting on POGenerate. A PO with nothing to generate fails here.
            var rows = await Po.Listed(site, "POGenerate", poNumber);
            Assert.NotEmpty(rows);
            // D reads a numeric data- attribute with the invariant culture, so "750.5" parses the
            // same under any machine culture. A missing attribute gives an empty string, which
            // Parse rejects.
            double D(string row, string n) => double.Parse(Regex.Match(row, "data-" + n + "=\"([^\"]*)\"").Groups[1].Value, CultureInfo.InvariantCulture);
            // Per line, Amount = vendor price x quantity and Tax = Amount x GST / 100. For 2 units
            // at 700 with GST 18, Amount is 1400 and Tax is 252.
            var lines = rows.Select(r => new { POPId = Regex.Match(r, "data-popid=\"([^\"]*)\"").Groups[1].Value, Amount = D(r, "vprice") * D(r, "qty"), Tax = D(r, "vprice") * D(r, "qty") * D(r, "gst") / 100 }).ToList();
            // The VPO totals add up all lines. For lines of 1400/252 and 300/54 they are 1700 and
            // 306, so NetAmount is 2006.
            double total = lines.Sum(l => l.Amount), tax = lines.Sum(l => l.Tax);
            // Each line object carries its own VendorPrice but the same VPO totals. All tax goes
            // to IGST, with CGST and SGST at 0, and shipping is marked as the billing address.
            var po = lines.Select(l => new
            {
                l.POPId, VendorPrice = l.Amount, IndLeadTime = "7", VendorBillingAddress = "1 Main Road, Noida", BuyerBillingAddress = "1", IsShippingAddressSame = "Yes",
                BuyerShippingName = "", BuyerShippingAddress = "", BuyerShippingCity = "", BuyerShippingState = "", BuyerShippingPincode = "", BuyerShippingContact = "", BuyerShippingGST = "", BuyerShippingPAN = "",
                PNFAmount = 0.0, FreightAmount = 0.0, TotalAmount = total, CGSTAmount = 0.0, SGSTAmount = 0.0, IGSTAmount = tax, TotalAmountGST = total + tax, NetAmount = total + tax,
                FrieghtTerms = "FOR", InStock = "Yes", LeadTime = "7 days", ModeOfTransport = "Road", PackFwdCharges = "Nil", PaymentTerms = "30 Days", POType = "Regular",
                Remarks = "", LMRemarks = lmRemark, Misc = "", Warranty = "12 months", ValidityOfPO = "30 days", TACondition = "Standard"
            });
            return await Po.PostJson(site, "Admin/UpdatePOGenerate", "po", Po.Json(po));
        }

        /// <summary>
        /// Single fails the test unless the PO has exactly one VPO row awaiting approval.
        /// </summary>
        private static async Task<string> VpoRow(Site site, string poNumber) => (await Po.Listed(site, "POApprove", poNumber)).Single();

        /// <summary>
        /// The first VPO number with eight digits in the row, or an empty string when there is
        /// none.
        /// </summary>
        private static string Vpo(string row) => Regex.Match(row, "VPO-\\d{8}").Value;

        [Fact]
        public async Task GenerateVpo_FromSourcedLines_OneVpoWithTheSumsOfItsLines()
        {
            using var site = Site.Admin();
            // Two lines as (quantity, sale price, vendor price), matching the sums checked below.
            var po = await Po.SourcedPO(site, new[] { (2.0, 1000.0, 700.0), (5.0, 100.0, 60.0) });
            var listed = await Po.Listed(site, "POGenerate", po.PONumber);
            Assert.Equal(2, listed.Count);
            var vendor = (await Po.GetMasters(site)).Vendor;
            // Both waiting lines show the vendor from the masters.
            Assert.All(listed, r => Assert.Contains(vendor, r));

            var reply = await Generate(site, po.PONumber, "urgent");
            Assert.False(reply.GetProperty("error").GetBoolean(), reply.ToString());   // success answers error = false
            // After generating, neither line waits on POGenerate any more.
            Assert.Empty(await Po.Listed(site, "POGenerate", po.PONumber));

            var row = await VpoRow(site, po.PONumber);   // one VPO row for both lines
            Assert.Matches("VPO-\\d{4}\\d{4}", Vpo(row));
            // The part of the line id before its first slash is the PO id shown in a cell.
            Assert.Contains("<td>" + po.Lines[0].Split('/')[0] + "</td>", row);
            Assert.Contains("<td>2006</td>", row);   // vendor net: (2 x 700 + 5 x 60) x 1.18
            Assert.Contains("<td>2950</td>", row);   // sale: (2 x 1000 + 5 x 100) x 1.18
            Assert.Contains("<td>32</td>", row);     // margin %: (2950 - 2006) x 100 / 2950
            Assert.Contains("<td>urgent</td>", row);
            // Every listed purchase order row of this PO now shows status POApproval.
            Assert.All(await Po.Listed(site, "PurchaseOrders", po.PONumber), r => Assert.Contains("<td>POApproval</td>", r));
        }

        [Fact]
        public async Task ApprovePO_VpoShowsInPOApproved_AndLeavesPOApprove()
        {
            using var site = Site.Admin();
            var po = await Po.SourcedPO(site, new[] { (4.0, 500.0, 300.0) });
            Assert.False((await Generate(site, po.PONumber)).GetProperty("error").GetBoolean());
            var row = await VpoRow(site, po.PONumber);
            // The VPO row's checkbox value is what ApprovePO receives as poIds.
            var poIds = Regex.Match(row, "class=\"pick\" value=\"([^\"]*)\"").Groups[1].Value;

            // Passes POApprove and ApprovePO to PayFlow.PostWithToken with a JSON array holding
            // that one value. The reply must report success.
            var r = Site.Json(await Site.Ok(PayFlow.PostWithToken(site, "Admin/POApprove", "Admin/ApprovePO", Site.F("poIds", Po.Json(new[] { poIds })))));
            Assert.True(r.GetProperty("success").GetBoolean(), r.ToString());
            Assert.Empty(await Po.Listed(site, "POApprove", po.PONumber));
            var approved = (await Po.Listed(site, "POApproved", po.PONumber)).Single();
            Assert.Contains(Vpo(row), approved);
            Assert.Contains("Super Admin", approved);   // approved by
            // Approval moves the PO's status to RequestPayment.
            Assert.Contains("<td>RequestPayment</td>", (await Po.Listed(site, "PurchaseOrders", po.PONumber)).Single());
        }

        [Fact]
        public async Task NotApproved_SendsTheVpoBackToSourcing_WithItsRemarkOnPOGenerate()
        {
            using var site = Site.Admin();
            var po = await Po.SourcedPO(site, new[] { (3.0, 400.0, 250.0) });
            Assert.False((await Generate(site, po.PONumber)).GetProperty("error").GetBoolean());
            var vpo = Vpo(await VpoRow(site, po.PONumber));
            // The remark carries a Site.Uid value and is looked for on the returned line.
            var remark = "Renegotiate " + Site.Uid();

            // PONotApprovedList takes the VPO numbers as a JSON array and one remark for all of
            // them.
            var r = Site.Json(await Site.Ok(PayFlow.PostWithToken(site, "Admin/POApprove", "Admin/PONotApprovedList", Site.F("vpoNos", Po.Json(new[] { vpo }), "napprmk", remark))));
            Assert.True(r.GetProperty("success").GetBoolean(), r.ToString());
            Assert.Empty(await Po.Listed(site, "POApprove", po.PONumber));
            // The sent-back VPO reappears as a single line on POGenerate, carrying the remark.
            var back = (await Po.Listed(site, "POGenerate", po.PONumber)).Single();
            Assert.Contains(remark, back);
            Assert.Contains("data-vprice=\"250\"", back);   // the unit vendor price again

            // The row's button does the same without a remark and returns to POApprove.
            Assert.False((await Generate(site, po.PONumber)).GetProperty("error").GetBoolean());
            // Second round: a new VPO is generated and then rejected through its row's
            // PONotApproved link, posted with no extra fields.
            var link = Po.Link(await VpoRow(site, po.PONumber), "PONotApproved");
            var page = await PayFlow.PostWithToken(site, "Admin/POApprove", link, Site.F());
            // The reply ends at POApprove's address, and the line is back on POGenerate exactly
            // once.
            Assert.EndsWith("/Admin/POApprove", page.Location.ToString());
            Assert.Empty(await Po.Listed(site, "POApprove", po.PONumber));
            Assert.Single(await Po.Listed(site, "POGenerate", po.PONumber));
        }

        [Fact]
        public async Task ApproverMail_GoesToLevel2_ExactlyForLowMarginAboveTheLevelValue()
        {
            using var site = Site.Admin();
            var low = await Po.SourcedPO(site, new[] { (10.0, 1000.0, 950.0) });      // margin 5 %, vendor value 11210
            var small = await Po.SourcedPO(site, new[] { (1.0, 1000.0, 950.0) });     // margin 5 %, vendor value 1121
            var wide = await Po.SourcedPO(site, new[] { (10.0, 2000.0, 950.0) });     // margin 52.5 %, vendor value 11210
            // A line sourced for 11 of its 12: the sourced part is a new line, which keeps who assigned it.
            var part = (await Po.SourcedPO(site, new[] { (12.0, 1000.0, 950.0) }, unsourced: 1)).PONumber;   // margin 5 %, vendor value 12331

            // Approval level: Level2 approver = the SupAdmin, level value 10000.
            var levels = await Site.Ok(site.GetPage("Admin/ApprovalLevel"));
            var edit = await Site.Ok(site.GetPage(Po.Link(levels.Body, "EditApprovalLevel")));
            // Level 1 and Level 2 both name the admin profile, and the level value is 10000. Small
            // (1121) stays below it. Low and part (11210 and 12331) are above it at a 5 % margin,
            // and wide is above it at a 52.5 % margin.
            var set = await Site.Ok(site.PostForm("Admin/ApprovalLevel", Site.F("__RequestVerificationToken", Site.Token(edit.Body),
                "ApprovalLevelModels.Id", Site.Field(edit.Body, "ApprovalLevelModels.Id"), "ApprovalLevelModels.Level1arr", Po.AdminProfileId,
                "ApprovalLevelModels.LevelValue", "10000", "ApprovalLevelModels.Level2arr", Po.AdminProfileId, "update", "update")));
            Assert.Contains("Approval Level has been updated successfully.", set.Body);

            // Mail written from this log position on is searched for the VPO subjects.
            var before = Site.ReadMailLog().Length;
            Assert.False((await Generate(site, small.PONumber, "small")).GetProperty("error").GetBoolean());
            Assert.False((await Generate(site, wide.PONumber)).GetProperty("error").GetBoolean());
            var r = await Generate(site, low.PONumber, "matched price");
            Assert.False(r.GetProperty("error").GetBoolean(), r.ToString());
            var vpo = Vpo(await VpoRow(site, low.PONumber));
            Assert.False((await Generate(site, part)).GetProperty("error").GetBoolean());
            var partVpo = Vpo(await VpoRow(site, part));

            // The split-off line's VPO gets the approver mail too.
            Assert.Contains("VPO for Approval - " + partVpo, await Site.WaitForMail(before, "VPO for Approval - " + partVpo));
            var mail = await Site.WaitForMail(before, "VPO for Approval - " + vpo);
            Assert.Contains("VPO for Approval - " + vpo, mail);
            Assert.Contains("admin@zenrino.local", mail);
            // The checks below look only at the text after the low VPO's subject, where its table
            // is.
            var body = mail.Substring(mail.IndexOf("VPO for Approval - " + vpo, StringComparison.Ordinal));
            Assert.Contains(low.Lines[0].Split('/')[0], body);   // the VPO's PO id, customer and vendor in the table
            Assert.Contains(Po.CustomerName, body);
            Assert.Contains((await Po.GetMasters(site)).Vendor, body);
            Assert.Contains("matched price", body);
            // Neither the below-value VPO nor the wide-margin VPO may appear in that message.
            Assert.DoesNotContain(Vpo(await VpoRow(site, small.PONumber)), mail);
            Assert.DoesNotContain(Vpo(await VpoRow(site, wide.PONumber)), mail);
        }

        [Fact]
        public async Task UpdatePOGenerate_ForAnUnknownLine_AnswersTheFailure()
        {
            using var site = Site.Admin();
            // A line id that matches no PO line, built from a PO id, a slash and a fresh Site.Uid.
            var r = await Po.PostJson(site, "Admin/UpdatePOGenerate", "po", Po.Json(new[] { new { POPId = "PO-00000000/" + Site.Uid(), VendorPrice = 1.0, NetAmount = 1.0 } }));
            // The failure comes back as error true with a non-empty Message.
            Assert.True(r.GetProperty("error").GetBoolean());
            Assert.NotEqual("", r.GetProperty("Message").GetString());
        }
    }
}

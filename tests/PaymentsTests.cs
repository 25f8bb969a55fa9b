/*
 * Tests the payment screens end to end on VPOs built by PayFlow. They cover requesting part and
 * then the rest of a VPO's value, editing and deleting requests, approving a request, and paying
 * it in parts. Each test makes its own approved VPO of 1000 and reads results back from the pages.
 * These include the outstanding amount in the request form, the status cell on RequestPayment and
 * PaymentProcessing, and request numbers found by regex. The class is in the "Procurement" xUnit
 * collection, so its tests run one at a time with the other tests of that collection.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Vendor_Zenrino.Tests.PayFlow;
using static Vendor_Zenrino.Tests.Site;

namespace Vendor_Zenrino.Tests
{
    /// <summary>Payment requests, their approval, payment processing and payment details.</summary>
    [Collection("Procurement")]
    public class PaymentsTests
    {
        /// <summary>
        /// Reads the value attribute of the Amount input, whether name comes before value (group 1)
        /// or after it (group 2). It returns null when the input is absent.
        /// </summary>
        private static string Outstanding(string html) =>
            Regex.Match(html, "name=\"PORequestPaymentModels.Amount\"[^>]*value=\"([^\"]*)\"|value=\"([^\"]*)\"[^>]*name=\"PORequestPaymentModels.Amount\"") is var m && m.Success
                ? (m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value) : null;

        /// <summary>
        /// Returns null when the VPO has no row on RequestPayment, as after its request is
        /// approved. Returns "" when the row has no Pending, Partial or Success cell.
        /// </summary>
        private static async Task<string> VpoStatusOnRequestPayment(Site site, Vpo v)
        {
            var row = Row((await Ok(site.PostForm("Admin/RequestPayment", F("Search", v.PONumber)))).Body, v.VPONumber);
            return row == null ? null : Regex.Match(row, "<td>(Pending|Partial|Success)</td>").Groups[1].Value;
        }

        [Fact]
        public async Task RequestPayment_PartThenRest_SetsPartAndCompleteAndFollowsOutstanding()
        {
            // Admin session, disposed at the end of the test.
            using var site = Site.Admin();
            var v = await ApprovedVpo(site, 1000);
            Assert.Equal("Pending", await VpoStatusOnRequestPayment(site, v));
            // Nothing has been requested yet, so the outstanding amount is the full 1000.
            Assert.Equal("1000", Outstanding((await RequestForm(site, v)).Body));

            // An advance of 400 leaves 1000 - 400 = 600, shown in the form on the page returned
            // after posting.
            var part = await RequestPayment(site, v, 400, 0);
            Assert.Contains("Payment Request has been done successfully.", part.Body);
            Assert.Equal("600", Outstanding(part.Body));
            Assert.Matches("PREQ-\\d{8}", part.Body);
            Assert.Contains(v.VPONumber + ".pdf", part.Body);
            // The PI link ends in /popayment/ + VPO number + .pdf. Fetching it must return the
            // same body RequestPayment uploaded.
            var pi = Regex.Match(part.Body, "href=\"([^\"]*/popayment/" + Regex.Escape(v.VPONumber) + "\\.pdf)\"").Groups[1].Value;
            Assert.Equal("%PDF", (await Ok(site.GetPage(pi))).Body);
            Assert.Equal("Partial", await VpoStatusOnRequestPayment(site, v));

            // Advance and credit count together: 600 - (300 + 300) leaves 0, and the VPO turns
            // Success.
            var rest = await RequestPayment(site, v, 300, 300);
            Assert.Equal("0", Outstanding(rest.Body));
            Assert.Equal(2, Regex.Matches(rest.Body, "PREQ-\\d{8}").Count);
            Assert.Equal("Success", await VpoStatusOnRequestPayment(site, v));

            // Deleting a request gives its value back to the outstanding amount and the part status.
            var del = Links(Row(rest.Body, "<td>400</td>"), "DeletePORequestPayment").Single();
            // The 400 request's delete link is posted with the anti-forgery token of the page it
            // came from.
            var afterDelete = await Ok(site.PostFollowing(del, Token(rest.Body)));
            // Only the 300 + 300 request remains, so 1000 - 600 = 400 is outstanding again.
            Assert.Equal("400", Outstanding(afterDelete.Body));
            Assert.Single(Regex.Matches(afterDelete.Body, "PREQ-\\d{8}"));
            Assert.Equal("Partial", await VpoStatusOnRequestPayment(site, v));
            // The same button once more finds no request and says so.
            Assert.Contains("delete this record because this record is using in product.", (await site.PostFollowing(del, Token(rest.Body))).Body);
        }

        [Fact]
        public async Task RequestPayment_EditAndErrors()
        {
            using var site = Site.Admin();
            var v = await ApprovedVpo(site, 1000);

            // Neither advance nor credit value: nothing is requested.
            var none = await RequestPayment(site, v, 0, 0);
            // With both values zero the form shows this message and no request number appears.
            Assert.Contains("Please enter advance value or credit value.", none.Body);
            Assert.DoesNotMatch("PREQ-\\d{8}", none.Body);

            // An advance of 250 leaves 750 outstanding.
            var made = await RequestPayment(site, v, 250, 0);
            var reqNo = LastRequestNo(made.Body);
            // Edit keeps the list of requests under the form, with the request's values in it.
            var edit = await Ok(site.GetPage(Links(Row(made.Body, reqNo), "EditPORequestPayment").Single()));
            // The edit page still lists the request row under the form.
            Assert.Contains(reqNo, Row(edit.Body, reqNo));
            Assert.Matches("name=\"PORequestPaymentModels.AdvanceValue\"[^>]*value=\"250\"", edit.Body);
            // The hidden Id field names the request that the update replaces.
            var id = Regex.Match(edit.Body, "name=\"PORequestPaymentModels.Id\"[^>]*value=\"([^\"]+)\"").Groups[1].Value;
            Assert.False(string.IsNullOrEmpty(id));
            // The "update" field selects the update path. AdvanceValue 1000 replaces the 250, so
            // 1000 - 1000 leaves 0. No file is sent, so the file list is null.
            var upd = await Ok(site.PostMultipart("Admin/PORequestPayment", F("__RequestVerificationToken", Site.Token(edit.Body), "update", "update",
                "PORequestPaymentModels.Id", id, "PORequestPaymentModels.VPONumber", v.VPONumber, "PORequestPaymentModels.Amount", "750",
                "PORequestPaymentModels.PaymentType", "Advance", "PORequestPaymentModels.PaymentMode", "NEFT", "PORequestPaymentModels.NoOfDays", "0",
                "PORequestPaymentModels.MaterialStatus", "Ready", "PORequestPaymentModels.LeadTime", "5", "PORequestPaymentModels.AdvanceValue", "1000",
                "PORequestPaymentModels.PDCChequeValue", "0", "PORequestPaymentModels.Priority", "High"), null));
            Assert.Contains("Payment Request has been updated successfully.", upd.Body);
            Assert.Equal("0", Outstanding(upd.Body));
            Assert.Equal("Success", await VpoStatusOnRequestPayment(site, v));
        }

        [Fact]
        public async Task ApprovePaymentRequest_MovesRequestAndVpoToApproved()
        {
            using var site = Site.Admin();
            var v = await ApprovedVpo(site, 1000);
            // The whole 1000 is requested in a single request.
            var reqNo = LastRequestNo((await RequestPayment(site, v, 1000, 0)).Body);

            // The request waits on PRApproval, where its row holds the request number as an input
            // value.
            var approval = await Ok(site.PostForm("Admin/PRApproval", F("Search", v.PONumber)));
            Assert.Contains("value=\"" + reqNo + "\"", Row(approval.Body, reqNo));
            await ApproveRequest(site, reqNo);

            // Once approved, the request leaves PRApproval.
            Assert.Null(Row((await Ok(site.PostForm("Admin/PRApproval", F("Search", v.PONumber)))).Body, reqNo));
            // The VPO itself reached RPA: it has left the request list and waits in payment processing.
            Assert.Null(await VpoStatusOnRequestPayment(site, v));
            // On PaymentProcessing the approved request shows Pending and exactly one POPayment
            // link.
            var processing = Row((await Ok(site.PostForm("Admin/PaymentProcessing", F("Search", v.PONumber)))).Body, reqNo);
            Assert.Contains("Pending", processing);
            Assert.Single(Links(processing, "POPayment"));
        }

        [Fact]
        public async Task POPayment_PartThenRest_ListedInDayDetails_EditAndDelete()
        {
            using var site = Site.Admin();
            var v = await ApprovedVpo(site, 1000);
            var reqNo = LastRequestNo((await RequestPayment(site, v, 1000, 0)).Body);
            await ApproveRequest(site, reqNo);

            // A payment of 400 against the 1000 request leaves 600. The slip is named VPO number +
            // "-" + request number + ".pdf".
            var part = await Pay(site, v, reqNo, 400);
            Assert.Contains("Payment Processing has been done successfully.", part.Body);
            Assert.Contains(v.VPONumber + "-" + reqNo + ".pdf", part.Body);
            Assert.Matches("name=\"POPaymentModels.Amount\"[^>]*value=\"600\"", part.Body);
            Assert.Contains("Partial", Row((await Ok(site.PostForm("Admin/PaymentProcessing", F("Search", v.PONumber)))).Body, reqNo));

            // Edit shows the payment in the form and keeps the list of payments.
            var edit = await Ok(site.GetPage(Links(part.Body, "EditPOPayment").Single()));
            // The edit form is filled with the 400 payment.
            Assert.Matches("name=\"POPaymentModels.Amount\"[^>]*value=\"400\"", edit.Body);
            // One payment so far, so there is one delete link.
            Assert.Single(Links(edit.Body, "DeletePOPayment"));

            // 400 + 600 = 1000 pays the request in full: 0 remains and two payments are listed.
            var rest = await Pay(site, v, reqNo, 600);
            Assert.Matches("name=\"POPaymentModels.Amount\"[^>]*value=\"0\"", rest.Body);
            Assert.Equal(2, Links(rest.Body, "DeletePOPayment").Count);
            // Fully paid: the VPO waits for its material.
            Assert.Contains("<td>Success</td>", Row((await Ok(site.PostForm("Admin/PaymentProcessing", F("Search", v.PONumber)))).Body, reqNo));
            // A fully paid VPO appears on MaterialPickup.
            Assert.NotNull(Row((await Ok(site.PostForm("Admin/MaterialPickup", F("Search", v.PONumber)))).Body, v.VPONumber));

            // Nothing left to pay.
            var nothing = await Pay(site, v, reqNo, 0);
            // Paying 0 when nothing remains gives this refusal.
            Assert.Contains("Payment already done...!", nothing.Body);

            // The day's payments: today's list, and the search by submit date.
            foreach (var details in new[] { await Ok(site.GetPage("Admin/PaymentDetails")), await Ok(site.PostForm("Admin/PaymentDetails", F("POPaymentModels.SubmitDate", Today))) })
            {
                // Both payments share the slip name, so the name followed by a closing quote
                // appears twice, once per payment link. This is checked for both the GET list and
                // the date search.
                Assert.Equal(2, Regex.Matches(details.Body, Regex.Escape(v.VPONumber + "-" + reqNo + ".pdf") + "\"").Count);
                Assert.Contains(v.PONumber, details.Body);
            }

            // Deleting a payment puts the VPO back to part paid.
            var after = await Ok(site.PostFollowing(Links(rest.Body, "DeletePOPayment").First(), Token(rest.Body)));
            // Deletes the first listed payment with the token of the page that lists it.
            Assert.Contains("Deleted successfully.", after.Body);
            // With one payment left, less than 1000 is paid and the request shows Partial again.
            Assert.Contains("<td>Partial</td>", Row((await Ok(site.PostForm("Admin/PaymentProcessing", F("Search", v.PONumber)))).Body, reqNo));
        }
    }
}

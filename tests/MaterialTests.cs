/*
 * Tests the material flow of a paid vendor purchase order: receipt into warehouses, stock per
 * warehouse, invoice requests, invoice upload, stock-out and the dispatched list. Each test gets a
 * new paid order from PaidVpo and the warehouses from GetMasters, then calls admin endpoints and
 * reads statuses and rows from the returned pages. Receive and RequestInvoice wrap the posts that
 * the later lists depend on, so tests call them before checking the pickup, stock or invoice
 * lists. The Procurement collection keeps these tests from running in parallel with the other
 * tests in that collection.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Vendor_Zenrino.Tests.PayFlow;
using static Vendor_Zenrino.Tests.Site;

namespace Vendor_Zenrino.Tests
{
    /// <summary>Material receipt, stock, invoice request and upload, stock-out and dispatch.</summary>
    [Collection("Procurement")]
    public class MaterialTests
    {
        /// <summary>
        /// Receipt takes two calls. The JSON receive must report status true, and then the vendor
        /// invoice file is attached for the same order line, which must answer with an empty
        /// message.
        /// </summary>
        private static async Task Receive(Site site, Vpo v, double qty, string warehouseId, string invoice = "vinv.pdf")
        {
            var r = Site.Json(await Ok(site.PostForm("Admin/UpsertMaterialReceive", F("po", Json(new[] { new { POPId = v.POPId, Quantity = qty, Warehouse = warehouseId, DelvExecutive = "Ramesh" } })))));
            Assert.True(r.GetProperty("status").GetBoolean(), r.ToString());
            var u = Site.Json(await Ok(site.PostMultipart("Admin/UpdateMaterialReceive", F("POPId", v.POPId), new[] { ("VendorInvoice", invoice, new byte[] { 37, 80, 68, 70 }, "application/pdf") })));
            Assert.Equal("", u.GetProperty("message").GetString());
        }

        /// <summary>
        /// Filters the stock page by material and warehouse and returns the fifth cell of the
        /// material's row, or null when no row is shown; an empty warehouse id gives the total over
        /// all warehouses.
        /// </summary>
        private static async Task<string> StockQty(Site site, Vpo v, string warehouseId)
        {
            var row = Row((await Ok(site.PostForm("Admin/Stock", F("Search", v.Material, "Warehouse", warehouseId)))).Body, v.Material);
            return row == null ? null : Regex.Matches(row, "<td>([^<]*)</td>")[4].Groups[1].Value;
        }

        private static async Task<string> RequestInvoice(Site site, Vpo v, double qty)
        {
            // The request must answer success true; its number is then read from the
            // requested-invoice list filtered by the customer PO.
            var r = Site.Json(await Ok(site.PostForm("Admin/UpsertPORequestInvoice", F("po", Json(new[] { new { POPId = v.POPId, Quantity = qty, Remarks = "dispatch", ContactNo = "9876543210", ContactPerson = "Anil" } })))));
            Assert.True(r.GetProperty("success").GetBoolean(), r.ToString());
            var row = Row((await Ok(site.PostForm("Admin/RequestedInvoice", F("CustomerPO", v.PONumber)))).Body, v.POId);
            // Takes the first RINV- number with eight digits in the order's row, and a missing row
            // or number gives an empty string.
            return Regex.Match(row ?? "", "RINV-\\d{8}").Value;
        }

        [Fact]
        public async Task MaterialReceive_PartThenFull_HistoryListsBoth()
        {
            using var site = Site.Admin();
            var v = await PaidVpo(site);
            var m = await GetMasters(site);
            var wa = await WarehouseId(site, m.WarehouseA);
            var pickup = await Ok(site.PostForm("Admin/MaterialPickup", F("Search", v.PONumber)));
            // Before any receipt the order is listed for pickup as Pending.
            Assert.Contains("Pending", Row(pickup.Body, v.VPONumber));

            // Receiving 4 leaves the order on the pickup list; the second receipt of 6 brings it
            // to the 10 that the other tests receive in one go.
            await Receive(site, v, 4, wa);
            Assert.NotNull(Row((await Ok(site.PostForm("Admin/MaterialPickup", F("Search", v.PONumber)))).Body, v.VPONumber));
            // The second invoice file has a script extension, so the test can check how its stored
            // name is rewritten.
            await Receive(site, v, 6, wa, "vinv.aspx");
            // Fully received: off the pickup list, on the invoice-request list.
            Assert.Null(Row((await Ok(site.PostForm("Admin/MaterialPickup", F("Search", v.PONumber)))).Body, v.VPONumber));
            Assert.Contains("Pending", Row((await Ok(site.PostForm("Admin/RequestInvoice", F("CustomerPO", v.PONumber)))).Body, v.POId));

            // The history link taken from the first pickup page lists both receipts.
            var history = await Ok(site.GetPage(Links(pickup.Body, "MaterialReceiveHistory").Single()));
            // Each receipt stored an invoice file under the order's VPO number, so two such paths
            // appear.
            Assert.Equal(2, Regex.Matches(history.Body, Regex.Escape("/Content/upload/veninvoice/" + v.VPONumber + "-")).Count);
            // A script extension is not kept: the file is stored without it.
            Assert.DoesNotContain(".aspx", history.Body);
            Assert.Contains("_aspx", history.Body);
        }

        [Fact]
        public async Task MaterialReceive_TwoVposInOneCall_BothFullyReceived()
        {
            using var site = Site.Admin();
            // Two separate paid orders are each received in full with 10, in a single post holding
            // both lines.
            var vpos = new[] { await PaidVpo(site), await PaidVpo(site) };
            var wa = await WarehouseId(site, (await GetMasters(site)).WarehouseA);
            var r = Site.Json(await Ok(site.PostForm("Admin/UpsertMaterialReceive", F("po", Json(vpos.Select(v => new { POPId = v.POPId, Quantity = 10.0, Warehouse = wa, DelvExecutive = "Ramesh" }).ToArray())))));
            Assert.True(r.GetProperty("status").GetBoolean(), r.ToString());
            foreach (var v in vpos)
            {
                Assert.Null(Row((await Ok(site.PostForm("Admin/MaterialPickup", F("Search", v.PONumber)))).Body, v.VPONumber));
            }
        }

        [Fact]
        public async Task Stock_PerWarehouse_FallsByRequestedInvoices()
        {
            using var site = Site.Admin();
            var v = await PaidVpo(site);
            var m = await GetMasters(site);
            var wa = await WarehouseId(site, m.WarehouseA);
            var wb = await WarehouseId(site, m.WarehouseB);
            await Receive(site, v, 4, wa);
            await Receive(site, v, 6, wb);

            // An empty warehouse means all warehouses, so 4 in A plus 6 in B gives 10.
            Assert.Equal("10", await StockQty(site, v, ""));
            Assert.Equal("4", await StockQty(site, v, wa));
            Assert.Equal("6", await StockQty(site, v, wb));

            await RequestInvoice(site, v, 3);
            // Requesting an invoice for 3 takes it out of stock, so 10 minus 3 leaves 7, and the
            // order now shows as Partial on the request list.
            Assert.Equal("7", await StockQty(site, v, ""));
            Assert.Contains("Partial", Row((await Ok(site.PostForm("Admin/RequestInvoice", F("CustomerPO", v.PONumber)))).Body, v.POId));
        }

        [Fact]
        public async Task Invoice_RequestedUploadedStockedOut_ListedAsDispatched()
        {
            using var site = Site.Admin();
            var v = await PaidVpo(site);
            var m = await GetMasters(site);
            await Receive(site, v, 10, await WarehouseId(site, m.WarehouseA));

            // The PO id and customer PO filters narrow both invoice lists.
            Assert.Null(Row((await Ok(site.PostForm("Admin/RequestInvoice", F("POId", v.POId + "X")))).Body, v.POId));
            Assert.NotNull(Row((await Ok(site.PostForm("Admin/RequestInvoice", F("POId", v.POId)))).Body, v.POId));
            var rinv = await RequestInvoice(site, v, 10);
            Assert.StartsWith("RINV-", rinv);
            // A customer PO filter that does not match hides the request.
            Assert.Null(Row((await Ok(site.PostForm("Admin/RequestedInvoice", F("CustomerPO", "NO" + v.PONumber)))).Body, rinv));
            var requested = await Ok(site.PostForm("Admin/RequestedInvoice", F("POId", v.POId)));
            // A new request shows the status RI.
            Assert.Contains("<td>RI</td>", Row(requested.Body, rinv));

            // The upload form is opened from the row's link so that its token can be posted.
            var form = await Ok(site.GetPage(Links(Row(requested.Body, rinv), "PORequestInvoiceUpload").Single()));
            var invoiceNo = "INV" + Uid();
            var up = await site.PostMultipart("Admin/PORequestInvoiceUpload", F("__RequestVerificationToken", Site.Token(form.Body),
                "RequestInvoiceUploadModels.RInvoiceNo", rinv, "RequestInvoiceUploadModels.InvoiceNo", invoiceNo, "RequestInvoiceUploadModels.InvoiceDate", "05/01/2024"),
                new[] { ("RequestInvoiceUploadModels.InvUpload", "inv.pdf", new byte[] { 37, 80, 68, 70 }, "application/pdf") });
            // The upload answers with a redirect, not OK, and the request then shows IU with the
            // invoice number and a file named after the request number.
            Assert.Equal(System.Net.HttpStatusCode.Redirect, up.Status);
            var uploaded = Row((await Ok(site.PostForm("Admin/RequestedInvoice", F("POId", v.POId)))).Body, rinv);
            Assert.Contains("<td>IU</td>", uploaded);
            Assert.Contains(invoiceNo, uploaded);
            Assert.Contains(rinv + ".pdf", uploaded);

            var stockOut = await Ok(site.GetPage("Admin/StockOut"));
            var outForm = await Ok(site.GetPage(Links(Row(stockOut.Body, rinv), "POStockOut").Single()));
            // The invoice date entered at upload (day first; the separator follows the site's culture).
            Assert.Matches("<span id=\"invdate\">05[/-]01[/-]2024</span>", outForm.Body);
            // The LR number is unique, so the dispatched file name, the LR number plus .pdf,
            // identifies this dispatch.
            var lr = "LR" + Uid();
            var done = await site.PostMultipart("Admin/POStockOut", F("__RequestVerificationToken", Site.Token(outForm.Body),
                "PODispatchDetailModels.RInvoiceNo", rinv, "PODispatchDetailModels.InvoiceNo", invoiceNo, "PODispatchDetailModels.InvoiceDate", "05/01/2024",
                "PODispatchDetailModels.TransCourier", "Blue Dart", "PODispatchDetailModels.LRAwbNo", lr, "PODispatchDetailModels.StockOutDate", Today,
                "PODispatchDetailModels.CourierCharges", "150", "PODispatchDetailModels.ExpDelvDate", Today, "PODispatchDetailModels.Remarks", "fragile"),
                new[] { ("PODispatchDetailModels.BilT", "bilty.pdf", new byte[] { 37, 80, 68, 70 }, "application/pdf") });
            // A redirect marks the stock-out as done, and the request then leaves the stock-out
            // list.
            Assert.Equal(System.Net.HttpStatusCode.Redirect, done.Status);
            Assert.Null(Row((await Ok(site.GetPage("Admin/StockOut"))).Body, rinv));

            var dispatched = Row((await Ok(site.GetPage("Admin/Dispatched"))).Body, rinv);
            // The dispatched list shows the courier name upper-cased and the status SO.
            Assert.Contains("BLUE DART", dispatched);
            Assert.Contains(lr + ".pdf", dispatched);
            Assert.Contains("<td>SO</td>", dispatched);
        }
    }
}

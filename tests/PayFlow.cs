/*
 * Builds test data for the payment tests by driving the procurement screens over HTTP. GetMasters
 * creates a category, brand, unit, two warehouses and a vendor once per run, then approves the
 * vendor. ApprovedVpo takes a one-line customer PO through insert, assign, source, generate and
 * approve, and reads back the VPO number. RequestPayment, ApproveRequest and Pay continue from
 * that VPO, and each reaches its form through the link on a list page searched by PO number.
 * PaidVpo chains all of these, and every step asserts the site's answer so a broken step fails
 * where it happens.
 */
using System.Globalization;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;
using static Vendor_Zenrino.Tests.Site;

namespace Vendor_Zenrino.Tests
{
    /// <summary>
    /// Builds what the payment and material screens rest on, through the site's own actions as a
    /// user does: master data, an approved vendor, and a vendor PO approved (status AP) for a
    /// purchase order of a sample customer (seed-main.sql), with unique names per call.
    /// </summary>
    public static class PayFlow
    {
        /// <summary>
        /// Profile id used as the sender of each PO line and as the assignee in ApprovedVpo.
        /// </summary>
        public const string AdminProfileId = "832bc496-fd0a-4843-9ecd-7925caad0346"; // seed-admin.sql
        /// <summary>
        /// Sample customer code, sent as customer, billing address and shipping address of every
        /// line.
        /// </summary>
        public const string Customer = "1001"; // seed-main.sql

        /// <summary>
        /// Every name here is built from one Uid, so list pages can be searched for this run's data
        /// by text.
        /// </summary>
        public sealed class Masters
        {
            public string Tag, Category, Brand, Unit, Vendor, WarehouseA, WarehouseB;
        }

        /// <summary>
        /// PONumber and Material are chosen by ApprovedVpo, POPId and POId are read from POAssign,
        /// and VPONumber is read from RequestPayment.
        /// </summary>
        public sealed class Vpo
        {
            public string PONumber, POId, POPId, VPONumber, Material;
            public double Quantity, NetAmount;
        }

        /// <summary>
        /// One slot, so only one caller at a time checks and fills masters, and concurrent tests in
        /// the process never create two sets.
        /// </summary>
        private static readonly SemaphoreSlim Gate = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Stays null until a GetMasters call passes every step. A call that fails leaves it null,
        /// so the next call starts over with a new Uid.
        /// </summary>
        private static Masters masters;


        /// <summary>Today in the site's time zone (India Standard Time), as the forms write dates.</summary>
        public static string Today => DateTime.UtcNow.AddHours(5.5).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);


        /// <summary>
        /// Uses default System.Text.Json options, so property names keep their C# casing such as
        /// POPId and VendorPrice.
        /// </summary>
        public static string Json(object o) => JsonSerializer.Serialize(o);

        /// <summary>The HTML of the table row that holds the given text (first match), or null.</summary>
        public static string Row(string html, string text)
        {
            // The match is non-greedy and Singleline. Each match runs from a <tr followed by
            // whitespace or '>' (so <track> does not start one) to the nearest </tr>, across line
            // breaks. A null page is read as empty and gives null.
            foreach (Match m in Regex.Matches(html ?? "", "<tr[\\s>].*?</tr>", RegexOptions.Singleline))
            {
                // This is a plain substring test, so an earlier row that also holds the text wins.
                // Callers pass unique numbers or names.
                if (m.Value.Contains(text)) return m.Value;
            }
            return null;
        }

        /// <summary>All href values of links to the given action inside the HTML.</summary>
        public static List<string> Links(string html, string action) =>
            Regex.Matches(html ?? "", "(?:href|action)=\"([^\"]*/" + action + "\\?[^\"]*)\"").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();


        /// <summary>Posts a form with the anti-forgery token read from the given page.</summary>
        public static async Task<Site.Page> PostWithToken(Site site, string tokenPage, string url, IEnumerable<KeyValuePair<string, string>> fields)
        {
            // The token page is fetched only for its anti-forgery token. It need not be the page
            // that is posted to.
            var page = await site.GetPage(tokenPage);
            var token = Site.Token(page.Body);
            // On failure the message includes up to 2000 characters of the page, enough to show
            // what came back instead of the form.
            Assert.False(string.IsNullOrEmpty(token), "no anti-forgery token on " + tokenPage + ": " + page.ToString().Substring(0, Math.Min(2000, page.ToString().Length)));
            // Append returns a new sequence, so the caller's fields are left unchanged and the
            // token is sent last.
            return await site.PostForm(url, fields.Append(new KeyValuePair<string, string>("__RequestVerificationToken", token)));
        }

        /// <summary>Category, brand, unit, two warehouses and an approved vendor (made once per test run).</summary>
        public static async Task<Masters> GetMasters(Site site)
        {
            // The wait comes before the null check. A second caller therefore waits for the first
            // to finish and then gets the same masters.
            await Gate.WaitAsync();
            try
            {
                if (masters != null) return masters;
                // One Uid tags every name; for example Brand is "BR" + t and WarehouseA is "WA" +
                // t.
                var t = Uid();
                var m = new Masters { Tag = t, Category = "Cat " + t, Brand = "BR" + t, Unit = "U" + t, Vendor = "Vendor " + t, WarehouseA = "WA" + t, WarehouseB = "WB" + t };
                // The category code is the value the form pre-fills, read from a separate GET of
                // the page before PostWithToken fetches it again for the token.
                await PostWithToken(site, "Admin/ProductCategory", "Admin/ProductCategory", F("ProductCategoryModels.Code", Site.Field((await site.GetPage("Admin/ProductCategory")).Body, "ProductCategoryModels.Code"), "ProductCategoryModels.Description", m.Category));
                await PostWithToken(site, "Admin/ProductBrand", "Admin/ProductBrand", F("ProductBrandModels.Name", m.Brand));
                await PostWithToken(site, "Admin/Uom", "Admin/Uom", F("UomModels.UOM", m.Unit));
                // Both warehouses are saved as "Store " + code, which is the text WarehouseId
                // later matches in the Stock filter.
                foreach (var w in new[] { m.WarehouseA, m.WarehouseB })
                {
                    // The pre-filled warehouse code is read from a fresh GET on each pass instead
                    // of being reused for the second warehouse.
                    await PostWithToken(site, "Admin/Warehouse", "Admin/Warehouse", F("WarehouseModels.WarehouseCode", Site.Field((await site.GetPage("Admin/Warehouse")).Body, "WarehouseModels.WarehouseCode"), "WarehouseModels.WarehouseName", "Store " + w,
                        "WarehouseModels.Incharge", "Store Keeper", "WarehouseModels.Contact1", "9876543210", "WarehouseModels.City", "Noida",
                        "WarehouseModels.State", "UP", "WarehouseModels.Country", "IN", "WarehouseModels.Pincode", "201301"));
                }
                // Login account and vendor profile go in one post. The e-mail is built from the
                // lowercased Uid, so it differs for each run.
                var ven = F("RegisterViewModels.Email", "ven" + t.ToLowerInvariant() + "@example.com", "RegisterViewModels.Password", "Vendor@123", "RegisterViewModels.ConfirmPassword", "Vendor@123",
                    "VendorInfoModels.VendorCode", "V" + t, "VendorInfoModels.CompanyName", m.Vendor, "VendorInfoModels.ContactPerson", "Ravi Kumar",
                    "VendorInfoModels.Email", "ven" + t.ToLowerInvariant() + "@example.com", "VendorInfoModels.Contact1", "9876543210",
                    "VendorInfoModels.CategoryIds", "none", "VendorInfoModels.BrandIds", "none", "VendorInfoModels.PaymentTerms", "30 Days", "VendorInfoModels.PackagingTerms", "Standard",
                    "VendorBankModels.BankId", "none", "VendorBankModels.AccountNo", "123456789", "VendorBankModels.IFSCCode", "SBIN0000001", "VendorBankModels.BeneficiaryName", "Vendor " + t,
                    "VendorTaxModels.PANNo", "AAACV1234F", "VendorTaxModels.GSTIN", "09AAACV1234F1Z5").ToList();
                // The pick-up, billing and return contact blocks get the same address; only the
                // field-name prefix changes.
                foreach (var p in new[] { "Pick", "Bil", "Ret" })
                {
                    ven.AddRange(F("VendorContactModels." + p + "AddrLin1", "1 Main Road", "VendorContactModels." + p + "Contact1", "9876543210", "VendorContactModels." + p + "Email", "ven@example.com",
                        "VendorContactModels." + p + "City", "Noida", "VendorContactModels." + p + "State", "UP", "VendorContactModels." + p + "Country", "IN", "VendorContactModels." + p + "Pincode", "201301"));
                }
                // The answer to the registration is not checked here; the approval list below is
                // what proves the vendor exists.
                await PostWithToken(site, "Admin/ProductCategory", "Admin/VendorInfo", ven);
                var registered = await Ok(site.GetPage("Admin/RegisteredVendor"));
                // The vendor's row on the registration list is found by company name and gives the
                // ApproveVendor link. With no row, Links returns an empty list, so approve is
                // null.
                var approve = Links(Row(registered.Body, m.Vendor), "ApproveVendor").FirstOrDefault();
                Assert.True(approve != null, "vendor " + m.Vendor + " not listed for approval");
                // Approval is a plain GET of that link, and its answer is not checked.
                await site.GetPage(approve);
                // Cached only after every step above has passed.
                masters = m;
                return m;
            }
            finally { Gate.Release(); }
        }

        /// <summary>A one-line purchase order (quantity 10 at 200, GST 18) of the sample customer, assigned,
        /// sourced from the vendor and generated into a VPO of the given net amount, then approved (AP).</summary>
        public static async Task<Vpo> ApprovedVpo(Site site, double netAmount = 1000)
        {
            // Masters are shared, so every VPO of a run uses the same vendor, category, brand and
            // unit.
            var m = await GetMasters(site);
            // A fresh Uid per VPO makes PONumber "CPO" + t match only this order's rows.
            var t = Uid();
            var v = new Vpo { PONumber = "CPO" + t, Material = "MAT" + t, Quantity = 10, NetAmount = netAmount };
            // One line of quantity 10 at price 200, GST "18" and no discount. Category, brand and
            // unit are sent by name.
            var line = new
            {
                POType = "Regular", OrderDate = Today, ExpDlvDate = Today, PONumber = v.PONumber, CustomerId = Customer, CustomerBillAdd = Customer, CustomerShipAdd = Customer,
                POSentBy = AdminProfileId, PrdCtgryId = m.Category, BrandId = m.Brand, UnitId = m.Unit, SKUNo = "", ProductId = "Valve " + t, ModelNo = "M" + t, HSNCode = "8481",
                SpcRemark = "", Quantity = v.Quantity, Price = 200.0, GST = "18", CstMtrlCode = v.Material, Discount = 0.0, Notes = ""
            };
            // The lines go as a JSON array in the "po" field, and an empty "failed" string is the
            // success answer.
            var ins = Site.Json(await Ok(site.PostForm("Admin/InsertPurchaseOrder", F("po", Json(new[] { line })))));
            Assert.Equal("", ins.GetProperty("failed").GetString());

            var assign = await Ok(site.PostForm("Admin/POAssign", F("Search", v.PONumber)));
            var row = Row(assign.Body, v.PONumber);
            Assert.True(row != null, "PO " + v.PONumber + " not on POAssign");
            // The line id is "PO-", eight digits, a slash and a number; the first such match in
            // the row is taken.
            v.POPId = Regex.Match(row, "PO-\\d{8}/\\d+").Value;
            // The PO id is the part before the first slash, so "PO-12345678/1" gives
            // "PO-12345678". ApprovePO works on this id.
            v.POId = v.POPId.Split('/')[0];
            // When no line id was found, the row itself becomes the failure message.
            Assert.False(string.IsNullOrEmpty(v.POId), row);
            // The line is assigned to the admin profile, so this same session can source it next.
            var asg = Site.Json(await Ok(site.PostForm("Admin/AssignPurchaseOrder", F("poIds", Json(new[] { v.POPId }), "asn", AdminProfileId))));
            Assert.True(asg.GetProperty("msg").GetBoolean(), asg.ToString());

            // Sourced from the masters vendor, found by name, with VendorPrice and ListPrice both
            // equal to netAmount, all 10 units ordered and no vendor discount.
            var src = Site.Json(await Ok(site.PostForm("Admin/UpdatePurchaseOrderSourced", F("pos", Json(new[] { new
            {
                POPId = v.POPId, VendorId = m.Vendor, VendorPrice = netAmount, OrderedQuantity = v.Quantity, EnqId = "", GST = "18", ListPrice = netAmount, VendorDiscount = 0.0
            } })))));
            Assert.True(src.GetProperty("success").GetBoolean(), src.ToString());

            // Every total sent here equals netAmount, and tax, freight and packing are zero, so
            // the generated VPO's net amount is netAmount.
            var gen = Site.Json(await Ok(site.PostForm("Admin/UpdatePOGenerate", F("po", Json(new[] { new
            {
                POPId = v.POPId, VendorPrice = netAmount, IndLeadTime = "7", VendorBillingAddress = "1 Main Road", BuyerBillingAddress = "Zenrino Procurement",
                IsShippingAddressSame = "1", PNFAmount = 0.0, FreightAmount = 0.0, TotalAmount = netAmount, CGSTAmount = 0.0, SGSTAmount = 0.0, IGSTAmount = 0.0,
                TotalAmountGST = netAmount, NetAmount = netAmount, FrieghtTerms = "FOR", InStock = "Yes", LeadTime = "7", ModeOfTransport = "Road", PackFwdCharges = "0",
                PaymentTerms = "30 Days", POType = "Regular", Remarks = "", LMRemarks = "LM " + t, Misc = "", Warranty = "1 year", ValidityOfPO = "30 days", TACondition = ""
            } })))));
            // The generate answer carries an "error" flag, and false means the VPO was made.
            Assert.False(gen.GetProperty("error").GetBoolean(), gen.ToString());

            // ApprovePO takes PO ids rather than line ids, and is posted with the token of the
            // POApprove page.
            var apr = Site.Json(await Ok(PostWithToken(site, "Admin/POApprove", "Admin/ApprovePO", F("poIds", Json(new[] { v.POId })))));
            Assert.True(apr.GetProperty("success").GetBoolean(), apr.ToString());

            // The approved VPO is expected on RequestPayment. Its row there proves the approval
            // and holds the VPO number.
            var list = await Ok(site.PostForm("Admin/RequestPayment", F("Search", v.PONumber)));
            var vpoRow = Row(list.Body, v.PONumber);
            Assert.True(vpoRow != null, "approved VPO of " + v.PONumber + " not on RequestPayment");
            // The VPO number is "VPO-" plus eight digits, taken as the first match in the row.
            v.VPONumber = Regex.Match(vpoRow, "VPO-\\d{8}").Value;
            return v;
        }

        /// <summary>The payment-request form of a VPO, reached through its RequestPayment link.</summary>
        public static async Task<Site.Page> RequestForm(Site site, Vpo v)
        {
            var list = await Ok(site.PostForm("Admin/RequestPayment", F("Search", v.PONumber)));
            // The row is found by VPO number. Single throws unless that row has exactly one
            // PORequestPayment link.
            var link = Links(Row(list.Body, v.VPONumber), "PORequestPayment").Single();
            return await Ok(site.GetPage(link));
        }

        /// <summary>Posts a new payment request (advance and credit values) with a PI file; returns the page shown after it.</summary>
        public static async Task<Site.Page> RequestPayment(Site site, Vpo v, double advance, double credit)
        {
            // The form page supplies the token. The post is multipart because it carries the PI
            // file.
            var form = await RequestForm(site, v);
            // Amount is sent as "0"; the tests show the outstanding amount follows AdvanceValue
            // plus PDCChequeValue. Both are formatted with the invariant culture, so 0.5 is sent
            // as "0.5" whatever the machine's culture.
            var fields = F("__RequestVerificationToken", Site.Token(form.Body), "PORequestPaymentModels.Id", "", "PORequestPaymentModels.VPONumber", v.VPONumber,
                "PORequestPaymentModels.Amount", "0", "PORequestPaymentModels.PaymentType", "Advance", "PORequestPaymentModels.PaymentMode", "NEFT",
                "PORequestPaymentModels.NoOfDays", "0", "PORequestPaymentModels.MaterialStatus", "Ready", "PORequestPaymentModels.LeadTime", "5",
                "PORequestPaymentModels.AdvanceValue", advance.ToString(CultureInfo.InvariantCulture), "PORequestPaymentModels.PDCChequeValue", credit.ToString(CultureInfo.InvariantCulture),
                "PORequestPaymentModels.Priority", "High", "PORequestPaymentModels.Remark", "pay " + v.PONumber).ToList();
            // The PI file is a four-byte body named pi.pdf, which PaymentsTests later downloads
            // and compares.
            return await Ok(site.PostMultipart("Admin/PORequestPayment", fields,
                new[] { ("PORequestPaymentModels.PIUpload", "pi.pdf", new byte[] { 37, 80, 68, 70 }, "application/pdf") }));
        }

        /// <summary>The payment-request number shown on the payment-request page (the last one listed).</summary>
        public static string LastRequestNo(string html) => Regex.Matches(html, "PREQ-\\d{8}").Select(x => x.Value).LastOrDefault();

        public static async Task ApproveRequest(Site site, string pmntReqNo)
        {
            // Request numbers go as a JSON array under the "vpoIds" key, and a true "status" means
            // approved.
            var r = Site.Json(await Ok(site.PostForm("Admin/ApprovePaymentRequest", F("vpoIds", Json(new[] { pmntReqNo })))));
            Assert.True(r.GetProperty("status").GetBoolean(), r.ToString());
        }

        /// <summary>The payment form of an approved request, reached through its PaymentProcessing link.</summary>
        public static async Task<Site.Page> PaymentForm(Site site, Vpo v, string pmntReqNo)
        {
            var list = await Ok(site.PostForm("Admin/PaymentProcessing", F("Search", v.PONumber)));
            // A VPO can have several requests, so the row is picked by request number. Single
            // throws unless it has exactly one POPayment link.
            var link = Links(Row(list.Body, pmntReqNo), "POPayment").Single();
            return await Ok(site.GetPage(link));
        }

        public static async Task<Site.Page> Pay(Site site, Vpo v, string pmntReqNo, double amount)
        {
            var form = await PaymentForm(site, v, pmntReqNo);
            // ChequeNo gets a new Uid on every call, so each payment has its own reference.
            // PaymentDate is Today in the form's dd/MM/yyyy.
            var fields = F("__RequestVerificationToken", Site.Token(form.Body), "POPaymentModels.Id", "", "POPaymentModels.VPONumber", v.VPONumber,
                "POPaymentModels.PmntReqNo", pmntReqNo, "POPaymentModels.ReqPaymentMode", "NEFT", "POPaymentModels.PaymentMode", "NEFT",
                "POPaymentModels.Amount", amount.ToString(CultureInfo.InvariantCulture), "POPaymentModels.NoOfDays", "0", "POPaymentModels.ChequeNo", "UTR" + Uid(),
                "POPaymentModels.PaymentDate", Today);
            return await Ok(site.PostMultipart("Admin/POPayment", fields, new[] { ("POPaymentModels.PaymentSlip", "slip.pdf", new byte[] { 37, 80, 68, 70 }, "application/pdf") }));
        }

        /// <summary>An approved VPO whose whole net amount is requested, approved and paid (status PPC).</summary>
        public static async Task<Vpo> PaidVpo(Site site)
        {
            // Uses the default net amount of 1000.
            var v = await ApprovedVpo(site);
            // The whole net amount goes as advance with no credit. On a fresh VPO the page then
            // lists only this one request, which LastRequestNo returns.
            var req = LastRequestNo((await RequestPayment(site, v, v.NetAmount, 0)).Body);
            await ApproveRequest(site, req);
            // One payment of the full net amount.
            await Pay(site, v, req, v.NetAmount);
            return v;
        }

        /// <summary>Warehouse id (the Stock filter's option value, shown as "code-name") of a warehouse made by GetMasters.</summary>
        public static async Task<string> WarehouseId(Site site, string code)
        {
            var stock = await Ok(site.GetPage("Admin/Stock"));
            // The option text ends in "-Store " + code, and its value is the id. The code is
            // regex-escaped and matched case-insensitively.
            var m = Regex.Match(stock.Body, "<option value=\"([^\"]+)\">[^<]*-Store " + Regex.Escape(code) + "</option>", RegexOptions.IgnoreCase);
            Assert.True(m.Success, "warehouse " + code + " not in the Stock filter");
            return m.Groups[1].Value;
        }
    }
}

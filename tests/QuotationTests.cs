/*
 * Drives the site's quotation workflow over HTTP from a Site session, reading identifiers back out
 * of the returned HTML with regular expressions. QuotFlow builds the data each test needs. It
 * creates the masters and one approved vendor, which is cached for the whole process. It then
 * inserts enquiry lines, assigns and sources them, quotes them and generates a quotation. Tests
 * call these steps in that order, then approve, reject or download, and check which list page each
 * line or quotation number appears on. Every test uses its own random day and unique product
 * names, and the posts that issue the next number are serialized through Gate.
 */
using System.Globalization;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using static Vendor_Zenrino.Tests.Site;

namespace Vendor_Zenrino.Tests
{
    /// <summary>
    /// Builds quotation and backstage test data through the site's own form and JSON actions
    /// (masters, vendor registration and approval, enquiry insert/assign/source, PO insert/assign/source/generate).
    /// </summary>
    internal static class QuotFlow
    {
        /// <summary>
        /// Vendor creates these as masters; enquiry lines then refer to them by name. The vendor
        /// form lists the brand in upper case, so it is looked up upper-cased.
        /// </summary>
        public const string Category = "QT Category", Brand = "QT Brand", Unit = "QTU";
        /// <summary>
        /// One id serves as customer, billing and shipping address. The tests expect this name in
        /// the approval row and in the quotation PDF.
        /// </summary>
        public const string CustomerId = "1001", CustomerName = "Northwind Traders";
        // Enquiry, quotation, PO and VPO numbers are "last number + 1"; one writer at a time from this process.
        public static readonly SemaphoreSlim Gate = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Company name of the approved vendor, shared by every test in the process. It is read and
        /// set only while Gate is held, and stays null until an approval has gone through.
        /// </summary>
        private static string vendor;

        /// <summary>
        /// India time (UTC+5:30) taken from UTC, so it does not depend on the machine's zone. It is
        /// used wherever an expectation depends on the current month or day, such as the QT-yyMM
        /// prefix or the approval date.
        /// </summary>
        public static DateTime IstNow => DateTime.UtcNow.AddHours(5.5);
        /// <summary>
        /// The invariant culture keeps '/' as the separator whatever the current culture is.
        /// </summary>
        public static string D(DateTime d) => d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        /// <summary>A day of its own for one test's rows, so date-range searches find just them.</summary>
        public static DateTime OwnDay() => new DateTime(2001, 1, 1).AddDays(Random.Shared.Next(0, 9000));

        /// <summary>
        /// Builds a dictionary from alternating names and values, e.g. F("a","1","b","2") gives
        /// {a:1, b:2}. A repeated name keeps its last value, and an odd count throws on the final
        /// name.
        /// </summary>
        public static Dictionary<string, string> F(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>
        /// Fails the test unless the post answers 200, then parses the body as JSON.
        /// </summary>
        public static async Task<JsonElement> PostJson(Site s, string url, Dictionary<string, string> fields)
        {
            var page = await s.PostForm(url, fields);
            Assert.True(page.Status == HttpStatusCode.OK, url + ": " + page);
            return Site.Json(page);
        }

        /// <summary>
        /// Finds the first option whose whole text equals text, ignoring case, and returns its
        /// decoded value attribute. It returns null when no option matches or when the value comes
        /// after the closing '&gt;'.
        /// </summary>
        public static string OptionValue(string html, string text)
        {
            var m = Regex.Match(html, "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The table row (tr ... /tr) carrying the given attribute value, or null.</summary>
        public static string Row(string html, string attr, string value)
        {
            // The lazy match ends at the first closing tr. Whitespace between tags is then
            // removed, so assertions such as "<td>a</td><td>b</td>" hold however the page is
            // indented.
            var m = Regex.Match(html, "<tr[^>]*" + attr + "=\"" + Regex.Escape(value) + "\"[^>]*>.*?</tr>", RegexOptions.Singleline);
            return m.Success ? Regex.Replace(m.Value, @">\s+<", "><") : null;
        }

        public static string Href(string row, string action)
        {
            // A null row yields null. The first href containing action is taken, and its leading
            // slash is trimmed so it can be passed to the other Site calls as a relative path.
            var m = Regex.Match(row ?? "", "href=\"([^\"]*" + action + "[^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).TrimStart('/') : null;
        }

        public static async Task<string> AdminProfileId(Site s)
        {
            // The profile id is read from the "Super Admin" entry of the PO report page's
            // dropdown.
            var id = OptionValue((await s.GetPage("Admin/POReport")).Body, "Super Admin");
            Assert.NotNull(id);
            return id;
        }

        /// <summary>Category, brand and unit through the master screens (already there: refused as duplicate), then an approved vendor.</summary>
        public static async Task<string> Vendor(Site s)
        {
            // Gate is held for the whole setup, so concurrent first callers wait and then get the
            // cached name. SemaphoreSlim is not reentrant, so this must never be called while Gate
            // is already held.
            await Gate.WaitAsync();
            try
            {
                if (vendor != null) return vendor;
                // One token, taken from the Quoted page, is reused for all three master posts.
                var token = await s.GetToken("Admin/Quoted");
                // The category code is read from the form's own field. The three responses are not
                // checked, so runs where the masters already exist still go on.
                await s.PostForm("Admin/ProductCategory", F("__RequestVerificationToken", token, "ProductCategoryModels.Code", Site.Field((await s.GetPage("Admin/ProductCategory")).Body, "ProductCategoryModels.Code"), "ProductCategoryModels.Description", Category));
                await s.PostForm("Admin/ProductBrand", F("__RequestVerificationToken", token, "ProductBrandModels.Name", Brand));
                await s.PostForm("Admin/Uom", F("__RequestVerificationToken", token, "UomModels.UOM", Unit));

                var form = (await s.GetPage("Admin/VendorInfo")).Body;
                // Uid keeps each run's vendor name, and the mail derived from it, unique.
                var name = "QuotVendor" + Uid();
                var mail = name.ToLowerInvariant() + "@quot.local";
                var f = F("__RequestVerificationToken", Site.Token(form),
                    "RegisterViewModels.Email", mail, "RegisterViewModels.Password", "Vend@1234", "RegisterViewModels.ConfirmPassword", "Vend@1234",
                    "VendorInfoModels.VendorCode", "X", "VendorInfoModels.CompanyName", name, "VendorInfoModels.Email", mail,
                    "VendorInfoModels.ContactPerson", "Ravi Kumar", "VendorInfoModels.Contact1", "9811111111",
                    "VendorInfoModels.CategoryIds", OptionValue(form, Category), "VendorInfoModels.BrandIds", OptionValue(form, Brand.ToUpperInvariant()),
                    "VendorInfoModels.PaymentTerms", "30 Days", "VendorInfoModels.PackagingTerms", "Standard",
                    "VendorTaxModels.PANNo", "AAAPQ1234Q", "VendorTaxModels.GSTIN", "07AAAPQ1234Q1Z5",
                    "VendorBankModels.BankId", "Bank", "VendorBankModels.AccountNo", "1234567890", "VendorBankModels.IFSCCode", "BANK0000001", "VendorBankModels.BeneficiaryName", name);
                // Each of the three address groups gets the same seven fields, e.g.
                // VendorContactModels.PickCity = Delhi.
                foreach (var p in new[] { "Pick", "Bil", "Ret" })
                {
                    foreach (var kv in new[] { ("AddrLin1", "1 Main Road"), ("Contact1", "9811111111"), ("Email", mail), ("City", "Delhi"), ("State", "Delhi"), ("Country", "India"), ("Pincode", "110001") })
                        f["VendorContactModels." + p + kv.Item1] = kv.Item2;
                }
                await s.PostForm("Admin/VendorInfo", f);
                var review = (await s.GetPage("Admin/RegisteredVendor")).Body;
                // The tempered pattern never crosses a closing tr, so it returns only the review
                // row that contains the new vendor's name.
                var row = Regex.Match(review, "<tr(?:(?!</tr>).)*" + name + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
                // The approval is a plain GET on the row's link.
                var approve = Href(row, "ApproveVendor");
                Assert.True(approve != null, "vendor " + name + " not listed for review");
                await s.GetPage(approve);
                // The name is cached only after approval. If the assert above fails, vendor stays
                // null and the next call starts again.
                return vendor = name;
            }
            finally { Gate.Release(); }
        }

        /// <summary>Inserts an enquiry of the given lines on the given day; returns its EnqPIds (in line order).</summary>
        public static async Task<List<string>> Enquiry(Site s, DateTime day, string enqType, params (string Product, double Qty, double Price)[] lines)
        {
            // The masters and the vendor must exist before any line names them.
            await Vendor(s); // the masters the lines name
            var who = await AdminProfileId(s);
            // Serializes one object per line. Each object repeats the shared header and derives
            // its model number and material code from the product, with an end date seven days
            // after the enquiry date.
            var json = JsonSerializer.Serialize(lines.Select(l => new
            {
                EnqType = enqType, Type = "STANDARD", EnquiryDate = D(day), EndDate = D(day.AddDays(7)), CustomerId, CustomerBillAdd = CustomerId, CustomerShipAdd = CustomerId,
                EnqSentBy = who, ProductId = l.Product, ModelNo = "M-" + l.Product, PrdCtgryId = Category, BrandId = Brand, UnitId = Unit, HSNCode = "8481",
                SpcRemark = "", Quantity = l.Qty, Price = l.Price, CstMtrlCode = "CM-" + l.Product, Notes = ""
            }));
            // Gate is held only around the insert, so the report reads do not block other writers.
            // After each insert the day's report is scanned for every product. If any is missing,
            // the insert is posted again, up to three times in all.
            for (int attempt = 0; attempt < 3; attempt++)
            {
                await Gate.WaitAsync();
                try { await s.PostForm("Admin/InsertEnquiry", F("enq", json)); }
                finally { Gate.Release(); }
                var report = await EnquiryReport(s, day, "");
                // Takes the data-enqpid of the row whose cell shows the product upper-cased. A
                // missing row gives an empty group, so ids keep line order, e.g. two lines give
                // two ids.
                var ids = lines.Select(l => Regex.Match(report, "data-enqpid=\"([^\"]*)\">(?:(?!</tr>).)*<td>" + l.Product.ToUpperInvariant() + "</td>", RegexOptions.Singleline).Groups[1].Value).ToList();
                if (ids.All(i => i != "")) return ids;
            }
            throw new Exception("enquiry not inserted");
        }

        /// <summary>
        /// Start and end are the same day. With OwnDay spreading tests over roughly 9000 days from
        /// 2001, the report usually holds only the calling test's rows.
        /// </summary>
        public static async Task<string> EnquiryReport(Site s, DateTime day, string enqType, string type = "")
        {
            var token = await s.GetToken("Admin/EnquiryReport");
            var page = await s.PostForm("Admin/EnquiryReport", F("__RequestVerificationToken", token, "StartDate", D(day), "EndDate", D(day), "EnquiryType", enqType, "Type", type, "Customer", "", "User", "", "Search", ""));
            Assert.True(page.Status == HttpStatusCode.OK, page.ToString());
            return page.Body;
        }

        /// <summary>Enquiry lines assigned to the SupAdmin and sourced from the test vendor at the given vendor prices.</summary>
        public static async Task Sourced(Site s, List<string> enqPIds, double qty, params double[] vendorPrices)
        {
            var ven = await Vendor(s);
            // The assign response reports "Success" while the sourcing response reports "success".
            // GetProperty is case-sensitive, so each check uses the form its action returns.
            var asn = await PostJson(s, "Admin/AssignEnquiry", F("enqIds", JsonSerializer.Serialize(enqPIds), "asn", await AdminProfileId(s)));
            Assert.True(asn.GetProperty("Success").GetBoolean(), asn.ToString());
            // Every line gets the same ordered quantity, which replaces the enquiry's quantity.
            // vendorPrices is indexed by line position, so it needs at least one price per id.
            var src = await PostJson(s, "Admin/UpdateSourced", F("enqs", JsonSerializer.Serialize(enqPIds.Select((id, i) => new
            {
                EnqPId = id, OrderedQuantity = qty, ListPrice = 0, GST = 18, Vendor1Id = ven, Vendor1Price = vendorPrices[i], Vendor1Discount = 0, Vendor2Id = "", Vendor3Id = ""
            }))));
            Assert.True(src.GetProperty("success").GetBoolean(), src.ToString());
        }

        /// <summary>Quotes the lines from the Quoted page (with its anti-forgery token).</summary>
        public static async Task<JsonElement> Quote(Site s, List<string> enqPIds, double vendorPrice, double quotePrice)
        {
            // UpdateQuoted needs the token from the Quoted page.
            var token = await s.GetToken("Admin/Quoted");
            var ven = await Vendor(s);
            // Margin is the percentage of the quote price, e.g. vendor 812.5 and quote 1000 give
            // (187.5 × 100) / 1000 = 18.75.
            return await PostJson(s, "Admin/UpdateQuoted", F("__RequestVerificationToken", token, "enqs", JsonSerializer.Serialize(enqPIds.Select(id => new
            {
                EnqPId = id, VendorId = ven, VendorPrice = vendorPrice, VendorDiscount = 0, QuotePrice = quotePrice, QuoteDiscount = 0,
                Margin = Math.Round((quotePrice - vendorPrice) * 100 / quotePrice, 2)
            }))));
        }

        /// <summary>Generates one quotation of the lines as the Quotation page does (taxes split CGST/SGST); returns its number.</summary>
        public static async Task<string> Generate(Site s, string enqId, List<string> enqPIds, double amount, double gst, double pnf, double freight)
        {
            // The consignor id is the value of the named option on the Quotation page.
            var consignor = OptionValue((await s.GetPage("Admin/Quotation")).Body, "Zenrino Procurement - Uttar Pradesh");
            // Tax is computed on amount only, not on packing or freight. For example, 2000 at 18
            // gives 360, split 180 CGST and 180 SGST, and the net is 2000 + 50 + 25 + 360 = 2435.
            // Every line carries these same whole-quotation totals.
            var tax = amount * gst / 100;
            var json = JsonSerializer.Serialize(enqPIds.Select(id => new
            {
                EnqPId = id, Discount = 0, IndLeadTime = "2 weeks", CustomerBillingAddress = CustomerId, BuyerBillingAddress = consignor, IsShippingAddressSame = "1",
                PNFAmount = pnf, FreightAmount = freight, TotalAmount = amount + pnf + freight, CGSTAmount = tax / 2, SGSTAmount = tax / 2, IGSTAmount = 0,
                TotalAmountGST = tax, NetAmount = amount + pnf + freight + tax, FrieghtTerms = "FOR", InStock = "Yes", LeadTime = "2 weeks", ModeOfTransport = "Road",
                PackFwdCharges = "Included", PaymentTerms = "30 Days", EnqType = "RFQ", Remarks = "Quoted as asked", LMRemarks = "", Misc = "", Warranty = "12 months",
                ValidityOfQuot = "30 days", TACondition = "Ex works"
            }));
            // Generating issues the next quotation number, so the post runs under Gate, with its
            // token fetched inside.
            await Gate.WaitAsync();
            try
            {
                var r = await PostJson(s, "Admin/UpdateQuotation", F("enq", json, "__RequestVerificationToken", await s.GetToken("Admin/Quotation")));
                Assert.True(r.GetProperty("Success").GetBoolean(), r.ToString());
            }
            finally { Gate.Release(); }
            // The new number is read from the approval list's row for the enquiry. An empty string
            // results if that row carries no data-quotno.
            var row = Row(await SearchPage(s, "QuotationApprove", enqId), "data-enqid", enqId);
            Assert.NotNull(row);
            return Regex.Match(row, "data-quotno=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// The token comes from the same page the form posts to. Extra pairs in more are added
        /// after the standard fields and overwrite any with the same name.
        /// </summary>
        public static async Task<string> SearchPage(Site s, string action, string search, string start = "", string end = "", params string[] more)
        {
            var f = F("__RequestVerificationToken", await s.GetToken("Admin/" + action), "Search", search, "StartDate", start, "EndDate", end);
            for (int i = 0; i < more.Length; i += 2) f[more[i]] = more[i + 1];
            var page = await s.PostForm("Admin/" + action, f);
            Assert.True(page.Status == HttpStatusCode.OK, action + ": " + page);
            return page.Body;
        }

        /// <summary>EnqId of an EnqPId ("ENQ-yymmNNNN/1" → "ENQ-yymmNNNN").</summary>
        public static string EnqId(string enqPId) => enqPId.Split('/')[0];
    }

    /// <summary>
    /// Each test runs a full flow against the site, from enquiry insert to the step under test.
    /// </summary>
    public class QuotationTests
    {
        /// <summary>
        /// The fractional vendor price checks that decimals survive sourcing and quoting.
        /// </summary>
        [Fact]
        public async Task Quote_SourcedLine_BecomesQuotedWithChosenVendorAndPrice_OnlyWithToken()
        {
            using var s = Site.Admin();
            var p = "QQ" + Site.Uid();
            var day = QuotFlow.OwnDay();
            var ids = await QuotFlow.Enquiry(s, day, "RFQ", (p, 4, 100));
            await QuotFlow.Sourced(s, ids, 4, 812.5);

            // The Quoted page is read without a filter. The row must offer the vendor with its
            // sourced price.
            var quoted = QuotFlow.Row((await s.GetPage("Admin/Quoted")).Body, "data-enqpid", ids[0]);
            Assert.NotNull(quoted);
            Assert.Contains("<option value=\"" + await QuotFlow.Vendor(s) + "\" data-price=\"812.5\"", quoted);

            // UpdateQuoted checks the anti-forgery token: without it nothing changes.
            var noToken = await s.PostForm("Admin/UpdateQuoted", QuotFlow.F("enqs", "[]"));
            // Only a non-OK status is asserted, not which status it is.
            Assert.NotEqual(HttpStatusCode.OK, noToken.Status);

            var r = await QuotFlow.Quote(s, ids, 812.5, 1000);
            Assert.True(r.GetProperty("Status").GetBoolean(), r.ToString());

            // Once quoted, the line leaves the Quoted list and appears on the Quotation list with
            // vendor, vendor price, quote price and a Q cell.
            Assert.Null(QuotFlow.Row(await QuotFlow.SearchPage(s, "Quoted", QuotFlow.EnqId(ids[0])), "data-enqpid", ids[0]));
            var line = QuotFlow.Row(await QuotFlow.SearchPage(s, "Quotation", QuotFlow.EnqId(ids[0])), "data-enqpid", ids[0]);
            Assert.NotNull(line);
            Assert.Contains("<td>" + await QuotFlow.Vendor(s) + "</td><td>812.5</td><td>1000</td>", line);
            Assert.Contains("<td>Q</td>", line);
        }

        [Fact]
        public async Task Generate_QuotedLines_GetOneQuotationNumberWithTheirSums()
        {
            using var s = Site.Admin();
            var p = "QG" + Site.Uid();
            var ids = await QuotFlow.Enquiry(s, QuotFlow.OwnDay(), "RFQ", (p + "A", 2, 100), (p + "B", 3, 100));
            await QuotFlow.Sourced(s, ids, 2, 400, 400);
            await QuotFlow.Quote(s, ids, 400, 500);

            // Amount 2000 is 2 lines × 2 units × 500, with packing 50 and freight 25 added on top.
            var qt = await QuotFlow.Generate(s, QuotFlow.EnqId(ids[0]), ids, 2000, 18, 50, 25);

            var now = QuotFlow.IstNow;
            // The number is QT-, then the India-time year and month, then four digits.
            Assert.Matches("^QT-" + now.ToString("yyMM") + "\\d{4}$", qt);
            // In the expected row, the last cell 20 is the margin: (500 − 400) × 100 / 500.
            // Packing and freight do not enter the sums checked.
            var row = QuotFlow.Row(await QuotFlow.SearchPage(s, "QuotationApprove", QuotFlow.EnqId(ids[0])), "data-quotno", qt);
            // Sums over both lines (quantity 2 each after sourcing) with 18 % GST: quote 2 × 2 × 500 × 1.18, vendor 2 × 2 × 400 × 1.18.
            Assert.Contains("<td>" + QuotFlow.CustomerName + "</td><td>" + await QuotFlow.Vendor(s) + "</td><td>1888</td><td>2360</td><td>20</td>", row);
            // Both lines leave the Quotation list once generated.
            foreach (var id in ids)
            {
                Assert.Null(QuotFlow.Row(await QuotFlow.SearchPage(s, "Quotation", QuotFlow.EnqId(id)), "data-enqpid", id));
            }
        }

        [Fact]
        public async Task Approve_GeneratedQuotation_MovesToApprovedList()
        {
            using var s = Site.Admin();
            var ids = await QuotFlow.Enquiry(s, QuotFlow.OwnDay(), "RFQ", ("QA" + Site.Uid(), 1, 100));
            await QuotFlow.Sourced(s, ids, 1, 90);
            await QuotFlow.Quote(s, ids, 90, 120);
            var enqId = QuotFlow.EnqId(ids[0]);
            var qt = await QuotFlow.Generate(s, enqId, ids, 120, 18, 0, 0);

            // Approval is keyed by enquiry id, not by quotation number.
            var r = await QuotFlow.PostJson(s, "Admin/ApproveQuotation", QuotFlow.F("enqIds", JsonSerializer.Serialize(new[] { enqId })));
            Assert.True(r.GetProperty("success").GetBoolean(), r.ToString());

            Assert.Null(QuotFlow.Row(await QuotFlow.SearchPage(s, "QuotationApprove", enqId), "data-quotno", qt));
            var today = QuotFlow.D(QuotFlow.IstNow);
            // The approved list is searched over today's India date only.
            var row = QuotFlow.Row(await QuotFlow.SearchPage(s, "QuotationApproved", enqId, today, today), "data-quotno", qt);
            Assert.NotNull(row);
            Assert.Contains("<td>" + QuotFlow.D(QuotFlow.IstNow) + "</td><td>" + enqId + "</td>", row);
            Assert.Contains("Super Admin", row);

            // the approved quotation and a PO ordered today give the conversion chart its row for this month
            var t = Site.Uid();
            await Po.CreatePO(s, Po.Line(await Po.GetMasters(s), "CV-" + t, "CONV " + t, 1, 50));
            var chart = await s.GetJson("Admin/GetConversionChart");
            // An entry for the current India year and month must be present. Any earlier entry for
            // this month would also satisfy it.
            Assert.Contains(chart.EnumerateArray(), r => r.GetProperty("PQYear").GetInt32() == QuotFlow.IstNow.Year && r.GetProperty("PQMonth").GetInt32() == QuotFlow.IstNow.Month);
        }

        [Fact]
        public async Task Reject_Quotation_BackToSourcedWithRemark_PricesUnchanged()
        {
            using var s = Site.Admin();
            var ids = await QuotFlow.Enquiry(s, QuotFlow.OwnDay(), "RFQ", ("QR" + Site.Uid(), 2, 100));
            var enqId = QuotFlow.EnqId(ids[0]);
            await QuotFlow.Sourced(s, ids, 2, 75.5);
            await QuotFlow.Quote(s, ids, 75.5, 99);
            // Amount 198 is 2 units × 99.
            var qt = await QuotFlow.Generate(s, enqId, ids, 198, 18, 0, 0);

            // Rejected from the list with a remark: back to sourced, quotation gone, Vendor1Price as sourced.
            var remark = "Price too high " + Site.Uid();
            // The list rejection takes quotation numbers and one remark for all of them.
            var r = await QuotFlow.PostJson(s, "Admin/QuotationNotApprovedList", QuotFlow.F("quotNos", JsonSerializer.Serialize(new[] { qt }), "napprmk", remark));
            Assert.True(r.GetProperty("success").GetBoolean(), r.ToString());
            Assert.Null(QuotFlow.Row(await QuotFlow.SearchPage(s, "QuotationApprove", enqId), "data-quotno", qt));
            var quoted = QuotFlow.Row(await QuotFlow.SearchPage(s, "Quoted", enqId), "data-enqpid", ids[0]);
            // The sourced price of 75.5 is still offered after rejection.
            Assert.Contains("data-price=\"75.5\"", quoted);

            // Quoted again, the remark shows on the quotation screen; rejected by the row's link, the price still holds.
            await QuotFlow.Quote(s, ids, 75.5, 99);
            // The remark from the first rejection shows on the line's Quotation row.
            Assert.Contains("<td>" + remark + "</td>", QuotFlow.Row(await QuotFlow.SearchPage(s, "Quotation", enqId), "data-enqpid", ids[0]));
            var qt2 = await QuotFlow.Generate(s, enqId, ids, 198, 18, 0, 0);
            // The second quotation is rejected through the link in its own approval row.
            var link = QuotFlow.Href(QuotFlow.Row(await QuotFlow.SearchPage(s, "QuotationApprove", enqId), "data-quotno", qt2), "QuotationNotApproved");
            // The link answers with a redirect status rather than a page.
            Assert.Equal(HttpStatusCode.Redirect, (await s.GetPage(link)).Status);
            Assert.Contains("data-price=\"75.5\"", QuotFlow.Row(await QuotFlow.SearchPage(s, "Quoted", enqId), "data-enqpid", ids[0]));
        }

        [Fact]
        public async Task Download_ApprovedQuotation_IsPdfNamingCustomerLinesAndAmountInWords_CopyOnDisk()
        {
            using var s = Site.Admin();
            var p = "QP" + Site.Uid();
            var ids = await QuotFlow.Enquiry(s, QuotFlow.OwnDay(), "RFQ", (p + "X", 2, 100), (p + "Y", 2, 100));
            var enqId = QuotFlow.EnqId(ids[0]);
            await QuotFlow.Sourced(s, ids, 2, 400, 400);
            await QuotFlow.Quote(s, ids, 400, 500);
            // 2 lines × 2 × 500 = 2000, + 18 % GST = 2360.
            var qt = await QuotFlow.Generate(s, enqId, ids, 2000, 18, 0, 0);
            await QuotFlow.PostJson(s, "Admin/ApproveQuotation", QuotFlow.F("enqIds", JsonSerializer.Serialize(new[] { enqId })));
            var link = QuotFlow.Href(QuotFlow.Row(await QuotFlow.SearchPage(s, "QuotationApproved", enqId), "data-quotno", qt), "DownloadQuotation");

            // Local time picks the year and month folder where the copy is expected, e.g. month 3
            // gives folder "3".
            var started = DateTime.Now;
            // The raw client is used so the headers and bytes can be checked directly.
            var response = await s.Client.GetAsync(link);
            var pdf = await response.Content.ReadAsByteArrayAsync();

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("application/pdf", response.Content.Headers.ContentType?.MediaType);
            Assert.StartsWith("attachment", string.Join(";", response.Content.Headers.GetValues("Content-Disposition")));
            // A PDF begins with the bytes "%PDF".
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            var text = PdfText(pdf);
            Assert.Contains(QuotFlow.CustomerName, text);
            Assert.Contains(qt, text);
            Assert.Contains(p + "X", text);
            Assert.Contains(p + "Y", text);
            // 2000 plus 18 % GST, formatted with a thousands separator and two decimals.
            Assert.Contains("2,360.00", text);
            Assert.Contains("Indian Rupees Two Thousand Three Hundred and Sixty Only", text);

            var folder = Path.Combine(Site.RepoRoot, "src", "Content", "Quotations", started.Year.ToString(), started.Month.ToString());
            // Some PDF in this month's folder must be byte-for-byte the downloaded file.
            Assert.Contains(Directory.GetFiles(folder, "*.pdf"), f => File.ReadAllBytes(f).SequenceEqual(pdf));
        }

        /// <summary>The text shown by the PDF: literal strings of the (inflated) content streams, joined by spaces.</summary>
        private static string PdfText(byte[] pdf)
        {
            // Latin-1 maps each byte to one character, so string offsets equal byte offsets in
            // pdf.
            var raw = Encoding.Latin1.GetString(pdf);
            var sb = new StringBuilder();
            // The pattern also matches the tail of "endstream". Such spans, like uncompressed
            // streams, fail to inflate and are skipped by the catch.
            foreach (Match m in Regex.Matches(raw, "stream\r?\n"))
            {
                var start = m.Index + m.Length;
                var end = raw.IndexOf("endstream", start, StringComparison.Ordinal);
                if (end < 0) continue;
                try
                {
                    // ZLibStream expects the zlib header that Flate-encoded PDF streams carry.
                    using var z = new ZLibStream(new MemoryStream(pdf, start, end - start), CompressionMode.Decompress);
                    using var r = new StreamReader(z, Encoding.Latin1);
                    var content = r.ReadToEnd();
                    // Takes each parenthesized literal, allowing backslash escapes inside. Each
                    // escape is reduced to the character after its backslash.
                    foreach (Match t in Regex.Matches(content, @"\(((?:\\.|[^\\)])*)\)"))
                        sb.Append(Regex.Replace(t.Groups[1].Value, @"\\(.)", "$1")).Append(' ');
                }
                catch (InvalidDataException) { }
            }
            // Runs of whitespace collapse to one space, so a phrase split across several literals
            // at its spaces still matches.
            return Regex.Replace(sb.ToString(), @"\s+", " ");
        }
    }
}

/*
 * Integration tests drive the admin web pages over HTTP through Site sessions, following enquiry
 * lines from intake through assignment, vendor requests, vendor pricing, regret and hold. GetSetup
 * builds the shared master data once behind a semaphore and caches it in a static field, and each
 * test calls it right after opening its session. NewEnquiry posts a line as JSON, finds it on the
 * Enquiries list by its upper-cased product name and returns its data-enqpid id, optionally
 * assigning it. State is read back by scraping HTML with regular expressions: Row picks a table
 * row holding a text, and Attr and Option pull attribute and select values out of it.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using static Vendor_Zenrino.Tests.Site;

namespace Vendor_Zenrino.Tests
{
    /// <summary>Enquiries: intake, edit/delete, assign, vendor requests, sourcing, regret and hold.</summary>
    public class EnquiryTests
    {
        /// <summary>
        /// Values made once and shared by every test: the names typed into the master forms, and
        /// the option values or JSON ids read back from the enquiry form.
        /// </summary>
        private sealed class Setup
        {
            /// <summary>
            /// Category, Brand and Unit hold the posted names, which enquiry lines and sheets refer
            /// to by name; CategoryId, Customer, Bill, Ship and Admin hold option values or ids
            /// scraped from pages.
            /// </summary>
            public string Category, CategoryId, Brand, Unit, Customer, CustomerName, Bill, Ship, Admin;
            public string[] Vendors;
        }

        /// <summary>
        /// Holds one slot, so GetSetup runs for one caller at a time and parallel tests cannot
        /// create the master data twice.
        /// </summary>
        private static readonly SemaphoreSlim Gate = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Stays null until a GetSetup call completes without throwing; after that every call
        /// returns this same instance.
        /// </summary>
        private static Setup setup;




        /// <summary>Posts form fields with the anti-forgery token of the given page.</summary>
        private static async Task<Site.Page> PostForm(Site site, string tokenPage, string url, List<KeyValuePair<string, string>> fields)
        {
            // The token is read from tokenPage, which can differ from url; for example, the edit
            // test takes the token from the edit page and posts it to Admin/EditEnquiry.
            var token = await site.GetToken(tokenPage);
            Assert.False(string.IsNullOrEmpty(token), "no anti-forgery token on " + tokenPage);
            // Appends to the caller's list, so the list passed in is changed and should not be
            // posted a second time.
            fields.Add(new KeyValuePair<string, string>("__RequestVerificationToken", token));
            return await site.PostForm(url, fields);
        }

        /// <summary>Posts an AJAX call (form-encoded) and returns its JSON reply.</summary>
        private static async Task<JsonElement> Ajax(Site site, string url, params string[] kv) => Site.Json(await Ok(site.PostForm(url, F(kv))));

        /// <summary>The table row (tr) holding the text, or null.</summary>
        private static string Row(string html, string text) =>
            Regex.Matches(html ?? "", "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text));

        /// <summary>
        /// Returns the decoded first quoted value after attr, or "" when nothing matches, because a
        /// failed match has an empty group. attr may carry preceding text: "class=\"edit\" href"
        /// only matches an href that directly follows class="edit".
        /// </summary>
        private static string Attr(string html, string attr) => WebUtility.HtmlDecode(Regex.Match(html ?? "", attr + "=\"([^\"]*)\"").Groups[1].Value);

        /// <summary>Value of the option whose text is given, inside the select named name.</summary>
        private static string Option(string html, string name, string text, bool selected = false)
        {
            // Takes the inner HTML of the named select. When no such select exists the group is
            // "", so no options match and the method returns null. The name is escaped but the
            // option text is compared as plain decoded text.
            var select = Regex.Match(html, "<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // With selected set, text is ignored and the first option whose attributes contain
            // "selected" wins. Options that hold nested tags are never matched.
            var m = Regex.Matches(select, "<option([^>]*)>([^<]*)</option>").FirstOrDefault(o => selected ? o.Groups[1].Value.Contains("selected") : WebUtility.HtmlDecode(o.Groups[2].Value) == text);
            // Returns "" rather than null when the chosen option has no value attribute.
            return m == null ? null : Attr(m.Groups[1].Value, "value");
        }

        /// <summary>
        /// Each argument is one sheet row, so the first array becomes the header row; row r, column
        /// c goes to cell (r+1, c+1) because ClosedXML counts from 1.
        /// </summary>
        private static byte[] Sheet(params object[][] rows)
        {
            using var wb = new XLWorkbook();
            var ws = wb.AddWorksheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    ws.Cell(r + 1, c + 1).Value = rows[r][c];
            // The workbook is saved to memory and the bytes are copied out, so the upload needs no
            // temporary file.
            using var ms = new MemoryStream();
            wb.SaveAs(ms);
            return ms.ToArray();
        }

        /// <summary>
        /// The content type sent with each .xlsx upload.
        /// </summary>
        private const string Xlsx = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

        /// <summary>Category, brand, unit and three vendors made through their screens, the sample customer
        /// (seed-main.sql) with its addresses, and the SupAdmin's profile (made once per run).</summary>
        private static async Task<Setup> GetSetup(Site site)
        {
            // The wait comes before the cache check, so a second caller blocks until the first has
            // finished and then finds the cached result.
            await Gate.WaitAsync();
            try
            {
                if (setup != null) return setup;
                // One suffix ties together the names of the category, brand, unit and the three
                // vendors of this run.
                var t = Uid();
                var s = new Setup { Category = "Enq Cat " + t, Brand = "EBR" + t, Unit = "EU" + t, Vendors = new[] { "EnqVen A " + t, "EnqVen B " + t, "EnqVen C " + t } };
                // The category code is read from the form's current field value and posted back
                // unchanged; the page is fetched here and again inside PostForm for its token.
                await PostForm(site, "Admin/ProductCategory", "Admin/ProductCategory", F("ProductCategoryModels.Code", Site.Field((await site.GetPage("Admin/ProductCategory")).Body, "ProductCategoryModels.Code"), "ProductCategoryModels.Description", s.Category));
                await PostForm(site, "Admin/ProductBrand", "Admin/ProductBrand", F("ProductBrandModels.Name", s.Brand));
                await PostForm(site, "Admin/Uom", "Admin/Uom", F("UomModels.UOM", s.Unit));
                foreach (var v in s.Vendors)
                {
                    // Each vendor gets its own mail, used both as the login email and as the
                    // vendor's contact email.
                    var mail = "enqven" + Uid().ToLowerInvariant() + "@example.com";
                    var ven = F("RegisterViewModels.Email", mail, "RegisterViewModels.Password", "Vendor@123", "RegisterViewModels.ConfirmPassword", "Vendor@123",
                        "VendorInfoModels.VendorCode", "V" + Uid(), "VendorInfoModels.CompanyName", v, "VendorInfoModels.ContactPerson", "Asha Rao", "VendorInfoModels.Email", mail, "VendorInfoModels.Contact1", "9876543210",
                        "VendorInfoModels.CategoryIds", "none", "VendorInfoModels.BrandIds", "none", "VendorInfoModels.PaymentTerms", "30 Days", "VendorInfoModels.PackagingTerms", "Standard",
                        "VendorBankModels.BankId", "none", "VendorBankModels.AccountNo", "123456789", "VendorBankModels.IFSCCode", "SBIN0000001", "VendorBankModels.BeneficiaryName", v,
                        "VendorTaxModels.PANNo", "AAACV1234F", "VendorTaxModels.GSTIN", "09AAACV1234F1Z5");
                    // The pickup, billing and return address blocks get the same values; the
                    // prefix is spliced into each field name, e.g.
                    // "VendorContactModels.PickAddrLin1".
                    foreach (var p in new[] { "Pick", "Bil", "Ret" })
                    {
                        ven.AddRange(F("VendorContactModels." + p + "AddrLin1", "1 Main Road", "VendorContactModels." + p + "Contact1", "9876543210", "VendorContactModels." + p + "Email", mail,
                            "VendorContactModels." + p + "City", "Noida", "VendorContactModels." + p + "State", "UP", "VendorContactModels." + p + "Country", "IN", "VendorContactModels." + p + "Pincode", "201301"));
                    }
                    await PostForm(site, "Admin/VendorInfo", "Admin/VendorInfo", ven);
                    // The vendor prefix lookup must list the new company name before the loop
                    // moves on to the next vendor.
                    Assert.Contains(v, (await Ok(site.GetPage("Admin/GetAllVendorList?Prefix=" + Uri.EscapeDataString(v)))).Body);
                }
                var form = (await Ok(site.GetPage("Admin/Enquiry"))).Body;
                // The pattern needs a non-empty value and no attributes other than value, so an
                // empty placeholder option is skipped and the first real customer is taken.
                var cst = Regex.Match(Regex.Match(form, "<select[^>]*name=\"EnquiryModels.CustomerId\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value,
                    "<option value=\"([^\"]+)\">([^<]*)</option>");
                Assert.True(cst.Success, "no customer on the enquiry form (seed-main.sql)");
                s.Customer = cst.Groups[1].Value;
                s.CustomerName = WebUtility.HtmlDecode(cst.Groups[2].Value);
                // The first address of each JSON list is used; indexing [0] throws when the
                // customer has no billing or shipping address.
                s.Bill = (await site.GetJson("Admin/GetCustomerBillAdd?cstid=" + s.Customer))[0].GetProperty("Id").ToString();
                s.Ship = (await site.GetJson("Admin/GetCustomerShipAdd?cstid=" + s.Customer))[0].GetProperty("Id").ToString();
                // The option value of the "Super Admin" entry; lines are sent by it and assigned
                // to it in most tests, so it must exist.
                s.Admin = Option(form, "EnquiryModels.EnqSentBy", "Super Admin");
                s.CategoryId = Option(form, "PrdCtgryId", s.Category);
                Assert.NotNull(s.Admin);
                // Assigned inside the gate. An exception before this line leaves setup null, so
                // the next caller builds everything again.
                return setup = s;
            }
            finally { Gate.Release(); }
        }

        /// <summary>One enquiry line for the product, made on the Enquiry form (InsertEnquiry); its EnqPId.
        /// A parallel insert may take the same ENQ number, so a missing line is tried again.</summary>
        private static async Task<string> NewEnquiry(Site site, Setup s, string product, string assignTo = null)
        {
            // Up to five tries, 200 ms apart; after the fifth miss the method throws.
            for (int attempt = 0; attempt < 5; attempt++)
            {
                // The keys are posted as a one-element JSON array under "enq". Dates go as
                // dd/MM/yyyy text, and category, brand and unit go by name, not by id.
                var line = new Dictionary<string, object>
                {
                    ["EnqType"] = "email", ["EnquiryDate"] = DateTime.Today.ToString("dd/MM/yyyy"), ["EndDate"] = DateTime.Today.AddDays(7).ToString("dd/MM/yyyy"),
                    ["CustomerId"] = s.Customer, ["CustomerBillAdd"] = s.Bill, ["CustomerShipAdd"] = s.Ship, ["EnqSentBy"] = s.Admin, ["Type"] = "STANDARD",
                    ["PrdCtgryId"] = s.Category, ["BrandId"] = s.Brand, ["UnitId"] = s.Unit, ["SKUNo"] = "", ["ProductId"] = product, ["ModelNo"] = "M1",
                    ["HSNCode"] = "8481", ["SpcRemark"] = "brass", ["Quantity"] = 5, ["Price"] = 100, ["CstMtrlCode"] = "MC1", ["Notes"] = ""
                };
                var reply = await Ajax(site, "Admin/InsertEnquiry", "enq", JsonSerializer.Serialize(new[] { line }));
                // An empty "fail" string means the line was accepted; any other text fails the
                // test at once, without a retry.
                Assert.Equal("", reply.GetProperty("fail").GetString());
                // The list is searched for the upper-cased product, since the list shows product
                // names in upper case (the edit test looks up a lower-case name as " V2").
                var row = Row((await Ok(site.GetPage("Admin/Enquiries"))).Body, product.ToUpperInvariant());
                if (row == null) { await Task.Delay(200); continue; }
                // The line id, of the form "ENQ-" plus eight digits and "/1" for a first line,
                // which every later call uses as EnqPId.
                var pid = Attr(row, "data-enqpid");
                // With assignTo given, the line is assigned at once, so it shows on the
                // vendor-source screens.
                if (assignTo != null)
                {
                    var assigned = await Ajax(site, "Admin/AssignEnquiry", "enqIds", JsonSerializer.Serialize(new[] { pid }), "asn", assignTo);
                    Assert.True(assigned.GetProperty("Success").GetBoolean(), assigned.ToString());
                }
                return pid;
            }
            throw new Exception("enquiry line " + product + " was not saved");
        }

        [Fact]
        public async Task EnquiryCreatedOnTheFormAndImportedFromASheet()
        {
            // The admin session is disposed when the test ends.
            using var site = Site.Admin();
            var s = await GetSetup(site);
            var p1 = "ENQ FORM " + Uid();
            await NewEnquiry(site, s, p1);
            var row = Row((await Ok(site.GetPage("Admin/Enquiries"))).Body, p1);
            // The number is ENQ- followed by the current yyMM and four digits; in May 2025 that is
            // "ENQ-2505" then four digits, delimited by the cell's tags.
            Assert.Matches(">ENQ-" + DateTime.Now.ToString("yyMM") + @"\d{4}<", row);
            Assert.Contains(s.CustomerName, row);
            Assert.Contains(">Assign<", row); // stage shown for a new line (status I)

            var p2 = "ENQ SHEET " + Uid();
            // UTC is shifted by five and a half hours so the month test below uses that clock, not
            // the machine's.
            var now = DateTime.UtcNow.AddHours(5.5);
            // Month above March keeps the current year, otherwise the year before: in May 2025
            // this gives 31 March 2025, in February 2025 it gives 31 March 2024.
            var lastYearEnd = new DateTime(now.Month > 3 ? now.Year : now.Year - 1, 3, 31, 10, 0, 0);   // 31 March of the last financial year, mid-morning
            // The dashboard count is taken before the import so the later check only needs it to
            // grow.
            var lastYear = ShellTests.Count((await Ok(site.GetPage("Admin/Index"))).Body, "enq-OLastYear");
            // The first row is the header; the second row's dates are text, while the third row
            // passes DateTime values dated on the last day of the past financial year.
            var xlsx = Sheet(
                new object[] { "No", "Customer", "Bill", "Ship", "EnqType", "Type", "-", "EnquiryDate", "EndDate", "Code", "SKU", "Product", "Model", "Category", "Brand", "HSN", "Unit", "Remark", "Qty", "Price", "SentBy" },
                new object[] { "1", s.CustomerName, s.Bill, s.Ship, "mail", "STANDARD", "", DateTime.Today.ToString("dd/MM/yyyy"), DateTime.Today.AddDays(3).ToString("dd/MM/yyyy"), "MC9", "", p2, "X2", s.Category, s.Brand, "8482", s.Unit, "steel", "7", "55", "Super Admin" },
                new object[] { "2", s.CustomerName, s.Bill, s.Ship, "mail", "STANDARD", "", lastYearEnd, lastYearEnd.AddDays(3), "MC9", "", "ENQ OLD " + Uid(), "X2", s.Category, s.Brand, "8482", s.Unit, "steel", "1", "5", "Super Admin" });
            var token = await site.GetToken("Admin/ImportEnquiry");
            // The upload tuple is field name, file name, bytes and content type.
            var page = await Ok(site.PostMultipart("Admin/ImportEnquiry", F("__RequestVerificationToken", token), new[] { ("ImportEnquiryModels.EnquiryExcel", "enq.xlsx", xlsx, Xlsx) }));
            Assert.Contains("Enquiry has been imported successfully.", page.Body);
            row = Row((await Ok(site.GetPage("Admin/Enquiries"))).Body, p2);
            Assert.NotNull(row);
            // An imported enquiry's first line gets the "/1" suffix, like a line made on the form.
            Assert.Matches(@"data-enqpid=""ENQ-\d{8}/1""", row);
            // The quantity 7 from the sheet row is shown on the list.
            Assert.Contains(">7<", row);
            // The count must rise, which shows that a line dated 31 March at 10:00 falls inside
            // the last financial year.
            Assert.True(ShellTests.Count((await Ok(site.GetPage("Admin/Index"))).Body, "enq-OLastYear") > lastYear, "the last financial year counts its last day");

            // A file that is not a sheet imports nothing.
            token = await site.GetToken("Admin/ImportEnquiry");
            // Plain text bytes with a .txt name are sent in place of a workbook.
            page = await Ok(site.PostMultipart("Admin/ImportEnquiry", F("__RequestVerificationToken", token), new[] { ("ImportEnquiryModels.EnquiryExcel", "enq.txt", System.Text.Encoding.UTF8.GetBytes(p2), "text/plain") }));
            Assert.DoesNotContain("imported successfully", page.Body);

            // A line whose category is unknown is refused with the error, and nothing is saved.
            var bad = await Ajax(site, "Admin/InsertEnquiry", "enq", JsonSerializer.Serialize(new[] { new { EnqType = "x", EnquiryDate = "01/01/2025", EndDate = "02/01/2025", CustomerId = s.Customer, CustomerBillAdd = s.Bill, CustomerShipAdd = s.Ship, EnqSentBy = s.Admin, Type = "STANDARD", PrdCtgryId = "No such " + Uid(), BrandId = s.Brand, UnitId = s.Unit, ProductId = "ENQ BAD " + Uid(), Quantity = 1, Price = 1 } }));
            // A non-empty "fail" message is the refusal.
            Assert.NotEqual("", bad.GetProperty("fail").GetString());
        }

        [Fact]
        public async Task EnquiryEditedResetAndDeleted()
        {
            using var site = Site.Admin();
            var s = await GetSetup(site);
            var product = "ENQ EDIT " + Uid();
            await NewEnquiry(site, s, product);
            // The edit link is the href that follows class="edit" on the line's row.
            var edit = Attr(Row((await Ok(site.GetPage("Admin/Enquiries"))).Body, product), "class=\"edit\" href");
            var form = (await Ok(site.GetPage(edit))).Body;
            // The hidden Id of the record being edited, which must be posted back.
            var id = Attr(Regex.Match(form, "<input[^>]*name=\"EnquiryModels.Id\"[^>]*>").Value, "value");
            // Category, brand and unit are posted as the edit form's currently selected option
            // values. The product is lower-cased with " v2" added, and the material code is padded
            // with spaces to check trimming; the "update" field selects the update action.
            var fields = F("EnquiryModels.Id", id, "EnquiryModels.CustomerId", s.Customer, "EnquiryModels.CustomerBillAdd", s.Bill, "EnquiryModels.CustomerShipAdd", s.Ship,
                "EnquiryModels.EnqType", "PHONE", "EnquiryModels.EnquiryDate", DateTime.Today.ToString("dd/MM/yyyy"), "EnquiryModels.EndDate", DateTime.Today.AddDays(9).ToString("dd/MM/yyyy"),
                "EnquiryModels.Type", "NON STANDARD", "EnquiryModels.CstMtrlCode", "  MC-77  ", "EnquiryModels.SKUNo", "", "EnquiryModels.ProductId", product.ToLowerInvariant() + " v2",
                "EnquiryModels.ModelNo", "m2", "EnquiryModels.HSNCode", "8483", "EnquiryModels.PrdCtgryId", Option(form, "EnquiryModels.PrdCtgryId", null, true),
                "EnquiryModels.BrandId", Option(form, "EnquiryModels.BrandId", null, true), "EnquiryModels.UnitId", Option(form, "EnquiryModels.UnitId", null, true),
                "EnquiryModels.SpcRemark", "chrome", "EnquiryModels.Quantity", "12", "EnquiryModels.Price", "80", "EnquiryModels.Notes", "n", "update", "update");
            // The token comes from the edit page, not from EditEnquiry.
            var page = await Ok(PostForm(site, edit, "Admin/EditEnquiry", fields));
            Assert.Contains("Enquiry has been updated successfully.", page.Body);
            // The edited line is found under its upper-cased new name.
            var row = Row((await Ok(site.GetPage("Admin/Enquiries"))).Body, product + " V2");
            Assert.Contains(">MC-77<", row); // the material code is stored trimmed
            Assert.Contains(">12<", row);

            // Reset shows the stored line again.
            page = await Ok(PostForm(site, edit, "Admin/EditEnquiry", F("EnquiryModels.Id", id, "EnquiryModels.ProductId", "changed", "reset", "reset")));
            // The reset reply shows the stored name, not the "changed" value that was posted with
            // it.
            Assert.Contains(product + " V2", page.Body);

            // The delete form's action is taken from the row read before the reset, since the
            // reset posts no changes.
            var delete = Attr(row, "action");
            // The token is taken from the reset reply's body; a successful delete answers with a
            // redirect, and the message appears on the next list load.
            Assert.Equal(HttpStatusCode.Redirect, (await site.PostForm(delete, F("__RequestVerificationToken", Site.Token(page.Body)))).Status);
            page = await Ok(site.GetPage("Admin/Enquiries"));
            Assert.Contains("Deleted successfully.", page.Body);
            Assert.Null(Row(page.Body, product + " V2"));
        }

        [Fact]
        public async Task EnquiryAssigned()
        {
            using var site = Site.Admin();
            var s = await GetSetup(site);
            var product = "ENQ ASN " + Uid();
            var pid = await NewEnquiry(site, s, product);
            // An unassigned line is Pending on the assign screen and not yet on the vendor-source
            // screen.
            Assert.Contains(">Pending<", Row((await Ok(site.GetPage("Admin/EnquiryAssign"))).Body, product));
            Assert.Null(Row((await Ok(site.GetPage("Admin/VenSource"))).Body, product));

            // The ids go as a JSON array under "enqIds", and the assignee goes as the option value
            // under "asn".
            var reply = await Ajax(site, "Admin/AssignEnquiry", "enqIds", JsonSerializer.Serialize(new[] { pid }), "asn", s.Admin);
            Assert.True(reply.GetProperty("Success").GetBoolean(), reply.ToString());
            var row = Row((await Ok(site.GetPage("Admin/EnquiryAssign"))).Body, product);
            Assert.Contains(">Assign<", row);
            Assert.Contains(">Super Admin<", row);
            // Once assigned, the line shows on both the VenSource and Sourced screens.
            Assert.NotNull(Row((await Ok(site.GetPage("Admin/VenSource"))).Body, product));
            Assert.NotNull(Row((await Ok(site.GetPage("Admin/Sourced"))).Body, product));

            // An unknown line is refused.
            reply = await Ajax(site, "Admin/AssignEnquiry", "enqIds", JsonSerializer.Serialize(new[] { "ENQ-NONE/" + Uid() }), "asn", s.Admin);
            // The reply is parsed without error, and its Success flag is false.
            Assert.False(reply.GetProperty("Success").GetBoolean());
        }

        [Fact]
        public async Task VendorRequestsMadeWithTheirNumbers()
        {
            using var site = Site.Admin();
            var s = await GetSetup(site);
            var product = "ENQ VS " + Uid();
            // Both lines are assigned first so that they are on the vendor-source screen.
            var pid = await NewEnquiry(site, s, product, s.Admin);
            var other = "ENQ VS NONE " + Uid();
            var pid2 = await NewEnquiry(site, s, other, s.Admin);
            // The first line names two real vendors and leaves the third empty; the second names
            // only a vendor that does not exist.
            var enqs = new object[]
            {
                new { EnqPId = pid, Vendor1Id = s.Vendors[0], Vendor2Id = s.Vendors[1], Vendor3Id = "", Quantity = 5, Price = 100 },
                new { EnqPId = pid2, Vendor1Id = "No such vendor " + Uid(), Vendor2Id = "", Vendor3Id = "", Quantity = 5, Price = 100 }
            };
            // The token comes from the VenSource page; this reply's flag is lower-case "success",
            // unlike AssignEnquiry's "Success".
            var reply = Site.Json(await Ok(PostForm(site, "Admin/VenSource", "Admin/UpdateVenSource", F("enqs", JsonSerializer.Serialize(enqs)))));
            Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());

            var venSource = (await Ok(site.GetPage("Admin/VenSource"))).Body;
            // A line with at least one known vendor leaves VenSource once requested.
            Assert.Null(Row(venSource, product));
            Assert.NotNull(Row(venSource, other)); // no known vendor: not requested

            // A second batch of two vendors: every request of both batches has a number of its own.
            var pid3 = await NewEnquiry(site, s, "ENQ VS TWO " + Uid(), s.Admin);
            // The second batch again names the first two vendors for a new line.
            reply = Site.Json(await Ok(PostForm(site, "Admin/VenSource", "Admin/UpdateVenSource", F("enqs", JsonSerializer.Serialize(new[] { new { EnqPId = pid3, Vendor1Id = s.Vendors[0], Vendor2Id = s.Vendors[1], Vendor3Id = "", Quantity = 5, Price = 100 } })))));
            Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());

            // VenSourced lists one row per request, each holding the line id, the vendor and the
            // request number.
            var made = (await Ok(site.GetPage("Admin/VenSourced"))).Body;
            var vs = new List<string>();
            foreach (var line in new[] { pid, pid3 })
            foreach (var v in s.Vendors.Take(2))
            {
                // Matches only rows written exactly as <tr>, unlike Row; the row must hold both
                // the line id and the vendor name.
                var row = Regex.Matches(made, "<tr>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(line) && r.Contains(v));
                Assert.True(row != null, "no request of " + v);
                // The request number is VS- followed by the current yyMM and four digits.
                var no = Regex.Match(row, "VS-" + DateTime.Now.ToString("yyMM") + @"\d{4}");
                Assert.True(no.Success, row);
                vs.Add(no.Value);
            }
            // 2 lines × 2 vendors give 4 requests, and all 4 numbers must differ even across the
            // two batches.
            Assert.Equal(4, vs.Distinct().Count());
            // The third vendor was left empty for the first line, so its row must not name it; ??
            // "" covers a missing row.
            Assert.DoesNotContain(s.Vendors[2], Row(made, pid) ?? "");

            // The search finds a request by its number.
            var found = await Ok(PostForm(site, "Admin/VenSourced", "Admin/VenSourced", F("Search", vs[0], "StartDate", "", "EndDate", "")));
            // The first request's number, used as the search term, must bring back its line.
            Assert.Contains(pid, found.Body);
        }

        [Fact]
        public async Task VendorPricesEnteredOnTheGridAndFromASheet()
        {
            using var site = Site.Admin();
            var s = await GetSetup(site);
            var a = "ENQ SRC " + Uid();
            var b = "ENQ SRCX " + Uid();
            var pidA = await NewEnquiry(site, s, a, s.Admin);
            var pidB = await NewEnquiry(site, s, b, s.Admin);

            // Line A gets vendor 1 at 90 with discount 5 and vendor 2 at 95, ordered quantity 4,
            // list price 120 and GST 18; the third vendor stays empty.
            var enqs = new[] { new { EnqPId = pidA, Vendor1Id = s.Vendors[0], Vendor1Price = 90.0, Vendor1Discount = 5.0, Vendor2Id = s.Vendors[1], Vendor2Price = 95.0, Vendor2Discount = 0.0, Vendor3Id = "", Vendor3Price = 0.0, Vendor3Discount = 0.0, OrderedQuantity = 4.0, ListPrice = 120.0, GST = 18.0 } };
            var reply = await Ajax(site, "Admin/UpdateSourced", "enqs", JsonSerializer.Serialize(enqs));
            Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
            // A priced line leaves the Sourced screen.
            Assert.Null(Row((await Ok(site.GetPage("Admin/Sourced"))).Body, a));
            var row = Row((await Ok(site.GetPage("Admin/Enquiries"))).Body, a);
            Assert.Contains(">Quoted<", row); // stage shown for a sourced line (status S)
            // The ordered quantity 4 appears on the Enquiries list.
            Assert.Contains(">4<", row);

            // The sheet gives line B one vendor, the third, at price 80 with discount 2; the empty
            // cells leave the other vendors unset.
            var xlsx = Sheet(
                new object[] { "No", "Customer", "Line", "Product", "Brand", "Model", "Target", "Qty", "List", "V1", "P1", "D1", "V2", "P2", "D2", "V3", "P3", "D3", "GST" },
                new object[] { "1", s.CustomerName, pidB, b, s.Brand, "M1", 100, 3, 150, s.Vendors[2], 80, 2, "", "", "", "", "", "", 18 });
            var token = await site.GetToken("Admin/ImportSource");
            var page = await Ok(site.PostMultipart("Admin/ImportSource", F("__RequestVerificationToken", token), new[] { ("ImportSources.SourceExcel", "src.xlsx", xlsx, Xlsx) }));
            // The import answers with a review grid, not a save; line B's row carries its values
            // as data- attributes.
            var staged = Row(page.Body, pidB);
            Assert.NotNull(staged);
            Assert.Contains(s.Vendors[2], staged);
            // The review grid posts its rows to UpdateSourced.
            var line = new { EnqPId = pidB, Vendor1Id = Attr(staged, "data-vendor1id"), Vendor1Price = double.Parse(Attr(staged, "data-vendor1price")), Vendor1Discount = double.Parse(Attr(staged, "data-vendor1discount")), Vendor2Id = "", Vendor3Id = "", OrderedQuantity = double.Parse(Attr(staged, "data-orderedquantity")), ListPrice = double.Parse(Attr(staged, "data-listprice")), GST = double.Parse(Attr(staged, "data-gst")) };
            // The staged price read back from the grid equals the sheet's 80.
            Assert.Equal(80, line.Vendor1Price);
            // Posting the reviewed row is what saves it, just as the grid does.
            reply = await Ajax(site, "Admin/UpdateSourced", "enqs", JsonSerializer.Serialize(new[] { line }));
            Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
            Assert.Null(Row((await Ok(site.GetPage("Admin/Sourced"))).Body, b));
            Assert.Contains(">Quoted<", Row((await Ok(site.GetPage("Admin/Enquiries"))).Body, b));
        }

        [Fact]
        public async Task LineRegrettedAndRestoredHeldAndRestored()
        {
            using var site = Site.Admin();
            var s = await GetSetup(site);
            // The same steps run for regret and for hold; each tuple gives the list endpoint, the
            // screen that shows the line and the message shown after restoring.
            foreach (var (list, screen, restored) in new[] { ("EnquiryRegretList", "EnquiryRegret", "Restored successfully."), ("EnquiryHoldList", "EnquiryHold", "Sourced successfully.") })
            {
                var product = "ENQ " + screen.ToUpperInvariant() + " " + Uid();
                var pid = await NewEnquiry(site, s, product, s.Admin);
                var remark = "waiting for " + Uid();
                // Both endpoints take the ids under "enqNos" and the remark under "regrmk"; a
                // distinct remark makes the row easy to check.
                var reply = await Ajax(site, "Admin/" + list, "enqNos", JsonSerializer.Serialize(new[] { pid }), "regrmk", remark);
                Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
                // A regretted or held line drops off the Sourced screen.
                Assert.Null(Row((await Ok(site.GetPage("Admin/Sourced"))).Body, product));
                var row = Row((await Ok(site.GetPage("Admin/" + screen))).Body, product);
                Assert.Contains(remark, row);

                // The restore link is the href that follows class="restore"; following it must
                // answer with a redirect.
                var restore = Attr(row, "class=\"restore\" href");
                Assert.Equal(HttpStatusCode.Redirect, (await site.GetPage(restore)).Status);
                var page = await Ok(site.GetPage("Admin/" + screen));
                Assert.Contains(restored, page.Body);
                Assert.Null(Row(page.Body, product));
                // After restoring, the line is back on the Sourced screen.
                Assert.NotNull(Row((await Ok(site.GetPage("Admin/Sourced"))).Body, product));
            }
        }

        [Fact]
        public async Task StaffUserSeesOnlyLinesAssignedToIt()
        {
            using var admin = Site.Admin();
            var s = await GetSetup(admin);
            var t = Uid();
            var name = "Enq Staff " + t;
            var mail = "enqstaff" + t.ToLowerInvariant() + "@example.com";
            var addUser = (await Ok(admin.GetPage("Admin/AddUser"))).Body;
            // The user code is read from the add-user form and posted back; the same code then
            // names the login and the permissions.
            var code = Attr(Regex.Match(addUser, "<input[^>]*name=\"UserProfileModels.SVCode\"[^>]*>").Value, "value");
            await Ok(PostForm(admin, "Admin/AddUser", "Admin/AddUser", F("UserProfileModels.SVCode", code, "UserProfileModels.Name", name, "UserProfileModels.MobileNo1", "9876500000",
                "UserProfileModels.MobileNo2", "9876500001", "UserProfileModels.Email", mail, "UserProfileModels.EmpType", "User", "UserProfileModels.Designation", "Buyer")));
            // The login account is tied to the profile through the same user code.
            await Ok(PostForm(admin, "Admin/UserLogin", "Admin/UserLogin", F("UserLoginModels.UserCode", code, "RegisterViewModels.Email", mail, "RegisterViewModels.Password", "Staff@123", "RegisterViewModels.ConfirmPassword", "Staff@123")));
            // Grants three pages only, each with Checked "true"; an empty ERRMSG means they were
            // saved. The assign page is not granted, so the staff user is refused there below.
            var perm = Site.Json(await Ok(PostForm(admin, "Admin/UserPermission", "Admin/UpsertUserPermission", F("pgn", JsonSerializer.Serialize(new[] { "Ven_Source", "Sourced", "Enquiry_Regret" }.Select(p => new { UserId = code, Name = p, Checked = "true" })), "act", ""))));
            Assert.Equal("", perm.GetProperty("ERRMSG").GetString());
            // The staff user's value in the assignee dropdown, which is what assignment posts.
            var staffId = Option((await Ok(admin.GetPage("Admin/EnquiryAssign"))).Body, "asn", name);
            Assert.NotNull(staffId);

            var mine = "ENQ MINE " + t;
            var theirs = "ENQ THEIRS " + t;
            // One line is assigned to the staff user and one to the SupAdmin.
            await NewEnquiry(admin, s, mine, staffId);
            await NewEnquiry(admin, s, theirs, s.Admin);

            // A second session is opened from the staff user's mail and password.
            using var staff = new Site(mail, "Staff@123");
            foreach (var screen in new[] { "Admin/VenSource", "Admin/Sourced" })
            {
                // The staff user must see its own line and not the other line on each screen.
                var body = (await Ok(staff.GetPage(screen))).Body;
                Assert.NotNull(Row(body, mine));
                Assert.Null(Row(body, theirs));
                Assert.NotNull(Row((await Ok(admin.GetPage(screen))).Body, theirs)); // the SupAdmin sees every line
            }
            // A page the staff user has no permission for is refused.
            var denied = await staff.GetPage("Admin/EnquiryAssign");
            // A refused page answers with a redirect to an AccessDenied location.
            Assert.Equal(HttpStatusCode.Redirect, denied.Status);
            Assert.Contains("AccessDenied", denied.Location.ToString());
        }
    }
}

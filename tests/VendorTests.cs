/*
 * Tests vendor registration, review, approval, blocking, search and deletion, plus product sheets
 * uploaded for a vendor and approved into its stock. Vc holds the shared steps: it scrapes rows,
 * links and select option values from HTML and builds the VendorInfo form fields. It also
 * registers vendors, makes brand, category and unit on their master screens, and writes an Excel
 * product sheet in memory with ClosedXML. Each test makes its own masters and vendors under a
 * fresh Site.Uid tag and finds them again by that tag in the returned lists.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using static Vendor_Zenrino.Tests.Site;

namespace Vendor_Zenrino.Tests
{
    /// <summary>Small steps shared by the vendor and customer tests.</summary>
    internal static class Vc
    {
        /// <summary>
        /// Bytes of a small PNG used for every upload. The first stored document is downloaded and
        /// compared with them.
        /// </summary>
        public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");




        /// <summary>
        /// Each table row whose markup contains text. The tag must be followed by whitespace or
        /// &gt;, so other tags starting with tr are skipped, and the lazy match ends at the row's
        /// first &lt;/tr&gt;. A null page gives an empty list.
        /// </summary>
        public static List<string> Rows(string html, string text) =>
            Regex.Matches(html ?? "", "<tr[\\s>].*?</tr>", RegexOptions.Singleline).Select(m => m.Value).Where(r => r.Contains(text)).ToList();

        /// <summary>The href of the row's link to the action (with its encrypted q).</summary>
        public static string Link(string row, string action) =>
            WebUtility.HtmlDecode(Regex.Match(row ?? "", "(?:href|action)=\"([^\"]*/" + action + "\\?[^\"]*)\"").Groups[1].Value);

        /// <summary>The value of the option shown as text in the select named name.</summary>
        public static string Option(string html, string name, string text)
        {
            // Takes the inner HTML of the select with that exact name. The name is escaped so its
            // dots are literal.
            var select = Regex.Match(html, "<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // The option text is compared in HTML-encoded form, so a name holding & matches its
            // &amp; in the page.
            var m = Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(WebUtility.HtmlEncode(text)) + "</option>");
            Assert.True(m.Success, "no option " + text + " in " + name);
            return WebUtility.HtmlDecode(m.Groups[1].Value);
        }


        /// <summary>A form page's POST with the page's anti-forgery token.</summary>
        public static async Task<Site.Page> Submit(Site site, string formPage, string url, List<KeyValuePair<string, string>> fields)
        {
            // Adds the token of a freshly loaded form page to the caller's list, which keeps it
            // after the call.
            fields.Add(new("__RequestVerificationToken", await site.GetToken(formPage)));
            return await site.PostForm(url, fields);
        }

        /// <summary>Adds a row on one of the master-data screens (list + form on one page).</summary>
        public static Task<Site.Page> Master(Site site, string screen, params string[] kv)
        {
            // The save field stands for the Save button. The form page and the post address are
            // the same screen.
            var fields = F(kv);
            fields.Add(new("save", "save"));
            return Ok(Submit(site, "Admin/" + screen, "Admin/" + screen, fields));
        }

        /// <summary>Brand, category and unit made on their screens, named by t.</summary>
        public static async Task<(string Brand, string Category, string Unit)> ProductMasters(Site site, string t)
        {
            await Master(site, "ProductBrand", "ProductBrandModels.Name", "BRAND " + t);
            // A category needs the code its form offers, read from a fresh load of that form.
            await Master(site, "ProductCategory", "ProductCategoryModels.Code", Site.Field((await site.GetPage("Admin/ProductCategory")).Body, "ProductCategoryModels.Code"), "ProductCategoryModels.Description", "CATEGORY " + t);
            await Master(site, "Uom", "UomModels.UOM", "U" + t);
            return ("BRAND " + t, "CATEGORY " + t, "U" + t);
        }

        /// <summary>The VendorInfo form's fields for a vendor of company name, e-mail and city, with the page's brand and category.</summary>
        public static List<KeyValuePair<string, string>> VendorFields(string form, string company, string mail, string city, string brand, string category)
        {
            // Country, state, brand and category are posted as the option values the form lists
            // for them, so the form passed in must contain those selects. The vendor's login
            // password is Vendor@123.
            var f = F("VendorInfoModels.VendorCode", Field(form, "VendorInfoModels.VendorCode"), "VendorInfoModels.CompanyName", company,
                "VendorInfoModels.Email", mail, "VendorInfoModels.Contact1", "9876543210", "VendorInfoModels.ContactPerson", "ravi kumar",
                "VendorInfoModels.Country", Option(form, "VendorInfoModels.Country", "INDIA"), "VendorInfoModels.State", Option(form, "VendorInfoModels.State", "DELHI"),
                "VendorInfoModels.City", city, "VendorInfoModels.AcceptReturns", "1", "VendorInfoModels.PaymentTerms", "30 DAYS", "VendorInfoModels.PackagingTerms", "BOX",
                "VendorInfoModels.BrandIds", Option(form, "VendorInfoModels.BrandIds", brand), "VendorInfoModels.CategoryIds", Option(form, "VendorInfoModels.CategoryIds", category),
                "RegisterViewModels.Email", mail, "RegisterViewModels.Password", "Vendor@123", "RegisterViewModels.ConfirmPassword", "Vendor@123",
                "VendorTaxModels.PANNo", "ABCDE1234F", "VendorTaxModels.GSTIN", "07ABCDE1234F1Z5",
                "VendorBankModels.BankId", "SBI", "VendorBankModels.IFSCCode", "SBIN0000001", "VendorBankModels.AccountNo", "1234567890", "VendorBankModels.BeneficiaryName", company);
            // The Pick, Bil and Ret prefixes give three address blocks the same address, contact
            // and city.
            foreach (var p in new[] { "Pick", "Bil", "Ret" })
            {
                f.AddRange(F("VendorContactModels." + p + "AddrLin1", "1 Ring Road", "VendorContactModels." + p + "Contact1", "9876543210", "VendorContactModels." + p + "Email", mail,
                    "VendorContactModels." + p + "City", city, "VendorContactModels." + p + "State", "DELHI", "VendorContactModels." + p + "Country", "INDIA", "VendorContactModels." + p + "Pincode", "110001"));
            }
            return f;
        }

        /// <summary>Registers a vendor through the VendorInfo form (no files) and returns the reply page.</summary>
        public static async Task<Site.Page> Register(Site site, string company, string mail, string city, string brand, string category, params (string, string, byte[], string)[] files)
        {
            // The token and the offered vendor code both come from this one load of the form.
            var form = await Ok(site.GetPage("Admin/VendorInfo"));
            var fields = VendorFields(form.Body, company, mail, city, brand, category);
            fields.Add(new("__RequestVerificationToken", Site.Token(form.Body)));
            return await Ok(site.PostMultipart("Admin/VendorInfo", fields, files));
        }

        /// <summary>The row of the company in the review list (after a search by its name).</summary>
        public static async Task<string> ReviewRow(Site site, string company) =>
            Rows((await Ok(site.PostForm("Admin/RegisteredVendor", F("CompanyName", company)))).Body, company).SingleOrDefault();

        /// <summary>
        /// Writes an xlsx in memory. Row 1 holds the twelve column headers, and each object[]
        /// becomes the next row in header order, e.g. the second data row goes to row 3.
        /// </summary>
        public static byte[] Sheet(params object[][] rows)
        {
            using var wb = new XLWorkbook();
            var ws = wb.AddWorksheet("Sheet1");
            var head = new[] { "SKU", "Name", "Description", "Category", "Brand", "UOM", "MRP", "TransferPrice", "GST", "HSN", "LeadTime", "Inventory" };
            for (int c = 0; c < head.Length; c++) ws.Cell(1, c + 1).Value = head[c];
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++) ws.Cell(r + 2, c + 1).Value = rows[r][c];
            // SaveAs must finish writing before ToArray copies the bytes. The stream and the
            // workbook are both disposed when the method returns.
            using var ms = new MemoryStream();
            wb.SaveAs(ms);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Each test builds its own brand, category, unit and vendors under a fresh tag, so its rows
    /// can be told apart from those of other tests.
    /// </summary>
    public class VendorTests
    {
        [Fact]
        public async Task Vendor_RegisteredWithDocuments_IsReviewedApprovedBlockedUnblocked_AndSignsIn()
        {
            // Registers one vendor with five files, then checks its login and approves, blocks and
            // unblocks it.
            using var site = Site.Admin();
            var t = Site.Uid();
            var (brand, category, _) = await Vc.ProductMasters(site, t);
            var company = "VENDOR " + t;
            var mail = "ven" + t.ToLowerInvariant() + "@example.com";
            var mailFrom = Site.ReadMailLog().Length;
            // Five uploads: the logo, GST, PAN and cheque images, and an MSME file named .aspx
            // whose bytes are the PNG.
            var reply = await Vc.Register(site, company, mail, "PUNE " + t, brand, category,
                ("CompanyLogo", "logo.png", Vc.Png, "image/png"), ("VendorTaxModels.GSTINImage", "gst.png", Vc.Png, "image/png"),
                ("VendorTaxModels.PANImage", "pan.png", Vc.Png, "image/png"), ("VendorBankModels.CanChqImage", "chq.png", Vc.Png, "image/png"),
                ("VendorAdtlInfoModels.MSMERegsCert", "msme.aspx", Vc.Png, "image/png"));
            Assert.Contains("Vendor info has been registered successfully.", reply.Body);
            // The registration mail to the vendor's address must appear after the recorded log
            // position.
            Assert.Contains(mail, await Site.WaitForMail(mailFrom, mail));

            // Under review with its brand, category and documents.
            var row = await Vc.ReviewRow(site, company);
            Assert.NotNull(row);
            Assert.Contains(brand, row);
            Assert.Contains(category, row);
            var profile = (await Site.Ok(site.GetPage(Vc.Link(row, "VendorProfile")))).Body;
            // Collects every link on the profile page to a stored vendor document or logo.
            var docs = Regex.Matches(profile, "href=\"([^\"]*/Content/upload/vendor/(?:doc|logo)/[^\"]+)\"").Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(5, docs.Count);
            Assert.Equal(4, docs.Count(d => d.Contains("/vendor/doc/")));
            Assert.Single(docs, d => d.EndsWith("_aspx")); // a script extension is not kept
            // The first stored file, downloaded through the admin's client, must equal the
            // uploaded bytes.
            Assert.Equal(Vc.Png, await site.Client.GetByteArrayAsync(docs[0]));

            // The vendor's own login works, a wrong password does not.
            using (var vendor = new Site(mail, "Vendor@123"))
                Assert.NotEqual(HttpStatusCode.Unauthorized, (await vendor.GetPage("Admin/Index")).Status);
            // A wrong password for the same e-mail gets 401, while the right one above gets
            // anything but 401.
            using (var wrong = new Site(mail, "Wrong@123"))
                Assert.Equal(HttpStatusCode.Unauthorized, (await wrong.GetPage("Admin/Index")).Status);

            // Approved: gone from the review list, active in the approved list; then blocked and unblocked.
            await Site.Ok(site.GetPage(Vc.Link(row, "ApproveVendor")));
            // Approving removes the vendor from the review search, so ReviewRow returns null.
            Assert.Null(await Vc.ReviewRow(site, company));
            var approved = Vc.Rows((await Site.Ok(site.GetPage("Admin/ApprovedVendor"))).Body, company).Single();
            Assert.Contains("<td>Active</td>", approved);
            // Block and unblock are GET links in the row. Each returned page lists the vendor with
            // its new status.
            var blocked = Vc.Rows((await Site.Ok(site.GetPage(Vc.Link(approved, "BlockVendor")))).Body, company).Single();
            Assert.Contains("<td>Blocked</td>", blocked);
            var unblocked = Vc.Rows((await Site.Ok(site.GetPage(Vc.Link(blocked, "UnblockVendor")))).Body, company).Single();
            Assert.Contains("<td>Active</td>", unblocked);
        }

        [Fact]
        public async Task VendorInfo_RefusesASecondVendorWithTheSameEmail_ResetSavesNothing_EditNeedsNoPassword()
        {
            using var site = Site.Admin();
            var t = Site.Uid();
            var (brand, category, _) = await Vc.ProductMasters(site, t);
            var mail = "dup" + t.ToLowerInvariant() + "@example.com";
            // The first registration with this e-mail succeeds.
            Assert.Contains("registered successfully", (await Vc.Register(site, "FIRST " + t, mail, "AGRA", brand, category)).Body);

            var second = await Vc.Register(site, "SECOND " + t, mail, "AGRA", brand, category);
            // The same e-mail is refused as a login name already taken, and no review row is made
            // for the second company.
            Assert.Contains("is already taken", second.Body);
            Assert.Null(await Vc.ReviewRow(site, "SECOND " + t));

            // A Reset click clears the form and registers nothing.
            var form = await Site.Ok(site.GetPage("Admin/VendorInfo"));
            var fields = Vc.VendorFields(form.Body, "RESET " + t, "reset" + t.ToLowerInvariant() + "@example.com", "AGRA", brand, category);
            // The reset field stands for the Reset button. The filled-in fields go with it, but
            // nothing is saved and the company name is not shown back.
            fields.AddRange(Site.F("__RequestVerificationToken", Site.Token(form.Body), "reset", "reset"));
            // null is passed for the files: none are uploaded.
            var reset = await Site.Ok(site.PostMultipart("Admin/VendorInfo", fields, null));
            Assert.DoesNotContain("registered successfully", reset.Body);
            Assert.DoesNotContain("RESET " + t, reset.Body);
            Assert.Null(await Vc.ReviewRow(site, "RESET " + t));

            // Editing re-shows the saved vendor; Update saves without a password.
            var edit = await Site.Ok(site.GetPage(Vc.Link(await Vc.ReviewRow(site, "FIRST " + t), "EditVendorInfo")));
            // The edit form shows the saved company name and e-mail in its inputs.
            Assert.Contains("value=\"FIRST " + t + "\"", edit.Body);
            Assert.Contains("value=\"" + mail + "\"", edit.Body);
            fields = Vc.VendorFields(edit.Body, "EDITED " + t, mail, "AGRA", brand, category);
            // Drops the password and confirm fields so the update is posted without a password.
            fields.RemoveAll(f => f.Key.StartsWith("RegisterViewModels.Password") || f.Key.StartsWith("RegisterViewModels.Confirm"));
            // The vendor Id and the update button make this an update of the first vendor, now
            // renamed EDITED.
            fields.AddRange(Site.F("VendorInfoModels.Id", Site.Field(edit.Body, "VendorInfoModels.Id"), "__RequestVerificationToken", Site.Token(edit.Body), "update", "update"));
            var updated = await Site.Ok(site.PostMultipart("Admin/VendorInfo", fields, null));
            Assert.Contains("Vendor Info has been updated successfully.", updated.Body);
            Assert.NotNull(await Vc.ReviewRow(site, "EDITED " + t));
        }

        [Fact]
        public async Task RegisteredVendor_SearchFiltersNarrowTheReviewList_DeleteRemovesAVendor()
        {
            using var site = Site.Admin();
            var t = Site.Uid();
            var (brand, category, _) = await Vc.ProductMasters(site, t);
            // Two vendors that differ in name, e-mail and city.
            await Vc.Register(site, "FILTER A " + t, "fa" + t.ToLowerInvariant() + "@example.com", "CITYA" + t, brand, category);
            await Vc.Register(site, "FILTER B " + t, "fb" + t.ToLowerInvariant() + "@example.com", "CITYB" + t, brand, category);

            // Posts the search form with the given field pairs and returns the list page.
            async Task<string> List(params string[] kv) => (await Site.Ok(site.PostForm("Admin/RegisteredVendor", Site.F(kv)))).Body;
            // Lower-case search text still finds the upper-case name, and the other vendor is
            // filtered out.
            var byName = await List("CompanyName", "filter a " + t);
            Assert.Contains("FILTER A " + t, byName);
            Assert.DoesNotContain("FILTER B " + t, byName);
            var byCity = await List("City", "cityb" + t);
            Assert.Contains("FILTER B " + t, byCity);
            Assert.DoesNotContain("FILTER A " + t, byCity);
            // The state filter takes DELHI's option value from the VendorInfo form.
            var stateKey = Vc.Option((await site.GetPage("Admin/VendorInfo")).Body, "VendorInfoModels.State", "DELHI");
            var byState = await List("State", stateKey, "City", "CITYA" + t);
            Assert.Contains("FILTER A " + t, byState);
            // An unknown state, with the tag as the name, matches no row.
            Assert.Empty(Vc.Rows(await List("State", "NO SUCH STATE", "CompanyName", t), t));
            // A plain GET of the list, with no filters, still shows B.
            Assert.Contains("FILTER B " + t, (await Site.Ok(site.GetPage("Admin/RegisteredVendor"))).Body);

            // Deleting a vendor under review removes it.
            var afterDelete = await Site.Ok(site.PostFollowing(Vc.Link(await Vc.ReviewRow(site, "FILTER B " + t), "DeleteVendor"), await site.GetToken("Admin/RegisteredVendor")));
            // The delete reply no longer lists B, and a search for it finds nothing.
            Assert.DoesNotContain("FILTER B " + t, afterDelete.Body);
            Assert.Null(await Vc.ReviewRow(site, "FILTER B " + t));
        }

        [Fact]
        public async Task ProductSheet_UploadedForAVendor_ProductsApprovedIntoItsStock_InventoryAddsUp()
        {
            using var site = Site.Admin();
            var t = Site.Uid();
            var (brand, category, unit) = await Vc.ProductMasters(site, t);
            var company = "STOCK " + t;
            await Vc.Register(site, company, "st" + t.ToLowerInvariant() + "@example.com", "DELHI", brand, category);
            // The vendor is approved before its products are uploaded.
            await Site.Ok(site.GetPage(Vc.Link(await Vc.ReviewRow(site, company), "ApproveVendor")));

            // Uploads a sheet of the given rows for this vendor, choosing it in the VendorCode
            // select by company name.
            async Task Upload(params object[][] rows)
            {
                var form = await Site.Ok(site.GetPage("Admin/ProductExcels"));
                var page = await Site.Ok(site.PostMultipart("Admin/ProductExcels",
                    Site.F("__RequestVerificationToken", Site.Token(form.Body), "ProductExcelModels.VendorCode", Vc.Option(form.Body, "ProductExcelModels.VendorCode", company), "save", "save"),
                    new[] { ("ProductExcelModels.PrdExcel", "products.xlsx", Vc.Sheet(rows), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet") }));
                Assert.Contains("Product has been added successfully.", page.Body);
            }
            async Task Approve(string sku)
            {
                var rows = Vc.Rows((await Site.Ok(site.GetPage("Admin/ApproveProducts"))).Body, sku);
                // The prd checkbox value of each waiting row for the SKU is its product id.
                var ids = rows.Select(r => Regex.Match(r, "class=\"prd\" value=\"([^\"]+)\"").Groups[1].Value).ToList();
                await site.PostForm("Admin/AppSelProducts", Site.F("prdIds", JsonSerializer.Serialize(ids)));   // without the page's token nothing is approved
                // The waiting row count must be unchanged after the post without a token.
                Assert.Equal(rows.Count, Vc.Rows((await Site.Ok(site.GetPage("Admin/ApproveProducts"))).Body, sku).Count);
                // The same ids are then passed to PayFlow.PostWithToken with ApproveProducts and
                // AppSelProducts, and isValid must be true.
                var reply = Site.Json(await Site.Ok(PayFlow.PostWithToken(site, "Admin/ApproveProducts", "Admin/AppSelProducts", Site.F("prdIds", JsonSerializer.Serialize(ids)))));
                Assert.True(reply.GetProperty("isValid").GetBoolean(), reply.ToString());
            }

            var sku1 = "SKU1-" + t; var sku2 = "SKU2-" + t;
            // Columns follow Sheet's header: SKU, name, description, category, brand, UOM, MRP
            // 120, transfer price 100, GST 18, HSN, lead time 7 and inventory 10. The second row
            // has a lower-case category and an empty lead time, and Upload still asserts the add
            // message.
            await Upload(new object[] { sku1, "VALVE " + t, "brass valve", category, brand, unit, 120, 100, 18, "8481", 7, 10 },
                         new object[] { sku2, "PUMP " + t, "water pump", category.ToLowerInvariant(), brand, unit, 900, 750.5, 18, "8413", "", 3 });
            var waiting = (await Site.Ok(site.GetPage("Admin/ApproveProducts"))).Body;
            Assert.Single(Vc.Rows(waiting, sku1));
            Assert.Contains("<td>VALVE " + t + "</td>", Vc.Rows(waiting, sku1)[0]);
            // The waiting row shows the transfer price 750.5 as given.
            Assert.Contains("<td>750.5</td>", Vc.Rows(waiting, sku2)[0]);
            // Before approval, the product list marks the SKU as Waiting.
            Assert.Contains("Waiting", Vc.Rows((await Site.Ok(site.GetPage("Admin/Products"))).Body, sku1)[0]);

            // Approving sku1 leaves sku2 waiting and puts sku1 in the approved list.
            await Approve(sku1);
            Assert.Empty(Vc.Rows((await Site.Ok(site.GetPage("Admin/ApproveProducts"))).Body, sku1));
            Assert.Single(Vc.Rows((await Site.Ok(site.GetPage("Admin/ApproveProducts"))).Body, sku2));
            Assert.Single(Vc.Rows((await Site.Ok(site.GetPage("Admin/ApprovedProducts"))).Body, sku1));
            // Searches VendorStocks by SKU. Single fails unless there is exactly one stock line
            // for it.
            async Task<string> Stock(string sku) => Vc.Rows((await Site.Ok(site.PostForm("Admin/VendorStocks", Site.F("VendorStockModels.SKU", sku)))).Body, sku).Single();
            Assert.Contains("<td>10</td>", await Stock(sku1));
            Assert.Contains(company, await Stock(sku1));

            // The same SKU approved again adds its inventory to the stock line (not the price as text).
            await Upload(new object[] { sku1, "VALVE " + t, "brass valve", category, brand, unit, 130, 105, 18, "8481", 7, 5 });
            // A second approval of sku1 with inventory 5 gives 10 + 5 = 15 on one stock line, and
            // the line shows the new transfer price 105.
            await Approve(sku1);
            var line = await Stock(sku1);
            Assert.Contains("<td>15</td>", line);
            Assert.Contains("<td>105</td>", line);
        }

        [Fact]
        public async Task ProductSheet_WithAnUnknownCategory_AddsNothing()
        {
            using var site = Site.Admin();
            var t = Site.Uid();
            var (brand, category, unit) = await Vc.ProductMasters(site, t);
            var company = "BADSHEET " + t;
            await Vc.Register(site, company, "bs" + t.ToLowerInvariant() + "@example.com", "DELHI", brand, category);
            await Site.Ok(site.GetPage(Vc.Link(await Vc.ReviewRow(site, company), "ApproveVendor")));
            var form = await Site.Ok(site.GetPage("Admin/ProductExcels"));
            // The sheet is sent with a generic content type, and its category names none that
            // exists.
            var page = await site.PostMultipart("Admin/ProductExcels",
                Site.F("__RequestVerificationToken", Site.Token(form.Body), "ProductExcelModels.VendorCode", Vc.Option(form.Body, "ProductExcelModels.VendorCode", company), "save", "save"),
                new[] { ("ProductExcelModels.PrdExcel", "products.xlsx", Vc.Sheet(new object[] { "SKUX-" + t, "X", "", "NO CATEGORY " + t, brand, unit, 1, 1, 18, "1", 1, 1 }), "application/octet-stream") });
            // The whole sheet is refused with the not-found message, and the SKU never appears in
            // the product list.
            Assert.Contains("category, brand or UOM not found", page.Body);
            Assert.Empty(Vc.Rows((await Site.Ok(site.GetPage("Admin/Products"))).Body, "SKUX-" + t));
        }
    }
}

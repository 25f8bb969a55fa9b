/*
 * Drives the admin master-data screens over HTTP and checks what the rendered HTML shows after
 * each action. Each test makes its own records with Uniq names so runs do not collide with shared
 * data. Records are saved through Save or Post, then rows, inputs and dropdowns are read back with
 * the regex helpers Row, Link, Input, Option and Selected. New records post an empty Id, while
 * updates post the Id read from the edit form plus an update field. Delete posts a row's q link
 * with the list page's anti-forgery token, and the last tests check that records used by a
 * purchase order or vendor are refused.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Vendor_Zenrino.Tests
{
    /// <summary>
    /// The master data screens: one form above its list, Edit links and Delete buttons through q.
    /// </summary>
    public class MastersTests
    {
        /// <summary>
        /// Eight upper-cased hex digits of a new GUID follow the prefix, so Uniq("U") gives a
        /// nine-character name such as U3F2A9C1B; a prefix ending in a space, as in "Store ", keeps
        /// the space.
        /// </summary>
        private static string Uniq(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

        /// <summary>GET Admin/page for its token, then POST the fields (with the token) to Admin/page.</summary>
        private static async Task<Site.Page> Save(Site site, string page, params (string Key, string Value)[] fields) =>
            await Post(site, page, await site.GetToken("Admin/" + page), fields);

        /// <summary>POST the fields with the given anti-forgery token to Admin/page.</summary>
        private static async Task<Site.Page> Post(Site site, string page, string token, params (string Key, string Value)[] fields)
        {
            // Save passes whatever GetToken found, so a null here means the GET found no form
            // token, and the test stops before posting.
            Assert.NotNull(token);
            // The caller's fields keep their order and the token is appended last under the name
            // the form uses.
            var all = fields.Select(f => new KeyValuePair<string, string>(f.Key, f.Value)).ToList();
            all.Add(new KeyValuePair<string, string>("__RequestVerificationToken", token));
            var reply = await site.PostForm("Admin/" + page, all);
            // Any status but OK fails with the whole reply as the message; callers then look in
            // the returned body for the success text and the list.
            Assert.True(reply.Status == HttpStatusCode.OK, reply.ToString());
            return reply;
        }

        /// <summary>The table row holding the text, or null.</summary>
        private static string Row(string html, string text) =>
            Regex.Matches(html, "<tr>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text));

        /// <summary>The href of the link to the action in the html (decoded, relative).</summary>
        private static string Link(string html, string action)
        {
            // Matches either an href or a form action that starts with /Admin/, the action name
            // and a ?q= query, and captures the address without its leading slash. The first match
            // in the html wins, and a null html is searched as empty so that the assertion reports
            // it.
            var m = Regex.Match(html ?? "", "(?:href|action)=\"/(Admin/" + action + "\\?q=[^\"]*)\"");
            Assert.True(m.Success, action + " link missing in: " + html);
            // Attribute values are HTML-encoded, so an &amp; in the query must be decoded before
            // the address is requested.
            return WebUtility.HtmlDecode(m.Groups[1].Value);
        }

        /// <summary>
        /// Finds the first input tag whose name attribute equals the given name, wherever that
        /// attribute sits, and returns its decoded value attribute; an input without a value
        /// attribute gives an empty string.
        /// </summary>
        private static string Input(string html, string name)
        {
            var m = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            Assert.True(m.Success, name + " missing");
            var v = Regex.Match(m.Value, "value=\"([^\"]*)\"");
            return WebUtility.HtmlDecode(v.Groups[1].Value);
        }

        /// <summary>
        /// Returns the value of the option whose text is exactly the given text inside the named
        /// select, which is how tests turn a record's displayed name into the id the form posts.
        /// </summary>
        private static string Option(string html, string select, string text)
        {
            var s = Regex.Match(html, "<select[^>]*name=\"" + Regex.Escape(select) + "\".*?</select>", RegexOptions.Singleline);
            Assert.True(s.Success, select + " missing");
            var o = Regex.Match(s.Value, "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>");
            Assert.True(o.Success, text + " not offered in " + select);
            return o.Groups[1].Value;
        }

        /// <summary>
        /// Reads the text of the option marked selected in the named select. The pattern needs
        /// selected="selected" as the option's first attribute, and a missing select or an
        /// unselected list yields an empty string.
        /// </summary>
        private static string Selected(string html, string select)
        {
            var s = Regex.Match(html, "<select[^>]*name=\"" + Regex.Escape(select) + "\".*?</select>", RegexOptions.Singleline);
            return Regex.Match(s.Value, "<option selected=\"selected\"[^>]*>([^<]*)</option>").Groups[1].Value;
        }

        /// <summary>Post a row's Delete button; returns the list page it redirects to (with the TempData message).</summary>
        private static async Task<string> Delete(Site site, string page, string text, string action)
        {
            // The list is fetched fresh so that the row, its link and the token all come from one
            // page.
            var list = (await site.GetPage("Admin/" + page)).Body;
            var row = Row(list, text);
            Assert.NotNull(row);
            // The token of the list page goes with the post, and PostFollowing returns the page
            // the delete leads to, which carries the message.
            var reply = await site.PostFollowing(Link(row, action), Site.Token(list));
            Assert.Equal(HttpStatusCode.OK, reply.Status);
            return reply.Body;
        }

        /// <summary>The code offered after the given one was saved: its letters and its number plus one (WO100 → WO101).</summary>
        private static string Next(string code)
        {
            // Only the first letters-then-digits run counts and anything after it is dropped, so
            // ABC42x gives ABC43.
            var m = Regex.Match(code, "([a-zA-Z]+)(\\d+)");
            return m.Groups[1].Value + (int.Parse(m.Groups[2].Value) + 1);
        }

        /// <summary>
        /// An empty Id makes the Country screen create a record rather than update one.
        /// </summary>
        private static Task<Site.Page> AddCountry(Site site, string name) => Save(site, "Country", ("CountryModels.Id", ""), ("CountryModels.Name", name));

        [Fact]
        public async Task Uom_AddListEditDelete()
        {
            using var site = Site.Admin();
            var name = Uniq("U");
            // The name is posted in lower case yet looked up in upper case, so this passes only if
            // the screen stores or shows the UOM upper-cased.
            var added = await Save(site, "Uom", ("UomModels.Id", ""), ("UomModels.UOM", name.ToLowerInvariant()));
            Assert.Contains("UOM has been created successfully.", added.Body);
            Assert.NotNull(Row(added.Body, name));

            var edit = await site.GetPage(Link(Row(added.Body, name), "EditUom"));
            // The edit page fills the form above the list with the stored value, which is again
            // upper-case.
            Assert.Equal(name, Input(edit.Body, "UomModels.UOM"));
            // The edit view offers an update button that the plain form lacks; its field is posted
            // below to make the save an update.
            Assert.Contains("name=\"update\"", edit.Body);
            var renamed = Uniq("V");
            // Posting the existing Id together with update=update renames the record in place
            // instead of adding another.
            var updated = await Save(site, "Uom", ("UomModels.Id", Input(edit.Body, "UomModels.Id")), ("UomModels.UOM", renamed), ("update", "update"));
            Assert.Contains("UOM has been updated successfully.", updated.Body);
            Assert.NotNull(Row(updated.Body, renamed));
            // The old name is gone from the list, so the update replaced the row rather than
            // adding a second one.
            Assert.Null(Row(updated.Body, name));

            // Delete is a form post with the page's token: a plain GET of its address deletes nothing.
            await site.GetPage(Link(Row(updated.Body, renamed), "DeleteUom"));
            // The row survives the plain GET made just above.
            Assert.NotNull(Row((await site.GetPage("Admin/Uom")).Body, renamed));
            var after = await Delete(site, "Uom", renamed, "DeleteUom");
            // The success message comes from the list page that Delete lands on after its post.
            Assert.Contains("Deleted successfully.", after);
            Assert.Null(Row(after, renamed));
        }

        [Fact]
        public async Task Country_DuplicateNameIsRefused()
        {
            using var site = Site.Admin();
            var name = Uniq("C");
            Assert.Contains("Country has been created successfully.", (await AddCountry(site, name)).Body);
            // Posting the same name a second time is answered with a message instead of a new row.
            var again = await AddCountry(site, name);
            Assert.Contains("Country already exist!", again.Body);
            // Exactly one cell holds the name, so the refused save added nothing.
            Assert.Single(Regex.Matches(again.Body, "<td>" + name + "</td>"));
        }

        [Fact]
        public async Task Warehouse_CodeComesFromWOSetting()
        {
            using var site = Site.Admin();
            // A fresh country and state make sure the warehouse dropdowns contain options with
            // known, unique text.
            var country = Uniq("WC");
            await AddCountry(site, country);
            var form = (await site.GetPage("Admin/Warehouse")).Body;
            // The warehouse code is not typed by the test but taken from what the form proposes,
            // and it must be letters followed by digits.
            var code = Input(form, "WarehouseModels.WarehouseCode");
            Assert.Matches("^[A-Za-z]+\\d+", code);
            var stateList = (await site.GetPage("Admin/State")).Body;
            var state = Uniq("WS");
            await Save(site, "State", ("StateModels.Id", ""), ("StateModels.CountryId", Option(stateList, "StateModels.CountryId", country)),
                ("StateModels.Region", "North"), ("StateModels.Name", state));
            // The form is fetched again after the state is saved, so that its state dropdown
            // includes the new state.
            form = (await site.GetPage("Admin/Warehouse")).Body;
            var name = Uniq("Store ");
            var saved = await Save(site, "Warehouse", ("WarehouseModels.Id", ""), ("WarehouseModels.WarehouseCode", code),
                ("WarehouseModels.WarehouseName", name), ("WarehouseModels.Incharge", "Ravi Kumar"), ("WarehouseModels.Contact1", "9876543210"),
                ("WarehouseModels.Contact2", ""), ("WarehouseModels.AddressLine1", "1 Main Road"), ("WarehouseModels.AddressLine2", ""),
                ("WarehouseModels.City", "Pune"), ("WarehouseModels.State", Option(form, "WarehouseModels.State", state)),
                ("WarehouseModels.Country", Option(form, "WarehouseModels.Country", country)), ("WarehouseModels.Pincode", "411001"));
            Assert.Contains("Warehouse has been created successfully.", saved.Body);
            // Wrapping the code in td tags avoids matching a longer code, since a search for WO10
            // alone would also find a row for WO101.
            var row = Row(saved.Body, "<td>" + code + "</td>");
            Assert.NotNull(row);
            // The row shows the state and country by name, not by the ids that were posted.
            Assert.Contains(state, row);
            Assert.Contains(country, row);
            // After the save the form proposes the next code, which is the saved number plus one.
            Assert.Equal(Next(code), Input(saved.Body, "WarehouseModels.WarehouseCode"));

            var after = await Delete(site, "Warehouse", "<td>" + code + "</td>", "DeleteWarehouse");
            Assert.Contains("Deleted successfully.", after);
            Assert.Null(Row(after, "<td>" + code + "</td>"));
        }

        [Fact]
        public async Task ProductCategory_CodeComesFromIUSetting()
        {
            using var site = Site.Admin();
            // The category code is also proposed by the form and read back from it before saving.
            var code = Input((await site.GetPage("Admin/ProductCategory")).Body, "ProductCategoryModels.Code");
            Assert.Matches("^[A-Za-z]+\\d+", code);
            var description = Uniq("Cat");
            var saved = await Save(site, "ProductCategory", ("ProductCategoryModels.Id", ""), ("ProductCategoryModels.Code", code),
                ("ProductCategoryModels.Description", description));
            Assert.Contains("ProductCategory has been created successfully.", saved.Body);
            // The description is looked up upper-cased, because the list shows it in upper case.
            Assert.Contains("<td>" + code + "</td>", Row(saved.Body, description.ToUpperInvariant()));
            Assert.Equal(Next(code), Input(saved.Body, "ProductCategoryModels.Code"));
        }

        [Fact]
        public async Task State_KeepsItsCountryAndRegion()
        {
            using var site = Site.Admin();
            var country = Uniq("SC");
            await AddCountry(site, country);
            // The country's id is read from the State page's own country dropdown by its displayed
            // name.
            var countryId = Option((await site.GetPage("Admin/State")).Body, "StateModels.CountryId", country);
            var state = Uniq("ST");
            var saved = await Save(site, "State", ("StateModels.Id", ""), ("StateModels.CountryId", countryId),
                ("StateModels.Region", "South"), ("StateModels.Name", state));
            Assert.Contains("State has been created successfully.", saved.Body);
            var row = Row(saved.Body, state);
            // The list shows the country name and the region in cells of their own.
            Assert.Contains("<td>" + country + "</td>", row);
            Assert.Contains("<td>South</td>", row);

            var edit = (await site.GetPage(Link(row, "EditState"))).Body;
            // The edit view preselects the stored country and region; Selected compares option
            // text, so the country is checked by name.
            Assert.Equal(country, Selected(edit, "StateModels.CountryId"));
            Assert.Equal("South", Selected(edit, "StateModels.Region"));
            // Only the region changes, while the Id and country stay the same, and the new region
            // must appear in the same row.
            var updated = await Save(site, "State", ("StateModels.Id", Input(edit, "StateModels.Id")), ("StateModels.CountryId", countryId),
                ("StateModels.Region", "East"), ("StateModels.Name", state), ("update", "update"));
            Assert.Contains("State has been updated successfully.", updated.Body);
            Assert.Contains("<td>East</td>", Row(updated.Body, state));
        }

        /// <summary>An "Administrator" profile made on the AddUser screen; returns its name.</summary>
        private static async Task<string> AddAdministrator(Site site)
        {
            // The space in the name is removed for the email, and the result is lower-cased before
            // the domain is appended.
            var name = Uniq("Approver ");
            // The loop has no condition of its own; it ends on success or when the assertion below
            // fails, so at most four posts are made.
            for (int attempt = 0; ; attempt++)
            {
                // The form is read again on each attempt to get a fresh token and the next
                // proposed user code.
                var form = (await site.GetPage("Admin/AddUser")).Body;
                var fields = new List<KeyValuePair<string, string>>
                {
                    new("__RequestVerificationToken", Site.Token(form)),
                    new("UserProfileModels.Id", ""),
                    new("UserProfileModels.SVCode", Input(form, "UserProfileModels.SVCode")),
                    new("UserProfileModels.Name", name),
                    new("UserProfileModels.MobileNo1", "9876543210"),
                    new("UserProfileModels.MobileNo2", "9876543210"),
                    new("UserProfileModels.Email", name.Replace(" ", "").ToLowerInvariant() + "@example.com"),
                    new("UserProfileModels.EmpType", "Administrator"),
                    new("UserProfileModels.Designation", "Manager"),
                };
                // This screen takes a multipart post, so the token travels in the field list
                // instead of through Post, and no file list is passed.
                var reply = await site.PostMultipart("Admin/AddUser", fields, null);
                if (reply.Body.Contains("User has been created successfully.")) return name;
                // Another test may have taken the same generated user code meanwhile: take the next one.
                Assert.True(attempt < 3 && reply.Body.Contains("User code already exists."), reply.ToString());
            }
        }

        /// <summary>The seeded SupAdmin's profile (seed-admin.sql).</summary>
        private const string SupAdminProfileId = "832bc496-fd0a-4843-9ecd-7925caad0346";

        [Fact]
        public async Task ApprovalLevel_UpdateShowsTheRowsOwnApprovers()
        {
            // The one seeded row is shared with the VPO approval tests: Level2 stays the SupAdmin and
            // the value 10000, as they set it; Level1 gets a new "Administrator" profile.
            using var site = Site.Admin();
            // The new profile's name is what Option looks up in the Level1 dropdown below.
            var approver = await AddAdministrator(site);
            var list = (await site.GetPage("Admin/ApprovalLevel")).Body;
            // The list page by itself has no update button; only the edit address puts the form
            // into update mode.
            Assert.DoesNotContain("name=\"update\"", list);
            // The first EditApprovalLevel link on the page is taken, which is the seeded row.
            var edit = (await site.GetPage(Link(list, "EditApprovalLevel"))).Body;
            // Post is used with the edit page's token because Save would fetch its token from the
            // list page. Level2 is posted as the stored profile id directly, without looking it up
            // in a dropdown.
            var saved = await Post(site, "ApprovalLevel", Site.Token(edit), ("ApprovalLevelModels.Id", Input(edit, "ApprovalLevelModels.Id")),
                ("ApprovalLevelModels.Level1arr", Option(edit, "ApprovalLevelModels.Level1arr", approver)),
                ("ApprovalLevelModels.LevelValue", "10000"),
                ("ApprovalLevelModels.Level2arr", SupAdminProfileId),
                ("update", "update"));
            Assert.Contains("Approval Level has been updated successfully.", saved.Body);
            // The saved row shows the Level1 profile by name, the value, and the Level2 profile as
            // Super Admin.
            var row = Row(saved.Body, "<td>" + approver + "</td>");
            Assert.NotNull(row);
            Assert.Contains("<td>10000</td>", row);
            Assert.Contains("<td>Super Admin</td>", row);
        }

        [Fact]
        public async Task InUse_RowsAPurchaseOrderUsesCannotBeDeleted_UnusedCan()
        {
            using var site = Site.Admin();
            // Two UOMs are made, but only one is used by the purchase order below, so the last
            // step can show that a refused delete depends on use.
            var uom = Uniq("U");
            var brand = Uniq("B");
            var category = Uniq("C");
            var spare = Uniq("S");
            var sku = Uniq("K");
            await Save(site, "SKU", ("SKUModels.Id", ""), ("SKUModels.SKUNo", sku));
            await Save(site, "Uom", ("UomModels.Id", ""), ("UomModels.UOM", uom));
            await Save(site, "Uom", ("UomModels.Id", ""), ("UomModels.UOM", spare));
            await Save(site, "ProductBrand", ("ProductBrandModels.Id", ""), ("ProductBrandModels.Name", brand));
            var code = Input((await site.GetPage("Admin/ProductCategory")).Body, "ProductCategoryModels.Code");
            await Save(site, "ProductCategory", ("ProductCategoryModels.Id", ""), ("ProductCategoryModels.Code", code), ("ProductCategoryModels.Description", category));

            // Dates are sent day first, and today's date serves for both the order and the
            // expected delivery.
            var today = DateTime.Today.ToString("dd/MM/yyyy");
            // The order is a JSON array holding a single line. Category, brand, UOM and SKU are
            // given by the names just saved, which ties those records to the order.
            var po = JsonSerializer.Serialize(new[] { new Dictionary<string, object>
            {
                ["POType"] = "Regular", ["OrderDate"] = today, ["ExpDlvDate"] = today, ["PONumber"] = Uniq("PO"),
                ["CustomerId"] = "1", ["CustomerBillAdd"] = "1", ["CustomerShipAdd"] = "1", ["POSentBy"] = "test",
                ["ProductId"] = "P1", ["ModelNo"] = "M1", ["PrdCtgryId"] = category, ["BrandId"] = brand, ["UnitId"] = uom,
                ["SKUNo"] = sku, ["HSNCode"] = "8471", ["SpcRemark"] = "", ["Quantity"] = 2, ["Price"] = 10, ["GST"] = "18",
                ["CstMtrlCode"] = "", ["Discount"] = 0, ["Notes"] = "",
            } });
            // The order is posted as a plain form field named po with no token, and the JSON
            // reply's failed property must be an empty string.
            var inserted = Site.Json(await site.PostForm("Admin/InsertPurchaseOrder", new Dictionary<string, string> { ["po"] = po }));
            Assert.Equal("", inserted.GetProperty("failed").GetString());

            // The apostrophe arrives HTML-encoded in the page, so the expected text carries &#39;.
            var refused = "You can&#39;t delete this record because this record is";
            Assert.Contains(refused, await Delete(site, "Uom", uom, "DeleteUom"));
            // A refused delete leaves the UOM in the list.
            Assert.NotNull(Row((await site.GetPage("Admin/Uom")).Body, uom));
            Assert.Contains(refused, await Delete(site, "ProductBrand", brand, "DeleteProductBrand"));
            // Category rows show the description upper-cased, so the row is found using that form
            // of it.
            Assert.Contains(refused, await Delete(site, "ProductCategory", category.ToUpperInvariant(), "DeleteProductCategory"));
            Assert.Contains(refused, await Delete(site, "SKU", sku, "DeleteSKU"));

            // The unused UOM is deleted normally, which shows that the refusals above come from
            // the order's use of the records.
            var deleted = await Delete(site, "Uom", spare, "DeleteUom");
            Assert.Contains("Deleted successfully.", deleted);
            Assert.Null(Row(deleted, spare));
        }

        [Fact]
        public async Task InUse_CountryStateAndWarehouseOfAVendorCannotBeDeleted()
        {
            using var site = Site.Admin();
            // Country, state, warehouse, bank, brand and category are all created fresh, so the
            // vendor below refers only to this test's records.
            var country = Uniq("VC");
            var state = Uniq("VS");
            var brand = Uniq("VB");
            var category = Uniq("VG");
            var bank = Uniq("VK");
            await AddCountry(site, country);
            await Save(site, "Bank", ("BankModels.Id", ""), ("BankModels.Name", bank));
            await Save(site, "State", ("StateModels.Id", ""), ("StateModels.CountryId", Option((await site.GetPage("Admin/State")).Body, "StateModels.CountryId", country)),
                ("StateModels.Region", "West"), ("StateModels.Name", state));
            var form = (await site.GetPage("Admin/Warehouse")).Body;
            // Only the fields the test needs are posted for the warehouse, and the code is again
            // the one the form proposes.
            var code = Input(form, "WarehouseModels.WarehouseCode");
            await Save(site, "Warehouse", ("WarehouseModels.Id", ""), ("WarehouseModels.WarehouseCode", code), ("WarehouseModels.WarehouseName", "Depot " + state),
                ("WarehouseModels.Incharge", "Ravi Kumar"), ("WarehouseModels.Contact1", "9876543210"), ("WarehouseModels.City", "Pune"),
                ("WarehouseModels.State", Option(form, "WarehouseModels.State", state)), ("WarehouseModels.Country", Option(form, "WarehouseModels.Country", country)),
                ("WarehouseModels.Pincode", "411001"));
            await Save(site, "ProductBrand", ("ProductBrandModels.Id", ""), ("ProductBrandModels.Name", brand));
            var categoryCode = Input((await site.GetPage("Admin/ProductCategory")).Body, "ProductCategoryModels.Code");
            await Save(site, "ProductCategory", ("ProductCategoryModels.Id", ""), ("ProductCategoryModels.Code", categoryCode), ("ProductCategoryModels.Description", category));

            var vendorForm = (await site.GetPage("Admin/VendorInfo")).Body;
            var mail = state.ToLowerInvariant() + "@example.com";
            // The entries for country, state and bank are removed from the list VendorFields
            // returns and added back with the ids of this test's own records.
            var fields = Vc.VendorFields(vendorForm, "Company " + state, mail, "Pune", brand, category)
                .Where(f => f.Key != "VendorInfoModels.Country" && f.Key != "VendorInfoModels.State" && f.Key != "VendorBankModels.BankId").ToList();
            fields.Add(new("VendorBankModels.BankId", Option(vendorForm, "VendorBankModels.BankId", bank)));
            fields.Add(new("VendorInfoModels.Country", Option(vendorForm, "VendorInfoModels.Country", country)));
            fields.Add(new("VendorInfoModels.State", Option(vendorForm, "VendorInfoModels.State", state)));
            // The warehouse option's text begins with the code and a hyphen, so its value is
            // captured from that pattern; no match gives an empty value.
            fields.Add(new("VendorInfoModels.WarehouseCode", Regex.Match(vendorForm, "<option value=\"([^\"]*)\">" + code + "-").Groups[1].Value));
            // PostMultipart sends the list as it is, so the token has to be added to it by hand.
            fields.Add(new("__RequestVerificationToken", Site.Token(vendorForm)));
            var registered = await site.PostMultipart("Admin/VendorInfo", fields, null);
            Assert.True(registered.Status == HttpStatusCode.OK, registered.ToString());

            var refused = "You can&#39;t delete this record because this record";
            // Each record the vendor uses is refused, and the country is also checked to remain
            // listed after its refusal.
            Assert.Contains(refused, await Delete(site, "Warehouse", "<td>" + code + "</td>", "DeleteWarehouse"));
            Assert.Contains(refused, await Delete(site, "State", state, "DeleteState"));
            Assert.Contains(refused, await Delete(site, "Bank", bank, "DeleteBank"));
            var countries = await Delete(site, "Country", country, "DeleteCountry");
            Assert.Contains(refused, countries);
            Assert.NotNull(Row(countries, country));
        }
    }
}

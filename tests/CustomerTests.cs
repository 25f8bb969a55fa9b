/*
 * Integration tests for the SupAdmin customer master, run through HTTP against the site. Every
 * test first creates a customer with the AddCustomer helper. That helper posts the full add form
 * and keeps the customer's id, the DELHI state and district values, and the query string of its
 * detail screens in a Cust. The tests then use those values to open the Customers list, edit form,
 * address screens and contact screen. The PurchaseOrder helper places an order for the customer so
 * the tests can check that deletes are then refused. Each test opens its own admin session and
 * tags every name with a fresh `Site.Uid()` value, because the `Single()` lookups by name fail if
 * another row shares the text.
 */
using System.Globalization;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Vendor_Zenrino.Tests
{
    /// <summary>
    /// The customer master as the SupAdmin uses it: AddCustomer, the Customers list, and the
    /// billing/shipping address and contact screens of one customer, with the region → state → district
    /// cascades over the sample state DELHI of seed.sql.
    /// </summary>
    public class CustomerTests
    {
        /// <summary>
        /// Carries what later steps reuse: the id posted on the add form, the company name searched
        /// for in lists, the state and NEW DELHI district values reposted by the address screens,
        /// and Q, the query string the detail screens are opened with.
        /// </summary>
        private sealed class Cust { public int Id; public string Company, State, District, Q; }

        /// <summary>
        /// Reads a JSON array and turns each element's "Id" and "Value" string properties into
        /// pairs; an empty array gives an empty result, which the last test expects for an unknown
        /// state.
        /// </summary>
        private static async Task<(string Id, string Text)[]> Cascade(Site site, string url) =>
            (await site.GetJson(url)).EnumerateArray().Select(e => (e.GetProperty("Id").GetString(), e.GetProperty("Value").GetString())).ToArray();

        /// <summary>
        /// The group and industry masters are created before the add form is fetched so that the
        /// form's select lists already hold them. isSame sets the "same as billing" flag, and
        /// shipAddress is the typed shipping road, suffixed with t.
        /// </summary>
        private static async Task<Cust> AddCustomer(Site site, string t, bool isSame, string shipAddress = "SHIP ROAD")
        {
            await Vc.Master(site, "CompanyGroup", "CompanyGroupModels.GroupName", "GROUP " + t);
            await Vc.Master(site, "IndustryType", "IndustryTypeModels.IndType", "INDUSTRY " + t);
            var form = (await Site.Ok(site.GetPage("Admin/AddCustomer"))).Body;
            var state = Vc.Option(form, "CustomerModels.State", "DELHI");
            // District values come from the same cascade call the form uses, keyed by the state
            // value. NEW DELHI goes to billing and SOUTH DELHI to shipping; `First` throws if the
            // seed lacks either.
            var districts = await Cascade(site, "Admin/GetJsonDistrict?stsid=" + state);
            // The customer id is taken from the form's own field and parsed as an int so later
            // tests can compare ids numerically.
            var c = new Cust { Id = int.Parse(Site.Field(form, "CustomerModels.CustomerId")), Company = "CUSTOMER " + t, State = state, District = districts.First(d => d.Text == "NEW DELHI").Id };
            // CIN and GST are sent in lower case so the list screens can show whether the server
            // upper-cases them; "save" names the button pressed, and the antiforgery token comes
            // from the same form.
            var fields = Site.F("CustomerModels.CustomerId", c.Id.ToString(), "CustomerModels.CompanyName", c.Company,
                "CustomerModels.CountryId", Vc.Option(form, "CustomerModels.CountryId", "INDIA"), "CustomerModels.Region", "North", "CustomerModels.State", state,
                "CustomerModels.GroupName", Vc.Option(form, "CustomerModels.GroupName", "GROUP " + t), "CustomerModels.IndType", Vc.Option(form, "CustomerModels.IndType", "INDUSTRY " + t),
                "CustomerModels.IndNature", "Manufacturing", "CustomerModels.Turnover", "12", "CustomerModels.CINNo", "u12345dl2000ptc000001",
                "CustomerModels.AssignUser", Vc.Option(form, "CustomerModels.AssignUser", "Super Admin"),
                "CustomerBillingAddressModels.Address", "BILL ROAD " + t, "CustomerBillingAddressModels.Region", "North", "CustomerBillingAddressModels.State", state,
                "CustomerBillingAddressModels.District", c.District, "CustomerBillingAddressModels.City", "New Delhi", "CustomerBillingAddressModels.Pincode", "110001",
                "CustomerBillingAddressModels.GSTNo", "07aaacn1234f1z5", "CustomerBillingAddressModels.PANNo", "AAACN1234F",
                "CustomerShippingAddressModels.IsSame", isSame ? "true" : "false", "CustomerShippingAddressModels.Address", shipAddress + " " + t,
                "CustomerShippingAddressModels.Region", "North", "CustomerShippingAddressModels.State", state,
                "CustomerShippingAddressModels.District", districts.First(d => d.Text == "SOUTH DELHI").Id, "CustomerShippingAddressModels.City", "Okhla", "CustomerShippingAddressModels.Pincode", "110020",
                "CustomerContactDetailModels.Name", "CONTACT " + t, "CustomerContactDetailModels.Email", "Contact" + t + "@Example.com", "CustomerContactDetailModels.MobileNo", "9876543210",
                "CustomerContactDetailModels.Department", "Purchase", "CustomerContactDetailModels.Designation", "Manager", "save", "save",
                "__RequestVerificationToken", Site.Token(form));
            var reply = await Site.Ok(site.PostForm("Admin/AddCustomer", fields));
            // The add is judged only by this success text in the reply body.
            Assert.Contains("Customer has been added successfully.", reply.Body);
            // Looked up again in the Customers list. `Single` throws unless exactly one row holds
            // the company name, so it also checks that the customer was listed once.
            var row = Vc.Rows((await Site.Ok(site.GetPage("Admin/Customers"))).Body, c.Company).Single();
            // Q keeps only the part after the first '?' of the BillingAddress link, and the same
            // query opens the ShippingAddress and CustomerContactDetail screens.
            c.Q = Vc.Link(row, "BillingAddress").Split("?")[1];
            return c;
        }

        /// <summary>A PO made on the PurchaseOrder screen's insert call for the customer and the given addresses.</summary>
        private static async Task PurchaseOrder(Site site, string t, string customerId, string billAdd, string shipAdd)
        {
            var (brand, category, unit) = await Vc.ProductMasters(site, t);
            // The order date is today at UTC plus five and a half hours, so 20:00 UTC counts as
            // the next day. The invariant culture keeps the slashes of dd/MM/yyyy from being
            // swapped for a local separator.
            var today = DateTime.UtcNow.AddHours(5.5).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // The property names are the ones the insert call reads, since the line is serialized
            // as is. Quantity 2 at price 100 with 18 GST and no discount makes a single plain
            // line.
            var line = new
            {
                POType = "Regular", OrderDate = today, ExpDlvDate = today, PONumber = "CPO-" + t, CustomerId = customerId, CustomerBillAdd = billAdd, CustomerShipAdd = shipAdd,
                POSentBy = "", PrdCtgryId = category, BrandId = brand, UnitId = unit, SKUNo = "", ProductId = "VALVE " + t, ModelNo = "M1", HSNCode = "8481", SpcRemark = "",
                Quantity = 2.0, Price = 100.0, GST = "18", CstMtrlCode = "MC-" + t, Discount = 0.0, Notes = ""
            };
            // The order goes as a JSON array of one line in the "po" form field.
            var reply = Site.Json(await Site.Ok(site.PostForm("Admin/InsertPurchaseOrder", Site.F("po", JsonSerializer.Serialize(new[] { line })))));
            // An empty "failed" string in the JSON reply means the insert succeeded.
            Assert.Equal("", reply.GetProperty("failed").GetString());
        }

        [Fact]
        public async Task AddCustomer_CreatesTheCustomerWithItsFirstAddressesAndContact_SameAsBillingCopiesTheBillingAddress()
        {
            using var site = Site.Admin();
            var t = Site.Uid();
            var c = await AddCustomer(site, t, isSame: true);
            // The message documents that the two customers of the main database have ids 1001 and
            // 1002.
            Assert.True(c.Id > 1002, "a new customer's id follows the main database's customers (1001, 1002): " + c.Id);

            var row = Vc.Rows((await Site.Ok(site.GetPage("Admin/Customers"))).Body, c.Company).Single();
            // The list row must show the new id, the tagged group and industry, the DELHI state,
            // the assigned user and the region.
            foreach (var text in new[] { "<td>" + c.Id + "</td>", "GROUP " + t, "INDUSTRY " + t, "<td>DELHI</td>", "<td>Super Admin</td>", "<td>North</td>" })
                Assert.Contains(text, row);

            var bill = Vc.Rows((await Site.Ok(site.GetPage("Admin/BillingAddress?" + c.Q))).Body, "BILL ROAD " + t).Single();
            // The GST number was posted as "07aaacn1234f1z5", so seeing it upper-cased shows the
            // server normalised it.
            Assert.Contains("07AAACN1234F1Z5", bill);
            var ships = (await Site.Ok(site.GetPage("Admin/ShippingAddress?" + c.Q))).Body;
            // With "same as billing" set, the typed SHIP ROAD text must not appear, and the single
            // shipping row carries the billing road, city and pincode (New Delhi, 110001) instead
            // of Okhla, 110020.
            Assert.DoesNotContain("SHIP ROAD " + t, ships);
            var ship = Vc.Rows(ships, "BILL ROAD " + t).Single();
            Assert.Contains("<td>New Delhi</td>", ship);
            Assert.Contains("<td>110001</td>", ship);
            var contact = Vc.Rows((await Site.Ok(site.GetPage("Admin/CustomerContactDetail?" + c.Q))).Body, "CONTACT " + t).Single();
            // The email was posted as "Contact…@Example.com", so the row is checked for its
            // lower-cased form.
            Assert.Contains("contact" + t.ToLowerInvariant() + "@example.com", contact);

            // Without "same as billing" the shipping address is the one typed.
            var t2 = Site.Uid();
            var c2 = await AddCustomer(site, t2, isSame: false);
            // A customer added later gets a larger id.
            Assert.True(c2.Id > c.Id);
            Assert.Single(Vc.Rows((await Site.Ok(site.GetPage("Admin/ShippingAddress?" + c2.Q))).Body, "SHIP ROAD " + t2));
        }

        [Fact]
        public async Task EditCustomer_UpdatesTheCustomerAndReShowsTheFormWithItsLists()
        {
            using var site = Site.Admin();
            var t = Site.Uid();
            var c = await AddCustomer(site, t, isSame: true);
            var row = Vc.Rows((await Site.Ok(site.GetPage("Admin/Customers"))).Body, c.Company).Single();
            var form = (await Site.Ok(site.GetPage(Vc.Link(row, "EditCustomer")))).Body;
            Assert.Contains("value=\"" + c.Company + "\"", form);
            // Finds the named select element, then the option inside it marked selected, and
            // returns its HTML-decoded value. The regex expects `selected` written before `value`;
            // if nothing matches, the empty group makes the result "".
            string Selected(string name) => WebUtility.HtmlDecode(Regex.Match(Regex.Match(form, "<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value,
                "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value);
            // Every field is reposted as the form shows it except the company name, so the update
            // changes only the name; Region is sent as the literal "North".
            var fields = Site.F("CustomerModels.Id", Site.Field(form, "CustomerModels.Id"), "CustomerModels.CustomerId", Site.Field(form, "CustomerModels.CustomerId"), "CustomerModels.Region", "North",
                "CustomerModels.IndNature", Site.Field(form, "CustomerModels.IndNature"), "CustomerModels.Turnover", Site.Field(form, "CustomerModels.Turnover"), "CustomerModels.CINNo", Site.Field(form, "CustomerModels.CINNo"));
            // Each select list is reposted with its current selection, so country, state, group,
            // industry and user stay as they were.
            foreach (var n in new[] { "CountryId", "State", "GroupName", "IndType", "AssignUser" })
                fields.Add(new("CustomerModels." + n, Selected("CustomerModels." + n)));
            fields.AddRange(Site.F("CustomerModels.CompanyName", "RENAMED " + t, "update", "update", "__RequestVerificationToken", Site.Token(form)));
            var reply = (await Site.Ok(site.PostForm("Admin/EditCustomer", fields))).Body;
            Assert.Contains("Customer has been updated successfully.", reply);
            // The reply re-renders the edit form with the new name and its lists filled, which the
            // INDIA and GROUP options show.
            Assert.Contains("value=\"RENAMED " + t + "\"", reply);
            Assert.Contains(">INDIA</option>", reply);
            Assert.Contains(">GROUP " + t + "</option>", reply);
            var renamed = Vc.Rows((await Site.Ok(site.GetPage("Admin/Customers"))).Body, "RENAMED " + t).Single();
            Assert.Contains("GROUP " + t, renamed);
        }

        /// <summary>
        /// One body serves both screens. For "Billing" the screen is "Admin/BillingAddress" and the
        /// field prefix is "CustomerBillingAddressModels.".
        /// </summary>
        [Theory]
        [InlineData("Billing")]
        [InlineData("Shipping")]
        public async Task AddressScreen_AddsEditsDeletesAddresses_AndKeepsOneInUseByAPO(string kind)
        {
            using var site = Site.Admin();
            var t = Site.Uid();
            // isSame is false so that the shipping screen has its own SHIP ROAD row, which the
            // last part of the test looks up.
            var c = await AddCustomer(site, t, isSame: false);
            var screen = "Admin/" + kind + "Address";
            var p = "Customer" + kind + "AddressModels.";
            var form = (await Site.Ok(site.GetPage(screen + "?" + c.Q))).Body;
            Assert.Contains(c.Company, form);

            // Posts the shared address fields plus the extra name/value pairs, either a button or
            // an Id with a button. Every post reuses the token of the form first fetched.
            async Task<Site.Page> Post(string address, params string[] extra)
            {
                var fields = Site.F("CustomerModels.CustomerId", c.Id.ToString(), "CustomerModels.CompanyName", c.Company, p + "Address", address, p + "Region", "North",
                    p + "State", c.State, p + "District", c.District, p + "City", "Dwarka", p + "Pincode", "110075", "__RequestVerificationToken", Site.Token(form));
                fields.AddRange(Site.F(extra));
                return await Site.Ok(site.PostForm(screen, fields));   // the screen again, with its message
            }
            // Gives null when no row holds the text, which the asserts after an edit or delete
            // rely on; it throws if several rows do.
            string Row(string html, string text) => Vc.Rows(html, text).SingleOrDefault();

            var list = await Post("NEW ROAD " + t, "save", "save");
            Assert.Contains(kind + " Address has been created successfully.", list.Body);
            Assert.Contains("<td>Dwarka</td>", Row(list.Body, "NEW ROAD " + t));
            var edit = (await Site.Ok(site.GetPage(Vc.Link(Row(list.Body, "NEW ROAD " + t), "Edit" + kind + "Address")))).Body;
            Assert.Contains("value=\"NEW ROAD " + t + "\"", edit);
            // Sending the Id read from the edit form makes this an update of that row rather than
            // a new address.
            list = await Post("MOVED ROAD " + t, p + "Id", Site.Field(edit, p + "Id"), "update", "update");
            Assert.Contains(kind + " Address has been updated successfully.", list.Body);
            Assert.Null(Row(list.Body, "NEW ROAD " + t));
            Assert.NotNull(Row(list.Body, "MOVED ROAD " + t));

            // Delete comes back to this customer's list without the row.
            var deleted = await site.PostForm(Vc.Link(Row(list.Body, "MOVED ROAD " + t), "Delete" + kind + "Address"), Site.F("__RequestVerificationToken", Site.Token(list.Body)));
            // The delete is posted without following the redirect so that its 302 status can be
            // checked; the next request then follows the Location header.
            Assert.Equal(HttpStatusCode.Redirect, deleted.Status);
            var after = await Site.Ok(site.GetFollowing(deleted.Location.ToString()));
            Assert.Contains("Deleted successfully.", after.Body);
            Assert.Contains(c.Company, after.Body);
            Assert.Null(Row(after.Body, "MOVED ROAD " + t));

            // The customer's first address, once a PO uses it, stays.
            var first = Vc.Rows(after.Body, kind == "Billing" ? "BILL ROAD " + t : "SHIP ROAD " + t).Single();
            // The address's Id is read from its edit form so the purchase order can refer to it.
            var firstId = Site.Field((await Site.Ok(site.GetPage(Vc.Link(first, "Edit" + kind + "Address")))).Body, p + "Id");
            // The address under test fills its own slot of the order, and the other slot gets "1".
            await PurchaseOrder(site, t, c.Id.ToString(), kind == "Billing" ? firstId : "1", kind == "Shipping" ? firstId : "1");
            var refused = await Site.Ok(site.PostFollowing(Vc.Link(first, "Delete" + kind + "Address"), Site.Token(after.Body)));
            Assert.Contains("delete this record because this record is used with others.", refused.Body);
            // After the refusal the first address is still listed exactly once.
            Assert.Single(Vc.Rows(refused.Body, kind == "Billing" ? "BILL ROAD " + t : "SHIP ROAD " + t));
        }

        [Fact]
        public async Task ContactScreen_AddsEditsDeletesContacts_ButNotOnceTheCustomerHasAPO()
        {
            using var site = Site.Admin();
            var t = Site.Uid();
            var c = await AddCustomer(site, t, isSame: true);
            var form = (await Site.Ok(site.GetPage("Admin/CustomerContactDetail?" + c.Q))).Body;
            async Task<Site.Page> Post(string name, params string[] extra)
            {
                var fields = Site.F("CustomerModels.CustomerId", c.Id.ToString(), "CustomerModels.CompanyName", c.Company, "CustomerContactDetailModels.Name", name,
                    "CustomerContactDetailModels.Email", "buyer@example.com", "CustomerContactDetailModels.MobileNo", "9123456780",
                    "CustomerContactDetailModels.Department", "Stores", "CustomerContactDetailModels.Designation", "Buyer", "__RequestVerificationToken", Site.Token(form));
                fields.AddRange(Site.F(extra));
                return await Site.Ok(site.PostForm("Admin/CustomerContactDetail", fields));   // the screen again, with its message
            }

            var list = await Post("BUYER " + t, "save", "save");
            Assert.Contains("Contact Detail has been created successfully.", list.Body);
            // A second contact with the same name for the same customer is refused.
            Assert.Contains("Contact Detail already exist!", (await Post("BUYER " + t, "save", "save")).Body);
            var t2 = Site.Uid();
            // The other customer's contact is named "CONTACT " + t2; posting that name for
            // customer c succeeds, so a name has to be unique only within one customer.
            await AddCustomer(site, t2, isSame: true);   // a name another customer's contact has is free here
            Assert.Contains("Contact Detail has been created successfully.", (await Post("CONTACT " + t2, "save", "save")).Body);
            // The phone number is checked on the list returned by the first save.
            Assert.Contains("<td>9123456780</td>", Vc.Rows(list.Body, "BUYER " + t).Single());
            var edit = (await Site.Ok(site.GetPage(Vc.Link(Vc.Rows(list.Body, "BUYER " + t).Single(), "EditCustomerContactDetail")))).Body;
            // Posting the contact Id from the edit form with "update" renames the contact instead
            // of adding one.
            list = await Post("CHIEF BUYER " + t, "CustomerContactDetailModels.Id", Site.Field(edit, "CustomerContactDetailModels.Id"), "update", "update");
            Assert.Single(Vc.Rows(list.Body, "CHIEF BUYER " + t));

            var deleted = await Site.Ok(site.PostFollowing(Vc.Link(Vc.Rows(list.Body, "CHIEF BUYER " + t).Single(), "DeleteCustomerContactDetail"), Site.Token(list.Body)));
            Assert.Contains("Deleted successfully.", deleted.Body);
            Assert.Empty(Vc.Rows(deleted.Body, "CHIEF BUYER " + t));

            // Once the customer has a purchase order, deleting its remaining contact, the one
            // AddCustomer made, is refused.
            await PurchaseOrder(site, t, c.Id.ToString(), "1", "1");
            var refused = await Site.Ok(site.PostFollowing(Vc.Link(Vc.Rows(deleted.Body, "CONTACT " + t).Single(), "DeleteCustomerContactDetail"), Site.Token(deleted.Body)));
            Assert.Contains("delete this record because this record is used with others.", refused.Body);
            Assert.Single(Vc.Rows(refused.Body, "CONTACT " + t));
        }

        [Fact]
        public async Task Cascades_AnswerTheStatesOfARegionAndTheDistrictsOfAState()
        {
            using var site = Site.Admin();
            // North's states must include DELHI, whose value then keys the district call.
            var states = await Cascade(site, "Admin/GetJsonState?rgnid=North");
            var delhi = states.Single(s => s.Text == "DELHI");
            var districts = (await Cascade(site, "Admin/GetJsonDistrict?stsid=" + delhi.Id)).Select(d => d.Text).ToList();
            Assert.Contains("NEW DELHI", districts);
            Assert.Contains("SOUTH DELHI", districts);
            // DELHI's value must not appear among South's states.
            Assert.DoesNotContain(await Cascade(site, "Admin/GetJsonState?rgnid=South"), s => s.Id == delhi.Id);
            // A state value that matches nothing yields an empty array, not an error.
            Assert.Empty(await Cascade(site, "Admin/GetJsonDistrict?stsid=none"));
        }
    }
}

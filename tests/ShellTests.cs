/*
 * Checks the admin shell over HTTP with `Site` clients. The SupAdmin sees their name in the top
 * bar and a menu whose every link opens. A staff user with two granted pages sees only those links
 * and is sent to AccessDenied for other pages, form posts and AJAX calls. Two enquiry lines posted
 * as one enquiry raise the dashboard counts, and the chart's row for the current month matches the
 * month count. `Count` and `MenuLinks` read values out of the returned HTML with regular
 * expressions.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Vendor_Zenrino.Tests
{
    /// <summary>Layout, top bar, menu, access denied, dashboard counts and charts.</summary>
    public class ShellTests
    {
        /// <summary>
        /// Reads the digits right after the element with this id, so `id="enq-OToday"&gt;7&lt;`
        /// gives 7. When the id is absent the group is "" and `int.Parse` throws, which fails the
        /// test.
        /// </summary>
        internal static int Count(string html, string id) =>
            int.Parse(Regex.Match(html, "id=\"" + id + "\">(\\d+)<").Groups[1].Value);

        /// <summary>
        /// Collects every href value, in page order, from the HTML that `StaffUsersTests.Menu`
        /// returns.
        /// </summary>
        private static List<string> MenuLinks(string html) =>
            Regex.Matches(StaffUsersTests.Menu(html), "href=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();

        [Fact]
        public async Task SupAdmin_dashboard_has_top_bar_and_the_full_menu()
        {
            using var admin = Site.Admin();
            var home = await admin.GetPage("Admin/Index");
            Assert.Equal(HttpStatusCode.OK, home.Status);
            Assert.Contains("<span id=\"nav-name\">Super Admin</span>", home.Body);
            Assert.Contains("<h2>Dashboard</h2>", home.Body);

            // Every page of the menu opens; pages opened from another list's row (with their id) are not in it.
            var links = MenuLinks(home.Body);
            Assert.Contains("/Admin/PurchaseOrders", links);
            Assert.DoesNotContain("/Admin/BillingAddress", links);
            foreach (var link in links)
            {
                // Comparing tuples makes a failure name the link. The leading slash is trimmed so
                // the link resolves under the client's base address instead of replacing its path.
                Assert.Equal((link, HttpStatusCode.OK), (link, (await admin.GetPage(link.TrimStart('/'))).Status));
            }
        }

        [Fact]
        public async Task Staff_menu_lists_only_granted_pages_and_others_answer_AccessDenied()
        {
            using var admin = Site.Admin();
            var staff = await StaffUsersTests.CreateStaff(admin);
            // These two permissions are the ones the menu check below expects as
            // `/Admin/UserLogin` and `/Admin/Users`.
            await StaffUsersTests.SavePermissions(admin, staff.Code, "Users", "User Login");

            using var user = new Site(staff.Email, "Staff@123");
            var home = await user.GetPage("Admin/Index");
            Assert.Contains("<span id=\"nav-name\">" + staff.Name + "</span>", home.Body);
            // Links are sorted so the check does not depend on menu order.
            Assert.Equal(new[] { "/Admin/UserLogin", "/Admin/Users" }, MenuLinks(home.Body).OrderBy(n => n));

            var denied = await user.GetPage("Admin/AddUser");
            // `Site` clients do not follow redirects, so the 302 and its Location can be checked
            // before `GetFollowing` loads the target page.
            Assert.Equal(HttpStatusCode.Found, denied.Status);
            Assert.EndsWith("/Admin/AccessDenied", denied.Location.ToString());
            Assert.Contains("id=\"access-denied\"", (await user.GetFollowing("Admin/AddUser")).Body);

            // Changes posted straight to a page's actions are refused as well: a form and an AJAX call.
            var mode = "MODE " + Site.Uid();
            // The token comes from UserLogin, a page this user may open, so the post to
            // DeliveryMode still carries an anti-forgery token.
            var post = await user.PostForm("Admin/DeliveryMode", Site.F("DeliveryModeModels.DlvrMode", mode, "save", "save", "__RequestVerificationToken", await user.GetToken("Admin/UserLogin")));
            Assert.EndsWith("/Admin/AccessDenied", post.Location?.ToString());
            // The admin's list shows whether the refused post saved anything.
            Assert.DoesNotContain(mode, (await admin.GetPage("Admin/DeliveryMode")).Body);
            // The AJAX action answers with a JSON message, not a redirect.
            var assign = Site.Json(await user.PostForm("Admin/AssignPurchaseOrder", Site.F("poIds", "[]", "asn", "")));
            Assert.Equal("Access denied.", assign.GetProperty("message").GetString());
        }

        [Fact]
        public async Task Enquiry_added_today_changes_todays_and_the_months_counts_and_the_chart()
        {
            using var admin = Site.Admin();
            var tag = Guid.NewGuid().ToString("N")[..8].ToUpper();
            var before = (await admin.GetPage("Admin/Index")).Body;

            // the lookups an enquiry line names, made on their master screens
            var token = await admin.GetToken("Admin/AddUser");
            // One token from AddUser serves all three posts. The category code is copied from the
            // value the ProductCategory form already holds.
            await admin.PostForm("Admin/ProductCategory", new Dictionary<string, string>
            { ["__RequestVerificationToken"] = token, ["ProductCategoryModels.Code"] = Site.Field((await admin.GetPage("Admin/ProductCategory")).Body, "ProductCategoryModels.Code"), ["ProductCategoryModels.Description"] = "Cat " + tag });
            await admin.PostForm("Admin/ProductBrand", new Dictionary<string, string>
            { ["__RequestVerificationToken"] = token, ["ProductBrandModels.Name"] = "B" + tag });
            await admin.PostForm("Admin/Uom", new Dictionary<string, string>
            { ["__RequestVerificationToken"] = token, ["UomModels.UOM"] = "U" + tag });

            var today = DateTime.UtcNow.AddHours(5.5); // the site counts in India Standard Time
            var line = new Dictionary<string, object>
            {
                ["EnqType"] = "Email", ["Type"] = "STANDARD", ["EnquiryDate"] = today.ToString("dd/MM/yyyy"), ["EndDate"] = today.AddDays(7).ToString("dd/MM/yyyy"),
                ["CustomerId"] = "C" + tag, ["CustomerBillAdd"] = "B" + tag, ["CustomerShipAdd"] = "S" + tag, ["EnqSentBy"] = "test",
                ["PrdCtgryId"] = "Cat " + tag, ["BrandId"] = "B" + tag, ["UnitId"] = "U" + tag, ["SKUNo"] = "", ["ProductId"] = "P" + tag,
                ["Quantity"] = 2, ["Price"] = 10,
            };
            // The same line is sent twice in one post, which is why each count below must rise by
            // at least 2.
            var reply = Site.Json(await admin.PostForm("Admin/InsertEnquiry", new Dictionary<string, string> { ["enq"] = JsonSerializer.Serialize(new[] { line, line }) }));
            Assert.Equal("", reply.GetProperty("fail").GetString());

            var after = (await admin.GetPage("Admin/Index")).Body;
            // The check uses ">=" because other tests write to the same database. For example, a
            // count of 5 before must be at least 7 after.
            foreach (var id in new[] { "enq-OToday", "enq-OTodayS", "enq-PTodayS", "enq-OCMonth", "enq-PCMonth", "enq-OTotal" })
                Assert.True(Count(after, id) >= Count(before, id) + 2, id);

            // the chart's row for this month counts what the dashboard counts for the month
            for (int i = 0; ; i++)
            {
                // The month count is read before and after the chart. If the two differ, the loop
                // retries, up to five times. On the sixth pass it asserts whatever it read.
                var month = Count((await admin.GetPage("Admin/Index")).Body, "enq-OCMonth");
                var chart = await admin.GetJson("Admin/GetEnquiryChart");
                // `Single` throws when the chart has no row, or more than one, for this year and
                // month.
                var row = chart.EnumerateArray().Single(r => r.GetProperty("Year").GetInt32() == today.Year && r.GetProperty("Month1").GetInt32() == today.Month);
                var again = Count((await admin.GetPage("Admin/Index")).Body, "enq-OCMonth");
                if (month != again && i < 5) continue; // another test added enquiries meanwhile
                Assert.Equal(month, row.GetProperty("Count").GetInt32());
                break;
            }
        }
    }
}

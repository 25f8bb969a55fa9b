/*
 * Drives the staff screens over HTTP the way a super admin would: profiles on AddUser, logins on
 * UserLogin, page rights on UserPermission, and group and page titles on GroupName and PageName.
 * The static helpers at the top pull tokens, field values and row links out of the returned HTML
 * and post the forms. The tests chain them: CreateStaff calls CreateProfile and then PostLogin,
 * and SavePermissions calls SearchPermissions first. ProfileLock is the only state shared between
 * tests. Each test otherwise makes its own data under a random tag, and the title test puts the
 * old titles back when it ends.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using static Vendor_Zenrino.Tests.Site;

namespace Vendor_Zenrino.Tests
{
    /// <summary>Staff profiles, their logins, page permissions, group and page titles.</summary>
    public class StaffUsersTests
    {
        // ---- shared steps, as the SupAdmin does them on the screens ----


        /// <summary>Link (href) of the row link with the given text in the table row holding marker.</summary>
        internal static string RowLink(string html, string marker, string linkText)
        {
            // Splits the page into table rows. The tempered pattern stops each match at its own
            // </tr>, so one match never spans two rows. First throws when no row contains marker,
            // which fails the calling test at once.
            var row = Regex.Matches(html, "<tr>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Select(m => m.Value).First(r => r.Contains(marker));
            // Takes the href of the anchor whose text is exactly linkText right after its opening
            // tag. Entities such as &amp; are decoded back to & so the URL can be requested. With
            // no such anchor the result is an empty string.
            return WebUtility.HtmlDecode(Regex.Match(row, "href=\"([^\"]*)\"[^>]*>" + linkText + "<").Groups[1].Value);
        }

        /// <summary>
        /// Posts the AddUser form with a fixed mobile number, type and designation. An empty id
        /// posts a new profile. An edit passes the profile's Id and button "update", which is added
        /// as a field with that name and value so the server sees which button was pressed. A null
        /// files becomes an empty array.
        /// </summary>
        internal static Task<Site.Page> PostProfile(Site admin, string token, string code, string name, string email,
            (string, string, byte[], string)[] files = null, string id = "", string button = null)
        {
            var fields = new List<KeyValuePair<string, string>>
            {
                new("__RequestVerificationToken", token), new("UserProfileModels.Id", id), new("UserProfileModels.SVCode", code),
                new("UserProfileModels.Name", name), new("UserProfileModels.MobileNo1", "9876543210"), new("UserProfileModels.MobileNo2", ""),
                new("UserProfileModels.Email", email), new("UserProfileModels.EmpType", "User"), new("UserProfileModels.Designation", "Tester"),
            };
            if (button != null) fields.Add(new(button, button));
            return admin.PostMultipart("Admin/AddUser", fields, files ?? Array.Empty<(string, string, byte[], string)>());
        }

        // AddUser checks the offered code and then inserts, so two tests creating at once could store one code twice.
        private static readonly SemaphoreSlim ProfileLock = new SemaphoreSlim(1, 1);

        /// <summary>AddUser with the code the form offers (one at a time; retried when the code was taken meanwhile).</summary>
        internal static async Task<string> CreateProfile(Site admin, string name, string email)
        {
            // Waits for the single slot. Releasing in finally frees it for the other tests even
            // when an assertion inside fails.
            await ProfileLock.WaitAsync();
            try { return await CreateProfileNow(admin, name, email); } finally { ProfileLock.Release(); }
        }

        private static async Task<string> CreateProfileNow(Site admin, string name, string email)
        {
            // Each pass reads a fresh form, so both the token and the offered code are new. A
            // refusal for a taken code tries again, up to six posts (i from 0 to 5) before the
            // assertion fails. Any other reply fails at once, with the page text as the message.
            for (int i = 0; ; i++)
            {
                var form = await admin.GetPage("Admin/AddUser");
                var code = Field(form.Body, "UserProfileModels.SVCode");
                var page = await PostProfile(admin, Site.Token(form.Body), code, name, email);
                if (page.Body.Contains("User has been created successfully.")) return code;
                Assert.True(i < 5 && page.Body.Contains("User code already exists."), page.ToString());
            }
        }

        /// <summary>
        /// Creates the login for a profile code. It takes a fresh token from the UserLogin page and
        /// posts the password twice so the confirm check passes.
        /// </summary>
        internal static async Task<Site.Page> PostLogin(Site admin, string code, string email, string password)
        {
            var token = await admin.GetToken("Admin/UserLogin");
            return await admin.PostForm("Admin/UserLogin", new Dictionary<string, string>
            {
                ["__RequestVerificationToken"] = token, ["UserLoginModels.UserCode"] = code,
                ["RegisterViewModels.Email"] = email, ["RegisterViewModels.Password"] = password, ["RegisterViewModels.ConfirmPassword"] = password,
            });
        }

        /// <summary>UserPermission: choose the user (search), tick exactly the given pages, save the grid.</summary>
        internal static async Task<JsonElement> SavePermissions(Site admin, string code, params string[] pages)
        {
            var page = await SearchPermissions(admin, code);
            // Every page checkbox in the grid, read from its data-name attribute.
            var names = Regex.Matches(page, "class=\"pg\" data-name=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();
            // Grid names use underscores for spaces, so "Add_User" is ticked when pages holds "Add
            // User". Every listed page is sent, ticked or not, as the strings "true" or "false",
            // so a save replaces the user's whole set.
            var rows = names.Select(n => new { UserId = code, Name = n, Checked = pages.Contains(n.Replace("_", " ")) ? "true" : "false" });
            // The act value is read from the page's script and posted back unchanged. The token
            // comes from the same search page.
            var act = Regex.Match(page, "act: \"([^\"]*)\"").Groups[1].Value;
            var reply = await admin.PostForm("Admin/UpsertUserPermission", new Dictionary<string, string> { ["pgn"] = JsonSerializer.Serialize(rows), ["act"] = act, ["__RequestVerificationToken"] = Site.Token(page) });
            return Site.Json(reply);
        }

        internal static async Task<string> SearchPermissions(Site admin, string code)
        {
            // Selects the user on UserPermission by posting the search button. The reply must be
            // 200, and its body holds the checkbox grid with the user's current ticks.
            var token = await admin.GetToken("Admin/UserPermission");
            var page = await admin.PostForm("Admin/UserPermission", new Dictionary<string, string>
            {
                ["__RequestVerificationToken"] = token, ["AddUserModels.UserCode"] = code, ["search"] = "search",
            });
            Assert.Equal(HttpStatusCode.OK, page.Status);
            return page.Body;
        }

        /// <summary>A staff profile with a login (password Staff@123); returns code and e-mail.</summary>
        internal static async Task<(string Code, string Email, string Name)> CreateStaff(Site admin)
        {
            var tag = Guid.NewGuid().ToString("N")[..8];
            var email = "staff" + tag + "@zenrino.local";
            var name = "Staff " + tag;
            var code = await CreateProfile(admin, name, email);
            var created = await PostLogin(admin, code, email, "Staff@123");
            // On failure, the assert message shows the validation summary or error text matched
            // here instead of the whole page.
            Assert.True(created.Body.Contains("User Login has been created successfully."),
                Regex.Match(created.Body, "validation-summary-errors.*?</ul>|errormessage\">[^<]*", RegexOptions.Singleline).Value);
            return (code, email, name);
        }

        /// <summary>
        /// The lazy match ends at the first &lt;/div&gt; after the menu's opening tag. A page with
        /// no menu div gives an empty string.
        /// </summary>
        internal static string Menu(string html) => Regex.Match(html, "<div id=\"menu\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;

        // ---- jobs ----

        [Fact]
        public async Task Profile_is_created_listed_edited_and_deleted()
        {
            // Creates, lists, edits and deletes one profile, finding it each time by its tagged
            // name.
            using var admin = Site.Admin();
            var tag = Guid.NewGuid().ToString("N")[..8];
            var code = await CreateProfile(admin, "Prof " + tag, tag + "@zenrino.local");

            var list = await admin.GetPage("Admin/Users");
            Assert.Contains("Prof " + tag, list.Body);
            Assert.Contains(code, list.Body);

            // Opens the edit form through the Edit link in the profile's row.
            var edit = await admin.GetPage(RowLink(list.Body, "Prof " + tag, "Edit"));
            Assert.Equal("Prof " + tag, Field(edit.Body, "UserProfileModels.Name"));
            // The update keeps the same code and e-mail. It sends the form's Id with the update
            // button so the profile is changed rather than added.
            var updated = await PostProfile(admin, Site.Token(edit.Body), code, "Renamed " + tag, tag + "@zenrino.local",
                id: Field(edit.Body, "UserProfileModels.Id"), button: "update");
            Assert.Contains("User has been updated successfully.", updated.Body);
            list = await admin.GetPage("Admin/Users");
            Assert.Contains("Renamed " + tag, list.Body);

            // Deletes through the row's DeleteUser link with the list page's token. The page that
            // follows must no longer show the renamed profile.
            var deleted = await admin.PostFollowing(Po.Link(Po.Rows(list.Body, "Renamed " + tag).Single(), "DeleteUser"), Token(list.Body));
            Assert.Contains("Deleted successfully.", deleted.Body);
            Assert.DoesNotContain("Renamed " + tag, deleted.Body);
        }

        [Fact]
        public async Task Profile_image_stays_when_the_profile_is_edited_without_a_new_one()
        {
            using var admin = Site.Admin();
            var staff = await CreateStaff(admin);
            // Reloads the list and the edit form on every call, so each post carries a fresh token
            // and the profile's Id. With no files, the post has no image part.
            async Task<Site.Page> Edit(params (string, string, byte[], string)[] files)
            {
                var edit = await admin.GetPage(RowLink((await admin.GetPage("Admin/Users")).Body, staff.Name, "Edit"));
                return await PostProfile(admin, Site.Token(edit.Body), staff.Code, staff.Name, staff.Email, files, Field(edit.Body, "UserProfileModels.Id"), "update");
            }
            // The first update uploads a small file typed image/png. The second sends none, and
            // the image from the first must remain.
            Assert.Contains("User has been updated successfully.", (await Edit(("UserProfileModels.ProfileImage", "photo.png", new byte[] { 137, 80, 78, 71 }, "image/png"))).Body);
            Assert.Contains("User has been updated successfully.", (await Edit()).Body);

            using var user = new Site(staff.Email, "Staff@123");
            // Signed in as the staff member, the home page's image path under the employee upload
            // folder must end in .png and must not be the default avatar.
            var img = Regex.Match((await user.GetPage("Admin/Index")).Body, "/Content/upload/employee/[^\"]*").Value;
            Assert.EndsWith(".png", img);
            Assert.DoesNotContain("default-avatar", img);
        }

        [Fact]
        public async Task Profile_with_a_taken_code_or_a_wrong_image_is_refused()
        {
            using var admin = Site.Admin();
            var tag = Guid.NewGuid().ToString("N")[..8];
            var form = await admin.GetPage("Admin/AddUser");
            // One form's token serves all three posts below.
            var token = Site.Token(form.Body);

            // SA0001 is posted as a code the test expects to exist already.
            var dup = await PostProfile(admin, token, "SA0001", "Dup " + tag, tag + "@zenrino.local");
            Assert.Contains("User code already exists.", dup.Body);

            var code = Field(form.Body, "UserProfileModels.SVCode");
            var txt = await PostProfile(admin, token, code, "Txt " + tag, tag + "@zenrino.local",
                new[] { ("UserProfileModels.ProfileImage", "photo.txt", new byte[] { 1, 2, 3 }, "text/plain") });
            Assert.Contains("Image should be in jpg, jpeg, png format.", txt.Body);

            // 1024 x 1024 + 1 = 1048577 bytes, one byte over the 1 MB limit named in the message.
            var big = await PostProfile(admin, token, code, "Big " + tag, tag + "@zenrino.local",
                new[] { ("UserProfileModels.ProfileImage", "photo.jpg", new byte[1024 * 1024 + 1], "image/jpeg") });
            Assert.Contains("Image image is too large, maximum allowed size is 1 MB", big.Body);

            var list = await admin.GetPage("Admin/Users");
            // None of the three refused posts may have stored a profile with this tag.
            Assert.DoesNotContain(tag, list.Body);
        }

        [Fact]
        public async Task Login_is_created_mailed_and_signs_in_with_its_password()
        {
            using var admin = Site.Admin();
            // Records the mail log's length before the login is created and hands it to
            // WaitForMail together with the staff e-mail.
            var mailFrom = Site.ReadMailLog().Length;
            var staff = await CreateStaff(admin);

            var mail = await Site.WaitForMail(mailFrom, staff.Email);
            Assert.Contains(staff.Email, mail);
            Assert.Contains("Confirm your account", mail);

            var list = await admin.GetPage("Admin/UserLogin");
            Assert.Contains(staff.Email, list.Body);

            // A new Site signed in with the staff e-mail and password must reach the home page and
            // see the staff name. A wrong password gets 401.
            using var user = new Site(staff.Email, "Staff@123");
            var home = await user.GetPage("Admin/Index");
            Assert.Equal(HttpStatusCode.OK, home.Status);
            Assert.Contains(staff.Name, home.Body);

            using var wrong = new Site(staff.Email, "Wrong@123");
            Assert.Equal(HttpStatusCode.Unauthorized, (await wrong.GetPage("Admin/Index")).Status);
        }

        [Fact]
        public async Task Login_rules_duplicate_email_password_change_and_delete()
        {
            using var admin = Site.Admin();
            var staff = await CreateStaff(admin);

            // a second login with the same e-mail is refused with Identity's message
            var other = await CreateProfile(admin, "Other " + Guid.NewGuid().ToString("N")[..8], staff.Email);
            // A second profile tries to use the same e-mail for its login.
            var dup = await PostLogin(admin, other, staff.Email, "Staff@123");
            Assert.DoesNotContain("User Login has been created successfully.", dup.Body);
            Assert.Contains("is already taken", dup.Body);

            // password change through the row's Edit link
            var list = await admin.GetPage("Admin/UserLogin");
            // The Edit link in the login's row opens a form whose Email field must be the staff
            // e-mail.
            var edit = await admin.GetPage(RowLink(list.Body, staff.Email, "Edit"));
            Assert.Equal(staff.Email, Field(edit.Body, "RegisterViewModels.Email"));
            // Posting the edit form with the login Id and the update button changes the password.
            // Code and e-mail are sent unchanged.
            var changed = await admin.PostForm("Admin/UserLogin", new Dictionary<string, string>
            {
                ["__RequestVerificationToken"] = Site.Token(edit.Body), ["UserLoginModels.Id"] = Field(edit.Body, "UserLoginModels.Id"),
                ["UserLoginModels.UserCode"] = staff.Code, ["RegisterViewModels.Email"] = staff.Email,
                ["RegisterViewModels.Password"] = "Newer@123", ["RegisterViewModels.ConfirmPassword"] = "Newer@123", ["update"] = "update",
            });
            Assert.Contains("Password has been updated successfully.", changed.Body);
            using (var user = new Site(staff.Email, "Newer@123"))
                Assert.Equal(HttpStatusCode.OK, (await user.GetPage("Admin/Index")).Status);

            // delete: the login no longer signs in, and the profile can get a login again
            var deleted = await admin.PostFollowing(Po.Link(Po.Rows(changed.Body, staff.Email).Single(), "DeleteUserLogin"), Token(changed.Body));
            Assert.Contains("Deleted successfully.", deleted.Body);
            using (var user = new Site(staff.Email, "Newer@123"))
                Assert.Equal(HttpStatusCode.Unauthorized, (await user.GetPage("Admin/Index")).Status);
            // After the delete, the page offers the staff code again as an option value, so the
            // profile can receive a new login.
            Assert.Contains("value=\"" + staff.Code + "\"", deleted.Body);
        }

        [Fact]
        public async Task Permission_granted_shows_in_the_menu_opens_the_page_and_is_replaced()
        {
            using var admin = Site.Admin();
            var staff = await CreateStaff(admin);

            // Grants only Users. An empty ERRMSG in the JSON reply means the save went through.
            var reply = await SavePermissions(admin, staff.Code, "Users");
            Assert.Equal("", reply.GetProperty("ERRMSG").GetString());
            var search = await SearchPermissions(admin, staff.Code);
            // In the grid's markup, the checked attribute follows data-name after whitespace, so
            // these patterns read the saved ticks.
            Assert.Matches("data-name=\"Users\"\\s+checked", search);
            Assert.DoesNotMatch("data-name=\"Add_User\"\\s+checked", search);

            using var user = new Site(staff.Email, "Staff@123");
            var home = await user.GetPage("Admin/Index");
            // The staff member's menu gets a Users link, and the page itself opens with its users
            // table.
            Assert.Contains("href=\"/Admin/Users\"", Menu(home.Body));
            var users = await user.GetPage("Admin/Users");
            Assert.Equal(HttpStatusCode.OK, users.Status);
            Assert.Contains("id=\"users\"", users.Body);

            // saving again replaces the rows: Users taken away, Add User granted
            await SavePermissions(admin, staff.Code, "Add User");
            // The same signed-in staff session reloads the home page, and the menu must reflect
            // the replaced set.
            var menu = Menu((await user.GetPage("Admin/Index")).Body);
            Assert.Contains("href=\"/Admin/AddUser\"", menu);
            Assert.DoesNotContain("href=\"/Admin/Users\"", menu);

            // a post without the page's anti-forgery token changes nothing
            await admin.PostForm("Admin/UpsertUserPermission", Site.F("pgn", JsonSerializer.Serialize(new[] { new { UserId = staff.Code, Name = "Users", Checked = "true" } }), "act", ""));
            Assert.DoesNotContain("href=\"/Admin/Users\"", Menu((await user.GetPage("Admin/Index")).Body));
        }

        [Fact]
        public async Task Changed_group_and_page_titles_show_in_the_menu()
        {
            using var admin = Site.Admin();
            var tag = Guid.NewGuid().ToString("N")[..8];

            var groups = await admin.GetPage("Admin/GroupName");
            // Finds the Reports group and the Enquiry Report page by exact cell text. Their edit
            // forms supply the Id, the current title and the token.
            var gedit = await admin.GetPage(RowLink(groups.Body, "<td>Reports</td>", "Edit"));
            var gid = Field(gedit.Body, "PageGroupModels.Id");
            var oldG = Field(gedit.Body, "PageGroupModels.GTitle");
            var pages = await admin.GetPage("Admin/PageName");
            var pedit = await admin.GetPage(RowLink(pages.Body, "<td>Enquiry Report</td>", "Edit"));
            var pid = Field(pedit.Body, "PageNameModels.Id");
            var oldP = Field(pedit.Body, "PageNameModels.PTitle");

            // Both setters reuse the tokens of the edit forms read once above. The same two forms
            // post the tagged titles and later the old ones.
            Task<Site.Page> SetGroup(string t) => admin.PostForm("Admin/GroupName", new Dictionary<string, string>
            { ["__RequestVerificationToken"] = Site.Token(gedit.Body), ["PageGroupModels.Id"] = gid, ["PageGroupModels.GTitle"] = t, ["update"] = "update" });
            Task<Site.Page> SetPage(string t) => admin.PostForm("Admin/PageName", new Dictionary<string, string>
            { ["__RequestVerificationToken"] = Site.Token(pedit.Body), ["PageNameModels.Id"] = pid, ["PageNameModels.PTitle"] = t, ["update"] = "update" });
            try
            {
                // Tagged titles make the change visible in the admin menu. The page's link target
                // must stay /Admin/EnquiryReport.
                Assert.Contains("Group Name has been updated successfully.", (await SetGroup("Reports " + tag)).Body);
                Assert.Contains("Page Name has been updated successfully.", (await SetPage("Enquiry Report " + tag)).Body);
                var menu = Menu((await admin.GetPage("Admin/Index")).Body);
                Assert.Contains("Reports " + tag, menu);
                Assert.Contains(">Enquiry Report " + tag + "</a>", menu);
                Assert.Contains("href=\"/Admin/EnquiryReport\"", menu);
            }
            finally
            {
                // Restoring in finally puts the titles back even when an assertion above fails, so
                // other tests still find Reports and Enquiry Report.
                await SetGroup(oldG);
                await SetPage(oldP);
            }
        }
    }
}

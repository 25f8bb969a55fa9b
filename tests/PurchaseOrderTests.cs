/*
 * Helpers for the customer purchase-order screens, then the tests that use them. Po makes master
 * data and an approved vendor once per run. It creates a PO in two calls and checks that no other
 * PO took its id. It also assigns and sources lines, makes staff users with chosen page rights,
 * and builds small .xlsx sheets for the import screens. Tests find their rows on list pages by a
 * unique PO number and read links, cells and form values by regex. Gate and CreateGate keep master
 * creation and PO creation one at a time within the process.
 */
using System.Globalization;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using static Vendor_Zenrino.Tests.Site;

namespace Vendor_Zenrino.Tests
{
    /// <summary>
    /// Steps of the purchase-order screens as the SupAdmin does them: master data
    /// and an approved vendor made once per run, POs made on the PurchaseOrder page, rows found on the
    /// list pages by their unique PO number. Customers are the samples of seed-main.sql.
    /// </summary>
    internal static class Po
    {
        /// <summary>
        /// Profile id used as sender of each line and as assignee wherever the admin itself
        /// sources.
        /// </summary>
        public const string AdminProfileId = "832bc496-fd0a-4843-9ecd-7925caad0346"; // seed-admin.sql
        /// <summary>
        /// CustomerName is matched in list rows and written into import sheets. BillAdd and ShipAdd
        /// are sent as each line's billing and shipping address.
        /// </summary>
        public const string CustomerId = "1001", CustomerName = "Northwind Traders", BillAdd = "1", ShipAdd = "1"; // seed-main.sql

        /// <summary>
        /// A cache of its own, apart from PayFlow's, so PO tests use their own vendor and category.
        /// </summary>
        public sealed class Masters { public string Category, Brand, Unit, Vendor; }

        private static readonly SemaphoreSlim Gate = new SemaphoreSlim(1, 1);
        private static Masters masters;


        /// <summary>
        /// Date in UTC + 5:30 as dd/MM/yyyy; at 20:00 UTC this is already the next day.
        /// </summary>
        public static string Today => DateTime.UtcNow.AddHours(5.5).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);


        public static string Json(object o) => JsonSerializer.Serialize(o);

        /// <summary>
        /// Returns every row containing the text, in page order. A null page gives an empty list.
        /// </summary>
        public static List<string> Rows(string html, string text) =>
            Regex.Matches(html ?? "", "<tr[\\s>].*?</tr>", RegexOptions.Singleline).Select(m => m.Value).Where(r => r.Contains(text)).ToList();

        /// <summary>
        /// First link or form action in the row pointing to the action with a query string,
        /// HTML-decoded. Returns "" when there is none or the row is null.
        /// </summary>
        public static string Link(string row, string action) =>
            WebUtility.HtmlDecode(Regex.Match(row ?? "", "(?:href|action)=\"([^\"]*/" + action + "\\?[^\"]*)\"").Groups[1].Value);

        /// <summary>
        /// Inner content of the cell at the zero-based index, trimmed and HTML-decoded. Throws when
        /// the row has fewer cells.
        /// </summary>
        public static string Cell(string row, int index) =>
            WebUtility.HtmlDecode(Regex.Matches(row, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline)[index].Groups[1].Value.Trim());


        /// <summary>
        /// kv alternates field names and values. The answer body is parsed as JSON.
        /// </summary>
        public static async Task<JsonElement> PostJson(Site site, string url, params string[] kv) => Site.Json(await Ok(site.PostForm(url, F(kv))));

        /// <summary>A form posted with the anti-forgery token of the page that shows it.</summary>
        public static async Task<Site.Page> Submit(Site site, string formPage, string url, List<KeyValuePair<string, string>> fields)
        {
            // The token is added to the caller's own list, so that list already carries a token
            // after the call.
            fields.Add(new("__RequestVerificationToken", await site.GetToken(formPage)));
            return await site.PostForm(url, fields);
        }

        /// <summary>Category, brand, unit and an approved vendor, made once per run on their screens.</summary>
        public static async Task<Masters> GetMasters(Site site)
        {
            await Gate.WaitAsync();
            try
            {
                // Later callers get the first caller's masters.
                if (masters != null) return masters;
                var t = Uid();
                // Prefixes differ from PayFlow's names, so both sets can exist in one run.
                var m = new Masters { Category = "PoCat " + t, Brand = "POBR" + t, Unit = "PU" + t, Vendor = "PO Vendor " + t };
                for (int i = 0; ; i++)   // with the code the form offers (IUSetting); again if a parallel test took it
                {
                    // Each pass reads a fresh form, with its own pre-filled code and token.
                    var form = await site.GetPage("Admin/ProductCategory");
                    var saved = await site.PostForm("Admin/ProductCategory", F("__RequestVerificationToken", Site.Token(form.Body),
                        "ProductCategoryModels.Code", Site.Field(form.Body, "ProductCategoryModels.Code"), "ProductCategoryModels.Description", m.Category));
                    // Only the success message ends the loop; any other answer retries with a
                    // newly offered code.
                    if (saved.Body.Contains("ProductCategory has been created successfully.")) break;
                    // Checking i < 4 after a failed post allows five attempts, i = 0 to 4.
                    Assert.True(i < 4, "category not created: " + saved.ToString().Substring(0, Math.Min(2000, saved.ToString().Length)));
                }
                await Submit(site, "Admin/ProductBrand", "Admin/ProductBrand", F("ProductBrandModels.Name", m.Brand));
                await Submit(site, "Admin/Uom", "Admin/Uom", F("UomModels.UOM", m.Unit));
                // The same address serves the login, the vendor profile and all three contact
                // blocks.
                var mail = "povendor" + t.ToLowerInvariant() + "@example.com";
                var ven = F("RegisterViewModels.Email", mail, "RegisterViewModels.Password", "Vendor@123", "RegisterViewModels.ConfirmPassword", "Vendor@123",
                    "VendorInfoModels.VendorCode", "V" + t, "VendorInfoModels.CompanyName", m.Vendor, "VendorInfoModels.ContactPerson", "Asha Rao", "VendorInfoModels.Email", mail, "VendorInfoModels.Contact1", "9876543210",
                    "VendorInfoModels.CategoryIds", "none", "VendorInfoModels.BrandIds", "none", "VendorInfoModels.PaymentTerms", "30 Days", "VendorInfoModels.PackagingTerms", "Standard",
                    "VendorBankModels.BankId", "none", "VendorBankModels.AccountNo", "123456789", "VendorBankModels.IFSCCode", "SBIN0000001", "VendorBankModels.BeneficiaryName", m.Vendor,
                    "VendorTaxModels.PANNo", "AAACV1234F", "VendorTaxModels.GSTIN", "09AAACV1234F1Z5");
                foreach (var p in new[] { "Pick", "Bil", "Ret" })
                {
                    ven.AddRange(F("VendorContactModels." + p + "AddrLin1", "1 Main Road", "VendorContactModels." + p + "Contact1", "9876543210", "VendorContactModels." + p + "Email", mail,
                        "VendorContactModels." + p + "City", "Noida", "VendorContactModels." + p + "State", "UP", "VendorContactModels." + p + "Country", "IN", "VendorContactModels." + p + "Pincode", "201301"));
                }
                // Posted with the token of the VendorInfo page itself.
                await Submit(site, "Admin/VendorInfo", "Admin/VendorInfo", ven);
                var review = await Ok(site.GetPage("Admin/RegisteredVendor"));
                // With no matching row, FirstOrDefault is null and Link returns "", which the
                // assert below catches.
                var approve = Link(Rows(review.Body, m.Vendor).FirstOrDefault(), "ApproveVendor");
                Assert.True(approve != "", "vendor " + m.Vendor + " not listed for approval");
                // Approval is a GET of the link.
                await Ok(site.GetPage(approve));
                masters = m;
                return m;
            }
            finally { Gate.Release(); }
        }

        /// <summary>
        /// One line for InsertPurchaseOrder. Model and material code are built from the product
        /// name. GST is sent as an invariant string, so 18 becomes "18" and 12.5 becomes "12.5".
        /// </summary>
        public static object Line(Masters m, string poNumber, string product, double qty, double price, double gst = 18, double discount = 0) => new
        {
            POType = "Regular", OrderDate = Today, ExpDlvDate = Today, PONumber = poNumber, CustomerId, CustomerBillAdd = BillAdd, CustomerShipAdd = ShipAdd,
            POSentBy = AdminProfileId, PrdCtgryId = m.Category, BrandId = m.Brand, UnitId = m.Unit, SKUNo = "", ProductId = product, ModelNo = "MDL-" + product,
            HSNCode = "8481", SpcRemark = "as drawing", Quantity = qty, Price = price, GST = gst.ToString(CultureInfo.InvariantCulture), CstMtrlCode = "MC-" + product,
            Discount = discount, Notes = ""
        };

        /// <summary>
        /// Separate from Gate. Within this process it keeps one CreatePO between reading the
        /// offered POId and checking the result.
        /// </summary>
        private static readonly SemaphoreSlim CreateGate = new SemaphoreSlim(1, 1);

        /// <summary>The PurchaseOrder page's two calls: the lines (JSON), then the PO file for the POId it shows.
        /// Returns the POId. PO ids are numbered from the last one, so a PO created at the same moment by
        /// another test can take the same id: the lines are then lost or share the id, and the PO is made again.</summary>
        public static async Task<string> CreatePO(Site site, params object[] lines)
        {
            // The PO number is read by reflection from the first line, and all lines are expected
            // to share it.
            var no = (string)lines[0].GetType().GetProperty("PONumber").GetValue(lines[0]);
            for (int attempt = 0; ; attempt++)
            {
                await CreateGate.WaitAsync();
                try
                {
                    // The POId the form offers, which the file upload below needs.
                    var form = await Ok(site.GetPage("Admin/PurchaseOrder"));
                    var poId = Site.Field(form.Body, "PurOrdModels.POId");
                    var ins = await PostJson(site, "Admin/InsertPurchaseOrder", "po", Json(lines));
                    Assert.Equal("", ins.GetProperty("failed").GetString());
                    var mine = await Listed(site, "PurchaseOrders", no);
                    // The PO is accepted only when every row of this PO number has the id in a
                    // cell and the count matches, and a search by the id finds no extra rows from
                    // another PO. With two lines, both searches must return exactly 2 rows.
                    if (mine.Count == lines.Length && mine.All(r => r.Contains("<td>" + poId + "</td>")) && (await Listed(site, "PurchaseOrders", poId)).Count == lines.Length)
                    {
                        // The file goes under POFile with the POId. Tests fetch it back as
                        // Content/upload/poupload/ + POId + ".pdf".
                        var upd = Site.Json(await Ok(site.PostMultipart("Admin/UpdatePurchaseOrder", F("POId", poId),
                            new[] { ("POFile", "customer-po.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 customer PO"), "application/pdf") })));
                        Assert.Equal("", upd.GetProperty("failed").GetString());
                        return poId;
                    }
                    // The fifth mismatch fails here, before anything is deleted.
                    Assert.True(attempt < 4, "PO " + no + " could not be created apart from other POs");
                    // Deletes each row of this PO number with that row's own token, so the next
                    // attempt starts with none listed.
                    foreach (var r in mine) await site.PostFollowing(Link(r, "DeletePurchaseOrder"), Site.Token(r));
                }
                finally { CreateGate.Release(); }
            }
        }

        /// <summary>Lines of a PO on a list page (search by PO number).</summary>
        public static async Task<List<string>> Listed(Site site, string page, string poNumber) =>
            Rows((await Ok(site.PostForm("Admin/" + page, F("Search", poNumber)))).Body, poNumber);

        /// <summary>Value of a form input, or the selected option of a select.</summary>
        public static string Value(string html, string name)
        {
            // The select is found by its escaped name and matched lazily up to its closing tag.
            var select = Regex.Match(html, "<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
            // The selected option must be written as selected="selected" then value="..." in that
            // order. If none is, the result is "". Other names are read by Site.Field.
            return select.Success
                ? WebUtility.HtmlDecode(Regex.Match(select.Groups[1].Value, "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value)
                : Site.Field(html, name);
        }

        /// <summary>
        /// PO id with one or more slash numbers, so a split part such as id + "/1" is read whole.
        /// </summary>
        public static string POPId(string row) => Regex.Match(row, "PO-\\d{8}(/\\d+)+").Value;

        /// <summary>POPIds of the PO's lines on POAssign, in list order (line 1 first).</summary>
        public static async Task<List<string>> LineIds(Site site, string poNumber) =>
            (await Listed(site, "POAssign", poNumber)).Select(POPId).OrderBy(x => x, StringComparer.Ordinal).ToList();

        public static async Task Assign(Site site, string asn, params string[] popIds)
        {
            // Line ids go as a JSON array and asn is the assignee's profile id. A true "msg" means
            // assigned.
            var r = await PostJson(site, "Admin/AssignPurchaseOrder", "poIds", Json(popIds), "asn", asn);
            Assert.True(r.GetProperty("msg").GetBoolean(), r.ToString());
        }

        /// <summary>
        /// Sources one line at the given price, with ListPrice equal to it and no vendor discount.
        /// </summary>
        public static async Task<JsonElement> Source(Site site, string popId, string vendor, double price, double qty, double gst = 18) =>
            await PostJson(site, "Admin/UpdatePurchaseOrderSourced", "pos", Json(new[] { new
            {
                POPId = popId, VendorId = vendor, VendorPrice = price, OrderedQuantity = qty, EnqId = "", GST = gst.ToString(CultureInfo.InvariantCulture), ListPrice = price, VendorDiscount = 0.0
            } }));

        /// <summary>A PO of the given lines (qty, price), assigned to the SupAdmin and sourced from the vendor at the given unit prices;
        /// with unsourced, that many of each line stay to be sourced (the sourced part becomes a new line).</summary>
        public static async Task<(string PONumber, List<string> Lines)> SourcedPO(Site site, (double Qty, double Price, double VendorPrice)[] lines, double unsourced = 0)
        {
            var m = await GetMasters(site);
            var t = Uid();
            var no = "CPO-" + t;
            // Each line gets its own product name, "VALVE " + t + "-" + i.
            await CreatePO(site, lines.Select((l, i) => Line(m, no, "VALVE " + t + "-" + i, l.Qty, l.Price)).ToArray());
            var ids = await LineIds(site, no);
            await Assign(site, AdminProfileId, ids.ToArray());
            // ids[i] is paired with lines[i] through LineIds' order. The ordered quantity is Qty -
            // unsourced, so with Qty 10 and unsourced 3, 7 are sourced and 3 stay.
            for (int i = 0; i < ids.Count; i++)
            {
                var r = await Source(site, ids[i], m.Vendor, lines[i].VendorPrice, lines[i].Qty - unsourced);
                Assert.True(r.GetProperty("success").GetBoolean(), r.ToString());
            }
            return (no, ids);
        }

        /// <summary>A staff profile of EmpType "User" with a login and the given pages; returns profile id, e-mail.</summary>
        public static async Task<(string Id, string Email, string Name)> Staff(Site admin, params string[] pages)
        {
            var t = Uid();
            var name = "Buyer " + t;
            var email = "buyer" + t.ToLowerInvariant() + "@example.com";
            // Profile, login and page rights are made through StaffUsersTests, each step checked.
            var code = await StaffUsersTests.CreateProfile(admin, name, email);
            Assert.Contains("User Login has been created successfully.", (await StaffUsersTests.PostLogin(admin, code, email, "Staff@123")).Body);
            var perm = await StaffUsersTests.SavePermissions(admin, code, pages);
            Assert.Equal("", perm.GetProperty("ERRMSG").GetString());
            var assign = await Ok(admin.GetPage("Admin/POAssign"));
            // The staff member's profile id is the value of its option in POAssign's assignee
            // list, matched by the unique name.
            var id = Regex.Match(assign.Body, "<option value=\"([^\"]+)\">" + Regex.Escape(name) + "</option>").Groups[1].Value;
            Assert.False(id == "", "staff " + name + " not offered on POAssign");
            return (id, email, name);
        }

        /// <summary>A one-sheet .xlsx (Sheet1) of the given rows; numbers as number cells, the rest as text.</summary>
        public static byte[] Xlsx(IEnumerable<string[]> rows)
        {
            // SpreadsheetML and relationship namespaces shared by the parts below.
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            var sheet = new StringBuilder("<worksheet xmlns=\"" + main + "\"><sheetData>");
            // Rows are numbered from 1, as cell references need.
            int r = 0;
            foreach (var row in rows)
            {
                r++;
                sheet.Append("<row r=\"" + r + "\">");
                for (int c = 0; c < row.Length; c++)
                {
                    // Column letter plus row number: column 0 of row 1 is A1. Letters are single
                    // characters from 'A', so 26 columns at most; the 23-column import sheet runs
                    // A to W.
                    var cell = ((char)('A' + c)).ToString() + r;
                    // Invariant float parsing makes "35.5" a number cell. "", names and dd/MM/yyyy
                    // dates become escaped inline text.
                    sheet.Append(double.TryParse(row[c], NumberStyles.Float, CultureInfo.InvariantCulture, out _)
                        ? "<c r=\"" + cell + "\"><v>" + row[c] + "</v></c>"
                        : "<c r=\"" + cell + "\" t=\"inlineStr\"><is><t>" + SecurityElement.Escape(row[c]) + "</t></is></c>");
                }
                sheet.Append("</row>");
            }
            sheet.Append("</sheetData></worksheet>");
            using var ms = new MemoryStream();
            // leaveOpen keeps ms usable after the archive is disposed. Disposing finishes the zip,
            // so ToArray must come after this block.
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                // Each part starts with an XML declaration naming UTF-8; a StreamWriter made on a
                // stream writes UTF-8 without a byte-order mark.
                void Add(string name, string xml)
                {
                    using var w = new StreamWriter(zip.CreateEntry(name).Open());
                    w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
                }
                // Content types: defaults for .rels and .xml parts, plus overrides marking the
                // workbook and sheet1.
                Add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                // Package relationship pointing at the workbook.
                Add("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                // One sheet named Sheet1, linked by rId1.
                Add("xl/workbook.xml", "<workbook xmlns=\"" + main + "\" xmlns:r=\"" + rel + "\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                // Workbook relationship rId1 resolving to worksheets/sheet1.xml.
                Add("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Add("xl/worksheets/sheet1.xml", sheet.ToString());
            }
            return ms.ToArray();
        }

        /// <summary>
        /// MIME type sent with uploaded .xlsx sheets.
        /// </summary>
        public const string XlsxType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
    }

    /// <summary>Customer purchase orders — create, import, edit, delete, list, assign, source.</summary>
    public class PurchaseOrderTests
    {
        [Fact]
        public async Task PurchaseOrder_CreatedByTheTwoCalls_IsListedWithFileCustomerAndStage()
        {
            using var site = Site.Admin();
            var m = await Po.GetMasters(site);
            var t = Site.Uid();
            var no = "CPO-" + t;
            // Two lines: PUMP 4 at 250 with discount 10, and MOTOR 2 at 1000.
            var poId = await Po.CreatePO(site, Po.Line(m, no, "PUMP " + t, 4, 250, discount: 10), Po.Line(m, no, "MOTOR " + t, 2, 1000));

            // Both lines are listed under the one PO number.
            var rows = await Po.Listed(site, "PurchaseOrders", no);
            Assert.Equal(2, rows.Count);
            Assert.All(rows, r =>
            {
                Assert.Contains(poId, r);
                Assert.Contains(Po.CustomerName, r);
                Assert.Contains(poId + ".pdf", r);       // the PO file saved under poupload
                Assert.Contains("<td>Assign</td>", r);   // stage of a new line (Status I)
            });
            Assert.Contains("<td>960</td>", rows.Single(r => r.Contains("PUMP " + t)));   // 4 x (250 - 10)
            // The stored file holds the text CreatePO uploaded.
            var file = await site.GetPage("Content/upload/poupload/" + poId + ".pdf");
            Assert.Contains("customer PO", file.Body);
        }

        [Fact]
        public async Task ImportPurchaseOrder_SheetMadeForTheRun_BecomesLinesWithStatusI()
        {
            using var site = Site.Admin();
            var m = await Po.GetMasters(site);
            var t = Site.Uid();
            var no = "IPO-" + t;
            // Header row of 23 columns; data rows follow it in the same column order.
            var head = new[] { "Sr No", "Customer", "Billing", "Shipping", "PO Type", "PO Number", "Extra", "Order Date", "Delivery Date", "Material Code", "SKU", "Product", "Model", "Category", "Brand", "HSN", "Unit", "Remark", "Qty", "Price", "GST", "Discount", "Sent By" };
            // Lower-case product names, quantities and prices as number cells, dates as text.
            var sheet = Po.Xlsx(new[]
            {
                head,
                new[] { "1", Po.CustomerName, Po.BillAdd, Po.ShipAdd, "regular", no, "", Po.Today, Po.Today, "MC1" + t, "", "gasket " + t, "G1", m.Category, m.Brand, "4016", m.Unit, "", "12", "35.5", "18", "0", "Super Admin" },
                new[] { "2", Po.CustomerName, Po.BillAdd, Po.ShipAdd, "regular", no, "", Po.Today, Po.Today, "MC2" + t, "", "flange " + t, "F1", m.Category, m.Brand, "7307", m.Unit, "", "3", "410", "12", "5", "Super Admin" },
            });
            var form = await Site.Ok(site.GetPage("Admin/ImportPurchaseOrder"));
            // Token from the import form; the sheet is the only file.
            var page = await Site.Ok(site.PostMultipart("Admin/ImportPurchaseOrder", Site.F("__RequestVerificationToken", Site.Token(form.Body)),
                new[] { ("ImportPurchaseOrderModels.PurchaseOrderExcel", "po-" + t + ".xlsx", sheet, Po.XlsxType) }));
            Assert.Contains("Purchase Order has been imported successfully.", page.Body);

            var rows = await Po.Listed(site, "PurchaseOrders", no);
            Assert.Equal(2, rows.Count);
            // The row is found by the product name in upper case, as the list shows it.
            var gasket = rows.Single(r => r.Contains("GASKET " + t));
            Assert.Contains("<td>12</td>", gasket);
            // The decimal price 35.5 comes through unchanged.
            Assert.Contains("<td>35.5</td>", gasket);
            Assert.Contains("<td>Assign</td>", gasket);
            // Imported lines wait on POAssign as Pending.
            Assert.All(await Po.Listed(site, "POAssign", no), r => Assert.Contains("<td>Pending</td>", r));
        }

        [Fact]
        public async Task EditPurchaseOrder_ChangesTheLine_ResetShowsTheSavedLine_DeleteRemovesIt()
        {
            using var site = Site.Admin();
            var m = await Po.GetMasters(site);
            var t = Site.Uid();
            var no = "EPO-" + t;
            await Po.CreatePO(site, Po.Line(m, no, "BEARING " + t, 5, 90));
            // One line, so exactly one row.
            var row = (await Po.Listed(site, "PurchaseOrders", no)).Single();
            var form = await Site.Ok(site.GetPage(Po.Link(row, "EditPurchaseOrder")));
            // Collects each PurOrdModels input and select once, except the file input POFileU,
            // with its value or selected option. The update then resends the whole form.
            var fields = Regex.Matches(form.Body, "<(?:input|select)[^>]*name=\"(PurOrdModels\\.[^\"]+)\"").Select(x => x.Groups[1].Value)
                .Where(n => n != "PurOrdModels.POFileU").Distinct().ToDictionary(n => n, n => Po.Value(form.Body, n));
            Assert.Equal("BEARING " + t, fields["PurOrdModels.ProductId"]);
            fields["PurOrdModels.Quantity"] = "7";
            // The new PO number is what the list is searched by afterwards.
            fields["PurOrdModels.PONumber"] = no + "-R1";
            var post = fields.Select(kv => new KeyValuePair<string, string>(kv.Key, kv.Value)).ToList();
            post.Add(new("__RequestVerificationToken", Site.Token(form.Body)));
            post.Add(new("update", "update"));
            // No files, so an empty file array.
            var saved = await Site.Ok(site.PostMultipart("Admin/EditPurchaseOrder", post, Array.Empty<(string, string, byte[], string)>()));
            Assert.Contains("Purchase Order has been updated successfully.", saved.Body);
            var edited = (await Po.Listed(site, "PurchaseOrders", no + "-R1")).Single();
            Assert.Contains("<td>7</td>", edited);

            // Reset re-shows the line as saved (it used to end in Pop...Models("") and fail).
            var reset = await Site.Ok(site.PostMultipart("Admin/EditPurchaseOrder",
                Site.F("__RequestVerificationToken", Site.Token(saved.Body), "PurOrdModels.Id", fields["PurOrdModels.Id"], "PurOrdModels.Quantity", "99", "reset", "reset"),
                Array.Empty<(string, string, byte[], string)>()));
            // Reset is posted with Quantity 99, yet the form shows the saved 7 and the new PO
            // number.
            Assert.Equal(no + "-R1", Site.Field(reset.Body, "PurOrdModels.PONumber"));
            Assert.Equal("7", Site.Field(reset.Body, "PurOrdModels.Quantity"));

            // Delete link posted with the token of the page its row came from.
            var deleted = await site.PostFollowing(Po.Link(edited, "DeletePurchaseOrder"), Site.Token(edited));
            Assert.Contains("Deleted successfully.", deleted.Body);
            Assert.Empty(await Po.Listed(site, "PurchaseOrders", no + "-R1"));
        }

        [Fact]
        public async Task AssignPurchaseOrder_ToAStaffUser_WhoSeesOnlyItsLinesAndSourcesThem()
        {
            using var admin = Site.Admin();
            var m = await Po.GetMasters(admin);
            // A staff user whose only page is "PO Sourced".
            var staff = await Po.Staff(admin, "PO Sourced");
            var t = Site.Uid();
            var no = "APO-" + t;
            await Po.CreatePO(admin, Po.Line(m, no, "HOSE " + t, 6, 120), Po.Line(m, no, "CLAMP " + t, 30, 8));
            var ids = await Po.LineIds(admin, no);
            // First line goes to the staff user, second to the admin.
            await Po.Assign(admin, staff.Id, ids[0]);
            await Po.Assign(admin, Po.AdminProfileId, ids[1]);

            var assigned = await Po.Listed(admin, "POAssign", no);
            // id + "<" matches the id at the end of a cell, not a longer split id such as id +
            // "/1".
            Assert.Contains(staff.Name, assigned.Single(r => r.Contains(ids[0] + "<")));
            Assert.All(assigned, r => Assert.Contains("<td>Assign</td>", r));
            Assert.All(await Po.Listed(admin, "PurchaseOrders", no), r => Assert.Contains("<td>Sourced</td>", r));   // next stage

            // A separate session logged in as the staff user.
            using var buyer = new Site(staff.Email, "Staff@123");
            var mine = await Site.Ok(buyer.GetPage("Admin/POSourced"));
            // id + quote matches the id inside an attribute value.
            Assert.Contains(ids[0] + "\"", mine.Body);
            Assert.DoesNotContain(ids[1] + "\"", mine.Body);   // a "User" sees only lines assigned to it

            // The staff user sources all 6 units at 100.
            var r1 = await Po.Source(buyer, ids[0], m.Vendor, 100, 6);
            Assert.True(r1.GetProperty("success").GetBoolean(), r1.ToString());
            Assert.DoesNotContain(ids[0] + "\"", (await Site.Ok(buyer.GetPage("Admin/POSourced"))).Body);   // a sourced line leaves the list
            Assert.Contains("<td>Generate</td>", (await Po.Listed(admin, "PurchaseOrders", no)).Single(r => r.Contains(ids[0] + "<")));   // next step
            // The sourced line waits on POGenerate with its sourcer and vendor.
            var sourced = (await Po.Listed(admin, "POGenerate", no)).Single();
            Assert.Contains("<td>Sourced</td>", sourced);
            Assert.Contains(staff.Name, sourced);   // sourced by
            Assert.Contains(m.Vendor, sourced);
        }

        [Fact]
        public async Task SourcePurchaseOrder_WithVendorAndPrice_PartialQuantitySplitsTheLine_UnknownVendorRefused()
        {
            using var site = Site.Admin();
            var m = await Po.GetMasters(site);
            var t = Site.Uid();
            var no = "SPO-" + t;
            // Two lines of 10 units each.
            await Po.CreatePO(site, Po.Line(m, no, "CABLE " + t, 10, 50), Po.Line(m, no, "GLAND " + t, 10, 5));
            var ids = await Po.LineIds(site, no);
            var id = ids[0];
            await Po.Assign(site, Po.AdminProfileId, id);

            // An unknown vendor name is refused and the line stays to be sourced.
            var refused = await Po.Source(site, id, "No Such Vendor " + t, 40, 10);
            Assert.False(refused.GetProperty("success").GetBoolean());
            Assert.Single(await Po.Listed(site, "POSourced", no));

            // Ordering 4 of 10 at 40 splits the line: id/1 keeps 6 to source and id/2 holds the
            // sourced 4.
            var part = await Po.Source(site, id, m.Vendor, 40, 4);
            Assert.True(part.GetProperty("success").GetBoolean(), part.ToString());
            var left = (await Po.Listed(site, "POSourced", no)).Single();   // the rest stays to be sourced
            Assert.Contains(id + "/1<", left);
            Assert.Contains("<td>6</td>", left);
            var sourced = (await Po.Listed(site, "POGenerate", no)).Single();   // the ordered part is sourced
            Assert.Contains(id + "/2<", sourced);
            Assert.Contains("<td>4</td>", sourced);
            Assert.Contains(m.Vendor, sourced);
            Assert.Contains("<td>40</td>", sourced);

            // The rest split again after another line of the PO was split takes the next number of its own line.
            await Po.Source(site, id + "/1", m.Vendor, 40, 1);
            // Splitting the second line gives it its own /1 and /2; they do not add to the first
            // line's numbers.
            await Po.Assign(site, Po.AdminProfileId, ids[1]);
            await Po.Source(site, ids[1], m.Vendor, 5, 2);
            // id/1 already gave /2 and /3, so this split takes /4.
            var again = await Po.Source(site, id + "/1", m.Vendor, 40, 1);
            Assert.True(again.GetProperty("success").GetBoolean(), again.ToString());
            // The rows are joined so one Contains covers them all.
            var parts = string.Join("", await Po.Listed(site, "POGenerate", no));
            Assert.Contains(id + "/3<", parts);
            Assert.Contains(id + "/4<", parts);
        }

        [Fact]
        public async Task ImportPOSource_SheetShowsInTheReviewGrid_WhichSourcesItsLines()
        {
            using var site = Site.Admin();
            var m = await Po.GetMasters(site);
            var t = Site.Uid();
            var no = "XPO-" + t;
            await Po.CreatePO(site, Po.Line(m, no, "SENSOR " + t, 3, 700));
            var id = (await Po.LineIds(site, no)).Single();
            await Po.Assign(site, Po.AdminProfileId, id);

            // Header row of 17 columns. The first data row names the line by PO code, customer PO
            // number and line id.
            var sheet = Po.Xlsx(new[]
            {
                new[] { "PO Code", "Customer", "Customer PO", "Line", "Product", "Brand", "Model", "Sale Price", "Qty", "GST", "List Price", "Enq Id", "Vendor", "Vendor Price", "Vendor Disc", "Last Vendor", "Last Price" },
                new[] { id.Split('/')[0], Po.CustomerName, no, id, "SENSOR " + t, m.Brand, "S1", "700", "3", "18", "650", "", m.Vendor, "560", "2", "", "" },
                new[] { "X", Po.CustomerName, "NOGST-" + t, "X/1", "NOGST " + t, m.Brand, "N1", "1", "1", "", "1", "", m.Vendor, "1", "0", "", "" },   // an empty GST reads 0
            });
            // The same form page's token is reused for the empty post at the end.
            var form = await Site.Ok(site.GetPage("Admin/ImportPOSource"));
            var grid = await Site.Ok(site.PostMultipart("Admin/ImportPOSource", Site.F("__RequestVerificationToken", Site.Token(form.Body)),
                new[] { ("ImportPOSources.POSourceExcel", "src-" + t + ".xlsx", sheet, Po.XlsxType) }));
            Assert.Contains("PO Sourced has been imported successfully.", grid.Body);
            // The row is found by customer PO number. Its data attributes hold what the grid's
            // button posts.
            var row = Po.Rows(grid.Body, no).Single();
            Assert.Contains(Po.CustomerName, row);
            Assert.Contains(m.Vendor, row);
            // Vendor price 560 comes from the sheet.
            Assert.Contains("data-price=\"560\"", row);
            Assert.Contains("data-gst=\"0\"", Po.Rows(grid.Body, "NOGST " + t).Single());

            // The grid's button posts the checked rows to UpdatePurchaseOrderSourced.
            var d = (string n) => WebUtility.HtmlDecode(Regex.Match(row, "data-" + n + "=\"([^\"]*)\"").Groups[1].Value);
            // Each value is read from the row's data attributes, and numbers are parsed with the
            // invariant culture.
            var r = await Po.PostJson(site, "Admin/UpdatePurchaseOrderSourced", "pos", Po.Json(new[] { new
            {
                POPId = d("popid"), VendorId = d("vendor"), VendorPrice = double.Parse(d("price"), CultureInfo.InvariantCulture), OrderedQuantity = double.Parse(d("qty"), CultureInfo.InvariantCulture),
                ListPrice = double.Parse(d("list"), CultureInfo.InvariantCulture), VendorDiscount = double.Parse(d("disc"), CultureInfo.InvariantCulture), GST = d("gst"), EnqId = d("enq")
            } }));
            Assert.True(r.GetProperty("success").GetBoolean(), r.ToString());
            // Once sourced, the line leaves POSourced and moves to the Generate stage.
            Assert.Empty(await Po.Listed(site, "POSourced", no));
            Assert.Contains("<td>Generate</td>", (await Po.Listed(site, "PurchaseOrders", no)).Single());
            // The staging rows were shown once and removed.
            Assert.Empty(Po.Rows((await Site.Ok(site.PostMultipart("Admin/ImportPOSource", Site.F("__RequestVerificationToken", Site.Token(form.Body)),
                Array.Empty<(string, string, byte[], string)>()))).Body, no));
        }

        [Fact]
        public async Task InsertPurchaseOrder_WithAnUnknownCategory_AnswersFailedAndSavesNothing()
        {
            using var site = Site.Admin();
            var m = await Po.GetMasters(site);
            var t = Site.Uid();
            var no = "FPO-" + t;
            // A category name that was never created; brand and unit are real.
            var bad = new Po.Masters { Category = "No Category " + t, Brand = m.Brand, Unit = m.Unit };
            // The valid line comes first and the bad one second.
            var r = await Po.PostJson(site, "Admin/InsertPurchaseOrder", "po", Po.Json(new[] { Po.Line(m, no, "OK " + t, 1, 1), Po.Line(bad, no, "BAD " + t, 1, 1) }));
            Assert.NotEqual("", r.GetProperty("failed").GetString());
            // Not even the valid line is saved.
            Assert.Empty(await Po.Listed(site, "PurchaseOrders", no));
        }
    }
}

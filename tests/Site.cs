using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

// The site numbers its documents "last number + 1" and every test class writes to one database:
// the classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Vendor_Zenrino.Tests
{
    /// <summary>
    /// Talks HTTP to the started site (scripts/start.sh) as a browser user does.
    /// Base address from SITE_URL (default http://127.0.0.1:8090/); sign-in by HTTP Basic.
    /// </summary>
    public sealed class Site : IDisposable
    {
        public const string AdminUser = "admin@zenrino.local";
        public const string AdminPassword = "Admin@123";

        public static readonly Uri BaseUri = new Uri(
            (Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8090").TrimEnd('/') + "/");

        public HttpClient Client { get; }
        public CookieContainer Cookies { get; } = new CookieContainer();

        /// <summary>Anonymous client when user is null, else Basic credentials for user/password.</summary>
        public Site(string user = null, string password = null)
        {
            var handler = new HttpClientHandler
            {
                AllowAutoRedirect = false,
                CookieContainer = Cookies,
                UseCookies = true,
            };
            Client = new HttpClient(handler) { BaseAddress = BaseUri, Timeout = TimeSpan.FromMinutes(3) };
            if (user != null)
            {
                var raw = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + (password ?? "")));
                Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", raw);
            }
        }

        /// <summary>A short unique tag for names a test makes.</summary>
        public static string Uid() => Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

        /// <summary>Form fields from name, value, name, value, …</summary>
        public static List<KeyValuePair<string, string>> F(params string[] kv) =>
            Enumerable.Range(0, kv.Length / 2).Select(i => new KeyValuePair<string, string>(kv[2 * i], kv[2 * i + 1])).ToList();

        /// <summary>The value of the form input named name (decoded), or "".</summary>
        public static string Field(string html, string name) =>
            WebUtility.HtmlDecode(Regex.Match(html, "name=\"" + Regex.Escape(name) + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);

        /// <summary>The page of the call, asserted to answer 200.</summary>
        public static async Task<Page> Ok(Task<Page> call)
        {
            var page = await call;
            Assert.True(page.Status == HttpStatusCode.OK, page.ToString().Substring(0, Math.Min(3000, page.ToString().Length)));
            return page;
        }

        /// <summary>Client signed in as the seeded SupAdmin.</summary>
        public static Site Admin() => new Site(AdminUser, AdminPassword);

        public void Dispose() => Client.Dispose();

        public sealed class Page
        {
            public HttpStatusCode Status { get; init; }
            public string Body { get; init; }
            public HttpResponseMessage Response { get; init; }
            public Uri Location => Response.Headers.Location;
            public override string ToString() => (int)Status + " " + Body;
        }

        private static async Task<Page> ToPage(HttpResponseMessage response) =>
            new Page { Status = response.StatusCode, Body = await response.Content.ReadAsStringAsync(), Response = response };

        /// <summary>GET a page (relative URL such as "Admin/Index"); redirects are not followed.</summary>
        public async Task<Page> GetPage(string url) => await ToPage(await Client.GetAsync(url));

        /// <summary>GET and follow redirects (up to 10) on the same client.</summary>
        public async Task<Page> GetFollowing(string url)
        {
            var page = await GetPage(url);
            for (int i = 0; i < 10 && (int)page.Status >= 300 && (int)page.Status < 400 && page.Location != null; i++)
            {
                page = await GetPage(new Uri(new Uri(BaseUri, url), page.Location).ToString());
            }
            return page;
        }

        /// <summary>POST a row's form (a delete button) with the page's anti-forgery token and follow the redirect.</summary>
        public async Task<Page> PostFollowing(string url, string token)
        {
            var page = await PostForm(url, F("__RequestVerificationToken", token));
            return page.Location == null ? page : await GetFollowing(new Uri(new Uri(BaseUri, url), page.Location).ToString());
        }

        /// <summary>The value of the first __RequestVerificationToken hidden input in the HTML.</summary>
        public static string Token(string html)
        {
            var m = Regex.Match(html ?? "", "name=\"__RequestVerificationToken\"[^>]*value=\"([^\"]*)\"");
            if (!m.Success)
            {
                m = Regex.Match(html ?? "", "value=\"([^\"]*)\"[^>]*name=\"__RequestVerificationToken\"");
            }
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>GET the page and return its anti-forgery token (the cookie half stays in Cookies).</summary>
        public async Task<string> GetToken(string url) => Token((await GetPage(url)).Body);

        /// <summary>POST url-encoded form fields (a field may repeat).</summary>
        public async Task<Page> PostForm(string url, IEnumerable<KeyValuePair<string, string>> fields)
        {
            using var content = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Key, f.Value ?? "")));
            return await ToPage(await Client.PostAsync(url, content));
        }

        public Task<Page> PostForm(string url, IDictionary<string, string> fields) =>
            PostForm(url, (IEnumerable<KeyValuePair<string, string>>)fields);

        /// <summary>POST multipart/form-data: fields plus files (form key → file name and bytes).</summary>
        public async Task<Page> PostMultipart(string url, IEnumerable<KeyValuePair<string, string>> fields,
            IEnumerable<(string Key, string FileName, byte[] Bytes, string ContentType)> files)
        {
            using var content = new MultipartFormDataContent();
            foreach (var f in fields ?? Enumerable.Empty<KeyValuePair<string, string>>())
            {
                content.Add(new StringContent(f.Value ?? ""), f.Key);
            }
            foreach (var file in files ?? Enumerable.Empty<(string, string, byte[], string)>())
            {
                var part = new ByteArrayContent(file.Bytes);
                part.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType ?? "application/octet-stream");
                content.Add(part, file.Key, file.FileName);
            }
            return await ToPage(await Client.PostAsync(url, content));
        }

        /// <summary>GET and parse a JSON reply.</summary>
        public async Task<JsonElement> GetJson(string url)
        {
            var page = await GetPage(url);
            return Json(page);
        }

        /// <summary>Parse a page's body as JSON (also for JSON replies to POSTs).</summary>
        public static JsonElement Json(Page page)
        {
            using var doc = JsonDocument.Parse(page.Body);
            return doc.RootElement.Clone();
        }

        /// <summary>Root of the repository (the folder holding scripts/start.sh).</summary>
        public static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "scripts", "start.sh")))
                {
                    dir = dir.Parent;
                }
                return dir?.FullName ?? Directory.GetCurrentDirectory();
            }
        }

        /// <summary>Path of the SMTP sink's log (MAIL_LOG, else .run/mail.log).</summary>
        public static string MailLogPath =>
            Environment.GetEnvironmentVariable("MAIL_LOG") ?? Path.Combine(RepoRoot, ".run", "mail.log");

        /// <summary>Everything the local SMTP sink has received so far ("" if none).</summary>
        public static string ReadMailLog()
        {
            var path = MailLogPath;
            if (!File.Exists(path)) return "";
            using var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using var reader = new StreamReader(fs);
            return reader.ReadToEnd();
        }

        /// <summary>Waits (up to timeout) until the mail log holds text after the given length.</summary>
        public static async Task<string> WaitForMail(int fromLength, string contains, int timeoutSeconds = 15)
        {
            var until = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            while (true)
            {
                var log = ReadMailLog();
                var fresh = log.Length > fromLength ? log.Substring(fromLength) : "";
                if (contains == null ? fresh.Length > 0 : fresh.Contains(contains)) return fresh;
                if (DateTime.UtcNow > until) return fresh;
                await Task.Delay(250);
            }
        }
    }
}

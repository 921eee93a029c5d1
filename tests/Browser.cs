/*
 * Acts as a small browser for the test sites and as their database access. A Browser keeps one
 * HttpClient with a cookie jar, so a login's session carries across its calls; Get and Post both
 * end in Send, which follows redirects and replaces Url, Status, Html and Doc with the final page.
 * Post rebuilds what a browser would submit from the current page's first form, overlays given
 * fields and the postback target, and posts to the form's action resolved against Url. Db opens a
 * fresh, unpooled connection per call and binds arguments in order as @p0, @p1 and so on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using MySqlConnector;

namespace Tests
{
    // A browser for the running sites: GETs a page and posts its first form back with the fields it holds.
    public class Browser
    {
        readonly HttpClient http;
        readonly Uri root;

        public string Html { get; private set; }
        public string Url { get; private set; }
        public int Status { get; private set; }
        public HtmlDocument Doc { get; private set; }

        public Browser(string site)
        {
            // Trimming slashes and adding one back makes the site a directory root, so relative
            // paths such as "Login.aspx" resolve inside it.
            root = new Uri("http://127.0.0.1:8080/" + site.Trim('/') + "/");
            // The cookie container holds the session for the life of this Browser; redirects are
            // followed so Url ends on the page actually shown.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true })
            { Timeout = TimeSpan.FromMinutes(2) };
        }

        public Browser Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(root, path)));

        public Browser Post(Dictionary<string, string> fields = null, string target = null, string argument = "")
        {
            // Only the first form on the page is posted; a page without one throws, naming its
            // URL.
            var form = Doc.DocumentNode.SelectSingleNode("//form") ?? throw new InvalidOperationException("no form on " + Url);
            var values = new List<KeyValuePair<string, string>>();
            foreach (var e in form.SelectNodes(".//input|.//select|.//textarea") ?? Enumerable.Empty<HtmlNode>())
            {
                var name = e.GetAttributeValue("name", null);
                // Controls without a name or marked disabled are not submitted, as in a browser.
                if (name == null || e.Attributes["disabled"] != null) continue;
                var type = e.GetAttributeValue("type", "text").ToLowerInvariant();
                if (e.Name == "textarea") // a browser drops the newline that follows <textarea>
                    values.Add(new(name, Regex.Replace(HtmlEntity.DeEntitize(e.InnerText), "^\r?\n", "")));
                else if (e.Name == "select")
                {
                    // Every selected option is sent; a single-line, non-multiple select with none
                    // selected sends its first option, as a browser shows it, and an option
                    // without a value sends its text.
                    var opts = e.SelectNodes(".//option[@selected]")?.ToList() ?? new();
                    if (opts.Count == 0 && e.Attributes["multiple"] == null && e.GetAttributeValue("size", 1) <= 1 && e.SelectSingleNode(".//option") is { } first)
                        opts.Add(first);
                    foreach (var o in opts)
                        values.Add(new(name, HtmlEntity.DeEntitize(o.GetAttributeValue("value", o.InnerText))));
                }
                else if (type == "checkbox" || type == "radio")
                {
                    // Checkboxes and radios are sent only when checked, with "on" when they have
                    // no value.
                    if (e.Attributes["checked"] != null)
                        values.Add(new(name, HtmlEntity.DeEntitize(e.GetAttributeValue("value", "on"))));
                }
                else if (type != "submit" && type != "image" && type != "button" && type != "reset" && type != "file")
                    values.Add(new(name, HtmlEntity.DeEntitize(e.GetAttributeValue("value", ""))));
            }
            // Buttons, image and file inputs are never sent by themselves, so callers name a
            // button in fields to act as its press; fields is copied so adding the postback target
            // leaves the caller's dictionary unchanged.
            var given = new Dictionary<string, string>(fields ?? new());
            if (target != null)
            {
                // __EVENTTARGET and __EVENTARGUMENT tell ASP.NET which link button, grid command
                // or pager link raised the postback.
                given["__EVENTTARGET"] = target;
                given["__EVENTARGUMENT"] = argument;
            }
            foreach (var f in given)
            {
                // a checkbox or radio named again takes the given value in place of its own
                values.RemoveAll(v => v.Key == f.Key);
                // A null value only removes the field, which is how a checkbox is sent unticked.
                if (f.Value != null) values.Add(new(f.Key, f.Value));
            }
            // An empty action resolves to the current URL, so the form posts back to its own page.
            var action = HtmlEntity.DeEntitize(form.GetAttributeValue("action", ""));
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(Url), action)) { Content = new FormUrlEncodedContent(values) });
        }

        // clicks a link that posts back: a link button, a grid's command or its pager
        public Browser Click(HtmlNode a, Dictionary<string, string> fields = null) =>
            Post(fields, Regex.Match(HtmlEntity.DeEntitize(a.GetAttributeValue("href", "")), @"__doPostBack\('([^']+)'").Groups[1].Value);

        // the row of the grid that has a cell showing the text, going through the grid's pages
        public HtmlNode Row(string grid, string text)
        {
            // Looks for a row with a cell whose trimmed text equals the text; if it is missing and
            // the last row holds a ">" pager link, the next page is clicked and the search
            // repeats, otherwise null is returned; the Browser stays on the page where the row was
            // found.
            while (true)
            {
                var row = Doc.DocumentNode.SelectSingleNode($"//table[@id='{grid}']//tr[td[normalize-space(.)='{text}']]");
                var next = Doc.DocumentNode.SelectSingleNode($"//table[@id='{grid}']//tr[last()]//a[.='&gt;']");
                if (row != null || next == null) return row;
                // Click takes the target from the __doPostBack call in the link's href.
                Click(next);
            }
        }

        Browser Send(HttpRequestMessage request)
        {
            using var response = http.Send(request);
            Status = (int)response.StatusCode;
            // RequestMessage is the last request sent, so after a redirect Url is the redirect's
            // target.
            Url = response.RequestMessage.RequestUri.ToString();
            // The body is read synchronously, and Doc is rebuilt so every helper reads the new
            // page.
            Html = response.Content.ReadAsStringAsync().Result;
            Doc = new HtmlDocument();
            Doc.LoadHtml(Html);
            return this;
        }
    }

    // A site's database: user = password = database name.
    public static class Db
    {
        static MySqlConnection Open(string db)
        {
            // Pooling is off, so disposing a connection closes it on the server; each call opens
            // and closes its own.
            var c = new MySqlConnection($"Server=127.0.0.1;Port=3307;Database={db};User ID={db};Password={db};Pooling=false");
            c.Open();
            return c;
        }

        static MySqlCommand Command(MySqlConnection c, string sql, object[] args)
        {
            var cmd = new MySqlCommand(sql, c);
            // The i-th argument binds to @p plus i, and a placeholder may appear more than once in
            // the SQL.
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
            return cmd;
        }

        public static List<Dictionary<string, object>> Query(string db, string sql, params object[] args)
        {
            using var c = Open(db);
            using var r = Command(c, sql, args).ExecuteReader();
            var rows = new List<Dictionary<string, object>>();
            while (r.Read())
            {
                // Column names are matched without regard to case; SQL NULL becomes null.
                var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                rows.Add(row);
            }
            return rows;
        }

        public static object Scalar(string db, string sql, params object[] args)
        {
            using var c = Open(db);
            // Returns the first column of the first row, or null when there are no rows; MySQL
            // counts come back as long.
            return Command(c, sql, args).ExecuteScalar();
        }

        public static int Execute(string db, string sql, params object[] args)
        {
            using var c = Open(db);
            // Returns the number of rows the statement affected.
            return Command(c, sql, args).ExecuteNonQuery();
        }
    }
}

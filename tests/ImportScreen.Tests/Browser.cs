/*
 * Drives the site over HTTP as one browser would, and reads or changes its SQLite database
 * directly. Browser keeps a single HttpClient with a cookie container, so the session that
 * SignedIn starts carries on through later Get and Submit calls. Every request goes through Send,
 * which records the final address and the page HTML; Submit then scrapes its form from that HTML,
 * so a Get or Submit must come before it. Db opens a new connection for each call and binds the
 * given arguments as $0, $1 and so on.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace ImportScreen.Tests;

/// <summary>
/// One browser session on the site that ./start.sh serves: it keeps the session cookie, sends a
/// Referer as a browser does, and posts a page's form back with the fields as rendered.
/// </summary>
public sealed class Browser
{
    /// <summary>
    /// An unset IMPORT_URL or RUN_DIR falls back to these defaults. RunDir also locates the
    /// database file and the served site folder that other tests write into.
    /// </summary>
    public static readonly string BaseUrl = Environment.GetEnvironmentVariable("IMPORT_URL") ?? "http://127.0.0.1:8080/";
    public static readonly string RunDir = Environment.GetEnvironmentVariable("RUN_DIR") ?? "/var/tmp/import-screen";
    /// <summary>
    /// Tests append query parts such as &amp;PK=id to this link, and they check the end of the
    /// final PathAndQuery against it.
    /// </summary>
    public const string MenuLink = "import.aspx?mn=obj_simple_import&pgs_id=pgs_simple_import";

    /// <summary>
    /// Cookies set by any response are stored here and sent with later requests, which is what
    /// keeps the signed-in session across calls. Relative paths resolve against BaseAddress.
    /// </summary>
    private readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri(BaseUrl)
    };

    /// <summary>
    /// Set by every Send, and empty until the first request.
    /// </summary>
    public string Html { get; private set; } = "";
    /// <summary>
    /// The address of the last response's request, so after redirects it is the page actually
    /// shown. Submit resolves the form action against it, and it is null before the first request.
    /// </summary>
    public Uri Url { get; private set; }
    public HttpResponseMessage Response { get; private set; }

    /// <summary>Signs in through the sign-in stand-in, which goes on to the import screen.</summary>
    public static async Task<Browser> SignedIn(string userRowId = "usr_admin")
    {
        // The sign-in page must be fetched first, because Submit posts the form found in the
        // current Html.
        Browser browser = new Browser();
        await browser.Get("signin.aspx");
        // ddlUser picks the user to sign in as. A row id that is not among the list's options
        // still replaces the rendered value.
        await browser.Submit("btnSignIn", new() { ["ddlUser"] = userRowId });
        return browser;
    }

    /// <summary>Opens the import screen from the menu, as a click on the menu link does.</summary>
    public Task<string> OpenScreen(string query = "") => Get(MenuLink + query, "signin.aspx");

    public async Task<string> Get(string path, string referer = null)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, path);
        if (referer != null) request.Headers.Referrer = new Uri(http.BaseAddress, referer);
        return await Send(request);
    }

    /// <summary>
    /// Posts the current page's form. Fields are named by the end of their form names; button is
    /// the submitting control (a submit or image button, or, for links and lists, the postback
    /// target).
    /// </summary>
    public async Task<string> Submit(string button, Dictionary<string, string> fields = null, string fileName = "", byte[] file = null)
    {
        // Only the first form in the page is used. Singleline lets the lazy match run across lines
        // and stop at the first closing tag.
        string form = Regex.Match(Html, "<form\\b.*?</form>", RegexOptions.Singleline).Value;
        // The action is HTML-decoded because &amp; in its query must go back to &. If the form has
        // no action, the result is empty, and new Uri(Url, "") posts back to the current page.
        string action = WebUtility.HtmlDecode(Regex.Match(form, "action=\"([^\"]*)\"").Groups[1].Value);
        List<KeyValuePair<string, string>> values = FormValues(form);
        foreach (KeyValuePair<string, string> change in fields ?? new())
        {
            // A key matches a field with the same name or one ending in "$" plus the key, so
            // "p_simple_import_notes" finds "ctl00$main$p_simple_import_notes". Only the first
            // such field is changed, and a key that matches no field fails the test rather than
            // adding a field.
            int i = values.FindIndex(v => Matches(v.Key, change.Key));
            Assert.True(i >= 0, "no form field " + change.Key + " in " + Url + ": " + Html);
            values[i] = new(values[i].Key, change.Value);
        }

        // The button is found by any input whose name ends with the given text. Its prefix is not
        // checked here.
        Match input = Regex.Match(form, "<input[^>]*name=\"([^\"]*" + Regex.Escape(button) + ")\"[^>]*>");
        string type = Regex.Match(input.Value, "type=\"(\\w+)\"").Groups[1].Value;
        // A submit button sends its name and value, as a browser does. An image button sends click
        // coordinates as name.x and name.y instead.
        if (type == "submit") values.Add(new(input.Groups[1].Value, WebUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value)));
        else if (type == "image") values.AddRange(new KeyValuePair<string, string>[] { new(input.Groups[1].Value + ".x", "3"), new(input.Groups[1].Value + ".y", "3") });
        else
        {
            // Links and lists are found by a name attribute or a __doPostBack call whose target
            // ends in "$" plus the button, with quotes that may be encoded as &#39;. For example,
            // __doPostBack(&#39;ctl00$lnkImportStats&#39;,&#39;&#39;) yields ctl00$lnkImportStats.
            string target = Regex.Match(form, "(?:name=\"|__doPostBack\\((?:'|&#39;))([^\"'&]*\\$" + Regex.Escape(button) + ")(?:\"|'|&#39;)").Groups[1].Value;
            Assert.False(target == "", "no postback control " + button);
            // The page's hidden __EVENTTARGET field is already in values, so it is removed first
            // and the form carries a single target.
            values.RemoveAll(v => v.Key == "__EVENTTARGET");
            values.Add(new("__EVENTTARGET", target));
        }

        // Every post is sent as multipart, whether or not the form has a file input.
        MultipartFormDataContent content = new MultipartFormDataContent();
        foreach (KeyValuePair<string, string> value in values)
        {
            content.Add(new StringContent(value.Value), value.Key);
        }
        // Only the first file input is used. When the form has one, a part is always added, with
        // empty bytes if no file is given, so a post without a file still sends an empty part
        // named after fileName.
        string fileField = Regex.Match(form, "<input[^>]*type=\"file\"[^>]*name=\"([^\"]*)\"").Groups[1].Value;
        if (fileField != "")
        {
            ByteArrayContent part = new ByteArrayContent(file ?? Array.Empty<byte>());
            part.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            part.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + fileField + "\"", FileName = "\"" + fileName + "\"" };
            content.Add(part);
        }
        // A relative action resolves against the current page address, not the base address.
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = content };
        // The Referer is the page the form came from.
        request.Headers.Referrer = Url;
        return await Send(request);
    }

    /// <summary>The text of the element with the given server id, tags removed.</summary>
    public string Text(string id)
    {
        // Matches the first element whose id is the given id, alone or after a word prefix and
        // underscore, such as lblHeader or ctl00_lblHeader. \1 requires a closing tag of the same
        // name, and the lazy match stops at the first one, so a nested element of the same tag
        // cuts the text short.
        Match element = Regex.Match(Html, "<(\\w+)[^>]*id=\"(?:\\w+_)?" + Regex.Escape(id) + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
        // Tags become spaces so the words of neighbouring elements do not run together. A missing
        // element gives an empty string.
        return WebUtility.HtmlDecode(Regex.Replace(element.Groups[2].Value, "<[^>]*>", " "));
    }

    private async Task<string> Send(HttpRequestMessage request)
    {
        Response = await http.SendAsync(request);
        // HttpClient follows redirects by default, and RequestMessage then holds the last request,
        // so Url is the final address.
        Url = Response.RequestMessage.RequestUri;
        Html = await Response.Content.ReadAsStringAsync();
        // Any page showing an ASP.NET error fails the test, with the full HTML as the message.
        Assert.False(Html.Contains("Server Error in"), Html);
        return Html;
    }

    /// <summary>
    /// In ASP.NET form names, "$" separates the naming containers from the control's own id.
    /// </summary>
    private static bool Matches(string name, string suffix) => name == suffix || name.EndsWith("$" + suffix);

    /// <summary>The values a browser sends for the form's inputs, lists and text areas.</summary>
    private static List<KeyValuePair<string, string>> FormValues(string form)
    {
        List<KeyValuePair<string, string>> values = new();
        foreach (Match input in Regex.Matches(form, "<input\\b[^>]*>"))
        {
            string name = Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value;
            string type = Regex.Match(input.Value, "type=\"(\\w+)\"").Groups[1].Value.ToLower();
            // Buttons and file inputs are left out here because Submit adds the pressed button and
            // the file part itself. An input with no type attribute is treated like a text input.
            if (name == "" || type is "submit" or "button" or "image" or "file" or "reset") continue;
            // Unchecked checkboxes and radio buttons are not sent, as in a browser. The test for
            // checked is a plain substring search of the tag.
            if (type is "checkbox" or "radio" && !input.Value.Contains("checked")) continue;
            values.Add(new(name, WebUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value)));
        }
        foreach (Match select in Regex.Matches(form, "<select\\b[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            MatchCollection options = Regex.Matches(select.Groups[2].Value, "<option([^>]*)value=\"([^\"]*)\"");
            // A single-choice list sends the option marked selected, or the first option if none
            // is marked. A list with no options sends nothing.
            Match chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) values.Add(new(select.Groups[1].Value, WebUtility.HtmlDecode(chosen.Groups[2].Value)));
        }
        foreach (Match area in Regex.Matches(form, "<textarea\\b[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
        {
            // The line break right after <textarea> is dropped, as HTML parsing drops it, so the
            // value round-trips unchanged.
            values.Add(new(area.Groups[1].Value, WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'))));
        }
        return values;
    }
}

/// <summary>The SQL Server stand-in's SQLite database, read and prepared by the tests.</summary>
public static class Db
{
    /// <summary>
    /// A new connection string is built on each use, pointing at import_app.db inside RunDir.
    /// </summary>
    private static string Connection => "Data Source=" + Path.Combine(Browser.RunDir, "import_app.db");

    public static List<Dictionary<string, object>> Rows(string sql, params object[] args)
    {
        using SqliteConnection connection = new SqliteConnection(Connection);
        connection.Open();
        using SqliteCommand command = Command(connection, sql, args);
        using SqliteDataReader reader = command.ExecuteReader();
        List<Dictionary<string, object>> rows = new();
        while (reader.Read())
        {
            // Each row becomes a map from column name to value, with DBNull turned into null. A
            // query that returns two columns with the same name throws in ToDictionary.
            rows.Add(Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName, i => reader.IsDBNull(i) ? null : reader.GetValue(i)));
        }
        return rows;
    }

    /// <summary>
    /// Returns the first column of the first row. The result is null both when there is no row and
    /// when that value is SQL null.
    /// </summary>
    public static object Scalar(string sql, params object[] args) => Rows(sql, args).FirstOrDefault()?.Values.First();

    /// <summary>
    /// Returns the number of rows changed.
    /// </summary>
    public static int Execute(string sql, params object[] args)
    {
        using SqliteConnection connection = new SqliteConnection(Connection);
        connection.Open();
        // The stand-in's triggers bring written bit and datetime values to its stored form; the
        // tests write them in that form already.
        connection.CreateFunction("tds_bit", (object value) => value);
        connection.CreateFunction("tds_datetime", (object value) => value);
        using SqliteCommand command = Command(connection, sql, args);
        return command.ExecuteNonQuery();
    }

    /// <summary>A command whose parameters $0, $1, … are the given values.</summary>
    private static SqliteCommand Command(SqliteConnection connection, string sql, object[] args)
    {
        SqliteCommand command = new SqliteCommand(sql, connection);
        // Arguments bind by position, so ("x", "y") gives $0 = "x" and $1 = "y". A null argument
        // is sent as DBNull.
        for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("$" + i, args[i] ?? DBNull.Value);
        return command;
    }
}

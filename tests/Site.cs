/*
 * Drives the running site with one HttpClient whose cookies keep the ASP.NET session across
 * requests. Generate relies on this when it reads ReportViewer.aspx after posting. Load scrapes
 * inputs and selects the way a browser would post them, Check edits that Form, and Post sends it
 * back as a WebForms postback. Sql changes the database through the sqlite3 command line.
 */
using System.Net;
using System.Text.RegularExpressions;

// A signed-in browser session on the running site: the page's HTML and its form fields as a browser would post them.
public class Site
{
    private static readonly string Url = Environment.GetEnvironmentVariable("ETM_URL") ?? "http://127.0.0.1:8080";
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };
    public string Html;
    public Dictionary<string, string> Form = new Dictionary<string, string>();
    private readonly Dictionary<string, string> checkBoxValues = new Dictionary<string, string>();

    public static Site Open(string user = "admin")
    {
        Site site = new Site();
        site.Load(site.Get("/Reports/CustomizeReport.aspx?user=" + user));
        return site;
    }

    public string Get(string path)
    {
        return client.GetStringAsync(path).Result;
    }

    /// <summary>
    /// Load runs before the status check, so on a failing response Html already holds the returned
    /// page.
    /// </summary>
    public Site Post(string eventTarget = "")
    {
        Form["__EVENTTARGET"] = eventTarget;
        HttpResponseMessage response = client.PostAsync("/Reports/CustomizeReport.aspx", new FormUrlEncodedContent(Form)).Result;
        Load(response.Content.ReadAsStringAsync().Result);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return this;
    }

    public List<Dictionary<string, string>> Generate(string fromDate, string toDate)
    {
        Form["dtp_FromDate"] = fromDate;
        Form["dtp_ToDate"] = toDate;
        Post("btn_Generate");
        // Turns each tr into its th/td texts, HTML-decoded with non-breaking spaces trimmed. The
        // first row supplies the headers and each later row is zipped with them. A table with no
        // rows yields an empty list.
        List<string[]> rows = Regex.Matches(Get("/Reports/ReportViewer.aspx"), "<tr>(.*?)</tr>", RegexOptions.Singleline)
            .Select(row => Regex.Matches(row.Value, "<t[hd][^>]*>(.*?)</t[hd]>").Select(cell => WebUtility.HtmlDecode(cell.Groups[1].Value).Trim('\u00a0')).ToArray()).ToList();
        return rows.Skip(1).Select(row => rows[0].Zip(row).ToDictionary(cell => cell.First, cell => cell.Second)).ToList();
    }

    public static void Sql(string sql)
    {
        // Needs sqlite3 on PATH and ETM_DB set; it waits for the process to exit but does not
        // check the exit code.
        System.Diagnostics.Process.Start("sqlite3", new[] { Environment.GetEnvironmentVariable("ETM_DB"), sql }).WaitForExit();
    }

    public void Check(string name, bool isChecked)
    {
        if (isChecked)
        {
            // Takes the value recorded at load time, so a name not seen on the page throws
            // KeyNotFoundException.
            Form[name] = checkBoxValues[name];
        }
        else
        {
            Form.Remove(name);
        }
    }

    private void Load(string html)
    {
        Html = html;
        // Form is rebuilt from each page so stale values are not posted, while checkBoxValues is
        // kept.
        Form.Clear();
        foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
        {
            Dictionary<string, string> attributes = Regex.Matches(input.Value, "([\\w$]+)=\"([^\"]*)\"").ToDictionary(a => a.Groups[1].Value, a => WebUtility.HtmlDecode(a.Groups[2].Value));
            string type = attributes.GetValueOrDefault("type", "text");
            if (type == "checkbox")
            {
                checkBoxValues[attributes["name"]] = attributes.GetValueOrDefault("value", "on");
            }
            // As a browser would, leaves out unnamed, disabled, submit and unchecked checkbox
            // inputs; a checkbox without a value posts "on".
            if (attributes.ContainsKey("name") && !attributes.ContainsKey("disabled") && type != "submit" && (type != "checkbox" || attributes.ContainsKey("checked")))
            {
                Form[attributes["name"]] = attributes.GetValueOrDefault("value", type == "checkbox" ? "on" : "");
            }
        }
        foreach (Match select in Regex.Matches(html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
        {
            // Posts the selected option's value, or the first option's value when none is marked
            // selected.
            Match option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            Form[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Success ? option.Groups[1].Value : Regex.Match(select.Value, "<option value=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}

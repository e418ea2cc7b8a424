using System.Net;
using System.Text.RegularExpressions;

// A signed-in browser session on the running site: the page's HTML and its form fields as a browser would post them.
public class Site
{
    private static readonly string Url = Environment.GetEnvironmentVariable("ETM_URL") ?? "http://127.0.0.1:8080";
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };
    public string Html;
    public Dictionary<string, string> Form = new Dictionary<string, string>();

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

    public Site Post(string eventTarget = "")
    {
        Form["__EVENTTARGET"] = eventTarget;
        HttpResponseMessage response = client.PostAsync("/Reports/CustomizeReport.aspx", new FormUrlEncodedContent(Form)).Result;
        Load(response.Content.ReadAsStringAsync().Result);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return this;
    }

    public void Check(string name, bool isChecked)
    {
        if (isChecked)
        {
            Form[name] = "on";
        }
        else
        {
            Form.Remove(name);
        }
    }

    private void Load(string html)
    {
        Html = html;
        Form.Clear();
        foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
        {
            Dictionary<string, string> attributes = Regex.Matches(input.Value, "([\\w$]+)=\"([^\"]*)\"").ToDictionary(a => a.Groups[1].Value, a => WebUtility.HtmlDecode(a.Groups[2].Value));
            string type = attributes.GetValueOrDefault("type", "text");
            if (attributes.ContainsKey("name") && !attributes.ContainsKey("disabled") && type != "submit" && (type != "checkbox" || attributes.ContainsKey("checked")))
            {
                Form[attributes["name"]] = attributes.GetValueOrDefault("value", "on");
            }
        }
        foreach (Match select in Regex.Matches(html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
        {
            Match option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            Form[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Success ? option.Groups[1].Value : Regex.Match(select.Value, "<option value=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}

using System.Text.RegularExpressions;

public class CustomizeReportTests
{
    private static List<string> Options(string html, string name)
    {
        string select = Regex.Match(html, "<select name=\"" + name + "\".*?</select>", RegexOptions.Singleline).Value;
        return Regex.Matches(select, ">([^<]+)</option>").Select(m => m.Groups[1].Value).ToList();
    }

    private static List<string> CheckList(string html, string id)
    {
        return Regex.Matches(html, "name=\"" + id + "\\$\\d+\" value=\"\\d+\" /><label for=\"[^\"]+\">([^<]+)<").Select(m => m.Groups[1].Value).ToList();
    }

    private static List<string> SelectedFields(string html)
    {
        return Regex.Matches(html, "name=\"dg_SelectedFields\\$ctl\\d+\\$ctl01\"( checked=\"checked\")? /></td><td>(\\w+)</td>")
            .Where(m => m.Groups[1].Success).Select(m => m.Groups[2].Value).ToList();
    }

    [Fact]
    public void OpenFillsTheListsScopedToTheUserAndDefaultsTheDatesToToday()
    {
        Site admin = Site.Open();
        Assert.Equal(new[] { "ACME", "BETA" }, CheckList(admin.Html, "lst_company"));
        Assert.Equal(new[] { "Production", "Accounts", "Sales" }, CheckList(admin.Html, "lst_Department"));
        Assert.Equal(new[] { "All", "Staff", "Worker" }, Options(admin.Html, "drp_Category"));
        Assert.Equal(new[] { "All", "Permanent", "Contract" }, Options(admin.Html, "drp_EmploymentType"));
        Assert.Equal(new[] { "All", "Operator", "Supervisor" }, Options(admin.Html, "drp_Designation"));
        Assert.Equal(new[] { "All", "Pune", "Mumbai" }, Options(admin.Html, "drp_Location"));
        Assert.Equal("0", admin.Form["drp_Location"]);
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), admin.Form["dtp_FromDate"]);
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), admin.Form["dtp_ToDate"]);

        Site manager = Site.Open("manager");
        Assert.Equal(new[] { "ACME" }, CheckList(manager.Html, "lst_company"));
        Assert.Equal(new[] { "Production", "Accounts" }, CheckList(manager.Html, "lst_Department"));
    }

    [Fact]
    public void FieldGridListsTheSavedFieldsWithTheSavedOnesSelectedAndTheSavedGroups()
    {
        Site site = Site.Open();
        Assert.Equal(31, Regex.Matches(site.Html, "name=\"dg_SelectedFields\\$ctl\\d+\\$ctl01\"").Count);
        Assert.Equal(new[] { "AttendanceDate", "EmployeeCode", "EmployeeName", "DepartmentSName", "InTime", "OutTime", "Duration", "LateBy",
            "EarlyBy", "TotalDuration", "Status", "LeaveStatus" }, SelectedFields(site.Html));
        Assert.Equal("DepartmentSName", site.Form["drp_Group1"]);
        Assert.Equal("EmployeeCode", site.Form["drp_Group2"]);
    }

    [Fact]
    public void CloseClosesTheDialogOnTheClientAndKeepsTheGrid()
    {
        Site site = Site.Open();
        site.Form["btn_Close"] = "Close";
        site.Post();
        Assert.Contains("$find(\"MonthlyDialog\").close();", site.Html);
        Assert.Contains("Sys.Application.addComponent({get_id:function(){return 'MonthlyDialog';}", site.Html);
        Assert.Equal(12, SelectedFields(site.Html).Count);
    }
}

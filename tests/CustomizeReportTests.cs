/*
 * Runs end-to-end checks of the customize-report page over HTTP through Site and reads the
 * returned HTML with regular expressions. CustomizeReportTests covers the first render and the
 * Close postback. GenerateTests posts Generate and reads the ReportViewer table as one dictionary
 * per row, keyed by column header. Two tests change MasterSettings through Site.Sql and restore it
 * in finally, so they depend on tests not running in parallel.
 */
using System.Text.RegularExpressions;

public class CustomizeReportTests
{
    /// <summary>
    /// Takes the first select with that name up to its closing tag and returns each option's text
    /// in page order. For drp_Category this gives All, Staff, Worker. An option whose text is empty
    /// or contains '&lt;' is skipped.
    /// </summary>
    private static List<string> Options(string html, string name)
    {
        string select = Regex.Match(html, "<select name=\"" + name + "\".*?</select>", RegexOptions.Singleline).Value;
        return Regex.Matches(select, ">([^<]+)</option>").Select(m => m.Groups[1].Value).ToList();
    }

    /// <summary>
    /// Returns a CheckBoxList's labels in page order. Each input must be named id$N, carry a
    /// numeric value and be followed directly by its label, so markup with attributes in another
    /// order is not counted.
    /// </summary>
    private static List<string> CheckList(string html, string id)
    {
        return Regex.Matches(html, "name=\"" + id + "\\$\\d+\" value=\"\\d+\" /><label for=\"[^\"]+\">([^<]+)<").Select(m => m.Groups[1].Value).ToList();
    }

    /// <summary>
    /// Looks at the checkbox in column ctl01 of each grid row, keeps only the rows where it is
    /// checked, and returns the field name from the next cell.
    /// </summary>
    private static List<string> SelectedFields(string html)
    {
        return Regex.Matches(html, "name=\"dg_SelectedFields\\$ctl\\d+\\$ctl01\"( checked=\"checked\")? /></td><td>(\\w+)</td>")
            .Where(m => m.Groups[1].Success).Select(m => m.Groups[2].Value).ToList();
    }

    /// <summary>
    /// Admin sees both companies and all three departments, while manager sees only ACME and two
    /// departments. Each dropdown starts with All, Location posts 0, and both dates post today's
    /// date.
    /// </summary>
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
        // Checks that 31 field rows are rendered and that 12 of them are checked, in saved order.
        // Both group dropdowns post their saved fields.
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
        // Load leaves submit buttons out of Form, so the clicked button's name and value are added
        // here by hand.
        site.Form["btn_Close"] = "Close";
        site.Post();
        Assert.Contains("$find(\"MonthlyDialog\").close();", site.Html);
        Assert.Contains("w.set_id('MonthlyDialog');", site.Html);
        Assert.Equal(12, SelectedFields(site.Html).Count);
    }
}

public class GenerateTests
{
    private static List<string> Codes(List<Dictionary<string, string>> rows)
    {
        return rows.Select(row => row["Emp Code"]).Distinct().OrderBy(code => code).ToList();
    }

    private static Dictionary<string, string> Day(List<Dictionary<string, string>> rows, string code, string date)
    {
        // Single also asserts that there is exactly one row per employee and date; zero rows or
        // duplicate rows throw.
        return rows.Single(row => row["Emp Code"] == code && row["Date"] == date);
    }

    private static Site Filtered(string user, string code, bool isExact)
    {
        // Check uses box values from the page just loaded, so both checkboxes must be rendered on
        // it.
        Site site = Site.Open(user);
        site.Check("chk_FilterEmployee", true);
        site.Check("chk_IsExcat", isExact);
        site.Form["txt_EmployeeCode"] = code;
        return site;
    }

    [Fact]
    public void GenerateRecalculatesAndOpensTheReportOfTheFilteredEmployeesInTheSelectedFields()
    {
        Site site = Filtered("admin", "10", false);
        // Unchecks one grid row; the expected headers below have no employee-name column.
        site.Check("dg_SelectedFields$ctl04$ctl01", false);
        List<Dictionary<string, string>> rows = site.Generate("2026-11-02", "2026-11-08");
        Assert.Contains("window.open('ReportViewer.aspx', 'popup_window');", site.Html);
        Assert.Equal(new[] { "101", "102", "103" }, Codes(rows));
        Assert.Equal(new[] { "Date", "Emp Code", "Department", "In", "Out", "Work Duration", "Late By", "Early By", "Total Duration", "Status", "Leave" }, rows[0].Keys);
        Assert.Equal(new[] { "Accounts", "Production" }, rows.Select(row => row["Department"]).Distinct());
        // On 03-Nov, Total Duration is 18:30 - 09:20 = 09:10 under the default OutTime- InTime
        // formula.
        Assert.Equal(new[] { "09:20", "18:30", "08:40", "00:20", "00:00", "09:10", "Present" },
            new[] { "In", "Out", "Work Duration", "Late By", "Early By", "Total Duration", "Status" }.Select(field => Day(rows, "101", "03-Nov-2026")[field]));
        Assert.Equal("00:30", Day(rows, "101", "04-Nov-2026")["Early By"]);
        Assert.Equal(new[] { "Absent", "Leave", "Present", "Weekly Off" }, new[] { "05", "06", "07", "08" }.Select(day => Day(rows, "101", day + "-Nov-2026")["Status"]));
        // A manager session generates a report for 101 only, yet the admin session's viewer still
        // lists 103, so reports are kept per session.
        Filtered("manager", "101", true).Generate("2026-11-02", "2026-11-02");
        Assert.Contains("<td>103</td>", site.Get("/Reports/ReportViewer.aspx"));
    }

    [Fact]
    public void GenerateShowsTheProgress()
    {
        Site site = Filtered("admin", "101", true);
        site.Generate("2026-11-02", "2026-11-02");
        // The expected text is used as a regular expression, so its dots match any character.
        Assert.Matches("<span id=\"RadProgressArea1\"><b>Collecting.... Report Data</b> <span>Generating Report…Please Wait….</span> <span>100% / 100%</span>", site.Html);
    }

    [Fact]
    public void CodeFilterIsExactOrPartialAndNoMatchStops()
    {
        Assert.Equal(new[] { "101" }, Codes(Filtered("admin", "101", true).Generate("2026-11-02", "2026-11-02")));
        Assert.Equal(new[] { "101", "102", "103" }, Codes(Filtered("admin", "10", false).Generate("2026-11-02", "2026-11-02")));
        // Exact code 10 matches no employee, so the page shows a message and opens no report
        // window.
        Site site = Filtered("admin", "10", true);
        Assert.Empty(site.Generate("2026-11-02", "2026-11-02"));
        Assert.Contains("No employee found for the selected filter", site.Html);
        Assert.DoesNotContain("window.open", site.Html);
    }

    [Fact]
    public void CustomChoiceOrTheUsersOwnScopePicksTheEmployees()
    {
        Site site = Site.Open();
        // Generate reloads Form from the returned page, so the later Check calls change the state
        // the server rendered.
        site.Check("chk_IsCustomFilter", true);
        site.Check("lst_company$1", true);
        Assert.Equal(new[] { "201" }, Codes(site.Generate("2026-11-02", "2026-11-02")));
        site.Check("lst_company$1", false);
        site.Check("lst_Department$1", true);
        Assert.Equal(new[] { "103" }, Codes(site.Generate("2026-11-02", "2026-11-02")));
        Assert.Equal(new[] { "101" }, Codes(Site.Open("manager").Generate("2026-11-02", "2026-11-02")));
    }

    [Fact]
    public void LockedMonthShowsTheMessageAndTheStoredAttendance()
    {
        string message = "Recalculation cannot occured. Since,Attendance month is locked for the selected date range";
        Site site = Site.Open();
        // With company locking off, recalculation is refused with the message, but the report
        // still opens with the stored attendance.
        Assert.Equal("09:00", Day(site.Generate("2026-10-05", "2026-10-05"), "201", "05-Oct-2026")["In"]);
        Assert.Contains(message, site.Html);
        Assert.Contains("window.open", site.Html);
        try
        {
            // With the flag set to 1, 101 is recalculated without the message, while 201 keeps its
            // stored data and the message is shown.
            Site.Sql("UPDATE MasterSettings SET IsAttLockByCompany = 1");
            site = Filtered("admin", "101", true);
            Assert.Equal("Absent", Day(site.Generate("2026-10-05", "2026-10-05"), "101", "05-Oct-2026")["Status"]);
            Assert.DoesNotContain(message, site.Html);
            site = Filtered("admin", "201", true);
            Assert.Equal("09:00", Day(site.Generate("2026-10-05", "2026-10-05"), "201", "05-Oct-2026")["In"]);
            Assert.Contains(message, site.Html);
        }
        finally
        {
            // Runs even when an assertion fails, so later tests see the setting back at 0.
            Site.Sql("UPDATE MasterSettings SET IsAttLockByCompany = 0");
        }
    }

    [Fact]
    public void CodePaddingLeaveWordsAndTotalDurationFormulas()
    {
        Site site = Filtered("admin", "10", false);
        // Prefix 0 with length 6 pads codes on the left, so 101 becomes 000101.
        site.Form["txt_Prefix"] = "0";
        site.Form["drp_Prefix"] = "6";
        List<Dictionary<string, string>> rows = site.Generate("2026-11-02", "2026-11-07");
        Assert.Equal(new[] { "000101", "000102", "000103" }, Codes(rows));
        Assert.Equal(new[] { "Full Day", "Half Day", "3/4 Day", "1/4 Day" }, new[] { Day(rows, "000101", "06-Nov-2026"),
            Day(rows, "000102", "03-Nov-2026"), Day(rows, "000102", "04-Nov-2026"), Day(rows, "000102", "05-Nov-2026") }.Select(row => row["Leave"]));
        Assert.Equal("09:15", Day(rows, "000102", "02-Nov-2026")["Total Duration"]);
        Assert.Equal("00:00", Day(rows, "000101", "07-Nov-2026")["Total Duration"]);
        try
        {
            // This formula changes 102's total for 2 Nov from 09:15 to 09:00.
            Site.Sql("UPDATE MasterSettings SET TotalDurationFormula = 'WorkDuration+OT'");
            site = Filtered("admin", "102", true);
            Assert.Equal("09:00", Day(site.Generate("2026-11-02", "2026-11-02"), "102", "02-Nov-2026")["Total Duration"]);
        }
        finally
        {
            Site.Sql("UPDATE MasterSettings SET TotalDurationFormula = 'OutTime- InTime'");
        }
    }
}

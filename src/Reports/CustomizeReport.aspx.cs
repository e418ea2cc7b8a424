/*
 * Turns a user's employee filters, date range and column choices into an attendance report shown
 * in a popup viewer. On the first request the page fills its filter lists, and the grid loads the
 * saved column settings and preselects the ticked ones. Clicking Generate clears the static
 * GlobalReportViewerClass members, which this page shares with the viewer. It then resolves the
 * filters to comma-separated employee, department and location id lists and recalculates
 * attendance for those employees unless the range is locked. Finally it maps the attendance log
 * rows into a typed table, stores that table with the chosen columns and groupings on
 * GlobalReportViewerClass, and opens ReportViewer.aspx. Both long loops report progress through
 * the shared RadProgressContext held in the progress field.
 */
#region Using

using eTimeMate_Library.ClassObj;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Telerik.Web.UI.Upload;
using UpdatePanel = System.Web.UI.UpdatePanel;

#endregion Using

public partial class Reports_CustomizeReport : System.Web.UI.Page
{
    // Create reference to the upload progress
    private RadProgressContext progress = RadProgressContext.Current;

    #region Control Events

    /// <summary>
    /// Runs on every request, but the lists are only filled on the first one, so a postback keeps
    /// what the user has checked or selected.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // These loaders read Session["objSystemUser"], so the signed-in user's company ids
            // limit what each list offers.
            LoadCompany();
            LoadDepartment();
            LoadCategory();
            LoadEmploymentType();
            LoadDesignation();
            LoadEmployeeLocation();
            // Both pickers default to today, so a report run without changing them covers the
            // current day only.
            dtp_FromDate.SelectedDate = DateTime.Now.Date;
            dtp_ToDate.SelectedDate = DateTime.Now.Date;
            // set the onclick attribute of the Generate button at page load time
            btn_Generate.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btn_Generate, null) + ";");
        }
    }

    /// <summary>
    /// RadGrid raises this whenever it needs data; setting DataSource without calling DataBind is
    /// enough, because the grid binds by itself afterwards.
    /// </summary>
    protected void dg_SelectedFields_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
    {
        eTimeMate_Library.Data_Access_Layler.SettingsDAL myData = new eTimeMate_Library.Data_Access_Layler.SettingsDAL();
        eTimeMate_Library.ClassObj.CustomizeReport objCustomizeReport = myData.GetCustomizeReportSettingsDetails();
        // The column names are a contract: ItemDataBound reads the chk_Check cell, and
        // btn_Generate_Click reads the ReportValue and ReportHeader cells of the selected rows.
        DataTable dt2 = new DataTable();
        dt2.Columns.Add("chk_Check", typeof(bool));
        dt2.Columns.Add("ReportValue", typeof(string));
        dt2.Columns.Add("ReportHeader", typeof(string));

        // Each saved FieldN string holds three '$'-separated parts: a boolean flag, the report
        // column key and the header text. For example "True$EmpCode$Code" gives the row (true,
        // "EmpCode", "Code"). A value with fewer than three parts throws IndexOutOfRangeException,
        // and a first part that is not "True" or "False" throws FormatException.
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field1.Split('$')[0]), objCustomizeReport.Field1.Split('$')[1].ToString(), objCustomizeReport.Field1.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field2.Split('$')[0]), objCustomizeReport.Field2.Split('$')[1].ToString(), objCustomizeReport.Field2.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field3.Split('$')[0]), objCustomizeReport.Field3.Split('$')[1].ToString(), objCustomizeReport.Field3.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field4.Split('$')[0]), objCustomizeReport.Field4.Split('$')[1].ToString(), objCustomizeReport.Field4.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field5.Split('$')[0]), objCustomizeReport.Field5.Split('$')[1].ToString(), objCustomizeReport.Field5.Split('$')[2].ToString() });
        // Only Field6 is guarded, so if it is malformed the grid just shows one row fewer (30
        // instead of 31), while a bad value in any other field makes the whole load fail.
        try
        {
            dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field6.Split('$')[0]), objCustomizeReport.Field6.Split('$')[1].ToString(), objCustomizeReport.Field6.Split('$')[2].ToString() });
        }
        catch (Exception)
        {
        }
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field7.Split('$')[0]), objCustomizeReport.Field7.Split('$')[1].ToString(), objCustomizeReport.Field7.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field8.Split('$')[0]), objCustomizeReport.Field8.Split('$')[1].ToString(), objCustomizeReport.Field8.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field9.Split('$')[0]), objCustomizeReport.Field9.Split('$')[1].ToString(), objCustomizeReport.Field9.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field10.Split('$')[0]), objCustomizeReport.Field10.Split('$')[1].ToString(), objCustomizeReport.Field10.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field11.Split('$')[0]), objCustomizeReport.Field11.Split('$')[1].ToString(), objCustomizeReport.Field11.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field12.Split('$')[0]), objCustomizeReport.Field12.Split('$')[1].ToString(), objCustomizeReport.Field12.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field13.Split('$')[0]), objCustomizeReport.Field13.Split('$')[1].ToString(), objCustomizeReport.Field13.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field14.Split('$')[0]), objCustomizeReport.Field14.Split('$')[1].ToString(), objCustomizeReport.Field14.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field15.Split('$')[0]), objCustomizeReport.Field15.Split('$')[1].ToString(), objCustomizeReport.Field15.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field16.Split('$')[0]), objCustomizeReport.Field16.Split('$')[1].ToString(), objCustomizeReport.Field16.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field17.Split('$')[0]), objCustomizeReport.Field17.Split('$')[1].ToString(), objCustomizeReport.Field17.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field18.Split('$')[0]), objCustomizeReport.Field18.Split('$')[1].ToString(), objCustomizeReport.Field18.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field19.Split('$')[0]), objCustomizeReport.Field19.Split('$')[1].ToString(), objCustomizeReport.Field19.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field20.Split('$')[0]), objCustomizeReport.Field20.Split('$')[1].ToString(), objCustomizeReport.Field20.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field21.Split('$')[0]), objCustomizeReport.Field21.Split('$')[1].ToString(), objCustomizeReport.Field21.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field22.Split('$')[0]), objCustomizeReport.Field22.Split('$')[1].ToString(), objCustomizeReport.Field22.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field23.Split('$')[0]), objCustomizeReport.Field23.Split('$')[1].ToString(), objCustomizeReport.Field23.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field24.Split('$')[0]), objCustomizeReport.Field24.Split('$')[1].ToString(), objCustomizeReport.Field24.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field25.Split('$')[0]), objCustomizeReport.Field25.Split('$')[1].ToString(), objCustomizeReport.Field25.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field26.Split('$')[0]), objCustomizeReport.Field26.Split('$')[1].ToString(), objCustomizeReport.Field26.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field27.Split('$')[0]), objCustomizeReport.Field27.Split('$')[1].ToString(), objCustomizeReport.Field27.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field28.Split('$')[0]), objCustomizeReport.Field28.Split('$')[1].ToString(), objCustomizeReport.Field28.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field29.Split('$')[0]), objCustomizeReport.Field29.Split('$')[1].ToString(), objCustomizeReport.Field29.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field30.Split('$')[0]), objCustomizeReport.Field30.Split('$')[1].ToString(), objCustomizeReport.Field30.Split('$')[2].ToString() });
        dt2.Rows.Add(new object[] { Convert.ToBoolean(objCustomizeReport.Field31.Split('$')[0]), objCustomizeReport.Field31.Split('$')[1].ToString(), objCustomizeReport.Field31.Split('$')[2].ToString() });
        // The group dropdowns are reset to the saved values each time the grid asks for data, not
        // only on first load.
        drp_Group1.Text = objCustomizeReport.Group1;
        drp_Group2.Text = objCustomizeReport.Group2;
        dg_SelectedFields.DataSource = dt2;
    }

    /// <summary>
    /// Turns the saved flags into grid selection, so the rows whose fields are saved as on start
    /// out selected and feed dg_SelectedFields.SelectedItems in btn_Generate_Click.
    /// </summary>
    protected void dg_SelectedFields_ItemDataBound(object sender, GridItemEventArgs e)
    {
        if (e.Item is GridDataItem)
        {
            GridDataItem item = e.Item as GridDataItem;
            // The cast assumes the cell's first control is a CheckBox; a different column template
            // would throw InvalidCastException here.
            CheckBox chkbox = (CheckBox)item["chk_SelectField"].Controls[0];
            if (chkbox.Checked)
            {
                CheckBox chkbox2 = (CheckBox)item["chk_Check"].Controls[0];
                chkbox2.Checked = true;
                item.Selected = true;
            }
        }
    }

    /// <summary>
    /// The order of steps matters: the shared members are cleared, employees are resolved,
    /// attendance is recalculated, and only then are the refreshed logs loaded and the viewer
    /// opened.
    /// </summary>
    protected void btn_Generate_Click(object sender, EventArgs e)
    {
        // Cleared first so that values from an earlier run, such as header texts this page never
        // sets, do not leak into the new report.
        NullifiedGlobalReportParameters();
        string[] array_EmployeesIdsDepartmentIds = GetEmployeesIdsDepartmentIds();
        // An empty employee list means no employee matched the filters, so nothing is calculated
        // and the viewer is not opened.
        if (array_EmployeesIdsDepartmentIds[0] == "")
        {
            MessageBox("No employee found for the selected filter");
            return;
        }
        // If attendance turns out to be locked, CalculateAttendance only shows a message and
        // returns; the report is still built below from the logs as they stand.
        CalculateAttendance(array_EmployeesIdsDepartmentIds);
        // Builds an SQL-style filter from the id list; ids "5,9" give "AttendanceLogs.EmployeeId
        // IN (5,9)".
        GlobalReportViewerClass.ReportDataSource1 = LoadDailyAttendanceDatatable("AttendanceLogs.EmployeeId IN (" + array_EmployeesIdsDepartmentIds[0] + ")");
        // Each selected grid row becomes a (column key, header text) pair, which tells the viewer
        // which columns to show and how to title them.
        GlobalReportViewerClass.objReportParameterList = dg_SelectedFields.SelectedItems.Select(item => new KeyValuePair<string, string>(item["ReportValue"].Text, item["ReportHeader"].Text)).ToList();
        // The viewer gets the two grouping choices as a two-element array, group 1 first.
        GlobalReportViewerClass.objReportParameter = new string[] { drp_Group1.Text, drp_Group2.Text };
        OpenWindow();
    }

    #endregion Control Events

    /// <summary>
    /// Resets every GlobalReportViewerClass member this page deals with to null. Because these are
    /// static, they are shared across requests until they are overwritten.
    /// </summary>
    private void NullifiedGlobalReportParameters()
    {
        GlobalReportViewerClass.objReportParameter = null;
        GlobalReportViewerClass.objReportParameterList = null;
        GlobalReportViewerClass.RpCategoryHeaderText = null;
        GlobalReportViewerClass.RpCompanyHeaderText = null;
        GlobalReportViewerClass.RpDepartmentHeaderText = null;
        GlobalReportViewerClass.RpDesignationHeaderText = null;
        GlobalReportViewerClass.RpEmpCodeHeaderText = null;
        GlobalReportViewerClass.RpEmployeeHeaderText = null;
        GlobalReportViewerClass.RpEmploymentTypeHeaderText = null;
        GlobalReportViewerClass.RpEmpNameHeaderText = null;
        GlobalReportViewerClass.RpGradeHeaderText = null;
        GlobalReportViewerClass.RpTeamHeaderText = null;
        GlobalReportViewerClass.ReportDataSource1 = null;
        GlobalReportViewerClass.ReportDataSource2 = null;
        GlobalReportViewerClass.ReportDataSource3 = null;
    }

    /// <summary>
    /// The script runs when the response loads in the browser. Reusing the window name
    /// 'popup_window' means later runs load into the same popup instead of opening new ones.
    /// </summary>
    private void OpenWindow()
    {
        string url = "ReportViewer.aspx";
        string sScript = "window.open('" + url + "', 'popup_window');";
        ClientScript.RegisterStartupScript(GetType(), "script", sScript, true);
    }

    /// <summary>
    /// Reads the attendance log rows for the picked date range that match the given filter. It
    /// resolves designation, employment type, grade and team ids to names, formats times and
    /// statuses, and adds one typed row per log row while advancing the secondary progress bar.
    /// </summary>
    public Attendance.DailyAttendanceDataTable LoadDailyAttendanceDatatable(string Attendancelogs_filterExpression)
    {
        Attendance.DailyAttendanceDataTable dt_Attendance = new Attendance.DailyAttendanceDataTable();

            eTimeMate_Library.Data_Access_Layler.DataGridDAL data_dal = new eTimeMate_Library.Data_Access_Layler.DataGridDAL();
            // SelectedDate.Value throws InvalidOperationException if a picker has been cleared, so
            // both dates must be set.
            DataTable dt_records = data_dal.getDataGridRecords("AttendanceLogs", Attendancelogs_filterExpression, dtp_FromDate.SelectedDate.Value.ToString("yyyy-MM-dd"), dtp_ToDate.SelectedDate.Value.ToString("yyyy-MM-dd"), "");

            // Kept as a double so the percentage below is not integer division: with 3 of 8 rows
            // done, 3/8*100 gives 37 instead of 0.
            double count = 0;

            #region Progress Bar Initialization

            progress.SecondaryPercent = 0;
            RadProgressArea1.HeaderText = "Collecting.... Report Data";

            #endregion Progress Bar Initialization

            // The lookup tables are loaded once before the loop and searched in memory for each
            // row.
            eTimeMate_Library.Data_Access_Layler.DesignationDAL designation_dal = new eTimeMate_Library.Data_Access_Layler.DesignationDAL();
            DataTable dt_designation = designation_dal.GetDesignations();

            eTimeMate_Library.Data_Access_Layler.EmploymentTypeDAL employmentType_dal = new eTimeMate_Library.Data_Access_Layler.EmploymentTypeDAL();
            DataTable dt_employmentType = employmentType_dal.GetEmploymentType();

            eTimeMate_Library.Data_Access_Layler.GradeDAL grade_dal = new eTimeMate_Library.Data_Access_Layler.GradeDAL();
            DataTable dt_grade = grade_dal.GetGrade();
            eTimeMate_Library.Data_Access_Layler.TeamDAL team_dal = new eTimeMate_Library.Data_Access_Layler.TeamDAL();
            DataTable dt_team = team_dal.GetTeam();

            foreach (DataRow dr in dt_records.Rows)
            {
                Attendance.DailyAttendanceRow dr_attendance = dt_Attendance.NewDailyAttendanceRow();
                // The date is turned into display text in day, short month name, four-digit year
                // form.
                dr_attendance.AttendanceDate = Convert.ToDateTime(dr["AttendanceDate"]).ToString("dd-MMM-yyyy");
                // With a prefix character entered, the code is left-padded to the width chosen in
                // drp_Prefix; code "42", width 6 and prefix "0" give "000042". Codes already at
                // least that long stay as they are, and Convert.ToChar throws FormatException
                // unless the prefix box holds exactly one character.
                if (txt_Prefix.Text.Trim() != "")
                {
                    dr_attendance.EmployeeCode = dr["EmployeeCode"].ToString().PadLeft(Convert.ToInt32(drp_Prefix.Text), Convert.ToChar(txt_Prefix.Text));
                }
                else
                {
                    dr_attendance.EmployeeCode = dr["EmployeeCode"].ToString();
                }

                string designationName = "";
                // When no designation matches, the name stays empty; the same fallback applies to
                // employment type, grade and team below.
                DataRow dr_designation = dt_designation.Select("DesignationId=" + dr["Designation"].ToString()).FirstOrDefault();
                if (dr_designation != null)
                {
                    designationName = dr_designation["DesignationsName"].ToString();
                }

                string employeementTypeName = "";

                DataRow dr_employeementType = dt_employmentType.Select("EmploymentTypeId=" + dr["EmployementType"].ToString()).FirstOrDefault();
                if (dr_employeementType != null)
                {
                    employeementTypeName = dr_employeementType["EmploymentTypeName"].ToString();
                }
                string gradeName = "";
                DataRow dr_grade = dt_grade.Select("GradeId=" + dr["Grade"].ToString()).FirstOrDefault();
                if (dr_grade != null)
                {
                    gradeName = dr_grade["GradeName"].ToString();
                }
                string teamName = "";
                DataRow dr_team = dt_team.Select("TeamId=" + dr["Team"].ToString()).FirstOrDefault();
                if (dr_team != null)
                {
                    teamName = dr_team["TeamName"].ToString();
                }
                dr_attendance.EmployeeName = dr["EmployeeName"].ToString();
                dr_attendance.Designation = designationName;
                dr_attendance.EmployementType = employeementTypeName;
                dr_attendance.Location = dr["Location"].ToString();
                dr_attendance.Grade = gradeName;
                dr_attendance.Team = teamName;
                dr_attendance.CategorySName = dr["CategorySName"].ToString();
                dr_attendance.DOJ = dr["DOJ"].ToString();
                dr_attendance.DOR = dr["DOR"].ToString();
                dr_attendance.IsonSpecialOff = dr["IsonSpecialOff"].ToString();
                dr_attendance.LeaveRemarks = dr["LeaveRemarks"].ToString();
                dr_attendance.LeaveStatus = dr["LeaveStatus"].ToString();
                // The match is exact on these strings, so any other value, such as "0.5" or "0",
                // is passed through unchanged.
                if (dr_attendance.LeaveStatus == "1")
                {
                    dr_attendance.LeaveStatus = "Full Day";
                }
                else if (dr_attendance.LeaveStatus == ".5")
                {
                    dr_attendance.LeaveStatus = "Half Day";
                }
                else if (dr_attendance.LeaveStatus == ".75")
                {
                    dr_attendance.LeaveStatus = "3/4 Day";
                }
                else if (dr_attendance.LeaveStatus == ".25")
                {
                    dr_attendance.LeaveStatus = "1/4 Day";
                }
                dr_attendance.LeaveType = dr["LeaveType"].ToString();
                // The logo is looked up as "Company Logos\<CompanySName>.jpg" under the
                // application base folder and read again for every row; if the file is missing,
                // CompanyLogo stays unset.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Company Logos\" + dr["CompanySName"].ToString() + ".jpg"))
                {
                    dr_attendance.CompanyLogo = File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + @"Company Logos\" + dr["CompanySName"].ToString() + ".jpg");
                }
                dr_attendance.CompanyFName = dr["CompanyFName"].ToString();
                dr_attendance.DepartmentSName = dr["DepartmentSName"].ToString();
                dr_attendance.InTime = dr["InTime"].ToString();
                dr_attendance.InDevice = dr["InDeviceName"].ToString();
                dr_attendance.OutTime = dr["OutTime"].ToString();
                dr_attendance.OutDevice = dr["OutDeviceName"].ToString();
                // Minutes are shown as hh:mm, where hh is only the hours part of the TimeSpan: 135
                // gives "02:15", but 1500 (one day and one hour) gives "01:00".
                dr_attendance.Duration = TimeSpan.FromMinutes(Convert.ToInt32(dr["Duration"])).ToString(@"hh\:mm");
                dr_attendance.LateBy = TimeSpan.FromMinutes(Convert.ToInt32(dr["LateBy"])).ToString(@"hh\:mm");

                dr_attendance.EarlyBy = TimeSpan.FromMinutes(Convert.ToInt32(dr["EarlyBy"])).ToString(@"hh\:mm");
                dr_attendance.PunchRecords = dr["PunchRecords"].ToString();
                dr_attendance.ShiftCode = dr["ShiftCode"].ToString();
                dr_attendance.BeginTime = dr["BeginTime"].ToString();
                dr_attendance.EndTime = dr["EndTime"].ToString();
                dr_attendance.AttStatus = dr["AttStatus"].ToString();
                dr_attendance.StatusCode = dr["StatusCode"].ToString();
                dr_attendance.P1Status = dr["P1Status"].ToString();
                dr_attendance.P2Status = dr["P2Status"].ToString();
                dr_attendance.P3Status = dr["P3Status"].ToString();
                dr_attendance.OverTime = dr["OverTime"].ToString();
                dr_attendance.OverTimeE = dr["OverTimeE"].ToString();
                // Status is assigned again from AttStatus further down, so that later value is
                // what the row keeps.
                dr_attendance.Status =
                    Convert.ToBoolean(dr["IsonSpecialOff"]) ? dr["Status"].ToString() + "(OD)" : dr["Status"].ToString();
                string TotalDurationFormulafield = dr["TotalDurationFormula"].ToString();
                int tempminute = 0;
                // TotalDuration must fit a 16-bit integer; anything above 32767 throws
                // OverflowException. DBNull counts as 0.
                int cal_minute = dr["TotalDuration"] != DBNull.Value ? Convert.ToInt16(dr["TotalDuration"]) : 0;
                // The formula text picks the total. "WorkDuration+OT" adds overtime to duration
                // (30 + 480 = 510, shown as "08:30"). "OutTime- InTime", matched with that exact
                // spacing, uses the stored total but only when there is an out time. Any other
                // case leaves 0, shown as "00:00".
                if (TotalDurationFormulafield == "WorkDuration+OT")
                {
                    tempminute = Convert.ToInt32(dr["OverTime"]) + Convert.ToInt32(dr["Duration"]);
                }

                else if (TotalDurationFormulafield == "OutTime- InTime" && dr_attendance.OutTime != "00:00")
                {
                    tempminute = cal_minute;
                }

                dr_attendance.TotalDuration = ConvertMinuteToProperFormat(tempminute);
                dr_attendance.AttRemarks = dr["AttRemarks"].ToString();

                dr_attendance.Status = dr["AttStatus"].ToString();
                dr_attendance.ShiftName = dr["ShiftName"].ToString();

                dt_Attendance.AddDailyAttendanceRow(dr_attendance);

                #region Progress Bar Client Side Values

                // Secondary bar progress is rows done over total rows; the estimate falls by 100
                // for each percent, so at 37% TimeEstimated is 6300.
                count++;
                int value = (int)((count / dt_records.Rows.Count) * 100);

                progress.SecondaryPercent = value;
                progress.CurrentOperationText = "Collecting Report Data.." + value.ToString() + " %";
                progress.TimeEstimated = (100 - value) * 100;

                #endregion Progress Bar Client Side Values
            }

            #region Progress Bar Ending Values

            progress.CurrentOperationText = "Generating Report…Please Wait….";
            // Marks the progress operation finished so the client progress area can close.
            RadProgressContext.Current.OperationComplete = true;

            #endregion Progress Bar Ending Values

        return dt_Attendance;
    }

    /// <summary>
    /// Formats a minute count as HH:MM with hours not capped at 24: 1530 gives "25:30", 45 gives
    /// "00:45" and 5 gives "00:05". Convert.ToInt64 rounds fractional minutes to the nearest whole
    /// number, and exact halves go to the even one.
    /// </summary>
    public string ConvertMinuteToProperFormat(double minuteInDouble)
    {
        string formattedTime;
        long minuteForFormatting = Convert.ToInt64(minuteInDouble);
        if (minuteForFormatting >= 60)
        {
            long hour = minuteForFormatting / 60;
            // The minutes part is the remainder left after taking out whole hours, by integer
            // division: 1530 - (25 * 60) = 30.
            formattedTime = hour.ToString().PadLeft(2, '0') + ":" + (minuteForFormatting - ((minuteForFormatting / 60) * 60)).ToString().PadLeft(2, '0');
        }
        else if (minuteForFormatting < 10)
        {
            formattedTime = "00:0" + minuteForFormatting.ToString();
        }
        else
        {
            formattedTime = "00:" + minuteForFormatting.ToString();
        }

        return formattedTime;
    }

    /// <summary>
    /// Builds one filter clause for the employee DAL from the form controls, with each part ending
    /// in " and ". It strips the last "and" and lets EmployeeDAL fill three comma-separated id
    /// lists. The returned array is always in the order employees, departments, locations, and
    /// btn_Generate_Click and CalculateAttendance index it in that order.
    /// </summary>
    public string[] GetEmployeesIdsDepartmentIds()
    {
        SystemUser objSystemUser = (Session["objSystemUser"] as SystemUser);
        string[] str = new string[3];

        string ss_strSrch = "";
        if (chk_FilterEmployee.Checked)
        {
            // The field filters are grouped in parentheses closed by "EmployeeId>0)", so the group
            // stays valid even when no field box is filled. Exact code "A1" alone gives "(
            // EmployeeCode='A1' and  EmployeeId>0) and ".
            ss_strSrch = "(";
            if (txt_EmployeeCode.Text.Trim() != "")
            {
                if (chk_IsExcat.Checked == true)
                {
                    // Single quotes in typed text are doubled so they stay inside the quoted
                    // literal.
                    ss_strSrch += (" EmployeeCode='" + txt_EmployeeCode.Text.Trim().Replace("'", "''") + "' and ");
                }
                else
                {
                    ss_strSrch += (" EmployeeCode like '%" + txt_EmployeeCode.Text.Trim().Replace("'", "''") + "%' and ");
                }
            }
            if (txt_EmployeeName.Text.Trim() != "")
            {
                ss_strSrch += (" EmployeeName like '%" + txt_EmployeeName.Text.Trim().Replace("'", "''") + "%' and ");
            }
            // A category value of 0 means all categories and adds no clause; a value that is not a
            // number throws FormatException here.
            if (Convert.ToInt32(drp_Category.SelectedValue) != 0)
            {
                ss_strSrch += (" CategoryId=" + drp_Category.SelectedValue + " and ");
            }
            // These three dropdowns skip their clause when the selected text is "All". The
            // designation and employment type clauses compare against the control's Text, while
            // the location clause uses SelectedValue.
            if (drp_Designation.SelectedItem.Text != "All")
            {
                ss_strSrch += (" Designation='" + drp_Designation.Text.Replace("'", "''") + "' and ");
            }
            if (drp_Location.SelectedItem.Text != "All")
            {
                ss_strSrch += (" Location='" + drp_Location.SelectedValue.Replace("'", "''") + "' and ");
            }
            if (drp_EmploymentType.SelectedItem.Text != "All")
            {
                ss_strSrch += (" EmployementType='" + drp_EmploymentType.Text.Replace("'", "''") + "' and ");
            }

            ss_strSrch += " EmployeeId>0) and ";
        }

        if (chk_IsCustomFilter.Checked)
        {
            string ss_SelectedDepartmentIds = "";
            // Collects the checked department ids; with none checked no department clause is
            // added, so the custom filter then does not limit departments at all.
            List<int> lst_SelectedDepartments = lst_Department.Items.ToList().Where(checkedItem => checkedItem.Checked).Select(checkedItem => Convert.ToInt32(checkedItem.Value)).ToList();
            foreach (int id in lst_SelectedDepartments)
            {
                ss_SelectedDepartmentIds += id + ",";
            }
            if (!string.IsNullOrWhiteSpace(ss_SelectedDepartmentIds))
            {
                ss_strSrch += @" Employees.DepartmentId IN (";
                ss_strSrch += ss_SelectedDepartmentIds;
                // The trailing comma is closed with a 0, so checked ids 3 and 7 give
                // "Employees.DepartmentId IN (3,7,0) and ".
                ss_strSrch += @"0) and ";
            }
        }
        else
        {
            // Without the custom filter, users who are not admins are held to the department ids
            // stored on their session user, when any are set.
            if (!Convert.ToBoolean(objSystemUser.IsAdmin) && !string.IsNullOrWhiteSpace(objSystemUser.DepartmentIds))
            {
                ss_strSrch += " (Employees.DepartmentId in (" + objSystemUser.DepartmentIds + ")) and ";
            }
        }

        if (chk_IsCustomFilter.Checked)
        {
            string ss_SelectedCompanyIds = "";
            List<int> lst_SelectedCompanies = lst_company.Items.ToList().Where(checkedItem => checkedItem.Checked).Select(checkedItem => Convert.ToInt32(checkedItem.Value)).ToList();
            foreach (int id in lst_SelectedCompanies)
            {
                ss_SelectedCompanyIds += id + ",";
            }
            if (!string.IsNullOrWhiteSpace(ss_SelectedCompanyIds))
            {
                // No space is needed before CompanyId, because every earlier clause ends in "and
                // ".
                ss_strSrch += @"CompanyId IN (";
                ss_strSrch += ss_SelectedCompanyIds;
                ss_strSrch += @"0) and ";
            }
        }
        else
        {
            // Users who are not admins are likewise held to their own companies when the custom
            // filter is off.
            if (!Convert.ToBoolean(objSystemUser.IsAdmin) && objSystemUser.strCompanyIds != "")
            {
                ss_strSrch += " (CompanyId in (" + objSystemUser.strCompanyIds + ")) and ";
            }
        }

        // A location value of "0" means no location was picked, so users who are not admins are
        // then limited to their own locations.
        if (drp_Location.SelectedValue == "0" && !Convert.ToBoolean(objSystemUser.IsAdmin) && !string.IsNullOrWhiteSpace(objSystemUser.LocationIds))
        {
            ss_strSrch += " (Employees.Location in (" + objSystemUser.LocationIds + ")) and ";
        }

        // LastIndexOf finds the final "and", which is the trailing one since the text ends in "and
        // ". If no filter applies, an empty string is passed on.
        if (ss_strSrch != "" && ss_strSrch.EndsWith("and "))
            ss_strSrch = ss_strSrch.Remove(ss_strSrch.LastIndexOf("and")); // removing the trailing "and"

        string filterExpression_reqEmployees = "";
        string filterExpression_reqDepartmens = "";
        string filterExpression_reqLocations = "";

        eTimeMate_Library.Data_Access_Layler.EmployeeDAL employee_dal = new eTimeMate_Library.Data_Access_Layler.EmployeeDAL();
        // The DAL returns its results through the three ref strings, and each list may come back
        // with a trailing comma.
        employee_dal.GetEmployeeIdsDepartmentIds(ss_strSrch, ref filterExpression_reqEmployees, ref filterExpression_reqDepartmens, ref filterExpression_reqLocations, "");

        // Removes one trailing comma so "5,9," becomes "5,9", ready for use inside an IN (...)
        // list.
        if (filterExpression_reqDepartmens != "" && filterExpression_reqDepartmens.EndsWith(","))
            filterExpression_reqDepartmens = filterExpression_reqDepartmens.Remove(filterExpression_reqDepartmens.LastIndexOf(","));// removing the comma at the end              

        if (filterExpression_reqEmployees != "" && filterExpression_reqEmployees.EndsWith(","))
            filterExpression_reqEmployees = filterExpression_reqEmployees.Remove(filterExpression_reqEmployees.LastIndexOf(","));// removing the comma at the end              

        if (filterExpression_reqLocations != "" && filterExpression_reqLocations.EndsWith(","))
            filterExpression_reqLocations = filterExpression_reqLocations.Remove(filterExpression_reqLocations.LastIndexOf(","));// removing the comma at the end              

        str[0] = filterExpression_reqEmployees;
        str[1] = filterExpression_reqDepartmens;
        str[2] = filterExpression_reqLocations;

        return str;
    }

    /// <summary>
    /// Recalculates attendance employee by employee over whole days, from 00:00 on the from date to
    /// 23:59 on the to date. Depending on the IsAttLockByCompany setting, it checks the
    /// attendance-month lock once for the whole range or once for each employee. A lock stops the
    /// work with a message and returns normally to the caller.
    /// </summary>
    public void CalculateAttendance(string[] array_EmployeesIdsDepartmentIds)
    {
        string ssEmployeeid = array_EmployeesIdsDepartmentIds[0];
        string ssDepartmentid = array_EmployeesIdsDepartmentIds[1];
        string MonthStartDate = dtp_FromDate.SelectedDate.Value.Date.ToString("yyyy-MM-dd") + " 00:00";
        string MonthEndDate = dtp_ToDate.SelectedDate.Value.Date.ToString("yyyy-MM-dd") + " 23:59"; 

        eTimeMate_Library.Data_Access_Layler.CalculateAttendance objeTm = new eTimeMate_Library.Data_Access_Layler.CalculateAttendance(MonthStartDate, MonthEndDate, ssDepartmentid, ssEmployeeid, array_EmployeesIdsDepartmentIds[2]);

        #region Progress Bar Initialization

        // The primary bar is pinned at 100% because there is a single phase; per-employee progress
        // goes on the secondary bar.
        progress.PrimaryTotal = 1;
        progress.PrimaryValue = 1;
        progress.PrimaryPercent = 100;
        double count = 0;

        #endregion Progress Bar Initialization

        eTimeMate_Library.Data_Access_Layler.SettingsDAL settings_dal = new eTimeMate_Library.Data_Access_Layler.SettingsDAL();
        bool isAttLockByCompanyEnabled = settings_dal.GetSettingsScalerBool("MasterSettings", "IsAttLockByCompany", "");
        // With lock-by-company off, one range-wide lock check runs before any employee is touched.
        if (!isAttLockByCompanyEnabled)
        {
            eTimeMate_Library.Data_Access_Layler.AttMonthDAL attMonth_dal = new eTimeMate_Library.Data_Access_Layler.AttMonthDAL();
            bool isAttLocked = attMonth_dal.IsAttendanceLocked(dtp_FromDate.SelectedDate.Value.Date.ToString("yyyy-MM-dd"), dtp_ToDate.SelectedDate.Value.Date.ToString("yyyy-MM-dd"));
            if (isAttLocked)
            {
                // MessageBox only sets the page label, so the message appears when this postback's
                // response renders.
                MessageBox("Recalculation cannot occured. Since,Attendance month is locked for the selected date range");
                return;
            }
        }
        // Calculate Emplyee Attendance For Date Range
        string[] ss_Employees = ssEmployeeid.Split(',');
        // Each comma-separated id is calculated separately; the caller has already ruled out an
        // empty list.
        foreach (string emp in ss_Employees)
        {
            DateTime d = Convert.ToDateTime(MonthStartDate);
            DateTime d1 = Convert.ToDateTime(MonthEndDate);

            // If the browser has gone away, Response.End stops request processing, so no further
            // employees are calculated.
            if (!Response.IsClientConnected)
            {
                Response.End();
                break;
            }
            // With lock-by-company on, the lock is checked for each employee, and the first locked
            // one stops the loop; employees already processed keep their recalculated results.
            if (isAttLockByCompanyEnabled)
            {
                eTimeMate_Library.Data_Access_Layler.AttMonthDAL attMonth_dal = new eTimeMate_Library.Data_Access_Layler.AttMonthDAL();
                bool isAttLocked = attMonth_dal.IsAttendanceLocked(dtp_FromDate.SelectedDate.Value.Date.ToString("yyyy-MM-dd"), dtp_ToDate.SelectedDate.Value.Date.ToString("yyyy-MM-dd"), emp);
                if (isAttLocked)
                {
                    MessageBox("Recalculation cannot occured. Since,Attendance month is locked for the selected date range");
                    return;
                }
            }
            objeTm.CalculateEmployeeAttendance(MonthStartDate, MonthEndDate, emp, false);
            d = d.AddDays(1);
            count++;
            // Progress is the number of employees done over the number of ids: 2 of 4 gives 50.
            int value = (int)((count / ssEmployeeid.Split(',').Length) * 100);

            progress.SecondaryPercent = value;
            progress.CurrentOperationText = "Calculating Attendance.." + value.ToString() + " %";
            progress.TimeEstimated = (100 - value) * 100;
        }


        #region Progress Bar Ending Values

        progress.OperationComplete = true;

        #endregion Progress Bar Ending Values
    }

    /// <summary>
    /// Binds the company checklist whose checked items become the CompanyId IN (...) clause; the
    /// first column of the returned table is used as the value and the second as the text.
    /// </summary>
    private void LoadCompany()
    {
        eTimeMate_Library.Data_Access_Layler.ListDAL list_dal = new eTimeMate_Library.Data_Access_Layler.ListDAL();
        DataTable dt = list_dal.GetItems_ListBox_DataTable("Company", false, (Session["objSystemUser"] as SystemUser).strCompanyIds, "", "");
        lst_company.DataSource = dt;
        lst_company.DataValueField = dt.Columns[0].ToString();
        lst_company.DataTextField = dt.Columns[1].ToString();
        lst_company.DataBind();
    }

    /// <summary>
    /// Binds the department checklist read by the custom filter, with the value taken from the
    /// first column and the text from the second.
    /// </summary>
    private void LoadDepartment()
    {
        eTimeMate_Library.Data_Access_Layler.ListDAL list_dal = new eTimeMate_Library.Data_Access_Layler.ListDAL();
        DataTable dt = list_dal.GetItems_ListBox_DataTable("Department", false, (Session["objSystemUser"] as SystemUser).strCompanyIds, "", "");
        lst_Department.DataSource = dt;
        lst_Department.DataValueField = dt.Columns[0].ToString();
        lst_Department.DataTextField = dt.Columns[1].ToString();
        lst_Department.DataBind();
    }

    /// <summary>
    /// GetEmployeesIdsDepartmentIds treats category value 0 as all categories, so the list loaded
    /// here is expected to provide that item.
    /// </summary>
    private void LoadCategory()
    {
        eTimeMate_Library.Data_Access_Layler.ListDAL list_dal = new eTimeMate_Library.Data_Access_Layler.ListDAL();
        list_dal.GetItems_ComboBox("Category", drp_Category, "", true, (Session["objSystemUser"] as SystemUser).strCompanyIds, false, false);
    }

    /// <summary>
    /// The filter code skips this dropdown when its selected text is "All".
    /// </summary>
    private void LoadEmploymentType()
    {
        eTimeMate_Library.Data_Access_Layler.ListDAL list_dal = new eTimeMate_Library.Data_Access_Layler.ListDAL();
        list_dal.GetItems_ComboBox("EmploymentType", drp_EmploymentType, "", true, (Session["objSystemUser"] as SystemUser).strCompanyIds, false, false);
    }

    /// <summary>
    /// As with employment type, selected text "All" means no designation clause is added.
    /// </summary>
    private void LoadDesignation()
    {
        eTimeMate_Library.Data_Access_Layler.ListDAL list_dal = new eTimeMate_Library.Data_Access_Layler.ListDAL();
        list_dal.GetItems_ComboBox("Designation", drp_Designation, "", true, (Session["objSystemUser"] as SystemUser).strCompanyIds, false, false);
    }

    /// <summary>
    /// Besides the "All" text check, a selected value of "0" makes the filter fall back to the
    /// locations of a user who is not an admin.
    /// </summary>
    private void LoadEmployeeLocation()
    {
        eTimeMate_Library.Data_Access_Layler.ListDAL list_dal = new eTimeMate_Library.Data_Access_Layler.ListDAL();
        list_dal.GetItems_ComboBox("Location", drp_Location, "", true, (Session["objSystemUser"] as SystemUser).strCompanyIds, false, false);
    }

    /// <summary>
    /// Shows text in the page label rather than a client dialog, so it is only seen once the
    /// current response renders.
    /// </summary>
    private void MessageBox(string str)
    {
        lbl_Message.Text = str;
    }

    /// <summary>
    /// The script runs on the next client load, closes the MonthlyDialog window found by its client
    /// id, and removes its own handler so it runs only once. Going through ScriptManager lets it
    /// run after partial postbacks as well.
    /// </summary>
    protected void btn_Close_OnClick(object sender, EventArgs e)
    {
        string script = "function f(){$find(\"" + MonthlyDialog.ClientID + "\").close(); Sys.Application.remove_load(f);}Sys.Application.add_load(f);";
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
            "ShowRadWindow", script, true);
    }

    protected void chk_IsCustomFilter_OnCheckedChanged(object sender, EventArgs e)
    {
    }

    protected void lst_Department_OnSelectedIndexChanged(object sender, EventArgs e)
    {
    }
}

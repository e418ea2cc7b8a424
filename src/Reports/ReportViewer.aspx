<%@ Page Language="C#" %>
<%-- Stand-in for eTimeMate's report viewer: shows the report's rows as a table of the selected fields, ordered by the chosen groups. --%>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable dt = GlobalReportViewerClass.ReportDataSource1;
        if (dt == null)
        {
            return;
        }
        dt.DefaultView.Sort = string.Join(",", GlobalReportViewerClass.objReportParameter.Where(group => dt.Columns.Contains(group)).ToArray());
        DataTable report = dt.DefaultView.ToTable(false, GlobalReportViewerClass.objReportParameterList.Select(field => field.Key).ToArray());
        foreach (var field in GlobalReportViewerClass.objReportParameterList)
        {
            report.Columns[field.Key].ColumnName = field.Value;
        }
        grd_Report.DataSource = report;
        grd_Report.DataBind();
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Report</title></head>
<body><asp:GridView ID="grd_Report" runat="server" /></body>
</html>

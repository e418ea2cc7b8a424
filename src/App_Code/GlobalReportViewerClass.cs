using System.Collections.Generic;
using System.Data;

public static class GlobalReportViewerClass
{
    public static List<KeyValuePair<string, string>> objReportParameterList;
    public static string[] objReportParameter;
    public static string RpCategoryHeaderText;
    public static string RpCompanyHeaderText;
    public static string RpDepartmentHeaderText;
    public static string RpDesignationHeaderText;
    public static string RpEmpCodeHeaderText;
    public static string RpEmployeeHeaderText;
    public static string RpEmploymentTypeHeaderText;
    public static string RpEmpNameHeaderText;
    public static string RpGradeHeaderText;
    public static string RpTeamHeaderText;
    public static DataTable ReportDataSource1;
    public static DataTable ReportDataSource2;
    public static DataTable ReportDataSource3;
}

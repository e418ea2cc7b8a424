/*
 * Keeps a report viewer's parameters, column header texts and up to three DataTables in ASP.NET
 * session state. The properties are static, but each value is stored separately for every user
 * session. Each property goes through Get and Set, which use the key "GlobalReportViewerClass."
 * plus the property name. Every property is a reference type, so reading one before it is set
 * returns null. Any access needs a current HttpContext with session state.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Web;

public static class GlobalReportViewerClass
{
    public static List<KeyValuePair<string, string>> objReportParameterList { get { return Get<List<KeyValuePair<string, string>>>(); } set { Set(value); } }
    public static string[] objReportParameter { get { return Get<string[]>(); } set { Set(value); } }
    public static string RpCategoryHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpCompanyHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpDepartmentHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpDesignationHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpEmpCodeHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpEmployeeHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpEmploymentTypeHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpEmpNameHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpGradeHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static string RpTeamHeaderText { get { return Get<string>(); } set { Set(value); } }
    public static DataTable ReportDataSource1 { get { return Get<DataTable>(); } set { Set(value); } }
    public static DataTable ReportDataSource2 { get { return Get<DataTable>(); } set { Set(value); } }
    public static DataTable ReportDataSource3 { get { return Get<DataTable>(); } set { Set(value); } }

    /// <summary>
    /// CallerMemberName supplies the property name, so ReportDataSource2 reads the key
    /// GlobalReportViewerClass.ReportDataSource2. A stored value of another type throws
    /// InvalidCastException.
    /// </summary>
    private static T Get<T>([CallerMemberName] string name = null)
    {
        return (T)HttpContext.Current.Session["GlobalReportViewerClass." + name];
    }

    /// <summary>
    /// Builds the key the same way as Get, so a property's setter and getter always use the same
    /// session entry.
    /// </summary>
    private static void Set(object value, [CallerMemberName] string name = null)
    {
        HttpContext.Current.Session["GlobalReportViewerClass." + name] = value;
    }
}

/*
 * Turns an employee filter into comma-terminated id lists of employees, departments and locations,
 * which are returned through ref arguments.
 */
using System.Data;
using System.Linq;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class EmployeeDAL
    {
        /// <summary>
        /// FilterExpression is pasted into the SQL and may use the inner query's columns, including
        /// the designation and employment type names. For example, employees 3 and 5 in department
        /// 2 give "3,5," and "2,". Distinct drops repeated values, and no match gives empty
        /// strings.
        /// </summary>
        public void GetEmployeeIdsDepartmentIds(string FilterExpression, ref string EmployeeIds, ref string DepartmentIds, ref string Locations, string AccountName)
        {
            DataTable dt = DBHelper.GetDataTable(@"SELECT EmployeeId, DepartmentId, Location FROM (SELECT e.EmployeeId, e.EmployeeCode, e.EmployeeName,
                e.CompanyId, e.DepartmentId, e.CategoryId, d.DesignationsName AS Designation, t.EmploymentTypeName AS EmployementType, e.Location
                FROM Employees e LEFT JOIN Designation d ON d.DesignationId = e.Designation
                LEFT JOIN EmploymentType t ON t.EmploymentTypeId = e.EmployementType) AS Employees"
                + (FilterExpression.Trim() == "" ? "" : " WHERE " + FilterExpression) + " ORDER BY EmployeeId");
            EmployeeIds = string.Concat(dt.Rows.Cast<DataRow>().Select(dr => dr["EmployeeId"] + ","));
            DepartmentIds = string.Concat(dt.Rows.Cast<DataRow>().Select(dr => dr["DepartmentId"] + ",").Distinct());
            Locations = string.Concat(dt.Rows.Cast<DataRow>().Select(dr => dr["Location"] + ",").Distinct());
        }
    }
}

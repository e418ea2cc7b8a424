/*
 * Loads attendance rows from a table named by the caller for a date range, joined to employee,
 * location, category, company, department, shift and in/out device details.
 */
using System.Data;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class DataGridDAL
    {
        /// <summary>
        /// TableName is pasted into the SQL text, so that table needs EmployeeId, ShiftId,
        /// InDeviceId, OutDeviceId and AttendanceDate columns. Only the two dates are bound as
        /// parameters. The filter is wrapped in parentheses so an OR inside it cannot escape the
        /// date range. The inner join to Employees drops rows with no employee, while the LEFT
        /// JOINs keep rows whose lookups are missing, with null names.
        /// </summary>
        public DataTable getDataGridRecords(string TableName, string FilterExpression, string FromDate, string ToDate, string AccountName)
        {
            return DBHelper.GetDataTable("SELECT " + TableName + @".*, e.EmployeeCode, e.EmployeeName, e.Designation, e.EmployementType, e.Grade, e.Team,
                e.DOJ, e.DOR, l.LocationName AS Location, c.CategorySName, co.CompanySName, co.CompanyFName, d.DepartmentSName,
                s.ShiftCode, s.ShiftName, s.BeginTime, s.EndTime, di.DeviceName AS InDeviceName, dout.DeviceName AS OutDeviceName,
                (SELECT TotalDurationFormula FROM MasterSettings) AS TotalDurationFormula
                FROM " + TableName + " JOIN Employees e ON e.EmployeeId = " + TableName + @".EmployeeId
                LEFT JOIN Location l ON l.LocationId = e.Location LEFT JOIN Category c ON c.CategoryId = e.CategoryId
                LEFT JOIN Company co ON co.CompanyId = e.CompanyId LEFT JOIN Department d ON d.DepartmentId = e.DepartmentId
                LEFT JOIN Shift s ON s.ShiftId = " + TableName + ".ShiftId LEFT JOIN Device di ON di.DeviceId = " + TableName + @".InDeviceId
                LEFT JOIN Device dout ON dout.DeviceId = " + TableName + ".OutDeviceId WHERE " + TableName + ".AttendanceDate BETWEEN @p0 AND @p1"
                + (FilterExpression.Trim() == "" ? "" : " AND (" + FilterExpression + ")") + " ORDER BY e.EmployeeCode, " + TableName + ".AttendanceDate",
                FromDate, ToDate);
        }
    }
}

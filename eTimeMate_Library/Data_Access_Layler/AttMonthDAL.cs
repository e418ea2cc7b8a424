/*
 * Tells whether any locked attendance month overlaps a date range, optionally only among the
 * months of one employee's company.
 */
using System;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class AttMonthDAL
    {
        public bool IsAttendanceLocked(string FromDate, string ToDate)
        {
            // A month counts when it starts on or before the range end (@p1) and ends on or after
            // the range start (@p0). Dates compare as text, so all of them need one sortable
            // format.
            return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM AttMonth WHERE IsLocked = 1 AND FromDate <= @p1 AND ToDate >= @p0", FromDate, ToDate)) > 0;
        }

        public bool IsAttendanceLocked(string FromDate, string ToDate, string EmployeeId)
        {
            return Convert.ToInt32(DBHelper.ExecuteScalar(@"SELECT COUNT(*) FROM AttMonth WHERE IsLocked = 1 AND FromDate <= @p1 AND ToDate >= @p0
                AND CompanyId = (SELECT CompanyId FROM Employees WHERE EmployeeId = @p2)", FromDate, ToDate, EmployeeId)) > 0;
        }
    }
}

/*
 * Rebuilds one employee's AttendanceLogs rows for each day of a date range from that day's
 * punches, leave row and the employee's shift. For each day it reads the punches in time order and
 * takes the first as in and the last as out. It measures minutes against the shift's begin and end
 * and picks a status. It then makes sure the day's row exists with INSERT OR IGNORE, and an UPDATE
 * overwrites every computed column.
 */
using System;
using System.Data;
using System.Linq;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class CalculateAttendance
    {
        public CalculateAttendance(string FromDate, string ToDate, string DepartmentIds, string EmployeeIds, string Locations)
        {
        }

        public void CalculateEmployeeAttendance(string FromDate, string ToDate, string EmployeeId, bool IsManual)
        {
            // A blank id returns without writing anything, while a null id throws on Trim.
            if (EmployeeId.Trim() == "")
            {
                return;
            }
            // Rows[0] throws when the employee is missing or has no matching Shift row, so every
            // employee needs a valid ShiftId.
            DataRow shift = DBHelper.GetDataTable("SELECT Shift.* FROM Shift JOIN Employees ON Employees.ShiftId = Shift.ShiftId WHERE EmployeeId = @p0", EmployeeId).Rows[0];
            // Times are converted to minutes after midnight, e.g. "09:30" becomes 570.
            int begin = Minutes(shift["BeginTime"]);
            int end = Minutes(shift["EndTime"]);
            // Both ends of the range are included. A ToDate earlier than FromDate processes no
            // days.
            for (DateTime day = Convert.ToDateTime(FromDate).Date; day <= Convert.ToDateTime(ToDate).Date; day = day.AddDays(1))
            {
                string date = day.ToString("yyyy-MM-dd");
                // substr(...,12,5) takes the HH:mm part and substr(...,1,10) the date, so
                // PunchTime must be stored as text in the form "yyyy-MM-dd HH:mm...".
                DataRow[] punches = DBHelper.GetDataTable(@"SELECT substr(PunchTime, 12, 5) AS PunchTime, DeviceId FROM Punches
                    WHERE EmployeeId = @p0 AND substr(PunchTime, 1, 10) = @p1 ORDER BY PunchTime", EmployeeId, date).Select();
                DataTable dt_leave = DBHelper.GetDataTable("SELECT LeaveType, LeaveStatus, LeaveRemarks FROM Leaves WHERE EmployeeId = @p0 AND LeaveDate = @p1", EmployeeId, date);
                // Without a leave row, an empty new row is used, so the three leave columns are
                // written as DBNull.
                DataRow leave = dt_leave.Rows.Count > 0 ? dt_leave.Rows[0] : dt_leave.NewRow();
                DataRow first = punches.FirstOrDefault();
                // With a single punch, that punch is only the in time. last stays null, so out
                // time, all minute figures and TotalDuration become zero or null.
                DataRow last = punches.Length > 1 ? punches.Last() : null;
                int inTime = first != null ? Minutes(first["PunchTime"]) : 0;
                int outTime = last != null ? Minutes(last["PunchTime"]) : 0;
                // worked clamps negatives to 0, and gives 0 for every figure when there is no out
                // punch. Example: shift 09:00–18:00 (540–1080) with punches 09:20 and 17:50 (560,
                // 1070) gives Duration 1070−560=510, LateBy 20, EarlyBy 10, OverTime 0, OverTimeE
                // 0 and TotalDuration 510.
                Func<int, int> worked = minutes => last != null ? Math.Max(0, minutes) : 0;
                // The order decides the status. Any punch means Present, even on a leave or
                // weekly-off day. Otherwise a leave row means Leave. Otherwise, when the day name
                // (e.g. "Sunday") equals the shift's WeeklyOff text, the day is a Weekly Off. All
                // remaining days are Absent.
                string[] status = first != null ? new[] { "P", "Present" } : dt_leave.Rows.Count > 0 ? new[] { "L", "Leave" }
                    : day.DayOfWeek.ToString() == shift["WeeklyOff"].ToString() ? new[] { "WO", "Weekly Off" } : new[] { "A", "Absent" };
                // INSERT OR IGNORE only skips duplicates if a unique key covers (EmployeeId,
                // AttendanceDate). The UPDATE then sets the row whether it is new or not.
                DBHelper.ExecuteNonQuery("INSERT OR IGNORE INTO AttendanceLogs (EmployeeId, AttendanceDate) VALUES (@p0, @p1)", EmployeeId, date);
                // Status and StatusCode both get the short code (@p14). A missing punch is stored
                // as "00:00" with a null device.
                DBHelper.ExecuteNonQuery(@"UPDATE AttendanceLogs SET ShiftId = @p2, InTime = @p3, InDeviceId = @p4, OutTime = @p5, OutDeviceId = @p6,
                    PunchRecords = @p7, Duration = @p8, LateBy = @p9, EarlyBy = @p10, OverTime = @p11, OverTimeE = @p12, TotalDuration = @p13,
                    Status = @p14, StatusCode = @p14, AttStatus = @p15, LeaveType = @p16, LeaveStatus = @p17, LeaveRemarks = @p18
                    WHERE EmployeeId = @p0 AND AttendanceDate = @p1",
                    EmployeeId, date, shift["ShiftId"], first != null ? first["PunchTime"] : "00:00", first != null ? first["DeviceId"] : DBNull.Value,
                    last != null ? last["PunchTime"] : "00:00", last != null ? last["DeviceId"] : DBNull.Value,
                    string.Join(",", punches.Select(punch => punch["PunchTime"].ToString())),
                    worked(Math.Min(outTime, end) - Math.Max(inTime, begin)), worked(inTime - begin), worked(end - outTime), worked(outTime - end),
                    worked(begin - inTime), last != null ? (object)(outTime - inTime) : DBNull.Value, status[0], status[1],
                    leave["LeaveType"], leave["LeaveStatus"], leave["LeaveRemarks"]);
            }
        }

        /// <summary>
        /// TimeSpan.Parse reads "HH:mm" text, and the result is truncated to whole minutes. Text it
        /// cannot read throws.
        /// </summary>
        private static int Minutes(object time)
        {
            return (int)TimeSpan.Parse(time.ToString()).TotalMinutes;
        }
    }
}

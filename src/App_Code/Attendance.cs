/*
 * Typed DataSet with one table class, DailyAttendance, whose columns come from the row class's own
 * properties. The table constructor reflects over DailyAttendanceRow and adds one column per
 * property, with that property's name and type. The overrides make the table build
 * DailyAttendanceRow objects, which is what lets NewDailyAttendanceRow cast. Each row property
 * reads and writes the column of its own name, so adding a property adds a column with no other
 * change.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

public class Attendance : DataSet
{
    public class DailyAttendanceDataTable : DataTable
    {
        public DailyAttendanceDataTable() : base("DailyAttendance")
        {
            // The DeclaringType filter keeps out DataRow's own public properties, such as Table,
            // ItemArray and RowState, which would otherwise become columns.
            foreach (var property in typeof(DailyAttendanceRow).GetProperties().Where(p => p.DeclaringType == typeof(DailyAttendanceRow)))
            {
                Columns.Add(property.Name, property.PropertyType);
            }
        }

        /// <summary>
        /// Together with NewRowFromBuilder, this makes every row this table creates, by NewRow or
        /// by Fill, a DailyAttendanceRow.
        /// </summary>
        protected override Type GetRowType()
        {
            return typeof(DailyAttendanceRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new DailyAttendanceRow(builder);
        }

        public DailyAttendanceRow NewDailyAttendanceRow()
        {
            // The cast succeeds only because NewRowFromBuilder is overridden above.
            return (DailyAttendanceRow)NewRow();
        }

        public void AddDailyAttendanceRow(DailyAttendanceRow row)
        {
            // The row must come from this table's NewDailyAttendanceRow, because Rows.Add rejects
            // a row that belongs to another table.
            Rows.Add(row);
        }
    }

    public class DailyAttendanceRow : DataRow
    {
        /// <summary>
        /// Only the owning DataTable creates rows, through its builder.
        /// </summary>
        internal DailyAttendanceRow(DataRowBuilder builder) : base(builder)
        {
        }

        private string Get([CallerMemberName] string column = null)
        {
            // CallerMemberName supplies the calling property's name, so each getter reads the
            // column of the same name. A DBNull cell gives null through the as-cast instead of
            // throwing.
            return this[column] as string;
        }

        private void Set(object value, [CallerMemberName] string column = null)
        {
            // Null is stored as DBNull.Value, so the cell reads back as null through Get.
            this[column] = value ?? DBNull.Value;
        }

        /// <summary>
        /// CompanyLogo reads its cell directly because Get only returns strings. Its column is
        /// typed byte[] from this property.
        /// </summary>
        public byte[] CompanyLogo { get { return this["CompanyLogo"] as byte[]; } set { Set(value); } }
        /// <summary>
        /// Property names are column names, so renaming a property renames its column and breaks
        /// any lookup by the old name.
        /// </summary>
        public string AttendanceDate { get { return Get(); } set { Set(value); } }
        public string EmployeeCode { get { return Get(); } set { Set(value); } }
        public string EmployeeName { get { return Get(); } set { Set(value); } }
        public string Designation { get { return Get(); } set { Set(value); } }
        public string EmployementType { get { return Get(); } set { Set(value); } }
        public string Location { get { return Get(); } set { Set(value); } }
        public string Grade { get { return Get(); } set { Set(value); } }
        public string Team { get { return Get(); } set { Set(value); } }
        public string CategorySName { get { return Get(); } set { Set(value); } }
        public string DOJ { get { return Get(); } set { Set(value); } }
        public string DOR { get { return Get(); } set { Set(value); } }
        public string IsonSpecialOff { get { return Get(); } set { Set(value); } }
        public string LeaveRemarks { get { return Get(); } set { Set(value); } }
        public string LeaveStatus { get { return Get(); } set { Set(value); } }
        public string LeaveType { get { return Get(); } set { Set(value); } }
        public string CompanyFName { get { return Get(); } set { Set(value); } }
        public string DepartmentSName { get { return Get(); } set { Set(value); } }
        public string InTime { get { return Get(); } set { Set(value); } }
        public string InDevice { get { return Get(); } set { Set(value); } }
        public string OutTime { get { return Get(); } set { Set(value); } }
        public string OutDevice { get { return Get(); } set { Set(value); } }
        public string Duration { get { return Get(); } set { Set(value); } }
        public string LateBy { get { return Get(); } set { Set(value); } }
        public string EarlyBy { get { return Get(); } set { Set(value); } }
        public string PunchRecords { get { return Get(); } set { Set(value); } }
        public string ShiftCode { get { return Get(); } set { Set(value); } }
        public string BeginTime { get { return Get(); } set { Set(value); } }
        public string EndTime { get { return Get(); } set { Set(value); } }
        public string AttStatus { get { return Get(); } set { Set(value); } }
        public string StatusCode { get { return Get(); } set { Set(value); } }
        public string P1Status { get { return Get(); } set { Set(value); } }
        public string P2Status { get { return Get(); } set { Set(value); } }
        public string P3Status { get { return Get(); } set { Set(value); } }
        public string OverTime { get { return Get(); } set { Set(value); } }
        public string OverTimeE { get { return Get(); } set { Set(value); } }
        public string Status { get { return Get(); } set { Set(value); } }
        public string TotalDuration { get { return Get(); } set { Set(value); } }
        public string AttRemarks { get { return Get(); } set { Set(value); } }
        public string ShiftName { get { return Get(); } set { Set(value); } }
    }
}

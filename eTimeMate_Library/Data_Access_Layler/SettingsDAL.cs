/*
 * Reads the first row of settings tables, either into a CustomizeReport or as one boolean.
 */
using System;
using System.Data;
using eTimeMate_Library.ClassObj;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class SettingsDAL
    {
        public CustomizeReport GetCustomizeReportSettingsDetails()
        {
            DataTable dt = DBHelper.GetDataTable("SELECT * FROM CustomizeReportSettings LIMIT 1");
            CustomizeReport objCustomizeReport = new CustomizeReport();
            foreach (DataColumn column in dt.Columns)
            {
                // An empty table throws on Rows[0]. A column with no same-named property makes
                // GetProperty return null and throws. DBNull cells become empty strings.
                typeof(CustomizeReport).GetProperty(column.ColumnName).SetValue(objCustomizeReport, dt.Rows[0][column].ToString(), null);
            }
            return objCustomizeReport;
        }

        public bool GetSettingsScalerBool(string TableName, string ColumnName, string AccountName)
        {
            // Integer 0 or 1 becomes false or true. A null result, as from an empty table, becomes
            // false.
            return Convert.ToBoolean(DBHelper.ExecuteScalar("SELECT " + ColumnName + " FROM " + TableName + " LIMIT 1"));
        }
    }
}

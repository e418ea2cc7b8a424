/*
 * Returns every row and column of the EmploymentType table as a DataTable.
 */
using System.Data;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class EmploymentTypeDAL
    {
        public DataTable GetEmploymentType()
        {
            return DBHelper.GetDataTable("SELECT * FROM EmploymentType");
        }
    }
}

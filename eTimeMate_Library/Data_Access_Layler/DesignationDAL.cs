/*
 * Returns every Designation row, all columns, as a DataTable.
 */
using System.Data;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class DesignationDAL
    {
        public DataTable GetDesignations()
        {
            return DBHelper.GetDataTable("SELECT * FROM Designation");
        }
    }
}

/*
 * Returns all rows and columns of the Grade table.
 */
using System.Data;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class GradeDAL
    {
        public DataTable GetGrade()
        {
            return DBHelper.GetDataTable("SELECT * FROM Grade");
        }
    }
}

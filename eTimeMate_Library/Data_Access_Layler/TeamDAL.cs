/*
 * Reads every row of the Team table through DBHelper.
 */
using System.Data;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class TeamDAL
    {
        public DataTable GetTeam()
        {
            return DBHelper.GetDataTable("SELECT * FROM Team");
        }
    }
}

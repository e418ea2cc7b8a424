/*
 * Runs SQLite statements against the "eTimeMate" connection string, opening a new connection for
 * each call and closing it when that call ends. Arguments are bound by position as @p0, @p1 and so
 * on, so the SQL must name them in that order.
 */
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace eTimeMate_Library.Data_Access_Layler
{
    public static class DBHelper
    {
        /// <summary>
        /// The command is returned with its connection still open. Callers must dispose both, as
        /// the public methods do with their second using.
        /// </summary>
        private static SqliteCommand CreateCommand(string sql, object[] parameters)
        {
            SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["eTimeMate"].ConnectionString);
            connection.Open();
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; i < parameters.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, parameters[i]);
            }
            return command;
        }

        public static DataTable GetDataTable(string sql, params object[] parameters)
        {
            using (SqliteCommand command = CreateCommand(sql, parameters))
            using (command.Connection)
            {
                DataTable dt = new DataTable();
                // Fill reads every row into memory before the connection closes, so the returned
                // table stays usable afterwards.
                new SqliteDataAdapter(command).Fill(dt);
                return dt;
            }
        }

        public static object ExecuteScalar(string sql, params object[] parameters)
        {
            using (SqliteCommand command = CreateCommand(sql, parameters))
            using (command.Connection)
            {
                // Returns null when the query yields no row.
                return command.ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string sql, params object[] parameters)
        {
            using (SqliteCommand command = CreateCommand(sql, parameters))
            using (command.Connection)
            {
                return command.ExecuteNonQuery();
            }
        }
    }
}

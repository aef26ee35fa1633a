/*
 * The client's own database files (Environments.DBPath, PermissionDBPath) are SQLite files, opened
 * through Mono.Data.Sqlite. A file that does not exist yet is created with the tables below.
 */
using Mono.Data.Sqlite;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Sidewipe.DAO
{
    public abstract class SqliteDAO
    {
        public const string SCHEMA =
            "CREATE TABLE IF NOT EXISTS DownloadedFile (Path TEXT PRIMARY KEY, State TEXT NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS GroupPermission (GroupKey TEXT NOT NULL, PermissionKey TEXT NOT NULL);";

        private readonly string _dbPath;

        /// <summary>
        /// Only SQLite files are served; dbType is the kind Environments names.
        /// </summary>
        protected SqliteDAO(string dbPath, DBType dbType)
        {
            _dbPath = dbPath;
        }

        protected SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + _dbPath);
            connection.Open();
            using (SqliteCommand command = new SqliteCommand(SCHEMA, connection))
                command.ExecuteNonQuery();
            return connection;
        }

        protected static SqliteCommand CreateCommand(SqliteConnection connection, string sql, params object[] values)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }
    }
}

/*
 * The state of each replay file the client downloads, by path (FileManager.UpdateDownloadRecord).
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.Sidewipe.DAO
{
    public class DownloadedFileDAO : SqliteDAO
    {
        public DownloadedFileDAO(string dbPath, DBType dbType) : base(dbPath, dbType) { }

        public bool Add(DownloadedFileInfor file)
        {
            return Execute("INSERT OR REPLACE INTO DownloadedFile (Path, State) VALUES (@p0, @p1)", file.Path, file.DownloadedState.ToString());
        }

        public bool Update(DownloadedFileInfor file)
        {
            return Execute("UPDATE DownloadedFile SET State = @p1 WHERE Path = @p0", file.Path, file.DownloadedState.ToString());
        }

        /// <summary>
        /// The files whose state has the given name.
        /// </summary>
        public List<DownloadedFileInfor> GetAll(string state)
        {
            List<DownloadedFileInfor> files = new List<DownloadedFileInfor>();
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = CreateCommand(connection, "SELECT Path, State FROM DownloadedFile WHERE State = @p0", state))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    DownloadedFileInfor file = new DownloadedFileInfor();
                    file.Path = reader.GetString(0);
                    file.DownloadedState = (DownloadStateType)Enum.Parse(typeof(DownloadStateType), reader.GetString(1));
                    files.Add(file);
                }
            }
            return files;
        }

        private bool Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = CreateCommand(connection, sql, values))
                return command.ExecuteNonQuery() == 1;
        }
    }
}

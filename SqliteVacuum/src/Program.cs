/*
 * Compacts an SQLite database file, opened with the password passed on the command line, by
 * running VACUUM on it. A mutex obtained for the file path keeps the run from going ahead unless
 * this process newly created it. The process exit code is the only result: 0 on success, -1
 * otherwise.
 */
using Quavito.Hematology.Utility;
using System;
using System.Data.SQLite;


namespace SqliteVacuum
{
    class Program
    {
        static int Main(string[] args)
        {
            string filePath = String.Empty;
            string pw = String.Empty;
            // Exactly two arguments, path then password, are required; any other count exits -1
            // before the file is touched.
            if (args != null && args.Length == 2)
            {
                filePath = args[0];
                pw = args[1];
            }
            else
            {  
                return -1; 
            }

            bool isSucess = false;
            // Every exception is swallowed here and reported only as exit code -1.
            try
            {
                bool newCreated = false;
                using (MutexHelper.CreateMutexByPath(filePath, out newCreated))
                {
                    // A mutex that was not newly created means the file is treated as busy, so the
                    // run exits -1.
                    if (!newCreated) { return -1; }
                    using (var conn = new SQLiteConnection())
                    {
                        SQLiteConnectionStringBuilder connStr = new SQLiteConnectionStringBuilder();
                        connStr.DataSource = filePath;
                        connStr.Password = pw;
                        connStr.SyncMode = SynchronizationModes.Off;
                        // FailIfMissing makes Open throw rather than create a new empty database
                        // at a wrong path.
                        connStr.FailIfMissing = true;
                        connStr.Pooling = true;
                        connStr.JournalMode = SQLiteJournalModeEnum.Delete;
                        conn.ConnectionString = connStr.ToString();

                        conn.Open();
                        ExecuteSql(conn, "Vacuum;");
                        conn.Close();
                        isSucess = true;
                    }
                }
            }
            catch(Exception)
            {
                isSucess = false;                
            }

            if (!isSucess)
            {
                return -1;
            }

            return 0;
        }

        private static void ExecuteSql(SQLiteConnection conn, string sql)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(conn))
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }
    }
}

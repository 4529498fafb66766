/*
 * Copies a live SQLite database into another through the System.Data.SQLite online backup.
 * SqliteOnlineBackup opens both connections, stores the caller's callback in a static field and
 * runs BackupDatabase, which calls BackupCallback during the copy. BackupCallback forwards each
 * call to the stored callback. Because the field is static, it holds whichever callback the latest
 * call stored.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// 数据库的一些操作
    /// </summary>
    public static class SqliteOptService
    {
        /// <summary>
        /// 回调函数
        /// </summary>
        private static OnlineBackupCallback onlineCallback;

        /// <summary>
        /// 数据库热备份
        /// </summary>
        /// <param name="scrConStr">源数据库地址</param>
        /// <param name="desConstr">备份数据库地址</param>
        /// <param name="destinationName">目的数据库名称</param>
        /// <param name="sourceName">数据库名称</param>
        /// <param name="pages">一次备份的页</param>
        /// <param name="callback">callback function</param>
        /// <param name="retryMilliseconds">retryMilliseconds</param>
        /// <exception cref="DbException">Exception to operate db</exception>
        public static void SqliteOnlineBackup(string scrConStr, string desConstr, string destinationName, string sourceName,
            int pages, OnlineBackupCallback callback, int retryMilliseconds)
        {
            // Both connections are disposed by the using blocks, the destination first, even when
            // the backup throws.
            using (SQLiteConnection scrConn = CreateConn(scrConStr))
            {
                using (SQLiteConnection desConn = CreateConn(desConstr))
                {
                    try
                    {
                        scrConn.Open();
                        desConn.Open();
                        // Stored before the backup starts so BackupCallback can reach it from
                        // inside BackupDatabase.
                        onlineCallback = callback;

                        // 备份数据库
                        scrConn.BackupDatabase(desConn, destinationName, sourceName, pages, BackupCallback, retryMilliseconds);
                    }
                    catch (DbException)
                    {
                        // Rethrows unchanged, keeping the original stack trace; the using blocks
                        // still close both connections.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 回调函数
        /// </summary>
        /// <param name="source">源数据库</param>
        /// <param name="sourceName">数据库名称</param>
        /// <param name="destination">目的数据库</param>
        /// <param name="destinationName">目的数据库名称</param>
        /// <param name="pages">一次备份的页</param>
        /// <param name="remainingPages">剩余页数</param>
        /// <param name="totalPages">总页数</param>
        /// <param name="retry">是否重试</param>
        /// <returns>true, false</returns>
        private static bool BackupCallback(SQLiteConnection source, string sourceName, SQLiteConnection destination, string destinationName,
            int pages, int remainingPages, int totalPages, bool retry)
        {
            // With no stored callback this returns true; otherwise the caller's answer is handed
            // back to BackupDatabase unchanged.
            bool doRetry = true;
            if (onlineCallback != null)
            {
                doRetry = onlineCallback(source, sourceName, destination, destinationName, pages, remainingPages, totalPages, retry);
            }

            return doRetry;
        }

        /// <summary>
        /// create a Sqlite conn
        /// </summary>
        /// <param name="strcon">connect string</param>
        /// <returns>connection</returns>
        private static SQLiteConnection CreateConn(string strcon)
        {
            SQLiteConnection conn = null;
            // Looks up the registered System.Data.SQLite factory on every call, and the cast
            // assumes that factory makes SQLiteConnection objects. When no factory is returned,
            // conn stays null.
            var factory = System.Data.Common.DbProviderFactories.GetFactory("System.Data.SQLite");
            if (factory != null)
            {
                conn = (SQLiteConnection)factory.CreateConnection();

                conn.ConnectionString = strcon;
            }

            return conn;
        }
    }
}

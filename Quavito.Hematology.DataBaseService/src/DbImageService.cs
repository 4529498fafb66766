/*
 * Static entry points for an image of a SQLite database kept by DBOptService and DbImage. Init
 * probes the source database for damage and passes the result, the auto-vacuum flag and the backup
 * directory to DBOptService before starting the image; UpdateImage resets the image information
 * only when the source passes CheckDb; Uninit ends the image. Both probes open their own
 * connection and read sqlite_master inside a serializable transaction; CheckDbDamageStatus
 * classifies a failure, while CheckDb reduces it to false.
 */
using System;
using System.Data.SQLite;
using System.Data.Common;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.DataBaseService
{
    public static class DbImageService
    {
        #region Init/Uninit

        private const string IMAGE_POSTFIX = ".Image";

        /// <summary>
        /// Image数据库初始化
        /// 检查源数据库是否被损坏,如果损坏则用最近的备份恢复
        /// 检查Image数据库是否被损坏，如果损坏则重建
        /// 如果Image数据库文件不存在则重新进行初始化
        /// </summary>
        /// <param name="srcConstr">源数据库连接字符串</param>
        /// <param name="isAutoVacuumOpen">是否开启自动整理</param>
        /// <param name="dbbakDir">数据库备份目录</param>
        /// <returns>初始化成功返回true，否则false</returns>
        public static bool Init(string srcConstr, bool isAutoVacuumOpen, string dbbakDir)
        {
            GenericLogger<TraceLogger>.RecordInfo("DbImageService.Init Start");

            // Parsed to find the Data Source key, matched without regard to case; a string without
            // one makes Init return false before anything is probed.
            DbConnectionStringBuilder connSB = new DbConnectionStringBuilder();
            connSB.ConnectionString = srcConstr;

            const string DATA_SOURCE = "Data Source";
            if (!connSB.ContainsKey(DATA_SOURCE))
            {
                return false;
            }

            if (connSB.ContainsKey("Synchronous"))
            {
                connSB["Synchronous"] = "FULL";
            }
            else
            {
                connSB.Add("Synchronous", "FULL");
            }

            // The damage status must be known before CreateDbImage, which receives it together
            // with the backup directory.
            DBDamagedStatus dbStatus = CheckDbDamageStatus(srcConstr);
            GenericLogger<TraceLogger>.RecordInfo("DbImageService.Init  CheckDb{0} = {1}", connSB[DATA_SOURCE].ToString(), dbStatus);

            DBOptService.CreateDbImage(srcConstr, isAutoVacuumOpen, dbStatus, dbbakDir);
            DBOptService.StartDbImage(srcConstr);

            return true;
        }
        public static bool UpdateImage(string srcConstr)
        {
            // A failed check leaves the image untouched and returns false.
            bool isDBCorrupted = !CheckDb(srcConstr);
            if (isDBCorrupted)
            {
                GenericLogger<TraceLogger>.RecordInfo("DbImageService.UpdateImage  CheckDb fail, no copy to image db");
                return false;
            }

            DbConnectionStringBuilder connSB = new DbConnectionStringBuilder();
            connSB.ConnectionString = srcConstr;

            const string DATA_SOURCE = "Data Source";
            if (!connSB.ContainsKey(DATA_SOURCE))
            {
                return false;
            }

            // DbImage is addressed by the Data Source value taken from the connection string.
            DbImage.ResetImageInfo(connSB[DATA_SOURCE].ToString());
            return true;
        }

        public static void Uninit(string srcConstr)
        {
            DBOptService.EndDbImage(srcConstr);
        }

        #endregion

        /// <summary>
        /// Forwards the idle flag to DBOptService unchanged.
        /// </summary>
        public static void UpdateApplicationSate(bool isApplicationIdle)
        {
            DBOptService.UpdateApplicationSateForImage(isApplicationIdle);
        }

        /// <summary>
        /// CheckDb Damaged Status
        /// </summary>
        /// <param name="connectionString"></param>
        public static DBDamagedStatus CheckDbDamageStatus(string connectionString)
        {
            // A failure anywhere from opening the connection to committing counts as damage; None
            // is returned only when both schema reads and the commit succeed.
            DBOperation DBopt = new DBOperation(connectionString);
            DbTransaction trans = null;

            using (DbConnection conn = DataAccess.CreateConn(connectionString))
            {
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
                    // The results are discarded; the statement only has to run against
                    // sqlite_master without error. A null params array is passed, which
                    // ExecuteCommand skips.
                    DBopt.ExecuteCommand("select * from sqlite_master where type = 'table'", System.Data.CommandType.Text, trans, null);
                    DBopt.ExecuteCommand("select * from sqlite_master where type = 'index'", System.Data.CommandType.Text, trans, null);
                    trans.Commit();

                    return DBDamagedStatus.None;
                }
                catch (Exception e)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(e);
                    // Exceptions that ExceptionHelper rates critical are logged and rethrown
                    // instead of being turned into a status.
                    if (ExceptionHelper.IsCritialException(e))
                    {
                        throw;
                    }

                    // Any other exception is mapped to a DBDamagedStatus by DBOptService.
                    return DBOptService.CheckDBDamagedStatus(e);
                }
                finally
                {
                    conn.Close();
                    conn.Dispose();
                    // Forces a collection and waits for finalizers so objects left unreferenced by
                    // the probe are finalized before the method returns, including on the return
                    // paths inside try and catch.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
        }

        /// <summary>
        /// Same probe as CheckDbDamageStatus, but every exception, critical ones included, is
        /// logged and turned into false.
        /// </summary>
        public static bool CheckDb(string srcConn)
        {
            DBOperation DBopt = new DBOperation(srcConn);
            DbTransaction trans = null;
            using (DbConnection conn = DataAccess.CreateConn(srcConn))
            {
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
                    DBopt.ExecuteCommand("select * from sqlite_master where type = 'table'", System.Data.CommandType.Text, trans, null);
                    DBopt.ExecuteCommand("select * from sqlite_master where type = 'index'", System.Data.CommandType.Text, trans, null);
                    trans.Commit();
                    return true;
                }
                catch (Exception e)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(e);
                    return false;
                }
                finally
                {
                    conn.Close();
                    conn.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
        }
    }
}

using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Globalization;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// 提供数据库操作的静态类
    /// </summary>
    public static class DBOptService
    {
        #region 私有字段

        /// <summary>
        /// Timeout in seconds, set as CommandTimeout on every command built here; TransQuery adds
        /// 10 seconds per retry, so its three attempts get 30, 40 and 50.
        /// </summary>
        private static int defaultTimeOut = 30;
        /// <summary>
        ///执行 Sql命令时间过长临界值
        /// </summary>
        private static int testTime = 1000;

        /// <summary>
        /// Lock object used only by GetLoadMonitor to guard the lookup-or-create on loadMonitorDic.
        /// </summary>
        private static object addLoadMonitor = new object();
        /// <summary>
        /// One LoadMonitor per exact connection string, created on first use and never removed. Two
        /// strings that differ only in spacing or key order get separate monitors.
        /// </summary>
        private static Dictionary<string, LoadMonitor> loadMonitorDic = new Dictionary<string, LoadMonitor>();

        #endregion

        /// <summary>
        /// Keyed by the raw source connection string passed to CreateDbImage. It is read and
        /// written without a lock. Every lookup checks ContainsKey first, so work on a string that
        /// has no image just skips the image steps.
        /// </summary>
        private static Dictionary<string, DbImage> imageDic = new Dictionary<string, DbImage>();

        /// <summary>
        /// Sqlite数据库损坏状态属性
        /// </summary>
        private static Dictionary<DBDamagedStatus, SqliteDBDamagedStatusAttribute> damagedStatusAttributes = ReflectionHelper.ReadStaticAttributes<DBDamagedStatus, SqliteDBDamagedStatusAttribute>(typeof(DBDamagedStatus));

        /// <summary>
        /// 创建数据库映像
        /// </summary>
        /// <param name="srcConstr">数据库连接字符串</param>
        /// <param name="isAutoVacuumOpen">是否开启自动压缩</param>
        /// <param name="srcStatus">源数据库初始状态</param>
        /// <param name="dbbakDir">备份数据库的数据库映像目录</param>
        public static void CreateDbImage(string srcConstr, bool isAutoVacuumOpen, DBDamagedStatus srcStatus, string dbbakDir)
        {
            // Parsed only so the Data Source can be logged and the builder handed to DbImage. The
            // dictionary key is the unparsed srcConstr, so later calls must pass the identical
            // string.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = srcConstr;
            GenericLogger<TraceLogger>.RecordInfo("CreateDbImage, srcCon:{0}, autoVacuumOpen:{1}, srcStatus:{2}, dbbakDir:{3}.", builder["Data Source"], isAutoVacuumOpen, srcStatus, dbbakDir);
            // Dictionary.Add throws ArgumentException if an image already exists for this string,
            // so each string can be registered only once. Registration must happen before
            // StartDbImage, which ignores strings it does not know.
            imageDic.Add(srcConstr, new DbImage(builder, isAutoVacuumOpen, srcStatus, dbbakDir));
            
        }

        /// <summary>
        /// 结束某数据库映像
        /// </summary>
        /// <param name="srcConstr">数据库连接字符串</param>
        public static void EndDbImage(string srcConstr)
        {
            GenericLogger<TraceLogger>.RecordInfo("EndDbImage.StopImage");
            // An unknown string is ignored silently. The image is stopped but stays in imageDic,
            // so AddImageToQueue still passes later acts to it.
            if(imageDic.ContainsKey(srcConstr))
            {
                imageDic[srcConstr].StopImage();
            }
        }

        /// <summary>
        /// 更新管理对象应用程序的状态，仅用于数据库映像
        /// </summary>
        /// <param name="isApplicationIdle">应用程序是否处于空闲状态</param>
        public static void UpdateApplicationSateForImage(bool isApplicationIdle)
        {
            GenericLogger<TraceLogger>.RecordInfo("UpdateApplicationSateForImage, isApplicationIdle: {0}", isApplicationIdle);
            // Takes a snapshot of the values and sets the same idle flag on every registered
            // image, whatever its connection string.
            imageDic.Values.ToList().ForEach(m => m.IsApplicationIdle = isApplicationIdle);
        }

        /// <summary>
        /// 开始对某数据库进行映像
        /// </summary>
        /// <param name="srcConstr">数据库连接字符串</param>
        public static void StartDbImage(string srcConstr)
        {
            GenericLogger<TraceLogger>.RecordInfo("DBOptService.StartDbImage StartImage}");

            // A string with no image created for it is ignored without error.
            if(imageDic.ContainsKey(srcConstr))
            {
                imageDic[srcConstr].StartImage();
            }
        }

        /// <summary>
        /// 数据库句柄开始打开操作
        /// </summary>
        /// <param name="type">操作类型</param>
        /// <param name="constr">数据库连接</param>
        /// <returns>数据库操作句柄</returns>
        public static DBOptHandle BeginOperating(DBOptType type, string constr)
        {
            // Starts a handle-based unit of work: create the connection, add it to the monitor,
            // open it, then begin a transaction whose isolation depends on type. The returned
            // handle owns the open connection until FinishOperated, ProcessException or
            // CloseHandleConnection removes it from the monitor and closes it.
            DbTransaction trans = null;
            AutoStopWatch watch = new AutoStopWatch();
            LoadMonitor monitor = null;
            DbConnection conn = null;
            try
            {
                // Three Interrupt marks follow: after the monitor add, after Open, and after
                // BeginTransaction. The costs below are differences between those recorded
                // readings.
                watch.Start();
                conn = DataAccess.CreateConn(constr);
                
                monitor = GetLoadMonitor(constr);
                // The connection is added to the monitor before Open, so the catch block has to
                // undo this for every failure that happens later.
                monitor.Add(conn, type);
                watch.Interrupt();
                
                conn.Open();
                watch.Interrupt();

                // GetIsolationLevel throws ArgumentException for DBOptType.None. That exception
                // lands in the catch below like any open failure.
                trans = conn.BeginTransaction(DBOptService.GetIsolationLevel(type));
                watch.Interrupt();

                watch.Stop();
                // With readings of 5, 1205 and 1210 ms, the open cost is 1200 ms, which exceeds
                // testTime and is logged, and the transaction cost is 5 ms, which is not logged.
                long conOpenCost = watch.IntervalElapsedMilliseconds[1] - watch.IntervalElapsedMilliseconds[0];
                long traCost = watch.IntervalElapsedMilliseconds[2] - watch.IntervalElapsedMilliseconds[1];

                if (conOpenCost > testTime)
                {
                    GenericLogger<TraceLogger>.RecordInfo("BeginOperating conn.open cost {0} ms,database is {1}", conOpenCost, conn.DataSource);
                }
                if (traCost > testTime)
                {
                    GenericLogger<TraceLogger>.RecordInfo("BeginOperating BeginTransaction cost {0} ms,database is {1}", traCost, conn.DataSource);
                }
            }
            catch(Exception e)
            {
                // The damage check runs before the rethrow, so DatabaseDamaged handlers see the
                // failure first. The monitor is still null if CreateConn threw, and then there is
                // nothing to remove.
                ProcessDemandException(e, constr);
                if (monitor != null)
                {
                    monitor.Remove(conn);
                }
                throw;
            }

            // The handle records whether an image exists for this string at the moment it is
            // opened, and it carries the monitor so the closing methods remove the connection from
            // the same instance.
            return new DBOptHandle(trans, imageDic.ContainsKey(constr), monitor);
        }

        /// <summary>
        /// 数据库句柄开始打开操作(在这个方法中可以设置ChunkSize)
        /// </summary>
        /// <param name="type"></param>
        /// <param name="constr"></param>
        /// <param name="chunkSize"></param>
        /// <returns></returns>
        public static DBOptHandle BeginOperating(DBOptType type, string constr, int chunkSize)
        {
            DbTransaction trans = null;
            AutoStopWatch watch = new AutoStopWatch();
            LoadMonitor monitor = null;
            DbConnection conn = null;
            try
            {
                watch.Start();
                // Same flow as the two-argument overload, except that a chunk size is applied
                // between Open and BeginTransaction.
                conn = DataAccess.CreateConn(constr);
                
                monitor = GetLoadMonitor(constr);
                monitor.Add(conn, type);
                watch.Interrupt();

                conn.Open();
                // The chunk size is applied only to a SQLiteConnection and only when it is
                // positive. A failed result code, a non-positive value or a different provider is
                // logged to the exception log, and opening still continues.
                SQLiteConnection sqliteConn = conn as SQLiteConnection;
                if(sqliteConn != null)
                {
                    if (chunkSize > 0)
                    {
                        SQLiteErrorCode resultCode = sqliteConn.SetChunkSize(chunkSize);
                        if (resultCode != SQLiteErrorCode.Ok)
                        {
                            GenericLogger<ExceptionLogger>.RecordInfo("BeginOperating SetChunkSize error,errorCode is {0}", resultCode);
                        }
                    }
                    else
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo("BeginOperating SetChunkSize error,chunkSize:{0} is less equal to 0", chunkSize);
                    }
                }
                else
                {
                    GenericLogger<ExceptionLogger>.RecordInfo("BeginOperating conn:{0} is not a sqliteconnection!", conn);
                }
                // This mark comes after SetChunkSize, so the reported open cost covers both Open
                // and the chunk size call.
                watch.Interrupt();
                
                trans = conn.BeginTransaction(DBOptService.GetIsolationLevel(type));
                watch.Interrupt();

                watch.Stop();
                long conOpenCost = watch.IntervalElapsedMilliseconds[1] - watch.IntervalElapsedMilliseconds[0];
                long traCost = watch.IntervalElapsedMilliseconds[2] - watch.IntervalElapsedMilliseconds[1];

                if (conOpenCost > testTime)
                {
                    GenericLogger<TraceLogger>.RecordInfo("BeginOperating conn.open cost {0} ms,database is {1}", conOpenCost, conn.DataSource);
                }
                if (traCost > testTime)
                {
                    GenericLogger<TraceLogger>.RecordInfo("BeginOperating BeginTransaction cost {0} ms,database is {1}", traCost, conn.DataSource);
                }
            }
            catch (Exception e)
            {
                ProcessDemandException(e, constr);
                if (monitor != null)
                {
                    monitor.Remove(conn);
                }
                throw;
            }

            return new DBOptHandle(trans, imageDic.ContainsKey(constr), monitor);
        }

        /// <summary>
        /// 完成数据的打开操作后的相应处理。
        /// </summary>
        /// <param name="handle">数据库操作句柄</param>
        public static void FinishOperated(DBOptHandle handle)
        { 
            // A null handle is rejected up front. handle.Trans must also be non-null, because its
            // connection is read before the commit.
            if(handle==null)
            {
                throw new ArgumentNullException("handle");
            }
            // The connection string and the connection are captured before Commit so the finally
            // block, the damage check and the image queue can still use them after the transaction
            // ends.
            string dbpath =  handle.Trans.Connection.ConnectionString;

            DbConnection conn = handle.Trans.Connection;
            try
            {
                // Commit comes first. FinishedTime is read only after a commit that did not throw,
                // and the result is logged when it exceeds testTime.
                handle.Trans.Commit();
                long ms = handle.FinishedTime();
                if (ms > testTime)
                {
                    GenericLogger<TraceLogger>.RecordInfo("DBOptService FinishOperated sw = {0},database is {1}", ms, conn != null ? conn.DataSource : string.Empty);
                }
            }
            catch(Exception e)
            {
                // A failed commit is checked for damage and rethrown. The finally block still
                // releases the connection, but the image queue below is never reached.
                ProcessDemandException(e, dbpath);
                throw;
            }
            finally
            {
                // The connection is removed from the monitor and closed on every path, whether or
                // not the commit succeeded.
                if(conn != null)
                {
                    handle.LoadMonitor.Remove(conn);
                    conn.Close();
                }
            }
            // Reached only after a successful commit, so the image receives only acts that are now
            // in the database.
            AddImageToQueue(dbpath, handle.ImageActLst);
        }

        /// <summary>
        /// 设置导出操作临界值。
        /// </summary>
        /// <param name="constr"> 数据库连接字符串 </param>
        /// <param name="threshold"> 设定的临界值 </param>
        public static void SetExportThreshold(string constr, int threshold)
        {
            // GetLoadMonitor creates the monitor if none exists yet, so the threshold can be set
            // before any connection for this string is opened.
            LoadMonitor monitor = GetLoadMonitor(constr);
            monitor.ExportThreshold = threshold;
        }

        /// <summary>
        /// 开关负载监视器。
        /// </summary>
        /// <param name="constr"> 数据库连接字符串 </param>
        /// <param name="enable"> 打开或者关闭 </param>
        public static void SetLoadMonitorEnable(string constr, bool enable)
        {
            // Sets the flag on the same shared monitor that every later operation on this string
            // uses.
            LoadMonitor monitor = GetLoadMonitor(constr);
            monitor.Enable = enable;
        }

        /// <summary>
        /// 打印当前数据库的负载情况
        /// </summary>
        /// <param name="constr"> 数据库连接字符串 </param>
        public static void TraceLoadInfo(string constr)
        {
            LoadMonitor monitor = GetLoadMonitor(constr);
            // Asks the monitor for this string to trace its load; a monitor is created first if
            // none exists yet.
            monitor.TraceLoadInfo();
        }

        /// <summary>
        /// 当处理db时突然出现错误，一定要回滚数据库事务
        /// </summary>
        /// <param name="handle">数据库操作句柄</param>
        public static void ProcessException(DBOptHandle handle)
        {
            // A missing handle or transaction makes this a no-op, so it can be called from cleanup
            // code even when BeginOperating failed.
            if (handle == null || handle.Trans == null)
            {
                return;
            }
            DbConnection conn = handle.Trans.Connection;
            try
            {
                // Rollback errors are absorbed here instead of thrown: DbException goes to
                // DBProcessExp.Process, and ArgumentNullException or InvalidOperationException is
                // logged. Any other exception type propagates after the finally block runs.
                handle.Trans.Rollback();
            }
            catch(DbException e)
            {
                DBProcessExp.Process(e);
            }
            catch (ArgumentNullException e) 
            {
                 GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
            catch (InvalidOperationException e)
            {
                 GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
            finally
            {
                // As in FinishOperated, the connection is removed from the monitor and closed
                // whatever the rollback did.
                if (conn != null)
                {
                    handle.LoadMonitor.Remove(conn);
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 当处理连接池需要关闭连接，但事务提交是无异常时
        /// </summary>
        /// <param name="handle">数据库操作句柄</param>
        public static void CloseHandleConnection(DBOptHandle handle)
        {
            // Unlike FinishOperated, this neither commits nor queues the handle's image acts; it
            // only removes the connection from the monitor and closes it.
            if (handle == null || handle.Trans == null)
            {
                return;
            }
            DbConnection conn = handle.Trans.Connection;
            
            if (conn != null)
            {
                handle.LoadMonitor.Remove(conn);
                conn.Close();
            }           
        }

        /// <summary>
        /// 基于开启事务的查询
        /// </summary>
        /// <param name="handle">数据库操作句柄</param>
        /// <param name="sql"> 查询语句 </param>
        /// <param name="dbparas"> 参数数据集合 </param>
        /// <returns> 记录集 </returns>
        public static DataTable Find(DBOptHandle handle, string sql, params DbParameter[] dbparas)
        {
            // An empty string is rejected the same way as null, and sql is checked before the
            // handle.
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException("sql");
            }
            if(handle == null)
            {
                throw new ArgumentNullException("handle");
            }
            DataTable returnTable = null;
            try
            {
                // TransQuery runs the query inside the handle's transaction with up to three
                // attempts. Whatever finally escapes is checked for damage against the handle's
                // connection string and rethrown.
                returnTable = TransQuery(handle.LoadMonitor, sql, handle.Trans, dbparas);
            }
            catch(Exception e)
            {
                ProcessDemandException(e, handle.Trans.Connection.ConnectionString);
                throw;
            }
            return returnTable;
        }

        /// <summary>
        /// 基于开启事务的查询
        /// </summary>
        /// <param name="handle">数据库操作句柄</param>
        /// <param name="stce"> Sql语句装载对象 </param>
        /// <param name="dbparas"> 参数数据集合 </param>
        /// <returns> 记录集 </returns>
        public static DataTable Find(DBOptHandle handle, QuerySentence stce, params DbParameter[] dbparas)
        {
            // Same as the string overload, but the SQL text comes from stce.FullQueryString.
            if (stce == null)
            {
                throw new ArgumentNullException("stce");
            }
            if (handle == null)
            {
                throw new ArgumentNullException("handle");
            }
            DataTable returnTable = null;
            try
            {
                returnTable = TransQuery(handle.LoadMonitor, stce.FullQueryString, handle.Trans, dbparas);
            }
            catch (Exception e)
            {
                ProcessDemandException(e, handle.Trans.Connection.ConnectionString);
                throw;
            }
            return returnTable;
        }

        /// <summary>
        /// 基于开启事务的更新
        /// </summary>
        /// <param name="handle">数据库操作句柄</param>
        /// <param name="list">数据集合</param>
        /// <param name="stce">Sql语句装载对象</param>
        /// <param name="table">表名</param>
        /// <param name="dbparas">参数数组</param>
        /// <returns>时否成功</returns>
        public static bool Update(DBOptHandle handle, Dictionary<string, DbParameter> list, QuerySentence stce, string table, params DbParameter[] dbparas)
        {
            
            if (stce == null)
            {
                throw new ArgumentNullException("stce");
            }

            if (handle == null)
            {
                throw new ArgumentNullException("handle");
            }

            int count = 0;
            try
            {
                // Column names, the table name and the rendered Where text are concatenated into
                // the SQL. Only the values travel as parameters: the list values for SET and
                // dbparas for the WHERE part.
                count = TransUpdate(handle.LoadMonitor, list, stce.Where.ToString(), table, handle.Trans, dbparas);
            }
            catch(Exception e)
            {
                ProcessDemandException(e, handle.Trans.Connection.ConnectionString);
                throw;
            }
            // The act is recorded only after the statement ran without error, even when it matched
            // no rows. The method returns true only when at least one row changed.
            handle.AddImageAct(ActType.Update, list, stce, table, dbparas);
            return count > 0;
        }

        /// <summary>
        /// 基于开启事务的删除
        /// </summary>
        /// <param name="handle">数据库操作句柄</param>
        /// <param name="stce">Sql语句装载对象</param>
        /// <param name="table">表名</param>
        /// <param name="dbparas">参数数组</param>
        /// <returns>是否成功</returns>
        public static bool Delete(DBOptHandle handle, QuerySentence stce, string table, params DbParameter[] dbparas)
        {

            if (stce == null)
            {
                throw new ArgumentNullException("stce");
            }

            if (handle == null)
            {
                throw new ArgumentNullException("handle");
            }

            int count = 0;
            try
            {
                // An empty Where rendering produces a DELETE without a WHERE clause, which removes
                // every row of the table.
                count = TransDelete(handle.LoadMonitor, stce.Where.ToString(), table, handle.Trans, dbparas);
            }
            catch (Exception e)
            {
                ProcessDemandException(e, handle.Trans.Connection.ConnectionString);
                throw;
            }
            // A delete act carries no column list, only the sentence, the table and its
            // parameters.
            handle.AddImageAct(ActType.Delete, null, stce, table, dbparas);
            return count > 0;
        }

        /// <summary>
        /// 基于开启事务的插入
        /// </summary>
        /// <param name="handle">数据库操作句柄</param>
        /// <param name="list">数据集合</param>
        /// <param name="table">表名</param>
        /// <returns>是否成功</returns>
        public static bool Insert(DBOptHandle handle, Dictionary<string, DbParameter> list, string table)
        {
            if (handle == null)
            {
                throw new ArgumentNullException("handle");
            }
            bool result = false;
            try
            {
                // TransInsert reports success only when exactly one row was affected.
                result = TransInsert(handle.LoadMonitor, handle.Trans, list, table);
            }
            catch(Exception e)
            {
                ProcessDemandException(e, handle.Trans.Connection.ConnectionString);
                throw;
            }
            // An insert act has no sentence and no extra parameters; the column list alone
            // describes the row.
            handle.AddImageAct(ActType.Insert, list, null, table, null);
            return result;
        }

        /// <summary>
        /// 执行Sql命令
        /// </summary>
        /// <param name="connectionString">Dll连接字符串</param>
        /// <param name="sql">SQL语句</param>
        /// <param name="dbparas">参数数组</param>
        /// <returns>受影响行数</returns>
        public static int SingleExecute(string connectionString, string sql, params DbParameter[] dbparas)
        {
            // Validates both strings; an empty string counts as missing.
            if(string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            if(string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException("sql");
            }
            
            try
            {
                using (DbConnection connection = DataAccess.CreateConn(connectionString))
                {
                    LoadMonitor monitor = GetLoadMonitor(connectionString);
                    // The scope is given the monitor and a callback that removes this connection.
                    // The connection is added through scope.AccessObject, which is that same
                    // monitor.
                    using (ObjectAccessScope<LoadMonitor> scope = new ObjectAccessScope<LoadMonitor>(monitor, m => m.Remove(connection)))
                    {
                        // DBOptType.None is accepted here because no transaction is begun, so
                        // GetIsolationLevel is never asked to map it.
                        scope.AccessObject.Add(connection, DBOptType.None);

                        connection.Open();
                        using (DbCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;
                            // Each caller parameter is attached to the command unchanged. The
                            // statement runs without an explicit transaction.
                            foreach (DbParameter parameter in dbparas)
                            {
                                cmd.Parameters.Add(parameter);
                            }

                            // Returns the affected row count. No ImageAct is recorded, so
                            // statements run here are never passed to a registered image.
                            return cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch(DbException e)
            {
                ProcessDemandException(e, connectionString);
                throw;
            }
        }

        /// <summary>
        /// 不开事务的查询
        /// </summary>
        /// <param name="connstr">数据库连接字符串</param>
        /// <param name="stce">用于查询的Sql语句</param>
        /// <param name="dbparas">参数集合</param>
        /// <returns>查询结果集</returns>
        public static DataTable SingleFind(string connstr, string stce, params DbParameter[] dbparas)
        {
            if (string.IsNullOrEmpty(connstr))
            {
                throw new ArgumentNullException("connstr");
            }

            if (string.IsNullOrEmpty(stce))
            {
                throw new ArgumentNullException("stce");
            }
            // Despite its summary, this method opens a ReadCommitted transaction around the read
            // and commits it afterwards.
            DbTransaction trans = null;
            DataTable dt = null;
            using (DbConnection conn = DataAccess.CreateConn(connstr))
            {
                LoadMonitor monitor = GetLoadMonitor(connstr);
                try
                {

                    monitor.Add(conn, DBOptType.OnlyRead);

                    conn.Open();
                    trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    dt = TransQuery(monitor, stce, trans, dbparas);
                    trans.Commit();
                }
                catch (DbException e)
                {
                    // trans is still null if Open or BeginTransaction failed, and then there is
                    // nothing to roll back. After the rollback, the damage check runs and the
                    // exception is rethrown.
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    ProcessDemandException(e, connstr);
                    throw;
                }
                finally
                {
                    // The connection is removed from the monitor on every path; the using block
                    // then disposes it.
                    monitor.Remove(conn);
                }
            }
            return dt;
        }

        /// <summary>
        /// 不开事务的查询
        /// </summary>
        /// <param name="constr">数据库连接字符串</param>
        /// <param name="stce">查询语句装载对象</param>
        /// <param name="dbparas">参数数组</param>
        /// <returns>结果集</returns>
        public static DataTable SingleFind(string constr, QuerySentence stce, params DbParameter[] dbparas)
        {
            if (stce ==null)
            {
                throw new ArgumentNullException("stce");
            }

            DbTransaction trans = null;
            DataTable dt = null;
            using (DbConnection conn = DataAccess.CreateConn(constr))
            {
                LoadMonitor monitor = GetLoadMonitor(constr);
                try
                {
                    // Mirrors the string overload, but the text to run is taken from
                    // stce.FullQueryString.
                    monitor.Add(conn, DBOptType.OnlyRead);

                    conn.Open();
                    trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    dt = TransQuery(monitor, stce.FullQueryString, trans, dbparas);
                    trans.Commit();
                }
                catch (DbException e)
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    ProcessDemandException(e, constr);
                    throw;
                }
                finally
                {
                    monitor.Remove(conn);
                }
            }
            return dt;
        }

        /// <summary>
        /// 不开事务的更新
        /// </summary>
        /// <param name="constr">数据库连接字符串</param>
        /// <param name="list">数据集合</param>
        /// <param name="stce">查询语句装载对象</param>
        /// <param name="table">表名</param>
        /// <param name="dbparas">参数数组</param>
        /// <returns>是否成功</returns>
        public static bool SingleUpdate(string constr, Dictionary<string, DbParameter> list, QuerySentence stce, string table, params DbParameter[] dbparas)
        {
            
            if (stce == null)
            {
                throw new ArgumentNullException("stce");
            }

            // count starts at -1, so the method can only return true once an update actually
            // changed rows.
            int count = -1;
            using (DbConnection conn = DataAccess.CreateConn(constr))
            {
                // This stopwatch covers opening, the transaction, the update and the commit; it is
                // checked only on the success path.
                Stopwatch sw = new Stopwatch();
                sw.Start();
                DbTransaction trans = null;
                LoadMonitor monitor = GetLoadMonitor(constr);
                try
                {
                    monitor.Add(conn, DBOptType.OnlyWrite);

                    conn.Open();
                    // Serializable, matching what GetIsolationLevel chooses for any write type.
                    trans = conn.BeginTransaction(IsolationLevel.Serializable);
                    count = TransUpdate(monitor, list, stce.Where.ToString(), table, trans, dbparas);
                    trans.Commit();
                    sw.Stop();
                    if (sw.ElapsedMilliseconds > testTime)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("DBOptService SingleUpdate sw = {0}", sw.ElapsedMilliseconds);
                    }
                   
                }
                catch (DbException e)
                {
                    // Non-DbException failures skip the rollback and the damage check; the finally
                    // block and the using block still release the connection.
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    ProcessDemandException(e, constr);
                    throw;
                }
                finally
                {
                    monitor.Remove(conn);
                }
            }
            // Reached only when the commit succeeded, because every failure is rethrown. The act
            // is wrapped in a one-item list.
            AddImageToQueue(constr, new List<ImageAct>{new ImageAct(ActType.Update,list,stce,table,dbparas)});

            return count > 0;
        }

        /// <summary>
        /// 不开事务的删除
        /// </summary>
        /// <param name="constr">数据库连接字符串</param>
        /// <param name="stce">查询语句装载对象</param>
        /// <param name="table">表名</param>
        /// <param name="dbparas">参数集合</param>
        /// <returns></returns>
        public static bool SingleDelete(string constr, QuerySentence stce, string table, params DbParameter[] dbparas)
        {

            if (stce == null)
            {
                throw new ArgumentNullException("stce");
            }

            // Same open, write, commit and queue sequence as SingleUpdate, but running
            // TransDelete.
            int count = -1;
            using (DbConnection conn = DataAccess.CreateConn(constr))
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                DbTransaction trans = null;
                LoadMonitor monitor = GetLoadMonitor(constr);
                try
                {
                    monitor.Add(conn, DBOptType.OnlyWrite);

                    conn.Open();
                    trans = conn.BeginTransaction(IsolationLevel.Serializable);
                    count = TransDelete(monitor, stce.Where.ToString(), table, trans, dbparas);
                    trans.Commit();
                    sw.Stop();
                    if (sw.ElapsedMilliseconds > testTime)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("DBOptService SingleDelete sw = {0}", sw.ElapsedMilliseconds);
                    }
                   
                }
                catch (DbException e)
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    ProcessDemandException(e, constr);
                    throw;
                }
                finally
                {
                    monitor.Remove(conn);
                }
            }
            // Queued only after a committed delete; like Delete, the act carries no column list.
            AddImageToQueue(constr, new List<ImageAct>(){new ImageAct(ActType.Delete,null,stce,table,dbparas)});
            return count > 0;
        }

        /// <summary>
        /// 不开事务的插入
        /// </summary>
        /// <param name="constr">数据库连接字符串</param>
        /// <param name="list">数据集合</param>
        /// <param name="table">表名</param>
        /// <returns>是否插入成功</returns>
        public static bool SingleInsert(string constr, Dictionary<string, DbParameter> list, string table)
        {
            // result stays false unless TransInsert affected exactly one row and the commit then
            // succeeded.
            bool result = false;
            using (DbConnection conn = DataAccess.CreateConn(constr))
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                DbTransaction trans = null;
                LoadMonitor monitor = GetLoadMonitor(constr);
                try
                {
                    monitor.Add(conn, DBOptType.OnlyWrite);

                    conn.Open();
                    trans = conn.BeginTransaction(IsolationLevel.Serializable);
                    result = TransInsert(monitor, trans, list, table);
                    trans.Commit();
                    sw.Stop();
                    if (sw.ElapsedMilliseconds > testTime)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("DBOptService SingleInsert sw = {0}", sw.ElapsedMilliseconds);
                    }
                   
                }
                catch (DbException e)
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    ProcessDemandException(e, constr);
                    throw;
                }
                finally
                {
                    monitor.Remove(conn);
                }
            }
            // Queued after a successful commit with the column list only, matching the
            // handle-based Insert.
            AddImageToQueue(constr, new List<ImageAct>(){new ImageAct(ActType.Insert,list,null,table,null)});
            return result;

        }

        /// <summary>
        /// 指定like等语句是否大小写敏感
        /// </summary>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <param name="handle">事务连接</param>
        public static void SensitiveLike(bool ignoreCase, DBOptHandle handle)
        {

            if (handle == null)
            {
                throw new ArgumentNullException("handle");
            }

            DbCommand cmd = null;
            if (handle.Trans != null)
            {
                cmd = handle.Trans.Connection.CreateCommand();
            }
            else
            {
                cmd = DataAccess.Factory.CreateCommand();
            }
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = ignoreCase ? "PRAGMA case_sensitive_like = 0 " : "PRAGMA case_sensitive_like = 1 ";
            cmd.Transaction = handle.Trans;
            cmd.ExecuteNonQuery();

            cmd.Dispose();
        }

        /// <summary>
        /// 检查数据映像的格式化状态
        /// </summary>
        /// <param name="dbPath">数据文件全路径</param>
        /// <returns>Allow to vacuum return true.</returns>
        public static bool CheckVacuuming(string dbPath)
        {
            // Rejects a null or empty path before any mutex is touched.
            if (string.IsNullOrEmpty(dbPath))
            {
                throw new ArgumentNullException("dbPath");
            }

            bool createNew = false;
            // The mutex handle is closed at once, so this check keeps no mutex open. The method
            // returns true exactly when the helper reports, through createNew being false, that
            // the mutex was not newly created.
            Mutex mutexHandle = MutexHelper.CreateMutexByPath(dbPath, out createNew);
            if (mutexHandle != null)
            {
                mutexHandle.Close();
                mutexHandle = null;
            }

            return !createNew;
        }

        #region 事务处理
        /// <summary>
        /// 得到对数据库查询的隔离级别
        /// </summary>
        /// <param name="type"> 数据库操作类型 </param>
        /// <returns> 隔离级别 </returns>
        private static IsolationLevel GetIsolationLevel(DBOptType type)
        {
            // Maps the operation type: None throws, OnlyRead gets ReadCommitted, and every other
            // value, such as OnlyWrite, gets Serializable.
            if (type == DBOptType.None)
            {
                throw new ArgumentException("type == DBOptType.None");
            }
            IsolationLevel level = IsolationLevel.ReadCommitted;
            if(type != DBOptType.OnlyRead)
            {
                level = IsolationLevel.Serializable;
            }
            
            return level;

        }

        /// <summary>
        /// 基于开启事务的查询
        /// </summary>
        /// <param name="selectstr"> Sql查询语句 </param>
        /// <param name="trans"> Db事务 </param>
        /// <param name="values"> 参数数据集合 </param>
        /// <returns> 记录集 </returns>
        private static DataTable TransQuery(LoadMonitor monitor, string selectstr, DbTransaction trans, params DbParameter[] values)
        {
            DataTable result = null;

            // The command is created from the factory without a connection; the connection and
            // transaction are attached inside the loop on each attempt.
            DbCommand command = DataAccess.Factory.CreateCommand();
            command.CommandText = selectstr;
            if (values != null && values.Length > 0)
            {
                // Parameters are added once, before the loop, and reused by every attempt.
                command.Parameters.AddRange(values);
            }

            // 使用重试机制提高DB可靠性
            int iterateCount = 1 + 2;
            // At most three attempts. For example, a first attempt that fails with an error
            // DBProcessExp.Process accepts is retried with a 40-second timeout, and a failure on
            // the third attempt is always rethrown.
            for (int iterIndex = 0; iterIndex < iterateCount; iterIndex++)
            {
                try
                {
                    command.Connection = trans.Connection;
                    command.Transaction = trans;
                    command.CommandTimeout = defaultTimeOut + iterIndex * 10;
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    // The command text is reported to the monitor again on each attempt, not only
                    // on the first.
                    monitor.Add(command.Connection, command.CommandText);
                    DbDataReader reader = command.ExecuteReader();
                    // The stopwatch keeps running, so the second check below measures
                    // ExecuteReader plus loading together, and one slow query can be logged twice.
                    if (sw.ElapsedMilliseconds > testTime)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(new DataException(command.CommandText
                            + "\r\nExecuteReader:" + sw.ElapsedMilliseconds.ToString()));
                    }
                    result = LoadDataSource(reader);
                    if (sw.ElapsedMilliseconds > testTime)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(new DataException(command.CommandText
                            + "\r\nLoadDataSource:" + sw.ElapsedMilliseconds.ToString()));
                    }

                    // The reader is closed only after a successful load.
                    reader.Close();
                }
                catch (DbException e)
                {
                    // A retry happens only when DBProcessExp.Process returns true and attempts
                    // remain; otherwise the original exception is rethrown.
                    if (!DBProcessExp.Process(e) || iterIndex == iterateCount - 1)
                    {
                        throw;
                    }
                    continue;
                }
                // Leaves the loop after the first attempt that succeeds.
                break;
            }

            // Detaches the caller's DbParameter objects from this command before it is disposed.
            command.Parameters.Clear();
            command.Dispose();
            return result;
        }

        /// <summary>
        /// 基于开启事务的更新
        /// </summary>
        /// <param name="list"> 数据集合 </param>
        /// <param name="condition"> 查询条件语句 </param>
        /// <param name="tableName"> 表格名称 </param>
        /// <param name="trans"> 数据库事务 </param>
        /// <param name="values"> 参数数组 </param>
        /// <returns> 受影响行数 </returns>
        private static int TransUpdate(LoadMonitor monitor, Dictionary<string, DbParameter> list, string condition, string tableName, DbTransaction trans, params DbParameter[] values)
        {
            int result = -1;

            // The built command is already bound to trans.Connection and trans, so the monitor
            // entry below uses the transaction's connection.
            DbCommand command = BuildUpDateString(list, condition, tableName, trans, values);
            command.CommandTimeout = defaultTimeOut;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            
            monitor.Add(command.Connection, command.CommandText);
            result = command.ExecuteNonQuery();
            sw.Stop();
            // Uses >=, so an update that takes exactly 1000 ms is logged too.
            if (sw.ElapsedMilliseconds >= testTime)
            {
                GenericLogger<TraceLogger>.RecordInfo("DBOptService TransUpdate cost{0} ms,database is{1},cmd is {2}", sw.ElapsedMilliseconds, trans.Connection.DataSource, command.CommandText);
            }
            command.Parameters.Clear();
            command.Dispose();
            return result;
        }

        /// <summary>
        /// 基于开启事务的删除
        /// </summary>
        /// <param name="condition"> 查询条件 </param>
        /// <param name="tableName"> 表格名称 </param>
        /// <param name="trans"> 数据库事务 </param>
        /// <param name="values"> 参数集合 </param>
        /// <returns> 受影响行数 </returns>
        private static int TransDelete(LoadMonitor monitor, string condition, string tableName, DbTransaction trans, params DbParameter[] values)
        {

            int result = -1;

            // The parameter array is passed before the transaction here, which differs from
            // BuildUpDateString's argument order.
            DbCommand command = BuildDeleteString(condition, tableName, values, trans);
            command.CommandTimeout = defaultTimeOut;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            
            // Reports trans.Connection directly; with a non-null transaction this is the
            // connection the command was created from.
            monitor.Add(trans.Connection, command.CommandText);
            result = command.ExecuteNonQuery();
            sw.Stop();
            if (sw.ElapsedMilliseconds >= testTime)
            {
                GenericLogger<TraceLogger>.RecordInfo("DBOptService TransDelete cost{0} ms,database is{1},cmd is {2}", sw.ElapsedMilliseconds, trans.Connection.DataSource, command.CommandText);
            }
            command.Parameters.Clear();
            command.Dispose();
            return result;
        }

        /// <summary>
        /// 基于开启事务的插入
        /// </summary>
        /// <param name="trans"> 数据库事务 </param>
        /// <param name="list"> 数据集合 </param>
        /// <param name="table"> 表格名称 </param>
        /// <returns> 返回值为真表明成功，否则失败 </returns>
        private static bool TransInsert(LoadMonitor monitor, DbTransaction trans, Dictionary<string, DbParameter> list, string table)
        {
            int result = -1;
            // Builds one INSERT with a parameter per dictionary entry, bound to the transaction's
            // connection.
            DbCommand command = BuildInserString(list, table, trans);
            command.CommandTimeout = defaultTimeOut;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            
            monitor.Add(trans.Connection, command.CommandText);
            result = command.ExecuteNonQuery();
            sw.Stop();
            if (sw.ElapsedMilliseconds >= testTime)
            {
                GenericLogger<TraceLogger>.RecordInfo("DBOptService TransInsert cost{0} ms,database is{1},cmd is {2}", sw.ElapsedMilliseconds, trans.Connection.DataSource, command.CommandText);
            }
            command.Parameters.Clear();
            command.Dispose();

            // true only when exactly one row was affected; 0 or any other count gives false.
            return result == 1;
        }

        /// <summary>
        /// 加载数据源
        /// </summary>
        /// <param name="reader"> Db读取器 </param>
        /// <returns> Datatable </returns>
        private static DataTable LoadDataSource(DbDataReader reader)
        {
            // Copies an open reader into a new DataTable with columns typed from the reader, and
            // leaves closing the reader to the caller.
            DataTable dataTable = new DataTable();
            DataTable result = null;
            try
            {
                // Makes string comparisons inside the table, such as those in Select filters,
                // case-sensitive, using the current culture.
                dataTable.CaseSensitive = true;
                dataTable.Locale = CultureInfo.CurrentCulture;
                // One column per result field, named and typed from the reader. A result with two
                // fields of the same name makes Columns.Add throw a DuplicateNameException.
                for (int iterIndex = 0; iterIndex < reader.FieldCount; iterIndex++)
                {
                    DataColumn newColumn = new DataColumn(reader.GetName(iterIndex), reader.GetFieldType(iterIndex));

                    dataTable.Columns.Add(newColumn);
                }

                // BeginLoadData suspends notifications, index maintenance and constraints until
                // EndLoadData, which keeps bulk row loading cheap.
                dataTable.BeginLoadData();

                while (reader.Read())
                {
                    // A fresh array for each row, filled with that row's field values.
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    // acceptChanges true leaves each loaded row in the Unchanged state rather than
                    // Added.
                    dataTable.LoadDataRow(values, true);
                
                }

                dataTable.EndLoadData();

                result = dataTable;
                // Clearing the local variable hands ownership to the caller, so the finally block
                // disposes only a table whose load threw partway.
                dataTable = null;
            }
            finally
            {
                if (dataTable != null)
                {
                    dataTable.Dispose();
                }
            }
            return result;
        }
        #endregion

        #region 构造Sql语句
        /// <summary>
        /// 构造更新语句
        /// </summary>
        /// <param name="list"> 数据集合 </param>
        /// <param name="condition"> 查询条件语句 </param>
        /// <param name="tableName"> 表名称 </param>
        /// <param name="trans"> 数据库事务 </param>
        /// <param name="values"> 参数数组 </param>
        /// <returns> DbCommand对象 </returns>
        private static DbCommand BuildUpDateString(Dictionary<string, DbParameter> list, string condition, string tableName, DbTransaction trans, DbParameter[] values)
        {
            DbCommand command = null;
            // With a transaction, the command comes from its connection; without one, it is a bare
            // factory command with no connection attached.
            if (trans != null)
            {
                command = trans.Connection.CreateCommand();
            }
            else
            {
                command = DataAccess.Factory.CreateCommand();
            }
            command.CommandType = CommandType.Text;
            StringBuilder updateString = new StringBuilder();
            updateString.Append("UPDATE ");
            updateString.Append(tableName);
            updateString.Append(" SET ");
            

            // With entries Name→@name and Age→@age, table T and condition "Id = @id", the result
            // is "UPDATE T SET Name = @name ,Age = @age  WHERE Id = @id". Each column is paired
            // with its own parameter name.
            foreach (KeyValuePair<string, DbParameter> kvp in list)
            {
                updateString.Append(kvp.Key);
                updateString.Append(" = ");
                updateString.Append(kvp.Value.ParameterName);
                updateString.Append(" ,");
                command.Parameters.Add(kvp.Value);
            }
            // Drops the comma after the last assignment, which leaves a trailing space before
            // WHERE.
            updateString.Remove(updateString.Length - 1, 1);
            // An empty condition adds no WHERE clause, so every row of the table is updated.
            if (!string.IsNullOrEmpty(condition))
            {
                updateString.Append(" WHERE ");
                updateString.Append(condition);
            }
            // The WHERE parameters are appended after the SET parameters into the same collection.
            if(values != null)
            {
                foreach (DbParameter par in values)
                {
                    command.Parameters.Add(par);
                }
            }
 
            command.CommandText = updateString.ToString();
            command.Transaction = trans;
            return command;
        }

        /// <summary>
        /// 构造插入语句
        /// </summary>
        /// <param name="list"> 数据集合 </param>
        /// <param name="tableName"> 表名称 </param>
        /// <param name="trans"> 数据库事务 </param>
        /// <returns>
        /// DbCommand对象
        /// </returns>
        private static DbCommand BuildInserString(Dictionary<string, DbParameter> list, string tableName, DbTransaction trans)
        {
            DbCommand command = null;
            if (trans != null)
            {
                command = trans.Connection.CreateCommand();
            }
            else
            {
                command = DataAccess.Factory.CreateCommand();
            }
            command.CommandType = CommandType.Text;
            StringBuilder insertString = new StringBuilder();
            insertString.Append("INSERT INTO ");
            insertString.Append(tableName);
            insertString.Append("( ");
            // With A→@a and B→@b and table T, the result is "INSERT INTO T( A ,B ) VALUES (@a ,@b
            // )". Both loops walk the same unmodified dictionary, so columns and parameter names
            // line up.
            foreach (KeyValuePair<string, DbParameter> kvp in list)
            {
                insertString.Append(kvp.Key);
                insertString.Append(" ,");
                command.Parameters.Add(kvp.Value);
            }
            // Removes the comma after the last column name, leaving "A ,B " before the closing
            // parenthesis.
            insertString.Remove(insertString.Length - 1, 1);
            insertString.Append(")");
            insertString.Append(" VALUES (");
            foreach (KeyValuePair<string, DbParameter> kvp in list)
            {
                insertString.Append(kvp.Value.ParameterName);
                insertString.Append(" ,");
            }
            // Same trailing-comma removal for the VALUES list.
            insertString.Remove(insertString.Length - 1, 1);
            insertString.Append(")");
            command.CommandText = insertString.ToString();
            command.Transaction = trans;
            return command;
        }

        /// <summary>
        /// 构造删除语句
        /// </summary>
        /// <param name="condition"> 查询条件语句 </param>
        /// <param name="tableName"> 表名称 </param>
        /// <param name="values"> 参数数组 </param>
        /// <param name="trans"> 数据库事务 </param>
        /// <returns>
        /// DbCommand对象
        /// </returns>
        private static DbCommand BuildDeleteString(string condition, string tableName, DbParameter[] values, DbTransaction trans)
        {
            StringBuilder deleteSql = new StringBuilder();
            DbCommand deleteCommand = null;
            if (trans != null)
            {
                deleteCommand = trans.Connection.CreateCommand();
            }
            else
            {
                deleteCommand = DataAccess.Factory.CreateCommand();
            }
            deleteCommand.CommandType = CommandType.Text;
            deleteSql.Append("DELETE FROM ");
            deleteSql.Append(tableName);
            // An empty condition yields a bare "DELETE FROM table", which removes all rows.
            if (!string.IsNullOrEmpty(condition))
            {
                deleteSql.Append(" WHERE ");
                deleteSql.Append(condition);
            }
            // The parameters are attached even when there is no condition for them to appear in.
            if (values != null)
            {
                foreach (DbParameter par in values)
                {
                    deleteCommand.Parameters.Add(par);
                }
            }
            deleteCommand.CommandText = deleteSql.ToString();
            deleteCommand.Transaction = trans;
            return deleteCommand;
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// 入队
        /// </summary>
        /// <param name="srcConstr"> 连接字符串 </param>
        /// <param name="acts"> 操作记录集合 </param>
        private static void AddImageToQueue(string srcConstr, List<ImageAct> acts)
        {
            // An empty or null act list and a string with no registered image both end without
            // doing anything.
            if (acts == null || acts.Count <= 0)
            {
                return;
            }
            if(imageDic.ContainsKey(srcConstr))
            {
                imageDic[srcConstr].AddQueue(acts);
            }
        }

        /// <summary>
        /// 根据数据库的连接字符串查找对应LoadMonitor的实例。
        /// </summary>
        /// <param name="constr"> 数据库连接字符串 </param>
        /// <returns> 负载监视器 </returns>
        private static LoadMonitor GetLoadMonitor(string constr)
        {
            LoadMonitor monitor;
            // The check and the insert happen under one lock, so two threads asking for the same
            // new string share one monitor instead of both calling Add, which would throw on a
            // duplicate key.
            lock (addLoadMonitor)
            {
                monitor = null;
                if (loadMonitorDic.ContainsKey(constr))
                {
                    monitor = loadMonitorDic[constr];
                }
                else
                {
                    monitor = new LoadMonitor();
                    loadMonitorDic.Add(constr, monitor);
                }
            }
            return monitor;
        }
        #endregion

        #region 数据库健壮性提升

        /// <summary>
        /// 数据库发生损坏事件
        /// </summary>
        public static event EventHandler<DatabaseDamageEventArgs> DatabaseDamaged = null;

        /// <summary>
        /// 获取Sqlite基本错误描述
        /// </summary>
        /// <param name="error">错误描述</param>
        /// <returns>基本错误描述</returns>
        public static SQLiteErrorCode GetBasicSqliteError(SQLiteErrorCode error)
        {
            // Keeps the low byte, which holds the primary code of a SQLite extended result code;
            // for example, 266 (0x10A) & 0xFF gives 10.
            return error & (SQLiteErrorCode)0xFF;
        }

        /// <summary>
        /// 检查数据库是否已损坏
        /// </summary>
        /// <param name="error">错误描述</param>
        /// <returns>数据库损坏状态</returns>
        public static DBDamagedStatus CheckDBDamagedStatus(SQLiteErrorCode error)
        {
            // Extended codes are reduced to their primary code before matching, so the attribute
            // lists only need primary codes.
            SQLiteErrorCode basicError = GetBasicSqliteError(error);
            // The first status, in dictionary enumeration order, whose attribute lists the primary
            // code wins; no match gives None.
            foreach (DBDamagedStatus status in damagedStatusAttributes.Keys)
            {
                if (damagedStatusAttributes[status].Errors.Contains(basicError))
                {
                    return status;
                }
            }
            return DBDamagedStatus.None;
        }

        /// <summary>
        /// 检查Sqlite异常是否是由于数据库损坏引起的
        /// </summary>
        /// <param name="exception">异常信息</param>
        /// <returns>Sqlite数据库损坏状态</returns>
        public static DBDamagedStatus CheckDBDamagedStatus(Exception exception)
        {
            // Any exception that is not a SQLiteException, including wrappers around one, counts
            // as no damage.
            SQLiteException sqlException = exception as SQLiteException;
            if(sqlException == null)
            {
                return DBDamagedStatus.None;
            }
            return CheckDBDamagedStatus(sqlException.ResultCode);
        }

        /// <summary>
        /// 获取数据库损坏错误描述
        /// </summary>
        /// <param name="exception">异常描述</param>
        /// <returns>数据库损坏错误描述</returns>
        public static object GetDBDamagedError(Exception exception)
        {
            // Returns the boxed SQLite result code, or null for other exception types; this object
            // becomes the event's error value.
            SQLiteException sqlException = exception as SQLiteException;
            if (sqlException != null)
            {
                return sqlException.ResultCode;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 检查是否需要抛出数据库损坏事件
        /// </summary>
        /// <param name="status">数据库损坏状态</param>
        /// <returns></returns>
        private static bool NeedRaiseDBDamage(DBDamagedStatus status)
        {
            // Any status other than None counts as damage and raises the event.
            return status != DBDamagedStatus.None;
        }

        /// <summary>
        /// 处理数据库操作过程中的异常
        /// </summary>
        /// <param name="ex">异常信息</param>
        /// <param name="constr">数据库连接字符串</param>
        private static void ProcessDemandException(Exception ex, string constr)
        {
            // These locals are declared outside the try block so the finally block can log
            // whatever was determined before an exit or a throw.
            DBDamagedStatus status = DBDamagedStatus.None;
            bool needRaiseDBDamage = false;
            EventHandler<DatabaseDamageEventArgs> dbDamaged = null;
            DatabaseDamageEventArgs args = null;

            try
            {
                object damagedError = GetDBDamagedError(ex);
                status = CheckDBDamagedStatus(ex);
                needRaiseDBDamage = NeedRaiseDBDamage(status);
                if (!needRaiseDBDamage)
                {
                    // With no damage, the method returns here; the finally block runs but logs
                    // nothing.
                    return;
                }
                // A local copy of the delegate, so the null check and the invocation act on the
                // same handler list even if subscribers change in between.
                dbDamaged = DatabaseDamaged;

                if (dbDamaged != null)
                {
                    DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                    builder.ConnectionString = constr;
                    const string key = "Data Source";

                    // A connection string without a Data Source, or with a null one, raises no
                    // event; the exception is only logged.
                    if (builder.ContainsKey(key) && builder[key] != null)
                    {
                        string dataSource = (string)builder[key];
                        args = new DatabaseDamageEventArgs(dataSource, status, damagedError);
                        // The sender is a fresh object, not a connection. An exception thrown by a
                        // handler leaves this method after the finally block logs, so the caller's
                        // rethrow of the original exception is not reached.
                        dbDamaged(new object(), args);
                    }
                }
            }
            finally
            {
                // Both logs are written only for damage, and they record the status, the handler
                // and the args, which are null if no event was raised.
                if (needRaiseDBDamage)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    GenericLogger<TraceLogger>.RecordInfo("DBOptService.ProcessDamagedException:finished, ex is {0}, constr is {1}, status is {2}, needRaiseDBDamage is {3}, handler is {4}, args is {5}.",
                        ex, constr, status, needRaiseDBDamage, dbDamaged, args);
                }
            }
            return;

        }

        #endregion
    }
}

/*
 * Restores the four application SQLite databases from a backup folder into the user data
 * directory. Before a restore, the current files can be copied to a temporary backup, and
 * `RollbackFromTempBackup` can later copy them back. `DoRecover` first calls `CheckMatchedDBs`,
 * which splits the databases into those whose tables have the same column counts and those that
 * differ. Matched databases are restored by copying the file, while the others are merged table by
 * table in pages. `MatchedDBs` is shared between these steps under `DBListLock`, and the record
 * counters let callers show progress while `RecoverDB` runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Diagnostics;
using System.ComponentModel;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.XpertOperation;
using Quavito.Hematology.Applications;

namespace DiagToolKit
{
    class RecoverManager
    {
        /// <summary>
        /// Every connection string in this class, for both current and backup files, is built with
        /// this cipher.
        /// </summary>
        private static string Password = CoreDomainsManager.DataBaseCipher;

        /// <summary>
        /// Name of the table that `SumDBRecords` and `RecoverDB` skip, and that
        /// `RecoverDBByCopyFile` restores from the temporary backup.
        /// </summary>
        private static string tableVersionName = "Version";
        private static string tableLicenseName = "Licence";

        // DB with same structure can be recovered by copying files rather than merging for efficiency
        public List<string> MatchedDBs = new List<string>();
        /// <summary>
        /// Static, so every instance shares one lock; it guards reads and writes of `MatchedDBs`.
        /// </summary>
        private static object DBListLock = new object();

        /// <summary>
        /// Folder of the last successful `DoTempBackup`. `RecoverDBByCopyFile` and
        /// `RollbackFromTempBackup` read from it, so `DoTempBackup` must succeed before either is
        /// used.
        /// </summary>
        private string bkPath = string.Empty;

        /// <summary>
        /// Total rows to merge, as set by `SumAllDBRecords`. With the default argument, databases
        /// restored by file copy are excluded.
        /// </summary>
        public long DBRecordSum { get; set; }
        /// <summary>
        /// Starts equal to `DBRecordSum` and is lowered by `RecoverDB` after each page, so
        /// `DBRecordSum` minus this value gives merge progress.
        /// </summary>
        public long DBRecordRemain { get; set; }

        /// <summary>
        /// Page size for `RecoverDB`. For example, 25000 rows are read as pages of 10000, 10000 and
        /// 5000.
        /// </summary>
        private int DB_SINGLE_SELECT_LIMIT = 10000;


        /// <summary>
        /// The fixed set of database file names that every check, count and restore loop walks, in
        /// this order.
        /// </summary>
        private List<string> listDBName = null;

        public RecoverManager()
        {
            listDBName = new List<string>() { "Xpert.db"
                                            , "XpertBasic.db"
                                            , "XpertConsistency.db"
                                            , "XpertQC.db"};

            // Selects the SQLite provider for the `DataAccess` helpers used by all later queries
            // and parameters.
            DataAccess.InitProvider("System.Data.SQLite");
            DBRecordSum = 0;
        }

        /// <summary>
        /// Wraps a table name in double quotes and doubles any quote inside it, so `my"t` becomes
        /// `"my""t"`; null becomes `""`. Table names read from `sqlite_master` go through this
        /// before being put into SQL text.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Copies the current databases under the user backup root. The path is kept only on
        /// success, so a failed attempt leaves the earlier `bkPath` in place.
        /// </summary>
        public bool DoTempBackup()
        {
            TemporaryBackup tmpBackup = new TemporaryBackup();
            bool isSucceed = tmpBackup.MakeTempBackup(ServerAppEnvironment.UserBackupRootDir);
            if (isSucceed)
            {
                bkPath = tmpBackup.backupPath;
            }
            return isSucceed;
        }

        /// <summary>
        /// Overwrites all four current database files with the copies in `bkPath`. Copy errors are
        /// logged and not rethrown, so a partial rollback ends silently.
        /// </summary>
        public void RollbackFromTempBackup()
        {
            if (bkPath != null)
            {
                string orgAppDBPath = Path.Combine(bkPath, "Xpert.db");
                string orgBasicDBPath = Path.Combine(bkPath, "XpertBasic.db");
                string orgQCDBPath = Path.Combine(bkPath, "XpertQC.db");
                string orgConsistencyDBPath = Path.Combine(bkPath, "XpertConsistency.db");

                string curAppDBPath = Path.Combine(ServerAppEnvironment.UserDataRootDir, "Xpert.db");
                string curBasicDBPath = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertBasic.db");
                string curQCDBPath = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertQC.db");
                string curConsistencyDBPath = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertConsistency.db");
                try
                {
                    File.Copy(orgAppDBPath, curAppDBPath, true);
                    File.Copy(orgBasicDBPath, curBasicDBPath, true);
                    File.Copy(orgQCDBPath, curQCDBPath, true);
                    File.Copy(orgConsistencyDBPath, curConsistencyDBPath, true);

                }
                catch (IOException e) { GenericLogger<ExceptionLogger>.RecordInfo(e); }
                catch (ArgumentException e) { GenericLogger<ExceptionLogger>.RecordInfo(e); }
                catch (UnauthorizedAccessException e) { GenericLogger<ExceptionLogger>.RecordInfo(e); }
                catch (NotSupportedException e) { GenericLogger<ExceptionLogger>.RecordInfo(e); }
            }
        }

        /// <summary>
        /// Runs `net start` through a hidden `cmd` window. The result only says whether `cmd` could
        /// be launched, not whether the service actually started.
        /// </summary>
        public bool StartService()
        {

            ProcessStartInfo start = new ProcessStartInfo("C:/windows/system32/cmd.exe"); //parameters like directory etc
            start.Arguments = "/c net start vetXpertWinService";
            start.WindowStyle = ProcessWindowStyle.Hidden;
            Process p = null;
            try { p = Process.Start(start); }
            catch (Win32Exception e) { GenericLogger<ExceptionLogger>.RecordInfo(e); }
            return p == null ? false : true;
        }

        /// <summary>
        /// Runs `net stop` without waiting for `cmd` to finish. It then waits up to 3 seconds on
        /// each process named like the service that exists at that moment. It returns true in every
        /// case.
        /// </summary>
        public bool StopService()
        {
            ProcessStartInfo start = new ProcessStartInfo("C:/windows/system32/cmd.exe"); //parameters like directory etc
            start.Arguments = "/c net stop vetXpertWinService";
            start.WindowStyle = ProcessWindowStyle.Hidden;
            try { Process.Start(start); }
            catch (Win32Exception e) { GenericLogger<ExceptionLogger>.RecordInfo(e); }

            Process[] processes = Process.GetProcessesByName("vetXpertWinService");
            if (processes != null && processes.Length > 0)
            {
                foreach (Process p in processes)
                {
                    p.WaitForExit(3000);
                }
            }
            return true;
        }

        /// <summary>
        /// For each database, compares the newest `DataBaseVersion` (by `ModifyDate`) in the
        /// current file with the one in the backup. It returns false as soon as the backup is
        /// newer: for example, current 5 and backup 6 gives false, while 6 against 5 moves on. Any
        /// exception also gives false.
        /// </summary>
        public bool IsVersionValid(string path)
        {
            GenericLogger<TraceLogger>.RecordInfo("################## recover step compare version ##################");
            //sql for check version
            string sqlStr = "select * from Version order by ModifyDate Desc";
            try
            {
                string dbConnStr;
                DataTable currentVersions, backupVersions;
                foreach (string dbName in listDBName)
                {
                    dbConnStr = DataAccess.CreateConnStr(Path.Combine(ServerAppEnvironment.UserDataRootDir, dbName),
                                                       Password);
                    //select database version from current database                           
                    currentVersions = DBOptService.SingleFind(dbConnStr, sqlStr);

                    dbConnStr = DataAccess.CreateConnStr(Path.Combine(path, dbName),
                                                         Password);
                    //select database version from Backup database                           
                    backupVersions = DBOptService.SingleFind(dbConnStr, sqlStr);

                    int dbOrgVersion = (Int32)currentVersions.Rows[0]["DataBaseVersion"];
                    int dbBkupVersion = (Int32)backupVersions.Rows[0]["DataBaseVersion"];

                    if ((currentVersions == null || currentVersions.Rows.Count <= 0) || (dbOrgVersion < dbBkupVersion))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch(Exception e){
                GenericLogger<TraceLogger>.RecordInfo("################## recover error ################## err:{0}", e.ToString());
                GenericLogger<ExceptionLogger>.RecordInfo(e); 
            }
            return false;
        }

        public bool CheckMatchedDBs(string path)
        {
            GenericLogger<TraceLogger>.RecordInfo("################## recover step compare db fields ##################");
            //sql for check version
            string sqlStr = "select * from Version order by ModifyDate Desc";

            string tableName = string.Empty;
            bool matched;
            DataTable backupColumns;
            DataTable currentColumns;
            DataTable dtTableNames;

            Dictionary<string, int> dictTable = new Dictionary<string, int>();

            // The lock is held for the whole scan, so `GetRemainSizeToCopy`, `SumAllDBRecords` and
            // `DoRecover` see either the old list or the finished one.
            lock (DBListLock)
            {
                //MatchedDBs list must be cleared here
                MatchedDBs.Clear();

                try
                {
                    string oriDBConn;
                    string bkDBConn;

                    foreach (string DBFile in listDBName)
                    {
                        oriDBConn = DataAccess.CreateConnStr(Path.Combine(ServerAppEnvironment.UserDataRootDir, DBFile),
                                                           Password);

                        // The two `Version` queries have their results thrown away; an exception
                        // from either file still sends control to the catch and returns false.
                        DBOptService.SingleFind(oriDBConn, sqlStr);

                        bkDBConn = DataAccess.CreateConnStr(Path.Combine(path, DBFile), Password);

                        DBOptService.SingleFind(bkDBConn, sqlStr);
                        // Table names come from the backup, so tables that exist only in the
                        // current file do not affect the match.
                        dtTableNames = DBOptService.SingleFind(bkDBConn, "select name from sqlite_master where type='table' order by name");

                        matched = true;
                        // A database with no tables in the backup stays matched, since `matched`
                        // is only cleared inside the loop.
                        dictTable = new Dictionary<string, int>();
                        if (dtTableNames != null && dtTableNames.Rows.Count > 0)
                        {
                            string query;
                            foreach (DataRow dr in dtTableNames.Rows)
                            {
                                tableName = dr[0].ToString();
                                query = string.Format("Pragma Table_Info({0})", QuoteIdentifier(tableName));
                                backupColumns = DBOptService.SingleFind(bkDBConn, query);
                                currentColumns = DBOptService.SingleFind(oriDBConn, query);

                                //check column amout
                                if (currentColumns.Rows.Count != backupColumns.Rows.Count)
                                {
                                    matched = false;
                                    break;
                                }
                            }
                        }

                        if (matched)
                        {
                            MatchedDBs.Add(DBFile);
                            // `File.Create` on the existing current file truncates it to zero
                            // bytes. `GetRemainSizeToCopy` then measures the whole backup file,
                            // and `RecoverDBByCopyFile` overwrites the empty file.
                            File.Create(Path.Combine(ServerAppEnvironment.UserDataRootDir, DBFile)).Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    // On any error no database counts as matched, so a caller that goes on would
                    // merge every database.
                    MatchedDBs.Clear();

                    GenericLogger<TraceLogger>.RecordInfo("################## recover error ################## err:{0}", e.ToString());
                    GenericLogger<ExceptionLogger>.RecordInfo(e);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sums, over matched databases, the backup size minus the current size and returns whole
        /// MiB using integer division. For example, a 50 MiB backup against a truncated current
        /// file gives 50. A larger current file lowers the total and can make it negative.
        /// </summary>
        public int GetRemainSizeToCopy(string path)
        {
            long total = 0;
            lock (DBListLock)
            {
                foreach (string DBFile in MatchedDBs)
                {
                    total += new FileInfo(Path.Combine(path, DBFile)).Length - new FileInfo(Path.Combine(ServerAppEnvironment.UserDataRootDir, DBFile)).Length;
                }
            }
            return (int)(total / 1024 / 1024);
        }

        /// <summary>
        /// Adds up the row counts of each database, skipping matched ones when `ignoreMatchedDB` is
        /// true. The lock is held only for the membership check, not while counting.
        /// </summary>
        public bool SumAllDBRecords(string path, bool ignoreMatchedDB = true)
        {
            long total = 0;
            foreach (string dbName in listDBName)
            {
                lock (DBListLock)
                {
                    if (ignoreMatchedDB == true && MatchedDBs.Contains(dbName))
                        continue;
                }

                long sum = SumDBRecords(path, dbName);
                // A `-1` from `SumDBRecords` means counting failed; both counters are zeroed so
                // progress shows nothing, and the whole sum fails.
                if(sum < 0)
                {
                    DBRecordSum = DBRecordRemain = 0;
                    return false;
                }

                total += sum;
            }

            DBRecordSum = DBRecordRemain = total;
            return true;
        }

        /// <summary>
        /// Returns the total `count(*)` over every table in the given file except the version
        /// table, or `-1` if any query throws.
        /// </summary>
        public long SumDBRecords(string path, string dbName)
        {
            string dbConn = DataAccess.CreateConnStr(Path.Combine(path, dbName), Password);
            string tableName = string.Empty;
            long amount = 0;
            try
            {
                DataTable dtTableNames = DBOptService.SingleFind(dbConn,
                                                                 "select name from sqlite_master where type='table' order by name");

                Dictionary<string, int> dictTable = new Dictionary<string, int>();
                if (dtTableNames != null && dtTableNames.Rows.Count > 0)
                {
                    int recs;
                    string query;
                    DataTable dt;
                    foreach (DataRow dr in dtTableNames.Rows)
                    {
                        tableName = dr[0].ToString();
                        // Version rows are never merged, so they are left out of the total that
                        // `RecoverDB` counts down from.
                        if (tableName == tableVersionName) continue;

                        recs = 0;

                        //read one table at one time to save memory
                        query = string.Format("select count(*) from {0}", QuoteIdentifier(tableName));
                        dt = DBOptService.SingleFind(dbConn, query);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // The count is read through its string form and converted to `int`
                            // before being added to the `long` total.
                            recs = Convert.ToInt32(dt.Rows[0][0].ToString());
                        }
                        dictTable.Add(tableName, recs);
                        amount += recs;
                    }
                    GenericLogger<TraceLogger>.RecordInfo("################## need recover records sum:{0} ##################", amount);
                }
            }
            catch (Exception e)
            {
                GenericLogger<TraceLogger>.RecordInfo("################## sum db {0} error ################## err:{1}", dbName, e.ToString());
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                amount = -1;
            }

            return amount;
        }

        /// <summary>
        /// Order matters: `CheckMatchedDBs` must fill `MatchedDBs` (and truncate matched files)
        /// before `SumAllDBRecords` can leave those databases out. The loop stops at the first
        /// failure. Databases already restored stay restored; `RollbackFromTempBackup` copies all
        /// four back.
        /// </summary>
        public bool DoRecover(string path)
        {
            GenericLogger<TraceLogger>.RecordInfo("################## enter recover ##################");

            if (CheckMatchedDBs(path) == false) return false;

            if (SumAllDBRecords(path) == false) return false;

            bool isMatched;
            foreach (string dbName in listDBName)
            {
                lock (DBListLock)
                {
                    // Only the membership test is locked; the restore itself runs outside the
                    // lock.
                    isMatched = MatchedDBs.Contains(dbName);
                }

                if (isMatched)
                {
                    // Matched databases are copied whole, and their rows do not change
                    // `DBRecordRemain`.
                    if (!RecoverDBByCopyFile(path, dbName)) return false;
                    
                }
                else
                {
                    if (!RecoverDB(path, dbName)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the backup file over the current one. It then replaces the copied version table
        /// with the rows from the temporary backup in `bkPath`, so the version rows describe the
        /// installation from before the restore.
        /// </summary>
        public bool RecoverDBByCopyFile(string path, string dbName)
        {
            GenericLogger<TraceLogger>.RecordInfo("################## recover {0} ##################", dbName);

            // Maps .NET column types to `DbType` for insert parameters. A column of any other type
            // makes the lookup throw, and the general catch handles it.
            Dictionary<Type, DbType> dicTypeConvert = new Dictionary<Type, DbType>();
            dicTypeConvert[typeof(string)] = DbType.String;
            dicTypeConvert[typeof(int)] = DbType.Int32;
            dicTypeConvert[typeof(DateTime)] = DbType.DateTime;
            dicTypeConvert[typeof(bool)] = DbType.Boolean;
            dicTypeConvert[typeof(double)] = DbType.Double;
            dicTypeConvert[typeof(long)] = DbType.Int64;
            dicTypeConvert[typeof(byte[])] = DbType.Binary;

            //----------------------initialize---------------------
            DBOptHandle dbHandle = null;
            string srcDBConnStr;
            string dbConnStr;
            string tableName = string.Empty;
            DataTable dtTableNames = null;
            try
            {
                string srcDBPath = Path.Combine(path, dbName);
                string orgDBPath = Path.Combine(ServerAppEnvironment.UserDataRootDir, dbName);
                File.Copy(srcDBPath, orgDBPath, true);

                // The source here is the temporary backup in `bkPath`, not `path`; `path` was only
                // used for the file copy above.
                srcDBConnStr = DataAccess.CreateConnStr(Path.Combine(bkPath, dbName), Password);
                dbConnStr = DataAccess.CreateConnStr(Path.Combine(ServerAppEnvironment.UserDataRootDir, dbName), Password);

                dbHandle = DBOptService.BeginOperating(DBOptType.OnlyWrite, dbConnStr);

                // Table names come from the temporary backup, and only names in `ignoreTableNames`
                // are processed. Every other table keeps the contents copied from `path`.
                dtTableNames = DBOptService.SingleFind(srcDBConnStr, "select name from sqlite_master where type='table' order by name");
                List<string> ignoreTableNames = new List<string>();
                //the version tables can't be merged
                ignoreTableNames.Add(tableVersionName);

                if (dtTableNames != null && dtTableNames.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtTableNames.Rows)
                    {
                        tableName = dr[0].ToString();

                        // restore the version table from the temporary backup
                        if (ignoreTableNames.Contains(tableName))
                        {
                            // Empties the version table in the newly copied file before the
                            // temporary backup's rows are inserted.
                            DBOptService.Delete(dbHandle, new QuerySentence(), tableName);
                            string query = string.Format("select * from {0}", QuoteIdentifier(tableName));
                            DataTable dt = DBOptService.SingleFind(srcDBConnStr, query);
                            Dictionary<string, DbParameter> dicParameter = new Dictionary<string, DbParameter>();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dataRow in dt.Rows)
                                {
                                    dicParameter.Clear();
                                    foreach (DataColumn dataColumn in dt.Columns)
                                    {
                                        // Each parameter is named `@` plus the column name and
                                        // keyed by column name, so the insert depends on the
                                        // columns read from the source table.
                                        dicParameter.Add(dataColumn.ColumnName,
                                                         DataAccess.CreateParameter("@" + dataColumn.ColumnName, dicTypeConvert[dataColumn.DataType], dataRow[dataColumn]));
                                    }
                                    DBOptService.Insert(dbHandle, dicParameter, tableName);
                                    dicParameter.Clear();
                                }
                            }
                        }
                    }
                }

                // On the normal path the write operation is finished and the handle closed. The
                // four specific catch clauses below only log and return false. Only the general
                // catch calls `ProcessException` and closes the handle.
                DBOptService.FinishOperated(dbHandle);
                DBOptService.CloseHandleConnection(dbHandle);
            }
            catch (IOException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (ArgumentException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (Exception e)
            {
                GenericLogger<TraceLogger>.RecordInfo("################## recover error ################## err:{0}", e.ToString());
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                DBOptService.ProcessException(dbHandle);
                if (dbHandle != null)
                    DBOptService.CloseHandleConnection(dbHandle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Merges one database row by row: for each table in the current file that also exists in
        /// the backup, it deletes all current rows and inserts the backup's rows in pages. Backup
        /// tables absent from the current file are not created.
        /// </summary>
        public bool RecoverDB(string path, string dbName)
        {
            GenericLogger<TraceLogger>.RecordInfo("################## recover {0} ##################", dbName);

            // `srcDBConnStr` points at the backup being restored and is only read; `dbConnStr`
            // points at the live file and is written through `dbHandle`.
            string srcDBConnStr = DataAccess.CreateConnStr(Path.Combine(path, dbName), Password);
            string dbConnStr = DataAccess.CreateConnStr(Path.Combine(ServerAppEnvironment.UserDataRootDir, dbName), Password);
            string query = string.Empty;
            DataTable dt = null;

            bool loadResult = true;

            //the base typeconverter table from .NET type to dbType
            Dictionary<Type, DbType> dicTypeConvert = new Dictionary<Type, DbType>();
            dicTypeConvert[typeof(string)] = DbType.String;
            dicTypeConvert[typeof(int)] = DbType.Int32;
            dicTypeConvert[typeof(DateTime)] = DbType.DateTime;
            dicTypeConvert[typeof(bool)] = DbType.Boolean;
            dicTypeConvert[typeof(double)] = DbType.Double;
            dicTypeConvert[typeof(long)] = DbType.Int64;
            dicTypeConvert[typeof(byte[])] = DbType.Binary;

            //----------------------initialize---------------------
            DBOptHandle dbHandle = null;
            string tableName = string.Empty;
            DataTable dtTableNames = null;
            try
            {
                GenericLogger<TraceLogger>.RecordInfo("################## begin operate db ##################");
                //open connection
                dbHandle = DBOptService.BeginOperating(DBOptType.OnlyWrite, dbConnStr);

                //get all tablenames
                dtTableNames = DBOptService.SingleFind(dbConnStr, "select name from sqlite_master where type='table' order by name");
                // Backup table names are gathered into a set so the loop over current tables can
                // skip tables the backup lacks.
                DataTable dtSrcTableNames = DBOptService.SingleFind(srcDBConnStr, "select name from sqlite_master where type='table'");
                HashSet<string> srcTableNames = new HashSet<string>();
                if (dtSrcTableNames != null)
                {
                    foreach (DataRow srcRow in dtSrcTableNames.Rows)
                        srcTableNames.Add(srcRow[0].ToString());
                }
                GenericLogger<TraceLogger>.RecordInfo("################## select all tablename ##################");
                if (dtTableNames != null && dtTableNames.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtTableNames.Rows)
                    {
                        tableName = dr[0].ToString();
                        // The version table keeps the current rows, matching its exclusion from
                        // the record counts.
                        if (tableName == tableVersionName) continue;
                        // A table the backup does not have is left as it is.
                        if (!srcTableNames.Contains(tableName)) continue;
                        //query
                        int dataTotal = 0;
                        //read one table at one time to save memory
                        query = string.Format("select count(*) from {0}", QuoteIdentifier(tableName));
                        dt = DBOptService.SingleFind(srcDBConnStr, query);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // The backup's row count sets how many pages are read. Rows in the
                            // current table do not matter, because the delete below removes them
                            // all.
                            dataTotal = Convert.ToInt32(dt.Rows[0][0].ToString());
                        }
                        GenericLogger<TraceLogger>.RecordInfo("################## recover table {0} ################## ", tableName);

                        //clear all records from table
                        DBOptService.Delete(dbHandle, new QuerySentence(), tableName);
                        // `startIndex` is the offset and `take` the page size for SQLite's `LIMIT
                        // offset, count`.
                        int startIndex = 0;
                        int take = DB_SINGLE_SELECT_LIMIT;

                        while (dataTotal > 0)
                        {
                        	
                            // Shrinks the last page to what is left. For example, with 25000 rows
                            // the pages are 10000, 10000 and then 5000, after which `dataTotal`
                            // reaches 0.
                            if (take > dataTotal)
                            {
                                take = dataTotal;
                            }
                            query = string.Format("select * from {0} limit {1}, {2}", QuoteIdentifier(tableName), startIndex, take);

                            //select single table
                            dt = DBOptService.SingleFind(srcDBConnStr, query);

                            // The offset and the remaining count both move by the rows actually
                            // returned, not by `take`.
                            startIndex += dt.Rows.Count;
                            dataTotal -= dt.Rows.Count;

                            Dictionary<string, DbParameter> dicParameter = new Dictionary<string, DbParameter>();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dataRow in dt.Rows)
                                {
                                    dicParameter.Clear();
                                    foreach (DataColumn dataColumn in dt.Columns)
                                    {
                                        dicParameter.Add(dataColumn.ColumnName,
                                                         DataAccess.CreateParameter("@" + dataColumn.ColumnName, dicTypeConvert[dataColumn.DataType], dataRow[dataColumn]));
                                    }

                                    //insert rows to single table
                                    DBOptService.Insert(dbHandle, dicParameter, tableName);
                                    dicParameter.Clear();
                                }
                            }

                            // Progress goes down by `take`, the requested page size.
                            DBRecordRemain -= take;
                            if (dataTotal > 0)
                            {
                                // Between pages the current write operation is finished and a new
                                // one opened on the same file, so each page is closed off before
                                // the next is read.
                                DBOptService.FinishOperated(dbHandle);
                                dbHandle = DBOptService.BeginOperating(DBOptType.OnlyWrite, dbConnStr);
                            }
                        }
                    }
                }
                //finish connection
                DBOptService.FinishOperated(dbHandle);
            }
            catch (Exception e)
            {
                GenericLogger<TraceLogger>.RecordInfo("################## recover error ################## err:{0}", e.ToString());
                loadResult = false;
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                DBOptService.ProcessException(dbHandle);

                if (dbHandle != null)
                    DBOptService.CloseHandleConnection(dbHandle);
                return false;
            }

            // After the last `FinishOperated` the handle is closed; the catch path has already
            // closed it before returning.
            if (dbHandle != null)
                DBOptService.CloseHandleConnection(dbHandle);
            return loadResult;
        }
    }
}

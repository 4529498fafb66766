/*
 * Schedules a periodic database backup check and runs the backup on a BackgroundWorker, so the
 * timer thread is not held by file copying. Init starts a threading timer. On each tick its
 * callback, TryAutoBackupDataBase, re-reads the user backup settings. It starts the worker only
 * when the current hour and minute equal the configured run time and the days since the install
 * date are a positive multiple of the configured span. The worker's DoWork handler delegates to
 * AutoBackup, which copies the database files into a new serial-numbered folder and prunes old
 * ones. BackUpDbFileThreadEntry and ClearSuperfluousFile form a separate routine that writes dated
 * .bak files and keeps at most MaxBackCount of each kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;
using System.Threading;

namespace Quavito.Hematology.Applications
{
    public class AutoBackUpApp
    {
        /// <summary>
        /// Upper limit on dated .bak files kept per pattern by ClearSuperfluousFile.
        /// </summary>
        const int MaxBackCount = 3;
        Timer backUpTimer;
        BackgroundWorker bgwork;
        /// <summary>
        /// Eager static initialization creates the single instance and its worker before Instance
        /// is first read.
        /// </summary>
        private static AutoBackUpApp instance = new AutoBackUpApp();
        private AutoBackUpApp()
        {
            bgwork = new BackgroundWorker();
            // Each RunWorkerAsync call runs BackUpDbThreadEntry on a thread-pool thread.
            bgwork.DoWork += new DoWorkEventHandler(BackUpDbThreadEntry);
        }
        public static AutoBackUpApp Instance
        {
            get { return instance; }
        }
        public void Init()
        {
            // The first tick comes after 300000 ms (five minutes), then one every 60000 ms. The
            // one-minute period is what lets the hour-and-minute equality test in the callback
            // match about once at the configured time.
            backUpTimer = new Timer(TryAutoBackupDataBase, null, 300000, 60000);
        }
        public void Uninit()
        {
            // The null check lets Uninit be called before Init or more than once.
            if (backUpTimer != null)
            {
                backUpTimer.Dispose();
                backUpTimer = null;
            }
        }
        /// <summary>
        /// Timer callback, run on a thread-pool thread at every tick.
        /// </summary>
        private void TryAutoBackupDataBase(object state)
        {
            // 强制移除配置文件，强制重新读配置文件
            ConfigKeeper.CleanMemoryCache(ConfigType.UserSetConfig);
            AutoBackupCfgEx cfg = new AutoBackupCfgEx();
            // 注意如果配置文件不存在，初始化后也会创建
            cfg.UpdateConfig(true);
            GenericLogger<TraceLogger>.RecordInfo("*********** check auto backup *********** hour:{0}, minute:{1}", cfg.RunTime.Hour, cfg.RunTime.Minute);
            DateTime dtnow = DateTimeHelper.Now;
            // Only the hour and minute of RunTime are compared, so its date part has no effect;
            // for example RunTime 01:05 matches a tick at 01:05:xx on any day.
            if (cfg.Enable && cfg.RunTime.Hour == dtnow.Hour && cfg.RunTime.Minute == dtnow.Minute)
            {
                // Whole days between the install date and today, both truncated to midnight.
                TimeSpan ts = dtnow.Date - cfg.InstallDate.Date;
                GenericLogger<TraceLogger>.RecordInfo("*********** check auto backup *********** curDay:{0}, durDay:{1}", ts.Days, ts.Days % cfg.SpanDay);
                // Example with install on day 0 and SpanDay 3: ts.Days 3, 6 and 9 pass. Day 0
                // itself is excluded by the greater-than-zero test, and days 1, 2 and 4 fail the
                // modulo.
                if (ts.Days > 0 && ts.Days % cfg.SpanDay == 0)
                {
                    // The busy check keeps a long backup from being started again, since
                    // RunWorkerAsync on a running BackgroundWorker throws
                    // InvalidOperationException.
                    if (!bgwork.IsBusy)
                    {
                        bgwork.RunWorkerAsync();
                    }
                }
            }
        }
        /// <summary>
        /// Writes one dated .bak per database in three stages. It copies each empty template over
        /// the target name, streams the live database into it with SqliteOnlineBackup, then trims
        /// older .bak files.
        /// </summary>
        private void BackUpDbFileThreadEntry(object sender, DoWorkEventArgs e)
        {
            // 复制空位模板文件
            string empty_file = Path.Combine(ServerAppEnvironment.UserBackupRootDir, "XpertEmpty.db");
            string basic_empty_file = Path.Combine(ServerAppEnvironment.UserBackupRootDir, "XpertBasicEmpty.db");
            string qc_empty_file = Path.Combine(ServerAppEnvironment.UserBackupRootDir, "XpertQCEmpty.db");
            string consistency_empty_file = Path.Combine(ServerAppEnvironment.UserBackupRootDir, "XpertConsistencyEmpty.db");
            DateTime dtNow = DateTimeHelper.Now;
            // D4 and D2 padding give fixed-width year-month-day names, so the ????-??-?? cleanup
            // patterns match them; a second run on the same day reuses the same names.
            string back_file = Path.Combine(ServerAppEnvironment.UserBackupRootDir,
                                    string.Format("Xpert{0:D4}-{1:D2}-{2:D2}.bak", dtNow.Year, dtNow.Month, dtNow.Day));
            string basic_back_file = Path.Combine(ServerAppEnvironment.UserBackupRootDir,
                                    string.Format("XpertBasic{0:D4}-{1:D2}-{2:D2}.bak", dtNow.Year, dtNow.Month, dtNow.Day));
            string qc_back_file = Path.Combine(ServerAppEnvironment.UserBackupRootDir,
                                    string.Format("XpertQC{0:D4}-{1:D2}-{2:D2}.bak", dtNow.Year, dtNow.Month, dtNow.Day));
            string consistency_back_file = Path.Combine(ServerAppEnvironment.UserBackupRootDir,
                                   string.Format("XpertConsistency{0:D4}-{1:D2}-{2:D2}.bak", dtNow.Year, dtNow.Month, dtNow.Day));
            string file = Path.Combine(ServerAppEnvironment.UserDataRootDir, "Xpert.db");
            string Key = "<DB_ENCRYPTION_KEY>";
            string ConnStr = DataAccess.CreateConnStr(file, Key);
            string BackConnStr = DataAccess.CreateConnStr(back_file, Key);
            string basic_file = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertBasic.db");
            string basic_ConnStr = DataAccess.CreateConnStr(basic_file, Key);
            string basic_BackConnStr = DataAccess.CreateConnStr(basic_back_file, Key);
            string qc_file = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertQC.db");
            string qc_ConnStr = DataAccess.CreateConnStr(qc_file, Key);
            string qc_BackConnStr = DataAccess.CreateConnStr(qc_back_file, Key);
            string consistency_file = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertConsistency.db");
            string consistency_ConnStr = DataAccess.CreateConnStr(consistency_file, Key);
            string consistency_BackConnStr = DataAccess.CreateConnStr(consistency_back_file, Key);
            try
            {
                // Overwrite is true, so a same-day .bak is replaced by a fresh template copy. Any
                // copy failure logs and returns before the backup step starts.
                File.Copy(empty_file, back_file, true);
                File.Copy(basic_empty_file, basic_back_file, true);
                File.Copy(qc_empty_file, qc_back_file, true);
                File.Copy(consistency_empty_file, consistency_back_file, true);
            }
            catch (IOException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return;
            }
            catch (ArgumentException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return;
            }
            catch (UnauthorizedAccessException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return;
            }
            catch (NotSupportedException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                return;
            }
            // The four databases are backed up in turn; an exception stops the remaining ones.
            try
            {
                SqliteOptService.SqliteOnlineBackup(ConnStr, BackConnStr, "main", "main", 50, null,250);
                GenericLogger<TraceLogger>.RecordInfo("BackUpDbThreadEntry Time = {0}, backfile = {1}", dtNow, back_file);
                SqliteOptService.SqliteOnlineBackup(basic_ConnStr, basic_BackConnStr, "main", "main", 50, null, 250);
                GenericLogger<TraceLogger>.RecordInfo("BackUpDbThreadEntry Time = {0}, backfile = {1}", dtNow, basic_back_file);
                SqliteOptService.SqliteOnlineBackup(qc_ConnStr, qc_BackConnStr, "main", "main", 50, null, 250);
                GenericLogger<TraceLogger>.RecordInfo("BackUpDbThreadEntry Time = {0}, backfile = {1}", dtNow, qc_back_file);
                SqliteOptService.SqliteOnlineBackup(consistency_ConnStr, consistency_BackConnStr, "main", "main", 50, null, 250);
                GenericLogger<TraceLogger>.RecordInfo("BackUpDbThreadEntry Time = {0}, backfile = {1}", dtNow, consistency_back_file);
            }
            catch (Exception exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                // Critical exceptions are rethrown. Others are logged and the method returns
                // before cleanup, so older .bak files survive a failed run.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
                else
                {
                    return;
                }
            }
            // 删除多余的备份文件
            try
            {
                string file_pattern = "Xpert????-??-??.bak";
                string basic_file_pattern = "XpertBasic????-??-??.bak";
                string qc_file_pattern = "XpertQC????-??-??.bak";
                string consistency_file_pattern = "XpertConsistency????-??-??.bak";
                // Cleanup is reached only after all four backups completed without an exception.
                ClearSuperfluousFile(back_file, file_pattern);
                ClearSuperfluousFile(back_file, basic_file_pattern);
                ClearSuperfluousFile(back_file, qc_file_pattern);
                ClearSuperfluousFile(back_file, consistency_file_pattern);

            }
            catch (IOException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
            }
            catch (ArgumentException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
            }
            catch (UnauthorizedAccessException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
            }
            catch (NotSupportedException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
            }
        }

        /// <summary>
        /// The bool result of DoBackup is not used here; an exception escaping DoWork is captured
        /// by BackgroundWorker rather than thrown on the timer thread.
        /// </summary>
        private void BackUpDbThreadEntry(object sender, DoWorkEventArgs e)
        {
            AutoBackup autoBackup = new AutoBackup();
            autoBackup.DoBackup(ServerAppEnvironment.UserBackupRootDir);
        }
        /// <summary>
        /// Deletes the oldest files matching pattern, by creation time, until at most MaxBackCount
        /// remain, skipping curfile in the scan.
        /// </summary>
        private void ClearSuperfluousFile(string curfile, string pattern)
        {
            string[] backFiles = Directory.GetFiles(ServerAppEnvironment.UserBackupRootDir, pattern);
            List<string> temp = new List<string>(backFiles);
            while (temp.Count > MaxBackCount)
            {
                int indexof = temp.IndexOf(curfile);
                string delete_file;
                // The starting candidate is a neighbour of curfile in the list. It is the next
                // entry when curfile is first or absent (IndexOf gives -1, so temp[0]), which
                // gives the scan a starting point other than curfile.
                if (indexof <= 0)
                {
                    delete_file = temp[indexof + 1];
                }
                else
                {
                    delete_file = temp[indexof - 1];
                }
                DateTime dt = File.GetCreationTime(delete_file);
                foreach (string file in temp)
                {
                    if (file != curfile)
                    {
                        DateTime tempdt = File.GetCreationTime(file);
                        // With <=, ties on creation time go to the later file in the list.
                        // Example: four files created at minutes 1, 2, 3 and 4, with curfile the
                        // minute-4 one. The minute-1 file is deleted, three remain and the loop
                        // ends.
                        if (tempdt <= dt)
                        {
                            dt = tempdt;
                            delete_file = file;
                        }
                    }
                }
                if (FileSystemOperator.DeleteFile(delete_file))
                {
                    temp.Remove(delete_file);
                }
                else
                {
                    GenericLogger<ExceptionLogger>.RecordInfo("AutoBackUpApp.ClearSuperfluousFile:fail,fileName is :{0}",
                                                              delete_file);
                    // Returning on a failed delete stops the loop, which would otherwise retry
                    // forever because the list no longer shrinks.
                    return;
                }
            }
        }
    }
}

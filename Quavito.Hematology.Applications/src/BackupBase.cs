/*
 * Creates folder backups of the four database files and prunes old backup folders. MakeBackupPath
 * takes the next serial number from the backup settings and creates a folder named from the
 * prefix, the current date and time, and that serial. BackupDB copies the files into it and
 * deletes the folder if copying fails. ClearSuperfluousBackup deletes the folders with the lowest
 * serials. The backupName and backupPath properties carry the folder chosen by MakeBackupPath over
 * to BackupDB.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;

namespace Quavito.Hematology.Applications
{
    public class BackupBase
    {
        public string backupName { get; set; }
        public string backupPath { get; set; }
        public BackupBase()
        {
        }
        /// <summary>
        /// The folder name joins the prefix, an eight-digit year-month-day, a four-digit
        /// hour-minute and the serial with underscores. For example, prefix auto with serial 12
        /// ends in _12 and matches the auto_????????_????_* pattern used for pruning.
        /// </summary>
        public bool MakeBackupPath(string prefix,string pathBackupRoot)
        {
            AutoBackupCfgEx cfg = new AutoBackupCfgEx();
            cfg.UpdateConfig(true);
            int serialNumber;
            // With post-increment, the current Serial names this backup, and the incremented value
            // is already in the config object when UpdateConfig(false) runs below.
            serialNumber = cfg.Serial++;
            DateTime now = DateTimeHelper.Now;
            backupName = string.Format("{0}_{1:D4}{2:D2}{3:D2}_{4:D2}{5:D2}_{6}",prefix,
                                        now.Year, now.Month, now.Day, now.Hour, now.Minute, serialNumber);
            backupPath = Path.Combine(pathBackupRoot, backupName);
            DirectoryInfo di = Directory.CreateDirectory(backupPath);
            cfg.UpdateConfig(false);
            // CreateDirectory does not fail when the folder already exists, so Exists is true for
            // a new or a reused folder.
            return di.Exists;
        }
        public bool BackupDB(string prefix, string pathBackupRoot)
        {
            string sourceDir = Path.Combine(ServerAppEnvironment.UserDataRootDir, "Xpert.db");
            string sourceDir_01 = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertBasic.db");
            string sourceDir_02 = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertQC.db");
            string sourceDir_03 = Path.Combine(ServerAppEnvironment.UserDataRootDir, "XpertConsistency.db");
            bool backUpSucced = false;
            try
            {
                // A false result returns early, but the finally block still runs and removes the
                // folder if it exists.
                if( !MakeBackupPath(prefix,pathBackupRoot) )
                {
                    return false;
                }
                //拷贝数据库文件
                string destDir = Path.Combine(backupPath, "Xpert.db");
                string destDir_01 = Path.Combine(backupPath, "XpertBasic.db");
                string destDir_02 = Path.Combine(backupPath, "XpertQC.db");
                string destDir_03 = Path.Combine(backupPath, "XpertConsistency.db");
                // Overwrite is true. If any copy throws one of the four caught types, the
                // remaining copies are skipped and backUpSucced stays false; other exception types
                // reach the caller after finally runs.
                File.Copy(sourceDir, destDir, true);
                File.Copy(sourceDir_01, destDir_01, true);
                File.Copy(sourceDir_02, destDir_02, true);
                File.Copy(sourceDir_03, destDir_03, true);
                backUpSucced = true;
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
            finally
            {
                //如果因文件操作异常而未能备份则删除已创建的目录；
                if (!backUpSucced && Directory.Exists(backupPath))
                {
                    GenericLogger<TraceLogger>.RecordInfo("backup failed, delete directory");
                    Directory.Delete(backupPath, true);
                    GenericLogger<TraceLogger>.RecordInfo("delete backup directory success");
                }
            }
            return backUpSucced;
        }
        /// <summary>
        /// 删除多余的备份
        /// </summary>
        /// <param name="allowCount">保留最近备份的最大数量</param>
        public void ClearSuperfluousBackup(string patternPrefix, int allowCount)
        {
            // Matches the prefix, an underscore, eight characters, an underscore, four characters,
            // an underscore and any suffix, the shape produced by MakeBackupPath.
            string pattern = patternPrefix + "_????????_????_*";
            string[] bkNames = Directory.GetDirectories(ServerAppEnvironment.UserBackupRootDir, pattern);
            List<string> temp = new List<string>(bkNames);
            while (temp.Count > allowCount)
            {
                string delete_dir = "";
                int minBkSerial = 0;
                foreach (string cur_dir in temp)
                {
                    // The serial is the text after the last underscore; a non-numeric suffix makes
                    // Convert.ToInt32 throw FormatException, which this method does not catch.
                    string curSerial = cur_dir.Substring(cur_dir.LastIndexOf('_') + 1);
                    int curBkSerial = Convert.ToInt32(curSerial);
                    // Example with serials 7, 8, 9 and 10 and allowCount 3: 7 is found as the
                    // smallest and its folder deleted, three remain and the loop ends.
                    if (minBkSerial == 0 || minBkSerial > curBkSerial)
                    {
                        minBkSerial = curBkSerial;
                        delete_dir = cur_dir;
                    }
                }
                // On a failed delete the method logs and returns, since the list would not shrink
                // and the loop would never end.
                if (minBkSerial > 0 && FileSystemOperator.DeleteDir(delete_dir, true))
                {
                    temp.Remove(delete_dir);
                }
                else
                {
                    GenericLogger<ExceptionLogger>.RecordInfo("AutoBackUpApp.ClearSuperfluousBackup:fail,bkName is :{0}",
                                                              delete_dir);
                    return;
                }
            }

        }
    }
}

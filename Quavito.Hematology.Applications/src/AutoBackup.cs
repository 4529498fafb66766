/*
 * Runs a folder backup with the "auto" prefix and, only if it succeeds, prunes so that at most
 * three auto backups remain.
 */
namespace Quavito.Hematology.Applications
{
    class AutoBackup : BackupBase
    {
        private string prefixName = "auto";
        private int maxCount = 3;
        public bool DoBackup(string pathBackupRoot)
        {
            bool backupSucceed = BackupDB(prefixName,pathBackupRoot);
            if (backupSucceed)
            {
                ClearSuperfluousBackup(prefixName, maxCount);
            }
            return backupSucceed;
        }
    }
}

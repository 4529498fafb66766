namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Copy of the databases taken before a repair, so the repair can be rolled back. Only the
    /// newest "temp" folder is kept.
    /// </summary>
    public class TemporaryBackup : BackupBase
    {
        private string prefixName = "temp";
        private int maxCount = 1;

        public bool MakeTempBackup(string pathBackupRoot)
        {
            bool backupSucceed = BackupDB(prefixName, pathBackupRoot);
            if (backupSucceed)
            {
                ClearSuperfluousBackup(prefixName, maxCount);
            }
            return backupSucceed;
        }
    }
}

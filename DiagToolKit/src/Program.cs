using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Quavito.Hematology.Applications;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.XpertOperation;

namespace DiagToolKit
{
    /// <summary>
    /// The tool's database recovery: recovers the server's databases from the backup folder given,
    /// with the progress dialog showing each step and the result in the tool's own texts.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ResManager.SetCurrentUICulture(CultureInfo.CurrentUICulture);
            // The temporary backup numbers its folder from the server's backup settings.
            ConfigKeeper.Initializes(VersionConfig.ProductIdentity, VersionConfig.ConfigVersion);
            ConfigKeeper.UserConfigRootPath = Path.Combine(ServerAppEnvironment.UserDataRootDir, @"UserConfig\Config");
            string path = args[0];
            string result = ResManager.GetString("IDS_DB_RECOVER_FAILED");
            RecoverManager manager = new RecoverManager();
            ProgressForm progress = new ProgressForm();
            progress.DoWork += (sender, e) =>
            {
                progress.InvokeShowTips(ResManager.GetString("IDS_DB_CLOSING_SERVICE"), progress);
                manager.StopService();
                progress.InvokeShowTips(ResManager.GetString("IDS_DB_BACKUP_TEMPORARY"), progress);
                if (!manager.DoTempBackup())
                {
                    result = ResManager.GetString("IDS_DB_BACKUP_TEMPORARY_FAIL");
                }
                // IsVersionValid answers false for any backup it can't read as well: a folder that
                // isn't there goes on to the recovery, which fails on it and rolls back.
                else if (Directory.Exists(path) && !manager.IsVersionValid(path))
                {
                    result = ResManager.GetString("IDS_DB_VERSION_INVALID");
                }
                else
                {
                    progress.InvokeShowTips(ResManager.GetString("IDS_DB_RECOVER"), progress);
                    if (manager.DoRecover(path))
                    {
                        result = string.Format(ResManager.GetString("IDS_DB_RECOVER_SUCCESS"), path);
                    }
                    else
                    {
                        progress.InvokeShowTips(ResManager.GetString("IDS_DB_RECOVER_ROLLBACK"), progress);
                        manager.RollbackFromTempBackup();
                    }
                }
                manager.StartService();
            };
            progress.RunWorkerCompleted += (sender, e) => progress.CloseProgress(progress);
            progress.ShowProgress(ResManager.GetString("IDS_DB_RECOVER"));
            MessageBox.Show(result, ResManager.GetString("IDS_DB_RECOVER"));
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.XpertOperation;

namespace LabXpertManage
{
    public enum DataBaseFixStatus
    {
        Fixing,
        FixedSuccess,
        FixedFail,
    }

    /// <summary>
    /// Replaces the databases the service reports as damaged with their copies in the newest
    /// automatic backup, with the service stopped while the files are copied.
    /// </summary>
    public class DataBaseFixService
    {
        private const string WINSERVICENAME = "vetXpertWinService";
        private static DataBaseFixService instance = new DataBaseFixService();
        private readonly object fixLock = new object();

        private DataBaseFixService()
        {
        }

        public static DataBaseFixService Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Fixing when a repair is already running. Failures of the service control or the copy
        /// throw to the caller.
        /// </summary>
        public DataBaseFixStatus FixDataBase()
        {
            if (!Monitor.TryEnter(fixLock))
            {
                return DataBaseFixStatus.Fixing;
            }
            try
            {
                string[] damagedDataBases = ApplicationServiceOP.GetAutoFixDamagedDataBases();
                // Backup folders are named auto_yyyyMMdd_HHmm_serial; the highest serial is the
                // newest.
                string backupDir = Directory.GetDirectories(ServerAppEnvironment.UserBackupRootDir, "auto_????????_????_*")
                    .OrderByDescending(dir => Convert.ToInt32(dir.Substring(dir.LastIndexOf('_') + 1)))
                    .FirstOrDefault();
                if (damagedDataBases == null || backupDir == null)
                {
                    return DataBaseFixStatus.FixedFail;
                }

                using (ServiceController service = new ServiceController(WINSERVICENAME))
                {
                    if (service.CanStop)
                    {
                        service.Stop();
                    }
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
                    foreach (string dataBase in damagedDataBases)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("DataBaseFixService.FixDataBase: restore {0} from {1}.", dataBase, backupDir);
                        File.Copy(Path.Combine(backupDir, dataBase), Path.Combine(ServerAppEnvironment.UserDataRootDir, dataBase), true);
                    }
                    service.Start();
                }
                return DataBaseFixStatus.FixedSuccess;
            }
            finally
            {
                Monitor.Exit(fixLock);
            }
        }
    }
}

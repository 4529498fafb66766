/*
 * Brings the hematology server up and down in one fixed order, either from a console or under the
 * Windows service manager. In both modes the same Start and Stop pair runs, and Stop undoes
 * Start's layers in reverse. First the trace, exception and config logs and the crash handler are
 * set up, then configuration, then the databases and repositories, then the core domains and
 * applications, and last the service hosts. Each stage change is pushed to ServiceObservation so
 * the tray can follow it.
 */
using System;
using System.Data.Common;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using Quavito.Hematology.Applications;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.ServiceObservation;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.XpertOperation;
using Observation = Quavito.Hematology.ServiceObservation.ServiceObservation;

namespace Quavito.Hematology.Server
{
    /// <summary>
    /// The server's start: logs and configuration under the data folder, the databases and their
    /// repositories, the core domains and the applications, then the WCF services until Ctrl+C,
    /// or, started by Windows' service manager, as the service the manager tray starts and stops.
    /// Its stage is published to the tray through ServiceObservation.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Mono reads UserInteractive as false everywhere and has no service manager here, so
            // on Unix the server always runs from its console.
            if (!Environment.UserInteractive && Environment.OSVersion.Platform != PlatformID.Unix)
            {
                // ServiceBase.Run blocks while the service manager drives the service through
                // WinService's OnStart and OnStop, so Main itself never calls Start or Stop in
                // this mode.
                ServiceBase.Run(new WinService());
                return;
            }

            Start();
            using (ManualResetEvent stop = new ManualResetEvent(false))
            {
                // Setting e.Cancel keeps Ctrl+C from ending the process at once. The handler only
                // releases the wait, so Stop still runs on the main thread.
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }

            Stop();
        }

        private static void Start()
        {
            string dataDir = ServerAppEnvironment.UserDataRootDir;
            Directory.CreateDirectory(dataDir);
            string logDir = Path.Combine(dataDir, "Log");
            // The log files and the dump settings come before the crash handler is attached, so an
            // exception raised during any later step can already be logged and dumped.
            GenericLogger<TraceLogger>.SetSaveFile(logDir, "LabXpertServerTraceLog.csv");
            GenericLogger<ExceptionLogger>.SetSaveFile(logDir, "LabXpertServerExceptionLog.log");
            GenericLogger<TraceLogger>.Enable(true);
            MiniDumper.DumpDir = logDir;
            MiniDumper.MaxDumpNum = 3;
            MiniDumper.ProcessSuffix = "LabXpertServer";
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;
            Observation.Instance.RegisterService();
            Observation.Instance.State = ServiceState.Starting;

            // ConfigKeeper gets its identity and both root paths before the first ReadConfig call
            // below, which reads the LIS log expiry from them.
            ConfigKeeper.Initializes(VersionConfig.ProductIdentity, VersionConfig.ConfigVersion);
            ConfigKeeper.ReadOnlyConfigRootPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
            ConfigKeeper.UserConfigRootPath = Path.Combine(dataDir, @"UserConfig\Config");
            ConfigReflectionLogger configLogger = ConfigReflectionLogger.Create(typeof(GenericLoggerImpl), false);
            configLogger.SetSaveFile(logDir, "LabXpertServerConfigLog.csv");
            ConfigKeeper.Logger = configLogger;
            ConfigProvider.InitializeUIThread(Thread.CurrentThread);
            CommonTypes.LisLoggerAdapter.Initialize(logDir, ConfigProvider.ReadConfig<LisLogConfig>().ExpireTime);

            Observation.Instance.State = ServiceState.DataMaintaining;
            // Databases, mappings and repositories must exist before the user logger asks the
            // factory for its repository and before the core domains start.
            InitDataBases(dataDir);
            UserLogger.Init((ILogRepository)RepositoryFactory.GetRepository(typeof(CommonTypes.UserLogInfo)), true);
            Observation.Instance.State = ServiceState.Initializing;
            CoreDomainsManager.Init(dataDir);
            MainAppManager.Init();
            CoreDomainsManager.Activate();

            ServiceDescriptionConfig service = ConfigProvider.ReadConfig<ServiceDescriptionConfig>();
            // A false result is only reported on the console. Startup still goes on to the Running
            // state.
            if (!ServiceHostManager.Open(service.Address, service.Port))
            {
                Console.Error.WriteLine("Some services did not open, see the exception log in {0}.", logDir);
            }

            Observation.Instance.State = ServiceState.Running;
            Console.WriteLine("LabXpertServer runs at {0}:{1}, Ctrl+C stops it.", service.Address, service.Port);
        }

        private static void Stop()
        {
            // The service hosts close first, so no incoming call reaches layers that are already
            // torn down. The rest is Start's initialization in reverse.
            ServiceHostManager.Close();
            MainAppManager.Uninit();
            CoreDomainsManager.Uninit();
            UserLogger.Uninit();
            Observation.Instance.State = ServiceState.None;
            // Waits for the final None state to reach the observer before it is disposed.
            Observation.Instance.WaitForSetStateComplete();
            // Its runner is let go here: left to its finalizer, its wait fails as Mono ends the
            // process.
            Observation.Instance.Dispose();
        }

        /// <summary>
        /// The Windows service the manager tray starts and stops by this name.
        /// </summary>
        private sealed class WinService : ServiceBase
        {
            public WinService()
            {
                this.ServiceName = "vetXpertWinService";
            }

            protected override void OnStart(string[] args)
            {
                // OnStart returns only after the whole Start sequence has finished, including any
                // schema creation.
                Start();
            }

            protected override void OnStop()
            {
                Stop();
            }
        }

        /// <summary>
        /// Opens each database the repositories use, creating a missing one from its script in
        /// the Schema folder beside the program, then loads the mapping and the repositories.
        /// </summary>
        private static void InitDataBases(string dataDir)
        {
            string programDir = AppDomain.CurrentDomain.BaseDirectory;
            DataAccess.InitProvider("System.Data.SQLite");
            // Every enum value gets a file and a connection string. Only the four values in the
            // switch below hand their connection string to RepositoryFactory.
            foreach (WellKnownDataBases dataBase in Enum.GetValues(typeof(WellKnownDataBases)))
            {
                string file = Path.Combine(dataDir, WellKnownDataBasesHelper.GetDataBaseFileName(dataBase));
                string connStr = DataAccess.CreateConnStr(file, CoreDomainsManager.DataBaseCipher);
                if (!File.Exists(file))
                {
                    // Creates a zero-length file and releases its handle at once, so the
                    // connection below opens an empty database that the script then fills.
                    File.Create(file).Dispose();
                    using (DbConnection conn = DataAccess.CreateConn(connStr))
                    using (DbCommand command = conn.CreateCommand())
                    {
                        conn.Open();
                        // The script is named after the enum value. For example,
                        // WellKnownDataBases.XpertQC runs Schema\XpertQC.sql, and its connection
                        // string becomes RepositoryFactory.QcConnStr.
                        command.CommandText = File.ReadAllText(Path.Combine(programDir, "Schema", dataBase + ".sql"));
                        command.ExecuteNonQuery();
                    }
                }

                switch (dataBase)
                {
                    case WellKnownDataBases.Xpert: RepositoryFactory.MainConnStr = connStr; break;
                    case WellKnownDataBases.XpertBasic: RepositoryFactory.BasicConnStr = connStr; break;
                    case WellKnownDataBases.XpertQC: RepositoryFactory.QcConnStr = connStr; break;
                    case WellKnownDataBases.XpertConsistency: RepositoryFactory.ConsistencyConnStr = connStr; break;
                }
            }

            // Paths and ORM mappings are set before InitFactory so the repositories it builds can
            // use them.
            RepositoryFactory.DatPath = Path.Combine(dataDir, "dat");
            RepositoryFactory.CachePath = Path.Combine(dataDir, "Cache");
            using (Stream mappings = File.OpenRead(Path.Combine(programDir, "OrmMappings.xml")))
            {
                OrmMapService.InitOrmMapDatas(mappings);
            }

            RepositoryFactory.InitFactory(programDir);
        }

        private static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The exception is logged before the dump is written. The dump is limited by the
            // MiniDumper settings made in Start.
            GenericLogger<ExceptionLogger>.RecordInfo((Exception)e.ExceptionObject);
            MiniDumper.RecordDump();
        }
    }
}

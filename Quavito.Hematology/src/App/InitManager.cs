/*
 * Performs one-time start-up in a fixed order: database and OR mapping, configuration store, log
 * files and native trace log, crash-dump handling, then user authorization. InitDatabase runs
 * first and sets up RepositoryFactory, which ExamUnitManagerApp uses. Its errors are logged and
 * swallowed, so start-up goes on even without a working data layer. Every folder is built from
 * AppEnviroment.UserDataRootDir, which reads the registry on first use.
 */
namespace Quavito.Hematology.App
{    
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Reflection;    
    using Quavito.Hematology.Libcommport;
    using Quavito.Hematology.ConfigService;    
    using Quavito.Hematology.CommonType;
    using Quavito.Hematology.CoreDomain;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.OrmMaping;
    using static Quavito.Hematology.Authorization.AuthAccess;    
    using Quavito.Hematology.DataBaseService;
    using System.Runtime.InteropServices;

    public class InitManager
    {
        /// <summary>
        /// 数据库链接字符串的加密字符串
        /// </summary>
        private const string DataBaseCipherPasswd = "<database-password-placeholder>";

        /// <summary>
        /// 数据库文件名称
        /// </summary>
        private const string DateBaseFilename = "ExamUnitDateBase.db";
        
        /// <summary>
        /// 数据库中使用的provider
        /// </summary>
        private const string ProviderName = "System.Data.SQLite";

        public static void Init()
        {
            // add data base
            InitDatabase();

            // init config
            ConfigKeeper.Initializes(AppEnviroment.ProductIdentity, AppEnviroment.ConfigVersion);
            // ConfigKeeper is initialized before its user config root is set. StartUpSetConfig
            // later reads through this store.
            ConfigKeeper.UserConfigRootPath = AppEnviroment.UserCfgPath;
            
            // add logger
            InitLoggerPath();
            // The native trace log is written to the same Log folder as the managed logs.
            IPDetectNativeMethods.IvdInitializeDefaulttrace(Path.Combine(AppEnviroment.UserDataRootDir, @"Log\IPDetectLog.log"));

            // add minidump
            InitMiniDump();

            // init authAccess
            var store = new AuthStoreMoq();
            // UserManager gets AuthStoreMoq, whose lookups return null or empty results, and
            // AuthAccessLimit, which adds the built-in service user.
            UserManager.Initializes(store, new AuthAccessLimit());
        }

        private static void InitMiniDump()
        {
            string logFullPath = Path.Combine(AppEnviroment.UserDataRootDir, @"Log");

            // Crash dumps go to the same Log folder, limited by MaxDumpNum to 3.
            MiniDumper.DumpDir = logFullPath;
            MiniDumper.MaxDumpNum = 3;
            MiniDumper.ProcessSuffix = "ExamUnit";

            // ThrowException mode makes Windows Forms UI-thread exceptions propagate instead of
            // going to Application.ThreadException, so they reach the AppDomain handler attached
            // next.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;
        }

        private static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The exception code and the last Win32 error are captured before any logging call can
            // change them.
            int exceptionCode = Marshal.GetExceptionCode();
            int error = Marshal.GetLastWin32Error();
            GenericLogger<TraceLogger>.RecordInfo("UnhandledException expCode is {0}, last error is {1}.", exceptionCode, error);
            GenericLogger<ExceptionLogger>.RecordInfo((Exception)e.ExceptionObject);

            // The dump is written after both log entries.
            MiniDumper.RecordDump();
        }

        private static void InitDatabase()
        {
            try
            {
                // 1. init data access layer
                string filename = Path.Combine(AppEnviroment.UserDataRootDir, DateBaseFilename);
                // The database file sits directly under UserDataRootDir.
                string connectionString = DataAccess.CreateConnStr(filename, DataBaseCipherPasswd, true, SynchronizationModes.Normal);

                // The provider is set before the connection string and mappings, and
                // RepositoryFactory is initialized last, once both are in place.
                DataAccess.InitProvider(ProviderName);
                DataAccess.ConnStr = connectionString;

                // 2. init ORMapping
                var ormapingdata = Assembly.GetExecutingAssembly().GetManifestResourceStream("ExamUnit.Quavito.Hematology.App.OrmMappings.xml");
                OrmMapService.InitOrmMapDatas(ormapingdata);

                RepositoryFactory.InitFactory();
            }
            catch (System.Exception ex)
            {
                // Only logged. Init continues, and later repository use depends on how far this
                // block got.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
        }

        private static void InitLoggerPath()
        {
            string logfilePath = Path.Combine(AppEnviroment.UserDataRootDir, @"Log");
            // The last argument works out to 50 × 1024 × 1024 = 52,428,800, and the same values
            // are used for both log files.
            GenericLogger<TraceLogger>.SetSaveFile(logfilePath, "TraceLogKit.csv", 10, 50 * 1024 * 1024);
            GenericLogger<ExceptionLogger>.SetSaveFile(logfilePath, "ExceptionLogKit.log", 10, 50 * 1024 * 1024);
            // Only the trace logger is enabled explicitly here.
            GenericLogger<TraceLogger>.Enable(true);
        }
    }
}

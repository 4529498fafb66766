/*
 * Runs the host client's startup and shutdown steps. It points the configuration service at the
 * folders from ApplicationEnvironment and gives it a file logger. It then sets the UI language
 * from the stored environment config and routes trace, exception, communication logs and crash
 * dumps into the data root's log folder. An unhandled-exception handler logs the error codes and
 * exception and writes a dump. At exit, the abnormal-shutdown flag in config is cleared. Every
 * path here depends on the registry-backed data root, so a missing registry key surfaces as an
 * exception from these methods.
 */
#region Using directives.

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

#endregion

namespace Quavito.Hematology.HostClient
{
    public static class InitManager
    {
        public static void InitConfig()
        {
            ConfigKeeper.Initializes(VersionConfig.Identity, "1.0.0.0");
            ConfigKeeper.ReadOnlyConfigRootPath = ApplicationEnvironment.ReadonlyConfigDir;
            ConfigKeeper.UserConfigRootPath = ApplicationEnvironment.UserConfigDir;
            //配置服务使用系统统一定义的Logger
            ConfigReflectionLogger configLogger = ConfigReflectionLogger.Create(typeof(GenericLoggerImpl), false);
            // The configuration service's own log goes to ConfigLog.log beside the other host
            // logs.
            configLogger.SetSaveFile(ApplicationEnvironment.LogExceptionRootPath, "ConfigLog.log");
            ConfigKeeper.Logger = configLogger;//配置服务使用系统统一定义的Logger
            // The calling thread is recorded as the UI thread, so InitConfig must be called from
            // the thread that runs the forms.
            ConfigProvider.InitializeUIThread(Thread.CurrentThread);
        }

        public static void InitLanguage()
        {
            var env = ConfigProvider.ReadConfig<EnvironmentConfig>();
            // The same CurrLanguage value sets both the resource manager's culture and the current
            // thread's UI culture, so the two stay consistent.
            ResManager.CurCultureInfo = MultiLanguageMap.CreateCulture(env.CurrLanguage);
            Thread.CurrentThread.CurrentUICulture = MultiLanguageMap.CreateCulture(env.CurrLanguage);
            string basedResDir = FileSystemOperator.CombinePath(Application.StartupPath,
                "MultiLanguage");

            // Localized strings are loaded from the MultiLanguage folder under the startup
            // directory.
            ResManager.BasedResourceManager("HostClient", basedResDir, null);
        }

        public static void InitMiniDumper()
        {
            var logAndDumpDir = ApplicationEnvironment.LogExceptionRootPath;
            // Dumps and all three logs share the single directory under the user data root.
            MiniDumper.MaxDumpNum = 3;
            MiniDumper.ProcessSuffix = "HostClient";
            MiniDumper.DumpDir = logAndDumpDir;

            GenericLogger<TraceLogger>.SetSaveFile(logAndDumpDir, "HostClient_TraceLog.csv");
            GenericLogger<ExceptionLogger>.SetSaveFile(logAndDumpDir, "HostClient_ExceptionLog.log");

            string logFilePath = FileSystemOperator.CombinePath(logAndDumpDir, "HostClient_Comm.log");
            HostNativeMethods.InitializeDefaultTrace(logFilePath);
        }

        public static void UnhandledExceptionHandlerInCurrentDomain(object sender, UnhandledExceptionEventArgs e)
        {
            // With no event data, only a trace line is written and no dump is taken.
            if (e == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("UnhandledException e is null.");
                return;
            }

            // Both codes are captured before any logging, since later calls could change the last
            // Win32 error.
            var expCode = Marshal.GetExceptionCode();
            var errCode = Marshal.GetLastWin32Error();
            GenericLogger<TraceLogger>.RecordInfo("UnhandledException expCode is {0}, last error is {1}.", expCode, errCode);
            GenericLogger<ExceptionLogger>.RecordInfo((Exception)e.ExceptionObject);

            MiniDumper.RecordDump();
        }

        public static void RecordExitLog()
        {
            AbnormalShutDownCfg cfg = null;
            bool abnormalShutDownCfgOld = false;
            bool updateConfigRes = false;
            try
            {
                cfg = ConfigProvider.ReadConfig<AbnormalShutDownCfg>();
                // The previous flag is kept only so the trace line can report it; it reads false
                // when no config is returned.
                abnormalShutDownCfgOld = cfg != null && cfg.AbnormalShutDown;

                if (cfg != null)
                {
                    cfg.AbnormalShutDown = false;
                    // updateConfigRes stays false when cfg is null or the update does not succeed.
                    updateConfigRes = cfg.UpdateConfig(false);
                }
            }
            finally
            {
                // Being in finally, the trace line is written even when reading or updating
                // throws, and the exception still propagates.
                GenericLogger<TraceLogger>.RecordInfo("InitManager.RecordExitLog:finished, cfg is {0}, abnormalShutDownCfgOld is {1}, updateConfigRes is {2}.", cfg, abnormalShutDownCfgOld, updateConfigRes);
            }
        }
    }
}

/*
 * Starts the tray manager as a single instance: a named global mutex is created first, and if it
 * already existed Main returns without showing anything. InitEnvironment then points the loggers
 * and the dump writer at a Log folder and sets the configuration roots. It also applies the
 * configured language and fonts, loads the string resources and writes the current culture to a
 * file, all before the NotifyManage form runs its message loop. Data and configuration paths come
 * from a directory read from the 32-bit view of HKEY_LOCAL_MACHINE. Unhandled exceptions are
 * logged with a dump, and a warning appears when disk space is low.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Applications;
using System.IO;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.PublicControls;
using System.Threading;
using Microsoft.Win32;

namespace LabXpertManage
{
    public static class Program
    {
        private static string userDataRootDir;
        private static string UserDataRootDir
        {
            get
            {
                if (string.IsNullOrEmpty(Program.userDataRootDir))
                {
                    // Cached after the first non-empty read. A missing value leaves the field
                    // empty, so the registry is read again on the next access; a missing key
                    // throws ArgumentException from GetDbPathByReg.
                    userDataRootDir = Program.GetDbPathByReg("SOFTWARE\\{5AE499C2-F531-4961-8507-E64AC99813D1}", "DataDir");
                }

                return Program.userDataRootDir;
            }
        }

        /// <summary>
        /// Read-only configuration sits beside the executable, while user configuration lives under
        /// the registry data directory.
        /// </summary>
        private static string ReadonlyConfigDir
        {
            get
            {
                return Path.Combine(Application.StartupPath, "Config");
            }
        }

        private static string UserConfigDir
        {
            get
            {
                return Path.Combine(UserDataRootDir, @"UserConfig\Config");
            }
        }

        /// <summary>
        /// Held in a static field for the whole run, so the handle stays open until
        /// ReleaseDmuSynMutex.
        /// </summary>
        private static System.Threading.Mutex processmutex;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // A false result ends the program here. This happens when another process already
            // created the mutex, or when creation failed with a non-critical exception.
            if (!CreateDmuSynMutex())
            {
                return;
            }

            // Must precede the form's construction, since the NotifyManage constructor reads
            // strings through ResManager.
            InitEnvironment();
            // Set before the form subscribes to locale changes, so every later change rewrites the
            // culture file.
            NotifyManage.UpdateLocaleHandler = UpdateCurUserCultureInfoFile;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new NotifyManage());
            // Reached only after the form closes and the message loop ends.
            ReleaseDmuSynMutex();
        }

        static void InitEnvironment()
        {
            string logDir = Path.Combine(Program.UserDataRootDir, "Log");
            GenericLogger<TraceLogger>.SetSaveFile(logDir, "WinServiceManageTraceLog.csv");
            GenericLogger<ExceptionLogger>.SetSaveFile(logDir, "WinServiceManageExceptionLog.log");
            GenericLogger<TraceLogger>.Enable(true);
            ConfigReflectionLogger configLogger = ConfigReflectionLogger.Create(typeof(GenericLoggerImpl), false);
            if (null != configLogger)
            {
                configLogger.SetSaveFile(logDir, "WinServiceManageConfigLogger.csv", 10, 5242880);
            }
            MiniDumper.DumpDir = logDir;
            MiniDumper.MaxDumpNum = 3;
            MiniDumper.ProcessSuffix = "WinServiceManage";

            //global exception handle define.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            // With ThrowException, UI-thread exceptions are not routed to
            // Application.ThreadException and so reach this AppDomain handler. The mode is set
            // before any window exists, as WinForms requires.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnCurrentDomainUnhandledException);

            //localize tool
            ConfigKeeper.Initializes(VersionConfig.ProductIdentity, "1.33.00.10944");
            ConfigKeeper.ReadOnlyConfigRootPath = ReadonlyConfigDir;
            ConfigKeeper.UserConfigRootPath = UserConfigDir;
            ConfigKeeper.Logger = configLogger;
            // read user config
            UpdateEnvLangAndFont();
            string resoruceDir = Path.Combine(Application.StartupPath, "MultiLanguage");
            ResManager.BasedResourceManager("LabXpert", resoruceDir, null);
            // Written here at startup, and again through NotifyManage.UpdateLocaleHandler on each
            // locale change.
            UpdateCurUserCultureInfoFile();
        }
        // 更新当前语言环境
        private static void UpdateEnvLangAndFont()
        {
            // The configured language drives both the resource culture and the UI culture of this
            // thread, which is the thread that later runs the form.
            EnvironmentConfig envConfig = ConfigProvider.ReadConfig<EnvironmentConfig>();
            //当前语言
            ResManager.CurCultureInfo = MultiLanguageMap.CreateCulture(envConfig.CurrLanguage);
            //当前语言(pulic control)
            ControlResManager.CurCultureInfo = ResManager.CurCultureInfo;
            //当前语言的线程UI语言
            System.Threading.Thread.CurrentThread.CurrentUICulture = MultiLanguageMap.CreateUICulture(envConfig.CurrLanguage);

            // Chinese gets Microsoft YaHei; every other language falls back to Arial.
            switch (envConfig.CurrLanguage)
            {
                case MRLanguageType.Chinese:
                    ThemeManager.Instance.ContentFont = new System.Drawing.Font("Microsoft YaHei", 11);
                    ThemeManager.Instance.MenuFont = new System.Drawing.Font("Microsoft YaHei", 10, System.Drawing.FontStyle.Bold);
                    break;
                default:
                    ThemeManager.Instance.ContentFont = new System.Drawing.Font("Arial", 11);
                    ThemeManager.Instance.MenuFont = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
                    break;
            }
        }

        private static void UpdateCurUserCultureInfoFile()
        {
            // Declared outside the try so the finally trace can report them. That trace is written
            // whenever the file was not written successfully, including when WriteObject returns
            // false without throwing.
            System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = null;
            bool res = false;
            bool succeeded = false;
            try
            {
                string fileName = Path.Combine(UserConfigDir, "CultureInfo");
                System.Globalization.CultureInfo orgCultureInfo = System.Globalization.CultureInfo.CurrentCulture;
                System.Globalization.CultureInfo copyCulture = orgCultureInfo.Clone() as System.Globalization.CultureInfo;
                // ClearCachedData drops cached culture settings, so the CurrentCulture read below
                // reflects the user's present regional options; this matters when the method runs
                // from the locale-change handler.
                copyCulture.ClearCachedData();
                //确保获取到的结果是语言包本身配置的结果,而不是被copy了一次的结果,只有DateTime等属性可以读取到经过copy的值。
                orgCultureInfo = System.Globalization.CultureInfo.CurrentCulture;
                serializer = DataContractJsonSerializerHelper.Instance.CreateCultureInfoSerializer(orgCultureInfo);
                // FileMode.Create replaces any earlier file, and FileShare.Read lets other
                // processes read it while it is being written.
                using (FileStream outFile = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                {
                    res = DataContractJsonSerializerHelper.Instance.WriteObject(outFile, serializer, orgCultureInfo);
                }
                succeeded = res;
            }
            catch (Exception exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                // Critical exceptions are rethrown after logging. All others are swallowed, so a
                // failed write does not stop startup or the locale handler.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeeded,"Program.UpdateCurUseCultureInfoFile:fail, serializer is {0}, writeRes is {1}.", serializer, res);
            }
        }
        //全局异常处理函数
        static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Both codes are read before any logging call that could change the last Win32 error.
            int exceptionCode = System.Runtime.InteropServices.Marshal.GetExceptionCode();
            int lastWin32Eroor = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            try
            {
                GenericLogger<TraceLogger>.RecordInfo("UnhandledException expCode is {0}, last error is {1}.", exceptionCode, lastWin32Eroor);
                GenericLogger<ExceptionLogger>.RecordInfo((Exception)e.ExceptionObject);
                MiniDumper.RecordDump();
            }
            finally
            {
                // The disk check runs in finally, so it happens even if logging or the dump fails.
                long curDriveFreeSpace = 0;
                DirectoryInfo dataDirInfo = new DirectoryInfo(UserDataRootDir);
                // 50 * 1024 * 1024 is 52,428,800 bytes, so with 40 MB free on the data drive the
                // warning is shown. Nothing is shown if GetDiskSpace returns false.
                if (FileSystemOperator.GetDiskSpace(dataDirInfo, out curDriveFreeSpace) && curDriveFreeSpace <= 50 * 1024 * 1024)
                {
                    string text = ResManager.GetStrOrId("IDS_NOT_ENOUGH_DISKSPACE");
                    MRMessageBox.Show(text, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
            }
        }


        private static bool CreateDmuSynMutex()
        {
            try
            {
                bool bCreateFlag = false;
                // bCreateFlag is true only when this call created the named mutex; a second
                // instance opens the existing one and gets false. The mutex is never acquired,
                // only used as a marker.
                processmutex = new Mutex(false, "Global\\{9214845A-96CA-4B46-8A9B-486C54D9E959}", out bCreateFlag);
                return bCreateFlag;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }

        }

        private static void ReleaseDmuSynMutex()
        {
            if (processmutex == null)
            {
                return;
            }
            // Closing the handle lets the named mutex disappear once no other process has it open,
            // so a new instance can start.
            processmutex.Close();
        }

        /// <summary>
        /// 从注册表 HKEY_LOCAL_MACHINE 读取指定数据(非当前用户)
        /// </summary>
        /// <param name="regkeypath">regkey path</param>
        /// <param name="fieldname">property name</param>
        /// <returns>Value of specific property</returns>
        private static string GetDbPathByReg(string regkeypath, string fieldname)
        {
            // Registry32 selects the 32-bit view, so on 64-bit Windows the value is read from the
            // redirected key.
            RegistryKey baseregkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            RegistryKey subkey = null;

            try
            {
                subkey = baseregkey.OpenSubKey(regkeypath);
                if (null == subkey)
                {
                    // A missing key becomes an ArgumentException naming regkeypath. A missing
                    // value instead returns null, and a non-string value fails the cast.
                    throw new System.ArgumentException(string.Empty, "regkeypath");
                }

                return (string)subkey.GetValue(fieldname);
            }
            finally
            {
                if (null != subkey)
                {
                    subkey.Close();
                }
            }
        }
    }
}

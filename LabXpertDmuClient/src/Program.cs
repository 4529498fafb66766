/*
 * Starts the desktop client. It sets up logging, configuration and language, offers a client
 * update from the server, then logs in and runs either the operator main form or the auditor main
 * form, depending on the configured view type. Print templates arrive as a zip and are extracted
 * into the template directories: synchronously for the operator view, and on a BackgroundWorker
 * for the auditor view, whose completion can be awaited through WaitPrintTemplateInit. A global
 * named mutex is held only during the update check, while a SynProcess object keeps a second
 * operator instance from starting. After the message loop ends, Main tears down the caches, logs
 * out, and calls RestoreWindowsAutoSleep to undo ForbidWindowsAutoSleep.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonComponents;
using System.Threading;
using System.Drawing;
using System.Text;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace LabXpertDmuClient
{
    public static class Program
    {
        /// <summary>
        /// 唯一实例互斥代码
        /// </summary>
        private static Mutex processmutex = null;

        /// <summary>
        /// Win32 ShowWindow command that restores a minimized window; ShowRunningCmuWindow passes
        /// it to ShowWindowAsync.
        /// </summary>
        private const int SW_RESTORE = 9;

        #region UpdatePrintTemplate

        /// <summary>
        /// Runs UpdatePrintTemplateAsyn off the UI thread; only the auditor path in Main starts it.
        /// </summary>
        private static BackgroundWorker bgwork;
        /// <summary>
        /// Created unsignalled in Main and set only at the end of a successful
        /// UpdatePrintTemplateAsyn run.
        /// </summary>
        private static ManualResetEvent printTemplateCopyCompleteSignal;

        public static bool WaitPrintTemplateInit()
        {
            // Blocks for up to 15000 ms (15 s). Returns true once the background copy has
            // signalled and false on timeout. An early return or an exception in
            // UpdatePrintTemplateAsyn never sets the event, so the caller then waits the full 15
            // s.
            return printTemplateCopyCompleteSignal.WaitOne(15000);
        }
        #endregion

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The worker and the event are created first, so WaitPrintTemplateInit finds the event
            // even on paths that never start the worker.
            bgwork = new BackgroundWorker();
            bgwork.DoWork += UpdatePrintTemplateAsyn;
            printTemplateCopyCompleteSignal = new ManualResetEvent(false);

            // Logging, configuration roots, exception handling and resources come first, because
            // every later step logs, reads config or uses localized strings.
            InitEnvironment();

            NativeMethods.DisableProcessWindowsGhosting();

            // These two calls must come before any window is created, including the message box
            // UpdateClient may show; SetCompatibleTextRenderingDefault throws once a window
            // exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            PrintErrorHandler.Instance.Initialize();

            // May end the process: when another process holds the update mutex, or after launching
            // a downloaded setup program.
            UpdateClient();
            //防止开机自动待机
            bool wpm = WinPowerManagement.ForbidWindowsAutoSleep();
            GenericLogger<TraceLogger>.RecordInfo("Program.Main.ForbidWindowsAutoSleep, Success is {0}.", wpm);

            ClientViewConfig viewcfg = ConfigProvider.ReadConfig<ClientViewConfig>();
            // ViewType None means no view has been chosen yet, so the guide dialog asks for one.
            // Cancel ends Main at once, and the clean-up code at its end does not run on that
            // path.
            if (viewcfg.ViewType == ClientViewType.None)
            {
                UserGuideForm usrGuide = new UserGuideForm(true);
                DialogResult usrGuideResult = usrGuide.ShowDialog();

                if (DialogResult.Cancel == usrGuideResult)
                {
                    return; //exit
                }
            }

            // Read again because the guide may have saved a new view type.
            viewcfg = ConfigProvider.ReadConfig<ClientViewConfig>();
            if (ClientViewType.Operator == viewcfg.ViewType)
            {
                // The synchronization object taken here is released on every exit from this
                // branch: the two early returns call ReleaseSynObj themselves, and the finally
                // block covers the rest.
                SynProcess synPrc = new SynProcess();
                //检查是否在运行
                ProcessState prcSttAn = synPrc.GetProcessState("{91B35C96-5C77-4709-AD6A-AB3BA7C906AA}");
                GenericLogger<TraceLogger>.RecordInfo("vetXpertClient started state = {0}", prcSttAn);
                // LocalRun means an instance already runs for this user, so its window is brought
                // forward and this process ends. OtherUserRun refuses startup with only a log
                // entry.
                if (prcSttAn == ProcessState.LocalRun)
                {
                    bool isother;
                    ShowRunningCmuWindow(out isother);
                    if (isother)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("请先关闭其它工具。");
                    }
                    synPrc.ReleaseSynObj();
                    return;
                }
                else if (prcSttAn == ProcessState.OtherUserRun)
                {
                    GenericLogger<TraceLogger>.RecordInfo("程序拒绝访问，可能在其它用户下已经运行。");
                    synPrc.ReleaseSynObj();
                    return;
                }
                try
                {
                    // The splash screen shows only when the program is started with /autorun.
                    // SimpleOperateFrm_FrmShowing hides it, or the else branch below hides it if
                    // login fails.
                    if (IsAutoRun())
                    {
                        ClientSplashScreen.Instance.Show();
                    }

                    LoginForm frmLogin = new LoginForm();
                    // The operator view calls AutoLogin, whereas the auditor view shows the login
                    // form with ShowDialog.
                    DialogResult iLoginRes = frmLogin.AutoLogin();
                    if (DialogResult.OK == iLoginRes)
                    {
                        // These six caches are initialised only after a successful login, but
                        // their Uninit calls at the end of Main also run after a failed login.
                        PromptInfoViewModel.Instance.Init();
                        InvalidSampleViewModel.Instance.Init();
                        AnalyzerCfgModel.Instance.Init();
                        DelayTableDisplayFieldsCache.Instance.Init();
                        ConsistencyResultViewModel.Instance.Init();
                        ConsistencySampleCache.Instance.Init();

                        // Runs synchronously here, so the templates are in place before the main
                        // form opens; this path never sets printTemplateCopyCompleteSignal.
                        UpdatePrintTemplate();

                        // Re-reads the environment config, so any language change since
                        // InitEnvironment takes effect before the main form builds its controls.
                        UpdateEnvLangAndFont();
                        SampleViewConfigHelper.Instance.InitailListViewTabConfig();
                        SimpleOperateFrm labXpertMain = new SimpleOperateFrm();
                        // Subscribed before Application.Run, so the splash screen hides as soon as
                        // the form starts showing.
                        labXpertMain.FrmShowing += SimpleOperateFrm_FrmShowing;
                        // Launched before the message loop starts. A critical failure there is
                        // rethrown into Main, and the finally block still releases the
                        // synchronization object.
                        StartCmuClient();
                        AutoPrintSampleManager.Instace.InitTimer();

                        Application.Run(labXpertMain);
                    }
                    else
                    {
                        ClientSplashScreen.Instance.Hide();
                    }
                }
                finally
                {
                    synPrc.ReleaseSynObj();
                }
            }
            else if (ClientViewType.Auditer == viewcfg.ViewType)
            {
                LoginForm frmLogin = new LoginForm();
                // Shown modally; any result other than OK skips straight to the clean-up below.
                DialogResult iLoginRes = frmLogin.ShowDialog();
                if (DialogResult.OK == iLoginRes)
                {
                    PromptInfoViewModel.Instance.Init();
                    InvalidSampleViewModel.Instance.Init();
                    AnalyzerCfgModel.Instance.Init();
                    DelayTableDisplayFieldsCache.Instance.Init();
                    ConsistencyResultViewModel.Instance.Init();
                    ConsistencySampleCache.Instance.Init();

                    // Export PrintTemplate to Data dir.
                    bgwork.RunWorkerAsync();

                    // The template copy started just above runs in parallel with this and with the
                    // main form's start-up; code that needs the templates waits through
                    // WaitPrintTemplateInit.
                    UpdateEnvLangAndFont();
                    SampleViewConfigHelper.Instance.InitailListViewTabConfig();
                    AutoPrintSampleManager.Instace.InitTimer();
                    Application.Run(new LabXpertMain());
                }
            }

            // Reached after either main form closes, after a failed login, or when the view type
            // is neither Operator nor Auditor, so Uninit can run without a matching Init.
            PromptInfoViewModel.Instance.Uninit();
            InvalidSampleViewModel.Instance.Uninit();
            AnalyzerCfgModel.Instance.Uninit();
            DelayTableDisplayFieldsCache.Instance.Uninit();
            ConsistencyResultViewModel.Instance.UnInit();
            ConsistencySampleCache.Instance.Uninit();

            // Calls Logout and RemoveClient even on runs where no login happened.
            LogoutAndRemoveClient();
            //恢复防止开机自动待机
            wpm = WinPowerManagement.RestoreWindowsAutoSleep();
            GenericLogger<TraceLogger>.RecordInfo("Program.Main.RestoreWindowsAutoSleep, Success is {0}.", wpm);

            PrintErrorHandler.Instance.Uninitialize();
        }

        #region UpdatePrintTemplate

        /// <summary>
        /// Same download-and-extract steps as UpdatePrintTemplate, but on the BackgroundWorker
        /// thread, with timing and the completion signal added.
        /// </summary>
        private static void UpdatePrintTemplateAsyn(object sender, DoWorkEventArgs e)
        {
            Stopwatch swspan = new Stopwatch();
            swspan.Start();

            // Export PrintTemplate to Data dir.
            string templateDir = ApplicationEnvironment.PrintTemplateDir;
            string binTemplateDir = ApplicationEnvironment.BinPrintTemplateDir;
            bool deletesTemplatecDir = false;
            // Temporary zip location under the user data root. Any file left from an earlier run
            // is deleted before the new download is saved.
            string templateFile = Path.Combine(ApplicationEnvironment.UserDataRootDir, "SyncTemplateFile");
            bool deleteTemplateFile = false;
            bool saveTemplateFile = true;
            Stream templateStream = null;
            bool decompressRet = false;
            try
            {
                templateStream = ClientServiceOP.Instance.FileTransferService.DownPrintTemplate();
                // Null means the server returned no template. The finally block still logs, and
                // the event stays unset.
                if (templateStream == null)
                {
                    return;
                }

                if (File.Exists(templateFile))
                {
                    FileSystemOperator.SetFileEveryoneFullCtrl(templateFile);
                    FileSystemOperator.DeleteFile(templateFile);
                }

                if (!FileIOHelper.SaveFromStream(templateFile, templateStream))
                {
                    saveTemplateFile = false;
                    return;
                }

                if (Directory.Exists(templateDir))
                {
                    FileSystemOperator.SetDirEveryoneFullCtrl(templateDir, true);
                    // Old templates are removed before extraction, so files missing from the new
                    // archive do not remain. If removal fails, nothing is extracted.
                    deletesTemplatecDir = FileSystemOperator.DeleteDir(templateDir, true);
                    if (!deletesTemplatecDir)
                    {
                        return;
                    }
                }

                ZipCompression zipUtil = new ZipCompression();
                decompressRet = zipUtil.DecompressFolder(templateFile, templateDir);

                // When the bin directory is a separate path, it gets a second copy of the same
                // archive. decompressRet then holds only the second extraction's result.
                if (binTemplateDir != templateDir)
                {
                    if (Directory.Exists(binTemplateDir))
                    {
                        FileSystemOperator.SetDirEveryoneFullCtrl(binTemplateDir, true);
                        deletesTemplatecDir = FileSystemOperator.DeleteDir(binTemplateDir, true);
                        if (!deletesTemplatecDir)
                        {
                            return;
                        }
                    }
                    decompressRet = zipUtil.DecompressFolder(templateFile, binTemplateDir);
                }

                FileSystemOperator.SetFileEveryoneFullCtrl(templateFile);
                deleteTemplateFile = FileSystemOperator.DeleteFile(templateFile);

                // Set whatever decompressRet holds, so a failed extraction still counts as
                // complete.
                printTemplateCopyCompleteSignal.Set();
                swspan.Stop();
                GenericLogger<TraceLogger>.RecordInfo("Copy printTemplate takes {0} ms.", swspan.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Non-critical exceptions are swallowed after logging. A rethrown one is captured
                // by BackgroundWorker and reported only through RunWorkerCompleted, which has no
                // handler here.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                // Always logs the flags, showing how far the run got. For example,
                // saveTemplateFile false means the save failed, and deleteTemplateFile true means
                // the run reached the end.
                GenericLogger<TraceLogger>.RecordInfo("Program UpdatePrintTemplate,deletesTemplatecDir = {0},deleteTemplateFile = {1},templateStream = {2},decompressRet = {3}, templateDir = {4},templateFile = {5},saveTemplateFile = {6}",
                    deletesTemplatecDir, deleteTemplateFile, templateStream, decompressRet, templateDir, templateFile, saveTemplateFile);
            }
        }

        /// <summary>
        /// Synchronous twin of UpdatePrintTemplateAsyn, used by the operator path. It neither times
        /// the copy nor sets printTemplateCopyCompleteSignal, and an exception rethrown here
        /// propagates into Main.
        /// </summary>
        private static void UpdatePrintTemplate()
        {
            // Export PrintTemplate to Data dir.
            string templateDir = ApplicationEnvironment.PrintTemplateDir;
            string binTemplateDir = ApplicationEnvironment.BinPrintTemplateDir;
            bool deletesTemplatecDir = false;
            string templateFile = Path.Combine(ApplicationEnvironment.UserDataRootDir, "SyncTemplateFile");
            bool deleteTemplateFile = false;
            bool saveTemplateFile = true;
            Stream templateStream = null;
            bool decompressRet = false;
            try
            {
                templateStream = ClientServiceOP.Instance.FileTransferService.DownPrintTemplate();
                if (templateStream == null)
                {
                    return;
                }

                if (File.Exists(templateFile))
                {
                    FileSystemOperator.SetFileEveryoneFullCtrl(templateFile);
                    FileSystemOperator.DeleteFile(templateFile);
                }

                // A failed save stops before the existing template directory is touched, so the
                // previous templates stay in place.
                if (!FileIOHelper.SaveFromStream(templateFile, templateStream))
                {
                    saveTemplateFile = false;
                    return;
                }
                if (Directory.Exists(templateDir))
                {
                    FileSystemOperator.SetDirEveryoneFullCtrl(templateDir, true);
                    deletesTemplatecDir = FileSystemOperator.DeleteDir(templateDir, true);
                    if (!deletesTemplatecDir)
                    {
                        return;
                    }
                }

                ZipCompression zipUtil = new ZipCompression();
                decompressRet = zipUtil.DecompressFolder(templateFile, templateDir);

                if (binTemplateDir != templateDir)
                {
                    if (Directory.Exists(binTemplateDir))
                    {
                        FileSystemOperator.SetDirEveryoneFullCtrl(binTemplateDir, true);
                        deletesTemplatecDir = FileSystemOperator.DeleteDir(binTemplateDir, true);
                        if (!deletesTemplatecDir)
                        {
                            return;
                        }
                    }
                    decompressRet = zipUtil.DecompressFolder(templateFile, binTemplateDir);
                }

                FileSystemOperator.SetFileEveryoneFullCtrl(templateFile);
                deleteTemplateFile = FileSystemOperator.DeleteFile(templateFile);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Program UpdatePrintTemplate,deletesTemplatecDir = {0},deleteTemplateFile = {1},templateStream = {2},decompressRet = {3}, templateDir = {4},templateFile = {5},saveTemplateFile = {6}",
                    deletesTemplatecDir, deleteTemplateFile, templateStream, decompressRet, templateDir, templateFile, saveTemplateFile);
            }
        }
        #endregion

        /// <summary>
        /// Holds the global mutex only for the update check, then releases it on every path that
        /// does not exit the process.
        /// </summary>
        private static void UpdateClient()
        {
            // False means another process already holds the mutex, so this process exits at once
            // without checking for updates.
            if( !CreateDmuSynMutex() )
            {
                Environment.Exit(0);
                return;
            }

            //删除更新临时目录
            string strSetupPath = Path.Combine(ApplicationEnvironment.UserDataRootDir, "ClientSetupFiles");
            // Leftover setup files from an earlier update are removed before any new download.
            if (Directory.Exists(strSetupPath))
            {
                FileSystemOperator.DeleteDir(strSetupPath, true);
            }

            ServiceClientConfig cfg = ConfigProvider.ReadConfig<ServiceClientConfig>();
            VersionConfig verCfg = ConfigProvider.ReadConfig<VersionConfig>();
            VersionCompareResult versionCompareRes = ClientServiceOP.Instance.CompareClientVersion(cfg.Address, verCfg.AppVersion);
            // Only a Low result leads to an update offer; any other result releases the mutex and
            // continues normal startup.
            if (VersionCompareResult.Low != versionCompareRes)
            {
                ReleaseDmuSynMutex();
                return;
            }

            if (MRMessageBox.Show(ResManager.GetStrOrId("IDS_UPDATE_CIENT_TIPS"),
                                       ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                                       MessageBoxButtons.YesNo,
                                       MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // A null stream, or a missing Setup.exe after extraction, falls through to the
                // final release, and startup continues with the current client.
                Stream stream = ClientServiceOP.Instance.FileTransferService.DownClient();
                if (stream != null)
                {
                    string path = Path.Combine(ApplicationEnvironment.UserDataRootDir, "ClientSetup");
                    if (!FileIOHelper.SaveFromStream(path, stream))
                    {
                        ReleaseDmuSynMutex();
                        return;
                    }

                    new ZipCompression().DecompressFolder(path, strSetupPath);
                    FileSystemOperator.DeleteFile(path);
                    FileSystemOperator.SetDirEveryoneFullCtrl(strSetupPath, true);
                    

                    string setupPath = Path.Combine(strSetupPath, "Setup.exe");
                    if (File.Exists(setupPath))
                    {
                        // The setup program is started, the mutex is released, and this process
                        // exits with code 0.
                        System.Diagnostics.Process.Start(setupPath);

                        ReleaseDmuSynMutex();
                        System.Environment.Exit(0);
                    }
                }
            }

            ReleaseDmuSynMutex();
        }

        /// <summary>
        /// 创建同步对象
        /// </summary>
        /// <returns></returns>
        private static bool CreateDmuSynMutex()
        {
            bool bIsAlreadyRunning = false;
            // The out value of this constructor is true when this call created the named mutex.
            // The method therefore returns true only when no other process holds that name. The
            // Global\\ prefix makes the name visible across sessions.
            processmutex = new Mutex(false, "Global\\{77AF600B-3BB9-440E-ACCA-F50447584E12}", out bIsAlreadyRunning);
            return bIsAlreadyRunning;
        }

        /// <summary>
        /// 释放同步对象
        /// </summary>
        private static void ReleaseDmuSynMutex()
        {
            if (processmutex == null)
            {
                return;
            }

            // Closing the handle lets the named mutex vanish once no process keeps it open.
            processmutex.Close();
        }

        // 初始化数据目录相关
        private static void InitEnvironment()
        {
            // Every log file and crash dump goes to this one Log folder.
            string strLogDir = Path.Combine(ApplicationEnvironment.UserDataRootDir, "Log");
            SystemLoggers.Instance.SetDir(strLogDir);
            // 50 * 1024 * 1024 = 52,428,800 bytes for the trace and exception logs; the config log
            // below uses 5 MiB.
            GenericLogger<TraceLogger>.SetSaveFile(strLogDir, "TraceLog.csv", 10, 50 * 1024 * 1024);
            ConfigReflectionLogger reflectLogger = ConfigReflectionLogger.Create(typeof(GenericLoggerImpl), false);
            // When the reflection logger cannot be created, the config log file is skipped and
            // ConfigKeeper.Logger is set to null below.
            if (null != reflectLogger)
            {
                reflectLogger.SetSaveFile(strLogDir, "ConfigLogger.csv", 10, 5 * 1024 * 1024);
            }
            GenericLogger<ExceptionLogger>.SetSaveFile(strLogDir, "ExceptionLog.log", 10, 50 * 1024 * 1024);
            GenericLogger<TraceLogger>.Enable(true);
            Quavito.Hematology.PublicControls.Logging.Source.Switch.Level = SourceLevels.All;
            Quavito.Hematology.PublicControls.Logging.Source.Listeners.Add(new LoggerTraceListener());
            MiniDumper.DumpDir = strLogDir;
            MiniDumper.MaxDumpNum = 3;
            MiniDumper.ProcessSuffix = "vetXpertDmuClient";

            //Handle System.Windows.Forms Exception
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            // ThrowException mode, set just above, makes UI-thread exceptions bypass the Windows
            // Forms error dialog and reach this handler; that mode must be set before the first
            // window is created.
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;

            // Configuration roots are set here, before UpdateEnvLangAndFont reads
            // EnvironmentConfig.
            ConfigKeeper.Initializes(VersionConfig.ProductIdentity, "1.33.00.6886");
            ConfigKeeper.ReadOnlyConfigRootPath = ApplicationEnvironment.ReadonlyConfigDir;
            ConfigKeeper.UserConfigRootPath = ApplicationEnvironment.UserConfigDir;
            ConfigKeeper.Logger = reflectLogger;

            UpdateEnvLangAndFont();

            string resPath = Path.Combine(Application.StartupPath, "MultiLanguage");
            // Resources load from the MultiLanguage folder beside the executable, after the
            // culture has been chosen.
            ResManager.BasedResourceManager("LabXpert", resPath, null);
        }

        /// <summary>
        /// 释放客户端
        /// </summary>
        private static void LogoutAndRemoveClient()
        {
            // Each step adds to hasError, and one log line is written only when logout or removal
            // failed. An exception escapes to the caller. If Logout itself throws, hasError is
            // still false and nothing is logged here.
            UserReturnType logoutRes = UserReturnType.Unknown;
            bool removeClientRes = false;
            bool hasError = false;
            try
            {
                logoutRes = ClientServiceOP.Instance.UserLoginService.Logout();
                hasError = hasError || (logoutRes != UserReturnType.Succeed);

                removeClientRes = ClientServiceOP.Instance.RemoveClient();
                hasError = hasError || (!removeClientRes);
                // Skipped when either call above throws.
                AutoPrintSampleManager.Instace.UninitTimer();
            }
            finally
            {
                if (hasError)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Program.LogoutAndRemoveClient:fail, logoutRes is {0}, removeClientRes is {1}, hasError is {2}.", logoutRes, removeClientRes, hasError);
                }
            }
        }

        /// <summary>
        /// Returns the first open LabXpertMain, or null when none is open.
        /// </summary>
        private static LabXpertMain GetsMainForm()
        {
            FormCollection fcol = Application.OpenForms;

            if (null == fcol)
            {
                return null;
            }

            for (int i = 0; i < fcol.Count; i++)
            {
                Form form = fcol[i];
                if (null != (form as LabXpertMain))
                {
                    return (form as LabXpertMain);
                }
            }

            return null;
        }

        /// <summary>
        /// 更新环境语言和字体
        /// </summary>
        private static void UpdateEnvLangAndFont()
        {
            EnvironmentConfig env = ConfigProvider.ReadConfig<EnvironmentConfig>();
            // ResManager and ControlResManager share one culture, while the UI culture is set only
            // on the calling thread.
            ResManager.CurCultureInfo = MultiLanguageMap.CreateCulture(env.CurrLanguage);
            ControlResManager.CurCultureInfo = ResManager.CurCultureInfo;
            Thread.CurrentThread.CurrentUICulture = MultiLanguageMap.CreateUICulture(env.CurrLanguage);
            // 11 pt regular for content and 10 pt bold for menus, both in the font chosen for the
            // current language.
            ThemeManager.Instance.ContentFont = LabXpertThemeManager.GetLanguageFont(11.0F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point);
            ThemeManager.Instance.MenuFont = LabXpertThemeManager.GetLanguageFont(10.0F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point);
        }

        /// <summary>
        /// Handle Error Handle in System.Windows.Forms
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Both codes are read first, before the logging calls can overwrite the last Win32
            // error.
            int expCode = Marshal.GetExceptionCode();
            int lastError = Marshal.GetLastWin32Error();
            try
            {
                GenericLogger<TraceLogger>.RecordInfo("UnhandledException expCode is {0}, last error is {1}.", expCode, lastError);
                GenericLogger<ExceptionLogger>.RecordInfo((Exception)e.ExceptionObject);
                // Writes a minidump into the Log folder, where InitEnvironment set MaxDumpNum to
                // 3.
                MiniDumper.RecordDump();
            }
            finally
            {
                // The disk check runs in finally, so the low-space warning still appears even if
                // logging or the dump throws.
                long diskSpace = 0;
                DirectoryInfo dInfo = new DirectoryInfo(ApplicationEnvironment.UserDataRootDir);
                if (FileSystemOperator.GetDiskSpace(dInfo, out diskSpace))
                {
                    // 50 MiB or less free under the user data root triggers the warning; if
                    // GetDiskSpace fails, nothing is shown.
                    if (diskSpace <= 50 * 1024 * 1024)
                    {
                        string strInfo = ResManager.GetStrOrId("IDS_NOT_ENOUGH_DISKSPACE");
                        MRMessageBox.Show(strInfo, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    }
                }
            }
        }

        /// <summary>
        /// Opens the subkey read-only under HKEY_LOCAL_MACHINE. A missing key throws
        /// ArgumentException naming regkeypath, a missing value returns null, and the key is closed
        /// on every path.
        /// </summary>
        private static string GetDbPathByReg(string regkeypath, string fieldname)
        {
            RegistryKey HKLM = Registry.LocalMachine;
            RegistryKey software = null;
            try
            {
                software = HKLM.OpenSubKey(regkeypath);
                if (null == software)
                {
                    throw new ArgumentException(string.Empty, "regkeypath");
                }

                return (string)(software.GetValue(fieldname));
            }
            finally
            {
                if (null != software)
                {
                    software.Close();
                }
            }
        }

        /// <summary>
        /// Finds the running window by its title, the text of a resource string in this process's
        /// language, and brings it forward. Every path leaves isotherrun false.
        /// </summary>
        public static void ShowRunningCmuWindow(out bool isotherrun)
        {
            isotherrun = false;
            try
            {
                string cmuClientWindowName =  ResManager.GetString(
                    "IDS_IVD_OPERATION_EVTINFO");
                IntPtr wind = new IntPtr(
                    NativeMethods.FindWindow(null, cmuClientWindowName));
                // A minimized window is restored; otherwise it is brought to the foreground.
                // Either result is only logged.
                if (NativeMethods.IsIconic(wind) != 0)
                {
                    int hr = NativeMethods.ShowWindowAsync(wind,
                        SW_RESTORE);
                    GenericLogger<TraceLogger>.RecordInfo(String.Format(
                        "ShowWindowAsync() = {0}", hr));
                }
                else
                {
                    int hr = NativeMethods.SetForegroundWindow(wind);
                    GenericLogger<TraceLogger>.RecordInfo(String.Format(
                        "SetForegroundWindow() = {0}", hr));
                }
            }
            catch (InvalidOperationException invalop)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(invalop);
            }
            catch (Win32Exception win32)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(win32);
            }
        }

        /// <summary>
        /// Hides the splash screen once the operator form raises FrmShowing.
        /// </summary>
        private static void SimpleOperateFrm_FrmShowing(object sender, EventArgs e)
        {
            ClientSplashScreen.Instance.Hide();
        }

        private static bool IsAutoRun()
        {
            bool isAuto = false;
            string[] args = Environment.GetCommandLineArgs();
            if (null != args)
            {
                // args[0] is the program path, so only the first real argument is checked,
                // case-sensitively: "app.exe /autorun" matches, but "/AutoRun", or "/autorun" in
                // second place, does not.
                if (args.Count() > 1 && args[1] == "/autorun")
                {
                    isAuto = true;
                }
            }
            return isAuto;
        }

        private static void StartCmuClient()
        {
            string strCmuAppPath = StartupHelper.CmuClientFullName;
            // Does nothing when the companion program file is absent. A start failure is logged,
            // and only critical exceptions propagate into Main.
            if (File.Exists(strCmuAppPath))
            {
                try
                {
                    Process.Start(strCmuAppPath);
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
            }
        }
    }
}

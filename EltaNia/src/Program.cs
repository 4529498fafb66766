/*
 * Runs a hidden window whose background thread keeps a configured set of programs alive. Main
 * picks the log and dump folder, using a -path argument when one is given, and hooks unhandled
 * exceptions to logging and a dump. It then hands over to AppInitManager, which sets up the log
 * files, takes a named mutex so that only one copy runs, and runs MainForm. MainForm's constructor
 * starts ProcsMonitor. ProcsMonitor reads the program list once, then on every interval checks
 * each existing executable for a running instance, by its named mutex or by process name, and
 * starts it when none is found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.AccessControl;


namespace EltaNia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //add for Dump file
            string EltaNiaPrefix = ConfigurationApp.GetLogPrefix();
            // Logs and dumps default to a folder beside the executable; for example, the prefix
            // "EltaNia" gives a folder named "EltaNiaLog" under the startup path.
            string dumpPath = Path.Combine(Application.StartupPath, string.Format("{0}{1}",EltaNiaPrefix,"Log"));
            if (args != null && args.Length > 0)
            {
                string argStr = "-path";
                CommandLineArgsParser argsParser = new CommandLineArgsParser(args);
                // The folder is the argument right after "-path"; if the switch comes last, it is
                // ignored and the default folder is kept.
                if (argsParser.Contain(argStr) && argsParser.GetArgs(argStr).Next != null)
                {
                    dumpPath = argsParser.GetArgs(argStr).Next.ToString();
                }
            }

            // These MiniDumper settings must be in place before InitAndRunSystem, because
            // InitializeLoggerPath reads DumpDir as the log folder.
            MiniDumper.MaxDumpNum = 1;
            MiniDumper.ProcessSuffix = EltaNiaPrefix;
            MiniDumper.DumpDir = dumpPath;
            // Lets UI-thread exceptions propagate instead of showing the Windows Forms error
            // dialog, so they reach the AppDomain handler, which logs them and writes a dump; this
            // mode must be set before the first window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            AppDomain.CurrentDomain.UnhandledException += 
                new UnhandledExceptionEventHandler(AppInitManager.UnhandledExceptionHandlerInCurrentDomain);
            AppInitManager.InitAndRunSystem();
        }

    }


    public class MainForm : Form
    {
        private static Thread mainThread;

        private System.ComponentModel.IContainer components;

        public MainForm()
        {
            InitializeComponent();
            // Set the minimized size
            this.WindowState = FormWindowState.Minimized;
            // Start a thread to monitor the process we support;
            GenericLogger<TraceLogger>.RecordInfo("EltaNia:OnStart begin");
            ThreadStart ts = new ThreadStart(ProcsMonitor);
            mainThread = new Thread(ts);
            mainThread.Start(); 
            GenericLogger<TraceLogger>.RecordInfo("EltaNia:OnStart end");
        }

        /// <summary>
        /// The form only hosts the message loop. It is hidden on load, and OnSizeChanged forces it
        /// back to minimized and hidden whenever its state changes, so no window ever shows.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Visible = false;
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (WindowState != FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Minimized;
            }
            if (this.Visible) {
                this.Visible = false;
            }
        }

        /// <summary>
        /// The program list and the interval are read once when the thread starts, so configuration
        /// changes take effect only after a restart. Executables that are not on disk are skipped
        /// without logging on every pass.
        /// </summary>
        private static void ProcsMonitor()
        {
            GenericLogger<TraceLogger>.RecordInfo("ProcsMonitor begin");
            List<ProcStartInfo> procInfoList = ConfigurationApp.ReadProcInfoCfg();
            int detectInterval = ConfigurationApp.GetDetectInterval();
            while (true)
            {    
                Thread.Sleep(detectInterval * 1000);//Sleep for detectInterval seconds
                foreach (ProcStartInfo pinfo in procInfoList)
                {
                    string exePath = Path.IsPathRooted(pinfo.ExePath) ? pinfo.ExePath: Path.Combine(Application.StartupPath, pinfo.ExePath);
                    if (File.Exists(exePath))
                    {
                        FileInfo exeFileInfo = new FileInfo(exePath);
                        bool isRunning = FindRunningProc(GetProcNameFromFile(exeFileInfo), pinfo.MutexId);

                        if (!isRunning)
                        {
                            GenericLogger<TraceLogger>.RecordInfo("ProcsMonitor: try to start a new process filename={0}, args={1}.", exeFileInfo.FullName, pinfo.Args);
                            StartRunningProc(exeFileInfo.FullName, pinfo.Args);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Strips the extension to get the name that Process.GetProcessesByName expects: for
        /// "app.exe" the extension ".exe" is found at index 3, giving "app". A name that is only an
        /// extension, such as ".exe", is returned unchanged because the match index is 0.
        /// </summary>
        private static string GetProcNameFromFile(FileInfo fileInfo)
        {
            if (fileInfo == null)
            {
                return string.Empty;
            }
            int extIndex = 0;
            string fileName = fileInfo.Name;
            string ext = fileInfo.Extension;
            if (!string.IsNullOrEmpty(ext))
            {
                if ((extIndex = fileName.LastIndexOf(ext)) > 0)
                {
                    return fileName.Substring(0, extIndex);
                }
            }
            return fileName;
        }

        /// <summary>
        /// With a mutex id, a program counts as running when the named mutex exists; the mutex is
        /// opened with only read-permissions rights and closed at once. Without an id, any process
        /// with the given name counts, whatever folder it was started from.
        /// </summary>
        private static bool FindRunningProc(string procName, string uid)
        {
            
            if (!string.IsNullOrEmpty(uid))
            {
                try
                {
                    using (Mutex executableMutex = Mutex.OpenExisting(uid, MutexRights.ReadPermissions))
                    {
                        return true;//mutext is fount, there in processs is running;
                    }
                }
                catch(WaitHandleCannotBeOpenedException)
                {
                    // A missing mutex is the only case reported as not running.
                    GenericLogger<TraceLogger>.RecordInfo("FindRunningProc: procName={0}, uid={1} is not running.",procName, uid);
                    return false;
                }
                catch (UnauthorizedAccessException authorityAccessException)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(authorityAccessException);
                }
                catch (IOException ioException)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ioException);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(argumentNullException);
                }
                catch (ArgumentException argumentException)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(argumentException);
                }
                // The other listed failures to open the mutex are logged and treated as running,
                // so an uncertain check never starts a second copy.
                GenericLogger<TraceLogger>.RecordInfo("FindRunningProc: unexpected exception can not open an existed Mutex procName={0}, uid={1}.", procName, uid);                
                return true;
            }
            Process[] processes = Process.GetProcessesByName(procName);
            return (processes.Length > 0);
        }

        /// <summary>
        /// Checks the file again because it may have been removed after the monitor's check.
        /// Non-critical start failures are logged and swallowed so the monitor loop carries on;
        /// critical ones are rethrown and leave the monitor thread as unhandled exceptions.
        /// </summary>
        private static void StartRunningProc(string fullName, string args)
        {
            if (!File.Exists(fullName))
            {
                return;
            }
            // Disposing the Process object releases only its handle; the started program keeps
            // running.
            using (Process pr = new Process())
            {
                pr.StartInfo.FileName = fullName;
                pr.StartInfo.Arguments = args ?? string.Empty;
                // UseShellExecute must be false for CreateNoWindow to take effect.
                pr.StartInfo.UseShellExecute = false;
                pr.StartInfo.CreateNoWindow = true;
                try
                {
                    pr.Start();
                }
                catch (Exception e)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(e);
                    if (ExceptionHelper.IsCritialException(e))
                    {
                        throw;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "Form1";
            this.ShowInTaskbar = false;
        }
    }

    public class AppInitManager
    {
        private static Mutex proccessmutex;
        /// <summary>
        /// InitializeLoggerPath,CreateAppSynMutex,Initparameter,and Run system
        /// </summary>
        public static void InitAndRunSystem()
        {
            if (!InitializeLoggerPath())
            {
                return;
            }
            // False means another instance already created the mutex, or the id was refused or
            // could not be used; the handle, if there is one, is closed and the process exits
            // without showing a window.
            if (!CreateAppSynMutex())
            {
                ReleaseAppSynMutex();
                return;
            }
            // Blocks until the form closes; the mutex stays held for that whole time and is
            // released afterwards.
            Application.Run(new MainForm());
            ReleaseAppSynMutex();
        }

        //Handler Exception
        public static void UnhandledExceptionHandlerInCurrentDomain(object sender, UnhandledExceptionEventArgs e)
        {
            // Both codes are read before any logging call runs, so later work on this thread
            // cannot overwrite the last Win32 error first.
            int expceptionCode = Marshal.GetExceptionCode();
            int lastError = Marshal.GetLastWin32Error();
            GenericLogger<TraceLogger>.RecordInfo("UnhandledException expCode is {0}, last error is {1}.", expceptionCode, lastError);
            GenericLogger<ExceptionLogger>.RecordInfo((Exception)e.ExceptionObject);
            MiniDumper.RecordDump();
        }
        private static bool InitializeLoggerPath()
        {
            string logPath = MiniDumper.DumpDir;
            string logPrefix = ConfigurationApp.GetLogPrefix();
            // The exception and trace logs share the dump folder and the configured prefix; the
            // default prefix gives "EltaNiaException.log" and "EltaNiaTrace.csv".
            GenericLogger<ExceptionLogger>.SetSaveFile(logPath, string.Format("{0}{1}",logPrefix,"Exception.log"), 10, 10 * 1024 * 1024);
            GenericLogger<TraceLogger>.SetSaveFile(logPath, string.Format("{0}{1}", logPrefix, "Trace.csv"), 10, 10 * 1024 * 1024);
            return true;
        }

        private static bool CreateAppSynMutex()
        {
            try
            {
                string mutexId = ConfigurationApp.GetProcMutexId();
                bool createdNew = false;
                // The mutex is not owned; the existence of the name alone marks a running
                // instance. createdNew is false when another process already holds that name, and
                // this start then fails.
                proccessmutex = new Mutex(false, mutexId, out createdNew);
                return createdNew;
            }
            catch (Exception e)
            {
                // A missing or refused id from GetProcMutexId ends up here; it is logged and,
                // unless critical, becomes a failed start.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return false;
            }
        }

        private static void ReleaseAppSynMutex()
        {
            // proccessmutex stays null when the id was refused before the mutex was constructed.
            if (proccessmutex == null)
            {
                return;
            }
            proccessmutex.Close();
        }
    }
}

/*
 * Forwards this program's command-line arguments to a running vetXpertDmuClient process owned by
 * the current user, as one WM_COPYDATA message. Main first points the logs at a folder read from
 * the 32-bit HKLM registry view. It then exits if there are no arguments or the client executable
 * is missing, and starts the client without forwarding if no matching process exists. Otherwise
 * FindSampleLocateDetectorCtrlHandle records the client's process id in a static field. It then
 * walks that process's windows through two callbacks that store the handle whose text equals the
 * detector marker, and NotifyLocateSampleRequest sends the joined arguments to that handle.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Runtime.Versioning;
using System.Diagnostics;

namespace SampleLocator
{
    using System.Management;

    public class Program
    {
        #region Property
        private const string LabXpertClientProductGuid = "{B4453878-E0C2-4B22-998D-57F8A6DB4022}";
        private const string LabXpertClientProcessName = "vetXpertDmuClient";
        private const string SampleLocateDetectorText = "SampleLocateDetector_987478F4-F1A3-47F4-A0C9-86D2F86F6661";

        private static int labXpertClientProcessId = 0;

        /// <summary>
        /// Set during static initialization, so this registry read happens before Init has
        /// configured the log files.
        /// </summary>
        public static string labXpertClientStartupPath = GetLabXpertClientStartupPath();

        public static bool IsLabXpertClientInstalled
        {
            get
            {
                // Both checks are needed: the registry can name an install folder whose executable
                // has since been removed.
                return !String.IsNullOrEmpty(labXpertClientStartupPath) && File.Exists(labXpertClientStartupPath);
            }
        }

        public static string UserDataRootDir
        {
            get
            {
                // ReadRegValue gives String.Empty when the key is missing and null when the key
                // exists without this value; the coalesce turns both into an empty string, so logs
                // then go to a relative "Log" folder.
                string dataDir = ReadRegValue(String.Format("SOFTWARE\\{0}", LabXpertClientProductGuid), "DataDir");
                return dataDir ?? String.Empty;
            }
        }
        #endregion


        #region Main

        public static void Main(string[] args)
        {
            try
            {
                // Runs before the argument checks so that every early exit below is still traced.
                Init();
                //如果未接收到参数，则不处理直接退出
                if (null == args || args.Length <= 0)
                {
                    GenericLogger<TraceLogger>.RecordInfo("null == args || args.Length <=0");
                    return;
                }

                //如果LabXpertClient未安装，则不处理直接退出
                if (!IsLabXpertClientInstalled)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LabXpertClient is not installed.");
                    return;
                }

                //如果LabXpertClient未启动，则先启动再退出
                if (!IsLabXpertClientRunning())
                {
                    GenericLogger<TraceLogger>.RecordInfo("LabXpertClient is not running.");
                    // When the client is not yet running, the arguments are dropped; the caller
                    // must run this program again once the client is up.
                    StartLabXpertClient(labXpertClientStartupPath);
                    return;
                }

                //如果在LabXpertClient进程中能找到处理工作条码中转义条码的过程，则通知这个类
                NotifyLocateSampleRequest(String.Join(", ",args));
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
        }

        public static string GetLabXpertClientStartupPath()
        {
            try
            {
                // The variable holds InstallDir, not DataDir; an empty result means the client
                // counts as not installed.
                string dataDir = ReadRegValue(String.Format("SOFTWARE\\{0}", LabXpertClientProductGuid), "InstallDir");

                if (string.IsNullOrEmpty(dataDir))
                {
                    return string.Empty;
                }
                return Path.Combine(dataDir, "vetXpertDmuClient.exe");
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return String.Empty;
            }
        }

        private static void Init()
        {
            string logRootDir = Path.Combine(UserDataRootDir, "Log");
            GenericLogger<ExceptionLogger>.SetSaveFile(logRootDir, "SampleLocatorException.log", 10, 52428800);
            GenericLogger<TraceLogger>.SetSaveFile(logRootDir, "SampleLocatorTrace.csv", 10, 52428800);
        }

        /// <summary>
        /// Any id above zero counts as running; GetLabXpertClientProcessId returns -1 for none.
        /// </summary>
        private static bool IsLabXpertClientRunning()
        {
            int id = GetLabXpertClientProcessId();
            return id > 0;
        }

        private static void StartLabXpertClient(string labXpertClientStartupPath)
        {
            if (String.IsNullOrEmpty(labXpertClientStartupPath))
            {
                GenericLogger<TraceLogger>.RecordInfo("StartLabXpertClient: labXpertClientStartupPath is IsNullOrEmpty");
                return;
            }

            if (!File.Exists(labXpertClientStartupPath))
            {
                GenericLogger<TraceLogger>.RecordInfo("StartLabXpertClient: labXpertClientStartupPath not Exist");
                return;
            }

            try
            {
                Process.Start(labXpertClientStartupPath);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
        }

        /// <summary>
        /// Returns the string value, String.Empty if the key is missing or anything throws
        /// (including a non-string value failing the cast), and null if the value is absent. The
        /// subkey is closed in finally and the base key by the using block.
        /// </summary>
        private static string ReadRegValue(string regkeypath, string fieldname)
        {
            RegistryKey rkey;
            RegistryKey workey = null;

            // Registry32 makes a 64-bit process read the same key a 32-bit process would see.
            using (rkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                try
                {
                    workey = rkey.OpenSubKey(regkeypath);

                    if (null == workey)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("ReadRegValue: null == workey");
                        return String.Empty;
                    }

                    return (String)(workey.GetValue(fieldname));
                }
                catch (Exception e)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(e);
                    return String.Empty;
                }
                finally
                {
                    if (null != workey)
                    {
                        workey.Close();
                    }
                }
            }
        }

        private static void NotifyLocateSampleRequest(string message)
        {
            // With at least one argument this is never empty, since String.Join keeps the ", "
            // separators.
            if (String.IsNullOrEmpty(message))
            {
                return;
            }

            try
            {
                //如果在LabXpertClient进程中能找到处理工作条码中转义条码的窗口，则通知
                IntPtr windowHandle = FindSampleLocateDetectorCtrlHandle();

                if (windowHandle == IntPtr.Zero)
                {
                    GenericLogger<TraceLogger>.RecordInfo("NotifyLocateSampleRequest result：windowHandle == IntPtr.Zero");
                    return;
                }

                NativeMethods.CopyDataStruct cds = new NativeMethods.CopyDataStruct();
                cds.dwData = IntPtr.Zero;
                cds.lpData = message;
                // The byte count uses the default ANSI code page plus one for a terminator. For
                // example, arguments "A1" and "B2" join to "A1, B2", which is 6 bytes, so cbData
                // is 7.
                byte[] sarr = ASCIIEncoding.Default.GetBytes(message);
                cds.cbData = sarr.Length + 1;

                // Grants the client process permission to bring its own window to the foreground
                // when it handles the message.
                int AllowSetForegroundWindowRet = User32NativeMethods.AllowSetForegroundWindow(labXpertClientProcessId);
                // SendMessage blocks until the client's window procedure returns, so its result is
                // the client's reply.
                int sendRet = NativeMethods.SendMessage(windowHandle, User32NativeMethods.WmCopyData, 0, ref cds);

                GenericLogger<TraceLogger>.RecordInfo("NotifyLocateSampleRequest result：AllowSetForegroundWindowRet = {0}, message = {1}, sendRet = {2}", 
                    AllowSetForegroundWindowRet, 
                    message, 
                    sendRet);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
        }

        /// <summary>
        /// Asks WMI for the Win32_Process with this id and calls its GetOwner method, taking the
        /// "User" field of the first non-null result. Returns an empty string if nothing matches or
        /// the query throws.
        /// </summary>
        private static string GetProcessUserName(int processId)
        {
            string userName = string.Empty;
            SelectQuery query = new SelectQuery("select * from Win32_Process where processID=" + processId);
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    ManagementObjectCollection moc = searcher.Get();
                    foreach (ManagementObject mo in moc)
                    {
                        if (mo != null)
                        {
                            ManagementBaseObject inPar = mo.GetMethodParameters("GetOwner");
                            ManagementBaseObject outPar = mo.InvokeMethod("GetOwner", inPar, null);
                            if (outPar != null)
                            {
                                userName = outPar["User"].ToString();
                                break ;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
            }
            return userName;

        }

        /// <summary>
        /// Returns the id of the first process with the client's name whose owner matches the
        /// current user, ignoring case, so instances in other users' sessions are skipped; -1 if
        /// none.
        /// </summary>
        private static int GetLabXpertClientProcessId()
        {
            Process[] processes = Process.GetProcessesByName(LabXpertClientProcessName);
            
            if (processes.Length <=0)
            {

                return -1;

            }

            var strUserName = System.Environment.UserName;

            foreach (var p in processes)
            {
                if (strUserName.ToUpper() == GetProcessUserName(p.Id).ToUpper())
                {

                    return p.Id;
                }
            }

            return -1;
        }

        #endregion

        /// <summary>
        /// The handle field is cleared first, so a failed or fruitless search returns IntPtr.Zero
        /// rather than a stale handle from an earlier call.
        /// </summary>
        public static IntPtr FindSampleLocateDetectorCtrlHandle()
        {
            //先清空
            sampleLocateDetectorWindowHandle = IntPtr.Zero;

            int id = GetLabXpertClientProcessId();

            if (id <= 0)
            {
                return IntPtr.Zero;
            }

            // Must be stored before EnumWindows, because EnumWindowsProc compares every window
            // against this field.
            labXpertClientProcessId = id;

            // Enumeration is synchronous, so the handle field is final once this returns.
            NativeMethods.EnumWindows(EnumWindowsProc, 0);

            return sampleLocateDetectorWindowHandle;
        }

        /// <summary>
        /// Written only by EnumChildWindowsProc during an enumeration started by
        /// FindSampleLocateDetectorCtrlHandle.
        /// </summary>
        private static IntPtr sampleLocateDetectorWindowHandle = IntPtr.Zero;

        private static bool EnumWindowsProc(IntPtr hwnd, uint lParam)
        {
            // The starting value can never equal the positive process id stored by
            // FindSampleLocateDetectorCtrlHandle.
            int processId = int.MinValue;
            NativeMethods.GetWindowThreadProcessId(hwnd, ref processId);
            if (processId == labXpertClientProcessId)
            {
                // EnumChildWindows also visits nested descendants, so the marker control can sit
                // at any depth under the client's top-level window.
                NativeMethods.EnumChildWindows(hwnd, EnumChildWindowsProc, 0);
            }
            // Always continuing means every top-level window is checked, and if several controls
            // carry the marker, the last one visited wins.
            return true;
        }

        private static bool EnumChildWindowsProc(IntPtr hwnd, uint lParam)
        {
            // Window text longer than the buffer is cut off, but the marker is well under 1024
            // characters, so an exact match is not affected.
            StringBuilder windowText = new StringBuilder(1024);

            NativeMethods.GetWindowText(hwnd, windowText, windowText.Capacity);

            if (windowText.ToString() == SampleLocateDetectorText)
            {
                sampleLocateDetectorWindowHandle = hwnd;
            }
            // Returning true keeps enumerating even after a match.
            return true;
        }
    }

}

/*
 * Runs a hidden, always-minimized window whose constructor starts a thread that relays files
 * between the LIS (lab information system) shares and local folders without end. Each pass
 * re-reads the two share paths from ProtocolDir.ini in the LIS communication directory and records
 * in LisState.ini whether each UNC share can be reached. It then moves files from the Lis2Cal
 * share into local Lis2Cal_Internal, and files from local Cal2Lis_Internal onto the Cal2Lis share.
 * A direction whose path does not start with \\ is skipped, and the loop sleeps one second only
 * when neither direction moved anything.
 */
using System;
using System.Threading;
using Quavito.Hematology.Logger;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;
using System.IO;

namespace Quavito.Hematology.FileTransferProxy
{
    public class ProxyMainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static reference to the relay thread started in the constructor; the loop it runs never
        /// returns.
        /// </summary>
        static private Thread mainThread;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Sets the window minimized before it is first shown, then starts the relay thread, so
        /// relaying begins as soon as the form is constructed.
        /// </summary>
        public ProxyMainForm()
        {
            InitializeComponent();
            
            WindowState = System.Windows.Forms.FormWindowState.Minimized;
            GenericLogger<TraceLogger>.RecordInfo("FileTransferProxy:OnStart begin");
          
            ThreadStart runFileTransferMonitorPro = new ThreadStart(FileTransferMonitor);
            mainThread = new Thread(runFileTransferMonitorPro);
            mainThread.Start();
            GenericLogger<TraceLogger>.RecordInfo("FileTransferProxy:OnStart end");
        }

        /// <summary>
        /// The loading event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Hides the form once loading has finished, so only the relay thread does visible
            // work.
            this.Visible = false;
        }

        /// <summary>
        /// Any attempt to restore or maximize the window is undone here: it is set back to
        /// minimized and hidden again.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Only allow the form to be minimized.
            if (WindowState != System.Windows.Forms.FormWindowState.Minimized)
            {
                WindowState = System.Windows.Forms.FormWindowState.Minimized;
            }

            if (this.Visible)
            {
                this.Visible = false;
            }
        }


        private static void FileTransferMonitor()
        {
            GenericLogger<TraceLogger>.RecordInfo("FileTransferMonitor begin");

            // Paths are read again on every pass, so edits to ProtocolDir.ini take effect without
            // restarting the process.
            for (; ; )
            {
                string orgCal2LisDir = String.Empty;
                string orgLis2CalDir = String.Empty;
                // If the ini file is missing or lacks a tag, that value stays empty; the steps
                // below then treat it as a non-remote path and do nothing for that direction.
                ReadShareDir(out orgCal2LisDir, out orgLis2CalDir);

                UpdateLisState(orgCal2LisDir, orgLis2CalDir);

                bool worksheetHandled = HandleWorksheet(orgLis2CalDir);
                bool resultHandled = HandleResult(orgCal2LisDir);
                // When either direction moved files, the loop repeats at once so a backlog drains
                // quickly; the one-second pause applies only to idle passes.
                if (!worksheetHandled && !resultHandled)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Reads lines of the form "Cal2Lis=\\host\out" and "Lis2Cal=\\host\in", giving cal2Lis =
        /// "\\host\out". Tags match case-sensitively at the start of the line, and values are not
        /// trimmed. A repeated tag overwrites the earlier value until both are found, after which
        /// reading stops.
        /// </summary>
        private static void ReadShareDir(out string cal2Lis, out string lis2Cal)
        {
            cal2Lis = string.Empty;
            lis2Cal = string.Empty;

            string cal2LisTag = "Cal2Lis=";
            string lis2CalTag = "Lis2Cal=";

            string protocolDirPath = Path.Combine(ServerAppEnvironment.LisCommunicationDir, "ProtocolDir.ini");
            try
            {
                // FileShare.ReadWrite allows the read even while another process holds the ini
                // file open for writing.
                using (FileStream fs = new FileStream(protocolDirPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        while (!sr.EndOfStream)
                        {
                            string lineStr = sr.ReadLine();

                            if (!string.IsNullOrEmpty(lineStr))
                            {
                                if (lineStr.StartsWith(cal2LisTag))
                                {
                                    cal2Lis = lineStr.Substring(cal2LisTag.Length);
                                }
                                else if (lineStr.StartsWith(lis2CalTag))
                                {
                                    lis2Cal = lineStr.Substring(lis2CalTag.Length);
                                }
                            }

                            if (!string.IsNullOrEmpty(cal2Lis) && !string.IsNullOrEmpty(lis2Cal))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown; any other failure is logged, and the out
                // values keep whatever was parsed before the failure.
                if (ex.IsCritialException())
                {
                    throw;
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
        }

        /// <summary>
        /// Only UNC paths count as remote: "\\host\lis" gives true, while "C:\lis" and an empty
        /// string give false.
        /// </summary>
        private static bool IsRemoteDir(string dir)
        {
            return !string.IsNullOrEmpty(dir) && dir.StartsWith(@"\\");
        }

        /// <summary>
        /// Writes "Cal2LisState=ON/OFF" and "Lis2CalState=ON/OFF" to LisState.ini, but only when at
        /// least one path is remote. A non-remote direction is always recorded as OFF.
        /// </summary>
        private static void UpdateLisState(string orgCal2LisDir,string orgLis2CalDir)
        {
            bool isRemoteCal2LisDir = IsRemoteDir(orgCal2LisDir);
            bool isRemoteLis2CalDir = IsRemoteDir(orgLis2CalDir);

            if (!isRemoteCal2LisDir && !isRemoteLis2CalDir)
            {
                return;
            }

            try
            {
                string cal2LisTag = "Cal2LisState=";
                string lis2CalTag = "Lis2CalState=";
                string cal2LisState = string.Empty;
                string lis2CalState = string.Empty;
                string currCal2LisState = "OFF";
                string currLis2CalState = "OFF";
                string stateFilePath = Path.Combine(ServerAppEnvironment.LisCommunicationDir, "LisState.ini");

                //read states
                if (File.Exists(stateFilePath))
                {
                    // Loads the states written last time. If the file does not exist, both stay
                    // empty and so differ from ON or OFF, which forces a first write.
                    using (FileStream fs = new FileStream(stateFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            while (!sr.EndOfStream)
                            {
                                string lineStr = sr.ReadLine();
                                if (!string.IsNullOrEmpty(lineStr))
                                {
                                    if (lineStr.StartsWith(cal2LisTag))
                                    {
                                        cal2LisState = lineStr.Substring(cal2LisTag.Length);
                                    }
                                    else if (lineStr.StartsWith(lis2CalTag))
                                    {
                                        lis2CalState = lineStr.Substring(lis2CalTag.Length);
                                    }
                                }
                            }
                        }
                    }
                }

                //refresh states
                if (isRemoteCal2LisDir)
                {
                    // Reachability is probed with Directory.Exists on the UNC path, so an
                    // unreachable or missing share reads as OFF.
                    currCal2LisState = Directory.Exists(orgCal2LisDir) ? "ON" : "OFF";
                }
                if (isRemoteLis2CalDir)
                {
                    currLis2CalState = Directory.Exists(orgLis2CalDir) ? "ON" : "OFF";
                }

                //write states
                if (cal2LisState != currCal2LisState
                    || lis2CalState != currLis2CalState)
                {
                    // The file is written only when a state changed. For example, if the stored
                    // Cal2LisState=ON and the share can no longer be reached, the current state is
                    // OFF and both lines are rewritten.
                    if (!File.Exists(stateFilePath))
                    {
                        if (!FileSystemOperator.CreateFile(stateFilePath, true))
                        {
                            GenericLogger<TraceLogger>.RecordInfo("ProxyMainForm.UpdateLisState create file {0} failed", stateFilePath);
                        }
                    }
                    if (File.Exists(stateFilePath))
                    {
                        // FileMode.Truncate needs an existing file, which is why creation is
                        // attempted first. FileShare.None keeps readers out while the two lines
                        // are written.
                        using (FileStream fs = new FileStream(stateFilePath, FileMode.Truncate, FileAccess.Write, FileShare.None))
                        {
                            using (StreamWriter sw = new StreamWriter(fs))
                            {
                                sw.WriteLine(cal2LisTag + currCal2LisState);
                                sw.WriteLine(lis2CalTag + currLis2CalState);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.IsCritialException())
                {
                    throw;
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
        }

        /// <summary>
        /// Moves every file from the remote Lis2Cal share into the local Lis2Cal_Internal folder,
        /// creating that folder if needed. It returns true when the share held any files, even if
        /// some could not be read, and false when the share was empty or was not listed.
        /// </summary>
        private static bool HandleWorksheet(string dirPath)
        {
            if (!IsRemoteDir(dirPath))
            {
                return false;
            }

            try
            {
                string[] files = Directory.GetFiles(dirPath);
                if (files != null && files.Length > 0)
                {
                    string lis2CalInternalDir = Path.Combine(ServerAppEnvironment.LisCommunicationDir, "Lis2Cal_Internal");
                    if (!Directory.Exists(lis2CalInternalDir))
                    {
                        if (!FileSystemOperator.CreateDir(lis2CalInternalDir, true))
                        {
                            return true;
                        }
                    }

                    foreach (string orgFilePath in files)
                    {
                        byte[] fileContent = null;
                        try
                        {
                            // An IOException, for example from a file still locked by its writer,
                            // skips only that file. The file stays on the share and is tried again
                            // on the next pass.
                            fileContent = File.ReadAllBytes(orgFilePath);
                        }
                        catch (IOException ex)
                        {
                            GenericLogger<ExceptionLogger>.RecordInfo(ex);
                            continue;
                        }
                        // The file keeps its name, and FileMode.Create overwrites any internal
                        // file with the same name.
                        string internalFilePath = Path.Combine(lis2CalInternalDir, Path.GetFileName(orgFilePath));

                        if (fileContent != null && fileContent.Length > 0)
                        {
                            using (FileStream fs = new FileStream(internalFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                            {
                                fs.Write(fileContent, 0, fileContent.Length);
                            }
                        }
                        // The source is deleted after the copy step. A zero-length file is
                        // therefore removed without being copied.
                        FileSystemOperator.DeleteFile(orgFilePath);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                if (ex.IsCritialException())
                {
                    throw;
                }

                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }

            return false;
        }

        /// <summary>
        /// Mirror of HandleWorksheet in the other direction: moves files from local
        /// Cal2Lis_Internal onto the remote Cal2Lis share. The internal folder is not created here;
        /// if it is absent, the method returns false.
        /// </summary>
        private static bool HandleResult(string dirPath)
        {
            if (!IsRemoteDir(dirPath))
            {
                return false;
            }

            string cal2LisInternalDir = Path.Combine(ServerAppEnvironment.LisCommunicationDir, "Cal2Lis_Internal");
            if (!Directory.Exists(cal2LisInternalDir))
            {
                return false;
            }

            try
            {
                string[] files = Directory.GetFiles(cal2LisInternalDir);
                if (files != null && files.Length > 0)
                {
                    foreach (string internalFilePath in files)
                    {
                        byte[] fileContent = null;
                        try
                        {
                            fileContent = File.ReadAllBytes(internalFilePath);
                        }
                        catch (IOException ex)
                        {
                            GenericLogger<ExceptionLogger>.RecordInfo(ex);
                            continue;
                        }
                        // The destination keeps the internal file's name on the share, and an
                        // existing file of that name is overwritten.
                        string orgFilePath = Path.Combine(dirPath, Path.GetFileName(internalFilePath));

                        if (fileContent != null && fileContent.Length > 0)
                        {
                            using (FileStream fs = new FileStream(orgFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                            {
                                fs.Write(fileContent, 0, fileContent.Length);
                            }
                        }
                        // The internal file is deleted once its content has been written to the
                        // share, or at once if it was empty.
                        FileSystemOperator.DeleteFile(internalFilePath);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                if (ex.IsCritialException())
                {
                    throw;
                }

                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }

            return false;
        }

        /// <summary>
        /// Disposes the designer container, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ShowInTaskbar set to false, together with the minimized, hidden state, leaves the
        /// process with no visible window or taskbar button.
        /// </summary>
        private void InitializeComponent()
        {
            this.ShowInTaskbar = false;

            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Text = "ProxyMainForm";
        }
    }

}

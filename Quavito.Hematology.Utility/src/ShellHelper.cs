/*
 * Runs external programs and shell actions, and reports what happened. ExecShell feeds one command
 * to a hidden cmd.exe and returns its standard output. ProcessHelper starts processes, runs them
 * to completion while capturing both output streams, asks every process of a given name to close
 * its top-level windows, and wraps Process property reads so that non-critical exceptions are
 * logged and turned into fallback values. The result types carry those outcomes; EndProcessResult
 * owns the Process objects it collects and disposes them with itself. ProcessExecuteStatusRecorder
 * gathers error lines from any thread and writes either them or a single OK line to a file.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Globalization;

using Quavito.Hematology.Logger;


#endregion

namespace Quavito.Hematology.Utility {
    
    public static class ShellHelper {
        #region Methods

        /// <summary>
        /// ExecShell,return the result..
        /// </summary>
        public static string ExecShell(string shellCommand) {
            // A null or empty command is rejected here, before any process is created.
            if (string.IsNullOrEmpty(shellCommand)) {
                throw new ArgumentNullException("shellCommand");
            }
            string result = string.Empty;

            // Returns everything cmd.exe writes to standard output during the session, not only
            // the command's own output. Writing "exit" after the command ends cmd, which closes
            // its output so ReadToEnd can return; without it the read would block for as long as
            // cmd waits for input.
            using (Process p = new Process()) {
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;

                p.Start();
                p.BeginErrorReadLine();
                p.StandardInput.WriteLine(shellCommand);
                p.StandardInput.WriteLine("exit");
                result = p.StandardOutput.ReadToEnd();

                return result;
            }
        }
        #endregion
    }
    
    // ProcessHelper
    // Usage document
    // http://msdn.microsoft.com/en-us/library/system.diagnostics.process.aspx
    // 
    // Win API document
    // Shell32 API
    // http://msdn.microsoft.com/en-us/library/bb762262
    // ShellExecute function
    // http://msdn.microsoft.com/en-us/library/bb762153
    // User32 API
    // http://msdn.microsoft.com/en-us/library/dd145679.aspx
    // 
    public class ProcessHelper {
        #region Ctor
        
        private ProcessHelper() {
        }
        #endregion

        #region FilePath
        
        /// <summary>
        /// Quotes a path that contains a space so it stays one token on a command line. For
        /// example, " C:\My Tools\a.exe " is trimmed and then wrapped to "C:\My Tools\a.exe" with
        /// quotes. A path with no space comes back trimmed and unquoted, and null or empty comes
        /// back unchanged. Each end is checked on its own, so a path that already has a leading
        /// quote only gains a trailing one.
        /// </summary>
        public static string CheckAndWrapCommandPath(string path) {
            if (string.IsNullOrEmpty(path)) {
                return path;
            }

            path = path.Trim();

            const char fieldSeperator = ' ';
            var needWrap = path.Contains(fieldSeperator);
            if (!needWrap) {
                return path;
            }
            
            if (!path.StartsWith("\"")) {
                path = "\"" + path;
            }
            if (!path.EndsWith("\"")) {
                path = path + "\"";
            }
            return path;
        }
        #endregion

        #region Shell execute
        
        /// <summary>
        /// Opens a file or document through the shell with the "open" verb, no parameters and a
        /// normal window, and returns the ShellExecuteError value unchanged for the caller to
        /// inspect.
        /// </summary>
        public static Shell32NativeMethods.ShellExecuteError ShellOpen(IntPtr hwnd, string file, string directory) {
            var shellError = Shell32NativeMethods.ShellExecute(
                hwnd,
                "open",
                file,
                string.Empty,
                directory,
                User32NativeMethods.ShowWindowCommandType.ShowNormal);
            return shellError;
        }
        
        /// <summary>
        /// Same ShellExecute call as ShellOpen, but with the "explore" verb on the directory itself
        /// and no separate working directory.
        /// </summary>
        public static Shell32NativeMethods.ShellExecuteError ShellExplore(IntPtr hwnd, string directory) {
            var shellError = Shell32NativeMethods.ShellExecute(
                hwnd,
                "explore",
                directory,
                string.Empty,
                string.Empty,
                User32NativeMethods.ShowWindowCommandType.ShowNormal);
            return shellError;
        }
        #endregion

        #region Start
        
        /// <summary>
        /// Starts a program through the shell with no redirection and returns the running Process,
        /// which the caller then owns and must dispose. Returns null without starting anything when
        /// filepath is null or empty or when workingDirectory or arguments is null. Also returns
        /// null when Start reports false or throws one of the three caught exception types, each of
        /// which is logged; any other exception propagates.
        /// </summary>
        public static Process ShellStart(
            string filepath, string workingDirectory, string arguments,
            bool nowindow, ProcessWindowStyle windowStyle) {
            if ((string.IsNullOrEmpty(filepath))
                || (workingDirectory == null)
                || (arguments == null)) {
                return null;
            }

            try {
                var process = new Process();
                var startInfo = process.StartInfo;
                startInfo.FileName = filepath;
                startInfo.WorkingDirectory = workingDirectory;
                startInfo.Arguments = arguments;
                // Redirection cannot be combined with UseShellExecute, so all three streams are
                // left unredirected here.
                startInfo.UseShellExecute = true;
                startInfo.RedirectStandardInput = false;
                startInfo.RedirectStandardOutput = false;
                startInfo.RedirectStandardError = false;
                startInfo.CreateNoWindow = nowindow;
                startInfo.WindowStyle = windowStyle;
                var started = process.Start();
                return started ? process : null;
            } catch (ObjectDisposedException ex) {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            } catch (InvalidOperationException ex) {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            } catch (Win32Exception ex) {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Runs a program to completion and captures its exit code, standard output and standard
        /// error. Unlike ShellStart, invalid arguments throw ArgumentNullException, and it does not
        /// return until the process has exited. Non-critical exceptions are logged, and the partly
        /// filled result is returned as it stood when the exception occurred.
        /// </summary>
        public static SynchronousExecuteProcessResult SynchronousExecuteWithStdOutputs(
            string filePath, string workingDirectory, string arguments,
            bool noWindow, ProcessWindowStyle windowStyle) {
            if (string.IsNullOrEmpty(filePath)) {
                throw new ArgumentNullException("filePath");
            }
            if (workingDirectory == null) {
                throw new ArgumentNullException("workingDirectory");
            }
            if (arguments == null) {
                throw new ArgumentNullException("arguments");
            }

            var result = new SynchronousExecuteProcessResult();
            try {
                using (var syncProcess = new Process()) {
                    var startInfo = syncProcess.StartInfo;
                    startInfo.FileName = filePath;
                    startInfo.WorkingDirectory = workingDirectory;
                    startInfo.Arguments = arguments;
                    startInfo.UseShellExecute = false;
                    startInfo.RedirectStandardInput = true;
                    startInfo.RedirectStandardOutput = true;
                    startInfo.RedirectStandardError = true;
                    startInfo.CreateNoWindow = noWindow;
                    startInfo.WindowStyle = windowStyle;
                    bool started = syncProcess.Start();
                    result.StartOK = started;
                    if (!started) {
                        return result;
                    }

                    // Closing the child's input tells it that no more input will come, so a
                    // program that reads standard input does not wait forever.
                    syncProcess.StandardInput.Close();
                    // Standard error is drained on a separate task while this thread drains
                    // standard output. If either pipe were left unread, a child that fills that
                    // pipe would block, and the other read would never reach its end.
                    var errorTask = Task.Factory.StartNew(() => ReadStdStream(syncProcess.StandardError));
                    var output = ReadStdStream(syncProcess.StandardOutput);
                    // Blocks until the error stream has been read to its end.
                    var error = errorTask.Result;

                    syncProcess.WaitForExit();

                    result.ExitCode = syncProcess.ExitCode;

                    // Both streams are read to the end before waiting for exit. Output and Error
                    // keep their empty defaults when the process did not start.
                    result.Output = output;
                    result.Error = error;

                    return result;
                }
            } catch (Exception ex) {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex)) {
                    throw;
                }
                return result;
            } finally {
                // Traces the call's arguments and the result, but only when the process did not
                // start, including when an exception was thrown before Start succeeded.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !result.StartOK,
                    "ProcessHelper.SynchronousExecuteWithStdOutputs:fail, filePath is {0}, workingDirectory is {1}, arguments is {2}, noWindow is {3}, windowStyle is {4}, result is {5}.",
                    filePath, workingDirectory, arguments, noWindow, windowStyle, result);
            }
        }
        
        /// <summary>
        /// Asks every running process with the given name to close by closing its top-level
        /// windows; nothing is killed. Each process gets one item in the result:
        /// CloseTopLevelWindows when posting succeeded, otherwise Fail. The returned result holds
        /// the Process objects from GetProcessesByName, so the caller should dispose it. If
        /// enumeration throws a non-critical exception, the items collected so far are returned.
        /// </summary>
        public static EndProcessResult GracefullyEndWindowProcess(string processName) {
            if (string.IsNullOrEmpty(processName)) {
                throw new ArgumentNullException("processName");
            }

            var result = new EndProcessResult();
            try {
                var processes = Process.GetProcessesByName(processName);
                foreach (var process in processes) {
                    var endResult = EndProcessOperateResult.Fail;
                    if (endResult == EndProcessOperateResult.Fail) {
                        var closeSendOK = FindAndPostCloseTopLevelWindows(process);
                        endResult = closeSendOK ? EndProcessOperateResult.CloseTopLevelWindows : endResult;
                    }
                    result.AddEndProcessResultItem(process, endResult);
                }
                return result;
            } catch (Exception ex) {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex)) {
                    throw;
                }
                return result;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo(
                    "ProcessHelper.GracefullyEndWindowProcess:finished, processName is {0}, ret is {1}.",
                    processName, result);
            }
        }
        
        /// <summary>
        /// Reading ProcessName can throw, for example when the process has exited or none is
        /// associated. Null input or a non-critical exception yields an empty string.
        /// </summary>
        public static string GetProcessName(Process process) {
            if (process == null) {
                return string.Empty;
            }

            try {
                return process.ProcessName;
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Same wrapping as GetProcessName for the Id property; null input or a non-critical
        /// failure yields null rather than a number.
        /// </summary>
        public static int? GetProcessId(Process process) {
            if (process == null) {
                return null;
            }

            try {
                return process.Id;
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Reading Modules can throw, for example when access to the target process is denied; null
        /// input and non-critical failures yield null.
        /// </summary>
        public static ProcessModuleCollection GetModules(Process process) {
            if (process == null) {
                return null;
            }

            try {
                return process.Modules;
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return null;
            }
        }
        #endregion

        #region WaitForExit & Kill
        
        /// <summary>
        /// Waits up to timeout milliseconds. Returns true only if the process exited within that
        /// time; null input and non-critical exceptions give false.
        /// </summary>
        public static bool WaitForExit(Process process, int timeout) {
            if (process == null) {
                return false;
            }

            try {
                var exited = process.WaitForExit(timeout);
                return exited;
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return false;
            }
        }
        #endregion

        #region Assistant methods
        
        /// <summary>
        /// Finds the process's top-level windows and calls PostWmClose on each one. It returns
        /// false when no windows are found. Otherwise it returns true when no post failed with an
        /// error code outside 1400 and 2, or when the process has already exited. For example,
        /// three windows where one post fails with 1400 give a failure count of 0, so the result is
        /// true. The finally block traces the counters whether the method returns or throws.
        /// </summary>
        private static bool FindAndPostCloseTopLevelWindows(Process process) {
            var processId = 0;
            var findTopLevelWindows = false;
            var topLevelWindowsCount = 0;
            var postFailCount = 0;
            try {
                processId = process.Id;

                var topLevelWindows = User32NativeMethods.FindTopLevelWindows(processId);
                findTopLevelWindows = (topLevelWindows != null);
                topLevelWindowsCount = topLevelWindows == null ? 0 : topLevelWindows.Count;

                if (topLevelWindowsCount <= 0) {
                    return false;
                }

                foreach (var hwnd in topLevelWindows) {
                    var postOK = User32NativeMethods.PostWmClose(hwnd);
                    if (!postOK) {
                        // The error code is read right after the failed call, before any other
                        // native call can overwrite it.
                        var lastError = Marshal.GetLastWin32Error();
                        var tolerantError =
                            (lastError == 1400)
                            || (lastError == 2);
                        if (!tolerantError) {
                            postFailCount += postOK ? 0 : 1;
                        }
                    }
                }

                var success = (postFailCount <= 0) || process.HasExited;
                return success;
            } catch (Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
                return false;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo(
                    "ProcessHelper.FindAndPostCloseTopLevelWindows:finished, processId is {0}, findTopLevelWindows is {1}, topLevelWindowsCount is {2}, postFailCount is {3}.",
                    processId, findTopLevelWindows, topLevelWindowsCount, postFailCount);
            }
        }
        
        /// <summary>
        /// Reads the stream one character at a time until EndOfStream reports true, which waits for
        /// more data or for the stream to end. A stream holding "ab" takes two reads and returns
        /// "ab"; a null stream gives an empty string.
        /// </summary>
        private static string ReadStdStream(StreamReader stream) {
            if (stream == null) {
                return string.Empty;
            }

            StringBuilder buffer = new StringBuilder();
            char[] chars = new char[] { ' ' };
            var endOfFile = false;
            endOfFile = stream.EndOfStream;
            while (!endOfFile) {
                var length = stream.Read(chars, 0, chars.Length);
                for (var i = 0; i < length; i++) {
                    buffer.Append(chars[i]);
                }

                endOfFile = stream.EndOfStream;
            }
            return buffer.ToString();
        }
        #endregion
    }
    
    /// <summary>
    /// Value object for SynchronousExecuteWithStdOutputs. StartOK is false until Start succeeds,
    /// and Output and Error stay empty unless they are filled.
    /// </summary>
    public class SynchronousExecuteProcessResult : IEquatable<SynchronousExecuteProcessResult> {
        #region Properties
        
        public bool StartOK {
            get {
                return startOK;
            }
            set {
                startOK = value;
            }
        }
        
        public int ExitCode {
            get {
                return exitCode;
            }
            set {
                exitCode = value;
            }
        }
        
        public string Output {
            get {
                return output;
            }
            set {
                output = value;
            }
        }
        
        public string Error {
            get {
                return error;
            }
            set {
                error = value;
            }
        }
        #endregion

        #region Data
        private bool startOK;
        private int exitCode;
        private string output = string.Empty;
        private string error = string.Empty;
        #endregion

        #region Equals, overrides
        
        public static bool operator ==(SynchronousExecuteProcessResult obj1, SynchronousExecuteProcessResult obj2) {
            return ObjectHelper.Equals(obj1, obj2);
        }
        
        public static bool operator !=(SynchronousExecuteProcessResult obj1, SynchronousExecuteProcessResult obj2) {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        
        /// <summary>
        /// Two results are equal when all four fields match; output and error are compared with
        /// string equality, so two nulls also match.
        /// </summary>
        public bool Equals(SynchronousExecuteProcessResult other) {
            return !ReferenceEquals(other, null)
                && startOK == other.startOK
                && exitCode == other.exitCode
                && output == other.output
                && error == other.error;
        }
        
        public override bool Equals(object obj) {
            return Equals(obj as SynchronousExecuteProcessResult);
        }
        
        /// <summary>
        /// Hashes only on the exit code, which stays consistent with Equals because equal results
        /// always share an exit code.
        /// </summary>
        public override int GetHashCode() {
            return exitCode;
        }
        
        /// <summary>
        /// Output is left out of the text, so trace lines stay short even when a program prints a
        /// lot.
        /// </summary>
        public override string ToString() {
            return string.Format(CultureInfo.CurrentCulture,
                "SynchronousExecuteProcessResult(startOK={0}, exitCode={1}, error={2})",
                startOK, exitCode, error);
        }
        #endregion
    }
    
    /// <summary>
    /// Pairs a Process with the close outcome recorded for it; Process and EndOperateResult are
    /// named views of the base pair's First and Second.
    /// </summary>
    public class EndProcessResultItem : Pair<Process, EndProcessOperateResult>, IDisposable {
        #region Data
        private bool isDisposed;
        #endregion

        #region Ctor
        
        public EndProcessResultItem(Process srcProcess, EndProcessOperateResult srcEndOperateResult)
            : base(srcProcess, srcEndOperateResult) {
        }
        
        ~EndProcessResultItem() {
            Dispose(false);
        }
        #endregion

        #region Properties
        
        public Process Process {
            get {
                return this.First;
            }
            set {
                this.First = value;
            }
        }
        
        public EndProcessOperateResult EndOperateResult {
            get {
                return this.Second;
            }
            set {
                this.Second = value;
            }
        }
        #endregion

        #region Overrides
        
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Formats the process as name(id), for example "notepad(1234)". When the id cannot be
        /// read, the null formats as empty and the parentheses are dropped; when the name cannot be
        /// read, only "(1234)" remains.
        /// </summary>
        public override string ToString() {
            var process = this.Process;
            var processName = ProcessHelper.GetProcessName(process);
            var processId = string.Format(CultureInfo.CurrentCulture,
                "{0}", ProcessHelper.GetProcessId(process));
            var processString = string.Empty;
            processString += processName;
            processString += string.IsNullOrEmpty(processId) ? string.Empty : "(" + processId + ")";

            return string.Format(CultureInfo.CurrentCulture,
                "EndProcessResultItem(Process={0}, EndOperateResult={1})",
                processString, this.EndOperateResult);
        }
        
        /// <summary>
        /// Disposes the held Process and sets the reference to null, so a later call finds nothing
        /// left to dispose.
        /// </summary>
        protected virtual void Dispose(bool isDisposing) {
            isDisposed = true;
            if (this.Process != null) {
                this.Process.Dispose();
                this.Process = null;
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Owns the items it collects, and through them their Process objects; disposing this result
    /// disposes every item and empties the list.
    /// </summary>
    public class EndProcessResult : DisposableObjectBase {
        #region Data
        private List<EndProcessResultItem> endingProcessesResult = new List<EndProcessResultItem>();
        #endregion

        #region Properties
        
        public List<EndProcessResultItem> EndingProcessesResult {
            get {
                return endingProcessesResult;
            }
        }
        #endregion

        #region Methods
        
        public void AddEndProcessResultItem(Process process, EndProcessOperateResult endOperateResult) {
            endingProcessesResult.Add(new EndProcessResultItem(process, endOperateResult));
        }
        #endregion

        #region Overrides
        
        public override string ToString() {
            // Items are joined with "+", each item rendered by its own ToString.
            var endingString = string.Join("+", endingProcessesResult);

            return string.Format(CultureInfo.CurrentCulture,
                "EndProcessResult(endingProcessesResult={0})",
                endingString);
        }
        
        protected override void Dispose(bool isDisposing) {
            base.Dispose(isDisposing);
            endingProcessesResult.ForEach(p => p.Dispose());
            endingProcessesResult.Clear();
        }
        #endregion
    }

    #region Process Status Reporting
    
    /// <summary>
    /// Collects error lines from any thread and writes a status file. All three fields are read and
    /// written only under lock(this). Errors accumulate: RecordStatus does not clear them, so each
    /// write contains every error added so far.
    /// </summary>
    public class ProcessExecuteStatusRecorder {
        #region Contants
        public const string DefaultStatusOK = "OK";
        #endregion

        #region Data
        // protected by this
        private string path = string.Empty;
        // protected by this
        private string ok = DefaultStatusOK;
        // protected by this
        private List<string> errors = new List<string>();
        #endregion

        #region DefaultInstance
        
        public static ProcessExecuteStatusRecorder DefaultInstance {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// One shared recorder for the whole process, created when the class is first used.
        /// </summary>
        private static ProcessExecuteStatusRecorder defaultInstance = new ProcessExecuteStatusRecorder();
        #endregion

        #region Record
        
        public void SetPath(string outputFilePath) {
            lock (this) {
                this.path = outputFilePath;
            }
        }
        
        public void AddError(string error) {
            lock (this) {
                errors.Add(error);
            }
        }
        
        /// <summary>
        /// Copies the path and the lines under the lock, then writes the file outside it, so slow
        /// file I/O does not block AddError or SetPath. With no errors the file holds the single
        /// line "OK"; otherwise it holds one line per error in the order they were added.
        /// </summary>
        public void RecordStatus() {
            string newPath = string.Empty;
            string[] contents = null;
            lock (this) {
                newPath = this.path;

                var noError = errors.Count <= 0;
                contents = noError ? new string[] { ok } : errors.ToArray();
            }
            FileSystemOperator.WriteAllLines(newPath, contents);
        }
        #endregion
    }
    #endregion
}

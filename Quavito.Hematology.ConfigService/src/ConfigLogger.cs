/*
 * Provides the logging used by the config service: a static ConfigLogger front end filters
 * messages by level and forwards them to whichever IConfigLogger is current. Until a real logger
 * is installed, an in-memory EmptyLogger keeps recent entries, and CheckAndInitLogger swaps in a
 * ConfigLoggerImpl and replays those entries into it. ConfigLoggerImpl writes CSV lines to a
 * rotating set of numbered files under a Log directory. It creates its directory and files lazily
 * and closes the writer when a file reaches its size limit or a write fails, so the next write
 * picks another file. ConfigReflectionLogger instead binds to a logger type found at run time
 * through reflection.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Diagnostics;

namespace Quavito.Hematology.ConfigService
{
    /// <summary>
    /// Forwards log calls through MethodInfo objects that Create binds to an instance of another
    /// type. An instance built by the parameterless constructor has no methods bound, stays IsEmpty
    /// and drops every call.
    /// </summary>
    public class ConfigReflectionLogger : IConfigLogger
    {
        protected ConfigReflectionLogger()
        {
        }

        /// <summary>
        /// Create calls this constructor only after all three methods were found, so a non-empty
        /// instance has every method bound.
        /// </summary>
        protected ConfigReflectionLogger(object inputlogger,
            System.Reflection.MethodInfo loggerSetPath,
            System.Reflection.MethodInfo loggerLogMsg,
            System.Reflection.MethodInfo loggerLogExp)
        {
            this.Logger = inputlogger;
            this.SetSaveFileMethod = loggerSetPath;
            this.LogMsgMethod = loggerLogMsg;
            this.LogExceptionMethod = loggerLogExp;
            isEmpty = false;
        }

        private readonly object Logger;
        private readonly System.Reflection.MethodInfo SetSaveFileMethod;
        private readonly System.Reflection.MethodInfo LogMsgMethod;
        private readonly System.Reflection.MethodInfo LogExceptionMethod;

        /// <summary>
        /// True only for the fallback instance that Create returns when binding failed and
        /// needThrowException is false.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
        }
        private bool isEmpty = true;

        /// <summary>
        /// Kept on this wrapper only. ConfigLogger.CanWrite reads it, and it is not passed to the
        /// wrapped object.
        /// </summary>
        public ConfigLogLevel Level { get; set; }

        /// <summary>
        /// Instantiates genericLoggerImpl by its full name, using a case-insensitive lookup and the
        /// parameterless constructor. It then looks up the non-public instance methods
        /// SetSaveFileImpl, RecordInfoImpl(string) and RecordInfoImpl(Exception), each lookup
        /// running only if the previous one succeeded. A null type, an instance that could not be
        /// created or a missing method all end in the catch: with needThrowException the exception
        /// is rethrown, otherwise an empty logger is returned.
        /// </summary>
        public static ConfigReflectionLogger Create(Type genericLoggerImpl, bool needThrowException)
        {
            object inputlogger = null;
            System.Reflection.MethodInfo loggerSetPath = null;
            System.Reflection.MethodInfo loggerLogMsg = null;
            System.Reflection.MethodInfo loggerLogExp = null;
            try
            {
                if (null == genericLoggerImpl)
                {
                    throw new ArgumentNullException("genericLoggerImpl");
                }
                inputlogger = genericLoggerImpl.Assembly.CreateInstance(genericLoggerImpl.FullName, true);
                // GetMethod by name alone throws AmbiguousMatchException if SetSaveFileImpl is
                // overloaded, and that also lands in the catch.
                loggerSetPath = null == inputlogger ? null : genericLoggerImpl.GetMethod(
                        "SetSaveFileImpl",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                loggerLogMsg = null == loggerSetPath ? null : genericLoggerImpl.GetMethod(
                        "RecordInfoImpl",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                        null, new Type[] { typeof(string) }, null);
                loggerLogExp = null == loggerLogMsg ? null : genericLoggerImpl.GetMethod(
                        "RecordInfoImpl",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                        null, new Type[] { typeof(Exception) }, null);
                // A null here means one of the three lookups failed, since each later lookup is
                // skipped once an earlier one returns null. The throw routes that case into the
                // same fallback as any other exception.
                if (null == loggerLogExp)
                {
                    throw new InvalidOperationException();
                }
                return new ConfigReflectionLogger(inputlogger, loggerSetPath, loggerLogMsg, loggerLogExp);
            }
            catch (System.Exception)
            {
                if (needThrowException)
                {
                    throw;
                }
                return new ConfigReflectionLogger();
            }
        }

        /// <summary>
        /// Uses 10 files of at most 10485760 bytes each, which differs from ConfigLoggerImpl's own
        /// defaults of 5 and 1048576.
        /// </summary>
        public bool SetSaveFile(string dirPath, string fileName)
        {
            return SetSaveFile(dirPath, fileName, 10, 10485760);
        }

        /// <summary>
        /// Returns false on an empty instance. Otherwise the bound method's result is unboxed to
        /// bool, so that method must return bool, and exceptions thrown inside it arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        public bool SetSaveFile(string dirPath, string fileName, int count, int size)
        {
            if (null == this.SetSaveFileMethod)
            {
                return false;
            }
            return (bool)this.SetSaveFileMethod.Invoke(this.Logger, new object[] { dirPath, fileName, count, size });
        }

        public void RecordInfo(string info)
        {
            // SetSaveFileMethod is non-null only when all three methods were bound, so it also
            // serves as the check for LogMsgMethod.
            if (null != SetSaveFileMethod)
            {
                this.LogMsgMethod.Invoke(this.Logger, new object[] { info });
            }
        }

        public void RecordInfo(string format, params object[] args)
        {
            // Formatting happens before the empty check, so a malformed format string throws
            // FormatException even on an empty instance.
            string tmpText = string.Format(format, args);
            if (null != SetSaveFileMethod)
            {
                this.LogMsgMethod.Invoke(this.Logger, new object[] { tmpText });
            }
        }

        public void RecordInfo(System.Exception exp)
        {
            if (exp == null)
            {
                return;
            }
            if (null != SetSaveFileMethod)
            {
                this.LogExceptionMethod.Invoke(this.Logger, new object[] { exp });
            }
        }
    }

    /// <summary>
    /// Writes each message as one CSV line to a set of numbered log files and moves to another file
    /// once one passes contextSize bytes. All state touching the writer is guarded by SyncObject.
    /// </summary>
    public class ConfigLoggerImpl : IConfigLogger, IDisposable
    {
        /// <summary>
        /// The default file name and limits (5 files, 1048576 bytes) apply until SetSaveFile
        /// replaces them. No directory is set yet, so CreateLogFile refuses to open anything before
        /// then.
        /// </summary>
        public ConfigLoggerImpl()
        {
            this.filecount = DefaultFileCount;
            this.contextSize = DefaultContextSize;
            this.logFileName = "GenericLogger.log";
        }

        private string parentPath;
        private string logFileName;
        /// <summary>
        /// Size threshold in bytes. Once the writer's position reaches it, the writer is closed and
        /// the next write opens another file.
        /// </summary>
        private int contextSize;
        /// <summary>
        /// Number of rotating file names. It also sets the zero-padding width of the file index: 5
        /// gives one digit and 10 gives two.
        /// </summary>
        private int filecount;
        private const int DefaultFileCount = 5;
        private const int DefaultContextSize = 1048576;

        /// <summary>
        /// Null until the first successful CreateLogFile, and null again after CloseWriter or
        /// Dispose. WriteLine recreates it on demand.
        /// </summary>
        private StreamWriter writer;
        private bool isDisposed;
        private readonly object SyncObject = new object();
        /// <summary>
        /// Computed once when the type is initialized, quoted for CSV, and reused as the first
        /// column of every line.
        /// </summary>
        private static readonly string internalProcessNameInCsvFormat = GetProcessNameInCsvFormat();

        public ConfigLogLevel Level { get; set; }

        public bool IsRecord
        {
            get { return isRecord; }
            set { isRecord = value; }
        }
        /// <summary>
        /// When false, every RecordInfo overload returns before formatting or writing.
        /// </summary>
        private bool isRecord = true;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool SetSaveFile(string dirPath, string fileName)
        {
            return this.SetSaveFileImpl(dirPath, fileName, DefaultFileCount, DefaultContextSize);
        }

        public bool SetSaveFile(string dirPath, string fileName, int count, int size)
        {
            return this.SetSaveFileImpl(dirPath, fileName, count, size);
        }

        /// <summary>
        /// Builds five columns: process name, managed thread id, local timestamp with milliseconds,
        /// caller file and line, and the quoted message. A null message becomes an empty quoted
        /// field.
        /// </summary>
        public void RecordInfo(string info)
        {
            if (!isRecord)
            {
                return;
            }
            if (null == info)
            {
                info = string.Empty;
            }
            string[] databuf = new string[5];
            GetCallStackInfo(databuf);
            databuf[4] = ChangeCSVstring(info);
            WriteLine(string.Join(",", databuf));
        }

        /// <summary>
        /// Produces the same five columns, but args are formatted into the message first, so a
        /// placeholder without a matching argument throws FormatException to the caller.
        /// </summary>
        public void RecordInfo(string format, params object[] args)
        {
            if (!isRecord)
            {
                return;
            }
            if (null == format)
            {
                format = string.Empty;
            }
            string[] databuf = new string[5];
            GetCallStackInfo(databuf);
            databuf[4] = ChangeCSVstring(String.Format(format, args));
            WriteLine(string.Join(",", databuf));
        }

        /// <summary>
        /// Writes a multi-line block instead of a CSV line. It holds the timestamp in the current
        /// culture's format, the exception type, message, source and stack trace, and the inner
        /// exception's text, followed by blank lines from the trailing AppendLine.
        /// </summary>
        public void RecordInfo(System.Exception exp)
        {
            if (exp == null)
            {
                return;
            }
            if (!isRecord)
            {
                return;
            }
            StringBuilder data = new StringBuilder();
            data.AppendLine(DateTime.Now.ToString() + ":\tException " + "\t" + exp.GetType().ToString());
            data.AppendLine("ExceptionMessage   :\t " + exp.Message);
            data.AppendLine("ExceptionSource    :\t" + exp.Source);
            data.AppendLine("ExceptionStackTrace:\t " + exp.StackTrace);
            data.AppendLine("Inner Exception :\t " + exp.InnerException);
            data.AppendLine("\n");
            WriteLine(data.ToString());
        }

        /// <summary>
        /// Sets isDisposed under the lock, so WriteLine calls that start afterward return false
        /// instead of reopening a file.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            lock (SyncObject)
            {
                if (writer != null)
                {
                    this.writer.Dispose();
                    this.writer = null;
                }
                isDisposed = true;
            }
        }

        /// <summary>
        /// Stores the new location and limits, then opens the file immediately under the lock. The
        /// result is CreateLogFile's, so false means validation, directory creation, path selection
        /// or file opening failed.
        /// </summary>
        protected bool SetSaveFileImpl(string dirPath, string fileName, int count, int size)
        {
            bool result = false;
            lock (this.SyncObject)
            {
                logFileName = fileName;
                parentPath = dirPath;
                filecount = count;
                contextSize = size;
                result = CreateLogFile();
            }
            return result;
        }

        /// <summary>
        /// Writes and flushes one entry, opening a file first if none is open. The finally closes
        /// the writer after any caught I/O or encoding failure, and after a write that pushed the
        /// stream position to contextSize or beyond. With writer null again, the next call goes
        /// through CreateLogFile and TryCreateLogPath to pick a file. For example, with contextSize
        /// 1048576 the write that ends at byte 1048600 still succeeds and returns true, and only
        /// the following write opens another file.
        /// </summary>
        protected virtual bool WriteLine(string data)
        {
            lock (this.SyncObject)
            {
                if (isDisposed)
                {
                    return false;
                }
                bool needRefresh = false;
                bool isValid = true;
                try
                {
                    if (writer == null)
                    {
                        // The lock on SyncObject is re-entrant for the same thread, so
                        // CreateLogFile taking it again does not block.
                        CreateLogFile();
                        if (writer == null)
                        {
                            return false;
                        }
                    }
                    this.writer.WriteLine(data);
                    writer.Flush();
                    if (writer.BaseStream.Position >= contextSize)
                    {
                        needRefresh = true;
                    }
                    // The finally still runs before this value is returned, so the size-limit
                    // close also happens on a successful write.
                    return true;
                }
                catch (EncoderFallbackException)
                {
                    isValid = false;
                }
                catch (ArgumentException)
                {
                    isValid = false;
                }
                catch (PathTooLongException)
                {
                    isValid = false;
                }
                catch (DirectoryNotFoundException)
                {
                    isValid = false;
                }
                catch (IOException)
                {
                    isValid = false;
                }
                catch (UnauthorizedAccessException)
                {
                    isValid = false;
                }
                catch (NotSupportedException)
                {
                    isValid = false;
                }
                catch (ObjectDisposedException)
                {
                    isValid = false;
                }
                finally
                {
                    // needRefresh is set only after a successful flush, so this closes either a
                    // writer that failed or a file that is full.
                    if (!isValid || needRefresh)
                    {
                        CloseWriter();
                    }
                }
            }
            // Reached only when one of the listed exceptions was caught.
            return false;
        }

        private static string GetProcessNameInCsvFormat()
        {
            using (Process prc = Process.GetCurrentProcess())
            {
                return ChangeCSVstring(prc.ProcessName);
            }
        }
        /// <summary>
        /// Fills columns 0 to 3 of databuf. StackTrace(2, true) skips this method and the
        /// RecordInfo overload that called it, so frame 0 is whatever called RecordInfo. Without
        /// debug symbols the file name is null and the line is 0, which gives (Line:0).
        /// </summary>
        private static void GetCallStackInfo(string[] databuf)
        {
            databuf[0] = internalProcessNameInCsvFormat;
            databuf[1] = Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture);
            databuf[2] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
            StackTrace stack = new StackTrace(2, true);
            databuf[3] = stack.GetFrame(0).GetFileName() + "(Line:" + stack.GetFrame(0).GetFileLineNumber().ToString(CultureInfo.InvariantCulture) + ")";
            databuf[3] = ChangeCSVstring(databuf[3]);
        }

        /// <summary>
        /// Only wraps the text in double quotes, so abc becomes "abc".
        /// </summary>
        private static string ChangeCSVstring(string str)
        {
            string resultstr;
            resultstr = "\"" + str + "\"";
            return resultstr;
        }

        /// <summary>
        /// Builds a numbered file name by putting the zero-padded index between the base name and
        /// the extension of logFileName, then joins it to parentPath. For example,
        /// App_ConfigTrace.log with index 3 and digitCount 2 gives App_ConfigTrace03.log. An
        /// invalid name fails the whole call, while an extension that cannot be read is dropped.
        /// </summary>
        private bool TryGetFilePath(int index, int digitCount, out string path)
        {
            path = string.Empty;
            string logExceptFilepath = string.Empty;
            try
            {
                logExceptFilepath = Path.GetFileNameWithoutExtension(logFileName);
            }
            catch (System.ArgumentException)
            {
                return false;
            }
            string tmpExtname = string.Empty;
            try
            {
                tmpExtname = Path.GetExtension(logFileName);
            }
            catch (System.ArgumentException)
            {
                tmpExtname = string.Empty;
            }
            try
            {
                // Produces a standard numeric format such as D2, which pads the index with leading
                // zeros to that many digits.
                string strdigit = string.Format(null, "D{0}", digitCount);
                string strLogIndex = index.ToString(strdigit, CultureInfo.InvariantCulture);
                string finalname = string.Format(null, "{0}{1}{2}", logExceptFilepath, strLogIndex, tmpExtname);
                path = Path.Combine(parentPath, finalname);
                return true;
            }
            catch (System.ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Makes sure parentPath exists and grants the Everyone group (WorldSid) full control,
        /// inherited by subfolders and files. A new directory is created with that rule, while an
        /// existing one has the rule merged into its current ACL and written back. The listed
        /// exceptions return false, and any other exception reaches the caller.
        /// </summary>
        private bool CreateDirecory()
        {
            bool isError = false;
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(parentPath);
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                InheritanceFlags inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                FileSystemAccessRule accessRule = new FileSystemAccessRule(
                    sid,
                    FileSystemRights.FullControl,
                    inheritanceFlags,
                    PropagationFlags.None,
                    AccessControlType.Allow);
                if (!directoryInfo.Exists)
                {
                    DirectorySecurity dirSecurity = new DirectorySecurity();
                    dirSecurity.AddAccessRule(accessRule);
                    directoryInfo.Create(dirSecurity);
                }
                else
                {
                    DirectorySecurity security = directoryInfo.GetAccessControl();
                    bool result;
                    // ModifyAccessRule with Add merges the rule into the existing entries, and its
                    // out flag is not consulted.
                    security.ModifyAccessRule(AccessControlModification.Add, accessRule, out result);
                    directoryInfo.SetAccessControl(security);
                }
                return true;
            }
            catch (System.ArgumentException)
            {
                isError = true;
            }
            catch (System.IO.IOException)
            {
                isError = true;
            }
            catch (System.Security.SecurityException)
            {
                isError = true;
            }
            catch (UnauthorizedAccessException)
            {
                isError = true;
            }
            catch (NotSupportedException)
            {
                isError = true;
            }

            return !isError;
        }

        /// <summary>
        /// Chooses the numbered file to append to by scanning from index 0 upward and stopping at
        /// the first file that does not exist or is smaller than contextSize. If all filecount
        /// files exist and are full, the one with the oldest last-write time is deleted and its
        /// path returned, so it starts empty. For example, with filecount 3, files 0 and 1 full and
        /// file 2 missing, file 2 is chosen. With all three full and file 1 written least recently,
        /// file 1 is deleted and reused.
        /// </summary>
        private bool TryCreateLogPath(out string path)
        {
            path = string.Empty;
            DateTime minTime = DateTime.MaxValue;
            // The number of digits in filecount sets the padding width: 5 gives 1 (indexes 0 to
            // 4), 10 gives 2 (00 to 09) and 100 gives 3.
            int digitCount = filecount.ToString(CultureInfo.InvariantCulture).Length;
            string filePathtoDel = string.Empty;
            string tmpPath = string.Empty;
            bool isFindLogPath = false;
            try
            {
                for (int i = 0; i < filecount; i++)
                {
                    if (!TryGetFilePath(i, digitCount, out tmpPath))
                    {
                        return false;
                    }
                    if (!File.Exists(tmpPath))
                    {
                        isFindLogPath = true;
                        break;
                    }
                    // The oldest time is updated before the size test, but a deletion happens only
                    // when the scan ran through every index without breaking.
                    DateTime accessDate = File.GetLastWriteTime(tmpPath);
                    if (accessDate < minTime)
                    {
                        minTime = accessDate;
                        filePathtoDel = tmpPath;
                    }
                    FileInfo info = new FileInfo(tmpPath);
                    if (info.Length < contextSize)
                    {
                        isFindLogPath = true;
                        break;
                    }
                }
                // When the loop ended by break, tmpPath still holds the file it stopped on.
                path = isFindLogPath ? tmpPath : filePathtoDel;
                if (!isFindLogPath)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                return true;
            }
            catch (DirectoryNotFoundException)
            {
                path = string.Empty;
                return false;
            }
            catch (PathTooLongException)
            {
                path = string.Empty;
                return false;
            }
            catch (System.IO.IOException)
            {
                path = string.Empty;
                return false;
            }
            catch (ArgumentNullException)
            {
                path = string.Empty;
                return false;
            }
            catch (ArgumentException)
            {
                path = string.Empty;
                return false;
            }
            catch (NotSupportedException)
            {
                path = string.Empty;
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                path = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Opens the writer for appending. It validates the stored settings, ensures the directory
        /// exists, picks a path through TryCreateLogPath and adds an Everyone full-control rule to
        /// the file, creating the file empty if it is missing. It then opens the file for writing
        /// and seeks to the end. writer is assigned only as the last step, so every failure returns
        /// false before it changes.
        /// </summary>
        private bool CreateLogFile()
        {
            if (String.IsNullOrEmpty(parentPath))
            {
                return false;
            }
            if (String.IsNullOrEmpty(logFileName))
            {
                return false;
            }
            if (this.filecount <= 0)
            {
                return false;
            }
            if (this.contextSize <= 0)
            {
                return false;
            }
            if (!CreateDirecory())
            {
                return false;
            }
            string path = string.Empty;
            if (!TryCreateLogPath(out path))
            {
                return false;
            }
            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            FileSystemAccessRule accessRule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow);
            FileSecurity FileSecurity = null;
            FileStream fs = null;
            lock (SyncObject)
            {
                try
                {
                    if (File.Exists(path))
                    {
                        FileSecurity = File.GetAccessControl(path);
                        FileSecurity.AddAccessRule(accessRule);
                        File.SetAccessControl(path, FileSecurity);
                    }
                    else
                    {
                        FileSecurity = new FileSecurity();
                        FileSecurity.AddAccessRule(accessRule);
                        using (File.Create(path, 1024, FileOptions.None, FileSecurity))
                        {
                        }
                    }
                    // FileShare.Read lets other readers open the log while it is in use. The seek
                    // makes new lines follow the existing content instead of overwriting it.
                    fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);
                    if (fs.CanSeek)
                    {
                        fs.Seek(0, SeekOrigin.End);
                    }
                    writer = new StreamWriter(fs, Encoding.UTF8);
                }
                catch (ArgumentNullException)
                {
                    return false;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
                catch (ArgumentException)
                {
                    return false;
                }
                catch (DirectoryNotFoundException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (NotSupportedException)
                {
                    return false;
                }
                catch (PathTooLongException)
                {
                    return false;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (System.IO.IOException)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Closing the StreamWriter also closes the underlying FileStream. writer is cleared in
        /// every case, so WriteLine opens a file again next time.
        /// </summary>
        private void CloseWriter()
        {
            try
            {
                writer.Close();
            }
            catch (System.IO.IOException)
            {
                // no cure for this
            }
            catch (System.ObjectDisposedException)
            {
                // no cure for this
            }
            finally
            {
                writer = null;
            }
        }
    }

    /// <summary>
    /// Static front end for the rest of the service. Each Trace, Warning and Error call is filtered
    /// by CanWrite against the current logger's Level and then forwarded, and the logger starts as
    /// the shared EmptyLogger buffer.
    /// </summary>
    static class ConfigLogger
    {
        /// <summary>
        /// Replaced atomically by the setter and by CheckAndInitLogger, so readers see either the
        /// old or the new instance.
        /// </summary>
        static IConfigLogger logger = EmptyLogger.Instance;
        /// <summary>
        /// Set before initialization is attempted, so a failed attempt is not repeated by later
        /// calls.
        /// </summary>
        static bool checkedAndInited;

        public static IConfigLogger Logger
        {
            get
            {
                return logger;
            }
            set
            {
                // Assigning null restores the EmptyLogger, so the Logger property never returns
                // null.
                IConfigLogger switcher = value == null ? EmptyLogger.Instance : value;
                System.Threading.Interlocked.Exchange(ref logger, switcher);
            }
        }

        /// <summary>
        /// The level comes from fileItem, so traces for different kinds of config file can be let
        /// through separately by choosing Level.
        /// </summary>
        public static void Trace(FileTypeItem fileItem, string info)
        {
            ConfigLogLevel level = GetTraceLevel(fileItem);
            if (!CanWrite(level))
            {
                return;
            }
            Logger.RecordInfo(info);
        }

        public static void Trace(FileTypeItem fileItem, string format, params object[] args)
        {
            ConfigLogLevel level = GetTraceLevel(fileItem);
            if (!CanWrite(level))
            {
                return;
            }
            Logger.RecordInfo(format, args);
        }

        public static void Trace(ConfigLogLevel level, string info)
        {
            if (!CanWrite(level))
            {
                return;
            }
            Logger.RecordInfo(info);
        }

        public static void Trace(ConfigLogLevel level, string format, params object[] args)
        {
            if (!CanWrite(level))
            {
                return;
            }
            Logger.RecordInfo(format, args);
        }

        public static void Warning(string info)
        {
            if (!CanWrite(ConfigLogLevel.Warning))
            {
                return;
            }
            Logger.RecordInfo(info);
        }

        public static void Warning(string format, params object[] args)
        {
            if (!CanWrite(ConfigLogLevel.Warning))
            {
                return;
            }
            Logger.RecordInfo(format, args);
        }

        public static void Error(string info)
        {
            if (!CanWrite(ConfigLogLevel.Error))
            {
                return;
            }
            Logger.RecordInfo(info);
        }

        public static void Error(string format, params object[] args)
        {
            if (!CanWrite(ConfigLogLevel.Error))
            {
                return;
            }
            Logger.RecordInfo(format, args);
        }

        public static void Error(bool condition, string info)
        {
            if (!condition || !CanWrite(ConfigLogLevel.Error))
            {
                return;
            }
            Logger.RecordInfo(info);
        }

        public static void Error(bool condition, string format, params object[] args)
        {
            if (!condition || !CanWrite(ConfigLogLevel.Error))
            {
                return;
            }
            Logger.RecordInfo(format, args);
        }

        /// <summary>
        /// Bypasses the level filter and hands the exception straight to the current logger.
        /// </summary>
        public static void RecordInfo(Exception exp)
        {
            Logger.RecordInfo(exp);
        }

        /// <summary>
        /// Returns at once if it has already run or if a logger other than EmptyLogger is
        /// installed. A new ConfigLoggerImpl goes in only if logger still equals EmptyLogger at the
        /// moment of the exchange. Only that instance gets its location set: a Log folder under
        /// ConfigKeeper.UserConfigRootPath, with a name such as MyApp_ConfigTrace.log. Entries
        /// buffered before then are replayed into whichever logger is current.
        /// </summary>
        internal static void CheckAndInitLogger()
        {
            if (checkedAndInited || !object.ReferenceEquals(logger, EmptyLogger.Instance))
            {
                return;
            }
            try
            {
                checkedAndInited = true;
                string logDirectory = ConfigKeeper.UserConfigRootPath;
                logDirectory = System.IO.Path.Combine(logDirectory, "Log");
                string logName = string.Empty;
                using (Process prc = Process.GetCurrentProcess())
                {
                    logName = string.Format("{0}_ConfigTrace.log", prc.ProcessName);
                }
                {
                    ConfigLoggerImpl tmp = new ConfigLoggerImpl();
                    // CompareExchange keeps a logger that another thread assigned through the
                    // Logger setter from being overwritten.
                    Interlocked.CompareExchange(ref logger, tmp, EmptyLogger.Instance);
                    if (object.ReferenceEquals(tmp, logger))
                    {
                        tmp.SetSaveFile(logDirectory, logName);
                    }
                    // The drained entries arrive as one RecordInfo call, so ConfigLoggerImpl
                    // writes them as a single CSV message.
                    EmptyLogger.Instance.WriteToLogger(logger);
                }
            }
            catch (Exception exp)
            {
                // The failure is recorded through the current logger instead of being thrown.
                IConfigLogger localLogger = Logger;
                if (localLogger != null)
                {
                    localLogger.RecordInfo(exp);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps a file item to a trace level. Null gives Trace (0), and a UserSetWithFileConfig
        /// item gives TraceWithFile (2) whatever its path, since the file type is tested first. A
        /// custom-path item gives TraceCstmPath (1), and anything else gives TraceDefault (3).
        /// </summary>
        private static ConfigLogLevel GetTraceLevel(FileTypeItem fileItem)
        {
            if (fileItem == null)
            {
                return ConfigLogLevel.Trace;
            }
            else if (fileItem.FileType == ConfigType.UserSetWithFileConfig)
            {
                return ConfigLogLevel.TraceWithFile;
            }
            else if (fileItem.IsCustomPath)
            {
                return ConfigLogLevel.TraceCstmPath;
            }
            else
            {
                return ConfigLogLevel.TraceDefault;
            }
        }

        /// <summary>
        /// A message passes only when the logger's Level is strictly below the message level. With
        /// the default Level of Trace (0), traces for a null fileItem are dropped while Warning
        /// (50) and Error (100) pass. Setting Level to Warning leaves only Error messages.
        /// </summary>
        private static bool CanWrite(ConfigLogLevel logLevel)
        {
            return Logger.Level < logLevel;
        }
    }

    /// <summary>
    /// Default logger that keeps the newest formatted entries in memory until WriteToLogger hands
    /// them to another logger. Each entry is prefixed with a millisecond timestamp and the managed
    /// thread id.
    /// </summary>
    internal class EmptyLogger : IConfigLogger
    {
        static EmptyLogger instance = new EmptyLogger();
        private const int MaxLogNum = 500;
        /// <summary>
        /// Also serves as the lock object for both adding and draining entries.
        /// </summary>
        Queue<string> content = new Queue<string>(MaxLogNum);
        internal static EmptyLogger Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Defaults to Trace (0), and CanWrite compares against it while this logger is installed.
        /// </summary>
        public ConfigLogLevel Level
        {
            get;
            set;
        }

        public void RecordInfo(string info)
        {
            string tmpText = string.Format("{0} {1} {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"), Thread.CurrentThread.ManagedThreadId, info);
            WriteContent(tmpText);
        }

        public void RecordInfo(string format, params object[] args)
        {
            string tmpText = string.Format(format, args);
            tmpText = string.Format("{0} {1} {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"), Thread.CurrentThread.ManagedThreadId, tmpText);
            WriteContent(tmpText);
        }

        public void RecordInfo(System.Exception exp)
        {
            if (exp != null)
            {
                string tmpText = string.Format("{0} {1} {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"), Thread.CurrentThread.ManagedThreadId, exp.Message);
                tmpText = string.Format("{0}{1}{2}", tmpText, Environment.NewLine, exp.StackTrace);
                WriteContent(tmpText);
            }
        }

        /// <summary>
        /// Drains the queue under the lock, then forwards everything in a single RecordInfo call
        /// outside it. Entries are joined with no separator between them, and an empty queue
        /// forwards nothing.
        /// </summary>
        public void WriteToLogger(IConfigLogger desloger)
        {
            if (desloger == null)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            lock (content)
            {
                while (content.Count > 0)
                {
                    sb.Append(content.Dequeue());
                }
            }
            if (sb.Length > 0)
            {
                desloger.RecordInfo(sb.ToString());
            }
        }

        /// <summary>
        /// When the queue holds 500 entries, the oldest is dropped before the new one is added, so
        /// the 501st entry removes the first.
        /// </summary>
        private void WriteContent(string tmpText)
        {
            lock (content)
            {
                if (content.Count >= MaxLogNum)
                {
                    content.Dequeue();
                }
                content.Enqueue(tmpText);
            }
        }
    }
}

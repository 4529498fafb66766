namespace Quavito.Hematology.Logger
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// GenericLoggerImpl: provide the implementation of the log.
    /// </summary>
    public class GenericLoggerImpl : IDisposable
    {
        private const int DefaultFileCount = 10;
        private const int DefaultContextSize = 10 * 1024 * 1024; //byte

        /// <summary>
        /// The Sync Objects
        /// </summary>
        protected readonly object SyncObject = new object();

        /// <summary>
        /// The internal process name in CSV format
        /// </summary>
        private static readonly string internalProcessNameInCsvFormat = GetProcessNameInCsvFormat();

        /// <summary>
        /// 保存log文件的目录
        /// </summary>
        protected string parentPath;

        /// <summary>
        /// the file of save log
        /// </summary>
        protected string logFileName;

        /// <summary>
        /// 是否记录日志
        /// </summary>
        private bool isRecord = true;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is record.
        /// </summary>
        /// <value><c>true</c> if this instance is record; otherwise, <c>false</c>.</value>
        public bool IsRecord 
        {
            get { return this.isRecord; }
            set
            {
                lock (this.SyncObject)
                {
                    this.isRecord = value;
                    if (value)
                    {
                        this.isDisposed = false;
                    }
                }
            }
        }

        /// <summary>
        /// 日志上下文大小限制。
        /// </summary>
        private int contextSize;

        /// <summary>
        /// 日志循环覆盖文件数量。
        /// </summary>
        private int filecount;

        /// <summary>
        /// 写入文件流的类。
        /// </summary>
        private StreamWriter writer;

        /// <summary>
        /// 是否已经销毁
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Constructor
        /// </summary>
        public GenericLoggerImpl()
        {
            this.filecount = DefaultFileCount;
            this.contextSize = DefaultContextSize;
            this.logFileName = "GenericLogger.log";
        }

        /// <summary>
        /// Dispose the GenericLoggerImpl.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Set the save path.
        /// </summary>
        /// <param name="dirPath">Directory path.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>Is set up path.</returns>
        public bool SetPath(string dirPath, string fileName)
        {
            return this.SetSaveFileImpl(dirPath, fileName, DefaultFileCount, DefaultContextSize);
        }

        /// <summary>
        /// Record daily information with key generation.
        /// </summary>
        /// <param name="exp">Exception object.</param>
        /// <param name="keyPrefix">Key prefix.</param>
        /// <param name="errorCode">Error code.</param>
        /// <param name="now">Now.</param>
        public void RecordDailyInfoWithKeyGeneration(Exception exp, string keyPrefix, string errorCode, DateTime now)
        {
            string key = GernateDailyInfoKey(keyPrefix, errorCode, exp);
            this.RecordDailyInfoImpl(exp, key, now);
        }

        /// <summary>
        /// Record daily information.
        /// </summary>
        /// <param name="exp">Exception object.</param>
        /// <param name="key">Key.</param>
        /// <param name="now">Now.</param>
        public void RecordDailyInfoImpl(Exception exp, string key, DateTime now)
        {
            bool shouldRecord = UpdateDailyRecordTime(key, now);
            if (!shouldRecord)
            {
                return;
            }

            this.RecordInfoImpl(exp);
        }

        /// <summary>
        /// Dispose the file for writer.
        /// </summary>
        /// <param name="isDisposing">Is disposing.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            lock (this.SyncObject)
            {
                if (this.writer != null)
                {
                    this.writer.Dispose();
                    this.writer = null;
                }
                this.isDisposed = true;
            }
        }

        /// <summary>
        /// Set the save file.
        /// </summary>
        /// <param name="dirPath">Directory path.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="count">File count.</param>
        /// <param name="size">Context size.</param>
        /// <returns>Return the save file.</returns>
        protected bool SetSaveFileImpl(string dirPath, string fileName, int count, int size)
        {
            bool result;

            lock (this.SyncObject)
            {
                // Sets the file of save log 
                this.logFileName = fileName;

                // Sets the file of save log 
                this.parentPath = dirPath;
                this.filecount = count;
                this.contextSize = size;
            }

            // create log file
            result = this.CreateLogFile();

            return result;
        }

        /// <summary>
        /// To record information.
        /// </summary>
        /// <param name="info">Information.</param>
        protected void RecordInfoImpl(string info)
        {
            if (!this.isRecord)
            {
                return;
            }

            if (info == null)
            {
                info = string.Empty;
            }

            string[] databuf = new string[5];

            // the call stack info
            GetCallStackInfo(databuf);

            // the callInfo string
            databuf[4] = ChangeCSVstring(info);

            // write to file
            this.WriteLine(string.Join(",", databuf));
        }

        /// <summary>
        /// To record information without file path.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="args">Arguments.</param>
        protected void RecordInfoWithoutFilePathImpl(string format, params object[] args)
        {
            if (!this.isRecord)
            {
                return;
            }

            if (format == null)
            {
                format = string.Empty;
            }

            string logInfo = string.Empty;
            if (args.Length > 0)
            {
                logInfo = string.Format(format, args);
            }
            else
            {
                logInfo = format;
            }

            string[] databuf = new string[]
                {
                    Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture),            // GetThreadId
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff", null),
                    ChangeCSVstring(logInfo)
                };

            // write to file
            this.WriteLine(string.Join(",", databuf));
        }

        /// <summary>
        /// To record information impl.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="args">Argument.</param>
        protected void RecordInfoImpl(string format, params object[] args)
        {
            if (!this.isRecord)
            {
                return;
            }

            if (format == null)
            {
                format = string.Empty;
            }

            string[] databuf = new string[5];

            // the call stack info
            GetCallStackInfo(databuf);

            // the callInfo string
            databuf[4] = ChangeCSVstring(string.Format(format, args));

            // write to file
            this.WriteLine(string.Join(",", databuf));
        }

        /// <summary>
        /// Record the information impl.
        /// </summary>
        /// <param name="exp">Exception object.</param>
        protected void RecordInfoImpl(Exception exp)
        {
            if (exp == null)
            {
                return;
            }

            if (!this.isRecord)
            {
                return;
            }

            StringBuilder strbuilder = new StringBuilder();
            strbuilder.AppendLine(DateTime.Now.ToString() + ":\tException \t" + exp.GetType().ToString());
            strbuilder.AppendLine("ExceptionMessage   :\t " + exp.Message);
            strbuilder.AppendLine("ExceptionSource    :\t" + exp.Source);
            strbuilder.AppendLine("ExceptionStackTrace:\t " + exp.StackTrace);
            strbuilder.AppendLine("Inner Exception :\t " + exp.InnerException);
            strbuilder.AppendLine("\n");

            // write to file
            this.WriteLine(strbuilder.ToString());
        }

        /// <summary>
        /// To write the line.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <returns>To determine whether the interface sees.</returns>
        protected virtual bool WriteLine(string data)
        {
            lock (this.SyncObject)
            {
                if (this.isDisposed)
                {
                    return false;
                }

                bool success = true;
                bool overLen = false;
                try
                {
                    // Create the log file
                    if (this.writer == null)
                    {
                        this.CreateLogFile();
                    }

                    // Don't have the logFile yet, can't write any message, return false, aka can't write the output.
                    if (this.writer == null)
                    {
                        return false;
                    }

                    this.writer.WriteLine(data);
                    this.writer.Flush();

                    // Checks its length
                    if (this.writer.BaseStream.Position >= this.contextSize)
                    {
                        overLen = true;
                    }

                    return true;
                }
                catch (System.Text.EncoderFallbackException)
                {
                    success = false;
                }
                catch (ArgumentException)
                {
                    success = false;
                }
                catch (System.IO.PathTooLongException)
                {
                    success = false;
                }
                catch (System.IO.DirectoryNotFoundException)
                {
                    success = false;
                }
                catch (System.IO.IOException)
                {
                    success = false;
                }
                catch (UnauthorizedAccessException)
                {
                    success = false;
                }
                catch (NotSupportedException)
                {
                    success = false;
                }
                catch (ObjectDisposedException)
                {
                    success = false;
                }
                finally
                {
                    // Deal with the situation of the failure or the file has been closed
                    if (false == success || overLen)
                    {
                        this.CloseWriter();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gernates the daily info key.
        /// </summary>
        /// <param name="keyPrefix">The key prefix.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="exp">The exp.</param>
        /// <returns>The gernate key string.</returns>
        private static string GernateDailyInfoKey(string keyPrefix, string errorCode, Exception exp)
        {
            const string Seperator = " ";
            string expTypeName = exp == null ? string.Empty : exp.GetType().Name;
            return string.Join(Seperator, new string[] { keyPrefix, expTypeName, errorCode });
        }

        private readonly Dictionary<string, DateTime> dailyRecordTimeInternal = new Dictionary<string, DateTime>();
        private object dailyRecordLock = new object();

        /// <summary>
        /// Updates the daily record time.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="now">The now.</param>
        /// <returns>Wheather the key updated.</returns>
        private bool UpdateDailyRecordTime(string key, DateTime now)
        {
            DateTime nowDate = now.Date;
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            bool shouldRecord = false;
            lock (this.dailyRecordLock)
            {
                bool contains = this.dailyRecordTimeInternal.ContainsKey(key);
                DateTime lastTime = contains ? this.dailyRecordTimeInternal[key] : DateTime.MinValue;
                shouldRecord = lastTime != nowDate;
                if (shouldRecord)
                {
                    if (contains)
                    {
                        this.dailyRecordTimeInternal.Clear();
                    }

                    this.dailyRecordTimeInternal[key] = nowDate;
                }
            }

            return shouldRecord;
        }

        /// <summary>
        /// Gets the name of the process name in CSV format.
        /// </summary>
        /// <returns>The in CSV format.</returns>
        private static string GetProcessNameInCsvFormat()
        {
            using (Process curProcess = Process.GetCurrentProcess())
            {
                return ChangeCSVstring(curProcess.ProcessName);
            }
        }

        /// <summary>
        /// Get the call stack info.
        /// </summary>
        /// <param name="databuf">Data buffer.</param>
        private static void GetCallStackInfo(string[] databuf)
        {
            databuf[0] = internalProcessNameInCsvFormat; //GetProcessName 
            databuf[1] = Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture);            // GetThreadId
            databuf[2] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff", null);
            
            // GetSourceFilePath + GetLineNumber
            // 2:It is the stack output for the GetCallStackInfo method method for its parameters is 2
            StackTrace test = new StackTrace(2, true);
            databuf[3] = test.GetFrame(0).GetFileName() +
                  "(Line:" +
                  test.GetFrame(0).GetFileLineNumber().ToString(CultureInfo.InvariantCulture) + ")";

            // Change the format of csv
            databuf[3] = ChangeCSVstring(databuf[3]);
        }

        /// <summary>
        /// Haves the everyone FULLCTRLRULE.
        /// </summary>
        /// <param name="fss">The FileSystemSecurity.</param>
        /// <returns>Have all control rules.</returns>
        private static bool HaveEveryoneFullctrlrule(FileSystemSecurity fss)
        {
            SecurityIdentifier everyone = new SecurityIdentifier(
                WellKnownSidType.WorldSid, null);
            AuthorizationRuleCollection acls = fss.GetAccessRules(true, true, everyone.GetType());
            foreach (AuthorizationRule acl in acls)
            {
                FileSystemAccessRule arc = acl as FileSystemAccessRule;
                if (null != arc && arc.IdentityReference == everyone
                    && arc.FileSystemRights == FileSystemRights.FullControl)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Change data format csv
        /// </summary>
        /// <param name="str">Chars.</param>
        /// <returns>Log information.</returns>
        private static string ChangeCSVstring(string str)
        {
            string loginfo = "\"" + str + "\"";
            return loginfo;
        }

        /// <summary>
        /// Try Get the file path.
        /// </summary>
        /// <param name="index">Index of the file.</param>
        /// <param name="digitCount">Count of the digit.</param>
        /// <param name="path">Path of the file.</param>
        /// <returns>Whether the path has got.</returns>
        private bool TryGetFilePath(int index, int digitCount, out string path)
        {
            path = string.Empty;

            // Get the file name without ext
            string logFileNameNoExt = string.Empty;
            try
            {
                logFileNameNoExt = Path.GetFileNameWithoutExtension(this.logFileName);
            }
            catch (ArgumentException)
            {
                return false;
            }

            // Get the extension
            string ext = string.Empty;
            try
            {
                ext = Path.GetExtension(this.logFileName);
            }
            catch (ArgumentException)
            {
                ext = string.Empty;
            }

            // Get the file path
            try
            {
                string tempString = string.Format(null, "D{0}", digitCount);
                string index2String = index.ToString(tempString, CultureInfo.InvariantCulture);
                string fileName = string.Format(null, "{0}{1}{2}", logFileNameNoExt, index2String, ext);
                path = Path.Combine(this.parentPath, fileName);

                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Create a log directory.
        /// </summary>
        /// <returns>Flag to indicate whether success.</returns>
        private bool CreateDirecory()
        {
            bool result = true;
            try
            {
                DirectoryInfo info = new DirectoryInfo(this.parentPath);
                SecurityIdentifier everyone = new SecurityIdentifier(
                    WellKnownSidType.WorldSid, null);
                InheritanceFlags inherit = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                FileSystemAccessRule acl = new FileSystemAccessRule(everyone,
                    FileSystemRights.FullControl, inherit, PropagationFlags.None,
                    AccessControlType.Allow);

                if (!info.Exists)
                {
                    // Create the directory
                    DirectorySecurity dirSecurity = new DirectorySecurity();
                    dirSecurity.AddAccessRule(acl);
                    info.Create(dirSecurity);
                }
                else
                {
                    // Modify the directory.
                    DirectorySecurity dirSecurity = info.GetAccessControl();
                    if (!HaveEveryoneFullctrlrule(dirSecurity))
                    {
                        bool modified = false;
                        dirSecurity.ModifyAccessRule(AccessControlModification.Add, acl, out modified);
                        info.SetAccessControl(dirSecurity);
                    }
                }
            }
            catch (PlatformNotSupportedException)
            {
                // No access control lists outside Windows: the folder is used as it is.
            }
            catch (ArgumentException)
            {
                result = false;
            }
            catch (IOException)
            {
                result = false;
            }
            catch (System.Security.SecurityException)
            {
                result = false;
            }
            catch (UnauthorizedAccessException)
            {
                result = false;
            }
            catch (NotSupportedException)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 尝试根据文件的时间信息，查找最早创建的文件路径，
        /// 然后返回这个文件的路径。
        /// </summary>
        /// <param name="path">参数返回文件路径。</param>
        /// <returns>flag 标志查找文件路径是否成功。</returns>
        private bool TryCreateLogPath(out string path)
        {
            // 文本创建时间
            path = string.Empty;

            // Set to Max Value
            DateTime maxValue = DateTime.MaxValue;

            // 记日志文件起始编码长度   
            int stringLen = this.filecount.ToString(CultureInfo.InvariantCulture).Length;      

            // Temp, the find of the earliest create file path.
            string earliestFilepath = string.Empty;
            string tmepFilepath = string.Empty;

            // Whether there are some none one to record
            bool someOneHaveNoRecord = false;

            try
            {
                // From 1 to filecount, find the writable file or the earliest file for
                // overwriting.
                for (int i = 0; i < this.filecount; i++)
                {
                    if (!this.TryGetFilePath(i, stringLen, out tmepFilepath))
                    {
                        return false;
                    }

                    // Checks whether the file doesn't exist, to choose it.
                    if (!File.Exists(tmepFilepath))
                    {
                        someOneHaveNoRecord = true;
                        break;
                    }

                    // Get the last time write date the file
                    DateTime fileBirthDate = File.GetLastWriteTime(tmepFilepath);
                    if (fileBirthDate < maxValue)
                    {
                        maxValue = fileBirthDate;
                        earliestFilepath = tmepFilepath;
                    }

                    // Checks whether the file's length less than contextsize, then use it.
                    FileInfo info = new FileInfo(tmepFilepath);
                    if (info.Length < this.contextSize)
                    {
                        someOneHaveNoRecord = true;
                        break;
                    }
                }

                // If find none one to recorde, use the earliest file path.
                path = someOneHaveNoRecord ? tmepFilepath : earliestFilepath;

                // If the file had been created before, delete it and recreate again
                if (false == someOneHaveNoRecord && File.Exists(path))
                {
                    File.Delete(path);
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
            catch (IOException)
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
        /// 使用指定的目录信息来创建日志文件。
        /// 同时创建Writer，指向这个日志文件，准备写入日志
        /// </summary>
        /// <returns>flag:标志是否创建成功。</returns>
        private bool CreateLogFile()
        {
            // Check the parameters
            if (string.IsNullOrEmpty(this.parentPath))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.logFileName))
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

            // Create directory
            if (!this.CreateDirecory())
            {
                return false;
            }

            // Create a file and set the file path
            string filePath = string.Empty;
            if (!this.TryCreateLogPath(out filePath))
            {
                return false;
            }

            try
            {
                // Set the security
                SecurityIdentifier everyone = new SecurityIdentifier(
                    WellKnownSidType.WorldSid, null);
                FileSystemAccessRule acl = new FileSystemAccessRule(
                    everyone, FileSystemRights.FullControl, AccessControlType.Allow);
                FileSecurity fileSecurity = null;
                FileStream stream = null;

                lock (this.SyncObject)
                {
                    // Checks whether the file path contains the file or not
                    if (File.Exists(filePath))
                    {
                        try
                        {
                            fileSecurity = File.GetAccessControl(filePath);
                            fileSecurity.AddAccessRule(acl);
                            File.SetAccessControl(filePath, fileSecurity);
                        }
                        catch (PlatformNotSupportedException)
                        {
                            // No access control lists outside Windows: the file is used as it is.
                        }
                    }
                    else
                    {
                        // Create the log file and set its access rules.
                        fileSecurity = new FileSecurity();
                        fileSecurity.AddAccessRule(acl);

                        // Creates the file and creates the stream writer.
                        using (stream = File.Create(filePath, 1024, FileOptions.None, fileSecurity))
                        {
                        }
                    }

                    // Create file stream
                    // 使用共享模式，文件可以被其他程序读写
                    stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);

                    // Seek the file to the end
                    if (stream.CanSeek)
                    {
                        stream.Seek(0, SeekOrigin.End);
                    }

                    // Use UTF8 encoding
                    this.writer = new StreamWriter(stream, Encoding.UTF8);
                }
                return true;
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
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// 关闭写的对象。
        /// </summary>
        private void CloseWriter()
        {
            try
            {
                this.writer.Close();
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                this.writer = null;
            }
        }
    }

    /// <summary>
    /// GenericLogger: provide the implementation of the log, is a static.
    /// </summary>
    /// <typeparam name="T">The type of the interface.</typeparam>
    public class GenericLogger<T> : GenericLoggerImpl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericLogger&lt;T&gt;"/> class.
        /// </summary>
        protected GenericLogger()
        {
        }

        /// <summary>
        /// The instance
        /// </summary>
        protected static GenericLogger<T> instance = new GenericLogger<T>();

        /// <summary>
        /// Occurs when [info record].
        /// </summary>
        public static event EventHandler<StringInfoEventArgs> InfoRecorded;

        /// <summary>
        /// Gets the log file.
        /// </summary>
        public static string LogFile
        {
            get { return Path.Combine(instance.parentPath, instance.logFileName); }
        }

        /// <summary>
        /// The recorded switch.
        /// </summary>
        /// <param name="val">Enable or Disable.</param>
        public static void Enable(bool val)
        {
            instance.IsRecord = val;

            // Close the writer when diable self.
            if (false == val)
            {
                instance.Dispose(true);
            } 
        }

        /// <summary>
        /// Record information.
        /// </summary>
        /// <param name="info">Information.</param>
        public static void RecordInfo(string info)
        {
            instance.RecordInfoImpl(info);
        }

        /// <summary>
        /// Record information if.
        /// </summary>
        /// <param name="condition">Condition.</param>
        /// <param name="format">Format.</param>
        /// <param name="args">Arguments.</param>
        public static void RecordInfoIf(bool condition, string format, params object[] args)
        {
            if (condition)
            {
                instance.RecordInfoImpl(format, args);
            }
        }

        /// <summary>
        /// Record information.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="args">Arguments.</param>
        public static void RecordInfo(string format, params object[] args)
        {
            instance.RecordInfoImpl(format, args);
        }

        /// <summary>
        /// Record daily information with key generation.
        /// </summary>
        /// <param name="keyPrefix">Key prefix.</param>
        /// <param name="errorCode">Error code.</param>
        /// <param name="exp">Exception object.</param>
        public static void RecordDailyInfoWithKeyGeneration(string keyPrefix, string errorCode, Exception exp)
        {
            instance.RecordDailyInfoWithKeyGeneration(exp, keyPrefix, errorCode, DateTime.Now);
        }

        /// <summary>
        /// Record daily information.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="exp">Exception object.</param>
        public static void RecordDailyInfo(string key, Exception exp)
        {
            instance.RecordDailyInfoImpl(exp, key, DateTime.Now);
        }

        /// <summary>
        /// Record information.
        /// </summary>
        /// <param name="exp">Exception object.</param>
        public static void RecordInfo(Exception exp)
        {
            instance.RecordInfoImpl(exp);
        }

        /// <summary>
        /// Record the stack trace.
        /// </summary>
        public static void RecordStackTrace()
        {
            StackTrace stackTrace = new StackTrace();
            GenericLogger<TraceLogger>.RecordInfo(Environment.NewLine + stackTrace.ToString());
        }

        /// <summary>
        /// Set the save file.
        /// </summary>
        /// <param name="dirPath">Directory path.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>Is set up the file.</returns>
        public static bool SetSaveFile(string dirPath, string fileName)
        {
            return GenericLogger<T>.SetSaveFile(dirPath, fileName, 10, 10 * 1024 * 1024);
        }

        /// <summary>
        /// Sets the save file.
        /// </summary>
        /// <param name="dirPath">Directory path.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="count">File count.</param>
        /// <param name="size">The size of the file.</param>
        /// <returns>Is set the file.</returns>
        public static bool SetSaveFile(string dirPath, string fileName, int count, int size)
        {
            return instance.SetSaveFileImpl(dirPath, fileName, count, size);
        }

        /// <summary>
        /// Write line.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>If writed return true.</returns>
        protected override bool WriteLine(string data)
        {
            bool result = base.WriteLine(data);

            // Event Handler
            if (InfoRecorded != null)
            {
                InfoRecorded(this, new StringInfoEventArgs(data));
            }

            return result;
        }
    }

    /// <summary>
    /// BackRecoveryLogger, inherits from GenericLogger.
    /// </summary>
    public sealed class BackRecoveryLogger : GenericLogger<BackRecoveryLogger>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BackRecoveryLogger"/> class.
        /// </summary>
        private BackRecoveryLogger()
        {
        }
    }

    /// <summary>
    /// AutoStopWatch
    /// </summary>
    public class AutoStopWatch
    {
        private Stopwatch sw = new Stopwatch();
        private List<long> intervalElapsedMilliseconds = new List<long>();

        /// <summary>
        /// Gets the interval elapsed milliseconds.
        /// </summary>
        /// <value>The interval elapsed milliseconds.</value>
        public List<long> IntervalElapsedMilliseconds
        {
            get
            {
                return this.intervalElapsedMilliseconds;
            }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            this.sw.Start();
        }

        /// <summary>
        /// Interrupts this instance.
        /// </summary>
        public void Interrupt()
        {
            // 停止计时器
            this.sw.Stop();

            // 添加ElapsedMilliseconds
            this.intervalElapsedMilliseconds.Add(this.sw.ElapsedMilliseconds);

            // 再次计时
            this.sw.Start();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            // 暂停计时器
            this.sw.Stop();

            // 添加ElapsedMilliseconds
            this.intervalElapsedMilliseconds.Add(this.sw.ElapsedMilliseconds);
        }
    }

    /// <summary>
    /// LisLogger, inherits from GenericLogger.
    /// </summary>
    public sealed class LisLogger : GenericLogger<LisLogger>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LisLogger"/> class.
        /// </summary>
        private LisLogger()
        {
        }
    }

    public class SimplifiedGenericLogger<T> : GenericLoggerImpl
    {
        protected static SimplifiedGenericLogger<T> instance = new SimplifiedGenericLogger<T>();

        protected SimplifiedGenericLogger()
        {
        }

        public static event EventHandler<StringInfoEventArgs> InfoRecorded;

        public static string LogFile
        {
            get { return Path.Combine(instance.parentPath, instance.logFileName); }
        }

        public static void Enable(bool val)
        {
            instance.IsRecord = val;

            if (false == val)
            {
                instance.Dispose(true);
            }
        }

        public static void RecordInfo(string info)
        {
            instance.RecordInfoWithoutFilePathImpl(info);
        }

        /// <summary>
        /// Record information if.
        /// </summary>
        /// <param name="condition">Condition.</param>
        /// <param name="format">Format.</param>
        /// <param name="args">Arguments.</param>
        public static void RecordInfoIf(bool condition, string format, params object[] args)
        {
            if (condition)
            {
                instance.RecordInfoWithoutFilePathImpl(format, args);
            }
        }

        /// <summary>
        /// Record information.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="args">Arguments.</param>
        public static void RecordInfo(string format, params object[] args)
        {
            instance.RecordInfoWithoutFilePathImpl(format, args);
        }

        /// <summary>
        /// Record daily information with key generation.
        /// </summary>
        /// <param name="keyPrefix">Key prefix.</param>
        /// <param name="errorCode">Error code.</param>
        /// <param name="exp">Exception object.</param>
        public static void RecordDailyInfoWithKeyGeneration(string keyPrefix, string errorCode, Exception exp)
        {
            instance.RecordDailyInfoWithKeyGeneration(exp, keyPrefix, errorCode, DateTime.Now);
        }

        /// <summary>
        /// Record daily information.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="exp">Exception object.</param>
        public static void RecordDailyInfo(string key, Exception exp)
        {
            instance.RecordDailyInfoImpl(exp, key, DateTime.Now);
        }

        /// <summary>
        /// Record information.
        /// </summary>
        /// <param name="exp">Exception object.</param>
        public static void RecordInfo(Exception exp)
        {
            instance.RecordInfoImpl(exp);
        }

        /// <summary>
        /// Record the stack trace.
        /// </summary>
        public static void RecordStackTrace()
        {
            StackTrace stackTrace = new StackTrace();
            GenericLogger<TraceLogger>.RecordInfo(Environment.NewLine + stackTrace.ToString());
        }

        /// <summary>
        /// Set the save file.
        /// </summary>
        /// <param name="dirPath">Directory path.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>Is set up the file.</returns>
        public static bool SetSaveFile(string dirPath, string fileName)
        {
            return SetSaveFile(dirPath, fileName, 10, 10 * 1024 * 1024);
        }

        /// <summary>
        /// Sets the save file.
        /// </summary>
        /// <param name="dirPath">Directory path.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="count">File count.</param>
        /// <param name="size">The size of the file.</param>
        /// <returns>Is set the file.</returns>
        public static bool SetSaveFile(string dirPath, string fileName, int count, int size)
        {
            return instance.SetSaveFileImpl(dirPath, fileName, count, size);
        }

        /// <summary>
        /// Write line.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>If writed return true.</returns>
        protected override bool WriteLine(string data)
        {
            bool result = base.WriteLine(data);

            // Event Handler
            if (InfoRecorded != null)
            {
                InfoRecorded(this, new StringInfoEventArgs(data));
            }

            return result;
        }
    }

    public class SimplifiedTraceLogger : SimplifiedGenericLogger<SimplifiedTraceLogger>
    {
        public SimplifiedTraceLogger() : base()
        {
        }
    }
}

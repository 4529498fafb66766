/*
 * Writes trace messages as CSV rows and keeps the loggers in a process-wide registry keyed by
 * name. ListenerLogger turns each message into one row of quoted fields. SystemLoggers creates its
 * single logger eagerly and hands it out by name, and SetDir points every registered logger at a
 * file named after its key in the given directory.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.Globalization;
using System.Threading;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// The class which is used to record somethong with CSV file
    /// </summary>
    public class ListenerLogger : GenericLoggerImpl
    {
        /// <summary>
        /// 记录Trace
        /// </summary>
        /// <param name="message"></param>
        public void RecordInfo(string message)
        {
            #region 追加信息到文件
            // Each row holds five fields in order: process name, managed thread id, local time to
            // the millisecond, caller file and line, then the message.
            Process currentProcess = Process.GetCurrentProcess();
            string[] info = new string[5];
            info[0] = ChangeCSVstring(currentProcess.ProcessName);
            info[1] = Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture);
            info[2] = DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
            // Skipping two frames drops this method and its direct caller, so frame 0 is the code
            // that called that caller, such as the code that called SystemTraceListener.WriteLine.
            // File information depends on debug symbols; without them, GetFileName gives null and
            // the line number is 0.
            StackTrace stackTrace = new StackTrace(2,true);
            info[3] = stackTrace.GetFrame(0).GetFileName() + "(Line:" + stackTrace.GetFrame(0).GetFileLineNumber().ToString(CultureInfo.InvariantCulture) + ")";
            info[3] = ChangeCSVstring(info[3]);
            info[4] = ChangeCSVstring(message);
            WriteLine(string.Join(",",info));
            #endregion
        }

        private static string ChangeCSVstring(string str)
        {
            // Wraps the value in double quotes, so text such as a,b stays in one field; a null
            // value becomes an empty quoted field.
            return "\"" + str + "\"";
        }
    }
    /// <summary>
    /// 已创建的Logger集合
    /// </summary>
    public class SystemLoggers
    {
        /// <summary>
        /// The constructor is private, so only the static field builds the instance; the one logger
        /// registered is stored under the SystemNetLogger key.
        /// </summary>
        private SystemLoggers()
        {
            loggers = new Dictionary<string, ListenerLogger>();
            //创建信使Logger
            loggers[SystemNetLogger] = new ListenerLogger();
        }

        /// <summary>
        /// The instance is created when the type is first initialized, so Instance never returns
        /// null.
        /// </summary>
        private static SystemLoggers instance = new SystemLoggers();
        /// <summary>
        /// 单例
        /// </summary>
        public static SystemLoggers Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 信使日志文件
        /// </summary>
        private const string SystemNetLogger = "SystemNetLogger";
        /// <summary>
        /// 存放已创建的Logger
        /// </summary>
        private Dictionary<string, ListenerLogger> loggers;
        /// <summary>
        /// 根据Key返回对应的Logger
        /// </summary>
        /// <param name="name">key</param>
        /// <returns></returns>
        public ListenerLogger this[string name]
        {
            get
            {
                // A null or empty name throws ArgumentNullException, while an unknown name returns
                // null instead of throwing.
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }
                return loggers.ContainsKey(name) ? loggers[name] : null;
            }
        }
        /// <summary>
        /// 设定Logger目录
        /// </summary>
        /// <param name="dir">Logger目录</param>
        public void SetDir(string dir)
        {
            if (string.IsNullOrEmpty(dir))
            {
                throw new ArgumentNullException("dir");
            }
            foreach (string k in loggers.Keys)
            {
                // Each logger gets the file named after its key, e.g. SystemNetLogger.csv inside
                // dir; a failed SetPath is only traced, and the loop goes on to the next logger.
                if (!loggers[k].SetPath(dir, k + ".csv"))
                {
                    TraceLogger.RecordInfo("SystemLogger.SetDir:fail, k is {0}.", k);
                }
            }
        }
    }
}

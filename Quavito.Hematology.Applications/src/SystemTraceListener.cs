/*
 * Routes System.Diagnostics trace output into the ListenerLogger named by the listener's
 * initializeData string.
 */
using System.Diagnostics;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 包装各个功能模块使用的Logger
    /// </summary>
    public class SystemTraceListener : TraceListener
    {
        /// <summary>
        /// 日志文件
        /// </summary>
        private ListenerLogger logger;

        /// <summary>
        /// 日志文件指定
        /// </summary>
        /// <param name="initializeData">日志名</param>
        public SystemTraceListener(string initializeData)
        {
            // An unknown name leaves logger null, and the listener then drops every message; an
            // empty name makes the indexer throw here.
            logger = SystemLoggers.Instance[initializeData];
        }

        /// <summary>
        /// 写入Trace
        /// </summary>
        /// <param name="message">trace信息</param>
        public override void Write(string message)
        {
            // Write and WriteLine both produce a complete CSV row, so a message sent in pieces
            // through Write becomes several rows.
            if (logger != null)
            {
                logger.RecordInfo(message);
            }
        }

        /// <summary>
        /// 写入一行Trace
        /// </summary>
        /// <param name="message">trace信息</param>
        public override void WriteLine(string message)
        {
            if (logger != null)
            {
                logger.RecordInfo(message);
            }
        }
    }
}

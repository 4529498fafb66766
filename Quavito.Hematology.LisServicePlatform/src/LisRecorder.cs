using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 表示LIS日志发送器。此类为密封类。
    /// </summary>
    public sealed class LisRecorder
    {
        /// <summary>
        /// The class holds only static members, and the private constructor keeps it from being
        /// instantiated.
        /// </summary>
        private LisRecorder()
        {
            
        }

        /// <summary>
        ///  记录内容。
        /// </summary>
        public static void Append(ILisLogger logger, string msg)
        {
            // Only a null logger is skipped.
            if (logger != null)
            {
                logger.Append(msg);
            }
        }

        /// <summary>
        /// 记录内容。
        /// </summary>
        public static void Append(ILisLogger logger, byte[] buffer, int offset, int size)
        {
            // Like the string overload, only a null logger is skipped.
            if (logger != null)
            {
                logger.Append(buffer, offset, size);
            }
        }

        /// <summary>
        /// 记录调试信息。
        /// </summary>
        /// <param name="logger">记录器。</param>
        /// <param name="info">信息。</param>
        public static void RecordInfo(ILisLogger logger, string info)
        {
            // All helpers here treat a null logger as logging switched off, so callers may pass
            // null freely.
            if (logger != null)
            {
                logger.RecordInfo(info);
            }
        }

        /// <summary>
        /// 记录写入的数据。
        /// </summary>
        /// <param name="logger">记录器。</param>
        /// <param name="data">记录的数据。</param>
        /// <param name="offset">记录的偏移。</param>
        /// <param name="length">记录的长度。</param>
        public static void RecordWriteData(ILisLogger logger, byte[] data, int offset, int length)
        {
            if (logger != null)
            {
                logger.RecordWriteData(data, offset, length);
            }
        }

        /// <summary>
        /// 记录读取的数据。
        /// </summary>
        /// <param name="logger">记录器。</param>
        /// <param name="data">记录的数据。</param>
        /// <param name="offset">记录的偏移。</param>
        /// <param name="length">记录的长度。</param>
        public static void RecordReadData(ILisLogger logger, byte[] data, int offset, int length)
        {
            if (logger != null)
            {
                logger.RecordReadData(data, offset, length);
            }
        }

        /// <summary>
        /// 记录调试信息。
        /// </summary>
        /// <param name="logger">记录器。</param>
        /// <param name="format">消息格式。</param>
        /// <param name="args">参数列表。</param>
        public static void RecordInfo(ILisLogger logger, string format, params object[] args)
        {
            if (logger != null)
            {
                logger.RecordInfo(format, args);
            }
        }
        /// <summary>
        /// 如果条件为真时记录调试信息。
        /// </summary>
        /// <param name="condition">条件。</param>
        /// <param name="logger">记录器。</param>
        /// <param name="format">消息格式。</param>
        /// <param name="args">参数列表。</param>
        public static void RecordInfoIf(bool condition, ILisLogger logger, string format, params object[] args)
        {
            // The condition only skips the logging call. The caller still evaluates the format
            // arguments before the call.
            if (condition && logger != null)
            {
                logger.RecordInfo(format, args);
            }
        }

        /// <summary>
        /// 记录调试信息。
        /// </summary>
        /// <param name="logger">记录器。</param>
        /// <param name="exp">异常信息。</param>
        public static void RecordInfo(ILisLogger logger, Exception exp)
        {
            if (logger != null)
            {
                logger.RecordInfo(exp);
            }
        }
        /// <summary>
        /// 记录调试信息。
        /// </summary>
        /// <param name="logger">记录器。</param>
        /// <param name="logKey">关键字。</param>
        /// <param name="exception">异常信息。</param>
        public static void RecordDailyInfo(ILisLogger logger, string logKey, Exception exception)
        {
            if (logger != null)
            {
                logger.RecordDailyInfo(logKey, exception);
            }
        }

        /// <summary>
        /// 记录转换HL7之后的结果。
        /// </summary>
        /// <param name="logger">记录器。</param>
        /// <param name="message">HL7格式的数据。</param>
        /// <param name="result">测试结果</param>
        public static void RecordReceivedResult(ILisLogger logger, List<byte[]> message, object result)
        {
            if (logger != null)
            {
                logger.RecordReceivedResult(message, result);
            }
        }
    }
}

/*
 * Connects the LIS logging and debug interfaces to CellaVisionLabSystemLogger. Info, exception and
 * daily entries are forwarded unchanged. Raw bytes written or read on the link are turned into
 * text with the configured encoding through LisLogAdapterHelper and logged with a "Write:" or
 * "Read:" prefix. Begin, Append, End, RecordReceivedResult and RecordZipInfo do nothing.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Logger;
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 表示 CellaVision Windows 通信服务使用的日志适配器
    /// </summary>
    public class CellaVisionLabSystemLoggerAdapter : ILisLogger, ILisDebug
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so this default encoding is
        /// created first and then replaced by the one the constructor looks up.
        /// </summary>
        private Encoding encoding = Encoding.GetEncoding(CellaVisionEncodings.DefaultEncoding);
        public CellaVisionLabSystemLoggerAdapter(string encodingCodePage)
        {
            var tmp = Encoding.GetEncoding(encodingCodePage);
            this.encoding = tmp == null ? Encoding.Default : tmp;
        }
        public void Begin(object data)
        {
            // N/A
        }
        public void Append(byte[] buffer, int offset, int size)
        {
            // N/A
        }
        public void Append(string msg)
        {
            // N/A
        }
        public void End(object data)
        {
            // N/A
        }
        public void RecordReceivedResult(List<byte[]> message, object result)
        {
            // N/A
        }

        public void RecordInfo(string info)
        {
            CellaVisionLabSystemLogger.RecordInfo(info);
        }
        public void RecordInfo(string format, params object[] args)
        {
            CellaVisionLabSystemLogger.RecordInfo(format, args);
        }
        public void RecordWriteData(byte[] data, int offset, int length)
        {
            // Writes are logged even when the text comes back empty, in which case the entry is
            // just "Write:".
            var strList = "Write:" + LisLogAdapterHelper.GetString(this.encoding, data, offset, length);
            RecordInfo(strList);
        }
        public void RecordReadData(byte[] data, int offset, int length)
        {
            var strList = LisLogAdapterHelper.GetString(this.encoding, data, offset, length);
            // Reads that decode to empty text are skipped, for example an empty slice or a
            // decoding failure, so idle or bad reads add no log lines.
            if (string.IsNullOrEmpty(strList))
                return;
            strList = "Read:" + strList;
            RecordInfo(strList);
        }
        public void RecordInfo(System.Exception exp)
        {
            CellaVisionLabSystemLogger.RecordInfo(exp);
        }
        public void RecordDailyInfo(string logKey, System.Exception exception)
        {
            CellaVisionLabSystemLogger.RecordDailyInfo(logKey, exception);
        }
        public void RecordZipInfo(string fullFilePath, MemoryStream mstream)
        {
            // N/A
        }
    }
}

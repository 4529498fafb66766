/*
 * Extends the debug contract with logging of text, formatted text and exceptions, of bytes written
 * and read, of exceptions under a daily key, and of a memory stream under a zip file path.
 */
using System;
using System.IO;

namespace Quavito.Hematology.LisServicePlatform
{
    public interface ILisLogger : ILisDebug
    {
        #region public methods
        void RecordInfo(String info);

        void RecordWriteData(byte[] data, int offset, int length);

        void RecordReadData(byte[] data, int offset, int length);

        void RecordInfo(String format, params object[] args);

        void RecordInfo(Exception exp);

        void RecordDailyInfo(string logKey, Exception exception);

        void RecordZipInfo(string fullFilePath, MemoryStream mstream);
        #endregion public methods
    }
}

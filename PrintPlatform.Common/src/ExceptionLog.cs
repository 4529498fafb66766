/*
 * Hands an exception to the shared exception logger through GenericLogger's RecordInfo.
 */
using System;
using Quavito.Hematology.Logger;

namespace PrintPlatform.Common
{
    /// <summary>
    /// 打印平台异常日志：写入程序的异常日志文件
    /// </summary>
    public class ExceptionLog
    {
        public static void WriteToLogFile(Exception e)
        {
            GenericLogger<ExceptionLogger>.RecordInfo(e);
        }
    }
}

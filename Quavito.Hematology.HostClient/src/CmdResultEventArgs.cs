/*
 * Wraps the outcome of a command as an error code plus a message. Success is judged from the code
 * alone, and both values are fixed at construction.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 发送命令后,返回消息时传递的参数
    /// </summary>
    public class CmdResultEventArgs : EventArgs
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="errorcode">错误代码</param>
        /// <param name="errMsg">错误信息</param>
        public CmdResultEventArgs(int errorcode, string errMsg)
        {
            ErrorCode = errorcode;
            ErrorMsg = errMsg;
        }

        /// <summary>
        /// 标记是否操作成功
        /// </summary>
        public bool Result
        {
            get
            {
                // Zero is the only success code: code 0 gives true even with a non-empty message,
                // and any other code, negative ones included, gives false.
                return ErrorCode == 0;
            }
        }

        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            get;
            private set;
        }

        /// <summary>
        /// 一个简化的字符串表示形式
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Formatted with the current culture; a null ErrorMsg appears as empty text.
            return string.Format(CultureInfo.CurrentCulture, "CmdResultEventArgs( ErrorCode={0}, ErrorMsg={1})", ErrorCode, ErrorMsg);
        }

    }
}

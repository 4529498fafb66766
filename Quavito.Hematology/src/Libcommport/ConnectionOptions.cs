/*
 * Holds the communication timeouts in seconds. The single field timeOut backs all three
 * properties, so send, receive and listen timeouts are always equal, at 2.
 */
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// 通讯接口设定
    /// </summary>
    public class ConnectionOptions
    {
        #region 字段 & 属性

        /// <summary>
        /// 超时时间
        /// </summary>
        private int timeOut=2;

        /// <summary>
        /// 发送数据超时(单位:秒)
        /// </summary>
        public int SendDataTimeOut
        {
            get
            {
                // BiConnection multiplies this by 1000 for TcpClient's milliseconds, giving 2000.
                return timeOut;
            }
        }

        /// <summary>
        /// 接收数据超时(单位:秒)
        /// </summary>
        public int ReceiveDataTimeOut
        {
            get
            {
                return timeOut;
            }
        }

        /// <summary>
        /// 监听超时(单位:秒)
        /// </summary>
        public int ListenTimeOut
        {
            get
            {
                // Multiplied by 1000 * 1000 into Poll's microseconds, giving 2,000,000.
                return timeOut;
            }
        }

        #endregion
    }
}

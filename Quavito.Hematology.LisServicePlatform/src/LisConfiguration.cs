/*
 * Reads two millisecond timeouts from the application's appSettings and exposes them through one
 * shared instance: the LIS reconnect timeout and the LIS query timeout. The instance is built
 * during type initialization, so each setting is read once, and later edits to the configuration
 * file are not seen by it. A missing, non-numeric or negative value falls back to 15000 ms for
 * reconnect and 10000 ms for query.
 */
using System.Configuration;

namespace Quavito.Hematology.LisServicePlatform
{
    public class LisConfiguration
    {
        private const int DefaultReconnectTimeout = 15000;

        private const int DefaultLisQueryTimeout = 10000;

        /// <summary>
        /// Created eagerly by the static initializer. The constructor is private, so this is the
        /// only instance.
        /// </summary>
        private static LisConfiguration instance = new LisConfiguration();

        private int reconnectTimeout = DefaultReconnectTimeout;

        private int lisQueryTimeout = DefaultLisQueryTimeout;

        private LisConfiguration()
        {
            // The field initializers already hold the defaults, and these calls overwrite both.
            // Each reader returns its own default when the setting is unusable.
            this.reconnectTimeout = ReadReconnectTimeoutFromConfiguration();
            this.lisQueryTimeout = ReadLisQueryTimeoutFromConfiguration();
        }

        public static LisConfiguration Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 启动连接的超时时间，单位为毫秒
        /// </summary>
        public int ReconnectTimeout
        {
            get
            {
                return this.reconnectTimeout;
            }
        }

        /// <summary>
        /// 通讯响应超时时间，单位为毫秒
        /// 在该时间内如果收到医院LIS的回应消息，则发送的消息成功；
        /// 否则，发送失败，检测到超时信号
        /// </summary>
        public int LisQueryTimeout
        {
            get
            {
                return this.lisQueryTimeout;
            }
        }

        internal static int ReadLisQueryTimeoutFromConfiguration()
        {
            string lisQueryTimeoutConfig = ConfigurationManager.AppSettings["LisQueryTimeoutInMilliSeconds"];
            return ReadLisQueryTimeout(lisQueryTimeoutConfig);
        }

        /// <summary>
        /// Parses a raw setting value. "5000" gives 5000, and "0" gives 0 because zero passes the
        /// non-negative check. Null, "abc", "-1" or a number beyond Int32 range fail TryParse or
        /// the check and give 10000.
        /// </summary>
        internal static int ReadLisQueryTimeout(string timeoutConfig)
        {
            int tmp = 0;
            var ok = int.TryParse(timeoutConfig, out tmp);
            var usable = ok && (tmp >= 0);
            return usable ? tmp : DefaultLisQueryTimeout;
        }

        internal static int ReadReconnectTimeoutFromConfiguration()
        {
            string reconnTimeoutConfig = ConfigurationManager.AppSettings["LisReconnectTimeoutInMilliSeconds"];
            return ReadReconnectTimeout(reconnTimeoutConfig);
        }

        /// <summary>
        /// Follows the same rule as ReadLisQueryTimeout but falls back to 15000, so "-20" yields
        /// 15000.
        /// </summary>
        internal static int ReadReconnectTimeout(string timeoutConfig)
        {
            int tmp = 0;
            var ok = int.TryParse(timeoutConfig, out tmp);
            var usable = ok && (tmp >= 0);
            return usable ? tmp : DefaultReconnectTimeout;
        }
    }
}

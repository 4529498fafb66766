/*
 * Holds the logger that the LIS protocol classes write to through the protected internalLogger
 * field. The Logger setter swaps in a new one with Interlocked.Exchange.
 */
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 支持调试信息及异常的基础类
    /// </summary>
    public class LisDebugableObject : ILisDebugableObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcLogger">日志记录器</param>
        public LisDebugableObject(ILisLogger srcLogger)
        {
            internalLogger = srcLogger;
        }

        /// <summary>
        /// 日志记录器
        /// </summary>
        public ILisLogger Logger
        {
            get
            {
                return internalLogger;
            }
            set
            {
                // The exchange replaces the reference atomically; the previous logger is not
                // returned or used.
                System.Threading.Interlocked.Exchange(ref internalLogger, value);
            }
        }

        protected ILisLogger internalLogger;
    }
}

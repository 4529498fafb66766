/*
 * Wraps one operate history record for handlers of an added-history event; the internal
 * constructor rejects null, so History is never null once an instance exists.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 操作历史事件参数
    /// </summary>
    public class OperateHistoryEventArgs : EventArgs
    {
        /// <summary>
        /// 值
        /// </summary>
        private IOperateHistory history;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcHistory">历史</param>
        internal OperateHistoryEventArgs(IOperateHistory srcHistory)
        {
            if (null == srcHistory)
            {
                throw new ArgumentNullException("srcHistory");
            }
            this.history = srcHistory;
        }
        public IOperateHistory History
        {
            get
            {
                return this.history;
            }
        }
        public override string ToString()
        {
            // Formats with the current culture, showing the history through its own ToString
            // result.
            return string.Format(CultureInfo.CurrentCulture, "OperateHistoryEventArgs(history={0})", this.history);
        }
    }
}

/*
 * Event args that carry a polling worker's start argument; only code inside this assembly can
 * create them, and the argument is read-only.
 */
using System;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 激活輪詢工作器參數的事件參數
    /// </summary>
    public class PollingWorkerEnterEventArgs<TStartArg> : EventArgs
    {
        private TStartArg startArg;

        internal PollingWorkerEnterEventArgs(TStartArg srcStartArg)
        {
            this.startArg = srcStartArg;
        }

        /// <summary>
        /// 查詢參數
        /// </summary>
        public TStartArg StartArg
        {
            get
            {
                return startArg;
            }
        }
    }

}

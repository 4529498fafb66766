/*
 * Event data carrying one value of type T, set at construction; handlers can read it but the
 * setter is private.
 */
using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 单一参数的事件参数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SingleEventArgs<T> : EventArgs
    {
        #region

        public T ArgValue
        {
            get;
            private set;
        }

        public SingleEventArgs(T args)
        {
            ArgValue = args;
        }

        #endregion
    }
}

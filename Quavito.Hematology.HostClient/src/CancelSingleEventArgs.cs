/*
 * Carries one value of type T together with the Cancel flag inherited from CancelEventArgs, so a
 * handler can inspect the value and veto the action.
 */
namespace Quavito.Hematology.HostClient
{
    public class CancelSingleEventArgs<T> : System.ComponentModel.CancelEventArgs
    {
        #region ///<构造函数>

        public T ArgValue
        {
            get;
            private set;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="args"></param>
        public CancelSingleEventArgs(T args)
        {
            ArgValue = args;
        }

        #endregion
    }
}

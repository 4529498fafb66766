using System;
using System.ComponentModel;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Runs methods on the thread of an invoker, usually the UI thread of a control. The Try
    /// methods return false instead of throwing when the invoker can no longer take the call,
    /// e.g. its window is gone.
    /// </summary>
    public partial class SwitchThreadWrapper
    {
        private readonly ISynchronizeInvoke invoker;

        public SwitchThreadWrapper(ISynchronizeInvoke srcInvoker)
        {
            this.invoker = srcInvoker;
        }

        public bool TryInvoke(MethodHandle method)
        {
            return TryInvoke(this.invoker, method);
        }

        public bool TryBeginInvoke(MethodHandle method)
        {
            return TryBeginInvoke(this.invoker, method);
        }

        /// <summary>
        /// Runs the method on the invoker's thread and waits for it; without an invoker, or on
        /// its thread already, it runs here.
        /// </summary>
        public static bool TryInvoke(ISynchronizeInvoke invoker, MethodHandle method)
        {
            if (method == null)
            {
                return false;
            }

            try
            {
                if (invoker == null || !invoker.InvokeRequired)
                {
                    method();
                }
                else
                {
                    invoker.Invoke(method, null);
                }

                return true;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Posts the method to the invoker's thread; without an invoker it runs here.
        /// </summary>
        public static bool TryBeginInvoke(ISynchronizeInvoke invoker, MethodHandle method)
        {
            if (method == null)
            {
                return false;
            }

            try
            {
                if (invoker == null)
                {
                    method();
                }
                else
                {
                    invoker.BeginInvoke(method, null);
                }

                return true;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}

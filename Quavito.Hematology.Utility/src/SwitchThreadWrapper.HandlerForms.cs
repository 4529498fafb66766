using System;
using System.ComponentModel;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Instance forms that take an event handler with its arguments, or a one-argument method.
    /// </summary>
    public partial class SwitchThreadWrapper
    {
        public ISynchronizeInvoke Invoker
        {
            get { return this.invoker; }
        }

        /// <summary>
        /// True when a call must be switched to the invoker's thread.
        /// </summary>
        public bool InvokeRequired
        {
            get { return this.invoker != null && this.invoker.InvokeRequired; }
        }

        public bool TryInvoke<TEventArgs>(EventHandler<TEventArgs> handler, object sender, TEventArgs e)
        {
            return handler != null && TryInvoke(this.invoker, () => handler(sender, e));
        }

        public bool TryBeginInvoke<TEventArgs>(EventHandler<TEventArgs> handler, object sender, TEventArgs e)
        {
            return handler != null && TryBeginInvoke(this.invoker, () => handler(sender, e));
        }

        public bool TryBeginInvoke(EventHandler handler, object sender, EventArgs e)
        {
            return handler != null && TryBeginInvoke(this.invoker, () => handler(sender, e));
        }

        public bool TryBeginInvoke<T>(MethodHandle<T> method, T args)
        {
            return method != null && TryBeginInvoke(this.invoker, () => method(args));
        }
    }
}

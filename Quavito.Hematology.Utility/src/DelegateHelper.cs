namespace Quavito.Hematology.Utility
{
    using System;

    /// <summary>
    /// Represents the helper of delegate.
    /// </summary>
    public static class DelegateHelper
    {
        /// <summary>
        /// Raises the event.
        /// </summary>
        /// <param name="handler">The handler of this event.</param>
        /// <param name="sender">The sender of this event.</param>
        public static void RaiseEvent(EventHandler handler, object sender)
        {
            // The handler arrives as a parameter, which is a copy of the delegate reference. A
            // subscriber leaving between this check and the call cannot make it null.
            if (handler != null)
            {
                handler(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the event.
        /// </summary>
        /// <typeparam name="TEventArgs">The type of event args.</typeparam>
        /// <param name="handler">The handler of this event.</param>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">The <see cref="EventArgs"/> of event.</param>
        public static void RaiseEvent<TEventArgs>(EventHandler<TEventArgs> handler, object sender, TEventArgs e) where TEventArgs : EventArgs
        {
            // With no subscribers nothing happens. The args are passed through as given, null
            // included.
            if (handler == null)
            {
                return;
            }

            handler(sender, e);
        }
    }
}

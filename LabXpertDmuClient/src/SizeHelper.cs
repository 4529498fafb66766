/*
 * Keeps one process-wide size class and raises AdjustSizeChanged only when a new value is set;
 * SizeEventArgs carries that new value to subscribers.
 */
using System;

namespace LabXpertDmuClient
{
    public class SizeEventArgs : EventArgs
    {
        public SizeEventArgs(SizeType srcSizeType)
        {
            SizeType = srcSizeType;
        }

        public SizeType SizeType { get; private set; }
    }

    /// <summary>
    /// Holds the current size class and tells the panels when it changes.
    /// </summary>
    public class SizeHelper
    {
        private static readonly SizeHelper instance = new SizeHelper();

        /// <summary>
        /// Starts at Default; the private constructor and the static instance make this the only
        /// copy.
        /// </summary>
        private SizeType curSizeType = SizeType.Default;

        private SizeHelper()
        {
        }

        public static SizeHelper Instance
        {
            get { return instance; }
        }

        public event EventHandler<SizeEventArgs> AdjustSizeChanged;

        public SizeType CurSizeType
        {
            get { return curSizeType; }
            set
            {
                // Setting the same value again returns here without raising the event.
                if (curSizeType == value)
                {
                    return;
                }
                curSizeType = value;
                // The handler is copied before the null check, then called on the setter's thread.
                var handler = AdjustSizeChanged;
                if (handler != null)
                {
                    handler(this, new SizeEventArgs(value));
                }
            }
        }
    }
}

/*
 * Holds a native handle given at construction and exposes it read-only through IHandleAcccessor;
 * it never releases the handle.
 */
using System;

namespace Quavito.Hematology.Utility
{
    public class HandleContainer : IHandleAcccessor
    {
        IntPtr handle = IntPtr.Zero;

        public HandleContainer(IntPtr srcHandle)
        {
            handle = srcHandle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }
    }
}

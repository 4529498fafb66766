/*
 * Holds a native handle plus the value that marks it invalid, and leaves the validity check and
 * the release to subclasses. Disposal, whether explicit or from the finalizer, releases a valid
 * handle and then resets it to the invalid value.
 */
using System;


namespace Quavito.Hematology.Utility
{
    public abstract class MRSimpleSafeHandle : DisposableObjectBase, IHandleAcccessor
    {
        protected readonly IntPtr invalidHandle = IntPtr.Zero;
        protected IntPtr handle = IntPtr.Zero;

        protected MRSimpleSafeHandle(IntPtr srcHandle, IntPtr srcInvalidHandle)
        {
            this.invalidHandle = srcInvalidHandle;
            this.handle = srcHandle;
        }

        internal IntPtr InvalidHandle
        {
            get
            {
                return invalidHandle;
            }
        }

        public IntPtr Handle
        {
            get
            {
                return handle;
            }
        }

        public bool IsInvalid
        {
            get
            {
                return IsInvalidHandle(handle);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (!IsInvalidHandle(handle))
            {
                ReleaseHandle(handle);
            }

            // After this reset, a second Dispose, or the finalizer after an explicit one, skips
            // ReleaseHandle.
            handle = invalidHandle;
        }

        protected abstract bool IsInvalidHandle(IntPtr handleValue);

        protected abstract void ReleaseHandle(IntPtr handleValue);
    }
}

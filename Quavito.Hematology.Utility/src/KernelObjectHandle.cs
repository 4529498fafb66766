namespace Quavito.Hematology.Utility
{
    using System;

    /// <summary>
    /// The kernel object handle.
    /// </summary>
    public abstract class KernelObjectHandle : MRSimpleSafeHandle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KernelObjectHandle"/> class.
        /// </summary>
        /// <param name="srcHandle">
        /// The src handle.
        /// </param>
        /// <param name="srcInvalidHandle">
        /// The src invalid handle.
        /// </param>
        protected KernelObjectHandle(IntPtr srcHandle, IntPtr srcInvalidHandle)
            : base(srcHandle, srcInvalidHandle)
        {
        }

        /// <summary>
        ///     Waits the specified interval until the synchronization object is in the signaled state.
        /// </summary>
        /// <param name="milliseconds">
        /// The time-out interval, in milliseconds.
        /// </param>
        /// <returns>
        /// The kernel object handle wait result.
        /// </returns>
        public KernelObjectHandleWaitResult Wait(uint milliseconds)
        {
            // This waits on this handle only, so the count passed on is 1. Only WAIT_OBJECT_0 and
            // WAIT_ABANDONED_0 can then map to Object and Abandoned.
            var nativeResult = Kernel32NativeMethods.WaitForSingleObject(this.handle, milliseconds);
            return KernelObjectHandleWaitResult.FromNativeWaitResult(nativeResult, 1);
        }
    }
}

namespace Quavito.Hematology.Utility
{
    using System;

    /// <summary>
    /// Event handle.
    /// </summary>
    public class EventHandle : KernelObjectHandle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventHandle"/> class.
        /// </summary>
        /// <param name="srcHandle">The src handle.</param>
        protected EventHandle(IntPtr srcHandle)
            : base(srcHandle, IntPtr.Zero)
        {           
        }

        /// <summary>
        /// Creates the specified manual reset.
        /// </summary>
        /// <param name="manualReset">if set to <c>true</c> [manual reset].</param>
        /// <param name="initialSignaled">if set to <c>true</c> [initial signaled].</param>
        /// <returns>The created <see cref="EventHandle"/> class object.</returns>
        public static EventHandle Create(bool manualReset, bool initialSignaled)
        {
            // A null security attributes pointer gives default security and a handle that child
            // processes do not inherit.
            IntPtr securityAttributes = IntPtr.Zero;
            // Win32 BOOL values: 1 for true, 0 for false.
            UInt32 bManualReSet = (UInt32)(manualReset ? 1 : 0);
            UInt32 initState = (UInt32)(initialSignaled ? 1 : 0);
            // A null name creates an unnamed event that other processes cannot open by name.
            IntPtr pEventName = IntPtr.Zero;
            IntPtr eventHandle = Kernel32NativeMethods.CreateEventW(
                securityAttributes,
                bManualReSet,
                initState,
                pEventName);
            // CreateEvent reports failure with a null handle, not INVALID_HANDLE_VALUE, so only
            // Zero is checked and null is returned.
            return (eventHandle != IntPtr.Zero) ? new EventHandle(eventHandle) : null;
        }

        /// <summary>
        /// Sets this instance.
        /// </summary>
        /// <returns>true or false</returns>
        public bool Set()
        {
            UInt32 ret = Kernel32NativeMethods.SetEvent(handle);
            // SetEvent returns nonzero on success.
            return 0 != ret;
        }    

        /// <summary>
        /// Determines whether the specified handle value is invalid.
        /// </summary>
        /// <param name="handle">The handle to check.</param>
        /// <returns>
        ///   <c>true</c> if the specified handle value is invalid; otherwise, <c>false</c>.
        /// </returns>
        protected static new bool IsInvalidHandleInternal(IntPtr handle)
        {
            // Hides the base check because CreateEvent signals failure with zero.
            return handle == IntPtr.Zero;
        }

        /// <summary>
        /// Determines whether the specified handle value is invalid.
        /// </summary>
        /// <param name="handleValue">The handle to check.</param>
        /// <returns>
        ///   <c>true</c> if the specified handle value is invalid; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleInternal(handleValue);
        }

        /// <summary>
        /// Releases the specified handle value.
        /// </summary>
        /// <param name="handleValue">The handle value.</param>
        protected override void ReleaseHandle(IntPtr handleValue)
        {
            // The CloseHandle result is not checked.
            Kernel32NativeMethods.CloseHandle(handleValue);
        }
    }
}

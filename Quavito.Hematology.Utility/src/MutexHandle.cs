using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Safe handle for mutex handle.
    /// </summary>
    public class MutexHandle : KernelObjectHandle
    {
        /// <summary>
        /// Initializes a new instance of the MutexHandle class.
        /// </summary>
        protected MutexHandle(IntPtr srcHandle)
            : base(srcHandle, IntPtr.Zero)
        {
        }

        /// <summary>
        /// Create mutex.
        /// </summary>
        /// <param name="initialOwner">Initial owner.</param>
        /// <returns>Mutex handler.</returns>
        public static MutexHandle Create(bool initialOwner)
        {
            // Null security attributes give default security.
            IntPtr security = IntPtr.Zero;
            // With 1, the calling thread owns the mutex as soon as it is created.
            UInt32 isInitialOwner = (UInt32)(initialOwner ? 1 : 0);
            // A null name creates an unnamed mutex that other processes cannot open by name.
            IntPtr name = IntPtr.Zero;
            IntPtr handler = Kernel32NativeMethods.CreateMutexW(security, isInitialOwner, name);
            // CreateMutexW returns NULL on failure. Create then returns null without reading the
            // last error, so callers must check for null.
            if (handler != IntPtr.Zero)
            {
                return new MutexHandle(handler);
            }

            return null;
        }

        /// <summary>
        /// Check invalid handle value.
        /// </summary>
        /// <param name="handle">Handle to check.</param>
        /// <returns>Is Invalid or not.</returns>
        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            // Zero is the only value treated as invalid, which matches what CreateMutexW returns
            // on failure.
            return handle == IntPtr.Zero;
        }

        /// <summary>
        /// Checks if the handle is valid.
        /// </summary>
        /// <param name="handleValue">Handle value.</param>
        /// <returns>
        /// Return True when handle value is a invalid value, False otherwise.
        /// </returns>
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return MutexHandle.IsInvalidHandleInternal(handleValue);
        }

        /// <summary>
        /// Manual release handle.
        /// </summary>
        /// <param name="handleValue">Handle value.</param>
        protected override void ReleaseHandle(IntPtr handleValue)
        {
            // The result of CloseHandle is not checked.
            Kernel32NativeMethods.CloseHandle(handleValue);
            handleValue = IntPtr.Zero;
        }
    }
}

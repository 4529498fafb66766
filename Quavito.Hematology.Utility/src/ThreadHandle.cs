/*
 * Wraps a native thread handle from OpenThread as a safe handle. It treats zero as invalid and
 * closes the handle with CloseHandle on release.
 */
using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Utility
{
    public class ThreadHandle : MRSimpleSafeHandle
    {
        internal ThreadHandle(IntPtr srcHandle) : base(srcHandle, IntPtr.Zero) { }

        public static ThreadHandle Open(Kernel32NativeMethods.AccessType access, uint threadId)
        {
            uint processAccess = (uint)access;
            // Zero asks OpenThread for a handle that child processes do not inherit.
            uint inheritHandle = 0u;

            IntPtr hThreadHandle = Kernel32NativeMethods.OpenThread(processAccess, inheritHandle, threadId);
            if (hThreadHandle != IntPtr.Zero)
            {
                return new ThreadHandle(hThreadHandle);
            }

            // Returns null rather than throwing when the thread cannot be opened.
            return null;
        }

        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            // Zero is the failure value OpenThread returns, so it is the only value treated as
            // invalid.
            return handle == IntPtr.Zero;
        }

        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleInternal(handleValue);
        }

        protected override void ReleaseHandle(IntPtr handleValue)
        {
            Kernel32NativeMethods.CloseHandle(handleValue);
            handleValue = IntPtr.Zero;
        }
    }
}

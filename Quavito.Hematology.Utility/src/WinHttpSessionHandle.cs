using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Owns a session handle from WinHttpOpen. A zero handle counts as invalid, and release goes
    /// through WinHttpCloseHandle.
    /// </summary>
    public class WinHttpSessionHandle : MRSimpleSafeHandle
    {
        /// <summary>
        /// Private, so Open is the only way to get an instance, and only with a non-zero handle.
        /// </summary>
        private WinHttpSessionHandle(IntPtr srcHandle) : base(srcHandle, IntPtr.Zero) { }

        /// <summary>
        /// open a WinHttp session
        /// </summary>
        /// <param name="agent">the agent name</param>
        /// <param name="access">AccessType represent the type of WinHttpOpen method invoke when open a WinHttpSessionHandle.</param>
        /// <param name="proxy">represent a proxy name</param>
        /// <param name="proxyByPass">proxyByPass</param>
        /// <param name="flags">the WinHttpOpen flags</param>
        public static WinHttpSessionHandle Open(string agent, WinHttpNativeMethods.WinHttpAccessType access,
                                                string proxy, string proxyByPass, WinHttpNativeMethods.WinHttpFlag flags)
        {
            uint accessType = (uint)access;
            uint optionFlags = (uint)flags;

            IntPtr hSessionHandle = WinHttpNativeMethods.WinHttpOpen(agent, accessType, proxy, proxyByPass, optionFlags);
            // A failed WinHttpOpen gives null rather than an exception, so callers must test the
            // result.
            if (hSessionHandle == IntPtr.Zero)
            {
                return null;
            }

            return new WinHttpSessionHandle(hSessionHandle);
        }

        protected static bool IsInvalidHandleValue(IntPtr handle)
        {
            return handle == IntPtr.Zero;
        }

        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleValue(handleValue);
        }

        protected override void ReleaseHandle(IntPtr handleValue)
        {
            WinHttpNativeMethods.WinHttpCloseHandle(handleValue);
            handleValue = IntPtr.Zero;
        }
    }
}

/*
 * Owns a WinHTTP connection handle opened from a session handle and closes it when the handle is
 * released. Connect returns null for a null session or server name, or when WinHttpConnect yields
 * a zero handle, so a non-null result wraps a nonzero handle.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Quavito.Hematology.Utility
{
    public class WinHttpConnectionHandle : MRSimpleSafeHandle
    {
        private WinHttpConnectionHandle(IntPtr srcHandle) : 
            base(srcHandle, IntPtr.Zero)
        { 
        }


        public static WinHttpConnectionHandle Connect(WinHttpSessionHandle session, string serverName, UInt16 serverPort)
        {
            if (session == null || serverName == null)
            {
                return null;
            }

            // The last argument is WinHttpConnect's reserved parameter, passed as zero.
            IntPtr connectionPtr = WinHttpNativeMethods.WinHttpConnect(session.Handle, serverName, serverPort, 0u);
            if (connectionPtr == IntPtr.Zero)
            {
                return null;
            }

            return new WinHttpConnectionHandle(connectionPtr);
        }


        protected static bool IsInvalidHandleValue(IntPtr handleValue)
        {
            return (handleValue == IntPtr.Zero);
        }
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleValue(handleValue);
        }
        protected override void ReleaseHandle(IntPtr handleValue)
        {
            // Closes the stored handle through WinHttpCloseHandle.
            WinHttpNativeMethods.WinHttpCloseHandle(handleValue);
            handleValue = IntPtr.Zero;
        }
    }
}

using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Safe handle for filter engine.
    /// </summary>
    public class FwpmFilterEngineHandle : MRSimpleSafeHandle
    {
        /// <summary>
        /// Initializes a new instance of the FwpmFilterEngineHandle class.
        /// </summary>
        protected FwpmFilterEngineHandle(IntPtr srcHandle)
            : base(srcHandle, IntPtr.Zero)
        {
        }

        /// <summary>
        /// Create filter engine.
        /// </summary>
        /// <param name="serviceType">Service type.</param>
        /// <returns>File engine handle.</returns>
        public static FwpmFilterEngineHandle Open(FwpuclntNativeMethods.AuthnServiceNameType serviceType)
        {
            // Null server name, authentication info and session open the local engine with default
            // settings.
            IntPtr serverName = IntPtr.Zero;
            IntPtr authentificationInfo = IntPtr.Zero;
            IntPtr session0 = IntPtr.Zero;
            IntPtr engineHandler = IntPtr.Zero;
            // The service type enum is passed as its raw UInt32 value.
            uint status = FwpuclntNativeMethods.FwpmEngineOpen0(serverName, (UInt32)serviceType, authentificationInfo, session0, ref engineHandler);
            bool isSucceed = status == Constants.ERROR_SUCCESS;
            // On failure the status code is discarded and null is returned, so callers cannot see
            // the cause.
            if (!isSucceed)
            {
                return null;
            }

            // From here the safe handle owns the engine handle and closes it with
            // FwpmEngineClose0.
            var engine = new FwpmFilterEngineHandle(engineHandler);
            return engine;
        }

        /// <summary>
        /// Check invalid handle value.
        /// </summary>
        /// <param name="handle">Handle to check.</param>
        /// <returns>Is Invalid or not.</returns>
        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            // Zero is the only value treated as invalid.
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
            return FwpmFilterEngineHandle.IsInvalidHandleInternal(handleValue);
        }

        /// <summary>
        /// Manual release handle.
        /// </summary>
        /// <param name="handleValue">Handle value.</param>
        protected override void ReleaseHandle(IntPtr handleValue)
        {
            // The status returned by FwpmEngineClose0 is not checked.
            FwpuclntNativeMethods.FwpmEngineClose0(handleValue);
            handleValue = IntPtr.Zero;
        }
    }
}

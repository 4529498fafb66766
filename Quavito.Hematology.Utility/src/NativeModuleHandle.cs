/*
 * Wraps a module loaded with the Win32 LoadLibrary call, and releasing the wrapper calls
 * FreeLibrary on it. Zero is both the failure result of LoadLibrary and the invalid value given to
 * the base class, so the null check in Load and IsInvalidHandle use the same sentinel.
 */
using System;

namespace Quavito.Hematology.Utility
{
    public class NativeModuleHandle : MRSimpleSafeHandle
    {
        #region Fields
        private static IntPtr invalidHandleValue = IntPtr.Zero;
        #endregion

        #region Constructor
        protected NativeModuleHandle(IntPtr srcHandle)
            : base(srcHandle, invalidHandleValue)
        {
        }
        #endregion

        #region Methods
        public static NativeModuleHandle Load(string path)
        {
            IntPtr handle = Kernel32NativeMethods.LoadLibrary(path);

            if (handle == IntPtr.Zero)
            {
                // When loading fails, the caller gets null rather than a wrapper around a zero
                // handle, so callers must check the result before using it.
                return null;
            }

            return new NativeModuleHandle(handle);
        }

        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            return handle == NativeModuleHandle.invalidHandleValue;
        }
        #endregion

        #region Overrides
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleInternal(handleValue);
        }

        protected override void ReleaseHandle(IntPtr handleValue)
        {
            Kernel32NativeMethods.FreeLibrary(handleValue);
            handleValue = NativeModuleHandle.invalidHandleValue;
        }
        #endregion
    }
}

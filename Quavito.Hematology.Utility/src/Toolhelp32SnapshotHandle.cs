/*
 * Owns a Toolhelp32 snapshot handle taken for a process and closes it with CloseHandle when
 * disposed. The constructor is protected, so outside subclasses Create is how one is obtained.
 * Create returns null instead of throwing when the snapshot call yields the invalid handle value.
 */
using System;


namespace Quavito.Hematology.Utility
{
    public class Toolhelp32SnapshotHandle : MRSimpleSafeHandle
    {
        protected Toolhelp32SnapshotHandle(IntPtr srcHandle)
            : base(srcHandle, Kernel32NativeMethods.InvalidHandleValue)
        {
        }

        public static Toolhelp32SnapshotHandle Create(Kernel32NativeMethods.Toolhelp32CreateSnapshotFlag flags, int processID)
        {
            IntPtr handle = Kernel32NativeMethods.CreateToolhelp32Snapshot((UInt32)flags, (UInt32)processID);

            // Callers must check for null, because no error detail is kept.
            if (handle == Kernel32NativeMethods.InvalidHandleValue)
            {
                return null;
            }
            else
            {
                return new Toolhelp32SnapshotHandle(handle);
            }
        }

        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            return handle == Kernel32NativeMethods.InvalidHandleValue;
        }

        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleInternal(handleValue);
        }

        protected override void ReleaseHandle(IntPtr handleValue)
        {
            Kernel32NativeMethods.CloseHandle(handleValue);
        }
    }
}

namespace Quavito.Hematology.Utility
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;

    /// <summary>
    /// NTSTATUS values.
    /// </summary>
    public enum NtStatus : uint
    {
        STATUS_SUCCESS = 0x00000000,
    }

    /// <summary>
    /// ntdll functions and structures.
    /// </summary>
    [GeneratedCode("ByManualWritten", "1.0")]
    public static class NtDllNativeMethods
    {
        /// <summary>
        /// FILE_INFORMATION_CLASS
        /// </summary>
        public enum FileInformationClass : uint
        {
            FileInternalInformation = 6,
        }

        /// <summary>
        /// IO_STATUS_BLOCK
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IoStatusBlock
        {
            public IntPtr Status;
            public UIntPtr Information;

            public static IoStatusBlock Empty
            {
                get { return new IoStatusBlock(); }
            }
        }

        /// <summary>
        /// FILE_INTERNAL_INFORMATION
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FileInternalInformation
        {
            public WinNtNativeMethods.LargeInteger IndexNumber;

            public static FileInternalInformation Empty
            {
                get { return new FileInternalInformation { IndexNumber = WinNtNativeMethods.LargeInteger.Empty }; }
            }
        }

        [DllImport("ntdll.dll", EntryPoint = "NtQueryInformationFile", ExactSpelling = true)]
        private static extern NtStatus NtQueryInformationFile(
            IntPtr fileHandle,
            ref IoStatusBlock ioStatusBlock,
            ref FileInternalInformation fileInformation,
            UInt32 length,
            FileInformationClass fileInformationClass);

        /// <summary>
        /// NtQueryInformationFile for FILE_INTERNAL_INFORMATION.
        /// </summary>
        public static NtStatus NtQueryInformationFile(
            IntPtr fileHandle,
            ref IoStatusBlock ioStatusBlock,
            ref FileInternalInformation fileInformation,
            FileInformationClass fileInformationClass)
        {
            return NtQueryInformationFile(fileHandle, ref ioStatusBlock, ref fileInformation,
                (UInt32)Marshal.SizeOf(typeof(FileInternalInformation)), fileInformationClass);
        }
    }
}

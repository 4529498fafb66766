namespace Quavito.Hematology.Utility
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// kernel32 functions, structures and constants.
    /// </summary>
    [GeneratedCode("ByManualWritten", "1.0")]
    public static class Kernel32NativeMethods
    {
        private const string DllName = "kernel32.dll";

        /// <summary>
        /// INVALID_HANDLE_VALUE
        /// </summary>
        public static readonly IntPtr InvalidHandleValue = new IntPtr(-1);

        #region Enums

        [Flags]
        public enum AccessType : uint
        {
            NONE = 0,
            FILE_READ_DATA = 0x0001,
            FILE_WRITE_DATA = 0x0002,
            FILE_APPEND_DATA = 0x0004,
            FILE_READ_EA = 0x0008,
            FILE_WRITE_EA = 0x0010,
            FILE_READ_ATTRIBUTES = 0x0080,
            FILE_WRITE_ATTRIBUTES = 0x0100,
            READ_CONTROL = 0x00020000,
            SYNCHRONIZE = 0x00100000,
            GENERIC_ALL = 0x10000000,
        }

        [Flags]
        public enum FileShareMode : uint
        {
            FILE_SHARE_READ = 0x1,
            FILE_SHARE_WRITE = 0x2,
        }

        public enum CreationDisposition : uint
        {
            CREATE_ALWAYS = 2,
            OPEN_EXISTING = 3,
        }

        [Flags]
        public enum FileFlagsAndAttributes : uint
        {
            NONE = 0,
        }

        [Flags]
        public enum FileMapAccess : uint
        {
            FILE_MAP_COPY = 0x1,
            FILE_MAP_WRITE = 0x2,
            FILE_MAP_READ = 0x4,
            FILE_MAP_ALL_ACCESS = 0xF001F,
        }

        [Flags]
        public enum PageProtection : uint
        {
            PAGE_READONLY = 0x02,
            PAGE_READWRITE = 0x04,
        }

        [Flags]
        public enum ConsoleAttributeFlag : uint
        {
            FOREGROUND_BLUE = 0x01,
            FOREGROUND_GREEN = 0x02,
            FOREGROUND_RED = 0x04,
            FOREGROUND_INTENSITY = 0x08,
            BACKGROUND_BLUE = 0x10,
            BACKGROUND_GREEN = 0x20,
            BACKGROUND_RED = 0x40,
            BACKGROUND_INTENSITY = 0x80,
        }

        [Flags]
        public enum StartupFlag : uint
        {
            None = 0,
            STARTF_USESTDHANDLES = 0x00000100,
        }

        [Flags]
        public enum ProcessCreationFlag : uint
        {
            NORMAL_PRIORITY_CLASS = 0x00000020,
            CREATE_NO_WINDOW = 0x08000000,
        }

        [Flags]
        public enum Toolhelp32CreateSnapshotFlag : uint
        {
            TH32CS_SNAPPROCESS = 0x00000002,
            TH32CS_SNAPTHREAD = 0x00000004,
            TH32CS_SNAPMODULE = 0x00000008,
        }

        public enum GetFinalPathNameByHandleFlag : uint
        {
            VOLUME_NAME_DOS = 0x0,
        }

        #endregion

        #region Structures

        /// <summary>
        /// STARTUPINFOW
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct StartupInfoW
        {
            public uint Cb;
            public IntPtr Reserved;
            public IntPtr Desktop;
            public IntPtr Title;
            public uint X;
            public uint Y;
            public uint Xsize;
            public uint Ysize;
            public uint XcountChars;
            public uint YcountChars;
            public uint FillAttribute;
            public uint Flags;
            public ushort ShowWindow;
            public ushort Cbreserved2;
            public IntPtr Reserved2;
            public IntPtr StdInput;
            public IntPtr StdOutput;
            public IntPtr StdError;

            public static StartupInfoW Empty
            {
                get { return new StartupInfoW(); }
            }
        }

        /// <summary>
        /// PROCESS_INFORMATION
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ProcessInformation
        {
            public IntPtr Process;
            public IntPtr Thread;
            public uint ProcessId;
            public uint ThreadId;

            public static ProcessInformation Empty
            {
                get { return new ProcessInformation(); }
            }
        }

        #endregion

        #region Functions

        [DllImport(DllName, EntryPoint = "CloseHandle", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 CloseHandle(IntPtr handle);

        [DllImport(DllName, EntryPoint = "CreateFileW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFileW(
            string fileName,
            UInt32 desiredAccess,
            UInt32 shareMode,
            ref WinNtNativeMethods.SecurityAttributes securityAttributes,
            UInt32 creationDisposition,
            UInt32 flagsAndAttributes,
            IntPtr templateFile);

        [DllImport(DllName, EntryPoint = "CreateFileW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFile(
            string fileName,
            AccessType desiredAccess,
            FileShareMode shareMode,
            IntPtr securityAttributes,
            CreationDisposition creationDisposition,
            FileFlagsAndAttributes flagsAndAttributes,
            IntPtr templateFile);

        [DllImport(DllName, EntryPoint = "GetFileSizeEx", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 GetFileSizeEx(IntPtr file, ref WinNtNativeMethods.LargeInteger fileSize);

        [DllImport(DllName, EntryPoint = "FlushFileBuffers", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 FlushFileBuffers(IntPtr file);

        [DllImport(DllName, EntryPoint = "GetFinalPathNameByHandleW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern UInt32 GetFinalPathNameByHandleW(IntPtr file, StringBuilder filePath, UInt32 filePathLength, UInt32 flags);

        [DllImport(DllName, EntryPoint = "GetLogicalDrives", ExactSpelling = true, SetLastError = true)]
        private static extern UInt32 GetLogicalDrives();

        [DllImport(DllName, EntryPoint = "CancelIoEx", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 CancelIoEx(IntPtr file, IntPtr overlapped);

        [DllImport(DllName, EntryPoint = "GetOverlappedResult", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 GetOverlappedResult(IntPtr file, IntPtr overlapped, ref UInt32 numberOfBytesTransferred, UInt32 wait);

        [DllImport(DllName, EntryPoint = "WaitForSingleObject", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 WaitForSingleObject(IntPtr handle, UInt32 milliseconds);

        [DllImport(DllName, EntryPoint = "CreateEventW", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr CreateEventW(IntPtr eventAttributes, UInt32 manualReset, UInt32 initialState, IntPtr name);

        [DllImport(DllName, EntryPoint = "SetEvent", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 SetEvent(IntPtr eventHandle);

        [DllImport(DllName, EntryPoint = "CreateMutexW", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr CreateMutexW(IntPtr mutexAttributes, UInt32 initialOwner, IntPtr name);

        [DllImport(DllName, EntryPoint = "CreateFileMappingW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFileMappingW(IntPtr file, IntPtr fileMappingAttributes, UInt32 protect, UInt32 maximumSizeHigh, UInt32 maximumSizeLow, string name);

        [DllImport(DllName, EntryPoint = "MapViewOfFile", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr MapViewOrFile(IntPtr fileMappingObject, UInt32 desiredAccess, UInt32 fileOffsetHigh, UInt32 fileOffsetLow, UIntPtr numberOfBytesToMap);

        [DllImport(DllName, EntryPoint = "UnmapViewOfFile", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 UnmapViewOfFile(IntPtr baseAddress);

        [DllImport(DllName, EntryPoint = "CreateProcessW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern UInt32 CreateProcessW(
            string applicationName,
            string commandLine,
            IntPtr processAttributes,
            IntPtr threadAttributes,
            UInt32 inheritHandles,
            UInt32 creationFlags,
            IntPtr environment,
            string currentDirectory,
            ref StartupInfoW startupInfo,
            ref ProcessInformation processInformation);

        [DllImport(DllName, EntryPoint = "GetStartupInfoW", ExactSpelling = true, SetLastError = true)]
        public static extern void GetStartupInfoW(ref StartupInfoW startupInfo);

        [DllImport(DllName, EntryPoint = "OpenProcess", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr OpenProcess(UInt32 desiredAccess, UInt32 inheritHandle, UInt32 processId);

        [DllImport(DllName, EntryPoint = "GetExitCodeProcess", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 GetExitCodeProcess(IntPtr process, ref UInt32 exitCode);

        [DllImport(DllName, EntryPoint = "OpenThread", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr OpenThread(UInt32 desiredAccess, UInt32 inheritHandle, UInt32 threadId);

        [DllImport(DllName, EntryPoint = "CreateToolhelp32Snapshot", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr CreateToolhelp32Snapshot(UInt32 flags, UInt32 processId);

        [DllImport(DllName, EntryPoint = "LoadLibraryW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr LoadLibrary(string fileName);

        [DllImport(DllName, EntryPoint = "FreeLibrary", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 FreeLibrary(IntPtr module);

        [DllImport(DllName, EntryPoint = "CreateConsoleScreenBuffer", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr CreateConsoleScreenBuffer(UInt32 desiredAccess, UInt32 shareMode, IntPtr securityAttributes, UInt32 flags, IntPtr screenBufferData);

        [DllImport(DllName, EntryPoint = "GetLargestConsoleWindowSize", ExactSpelling = true, SetLastError = true)]
        public static extern WinNtNativeMethods.Coord GetLargestConsoleWindowSize(IntPtr consoleOutput);

        #endregion

        #region Helpers

        /// <summary>
        /// The last error of the last native call made with SetLastError.
        /// </summary>
        public static UInt32 GetLastError()
        {
            return (UInt32)Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// Closes the handle if it is set, and clears it.
        /// </summary>
        public static void CloseAndClearHandle(ref IntPtr handle)
        {
            if (handle != IntPtr.Zero && handle != InvalidHandleValue)
            {
                CloseHandle(handle);
            }
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// Creates an unnamed event with default security; zero on failure.
        /// </summary>
        public static IntPtr CreateEvent(bool manualReset, bool initialState)
        {
            return CreateEventW(IntPtr.Zero, (UInt32)(manualReset ? 1 : 0), (UInt32)(initialState ? 1 : 0), IntPtr.Zero);
        }

        /// <summary>
        /// The final path of the file the handle points to; empty on failure.
        /// </summary>
        public static string GetFinalFilePathNameByHandle(IntPtr file, GetFinalPathNameByHandleFlag flag)
        {
            StringBuilder path = new StringBuilder(WinNtNativeMethods.MAX_PATH);
            UInt32 length = GetFinalPathNameByHandleW(file, path, (UInt32)path.Capacity, (UInt32)flag);
            if (length > path.Capacity)
            {
                // The buffer was too small: length is the size needed, with the null char.
                path = new StringBuilder((int)length);
                length = GetFinalPathNameByHandleW(file, path, (UInt32)path.Capacity, (UInt32)flag);
            }

            return (length == 0 || length > path.Capacity) ? string.Empty : path.ToString();
        }

        /// <summary>
        /// Device name of a physical disk, e.g. \\.\PhysicalDrive0.
        /// </summary>
        public static string GeneratePhysicalDiskName(int diskNumber)
        {
            return string.Format(CultureInfo.InvariantCulture, @"\\.\PhysicalDrive{0}", diskNumber);
        }

        /// <summary>
        /// Device name of a volume from its drive letter, e.g. C or C:\ gives \\.\C:.
        /// </summary>
        public static string GenerateVolumeName(string volume)
        {
            return string.Format(CultureInfo.InvariantCulture, @"\\.\{0}:", volume.TrimEnd('\\', ':'));
        }

        /// <summary>
        /// Device names of all logical drives; null when they cannot be read.
        /// </summary>
        public static List<string> GetLogicalDriveFileNames()
        {
            UInt32 drives = GetLogicalDrives();
            if (drives == 0)
            {
                return null;
            }

            List<string> names = new List<string>();
            for (int index = 0; index < 26; index++)
            {
                if ((drives & (1u << index)) != 0)
                {
                    names.Add(GenerateVolumeName(((char)('A' + index)).ToString()));
                }
            }

            return names;
        }

        /// <summary>
        /// Whether the disk behind the handle is a solid state disk: it reports no seek penalty.
        /// False when the disk cannot be asked.
        /// </summary>
        public static bool IsSSD(IntPtr handle)
        {
            IoControlNativeMethods.StoragePropertyQuery query = new IoControlNativeMethods.StoragePropertyQuery
            {
                PropertyId = IoControlNativeMethods.StorageDeviceSeekPenaltyProperty,
            };
            IoControlNativeMethods.DeviceSeekPenaltyDescriptor? descriptor =
                IoControlNativeMethods.DeviceIoControlGetSimpleValue<IoControlNativeMethods.StoragePropertyQuery, IoControlNativeMethods.DeviceSeekPenaltyDescriptor>(
                    handle, IoControlCodes.Instance.IOCTL_STORAGE_QUERY_PROPERTY, query);
            return descriptor.HasValue && descriptor.Value.IncursSeekPenalty == 0;
        }

        #endregion
    }
}

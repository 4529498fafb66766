namespace Quavito.Hematology.Utility
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DeviceIoControl, its control codes and the structures they exchange (winioctl.h).
    /// </summary>
    [GeneratedCode("ByManualWritten", "1.0")]
    public static class IoControlNativeMethods
    {
        /// <summary>
        /// STORAGE_PROPERTY_ID StorageDeviceSeekPenaltyProperty
        /// </summary>
        public const uint StorageDeviceSeekPenaltyProperty = 7;

        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        private const int ERROR_MORE_DATA = 234;

        #region Enums

        public enum FileDeviceType : uint
        {
            FILE_DEVICE_DISK = 0x00000007,
            FILE_DEVICE_FILE_SYSTEM = 0x00000009,
            FILE_DEVICE_MASS_STORAGE = 0x0000002d,
            IOCTL_VOLUME_BASE = 0x00000056,
        }

        public enum FileDeviceMethodType : uint
        {
            METHOD_BUFFERED = 0,
            METHOD_IN_DIRECT = 1,
            METHOD_OUT_DIRECT = 2,
            METHOD_NEITHER = 3,
        }

        [Flags]
        public enum FileDeviceAccess : uint
        {
            FILE_ANY_ACCESS = 0,
            FILE_READ_ACCESS = 0x0001,
            FILE_WRITE_ACCESS = 0x0002,
        }

        /// <summary>
        /// MEDIA_TYPE
        /// </summary>
        public enum MediaType : uint
        {
            Unknown = 0,
            RemovableMedia = 11,
            FixedMedia = 12,
        }

        /// <summary>
        /// PARTITION_STYLE
        /// </summary>
        public enum PartitionStyle : uint
        {
            PARTITION_STYLE_MBR = 0,
            PARTITION_STYLE_GPT = 1,
            PARTITION_STYLE_RAW = 2,
        }

        #endregion

        #region Control code

        /// <summary>
        /// A control code built as CTL_CODE does.
        /// </summary>
        public class IoControlCode
        {
            private readonly uint code;

            public IoControlCode(FileDeviceType deviceType, uint function, FileDeviceMethodType method, FileDeviceAccess access)
            {
                this.code = ((uint)deviceType << 16) | ((uint)access << 14) | (function << 2) | (uint)method;
            }

            public uint Code
            {
                get { return this.code; }
            }

            public override string ToString()
            {
                return string.Format("0x{0:X8}", this.code);
            }
        }

        #endregion

        #region Structures

        /// <summary>
        /// DISK_GEOMETRY
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DiskGeometry
        {
            public WinNtNativeMethods.LargeInteger Cylinders;
            public MediaType MediaType;
            public uint TracksPerCylinder;
            public uint SectorsPerTrack;
            public uint BytesPerSector;
        }

        /// <summary>
        /// DISK_GEOMETRY_EX without its trailing data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DiskGeometryExHeader
        {
            public DiskGeometry Geometry;
            public WinNtNativeMethods.LargeInteger DiskSize;
        }

        /// <summary>
        /// PARTITION_INFORMATION_EX; the MBR/GPT union is not read.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 144)]
        public struct PartitionInformationEx
        {
            [FieldOffset(0)]
            public PartitionStyle PartitionStyle;
            [FieldOffset(8)]
            public WinNtNativeMethods.LargeInteger StartingOffset;
            [FieldOffset(16)]
            public WinNtNativeMethods.LargeInteger PartitionLength;
            [FieldOffset(24)]
            public uint PartitionNumber;
            [FieldOffset(28)]
            public byte RewritePartition;
        }

        /// <summary>
        /// DISK_EXTENT
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DiskExtent
        {
            public uint DiskNumber;
            public WinNtNativeMethods.LargeInteger StartingOffset;
            public WinNtNativeMethods.LargeInteger ExtentLength;
        }

        /// <summary>
        /// VOLUME_DISK_EXTENTS with its first extent.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VolumeDiskExtents
        {
            public uint NumberOfDiskExtents;
            public DiskExtent Extent;

            /// <summary>
            /// Reads the extents a VOLUME_DISK_EXTENTS buffer holds, as far as size reaches;
            /// null for an empty or too short buffer.
            /// </summary>
            public static List<DiskExtent> ReadDiskExtents(IntPtr ptr, int size)
            {
                int offset = Marshal.OffsetOf(typeof(VolumeDiskExtents), "Extent").ToInt32();
                if (ptr == IntPtr.Zero || size < offset)
                {
                    return null;
                }

                int count = Marshal.ReadInt32(ptr);
                int extentSize = Marshal.SizeOf(typeof(DiskExtent));
                List<DiskExtent> extents = new List<DiskExtent>();
                for (int index = 0; index < count && offset + extentSize <= size; index++, offset += extentSize)
                {
                    extents.Add((DiskExtent)Marshal.PtrToStructure(ptr + offset, typeof(DiskExtent)));
                }

                return extents;
            }
        }

        /// <summary>
        /// NTFS_VOLUME_DATA_BUFFER
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NtfsVolumeDataBuffer
        {
            public WinNtNativeMethods.LargeInteger VolumeSerialNumber;
            public WinNtNativeMethods.LargeInteger NumberSectors;
            public WinNtNativeMethods.LargeInteger TotalClusters;
            public WinNtNativeMethods.LargeInteger FreeClusters;
            public WinNtNativeMethods.LargeInteger TotalReserved;
            public uint BytesPerSector;
            public uint BytesPerCluster;
            public uint BytesPerFileRecordSegment;
            public uint ClustersPerFileRecordSegment;
            public WinNtNativeMethods.LargeInteger MftValidDataLength;
            public WinNtNativeMethods.LargeInteger MftStartLcn;
            public WinNtNativeMethods.LargeInteger Mft2StartLcn;
            public WinNtNativeMethods.LargeInteger MftZoneStart;
            public WinNtNativeMethods.LargeInteger MftZoneEnd;
        }

        /// <summary>
        /// NTFS_FILE_RECORD_INPUT_BUFFER
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NtfsFileRecordInputBuffer
        {
            public WinNtNativeMethods.LargeInteger FileReferenceNumber;
        }

        /// <summary>
        /// STORAGE_PROPERTY_QUERY
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct StoragePropertyQuery
        {
            public uint PropertyId;
            public uint QueryType;
            public byte AdditionalParameters;
        }

        /// <summary>
        /// DEVICE_SEEK_PENALTY_DESCRIPTOR
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DeviceSeekPenaltyDescriptor
        {
            public uint Version;
            public uint Size;
            public byte IncursSeekPenalty;
        }

        #endregion

        #region Functions

        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 DeviceIoControl(
            IntPtr device,
            UInt32 ioControlCode,
            IntPtr inBuffer,
            UInt32 inBufferSize,
            IntPtr outBuffer,
            UInt32 outBufferSize,
            ref UInt32 bytesReturned,
            IntPtr overlapped);

        public static bool DeviceIoControlRetryWhenInfufficientOutputBuffer(int error)
        {
            return error == ERROR_INSUFFICIENT_BUFFER;
        }

        public static bool DeviceIoControlRetryWhenMoreData(int error)
        {
            return error == ERROR_MORE_DATA;
        }

        /// <summary>
        /// Reads a fixed size structure; null when the call fails.
        /// </summary>
        public static TOutput? DeviceIoControlGetSimpleValue<TOutput>(IntPtr device, IoControlCode code)
            where TOutput : struct
        {
            return DeviceIoControlGetSimpleValueCore<TOutput>(device, code, null);
        }

        /// <summary>
        /// Sends a fixed size structure and reads one back; null when the call fails.
        /// </summary>
        public static TOutput? DeviceIoControlGetSimpleValue<TInput, TOutput>(IntPtr device, IoControlCode code, TInput input)
            where TInput : struct
            where TOutput : struct
        {
            using (UnmanagedMemoryHandle inputMemory = UnmanagedMemoryHandle.Create(input))
            {
                return DeviceIoControlGetSimpleValueCore<TOutput>(device, code, inputMemory);
            }
        }

        /// <summary>
        /// Reads a variable length result, growing the output buffer from startLength while
        /// retryPredicator accepts the error; defaultValue when the call fails otherwise.
        /// </summary>
        public static TResult DeviceIoControlGetVariableLengthValue<TResult>(
            IntPtr device,
            IoControlCode code,
            uint startLength,
            Func<UnmanagedMemoryHandle, int, TResult> convertor,
            Func<int, bool> retryPredicator,
            TResult defaultValue)
        {
            return DeviceIoControlGetVariableLengthValueCore(device, code, null, startLength, convertor, retryPredicator, defaultValue);
        }

        /// <summary>
        /// As above, sending input with every call.
        /// </summary>
        public static TResult DeviceIoControlGetVariableLengthValue<TInput, TResult>(
            IntPtr device,
            IoControlCode code,
            TInput input,
            uint startLength,
            Func<UnmanagedMemoryHandle, int, TResult> convertor,
            Func<int, bool> retryPredicator,
            TResult defaultValue)
            where TInput : struct
        {
            using (UnmanagedMemoryHandle inputMemory = UnmanagedMemoryHandle.Create(input))
            {
                return DeviceIoControlGetVariableLengthValueCore(device, code, inputMemory, startLength, convertor, retryPredicator, defaultValue);
            }
        }

        private static TOutput? DeviceIoControlGetSimpleValueCore<TOutput>(IntPtr device, IoControlCode code, UnmanagedMemoryHandle input)
            where TOutput : struct
        {
            using (UnmanagedMemoryHandle output = UnmanagedMemoryHandle.Create(new TOutput()))
            {
                UInt32 bytesReturned = 0;
                UInt32 success = DeviceIoControl(device, code.Code,
                    input == null ? IntPtr.Zero : input.Ptr, (UInt32)(input == null ? 0 : input.Length),
                    output.Ptr, (UInt32)output.Length, ref bytesReturned, IntPtr.Zero);
                if (success == 0)
                {
                    return null;
                }

                return (TOutput)Marshal.PtrToStructure(output.Ptr, typeof(TOutput));
            }
        }

        private static TResult DeviceIoControlGetVariableLengthValueCore<TResult>(
            IntPtr device,
            IoControlCode code,
            UnmanagedMemoryHandle input,
            uint startLength,
            Func<UnmanagedMemoryHandle, int, TResult> convertor,
            Func<int, bool> retryPredicator,
            TResult defaultValue)
        {
            uint length = Math.Max(startLength, 1u);
            while (true)
            {
                using (UnmanagedMemoryHandle output = new UnmanagedMemoryHandle(new byte[length]))
                {
                    UInt32 bytesReturned = 0;
                    UInt32 success = DeviceIoControl(device, code.Code,
                        input == null ? IntPtr.Zero : input.Ptr, (UInt32)(input == null ? 0 : input.Length),
                        output.Ptr, (UInt32)output.Length, ref bytesReturned, IntPtr.Zero);
                    int error = Marshal.GetLastWin32Error();
                    if (success != 0)
                    {
                        return convertor(output, (int)bytesReturned);
                    }

                    if (!retryPredicator(error))
                    {
                        return defaultValue;
                    }
                }

                length *= 2;
            }
        }

        #endregion
    }
}

/*
 * Opens physical disks by number through CreateFile and queries them with device I/O controls,
 * turning the returned native buffers into managed geometry and partition objects. OpenDisk builds
 * the device name from a number and wraps a valid handle, and OpenDisks probes numbers upward from
 * zero until one fails. GetGeometry and GetPartitionInformation pass the disk's handle, a control
 * code and a parser to DeviceIoControlGetVariableLengthValue. The parsers take unmanaged memory
 * plus a byte size, read native structures with Marshal.PtrToStructure, and keep only media type,
 * partition style and length.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Represents a physical disk device.
    /// </summary>
    public class PhysicalDiskHandle : FileHandle
    {
        private string name = string.Empty;

        // prevent creating instance manually
        private PhysicalDiskHandle(string srcName, IntPtr srcHandle)
            : base(srcHandle)
        {
            // Stored only so ToString can report the device path this handle was opened with.
            this.name = srcName;
        }

        public static PhysicalDiskHandle OpenDisk(int diskNumber)
        {
            string physicalDiskName = Kernel32NativeMethods.GeneratePhysicalDiskName(diskNumber);
            // OPEN_EXISTING means the call only opens a device that already exists and never
            // creates one; the handle is requested with GENERIC_ALL access and FILE_SHARE_WRITE
            // sharing.
            IntPtr handle = Kernel32NativeMethods.CreateFile(
                physicalDiskName,
                Kernel32NativeMethods.AccessType.GENERIC_ALL,
                Kernel32NativeMethods.FileShareMode.FILE_SHARE_WRITE,
                IntPtr.Zero,
                Kernel32NativeMethods.CreationDisposition.OPEN_EXISTING,
                Kernel32NativeMethods.FileFlagsAndAttributes.NONE,
                IntPtr.Zero);

            bool isInvalid = IsInvalidHandleInternal(handle);
            // An invalid handle yields null instead of an exception, so every caller, OpenDisks
            // included, must test the result for null.
            if (isInvalid == false)
            {
                return new PhysicalDiskHandle(physicalDiskName, handle);
            }
            else
            {
                return null;
            }
        }

        public static List<PhysicalDiskHandle> OpenDisks()
        {
            List<PhysicalDiskHandle> diskHandles = new List<PhysicalDiskHandle>();
            int diskNumber = 0;
            bool reachEndOfDisks = false;
            // Probing stops at the first number that fails to open. If disks 0, 1 and 3 open but 2
            // does not, the list holds 0 and 1 and disk 3 is never tried. If disk 0 fails, the
            // list is empty.
            while (!reachEndOfDisks)
            {
                PhysicalDiskHandle diskHandle = OpenDisk(diskNumber);
                if (diskHandle != null)
                {
                    diskHandles.Add(diskHandle);
                }
                else
                {
                    reachEndOfDisks = true;
                }
                diskNumber++;
            }

            return diskHandles;
        }

        /// <summary>
        /// Get disk geometry information.
        /// </summary>
        public PhysicalDiskGeometry GetGeometry()
        {
            // uses IOCTL_DISK_GET_DRIVE_GEOMETRY_EX
            IntPtr diskHandle = this.handle;
            IoControlNativeMethods.IoControlCode ioControlCode = IoControlCodes.Instance.IOCTL_DISK_GET_DRIVE_GEOMETRY_EX;

            // The result is whatever FromNativeDiskGeometryEx returns, so it can be null when the
            // returned buffer is smaller than the geometry header.
            return IoControlNativeMethods.DeviceIoControlGetVariableLengthValue(diskHandle,
               ioControlCode,
               1u,
               PhysicalDiskGeometry.FromNativeDiskGeometryEx,
               IoControlNativeMethods.DeviceIoControlRetryWhenInfufficientOutputBuffer,
               null);
        }

        /// <summary>
        /// Get associated partition information.
        /// </summary>
        public List<DiskPartitionInformation> GetPartitionInformation()
        {
            // uses IOCTL_DISK_GET_PARTITION_INFO_EX
            IntPtr diskHandle = this.handle;
            IoControlNativeMethods.IoControlCode ioControlCode = IoControlCodes.Instance.IOCTL_DISK_GET_PARTITION_INFO_EX;

            // Each entry in the returned list comes from one whole PartitionInformationEx
            // structure found in the output buffer; an empty buffer gives an empty list.
            return IoControlNativeMethods.DeviceIoControlGetVariableLengthValue(diskHandle,
               ioControlCode,
               1u,
               DiskPartitionInformation.FromNativePartitionInformationEx,
               IoControlNativeMethods.DeviceIoControlRetryWhenInfufficientOutputBuffer,
               null);
        }

        /// <summary>
        /// 获取硬盘类型是否为SSD固态硬盘，如果是返回true,否则返回false
        /// </summary>
        public bool CheckIsSSD()
        {
            // Passes this disk's own handle to Kernel32NativeMethods.IsSSD and returns its answer
            // unchanged.
            var isSSD =  Kernel32NativeMethods.IsSSD(handle);
            return isSSD;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Represents the physical parameters of a disk device.
    /// </summary>
    public class PhysicalDiskGeometry
    {
        public bool IsHardDisk
        {
            get
            {
                // True only for FixedMedia; every other media type, removable media included,
                // reports false.
                return this.mediaType == IoControlNativeMethods.MediaType.FixedMedia;
            }
        }

        public IoControlNativeMethods.MediaType mediaType;

        internal static PhysicalDiskGeometry FromNativeDiskGeometryEx(UnmanagedMemoryHandle memory, int size)
        {
            if (memory == null)
            {
                throw new ArgumentNullException("memory");
            }

            Type ioCtlDiskGeometryExType = typeof(IoControlNativeMethods.DiskGeometryExHeader);
            int ioCtlDiskGeometryExSize = Marshal.SizeOf(ioCtlDiskGeometryExType);

            // A buffer too short to hold the header makes the parser return null instead of
            // reading past the valid bytes.
            if (size < ioCtlDiskGeometryExSize)
            {
                return null;
            }

            IoControlNativeMethods.DiskGeometryExHeader diskGeometryExHeader =
                (IoControlNativeMethods.DiskGeometryExHeader)Marshal.PtrToStructure(memory.Ptr, ioCtlDiskGeometryExType);

            // Only the media type is copied out of the nested geometry; the other header fields
            // are not kept.
            IoControlNativeMethods.DiskGeometry nativeDiskGeometry = diskGeometryExHeader.Geometry;
            PhysicalDiskGeometry diskGeometry = new PhysicalDiskGeometry
            {
                mediaType = nativeDiskGeometry.MediaType,
            };

            return diskGeometry;
        }
    }

    /// <summary>
    /// Represents a disk partition.
    /// </summary>
    public class DiskPartitionInformation
    {
        private IoControlNativeMethods.PartitionStyle type;

        public IoControlNativeMethods.PartitionStyle Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Length stays LargeInteger.Empty until the parser or a caller sets it.
        /// </summary>
        private WinNtNativeMethods.LargeInteger length = WinNtNativeMethods.LargeInteger.Empty;

        public WinNtNativeMethods.LargeInteger Length
        {
            get { return length; }
            set { length = value; }
        }

        internal static List<DiskPartitionInformation> FromNativePartitionInformationEx(UnmanagedMemoryHandle memory, int size)
        {
            if (memory == null)
            {
                throw new ArgumentNullException("memory");
            }

            List<DiskPartitionInformation> partitions = new List<DiskPartitionInformation>();
            Type ioCtlPartitionInformationExType = typeof(IoControlNativeMethods.PartitionInformationEx);
            int ioCtlPartitionInformationExSize = Marshal.SizeOf(ioCtlPartitionInformationExType);

            // The loop reads only whole structures. If a structure were 100 bytes and size were
            // 250, offsets 0 and 100 would be read, while offset 200 is skipped because 200 + 100
            // - 1 = 299 is not below 250.
            for (int byteOffset = 0; byteOffset + ioCtlPartitionInformationExSize - 1 < size;
                byteOffset += ioCtlPartitionInformationExSize)
            {
                // Each structure is read at the buffer's start plus byteOffset, so entries are
                // taken as packed back to back with no gaps between them.
                IoControlNativeMethods.PartitionInformationEx nativePartition =
                    (IoControlNativeMethods.PartitionInformationEx)Marshal.PtrToStructure((IntPtr)memory.Ptr + byteOffset, ioCtlPartitionInformationExType);

                DiskPartitionInformation partition = FromNativePartitionInfomationEx(nativePartition);

                partitions.Add(partition);
            }

            return partitions;
        }

        /// <summary>
        /// Keeps only the partition style and length from the native structure; all its other
        /// fields are dropped.
        /// </summary>
        private static DiskPartitionInformation FromNativePartitionInfomationEx(IoControlNativeMethods.PartitionInformationEx nativePartition)
        {
            DiskPartitionInformation partition = new DiskPartitionInformation
            {
                Type = nativePartition.PartitionStyle,
                Length = nativePartition.PartitionLength,
            };

            return partition;
        }
    }
}

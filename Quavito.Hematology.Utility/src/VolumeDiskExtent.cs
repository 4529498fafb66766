/*
 * Holds one piece of a volume on a physical disk: the disk number, the byte offset where the piece
 * starts, and its length in bytes. A volume can span several such pieces, on one disk or several.
 * FromNativeVolumeDiskExtents reads the native extent records from unmanaged memory and turns each
 * one into an object of this class.
 */
namespace Quavito.Hematology.Utility
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Volume extent
    /// 一个Volume可能会占用多个离散磁盘块
    /// 该类中描述一个完整的卷并不能保证全部占用同一物理磁盘
    /// 更可能能发生卷跨磁盘的情况
    /// </summary>
    public class VolumeDiskExtent
    {
        /// <summary>
        /// 磁盘驱动器位
        /// 0:Disk 0
        /// 1：Disk 1
        /// 以此类推
        /// </summary>
        private uint diskNumber = 0;

        /// <summary>
        /// 磁盘驱动器位
        /// 0:Disk 0
        /// 1：Disk 1
        /// 以此类推
        /// </summary>
        public uint DiskNumber
        {
            get { return diskNumber; }
            set { diskNumber = value; }
        }
        /// <summary>
        /// 记录着起始扇区号以字节为单位
        /// </summary>
        private WinNtNativeMethods.LargeInteger startingOffset = WinNtNativeMethods.LargeInteger.Empty;

        /// <summary>
        /// 记录着起始扇区号以字节为单位
        /// 相对磁盘分区中各个扇区
        /// </summary>
        public WinNtNativeMethods.LargeInteger StartingOffset
        {
            get { return startingOffset; }
            set { startingOffset = value; }
        }

        /// <summary>
        /// 占用磁盘的长度 以字节为单位
        /// </summary>
        private WinNtNativeMethods.LargeInteger length = WinNtNativeMethods.LargeInteger.Empty;

        /// <summary>
        /// 占用磁盘的长度 以字节为单位
        /// </summary>
        public WinNtNativeMethods.LargeInteger Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// 从内存中的本机磁盘范围结构的数组创建VolumeDiskEXtent结构
        /// </summary>
        internal static List<VolumeDiskExtent> FromNativeVolumeDiskExtents(UnmanagedMemoryHandle memory, int size)
        {
            // The native reader takes the raw pointer of the memory block together with the given
            // size and returns the parsed records.
            List<IoControlNativeMethods.DiskExtent> nativeDiskExtents = IoControlNativeMethods.VolumeDiskExtents.ReadDiskExtents(memory.Ptr, size);
            if (nativeDiskExtents != null)
            {
                // One managed object per native record, kept in the same order.
                return nativeDiskExtents.Select(e => FromNativeDiskExtent(e)).ToList();
            }
            // Null, not an empty list, signals that the reader produced nothing, so callers must
            // test for null.
            return null;
        }

        /// <summary>
        /// 从本机磁盘范围结构创建VolumeDiskExtent结构
        /// </summary>
        private static VolumeDiskExtent FromNativeDiskExtent(IoControlNativeMethods.DiskExtent nativeExtent)
        {
            // The initializer sets the backing fields directly, replacing the Empty defaults with
            // the native values.
            return new VolumeDiskExtent()
            {
                diskNumber = nativeExtent.DiskNumber,
                startingOffset = nativeExtent.StartingOffset,
                length = nativeExtent.ExtentLength,
            };
        }
    }
}

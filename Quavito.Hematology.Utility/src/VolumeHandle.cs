/*
 * Opens Windows volumes through CreateFile and wraps each valid handle, together with the name
 * used to open it, in a FileHandle subclass. The static factories open one volume by path or by
 * drive letter, or open every logical drive. The instance methods then query the open volume: an
 * SSD check by name, and disk extents and NTFS volume data through the handle. Every factory
 * returns null instead of throwing when nothing could be opened.
 */
namespace Quavito.Hematology.Utility
{
    using System;
    using System.Collections.Generic;
    using System.ServiceProcess;

    /// <summary>
    /// 表示一个Volume句柄
    /// </summary>
    public class VolumeHandle : FileHandle
    {      
        /// <summary>
        /// volume file name
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        ///  初始化 <see cref="VolumeHandle"/> 类的新实例
        /// </summary>
        /// <param name="srcName">名字</param>
        /// <param name="srcHandle">句柄</param>
        private VolumeHandle(string srcName,  IntPtr srcHandle)
            :base(srcHandle)
        {
            name = srcName;
        }

        #region==静态方法

        /// <summary>
        /// 根据卷文件名打开一个Volume
        /// </summary>
        /// <param name="volumeFileName">所要打开的Volume卷文件名</param>
        /// <param name="access">访问权限</param>
        /// <returns>返回相应的Volume句柄</returns>
        public static VolumeHandle OpenVolume(string volumeFileName, Kernel32NativeMethods.AccessType access)
        {
            // OPEN_EXISTING means a missing volume is never created, and the share mode lets other
            // processes keep writing to the volume while this handle is open.
            IntPtr volumeHandle = Kernel32NativeMethods.CreateFile(volumeFileName,
                access,
                Kernel32NativeMethods.FileShareMode.FILE_SHARE_WRITE,//打开的Volume必须允许在访问过程中其他进程对其访问进行操作
                IntPtr.Zero,
                Kernel32NativeMethods.CreationDisposition.OPEN_EXISTING,
                Kernel32NativeMethods.FileFlagsAndAttributes.NONE,//缓存参数
                IntPtr.Zero);
            // An invalid handle yields null rather than an exception, so every caller has to check
            // the result.
            bool res = FileHandle.IsInvalidHandleInternal(volumeHandle);
            return res ? null : new VolumeHandle(volumeFileName, volumeHandle);           
        }
        
        /// <summary>
        /// 打开一个本地Volume
        /// </summary>
        /// <param name="volume">在A：~Z：之间的盘符</param>
        /// <returns>返回相应的Volume句柄</returns>
        public static VolumeHandle OpenVolume(string volume)
        {
            string volumeName = Kernel32NativeMethods.GenerateVolumeName(volume);
            // The drive letter is first turned into a volume file name, which is also the name
            // this handle stores and prints.
            return OpenVolume(volumeName, Kernel32NativeMethods.AccessType.NONE);
        }

        /// <summary>
        /// 打开系统所有存在的盘符
        /// </summary>
        /// <returns>返回所有打开盘符的集合</returns>
        public static List<VolumeHandle> OpenVolumes()
        {
            List<string> volumeNames = Kernel32NativeMethods.GetLogicalDriveFileNames();
            if (volumeNames == null)
            {
                // Null means the drive list itself could not be read; an empty list means the
                // drives were listed but none opened.
                return null;
            }
            List<VolumeHandle> res = new List<VolumeHandle>();
            VolumeHandle volumeHandle;
            foreach (var value in volumeNames)
            {
                // A drive that fails to open is skipped without notice, so the result can hold
                // fewer handles than there are drives.
                volumeHandle = VolumeHandle.OpenVolume(value, Kernel32NativeMethods.AccessType.NONE);
                if (volumeHandle != null)
                {
                    res.Add(volumeHandle);
                }
            }
            return res;
        }
        #endregion

        #region==方法
        
        /// <summary>
        /// 检测当前打开的Volume是否位于固态磁盘上
        /// </summary>
        public bool CheckIsSSD()
        {
            // The check is made by name, not through the open handle.
            return FileSystemOperator.CheckVolumeIsSSD(this.name);              
        }

        /// <summary>
        /// 获取卷所占用的磁盘的范围信息
        /// </summary>
        /// <returns>VolumeDiskExtent集合</returns>
        public List<VolumeDiskExtent> GetVolumeDiskExtents()
        {
            return FileSystemOperator.GetVolumeDiskExtents(handle);
        }

        /// <summary>
        /// 从当前打开的Volume句柄中获取NatfsVolumeDataBuffer结构
        /// </summary>
        public IoControlNativeMethods.NtfsVolumeDataBuffer? GetVolumeDataBuffer()
        {            
            IntPtr hDevice = handle;
            IoControlNativeMethods.IoControlCode code = IoControlCodes.Instance.FSCTL_GET_NTFS_VOLUME_DATA;
            // The result is a nullable struct, so callers must handle the case where no data comes
            // back.
            return IoControlNativeMethods.DeviceIoControlGetSimpleValue<IoControlNativeMethods.NtfsVolumeDataBuffer>(hDevice, code);
        }
        #endregion

        #region 重写
        /// <summary>
        /// 返回描述该实例的字符串
        /// </summary>
        /// <returns>返回描述该实例的字符串</returns>
        public override string ToString()
        {
            // Returns the exact name given to CreateFile, which for a drive letter is the
            // generated volume name and not the letter.
            return name;
        }
        #endregion
    }
}

/*
 * Wraps a mapped view of a file-mapping object in the MRSimpleSafeHandle base. Create maps a view
 * and returns a handle that owns it, or null when mapping fails. The overridden ReleaseHandle
 * unmaps the view, and a zero address is the only value treated as invalid.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 文件映射用到的句柄
    /// </summary>
    public class FileMapViewHandle : MRSimpleSafeHandle
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        private FileMapViewHandle()
            : base(IntPtr.Zero, IntPtr.Zero)

        {
        }

        /// <summary>
        /// 创建一个映射视图
        /// </summary>
        /// <param name="fileMapping">文件映射对象句柄，由函数CreateFileMapping和OpenFileMapping返回</param>
        /// <param name="access">映射对象访问权限</param>
        /// <param name="length">映射文件大小</param>
        /// <returns>映射视图句柄，用于访问文件映射</returns>
        public static FileMapViewHandle Create(IntPtr fileMapping, Kernel32NativeMethods.FileMapAccess access, Int32 length)
        {
            bool tIsSuccess = false;
            // The two zero arguments put the view at the start of the mapping, and length sets how
            // many bytes it covers.
            IntPtr tHandleValue = Kernel32NativeMethods.MapViewOrFile(fileMapping, (uint)access, 0, 0, (UIntPtr)length);
            int tLastError = (int)Kernel32NativeMethods.GetLastError();
            tIsSuccess = (tHandleValue != IntPtr.Zero);
            // A zero address means the mapping failed, and the caller gets null rather than an
            // exception.
            if (!tIsSuccess)
            {
                return null;
            }

            // The private constructor starts with a zero handle, and the mapped address is then
            // stored in the inherited handle field, so Create is the only way to get an instance.
            return new FileMapViewHandle()
            {
                handle = tHandleValue
            };
        }

        /// <summary>
        /// 判断指定的操作句柄是否有效
        /// </summary>
        /// <param name="handle">操作句柄</param>
        /// <returns>true表示无效句柄，false表示有效句柄</returns>
        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            // Zero is the only invalid value; Create uses the same test when it decides whether to
            // return null.
            return (handle == IntPtr.Zero);
        }

        /// <summary>
        /// overwrite:判断内嵌句柄是否有效
        /// </summary>
        /// <returns>true表示无效句柄，false表示有效句柄</returns>
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return FileMapViewHandle.IsInvalidHandleInternal(handleValue);
        }

        /// <summary>
        /// overwrite:释放内嵌操作句柄
        /// </summary>
        protected override void ReleaseHandle(IntPtr handleValue)
        {
            // Unmapping ends every access through this address, so no pointer derived from the
            // view may be used after release.
            Kernel32NativeMethods.UnmapViewOfFile(handleValue);
            handleValue = IntPtr.Zero;
        }
    }
}

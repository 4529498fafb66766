using System.ServiceModel;
using System.ServiceProcess;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32.SafeHandles;
using System.CodeDom.Compiler;

namespace Quavito.Hematology.Utility
{
    [GeneratedCode("ByManualWritten", "1.0")]
    public class IoControlCodes
    {
        public readonly IoControlNativeMethods.IoControlCode FSCTL_REQUEST_OPLOCK_LEVEL_1 = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 0, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_REQUEST_OPLOCK_LEVEL_2 = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 1, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_REQUEST_BATCH_OPLOCK = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 2, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_OPLOCK_BREAK_ACKNOWLEDGE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 3, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_OPBATCH_ACK_CLOSE_PENDING = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 4, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_OPLOCK_BREAK_NOTIFY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 5, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_LOCK_VOLUME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 6, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_UNLOCK_VOLUME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 7, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DISMOUNT_VOLUME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 8, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_IS_VOLUME_MOUNTED = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 10, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_IS_PATHNAME_VALID = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 11, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_MARK_VOLUME_DIRTY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 12, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_RETRIEVAL_POINTERS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 14, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_COMPRESSION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 15, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_COMPRESSION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 16, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_BOOTLOADER_ACCESSED = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 19, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_MARK_AS_SYSTEM_HIVE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 19, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_OPLOCK_BREAK_ACK_NO_2 = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 20, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_INVALIDATE_VOLUMES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 21, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_FAT_BPB = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 22, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_REQUEST_FILTER_OPLOCK = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 23, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_FILESYSTEM_GET_STATISTICS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 24, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_NTFS_VOLUME_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 25, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_NTFS_FILE_RECORD = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 26, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_VOLUME_BITMAP = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 27, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_RETRIEVAL_POINTERS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 28, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_MOVE_FILE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 29, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_IS_VOLUME_DIRTY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 30, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_ALLOW_EXTENDED_DASD_IO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 32, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_FIND_FILES_BY_SID = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 35, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_OBJECT_ID = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 38, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_OBJECT_ID = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 39, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DELETE_OBJECT_ID = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 40, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_REPARSE_POINT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 41, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_REPARSE_POINT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 42, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DELETE_REPARSE_POINT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 43, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_ENUM_USN_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 44, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SECURITY_ID_CHECK = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 45, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_READ_USN_JOURNAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 46, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_OBJECT_ID_EXTENDED = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 47, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CREATE_OR_GET_OBJECT_ID = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 48, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_SPARSE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 49, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_ZERO_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 50, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_ALLOCATED_RANGES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 51, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_ENABLE_UPGRADE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 52, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_ENCRYPTION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 53, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_ENCRYPTION_FSCTL_IO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 54, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_WRITE_RAW_ENCRYPTED = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 55, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_READ_RAW_ENCRYPTED = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 56, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CREATE_USN_JOURNAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 57, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_READ_FILE_USN_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 58, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_WRITE_USN_CLOSE_RECORD = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 59, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_EXTEND_VOLUME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 60, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_USN_JOURNAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 61, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DELETE_USN_JOURNAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 62, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_MARK_HANDLE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 63, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SIS_COPYFILE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 64, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SIS_LINK_FILES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 65, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_RECALL_FILE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 69, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_READ_FROM_PLEX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 71, IoControlNativeMethods.FileDeviceMethodType.METHOD_OUT_DIRECT, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_FILE_PREFETCH = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 72, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_MAKE_MEDIA_COMPATIBLE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 76, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_DEFECT_MANAGEMENT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 77, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_SPARING_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 78, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_ON_DISK_VOLUME_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 79, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_VOLUME_COMPRESSION_STATE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 80, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_MODIFY_RM = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 81, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_QUERY_RM_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 82, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_ROLLFORWARD_REDO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 84, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_ROLLFORWARD_UNDO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 85, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_START_RM = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 86, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_SHUTDOWN_RM = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 87, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_READ_BACKUP_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 88, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_WRITE_BACKUP_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 89, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_CREATE_SECONDARY_RM = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 90, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_GET_METADATA_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 91, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_GET_TRANSACTED_VERSION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 92, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_SAVEPOINT_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 94, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_CREATE_MINIVERSION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 95, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_TRANSACTION_ACTIVE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 99, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_ZERO_ON_DEALLOCATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 101, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_REPAIR = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 102, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_REPAIR = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 103, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_WAIT_FOR_REPAIR = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 104, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_INITIATE_REPAIR = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 106, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSC_INTERNAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 107, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SHRINK_VOLUME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 108, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_SHORT_NAME_BEHAVIOR = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 109, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DFSR_SET_GHOST_HANDLE_STATE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 110, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_LIST_TRANSACTION_LOCKED_FILES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 120, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_LIST_TRANSACTIONS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 121, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_PAGEFILE_ENCRYPTION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 122, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_RESET_VOLUME_ALLOCATION_HINTS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 123, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_DEPENDENT_VOLUME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 124, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SD_GLOBAL_CHANGE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 125, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_READ_BACKUP_INFORMATION2 = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 126, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_LOOKUP_STREAM_FROM_CLUSTER = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 127, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_TXFS_WRITE_BACKUP_INFORMATION2 = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 128, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_FILE_TYPE_NOTIFICATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 129, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_FILE_LEVEL_TRIM = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 130, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_BOOT_AREA_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 140, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_RETRIEVAL_POINTER_BASE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 141, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_PERSISTENT_VOLUME_STATE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 142, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_PERSISTENT_VOLUME_STATE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 143, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_REQUEST_OPLOCK = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 144, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_TUNNEL_REQUEST = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 145, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_IS_CSV_FILE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 146, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_FILE_SYSTEM_RECOGNITION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 147, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_GET_VOLUME_PATH_NAME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 148, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_GET_VOLUME_NAME_FOR_VOLUME_MOUNT_POINT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 149, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_GET_VOLUME_PATH_NAMES_FOR_VOLUME_NAME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 150, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_IS_FILE_ON_CSV_VOLUME = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 151, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CORRUPTION_HANDLING = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 152, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_OFFLOAD_READ = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 153, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_OFFLOAD_WRITE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 154, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_INTERNAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 155, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_PURGE_FAILURE_MODE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 156, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_FILE_LAYOUT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 157, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_IS_VOLUME_OWNED_BYCSVFS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 158, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_INTEGRITY_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 159, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SET_INTEGRITY_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 160, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_FILE_REGIONS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 161, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DEDUP_FILE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 165, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DEDUP_QUERY_FILE_HASHES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 166, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DEDUP_QUERY_RANGE_STATE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 167, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DEDUP_QUERY_REPARSE_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 168, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_RKF_INTERNAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 171, IoControlNativeMethods.FileDeviceMethodType.METHOD_NEITHER, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SCRUB_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 172, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_REPAIR_COPIES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 173, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_DISABLE_LOCAL_BUFFERING = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 174, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_MGMT_LOCK = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 175, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_QUERY_DOWN_LEVEL_FILE_SYSTEM_CHARACTERISTICS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 176, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_ADVANCE_FILE_ID = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 177, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_SYNC_TUNNEL_REQUEST = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 178, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_QUERY_VETO_FILE_DIRECT_IO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 179, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_WRITE_USN_REASON = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 180, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_CONTROL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 181, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_GET_REFS_VOLUME_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 182, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_CSV_H_BREAKING_SYNC_TUNNEL_REQUEST = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 185, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_STORAGE_CLASSES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 187, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_REGION_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 188, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_USN_TRACK_MODIFIED_RANGES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 189, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_QUERY_SHARED_VIRTUAL_DISK_SUPPORT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 192, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SVHDX_SYNC_TUNNEL_REQUEST = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 193, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode FSCTL_SVHDX_SET_INITIATOR_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_FILE_SYSTEM, 194, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_CHECK_VERIFY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 512, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_CHECK_VERIFY2 = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 512, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_MEDIA_REMOVAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 513, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_EJECT_MEDIA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 514, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_LOAD_MEDIA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 515, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_LOAD_MEDIA2 = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 515, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_RESERVE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 516, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_RELEASE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 517, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_FIND_NEW_DEVICES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 518, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_EJECTION_CONTROL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 592, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_MCN_CONTROL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 593, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_MEDIA_TYPES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 768, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_MEDIA_TYPES_EX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 769, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_MEDIA_SERIAL_NUMBER = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 772, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_HOTPLUG_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 773, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_SET_HOTPLUG_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 774, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_RESET_BUS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1024, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_RESET_DEVICE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1025, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_BREAK_RESERVATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1029, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_PERSISTENT_RESERVE_IN = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1030, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_PERSISTENT_RESERVE_OUT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1031, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_DEVICE_NUMBER = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1056, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_PREDICT_FAILURE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1088, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_FAILURE_PREDICTION_CONFIG = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1089, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_READ_CAPACITY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1104, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_DEVICE_TELEMETRY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1136, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_DEVICE_TELEMETRY_NOTIFY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1137, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_DEVICE_TELEMETRY_QUERY_CAPS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1138, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_DEVICE_TELEMETRY_RAW = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1139, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_QUERY_PROPERTY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1280, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_MANAGE_DATA_SET_ATTRIBUTES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1281, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_LB_PROVISIONING_MAP_RESOURCES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1282, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_BC_PROPERTIES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1536, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_ALLOCATE_BC_STREAM = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1537, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_FREE_BC_STREAM = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1538, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_CHECK_PRIORITY_HINT_SUPPORT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1568, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_START_DATA_INTEGRITY_CHECK = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1569, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_STOP_DATA_INTEGRITY_CHECK = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1570, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode OBSOLETE_IOCTL_STORAGE_RESET_BUS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1024, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode OBSOLETE_IOCTL_STORAGE_RESET_DEVICE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1025, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_ENABLE_IDLE_POWER = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1824, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_GET_IDLE_POWERUP_REASON = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1825, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_POWER_ACTIVE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1826, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_POWER_IDLE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1827, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_STORAGE_EVENT_NOTIFICATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_MASS_STORAGE, 1828, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_DRIVE_GEOMETRY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 0, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_PARTITION_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 1, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_SET_PARTITION_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 2, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_DRIVE_LAYOUT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 3, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_SET_DRIVE_LAYOUT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 4, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_VERIFY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 5, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_FORMAT_TRACKS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 6, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_REASSIGN_BLOCKS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 7, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_PERFORMANCE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 8, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_IS_WRITABLE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 9, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_LOGGING = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 10, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_FORMAT_TRACKS_EX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 11, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_HISTOGRAM_STRUCTURE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 12, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_HISTOGRAM_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 13, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_HISTOGRAM_RESET = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 14, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_REQUEST_STRUCTURE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 15, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_REQUEST_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 16, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_PERFORMANCE_OFF = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 24, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_CONTROLLER_NUMBER = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 17, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode SMART_GET_VERSION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 32, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode SMART_SEND_DRIVE_COMMAND = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 33, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode SMART_RCV_DRIVE_DATA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 34, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_PARTITION_INFO_EX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 18, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_SET_PARTITION_INFO_EX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 19, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_DRIVE_LAYOUT_EX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 20, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_SET_DRIVE_LAYOUT_EX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 21, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_CREATE_DISK = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 22, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_LENGTH_INFO = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 23, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_DRIVE_GEOMETRY_EX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 40, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_REASSIGN_BLOCKS_EX = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 41, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_UPDATE_DRIVE_SIZE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 50, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GROW_PARTITION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 52, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_CACHE_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 53, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_SET_CACHE_INFORMATION = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 54, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_WRITE_CACHE_STATE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 55, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode OBSOLETE_DISK_GET_WRITE_CACHE_STATE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 55, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_DELETE_DRIVE_LAYOUT = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 64, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_UPDATE_PROPERTIES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 80, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_FORMAT_DRIVE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 243, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_SENSE_DEVICE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 248, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_CHECK_VERIFY = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 512, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_MEDIA_REMOVAL = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 513, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_EJECT_MEDIA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 514, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_LOAD_MEDIA = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 515, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_RESERVE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 516, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_RELEASE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 517, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_FIND_NEW_DEVICES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 518, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_DISK_GET_MEDIA_TYPES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.FILE_DEVICE_DISK, 768, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.IOCTL_VOLUME_BASE, 0, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_VOLUME_ONLINE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.IOCTL_VOLUME_BASE, 2, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_VOLUME_OFFLINE = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.IOCTL_VOLUME_BASE, 3, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_READ_ACCESS | IoControlNativeMethods.FileDeviceAccess.FILE_WRITE_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_VOLUME_IS_CLUSTERED = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.IOCTL_VOLUME_BASE, 12, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);

        public readonly IoControlNativeMethods.IoControlCode IOCTL_VOLUME_GET_GPT_ATTRIBUTES = 
        new IoControlNativeMethods.IoControlCode(IoControlNativeMethods.FileDeviceType.IOCTL_VOLUME_BASE, 14, IoControlNativeMethods.FileDeviceMethodType.METHOD_BUFFERED, IoControlNativeMethods.FileDeviceAccess.FILE_ANY_ACCESS);
        /// <summary>
        /// 私有构造函数用以禁止产生对象
        /// 对象只能通过属性Instance访问
        /// </summary>
        private IoControlCodes()
        {
        }

        private static IoControlCodes instance = new IoControlCodes();
        /// <summary>
        /// 提供对象单例模式
        /// </summary>
        public static IoControlCodes Instance 
        {
            get
            {
                return instance;
            }
        }
    }
}

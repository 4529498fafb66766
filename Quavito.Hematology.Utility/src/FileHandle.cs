namespace Quavito.Hematology.Utility
{
    using System;
    using System.Security;

    /// <summary>
    /// This class presents a safe wrapper on raw file handle which may point to a win32 file, dir, device, named pipe ...
    /// </summary>
    public class FileHandle : MRSimpleSafeHandle
    {
        #region Constructor
        /// <summary>
        /// Use protected constructor for this class,
        /// Client code can consider this class as a raw class.
        /// And could replace its internal handle implementing without any client code's modification
        /// </summary>
        /// <param name="srcHandle"></param>
        protected FileHandle(IntPtr srcHandle)
            : base(srcHandle, Kernel32NativeMethods.InvalidHandleValue)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Try to get the file path of the file this file handle pointing to.
        /// </summary>
        public string FilePath
        {
            get
            {
                // GetFinalPathNameByHandle with VOLUME_NAME_DOS reports the path with the \\?\
                // prefix.
                string filePath = Kernel32NativeMethods.GetFinalFilePathNameByHandle(this.handle, Kernel32NativeMethods.GetFinalPathNameByHandleFlag.VOLUME_NAME_DOS);
                // The prefix is stripped so callers get an ordinary DOS path. For example,
                // \\?\C:\data\out.txt becomes C:\data\out.txt. A path without the prefix is
                // returned unchanged.
                if (filePath.StartsWith(@"\\?\UNC\"))
                {
                    return @"\\" + filePath.Substring(@"\\?\UNC\".Length);
                }
                else if (filePath.StartsWith(@"\\?\"))
                {
                    return filePath.Substring(@"\\?\".Length);
                }
                else
                {
                    return filePath;
                }
            }
        }

        #endregion

        #region Native API Encapsulation

        /// <summary>
        /// CreateFile for files, directories, physical disks, volumes, console buffers, tape drives, communications resources, mailslots, and named pipes returns a FileHandle object.
        /// Return null if native api failed for some reason
        /// </summary>
        /// <param name="fileName">retrieve the attributes for</param>
        /// <param name="desiredAccess">The requested access to the file or device, which can be summarized as read, write, both or neither zero).</param>
        /// <param name="shareMode">The requested sharing mode of the file or device, which can be read, write, both, delete, all of these, or none</param>
        /// <param name="securityAttributes">A optional SecurityAttributeWrapper structure that contains two separate but related data members: an optional security descriptor, and a Boolean value that determines whether the returned handle is inherited when a new process is created. </param>
        /// <param name="creationDisposition">An action to take on a file or device that exists or does not exist.</param>
        /// <param name="flagsAndAttributes">The file or device attributes and flags. FILE_ATTRIBUTE_NORMAL is the most common default value for files.</param>
        /// <param name="templateFileHandle">A valid handle to a template file with the GENERIC_READ access right. The template file supplies file attributes and extended attributes for the file that is being created.</param>
        /// <returns></returns>
        public static FileHandle CreateFile(
            string fileName,
            Kernel32NativeMethods.AccessType desiredAccess,
            Kernel32NativeMethods.FileShareMode shareMode,
            SecurityAttributeWrapper securityAttributes,
            Kernel32NativeMethods.CreationDisposition creationDisposition,
            Kernel32NativeMethods.FileFlagsAndAttributes flagsAndAttributes,
            IntPtr templateFileHandle)
        {
            // Whatever securityAttributes holds, CreateFileW receives it by reference as a native
            // structure.
            WinNtNativeMethods.SecurityAttributes nativeAttributes = SecurityAttributeWrapper.ToNativeAttributes(securityAttributes);
            IntPtr filehandle = Kernel32NativeMethods.CreateFileW(
                                fileName,
                                (UInt32)desiredAccess,
                                (UInt32)shareMode,
                                ref nativeAttributes,
                                (UInt32)creationDisposition,
                                (UInt32)flagsAndAttributes,
                                templateFileHandle);

            // Only INVALID_HANDLE_VALUE counts as failure here. Failure is reported as null, never
            // as an exception.
            if (IsInvalidHandleInternal(filehandle))
            {
                return null;
            }
            else
            {
                // The wrap happens only after the check, so every FileHandle handed out holds a
                // handle the native call reported as valid.
                return new FileHandle(filehandle);
            }
        }

        /// <summary>
        /// CreateFile for files, directories, physical disks, volumes, console buffers, tape drives, communications resources, mailslots, and named pipes returns a FileHandle object.
        /// Return null if native api failed for some reason
        /// </summary>
        /// <param name="fileName">retrieve the attributes for</param>
        /// <param name="desiredAccess">The requested access to the file or device, which can be summarized as read, write, both or neither zero).</param>
        /// <param name="shareMode">The requested sharing mode of the file or device, which can be read, write, both, delete, all of these, or none</param>
        /// <param name="securityAttributes">A pointer to a SecurityAttributeWrapper structure that contains two separate but related data members: an optional security descriptor, and a Boolean value that determines whether the returned handle is inherited when a new process is created. If nullptr, the file or device and cannot be inherited.</param>
        /// <param name="creationDisposition">An action to take on a file or device that exists or does not exist.</param>
        /// <param name="flagsAndAttributes">The file or device attributes and flags. FILE_ATTRIBUTE_NORMAL is the most common default value for files.</param>
        /// <param name="templateFileHandle">A valid handle to a template file with the GENERIC_READ access right. The template file supplies file attributes and extended attributes for the file that is being created.</param>
        /// <returns></returns>
        public static FileHandle CreateFile(
            string fileName,
            Kernel32NativeMethods.AccessType desiredAccess,
            Kernel32NativeMethods.FileShareMode shareMode,
            IntPtr securityAttributes,
            Kernel32NativeMethods.CreationDisposition creationDisposition,
            Kernel32NativeMethods.FileFlagsAndAttributes flagsAndAttributes,
            IntPtr templateFileHandle)
        {
            // This has the same contract as the overload above, but the raw attributes pointer
            // goes straight through, so IntPtr.Zero can be passed.
            IntPtr filehandle = Kernel32NativeMethods.CreateFile(
                                fileName,
                                desiredAccess,
                                shareMode,
                                securityAttributes,
                                creationDisposition,
                                flagsAndAttributes,
                                templateFileHandle);

            if (IsInvalidHandleInternal(filehandle))
            {
                return null;
            }
            else
            {
                return new FileHandle(filehandle);
            }
        }

        /// <summary>
        /// GetFileSizeEx for LARGE_INTEGER
        /// Return size of the Whole file of current file handle
        /// If falied for some reason, returns zero
        /// </summary>
        /// <returns></returns>
        public UInt64 GetFileSize()
        {
            WinNtNativeMethods.LargeInteger fileSize = WinNtNativeMethods.LargeInteger.Empty;
            uint fReturn = Kernel32NativeMethods.GetFileSizeEx(this.handle, ref fileSize);

            // A failed call also yields 0, so a zero result does not tell an empty file from an
            // error.
            if (0 == fReturn)
            {
                return 0;
            }
            else
            {
                // File sizes are not negative, so the cast from the signed QuadPart keeps the
                // value.
                return (UInt64)fileSize.QuadPart;
            }
        }

        /// <summary>
        /// FlushFileBuffers wrapper
        /// </summary>
        /// <returns></returns>
        public bool FlushFileBuffers()
        {
            uint fReturn = Kernel32NativeMethods.FlushFileBuffers(this.handle);
            // A nonzero result from the native call means success.
            return (0 != fReturn);
        }

        /// <summary>
        /// Queries basic information such as the size and attributes for a win32 file.
        /// </summary>
        /// <returns>File stream information for current file handle</returns>
        public NtDllNativeMethods.FileInternalInformation? QueryInternalInformation()
        {
            IntPtr handle = this.handle;
            NtDllNativeMethods.IoStatusBlock ioStatus = NtDllNativeMethods.IoStatusBlock.Empty;

            NtDllNativeMethods.FileInternalInformation internalInformation = NtDllNativeMethods.FileInternalInformation.Empty;

            NtStatus status = NtDllNativeMethods.NtQueryInformationFile(
                                                    handle,
                                                    ref ioStatus,
                                                    ref internalInformation,
                                                    NtDllNativeMethods.FileInformationClass.FileInternalInformation);
            // Any status other than STATUS_SUCCESS, including informational ones, is treated as
            // failure and gives null.
            if (NtStatus.STATUS_SUCCESS != status)
            {
                return null;
            }

            return internalInformation;
        }

        /// <summary>
        /// Wrapper of NTFS control code FSCTL_GET_NTFS_FILE_RECORD,
        /// which requests that the file system return a buffer containing the file record for the requested file.
        /// </summary>
        /// <returns></returns>
        public NtfsFileRecord GetFileRecord(IoControlNativeMethods.NtfsFileRecordInputBuffer input)
        {
            IntPtr handle = this.handle;
            // The retry predicate is passed so the call can be repeated when the output buffer is
            // reported too small. NtfsFileRecord.FromBuffer builds the result from the returned
            // bytes.
            NtfsFileRecord file =
                IoControlNativeMethods.DeviceIoControlGetVariableLengthValue(
                        handle,
                        IoControlCodes.Instance.FSCTL_GET_NTFS_FILE_RECORD,
                        input,
                        1,
                        NtfsFileRecord.FromBuffer,
                        IoControlNativeMethods.DeviceIoControlRetryWhenInfufficientOutputBuffer,
                        null);
            return file;
        }

        #endregion

        #region Abstract implementation
        /// <summary>
        /// This is static so the factory methods can test a raw handle before any FileHandle
        /// exists.
        /// </summary>
        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            return handle == Kernel32NativeMethods.InvalidHandleValue;
        }

        /// <summary>
        /// Checks whether the handle value equals Kernel32NativeMethods.InvalidHandleValue.
        /// </summary>
        /// <returns></returns>
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleInternal(handleValue);
        }

        /// <summary>
        /// Wrapper of win32 api CloseHandle for file
        /// </summary>
        /// <param name="handleValue"></param>
        protected override void ReleaseHandle(IntPtr handleValue)
        {
            // The result of CloseHandle is not checked.
            Kernel32NativeMethods.CloseHandle(handleValue);

            handleValue = Kernel32NativeMethods.InvalidHandleValue;
        }

        #endregion
    }
}

namespace Quavito.Hematology.Utility
{
    using System;

    /// <summary>
    /// The file mapping handle.
    /// </summary>
    public class FileMappingHandle : MRSimpleSafeHandle
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="FileMappingHandle"/> class from being created.
        /// </summary>
        private FileMappingHandle()
            : base(IntPtr.Zero, IntPtr.Zero) 
        { 
        }

        /// <summary>
        /// Creates a global or named file mapping object for a file on disk, for a
        /// file that is not loaded into a computer's main memory, or for a memory object.
        /// </summary>
        /// <param name="file">
        /// A handle to the file from which to create a file mapping object.
        /// </param>
        /// <param name="protection">
        /// The page protection for the file mapping object.
        /// </param>
        /// <param name="name">
        /// The name of the file mapping object.
        /// Can be null.
        /// </param>
        /// <returns>
        /// A FileMappingHandle with the newly created file mapping object,
        /// if the function succeeds.
        /// Otherwise, null.
        /// </returns>
        public static FileMappingHandle Create(
            IntPtr file, 
            Kernel32NativeMethods.PageProtection protection, 
            string name)
        {
            IntPtr handleValue = IntPtr.Zero;
            // A zero high and low maximum size makes the mapping as large as the file's current
            // size, so a zero-length file cannot be mapped this way. Zero security attributes give
            // default security and a handle that cannot be inherited.
            handleValue = Kernel32NativeMethods.CreateFileMappingW(
                file,
                IntPtr.Zero,
                (uint)protection,
                0,
                0,
                name);
            Kernel32NativeMethods.GetLastError();
            // On failure CreateFileMapping returns zero, not INVALID_HANDLE_VALUE. If the name
            // already exists, the existing object's handle is returned and still counts as
            // success. Callers must check for null.
            if (handleValue == IntPtr.Zero)
            {
                return null;
            }

            // The base is built with a zero handle, and the real value is stored only after
            // success.
            return new FileMappingHandle() { handle = handleValue };
        }

        /// <summary>
        /// Determines whether the specified handle is invalid or not.
        /// </summary>
        /// <param name="handle">The specified handle.</param>
        /// <returns>
        /// True, if the specified handle is invalid.
        /// Otherwise, false.
        /// </returns>
        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            // Only zero counts as invalid here, matching CreateFileMapping's failure value.
            return handle == IntPtr.Zero;
        }

        /// <summary>
        /// Determines whether the specified handle is invalid or not.
        /// </summary>
        /// <param name="handleValue">The specified handle.</param>
        /// <returns>
        /// True, if the specified handle is invalid.
        /// Otherwise, false.
        /// </returns>
        protected override bool IsInvalidHandle(System.IntPtr handleValue)
        {
            return IsInvalidHandleInternal(handleValue);
        }

        /// <summary>
        /// Releases the specified handle or not.
        /// </summary>
        /// <param name="handleValue">The specified handle.</param>
        protected override void ReleaseHandle(System.IntPtr handleValue)
        {
            // Views already mapped from this object stay valid after the handle closes, until they
            // are unmapped.
            Quavito.Hematology.Utility.Kernel32NativeMethods.CloseHandle(handleValue);
            handleValue = IntPtr.Zero;
        }
    }
}

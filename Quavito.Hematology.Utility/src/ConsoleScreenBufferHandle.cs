namespace Quavito.Hematology.Utility
{
    using System;

    /// <summary>
    /// The consoleScreenBufferHandle.
    /// </summary>
    public class ConsoleScreenBufferHandle : MRSimpleSafeHandle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleScreenBufferHandle"/> class.
        /// </summary>
        /// <param name="srcHandle">
        /// The src handle.
        /// </param>
        protected ConsoleScreenBufferHandle(IntPtr srcHandle)
            : base(srcHandle, Kernel32NativeMethods.InvalidHandleValue)
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets the largest console window size.
        /// </summary>
        public WinNtNativeMethods.Coord LargestWindowsSize
        {
            // Windows returns a 0 by 0 size when the call fails, so a zero result means failure
            // rather than a tiny console.
            get { return Kernel32NativeMethods.GetLargestConsoleWindowSize(this.handle); }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Creates a console screen buffer handle.
        /// </summary>
        /// <returns>
        /// The console screen buffer handle.
        /// </returns>
        public static ConsoleScreenBufferHandle Create()
        {
            const uint DwDesiredAccess = NativeConstValue.GenericWrite | NativeConstValue.GenericRead;
            const uint DwShareMode = NativeConstValue.FileShareWrite | NativeConstValue.FileShareRead;
            // A null pointer for security attributes means the handle cannot be inherited by child
            // processes.
            var securityAttributes = IntPtr.Zero;
            const uint DwFlags = NativeConstValue.ConsoleTextmodeBuffer;
            var screenBufferData = IntPtr.Zero;
            var rawhandle = Kernel32NativeMethods.CreateConsoleScreenBuffer(DwDesiredAccess, DwShareMode, securityAttributes, DwFlags, screenBufferData);
            // The error is read right after the native call, before logging or anything else can
            // overwrite it.
            var err = Kernel32NativeMethods.GetLastError();
            // Failure is signalled by INVALID_HANDLE_VALUE, not by zero. Callers get null in that
            // case and must check for it.
            var handleWrapper = (rawhandle == Kernel32NativeMethods.InvalidHandleValue) ? null : new ConsoleScreenBufferHandle(rawhandle);
            Logging.TraceIf(handleWrapper == null, "ConsoleScreenBufferHandle.Create:fail, error is {0}.", err);
            return handleWrapper;
        }

        /// <summary>
        /// The is invalid handle internal.
        /// </summary>
        /// <param name="handle">
        /// The handle.
        /// </param>
        /// <returns>
        /// The is invalid handle internal.
        /// </returns>
        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            // Only INVALID_HANDLE_VALUE counts as invalid here; a zero handle is treated as valid.
            return handle == Kernel32NativeMethods.InvalidHandleValue;
        }

        /// <summary>
        /// Checks whether the handle is valid or not.
        /// </summary>
        /// <param name="handleValue">
        /// The handle value.
        /// </param>
        /// <returns>
        /// Invalid handle or not.
        /// </returns>
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleInternal(handleValue);
        }

        /// <summary>
        /// Closes the handle.
        /// </summary>
        /// <param name="handleValue">
        /// The handle value.
        /// </param>
        protected override void ReleaseHandle(IntPtr handleValue)
        {
            Kernel32NativeMethods.CloseHandle(handleValue);
            handleValue = Kernel32NativeMethods.InvalidHandleValue;
        }

        #endregion Methods
    }
}

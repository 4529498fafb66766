/*
 * Builds the STARTUPINFOW block for process creation in managed form. Desktop and title strings
 * live in Unicode UnmanagedMemoryHandle buffers owned by the wrapper, and the std handles are held
 * as IHandleAcccessor. NativeStartupInfo turns this state into the native struct on each read.
 * GetStartupInfo copies the current process's startup block into a new wrapper, and
 * CreateNoWindowConsoleStartInfo builds one with redirected std handles.
 */
using System;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    public class ProcessStartupInfoWrapper
    {
        /// <summary>
        /// A default Rectangle, so X, Y, Xsize and Ysize are 0 until Bounds is set.
        /// </summary>
        Rectangle bounds = new Rectangle();

        /// <summary>
        /// Null means no desktop string, which becomes a zero pointer in the native struct.
        /// </summary>
        UnmanagedMemoryHandle desktop;

        UnmanagedMemoryHandle title;

        uint xcountChars;

        uint ycountChars;

        Kernel32NativeMethods.ConsoleAttributeFlag fillAttribute;

        Kernel32NativeMethods.StartupFlag flags;

        User32NativeMethods.ShowWindowCommandType showWindow;

        IHandleAcccessor stdinput;

        IHandleAcccessor stdoutput;

        IHandleAcccessor stderror;

        /// <summary>
        /// Builds a new struct on every read from the current fields. Desktop and Title are passed
        /// as the raw pointers of this wrapper's buffers, not as copies, so the wrapper must stay
        /// alive until the struct has been used.
        /// </summary>
        public Kernel32NativeMethods.StartupInfoW NativeStartupInfo
        {
            get
            {
                Kernel32NativeMethods.StartupInfoW result = Kernel32NativeMethods.StartupInfoW.Empty;
                // Cb must hold the struct size. Marshal.SizeOf measures the marshalled layout.
                result.Cb = (uint)Marshal.SizeOf(result);
                result.Reserved = IntPtr.Zero;
                result.Desktop = desktop == null ? IntPtr.Zero : desktop.Ptr;
                result.Title = title == null ? IntPtr.Zero : title.Ptr;
                // The int to uint casts wrap negative values, so an X of -1 becomes 4294967295 in
                // the native struct.
                result.X = (uint)(this.bounds.X);
                result.Y = (uint)this.bounds.Y;
                result.Xsize = (uint)(this.bounds.Width);
                result.Ysize = (uint)(this.bounds.Height);
                result.XcountChars = this.xcountChars;
                result.YcountChars = this.ycountChars;
                result.FillAttribute = (uint)this.fillAttribute;
                result.Flags = (uint)this.flags;
                result.ShowWindow = (ushort)this.showWindow;
                result.Cbreserved2 = 0;
                result.Reserved2 = IntPtr.Zero;
                // A null accessor becomes a zero handle. Whether the handles are used at all
                // depends on STARTF_USESTDHANDLES in Flags.
                result.StdInput = stdinput == null ? IntPtr.Zero : stdinput.Handle;
                result.StdOutput = stdoutput == null ? IntPtr.Zero : stdoutput.Handle;
                result.StdError = stderror == null ? IntPtr.Zero : stderror.Handle;

                return result;
            }
        }


        /// <summary>
        /// The setter always allocates a fresh Unicode buffer for the value. Reads decode that
        /// buffer and drop trailing null characters.
        /// </summary>
        public string Desktop
        {
            get
            {
                if (desktop != null)
                {
                    return desktop.ReadStringTrimmingNullChar(Encoding.Unicode);
                }

                return string.Empty;
            }
            set
            {
                desktop = UnmanagedMemoryHandle.Create(value, Encoding.Unicode);
            }
        }

        public string Title
        {
            get
            {
                if (title != null)
                {
                    return title.ReadStringTrimmingNullChar(Encoding.Unicode);
                }

                return string.Empty;
            }
            set
            {
                title = UnmanagedMemoryHandle.Create(value, Encoding.Unicode);
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return bounds;
            }
            set
            {
                bounds = value;
            }
        }


        public uint XcountChars
        {
            get
            {
                return xcountChars;
            }
            set
            { 
                xcountChars = value;
            }
        }

        public uint YcountChars
        {
            get
            {
                return ycountChars;
            }
            set
            {
                ycountChars = value;
            }
        }

        public Kernel32NativeMethods.ConsoleAttributeFlag FillAttribute
        {
            get
            {
                return fillAttribute;
            }
            set
            {
                fillAttribute = value;
            }
        }

        public Kernel32NativeMethods.StartupFlag Flags
        {
            get
            {
                return flags;
            }
            set
            {
                flags = value;
            }
        }

        public User32NativeMethods.ShowWindowCommandType ShowWindow
        {
            get
            {
                return showWindow;
            }
            set
            {
                showWindow = value;
            }
        }


        public IHandleAcccessor StdInput
        {
            get
            {
                return stdinput;
            }
            set
            {
                stdinput = value;
            }
        }

        public IHandleAcccessor StdOutput
        {
            get
            {
                return stdoutput;
            }
            set
            {
                stdoutput = value;
            }
        }

        public IHandleAcccessor StdError
        {
            get
            {
                return stderror;
            }
            set
            {
                stderror = value;
            }
        }

        /// <summary>
        /// Fills a struct with the calling process's startup info after setting Cb. Strings are
        /// copied into new buffers that this wrapper owns, so they do not rely on the native
        /// pointers later.
        /// </summary>
        public static ProcessStartupInfoWrapper GetStartupInfo()
        {
            Kernel32NativeMethods.StartupInfoW nativeResult = Kernel32NativeMethods.StartupInfoW.Empty;
            nativeResult.Cb = (uint)Marshal.SizeOf(nativeResult);

            Kernel32NativeMethods.GetStartupInfoW(ref nativeResult);

            // Object initializer syntax sets the private fields directly. A zero pointer or zero
            // handle becomes null through the helpers.
            ProcessStartupInfoWrapper result = new ProcessStartupInfoWrapper()
            {
                desktop = CreateUnicodeStringBuffer(nativeResult.Desktop),
                title = CreateUnicodeStringBuffer(nativeResult.Title),
                bounds = new Rectangle((int)nativeResult.X,
                    (int)nativeResult.Y,
                    (int)nativeResult.Xsize,
                    (int)nativeResult.Ysize),
                xcountChars = nativeResult.XcountChars,
                ycountChars = nativeResult.YcountChars,
                fillAttribute = (Kernel32NativeMethods.ConsoleAttributeFlag)nativeResult.FillAttribute,
                flags = (Kernel32NativeMethods.StartupFlag)nativeResult.Flags,
                showWindow = (User32NativeMethods.ShowWindowCommandType)nativeResult.ShowWindow,
                stdinput = CreateHandleContainer(nativeResult.StdInput),
                stdoutput = CreateHandleContainer(nativeResult.StdOutput),
                stderror = CreateHandleContainer(nativeResult.StdError)
            };

            return result;
        }

        /// <summary>
        /// Builds a wrapper that takes only its desktop from the current process's startup info.
        /// The title, bounds, counts, fill attribute and ShowWindow keep their zero defaults.
        /// </summary>
        public static ProcessStartupInfoWrapper CreateNoWindowConsoleStartInfo(IHandleAcccessor stdinput, IHandleAcccessor stdoutput, IHandleAcccessor stderror)
        {
            ProcessStartupInfoWrapper globalInfo = GetStartupInfo();

            if (globalInfo == null)
            {
                return null;
            }

            ProcessStartupInfoWrapper result = new ProcessStartupInfoWrapper();

            result.Desktop = globalInfo.Desktop;

            Kernel32NativeMethods.StartupFlag dwFlags = Kernel32NativeMethods.StartupFlag.None;

            // STARTF_USESTDHANDLES is set only when all three accessors are non-null with nonzero
            // handles. With one missing, Flags stays None and CreateProcess ignores the std handle
            // fields, though they are still stored.
            bool bFillStandardHandles = IsStdHandleValid(stdinput) && IsStdHandleValid(stdoutput) && IsStdHandleValid(stderror);

            if (bFillStandardHandles)
            {
                dwFlags = dwFlags | Kernel32NativeMethods.StartupFlag.STARTF_USESTDHANDLES;
            }
            
            result.Flags = dwFlags;

            result.StdInput = stdinput;
            result.StdOutput = stdoutput;
            result.StdError = stderror;

            return result;
        }

        static bool IsStdHandleValid(IHandleAcccessor stdHandleAccessor)
        {
            return stdHandleAccessor != null && stdHandleAccessor.Handle != IntPtr.Zero;
        }

        /// <summary>
        /// Reads the string up to its null terminator and copies it into an owned Unicode buffer. A
        /// zero pointer yields null.
        /// </summary>
        static UnmanagedMemoryHandle CreateUnicodeStringBuffer(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
            {
                return null;
            }

            string content = Marshal.PtrToStringUni(ptr);

            return UnmanagedMemoryHandle.Create(content, Encoding.Unicode);
        }

        static HandleContainer CreateHandleContainer(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }

            return new HandleContainer(handle);
        }
    }
}

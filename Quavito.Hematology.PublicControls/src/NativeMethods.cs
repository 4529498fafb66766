/*
 * Holds the Win32 user32, gdi32 and dwmapi declarations the controls call, together with the
 * message, hit-test, raster and blend constants and the sequential-layout structures those calls
 * take. The structures go by ref into the imports. The combo box and date picker info structures
 * must carry their own size before a call, which their Empty properties fill in. LOWord and HIWord
 * split a packed message parameter into signed halves. The two internal enums and WSEX repeat
 * message and style values for code in the same assembly.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Win32 declarations used by the controls.
    /// </summary>
    public static class NativeMethods
    {
        public const int WM_PAINT = 0x000F;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_WINDOWPOSCHANGED = 0x0047;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_SYSCOMMAND = 0x0112;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int SC_RESTORE = 0xF120;
        public const int GWL_WNDPROC = -4;
        public const int DTM_GETDATETIMEPICKERINFO = 0x100E;
        public const int SRCCOPY = 0x00CC0020;
        public const byte AC_SRC_OVER = 0x00;
        public const byte AC_SRC_ALPHA = 0x01;
        public const int ULW_ALPHA = 0x00000002;

        /// <summary>
        /// These are WM_NCHITTEST results. Returning HTCAPTION lets a drag on the client area move
        /// the window, and the edge and corner values let a window without a frame be resized from
        /// that side.
        /// </summary>
        public const int HTCAPTION = 2;
        public const int HTLEFT = 10;
        public const int HTRIGHT = 11;
        public const int HTTOP = 12;
        public const int HTTOPLEFT = 13;
        public const int HTTOPRIGHT = 14;
        public const int HTBOTTOM = 15;
        public const int HTBOTTOMLEFT = 16;
        public const int HTBOTTOMRIGHT = 17;

        /// <summary>
        /// The callback for EnumWindows and EnumChildWindows. Returning false stops the
        /// enumeration, and lParam is the value given to the enumerating call.
        /// </summary>
        public delegate bool WndEnumProc(IntPtr hwnd, uint lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SIZE
        {
            public int CX;
            public int CY;

            public SIZE(int cx, int cy)
            {
                CX = cx;
                CY = cy;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            /// <summary>
            /// Converts edges to position and size. For example, Left 10, Top 5, Right 30, Bottom
            /// 25 gives X 10, Y 5, Width 20, Height 20.
            /// </summary>
            public Rectangle Rect
            {
                get { return Rectangle.FromLTRB(Left, Top, Right, Bottom); }
            }
        }

        /// <summary>
        /// Pack = 1 keeps the four bytes next to each other, as in the native BLENDFUNCTION passed
        /// to UpdateLayeredWindow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BlendFunction
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PaintStruct
        {
            public IntPtr Hdc;
            /// <summary>
            /// The bool fields marshal as 4-byte BOOLs. The 32-byte reserved array keeps the
            /// marshalled size equal to the native PAINTSTRUCT.
            /// </summary>
            public bool Erase;
            public RECT RcPaint;
            public bool Restore;
            public bool IncUpdate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] RgbReserved;
        }

        /// <summary>
        /// COPYDATASTRUCT of WM_COPYDATA, carrying one string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// lpData marshals as a pointer to an ANSI string. cbData is not derived from it, so
            /// the caller sets the byte count.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct COMBOBOXINFO
        {
            public int CbSize;
            public RECT RcItem;
            public RECT RcButton;
            public int StateButton;
            public IntPtr HwndCombo;
            public IntPtr HwndItem;
            public IntPtr HwndList;

            /// <summary>
            /// GetComboBoxInfo requires CbSize to hold the structure size. A structure made with
            /// new alone has CbSize 0, and the call fails.
            /// </summary>
            public static COMBOBOXINFO Empty
            {
                get
                {
                    COMBOBOXINFO info = new COMBOBOXINFO();
                    info.CbSize = Marshal.SizeOf(typeof(COMBOBOXINFO));
                    return info;
                }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DATETIMEPICKERINFO
        {
            public int CbSize;
            public RECT RCCheck;
            public int StateCheck;
            public RECT RCButton;
            public int StateButton;
            public IntPtr HwndEdit;
            public IntPtr HwndUD;
            public IntPtr HwndDropDown;

            /// <summary>
            /// DTM_GETDATETIMEPICKERINFO likewise reads CbSize first, so this property is the way
            /// to get a usable instance.
            /// </summary>
            public static DATETIMEPICKERINFO Empty
            {
                get
                {
                    DATETIMEPICKERINFO info = new DATETIMEPICKERINFO();
                    info.CbSize = Marshal.SizeOf(typeof(DATETIMEPICKERINFO));
                    return info;
                }
            }
        }

        /// <summary>
        /// Masks the low 16 bits and casts to short, so screen coordinates left of or above the
        /// origin stay negative. For example, 0x0005FFFE gives 0xFFFE, which becomes -2.
        /// </summary>
        public static int LOWord(int value)
        {
            return (short)(value & 0xFFFF);
        }

        /// <summary>
        /// The shift of a negative int is arithmetic, and the mask removes the sign bits before the
        /// short cast. For example, 0xFFFE0005 shifts to 0xFFFFFFFE, masks to 0xFFFE and gives -2.
        /// </summary>
        public static int HIWord(int value)
        {
            return (short)((value >> 16) & 0xFFFF);
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern IntPtr BeginPaint(IntPtr hWnd, ref PaintStruct lpPaint);

        [DllImport("user32.dll")]
        public static extern bool EndPaint(IntPtr hWnd, ref PaintStruct lpPaint);

        [DllImport("user32.dll")]
        public static extern bool HideCaret(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref DATETIMEPICKERINFO lParam);

        /// <summary>
        /// The overload for WM_COPYDATA. It returns the receiver's result as an int and passes the
        /// structure by reference.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref CopyDataStruct lParam);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// With GWL_WNDPROC this installs newProc as the window procedure and returns the previous
        /// one. CallWindowProc takes that previous procedure to pass on messages that newProc does
        /// not handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, NewWndProc newProc);

        [DllImport("user32.dll")]
        public static extern bool GetComboBoxInfo(IntPtr hWnd, ref COMBOBOXINFO pcbi);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindowW(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(WndEnumProc lpEnumFunc, uint lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hWndParent, WndEnumProc lpEnumFunc, uint lParam);

        /// <summary>
        /// Returns the thread id and writes the owning process id into lpdwProcessId.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, ref int lpdwProcessId);

        /// <summary>
        /// Copies at most nMaxCount - 1 characters plus a terminator, so the StringBuilder capacity
        /// should be at least nMaxCount.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        /// <summary>
        /// Works only on a window with WS_EX_LAYERED. SetLastError lets Marshal.GetLastWin32Error
        /// report why a false return happened.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize,
            IntPtr hdcSrc, ref POINT pprSrc, int crKey, ref BlendFunction pblend, int dwFlags);

        /// <summary>
        /// These calls form the off-screen drawing sequence: create a compatible DC and bitmap,
        /// select the bitmap, draw, copy out with BitBlt and SRCCOPY. Afterwards, reselect the old
        /// object before DeleteObject and DeleteDC, because a bitmap still selected into a DC is
        /// not freed.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight,
            IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        /// <summary>
        /// Returns an HRESULT, where 0 means success. pfEnabled is set nonzero when desktop
        /// composition is on.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Extends the frame into the client area by the given margins. With every margin at -1,
        /// the whole client area becomes frame.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);
    }

    /// <summary>
    /// Window messages, as used by the combo box.
    /// </summary>
    internal enum WM
    {
        KEYDOWN = 0x0100,
        CHAR = 0x0102,
        SETCURSOR = 0x0020,
        CUT = 0x0300,
        PASTE = 0x0302,
        CLEAR = 0x0303,
        UNDO = 0x0304,
        LBUTTONDOWN = 0x0201,
        LBUTTONDBLCLK = 0x0203,
        MOUSEWHEEL = 0x020A,
        SETREADONLY = 0x00CF,
    }

    /// <summary>
    /// Window messages, as used by the text box.
    /// </summary>
    internal enum WindowMessages
    {
        WM_KEYDOWN = 0x0100,
        WM_CHAR = 0x0102,
        WM_CUT = 0x0300,
        WM_COPY = 0x0301,
        WM_PASTE = 0x0302,
        WM_CLEAR = 0x0303,
        WM_UNDO = 0x0304,
        WM_MOUSEWHEEL = 0x020A,
    }

    /// <summary>
    /// Extended window styles.
    /// </summary>
    internal static class WSEX
    {
        /// <summary>
        /// A window must have this extended style before UpdateLayeredWindow can draw it.
        /// </summary>
        public const int WS_EX_LAYERED = 0x00080000;
    }
}

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Windows API calls of the client, declared as the client calls them (window handles as int).
    /// </summary>
    internal static class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32.dll")]
        public static extern void DisableProcessWindowsGhosting();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern int SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        private const uint WM_SETREDRAW = 0x000B;

        /// <summary>
        /// Stops the control from redrawing. True when the window processed the message.
        /// </summary>
        public static bool BeginUpdate(Control control)
        {
            return SendMessage((int)control.Handle, WM_SETREDRAW, 0, 0) == 0;
        }

        /// <summary>
        /// Lets the control redraw again. True when the window processed the message.
        /// </summary>
        public static bool EndUpdate(Control control)
        {
            return SendMessage((int)control.Handle, WM_SETREDRAW, 1, 0) == 0;
        }
    }
}

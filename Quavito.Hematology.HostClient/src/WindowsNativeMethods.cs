/*
 * Collects the Win32 declarations the client uses: hotkey registration, window-region creation,
 * disabling window ghosting, and a helper for dragging a window without a title bar. The hotkey
 * imports set SetLastError, so Marshal.GetLastWin32Error can report their failure codes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Quavito.Hematology.HostClient
{
    // WindowsNativeMethods类

    public static class WindowsNativeMethods
    {
        /// <summary>
        /// Value of the WM_HOTKEY message that Windows posts when a registered hotkey is pressed.
        /// </summary>
        public const int WM_HOTKEY = 0x312;

        [DllImport("gdi32", EntryPoint = "CreatePolygonRgn")]
        public static extern IntPtr CreatePolygonRgn(Point[] lpPoint, int nCount, int nPolyFillMode);

        [DllImport("user32", EntryPoint = "SetWindowRgn")]
        public static extern IntPtr SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);

        private const int WINDING = 2;

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressMessage("Microsoft.Performance", "CA1401:PInvokesShouldNotBeVisible")]
        public static extern bool RegisterHotKey(IntPtr hwnd, int identify, KeyModifiers fsmodifiers, Keys vk);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressMessage("Microsoft.Performance", "CA1401:PInvokesShouldNotBeVisible")]
        public static extern bool UnregisterHotKey(IntPtr hwnd, int identify);

        [DllImport("user32.dll")]
        [SuppressMessage("Microsoft.Performance", "CA1401:PInvokesShouldNotBeVisible")]
        public static extern void DisableProcessWindowsGhosting();

        [DllImport("user32")]
        [SuppressMessage("Microsoft.Performance", "CA1401:PInvokesShouldNotBeVisible")]
        static extern bool ReleaseCapture();

        [DllImport("user32")]
        [SuppressMessage("Microsoft.Performance", "CA1401:PInvokesShouldNotBeVisible")]
        static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        // Dragging functionality
        public const int WM_EXITSIZEMOVE = 0x0232;
        public const int WM_WINDOWPOSCHANGED = 0x0047;
        private const int WMSyscommand = 0x0112;
        private const int SCMove = 0xF010;
        private const int HTCaption = 0x0002;

        /// <summary>
        /// Releasing mouse capture first lets the window manager take over the mouse. WM_SYSCOMMAND
        /// with SC_MOVE plus HTCAPTION then starts the same move loop as dragging a title bar.
        /// </summary>
        public static void MoveWindow(IntPtr handle)
        {
            ReleaseCapture();
            SendMessage(handle, WMSyscommand, SCMove + HTCaption, 0);
        }
    }
}

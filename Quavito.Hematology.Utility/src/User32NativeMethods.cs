namespace Quavito.Hematology.Utility
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// user32 functions, structures and constants.
    /// </summary>
    [GeneratedCode("ByManualWritten", "1.0")]
    public static class User32NativeMethods
    {
        private const string DllName = "user32.dll";

        public const int WM_GETMINMAXINFO = 0x0024;

        public const int WM_CLOSE = 0x0010;

        public const int WmCopyData = 0x004A;

        /// <summary>
        /// SW_* commands of ShowWindow.
        /// </summary>
        public enum ShowWindowCommandType
        {
            Hide = 0,
            ShowNormal = 1,
        }

        /// <summary>
        /// SWP_* flags of SetWindowPos.
        /// </summary>
        [Flags]
        public enum SetWindowPosFlag : uint
        {
            NoOrder = 0x0004,
            NoActive = 0x0010,
            ShowWindow = 0x0040,
            NoOwnerZOrder = 0x0200,
        }

        /// <summary>
        /// POINT
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PointInterop
        {
            public int X;
            public int Y;

            public PointInterop(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }

        /// <summary>
        /// MINMAXINFO
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MinMaxInfo
        {
            public PointInterop Reserved;
            public PointInterop MaxSize;
            public PointInterop MaxPosition;
            public PointInterop MinTrackSize;
            public PointInterop MaxTrackSize;
        }

        private delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

        [DllImport(DllName, EntryPoint = "EnumWindows", ExactSpelling = true, SetLastError = true)]
        private static extern bool EnumWindows(EnumWindowsProc enumFunc, IntPtr lParam);

        [DllImport(DllName, EntryPoint = "GetWindowThreadProcessId", ExactSpelling = true, SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(IntPtr hwnd, out uint processId);

        [DllImport(DllName, EntryPoint = "PostMessageW", ExactSpelling = true, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport(DllName, EntryPoint = "SetWindowPos", ExactSpelling = true, SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlag flags);

        [DllImport(DllName, EntryPoint = "AllowSetForegroundWindow", ExactSpelling = true, SetLastError = true)]
        public static extern int AllowSetForegroundWindow(int processId);

        /// <summary>
        /// The top-level windows owned by the process; null when they cannot be enumerated.
        /// </summary>
        public static List<IntPtr> FindTopLevelWindows(int processId)
        {
            List<IntPtr> windows = new List<IntPtr>();
            EnumWindowsProc collect = (hwnd, lParam) =>
            {
                uint ownerId;
                GetWindowThreadProcessId(hwnd, out ownerId);
                if (ownerId == (uint)processId)
                {
                    windows.Add(hwnd);
                }
                return true;
            };
            bool enumOK = EnumWindows(collect, IntPtr.Zero);
            GC.KeepAlive(collect);
            return enumOK ? windows : null;
        }

        /// <summary>
        /// Posts WM_CLOSE to the window.
        /// </summary>
        public static bool PostWmClose(IntPtr hwnd)
        {
            return PostMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }
    }
}

/*
 * Finds a top-level window that belongs to a process with a given name and has a child window
 * whose text matches exactly. FindWindow holds a lock, resets the shared static fields and takes
 * the first matching process. It then enumerates top-level windows through EnumWindowsProc. For
 * each window owned by that process, EnumWindowsProc stores it in curWindowHandle and enumerates
 * its children through EnumChildWindowsProc. On a text match, that callback copies curWindowHandle
 * into windowHandle. Both callbacks return true, so enumeration runs to the end, and the last
 * matching top-level window is the one returned.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace Quavito.Hematology.PublicControls
{
    public class FindWindowHelper
    {
        #region 私有变量

        /// <summary>
        /// Serializes FindWindow calls, because the callbacks talk to FindWindow only through the
        /// static fields below.
        /// </summary>
        static object syncObj = new object();

        /// <summary>
        /// Result of the search; it stays IntPtr.Zero when no child text matches.
        /// </summary>
        static IntPtr windowHandle = IntPtr.Zero;

        /// <summary>
        /// Top-level window whose children are being enumerated, so the child callback knows which
        /// parent to report.
        /// </summary>
        static IntPtr curWindowHandle = IntPtr.Zero;

        /// <summary>
        /// 要查找窗口的进程ID.
        /// </summary>
        static int processId = 0;
        
        /// <summary>
        /// 子窗口的显示文字.
        /// </summary>
        static string childText;
        #endregion


        #region 公共函数
        /// <summary>
        /// 查找指定进程中含有指定文字子窗口的顶层窗口.
        /// </summary>
        /// <param name="processName">进程名.</param>
        /// <param name="firstLevelChildText">需要获取的子窗口的第一级子窗口的文字.</param>
        /// <returns>窗口的句柄.</returns>
        public static IntPtr FindWindow(string processName, string firstLevelChildText)
        {
            lock (syncObj)
            {
                if (string.IsNullOrEmpty(processName) || string.IsNullOrEmpty(firstLevelChildText))
                {
                    return IntPtr.Zero;
                }

                // Clears results from any previous call so a failed search returns IntPtr.Zero
                // rather than an old handle.
                windowHandle = IntPtr.Zero;
                curWindowHandle = IntPtr.Zero;
                processId = 0;
                childText = firstLevelChildText;

                Process[] processList = Process.GetProcessesByName(processName);

                if (processList.Length > 0)
                {
                    // Only the first process is searched; other processes with the same name are
                    // ignored.
                    processId = processList[0].Id;
                    NativeMethods.EnumWindows(new NativeMethods.WndEnumProc(EnumWindowsProc), 0);
                    return windowHandle;
                }
                else
                {
                    return IntPtr.Zero; 
                }
            }
        }
        #endregion

        #region 回调函数
        private static bool EnumWindowsProc(IntPtr hwnd, uint lParam)
        {
            int currentProcId = -1;
            NativeMethods.GetWindowThreadProcessId(hwnd, ref currentProcId);

            if (currentProcId == processId)
            {
                curWindowHandle = hwnd;

                NativeMethods.EnumChildWindows(hwnd,
                    new NativeMethods.WndEnumProc(EnumChildWindowsProc), 0);
            }

            return true;
        } 

        private static bool EnumChildWindowsProc(IntPtr hwnd, uint lParam)
        {
            StringBuilder sb = new StringBuilder(1024);
            NativeMethods.GetWindowText(hwnd, sb, sb.Capacity);


            // Ordinal, case-sensitive comparison; text beyond the 1024-character buffer is not
            // compared.
            if (sb.ToString() == childText)
            {
                windowHandle = curWindowHandle;
            }

            return true;
        }
        #endregion
    }
}

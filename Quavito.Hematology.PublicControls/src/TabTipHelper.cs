/*
 * Shows or hides the Windows touch keyboard. Both methods look up the keyboard window by its class
 * name and try TabTipInvoker.Toggle first, falling back to posting a restore system command.
 * ShowSoftKeyboard returns early when the window is already enabled and visible or the toggle
 * succeeds; otherwise it starts TabTip.exe from the Common Files folder. Exceptions are logged and
 * swallowed unless ExceptionHelper treats them as critical, in which case they are rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    public static class TabTipHelper
    {
        public static void ShowSoftKeyboard()
        {
            try
            {
                IntPtr tipWnd = new IntPtr(0);
                const string wndCaption = "IPTip_Main_Window";

                    // FindWindowW's first argument is a window class name, and null leaves the
                    // title unmatched; a zero handle means the keyboard window does not exist yet.
                    tipWnd = NativeMethods.FindWindowW(wndCaption, null);

                    if (tipWnd != IntPtr.Zero)
                    {
                        var isWinEnabled = NativeMethods.IsWindowEnabled(tipWnd);
                        var isWinVisible = NativeMethods.IsWindowVisible(tipWnd);
                        if (isWinEnabled)
                        {
                            // Already on screen, so there is nothing to do.
                            if (isWinVisible) { return; }
                        }

                        bool apiInvokeSuccess = TabTipInvoker.Toggle(NativeMethods.GetDesktopWindow());
                        if (apiInvokeSuccess)
                        {
                            return;
                        }

                        // When the toggle fails, a restore command is posted and execution
                        // continues to the launch below.
                        NativeMethods.PostMessage(tipWnd, NativeMethods.WM_SYSCOMMAND, NativeMethods.SC_RESTORE, 0);
                    }


                // In a 32-bit process on 64-bit Windows this folder resolves to the x86 Common
                // Files folder, which is why a second path is tried.
                string pathx86 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles)
                + @"\Microsoft Shared\ink\TabTip.exe";
                if (!System.IO.File.Exists(pathx86))
                {
                    // The fallback builds the path from the drive root of the Common Files folder
                    // plus the standard Program Files\Common Files location; if neither file
                    // exists the method gives up without an error.
                    pathx86 = System.IO.Directory.GetDirectoryRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles))
                        + @"Program Files\Common Files\Microsoft Shared\ink\TabTip.exe";
                    if (!System.IO.File.Exists(pathx86))
                    {
                        return;
                    }
                }
                System.Diagnostics.Process.Start(pathx86);
            }
            catch (Exception ex)
            {
                Logging.Source.TraceInformation(ex.Message + ex.StackTrace);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    // A bare throw rethrows the original exception and keeps its stack trace.
                    throw;
                }
            }
        }

        public static void CloseSoftKeyboard()
        {
            try
            {
                IntPtr tipWnd = new IntPtr(0);
                const string wndCaption = "IPTip_Main_Window";

                tipWnd = NativeMethods.FindWindowW(wndCaption, null);

                // Acts only when the keyboard window exists, is enabled and is visible; otherwise
                // the call does nothing.
                if (tipWnd != IntPtr.Zero)
                {
                    var isWinEnabled = NativeMethods.IsWindowEnabled(tipWnd);
                    var isWinVisible = NativeMethods.IsWindowVisible(tipWnd);
                    if (isWinEnabled)
                    {
                        if (isWinVisible) 
                        {
                            bool apiCloseSuccess = TabTipInvoker.Toggle(NativeMethods.GetDesktopWindow());
                            if (!apiCloseSuccess)
                            {
                                // When the toggle fails, the same restore command used by
                                // ShowSoftKeyboard is posted.
                                NativeMethods.PostMessage(tipWnd, NativeMethods.WM_SYSCOMMAND, NativeMethods.SC_RESTORE, 0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Source.TraceInformation(ex.Message + ex.StackTrace);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }
    }
}

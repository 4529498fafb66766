/*
 * A form keeps itself sized to the primary screen's working area. Its WM_GETMINMAXINFO handling
 * replaces the maximized position and size with the working area, so maximizing fills that area.
 * While the handle exists, it listens for display changes and for Desktop or General
 * user-preference changes. Each such change queues AdjustSizeByWorkingArea on the UI thread, which
 * moves and resizes the window with SetWindowPos unless it is minimized. Subscriptions follow the
 * handle's lifetime.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 在工作区域中全屏的窗口
    /// </summary>
    public class MRFullWorkingAreaForm : MRFormFoundation
    {
        #region 重写成员

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Subscribing only after the handle exists matters because the handlers use
            // BeginInvoke, which needs a handle.
            RegisterSystemEvents();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // SystemEvents is static and keeps references to its handlers. Removing them here
            // stops calls into a destroyed window and stops the form being kept alive.
            UnregisterSystemEvents();
        }

        protected override void WndProc(ref Message m)
        {
            switch ((uint)m.Msg)
            {
                case User32NativeMethods.WM_GETMINMAXINFO:
                    // This message is not passed to base here, because HandleWmGetMinMaxInfo calls
                    // base itself first.
                    HandleWmGetMinMaxInfo(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        #endregion

        #region "事件"

        private void RegisterSystemEvents()
        {
            // Unsubscribing first prevents duplicate handlers when the handle is recreated.
            UnregisterSystemEvents();

            SystemEvents.DisplaySettingsChanged += OnDisplaySettingChanged;
            SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
        }

        private void UnregisterSystemEvents()
        {
            SystemEvents.DisplaySettingsChanged -= OnDisplaySettingChanged;
            SystemEvents.UserPreferenceChanged -= OnUserPreferenceChanged;
        }

        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Only the Desktop and General categories trigger a resize; all other categories are
            // ignored.
            switch (e.Category)
            {
                case UserPreferenceCategory.Desktop:
                case UserPreferenceCategory.General:
                    BeginAdjustSizeByWorkingArea();
                    break;
            }
        }

        private void OnDisplaySettingChanged(object sender, EventArgs e)
        {
            // The handler only queues the work, so the resize always runs through BeginInvoke on
            // the form's thread.
            BeginAdjustSizeByWorkingArea();
        }
        #endregion

        #region "帮助函数"

        private void HandleWmGetMinMaxInfo(ref Message m)
        {
            // The base procedure fills the default MINMAXINFO first, so only the maximize fields
            // below are overwritten.
            base.WndProc(ref m);
            Rectangle wa = GetPrimaryScreenWorkingArea();
            // With an empty working area, the system defaults are left unchanged.
            if (wa.IsEmpty)
            {
                return;
            }
            User32NativeMethods.MinMaxInfo mmi 
                = (User32NativeMethods.MinMaxInfo) m.GetLParam(typeof (User32NativeMethods.MinMaxInfo));

            // Example: a 1920x1080 screen with a 40-pixel taskbar at the top gives a working area
            // of (0,40,1920,1040). The window then maximizes at y 40 with a height of 1040.
            mmi.MaxPosition = new User32NativeMethods.PointInterop(wa.X, wa.Y);
            mmi.MaxSize = new User32NativeMethods.PointInterop(
                wa.Width, wa.Height
            );
            // The edited struct is copied back into the message's buffer so the system reads the
            // new values. False skips freeing the old contents.
            Marshal.StructureToPtr(mmi, m.LParam, false);
        }

        /// <summary>
        /// 初始化一个异步调用以调整窗口大小为当前显示工作区大小
        /// </summary>
        private void BeginAdjustSizeByWorkingArea()
        {
            try
            {
                Action action = AdjustSizeByWorkingArea;
                // The resize is queued on the UI thread. This throws if no handle exists, which
                // the catch below handles.
                BeginInvoke(action);
            }
            catch(Exception ex)
            {
                Logging.Trace(ex);

                // Other exceptions are logged and swallowed, but those that IsCritialException
                // flags are rethrown.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 调整窗口大小为当前显示工作区大小
        /// </summary>
        private void AdjustSizeByWorkingArea()
        {
            // These are initialized before the try so that the finally block can log meaningful
            // values even after an early return.
            var oldState = FormWindowState.Normal;
            bool isWorkingAreaEmpty = false;
            bool setPosRes = false;
            bool tracedanyway = false;
            try
            {
                oldState = WindowState;
                // A minimized window is not resized.
                if (oldState == FormWindowState.Minimized)
                {
                    return;
                }

                Rectangle wa = GetPrimaryScreenWorkingArea();
                isWorkingAreaEmpty = wa.IsEmpty;
                // tracedanyway gathers abnormal outcomes, an empty area or a failed SetWindowPos,
                // so TraceIf logs only those.
                tracedanyway |= isWorkingAreaEmpty;
                if (isWorkingAreaEmpty)
                {
                    return;
                }

                User32NativeMethods.SetWindowPosFlag uFlags 
                    = User32NativeMethods.SetWindowPosFlag.NoActive
                    | User32NativeMethods.SetWindowPosFlag.NoOrder
                    | User32NativeMethods.SetWindowPosFlag.ShowWindow
                    | User32NativeMethods.SetWindowPosFlag.NoOwnerZOrder;
                // With NoOrder set, the IntPtr.Zero insert-after handle is not used, so the
                // z-order is unchanged and the window is not activated.
                setPosRes = User32NativeMethods.SetWindowPos(Handle, IntPtr.Zero,
                    wa.X, wa.Y, wa.Width, wa.Height, uFlags);
                tracedanyway |= !setPosRes;
            }
            finally
            {
                Logging.TraceIf(tracedanyway,
                    "MRFullWorkingAreaForm.AdjustSizeByWorkingArea:finished, state is {0}, isWorkingAreaEmpty is {1}, setPosRes is {2}.",
                    oldState, isWorkingAreaEmpty, setPosRes);
            }
        }

        private Rectangle GetPrimaryScreenWorkingArea()
        {
            // This is the primary display's area excluding taskbars and docked toolbars.
            return SystemInformation.WorkingArea;
        }

        #endregion
    }
}

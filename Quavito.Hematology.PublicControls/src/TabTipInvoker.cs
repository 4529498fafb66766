/*
 * Shows or hides the Windows touch keyboard by creating its COM host object and calling
 * ITipInvocation.Toggle with a window handle. It returns false for a zero handle. On an exception
 * it logs the message and stack trace, rethrows exceptions that ExceptionHelper treats as
 * critical, and otherwise returns false.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using Quavito.Hematology.Utility;

    public partial class TabTipInvoker
    {
        /// <summary>
        /// COM interface declared by its GUID; Toggle takes a window handle and is the only call
        /// made on the host.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("37c994e7-432b-4834-a2f7-dce1f13b834b")]
        private interface ITipInvocation
        {
            void Toggle(IntPtr wndHandle);
        }

        /// <summary>
        /// COM class of the touch keyboard host (UIHostNoLaunch) that implements ITipInvocation.
        /// </summary>
        [ComImport, Guid("4ce576fa-83dc-4F88-951c-9d0782b4e376")]
        private class UIHostNoLaunch
        {
        }

        /// <summary>
        /// Returns true once Toggle has been called without an exception.
        /// </summary>
        public static bool Toggle(IntPtr desktopWnd)
        {
            try
            {
                if (desktopWnd == IntPtr.Zero)
                {
                    return false;
                }

                // The wrapper is disposed as soon as the call returns, because the using block
                // ends.
                var tabTipObject = new ComObjectBase<UIHostNoLaunch>();
                using (tabTipObject)
                {
                    var pTipInvocation = tabTipObject.GetComObject<ITipInvocation>();
                    pTipInvocation.Toggle(desktopWnd);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Logged at information level before the critical check, so exceptions that are
                // rethrown are recorded too.
                Logging.Source.TraceInformation(ex.Message + ex.StackTrace);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }
    }
}

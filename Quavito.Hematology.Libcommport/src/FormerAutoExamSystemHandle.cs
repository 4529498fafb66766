/*
 * Binds the auto-exam-system operations of AutoExamSystemHandle to
 * FormerAutoExamChannelNativeMethods. CreateAutoExamSystemInterface yields the handle. The two
 * Register overrides attach callbacks to that handle, and the remaining overrides send
 * notifications, queries and replies through it until DestroyAutoExamSystemInterface. Each integer
 * result is cast to ExitValue unchanged, with no check that it is a defined value.
 */
using System;

namespace Quavito.Hematology.Libcommport
{
    public class FormerAutoExamSystemHandle : AutoExamSystemHandle
    {
        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemNotifyAutoAuthorized(IntPtr handle, ref AutoExamChannelNativeMethods.EvtAutoAuthorized evt)
        {
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.AutoExamSystemNotifyAutoAuthorized(handle, ref evt);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemQueryCarrierOrders(IntPtr handle, ref AutoExamChannelNativeMethods.CmdQueryCarrierOrders cmd, IntPtr ackPtr)
        {
            // cmd is passed by ref. ackPtr points at an unmanaged buffer that the caller allocates
            // before the call and reads afterwards.
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.AutoExamSystemQueryCarrierOrders(handle, ref cmd, ackPtr);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemSynRackCache(IntPtr handle, IntPtr ptr)
        {
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.AutoExamSystemSynRackCache(handle, ptr);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemReplyUpdateTubeDispatchingInfo(IntPtr handle, ref AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo ack)
        {
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.AutoExamSystemReplyUpdateTubeDispatchingInfo(handle, ref ack);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemNotifyCarrierUnmount(IntPtr handle, IntPtr ptr)
        {
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.AutoExamSystemNotifyCarrierUnmount(handle, ptr);
        }

        /// <summary>
        /// Both command and reply travel as raw pointers, so the caller must marshal the command
        /// into unmanaged memory first and read the reply from ackPtr after the call.
        /// </summary>
        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemQueryCarrierDispatchingInfo(IntPtr handle, IntPtr cmdPtr, IntPtr ackPtr)
        {
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.AutoExamSystemQueryCarrierDispatchingInfo(handle, cmdPtr, ackPtr);
        }

        internal override IntPtr CreateAutoExamSystemInterface(AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg callback)
        {
            return FormerAutoExamChannelNativeMethods.CreateAutoExamSystemInterface(callback);
        }

        /// <summary>
        /// The delegate is handed to native code as a function pointer; the caller must keep it
        /// referenced for as long as it stays registered.
        /// </summary>
        internal override void AutoExamSystemRegisterResolveStateNotify(IntPtr handle, AutoExamChannelNativeMethods.CallbackNotifyResolveState callback)
        {
            FormerAutoExamChannelNativeMethods.AutoExamSystemRegisterResolveStateNotify(handle, callback);
        }

        /// <summary>
        /// Same lifetime rule as the resolve-state registration: the delegate must outlive the
        /// handle it is registered on.
        /// </summary>
        internal override void AutoExamSystemRegisterUpdateTubeDispatchingInfo(IntPtr handle, AutoExamChannelNativeMethods.CallbackAutoExamSystemNotifyUpdateTubeDispatchingInfo callback)
        {
            FormerAutoExamChannelNativeMethods.AutoExamSystemRegisterUpdateTubeDispatchingInfo(handle, callback);
        }

        /// <summary>
        /// Ends the handle's life; the callbacks registered on it need not be kept after this.
        /// </summary>
        protected override void DestroyAutoExamSystemInterface(IntPtr handle)
        {
            FormerAutoExamChannelNativeMethods.DestroyAutoExamSystemInterface(handle);
        }
    }
}

/*
 * Binds the auto-exam-system operations of AutoExamSystemHandle to the NewReexamInterface.dll
 * functions declared in NewAutoExamChannelNativeMethods. CreateAutoExamSystemInterface returns the
 * handle. The two Register overrides attach callbacks to it, and the remaining overrides forward
 * notifications, queries and replies through it until DestroyAutoExamSystemInterface. Each integer
 * result is cast to ExitValue without checking that it is a defined member.
 */
using System;

namespace Quavito.Hematology.Libcommport
{
    public class NewAutoExamSystemHandle : AutoExamSystemHandle
    {
        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemNotifyAutoAuthorized(IntPtr handle, ref AutoExamChannelNativeMethods.EvtAutoAuthorized evt)
        {
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.AutoExamSystemNotifyAutoAuthorized(handle, ref evt);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemQueryCarrierOrders(IntPtr handle, ref AutoExamChannelNativeMethods.CmdQueryCarrierOrders cmd, IntPtr ackPtr)
        {
            // cmd is marshaled by ref. ackPtr must point at a caller-owned unmanaged buffer that
            // the library fills.
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.AutoExamSystemQueryCarrierOrders(handle, ref cmd, ackPtr);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemSynRackCache(IntPtr handle, IntPtr ptr)
        {
            // ptr points at unmanaged rack-cache data the caller prepared and still owns after the
            // call.
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.AutoExamSystemSynRackCache(handle, ptr);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemReplyUpdateTubeDispatchingInfo(IntPtr handle, ref AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo ack)
        {
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.AutoExamSystemReplyUpdateTubeDispatchingInfo(handle, ref ack);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemNotifyCarrierUnmount(IntPtr handle, IntPtr ptr)
        {
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.AutoExamSystemNotifyCarrierUnmount(handle, ptr);
        }

        protected override CommportGenericNativeDefine.ExitValue AutoExamSystemQueryCarrierDispatchingInfo(IntPtr handle, IntPtr cmdPtr, IntPtr ackPtr)
        {
            // Both the command and the reply travel as raw pointers, so the caller marshals the
            // command beforehand and reads the reply from ackPtr afterwards.
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.AutoExamSystemQueryCarrierDispatchingInfo(handle, cmdPtr, ackPtr);
        }

        /// <summary>
        /// The returned handle is the first argument of every other override here.
        /// </summary>
        internal override IntPtr CreateAutoExamSystemInterface(AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg callback)
        {
            return NewAutoExamChannelNativeMethods.CreateAutoExamSystemInterface(callback);
        }

        /// <summary>
        /// The delegate is stored by the library as a function pointer, so it must stay referenced
        /// while the handle is alive.
        /// </summary>
        internal override void AutoExamSystemRegisterResolveStateNotify(IntPtr handle, AutoExamChannelNativeMethods.CallbackNotifyResolveState callback)
        {
            NewAutoExamChannelNativeMethods.AutoExamSystemRegisterResolveStateNotify(handle, callback);
        }

        internal override void AutoExamSystemRegisterUpdateTubeDispatchingInfo(IntPtr handle, AutoExamChannelNativeMethods.CallbackAutoExamSystemNotifyUpdateTubeDispatchingInfo callback)
        {
            NewAutoExamChannelNativeMethods.AutoExamSystemRegisterUpdateTubeDispatchingInfo(handle, callback);
        }

        /// <summary>
        /// After this, registered callbacks are no longer reachable through the handle, and the
        /// handle must not be reused.
        /// </summary>
        protected override void DestroyAutoExamSystemInterface(IntPtr handle)
        {
            NewAutoExamChannelNativeMethods.DestroyAutoExamSystemInterface(handle);
        }
    }
}

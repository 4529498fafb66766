/*
 * Binds the sample-center operations of AutoExamSampleCenterHandle to the NewReexamInterface.dll
 * entry points declared in NewAutoExamChannelNativeMethods. CreateSampleCenterInterface produces
 * the native handle, the other overrides forward it with their arguments unchanged, and
 * DestroySampleCenterInterface releases it. Integer results are cast to ExitValue, except the
 * resolve-state call, whose native declaration already returns ExitValue, and the net-state query,
 * which returns its integer. Special carrier order sync is answered locally with success and never
 * reaches the library.
 */
using System;

namespace Quavito.Hematology.Libcommport
{
    public class NewAutoExamSampleCenterHandle : AutoExamSampleCenterHandle
    {
        protected override CommportGenericNativeDefine.ExitValue SampleCenterUpdateTubeDispatchingInfo(IntPtr handle, ref AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd, ref AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo ack)
        {
            // ack is passed by ref, so whatever the library writes into it reaches the caller. The
            // cast accepts any integer, defined in ExitValue or not.
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.SampleCenterUpdateTubeDispatchingInfo(handle, ref cmd, ref ack);
        }

        protected override CommportGenericNativeDefine.ExitValue SampleCenterReplyCarrierOrders(IntPtr handle, IntPtr ptr)
        {
            // ptr must point at an unmanaged reply the caller built; ownership stays with the
            // caller.
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.SampleCenterReplyCarrierOrders(handle, ptr);
        }

        protected override CommportGenericNativeDefine.ExitValue SampleCenterReplyCarrierDispatchingInfo(IntPtr handle, IntPtr ptr)
        {
            // Same pointer contract as SampleCenterReplyCarrierOrders: the caller allocates, fills
            // and later frees the buffer.
            return (CommportGenericNativeDefine.ExitValue)NewAutoExamChannelNativeMethods.SampleCenterReplyCarrierDispatchingInfo(handle, ptr);
        }

        protected override CommportGenericNativeDefine.ExitValue SampleCenterNotifyResolveState(IntPtr handle, ref AutoExamChannelNativeMethods.ResolveState state)
        {
            // Returned without a cast because the extern is declared with ExitValue as its return
            // type.
            return NewAutoExamChannelNativeMethods.SampleCenterNotifyResolveState(handle, ref state);
        }

        /// <summary>
        /// cmuIP is marshaled as an ANSI string. The delegates become native function pointers and
        /// are not stored here, so the caller must keep them referenced until
        /// DestroySampleCenterInterface, or a callback may hit a collected delegate.
        /// </summary>
        internal override IntPtr CreateSampleCenterInterface(string cmuIP
                                                            , AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg callbackNetMsg
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifySynRackCache callbackNotifySynRackCache
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifyAutoAuthorized callbackAutoAuthorized
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifyCarrierUnmount callbackNotifyCarrierUnmount
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierOrders callbackQueryCarrierOrders
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierDispatchingInfo callbackNotifyQueryCarrierDispatchingInfo)
        {
            return NewAutoExamChannelNativeMethods.CreateSampleCenterInterface(cmuIP
                                                                            , callbackNetMsg
                                                                            , callbackNotifySynRackCache
                                                                            , callbackAutoAuthorized
                                                                            , callbackNotifyCarrierUnmount
                                                                            , callbackQueryCarrierOrders
                                                                            , callbackNotifyQueryCarrierDispatchingInfo);
        }

        /// <summary>
        /// Once called, the handle must not be passed to any other override of this class.
        /// </summary>
        protected override void DestroySampleCenterInterface(IntPtr handle)
        {
            NewAutoExamChannelNativeMethods.DestroySampleCenterInterface(handle);
        }

        /// <summary>
        /// Returns the library's integer status unchanged and fills state through ref.
        /// </summary>
        protected override int SampleCenterGetNetstate(IntPtr handle, ref CommportGenericNativeDefine.NetStateEvt state)
        {
            return NewAutoExamChannelNativeMethods.SampleCenterGetNetstate(handle, ref state);
        }

        /// <summary>
        /// Returns EXIT_SUCCESS without calling the library and leaves order as it was, so the
        /// caller sees success even though nothing was sent.
        /// </summary>
        protected override CommportGenericNativeDefine.ExitValue SampleCenterNotifySyncSpecialCarrierOrders(IntPtr handle, ref AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order)
        {
            // New protocol does NOT support this, just eat it!!!
            return CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS;
        }
    }
}

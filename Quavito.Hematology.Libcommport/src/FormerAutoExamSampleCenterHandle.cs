/*
 * Binds the sample-center operations of AutoExamSampleCenterHandle to the entry points of
 * FormerAutoExamChannelNativeMethods. CreateSampleCenterInterface produces the native handle, the
 * other overrides pass it through with their arguments unchanged, and DestroySampleCenterInterface
 * releases it. Most overrides cast the native integer result to ExitValue. The resolve-state call
 * already returns ExitValue, and the net-state query returns the raw integer. One operation,
 * special carrier order sync, never reaches native code.
 */
using System;

namespace Quavito.Hematology.Libcommport
{
    public class FormerAutoExamSampleCenterHandle : AutoExamSampleCenterHandle
    {
        protected override CommportGenericNativeDefine.ExitValue SampleCenterUpdateTubeDispatchingInfo(IntPtr handle, ref AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd, ref AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo ack)
        {
            // cmd and ack go by ref, so values the native side writes into ack are visible to the
            // caller afterwards. The cast does not check that the integer is a defined ExitValue
            // member, so an unknown code passes through as an undefined enum value.
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.SampleCenterUpdateTubeDispatchingInfo(handle, ref cmd, ref ack);
        }

        protected override CommportGenericNativeDefine.ExitValue SampleCenterReplyCarrierOrders(IntPtr handle, IntPtr ptr)
        {
            // ptr must point at an unmanaged buffer the caller has filled; this method neither
            // allocates nor frees it.
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.SampleCenterReplyCarrierOrders(handle, ptr);
        }

        protected override CommportGenericNativeDefine.ExitValue SampleCenterReplyCarrierDispatchingInfo(IntPtr handle, IntPtr ptr)
        {
            return (CommportGenericNativeDefine.ExitValue)FormerAutoExamChannelNativeMethods.SampleCenterReplyCarrierDispatchingInfo(handle, ptr);
        }

        protected override CommportGenericNativeDefine.ExitValue SampleCenterNotifyResolveState(IntPtr handle, ref AutoExamChannelNativeMethods.ResolveState state)
        {
            // No cast here because the native method's own return type is used directly.
            return FormerAutoExamChannelNativeMethods.SampleCenterNotifyResolveState(handle, ref state);
        }

        /// <summary>
        /// Reports EXIT_SUCCESS without any native call and leaves order untouched, so a caller
        /// cannot tell from the result that nothing was sent.
        /// </summary>
        protected override CommportGenericNativeDefine.ExitValue SampleCenterNotifySyncSpecialCarrierOrders(IntPtr handle, ref AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order)
        {
            // Former protocol does NOT support this, just eat it!
            return CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS;
        }

        /// <summary>
        /// The returned pointer is the handle every other override here expects. The delegates
        /// become native function pointers and this method keeps no reference to them, so the
        /// caller must hold them until DestroySampleCenterInterface has run, or the garbage
        /// collector may reclaim them while native code can still call back.
        /// </summary>
        internal override IntPtr CreateSampleCenterInterface(string cmuIP
                                                            , AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg callbackNetMsg
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifySynRackCache callbackNotifySynRackCache
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifyAutoAuthorized callbackAutoAuthorized
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifyCarrierUnmount callbackNotifyCarrierUnmount
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierOrders callbackQueryCarrierOrders
                                                            , AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierDispatchingInfo callbackNotifyQueryCarrierDispatchingInfo)
        {
            return FormerAutoExamChannelNativeMethods.CreateSampleCenterInterface(cmuIP
                                                                            , callbackNetMsg
                                                                            , callbackNotifySynRackCache
                                                                            , callbackAutoAuthorized
                                                                            , callbackNotifyCarrierUnmount
                                                                            , callbackQueryCarrierOrders
                                                                            , callbackNotifyQueryCarrierDispatchingInfo);
        }

        /// <summary>
        /// After this call the handle should not be passed to any other override of this class.
        /// </summary>
        protected override void DestroySampleCenterInterface(IntPtr handle)
        {
            FormerAutoExamChannelNativeMethods.DestroySampleCenterInterface(handle);
        }

        /// <summary>
        /// Unlike the other calls, the native integer status is returned as is; state is filled
        /// through ref.
        /// </summary>
        protected override int SampleCenterGetNetstate(IntPtr handle, ref CommportGenericNativeDefine.NetStateEvt state)
        {
            return FormerAutoExamChannelNativeMethods.SampleCenterGetNetstate(handle, ref state);
        }
    }
}

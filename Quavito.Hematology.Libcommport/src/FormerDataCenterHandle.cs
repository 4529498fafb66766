/*
 * Adapts the DataCenterHandle contract to the older native data-transfer layer by forwarding each
 * override to the matching FormerDataTransNativeMethods entry point, passing the same handle and
 * ref arguments through. The handle that DataCenterOpen returns is the one the register, reply,
 * query, notify and close overrides receive, so opening must come first and closing last.
 * Multi-worklist replies and A1C control-result registration have no counterpart here: those reply
 * methods return 0 without a native call, and that registration does nothing. The QC
 * control-status sync passes its struct through an UnmanagedMemoryHandle rather than by ref.
 */
using Quavito.Hematology.Utility;
using System;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// Declares no fields of its own; every member either delegates to a static native call or
    /// returns a constant, so instances differ only in whatever state the base class keeps.
    /// </summary>
    public class FormerDataCenterHandle : DataCenterHandle
    {
        /// <summary>
        /// 老版本不支持多应用区分
        /// </summary>
        public override bool AckWithInnerID
        {
            get
            {
                // Fixed at false for every instance, independent of any handle or call order.
                return false;
            }
        }

        protected override int DataCenterReplyCommonWorklist(IntPtr handle, ref DataTransNativeMethods.AckCommonQueryworksheet ack)
        {
            return FormerDataTransNativeMethods.DataCenterReplyCommonWorklist(handle, ref ack);
        }

        protected override int DataCenterAsyncReplyQueryWorklist(IntPtr handle, ref DataTransNativeMethods.EvtQueryWorkSheet evt)
        {
            return FormerDataTransNativeMethods.DataCenterAsyncReplyQueryWorklist(handle, ref evt);
        }

        protected override int DataCenterReplyQueryWorklist(IntPtr handle, ref DataTransNativeMethods.AckQueryworksheet ack)
        {
            return FormerDataTransNativeMethods.DataCenterReplyQueryWorklist(handle, ref ack);
        }

        protected override int DataCenterReplyCommonWorklistMulti(IntPtr handle, ref DataTransNativeMethods.AckCommonQueryworksheetMulti ack)
        {
            // Returns 0 without touching handle or ack, so ack keeps whatever the caller put in
            // it; whether 0 counts as success is up to the caller's check.
            return 0;
        }

        protected override int DataCenterReplyCommonWorklistMultiData(IntPtr handle, ref DataTransNativeMethods.AckCommonQueryworksheetMulti ack)
        {
            // Same as the method above: no native call is made and ack is left as given.
            return 0;
        }

        protected override int DataCenterReplyQueryParamResult(IntPtr handle, ref DataTransNativeMethods.AckQueryparam ack)
        {
            return FormerDataTransNativeMethods.DataCenterReplyQueryParamResult(handle, ref ack);
        }

        protected override int DataCenterReplyUpdateQCSingleSet(IntPtr handle, ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack)
        {
            // Forwards to IvdReplyUpdateCommonQCSet, whose name differs from this override's; ack
            // goes by ref so native code can read and fill it in place.
            return FormerDataTransNativeMethods.IvdReplyUpdateCommonQCSet(handle, ref ack);
        }

        protected override int DataCenterUpdateQCSingleSet(IntPtr handle, ref DataTransNativeMethods.CmdSetQcLjSingleFile cmd, ref CommportGenericNativeDefine.AckCommon ack)
        {
            return FormerDataTransNativeMethods.DataCenterUpdateQCSingleSet(handle, ref cmd, ref ack);
        }

        protected override int DataCenterUpdateCommonQCSet(IntPtr handle, IntPtr ptr, ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack)
        {
            // ptr is passed through untouched, so the caller owns that memory and must keep it
            // valid until this call returns.
            return FormerDataTransNativeMethods.DataCenterUpdateCommonQCSet(handle, ptr, ref ack);
        }

        protected override int DataCenterCorrectCrpResult(IntPtr handle, ref DataTransNativeMethods.CmdCorrectCrp cmd, ref DataTransNativeMethods.AckCorrectCrp ack)
        {
            return FormerDataTransNativeMethods.DataCenterCorrectCrpResult(handle, ref cmd, ref ack);
        }

        protected override int DataCenterSynchronizeTime(IntPtr handle)
        {
            return FormerDataTransNativeMethods.DataCenterSynchronizeTime(handle);
        }

        protected override int DataCenterConfirmCtrResult(IntPtr handle, ref DataTransNativeMethods.EvtConfirmCtrResult evtConfirmCtrResult)
        {
            return FormerDataTransNativeMethods.DataCenterConfirmCtrResult(handle, ref evtConfirmCtrResult);
        }

        protected override int DataCenterConfirmQcrResult(IntPtr handle, ref DataTransNativeMethods.EvtConfirmQcrResult evtConfirmQcrResult)
        {
            return FormerDataTransNativeMethods.DataCenterConfirmQcrResult(handle, ref evtConfirmQcrResult);
        }

        protected override int DataCenterGetNetstate(IntPtr handle, ref CommportGenericNativeDefine.NetStateEvt state)
        {
            return FormerDataTransNativeMethods.DataCenterGetNetstate(handle, ref state);
        }

        internal override IntPtr DataCenterOpen(object[] args, CommportGenericNativeDefine.CallbackConfirmIvdSerialno callbackConfirmIvdSerialno)
        {
            // args may be shorter than three; each missing position reads as null. For example,
            // args = { "C:\\data" } gives ivdType NONE and headFlag 0.
            var argCount = args.Length;

            object pathObj = (argCount <= 0) ? null : args[0];
            object ivdTypeObj = (argCount <= 1) ? null : args[1];
            object headFlagObj = (argCount <= 2) ? null : args[2];

            // The as-cast yields null for a non-string element instead of throwing.
            string path = pathObj as string;
            // Unlike path, a non-null element of an incompatible type makes this unboxing cast
            // throw InvalidCastException; the same holds for headFlag below.
            CommportGenericNativeDefine.IvdType ivdType = (ivdTypeObj == null) ? CommportGenericNativeDefine.IvdType.NONE : (CommportGenericNativeDefine.IvdType)ivdTypeObj;
            int headFlag = (headFlagObj == null) ? 0 : ((int)headFlagObj);
            // The callback delegate is handed to native code, so the caller must keep it
            // referenced for as long as native code may invoke it.
            return FormerDataTransNativeMethods.DataCenterCustomizedOpen(path, ivdType, headFlag, callbackConfirmIvdSerialno);
        }

        internal override void DataCenterRegisterCtrArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCtrArrived callbackCtrArrived)
        {
            FormerDataTransNativeMethods.DataCenterRegisterCtrArrivedNotify(dataCenterOpened, callbackCtrArrived);
        }

        internal override void DataCenterRegisterQCRArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyQCRArrived callbackQcrArrived)
        {
            FormerDataTransNativeMethods.DataCenterRegisterQCRArrivedNotify(dataCenterOpened, callbackQcrArrived);
        }

        internal override void DataCenterRegisterCRPArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCRPArrived callbackCrpArrived)
        {
            FormerDataTransNativeMethods.DataCenterRegisterCRPArrivedNotify(dataCenterOpened, callbackCrpArrived);
        }

        internal override void DataCenterRegisterCRPQCRArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCRPQCRArrived callbackCrpqcrArrived)
        {
            FormerDataTransNativeMethods.DataCenterRegisterCRPQCRArrivedNotify(dataCenterOpened, callbackCrpqcrArrived);
        }

        internal override void DataCenterRegisterCommonCtrArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCommonCtrArrived callbackCommonCtrArrived)
        {
            FormerDataTransNativeMethods.DataCenterRegisterCommonCtrArrivedNotify(dataCenterOpened, callbackCommonCtrArrived);
        }

        internal override void DataCenterRegisterCommonQcrArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCommonQcrArrived callbackCommonQcrArrived)
        {
            FormerDataTransNativeMethods.DataCenterRegisterCommonQcrArrivedNotify(dataCenterOpened, callbackCommonQcrArrived);
        }

        /// <summary>
        /// Empty body: the registration is accepted and dropped, and the callback never reaches
        /// native code.
        /// </summary>
        internal override void DataCenterRegisterA1CCtrArrivedNotify(IntPtr datacenterOpend, DataTransNativeMethods.CallbackDataCenterNotifyA1CCtrArrived callbackA1cCtrArrived)
        {
        }

        protected override void DataCenterClose(IntPtr handle)
        {
            FormerDataTransNativeMethods.DataCenterClose(handle);
        }

        protected override void DataCenterWakeIVDEvt(IntPtr handle)
        {
            FormerDataTransNativeMethods.DataCenterWakeIVDEvt(handle);
        }

        protected override IntPtr DataCenterGetIVDNotify(IntPtr handle)
        {
            // The native pointer is returned unwrapped, so nothing here manages its lifetime.
            return FormerDataTransNativeMethods.DataCenterGetIVDNotify(handle);
        }

        protected override void DataCenterReleaseIVDEvtNotify(IntPtr notifyptr)
        {
            FormerDataTransNativeMethods.DataCenterReleaseIVDEvtNotify(notifyptr);
        }

        protected override int DataCenterReplyQueryWorkListRequest(IntPtr handle, ref CommportGenericNativeDefine.AckCommon ack)
        {
            return FormerDataTransNativeMethods.DataCenterReplyQueryWorkListRequest(handle, ref ack);
        }

        protected override int DataCenterSynchronizeQCOutOfControlStatus(IntPtr handle, ref DataTransNativeMethods.EvtCommonQCControlStatus evtCommonQCControlStatus)
        {
            // The struct is placed in a one-element array, which holds a copy of it, so anything
            // native code writes through ptr.Ptr does not flow back into the ref parameter; the
            // using block disposes the handle when the call ends.
            using (var ptr = UnmanagedMemoryHandle.Create(new[] { evtCommonQCControlStatus }))
            {
                // The native return value is captured before the using block disposes ptr, so
                // native code must not keep ptr.Ptr past this call.
                return FormerDataTransNativeMethods.DataCenterNotifyQCControlStatus(handle, ptr.Ptr);
            }
        }
    }
}

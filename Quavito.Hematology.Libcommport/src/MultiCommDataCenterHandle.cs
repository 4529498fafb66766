/*
 * Connects the data-center side to an instrument through MultiInstrumentCommProxy. Open packs the
 * IP, type and ports; DataCenterOpen then asks the base for the instrument serial number, creates
 * a proxy communication object, registers status and receive callbacks, and starts a network
 * connection. Incoming count and QC results arrive as GCHandle-wrapped managed objects. They are
 * converted to native structs, copied into temporary unmanaged memory for the base callbacks, and
 * freed afterwards. handleCommObj is shared by open, close and wake, and commStatus is written by
 * the status callback and read by DataCenterGetNetstate. Many overrides return 0 without touching
 * the proxy.
 */
using Quavito.Hematology.Libcommport.DataTrans;
using Quavito.Hematology.Utility;
using static Quavito.MidCommLib.MidCommLib_Common;
using System;
using System.Runtime.InteropServices;
using InstrumentCommProxy;

namespace Quavito.Hematology.Libcommport
{
    public class MultiCommDataCenterHandle : DataCenterHandle
    {
        /// <summary>
        /// The status and deal-event delegates are stored in fields so the instances handed to native registration
        /// stays reachable for the lifetime of this object. A delegate created inline at the call
        /// site could be collected while native code still holds it.
        /// </summary>
        public MultiCommDataCenterHandle()
		{
            // These assignments run in the constructor, so both fields are set before
            // DataCenterOpen registers them with the proxy.
            callbackCommStatus = HandleCommStatusNotify;
            callbackDealEvent = CallbackDealEvent;
        }

        /// <summary>
        /// A null or empty IP throws before anything is opened. The array order must match the
        /// positions DataCenterOpen reads: 0 IP, 1 type, 2 control port; position 3 (data port) is
        /// carried but not used there.
        /// </summary>
        public bool Open(string ivdIP, CommportGenericNativeDefine.IvdType ivdType, int ctrlport, int dataport)
		{
            if (string.IsNullOrEmpty(ivdIP))
			{
				throw new ArgumentNullException("ivdIP");
			}
			return Open(new object[]
			{
				ivdIP,
				ivdType,
				ctrlport,
				dataport
			});
		}

        /// <summary>
        /// Static, so it acts on the proxy communication library as a whole rather than on any one
        /// handle.
        /// </summary>
        public static void InitializeCommLib()
        {
            MultiInstrumentCommProxy.InitializeCommunicationLib();
        }

        public static void UninitializeCommLib()
        {
            MultiInstrumentCommProxy.UninitializeCommunicationLib();
        }

        /// <summary>
        /// Casts the raw status to NetState with no range check and only stores it;
        /// DataCenterGetNetstate reports the last stored value.
        /// </summary>
        void HandleCommStatusNotify(int status)
        {
            commStatus = (CommportGenericNativeDefine.NetState)status;
            return;
        }

        /// <summary>
        /// The callback parameter is ignored. The field callbackCommStatus is registered instead,
        /// and that field keeps the delegate reachable for as long as this object lives.
        /// </summary>
        internal void DataCenterRegisterCommStatusNotify(IntPtr dataCenterOpened, MultiInstrumentCommProxy.CallbackCommunicationStatusNotify callback)
        {
            MultiInstrumentCommProxy.RegisterCommStatusEventCallback(dataCenterOpened, callbackCommStatus);
        }

        protected override int DataCenterReplyCommonWorklist(IntPtr dataCenterOpened, ref DataTransNativeMethods.AckCommonQueryworksheet ack)
        {
            // The buffer is sized from the marshalled struct and freed in finally once the proxy
            // call returns, so the proxy must be done with ackPtr by then.
            IntPtr ackPtr = Marshal.AllocHGlobal(Marshal.SizeOf(ack));
            try
            {
                // fDeleteOld is false because the memory is freshly allocated and holds no prior
                // struct to clean up.
                Marshal.StructureToPtr(ack, ackPtr, false);
                return MultiInstrumentCommProxy.ReplyCommonWorklist(dataCenterOpened, ackPtr);
            }
            finally
            {
                Marshal.FreeHGlobal(ackPtr);
            }
        }

        protected override int DataCenterReplyCommonWorklistMulti(IntPtr handle, ref DataTransNativeMethods.AckCommonQueryworksheetMulti ack)
        {
            return 0;
        }

        protected override int DataCenterReplyCommonWorklistMultiData(IntPtr handle, ref DataTransNativeMethods.AckCommonQueryworksheetMulti ack)
        {
            return 0;
        }

        protected override int DataCenterAsyncReplyQueryWorklist(IntPtr handle, ref DataTransNativeMethods.EvtQueryWorkSheet evt)
        {
            return 0;
        }

        protected override int DataCenterReplyQueryWorklist(IntPtr handle, ref DataTransNativeMethods.AckQueryworksheet ack)
        {
            return 0;
        }

        protected override int DataCenterReplyQueryParamResult(IntPtr handle, ref DataTransNativeMethods.AckQueryparam ack)
        {
            return 0;
        }

        /// <summary>
        /// Uses the same copy, call and free pattern as DataCenterReplyCommonWorklist, with the QC
        /// single-set ack.
        /// </summary>
        protected override int DataCenterReplyUpdateQCSingleSet(IntPtr dataCenterOpened, ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack)
        {
            IntPtr ackPtr = Marshal.AllocHGlobal(Marshal.SizeOf(ack));
            try
            {
                Marshal.StructureToPtr(ack, ackPtr, false);
                return MultiInstrumentCommProxy.ReplyUpdateQCSingleSet(dataCenterOpened, ackPtr);
            }
            finally
            {
                Marshal.FreeHGlobal(ackPtr);
            }
        }

        protected override int DataCenterUpdateQCSingleSet(IntPtr handle, ref DataTransNativeMethods.CmdSetQcLjSingleFile cmd, ref CommportGenericNativeDefine.AckCommon ack)
        {
            return 0;
        }

        protected override int DataCenterUpdateCommonQCSet(IntPtr handle, IntPtr ptr, ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack)
        {
            return 0;
        }

        protected override int DataCenterCorrectCrpResult(IntPtr handle, ref DataTransNativeMethods.CmdCorrectCrp cmd, ref DataTransNativeMethods.AckCorrectCrp ack)
        {
            return 0;
        }

        protected override int DataCenterSynchronizeTime(IntPtr handle)
        {
            return 0;
        }

        protected override int DataCenterConfirmCtrResult(IntPtr handle, ref DataTransNativeMethods.EvtConfirmCtrResult evtConfirmCtrResult)
        {
            return 0;
        }

        protected override int DataCenterConfirmQcrResult(IntPtr handle, ref DataTransNativeMethods.EvtConfirmQcrResult evtConfirmQcrResult)
        {
            return 0;
        }

        /// <summary>
        /// Reports NET_DISCONNECT until the first status notification arrives, and always returns 1
        /// whatever the state.
        /// </summary>
        protected override int DataCenterGetNetstate(IntPtr handle, ref CommportGenericNativeDefine.NetStateEvt state)
        {
            state.NetState = commStatus;
            return 1;
        }

        internal override IntPtr DataCenterOpen(object[] args, CommportGenericNativeDefine.CallbackConfirmIvdSerialno callbackConfirmIvdSerialno)
        {
            // Missing trailing arguments become null rather than throwing; for example, a
            // two-element array leaves arg2 and arg3 null.
            int nCount = args.Length;
            object arg0 = ((nCount <= 0) ? null : args[0]);
            object arg1 = ((nCount <= 1) ? null : args[1]);
            object arg2 = ((nCount <= 2) ? null : args[2]);
            object arg3 = ((nCount <= 3) ? null : args[3]);
            string ivdIP = arg0 as string;
            // A null arg1 unboxes to a null IvdType?, while a boxed value of another type throws
            // InvalidCastException. The result is not used further.
            CommportGenericNativeDefine.IvdType? ivdtype = (CommportGenericNativeDefine.IvdType?)arg1;
            // The port is 0 when no type was given. When a type is present, arg2 must also be
            // present, since a null arg2 makes .Value throw.
            int ctrlport = (arg1 == null) ? 0 : ((int?)arg2).Value;
            CommportGenericNativeDefine.IvdSerialno ser = new CommportGenericNativeDefine.IvdSerialno();
            // Reserve1 is set to "get" only for the confirm callback and then restored, while
            // Serialno keeps whatever the callback wrote. On a first open, the callback receives
            // IntPtr.Zero as the handle.
            string ping_temp = ser.Reserve1;
            ser.Reserve1 = "get";
            callbackConfirmIvdSerialno(handleCommObj, ref ser);
            ser.Reserve1 = ping_temp;
            handleCommObj = MultiInstrumentCommProxy.CreateInstrumentCommunication("", ser.Serialno, 0);
            // Callbacks are registered only for a non-zero handle, but BeginConnectNetClient below
            // runs either way with whatever handle was returned.
            if (handleCommObj != IntPtr.Zero)
            {
                this.DataCenterRegisterCommStatusNotify(handleCommObj, callbackCommStatus);
                this.DataCenterRegisterDealRecvEventCallBack(handleCommObj, callbackDealEvent);
            }
            MultiInstrumentCommProxy.BeginConnectNetClient(handleCommObj, ivdIP, ctrlport);
            return handleCommObj;
        }

        /// <summary>
        /// These four registrations are empty, so the proxy never calls back for these result kinds
        /// and the supplied delegates are dropped.
        /// </summary>
        internal override void DataCenterRegisterCtrArrivedNotify(IntPtr dataCenterOpened,
			DataTransNativeMethods.CallbackDataCenterNotifyCtrArrived callbackCtrArrived)
		{
		}

		internal override void DataCenterRegisterQCRArrivedNotify(IntPtr dataCenterOpened,
			DataTransNativeMethods.CallbackDataCenterNotifyQCRArrived callbackQcrArrived)
		{
		}

		internal override void DataCenterRegisterCRPArrivedNotify(IntPtr dataCenterOpened,
			DataTransNativeMethods.CallbackDataCenterNotifyCRPArrived callbackCrpArrived)
		{
		}

		internal override void DataCenterRegisterCRPQCRArrivedNotify(IntPtr dataCenterOpened,
			DataTransNativeMethods.CallbackDataCenterNotifyCRPQCRArrived callbackCrpqcrArrived)
		{
		}

		/// <summary>
		/// The base callback is stored because CommonCtrArrived reads it whenever the proxy reports
		/// a result.
		/// </summary>
		internal override void DataCenterRegisterCommonCtrArrivedNotify(IntPtr dataCenterOpened,
            DataTransNativeMethods.CallbackDataCenterNotifyCommonCtrArrived callbackCommonCtrArrived)
        {
            this.callbackCommonCtrArrived = callbackCommonCtrArrived;
            MultiInstrumentCommProxy.RegisterCtrRecvEventCallback(dataCenterOpened, CommonCtrArrived);
        }

        /// <summary>
        /// evt is a GCHandle pointer to a managed CtrInfo. If any histogram or scatter entry's
        /// Reserve1 is not "bmp", the result is dropped without a callback. For example, with
        /// Histo.ValidCount 2 and a second entry of "raw", the method returns at the histogram
        /// check.
        /// </summary>
        internal void CommonCtrArrived(IntPtr center, IntPtr evt)
        {
            GCHandle ctrHandle = GCHandle.FromIntPtr(evt);
            CtrInfo ctrInfo = (CtrInfo)ctrHandle.Target;
            DataTransNativeMethods.EvtCommonCtr evt2Ui = MultiCommDataConvert.ConvertDataStruct(ctrInfo);
            for (int i = 0; i < evt2Ui.Histo.ValidCount; i++)
            {
                if (evt2Ui.Histo.Histo[i].Reserve1 != "bmp")
                {
                    return;
                }
            }

            for (int i = 0; i < evt2Ui.Scatter.ValidCount; i++)
            {
                if (evt2Ui.Scatter.Scatter[i].Reserve1 != "bmp")
                {
                    return;
                }
            }

            // The struct copy is freed right after the callback returns, so the callback must copy
            // anything it needs from ptrCtr.
            IntPtr ptrCtr = Marshal.AllocHGlobal(Marshal.SizeOf(evt2Ui));
            try
            {
                Marshal.StructureToPtr(evt2Ui, ptrCtr, false);
                callbackCommonCtrArrived(center, ptrCtr);
            }
            finally
            {
                Marshal.FreeHGlobal(ptrCtr);
            }
        }

        internal override void DataCenterRegisterCommonQcrArrivedNotify(IntPtr dataCenterOpened,
            DataTransNativeMethods.CallbackDataCenterNotifyCommonQcrArrived callbackCommonQcrArrived)
        {
            this.callbackCommonQcrArrived = callbackCommonQcrArrived;
            MultiInstrumentCommProxy.RegisterQcrRecvEventCallback(dataCenterOpened, CommonQcrArrived);

        }

        /// <summary>
        /// Same flow as CommonCtrArrived but with no image-format filter, so every converted QC
        /// result reaches the base callback.
        /// </summary>
        internal void CommonQcrArrived(IntPtr center, IntPtr evt)
        {
            GCHandle qcrHandle = GCHandle.FromIntPtr(evt);
            QcrResult qcrInfo = (QcrResult)qcrHandle.Target;
            DataTransNativeMethods.EvtCommonQcr evt2ui = MultiCommDataConvert.ConvertDataStruct(qcrInfo);

            IntPtr ptrQcr = Marshal.AllocHGlobal(Marshal.SizeOf(evt2ui));
            try
            {
                Marshal.StructureToPtr(evt2ui, ptrQcr, false);
                callbackCommonQcrArrived(center, ptrQcr);
            }
            finally
            {
                Marshal.FreeHGlobal(ptrQcr);
            }
        }

        /// <summary>
        /// Unlike the status registration, this one passes the callback argument straight to the
        /// proxy.
        /// </summary>
        internal void DataCenterRegisterDealRecvEventCallBack(IntPtr dataCenterOpened, MultiInstrumentCommProxy.CallbackDealEvent callback)
        {
            MultiInstrumentCommProxy.RegisterDealRecvedEventCallback(dataCenterOpened, callback);
        }

        /// <summary>
        /// Converts the event in place: it reads the struct at ptrData, converts it, writes it back
        /// over the same memory, and returns the same pointer. This works because the input and
        /// output are the same struct type and size.
        /// </summary>
        internal IntPtr CallbackDealEvent(IntPtr ptrData)
        {
            DataTransNativeMethods.ProxyEvtNotify proxyEvt = InteropHelper.PtrToStructure<DataTransNativeMethods.ProxyEvtNotify>(ptrData);
            DataTransNativeMethods.ProxyEvtNotify evt2UI = MultiCommDataConvert.ConvertDataStruct(proxyEvt);
            Marshal.StructureToPtr(evt2UI, ptrData, false); 
            return ptrData;
        }

        internal override void DataCenterRegisterA1CCtrArrivedNotify(IntPtr datacenterOpend, DataTransNativeMethods.CallbackDataCenterNotifyA1CCtrArrived callbackA1cCtrArrived)
		{
		}

        /// <summary>
        /// The handle parameter is ignored; the stored handleCommObj from DataCenterOpen is
        /// released instead. DataCenterWakeIVDEvt below does the same.
        /// </summary>
        protected override void DataCenterClose(IntPtr handle)
        {
            MultiInstrumentCommProxy.ReleaseInstrumentCommunication(handleCommObj);
        }

        protected override void DataCenterWakeIVDEvt(IntPtr handle)
        {
            MultiInstrumentCommProxy.WakeIVDEvt(handleCommObj);
        }

        /// <summary>
        /// Unlike close and wake, this uses the handle passed in rather than handleCommObj.
        /// </summary>
        protected override IntPtr DataCenterGetIVDNotify(IntPtr handle)
        {
            return MultiInstrumentCommProxy.GetIVDNotify(handle);
        }

        protected override void DataCenterReleaseIVDEvtNotify(IntPtr notifyptr)
        {
            MultiInstrumentCommProxy.ReleaseIVDEvtNotify(notifyptr);
        }

        protected override int DataCenterReplyQueryWorkListRequest(IntPtr handle, ref CommportGenericNativeDefine.AckCommon ack)
        {
            return 0;
        }

        protected override int DataCenterSynchronizeQCOutOfControlStatus(IntPtr handle, 
            ref DataTransNativeMethods.EvtCommonQCControlStatus evtCommonQCControlStatus)
        {
            return 0;
        }

        /// <summary>
        /// The change is raised as a managed event on this object instead of going through the
        /// proxy, and nothing happens when there are no subscribers.
        /// </summary>
        protected override void DataCenterReplyChangeWorkListState(EventHandler<DataCenterHandleNotifyWorkSheetChangeEventArgs> evt, DataCenterHandleNotifyWorkSheetChangeEventArgs ack)
        {
            if (evt != null)
            {
                DelegateHelper.RaiseEvent(evt, this, ack);
            }
        }

        private MultiInstrumentCommProxy.CallbackCommunicationStatusNotify callbackCommStatus;
        private MultiInstrumentCommProxy.CallbackDealEvent callbackDealEvent;
        private DataTransNativeMethods.CallbackDataCenterNotifyCommonCtrArrived callbackCommonCtrArrived;
        private DataTransNativeMethods.CallbackDataCenterNotifyCommonQcrArrived callbackCommonQcrArrived;
        /// <summary>
        /// Set by DataCenterOpen and reused by close and wake. It is also the handle passed to the
        /// serial-number callback before creation.
        /// </summary>
        private IntPtr handleCommObj = IntPtr.Zero;
        /// <summary>
        /// Starts disconnected, so the reported state stays NET_DISCONNECT until
        /// HandleCommStatusNotify first runs.
        /// </summary>
        private CommportGenericNativeDefine.NetState commStatus = CommportGenericNativeDefine.NetState.NET_DISCONNECT;
    }
}

/*
 * Specialises DataCenterHandle so that each native data-center operation goes to a counterpart on
 * NewDataTransNativeMethods. The typed Open checks the address and packs address, instrument type,
 * control port and data port into an object array for the base Open. DataCenterOpen reads an array
 * of that shape by position and uses the general native open when a data port is present,
 * otherwise the customized one. The reply, query, QC, registration, close, wake and notify
 * overrides pass their arguments through unchanged and return the native result. AckWithInnerID is
 * a constant true for this handle type.
 */
namespace Quavito.Hematology.Libcommport
{
    using System;
    using System.IO;

    public class NewDataCenterHandle : DataCenterHandle 
    {     
        /// <summary>
        /// A constant for this class, whatever arguments the handle was opened with.
        /// </summary>
        public override bool AckWithInnerID
        {
            get { return true; }
        }

        /// <summary>
        /// Rejects both a null and an empty address with ArgumentNullException; the instrument type
        /// and ports are passed on without checks.
        /// </summary>
        public bool Open(string ivdIP, CommportGenericNativeDefine.IvdType ivdType, int ctrlport, int dataport)
        {
            if (string.IsNullOrEmpty(ivdIP))
            {
                throw new ArgumentNullException("ivdIP");
            }

            // The element order is what DataCenterOpen expects: index 0 address, 1 type, 2 control
            // port, 3 data port. With four elements, DataCenterOpen takes its general branch.
            return Open(new object[] { ivdIP, ivdType, ctrlport, dataport });
        }


        #region IDataCenterOperation Members

        /// <summary>
        /// This override and the ones after it forward the handle and the ref struct to the native
        /// member of the same name, so any native change to the struct reaches the caller, and the
        /// int result is returned as is.
        /// </summary>
        protected override int DataCenterReplyCommonWorklist(IntPtr handle,
                                      ref DataTransNativeMethods.AckCommonQueryworksheet ack)
        {
            return this.NewDataTransNativeMethods.DataCenterReplyCommonWorklist(handle, ref ack);
        }

        protected override int DataCenterReplyCommonWorklistMulti(IntPtr handle,
                                      ref DataTransNativeMethods.AckCommonQueryworksheetMulti ack)
        {
            return this.NewDataTransNativeMethods.DataCenterReplyCommonWorklistMulti(handle, ref ack);
        }

        protected override int DataCenterReplyCommonWorklistMultiData(IntPtr handle,
                                      ref DataTransNativeMethods.AckCommonQueryworksheetMulti ack)
        { 
            return this.NewDataTransNativeMethods.DataCenterReplyCommonWorklistMultiData(handle, ref ack);
        }

        protected override int DataCenterAsyncReplyQueryWorklist(IntPtr handle,
                                        ref DataTransNativeMethods.EvtQueryWorkSheet evt)
        {
            return this.NewDataTransNativeMethods.DataCenterAsyncReplyQueryWorklist(handle, ref evt);
        }

        protected override int DataCenterReplyQueryWorklist(IntPtr handle,
                                      ref DataTransNativeMethods.AckQueryworksheet ack)
        {
            return this.NewDataTransNativeMethods.DataCenterReplyQueryWorklist(handle, ref ack);
        }

        protected override int DataCenterReplyQueryParamResult(IntPtr handle,
                                      ref DataTransNativeMethods.AckQueryparam ack)
        {
            return this.NewDataTransNativeMethods.DataCenterReplyQueryParamResult(handle, ref ack);
        }

        protected override int DataCenterReplyUpdateQCSingleSet(IntPtr handle,
                                      ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack)
        {
            // Unlike its neighbours, this override calls IvdReplyUpdateCommonQCSet through its
            // fully qualified type name, passing the same handle and acknowledgement.
            return Quavito.Hematology.Libcommport.NewDataTransNativeMethods.IvdReplyUpdateCommonQCSet(handle,ref ack);
        }

        protected override int DataCenterUpdateQCSingleSet(IntPtr handle,
                                      ref DataTransNativeMethods.CmdSetQcLjSingleFile cmd,
                                      ref CommportGenericNativeDefine.AckCommon ack)
        {
            return this.NewDataTransNativeMethods.DataCenterUpdateQCSingleSet(handle, ref cmd, ref ack);
        }

        /// <summary>
        /// ptr is forwarded as received; this method neither allocates nor releases the memory
        /// behind it.
        /// </summary>
        protected override int DataCenterUpdateCommonQCSet(IntPtr handle,
                                    IntPtr ptr,
                                      ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack)
        {
            return this.NewDataTransNativeMethods.DataCenterUpdateCommonQCSet(handle, ptr, ref ack);
        }

        protected override int DataCenterCorrectCrpResult(IntPtr handle,
                                      ref DataTransNativeMethods.CmdCorrectCrp cmd,
                                      ref DataTransNativeMethods.AckCorrectCrp ack)
        {
            return this.NewDataTransNativeMethods.DataCenterCorrectCrpResult(handle, ref cmd, ref ack);
        }

        protected override int DataCenterSynchronizeTime(IntPtr handle)
        {
            return this.NewDataTransNativeMethods.DataCenterSynchronizeTime(handle);
        }

        protected override int DataCenterConfirmCtrResult(IntPtr handle,
                                      ref DataTransNativeMethods.EvtConfirmCtrResult evtConfirmCtrResult)
        {
            return this.NewDataTransNativeMethods.DataCenterConfirmCtrResult(handle, ref evtConfirmCtrResult);
        }

        protected override int DataCenterConfirmQcrResult(IntPtr handle,
                                      ref DataTransNativeMethods.EvtConfirmQcrResult evtConfirmQcrResult)
        {
            return this.NewDataTransNativeMethods.DataCenterConfirmQcrResult(handle, ref evtConfirmQcrResult);
        }

        protected override int DataCenterGetNetstate(IntPtr handle, 
                                      ref CommportGenericNativeDefine.NetStateEvt state)
        {
            return this.NewDataTransNativeMethods.DataCenterGetNetstate(handle, ref state);
        }

        internal override IntPtr DataCenterOpen(object[] args,
                                       CommportGenericNativeDefine.CallbackConfirmIvdSerialno callbackConfirmIvdSerialno)
        {
            // args is read without a null check, so it must be an array. Shorter arrays are
            // accepted, and each missing position becomes null.
            int argsCount = args.Length;

            var ip = argsCount <= 0 ? null : args[0];
            object ivdType = argsCount <= 1 ? null : args[1];
            var ctrlPort = argsCount <= 2 ? null : args[2];
            var dataPort = argsCount <= 3 ? null : args[3];

            // A first element that is not a string yields null rather than an exception.
            var ipStr = ip as string;
            // A missing type becomes IvdType.NONE. A present type is unboxed, so it must be a
            // boxed IvdType or its underlying integer type, or the cast throws
            // InvalidCastException.
            var ivdTypeEnm = ivdType == null ? CommportGenericNativeDefine.IvdType.NONE : (CommportGenericNativeDefine.IvdType)ivdType;

            // The control port is read only when the type element is present, and is then unboxed
            // as int; without a type it is 0 and args[2] is not read.
            int ctrlPortInt = ivdType == null ? 0 : (int)ctrlPort;

            // Example: the four-element array from Open has a data port and takes the general
            // open. A three-element array of address, type and control port takes the customized
            // open, which receives no data port.
            if (dataPort != null)//general dc open
            {
                return this.NewDataTransNativeMethods.DataCenterGeneralOpen(ipStr, ivdTypeEnm, ctrlPortInt, (int)dataPort, callbackConfirmIvdSerialno);
            }
            else
            {
                return this.NewDataTransNativeMethods.DataCenterCustomizedOpen(ipStr, ivdTypeEnm, ctrlPortInt, callbackConfirmIvdSerialno);
            }
        }

        /// <summary>
        /// The registration overrides hand the opened pointer and the callback delegate straight to
        /// the native registration of the same name; nothing here stores the delegate.
        /// </summary>
        internal override void DataCenterRegisterCtrArrivedNotify(IntPtr dataCenterOpened,
                                                    DataTransNativeMethods.CallbackDataCenterNotifyCtrArrived callbackCtrArrived)
        {
             this.NewDataTransNativeMethods.DataCenterRegisterCtrArrivedNotify(dataCenterOpened, callbackCtrArrived);
        }

        internal override void DataCenterRegisterQCRArrivedNotify(IntPtr dataCenterOpened,
                                                   DataTransNativeMethods.CallbackDataCenterNotifyQCRArrived callbackQcrArrived)
        {
            this.NewDataTransNativeMethods.DataCenterRegisterQCRArrivedNotify(dataCenterOpened, callbackQcrArrived);
        }

        internal override void DataCenterRegisterCRPArrivedNotify(IntPtr dataCenterOpened,
                                                   DataTransNativeMethods.CallbackDataCenterNotifyCRPArrived callbackCrpArrived)
        {
            this.NewDataTransNativeMethods.DataCenterRegisterCRPArrivedNotify(dataCenterOpened, callbackCrpArrived);
        }

        internal override void DataCenterRegisterCRPQCRArrivedNotify(IntPtr dataCenterOpened,
                                                   DataTransNativeMethods.CallbackDataCenterNotifyCRPQCRArrived callbackCrpqcrArrived)
        {
            this.NewDataTransNativeMethods.DataCenterRegisterCRPQCRArrivedNotify(dataCenterOpened, callbackCrpqcrArrived);
        }

        internal override void DataCenterRegisterCommonCtrArrivedNotify(IntPtr dataCenterOpened,
                                                   DataTransNativeMethods.CallbackDataCenterNotifyCommonCtrArrived callbackCommonCtrArrived)
        {
            this.NewDataTransNativeMethods.DataCenterRegisterCommonCtrArrivedNotify(dataCenterOpened, callbackCommonCtrArrived);
        }

        internal override void DataCenterRegisterCommonQcrArrivedNotify(IntPtr dataCenterOpened,
                                            DataTransNativeMethods.CallbackDataCenterNotifyCommonQcrArrived callbackCommonQcrArrived)
        {
            this.NewDataTransNativeMethods.DataCenterRegisterCommonQcrArrivedNotify(dataCenterOpened,
                callbackCommonQcrArrived);
        }

        internal override void DataCenterRegisterA1CCtrArrivedNotify(IntPtr datacenterOpend,
                                            DataTransNativeMethods.CallbackDataCenterNotifyA1CCtrArrived callbackA1cCtrArrived)
        {
             this.NewDataTransNativeMethods.DataCenterRegisterA1CCtrArrivedNotify(datacenterOpend, callbackA1cCtrArrived);
        }

        /// <summary>
        /// Forwards the close; this class keeps no state of its own to reset.
        /// </summary>
        protected override void DataCenterClose(IntPtr handle)
        {
            this.NewDataTransNativeMethods.DataCenterClose(handle);
        }

        protected override void DataCenterWakeIVDEvt(IntPtr handle)
        {
            this.NewDataTransNativeMethods.DataCenterWakeIVDEvt(handle);
        }

        /// <summary>
        /// Returns the native notify pointer unchanged; a zero pointer is not treated specially
        /// here.
        /// </summary>
        protected override IntPtr DataCenterGetIVDNotify(IntPtr handle)
        {
            return this.NewDataTransNativeMethods.DataCenterGetIVDNotify(handle);
        }

        /// <summary>
        /// Passes a notify pointer back to the native side; this class does not track which
        /// pointers were handed out.
        /// </summary>
        protected override void DataCenterReleaseIVDEvtNotify(IntPtr notifyptr)
        {
            this.NewDataTransNativeMethods.DataCenterReleaseIVDEvtNotify(notifyptr);
        }

        protected override int DataCenterReplyQueryWorkListRequest(IntPtr handle, ref CommportGenericNativeDefine.AckCommon ack)
        {
            return this.NewDataTransNativeMethods.DataCenterReplyQueryWorkListRequest(handle, ref ack);
        }

        /// <summary>
        /// The struct is wrapped by UnmanagedMemoryHandle.Create, and the native QC control status
        /// notification receives that wrapper's pointer rather than the struct itself.
        /// </summary>
        protected override int DataCenterSynchronizeQCOutOfControlStatus(IntPtr handle, ref DataTransNativeMethods.EvtCommonQCControlStatus evtCommonQCControlStatus)
        {
            // The using block disposes the wrapper once the native call returns or throws, so the
            // pointer is only meant for the length of that call.
            using (var evtCommonQCControlStatusUnmanaged = Utility.UnmanagedMemoryHandle.Create(evtCommonQCControlStatus))
            {
                return this.NewDataTransNativeMethods.DataCenterNotifyQCControlStatus(handle, evtCommonQCControlStatusUnmanaged.Ptr);
            }
        }


        #endregion
    }
}

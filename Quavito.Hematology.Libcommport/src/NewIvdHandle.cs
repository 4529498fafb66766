/*
 * Specialises IvdHandle for the instrument side of the data link. The two public Open overloads
 * pack the instrument type, the serial number and, optionally, the control and data ports into an
 * object array for the base Open. IVDServerOpen reads an array of that shape by position and uses
 * the general native open only when both ports are present. Every other override forwards its
 * handle and ref structs to a member of NewDataTransNativeMethods and returns the result
 * unchanged. Most targets share the override's name; the A1c result and capability targets do not.
 */
namespace Quavito.Hematology.Libcommport
{
    using System;

    public class NewIvdHandle : IvdHandle
    {
        /// <summary>
        /// Only two elements, so IVDServerOpen sees no ports and uses the plain native open.
        /// </summary>
        public bool Open(CommportGenericNativeDefine.IvdType type, string serialNo)
        {
            return Open(new object[] { type, serialNo });
        }

        /// <summary>
        /// Four elements in the order IVDServerOpen reads them; with both ports present it selects
        /// the general native open.
        /// </summary>
        public bool Open(CommportGenericNativeDefine.IvdType type, string serialNo,
                                                                    int ctrlport, int dataport)
        {
            return Open(new object[] { type, serialNo, ctrlport, dataport });
        }
        #region IIvdOperation Members

        protected override IntPtr IVDServerOpen(object[] args)
        {
            // A null array or a short one leaves the missing positions null instead of throwing.
            object type = args != null && args.Length >= 1 ? args[0] : null;
            object serialNo = args != null && args.Length >= 2 ? args[1] : null;
            object ctrlPort = args != null && args.Length >= 3 ? args[2] : null;
            object dataPort = args != null && args.Length >= 4 ? args[3] : null;

            // Both ports must be present for the general open. With only a control port, as in a
            // three-element array, that port is ignored and the plain open is used.
            if (ctrlPort != null && dataPort != null)
            {
                // type must be a boxed IvdType or its underlying integer type, and both ports must
                // be boxed ints, or the casts throw; serialNo is turned into text with ToString.
                return NewDataTransNativeMethods.IVDServerGeneralOpen((CommportGenericNativeDefine.IvdType)type,
                                                                serialNo.ToString(), (int)ctrlPort, (int)dataPort);
            }

            // Type and serial number are required here: a null type fails the unboxing cast and a
            // null serial number fails at ToString, both with NullReferenceException.
            return NewDataTransNativeMethods.IVDServerOpen((CommportGenericNativeDefine.IvdType)type, serialNo.ToString());
        }

        /// <summary>
        /// Close, wake and the result transfers below pass the handle and ref structs through
        /// unchanged, so native writes to a struct reach the caller.
        /// </summary>
        protected override void IVDServerClose(IntPtr handle)
        {
            NewDataTransNativeMethods.IVDServerClose(handle);
        }

        protected override void IVDServerWakeDataCenterEvt(IntPtr handle)
        {
            NewDataTransNativeMethods.IVDServerWakeDataCenterEvt(handle);
        }

        protected override int IvdTransferCountResult(IntPtr handle, ref DataTransNativeMethods.EvtBloodCtr ctr)
        {
            return NewDataTransNativeMethods.IvdTransferCountResult(handle, ref ctr);
        }

        /// <summary>
        /// The caller gets any native changes to ack through the ref parameter, separately from the
        /// int that is returned.
        /// </summary>
        protected override int IvdAsyncQueryWorklist(IntPtr handle,
                                       ref DataTransNativeMethods.CmdAsyncQueryworksheet cmd,
                                       ref CommportGenericNativeDefine.AckCommon ack)
        {
            return NewDataTransNativeMethods.IvdAsyncQueryWorklist(handle, ref cmd, ref ack);
        }

        protected override int IvdQueryWorklist(IntPtr handle,
                                       ref DataTransNativeMethods.CmdQueryworksheet cmd,
                                       ref DataTransNativeMethods.AckQueryworksheet ack)
        {
            return NewDataTransNativeMethods.IvdQueryWorklist(handle, ref cmd, ref ack);
        }

        protected override int IvdQueryCommonWorklist(IntPtr handle,
                                     ref DataTransNativeMethods.CmdCommonQueryworksheet cmd,
                                     ref DataTransNativeMethods.AckCommonQueryworksheet ack)
        {
            return NewDataTransNativeMethods.IvdQueryCommonWorklist(handle, ref cmd, ref ack);
        }
       
        protected override int IvdNotifySampleStartCounting(IntPtr handle,
                                         ref DataTransNativeMethods.EvtNotifyStartcounting evt)
        {
           return NewDataTransNativeMethods.IvdNotifySampleStartCounting(handle, ref evt);
        }

        protected override int IvdNotifyCommonStartCounting(IntPtr handle,
                                         ref DataTransNativeMethods.EvtCommonStartcounting evt)
        {
            return NewDataTransNativeMethods.IvdNotifyCommonStartCounting(handle, ref evt);
        }

        protected override int IvdTransferCommonCountResult(IntPtr handle,
                                         ref DataTransNativeMethods.EvtCommonCtr ctr)
        {
            return NewDataTransNativeMethods.IvdTransferCommonCountResult(handle, ref ctr);
        }
        
        protected override int IvdReplyUpdateQCSingleSetRequest(IntPtr handle,
                                        ref CommportGenericNativeDefine.AckCommon ack)
        {
            return NewDataTransNativeMethods.IvdReplyUpdateQCSingleSetRequest(handle, ref ack);
        }

        protected override int IvdReplyUpdateCommonQCSet(IntPtr handle,
                                        ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack)
        {
            return NewDataTransNativeMethods.IvdReplyUpdateCommonQCSet(handle, ref ack);
        }

        protected override int IvdReplyCorrectCrpResultRequest(IntPtr handle,
                                       ref DataTransNativeMethods.AckCorrectCrp ack)
        {
            return NewDataTransNativeMethods.IvdReplyCorrectCrpResultRequest(handle, ref ack);
        }

        protected override int IvdTransferCurrentUnitinfos(IntPtr handle,
                                        ref DataTransNativeMethods.EvtCurrentUnitinfo units)
        {
            return NewDataTransNativeMethods.IvdTransferCurrentUnitinfos(handle, ref units);
        }

        protected override int IvdTransferQCResult(IntPtr handle,
                                       ref DataTransNativeMethods.EvtBloodQcr qcr)
        {
            return NewDataTransNativeMethods.IvdTransferQCResult(handle, ref qcr);
        }

        protected override int IvdTransferCrpQcResult(IntPtr handle,
                                       ref DataTransNativeMethods.EvtQcCrpr qcr)
        {
           return NewDataTransNativeMethods.IvdTransferCrpQcResult(handle, ref qcr);
        }

        protected override int IvdTransferCommonQcResult(IntPtr handle,
                                                ref DataTransNativeMethods.EvtCommonQcr qcr)
        {
            return NewDataTransNativeMethods.IvdTransferCommonQcResult(handle, ref qcr);
        }

        /// <summary>
        /// Forwards to IvdTransferA1CCountResult, whose native name differs in casing and wording
        /// from this override.
        /// </summary>
        protected override int IvdTransferA1cResult(IntPtr handle,
                                          ref DataTransNativeMethods.EvtA1cCtr ctr)
        {
            return NewDataTransNativeMethods.IvdTransferA1CCountResult(handle,ref ctr);
        }

        /// <summary>
        /// The capability struct goes to IvdNotifyA1CIvdCapability, a notify call, even though the
        /// override is named as a transfer.
        /// </summary>
        protected override int IvdTransferA1cCapability(IntPtr handle,
                                        ref DataTransNativeMethods.EvtA1cIvdCapability capability)
        {
            return NewDataTransNativeMethods.IvdNotifyA1CIvdCapability(handle,ref capability);
        }

        protected override int IvdQueryParamResult(IntPtr handle,
                                        ref DataTransNativeMethods.CmdQueryparamresult cmd,
                                        ref DataTransNativeMethods.AckQueryparam ack)
        {
            return NewDataTransNativeMethods.IvdQueryParamResult(handle, ref cmd, ref ack);
        }

        protected override int IvdTransferSmearResult(IntPtr handle,
                                        ref DataTransNativeMethods.EvtSmearResult result)
        {
            return NewDataTransNativeMethods.IvdTransferSmearResult(handle, ref result);
        }

        protected override int IvdTransferCrpResult(IntPtr handle,
                                       ref DataTransNativeMethods.CtrCRP result)
        {
            return NewDataTransNativeMethods.IvdTransferCrpResult(handle, ref result);
        }

        /// <summary>
        /// Returns the native data-center notify pointer as received; zero is not treated specially
        /// here.
        /// </summary>
        protected override IntPtr IVDServerGetDataCenterNotify(IntPtr handle)
        {
            return NewDataTransNativeMethods.IVDServerGetDataCenterNotify(handle);
        }

        /// <summary>
        /// Passes a notify pointer back to the native side; this class does not track which
        /// pointers were obtained.
        /// </summary>
        protected override void IVDServerReleaseDataCenterEvtNotify(IntPtr notifyptr)
        {
            NewDataTransNativeMethods.IVDServerReleaseDataCenterEvtNotify(notifyptr);
        }

        #endregion
    }
}

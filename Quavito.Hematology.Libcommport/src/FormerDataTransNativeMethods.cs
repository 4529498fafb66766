/*
 * Declares the platform-invoke entry points of the native FormerDataTransInterface.dll and adds a
 * few managed wrappers on top of them. Two groups of exports are bound: Ivd/IVDServer functions
 * that take the handle returned by IVDServerOpen, and DataCenter functions that take the handle
 * returned by DataCenterOpen or DataCenterCustomizedOpen. Every import uses the cdecl calling
 * convention and ANSI string marshaling. Results, acknowledgements and events travel as structs
 * passed by reference, as raw pointers, or through registered callback delegates. The managed
 * helpers at the end turn the trace init and uninit status codes into booleans and log failures.
 * Two further helpers copy the common count and QC structs into unmanaged memory for the
 * pointer-taking imports.
 */
using System;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    public class FormerDataTransNativeMethods : DataTransNativeMethods
    {
        private const string DllName = "FormerDataTransInterface.dll";

        /// <summary>
        /// Returns the opaque server handle that the Ivd-prefixed imports below take as their first
        /// argument; IVDServerClose takes the same kind of handle when the session ends.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IVDServerOpen")]
        public static extern IntPtr IVDServerOpen();

        /// <summary>
        /// Passing the struct by ref hands the native side a pointer to it, so a struct layout that
        /// does not match the native one corrupts the call rather than failing cleanly; the int is
        /// the native status code, passed through unchanged.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdTransferCountResult")]
        public static extern int IvdTransferCountResult(IntPtr handle, ref EvtBloodCtr pstCtr);

        /// <summary>
        /// Returns a notify pointer obtained through the server handle; the data-center side has
        /// the matching DataCenterGetIVDNotify and DataCenterReleaseIVDEvtNotify pair.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IVDServerGetDataCenterNotify")]
        public static extern IntPtr IVDServerGetDataCenterNotify(IntPtr handle);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdTransferQCResult")]
        public static extern int IvdTransferQCResult(IntPtr handle, ref EvtBloodQcr pstCtr);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdTransferCrpResult")]
        public static extern int IvdTransferCrpResult(IntPtr handle, ref CtrCRP pstCrp);

        /// <summary>
        /// Synchronous query: both structs go by ref, so the native side can fill the worksheet
        /// acknowledgement in place before returning.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdQueryWorklist")]
        public static extern int IvdQueryWorklist(IntPtr handle, ref CmdQueryworksheet pstCmd, ref AckQueryworksheet pstAck);

        /// <summary>
        /// Unlike the synchronous query, this reply is only a generic AckCommon and not a
        /// worksheet. ExactSpelling stops the runtime from also probing for an A-suffixed export
        /// name, as it otherwise may under CharSet.Ansi.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdAsyncQueryWorklist", ExactSpelling = true)]
        public static extern int IvdAsyncQueryWorklist(IntPtr handle, ref CmdAsyncQueryworksheet cmd, ref CommportGenericNativeDefine.AckCommon ack);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IVDServerReleaseDataCenterEvtNotify")]
        public static extern void IVDServerReleaseDataCenterEvtNotify(IntPtr handle);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IVDServerWakeDataCenterEvt")]
        public static extern void IVDServerWakeDataCenterEvt(IntPtr handle);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdQueryParamResult", ExactSpelling = true)]
        public static extern int IvdQueryParamResult(IntPtr handle, ref CmdQueryparamresult cmd, ref AckQueryparam ack);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IVDServerClose")]
        public static extern void IVDServerClose(IntPtr handle);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdNotifySampleStartCounting")]
        public static extern int IvdNotifySampleStartCounting(IntPtr pstServer, ref EvtNotifyStartcounting pstEvt);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdTransferSmearResult")]
        public static extern int IvdTransferSmearResult(IntPtr pstServer, ref EvtSmearResult pstSmear);

        /// <summary>
        /// Internal imports such as this one can be called only from within this assembly, unlike
        /// the public ones above.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdReplyUpdateQCSingleSetRequest")]
        internal static extern int IvdReplyUpdateQCSingleSetRequest(IntPtr server, ref CommportGenericNativeDefine.AckCommon ack);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdTransferCurrentUnitinfos")]
        internal static extern int IvdTransferCurrentUnitinfos(IntPtr server, ref EvtCurrentUnitinfo evt);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdTransferCrpQcResult")]
        internal static extern int IvdTransferCrpQcResult(IntPtr server, ref EvtQcCrpr qcr);

        /// <summary>
        /// This import takes a raw pointer. The public overload of the same name at the end of the
        /// class builds that pointer from an EvtCommonCtr, so callers holding the struct should go
        /// through it.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdTransferCommonCountResult")]
        internal static extern int IvdTransferCommonCountResult(IntPtr server, IntPtr ctr);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdQueryCommonWorklist")]
        internal static extern int IvdQueryCommonWorklist(IntPtr server, ref CmdCommonQueryworksheet cmd, ref AckCommonQueryworksheet ack);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdNotifyCommonStartCounting", ExactSpelling = true)]
        internal static extern int IvdNotifyCommonStartCounting(IntPtr server, ref EvtCommonStartcounting evt);

        /// <summary>
        /// Takes a raw pointer; the public overload taking ref EvtCommonQcr prepares it in
        /// unmanaged memory.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdTransferCommonQcResult")]
        internal static extern int IvdTransferCommonQcResult(IntPtr server, IntPtr qcr);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdReplyUpdateCommonQCSet", ExactSpelling = true)]
        internal static extern int IvdReplyUpdateCommonQCSet(IntPtr server, ref AckSetCommonQcLjSingleFile evt);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdReplyCorrectCrpResultRequest", ExactSpelling = true)]
        internal static extern int IvdReplyCorrectCrpResultRequest(IntPtr server, ref AckCorrectCrp ack);

        /// <summary>
        /// LPStr passes a null-terminated ANSI copy of the string. The marshaler frees that copy
        /// after the call, so the native side cannot keep the pointer.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdInitializeDefaulttrace", ExactSpelling = true)]
        public static extern int IvdInitializeDefaulttrace([MarshalAs(UnmanagedType.LPStr)] string traceName);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "IvdUninitializeDefaulttrace", ExactSpelling = true)]
        public static extern int IvdUninitializeDefaulttrace();

        /// <summary>
        /// The callback delegate is marshaled as a function pointer. The caller must keep the
        /// delegate referenced for as long as the native side may invoke it, or the garbage
        /// collector can reclaim it.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterOpen", ExactSpelling = true)]
        internal static extern IntPtr DataCenterOpen(string ip, CommportGenericNativeDefine.IvdType type, CommportGenericNativeDefine.CallbackConfirmIvdSerialno callback);

        /// <summary>
        /// Same as DataCenterOpen except for the explicit port argument; the callback lifetime rule
        /// applies equally.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterCustomizedOpen", ExactSpelling = true)]
        internal static extern IntPtr DataCenterCustomizedOpen(string ip, CommportGenericNativeDefine.IvdType type, int port, CommportGenericNativeDefine.CallbackConfirmIvdSerialno callback);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterClose", ExactSpelling = true)]
        internal static extern void DataCenterClose(IntPtr ptrCenter);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterWakeIVDEvt", ExactSpelling = true)]
        internal static extern void DataCenterWakeIVDEvt(IntPtr ptrCenter);

        /// <summary>
        /// Returns a notify pointer for the center handle; DataCenterReleaseIVDEvtNotify takes that
        /// pointer, not the center handle.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterGetIVDNotify", ExactSpelling = true)]
        internal static extern IntPtr DataCenterGetIVDNotify(IntPtr ptrCenter);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterReleaseIVDEvtNotify", ExactSpelling = true)]
        internal static extern void DataCenterReleaseIVDEvtNotify(IntPtr ptrEvtNotify);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterReplyQueryWorklist", ExactSpelling = true)]
        internal static extern int DataCenterReplyQueryWorklist(IntPtr ptrCenter, ref AckQueryworksheet ack);

        /// <summary>
        /// Replies with a generic acknowledgement, where DataCenterReplyQueryWorklist sends the
        /// full worksheet struct.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterReplyQueryWorkListRequest", ExactSpelling = true)]
        internal static extern int DataCenterReplyQueryWorkListRequest(IntPtr ptrCenter, ref CommportGenericNativeDefine.AckCommon ack);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterAsyncReplyQueryWorklist", ExactSpelling = true)]
        internal static extern int DataCenterAsyncReplyQueryWorklist(IntPtr ptrCenter, ref EvtQueryWorkSheet evt);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterReplyQueryParamResult", ExactSpelling = true)]
        internal static extern int DataCenterReplyQueryParamResult(IntPtr ptrCenter, ref AckQueryparam ack);

        /// <summary>
        /// BestFitMapping off with ThrowOnUnmappableChar makes any string in the command that has
        /// no ANSI equivalent raise an exception instead of being silently replaced by a near
        /// match.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterUpdateQCSingleSet", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int DataCenterUpdateQCSingleSet(IntPtr pstServer, ref CmdSetQcLjSingleFile pstCmd, ref CommportGenericNativeDefine.AckCommon pstAck);

        /// <summary>
        /// Without MarshalAs this string is still sent as ANSI, because of CharSet.Ansi, the same
        /// as for IvdInitializeDefaulttrace.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterInitializeDefaulttrace", ExactSpelling = true)]
        internal static extern int DataCenterInitializeDefaulttrace(string traceName);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterUninitializeDefaulttrace", ExactSpelling = true)]
        internal static extern int DataCenterUninitializeDefaulttrace();

        /// <summary>
        /// The registered delegate is called back from native code, so it must stay referenced for
        /// as long as the registration is active; the same applies to every Register import below.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterRegisterCtrArrivedNotify", ExactSpelling = true)]
        internal static extern void DataCenterRegisterCtrArrivedNotify(IntPtr center, CallbackDataCenterNotifyCtrArrived callback);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterRegisterQCRArrivedNotify", ExactSpelling = true)]
        internal static extern void DataCenterRegisterQCRArrivedNotify(IntPtr center, CallbackDataCenterNotifyQCRArrived callback);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterRegisterCRPArrivedNotify", ExactSpelling = true)]
        internal static extern void DataCenterRegisterCRPArrivedNotify(IntPtr center, CallbackDataCenterNotifyCRPArrived callback);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterRegisterCRPQCRArrivedNotify", ExactSpelling = true)]
        internal static extern void DataCenterRegisterCRPQCRArrivedNotify(IntPtr center, CallbackDataCenterNotifyCRPQCRArrived callback);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterCorrectCrpResult", ExactSpelling = true)]
        internal static extern int DataCenterCorrectCrpResult(IntPtr center, ref CmdCorrectCrp pstCmd, ref AckCorrectCrp pstAck);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterSynchronizeTime", ExactSpelling = true)]
        internal static extern int DataCenterSynchronizeTime(IntPtr center);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterConfirmCtrResult", ExactSpelling = true)]
        internal static extern int DataCenterConfirmCtrResult(IntPtr center, ref EvtConfirmCtrResult pstEvt);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterConfirmQcrResult", ExactSpelling = true)]
        internal static extern int DataCenterConfirmQcrResult(IntPtr center, ref EvtConfirmQcrResult pstEvt);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterGetNetstate", ExactSpelling = true)]
        internal static extern int DataCenterGetNetstate(IntPtr center, ref CommportGenericNativeDefine.NetStateEvt pstNetState);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterRegisterCommonCtrArrivedNotify", ExactSpelling = true)]
        internal static extern void DataCenterRegisterCommonCtrArrivedNotify(IntPtr center, CallbackDataCenterNotifyCommonCtrArrived callback);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterRegisterCommonQcrArrivedNotify", ExactSpelling = true)]
        internal static extern void DataCenterRegisterCommonQcrArrivedNotify(IntPtr center, CallbackDataCenterNotifyCommonQcrArrived callback);

        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterReplyCommonWorklist", ExactSpelling = true)]
        internal static extern int DataCenterReplyCommonWorklist(IntPtr center, ref AckCommonQueryworksheet ack);

        /// <summary>
        /// The command is a raw pointer while the acknowledgement is a ref struct, so the caller
        /// must prepare the command in unmanaged memory; no wrapper for that is declared here.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterUpdateCommonQCSet", ExactSpelling = true)]
        internal static extern int DataCenterUpdateCommonQCSet(IntPtr pstServer, IntPtr pstCmd, ref AckSetCommonQcLjSingleFile pstAck);

        /// <summary>
        /// The status is passed as a raw pointer, so the caller owns that memory and must keep it
        /// valid for the duration of the call.
        /// </summary>
        [DllImport("FormerDataTransInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DataCenterNotifyQCControlStatus", ExactSpelling = true)]
        internal static extern int DataCenterNotifyQCControlStatus(IntPtr pstServer, IntPtr qcStatus);

        /// <summary>
        /// Only a native return of exactly 1 counts as success. For example, 0 or 2 both yield
        /// false and log a line such as "initRes is 0, isSuccess is False".
        /// </summary>
        public static bool DataCenterInitializeTrace(string tracePath)
        {
            // An empty path is rejected too, and is still reported as ArgumentNullException,
            // before any native call is made.
            if (string.IsNullOrEmpty(tracePath))
            {
                throw new ArgumentNullException("tracePath");
            }

            // These are set before the try so that the finally block can log meaningful values
            // even when the native call throws, for example when the DLL or the export cannot be
            // found; initRes then stays 0.
            var initRes = 0;
            var isSuccess = false;

            try
            {
                initRes = DataCenterInitializeDefaulttrace(tracePath);
                isSuccess = (initRes == 1);

                return isSuccess;
            }
            finally
            {
                // The finally block runs on both the return and the exception path. It logs only
                // on failure, and any exception still propagates to the caller after logging.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("FormerDataTransNativeMethods.DataCenterInitializeTrace:fail, tracePath is {0}, initRes is {1}, isSuccess is {2}.", tracePath, initRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Mirrors DataCenterInitializeTrace: it takes no argument and does no validation, returns
        /// true only when the native result is 1, and logs in finally whenever that is not the
        /// case.
        /// </summary>
        public static bool DataCenterUnitializeTrace()
        {
            var initRes = 0;
            var isSuccess = false;

            try
            {
                // If this native call throws, initRes is still 0 and isSuccess is false, so the
                // failure line is logged before the exception propagates.
                initRes = DataCenterUninitializeDefaulttrace();
                isSuccess = (initRes == 1);

                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("FormerDataTransNativeMethods.DataCenterUninitialzeTrace:fail, uninitRes is {0}, isSuccess is {1}.", initRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Overload resolution picks this method over the internal import of the same name because
        /// the second parameter is a ref EvtCommonCtr rather than an IntPtr. The struct is copied
        /// into unmanaged memory and that pointer is passed on. This code reads nothing back into
        /// ctr, so native writes to the copy are not seen by the caller.
        /// </summary>
        public static int IvdTransferCommonCountResult(IntPtr server, ref EvtCommonCtr ctr)
        {
            // The using block disposes the unmanaged handle right after the native call returns or
            // throws, so the native side must not hold on to the pointer beyond the call.
            using (var unmanageHandle = UnmanagedMemoryHandle.Create(ctr))
            {
                return IvdTransferCommonCountResult(server, unmanageHandle.Ptr);
            }
        }

        /// <summary>
        /// Same pattern as the count-result overload, applied to the common QC result struct: the
        /// struct is copied out, the pointer is passed, and the handle is disposed afterwards.
        /// </summary>
        public static int IvdTransferCommonQcResult(IntPtr server, ref EvtCommonQcr qcr)
        {
            using (var unmanageHandle = UnmanagedMemoryHandle.Create(qcr))
            {
                // Calls the IntPtr import; the native status code is returned unchanged, without
                // the conversion to bool that the trace helpers apply.
                return IvdTransferCommonQcResult(server, unmanageHandle.Ptr);
            }
        }
    }
    
}

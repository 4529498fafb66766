/*
 * Binds the functions of a native data-transfer library to managed code in two ways: static
 * DllImport entry points fixed to the default library name, and delegate fields resolved at run
 * time with LoadLibrary and GetProcAddress from a library name that can be changed. A caller
 * optionally sets that name with SetDllName and then calls LoadDllFunctions, which fills each
 * delegate field through GetFunctionAddress; a field stays null when its export is not found. The
 * static trace methods load their own pair of delegates once into static fields. They also store
 * the trace path in a static field that the instance DataCenterInitializeTrace overload later
 * reuses. The common count and QC result wrappers at the end hand their structs to native code as
 * a pointer from an UnmanagedMemoryHandle instead of by reference.
 */
namespace Quavito.Hematology.Libcommport
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Extends DataTransNativeMethods, whose nested callback types such as
    /// DataTransNativeMethods.CallbackDataCenterNotifyA1CCtrArrived appear in the registration
    /// signatures below. Each instance holds its own resolved delegates, while the static members
    /// are shared by all instances.
    /// </summary>
    public class NewDataTransNativeMethods : DataTransNativeMethods
    {
        #region Fileds

        /// <summary>
        /// Must be a compile-time constant because DllImport attributes need one. It also names the
        /// library that the static trace methods load, so those stay tied to this name even after
        /// SetDllName has changed DllName.
        /// </summary>
        private const string DefaultDllName = "NewDataTransInterface.dll";

        /// <summary>
        /// Static, so a single path is shared by every instance. The static
        /// DataCenterInitializeTrace sets it before its native call, whether or not that call
        /// succeeds, and it stays null until then.
        /// </summary>
        private static string TracePath;

        /// <summary>
        /// Library that LoadDllFunctions loads; it starts equal to DefaultDllName and changes only
        /// through SetDllName.
        /// </summary>
        private string DllName = "NewDataTransInterface.dll";

        #endregion Fileds

        #region Constructors

        /// <summary>
        /// Resolves nothing: every delegate field below stays null until LoadDllFunctions runs.
        /// </summary>
        public NewDataTransNativeMethods()
        {
        }

        #endregion Constructors

        #region new methods 

        /// <summary>
        /// LoadDllFunctions assigns each delegate field here from the export of the same name, and
        /// leaves it null if that export is missing. A caller should therefore check a field before
        /// invoking it, as the instance DataCenterInitializeTrace does.
        /// </summary>
        internal DataCenterGeneralOpenDelegate DataCenterGeneralOpen;

        internal DataCenterCustomizedOpenDelegate DataCenterCustomizedOpen;

        internal DataCenterRegisterA1CCtrArrivedNotifyDelegate DataCenterRegisterA1CCtrArrivedNotify;

        internal DataCenterOpenDelegate DataCenterOpen;

        internal DataCenterCloseDelegate DataCenterClose;

        internal DataCenterWakeIVDEvtDelegate DataCenterWakeIVDEvt;

        internal DataCenterGetIVDNotifyDelegate DataCenterGetIVDNotify;

        internal DataCenterReleaseIVDEvtNotifyDelegate DataCenterReleaseIVDEvtNotify;

        internal DataCenterReplyQueryWorklistDelegate DataCenterReplyQueryWorklist;

        /// <summary>
        /// The query-worklist replies (this one, DataCenterReplyQueryWorklist and
        /// DataCenterAsyncReplyQueryWorklist) are separate exports with different argument structs,
        /// so each is bound through its own delegate type.
        /// </summary>
        internal DataCenterReplyQueryWorkListRequestDelegate DataCenterReplyQueryWorkListRequest;

        internal DataCenterAsyncReplyQueryWorklistDelegate DataCenterAsyncReplyQueryWorklist;

        internal DataCenterReplyQueryParamResultDelegate DataCenterReplyQueryParamResult;

        internal DataCenterUpdateQCSingleSetDelegate DataCenterUpdateQCSingleSet;

        internal DataCenterRegisterCtrArrivedNotifyDelegate DataCenterRegisterCtrArrivedNotify;

        internal DataCenterRegisterQCRArrivedNotifyDelegate DataCenterRegisterQCRArrivedNotify;

        internal DataCenterRegisterCRPArrivedNotifyDelegate DataCenterRegisterCRPArrivedNotify;

        internal DataCenterRegisterCRPQCRArrivedNotifyDelegate DataCenterRegisterCRPQCRArrivedNotify;

        internal DataCenterCorrectCrpResultDelegate DataCenterCorrectCrpResult;

        internal DataCenterSynchronizeTimeDelegate DataCenterSynchronizeTime;

        internal DataCenterConfirmCtrResultDelegate DataCenterConfirmCtrResult;

        internal DataCenterConfirmQcrResultDelegate DataCenterConfirmQcrResult;

        internal DataCenterGetNetstateDelegate DataCenterGetNetstate;

        internal DataCenterRegisterCommonCtrArrivedNotifyDelegate DataCenterRegisterCommonCtrArrivedNotify;

        internal DataCenterRegisterCommonQcrArrivedNotifyDelegate DataCenterRegisterCommonQcrArrivedNotify;

        internal DataCenterReplyCommonWorklistDelegate DataCenterReplyCommonWorklist;

        internal DataCenterReplyCommonWorklistMultiDelegate DataCenterReplyCommonWorklistMulti;

        internal DataCenterReplyCommonWorklistMultiDataDelegate DataCenterReplyCommonWorklistMultiData;

        internal DataCenterUpdateCommonQCSetDelegate DataCenterUpdateCommonQCSet;

        internal DataCenterNotifyQCControlStatusDelegate DataCenterNotifyQCControlStatus;

        internal DataCenterInitializeDefaulttraceDelegate DataCenterInitializeDefaulttrace;

        internal DataCenterUninitializeDefaulttraceDelegate DataCenterUninitializeDefaulttrace;

        /// <summary>
        /// Static cache used only by the static DataCenterInitializeTrace. It is filled from
        /// DefaultDllName on the first call and kept for later calls, separately from the instance
        /// field of the same delegate type.
        /// </summary>
        internal static DataCenterInitializeDefaulttraceDelegate stDataCenterInitializeDefaulttrace = null;

        /// <summary>
        /// Static cache used only by DataCenterUnitializeTrace, filled on its first call from
        /// DefaultDllName in the same way.
        /// </summary>
        internal static DataCenterUninitializeDefaulttraceDelegate stDataCenterUninitializeDefaulttrace = null;

        #endregion

        #region Delegate Definitions

        /// <summary>
        /// Cdecl must match the native export's calling convention, because
        /// GetDelegateForFunctionPointer uses this attribute when it builds the delegate. In a
        /// 32-bit process a mismatch leaves the stack unbalanced after the call returns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterAsyncReplyQueryWorklistDelegate(
            IntPtr ptrCenter,
            ref EvtQueryWorkSheet evt);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterCloseDelegate(
            IntPtr ptrCenter);

        /// <summary>
        /// ref passes the struct by address so the native side reads the caller's
        /// EvtConfirmCtrResult directly. The int is the native status code, which this class does
        /// not interpret.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterConfirmCtrResultDelegate(
            IntPtr center,
            ref EvtConfirmCtrResult pstEvt);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterConfirmQcrResultDelegate(
                        IntPtr center,
                        ref EvtConfirmQcrResult pstEvt);

        /// <summary>
        /// 矫正CRP的请求代理
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterCorrectCrpResultDelegate(
            IntPtr center,
            ref CmdCorrectCrp pstCmd,
            ref AckCorrectCrp pstAck);

        /// <summary>
        /// Takes a single ctrlport, where GeneralOpen takes control and data ports and
        /// DataCenterOpen takes none. Like them it returns an IntPtr, the same type the other
        /// delegates accept as their center argument. If native code keeps the callback pointer
        /// after the call, the managed delegate passed in must stay referenced, or the garbage
        /// collector may reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate IntPtr DataCenterCustomizedOpenDelegate(
            string ip,
            CommportGenericNativeDefine.IvdType type,
            int ctrlport,
            CommportGenericNativeDefine.CallbackConfirmIvdSerialno callback);

        /// <summary>
        /// The ip string is marshalled as ANSI, the default for delegates marked with
        /// UnmanagedFunctionPointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate IntPtr DataCenterGeneralOpenDelegate(
            string ip,
            CommportGenericNativeDefine.IvdType type,
            int ctrlport,
            int dataport,
            CommportGenericNativeDefine.CallbackConfirmIvdSerialno callback);

        /// <summary>
        /// Returns a raw IntPtr that no member of this class dereferences.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate IntPtr DataCenterGetIVDNotifyDelegate(
            IntPtr ptrCenter);

        /// <summary>
        /// ref lets the native side write into the caller's NetStateEvt instead of into a copy.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterGetNetstateDelegate(
            IntPtr center,
            ref CommportGenericNativeDefine.NetStateEvt pstNetState);

        /// <summary>
        /// traceName is marshalled as ANSI. The static and instance trace methods read the returned
        /// int differently: the static one accepts only exactly 1, the instance one any positive
        /// value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterInitializeDefaulttraceDelegate(
            string traceName);

        #region For production
        /// <summary>
        /// qcStatus is a raw pointer, so the caller must supply memory already laid out for the
        /// native side and keep it valid for the whole call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterNotifyQCControlStatusDelegate(
            IntPtr pstServer,
            IntPtr qcStatus);
        #endregion For production

        /// <summary>
        /// The simplest open variant, with no ports, so only the IP, instrument type and
        /// serial-number callback are passed.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate IntPtr DataCenterOpenDelegate(
            string ip,
            CommportGenericNativeDefine.IvdType type,
            CommportGenericNativeDefine.CallbackConfirmIvdSerialno callback);

        /// <summary>
        /// The callback crosses into native code as a function pointer. If the native side calls it
        /// after registration returns, the delegate instance must remain referenced by managed code
        /// for that whole time.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterRegisterA1CCtrArrivedNotifyDelegate(
            IntPtr center,
            DataTransNativeMethods.CallbackDataCenterNotifyA1CCtrArrived callback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterRegisterCRPArrivedNotifyDelegate(
            IntPtr center,
            CallbackDataCenterNotifyCRPArrived callback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterRegisterCRPQCRArrivedNotifyDelegate(
            IntPtr center,
            CallbackDataCenterNotifyCRPQCRArrived callback);

        /// <summary>
        /// The common result callbacks form a separate family from the Ctr and QCR ones above, and
        /// each register delegate accepts only its own callback type.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterRegisterCommonCtrArrivedNotifyDelegate(
            IntPtr center,
            CallbackDataCenterNotifyCommonCtrArrived callback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterRegisterCommonQcrArrivedNotifyDelegate(
            IntPtr center,
            CallbackDataCenterNotifyCommonQcrArrived callback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterRegisterCtrArrivedNotifyDelegate(
            IntPtr center,
            CallbackDataCenterNotifyCtrArrived callback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterRegisterQCRArrivedNotifyDelegate(
            IntPtr center,
            CallbackDataCenterNotifyQCRArrived callback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterReleaseIVDEvtNotifyDelegate(
            IntPtr ptrEvtNotify);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterReplyCommonWorklistDelegate(
            IntPtr center,
            ref AckCommonQueryworksheet ack);

        /// <summary>
        /// Has the same signature as DataCenterReplyCommonWorklistMultiDelegate below, but
        /// LoadDllFunctions binds the two to different exports.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterReplyCommonWorklistMultiDataDelegate(
            IntPtr center,
            ref AckCommonQueryworksheetMulti ack);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterReplyCommonWorklistMultiDelegate(
            IntPtr center,
            ref AckCommonQueryworksheetMulti ack);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterReplyQueryParamResultDelegate(
            IntPtr ptrCenter,
            ref AckQueryparam ack);

        /// <summary>
        /// Replies with only the generic AckCommon, unlike DataCenterReplyQueryWorklistDelegate,
        /// which carries an AckQueryworksheet.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterReplyQueryWorkListRequestDelegate(
            IntPtr ptrCenter,
            ref CommportGenericNativeDefine.AckCommon ack);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterReplyQueryWorklistDelegate(
            IntPtr ptrCenter,
            ref AckQueryworksheet ack);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterSynchronizeTimeDelegate(
            IntPtr center);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterUninitializeDefaulttraceDelegate();

        /// <summary>
        /// The command goes as a raw pointer while the ack is a ref struct, so the caller must
        /// prepare pstCmd in unmanaged memory itself. DataCenterUpdateQCSingleSet, by contrast,
        /// takes both arguments by ref.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterUpdateCommonQCSetDelegate(
            IntPtr pstServer,
            IntPtr pstCmd,
            ref AckSetCommonQcLjSingleFile pstAck);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DataCenterUpdateQCSingleSetDelegate(
            IntPtr pstServer,
            ref CmdSetQcLjSingleFile pstCmd,
            ref CommportGenericNativeDefine.AckCommon pstAck);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DataCenterWakeIVDEvtDelegate(
            IntPtr ptrCenter);

        #endregion Delegate Definitions

        /// <summary>
        /// The static imports are bound to DefaultDllName when first called, independently of
        /// DllName and LoadDllFunctions. CharSet.Ansi sets how string parameters in these imports
        /// are marshalled.
        /// </summary>
        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int IvdTransferCountResult(IntPtr handle, ref EvtBloodCtr pstCtr);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr IVDServerGetDataCenterNotify(IntPtr handle);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int IvdTransferQCResult(IntPtr handle, ref EvtBloodQcr pstCtr);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int IvdTransferCrpResult(IntPtr handle, ref CtrCRP pstCrp);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int IvdQueryWorklist(IntPtr handle, ref CmdQueryworksheet pstCmd, ref AckQueryworksheet pstAck);

        /// <summary>
        /// ExactSpelling = true stops the runtime from also trying A- or W-suffixed names, so the
        /// export must be named exactly IvdAsyncQueryWorklist.
        /// </summary>
        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern int IvdAsyncQueryWorklist(IntPtr handle, ref CmdAsyncQueryworksheet cmd, ref CommportGenericNativeDefine.AckCommon ack);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void IVDServerReleaseDataCenterEvtNotify(IntPtr handle);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void IVDServerWakeDataCenterEvt(IntPtr handle);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Ansi, ExactSpelling=true)]
        public static extern int IvdQueryParamResult(IntPtr handle, ref CmdQueryparamresult cmd, ref AckQueryparam ack);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void IVDServerClose(IntPtr handle);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int IvdNotifySampleStartCounting(IntPtr pstServer, ref EvtNotifyStartcounting pstEvt);
        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int IvdTransferSmearResult(IntPtr pstServer, ref EvtSmearResult pstSmear);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int IvdReplyUpdateQCSingleSetRequest(IntPtr server, ref CommportGenericNativeDefine.AckCommon ack);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int IvdTransferCurrentUnitinfos(IntPtr server, ref EvtCurrentUnitinfo evt);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int IvdTransferCrpQcResult(IntPtr server, ref EvtQcCrpr qcr);

        /// <summary>
        /// Takes a raw pointer; the public overload with a ref EvtCommonCtr parameter near the end
        /// of the class builds that pointer from a struct. Because the two overloads differ in
        /// their second parameter type, the call made with h.Ptr resolves to this extern.
        /// </summary>
        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int IvdTransferCommonCountResult(IntPtr server, IntPtr ctr);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int IvdQueryCommonWorklist(IntPtr server, ref CmdCommonQueryworksheet cmd, ref AckCommonQueryworksheet ack);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int IvdNotifyCommonStartCounting(IntPtr server, ref EvtCommonStartcounting evt);

        /// <summary>
        /// Raw-pointer counterpart used by the public IvdTransferCommonQcResult overload, in the
        /// same way as the count result above.
        /// </summary>
        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int IvdTransferCommonQcResult(IntPtr server, IntPtr qcr);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int IvdReplyUpdateCommonQCSet(IntPtr server, ref AckSetCommonQcLjSingleFile evt);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]

        internal static extern int IvdReplyCorrectCrpResultRequest(IntPtr server, ref AckCorrectCrp ack);

        /// <summary>
        /// MarshalAs LPStr makes the ANSI conversion of traceName explicit. The static trace
        /// methods do not use this import and instead load DataCenterInitializeDefaulttrace by
        /// name.
        /// </summary>
        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern int IvdInitializeDefaulttrace([MarshalAs(UnmanagedType.LPStr)]string traceName);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern int IvdUninitializeDefaulttrace();

        /// <summary>
        /// Returns the module handle as a long, which GetFunctionAddress passes to one of the two
        /// GetProcAddress overloads below.
        /// </summary>
        [DllImport("Kernel32")]
        public static extern long LoadLibrary(string dllName);

        /// <summary>
        /// Overload used in 32-bit processes, where the module handle is passed as an int.
        /// </summary>
        [DllImport("Kernel32")]
        public static extern int GetProcAddress(int handle, string funcName);

        /// <summary>
        /// Overload used in 64-bit processes, taking the full 64-bit module handle.
        /// </summary>
        [DllImport("Kernel32")]
        public static extern long GetProcAddress(long handle, string funcName);

        [DllImport("Kernel32")]
        public static extern int GetLastError();

        /// <summary>
        /// Opens through a static import bound to DefaultDllName; serialNo is marshalled as ANSI.
        /// </summary>
        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Ansi)]
        public static extern IntPtr IVDServerOpen(CommportGenericNativeDefine.IvdType type, string serialNo);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr IVDServerGeneralOpen(CommportGenericNativeDefine.IvdType type, string serialNo, int ctrlport, int dataport);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int IvdTransferA1CCountResult(IntPtr handle, ref EvtA1cCtr pstA1CCtr);

        [DllImport(DefaultDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int IvdNotifyA1CIvdCapability(IntPtr handle, ref EvtA1cIvdCapability pstA1cCapability);

        /// <summary>
        /// Only a non-empty name replaces DllName; for example, SetDllName("") keeps
        /// "NewDataTransInterface.dll". It must run before LoadDllFunctions, the only reader of
        /// DllName, to have any effect.
        /// </summary>
        public void SetDllName(string name)
        {
            if (name != string.Empty)
            {
                DllName = name;
            }
        }

        public bool LoadDllFunctions()
        {
            /*load Dll*/
            bool b_result = true;

            // The module handle from this single LoadLibrary call is passed to every lookup below.
            // Calling LoadLibrary on a library already loaded in the process returns that same
            // module.
            long dllModule = LoadLibrary(DllName);

            /*get procedure pointer*/
            DataCenterGeneralOpen = (DataCenterGeneralOpenDelegate)GetFunctionAddress(dllModule, "DataCenterGeneralOpen", typeof(DataCenterGeneralOpenDelegate));
            DataCenterCustomizedOpen = (DataCenterCustomizedOpenDelegate)GetFunctionAddress(dllModule, "DataCenterCustomizedOpen", typeof(DataCenterCustomizedOpenDelegate));
            // Each lookup is independent: a missing export leaves only its own field null and does
            // not stop the remaining assignments.
            DataCenterRegisterA1CCtrArrivedNotify = (DataCenterRegisterA1CCtrArrivedNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterRegisterA1CCtrArrivedNotify", typeof(DataCenterRegisterA1CCtrArrivedNotifyDelegate));
            DataCenterOpen = (DataCenterOpenDelegate)GetFunctionAddress(dllModule, "DataCenterOpen", typeof(DataCenterOpenDelegate));
            DataCenterClose = (DataCenterCloseDelegate)GetFunctionAddress(dllModule, "DataCenterClose", typeof(DataCenterCloseDelegate));
            DataCenterWakeIVDEvt = (DataCenterWakeIVDEvtDelegate)GetFunctionAddress(dllModule, "DataCenterWakeIVDEvt", typeof(DataCenterWakeIVDEvtDelegate));
            DataCenterGetIVDNotify = (DataCenterGetIVDNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterGetIVDNotify", typeof(DataCenterGetIVDNotifyDelegate));
            DataCenterReleaseIVDEvtNotify = (DataCenterReleaseIVDEvtNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterReleaseIVDEvtNotify", typeof(DataCenterReleaseIVDEvtNotifyDelegate));
            DataCenterReplyQueryWorklist = (DataCenterReplyQueryWorklistDelegate)GetFunctionAddress(dllModule, "DataCenterReplyQueryWorklist", typeof(DataCenterReplyQueryWorklistDelegate));
            DataCenterReplyQueryWorkListRequest = (DataCenterReplyQueryWorkListRequestDelegate)GetFunctionAddress(dllModule, "DataCenterReplyQueryWorkListRequest", typeof(DataCenterReplyQueryWorkListRequestDelegate));
            DataCenterAsyncReplyQueryWorklist = (DataCenterAsyncReplyQueryWorklistDelegate)GetFunctionAddress(dllModule, "DataCenterAsyncReplyQueryWorklist", typeof(DataCenterAsyncReplyQueryWorklistDelegate));
            DataCenterReplyQueryParamResult = (DataCenterReplyQueryParamResultDelegate)GetFunctionAddress(dllModule, "DataCenterReplyQueryParamResult", typeof(DataCenterReplyQueryParamResultDelegate));
            DataCenterUpdateQCSingleSet = (DataCenterUpdateQCSingleSetDelegate)GetFunctionAddress(dllModule, "DataCenterUpdateQCSingleSet", typeof(DataCenterUpdateQCSingleSetDelegate));
            DataCenterRegisterCtrArrivedNotify = (DataCenterRegisterCtrArrivedNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterRegisterCtrArrivedNotify", typeof(DataCenterRegisterCtrArrivedNotifyDelegate));
            DataCenterRegisterQCRArrivedNotify = (DataCenterRegisterQCRArrivedNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterRegisterQCRArrivedNotify", typeof(DataCenterRegisterQCRArrivedNotifyDelegate));
            DataCenterRegisterCRPArrivedNotify = (DataCenterRegisterCRPArrivedNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterRegisterCRPArrivedNotify", typeof(DataCenterRegisterCRPArrivedNotifyDelegate));
            DataCenterRegisterCRPQCRArrivedNotify = (DataCenterRegisterCRPQCRArrivedNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterRegisterCRPQCRArrivedNotify", typeof(DataCenterRegisterCRPQCRArrivedNotifyDelegate));
            DataCenterCorrectCrpResult = (DataCenterCorrectCrpResultDelegate)GetFunctionAddress(dllModule, "DataCenterCorrectCrpResult", typeof(DataCenterCorrectCrpResultDelegate));
            DataCenterSynchronizeTime = (DataCenterSynchronizeTimeDelegate)GetFunctionAddress(dllModule, "DataCenterSynchronizeTime", typeof(DataCenterSynchronizeTimeDelegate));
            DataCenterConfirmCtrResult = (DataCenterConfirmCtrResultDelegate)GetFunctionAddress(dllModule, "DataCenterConfirmCtrResult", typeof(DataCenterConfirmCtrResultDelegate));
            DataCenterConfirmQcrResult = (DataCenterConfirmQcrResultDelegate)GetFunctionAddress(dllModule, "DataCenterConfirmQcrResult", typeof(DataCenterConfirmQcrResultDelegate));
            DataCenterGetNetstate = (DataCenterGetNetstateDelegate)GetFunctionAddress(dllModule, "DataCenterGetNetstate", typeof(DataCenterGetNetstateDelegate));
            DataCenterRegisterCommonCtrArrivedNotify = (DataCenterRegisterCommonCtrArrivedNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterRegisterCommonCtrArrivedNotify", typeof(DataCenterRegisterCommonCtrArrivedNotifyDelegate));
            DataCenterRegisterCommonQcrArrivedNotify = (DataCenterRegisterCommonQcrArrivedNotifyDelegate)GetFunctionAddress(dllModule, "DataCenterRegisterCommonQcrArrivedNotify", typeof(DataCenterRegisterCommonQcrArrivedNotifyDelegate));
            DataCenterReplyCommonWorklist = (DataCenterReplyCommonWorklistDelegate)GetFunctionAddress(dllModule, "DataCenterReplyCommonWorklist", typeof(DataCenterReplyCommonWorklistDelegate));
            DataCenterReplyCommonWorklistMulti = (DataCenterReplyCommonWorklistMultiDelegate)GetFunctionAddress(dllModule, "DataCenterReplyCommonWorklistMulti", typeof(DataCenterReplyCommonWorklistMultiDelegate));
            DataCenterReplyCommonWorklistMultiData = (DataCenterReplyCommonWorklistMultiDataDelegate)GetFunctionAddress(dllModule, "DataCenterReplyCommonWorklistMultiData", typeof(DataCenterReplyCommonWorklistMultiDataDelegate));
            DataCenterUpdateCommonQCSet = (DataCenterUpdateCommonQCSetDelegate)GetFunctionAddress(dllModule, "DataCenterUpdateCommonQCSet", typeof(DataCenterUpdateCommonQCSetDelegate));
            //For production
            DataCenterNotifyQCControlStatus = (DataCenterNotifyQCControlStatusDelegate)GetFunctionAddress(dllModule, "DataCenterNotifyQCControlStatus", typeof(DataCenterNotifyQCControlStatusDelegate));
            // These two instance trace delegates come from DllName, whereas the static cached ones
            // come from DefaultDllName. The instance DataCenterInitializeTrace relies on this
            // field.
            DataCenterInitializeDefaulttrace = (DataCenterInitializeDefaulttraceDelegate)GetFunctionAddress(dllModule, "DataCenterInitializeDefaulttrace", typeof(DataCenterInitializeDefaulttraceDelegate));
            DataCenterUninitializeDefaulttrace = (DataCenterUninitializeDefaulttraceDelegate)GetFunctionAddress(dllModule, "DataCenterUninitializeDefaulttrace", typeof(DataCenterUninitializeDefaulttraceDelegate));

            /*return*/
            return b_result;
        }

        /// <summary>
        /// Returns null rather than throwing when the export is missing. The caller casts the
        /// result to the delegate type it asked for, and casting null simply leaves the field null.
        /// </summary>
        public static Delegate GetFunctionAddress(long dllModule, string funcName, Type t)
        {
            // 如果有回调报错的场合，检查x64程序中的打包的dll版本是不是符合要求，是不是带x64x32.dll
            long address = IsSystem64() ? GetProcAddress(dllModule, funcName) : GetProcAddress((int)dllModule, funcName);

            // Zero means GetProcAddress did not find funcName in the module.
            if (address == 0)
            {
                return null;
            }

            // The delegate type t carries the Cdecl attribute from its definition, and that
            // attribute governs how the returned delegate calls the native function.
            return Marshal.GetDelegateForFunctionPointer(new IntPtr(address), t);
        }

        public static bool IsSystem64()
        {
            // Checks the current process, not the operating system. IntPtr.Size is 8 in a 64-bit
            // process and 4 in a 32-bit one, so a 32-bit process running on 64-bit Windows gets
            // false.
            return IntPtr.Size == 8 ? true : false;
        }

        #region QCTrace
        /// <summary>
        /// Loads and caches the trace delegate from DefaultDllName on first use, records tracePath
        /// in TracePath, and reports success only when the native call returns exactly 1.
        /// </summary>
        public static bool DataCenterInitializeTrace(string tracePath)
        {
            // An empty path is rejected as well as null, and both cases throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(tracePath))
            {
                throw new ArgumentNullException("tracePath");
            }

            int initRes = 0;
            bool isSuccess = false;
            try
            {
                // Stored before the native call, so the instance overload sees this path even when
                // initialization fails.
                TracePath = tracePath;

                // Looked up only once; later calls reuse the cached delegate without loading the
                // library again.
                if (stDataCenterInitializeDefaulttrace == null)
                {
                    long dllModule = LoadLibrary(DefaultDllName);
                    stDataCenterInitializeDefaulttrace = (DataCenterInitializeDefaulttraceDelegate)GetFunctionAddress(dllModule, "DataCenterInitializeDefaulttrace", typeof(DataCenterInitializeDefaulttraceDelegate));
                }

                initRes = stDataCenterInitializeDefaulttrace(tracePath);
                // Only 1 counts as success. For example, a native return of 2 gives false here,
                // although the instance overload would treat 2 as success.
                isSuccess = initRes == 1;
                return isSuccess;
            }
            finally
            {
                // Also runs when the native call throws. isSuccess is still false in that case, so
                // the failure is logged with initRes 0 before the exception propagates.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("NewDataTransNativeMethods.DataCenterInitializeTrace:fail, tracePath is {0}, initRes is {1}, isSuccess is {2}.", tracePath, initRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Uses the delegate from LoadDllFunctions and the shared TracePath, treating any positive
        /// return as success. If that delegate was not loaded, it returns false without calling
        /// native code.
        /// </summary>
        public bool DataCenterInitializeTrace()
        {
            if (DataCenterInitializeDefaulttrace != null)
            {
                return DataCenterInitializeDefaulttrace(TracePath) > 0;
            }

            return false;
        }

        /// <summary>
        /// Mirrors the static initializer: it caches the uninitialize delegate from DefaultDllName
        /// once, calls it, and succeeds only when the call returns exactly 1.
        /// </summary>
        public static bool DataCenterUnitializeTrace()
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                if (stDataCenterUninitializeDefaulttrace == null)
                {
                    long dllModule = LoadLibrary(DefaultDllName);
                    stDataCenterUninitializeDefaulttrace = (DataCenterUninitializeDefaulttraceDelegate)GetFunctionAddress(dllModule, "DataCenterUninitializeDefaulttrace", typeof(DataCenterUninitializeDefaulttraceDelegate));
                }

                res = stDataCenterUninitializeDefaulttrace.Invoke();
                isSuccess = res==1;
                return isSuccess;
            }
            finally
            {
                // Logs any result other than 1, and also logs when the call throws, since
                // isSuccess stays false in that case.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("NewDataTransNativeMethods.DataCenterUninitialzeTrace:fail, uninitRes is {0}, isSuccess is {1}.", res, isSuccess);
                }
            }
        }

        public bool DataCenterUnitializeTraceOne()
        {

            return false;
        }
        #endregion

        #region QCTransfer
        /// <summary>
        /// Sends ctr to native code through the raw-pointer import. The struct goes to
        /// UnmanagedMemoryHandle.Create, whose Ptr is handed over, and the using block disposes the
        /// handle only after the native call has returned.
        /// </summary>
        public static int IvdTransferCommonCountResult(IntPtr server, ref EvtCommonCtr ctr)
        {
            using (UnmanagedMemoryHandle h = UnmanagedMemoryHandle.Create(ctr))
            {
                return IvdTransferCommonCountResult(server, h.Ptr);
            }
        }

        /// <summary>
        /// Same pattern as IvdTransferCommonCountResult, for a common QC result; the native status
        /// int is returned unchanged.
        /// </summary>
        public static int IvdTransferCommonQcResult(IntPtr server, ref EvtCommonQcr qcr)
        {
            using (UnmanagedMemoryHandle h = UnmanagedMemoryHandle.Create(qcr))
            {
                return IvdTransferCommonQcResult(server, h.Ptr);
            }
        }
        #endregion
    }
}

/*
 * Declares the P/Invoke entry points of NewReexamInterface.dll for both the sample-center side and
 * the auto-exam-system side. All of them use the Cdecl calling convention and ANSI string
 * marshaling. Handles come from the two Create functions and are the first argument of most other
 * calls. Parameters passed by ref are marshaled in and back out, while IntPtr parameters point at
 * unmanaged buffers the caller sets up. Delegates given to the Create and Register functions turn
 * into native function pointers, so callers must keep them alive while native code may still call
 * them.
 */
using System;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Libcommport
{
    public class NewAutoExamChannelNativeMethods : AutoExamChannelNativeMethods
    {
        /// <summary>
        /// Every declaration in this class binds to this one library, which is found through the
        /// normal DLL search when the first call is made.
        /// </summary>
        private const string DllName = "NewReexamInterface.dll";

        // 00. Initialize
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int SampleCenterInitializeDefaulttrace(string path);

        /// <summary>
        /// ExactSpelling makes the runtime look up only this exact export name. The ip string is
        /// converted to ANSI before the call.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern IntPtr CreateSampleCenterInterface(string ip,
            CallbackHandleNetChangedMsg netChangedcallback,
            CallbackSampleCenterNotifySynRackCache synRackCacheCallback,
            CallbackSampleCenterNotifyAutoAuthorized autoAuthorizedCallback,
            CallbackSampleCenterNotifyCarrierUnmount carrierUnmountCallback,
            CallbackSampleCenterNotifyQueryCarrierOrders queryCarrierOrdersCallback,
            CallbackSampleCenterNotifyQueryCarrierDispatchingInfo QueryCarrierDispatchingInfoCallback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern void DestroySampleCenterInterface(IntPtr ptrCenter);

        /// <summary>
        /// Declared to return ExitValue directly, which marshals as the enum's underlying integer
        /// type, so callers need no cast.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern CommportGenericNativeDefine.ExitValue SampleCenterNotifyResolveState(IntPtr ptrCenter, ref ResolveState evt);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int SampleCenterUpdateTubeDispatchingInfo(IntPtr center, ref CmdUpdateTubeDispatchingInfo cmd, ref AckUpdateTubeDispatchingInfo ack);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int SampleCenterReplyCarrierOrders(IntPtr center, IntPtr ack);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int SampleCenterReplyCarrierDispatchingInfo(IntPtr center, IntPtr ack);

        /// <summary>
        /// BestFitMapping off together with ThrowOnUnmappableChar makes any ANSI string conversion
        /// throw on characters with no ANSI equivalent instead of substituting look-alikes.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr CreateAutoExamSystemInterface(CallbackHandleNetChangedMsg callback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void DestroyAutoExamSystemInterface(IntPtr handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int AutoExamSystemInitializeDefaulttrace(string path);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern int AutoExamSystemNotifyAutoAuthorized(IntPtr system, ref EvtAutoAuthorized evt);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern int AutoExamSystemQueryCarrierOrders(IntPtr system, ref CmdQueryCarrierOrders cmd, IntPtr ack);

        /// <summary>
        /// Takes the same acknowledgement struct as AutoExamSystemReplyUpdateSampleTestingInfo
        /// below, but binds to its own export name.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int AutoExamSystemReplyReexam(IntPtr handle, ref AckUpdateSampleTestingInfo pstAck);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern void AutoExamSystemRegisterResolveStateNotify(IntPtr handle, CallbackNotifyResolveState callback);

        /// <summary>
        /// The delegate becomes a native function pointer stored by the library, so it must stay
        /// referenced while registered.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern void AutoExamSystemRegisterUpdateTubeDispatchingInfo(IntPtr system, CallbackAutoExamSystemNotifyUpdateTubeDispatchingInfo callback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int AutoExamSystemReplyUpdateTubeDispatchingInfo(IntPtr system, ref AckUpdateTubeDispatchingInfo ack);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int AutoExamSystemNotifyCarrierUnmount(IntPtr system, IntPtr evt);

        /// <summary>
        /// Command and reply are both raw pointers, so the caller marshals the command into
        /// unmanaged memory and reads the reply back after the call.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int AutoExamSystemQueryCarrierDispatchingInfo(IntPtr system, IntPtr cmd, IntPtr ack);

        /// <summary>
        /// EntryPoint overrides the export name. Because ExactSpelling is set, the lowercase "info"
        /// must match the DLL export exactly, while the managed name spells "Info".
        /// </summary>
        [DllImport(DllName, EntryPoint = "AutoExamSystemReplyUpdateSampleTestinginfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int AutoExamSystemReplyUpdateSampleTestingInfo(IntPtr handle, ref AckUpdateSampleTestingInfo ack);

        /// <summary>
        /// Fills the NetStateEvt by ref and returns the native status integer unchanged.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int SampleCenterGetNetstate(IntPtr center, ref CommportGenericNativeDefine.NetStateEvt pstNetState);

        /// <summary>
        /// evt is an unmanaged pointer owned by the caller; the native function reads from it and
        /// does not take ownership as far as this declaration shows.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int AutoExamSystemSynRackCache(IntPtr system, IntPtr evt);
    }
}

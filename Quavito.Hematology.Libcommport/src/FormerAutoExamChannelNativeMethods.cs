/*
 * Declares P/Invoke bindings to one native library, all using the Cdecl calling convention and
 * ANSI strings. There are two families of entry points. The SampleCenter functions include a
 * create call that takes an IP string and six callbacks; the AutoExamSystem functions mirror the
 * abstract hooks of AutoExamSystemHandle: create, register the two notifications, reply, notify,
 * query and destroy. Callback delegates passed to the create and register functions must be kept
 * reachable by the caller, as AutoExamSystemHandle does with its fields. Parameters marked [In]
 * ref are copied to native code only, while IntPtr parameters expect memory the caller has already
 * marshaled. Most functions return int, whereas SampleCenterNotifyResolveState returns
 * CommportGenericNativeDefine.ExitValue.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.Libcommport {

  /// <summary>
  /// 具有托管内存的本地也方法调用封装 FormerReexamInterface.dll
  /// </summary>
  [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "本地调用通常不需要被实例化。")]
  [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "不适合分离类型。")]
  public class FormerAutoExamChannelNativeMethods : AutoExamChannelNativeMethods {
    /// <summary>
    /// Shared by every DllImport in this class, so changing it moves all entry points together.
    /// Each entry point name is given explicitly and governs the lookup, whatever the C# method
    /// name. For example, the export for AutoExamSystemReplyUpdateSampleTestingInfo is looked up as
    /// AutoExamSystemReplyUpdateSampleTestinginfo. Declarations without ExactSpelling may also try
    /// an A-suffixed export name, because they use CharSet.Ansi.
    /// </summary>
    private const string DllName = "FormerReexamInterface.dll";

    /// <summary>
    /// 初始化日志
    /// </summary>
    /// <param name="path">日志文件路径。</param>
    [DllImport(DllName, EntryPoint = "SampleCenterInitializeDefaulttrace", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int SampleCenterInitializeDefaulttrace(string path);

    /// <summary>
    /// Create sample center interface.
    /// </summary>
    /// <param name="ip">IP of center.</param>
    /// <param name="netChangedcallback">Get communication state of center.</param>
    /// <param name="synRackCacheCallback">Allow synchronizing rack cache</param>
    /// <param name="autoAuthorizedCallback">Allow autoAuthorized</param>
    /// <param name="carrierUnmountCallback">Allow carrierUnmount</param>
    /// <param name="queryCarrierOrdersCallback">Query carrier orders.</param>
    /// <param name="QueryCarrierDispatchingInfoCallback">Query carrier dispatching information.</param>
    /// <returns>Handle to intVelss.</returns>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CreateSampleCenterInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    internal static extern IntPtr CreateSampleCenterInterface(
      string ip,
      CallbackHandleNetChangedMsg netChangedcallback,
      CallbackSampleCenterNotifySynRackCache synRackCacheCallback,
      CallbackSampleCenterNotifyAutoAuthorized autoAuthorizedCallback,
      CallbackSampleCenterNotifyCarrierUnmount carrierUnmountCallback,
      CallbackSampleCenterNotifyQueryCarrierOrders queryCarrierOrdersCallback,
      CallbackSampleCenterNotifyQueryCarrierDispatchingInfo QueryCarrierDispatchingInfoCallback
    );

    /// <summary>
    /// 关闭反应结果控制区句柄。
    /// </summary>
    /// <param name="ptrCenter">反应结果控制区句柄。</param>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "DestroySampleCenterInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    internal static extern void DestroySampleCenterInterface(IntPtr ptrCenter);

    /// <summary>
    /// 芯片复检结果确认功能。
    /// </summary>
    /// <param name="ptrCenter">反应结果控制区句柄。</param>
    /// <param name="evt">芯片复检确认结果。</param>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SampleCenterNotifyResolveState")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    internal static extern CommportGenericNativeDefine.ExitValue SampleCenterNotifyResolveState(IntPtr ptrCenter, ref ResolveState evt);

    /// <summary>
    /// Reply UpdateTubeDispatchingInfo
    /// </summary>
    /// <param name="center">Handle.</param>
    /// <param name="cmd">Command.</param>
    /// <param name="ack">Acknowledge.</param>
    /// <returns>Result</returns>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SampleCenterUpdateTubeDispatchingInfo")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    internal static extern int SampleCenterUpdateTubeDispatchingInfo(
      IntPtr center,  
      [In]ref CmdUpdateTubeDispatchingInfo cmd,
      [In]ref AckUpdateTubeDispatchingInfo ack
      );

    /// <summary>
    /// Reply the carrier to be dispatched sample tube.
    /// </summary>
    /// <param name="center">Center handle.</param>
    /// <param name="ack">Acknowledge code.</param>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SampleCenterReplyCarrierOrders")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    internal static extern int SampleCenterReplyCarrierOrders(IntPtr center, IntPtr ack);

    /// <summary>
    /// Reply to query carrier dispatching information.
    /// </summary>
    /// <param name="center">Handle to center.</param>
    /// <param name="ack">Acknowledge code.</param>
    /// <returns>Operation success or failed.</returns>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SampleCenterReplyCarrierDispatchingInfo")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    internal static extern int SampleCenterReplyCarrierDispatchingInfo(IntPtr center, IntPtr ack);

    /// <summary>
    /// 创建长连接到设备的句柄。
    /// </summary>
    /// <param name="callback">回调函数。</param>
    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, SetLastError = false, BestFitMapping = false, ThrowOnUnmappableChar = true, EntryPoint = "CreateAutoExamSystemInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    internal static extern IntPtr CreateAutoExamSystemInterface(CallbackHandleNetChangedMsg callback);

    /// <summary>
    /// 销毁长连接到设备的句柄。
    /// </summary>
    /// <param name="handle">长连接到设备的句柄。</param>
    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, SetLastError = false, BestFitMapping = false, ThrowOnUnmappableChar = true, EntryPoint = "DestroyAutoExamSystemInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "个人认为没有必要强制转移，请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    internal static extern void DestroyAutoExamSystemInterface(IntPtr handle);


    /// <summary>
    /// 初始化日志
    /// </summary>
    /// <param name="path">日志文件路径。</param>
    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemInitializeDefaulttrace")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    public static extern int AutoExamSystemInitializeDefaulttrace(string path);

    /// <summary>
    /// Notify auto accredit.
    /// </summary>
    /// <param name="system">Handle to system.</param>
    /// <param name="evt">Auto accredit event.</param>
    /// <returns>操作成功或失败。</returns>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemNotifyAutoAuthorized")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    public static extern int AutoExamSystemNotifyAutoAuthorized(IntPtr system, [In]ref EvtAutoAuthorized evt);
    /// <summary>
    /// 自动开关闸。
    /// </summary>
    /// <param name="system">Handle to system.</param>
    /// <param name="cmd">开关闸命令。</param>
    /// <param name="ack">carrier orders.</param>
    /// <returns>操作成功或失败。</returns>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemQueryCarrierOrders")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    public static extern int AutoExamSystemQueryCarrierOrders(IntPtr system, [In]ref CmdQueryCarrierOrders cmd, IntPtr ack);

    /// <summary>
    /// 自动复检执行情况确认。
    /// </summary>
    /// <param name="handle">句柄。</param>
    /// <param name="pstAck">确认码。</param>
    /// <returns>操作成功或失败。</returns>
    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemReplyReexam")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    internal static extern int AutoExamSystemReplyReexam(IntPtr handle, [In]ref AckUpdateSampleTestingInfo pstAck);

    /// <summary>
    /// 注册复检结果结清确认通知功能。
    /// </summary>
    /// <param name="handle">句柄。</param>
    /// <param name="callback">回调函数。</param>
    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemRegisterResolveStateNotify")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "个人认为没有必要强制转移，请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    internal static extern void AutoExamSystemRegisterResolveStateNotify(IntPtr handle, CallbackNotifyResolveState callback);

    /// <summary>
    /// Register update TubeDispatchingInfo notify.
    /// </summary>
    /// <param name="system">Handle to communication framework object.</param>
    /// <param name="callback">User command object.</param>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemRegisterUpdateTubeDispatchingInfo")]
    [SuppressMessage("Microsoft.Interoperability","CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [SuppressMessage("Microsoft.Design","CA1060:MovePInvokesToNativeMethodsClass", Justification = "个人认为没有必要强制转移，请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    internal static extern void AutoExamSystemRegisterUpdateTubeDispatchingInfo(
      IntPtr system, 
      CallbackAutoExamSystemNotifyUpdateTubeDispatchingInfo callback
      );


    /// <summary>
    /// Reply UpdateTubeDispatchingInfo
    /// </summary>
    /// <param name="system">Communication framework handle</param>
    /// <param name="ack">User acknowledge message.</param>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemReplyUpdateTubeDispatchingInfo")]
    [SuppressMessage("Microsoft.Interoperability","CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "个人认为没有必要强制转移，请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    internal static extern int AutoExamSystemReplyUpdateTubeDispatchingInfo(IntPtr system, [In]ref AckUpdateTubeDispatchingInfo ack);

    /// <summary>
    /// Notify carrier unmount.
    /// </summary>
    /// <param name="system">Communication framework handle.</param>
    /// <param name="evt">Filed notify unmount event.</param>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemNotifyCarrierUnmount")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "个人认为没有必要强制转移，请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    internal static extern int AutoExamSystemNotifyCarrierUnmount( IntPtr system, [In]IntPtr evt);

    /// <summary>
    /// Query carrier dispatching information.
    /// </summary>
    /// <param name="system">Communication framework handle.</param>
    /// <param name="cmd">Query command.</param>
    /// <param name="ack">Carrier dispatching information.</param>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemQueryCarrierDispatchingInfo")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "个人认为没有必要强制转移，请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    internal static extern int AutoExamSystemQueryCarrierDispatchingInfo(IntPtr system, [In]IntPtr cmd, IntPtr ack);

    /// <summary>
    /// 反馈吸样摆放信息。
    /// </summary>
    /// <param name="handle">句柄。</param>
    /// <param name="ack">确认码。</param>
    /// <returns>操作成功或失败。</returns>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemReplyUpdateSampleTestinginfo")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "个人认为没有必要强制转移，请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    internal static extern int AutoExamSystemReplyUpdateSampleTestingInfo(IntPtr handle, [In]ref AckUpdateSampleTestingInfo ack);




    /// <summary>
    /// 获取网络状态。
    /// </summary>
    /// <param name="center">handle to system.</param>
    /// <param name="pstNetState">Net state struct.</param>
    /// <returns>网络状态。</returns>
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SampleCenterGetNetstate")]
    internal static extern int SampleCenterGetNetstate(IntPtr center, ref CommportGenericNativeDefine.NetStateEvt pstNetState);

    /// <summary>
    /// Notify system sync the rack cache.
    /// </summary>
    /// <param name="system">Handle to system.</param>
    /// <param name="evt">Synchronize rack cache event.</param>
    [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoExamSystemSynRackCache")]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "该文件是专门声明PInvoke的地方，而且这些方法只是给子类使用将仍然保持private，以防止实际使用的方误，可见性为了微软建议的不同类型之间的可见性提供。")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "个人认为没有必要强制转移，请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    internal static extern int AutoExamSystemSynRackCache(IntPtr system, [In]IntPtr evt);
  }
}

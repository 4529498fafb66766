/*
 * Wraps a native auto re-exam channel behind the handle lifecycle of CommportHandleBase:
 * CreateHandle builds the native interface and registers two notification callbacks, and
 * DestroyHandle tears it down. Each public request follows the same path. It borrows the live
 * handle through GetUseHandleAccessor and bails out if the handle is zero. It then calls an
 * abstract hook that a subclass binds to a native entry point, and treats only EXIT_SUCCESS as
 * success, logging every other outcome in a finally block. Native notifications travel the other
 * way: the struct is copied, handed to the thread pool, and raised as the ResolveState or
 * UpdateTubeDispatchingInfo event.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Diagnostics.CodeAnalysis;
namespace Quavito.Hematology.Libcommport {

  /// <summary>
  /// 提供自动复检系统功能的通讯操作类。
  /// </summary>
  public abstract class AutoExamSystemHandle : CommportHandleBase {
    // 异步回调函数
    private AutoExamChannelNativeMethods.CallbackNotifyResolveState callbackResolveState;

    /// <summary>
    /// Held in a field like callbackResolveState so the delegate passed to native registration
    /// stays reachable for as long as this object lives.
    /// </summary>
    private AutoExamChannelNativeMethods.CallbackAutoExamSystemNotifyUpdateTubeDispatchingInfo callbackNotifyUpdateTubeDispatchingInfo;

    /// <summary>
    /// resolve state notification.
    /// </summary>
    public event EventHandler<ResolveStateEventArgs> ResolveState;

    /// <summary>
    /// Update tube disaptching information;
    /// </summary>
    public event EventHandler<UpdateTubeDispatchingInfoEventArgs> UpdateTubeDispatchingInfo;
    /// <summary>
    /// 初始化一个<see cref="AutoExamSystemHandle"/>类的新实例。
    /// </summary>
    public AutoExamSystemHandle() {
      // Both delegates are created once, here, and CreateHandle passes these same instances to the
      // native side, so every handle created later reuses them.
      callbackResolveState = new AutoExamChannelNativeMethods.CallbackNotifyResolveState(OnResolveStateNotify);
      // Bound to OnUpdateTubeDipatchingInfo, which only copies the command and defers the real
      // work to a pool thread.
      callbackNotifyUpdateTubeDispatchingInfo =  new AutoExamChannelNativeMethods.CallbackAutoExamSystemNotifyUpdateTubeDispatchingInfo(OnUpdateTubeDipatchingInfo);
    }

    /// <summary>
    /// 初始化自动复检系统通讯接口。
    /// </summary>
    /// <returns>是否初始化成功。</returns>
    public bool InitExamSystem() {
      //调用连接设备。
      return Open(null); //设备在IP，网络设备状态改变的时候才会回调。
    }

    /// <summary>
    /// 反初始化自动复检系统通讯接口。
    /// </summary>
    public void UnintExamSystem() {
      // Teardown is delegated to the base Close. DestroyHandle below is this class's override for
      // releasing the native interface.
      Close();
    }

    /// <summary>
    /// 自动授权。
    /// </summary>
    /// <returns>是否自动授权成功。</returns>
    public bool AutoAuthorize() {
      // Declared outside the try so the failure log in finally can report the handle; it stays
      // IntPtr.Zero if no accessor is available.
      IntPtr currHandle = IntPtr.Zero;
      // Starts as EXIT_FAILURE, so an early return or an exception is logged with a failure code
      // rather than an unset value.
      var res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
      // Set to true only after a successful native call, so the finally block logs every other
      // exit path, including the zero-handle return and thrown exceptions.
      bool isSuccess=false;
      try{
          // The accessor is disposed at the end of the using block, so the raw handle is used only
          // inside it.
          using (var accessor = GetUseHandleAccessor()) {
            // A null accessor is treated exactly like a zero handle.
            currHandle = accessor == null ? IntPtr.Zero : accessor.Handle;
            if (currHandle == IntPtr.Zero) {
              // Returns without calling native code; the finally block still logs with res still
              // EXIT_FAILURE.
              return false;
            }
            // The event sent is always the Empty value; callers cannot supply any authorization
            // data.
            AutoExamChannelNativeMethods.EvtAutoAuthorized evt = AutoExamChannelNativeMethods.EvtAutoAuthorized.Empty;
            res = AutoExamSystemNotifyAutoAuthorized(currHandle, ref evt);
          }
          // Evaluated after the accessor block has closed; only res is inspected here, not the
          // handle.
          isSuccess= (res == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
          return (isSuccess);
      }finally{
        // RecordInfoIf logs only when isSuccess is false, so success paths produce no trace.
        GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,"AutoExamSymtemHandle.AutoAuthorize:fail, currentHandle is {0}, res is {1}.",currHandle,res);
      }
    }

    /// <summary>
    /// 自动开关闸。
    /// </summary>
    /// <param name="cmd">自动开关闸命令。</param>
    /// <returns>开关闸结果。</returns>
    public AutoExamChannelNativeMethods.AckQueryCarrierOrders? QueryCarrierOrders(AutoExamChannelNativeMethods.CmdQueryCarrierOrders cmd) {
      IntPtr currHandle = IntPtr.Zero;
      var res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
      bool isSuccess = false;
      try{
        using (var accessor = GetUseHandleAccessor()) {
          currHandle = accessor == null ? IntPtr.Zero : accessor.Handle;
          if (currHandle == IntPtr.Zero) {
            // A missing handle returns null, the same value as a native failure, so callers cannot
            // tell the two apart from the result alone.
            return null;
          }
          // The ack buffer is sized from the marshaled layout of the struct, not from its managed
          // size, so it matches what PtrToStructure reads back.
          int sizeOfAck = Marshal.SizeOf(typeof(AutoExamChannelNativeMethods.AckQueryCarrierOrders));
          // Wraps a zero-filled buffer of sizeOfAck bytes whose Ptr the native call writes into.
          // The buffer is disposed at the end of the block, so the result must be read inside it.
          using (UnmanagedMemoryHandle mempack = new UnmanagedMemoryHandle(new Byte[sizeOfAck])){
            // cmd is a by-value copy passed by ref, so native code cannot change the caller's
            // struct.
            res = AutoExamSystemQueryCarrierOrders(currHandle, ref cmd, mempack.Ptr);
            isSuccess =(  res == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
            // The buffer is converted only on EXIT_SUCCESS; on failure its contents are ignored
            // and null is returned.
            return (isSuccess ? (AutoExamChannelNativeMethods.AckQueryCarrierOrders?)Marshal.PtrToStructure(mempack.Ptr, typeof(AutoExamChannelNativeMethods.AckQueryCarrierOrders)) : null);
          }
        }
      }finally{
        // The command is logged along with the handle and result code so that a failed query can
        // be reproduced.
        GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,"AutoExamSystemHandle.QueryCarrierOrders:fail, cmd is {0}, currentHandle is {1}, res is {2}.",cmd,currHandle,res);
      }
    }

    /// <summary>
    /// 通知同步架缓存。
    /// </summary>
    /// <param name="evt">架缓存同步信息。</param>
    /// <returns>操作成功或失败。</returns>
    public bool NotifySynRackCace(AutoExamChannelNativeMethods.EvtRackCache evt) {
      // Kept outside the try so the finally log can show which handle was used.
      IntPtr currHandle = IntPtr.Zero;
      CommportGenericNativeDefine.ExitValue res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
      bool isSuccess = false;
      // Allocated before the try block: if AllocHGlobal throws, there is nothing to free. Once it
      // succeeds, the finally frees it on every path, including the zero-handle return.
      IntPtr eventPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf(evt));
      try{
        using (var accessor = GetUseHandleAccessor()) {
          currHandle = accessor == null ? IntPtr.Zero : accessor.Handle;
          if (currHandle == IntPtr.Zero) {
            return false;
          }
          // fDeleteOld is false because the freshly allocated block holds no earlier structure
          // whose references would need releasing.
          Marshal.StructureToPtr(evt, eventPtr, false);
          // The native side receives a pointer to the marshaled copy, not the managed evt.
          res = AutoExamSystemSynRackCache(currHandle, eventPtr);
          isSuccess=(res == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
          return (isSuccess);
        }
      }finally{
        // The unmanaged copy is released before logging; the log uses the managed evt, which is
        // unaffected.
        System.Runtime.InteropServices.Marshal.FreeHGlobal(eventPtr);
        // This explicit check has the same effect as RecordInfoIf in the sibling methods, and it
        // also logs isSuccess.
        if (!isSuccess) {
          GenericLogger<TraceLogger>.RecordInfo("AutoExamSystem.NotifySynRackCace:fail, evt is {0}, currentHandle is {1}, res is {2}, isSuccess is {3}.",evt,currHandle,res,isSuccess);
        }
      }

    }

    /// <summary>
    /// 回复是否接受反馈吸样摆放信息请求指令。
    /// </summary>
    /// <param name="ack">是否接受反馈吸样摆放信息请求指令。</param>
    /// <returns>操作成功或失败。</returns>
    public bool ReplyUpdateTubeDispatchingInfo(AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo ack) {
      IntPtr currHandle = IntPtr.Zero;
      var res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
      bool isSuccess = false;
      try{
        using (var accessor = GetUseHandleAccessor()) {
          currHandle = accessor == null ? IntPtr.Zero : accessor.Handle;
          if (currHandle == IntPtr.Zero) {
            return false;
          }
          // ack arrives by value, so passing it by ref exposes only this method's copy to native
          // code.
          res = AutoExamSystemReplyUpdateTubeDispatchingInfo(currHandle, ref ack);
          isSuccess = (res == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
          return (isSuccess);
        }
      }finally{
        GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,"AutoExamSystemHandle.ReplyUpdateTubeDispatchingInfo:fail, ack is {0}, currentHandle is {1}, res is {2}.",ack,currHandle,res);
      }
    }

    /// <summary>
    /// 通知自动复检智反馈卸载Carrier信息。
    /// </summary>
    /// <param name="evt">样本管温育摆放信息改变通知事件参数</param>
    /// <returns>操作成功或失败。</returns>
    public bool NotifyCarrierUnmount(AutoExamChannelNativeMethods.EvtCarrierUnmount evt) {
      IntPtr currHandle = IntPtr.Zero;
      var res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
      bool isSuccess=false;
      try{
        using (var accessor = GetUseHandleAccessor()) {
          currHandle = accessor == null ? IntPtr.Zero : accessor.Handle;
          if (currHandle == IntPtr.Zero) {
            return false;
          }
          // evt is wrapped for native use and passed by pointer rather than by ref. Disposal at
          // the end of the block happens after the native call returns.
          using (var mempack = UnmanagedMemoryHandle.Create(evt)) {
            res = AutoExamSystemNotifyCarrierUnmount(currHandle, mempack.Ptr);
            isSuccess=(res == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
            return (isSuccess);
          }
        }
      }finally{
        GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,"AutoExamSystemHandle.NotifyCarrierUnmount:fail, evt is {0}, currentHandle is {1}, res is {2}.",evt,currHandle,res);
      }
    }

    /// <summary>
    /// 查询Carrier分配吸样情况
    /// </summary>
    /// <param name="cmd">Query carrier dispatching information.</param>
    /// <returns>Operation successful of failed.</returns>
    public AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo?  QueryCarrierDispatchingInfo(AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo cmd) {
      IntPtr currHandle = IntPtr.Zero;
      var res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
      bool isSuccess = false;
      try{
        using (var accessor = GetUseHandleAccessor()) {
          currHandle = accessor == null ? IntPtr.Zero : accessor.Handle;
          if (currHandle == IntPtr.Zero) {
            return null;
          }
          // The command is marshaled to unmanaged memory because this hook takes pointers for both
          // the command and the ack.
          using (var memCmd = UnmanagedMemoryHandle.Create(cmd)) {
            int sizeOfAck = Marshal.SizeOf(typeof(AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo));
            // Nested using blocks dispose the ack buffer first, then the command buffer, both
            // after the result has been read.
            using(var memAck=new UnmanagedMemoryHandle(new Byte[sizeOfAck])){
              res = AutoExamSystemQueryCarrierDispatchingInfo(currHandle, memCmd.Ptr,memAck.Ptr);
              isSuccess = (res == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
              // As in QueryCarrierOrders, the ack buffer is read only on success; on failure the
              // method returns null.
              return (isSuccess?(AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo?)Marshal.PtrToStructure(memAck.Ptr,typeof(AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo)):null);
            }
          }
        }
      }finally{
        GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AutoExamSystemHandle.QueryCarrierDispatchingInfo:fail, cmd is {0}, currentHandle is {1}, res is {2}.",cmd,currHandle,res);
      }
    }

    /// <summary>
    /// 创建句柄。
    /// </summary>
    /// <param name="args">参数列表。</param>
    protected override IntPtr CreateHandle(object[] args) {
      // callbackNetMsg is supplied by the base class and is handed to the native create call for
      // network-state changes.
      IntPtr res = CreateAutoExamSystemInterface(callbackNetMsg);
      // A zero handle skips both registrations and is returned unchanged.
      if (res != IntPtr.Zero) {
        // Both registrations use the field-held delegates, so native code never holds the only
        // reference to a delegate.
        AutoExamSystemRegisterResolveStateNotify(res, callbackResolveState);
        AutoExamSystemRegisterUpdateTubeDispatchingInfo(res ,callbackNotifyUpdateTubeDispatchingInfo);
      }
      return res;
    }

    /// <summary>
    /// 销毁句柄。
    /// </summary>
    /// <param name="handle">句柄。</param>
    protected override void DestroyHandle(IntPtr handle) {
      // Receives the handle that CreateHandle returned and passes it straight to the subclass
      // hook.
      DestroyAutoExamSystemInterface(handle);
    }

    /// <summary>
    /// Subclasses bind this and the hooks below to native entry points. Callers compare the
    /// returned ExitValue only with EXIT_SUCCESS.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "These methods maybe called by outer code in the future.")]
    protected abstract CommportGenericNativeDefine.ExitValue AutoExamSystemNotifyAutoAuthorized(IntPtr handle, [In]ref AutoExamChannelNativeMethods.EvtAutoAuthorized evt);

    /// <summary>
    /// 获取网络的当前状态。
    /// </summary>
    /// <param name="handle">句柄。</param>
    /// <returns>网络的当前状态。</returns>
    protected override CommportGenericNativeDefine.NetState GetNetStateUnsafe(IntPtr handle) {
      // Always reports NET_CONNECT without asking the native side, whatever handle is passed.
      return CommportGenericNativeDefine.NetState.NET_CONNECT;
    }

    /// <summary>
    /// 芯片复检结果确认回调函数。
    /// </summary>
    /// <param name="handle">连接对象。</param>
    /// <param name="pstEvt">芯片复检确认回调函数信息。</param>
    private void OnResolveStateNotify(IntPtr handle, ref AutoExamChannelNativeMethods.ResolveState pstEvt) {
      // The struct is copied into a local because a ref parameter cannot be captured by a lambda.
      AutoExamChannelNativeMethods.ResolveState temp = pstEvt;

      Action act = new Action(() => { DoOnResolveStateNotify(temp); });
      // BeginInvoke runs the handler on a thread-pool thread, so the native callback returns
      // without waiting. Handlers for successive notifications may therefore run concurrently or
      // out of order.
      act.BeginInvoke(null, null);
    }


    /// <summary>
    /// Runs on a pool thread and raises ResolveState with the copied struct.
    /// </summary>
    private void DoOnResolveStateNotify(AutoExamChannelNativeMethods.ResolveState evt) {
      EventHandler<ResolveStateEventArgs> h = null;
      bool isSuccess = false;
      try {
        // Reading the event into a local means an unsubscribe after the null check cannot cause a
        // null call.
        h = ResolveState;
        if (h == null) {
          // With no subscribers, isSuccess stays false, so this path is also logged as a failure.
          return;
        }
        // If a handler throws, isSuccess stays false and the finally block logs before the
        // exception propagates.
        h(this, new ResolveStateEventArgs(evt));
        isSuccess = true;
      } finally {
        if (!isSuccess) {
          GenericLogger<TraceLogger>.RecordInfo("AutoExamSystemHandle.DoOnResolveStateNotify:fail, evt is {0}, handler is {1}, isSuccess is {2}.", evt, h, isSuccess);
        }
      }
    }


    /// <summary>
    /// comumication center notify plug or unplug tube to this control;
    /// </summary>
    /// <param name="center">handle to communication center;</param>
    /// <param name="cmd">command object</param>
    private void OnUpdateTubeDipatchingInfo(IntPtr center, ref AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd) {
      // Same copy-then-defer pattern as OnResolveStateNotify: the ref command is copied so the
      // lambda can capture it.
      AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo temp = cmd;
      Action act = new Action(() => { DoOnUpdateTubeDispatchingInfo(temp); });
      act.BeginInvoke(null, null);
    }

    /// <summary>
    /// Raises UpdateTubeDispatchingInfo on a pool thread. An absent subscriber or a throwing
    /// handler leaves isSuccess false and is logged.
    /// </summary>
    private void DoOnUpdateTubeDispatchingInfo(AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd) {
      EventHandler<UpdateTubeDispatchingInfoEventArgs> h = null;
      bool isSuccess = false;
      try {
        // Snapshot of the event delegate, for the same reason as in DoOnResolveStateNotify.
        h = UpdateTubeDispatchingInfo;
        if (h == null) {
          return;
        }
        h(this, new UpdateTubeDispatchingInfoEventArgs(cmd));
        isSuccess = true;
      } finally {
        // The handler is logged too, so a null value in the log shows that no one was subscribed.
        GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,"AutoExamSystemHandle.DoOnUpdateTubeDispatchingInfo:fail, cmd is {0}, handler is {1}.",cmd,h);
      }
    }

    /// <summary>
    /// Create auto exam system interface.
    /// </summary>
    /// <param name="callback">System state callback.</param>
    /// <returns>handle</returns>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "该类暂时不想对外提供。")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "该类暂时不想对外提供。")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass",Justification="由子类提供给外部函数实现。个人认为此处不应该消除此规则。")]
    internal abstract IntPtr CreateAutoExamSystemInterface(AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg callback);
    

    /// <summary>
    /// Register resolve state notification.
    /// </summary>
    /// <param name="handle">Hanle to resolver.</param>
    /// <param name="callback">Callback.</param>
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "该类暂时不想对外提供。")]
    [SuppressMessage("Microsoft.Design","CA1060:MovePInvokesToNativeMethodsClass",Justification="由子类提供给外部函数实现。个人认为此处不应该消除此规则。")]
    internal abstract void AutoExamSystemRegisterResolveStateNotify(IntPtr handle, AutoExamChannelNativeMethods.CallbackNotifyResolveState callback);

    /// <summary>
    /// Register update the information;
    /// </summary>
    /// <param name="handle">Handle to the communication framework object;</param>
    /// <param name="callback">command object.</param>
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass",Justification="由子类提供给外部函数实现。个人认为此处不应该消除此规则。")]
    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes")]
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "该类暂时不想对外提供。")]
    internal abstract void AutoExamSystemRegisterUpdateTubeDispatchingInfo(IntPtr handle, AutoExamChannelNativeMethods.CallbackAutoExamSystemNotifyUpdateTubeDispatchingInfo callback);

    /// <summary>
    /// Receives cmd by ref and a pointer to a buffer sized for AckQueryCarrierOrders, which the
    /// implementation fills.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass")]
    protected abstract CommportGenericNativeDefine.ExitValue AutoExamSystemQueryCarrierOrders(IntPtr handle, [In]ref AutoExamChannelNativeMethods.CmdQueryCarrierOrders cmd, IntPtr ackPtr);

    /// <summary>
    /// ptr points at the EvtRackCache copy that NotifySynRackCace marshaled; it is valid only until
    /// that method's finally frees it.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass")]
    protected abstract CommportGenericNativeDefine.ExitValue AutoExamSystemSynRackCache(IntPtr handle, IntPtr ptr);

    /// <summary>
    /// Reply UpdateTubeDispatchingInfo
    /// </summary>
    /// <param name="handle">Handle to communication object.</param>
    /// <param name="ack">Acknowledge code.</param>
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass")]
    protected abstract CommportGenericNativeDefine.ExitValue AutoExamSystemReplyUpdateTubeDispatchingInfo(IntPtr handle, [In]ref AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo ack);

    /// <summary>
    /// ptr comes from the UnmanagedMemoryHandle in NotifyCarrierUnmount and is valid only during
    /// this call.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass")]
    protected abstract CommportGenericNativeDefine.ExitValue AutoExamSystemNotifyCarrierUnmount(IntPtr handle, IntPtr ptr);

    /// <summary>
    /// cmdPtr holds the marshaled command; ackPtr must have room for
    /// AckQueryCarrierDispatchingInfo, which is read back only on success.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass")]
    protected abstract CommportGenericNativeDefine.ExitValue AutoExamSystemQueryCarrierDispatchingInfo(IntPtr handle, IntPtr cmdPtr, IntPtr ackPtr);

    /// <summary>
    /// Destroy auto exam system interface.
    /// </summary>
    /// <param name="handle">handle to object.</param>
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "请参考MSDN的例子，方法并不一定要定义在NativeMethods中。")]
    protected abstract void DestroyAutoExamSystemInterface(IntPtr handle);
    }

  /// <summary>
  /// 用于传递自动复检应答信息的参数。
  /// </summary>
  [Serializable]
  [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "该类是跟ISO保持一致。")]
  [SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers", Justification = "该类跟ISO保持一致而且暂时不想对外提供。")]
  public class ResolveStateEventArgs : EventArgs {
    /// <summary>
    /// Holds the struct copy taken at construction; State returns a further copy of it.
    /// </summary>
    private AutoExamChannelNativeMethods.ResolveState state;
    /// <summary>
    /// 构造函数。
    /// </summary>
    /// <param name="evt">自动复检事件结构。</param>
    public ResolveStateEventArgs(AutoExamChannelNativeMethods.ResolveState evt) {
      // Stores the value passed by DoOnResolveStateNotify, which itself is a copy of the native
      // data.
      state = evt;
    }


    /// <summary>
    /// 获取应答信息结构对象。
    /// </summary>
    public AutoExamChannelNativeMethods.ResolveState State {
      // Read-only: the struct is returned by value, so changes a caller makes to it do not reach
      // the field.
      get { return state; }
    }
  }

  /// <summary>
  /// 用于表示样本管温育摆放信息改变通知事件的参数类。
  /// </summary>
  [Serializable]
  [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "该类是跟ISO保持一致。")]
  [SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers", Justification = "该类跟ISO保持一致而且暂时不想对外提供。")]
  public class UpdateTubeDispatchingInfoEventArgs : EventArgs {
    /// <summary>
    /// The Empty initializer is always overwritten, because the only constructor assigns cmd.
    /// </summary>
    private AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd = AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo.Empty;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="srcCmd">命令.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "这些参数已经被校验过。")]
    internal UpdateTubeDispatchingInfoEventArgs(AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo srcCmd) {
      // This constructor is internal, so only this assembly creates these arguments, as
      // DoOnUpdateTubeDispatchingInfo does.
      cmd = srcCmd;
    }

    /// <summary>
    /// 获取命令。
    /// </summary>
    public AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo Cmd {
      // Returns a copy of the stored command.
      get { return cmd; }
    }

    /// <summary>
    /// 返回样本管温育摆放信息改变通知事件参数对象的字符串表现形式。
    /// </summary>
    /// <returns>样本管温育摆放信息改变通知事件参数对象的字符串表现形式 </returns>
    public override string ToString() {
      // Formats with the current culture, so the output text depends on how the command struct
      // formats itself.
      return string.Format(CultureInfo.CurrentCulture, "UpdateTubeDispatchingInfoEventArgs(cmd={0})", cmd);
    }
  }
}

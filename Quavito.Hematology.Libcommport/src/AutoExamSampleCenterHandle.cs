/*
 * Wraps a native sample-center interface in an abstract handle class, together with the event
 * argument types that carry native structures to subscribers. Derived classes supply the actual
 * native calls. The constructor builds five callback delegates, which CreateHandle passes, with
 * the inherited network-message callback, to CreateSampleCenterInterface; DestroyHandle releases
 * the resulting handle. Each outgoing request takes the current handle through a
 * UseHandleAccessor, calls one abstract native method, counts only EXIT_SUCCESS as success, and
 * logs failed or slow calls. Each incoming callback copies its data into managed memory, queues
 * work on a pool thread, and raises the matching public event.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// 送样中心UI公用接口，是不同机型自动室间质评样本处理模块的基类，派生模块有ArtemisAutoExamModule、AcrobatAutoExamModule。
    /// 包装对应的C++实现，提供与样本中心CMU通讯的功能。
    /// </summary>
    public abstract class AutoExamSampleCenterHandle : CommportHandleBase
    {
        /// <summary>
        /// 初始化公共的Handle。
        /// </summary>
        public AutoExamSampleCenterHandle()
        {
            // Each callback delegate is kept in a field, so it stays reachable for as long as this
            // object lives. Native code calls back through these delegates, so they must not be
            // garbage-collected while the native side still holds pointers to them.
            this.callbackAutoAuthorized = new AutoExamChannelNativeMethods.CallbackSampleCenterNotifyAutoAuthorized(OnAutoAuthorize);
            this.callbackQueryCarrierOrders = new AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierOrders(OnQueryCarrierOrders);
            this.callbackNotifyCarrierUnmount = new AutoExamChannelNativeMethods.CallbackSampleCenterNotifyCarrierUnmount(OnCarrierUnmount);
            this.callbackNotifyQueryCarrierDispatchingInfo = new AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierDispatchingInfo(OnQueryCarrierDispatchingInfo);
            // All five fields are set here, before any handle exists, because CreateHandle reads
            // them when the connection is opened; if they were assigned later,
            // CreateSampleCenterInterface would receive null callbacks.
            this.callbackNotifySynRackCache = new AutoExamChannelNativeMethods.CallbackSampleCenterNotifySynRackCache(OnSynRackCache);
        }

        /// <summary>
        /// 本机上机提醒事件。
        /// </summary>
        public event EventHandler<AutoAuthorizeEventArgs> AutoAuthorize;

        /// <summary>
        /// 请求试管架订单事件。
        /// </summary>
        public event EventHandler<QueryCarrierOrdersEventArgs> QueryCarrierOrders;

        /// <summary>
        /// 试管架下架事件。
        /// </summary>
        public event EventHandler<CarrierUnmountEventArgs> CarrierUnmount;

        /// <summary>
        /// 请求试管架任务事件。
        /// </summary>
        public event EventHandler<QueryCarrierDispatchingInfoEventArgs> QueryCarrierDispatchingInfo;

        /// <summary>
        /// 架子同步送检架事件。
        /// </summary>
        public event EventHandler<SynRackCacheEventsArgs> SynRackCache;
        /// <summary>
        /// 本机打开。
        /// </summary>
        /// <param name="cmuIP">样本中心IP地址。</param>
        /// <returns>true表示本机成功打开；否则表示失败。</returns>
        public bool Open(string cmuIP)
        {
            // A null address and an empty address both throw ArgumentNullException, so neither
            // reaches the native layer.
            if (string.IsNullOrEmpty(cmuIP))
            {
                throw new ArgumentNullException("cmuIP");
            }
            // The address becomes the single element of the argument array; CreateHandle later
            // reads it back as args[0] and casts it to string.
            return this.Open(new object[] { cmuIP });
        }

        /// <summary>
        /// 刷新更新试管此刻状态。
        /// </summary>
        /// <param name="cmd">更新试管状态命令。</param>
        /// <returns>返回试管状态,如果为null则表示刷新失败，否则表示刷新成功。</returns>
        public AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? UpdateTubeDispatchingInfo(AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd)
        {
            // The stopwatch covers the whole call, including getting the handle, so the finally
            // block can flag slow calls even when the method returns early.
            Stopwatch sw = new Stopwatch();
            IntPtr handle = IntPtr.Zero;
            // returnValue starts as EXIT_FAILURE and isSuccess as false, so an early return or an
            // exception before the native call is logged as a failure with these defaults.
            CommportGenericNativeDefine.ExitValue returnValue = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                sw.Start();
                // The handle is used only inside this using block, while the accessor is held. The
                // raw pointer is also copied into the local handle so the finally block can still
                // log it after the accessor is disposed.
                using (UseHandleAccessor uha = this.GetUseHandleAccessor())
                {
                    handle = uha.Handle;
                    if (handle == IntPtr.Zero)
                    {
                        // When there is no open handle, the method returns null, the same result
                        // as a native failure; the log entry tells the two apart, because it
                        // records the zero handle alongside the EXIT_FAILURE default.
                        return null;
                    }

                    // ack starts from its Empty value and is filled in through ref by the native
                    // call. cmd is also passed by ref, so the cmd written to the log reflects any
                    // change made through that reference.
                    AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo ack = AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo.Empty;
                    returnValue = this.SampleCenterUpdateTubeDispatchingInfo(handle, ref cmd, ref ack);
                    isSuccess = (returnValue == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
                    // Only EXIT_SUCCESS produces a value. For example, when the native call
                    // returns EXIT_FAILURE, the caller gets null even though ack was passed in, so
                    // a partly filled ack is never exposed.
                    return isSuccess ? new AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo?(ack) : null;
                }
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                // A call counts as unexpected when it takes at least LongTimeHandleThreshold
                // milliseconds; the comparison is inclusive, so a duration exactly equal to the
                // threshold is flagged.
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                // A log entry is written on failure or on slowness. A successful but slow call is
                // logged with isSuccess true and unexpected true, while a fast successful call
                // writes nothing.
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess || unexpected), "AutoExamSampleCenterHandle.UpdateTubeDispatchingInfo:fail or unexpected, cmd is {0}, currentHandle is {1}, res is {2}, isSuccess is {3}, unexpected is {4}.", cmd, handle, returnValue, isSuccess, unexpected);
            }
        }

        /// <summary>
        /// 回复试管架订单查询。
        /// </summary>
        /// <param name="ack">回复试管架订单的包。</param>
        /// <returns>true表示回复成功，否则表示失败。 </returns>
        public bool ReplyCarrierOrders(AutoExamChannelNativeMethods.AckQueryCarrierOrders ack)
        {
            Stopwatch sw = new Stopwatch();
            IntPtr handle = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue returnValue = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                sw.Start();
                using (UseHandleAccessor uha = this.GetUseHandleAccessor())
                {
                    // A null accessor is treated the same as a zero handle: in both cases the
                    // method returns false without calling native code, and the failure is logged.
                    handle = (uha == null) ? IntPtr.Zero : uha.Handle;
                    if (handle == IntPtr.Zero)
                    {
                        return false;
                    }

                    // Only a pointer to the ack data crosses to native code, through an
                    // UnmanagedMemoryHandle. The wrapper is disposed as soon as the native call
                    // returns, so that pointer is meant to be used only for the duration of the
                    // call.
                    using (UnmanagedMemoryHandle ptr = UnmanagedMemoryHandle.Create<AutoExamChannelNativeMethods.AckQueryCarrierOrders>(ack))
                    {
                        returnValue = this.SampleCenterReplyCarrierOrders(handle, ptr.Ptr);
                        isSuccess = (returnValue == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
                        // Returning from inside the nested using blocks disposes the memory
                        // wrapper first and then the accessor; only after both does the finally
                        // block write its log.
                        return isSuccess;
                    }
                }
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                // ack is logged from the managed parameter, so the entry still shows the reply
                // that was sent after the unmanaged wrapper has been disposed.
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess || unexpected), "AutoExamSampleCenterHandle.ReplyCarrierOrders:fail or unexpected, ack is {0}, currentHandle is {1}, res is {2}, isSuccess is {3}, unexpected is {4}.", ack, handle, returnValue, isSuccess, unexpected);
            }
        }

        /// <summary>
        /// 回复试管架任务。
        /// </summary>
        /// <param name="ack">回复试管架任务的包。</param>
        /// <returns>true表示回复成功，否则表示失败。</returns>
        public bool ReplyCarrierDispatchingInfo(AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo ack)
        {
            Stopwatch sw = new Stopwatch();
            IntPtr handle = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue returnValue = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                sw.Start();
                using (UseHandleAccessor uha = this.GetUseHandleAccessor())
                {
                    // As in ReplyCarrierOrders, a missing accessor and a zero handle both end the
                    // call with false before any memory is allocated for the reply.
                    handle = (uha == null) ? IntPtr.Zero : uha.Handle;
                    if (handle == IntPtr.Zero)
                    {
                        return false;
                    }

                    // The same pointer-lifetime rule as in ReplyCarrierOrders applies: the
                    // dispatching reply is available to native code only while this wrapper is
                    // alive.
                    using (UnmanagedMemoryHandle ptr = UnmanagedMemoryHandle.Create<AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo>(ack))
                    {
                        returnValue = this.SampleCenterReplyCarrierDispatchingInfo(handle, ptr.Ptr);
                        isSuccess = (returnValue == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
                        return isSuccess;
                    }
                }
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                // Unlike the log entry in ReplyCarrierOrders, this one also records usedTime, so a
                // slow success shows its actual duration as well as the unexpected flag.
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess || unexpected), "AutoExamSampleCenterHandle.ReplyCarrierDispatchingInfo:fail or unexpected, ack is {0}, currentHandle is {1}, res is {2}, usedTime is {3}, isSuccess is {4}, unexpected is {5}.", ack, handle, returnValue, usedTime, isSuccess, unexpected);
            }
        }

        /// <summary>
        /// 解析结果通知。
        /// </summary>
        /// <param name="state">解析结果状态。</param>
        /// <returns>true表示通知成功，否则表示失败。</returns>
        public bool NotifyResolveState(AutoExamChannelNativeMethods.ResolveState state)
        {
            Stopwatch sw = new Stopwatch();
            IntPtr currentHandle = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue returnValue = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                sw.Start();
                using (UseHandleAccessor uha = this.GetUseHandleAccessor())
                {
                    // The local is named currentHandle here, but the rule is the same as in the
                    // other methods: no accessor or a zero handle means failure without a native
                    // call.
                    currentHandle = (uha == null) ? IntPtr.Zero : uha.Handle;
                    if (currentHandle == IntPtr.Zero)
                    {
                        return false;
                    }
                    // state is passed by ref from the method's own parameter, so the value logged
                    // in the finally block is whatever the native call left in it.
                    returnValue = this.SampleCenterNotifyResolveState(currentHandle, ref state);
                    isSuccess = (returnValue == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
                    return isSuccess;
                }
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                // The condition is the same as the RecordInfoIf calls elsewhere, written as an
                // explicit if. The argument array for RecordInfo, including the boxed state, is
                // built only when an entry will actually be written.
                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo("AutoExamSampleCenter.NotifyResolveState:fail or unexpected, state is {0}, currentHandle is {1}, res is {2}, isSuccess is {3}, usedTime is {4}, unexpected is {5}.", state, currentHandle, returnValue, isSuccess, usedTime, unexpected);
                }
            }
        }

        /// <summary>
        /// 通知样本中心专项定制订单状态。
        /// </summary>
        /// <param name="order">订单状态。</param>
        /// <returns>true表示通知成功，否则表示失败。</returns>
        public bool NotifySyncSpecialCarrierOrders(AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order)
        {
            Stopwatch sw = new Stopwatch();
            IntPtr currentHandle = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue returnValue = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                sw.Start();
                using (UseHandleAccessor uha = this.GetUseHandleAccessor())
                {
                    currentHandle = (uha == null) ? IntPtr.Zero : uha.Handle;
                    // If no usable handle exists, false is returned, and the finally block logs it
                    // as a failure together with the zero handle.
                    if (currentHandle == IntPtr.Zero)
                    {
                        return false;
                    }
                    // order is passed by ref, like state in NotifyResolveState, and the value
                    // logged in the finally block is read after the native call.
                    returnValue = this.SampleCenterNotifySyncSpecialCarrierOrders(currentHandle, ref order);
                    isSuccess = (returnValue == CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS);
                    return isSuccess;
                }
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (!isSuccess || unexpected)
                {
                    // The log text names the native method rather than this public method, so
                    // searches for this failure need that text.
                    GenericLogger<TraceLogger>.RecordInfo("AutoExamSampleCenter.SampleCenterNotifySyncSpecialCarrierOrders:fail or unexpected, order is {0}, currentHandle is {1}, res is {2}, isSuccess is {3}, usedTime is {4}, unexpected is {5}.", order, currentHandle, returnValue, isSuccess, usedTime, unexpected);
                }
            }
        }

        /// <summary>
        /// 创建handle。
        /// </summary>
        /// <param name="args">创建handle需要用到的参数。</param>
        /// <returns>返回创建的handle。</returns>
        protected override IntPtr CreateHandle(params Object[] args)
        {
            // The cast assumes args[0] is a string, as Open(string) supplies. A first element of
            // another type throws InvalidCastException, and an empty array throws
            // IndexOutOfRangeException.
            string cmuIP = (string)args[0];
            // The six delegates are passed in the order CreateSampleCenterInterface declares:
            // network message, rack-cache sync, auto-authorize, unmount, carrier orders, then
            // dispatching info. This differs from the order in which the constructor creates them,
            // so a derived class must map them by parameter, not by creation order.
            IntPtr handle = this.CreateSampleCenterInterface(cmuIP, this.callbackNetMsg, this.callbackNotifySynRackCache,
                                                             this.callbackAutoAuthorized, this.callbackNotifyCarrierUnmount,
                                                             this.callbackQueryCarrierOrders, this.callbackNotifyQueryCarrierDispatchingInfo);
            // The handle is returned without a check; if it is zero, the outgoing methods here all
            // return failure as soon as the accessor yields it.
            return handle;
        }

        /// <summary>
        /// 销毁handle。
        /// </summary>
        /// <param name="handle">需要销毁的handle。</param>
        protected override void DestroyHandle(IntPtr handle)
        {
            // Teardown is left entirely to the derived class's DestroySampleCenterInterface, which
            // receives the same pointer CreateHandle returned.
            this.DestroySampleCenterInterface(handle);
        }

        /// <summary>
        /// 内部函数，获取网络状态。
        /// </summary>
        /// <param name="handle">指定的handle，通过该参数，访问指定的handle。</param>
        /// <returns>返回网络状态值。</returns>
        protected override CommportGenericNativeDefine.NetState GetNetStateUnsafe(IntPtr handle)
        {
            // state starts from its Empty value and is read only when the query returns 1.
            CommportGenericNativeDefine.NetStateEvt state = CommportGenericNativeDefine.NetStateEvt.Empty;
            int res = 0;
            res = this.SampleCenterGetNetstate(handle, ref state);
            // Any result other than 1 is reported as NET_DISCONNECT, whatever state holds, so
            // callers cannot tell a failed query from a real disconnection.
            if (res != 1)
            {
                return CommportGenericNativeDefine.NetState.NET_DISCONNECT;
            }
            return state.NetState;
        }

        /// <summary>
        /// 内部函数，获取版本状态。
        /// </summary>
        /// <param name="handle">指定的handle，通过该参数，访问指定的handle。</param>
        /// <returns>返回版本状态值。</returns>
        protected override CommportGenericNativeDefine.VersionStatus GetVersionStatusSafe(IntPtr handle)
        {
            // This reads the same NetStateEvt structure as GetNetStateUnsafe but returns its
            // VersionStatus field instead, so both values come from the same kind of query.
            CommportGenericNativeDefine.NetStateEvt state = CommportGenericNativeDefine.NetStateEvt.Empty;
            int res = 0;
            res = this.SampleCenterGetNetstate(handle, ref state);
            if (res != 1)
            {
                // Any result other than 1 yields VersionStatus.EQUAL, so a failed query is
                // reported as matching versions rather than as an error.
                return CommportGenericNativeDefine.VersionStatus.EQUAL;
            }
            return state.VersionStatus;
        }

        /// <summary>
        /// 刷新试管此刻状态。
        /// </summary>
        /// <param name="handle">Sample center句柄。</param>
        /// <param name="cmd">刷新试管的的命令包。</param>
        /// <param name="ack">刷新试管的返回确认包。</param>
        /// <returns>返回成功失败，EXIT_SUCCESS=0为成功，EXIT_FAILURE=1为失败。
        /// 当返回EXIT_FAILURE时，ack返回为空。
        /// </returns>
        protected abstract CommportGenericNativeDefine.ExitValue SampleCenterUpdateTubeDispatchingInfo(IntPtr handle, ref AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd, ref AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo ack);

        /// <summary>
        /// 内部函数，回复试管架订单包.
        /// </summary>
        /// <param name="handle">软件句柄.</param>
        /// <param name="ptr">回复试管架订单包指针.</param>
        /// <returns>返回回复命令是否成功.</returns>
        protected abstract CommportGenericNativeDefine.ExitValue SampleCenterReplyCarrierOrders(IntPtr handle, IntPtr ptr);

        /// <summary>
        /// 内部函数，回复试管架任务包
        /// </summary>
        /// <param name="handle">软件句柄</param>
        /// <param name="ptr">回复试管架任务包指针</param>
        /// <returns>返回回复命令是否成功</returns>
        protected abstract CommportGenericNativeDefine.ExitValue SampleCenterReplyCarrierDispatchingInfo(IntPtr handle, IntPtr ptr);

        /// <summary>
        /// 内部函数，解析结果通知
        /// </summary>
        /// <param name="handle">软件句柄</param>
        /// <param name="state">解析结果状态</param>
        /// <returns>返回通知是否成功</returns>
        protected abstract CommportGenericNativeDefine.ExitValue SampleCenterNotifyResolveState(IntPtr handle, ref AutoExamChannelNativeMethods.ResolveState state);

        /// <summary>
        /// 内部函数，通知样本中心专项定制订单状态
        /// </summary>
        /// <param name="handle">软件句柄</param>
        /// <param name="order">订单状态</param>
        /// <returns>返回通知是否成功</returns>
        protected abstract CommportGenericNativeDefine.ExitValue SampleCenterNotifySyncSpecialCarrierOrders(IntPtr handle, ref AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order);

        /// <summary>
        /// Derived classes create the native interface for the given address and register the six
        /// callbacks with it. The returned pointer becomes the handle that every outgoing method
        /// uses and that DestroySampleCenterInterface later receives.
        /// </summary>
        internal abstract IntPtr CreateSampleCenterInterface(string cmuIP, AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg callbackNetMsg, AutoExamChannelNativeMethods.CallbackSampleCenterNotifySynRackCache callbackNotifySynRackCache, AutoExamChannelNativeMethods.CallbackSampleCenterNotifyAutoAuthorized callbackAutoAuthorized, AutoExamChannelNativeMethods.CallbackSampleCenterNotifyCarrierUnmount callbackNotifyCarrierUnmount, AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierOrders callbackQueryCarrierOrders, AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierDispatchingInfo callbackNotifyQueryCarrierDispatchingInfo);

        /// <summary>
        /// This receives the pointer CreateSampleCenterInterface produced and is reached only
        /// through DestroyHandle.
        /// </summary>
        protected abstract void DestroySampleCenterInterface(IntPtr handle);

        /// <summary>
        /// GetNetStateUnsafe and GetVersionStatusSafe treat a return of 1 as "state was filled in";
        /// for any other value they fall back to fixed defaults.
        /// </summary>
        protected abstract int SampleCenterGetNetstate(IntPtr handle, ref CommportGenericNativeDefine.NetStateEvt state);

        #region 内部成员函数
        /// <summary>
        /// 本机上机提醒事件的回调函数。
        /// </summary>
        /// <param name="srcHandle">C++传送的handle，必须跟自己创建的handle匹配。</param>
        /// <param name="srcEvt">C++传送的事件。</param>
        private void OnAutoAuthorize(IntPtr srcHandle, ref AutoExamChannelNativeMethods.EvtAutoAuthorized srcEvt)
        {
            // An anonymous method cannot capture a ref parameter, so the event is copied into a
            // local first. The queued work then uses only this managed copy, never the caller's
            // storage.
            AutoExamChannelNativeMethods.EvtAutoAuthorized evt = srcEvt;
            Action action = delegate
            {
                DoOnAutoAuthorize(evt);
            };
            // BeginInvoke queues the work on a thread-pool thread and returns at once, so the
            // native callback is not held up by subscribers. Separate callbacks can therefore
            // reach subscribers on different threads and in any order.
            action.BeginInvoke(null, null);
        }
        
        /// <summary>
        /// 真正处理本机上机提醒事件的函数。
        /// </summary>
        private void DoOnAutoAuthorize(AutoExamChannelNativeMethods.EvtAutoAuthorized evt)
        {
            Stopwatch sw = new Stopwatch();
            EventHandler<AutoAuthorizeEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                sw.Start();
                // The event is read into a local once, so an unsubscription on another thread
                // between the null check and the call cannot make the invocation fail.
                handler = this.AutoAuthorize;
                if (handler == null)
                {
                    // With no subscribers, the method returns before isSuccess is set, so an event
                    // that nobody listens to is logged as a failure.
                    return;
                }
            
                handler(this, new AutoAuthorizeEventArgs(evt));
                // isSuccess is set only after every subscriber has returned. If one subscriber
                // throws, the later ones in the invocation list are skipped, and the finally block
                // logs the failure.
                isSuccess = true;
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess || unexpected), "AutoExamSampleCenterHandle.DoOnAutoAuthorize:fail or unexpected, evt is {0}, handler is {1}, usedTime is {2}, isSuccess is {3}, unexpected is {4}.", evt, handler, usedTime, isSuccess, unexpected);
            }
        }
        
        /// <summary>
        /// 请求试管架订单查询事件的回调函数
        /// </summary>
        /// <param name="srcHandle">C++传送的handle，必须跟自己创建的handle匹配</param>
        /// <param name="srcCmd">C++传送的事件</param>
        private void OnQueryCarrierOrders(IntPtr srcHandle, ref AutoExamChannelNativeMethods.CmdQueryCarrierOrders srcCmd)
        {
            // This is the same copy-before-capture step as in OnAutoAuthorize, needed because
            // srcCmd is a ref parameter.
            AutoExamChannelNativeMethods.CmdQueryCarrierOrders cmd = srcCmd;
            Action action = delegate
            {
                DoOnQueryCarrierOrders(cmd);
            };
            // This callback returns to native code before any handler runs, so nothing a handler
            // produces travels back through it; ReplyCarrierOrders is the outgoing call that
            // carries an orders reply.
            action.BeginInvoke(null, null);
        }

        /// <summary>
        /// 真正处理请求试管架订单查询事件的函数。
        /// </summary>
        private void DoOnQueryCarrierOrders(AutoExamChannelNativeMethods.CmdQueryCarrierOrders cmd)
        {
            Stopwatch sw = new Stopwatch();
            EventHandler<QueryCarrierOrdersEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                sw.Start();

                handler = this.QueryCarrierOrders;
                // As in DoOnAutoAuthorize, having no subscriber leaves isSuccess false, so the
                // finally block records an entry for this query.
                if (handler == null)
                {
                    return;
                }
            
                // Each raise creates new argument data holding the managed copy of cmd, so
                // subscribers never see native memory.
                handler(this, new QueryCarrierOrdersEventArgs(cmd));
                isSuccess = true;
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess || unexpected), "AutoExamSampleCenterHandle.DoOnQueryCarrierOrders:fail or unexpected, cmd is {0}, handler is {1}, usedTime is {2}, isSuccess is {3}, unexpected is {4}.", cmd, handler, usedTime, isSuccess, unexpected);
            }
        }
        
        /// <summary>
        /// 试管架下架的回调函数。
        /// </summary>
        /// <param name="srcHandle">C++传送的handle，必须跟自己创建的handle匹配。</param>
        /// <param name="ptr">C++传送的事件指针。</param>
        private void OnCarrierUnmount(IntPtr srcHandle, IntPtr ptr)
        {
            // This callback receives a raw pointer instead of a ref structure.
            // Marshal.PtrToStructure copies the native data into a managed EvtCarrierUnmount on
            // the calling thread, before any work is queued, so the queued handler never reads
            // ptr. An exception from this conversion surfaces on the native caller's thread.
            AutoExamChannelNativeMethods.EvtCarrierUnmount evt = (AutoExamChannelNativeMethods.EvtCarrierUnmount)Marshal.PtrToStructure(ptr, typeof(AutoExamChannelNativeMethods.EvtCarrierUnmount));
            Action action = delegate
            {
                DoOnCarrierUnmount(evt);
            };
            // From here on, the unmount is handled exactly like the other events: queued, then
            // raised by DoOnCarrierUnmount with the copied structure.
            action.BeginInvoke(null, null);
        }
        
        /// <summary>
        /// 真正处理试管架下架的事件。
        /// </summary>
        /// <param name="evt">关心的架子下架事件。</param>
        private void DoOnCarrierUnmount(AutoExamChannelNativeMethods.EvtCarrierUnmount evt)
        {
            Stopwatch sw = new Stopwatch();
            EventHandler<CarrierUnmountEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                sw.Start();
                handler = this.CarrierUnmount;
                if (handler == null)
                {
                    return;
                }

                // The argument object is built from the copy passed in, so a subscriber replacing
                // Evt does not change the evt value logged in the finally block.
                handler(this, new CarrierUnmountEventArgs(evt));
                isSuccess = true;
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess || unexpected), "AutoExamSampleCenterHandle.DoOnCarrierUnmount:fail or unexpected, evt, handler, evt is {0}, handler is {1}, usedTime is {2}, isSuccess is {3}, unexpected is {4}.", evt, handler, usedTime, isSuccess, unexpected);
            }
        }
        
        /// <summary>
        /// 请求试管架任务的回调函数。
        /// </summary>
        /// <param name="srcHandle">C++传送的handle，必须跟自己创建的handle匹配。</param>
        /// <param name="ptr">C++传送的事件指针。</param>
        private void OnQueryCarrierDispatchingInfo(IntPtr srcHandle, IntPtr ptr)
        {
            // This is the same pointer-to-structure copy as in OnCarrierUnmount, done
            // synchronously, so the native memory is read only while the callback is still
            // running.
            AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo cmd = (AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo)Marshal.PtrToStructure(ptr, typeof(AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo));
            Action action = delegate
            {
                DoOnQueryCarrierDispatchingInfo(cmd);
            };
            // The reply to this request goes out separately through ReplyCarrierDispatchingInfo,
            // because this callback has already returned when subscribers run.
            action.BeginInvoke(null, null);
        }
        
        /// <summary>
        /// 真正处理请求试管架任务的事件。
        /// </summary>
        /// <param name="cmd">请求试管架任务的命令。</param>
        private void DoOnQueryCarrierDispatchingInfo(AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo cmd)
        {
            Stopwatch sw = new Stopwatch();
            EventHandler<QueryCarrierDispatchingInfoEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                sw.Start();
                handler = this.QueryCarrierDispatchingInfo;
                if (handler == null)
                {
                    return;
                }
                // Subscribers receive the command only through the Cmd property of the argument
                // object, which has no setter.
                handler(this, new QueryCarrierDispatchingInfoEventArgs(cmd));
                isSuccess = true;
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess || unexpected), "AutoExamSampleCenterHandle.DoOnQueryCarrierDispatchingInfo:fail or unexpected, cmd is {0}, handler is {1}, usedTime is {2}, isSuccess is {3}, unexpected is {4}.", cmd, handler, usedTime, isSuccess, unexpected);
            }
        }
        
        /// <summary>
        /// 架子同步送检架的回调函数。
        /// </summary>
        /// <param name="srcHandle">C++传送的handle，必须跟自己创建的handle匹配。</param>
        /// <param name="ptr">C++传送的事件指针。</param>
        private void OnSynRackCache(IntPtr srcHandle, IntPtr ptr)
        {
            // Unlike the other callbacks, conversion and queuing run inside a try block. A
            // non-critical exception is swallowed here and never propagates back to the native
            // caller; only an exception that ExceptionHelper.IsCritialException reports as
            // critical leaves this method.
            try
            {
                AutoExamChannelNativeMethods.EvtRackCache evt = (AutoExamChannelNativeMethods.EvtRackCache)Marshal.PtrToStructure(ptr, typeof(AutoExamChannelNativeMethods.EvtRackCache));
                Action action = delegate
                {
                    DoOnSynRackCache(evt);
                };
                action.BeginInvoke(null, null);
            }
            catch (Exception ex)
            {
                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw ex;
                }
            }
        }        
        /// <summary>
        /// 处理架子同步送检架的回调事件。
        /// </summary>
        /// <param name="evt">架子同步送检架事件。</param>
        private void DoOnSynRackCache(AutoExamChannelNativeMethods.EvtRackCache evt)
        {
            Stopwatch sw = new Stopwatch();
            EventHandler<SynRackCacheEventsArgs> handler = null;
            bool isSuccess = false;
            try
            {
                sw.Start();
                // The same snapshot-then-check pattern as the other handlers; with no subscriber,
                // the rack-cache event is logged as a failure.
                handler = this.SynRackCache;
                if (handler == null)
                {
                    return;
                }
                handler(this, new SynRackCacheEventsArgs(evt));
                isSuccess = true;
            }
            finally
            {
                sw.Stop();
                long usedTime = sw.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                // This entry omits the unexpected flag, so a slow but successful call is
                // recognisable only from usedTime.
                GenericLogger<TraceLogger>.RecordInfoIf((!isSuccess || unexpected), "AutoExamSampleCenterHandle.OnSynRackCache:fail or unexpected, evt is {0}, handler is {1}, isSuccess is {2}, usedTime is {3}.", evt, handler, isSuccess, usedTime);
            }
        }
        #endregion
        #region 成员变量
        /// <summary>
        /// 有关本机上机提醒事件的回调函数的原型。
        /// </summary>
        private AutoExamChannelNativeMethods.CallbackSampleCenterNotifyAutoAuthorized callbackAutoAuthorized;

        /// <summary>
        /// 有关请求试管架订单查询的回调函数的原型。
        /// </summary>
        private AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierOrders callbackQueryCarrierOrders;

        /// <summary>
        /// 有关试管架下架的回调函数的原型。
        /// </summary>
        private AutoExamChannelNativeMethods.CallbackSampleCenterNotifyCarrierUnmount callbackNotifyCarrierUnmount;

        /// <summary>
        /// 有关请求试管架任务的回调函数的原型。
        /// </summary>
        private AutoExamChannelNativeMethods.CallbackSampleCenterNotifyQueryCarrierDispatchingInfo callbackNotifyQueryCarrierDispatchingInfo;

        /// <summary>
        /// 有关架子同步送检架的回调函数的原型。
        /// </summary>
        private AutoExamChannelNativeMethods.CallbackSampleCenterNotifySynRackCache callbackNotifySynRackCache;
        #endregion
    }

    /// <summary>
    /// 送样中心上机提醒回调事件的参数类。
    /// </summary>
    public class AutoAuthorizeEventArgs : EventArgs
    {
        #region 成员变量
        /// <summary>
        /// 事件.
        /// </summary>
        private AutoExamChannelNativeMethods.EvtAutoAuthorized evt = AutoExamChannelNativeMethods.EvtAutoAuthorized.Empty;
        #endregion

        #region 属性
        /// <summary>
        /// 事件.
        /// </summary>
        public AutoExamChannelNativeMethods.EvtAutoAuthorized Evt
        {
            // The property is read-only, so every subscriber in one invocation sees the same event
            // value.
            get { return this.evt; }
        }
        #endregion

        #region 公共成员函数

        /// <summary>
        /// 利用源数据创建相应的对象。
        /// </summary>
        /// <param name="srcEvt">事件</param>
        public AutoAuthorizeEventArgs(AutoExamChannelNativeMethods.EvtAutoAuthorized srcEvt)
        {
            // The constructor overwrites the Empty default from the field initializer, so Evt
            // shows Empty only when the source event itself was Empty.
            this.evt = srcEvt;
        }

        /// <summary>
        /// 返回View的描述。
        /// </summary>
        /// <returns>View的描述。</returns>
        public override string ToString()
        {
            // Formatting uses the current culture and relies on the structure's own ToString for
            // the text of evt.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                 "AutoAuthorizeEventArgs(evt={0})",
                                 this.evt);
        }
        #endregion
    }
    /// <summary>
    /// 试管架下架回调事件的参数类。
    /// </summary>
    public class CarrierUnmountEventArgs : EventArgs
    {
        #region 成员变量
        /// <summary>
        /// 事件。
        /// </summary>
        private AutoExamChannelNativeMethods.EvtCarrierUnmount evt = AutoExamChannelNativeMethods.EvtCarrierUnmount.Empty;
        #endregion

        #region 属性
        /// <summary>
        /// 事件。
        /// </summary>
        public AutoExamChannelNativeMethods.EvtCarrierUnmount Evt
        {
            get { return this.evt; }
            // Unlike the other argument classes, Evt has a setter. All subscribers in one
            // invocation share this object, so a change by one subscriber is seen by the
            // subscribers called after it.
            set { this.evt = value; }
        }
        #endregion

        #region 公共成员函数

        /// <summary>
        /// 利用源数据创建相应的对象。
        /// </summary>
        /// <param name="srcEvt">事件。</param>
        internal CarrierUnmountEventArgs(AutoExamChannelNativeMethods.EvtCarrierUnmount srcEvt)
        {
            // The constructor is internal, so argument objects are created only inside this
            // assembly, although subscribers can still replace Evt afterwards.
            this.evt = srcEvt;
        }

        /// <summary>
        /// 返回View的描述。
        /// </summary>
        /// <returns>View的描述。</returns>
        public override string ToString()
        {
            // The text comes from the structure's own ToString, formatted with the current
            // culture.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                 "CarrierUnmountEventArgs(evt={0})",
                                 this.evt);
        }
        #endregion
    }
    
    /// <summary>
    /// 请求试管架订单回调事件的参数类。
    /// </summary>
    public class QueryCarrierOrdersEventArgs : EventArgs
    {
        #region 成员变量
        /// <summary>
        /// 命令。
        /// </summary>
        private AutoExamChannelNativeMethods.CmdQueryCarrierOrders cmd = AutoExamChannelNativeMethods.CmdQueryCarrierOrders.Empty;
        #endregion

        #region 属性
        /// <summary>
        /// 命令。
        /// </summary>
        public AutoExamChannelNativeMethods.CmdQueryCarrierOrders Cmd
        {
            get { return this.cmd; }
        }
        #endregion

        #region 公共成员函数

        /// <summary>
        /// 利用源数据创建相应的对象。
        /// </summary>
        /// <param name="srcCmd">命令。</param>
        internal QueryCarrierOrdersEventArgs(AutoExamChannelNativeMethods.CmdQueryCarrierOrders srcCmd)
        {
            // The command from the native query is kept as given; Cmd has no setter, so
            // subscribers cannot replace it.
            this.cmd = srcCmd;
        }

        /// <summary>
        /// 返回View的描述。
        /// </summary>
        /// <returns>View的描述。</returns>
        public override string ToString()
        {
            // This is the description that appears when the argument object itself is formatted,
            // for example in a log.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                 "QueryCarrierOrdersEventArgs(cmd={0})",
                                 this.cmd);
        }
        #endregion
    }
    /// <summary>
    /// 请求架子任务回调事件的参数类。
    /// </summary>
    public class QueryCarrierDispatchingInfoEventArgs : EventArgs
    {
        #region 成员变量
        /// <summary>
        /// 命令。
        /// </summary>
        private AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo cmd = AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo.Empty;
        #endregion

        #region 属性
        /// <summary>
        /// 命令。
        /// </summary>
        public AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo Cmd
        {
            get { return this.cmd; }
        }
        #endregion

        #region 公共成员函数

        /// <summary>
        /// 利用源数据创建相应的对象。
        /// </summary>
        /// <param name="srcCmd">命令。</param>
        internal QueryCarrierDispatchingInfoEventArgs(AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo srcCmd)
        {
            // This stores the managed copy made in OnQueryCarrierDispatchingInfo, so the argument
            // object never refers to the native pointer.
            this.cmd = srcCmd;
        }

        /// <summary>
        /// 返回View的描述。
        /// </summary>
        /// <returns>View的描述。</returns>
        public override string ToString()
        {
            // The output wraps the command's own text in the class name, using the current
            // culture.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                 "QueryCarrierDispatchingInfoEventArgs(cmd={0})",
                                 this.cmd);
        }
        #endregion
    }
}

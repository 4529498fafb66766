/*
 * Wraps one AutoExamSampleCenterHandle, chosen from the instrument type when the channel is built,
 * and exposes it as a control channel. Outbound calls (Open, the Reply and Notify methods,
 * UpdateTubeDispatchingInfo) read the handle field once into a local. If it is null they return
 * false or null and write a trace entry; otherwise they pass the handle's own result through.
 * Inbound events from the handle go through private On... methods, which raise this class's
 * matching events with the channel as sender. Dispose clears the field before unsubscribing and
 * disposing the handle, so later calls take the null path.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// handle交互通道
    /// </summary>
    internal class CommportControlChannel : DisposableObjectBase, IControlChannel
    {        
        /// <summary>
        /// construct object
        /// </summary>
        /// <param name="type">机型</param>
        public CommportControlChannel(InstrumentType type,ReexamChannelType srcReexamChannelType)
        {
            // Stored before the handle exists; it is only read by NotifySyncSpecialCarrierOrders
            // and never changes after construction.
            this.reexamChannelType = srcReexamChannelType;
            this.handle = CreateHandle(type);
            // Subscribing here, right after the handle is assigned, means handle events reach this
            // channel's subscribers as soon as they attach, with no separate start call.
            RegisterEvents(this.handle);
        }

        /// <summary>
        /// Each public event mirrors one handle event, relayed by the matching On... method with
        /// the event args passed through and the sender replaced by this channel.
        /// </summary>
        public event EventHandler<NetStateEventArgs> NetStateChanged;

        public event EventHandler<AutoAuthorizeEventArgs> AutoAuthorize;

        public event EventHandler<QueryCarrierOrdersEventArgs> QueryCarrierOrders;

        public event EventHandler<QueryCarrierDispatchingInfoEventArgs> QueryCarrierDispatchingInfo;

        /// <summary>
        /// Fed by the handle's CarrierUnmount event; the public name differs from the handle's.
        /// </summary>
        public event EventHandler<CarrierUnmountEventArgs> CarrierUnmounted;

        public event EventHandler<SynRackCacheEventsArgs> SynRackCache;

        public CommportGenericNativeDefine.NetState NetState
        {
            get
            {
                // Reading the field once into a local means the null check and the property read
                // see the same object, even if Dispose sets the field to null in between.
                AutoExamSampleCenterHandle currentHandle = this.handle;
                if (currentHandle != null)
                {
                    return currentHandle.NetState;
                }

                // Once disposed, the channel reports itself as disconnected rather than throwing.
                return CommportGenericNativeDefine.NetState.NET_DISCONNECT;
            }
        }

        public CommportGenericNativeDefine.VersionStatus VersionStatus
        {
            get
            {
                AutoExamSampleCenterHandle currentHandle = this.handle;
                if (currentHandle != null)
                {
                    return currentHandle.VersionStatus;
                }

                // With no handle, the version state falls back to UNSYNC.
                return CommportGenericNativeDefine.VersionStatus.UNSYNC;
            }
        }

        /// <summary>
        /// Returns false at once when there is no handle; otherwise returns whatever the handle's
        /// Open gives for this address.
        /// </summary>
        public bool Open(string cmuIP)
        {
            AutoExamSampleCenterHandle currentHandle = null;
            // needLog is only set on the missing-handle path, so a false returned by the handle
            // itself, or an exception from it, is not logged here.
            bool needLog = false;

            try
            {
                currentHandle = this.handle;
                if (currentHandle == null)
                {
                    needLog = true;
                    return false;
                }

                return currentHandle.Open(cmuIP);
            }
            finally
            {
                // The finally block runs after the return value is fixed, so the log entry records
                // the address and the null handle without changing the result.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.Open:fail, cmuIP is {0}, currentHandle is {1}.",
                    cmuIP,
                    currentHandle);
            }
        }

        /// <summary>
        /// Same pattern as Open: false plus a log entry when no handle, else the handle's result
        /// for this acknowledgement.
        /// </summary>
        public bool ReplyCarrierOrders(AutoExamChannelNativeMethods.AckQueryCarrierOrders ack)
        {
            AutoExamSampleCenterHandle currentHandle = null;
            bool needLog = false;

            try
            {
                currentHandle = this.handle;
                if (currentHandle == null)
                {
                    needLog = true;
                    return false;
                }

                return currentHandle.ReplyCarrierOrders(ack);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.ReplyCarrierOrders:fail, ack is {0}, currentHandle is {1}.",
                    ack,
                    currentHandle);
            }
        }

        /// <summary>
        /// Forwards the dispatching-info acknowledgement with the same null-handle rule as
        /// ReplyCarrierOrders.
        /// </summary>
        public bool ReplyCarrierDispatchingInfo(AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo ack)
        {
            AutoExamSampleCenterHandle currentHandle = null;
            bool needLog = false;

            try
            {
                currentHandle = this.handle;
                if (currentHandle == null)
                {
                    needLog = true;
                    return false;
                }

                return currentHandle.ReplyCarrierDispatchingInfo(ack);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.ReplyCarrierDispatchingInfo:fail, ack is {0}, currentHandle is {1}.",
                    ack,
                    currentHandle);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change how resolve states are sent; the base version returns
        /// false when no handle exists.
        /// </summary>
        public virtual bool NotifyResolveState(AutoExamChannelNativeMethods.ResolveState state)
        {
            AutoExamSampleCenterHandle currentHandle = null;
            bool needLog = false;

            try
            {
                currentHandle = this.handle;
                if (currentHandle == null)
                {
                    needLog = true;
                    return false;
                }

                return currentHandle.NotifyResolveState(state);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.NotifyResolveState:fail, state is {0}, currentHandle is {1}.",
                    state,
                    currentHandle);
            }
        }

        /// <summary>
        /// A null result here is how a missing handle is reported; otherwise the handle's reply is
        /// returned as is.
        /// </summary>
        public virtual AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? UpdateTubeDispatchingInfo(AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd)
        {
            AutoExamSampleCenterHandle currentHandle = null;
            bool needLog = false;

            try
            {
                currentHandle = this.handle;
                if (currentHandle == null)
                {
                    needLog = true;
                    return null;
                }

                return currentHandle.UpdateTubeDispatchingInfo(cmd);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.UpdateTubeDispatchingInfo:fail, cmd is {0}, currentHandle is {1}.",
                    cmd,
                    currentHandle);
            }
        }

        public virtual bool NotifySyncSpecialCarrierOrders(AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order)
        {
            AutoExamSampleCenterHandle currentHandle = null;
            bool needLog = false;

            try
            {
                // 自动复查基础版，不需要同步质控数据至CMU
                if (reexamChannelType != ReexamChannelType.FullControl)
                {
                    // Returns true without touching the handle and without logging. The type check
                    // comes first, so a disposed channel of a non-FullControl type still reports
                    // success.
                    return true;
                }

                currentHandle = this.handle;
                if (currentHandle == null)
                {
                    needLog = true;
                    return false;
                }

                return currentHandle.NotifySyncSpecialCarrierOrders(order);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.NotifySyncSpecialCarrierOrders:fail, order is {0}, currentHandle is {1}.",
                    order,
                    currentHandle);
            }
        }

        /// <summary>
        /// Calls base first, then swaps the field to null before unsubscribing, so any call that
        /// runs concurrently sees no handle. Unsubscribing before disposing stops this object from
        /// receiving further handle events. A second call finds null and does nothing. The
        /// isDisposing flag is not checked.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            var oldHandle = this.handle;
            this.handle = null;
            if (oldHandle != null)
            {
                this.UnregisterEvents(oldHandle);
                oldHandle.Dispose();
                oldHandle = null;
            }
        }

        #region private

        /// <summary>
        /// Create handle dependending on the given instrument type
        /// </summary>
        /// <param name="type">instrument type</param>
        private static AutoExamSampleCenterHandle CreateHandle(InstrumentType type)
        {
            // Both results share the AutoExamSampleCenterHandle base type, so nothing else in the
            // class branches on the library version.
            bool usingNewAutoExamTransLibrary = InstrumentTypeHelper.UsingNewAutoExamTransLibrary(type);//是否使用新CommportTrans.dll库文件
            if (usingNewAutoExamTransLibrary)//V2
            {
                return new NewAutoExamSampleCenterHandle();
            }
            else//V1
            {
                return new FormerAutoExamSampleCenterHandle();
            }
        }

        /// <summary>
        /// register events
        /// </summary>
        /// <param name="h">handle</param>
        private void RegisterEvents(AutoExamSampleCenterHandle h)
        {
            // The handlers are passed as method groups, so the set subscribed here must match
            // UnregisterEvents one for one.
            bool needLog = false;

            try
            {
                // 注册事件之前清除之前的
                this.UnregisterEvents(h);
                if (h == null)
                {
                    needLog = true;
                    return;
                }

                // Six subscriptions, mirrored in UnregisterEvents; adding a handle event means
                // editing both lists.
                h.NetStateChanged += OnNetStateChanged;
                h.AutoAuthorize += OnAutoAuthorize;
                h.QueryCarrierOrders += OnQueryCarrierOrders;
                h.CarrierUnmount += OnCarrierUnmount;
                h.QueryCarrierDispatchingInfo += OnQueryCarrierDispatchingInfo;
                h.SynRackCache += OnSynRackCache;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.RegisterEvents:fail, h is {0}.",
                    h);
            }
        }

        /// <summary>
        /// unregister events
        /// </summary>
        /// <param name="h">handle</param>
        private void UnregisterEvents(AutoExamSampleCenterHandle h)
        {
            bool needLog = false;

            try
            {
                if (h == null)
                {
                    needLog = true;
                    return;
                }

                // If a removal here is missing, the handle keeps a reference to this channel after
                // Dispose and keeps calling its handler.
                h.NetStateChanged -= OnNetStateChanged;
                h.AutoAuthorize -= OnAutoAuthorize;
                h.QueryCarrierOrders -= OnQueryCarrierOrders;
                h.CarrierUnmount -= OnCarrierUnmount;
                h.QueryCarrierDispatchingInfo -= OnQueryCarrierDispatchingInfo;
                h.SynRackCache -= OnSynRackCache;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.UnregisterEvents:fail, h is {0}.",
                    h);
            }
        }

        /// <summary>
        /// 通信状态改变
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">e</param>
        private void OnNetStateChanged(object sender, NetStateEventArgs e)
        {
            // The event delegate is copied to a local, so the delegate that is raised is the same
            // one checked and logged, even if subscribers change at the same moment.
            EventHandler<NetStateEventArgs> handler = null;
            bool needLog = false;

            try
            {
                handler = this.NetStateChanged;
                // The handle's sender is replaced by this channel; the original sender appears
                // only in the log entry.
                DelegateHelper.RaiseEvent(handler, this, e);
                // Computed after raising, so the entry marks a state change that no subscriber
                // received. If raising throws, needLog stays false and nothing is logged.
                needLog = handler == null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.OnNetStateChanged:fail, sender is {0}, e is {1}, handler is {2}.",
                    sender,
                    e,
                    handler);
            }
        }

        /// <summary>
        /// RDLink授权请求
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">e</param>
        private void OnAutoAuthorize(object sender, AutoAuthorizeEventArgs e)
        {
            // Same relay as OnNetStateChanged, for authorization requests from the handle.
            EventHandler<AutoAuthorizeEventArgs> handler = null;
            bool needLog = false;

            try
            {
                handler = this.AutoAuthorize;
                DelegateHelper.RaiseEvent(handler, this, e);
                needLog = handler == null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.OnAutoAuthorize:fail, sender is {0}, e is {1}, handler is {2}.",
                    sender,
                    e,
                    handler);
            }
        }

        /// <summary>
        /// Relays the handle's carrier-order query. A subscriber is expected to answer through
        /// ReplyCarrierOrders; with none, the query is only logged.
        /// </summary>
        private void OnQueryCarrierOrders(object sender, QueryCarrierOrdersEventArgs e)
        {
            EventHandler<QueryCarrierOrdersEventArgs> handler = null;
            bool needLog = false;

            try
            {
                handler = this.QueryCarrierOrders;
                DelegateHelper.RaiseEvent(handler, this, e);
                needLog = handler == null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.OnQueryCarrierOrders:fail, sender is {0}, e is {1}, handler is {2}.",
                    sender,
                    e,
                    handler);
            }
        }

        /// <summary>
        /// Relays the dispatching-info query, which is answered through
        /// ReplyCarrierDispatchingInfo.
        /// </summary>
        private void OnQueryCarrierDispatchingInfo(object sender, QueryCarrierDispatchingInfoEventArgs e)
        {
            EventHandler<QueryCarrierDispatchingInfoEventArgs> handler = null;
            bool needLog = false;

            try
            {
                handler = this.QueryCarrierDispatchingInfo;
                DelegateHelper.RaiseEvent(handler, this, e);
                needLog = handler == null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.OnQueryCarrierDispatchingInfo:fail, sender is {0}, e is {1}, handler is {2}.",
                    sender,
                    e,
                    handler);
            }
        }

        /// <summary>
        /// Bridges the handle's CarrierUnmount to the public CarrierUnmounted event.
        /// </summary>
        private void OnCarrierUnmount(object sender, CarrierUnmountEventArgs e)
        {
            EventHandler<CarrierUnmountEventArgs> handler = null;
            bool needLog = false;

            try
            {
                handler = this.CarrierUnmounted;
                DelegateHelper.RaiseEvent(handler, this, e);
                needLog = handler == null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.OnCarrierUnmount:fail, sender is {0}, e is {1}, handler is {2}.",
                    sender,
                    e,
                    handler);
            }
        }

        /// <summary>
        /// Relays rack-cache sync requests the same way; a missing subscriber only produces a log
        /// entry.
        /// </summary>
        private void OnSynRackCache(object sender, SynRackCacheEventsArgs e)
        {
            EventHandler<SynRackCacheEventsArgs> handler = null;
            bool needLog = false;

            try
            {
                handler = this.SynRackCache;
                DelegateHelper.RaiseEvent(handler, this, e);
                needLog = handler == null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needLog,
                    @"CommportControlChannel.OnSynRackCache:fail, sender is {0}, e is {1}, handler is {2}.",
                    sender,
                    e,
                    handler);
            }
        }

        /// <summary>
        /// Set once in the constructor; it decides whether NotifySyncSpecialCarrierOrders reaches
        /// the handle.
        /// </summary>
        private ReexamChannelType reexamChannelType;
        /// <summary>
        /// Assigned in the constructor and set to null only by Dispose; every member reads it once
        /// into a local and treats null as unavailable.
        /// </summary>
        private AutoExamSampleCenterHandle handle;

        #endregion
    }
}

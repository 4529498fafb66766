/*
 * Declares an internal, disposable channel opened with an IP string. It exposes net and version
 * status from the Libcommport native definitions. Six events cover network state, authorization,
 * carrier order and dispatching queries, carrier unmounting and rack cache sync. The two Reply
 * methods take native ack structures whose names match the two query events.
 */
using System;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    internal interface IControlChannel : IDisposable
    {
        event EventHandler<NetStateEventArgs> NetStateChanged;

        event EventHandler<AutoAuthorizeEventArgs> AutoAuthorize;

        event EventHandler<QueryCarrierOrdersEventArgs> QueryCarrierOrders;

        event EventHandler<QueryCarrierDispatchingInfoEventArgs> QueryCarrierDispatchingInfo;

        event EventHandler<CarrierUnmountEventArgs> CarrierUnmounted;

        event EventHandler<SynRackCacheEventsArgs> SynRackCache;

        CommportGenericNativeDefine.NetState NetState { get; }

        CommportGenericNativeDefine.VersionStatus VersionStatus { get; }

        bool Open(string cmuIP);

        bool ReplyCarrierOrders(AutoExamChannelNativeMethods.AckQueryCarrierOrders ack);

        bool ReplyCarrierDispatchingInfo(AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo ack);

        bool NotifyResolveState(AutoExamChannelNativeMethods.ResolveState state);

        /// <summary>
        /// The nullable return means a caller must handle null as well as a returned ack.
        /// </summary>
        AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? UpdateTubeDispatchingInfo(AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd);

        bool NotifySyncSpecialCarrierOrders(AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order);
    }
}

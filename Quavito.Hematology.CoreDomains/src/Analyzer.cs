/*
 * Keeps an analyzer's in-memory rack and tube lists and routes instrument events to the tubes they
 * concern. The Prepare methods look up a rack or tube by identifier or position under lock(this),
 * and add a new one when none matches. The start-counting, finish-counting and unload handlers
 * first look for the tube at the event's position. Only when no tube is there do they fall back to
 * every tube related to the sample on the work day. Orders not yet analysed are set to Error as
 * counting starts, and cleanup drops tubes and racks dispatched outside the current work day.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Authorization;
using Newtonsoft.Json;

#endregion

namespace Quavito.Hematology.CoreDomains
{
    internal partial class Analyzer : EntityObjectRoot<String>, IAnalyzer
    {
        private const long LongTimeThreshold = 2000;
        private const int FirstTubeIndex = 1;
        private const int LaseTubeIndex = 10;

        private AnalyzerState state = AnalyzerState.Idle;

        private ControlDevice controlDevice;

        private IControlChannel controlDeviceHandle;
        private List<IVD> ivds;
        private String name;
        private Dictionary<String, IDataChannel> ivdsHandleDic;
        private bool isDisposed;
        private bool isAutoAuthorized;
        private int order;
        private List<ITubeOrder> tubeOrders;
        private List<RackOrder> rackOrders;

        #region events

        public event EventHandler StateChanged;
        public event EventHandler<AnalyzerRelateSampleToTubeEventArgs> SampleRelatingToTube;
        public event EventHandler<AnalyzerRelateSampleToTubeEventArgs> SampleRelatedToTube;
        public event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> BloodQcSingleSetArrived;
        public event EventHandler<TubeOrderChangedEventArgs> TubeOrderChanged;
        public event EventHandler<AnalyzerAutoOptEventArgs> AutoOptArrived;
        public event EventHandler<CRPResultEventArgs> CRPResultArrived;
        public event EventHandler<QueryParamResultEventArgs> QueryParamResultArrived;
        public event EventHandler<TubeOrderEventArgs> TubeOrderUnuse;
        public event EventHandler IvdsChanged;
        public event EventHandler<AnalyzerTubeEventArgs> TubeChanged;
        public event EventHandler<NetStateEventArgs> NetStateChanged;
        public event EventHandler ConnectionChanged;
        public event EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> ThirdPartyScanningQuery;

        #endregion

        #region public methods
        /// <summary>
        /// Accepts only a TubeOrder. A null order, or any other ITubeOrder implementation, makes
        /// the cast give null and throws ArgumentNullException. Returns true only when the order's
        /// state was actually switched to Error.
        /// </summary>
        public bool PutTubeOrderNoUse(ITubeOrder order)
        {
            var _order = order as TubeOrder;
            if (_order == null)
            {
                throw new ArgumentNullException("order");
            }
            return this.PutTubeOrderNoUseAndRaiseNotify(_order);
        }

        /// <summary>
        /// Returns false for null instead of throwing, so the dispatch paths can pass a tube's
        /// order without checking it first. The notification is raised only when the state really
        /// changed. An order that is already analysed, or that is owned by another analyzer, is
        /// never announced.
        /// </summary>
        internal bool PutTubeOrderNoUseAndRaiseNotify(TubeOrder order)
        {
            if (order == null)
            {
                return false;
            }

            bool isSuccess = this.PutTubeOrderNoUseInternal(order);
            if (isSuccess)
            {
                this.RaiseTubeOrderPutInUse(order);
            }
            return isSuccess;
        }

        /// <summary>
        /// Succeeds only for an order whose Owner is this very instance (reference comparison) and
        /// which is not yet analysed; its state then becomes Error. An order owned by another
        /// analyzer returns false with isSuccess false, so it is logged. An analysed order of this
        /// analyzer returns false with isSuccess true and is not logged. The finally block also
        /// logs when order.Owner throws, before the exception propagates.
        /// </summary>
        internal bool PutTubeOrderNoUseInternal(TubeOrder order)
        {
            bool isSuccess = false;
            IAnalyzer orderOwner = null;
            bool belongToSelf = false;
            bool originalAnalyzed = false;
            bool setNoUse = false;
            try
            {
                orderOwner = order.Owner;
                belongToSelf = Object.ReferenceEquals(orderOwner, this);
                if (!belongToSelf)
                {
                    return false;
                }
                // The IsAnalysed read and the state change are done together under SyncObj. Code
                // that takes the same lock sees them as one step.
                lock (this.SyncObj)
                {
                    originalAnalyzed = order.IsAnalysed;
                    if (!originalAnalyzed)
                    {
                        order.TubeOrderState = TubeOrderState.Error;
                        setNoUse = true;
                    }
                }
                isSuccess = true;
                return setNoUse;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || setNoUse, "Analyzer.PutTubeNoUse:finished, order is {0}, orderOwner is {1}, belongToSelf is {2}, originalAnalyzed is {3}, setNoUse is {4}, isSuccess is {5}.", new Object[] { order, orderOwner, belongToSelf, originalAnalyzed, setNoUse, isSuccess });
            }
        }

        /// <summary>
        /// Copies the handler to a local before the null check, so an unsubscribe on another thread
        /// cannot null it between the check and the call. With no subscriber it returns early and
        /// isSuccess stays false, so that case is logged like a failure. A handler that throws is
        /// logged the same way before the exception propagates.
        /// </summary>
        internal void RaiseTubeOrderPutInUse(TubeOrder order)
        {
            bool isSuccess = false;
            try
            {
                var handle = this.tubeOrderPutInUse;
                if (handle == null)
                {
                    return;
                }
                handle(this, new TubeOrderEventArgs(order));
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Analyzer.RaiseTubeOrder:fail, order is {0}, isSuccess is {1}.", new Object[] { order, isSuccess });
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Returns the live list itself, not a copy. The lock covers only reading the reference, so
        /// a caller iterating the result is outside it.
        /// </summary>
        internal List<Rack> RacksInternal
        {
            get
            {
                lock (this)
                {
                    return this.racks;
                }
            }
        }

        /// <summary>
        /// Same as RacksInternal: the shared tube list is handed out, and the lock ends once the
        /// reference is returned.
        /// </summary>
        internal List<Tube> TubesInternal
        {
            get
            {
                lock (this)
                {
                    return this.tubes;
                }
            }
        }

        #endregion

        #region IIvdManager Members
        /// <summary>
        /// Returns null for a null or empty serial number without searching. Otherwise it returns
        /// the first IVD whose SerialNo is ordinally equal, or null.
        /// </summary>
        public IIVD FindIVDBySerialNo(String serialNo)
        {
            lock (this)
            {
                return String.IsNullOrEmpty(serialNo)
                    ? null
                    : this.ivds.FirstOrDefault(ivd => ivd.SerialNo == serialNo);
            }
        }

        #endregion

        /// <summary>
        /// Removes from the tube list every tube whose DispatchTime is not active on the current
        /// work day. Those still in Load state are first resolved and passed to
        /// BeginNotifyTubesResolved. Every stale tube also lands in exactly one of two lists:
        /// invalidated ones or the rest. The size of the second list is logged as
        /// unexpectedTubeCount.
        /// </summary>
        internal void CleanInvalidateTubes()
        {
            WorkDay workDay = null;
            int unexpectedTubeCount = 0;
            int removeFailCount = 0;
            int removeUnexpectedFailCount = 0;
            try
            {
                workDay = WorkDayHelper.ComputeWorkDay();

                // Stale tubes are collected first and removed afterwards, because removing from a
                // List<T> inside a foreach over it throws InvalidOperationException.
                var unexpectedTubes = new List<Tube>();
                var invalidTubes = new List<Tube>();
                var formerLoadedTubes = new List<Tube>();
                lock (this)
                {
                    foreach (var tube in this.tubes)
                    {
                        if (WorkDayHelper.IsActivedOnCurrentWorkDay(workDay, tube.DispatchTime))
                        {
                            continue;
                        }

                        if (tube.State == TubeState.Load)
                        {
                            formerLoadedTubes.Add(tube);
                        }
                        if (tube.IsInvalidate)
                        {
                            invalidTubes.Add(tube);
                        }
                        else
                        {
                            unexpectedTubes.Add(tube);
                        }
                    }

                    // oriTubeState only receives each tube's earlier state through the out
                    // parameter. It is overwritten on each call and never read here.
                    var oriTubeState = ResolvedState.Resolved;
                    formerLoadedTubes.ForEach(t => t.Resolve(out oriTubeState, ResolvedState.Resolved));
                    // Called while the lock is still held and before the loaded tubes leave the
                    // list.
                    this.BeginNotifyTubesResolved(formerLoadedTubes);

                    unexpectedTubeCount = unexpectedTubes.Count;
                    // A failed Remove means the tube was already gone from the list. Such cases
                    // are only counted for the log.
                    invalidTubes.ForEach(t => { if (!this.tubes.Remove(t)) { ++removeFailCount; } });
                    unexpectedTubes.ForEach(t => { if (!this.tubes.Remove(t)) { ++removeUnexpectedFailCount; } });
                    // A loaded tube is also in one of the two lists above, so this Remove normally
                    // finds nothing. Its result is ignored, unlike the counted removals.
                    formerLoadedTubes.ForEach(t =>
                    {
                        this.tubes.Remove(t);
                    });
                }

            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.CleanInvalidateTubes:finished, today is {0}, unexpectedTubeCount is {1}, removeFailCount is {2}, removeUnexpectedFailCount is {3}.", new Object[] { workDay, unexpectedTubeCount, removeFailCount, removeUnexpectedFailCount });
            }
        }

        /// <summary>
        /// Drops every rack whose RackDispatchTime is not active on the current work day, and skips
        /// this step when the rack list is null. It then calls CleanUp on the device if one is
        /// passed. Both steps run under lock(this), so the device cleanup happens while the
        /// analyzer lock is held.
        /// </summary>
        internal void CleanInvalidateRacks(ControlDevice device)
        {
            lock (this)
            {
                if (this.racks != null)
                {
                    var workDay = WorkDayHelper.ComputeWorkDay();
                    // Collected separately for the same reason as in CleanInvalidateTubes: the
                    // list cannot be changed while it is being enumerated.
                    var racks = new List<Rack>();
                    foreach (var rack in this.racks)
                    {
                        if (WorkDayHelper.IsActivedOnCurrentWorkDay(workDay, rack.RackDispatchTime))
                        {
                            continue;
                        }
                        racks.Add(rack);
                    }

                    racks.ForEach(r => this.racks.Remove(r));
                }

                if (device != null)
                {
                    device.CleanUp();
                }
            }
        }

        /// <summary>
        /// Returns the existing rack with the same RackIdentifier, or creates one with a new GUID,
        /// the current time, the identifier and rackId, and adds it to the list. Matching uses the
        /// identifier only, so an existing rack is returned even when its id differs from rackId.
        /// The log shows which branch was taken by which of identifiedRack and newRack is non-null.
        /// </summary>
        internal Rack PrepareRack(string identifier, int rackId)
        {
            Rack identifiedRack = null;
            Rack newRack = null;
            try
            {
                lock (this)
                {
                    identifiedRack = this.racks.FirstOrDefault(t => t.RackIdentifier == identifier);
                    if (identifiedRack != null)
                    {
                        return identifiedRack;
                    }
                    newRack = new Rack(GuidCreator.NewGuid().ToString(), DateTimeHelper.Now, identifier, rackId, this);
                    this.racks.Add(newRack);
                    return newRack;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.PrepareRack, identifier is {0}, rackId is {1}, identifiedRack is {2}, newRack is {3}", identifier, rackId, identifiedRack, newRack);
            }
        }

        /// <summary>
        /// Sets newCreateTube true only when a tube was added to the analyzer's list. A query
        /// without a TubeID or a RackIdentifier gets a new Tube that is never stored, so
        /// FindTubeInternal cannot find it later, and newCreateTube stays false. A stored tube at
        /// the same position is rescanned with the query and reused.
        /// </summary>
        internal Tube PrepareTube(AnalyzerQuery query, out bool newCreateTube)
        {
            Tube identifiedTube = null;
            Tube newTube = null;
            newCreateTube = false;
            try
            {
                {
                    var position = query.TubePosition;

                    if (!position.TubeID.HasValue)
                    {
                        // WaitSendSampleInfoReq没有位置信息
                        return new Tube(this, query);
                    }

                    if (String.IsNullOrEmpty(position.RackIdentifier))
                    {
                        return new Tube(this, query);
                    }
                    lock (this)
                    {
                        // IsIdentified decides whether a tube matches the position; only the first
                        // match is used.
                        identifiedTube = this.tubes.FirstOrDefault(t => t.IsIdentified(position));
                        if (identifiedTube != null)
                        {
                            identifiedTube.Scan(query);
                            return identifiedTube;
                        }

                        newTube = new Tube(this, query);
                        this.tubes.Add(newTube);
                        newCreateTube = true;
                        return newTube;
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.PrepareTube:Finished, query is {0}, identifiedTube is {1}, newTube is {2}.", new Object[] { query, identifiedTube, newTube });
            }
        }

        /// <summary>
        /// Unlike PrepareTube, this returns null in every case except creating a new stored tube. A
        /// missing position, a missing rack identifier, or a tube already at that position all give
        /// null, and DispatchIvdDirectOrderTubeWhenStartCounting then dispatches nothing.
        /// </summary>
        internal Tube PrepareIvdDirectOrderTube(AnalyzerQuery query)
        {
            {
                var position = query.TubePosition;

                if (!position.TubeID.HasValue)
                {
                    return null;
                }

                if (String.IsNullOrEmpty(position.RackIdentifier))
                {
                    return null;
                }
                lock (this)
                {
                    ITube identifiedTube = this.tubes.FirstOrDefault(t => t.IsIdentified(position));
                    if (identifiedTube != null)
                    {
                       return null;
                    }
                    var newTube = new Tube(this, query);
                    this.tubes.Add(newTube);
                    return newTube;
                }
            }
        }

        /// <summary>
        /// The ToList snapshot is built under the lock, so callers can iterate it while the tube
        /// list changes. The Tube objects inside are still the shared ones.
        /// </summary>
        internal List<Tube> FindTube(WorkDay workDay, string sampleId, ItemType itemType)
        {
            lock (this)
            {
                return this.tubes.Where(t => t.IsSampleRelatedToTube(workDay, sampleId, itemType)).ToList();
            }
        }

        internal Tube FindTubeInternal(TubePosition position)
        {
            lock (this)
            {
                return this.tubes.FirstOrDefault(t => t.IsIdentified(position));
            }
        }

        /// <summary>
        /// Builds a blood query from the start-counting event and completes it with
        /// FitAnalyzerQuery. A stored tube is created only when none is at the event position, and
        /// RaiseIvdDirectOrder runs only for such a new tube. The log entry is written on success,
        /// not on the early return.
        /// </summary>
        internal void DispatchIvdDirectOrderTubeWhenStartCounting(DataTransNativeMethods.EvtCommonStartcounting evt)
        {
            Tube directOrderTube = null;
            bool isSuccess = false;
            try
            {
                var position = evt.Position.ToPosition();
                var query = new AnalyzerQuery(evt.SampleId, null, ItemType.Blood, evt.Serialno, String.Empty) { TubePosition = position };
                FitAnalyzerQuery(query);

                directOrderTube = this.PrepareIvdDirectOrderTube(query);
                isSuccess = directOrderTube != null;
                if (!isSuccess)
                {
                    return;
                }

                this.RaiseIvdDirectOrder(query.InstrumentName, evt, directOrderTube);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(isSuccess, "Analyzer.DispatchIvdDirectOrderTubeWhenStartCounting:finished, evt is {0}, directOrderTube is {1}.", new Object[] { evt, directOrderTube });
            }
        }

        /// <summary>
        /// Prefers the tube at the event position: only that tube is started, its order put out of
        /// use and its events raised, and then the method returns. Only when no tube is at that
        /// position are all tubes related to the sample id as blood on the current work day
        /// started. Example: no tube at the position and two related tubes, one of which fails
        /// StartCounting, gives startCountingFailCount 1 and a log entry.
        /// </summary>
        internal void DispatchTubeWhenStartCounting(DataTransNativeMethods.EvtCommonStartcounting evt)
        {
            WorkDay workDay = null;
            Tube tubeAtPosition = null;
            List<Tube> tubesRelatedToSample = new List<Tube>();
            int startCountingFailCount = 0;
            bool unexpected = false;
            try
            {
                workDay = WorkDayHelper.ComputeWorkDay();
                string sampleId = evt.SampleId;
                string instrumentSerialNo = evt.Serialno;
                string mode = evt.AnalyzeMode.ToAnalyzeMode();

                tubeAtPosition = this.FindTubeInternal(evt.Position.ToPosition());
                if (tubeAtPosition != null)
                {
                    bool startCountingSuccess = tubeAtPosition.StartCounting(sampleId, instrumentSerialNo, mode);
                    startCountingFailCount += startCountingSuccess ? 0 : 1;
                    PutTubeOrderNoUseAndRaiseNotify(tubeAtPosition.TubeOrderInternal);
                    RaiseDispatchTubeEvents(tubeAtPosition, AnalyzerDispatchTubeAction.StartCounting);
                    return;
                }

                tubesRelatedToSample = this.FindTube(workDay, sampleId, ItemType.Blood);
                tubesRelatedToSample.ForEach(
                     tube =>
                     {
                         bool startCountingSucess = tube.StartCounting(sampleId, instrumentSerialNo, mode);
                         startCountingFailCount += startCountingSucess ? 0 : 1;
                         PutTubeOrderNoUseAndRaiseNotify(tube.TubeOrderInternal);
                     });
                // Events are raised in a second pass, after every related tube has been started
                // and its order handled.
                tubesRelatedToSample.ForEach(t => RaiseDispatchTubeEvents(t, AnalyzerDispatchTubeAction.StartCounting));
            }
            finally
            {
                // A missing tube at the position counts as unexpected even when related tubes were
                // found and all started.
                unexpected = (tubeAtPosition == null) || (startCountingFailCount > 0);
                GenericLogger<TraceLogger>.RecordInfoIf(
                    unexpected,
                    "analyzer.DispatchTubeWhenStartCounting:unexpected, evt is {0}, today is {1}, tubeAtPosition is {2}, tubesRelated is {3}, startCountingFailCount is {4}.",
                    new Object[] { evt, workDay, tubeAtPosition, String.Join("+", tubesRelatedToSample), startCountingFailCount });
            }
        }

        /// <summary>
        /// Follows the start-counting path, but takes the work day from analyzeTime instead of the
        /// current time, passes itemType through, and leaves tube orders alone. tubeItemSource
        /// comes only from the tube at the position. In the sample fallback, each tube's item
        /// source is discarded and tubeItemSource stays Default, with tubeAtPosition left null.
        /// </summary>
        internal void DispatchTubeWhenFinishCounting(DateTime analyzeTime, string sampleId, ItemType itemType, string instrumentSerialNo, TubePosition position, string mode, TubeBlockActionPolicy addTubeBlockPolicy, out ItemSource tubeItemSource, out Tube tubeAtPosition)
        {
            WorkDay workDay = null;
            tubeAtPosition = null;
            List<Tube> tubesRelatedToSample = new List<Tube>();
            int finishFailCount = 0;
            bool unexpected = false;
            tubeItemSource = ItemSource.Default;
            try
            {
                workDay = WorkDayHelper.ComputeWorkDay(analyzeTime);

                tubeAtPosition = this.FindTubeInternal(position);
                if (tubeAtPosition != null)
                {
                    bool finishSuccess = tubeAtPosition.FinishCount(sampleId, instrumentSerialNo, mode, addTubeBlockPolicy , out tubeItemSource);
                    finishFailCount += finishSuccess ? 0 : 1;
                    RaiseDispatchTubeEvents(tubeAtPosition, AnalyzerDispatchTubeAction.FinishCounting);
                    return;
                }

                tubesRelatedToSample = this.FindTube(workDay, sampleId, itemType);
                tubesRelatedToSample.ForEach(
                     tube =>
                     {
                         ItemSource itemSource;
                         bool finishSuccess = tube.FinishCount(sampleId, instrumentSerialNo, mode, addTubeBlockPolicy, out itemSource);
                         finishFailCount += finishSuccess ? 0 : 1;
                     });
                tubesRelatedToSample.ForEach(t => RaiseDispatchTubeEvents(t, AnalyzerDispatchTubeAction.FinishCounting));
            }
            finally
            {
                unexpected = (tubeAtPosition == null) || (finishFailCount > 0);
                GenericLogger<TraceLogger>.RecordInfoIf(
                    unexpected,
                    "Analyzer.DispatchTubeWhenFinishCounting:unexpected, analyzeTime is {0}, sampleId is {1}, itemType is {2}, position is {3}, mode is {4}, workDay is {5}, tubeAtPosition is {6}, tubesRelatedToSample is {7}, finishFailCount is {8}, unexpected is {9}.",
                    new Object[] { analyzeTime, sampleId, itemType, position, mode, workDay, tubeAtPosition, tubesRelatedToSample, finishFailCount, unexpected });
            }
        }

        /// <summary>
        /// Returns false for a null tube or a failed Unload. RaiseDispatchTubeEvents is called in
        /// every case, including with a null tube.
        /// </summary>
        internal bool DispatchTubeWhenUnload(Tube tube)
        {
            bool unloadSucess = tube != null && tube.Unload();
            RaiseDispatchTubeEvents(tube, AnalyzerDispatchTubeAction.Unload);
            return unloadSucess;
        }

        /// <summary>
        /// Handles a carrier unmount by unloading the tube at each of the first TubeCount entries
        /// of TubeInfo. A position with no tube counts as both a find failure and an unload
        /// failure, because the single-tube overload returns false for null. dispatchFail starts
        /// true, so an exception in the loop is logged with the failures gathered so far.
        /// </summary>
        internal void DispatchTubeWhenUnload(AutoExamChannelNativeMethods.EvtCarrierUnmount evt)
        {
            var dispatchFailTubes = new List<AutoExamChannelNativeMethods.CommonTubeOpInfo>();
            int findTubeFailCount = 0;
            int unloadFailCount = 0;
            bool dispatchFail = true;
            try
            {
                var tubeInfos = evt.TubeInfo;
                for (int index = 0; index < evt.TubeCount; ++index)
                {
                    var tubeOpInfo = tubeInfos[index];
                    var tubeAtPosition = this.FindTubeInternal(tubeOpInfo.TubeInfo.Pos.ToPosition());
                    var dispatchSuccess = this.DispatchTubeWhenUnload(tubeAtPosition);
                    findTubeFailCount += (tubeAtPosition == null) ? 1 : 0;
                    unloadFailCount += (dispatchSuccess) ? 0 : 1;
                    if (!dispatchSuccess)
                    {
                        dispatchFailTubes.Add(tubeOpInfo);
                    }
                }
                // Reached only when the loop ends normally; the log then appears only if at least
                // one entry failed.
                dispatchFail = dispatchFailTubes.Count > 0;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    dispatchFail,
                    "Analyzer.DispatchTubeWhenUnload:fail, dispatchFailTubes is {0}, findTubeFailCount is {1}, unloadFailCount is {2}.",
                    new Object[] { String.Join("+", dispatchFailTubes), findTubeFailCount, unloadFailCount });
            }
        }
    }
}

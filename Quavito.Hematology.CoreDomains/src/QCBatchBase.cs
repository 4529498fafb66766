/*
 * Holds one quality-control batch: its instrument, user, material and count settings, an input
 * person, a use state and a list of channels, each of which owns its own points, limits and preset
 * values. Nearly every member guards the shared state with lock(this), the same monitor that
 * SyncObj hands out, so outside code can hold it across several calls. Changes to settings,
 * limits, control channels and use state follow an edit session: BeginEdit sets a flag, the Edit
 * methods plus Use and Unuse succeed only while it is set, and EndEdit records who made the change
 * and clears it. Settings objects are cloned both when stored and when read, so callers never
 * share them with the batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Derived batch kinds override MaxPointCount, TestCountInPoint and PointCompleteNotify; the
    /// rest, including revision updates through the base's UpdateRevision, is shared.
    /// </summary>
    internal class QCBatchBase : RevisableEntityObjectRoot<string>, IQCBatchBase 
    {
        /// <summary>
        /// Every member in this class reads or replaces this list only while holding lock(this).
        /// </summary>
        protected List<QCChannel> channels = new List<QCChannel>();
        /// <summary>
        /// Set by BeginEdit and cleared by EndEdit; it is not tied to any caller, so whoever calls
        /// EndEdit closes the session no matter who opened it.
        /// </summary>
        protected bool isEditing;

        private int batchNo;
        /// <summary>
        /// The settings fields start as fresh default objects, so the getters below can clone them
        /// before any setter or Edit method has run.
        /// </summary>
        private QCInstrumentInfo instrumentInfo = new QCInstrumentInfo();
        private string inputPerson = string.Empty;
        private QCBatchState state;
        private QCUserIdentifier userIdentifier = new QCUserIdentifier();
        private QCMaterialInfo materialInfo = new QCMaterialInfo();
        private QCCountInfo countInfo = new QCCountInfo();

        /// <summary>
        /// Identifier and revision go straight to the base constructor.
        /// </summary>
        public QCBatchBase(string srcIdentifier,string srcRevision):base(srcIdentifier,srcRevision)
        {
        }

        /// <summary>
        /// Default of one; derived batches override it.
        /// </summary>
        internal virtual int TestCountInPoint
        {
            get { return 1; }
        }

        /// <summary>
        /// Cap on points per channel that AddTest enforces. With the default of 1, if an add leaves
        /// a channel with 2 points, 2 &gt; 1 and one point is removed, leaving 1.
        /// </summary>
        internal virtual int MaxPointCount
        {
            get { return 1; }
        }

        #region IQCBatchBase 成员

        /// <summary>
        /// Returns the batch itself, the object every lock(this) here uses, so locking SyncObj from
        /// outside blocks all these members until it is released.
        /// </summary>
        public object SyncObj
        {
            get { return this; }
        }

        public int BatchNo
        {
            get { return this.batchNo; }
            set { this.batchNo = value; }
        }

        /// <summary>
        /// The getter returns a clone and the setter stores a clone, so later changes to either
        /// object never reach the batch. This setter, like the others below, ignores the edit flag
        /// and does not call UpdateRevision; EditQCInstrumentInfo does both. A null value fails at
        /// value.Clone() with a NullReferenceException.
        /// </summary>
        public QCInstrumentInfo InstrumentInfo
        {
            get
            {
                lock (this)
                {
                    return (QCInstrumentInfo)this.instrumentInfo.Clone();
                }
            }
            set
            {
                lock (this)
                {
                    this.instrumentInfo = (QCInstrumentInfo)value.Clone();
                }
            }
        }

        public QCBatchState State
        {
            get
            {
                lock (this)
                {
                    return this.state;
                }
            }
            set
            {
                lock (this)
                {
                    this.state = value;
                }
            }
        }

        /// <summary>
        /// Same clone-in, clone-out rule as InstrumentInfo; EditUserIdentifier is the edit-checked,
        /// revision-updating route.
        /// </summary>
        public QCUserIdentifier UserIdentifier
        {
            get
            {
                lock (this)
                {
                    return (QCUserIdentifier)this.userIdentifier.Clone();
                }
            }
            set
            {
                lock (this)
                {
                    this.userIdentifier = (QCUserIdentifier)value.Clone();
                }
            }
        }

        /// <summary>
        /// Same clone-in, clone-out rule; EditMaterialInfo is the edit-checked route.
        /// </summary>
        public QCMaterialInfo MaterialInfo
        {
            get
            {
                lock (this)
                {
                    return (QCMaterialInfo)this.materialInfo.Clone();
                }
            }
            set
            {
                lock (this)
                {
                    this.materialInfo = (QCMaterialInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// Same clone-in, clone-out rule; EditCountInfo is the edit-checked route.
        /// </summary>
        public QCCountInfo CountInfo
        {
            get
            {
                lock (this)
                {
                    return (QCCountInfo)this.countInfo.Clone();
                }
            }
            set
            {
                lock (this)
                {
                    this.countInfo = (QCCountInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// The string is stored as given; EndEdit is what sets it at the end of an edit session.
        /// </summary>
        public string InputPerson
        {
            get
            {
                lock (this)
                {
                    return this.inputPerson;
                }
            }
            set
            {
                lock (this)
                {
                    this.inputPerson = value;
                }
            }
        }

        /// <summary>
        /// Both directions build a new list, so adding or removing items on the returned list
        /// leaves the batch unchanged, though the channel objects themselves are shared. The setter
        /// throws InvalidCastException if an item is not a QCChannel, and it does not set Owner, so
        /// the Owner checks in EditRefLimits, EditMonthlyLimits, SetPredefineValue and RemovePoints
        /// pass only for channels whose Owner already is this batch.
        /// </summary>
        public List<IQCChannel> Channels
        {
            get
            {
                lock (this)
                {
                    return this.channels.Cast<IQCChannel>().ToList();
                }
            }
            set
            {
                lock (this)
                {
                    this.channels = value.Cast<QCChannel>().ToList();
                }
            }
        }

        /// <summary>
        /// Largest point count across the channels; for example, channels with 2, 5 and 0 points
        /// give 5. With no channels, Max throws InvalidOperationException.
        /// </summary>
        public int CurrentPoints
        {
            get
            {
                lock (this)
                {
                    return this.channels.Max(c => c.SelectPoints().Count);
                }
            }
        }

        public List<IQCChannel> AnalyzingChannels
        {
            get
            {
                lock (this)
                {
                    // The mode comes from the stored count info, so replacing it through
                    // EditCountInfo changes which channels this returns.
                    string analyzeMode = this.countInfo.AnalyzeMode;
                    // If the mode has no map entry, the filter array holds one element with the
                    // default value of CountChannelType, so only channels of that type are
                    // returned; otherwise the mapped types are used.
                    CountChannelType[] countChannels = !AnalyzeModeWords.AnalyseModeCountChannelMap
                        .ContainsKey(analyzeMode) ? new CountChannelType[1] : AnalyzeModeWords
                        .AnalyseModeCountChannelMap[analyzeMode];
                    return this.channels.Cast<IQCChannel>().Where(p => countChannels.Contains(p.Type)).ToList();
                }
            }
        }

        /// <summary>
        /// Empty hook for derived batches; nothing in this class calls it.
        /// </summary>
        public virtual void PointCompleteNotify()
        {
        }

        /// <summary>
        /// Opens an edit session. It returns false and logs if a session is already open. The flag
        /// is checked and set under the lock, so two concurrent callers cannot both get true.
        /// </summary>
        public bool BeginEdit()
        {
            bool isCurrentlyEditing = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (isCurrentlyEditing)
                    {
                        return false;
                    }

                    this.isEditing = true;
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // The finally runs on every exit, including exceptions, so the log is written
                // whenever the early return was taken or the lock body did not finish.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.BeginEdit:fail, this is {0}, isCurrentlyEditing is {1}, isSuccess is {2}.", this, isCurrentlyEditing, isSuccess);
                }
            }
        }

        /// <summary>
        /// Closes the session. A null or empty name throws before any state is read. If no session
        /// is open it returns false and leaves InputPerson unchanged; otherwise it stores the name,
        /// clears the flag and advances the revision.
        /// </summary>
        public bool EndEdit(string newInputPerson)
        {
            if (string.IsNullOrEmpty(newInputPerson))
            {
                throw new ArgumentNullException("newInputPerson");
            }

            bool isCurrentlyEditing = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (false == isCurrentlyEditing)
                    {
                        return false;
                    }

                    this.inputPerson = newInputPerson;

                    this.isEditing = false;

                    // Called last and inside the lock, as in every edit method here, so the
                    // revision changes together with the data it covers.
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.EndEdit:fail, this is {0}, newInputPerson is {1}, isCurrentlyEditing is {2}, isSuccess is {3}.", this, newInputPerson, isCurrentlyEditing, isSuccess);
                }
            }
        }

        /// <summary>
        /// Use and Unuse both go through SetUseState, so both need an open edit session.
        /// </summary>
        public bool Use()
        {
            return this.SetUseState(true);
        }

        public bool Unuse()
        {
            return this.SetUseState(false);
        }

        /// <summary>
        /// Edit pattern shared by the methods below: a null argument throws, a closed session
        /// returns false, and otherwise a clone is stored and the revision advances. On any failure
        /// the finally block logs the flag values.
        /// </summary>
        public bool EditUserIdentifier(QCUserIdentifier newUserIdentifier)
        {
            if (newUserIdentifier == null)
            {
                throw new ArgumentNullException("newUserIdentifier");
            }

            bool isCurrentlyEditing = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (false == isCurrentlyEditing)
                    {
                        return false;
                    }

                    this.userIdentifier = (QCUserIdentifier)newUserIdentifier.Clone();
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.EditUserIdentifier:fail, this is {0}, newUserIdentifier is {1}, isCurrentlyEditing is {2}, isSuccess is {3}.", this, newUserIdentifier, isCurrentlyEditing, isSuccess);
                }
            }
        }

        public bool EditMaterialInfo(QCMaterialInfo newMaterialInfo)
        {
            if (newMaterialInfo == null)
            {
                throw new ArgumentNullException("newMaterialInfo");
            }

            bool isCurrentlyEditing = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (false == isCurrentlyEditing)
                    {
                        return false;
                    }

                    this.materialInfo = (QCMaterialInfo)newMaterialInfo.Clone();
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.EditMaterialInfo:fail, this is {0}, newMaterialInfo is {1}, isCurrentlyEditing is {2}, isSuccess is {3}.", this, newMaterialInfo, isCurrentlyEditing, isSuccess);
                }
            }
        }

        /// <summary>
        /// Replacing count info also changes what AnalyzingChannels returns, since that property
        /// reads AnalyzeMode from this object.
        /// </summary>
        public bool EditCountInfo(QCCountInfo newCountInfo)
        {
            if (newCountInfo == null)
            {
                throw new ArgumentNullException("newCountInfo");
            }

            bool isCurrentlyEditing = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (false == isCurrentlyEditing)
                    {
                        return false;
                    }

                    this.countInfo = (QCCountInfo)newCountInfo.Clone();
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.EditControlInfo:fail, this is {0}, newCountInfo is {1}, isCurrentlyEditing is {2}, isSuccess is {3}.", this, newCountInfo, isCurrentlyEditing, isSuccess);
                }
            }
        }

        /// <summary>
        /// The stored channel type is what EditControlChannels compares its qcChannelType argument
        /// against when it decides whether to clear pre values.
        /// </summary>
        public bool EditQCInstrumentInfo(QCInstrumentInfo newQCInstrumentInfo)
        {
            if (newQCInstrumentInfo == null)
            {
                throw new ArgumentNullException("newQCInstrumentInfo");
            }

            bool isCurrentlyEditing = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (false == isCurrentlyEditing)
                    {
                        return false;
                    }

                    this.instrumentInfo = (QCInstrumentInfo)newQCInstrumentInfo.Clone();
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.EditQCInstrumentInfo:fail, this is {0}, newCountInfo is {1}, isCurrentlyEditing is {2}, isSuccess is {3}.", this, newQCInstrumentInfo, isCurrentlyEditing, isSuccess);
                }
            }
        }

        /// <summary>
        /// Replaces a channel's reference limits with clones. A null channel or one that is not a
        /// QCChannel throws ArgumentNullException. The owner check runs before the lock and before
        /// the edit check, so a channel belonging to another batch returns false even when no
        /// session is open.
        /// </summary>
        public bool EditRefLimits(IQCChannel channel,IList<QCParamRefLimit> newRefLimits)
        {
            var channelInternal = channel as QCChannel;
            if (channelInternal == null)
            {
                throw new ArgumentNullException("channel");
            }

            if (newRefLimits == null)
            {
                throw new ArgumentNullException("newRefLimits");
            }

            var isChannelInBatch = false;
            var isCurrentlyEditing = false;
            var isSuccess = false;

            try
            {
                isChannelInBatch = ReferenceEquals(channel.Owner, this);
                if (false == isChannelInBatch)
                {
                    return false;
                }

                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (false == isCurrentlyEditing)
                    {
                        return false;
                    }

                    // Each limit is cloned into a new list, so later changes to the caller's list
                    // or its items do not reach the channel.
                    channelInternal.RefLimits = newRefLimits.Select(rl=>(QCParamRefLimit)rl.Clone()).ToList();
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.EditRefLimits:fail, this is {0}, newRefLimits is {1}, isChannelInBatch is {2}, isCurrentlyEditing is {3}, isSuccess is {4}.", this, newRefLimits, isChannelInBatch, isCurrentlyEditing, isSuccess);
                }
            }
        }
        /// <summary>
        /// Same flow as EditRefLimits, for the monthly limits.
        /// </summary>
        public bool EditMonthlyLimits(IQCChannel channel, IList<QCParamVariableRange> newLimits)
        {
            var channelInternal = channel as QCChannel;
            if (channelInternal == null)
            {
                throw new ArgumentNullException("channel");
            }

            if (newLimits == null)
            {
                throw new ArgumentNullException("newLimits");
            }

            var isChannelInBatch = false;
            // This local shadows the field; the field is read below through this.isEditing.
            var isEditing = false;
            var result = false;

            try
            {
                isChannelInBatch = ReferenceEquals(channel.Owner, this);
                if (!isChannelInBatch)
                {
                    return false;
                }

                lock (this)
                {
                    isEditing = this.isEditing;
                    if (!isEditing)
                    {
                        return false;
                    }

                    channelInternal.MonthlyLimits = newLimits.Select(rl => (QCParamVariableRange)rl.Clone()).ToList();

                    this.UpdateRevision();
                    result = true;

                    return true;
                }
            }
            finally
            {
                // RecordInfoIf logs only when result is false, matching the if-guarded logging in
                // the other methods.
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "QCBatchBase.EditMonthlyLimits:fail, this is {0}, newLimits is {1}, isChannelInBatch is {2}, isCurrentlyEditing is {3}, isSuccess is {4}.", this, newLimits, isChannelInBatch, isEditing, result);
            }
        }

        /// <summary>
        /// Makes the given channel types the controlled ones for an analyse mode and creates any
        /// channels that are missing. Duplicates are removed first, and a list that is empty after
        /// that throws ArgumentException.
        /// </summary>
        public bool EditControlChannels(IList<CountChannelType> controlChannels,
            InstrumentQCChannelType qcChannelType,
            string analyseMode)
        {
            if (controlChannels == null)
            {
                throw new ArgumentNullException("controlChannels");
            }

            controlChannels = controlChannels.Distinct().ToList();
            if (controlChannels.Count <= 0)
            {
                throw new ArgumentException("Must contains channel.");
            }

            bool isCurrentlyEditing = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (!isCurrentlyEditing)
                    {
                        return false;
                    }

                    // Each type without a channel gets a new one in Control state; this method
                    // never removes existing channels.
                    foreach (CountChannelType ct in controlChannels)
                    {
                        bool isMatched = channels.Any(c => c.Type == ct);
                        if (!isMatched)
                        {
                            this.channels.Add(CreateChannel(this, ct));
                        }
                    }

                    // An unknown mode gives an empty array, so no channel state changes below,
                    // although missing channels were still added above.
                    var analysisChannels = AnalyzeModeWords.AnalyseModeCountChannelMap.ContainsKey(analyseMode) 
                        ?AnalyzeModeWords.AnalyseModeCountChannelMap[analyseMode] 
                        : new CountChannelType[0];

                    // Only channels in the mode's analysis set are touched: those in the list
                    // become Control and the rest become NoControl, while channels outside the set
                    // keep their state. Example: channels A and B exist, controlChannels is {B, C}
                    // and the mode maps to {A, B, C}; C is created, A becomes NoControl, and B and
                    // C are Control.
                    foreach (QCChannel c in this.channels.Where(c => analysisChannels.Contains(c.Type)))
                    {
                        c.State = controlChannels.Contains(c.Type)
                            ? QCChannelState.Control
                            : QCChannelState.NoControl;
                    }

                    // The comparison uses the stored instrument info, which this method does not
                    // update. For a type change to clear the pre values, this must run before
                    // EditQCInstrumentInfo stores the new type.
                    if (this.instrumentInfo.InstrumentQCChannelType != qcChannelType)
                    {
                        foreach (QCChannel c in this.channels)
                        {
                            c.DeleteAllPreValue();
                        }
                    }

                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "QCBatchBase.EditControlChannels:fail, this is {0}, controlChannels is {1}, isCurrentlyEditing is {2}, isSuccess is {3}.",
                        this, controlChannels, isCurrentlyEditing, isSuccess);
                }
            }
        }

        /// <summary>
        /// Adds one test result per channel type and returns the created test for each type. A null
        /// map or any null value throws before anything is added. A type with no channel, or whose
        /// channel.AddTest returns null, gets a null entry and is counted, but the call still
        /// returns normally, so callers must check the values for null.
        /// </summary>
        public Dictionary<CountChannelType,IQCTest> AddTest(Dictionary<CountChannelType, QCTestResult> tests)
        {
            if (tests == null)
            {
                throw new ArgumentNullException("tests");
            }

            if (tests.Any(p=>p.Value == null))
            {
                throw new ArgumentException("Must contains valid test results.");
            }

            var matchChannelFailCount = 0;
            var addTestFailCount = 0;
            var isSuccess = false;

            try
            {
                var finalTests = new Dictionary<CountChannelType,IQCTest>();
                lock (this)
                {
                    foreach (var ct in tests.Keys)
                    {
                        // If several channels share a type, only the first one is used.
                        QCChannel channel = this.channels.FirstOrDefault(c => c.Type == ct);
                        matchChannelFailCount += (null == channel) ? 1 : 0;

                        var addTestResult = null == channel ? null : channel.AddTest(tests[ct]);
                        if (channel != null)
                        {
                            // After each add, the first point that SelectPoints returns is removed
                            // when the count exceeds MaxPointCount. Only one point is removed per
                            // add.
                            var pts = channel.SelectPoints();
                            if (pts.Count > this.MaxPointCount)
                            {
                                channel.RemovePoint((QCPoint)(pts[0]));
                            }
                        }
                        addTestFailCount += (null == addTestResult) ? 1 : 0;
                        finalTests.Add(ct,addTestResult);
                    }
                }
                // Used only for logging: success needs every type matched and every add to return
                // non-null.
                isSuccess = 0 >= matchChannelFailCount && false == (0 < addTestFailCount);
                return finalTests;
            }
            finally
            {
                if (false == isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.AddTest:fail, this is {0}, matchChannelFailCount is {1}, addTestFailCount is {2}, isSuccess is {3}.", this, matchChannelFailCount, addTestFailCount, isSuccess);
                }
            }
        }

        /// <summary>
        /// Removes points per channel and returns, for each owned channel, how many were removed.
        /// Channels owned by another batch are counted and left out of the result.
        /// </summary>
        public Dictionary<IQCChannel, int> RemovePoints(Dictionary<IQCChannel, IList<IQCPoint>> points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            var externalChannelCount = 0;
            var removePointFailCount = 0;
            var isSuccess = false;
            try
            {
                var re = new Dictionary<IQCChannel, int>();
                lock (this)
                {
                    foreach (var pair in points)
                    {
                        var channel = pair.Key;
                        var isExternalChannel = false == ReferenceEquals(this, channel.Owner);
                        externalChannelCount += isExternalChannel ? 1 : 0;
                        if (!isExternalChannel)
                        {
                            var channelInternal = (QCChannel)channel;
                            var pts = pair.Value;
                            var channelRemoveFailCount = 0;
                            foreach (var pt in pts)
                            {
                                var isSucPoint = channelInternal.RemovePoint((QCPoint)pt);
                                removePointFailCount += isSucPoint ? 0 : 1;
                                channelRemoveFailCount += isSucPoint ? 0 : 1;
                            }
                            // Requested count minus failures; for example, 3 points with 1 failed
                            // removal gives 2. Keys come from a dictionary, so Add cannot meet a
                            // duplicate.
                            re.Add(channel, pts.Count - channelRemoveFailCount);
                        }
                    }
                }
                isSuccess = 0 >= externalChannelCount && false == (0 < removePointFailCount);
                return re;
            }
            finally
            {
                // Logged on every call, whether or not it succeeded.
                GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.RemovePoint:finished, this is {0}, externalChannelCount is {1}, removePointFailCount is {2}, isSuccess is {3}.", this, externalChannelCount, removePointFailCount, isSuccess);
            }
        }

        /// <summary>
        /// Clears the points of every channel while keeping the channels. It needs no edit session
        /// and does not advance the revision.
        /// </summary>
        public void RemoveAllPoints()
        {
            try
            {
                lock (this)
                {
                    foreach (var c in this.channels)
                    {
                        c.RemoveAllPoints();
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.RemoveAllPoints:finished, this is {0}.", this);
            }
        }

        public bool SetNewBottlePoints(IList<IQCPoint> points, bool isNewBottle)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            // The cast runs outside the lock, so an item that is not a QCPoint throws
            // InvalidCastException before any flag changes.
            var ptsInternal = points.Cast<QCPoint>().ToList();

            var hasOtherBatchPoints = false;
            var isSuccess = false;
            try
            {
                lock (this)
                {
                    // The owner of each point's owner is compared with this batch. A single
                    // foreign point makes the call return false with no point changed.
                    hasOtherBatchPoints = ptsInternal.Any(pt => false == ReferenceEquals(this, pt.Owner.Owner));
                    if (hasOtherBatchPoints)
                    {
                        return false;
                    }

                    // Needs no edit session and leaves the revision unchanged.
                    ptsInternal.ForEach(pt => pt.SetNewBottle(isNewBottle));
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.SetNewBottlePoints:fail, isNewBottle is {0}, hasOtherBatchPoints is {1}, isSuccess is {2}.",isNewBottle,hasOtherBatchPoints,isSuccess);
                }
            }
        }

        /// <summary>
        /// Replaces a channel's preset values. Unlike the Edit methods, it needs no open session,
        /// and the new list holds the caller's own items without cloning them.
        /// </summary>
        public bool SetPredefineValue(IQCChannel channel, IList<QCParamVariableRange> newPredefineValues)
        {
            var channelInternal = channel as QCChannel;
            if (channelInternal == null)
            {
                throw new ArgumentNullException("channel");
            }

            if (newPredefineValues == null)
            {
                throw new ArgumentNullException("newPredefineValues");
            }

            var isChannelInBatch = false;
            var isSuccess = false;

            try
            {
                isChannelInBatch = ReferenceEquals(channel.Owner, this);
                if (!isChannelInBatch)
                {
                    return false;
                }

                lock (this)
                {
                    channelInternal.PredefineValues = newPredefineValues.ToList();
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.SetPredefineValue:fail, this is {0}, channel is {1}, isChannelInBatch is {2}, isSuccess is {3}.",this,channel,isChannelInBatch,isSuccess);
                }
            }
        }

        /// <summary>
        /// Checks membership in this batch's channel list under the lock instead of checking Owner.
        /// It needs no edit session, and after the channel applies the limit the revision advances.
        /// </summary>
        public bool SetParamLimit(IQCChannel channel, QCParamVariableRange limit)
        {
            var channelInternal = channel as QCChannel;
            if (channelInternal == null)
            {
                throw new ArgumentNullException("channelInternal");
            }

            if (limit == null)
            {
                throw new ArgumentNullException("limit");
            }

            var hasChannel = false;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    hasChannel = this.channels.Contains(channelInternal);
                    if (false == hasChannel)
                    {
                        return false;
                    }

                    channelInternal.SetParamLimit(limit);
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.SetParamLimit:fail, this is {0}, channel is {1}, limit is {2}, hasChannel is {3}, isSuccess is {4}.", this, channel, limit, hasChannel, isSuccess);
                }
            }
        }

        /// <summary>
        /// Same checks as SetParamLimit; the conclusion is passed to the channel without being
        /// cloned here.
        /// </summary>
        public bool SetRecentParamOutOfControlConclusion(IQCChannel channel, QCParamOutOfControlConclusion conclusion)
        {
            var channelInternal = channel as QCChannel;
            if (channelInternal == null)
            {
                throw new ArgumentNullException("channelInternal");
            }

            if (conclusion == null)
            {
                throw new ArgumentNullException("conclusion");
            }

            var hasChannel = false;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    hasChannel = this.channels.Contains(channelInternal);
                    if (false == hasChannel)
                    {
                        return false;
                    }

                    channelInternal.SetRecentParamOutOfControlConclusion(conclusion);
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.SetRecentParamOutOfControlConclusion:fail, this is {0}, channel is {1}, conclusion is {2}, hasChannel is {3}, isSuccess is {4}.", this, channel, conclusion, hasChannel, isSuccess);
                }
            }
        }

        /// <summary>
        /// Same checks as SetParamLimit, for the monthly limit; the log is written through
        /// RecordInfoIf.
        /// </summary>
        public bool SetMonthlyParamLimit(IQCChannel channel,QCParamVariableRange limit)
        {
            var channelInternal = channel as QCChannel;
            if (channelInternal == null)
            {
                throw new ArgumentNullException("channel");
            }

            if (limit == null)
            {
                throw new ArgumentNullException("limit");
            }

            var hasChannel = false;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    hasChannel = this.channels.Contains(channelInternal);
                    if (false == hasChannel)
                    {
                        return false;
                    }

                    channelInternal.SetMonthlyParamLimit(limit);
                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "QCBatchBase.SetMonthlyParamLimit:fail, this is {0}, channelInternal is {1}, limit is {2}, hasChannel is {3}, isSuccess is {4}.",this,channelInternal,limit,hasChannel,isSuccess);
            }
        }

        /// <summary>
        /// Delegates to the channel and returns its result without advancing the revision. Null or
        /// wrongly typed arguments throw before the lock. Because result stays false both when the
        /// channel is not in the list and when the channel returns false, both cases are logged.
        /// </summary>
        public bool SetPointForQCByDate(IQCChannel channel, IQCPoint point)
        {
            var channelInternal = channel as QCChannel;
            var result = false;
            var hasChannel = false;
            if (channelInternal == null)
            {
                throw new ArgumentNullException("channel");
            }

            var pointInternal = point as QCPoint;
            if (pointInternal == null)
            {
                throw new ArgumentNullException("point");
            }

            try
            {
                lock (this)
                {
                    hasChannel = this.channels.Contains(channelInternal);
                    if (!hasChannel)
                    {
                        return false;
                    }

                    result = channelInternal.SetPointForQCByDate(pointInternal);

                    return result;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "QCBatchBase.SetPointForQCByDate:fail, this is {0}, channelInternal is {1}, pointInternal is {2}, hasChannel is {3}, isSuccess is {4}.", this, channelInternal, pointInternal, hasChannel, result);
            }
        }
        #endregion
        
        /// <summary>
        /// Builds a channel with a fresh GUID string as its identifier, owned by the given batch
        /// and starting in Control state.
        /// </summary>
        private static QCChannel CreateChannel(QCBatchBase batch, CountChannelType channelType)
        {
            return new QCChannel(GuidCreator.NewGuid().ToString())
            {
                Owner = batch,
                Type = channelType,
                State = QCChannelState.Control,
            };
        }

        /// <summary>
        /// Shared by Use and Unuse. It needs an open session, then sets InUse or NotUse and
        /// advances the revision even if the state was already that value. The old state is read
        /// first so the failure log shows the state at the time of the call.
        /// </summary>
        private bool SetUseState(bool isUse)
        {
            var stateOld = QCBatchState.NotUse;
            var isCurrentlyEditing = false;
            var isSuccess = false;
            try
            {
                lock (this)
                {
                    stateOld = this.state;

                    isCurrentlyEditing = this.isEditing;
                    if (false == isCurrentlyEditing)
                    {
                        return false;
                    }

                    this.state = isUse ? QCBatchState.InUse : QCBatchState.NotUse;

                    this.UpdateRevision();
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCBatchBase.SetUseState:fail, this is {0}, isUse is {1}, stateOld is {2}, isCurrentlyEditing is {3}, isSuccess is {4}.", this, isUse, stateOld, isCurrentlyEditing, isSuccess);
                }
            }
        }
    }
}

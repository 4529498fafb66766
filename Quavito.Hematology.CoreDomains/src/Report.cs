/*
 * Tracks the review lifecycle of one report type within a sample: the judged state, the audit
 * state, the turnaround-time (TAT) state, audit info and observation remarks. Tests are not stored
 * here; they are fetched on demand from the owning sample through VisitReportRelatedTests,
 * filtered by this report's type. Every state change goes through ChangeState. The routing methods
 * (auto audit, wait for manual audit, wait for micro check) only move on from Completed, while
 * user Audit and Unaudit ask SampleStateHelper, passing whether any remaining test item still maps
 * to this report type. Mutable fields are guarded by the owner's SyncObj, so a sample and its
 * reports share one lock, and failed transitions are logged from finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Keyed by a string identifier through EntityObject; the owner and report type are fixed at
    /// construction, though Type has an internal setter.
    /// </summary>
    internal class Report : EntityObject<string>, IReport
    {
        /// <summary>
        /// Supplies both the shared lock and the tests of this report; it is dereferenced without a
        /// null check throughout.
        /// </summary>
        private Sample owner;
        private ReportType type;
        /// <summary>
        /// Both info objects start non-null so the cloning getters and the remark helpers can use
        /// them straight away.
        /// </summary>
        private ReportAuditInfo auditInfo = new ReportAuditInfo();
        private ReportObservationInfo observationInfo = new ReportObservationInfo();

        // the state is the original judje result state of the software decides.
        private SampleState state;

        // the audit state is the state after auditted.
        // the state maybe one the audit sample, when the user edit/audit the test,
        // the state value will be changed, but the auditstate value will not change.
        private SampleState auditState;

        // tat state, after audit
        private TATState tatState;


        public Report(string identifier, Sample srcOwner, ReportType srcType)
            : base(identifier)
        {
            this.owner = srcOwner;
            this.type = srcType;
        }

        #region IReport 成员

        /// <summary>
        /// Delegates to the owner, so lock(this.SyncObj) and lock(this.owner.SyncObj) take the same
        /// monitor. Monitor locks are re-entrant, which is why methods here can call ChangeState or
        /// locked properties while already holding it.
        /// </summary>
        internal object SyncObj { get { return this.owner.SyncObj; } }

        public ISample Owner { get { return this.owner; } }

        /// <summary>
        /// Type is read and written without the lock.
        /// </summary>
        public ReportType Type
        {
            get { return this.type; }
            internal set { this.type = value; }
        }

        public SampleState State
        {
            get { lock (this.SyncObj) { return this.state; } }
            internal set { lock (this.SyncObj) { this.state = value; } }
        }

        public SampleState AuditState
        {
            get { lock (this.SyncObj) { return this.auditState; } }
            set { lock (this.SyncObj) { this.auditState = value; } }
        }

        /// <summary>
        /// True for every state except Initial, UnCompleted and Completed; for example
        /// WaitManualAudit or AutoAudited gives true.
        /// </summary>
        public bool ReadyForAudit
        {
            get
            {
                lock (this.owner.SyncObj)
                {
                    return this.state != SampleState.Initial && this.state != SampleState.UnCompleted && this.state != SampleState.Completed;
                }
            }
        }

        public string Auditer
        {
            get { lock (this.owner.SyncObj) { return this.auditInfo.Auditer; } }
        }

        /// <summary>
        /// Both directions clone, so callers never hold a reference to the internal audit info and
        /// cannot change it outside the lock. Assigning null throws a NullReferenceException from
        /// value.Clone().
        /// </summary>
        public ReportAuditInfo AuditInfo
        {
            get { lock (this.SyncObj) { return (ReportAuditInfo)this.auditInfo.Clone(); } }
            set { lock (this.SyncObj) { this.auditInfo = (ReportAuditInfo)value.Clone(); } }
        }

        public TATState TATState
        {
            get { lock (this.SyncObj) { return this.tatState; } }
            set { lock (this.SyncObj) { this.tatState = value; } }
        }

        public ReportObservationInfo ObservationInfo
        {
            get { lock (this.SyncObj) { return (ReportObservationInfo)this.observationInfo.Clone(); } }
            set { lock (this.SyncObj) { this.observationInfo = (ReportObservationInfo)value.Clone(); } }
        }

        public string Remark { get { lock (this.SyncObj) { return this.observationInfo.Remark; } } }

        /// <summary>
        /// Keeps only tests whose State is ResultType.Matched. It takes no lock itself;
        /// GetPrintState calls it while holding the owner's lock.
        /// </summary>
        public List<ITest> CurrentTests
        {
            get
            {
                List<ITest> currentTests = new List<ITest>();
                this.owner.VisitReportRelatedTests(this.type,
                    tests => currentTests.AddRange(tests.Where(t => t.State == ResultType.Matched)));
                return currentTests;
            }
        }

        /// <summary>
        /// Returns every test related to this report type, matched or not, in a new list the caller
        /// may change freely.
        /// </summary>
        public List<ITest> Tests
        {
            get
            {
                List<ITest> reportTests = new List<ITest>();
                this.owner.VisitReportRelatedTests(this.type, tests => reportTests.AddRange(tests));
                return reportTests;
            }
        }

        /// <summary>
        /// False when the owner is invalid. Otherwise true if a related test has a type that
        /// TestTypeHelper allows to shift audit method and has an AnalyzeTime.
        /// </summary>
        public bool AllowShiftAuditMethod
        {
            get
            {
                lock (this.owner.SyncObj)
                {
                    if (this.owner.IsInvalid) return false;

                    bool allowShiftAuditMethod = false;
                    this.owner.VisitReportRelatedTests(this.type,
                        tests => allowShiftAuditMethod = tests.Any(t => TestTypeHelper.AllowShiftAuditMethod(t.Type) && t.AnalyzeTime != null));
                    return allowShiftAuditMethod;
                }
            }
        }

        /// <summary>
        /// Computed on each read, under the owner's lock, rather than cached.
        /// </summary>
        public TransmitState TransmitState
        {
            get
            {
                return this.GetTransmitState();
            }
        }

        public SamplePrintState PrintState
        {
            get
            {
                return this.GetPrintState();
            }
        }

        #endregion

        /// <summary>
        /// "Audited" here means SampleStateHelper reports the state as waiting for a report.
        /// </summary>
        internal static bool IsAudited(SampleState state)
        {
            return SampleStateHelper.IsWaitingForReport(state);
        }

        /// <summary>
        /// Editing is refused for UnCompleted, Completed, any audited (waiting-for-report) state
        /// and Reported. Any other state, such as Initial, returns true.
        /// </summary>
        internal static bool CanEdit(SampleState state)
        {
            if (state == SampleState.UnCompleted) return false;

            if (state == SampleState.Completed) return false;

            if (IsAudited(state)) return false;

            if (state == SampleState.Reported
                || state == SampleState.Reported)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds the operation check: even an editable state is refused unless the sample's operate
        /// state is Idle.
        /// </summary>
        internal static bool CanEdit(SampleState state, SampleOperateState opstate)
        {
            if (!CanEdit(state))
                return false;
            return opstate == SampleOperateState.Idle;
        }

        /// <summary>
        /// Null or empty input is ignored. Text already contained anywhere in the remark, even as a
        /// substring, is not appended again. Empty parts are dropped before joining, so an empty
        /// remark plus "B" gives "B", while "A" plus "B" gives "A", Environment.NewLine, "B".
        /// </summary>
        internal void CheckAndAppendRemark(string remarkString)
        {
            lock (this.SyncObj)
            {
                if (!string.IsNullOrEmpty(remarkString))
                {
                    if (!this.observationInfo.Remark.Contains(remarkString))
                    {
                        this.observationInfo.Remark =
                            string.Join(Environment.NewLine,
                                        new string[] { this.observationInfo.Remark, remarkString }.Where(s => !string.IsNullOrEmpty(s)).ToArray());
                    }
                }
            }
        }


        /// <summary>
        /// Overwrites the whole remark, with no duplicate check.
        /// </summary>
        internal void SetRemark(string remark)
        {
            lock (this.SyncObj)
            {
                this.observationInfo.Remark = remark;
            }
        }

        /// <summary>
        /// Combines two inputs: the owner's remaining test items that belong to this report type,
        /// which are still to be analysed, and the transmit states of the related tests that pass
        /// SampleOperateService.FilterCommTests. TransmitStateHelper decides the aggregate.
        /// </summary>
        internal TransmitState GetTransmitState()
        {
            List<AnalyzeModeGroup> toAnalyzeGroups;

            lock (this.owner.SyncObj)
            {
                AnalyzeModeGroup[] remainItems = AnalyzeModeWords.GetGroups(this.owner.RemainTestItems);

                // Groups are matched to this report through ReportTypeHelper.GetReport, so other
                // report types' pending items are ignored.
                toAnalyzeGroups =
                    remainItems.Where(g => ReportTypeHelper.GetReport(g) == this.Type).ToList();

                List<ITest> tests = this.Tests;

                List<ITest> filterResult = SampleOperateService.FilterCommTests(tests);
                List<TransmitState> testStates = filterResult.Select(l => l.TransmitState).ToList();
                return TransmitStateHelper.GetTransmitState(testStates, toAnalyzeGroups);

            }
        }

        /// <summary>
        /// Considers only matched tests whose type concerns the print report. All printed gives
        /// HasPrinted and all not printed gives NotPrinted. A mix, for example one printed and one
        /// not, gives None. If no test qualifies, the result is NotPrinted.
        /// </summary>
        internal SamplePrintState GetPrintState()
        {
            lock (this.owner.SyncObj)
            {
                var tests = this.CurrentTests.Where(t => TestTypeHelper.ConcernPrintReport(t.Type));
                if (tests.Count() > 0)
                {
                    if (tests.All(t => t.PrintState == TestPrintState.HasPrinted))
                        return SamplePrintState.HasPrinted;
                    else if (tests.All(t => t.PrintState == TestPrintState.NotPrinted))
                        return SamplePrintState.NotPrinted;
                    else
                        return SamplePrintState.None;
                }
                else
                    return SamplePrintState.NotPrinted;
            }
        }

        /// <summary>
        /// Returns false unless the incoming tests include a print-relevant test of this report
        /// type. It then returns true only when the old items for this report contained a
        /// print-relevant group and the remaining items contain none. For example, one print group
        /// before and none remaining gives true.
        /// </summary>
        internal bool IsChangingToPrint(AnalyzeModeGroup[] oldSampleTestItems, AnalyzeModeGroup[] remainSampleTestItems, IEnumerable<ITest> tests)
        {
            lock (this.owner.SyncObj)
            {
                bool hasPrintReportInNewTests = tests.Any(t => ReportTypeHelper.GetReport(t.Type) == this.type && TestTypeHelper.ConcernPrintReport(t.Type));
                if (!hasPrintReportInNewTests)
                    return false;
                var oldRequestTypes = oldSampleTestItems.Where(g => ReportTypeHelper.GetReport(g) == this.type);
                var remainRequestTypes = remainSampleTestItems.Where(g => ReportTypeHelper.GetReport(g) == this.type);
                bool isOldAllNonPrintReport = oldRequestTypes.Any(g => TestTypeHelper.ConcernPrintReport(TestTypeHelper.GetTest(g)));
                bool isRemainAllNonPrintReport = remainRequestTypes.Any(g => TestTypeHelper.ConcernPrintReport(TestTypeHelper.GetTest(g)));
                return isOldAllNonPrintReport && !isRemainAllNonPrintReport;
            }
        }

        /// <summary>
        /// Uses SampleStateHelper.IsAudited directly, not the local IsAudited helper; an audited
        /// state blocks editing with OperateResult.Audited.
        /// </summary>
        internal OperateResult CanBeginEdit()
        {
            lock (this.owner.SyncObj)
            {
                return (SampleStateHelper.IsAudited(this.state)) ? OperateResult.Audited : OperateResult.True;
            }
        }

        /// <summary>
        /// Moves the report from Completed to AutoAudited and stamps the auditer and the current
        /// time. From any other state it returns false and changes nothing.
        /// </summary>
        internal bool SetAutoAudit(string auditer)
        {
            SampleState beforeState = SampleState.Initial;
            bool isSuccess = false;
            try
            {
                lock (this.owner.SyncObj)
                {
                    // Captured before the gate so the finally-block log shows the state at the
                    // moment of failure, including early returns and exceptions.
                    beforeState = this.state;


                    if (!CanSetAuditInRouting(beforeState))
                        return false;

                    ChangeState(SampleState.AutoAudited);

                    this.auditInfo.Auditer = auditer;
                    this.auditInfo.AuditTime = DateTimeHelper.Now;


                    Trace.WriteLine(
                        string.Format("SampleState : {0}, {1} - > {2}, SetAutoAudit",
                        this.type, beforeState, this.state));

                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // Logs only on failure; a successful path sets isSuccess before returning, so the
                // finally block stays silent.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "Report.SetAutoAudit:fail, this is {0}, owner is {1}, auditer is {2}, currentState is {3}, isSuccess is {4}.",
                    this, this.owner, auditer, beforeState, isSuccess);
            }
        }

        /// <summary>
        /// Same Completed-only gate as SetAutoAudit, but it records no auditer or time, because the
        /// audit has not happened yet.
        /// </summary>
        internal bool SetWaitManualAudit()
        {
            SampleState beforeState = SampleState.Initial;
            bool isSuccess = false;
            try
            {
                lock (this.owner.SyncObj)
                {
                    beforeState = this.state;

                    if (!CanSetAuditInRouting(beforeState))
                        return false;

                    ChangeState(SampleState.WaitManualAudit);

                    Trace.WriteLine(
                        string.Format("SampleState : {0} {1} - > {2}, Sample.SetWaitManualAudit",
                        this.type, beforeState, this.state));

                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "Report.SetManualAudit, this is {0}, owner is {1}, currentState is {2}, isSuccess is {3}.",
                    this, this.owner, beforeState, isSuccess);
            }
        }

        /// <summary>
        /// Same Completed-only gate, moving to WaitMicroCheckAudit.
        /// </summary>
        internal bool SetWaitMicroCheck()
        {
            SampleState beforeState = SampleState.Initial;
            bool isSuccess = false;
            try
            {
                lock (this.owner.SyncObj)
                {
                    beforeState = this.state;

                    if (!CanSetAuditInRouting(beforeState))
                        return false;

                    ChangeState(SampleState.WaitMicroCheckAudit);

                    // The owner is notified while the shared lock is still held, so its handling
                    // runs inside the same critical section as the state change.
                    this.owner.NotifyReportSetWaitMicroCheck(this);

                    Trace.WriteLine(
                        string.Format("SampleState : {0} {1} - > {2}, SetWaitMicroCheck",
                        this,
                        beforeState, this.state));

                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "Sample.SetWaitMicroCheck:fail, this is {0}, owner is {1}, curState is {2}, isSuccess is {3}.",
                    this, this.owner, beforeState, isSuccess);
            }
        }

        /// <summary>
        /// The user may audit only when no remaining test item maps to this report type.
        /// SampleStateHelper.Audit picks the next state and reports an error. Any error other than
        /// OK returns early and leaves the state and audit info unchanged.
        /// </summary>
        internal OperateResult Audit(UserAuditMethod method, string auditer, DateTime auditTime,
            AnalyzeModeGroup[] remainingTestItems)
        {
            SampleState beforeState = SampleState.Initial;
            bool hasRemainingTestItems = false;
            UserAuditStateError error = UserAuditStateError.InvalidOperation;
            bool isSuccess = false;
            try
            {
                lock (this.SyncObj)
                {
                    // 状态检查，没有Sample的状态不对或报告在审核时，都审核不了
                    beforeState = this.state;
                    // Any() throws ArgumentNullException if remainingTestItems is null; that
                    // exception also reaches the finally log with isSuccess false.
                    hasRemainingTestItems = remainingTestItems.Any(m => ReportTypeHelper.GetReport(m) == this.type);
                    bool canUserAudit = !hasRemainingTestItems;

                    SampleState sampleNextState =
                        SampleStateHelper.Audit(this.state, method, canUserAudit, out error);

                    OperateResult auditResult = AuditErrorToOperateResult(error);
                    if (auditResult != OperateResult.True)
                        return auditResult;

                    this.ChangeState(sampleNextState);

                    Trace.WriteLine(
                        string.Format("SampleState : {0} {1} {2} - > {3}, ManualAudit",
                        this, method, beforeState, this.state));

                    // Unlike SetAutoAudit, the audit time comes from the caller rather than the
                    // clock.
                    this.auditInfo.Auditer = auditer;
                    this.auditInfo.AuditTime = auditTime;

                    isSuccess = true;
                    return OperateResult.True;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "Report.Audit:fail, method is {0}, auditer is {1}, auditTime is {2}, remainingTestItems is {3}, curState is {4}, hasRemainingTestItems is {5}, error is {6}, isSuccess is {7}.",
                    method, auditer, auditTime, remainingTestItems, beforeState, hasRemainingTestItems, error, isSuccess);
            }
        }

        /// <summary>
        /// SampleStateHelper.Unaudit decides whether the report can be unaudited and what it
        /// becomes. When it declines, the report keeps its state and OperateResult.Audited is
        /// returned. On success the auditer is cleared to an empty string and the audit time to
        /// null.
        /// </summary>
        internal OperateResult Unaudit(AnalyzeModeGroup[] remainingTestItems)
        {
            SampleState beforeState = SampleState.Initial;
            bool unauditing = false, isSuccess = false;
            try
            {
                lock (this.owner.SyncObj)
                {
                    bool hasRemainingTestItems = remainingTestItems.Any(m => ReportTypeHelper.GetReport(m) == this.type);
                    bool allRemainTestItemsInBlood = !hasRemainingTestItems;

                    beforeState = this.state;

                    SampleState sampleNextState = SampleStateHelper.Unaudit(beforeState, allRemainTestItemsInBlood, out unauditing);
                    if (!unauditing)
                        return OperateResult.Audited;

                    ChangeState(sampleNextState);

                    Trace.WriteLine(
                        string.Format("SampleState :{0} {1} - > {2}, Unaudit",
                        this, beforeState, this.state));

                    this.auditInfo.Auditer = string.Empty;
                    this.auditInfo.AuditTime = null;

                    isSuccess = true;
                    return OperateResult.True;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "Report.Unaudit:fail., this is {0}, remainingTestItems is {1}, currentState is {2}, unauditing is {3}",
                    this, string.Join("+",remainingTestItems), beforeState, unauditing);
            }
        }

        /// <summary>
        /// Only a report in an audited (waiting-for-report) state can be delivered. Otherwise it
        /// returns false with no change.
        /// </summary>
        internal bool SetsReport()
        {
            SampleState beforeState = SampleState.Initial;
            TATState beforeTatState = TATState.Unknown, nextTatState = TATState.Unknown;
            bool stateSet = false;
            try
            {
                lock (this.SyncObj)
                {
                    beforeState = this.state;
                    // Read through the property, which re-enters the monitor already held here.
                    beforeTatState = this.TATState;

                    if (!IsAudited(beforeState))   // 只有审核过的样本状态才会变成报告交付
                        return false;

                    // 报告打印后，变成打印完成
                    this.ChangeState((SampleState.Reported == beforeState || SampleState.Reported == beforeState) ? SampleState.Reported : SampleState.Reported);

                    Trace.WriteLine(
                        string.Format("SampleState : {0} {1} - > {2}, SetsReport",
                        this, beforeState, this.state));

                    // The TAT state machine advances on user confirmation in the same locked step
                    // as the report state change, so the two never disagree to other threads.
                    this.tatState = TatStateMachine.UserConfirm(this.tatState);
                    nextTatState = this.tatState;

                    // 记录修改成报告交付态
                    stateSet = true;

                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!stateSet,
                    "Report.SetsReport:fail, this is {0}, owner is {1}, curState is {2}, curTatState is {3}, afterTatState is {4}, isSuccess is {5}.",
                    this, this.owner, beforeState, beforeTatState, nextTatState, stateSet);
            }
        }

        /// <summary>
        /// 状态机跳转到<paramref name="newState"/>对应的状态
        /// </summary>
        /// <param name="newState">状态机跳转的目的状态</param>
        internal void ChangeState(SampleState newState)
        {
            // The state is always set. The audit state follows it only for states
            // SampleStateHelper does not treat as reported, so after delivery auditState still
            // holds the last pre-report state, for example AutoAudited.
            lock (this.owner.SyncObj)
            {
                this.state = newState;
                if (!SampleStateHelper.IsReported(newState))
                {
                    this.auditState = newState;
                }
            }
        }

        /// <summary>
        /// Does nothing unless a merged result type maps to this report. The analysis counts as
        /// final when no remaining test item maps here. SampleStateHelper.FinishAnalyze computes
        /// the next state, and the report only changes and traces when that state differs.
        /// </summary>
        internal void AdjustStateAfterResultMerged(List<Test> tests, TestType[] resultTestTypes, AnalyzeModeGroup[] remainingTestItems)
        {
            lock (this.owner.SyncObj)
            {
                if (resultTestTypes.Any(t => ReportTypeHelper.GetReport(t) == this.type))
                {
                    bool finalResult = remainingTestItems.All(m => ReportTypeHelper.GetReport(m) != this.type);
                    // == 注意这里没调用Sampl.AnalyzeFinishInSimuMode,
                    // Sample.AnalyzeFinishInSimuMode的意思是分析完成后是否需要打印，发送到结果判断会等二审，返结果或送制片，分流是分析完自动二审，报告打印或质控，两者不一样
                    // 非仿真模式下调用Sample.AnalyzeFinishInSimuMode产生的状态和UI交互有冲突。保持Sample和Report对ChangeState的状态值一致，
                    // 而不要依赖仿真模式下不同的实现

                    SampleState oldState = this.state;
                    SampleState newState = SampleStateHelper.FinishAnalyze(oldState, finalResult);
                    if (newState != oldState)
                    {
                        this.ChangeState(newState);

                        Trace.WriteLine(
                            string.Format("SampleState : {0} {1} - > {2}, ReviseTestItemsByResult",
                                          this, oldState, newState));
                    }
                }
            }
        }

        /// <summary>
        /// For both the old and the new item lists, it computes whether no item maps to this report
        /// type and passes both flags to SampleStateHelper.ReviseTestItems. The report changes only
        /// when the result differs.
        /// </summary>
        internal void AdjustStateAfterReviseTestItems(AnalyzeModeGroup[] oldTestItems, AnalyzeModeGroup[] newTestItems)
        {
            lock (this.owner.SyncObj)
            {
                bool wasTheReport = oldTestItems.All(m => ReportTypeHelper.GetReport(m) != this.type);
                bool isTheReport = newTestItems.All(m => ReportTypeHelper.GetReport(m) != this.type);

                SampleState oldState = this.state;

                SampleState newState = SampleStateHelper.ReviseTestItems(oldState, wasTheReport, isTheReport);

                if (newState != oldState)
                {
                    this.ChangeState(newState);

                    Trace.WriteLine(
                        string.Format("SampleState : {0} {1} - > {2}, UpdateRemainTestItems",
                        this, oldState, this.state));
                }
            }
        }

        /// <summary>
        /// Already being at the target returns True with isUpdated false. Only a swap between
        /// WaitManualAudit and WaitMicroCheckAudit is allowed, and it notifies the owner. Any other
        /// pair, for example AutoAudited to WaitManualAudit, returns Audited with no change.
        /// </summary>
        internal OperateResult ShiftAuditMethod(SampleState targetState, out bool isUpdated)
        {
            isUpdated = false;

            lock (this.owner.SyncObj)
            {
                if (this.state == targetState)
                    return OperateResult.True;

                if ((this.state == SampleState.WaitManualAudit && targetState == SampleState.WaitMicroCheckAudit)
                    || (this.state == SampleState.WaitMicroCheckAudit && targetState == SampleState.WaitManualAudit))
                {
                    isUpdated = true;

                    SampleState oldState = this.state;
                    this.ChangeState(targetState);

                    Trace.WriteLine(
                        string.Format("SampleState : {0}, {1} - > {2}, ShiftAuditMethod",
                        this, oldState, this.state));

                    this.owner.NotifyReportShiftAuditMethod(this);

                    return OperateResult.True;
                }

                return OperateResult.Audited;
            }
        }

        /// <summary>
        /// The state returned by TatStateMachine.Begin is stored even when isSuccess comes back
        /// false.
        /// </summary>
        internal bool BeginTAT()
        {
            bool isSuccess = false;
            lock (this.owner.SyncObj)
            {
                isSuccess = false;

                TATState prevTAT = this.tatState;

                TATState nextTAT = TatStateMachine.Begin(prevTAT, out isSuccess);

                this.tatState = nextTAT;
                return isSuccess;
            }
        }

        /// <summary>
        /// Passes the configured warning and alarm ranges to TatStateMachine.CheckTAT along with
        /// the check time and the TAT start time. A null cfg throws. As in BeginTAT, the returned
        /// state is stored whatever isSuccess is.
        /// </summary>
        internal bool CheckTATState(TATInfo cfg, DateTime time, DateTime tatStartTime)
        {
            bool isSuccess = false;
            lock (this.owner.SyncObj)
            {
                isSuccess = false;

                TATState prevTAT = this.tatState;

                TATState nextTAT = TatStateMachine.CheckTAT(prevTAT, time, tatStartTime, cfg.WarningRange, cfg.AlarmRange, out isSuccess);

                this.tatState = nextTAT;

                return isSuccess;
            }
        }

        /// <summary>
        /// A reexam means more than one related test of the given type; for example, two
        /// BloodRoutine tests give true.
        /// </summary>
        internal bool HasReexam(TestType testType)
        {
            bool hasReexam = false;
            lock (this.owner.SyncObj)
            {
                hasReexam = this.Tests.Where(r => r.Type == testType).Count() > 1;
            }
            return hasReexam;

        }

        /// <summary>
        /// True when blood routine has a reexam, or when some analysed BloodRoutine test's
        /// analysis-mode group is still among the remaining test types.
        /// </summary>
        internal bool IsBloodRoutineMeetReexamFilterCondition(List<AnalyzeModeGroup> remainTestTypes)
        {
            return this.HasReexam(TestType.BloodRoutine) || //定义HasReexam有更多的含义
                this.Tests.Any(p => p.Type == TestType.BloodRoutine && p.AnalyzeTime != null
                    && remainTestTypes.Contains(AnalyzeModeWords.GetGroup(p.AnalyseInfo.AnalyseMode)));
        }

        /// <summary>
        /// Uses only its arguments, not this report's state. Because &amp;&amp; binds tighter than
        /// ||, the final tests clause stands apart from the CanMicroCheck check: any analysed
        /// BloodRoutine test in tests makes the result true whatever reportType is.
        /// </summary>
        internal bool IsBloodRoutineMeetMicroCheckAuditFilterCondition(ReportType reportType, bool hasMicroAudited,
            bool isMicroChecked, List<AnalyzeModeGroup> remainTestTypes, List<ITest> tests)
        {
            return ReportTypeHelper.CanMicroCheck(reportType)
                && (hasMicroAudited ||
                    isMicroChecked ||
                    remainTestTypes.Contains(AnalyzeModeGroup.BloodRoutine)) 
                    ||
                    (tests != null && tests.Any(p => p.Type == TestType.BloodRoutine && p.AnalyzeTime != null));
        }

        /// <summary>
        /// The report type name is what the trace messages above print for "this".
        /// </summary>
        public override string ToString()
        {
            return this.type.ToString();
        }

        /// <summary>
        /// A null identifier list is treated as empty, which yields an empty result. Tests are
        /// matched by exact Identifier among this report's related tests, with no lock taken here.
        /// </summary>
        public List<ITest> GetTests(IList<string> testIdentifiers)
        {
            testIdentifiers = testIdentifiers == null ? new string[] { } : testIdentifiers;
            List<ITest> found = new List<ITest>();
            this.owner.VisitReportRelatedTests(this.type, delegate(IEnumerable<Test> ts)
                {
                    found.AddRange(ts.Where(t=>testIdentifiers.Contains(t.Identifier)));
                });
            return found;
        }

        /// <summary>
        /// Maps the state helper's audit error onto operation results. AlreadyAudited becomes
        /// Audited and LimitAudit becomes AuditFailedUnfinished; any unlisted error becomes False.
        /// </summary>
        private static OperateResult AuditErrorToOperateResult(UserAuditStateError error)
        {
            switch (error)
            {
                case UserAuditStateError.OK:
                    return OperateResult.True;
                case UserAuditStateError.AlreadyAudited:
                    return OperateResult.Audited;
                case UserAuditStateError.LimitAudit:
                    return OperateResult.AuditFailedUnfinished;
                default:
                    return OperateResult.False;
            }
        }

        /// <summary>
        /// Routing into an audit path is only allowed from Completed; every other state is
        /// rejected.
        /// </summary>
        private static bool CanSetAuditInRouting(SampleState state)
        {
            if ((state == SampleState.Completed))
            {
                return true;
            }
            return false;
        }
    }
}

/*
 * Audits reports, revises the remaining test items after a result merge, and keeps the sample's
 * transmit, LIS, alert and query state current. Most methods take lock(this). Monitor locks are
 * reentrant, so nested calls such as UpdateVersion inside Audit or GetCorrectedEmergencyState
 * inside SimpleCheckAndUpdateLisInfo do not block on the same thread. Audit checks operateState
 * and the caller's version, then audits each effective report and appends remarks. Afterwards it
 * resolves the sample and renews the version when needed. After a result merge,
 * OnResultMergeFinished runs ReviseTestItemsByResult, which shrinks remainTestItems and adjusts
 * report states. It then updates the query/resolve state and the alert flags.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Linq;
using System.Collections;
using Quavito.Hematology.CustomControls;

namespace Quavito.Hematology.CoreDomains
{
    partial class Sample
    {
        /// <summary>
        /// 资料管理中的报告审核
        /// </summary>
        internal Dictionary<ReportType, ReportAuditOperateResult> Audit(UserAuditMethod method,
                                                                        string auditer,
                                                                        DateTime auditTime,
                                                                        string version,
                                                                        Dictionary<SystemAutoRemarkType, string> remarkDic,
                                                                        params ReportType[] reportTypes)
        {
            // Read into opstate inside the lock so the finally block can log the state that caused
            // a rejection.
            SampleOperateState opstate = SampleOperateState.Idle;
            Dictionary<ReportType, ReportAuditOperateResult> operateResultDic = new Dictionary<ReportType, ReportAuditOperateResult>();
            // These counters feed the failure log. changedReportCount and resolvingReportCount
            // also decide whether Resolve and UpdateVersion run after the loop.
            int wrongReportTypeCount = 0;
            int changedReportCount = 0;
            int resolvingReportCount = 0;
            
            // Both remarks are looked up once per call. A null dictionary or a missing key gives
            // an empty string, which is still passed on to CheckAndAppendRemark.
            string reexamAuditRemark = remarkDic != null && remarkDic.ContainsKey(SystemAutoRemarkType.ReexamAudit) ? remarkDic[SystemAutoRemarkType.ReexamAudit] : string.Empty;
            string microCheckAduitRemark = remarkDic != null && remarkDic.ContainsKey(SystemAutoRemarkType.MircroCheckAudit) ? remarkDic[SystemAutoRemarkType.MircroCheckAudit] : string.Empty;
            try
            {
                // Holding the lock for the whole body makes the state check, the per-report
                // audits, Resolve and UpdateVersion one step relative to other locked Sample
                // methods.
                lock (this)
                {
                    opstate = operateState;
                    if (opstate != SampleOperateState.Idle)
                    {
                        // The result is assigned to operateResultDic so the finally block can log
                        // it. ToDictionary throws ArgumentException if reportTypes contains the
                        // same type twice, whereas the loop below would just overwrite the entry.
                        return operateResultDic = reportTypes.ToDictionary(t => t, t => new ReportAuditOperateResult() { OpResult = OperateResult.NoAuthority, StateAfterAudit = GetReportState(t) });
                    }

                    if (!CheckVersionExceptEmpty(version))
                    {
                        // Every requested type gets OutOfDate when CheckVersionExceptEmpty rejects
                        // the caller's version. Report states are returned unchanged.
                        return operateResultDic = reportTypes.ToDictionary(t => t, t => new ReportAuditOperateResult() { OpResult = OperateResult.OutOfDate, StateAfterAudit = GetReportState(t) });
                    }

                    // The groups are computed once from remainTestItems and shared by the
                    // effectiveness check and by every report.Audit call.
                    AnalyzeModeGroup[] groups = AnalyzeModeWords.GetGroups(remainTestItems);
                    foreach (ReportType reportType in reportTypes)
                    {
                        Report report = reports.FirstOrDefault(r => r.Type == reportType);
                        // StateAfterAudit is filled before any outcome is known. Each branch below
                        // then sets OpResult, so no entry keeps its default result.
                        operateResultDic[reportType] = new ReportAuditOperateResult() { StateAfterAudit = report == null ? SampleState.None : report.State };
                        wrongReportTypeCount += report == null ? 1 : 0;

                        if (report == null)
                        {
                            operateResultDic[reportType].OpResult = OperateResult.NotExist;
                            continue;
                        }

                        // A report that is not effective for the current tests and groups is
                        // skipped but reported as True. It therefore adds no failure log and does
                        // not count toward changedReportCount, so it alone never renews the
                        // version.
                        bool isEffective = IsReportEffective(report, tests, groups);
                        if (!isEffective)
                        {
                            operateResultDic[reportType].OpResult = OperateResult.True;
                            continue;
                        }

                        // The state before the audit is kept so CheckAndUpdateRemark can tell
                        // whether this audit moved the report into MicroCheckAudited.
                        SampleState oldReportState = report.State;
                        OperateResult opResult = report.Audit(method, auditer, auditTime, groups);
                        operateResultDic[reportType].OpResult = opResult;
                        operateResultDic[reportType].StateAfterAudit = report.State;
                        SampleState newReportState = report.State;

                        // Only successful audits of report types for which ConcernResolveState is
                        // true count here. Example: two such reports audited True give
                        // resolvingReportCount 2, yet Resolve still runs once.
                        bool resolveChanged = ReportTypeHelper.ConcernResolveState(report.Type) && opResult == OperateResult.True;
                        resolvingReportCount += resolveChanged ? 1 : 0;
                        changedReportCount += opResult == OperateResult.True ? 1 : 0;
                        // Remarks are checked after every attempted audit, whatever opResult was.
                        CheckAndUpdateRemark(report,reexamAuditRemark,microCheckAduitRemark, oldReportState, newReportState, reportType);
                    }
                    if (resolvingReportCount > 0)
                    {
                        Resolve(ResolvedState.Resolved);
                    }
                    // The version is renewed once per call, and only when at least one report
                    // audit succeeded. A caller still holding the old version will then get
                    // OutOfDate.
                    if (changedReportCount > 0)
                    {
                        UpdateVersion();
                    }

                    return operateResultDic;
                }
            }
            finally
            {
                // NotExist, NoAuthority and OutOfDate all count as failures for logging. An
                // empty reportTypes yields an empty dictionary and no log line.
                bool failed = operateResultDic.Values.Any(r => r.OpResult != OperateResult.True);
                // Example: reportTypes {A, B}, A has no report and B audits True. A gets NotExist
                // and B gets True, changedReportCount is 1 so the version is renewed, and because
                // A failed this line is logged with wrongReportTypeCount 1.
                TraceLogger.RecordInfoIf(failed, "Sample.Audit:fail, this is {0}, method is {1}, auditer is {2}, auditTime is {3}, reportTypes is {4}, op is {5}, opresults is {6}, wrongReportTypeCount is {7}, changedReportCount is {8}, resolvingReportCount is {9}.", this, method, auditer, auditTime, string.Join("+", reportTypes), opstate, string.Join("+",operateResultDic), wrongReportTypeCount,changedReportCount,resolvingReportCount);
            }
        }

        #region remove tests out of testitems
        /// <summary>
        /// Drops tests that have not been analysed yet and whose analyse-mode group is no longer
        /// among the groups in remainTestItems. It returns whatever RemoveTests reports.
        /// </summary>
        internal bool RemoveInvalidTestOutOfTestItem()
        {
            lock (this)
            {
                AnalyzeModeGroup[] groups = AnalyzeModeWords.GetGroups(remainTestItems);

                // 1. get the list to be delete
                List<ITest> testsToRemove = new List<ITest>();
                // Tests that already have an AnalyseTime are never removed here, whatever their
                // group.
                List<ITest> testsWithoutAnalyzeTime = Tests.Where(t => !t.AnalyseInfo.AnalyseTime.HasValue).ToList();
                foreach (var test in testsWithoutAnalyzeTime)
                {
                    AnalyzeModeGroup testItemAnalyzeMode = AnalyzeModeWords.GetGroup(test.AnalyseInfo.AnalyseMode);

                    // Example: if remainTestItems only holds BloodRoutine, an unanalysed test
                    // whose mode maps to any other group is collected for removal.
                    if (!groups.Contains(testItemAnalyzeMode))
                    {
                        testsToRemove.Add(test);
                    }
                }

                // 2. delete test from tests
                var changed = RemoveTests(testsToRemove);

                return changed;
            }
        }
        #endregion

        /// <summary>
        /// Replaces version with a fresh GUID string, so any version a caller obtained earlier no
        /// longer matches. No lock is taken here; Audit calls it while already holding lock(this).
        /// </summary>
        internal void UpdateVersion()
        {
            string oldVer = version;
            version = GuidCreator.NewGuid().ToString();

            TraceLogger.RecordInfo("Sample.UpdateVersion:oldVer is {0}, newVer is {1}.", oldVer, version);
        }

        #region 更新应用码
        /// <summary>
        /// Passes a transmission outcome to each test in commTests that this sample owns.
        /// </summary>
        internal void Transmit(List<ITest> commTests, bool isSuccess)
        {
            int unexpectedTestCount = 0;
            bool isCommTestsNull = false;
            try
            {
                // A null list returns at once; the finally block still logs with isCommTestsNull
                // true and a count of 0.
                if (null == commTests)
                {
                    isCommTestsNull = true;
                    return;
                }

                foreach (ITest commTest in commTests)
                {
                    // Ownership is decided by reference identity. Tests owned by another sample
                    // are counted as unexpected and skipped. Owned ITest objects that are not a
                    // Test are skipped without being counted.
                    var isRelated = ReferenceEquals(this, commTest.Owner);
                    unexpectedTestCount += isRelated ? 0 : 1;
                    if (isRelated)
                    {
                        var localTest = commTest as Test;
                        if (localTest != null)
                        {
                            localTest.Transmit(isSuccess);
                        }
                    }
                }
            }
            finally
            {
                TraceLogger.RecordInfo("Sample.Transmit:finished, unexpectedTestCount :{0}, isCommTestsNull : {1}, isSuccess is {2}, commTests.Count is {3}, Identifier is {4}.", unexpectedTestCount, isCommTestsNull, isSuccess, commTests == null ? 0 : commTests.Count, Identifier);
            }
        }

        #endregion
        /// <summary>
        /// Returns false at the first effective report whose state Report.CanEdit rejects for
        /// opstate, and returns that report and its state through the out parameters. Reports that
        /// are not effective are ignored. An empty list gives true with a null report and
        /// SampleState.None.
        /// </summary>
        private static bool CanEdit(List<Report> reports, List<Test> tests, string remainTestItems, SampleOperateState opstate, out Report limitEditReport, out SampleState limitEditReportState)
        {
            limitEditReport = null;
            limitEditReportState = SampleState.None;
            AnalyzeModeGroup[] groups = AnalyzeModeWords.GetGroups(remainTestItems);
            foreach (Report report in reports)
            {
                if (!IsReportEffective(report, tests, groups))
                    continue;

                SampleState state = report.State;
                bool meetEditableSampleState = Report.CanEdit(state, opstate);
                if (!meetEditableSampleState)
                {
                    limitEditReport = report;
                    limitEditReportState = state;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The two checks are independent, so one audit can append both remarks to the same report.
        /// The groups are recomputed from RemainTestItems on each call.
        /// </summary>
        private void CheckAndUpdateRemark(Report report, string reexamAuditRemark, string microCheckAduitRemark, SampleState oldReportState, SampleState newReportState, ReportType reportType)
        {
            var groups = AnalyzeModeWords.GetGroups(this.RemainTestItems).ToList();
            if (report.IsBloodRoutineMeetReexamFilterCondition(groups))
            {
                report.CheckAndAppendRemark(reexamAuditRemark);
            }

            // True only on a transition in this audit. A report that was already MicroCheckAudited
            // before the audit gives false.
            bool isStateChangeToMicroCheckAudited = (oldReportState != SampleState.MicroCheckAudited) && (newReportState == SampleState.MicroCheckAudited);
            if (report.IsBloodRoutineMeetMicroCheckAuditFilterCondition(reportType, isStateChangeToMicroCheckAudited, isMicroChecked, groups, report.Tests))
            {
                report.CheckAndAppendRemark(microCheckAduitRemark);
            }
        }

        private string GetCorrectedEmergencyState(SampleInfo si)
        {
            lock (this)
            {
                // Samples flagged for direct QC transmission always store "Routine", ignoring the
                // emergency state sent by the LIS.
                return isDirectTransmitQC ? "Routine" : si.EmergencyState;
            }
        }

        /// <summary>
        /// Returns true if any effective report's state satisfies IsAudited, and false when
        /// EffectiveReports is null or empty.
        /// </summary>
        private bool HasAuditedOrReported()
        {
            lock (this)
            {
                var effectiveReports = EffectiveReports;
                if(effectiveReports == null)
                {
                    return false;
                }
                bool hasAudited = effectiveReports.Any(r => r.State.IsAudited());
                return hasAudited;
            }
        }       

        private bool SimpleCheckAndUpdateLisInfo(AnalyzerResponse response)
        {
            lock (this)
            {
                // A null response, or one that is not IsOk, returns false and leaves the sample
                // untouched.
                bool updated = (null != response) && response.IsOk;
                if (updated)
                {
                    var sampleInfo = response.SampleInfo;
                    // Only these fields are copied from the LIS sample info; any other field of
                    // this.sampleInfo keeps its current value.
                    this.sampleInfo.SerialNumber = sampleInfo.SerialNumber;
                    this.sampleInfo.SpecimenType = sampleInfo.SpecimenType;
                    this.sampleInfo.RefGroup = sampleInfo.RefGroup;
                    this.sampleInfo.SampleTime = sampleInfo.SampleTime;
                    this.sampleInfo.SubmissionTime = sampleInfo.SubmissionTime;
                    this.sampleInfo.Submiter = sampleInfo.Submiter;
                    this.sampleInfo.EmergencyState = GetCorrectedEmergencyState(sampleInfo);

                    var analyzeInfo = response.AnalyzeInfo;
                    // Remarks go only to the reports that match the groups in the response's
                    // analyse mode.
                    SetReportsRemarkFromLis(analyzeInfo.AnalyseMode, response.ObservationInfo);
                   
                    // The sample stores the result of Clone rather than the response's own
                    // PatientInfo object.
                    this.patientInfo = (PatientInfo)response.PatientInfo.Clone();
                }

                return updated;
            }
        }

        /// <summary>
        /// Sets the LIS observation remark on each report that the given analyse mode maps to. A
        /// null mode or null observation info does nothing.
        /// </summary>
        private void SetReportsRemarkFromLis(string totalAnalyzeMode, ReportObservationInfo observationInfo)
        {
            if (null == totalAnalyzeMode || null == observationInfo)
            {
                return;
            }
            var analyzeMode = totalAnalyzeMode;
            var groups = AnalyzeModeWords.GetGroups(analyzeMode);
            // Distinct makes a report that several groups map to receive the remark once. Types
            // with no report on this sample are skipped by the null-conditional call.
            var reportTypes = groups.Select(g => ReportTypeHelper.GetReport(g)).Distinct();
            foreach (var type in reportTypes)
            {
                var foundRp = GetReportInternal(type);
                foundRp?.SetRemark(observationInfo.Remark);
            }
        }

        /// <summary>
        /// The three updates run in this order, and each takes the lock on its own, so the sequence
        /// as a whole is not atomic.
        /// </summary>
        private void OnResultMergeFinished(string analyzeMode, TestType[] testTypes)
        {
            ReviseTestItemsByResult(analyzeMode, testTypes);
            UpdateQueryStateWhenFinishCount();
            UpdateSampleAlertFlags();
        }

        private void OnCurrentTestChanged()
        {
            UpdateSampleAlertFlags();
        }

        /// <summary>
        /// Advances the query state with FinishCount. When the new state demands it, the sample
        /// becomes Resolved. This method never moves a sample back to unresolved.
        /// </summary>
        private void UpdateQueryStateWhenFinishCount()
        {
            // These defaults are what the finally block logs if FinishCount throws before they are
            // replaced.
            var oldQueryState = SampleQueryState.OK;
            bool occursBreak = false;
            var oldResolveState = ResolvedState.Resolved;
            bool resolveStateChanged = false;
            
            try
            {
                lock (this)
                {
                    oldQueryState = queryState;
                    queryState = queryState.FinishCount(out occursBreak);
                    oldResolveState = resolvedState;
                    bool forceResolve = queryState.ForceResolve();
                    resolvedState = forceResolve ? ResolvedState.Resolved : oldResolveState;
                    resolveStateChanged = oldResolveState != resolvedState;
                }
            }
            finally
            {
                // The method logs only when FinishCount reported a break or the resolve state
                // actually changed.
                bool shouldLog = occursBreak || resolveStateChanged;
                TraceLogger.RecordInfoIf(shouldLog,
                                          "Sample.UpdateQueryStateWhenFinishCount:finished, this is {0}, oldQueryState is {1}, occursBreak is {2}, oldResolveState is {3}, resolveStateChanged is {4}.",
                                            this, oldQueryState, occursBreak, oldResolveState, resolveStateChanged);
            }
        }

        /// <summary>
        /// Removes from remainTestItems the groups that the merged result covers, then lets every
        /// report adjust its state to the new remainder.
        /// </summary>
        private void ReviseTestItemsByResult(string analyzeMode, TestType[] testTypes)
        {
            string oldRemainTestItems = string.Empty;
            try
            {
                oldRemainTestItems = remainTestItems;
                if (AnalyzeModeWords.HasMode(analyzeMode, AnalyzeModeGroup.BloodRoutine))
                {
                    var testItems = AnalyzeModeWords.GetMode(analyzeMode, AnalyzeModeGroup.BloodRoutine);
                    var oldTestItems = AnalyzeModeWords.GetMode(remainTestItems, AnalyzeModeGroup.BloodRoutine);
                    // BloodRoutine is removed only when the remaining BloodRoutine items are
                    // non-empty and IsSubMode accepts them against the items in this result. A
                    // partial result can therefore leave the group pending.
                    if ((!string.IsNullOrEmpty(oldTestItems) && AnalyzeModeWords.IsSubMode(oldTestItems, testItems, true)))
                    {
                        remainTestItems = AnalyzeModeWords.Substract(remainTestItems, AnalyzeModeGroup.BloodRoutine);

                        // Once no BloodRoutine items remain, the BloodRoutine rerun settings are
                        // reset so they do not carry over.
                        if (!AnalyzeModeWords.HasMode(remainTestItems, AnalyzeModeGroup.BloodRoutine))
                        {
                            devicePolicyRB = (RerunDevicePolicy)(-1);
                            diluteRB = false;
                            multiQuantityRB = false;
                        }
                    }
                }

                AnalyzeModeGroup[] groupsExceptReexam = ((AnalyzeModeGroup[])Enum.GetValues(typeof(AnalyzeModeGroup))).ToArray();
                foreach (AnalyzeModeGroup group in groupsExceptReexam)
                {
                    // Every group other than None and BloodRoutine is removed as soon as
                    // analyzeMode contains it. Example: remainTestItems holds BloodRoutine and X,
                    // and analyzeMode holds only X; X is removed and BloodRoutine stays.
                    if (group == AnalyzeModeGroup.None || group == AnalyzeModeGroup.BloodRoutine || !AnalyzeModeWords.HasMode(analyzeMode, group))
                    {
                        continue;
                    }
                    remainTestItems = AnalyzeModeWords.Substract(remainTestItems, group);
                }

                lock (this)
                {
                    // Each report adjusts itself against the merged tests and types, using the
                    // groups left after the subtractions above.
                    reports.ForEach(r => r.AdjustStateAfterResultMerged(tests, testTypes, AnalyzeModeWords.GetGroups(remainTestItems)));
                }
            }
            finally
            {
                TraceLogger.RecordInfo("Sample.ReviseTestItemsByResult:oldRemainTestItems is {0}, newRemainTestItems is {1}, analyzeMode is {2}.", oldRemainTestItems, remainTestItems, analyzeMode);
            }
        }

        private void RaiseRemainTestItemsChanged()
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            EventHandler handler = remainTestItemsChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private TransmitState GetTransmitState()
        {
            lock (this)
            {
                List<AnalyzeModeGroup> groups = AnalyzeModeWords.GetGroups(remainTestItems).ToList();
                List<TransmitState> testTransmitStates = tests.Select(l => l.TransmitState).ToList();
                // The sample's transmit state is derived from every test's transmit state together
                // with the groups still pending in remainTestItems.
                return TransmitStateHelper.GetTransmitState(testTransmitStates, groups);
            }
        }

        /// <summary>
        /// Clears the ReView flag from the parameters of tests whose type maps to one of
        /// reportTypes. It returns true if any such test had a flagged parameter. With null tests
        /// it returns false and leaves customParamResult untouched.
        /// </summary>
        private bool UnauditParam(params ReportType[] reportTypes)
        {
            lock (this)
            {
                bool tag = false;
                if (null == tests)
                {
                    return false;
                }
                IEnumerable<Test> tg = tests.Where(t => reportTypes.Contains(t.Type.GetReport()));
                foreach (Test t in tg)
                {
                    if (null == t.Parameters)
                    {
                        continue;
                    }
                    if (t.Parameters.Exists(p => (p.Status & ParamObjectStatus.ReView) == ParamObjectStatus.ReView))
                    {
                        tag = true;
                        // The flagged test's Parameters is replaced by the collection built by
                        // Parameters.Create with the flag cleared, rather than being edited where
                        // it sits.
                        Parameters ups = Parameters.Create(t.Parameters);
                        ups.ForEach(p => p.Status = p.Status & ~ParamObjectStatus.ReView);
                        t.Parameters = ups;
                    }
                }
                // Custom parameter results are always cleared, whatever reportTypes holds, and
                // they never affect the return value.
                customParamResult.ForEach(p => p.Status = p.Status & ~ParamObjectStatus.ReView);
                return tag;
            }
        }

        internal void UpdateSampleAlertFlags()
        {
            AbnormalAlertType newSampleAlertFlags = AbnormalAlertType.None;
            AbnormalAlertType oldSampleAlertFlags = AbnormalAlertType.None;
            bool alarmChanged = false;
            try
            {
                lock (this)
                {
                    oldSampleAlertFlags = sampleAlertFlags;

                    // The flags are recomputed from the current alarm's abnormal alerts. The field
                    // is written, and the change logged, only when the value differs from before.
                    newSampleAlertFlags = SampleOperateService.Instance.GetAbnormalAlertsType(this.CurrentAlarm.GetAbnormalAlerts());
                    if (oldSampleAlertFlags != newSampleAlertFlags)
                    {
                        sampleAlertFlags = newSampleAlertFlags;           
                        alarmChanged = true;
                    }
                }
            }
            finally
            {
                TraceLogger.RecordInfoIf(alarmChanged, "Sample.UpdateSampleAlertFlags: Old SampleAlertFlags is {0}, new SampleAlertFlags is {1}", oldSampleAlertFlags, newSampleAlertFlags);
            }
        }


        /// <summary>
        /// Each criterion is tried in turn, and the first one that matches returns true. Empty
        /// criteria are skipped. string.Contains is an ordinal, case-sensitive substring test.
        /// </summary>
        public bool IsMatchCondition(DBQueryCondition condition)
        {
            lock (this)
            {
                // The query is lazy, so it is filtered again by ReportNeedMatch for each Any call
                // below.
                IEnumerable<Report> reportsNeedMatch = reports.Where(r => ReportNeedMatch(r, condition));

                if (!string.IsNullOrEmpty(condition.Remark) && reportsNeedMatch.Any(r => r.Remark.Contains(condition.Remark)))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(condition.Auditer) && reportsNeedMatch.Any(r => r.Auditer.Contains(condition.Auditer)))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(condition.Submiter) && sampleInfo.Submiter.Contains(condition.Submiter))
                {
                    return true;
                }

                if ((!string.IsNullOrEmpty(condition.Department) && patientInfo.Department.Contains(condition.Department)) ||
                    (!string.IsNullOrEmpty(condition.Diagnosis) && patientInfo.Diagnosis.Contains(condition.Diagnosis))
                    )
                {
                    return true;
                }

                // This check runs even when condition.Tester is empty; the outcome then depends on
                // IsMatchTester.
                if (tests.Exists(t => t.IsMatchTester(condition.Tester)))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Only an UnCompleted report causes the wait-for-micro-check notification; for any other
        /// state this does nothing.
        /// </summary>
        internal void NotifyReportShiftAuditMethod(Report report)
        {
            if (report.State == SampleState.UnCompleted)
            {
                NotifyReportSetWaitMicroCheck(report);
            }
        }
    }
}

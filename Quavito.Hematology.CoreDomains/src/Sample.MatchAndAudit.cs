/*
 * Merges analyzer output into this sample's tests and handles audit, recovery and parameter edits
 * on them. The batch Match sorts each incoming result by its runtime type and sends blood results
 * to the per-result Match overload, CRP and other results to CheckAndMatch, and smear results to
 * MergeSmear, all into one shared CommonMatchResult. Most methods lock the sample, check that no
 * edit is in progress and that the caller's version is current, then change the tests and call
 * UpdateVersion so that callers holding an older version are refused. Each method sets an
 * isSuccess flag just before its successful return, and a finally block logs the call's state when
 * that flag is still false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CoreDomains
{
    internal partial class Sample : ARWithSnapShot<string, DataSetSnapshot>, ISample
    {
        #region ISample interface
        /// <summary>
        /// Method to match sample and analzye reults.
        /// </summary>
        /// <param name="analyzerResults">The analyzer result need to be processed.</param>
        /// <param name="isReportLatestResult">Is latest result.</param>
        /// <param name="matchedTests">The matched tests.</param>
        /// <param name="isContainBlood">Is result contain blood result.</param>
        /// <returns>The common match result class</returns>
        public CommonMatchResult Match(AnalyzerResults analyzerResults, bool isReportLatestResult, out List<ITest> matchedTests, out bool isContainBlood)
        {
            // The out values start as an empty list and false, so a call whose results hold no
            // blood or matched test still hands back valid values.
            matchedTests = new List<ITest>();
            isContainBlood = false;
            if (analyzerResults == null)
            {
                throw new ArgumentNullException("analyzerResults");
            }

            bool isSuccess = false;
            ITest matchedItem = null;
            List<AnalyzerResultBase> results = null;
            // One CommonMatchResult collects the outcome of every result in the batch; MatchRes is
            // overwritten by each blood result, so the last blood result in the list decides it.
            CommonMatchResult mathRes = new CommonMatchResult();
            try
            {
                // The blood overload called below also locks this; Monitor locks are re-entrant on
                // the same thread, so the nested lock does not deadlock.
                lock (this)
                {
                    // The test list is created lazily, so a sample that has never received a
                    // result can still be matched.
                    if (tests == null)
                    {
                        tests = new List<Test>();
                    }

                    results = analyzerResults.Results;
                    foreach (AnalyzerResultBase tmpResult in results)
                    {
                        if (tmpResult is AnalyzerResult)
                        {
                            // The flag is set for every blood result, including ones the overload
                            // rejects as Redundance or Blocked.
                            isContainBlood = true;
                            mathRes.MatchRes = Match(
                                (tmpResult as AnalyzerResult).SampleInfo,
                                (tmpResult as AnalyzerResult).AnalyzeInfo,
                                (tmpResult as AnalyzerResult).TestParameters,
                                (tmpResult as AnalyzerResult).Alarms,
                                (tmpResult as AnalyzerResult).GraphData,
                                isReportLatestResult,
                                out matchedItem);
                            // The overload leaves matchedItem null when it returns Redundance or
                            // Blocked, so only a filled or newly created test is reported.
                            if (matchedItem != null)
                            {
                                matchedTests.Add(matchedItem);
                            }
                        }
                        else if (tmpResult is AnalyzerCrpResult)
                        {
                            // CRP results are always matched as the latest result, whatever
                            // isReportLatestResult says.
                            CheckAndMatch(mathRes, matchedTests, tmpResult, true);
                            // matchedTests keeps growing across the loop, so once any CRP test has
                            // been added in this batch, every later CRP result also reports
                            // CrpAdded.
                            var tmprbTest = matchedTests.FirstOrDefault(n => n.Type == TestType.Crp);
                            if (tmprbTest != null)
                            {
                                mathRes.MergeCRPRes = MergeCRPResult.CrpAdded;
                            }
                        }
                        else if (tmpResult is AnalyzerSmearResult)
                        {
                            mathRes.MergeSmearRes = this.MergeSmear(tmpResult as AnalyzerSmearResult);
                            // After the smear merge, the sample's test whose type is Smear is
                            // added to the matched list.
                            matchedTests.Add(tests.Find(t => TestType.Smear == t.Type));
                        }
                        else
                        {
                            // CRP and SAA are always treated as latest; any other type follows the
                            // caller's flag. For example, a non-CRP, non-SAA result with
                            // isReportLatestResult false gives isLatest false.
                            bool isLatest = tmpResult.TestType == TestType.Crp || tmpResult.TestType == TestType.SAA;
                            isLatest = isLatest || isReportLatestResult;
                            CheckAndMatch(mathRes, matchedTests, tmpResult, isLatest);
                        }
                    }

                    // The flag is set only after the whole loop, so an exception on any result in
                    // the batch logs the batch as failed.
                    isSuccess = true;
                    return mathRes;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.Match:fail, analyzerResults is {0}, matchedTest is {1}, isSuccess is {2}.",
                        analyzerResults, matchedItem, isSuccess);
                }
            }
        }

        /// <summary>
        /// Matches one blood routine result against this sample. It returns Redundance for a repeat
        /// of an analysis already held, fills an order placeholder when one exists, returns Blocked
        /// when the blood routine tests are full, and otherwise adds a new test.
        /// </summary>
        public MatchResult Match(SampleInfo sampleInfo, AnalyseInfo analyseInfo, Parameters testParams, AbnormalAlarm alarms, GraphData graphData, bool isReportLatestResult, out ITest matchedTest)
        {
            matchedTest = null;
            if (sampleInfo == null)
            {
                throw new ArgumentNullException("sampleInfo");
            }
            if (analyseInfo == null)
            {
                throw new ArgumentNullException("analyseInfo");
            }
            if (testParams == null)
            {
                throw new ArgumentNullException("testParams");
            }
            if (alarms == null)
            {
                throw new ArgumentNullException("alarms");
            }
            if (graphData == null)
            {
                throw new ArgumentNullException("graphData");
            }

            // These locals sit outside the try so the finally block can log the value each check
            // reached before an early return.
            var isSuccess = false;
            var containsDuplicateTest = false;
            Test noResultTest = null;
            var isOrderSampleModeMatch = false;
            var isOrderBloodModeMatch = false;
            var isOrderAnalyzeModeMatch = false;
            var isRBTestsFilled = false;
            try
            {
                lock (this)
                {
                    if (tests == null)
                    {
                        tests = new List<Test>();
                    }

                    // A result counts as a repeat when a blood routine test already has the same
                    // analyse time. The comparison is between nullable values, where two nulls are
                    // equal.
                    containsDuplicateTest = tests.Any(t => TestType.BloodRoutine == t.Type && analyseInfo.AnalyseTime == t.AnalyseInfo.AnalyseTime);

                    if (containsDuplicateTest)
                    {
                        // This return leaves isSuccess false, so a redundant result is logged as a
                        // failure.
                        return MatchResult.Redundance;
                    }

                    // A blood routine test with no analyse time is a placeholder with no result
                    // yet; the incoming result is written into the first such test found.
                    noResultTest = tests.FirstOrDefault(t => TestType.BloodRoutine == t.Type && !t.AnalyseInfo.AnalyseTime.HasValue);

                    if (noResultTest != null)
                    {
                        // The reference group and recheck suggestion are taken from the incoming
                        // sample info into the sample's own info.
                        this.sampleInfo.RefGroup = sampleInfo.RefGroup;
                        this.sampleInfo.IsSuggestRecheck = sampleInfo.IsSuggestRecheck;
                        var test = noResultTest;
                        var noResultAnalyseInfo = (AnalyseInfo)test.AnalyseInfo;
                        // The placeholder's sample, blood and analyse modes are compared with the
                        // result's. If any one differs, for example blood mode, the test is still
                        // filled but the call returns NotMatch.
                        isOrderSampleModeMatch = noResultAnalyseInfo.SampleMode == analyseInfo.SampleMode;
                        isOrderBloodModeMatch = noResultAnalyseInfo.BloodMode == analyseInfo.BloodMode;
                        isOrderAnalyzeModeMatch = noResultAnalyseInfo.AnalyseMode == analyseInfo.AnalyseMode;
                        var isMatch = isOrderSampleModeMatch && isOrderBloodModeMatch && isOrderAnalyzeModeMatch;
                        test.AnalyseInfo = analyseInfo;
                        test.Parameters = testParams;
                        test.FlagAlarms = alarms;
                        // The graph data is held behind a LightWeight wrapper whose factory
                        // returns the same captured instance.
                        test.GraphDataInternal = new LightWeight<GraphData>(graphData, () => graphData);
                        this.OnResultMergeFinished(analyseInfo.AnalyseMode, new TestType[] { test.Type });
                        // analyseInfo.AnalyseTime must have a value here; Value throws on null,
                        // and the finally block then logs the failure.
                        this.UpdateTATTime(analyseInfo.AnalyseTime.Value);
                        matchedTest = test;
                        isSuccess = true;
                        return  isMatch ? MatchResult.Matched : MatchResult.NotMatch;
                    }

                    // When the blood routine tests are full, no new test is created and Blocked is
                    // returned, which is logged because isSuccess stays false.
                    isRBTestsFilled = IsRBTestsFilled;

                    if (isRBTestsFilled)
                    {
                        return MatchResult.Blocked;
                    }

                    this.sampleInfo.IsSuggestRecheck = sampleInfo.IsSuggestRecheck;
                    // A new test is typed Repeated if any blood routine test already exists,
                    // otherwise Matched.
                    ResultType type = (tests != null && tests.Exists(t => TestType.BloodRoutine == t.Type))
                        ? ResultType.Repeated : ResultType.Matched;
                    matchedTest = CreateTest(this, analyseInfo, graphData, testParams, alarms, type);
                    tests.Add(matchedTest as Test);
                    // The test is added to the list before AutoSetCurrentTest runs, so the new
                    // test is one of the candidates it can choose.
                    this.AutoSetCurrentTest(isReportLatestResult, TestType.BloodRoutine);
                    this.OnResultMergeFinished(analyseInfo.AnalyseMode, new TestType[] { matchedTest.Type });
                    this.UpdateTATTime(analyseInfo.AnalyseTime.Value);
                    isSuccess = true;
                    // The test is added in both cases; the result is Duplicate once more than one
                    // blood routine test exists, for example on the second blood result for a
                    // sample.
                    return RBTestCount > 1 ? MatchResult.Duplicate : MatchResult.Matched;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.Match:fail, sampleInfo, analyseInfo is {0}, testParams is {1}, alarms is {2}, graphData is {3}, matchedTest is {4}, containsDuplicateTest is {5}, noResultTest is {6}, isOrderSampleModeMatch is {7}, isOrderBloodModeMatch is {8}, isOrderAnalyzeModeMatch is {9}, isRBTestsFilled is {10}, isSuccess is {11}.",
                        sampleInfo, analyseInfo, testParams, alarms, graphData, matchedTest, containsDuplicateTest, noResultTest, isOrderSampleModeMatch, isOrderBloodModeMatch, isOrderAnalyzeModeMatch, isRBTestsFilled,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Writes audited parameter sets into the tests named by identifier, but only when no
        /// report covering those tests is already audited. Unknown identifiers are skipped rather
        /// than refused.
        /// </summary>
        public OperateResult PartialAudit(string auditer, string version, Dictionary<string, Parameters> parameters)
        {
            if (string.IsNullOrEmpty(auditer))
            {
                throw new ArgumentNullException("auditer");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            var op = SampleOperateState.Idle;
            var checkVersionOK = true;
            var invalidTestCount = 0;
            var forbidReport = ReportType.Unknown;
            var forbidReportState = SampleState.None;
            var isSuccess = false;
            try
            {
                lock (this)
                {
                    op = operateState;
                    // Any operate state other than Idle means another edit is in progress, and the
                    // audit is refused with IsEditting.
                    if (op != SampleOperateState.Idle)
                    {
                        return OperateResult.IsEditting;
                    }

                    checkVersionOK = this.CheckVersionExceptEmpty(version);

                    if (!checkVersionOK)
                    {
                        return OperateResult.OutOfDate;
                    }

                    // Parameters are first collected per resolved test so that the audited-report
                    // check below can refuse the call before any test is changed.
                    var testAndValidParams = new Dictionary<Test, Parameters>();

                    foreach (var testIdAndParameters in parameters)
                    {
                        var t = tests.FirstOrDefault(test => testIdAndParameters.Key == test.Identifier);
                        // An identifier with no matching test is counted and skipped. The call can
                        // still succeed, but the count makes the finally block log it.
                        invalidTestCount += (t == null) ? 1 : 0;

                        if (t != null)
                        {
                            testAndValidParams[t] = (testIdAndParameters.Value);
                        }
                    }

                    // Each resolved test's type is mapped to its report type. If any distinct
                    // report among them is already audited, the call returns Audited with no
                    // parameters written.
                    var types = from test in testAndValidParams.Keys
                                select ReportTypeHelper.GetReport(test.Type) into rt
                                select rt;

                    foreach (var type in types.Distinct())
                    {
                        var st = this.GetReportState(type);
                        if (SampleStateHelper.IsAudited(st))
                        {
                            forbidReport = type;
                            forbidReportState = st;
                            return OperateResult.Audited;
                        }
                    }

                    // Parameters are written only after every report check has passed, so the
                    // audit writes either all the resolved tests or none.
                    foreach (var kvp in testAndValidParams)
                    {
                        kvp.Key.Parameters = kvp.Value;
                    }
                    // OR-ing in Audited marks every custom parameter result as audited while
                    // keeping the other status bits it already has.
                    this.customParamResult.ForEach(p =>
                    {
                        p.Status |= ParamObjectStatus.Audited;
                    });
                    UpdateVersion();
                    isSuccess = true;
                    return OperateResult.True;
                }
            }
            finally
            {
                // The log is written both on failure and on a success in which some identifiers
                // were not found.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || invalidTestCount > 0, "Sample.PartialAudit:fail or unexpected, this is {0}, auditer is {1}, op is {2}, checkVersionOK is {3}, invalidTestCount is {4}, forbidReport is {5}, forbidReportState is {6}, isSuccess is {7}.",
                    this, auditer, op, checkVersionOK,
                    invalidTestCount,
                    forbidReport, forbidReportState,
                    isSuccess);
            }
        }

        public ReportsUnauditOperationResult Unaudit(string version, params ReportType[] reportTypes)
        {
            // The partial-audit configuration is read on every call and passed with the version
            // and report types to UnauditInternal.
            return this.UnauditInternal(
                version,
                ConfigProvider.ReadConfig<PartialAuditConfig>(),
                reportTypes);
        }

        /// <summary>
        /// Undoes user edits on the chosen tests. Parameters flagged Modify or Modified are
        /// dropped, and the rest are reset to their original result and flag. A blood routine test
        /// left with no parameters may then be removed.
        /// </summary>
        public OperateResult Recover(string version, List<string> testIds)
        {
            var opSampleState = SampleOperateState.Idle;
            var checkVersionOK = false;
            Report limitRecoveringReport = null;
            SampleState limitRecoveringReportState = SampleState.None;
            var nooriginResult = false;
            var removingTestCount = 0;
            var needUpdate = false;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    opSampleState = operateState;

                    if (opSampleState != SampleOperateState.Idle)
                    {
                        return OperateResult.IsEditting;
                    }

                    // Unlike PartialAudit, this uses CheckVersion rather than
                    // CheckVersionExceptEmpty.
                    checkVersionOK = this.CheckVersion(version);

                    if (!checkVersionOK)
                    {
                        return OperateResult.OutOfDate;
                    }

                    // This query is deferred, so it is evaluated again by each loop below. The
                    // test list does not change between the two loops, because RemoveTests runs
                    // only after both.
                    var targetTests = from test in tests
                                      where testIds.Contains(test.Identifier)
                                      select test;
                    var typesOfTest = from targetTest in targetTests select ReportTypeHelper.GetReport(targetTest.Type) into reportType select reportType;
                    foreach (var reportType in typesOfTest.Distinct()) {
                        var report = this.GetReportInternal(reportType);

                        var reportState = (report == null)
                            ? SampleState.None
                            : report.State;
                        // Recovery needs every report involved to exist and to allow editing. A
                        // missing report or a state Report.CanEdit rejects returns NoAuthority
                        // before any parameter is touched.
                        var forbid = (report != null) && Report.CanEdit(reportState);

                        if (!forbid)
                        {
                            limitRecoveringReport = report;
                            limitRecoveringReportState = reportState;
                            return OperateResult.NoAuthority;
                        }
                    }

                    var tobeRemovedTests = new List<ITest>();
                    foreach (var targetTest in targetTests)
                    {
                        var parameters = targetTest.ParametersInCurrentUnit;

                        if (parameters.Count > 0)
                        {
                            needUpdate = true;
                            // The loop walks backwards because parameters are removed inside it.
                            // Removing the item at index p leaves the indexes below p unchanged.
                            for (var p = parameters.Count - 1; p >= 0; p--)
                            {
                                var tobeRecoveredParam = parameters[p];
                                // A parameter whose flag has either the Modify or the Modified bit
                                // is removed outright rather than restored.
                                if ((ParamFlag.Modify == (tobeRecoveredParam.Flag & ParamFlag.Modify))
                                    || (ParamFlag.Modified == (tobeRecoveredParam.Flag & ParamFlag.Modified)))
                                {
                                    parameters.Remove(tobeRecoveredParam);
                                }
                                else
                                {
                                    // A parameter with no original result cannot be restored, so
                                    // the whole call returns False and the version is not updated.
                                    if (tobeRecoveredParam.OrgResult == null)
                                    {
                                        nooriginResult = true;
                                        return OperateResult.False;
                                    }

                                    // Restoring copies back the original result and flag and
                                    // clears the status, which also drops an Audited mark.
                                    tobeRecoveredParam.Result = tobeRecoveredParam.OrgResult;
                                    tobeRecoveredParam.Flag = tobeRecoveredParam.OrgFlag;
                                    tobeRecoveredParam.Status = ParamObjectStatus.None;
                                }
                            }

                            // The edited list is assigned back through the Parameters setter.
                            targetTest.Parameters = parameters;

                            // A blood routine test left with no parameters is removed only if it
                            // has an analyse time and an empty analyse mode. For example, a test
                            // whose parameters all carried Modify and whose AnalyseMode is empty
                            // is queued here.
                            if ((TestType.BloodRoutine == targetTest.Type) && (parameters.Count <= 0))
                            {
                                if (targetTest.AnalyseInfo.AnalyseTime.HasValue && string.IsNullOrEmpty(targetTest.AnalyseInfo.AnalyseMode))
                                {
                                    tobeRemovedTests.Add(targetTest);
                                }
                            }
                        }
                    }

                    removingTestCount = tobeRemovedTests.Count;

                    // needUpdate is true when any target test had parameters or RemoveTests
                    // reports success, so the version changes only when something may have
                    // changed.
                    var removeOK = RemoveTests(tobeRemovedTests);
                    needUpdate |= removeOK;
                    if (needUpdate)
                    {
                        UpdateVersion();
                    }

                    isSuccess = true;
                    return OperateResult.True;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Sample.Recover:fail, this is {0}, curopstate is {1}, checkVersionOK is {2}, limitRecoveringReport is {3}, limitRecoveringReportState is {4}, nooriginResult is {5}, removingTestCount is {6}, needUpdate is {7}.",
                    this,
                    opSampleState, checkVersionOK,
                    limitRecoveringReport, limitRecoveringReportState,
                    nooriginResult,
                    removingTestCount,
                    needUpdate);
            }
        }

        /// <summary>
        /// Locks SyncObj rather than the sample itself. It returns false when no report has this
        /// type, and updates the version only when the report's SetsReport returns true.
        /// </summary>
        public bool SetsReport(ReportType reportType)
        {
            lock (this.SyncObj)
            {
                var report = reports.FirstOrDefault(r => r.Type == reportType);
                var set = (report != null) && report.SetsReport();
                if (set == true)
                {
                    UpdateVersion();
                }
                return set;
            }
        }

        /// <summary>
        /// Sets the micro check verify info on the first current test only. It returns false and
        /// logs when there is no current test.
        /// </summary>
        public bool EditMicroCheckVerifyInfo(MicroCheckVerifyInfo microCheckVerifyInfo)
        {
            bool isSuccess = false;
            var op = false;
            try
            {
                lock (this)
                {
                    if (CurrentTests.Count > 0)
                    {
                        CurrentTests[0].MicroCheckVerifyInfo = microCheckVerifyInfo;
                        op = true;
                        isSuccess = true;
                    }
                    return op;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.EditMicroCheckVerifyInfo, this is {0}, microParams is {1}, isSuccess is {2}.",
                            this, microCheckVerifyInfo, isSuccess);
                }
            }
        }

        /// <summary>
        /// Method to edit testparameters.
        /// </summary>
        /// <param name="dict"> Dictionary of test with guid as a key and parameter as value for each
        /// modified test.</param>
        /// <param name="microParams">Mirco check parameters.</param>
        /// <param name="rbId">Identifier of the RB test created with the micro check parameter.</param>
        /// <returns>True if params are set else false.</returns>
        public bool EditTestParameters(Dictionary<string, Parameters> dict, Parameters microParams, out string rbId)
        {
            bool isSuccess = false;
            var op = false;
            rbId = string.Empty;
            try
            {
                lock (this)
                {
                    // Every identifier must name an existing test before anything is written, so
                    // an unknown key leaves all tests unchanged. An empty dictionary passes this
                    // check.
                    var isValid = dict.Keys.All(id => tests.Exists(t => t.Identifier == id));
                    if (!isValid)
                    {
                        return false;
                    }

                    foreach (var kvp in dict)
                    {
                        // After the check above this lookup always finds a test; the null test
                        // only guards the assignment.
                        var test = tests.FirstOrDefault(t => t.Identifier == kvp.Key);
                        if (test != null)
                        {
                            test.Parameters = kvp.Value;
                        }
                    }

                    // When the sample has no blood routine test and micro parameters are given, a
                    // blood routine test is built from them, with the sample's analyse time and
                    // empty graph and alarm data. Its identifier is returned through rbId, which
                    // otherwise stays empty.
                    if (!tests.Exists(t => TestType.BloodRoutine == t.Type)
                        && null != microParams && microParams.Count > 0)
                    {
                        var analyseInfo = new AnalyseInfo()
                        {
                            AnalyseTime = this.SampleAnalyzeTime
                        };
                        var test = CreateTest(
                            this,
                            analyseInfo,
                            new GraphData(),
                            microParams,
                            new AbnormalAlarm(),
                            ResultType.Matched);
                        tests.Add(test);

                        rbId = test.Identifier;
                    }
                    op = true;
                    isSuccess = true;
                    return op;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.EditTestParameters, this is {0},dict is {1}, microParams is {2}, rbId is {3}, isSuccess is {4}.",
                            this, dict, microParams, rbId, isSuccess);
                }
            }
        }

        /// <summary>
        /// Method to update the parameter reference limits of the tests.
        /// </summary>
        /// <param name="paraRefLimit">Dictionary of test with parameter reference limits.</param>
        /// <returns> True if the reference limits are updated else false.</returns>
        public bool UpdateParamRefLimits(Dictionary<ITest, Dictionary<string, ParamObject>> paraRefLimit)
        {
            // Applies new reference limits to copies of each listed test's parameters, then writes
            // all the copies through EditTestParameters. If any update fails, nothing is written.
            bool isSuccess = false;
            var canModify = true;
            var refAndParam = new Dictionary<string, Parameters>();
            try
            {
                lock (this)
                {
                    // The loop goes over the sample's tests, not the dictionary, so keys that are
                    // not tests of this sample are ignored.
                    foreach (Test test in this.tests)
                    {
                        var refLimit = paraRefLimit.ContainsKey(test) ? paraRefLimit[test] : null;
                        if (refLimit != null)
                        {
                            // A clone is edited so that a failure part way through leaves the
                            // tests' own parameters unchanged.
                            var newParam = (Parameters)test.ParametersInCurrentUnit.Clone();
                            canModify = RefGroupHelper.UpdateParamRefLimits(refLimit, newParam);
                            if (!canModify)
                            {
                                // The first update that RefGroupHelper refuses stops the loop, and
                                // canModify stays false so no edit is made.
                                break;
                            }
                            refAndParam.Add(test.Identifier,newParam);
                        }
                    }
                    if (canModify)
                    {
                        // Passing null micro parameters means EditTestParameters never creates a
                        // blood routine test here. Its lock on this re-enters the lock already
                        // held.
                        isSuccess = EditTestParameters(refAndParam, null, out var _);
                    }
                    else
                    {
                        // When the refusal path is taken, isSuccess stays false, so the finally
                        // block logs a second line for the same failure.
                        GenericLogger<TraceLogger>.RecordInfo("Sample.UpdateParamRefLimits fail, this is {0},dict is {1}.", this, paraRefLimit);
                    }

                    return isSuccess;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.UpdateParamRefLimits, this is {0},dict is {1}.",
                            this, paraRefLimit);
                }
            }
        }

        /// <summary>
        /// Method to edit microparams.
        /// </summary>
        /// <param name="parameters"> Parameters users modified.</param>
        /// <returns>True if microparams is set else false.</returns>
        public bool EditMicroParameters(Parameters parameters)
        {
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // The micro check result reference is replaced as given, and the method
                    // returns true whenever no exception is thrown.
                    microCheckResult = parameters;
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.EditTestParameters, this is {0},isSuccess is {1}.",
                            this, isSuccess);
                }
            }
        }
        #endregion

    }
}

/*
 * Merges analyzer results into a sample's tests, picks the current test for each report, and keeps
 * the sample's danger flag up to date. CheckAndMatch looks up a match routine in matchRoutines by
 * the result's test type and runs it under lock(this). When that routine returns an entry with a
 * matched test, CheckAndMatch raises the merge notification, updates the TAT time and may move the
 * current test to the newest result. MatchCommon is a generic routine that takes a creator
 * delegate (such as CreateEmptyTest) and a filler delegate (such as FillCrpTest) to build or fill
 * a test. The instance methods share this.tests and this.reports under lock(this), but the static
 * helpers take no lock of their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    internal partial class Sample : ARWithSnapShot<string, DataSetSnapshot>, ISample
    {
        /// <summary>
        /// Returns the tests whose Identifier matches each id, in the order the ids are given.
        /// Unknown ids are skipped, and a repeated id adds the same test twice. For example, ids
        /// [a, x, b] with x unknown give [testA, testB] and log testNotExist as true. Null tests or
        /// null ids give an empty list.
        /// </summary>
        public List<ITest> GetTestByTestIds(IEnumerable<string> testIds)
        {
            var ret = new List<ITest>();
            var testNotExist = false;
            var hasException = false;
            var success = false;
            try
            {
                lock (this)
                {
                    if (this.tests == null || testIds == null)
                    {
                        // The hasException flag marks null input here, not a caught exception. A
                        // real exception also leaves success false, so the finally block logs in
                        // both cases.
                        hasException = true;
                        return ret;
                    }
                    foreach (var testId in testIds)
                    {
                        var test = this.tests.FirstOrDefault(t => t.Identifier == testId);
                        if (test != null)
                        {
                            ret.Add(test);
                        }
                        else
                        {
                            testNotExist = true;
                        }
                    }
                }
                // Success is decided only after the whole loop, so a single missing id is enough
                // to trigger the failure log.
                success = !testNotExist && !hasException;
                return ret;
            }
            finally
            {
                if (!success)
                {
                    TraceLogger.RecordInfo("Sample.GetTestByTestType: failed, this is {0}, testNotExist is {1}, hasException is {2}.", this, testNotExist, hasException);
                }
            }
        }

        /// <summary>
        /// Does nothing unless isReportLatestResult is true. For each given type, if the sample has
        /// a report for it that is not yet audited, the test of that type with the latest
        /// AnalyseTime becomes current through SetCurrentTest. Failed SetCurrentTest calls are
        /// counted and logged. CheckAndMatch calls this while already holding lock(this), and the
        /// nested lock is fine because C# monitors are reentrant.
        /// </summary>
        public void AutoSetCurrentTest(bool isReportLatestResult, params TestType[] testTypes)
        {
            int autoSetFailCount = 0;
            try
            {
                if (!isReportLatestResult)
                {
                    return;
                }

                lock (this)
                {
                    foreach (var testType in testTypes)
                    {
                        //找到测试类型的最新报告
                        var reportType = ReportTypeHelper.GetReport(testType);
                        var report = GetReportInternal(reportType);
                        if (report != null)
                        {
                            //如果没有通过涟检,并且允许lastest
                            if (!report.State.IsAudited())
                            {
                                var ts = this.tests.Where(t => t.Type == testType);
                                Test lastest = null;
                                foreach (var test in ts)
                                {
                                    if (lastest == null)
                                    {
                                        lastest = test;
                                    }
                                    else
                                    {
                                        // The comparison is strict, so on equal analyse times the
                                        // test found first in this.tests is kept. For example,
                                        // tests at 10:00 and 10:05 pick 10:05.
                                        if (test.AnalyseInfo.AnalyseTime > lastest.AnalyseInfo.AnalyseTime)
                                        {
                                            lastest = test;
                                        }
                                    }
                                }
                                if (lastest != null)
                                {
                                    var id = lastest.Identifier;
                                    var ret = this.SetCurrentTest(id);
                                    autoSetFailCount += ret ? 0 : 1;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                TraceLogger.RecordInfoIf(autoSetFailCount > 0,
                    "Sample.AutoSetCurrentTest:fail, this is {0}, isReportLatestResult is {1}, testTypes is {2}, autoSetFailCount is {3}.",
                    this, isReportLatestResult, string.Join("+", testTypes), autoSetFailCount);
            }
        }

        /// <summary>
        /// The test argument is not used; the result is true when RBTestCount is 0 or 1.
        /// </summary>
        public bool IsFirstBloodRoutineTest(ITest test)
        {
            return this.RBTestCount <= 1;
        }

        /// <summary>
        /// Sets isDanger when any parameter of any current test has bit 2 set in its Status. For
        /// example, Status 3 gives 3 &amp; 2 = 2, which counts as danger, while Status 1 gives 0.
        /// When CurrentTests is null, isDanger keeps its previous value.
        /// </summary>
        internal void FreshDanger()
        {
            var currentTests = CurrentTests;
            if (currentTests != null)
            {
                var danger = false;
                foreach (var t in currentTests)
                {
                    foreach (ParamObject param in t.Parameters)
                    {
                        int isEffect = 2 & (int)param.Status;
                        if (2 == isEffect)
                        {
                            danger = true;
                            // Stops scanning at the first flagged parameter; the check after the
                            // inner loop then leaves the outer loop too.
                            break;
                        }
                    }
                    if (danger)
                    {
                        break;
                    }
                }

                this.isDanger = danger;
            }
        }

        /// <summary>
        /// Adds one placeholder test for each analysis-mode group whose test type the sample lacks.
        /// Only types with an entry in orderTestCreators get one. If two groups map to the same
        /// type, the second is skipped because the first was just added. Each creator gets the mode
        /// that belongs to its own group.
        /// </summary>
        private static void CreateAndAddOrderTests(Sample sample, AnalyseInfo orderai, string totalAnalyzeModes)
        {
            var groups = AnalyzeModeWords.GetGroups(totalAnalyzeModes);

            foreach (var group in groups)
            {
                var testType = TestTypeHelper.GetTest(group);
                if (!sample.tests.Any(t => t.Type == testType))
                {
                    var creator = orderTestCreators.ContainsKey(testType)
                        ? orderTestCreators[testType]
                        : null;
                    if (null != creator)
                    {
                        var mode = AnalyzeModeWords.GetMode(totalAnalyzeModes, group);
                        var test = creator(sample, orderai, mode);
                        sample.tests.Add(test);
                    }
                }
            }
        }

        /// <summary>
        /// A missing report gives OperateResult.False instead of throwing.
        /// </summary>
        private static OperateResult Unaudit(AnalyzeModeGroup[] testItems, Report report)
        {
            if (report != null)
            {
                return report.Unaudit(testItems);
            }
            else
            {
                return OperateResult.False;
            }
        }

        /// <summary>
        /// Checks by the report's type only; see the ReportType overload.
        /// </summary>
        private static bool IsReportEffective(Report report, IList<Test> tests, AnalyzeModeGroup[] remainingTestItems)
        {
            return IsReportEffective(report.Type, tests, remainingTestItems);
        }

        /// <summary>
        /// Builds a new test with a fresh GUID id and always the BloodRoutine type, whatever the
        /// analyse info holds. The graph data goes into a LightWeight wrapper whose loader returns
        /// the same object.
        /// </summary>
        private static Test CreateTest(ISample owner, AnalyseInfo analyseInfo, GraphData graphData, Parameters testParams, AbnormalAlarm alarms, ResultType state)
        {
            string id = GuidCreator.NewGuid().ToString();
            var test = new Test(owner, id);
            test.State = state;
            test.Type = TestType.BloodRoutine;
            test.AnalyseInfo = analyseInfo;
            test.GraphDataInternal = new LightWeight<GraphData>(graphData, () => graphData);
            test.Parameters = testParams;
            test.FlagAlarms = alarms;
            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);
            return test;
        }

        /// <summary>
        /// Builds an order test that has no results yet: state Matched, empty Parameters and
        /// AbnormalAlarm, SmearResult.None. A null graph leaves GraphDataInternal null instead of
        /// wrapping null.
        /// </summary>
        private static Test CreateOrderTestCommon<TAnalyzeInfo>(Sample owner, TestType type, TAnalyzeInfo analyzeInfo, GraphData gd)
            where TAnalyzeInfo : AnalyseInfoBase
        {
            string id = GuidCreator.NewGuid().ToString();
            var test = new Test(owner, id);
            test.Type = type;
            test.State = ResultType.Matched;
            test.AnalyseInfo = analyzeInfo;
            test.GraphDataInternal = gd == null ? null : new LightWeight<GraphData>(gd, () => gd);
            test.Parameters = new Parameters();
            test.FlagAlarmInternal = new AbnormalAlarm();
            test.SmearResult = SmearResult.None;
            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);
            return test;
        }

        /// <summary>
        /// Returns true when any test, or any remaining test-item group, maps to the given report
        /// type. Empty tests and empty items give false.
        /// </summary>
        internal static bool IsReportEffective(ReportType report, IEnumerable<ITest> tests, AnalyzeModeGroup[] remainingTestItems)
        {
            //是否存在新报告
            return
                tests.Any(t => report == ReportTypeHelper.GetReport(t.Type))
                ||
                //是否存在剩余项目报告
                remainingTestItems.Any(g => report == ReportTypeHelper.GetReport(g));
        }

        /// <summary>
        /// A null or empty ReportTypes list in the condition means no filter, so every report
        /// matches.
        /// </summary>
        internal static bool ReportNeedMatch(Report report, DBQueryCondition condition)
        {
            var cReports = condition.ReportTypes;
            return cReports == null || cReports.Count <= 0 || cReports.Contains(report.Type);
        }

        //辅助函数

        internal void VisitReportRelatedTests(ReportType reportType, Action<IEnumerable<Test>> visitor)
        {
            // The Where query is lazy, so the visitor must enumerate it inside the callback while
            // the lock is held. A null tests list skips the visitor entirely.
            IEnumerable<Test> ts;
            lock (this)
            {
                ts = this.tests == null ? null : this.tests.Where(t => (ReportTypeHelper.GetReport(t.Type) == reportType));
                if (ts != null)
                {
                    visitor(ts);
                }
            }
        }

        internal void VisitRemainingTestItems(ReportType reportType, Action<IEnumerable<AnalyzeModeGroup>> visitor)
        {
            lock (this)
            {
                // Unlike the tests visitor, this one always runs the visitor, possibly with an
                // empty sequence, and the filtered groups are also lazy.
                var groups = AnalyzeModeWords.GetGroups(this.remainTestItems);
                var gs = groups.Where(m => ReportTypeHelper.GetReport(TestTypeHelper.GetTest(m)) == reportType);
                visitor(gs);
            }
        }

        /// <summary>
        /// A null or empty version passes without calling CheckVersion.
        /// </summary>
        internal bool CheckVersionExceptEmpty(string version)
        {
            return string.IsNullOrEmpty(version) || CheckVersion(version);
        }

        /// <summary>
        /// Returns the first report of the type, or null when none exists; the lock can nest inside
        /// callers that already hold it.
        /// </summary>
        internal Report GetReportInternal(ReportType reportType)
        {
            Report ret;
            lock (this)
            {
                ret = this.reports.FirstOrDefault(r => r.Type == reportType);
            }
            return ret;
        }

        /// <summary>
        /// Creates only the shell of a test: a GUID id and the result's type, with the
        /// ThirdPartyScanning subclass used for that type. States, analyse info and data are set
        /// later by a filler.
        /// </summary>
        internal static Test CreateEmptyTest(Sample owner, AnalyzerResultBase result)
        {
            Test t = null;
            var id = GuidCreator.NewGuid().ToString();
            TestType testType = result.TestType;
            switch (testType)
            {
                case TestType.ThirdPartyScanning:
                    t = new ThirdPartyScanningTest(owner, id);
                    t.Type = testType;
                    break;

                default:
                    t = new Test(owner, id);
                    t.Type = testType;
                    break;
            }
            return t;
        }

        internal static void FillTestBasicInfoCommon(Test test, AnalyzerResultBase result, ResultType testState)
        {
            test.State = testState;
            test.AnalyseInfo = result.GetAnalyseInfo<AnalyseInfoBase>();
        }

        internal static void FillTestStatesCommon(Test test, AnalyzerResultBase result)
        {
            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);
        }

        /// <summary>
        /// Fills the A1c test from the result's own Parameters, alarms and graph data, and sets the
        /// state through the common helpers.
        /// </summary>
        internal static void FillA1cTest(Sample sample, Test test, AnalyzerA1cResult result, ResultType testState)
        {
            FillTestBasicInfoCommon(test, result, testState);
            test.Parameters = result.Parameters;
            test.FlagAlarms = result.Alaram;
            GraphData graphData = result.GraphData;
            test.GraphDataInternal = new LightWeight<GraphData>(graphData, () => graphData);
            FillTestStatesCommon(test, result);
        }

        /// <summary>
        /// Returns without filling if the sample, test or result is null. It stores a clone of the
        /// CRP analyse info rather than the result's own object, marks the test as printed, and
        /// copies the sample's CRP correction info.
        /// </summary>
        internal static void FillCrpTest(Sample sample, Test test, AnalyzerCrpResult result, ResultType testState)
        {
            if (sample == null || test == null || result == null)
            {
                return;
            }
            test.State = testState;
            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);
            test.AnalyseInfo = (CrpAnalyseInfo)result.AnalyzeInfo.Clone();
            test.Parameters = result.Parameters;
            test.FlagAlarms = result.Alaram;
            test.PrintState = TestPrintState.HasPrinted;
            test.CorrectInfo = sample.CrpCorrectInfo;
        }

        /// <summary>
        /// Fills an SAA test the same way as the CRP filler but without correction info, and casts
        /// the cloned info to AnalyseInfo.
        /// </summary>
        internal static void FillSaaTest(Sample sample, Test test, AnalyzerSaaResult result, ResultType testState)
        {
            if (sample == null || test == null || result == null)
            {
                return;
            }
            test.State = testState;
            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);
            test.AnalyseInfo = (AnalyseInfo)result.AnalyzeInfo.Clone();
            test.Parameters = result.Parameters;
            test.FlagAlarms = result.Alaram;
            test.PrintState = TestPrintState.HasPrinted;
        }

        /// <summary>
        /// If no routine is registered for the result's type, this logs and returns without adding
        /// a status entry. A null entry from the routine also adds nothing.
        /// </summary>
        internal void CheckAndMatch(CommonMatchResult status, List<ITest> matchedTests, AnalyzerResultBase result, bool setLastestReportTest)
        {
            var testType = result.TestType;
            var doMatch = matchRoutines.ContainsKey(testType) ? matchRoutines[testType] : null;
            if (doMatch == null)
            {
                TraceLogger.RecordInfo("Sample.Match:unexpected, this is {0}, result is {1}", this, result);
                return;
            }
            lock (this)
            {
                var ret = doMatch(this, result);
                if (ret == null)
                {
                    return;
                }
                // The entry is recorded even when no test matched, so callers still see outcomes
                // such as Duplicate.
                status.Entries.Add(ret);
                if (ret.MatchedTestInternal != null)
                {
                    matchedTests.Add(ret.MatchedTestInternal);
                }

                if (ret.MatchedTestInternal != null)
                {
                    var aInfo = result.GetAnalyseInfo<AnalyseInfoBase>();
                    // Null analyse info gives an empty mode and skips the TAT update.
                    var analyzeMode = aInfo == null ? string.Empty : aInfo.AnalyseMode;
                    var analyzeTime = aInfo == null ? (DateTime?)null : aInfo.AnalyseTime;
                    this.OnResultMergeFinished(analyzeMode, new TestType[] { result.TestType });
                    if (analyzeTime.HasValue)
                    {
                        UpdateTATTime(analyzeTime);
                    }
                    AutoSetCurrentTest(setLastestReportTest, result.TestType);
                }
            }
        }

        /// <summary>
        /// Counts only analysed tests of the type, meaning those with an AnalyzeTime, so
        /// placeholders never count. For example, with maxTestCount 3 and three analysed tests, the
        /// result is true.
        /// </summary>
        private static bool CheckTestsOverflow(List<Test> tests, TestType testType, int maxTestCount)
        {
            int c = tests.Count(t => t.Type == testType && t.AnalyzeTime.HasValue);
            return c >= maxTestCount;
        }

        /// <summary>
        /// When the type is full and repeat results are not supported, this removes the oldest
        /// analysed test to make room. For example, with a maximum of 2 and tests at 9:00 and 9:30,
        /// the 9:00 test is removed. When repeats are supported nothing is removed, so the second
        /// overflow check in MatchCommon reports SampleMode.
        /// </summary>
        private static void MaintainTestsCollection(bool isSupportRepeatResult, List<Test> tests, TestType testType, int maxTestCount)
        {
            if (!CheckTestsOverflow(tests, testType, maxTestCount))
            {
                return;
            }

            var first = tests.Where(t => t.Type == testType && t.AnalyzeTime.HasValue).OrderBy(t => t.AnalyzeTime).FirstOrDefault();
            if (!isSupportRepeatResult && first != null)
            {
                tests.Remove(first);
            }
        }

        /// <summary>
        /// Merges one result into sample.tests in a fixed order: duplicate check, trimming,
        /// overflow check, then reusing or creating a test and filling it. The finally block logs
        /// whenever the entry fails IsOK, including when an exception stops it partway.
        /// </summary>
        internal static CommonMatchSampleResultEntry MatchCommon<TAnalyzerResult>(Sample sample
            , TAnalyzerResult testResult
            , Func<Sample, TAnalyzerResult, Test> creator
            , Action<Sample, Test, TAnalyzerResult, ResultType> filler 
            , int maxTestCount
            , bool isSupportRepeatResult
            ) where TAnalyzerResult : AnalyzerResultBase
        {
            var testType = testResult.TestType;
            var analyzeTime = testResult.AnalyzeTime;
            var analyzedCount = 0;
            var ret = new CommonMatchSampleResultEntry();
            try
            {
                sample.tests = sample.tests == null ? new List<Test>() : sample.tests;
                // A result is a duplicate when a test of the same type already has exactly its
                // AnalyzeTime, for example a second arrival of the 10:05 result. The sample's
                // tests are then left unchanged.
                var firstSameTest = sample.tests.Any(t => testType == t.Type && t.AnalyzeTime == testResult.AnalyzeTime);
                if (firstSameTest)
                {
                    ret.MatchResult = MatchResult.Duplicate;
                    return ret;
                }

                MaintainTestsCollection(isSupportRepeatResult, sample.tests, testType, maxTestCount);

                var testsOverflow = CheckTestsOverflow(sample.tests, testType, maxTestCount);
                if (testsOverflow)
                {
                    ret.MatchResult = MatchResult.SampleMode;
                    return ret;
                }

                var analyzed = sample.tests.Any(t => t.Type == testType && t.AnalyzeTime.HasValue);
                // A test of the type with no AnalyzeTime, such as an order placeholder, is filled
                // in place instead of creating a new one.
                var preDefinedTest = sample.tests.FirstOrDefault(t => testType == t.Type && !t.AnalyzeTime.HasValue);
                // Any earlier analysed test of the type makes this result Repeated; otherwise it
                // is Matched.
                var testState = analyzed ? ResultType.Repeated : ResultType.Matched;
                var test = preDefinedTest != null ? preDefinedTest : creator(sample, testResult);
                filler(sample, test, testResult, testState);
                // Only newly created tests are added, because a reused placeholder is already in
                // the list.
                if (preDefinedTest == null)
                {
                    sample.tests.Add(test);
                }
                
                ret.MatchResult = MatchResult.Matched;
                ret.MatchedTestInternal = test;
                return ret;
            }
            finally
            {
                var success = ret != null && ret.MatchResult.IsOK();
                TraceLogger.RecordInfoIf(!success, "Sample.MatchCommon:fail, testType is {0}, analyzeTime is {1}, analyzedCount is {2}, ret is {3}.", testType, analyzeTime, analyzedCount, ret);
            }
        }
    }
}

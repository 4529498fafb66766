/*
 * Moves analyzer results from existing samples onto a new sample ID and then tidies up the samples
 * they came from. PrepareMergeResults turns each source test into a result through a creator
 * looked up by test type and appends it to a caller-owned list. MergeResults applies a merger,
 * also looked up by test type, for each result in that list onto a PrepareSampleState, whose
 * Sample PrepareOrderSample may fill by ordering a sample for the new ID. The ToNonInfo*
 * converters have the creator's delegate shape: each copies an origin test's analysis info,
 * parameters or scan data into a Modify* result bound to the new SampleInfo, and returns null when
 * no analysis time is recorded. The same results list feeds the user-log and operate-history
 * helpers. MaintainModifiedSamples then strips the moved tests from the source samples and deletes
 * each sample or recalculates and updates it.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.UserLogService;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 标本管理应用层
    /// </summary>
    partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        /// <summary>
        /// Returns true when any analyze-mode group among the new results also occurs among the
        /// groups parsed from the remaining test items. For example, if the remaining items give
        /// groups {A, B} and the results give {B}, the intersection has one element and the answer
        /// is true. Results whose mode maps to None are dropped, so a list of only such results
        /// gives false.
        /// </summary>
        private static bool NeedReviseAfterMergeResults(TestItems remainingTestItems, List<AnalyzerResultBase> results)
        {
            // Declared outside the try so the finally log can report it; if results is null, Count
            // throws and the log shows 0.
            int resultsCount = 0;
            try
            {
                resultsCount = results.Count;
                List<AnalyzeModeGroup> remainingItemGroups = AnalyzeModeWords.GetGroups(remainingTestItems.RemainTestItemsString).Distinct().ToList();
                List<AnalyzeModeGroup> newItemGroups = results.Select(r => AnalyzeModeWords.GetGroup(r.AnalyzeMode))
                    .Where(g => g != AnalyzeModeGroup.None).Distinct().ToList();
                // Any shared group is enough; the finally block logs on every exit, including
                // exceptions, because it uses RecordInfo rather than RecordInfoIf.
                return newItemGroups.Intersect(remainingItemGroups).Count() > 0;
            }
            finally
            {
                TraceLogger.RecordInfo("SampleManageApp.NeedReviseAfterMergeResults:finished, remainingTestItems is {0}, resultsCount is {1}.",
                    remainingTestItems, resultsCount);
            }
        }

        /// <summary>
        /// Appends converted results to the caller's list and reports whether that list ends up
        /// non-empty. The check counts the whole list, so entries already present before the call
        /// also make it return true.
        /// </summary>
        private static bool PrepareMergeResults(SampleInfo newSampleInfo, IList<SampleIDModifyInfo> infos,
            List<AnalyzerResultBase> results)
        {
            int testsCount = 0;
            bool success = false;
            try
            {
                ModifySampleIDTestComparer comparer = new ModifySampleIDTestComparer();
                // Flattens the tests of all infos and sorts them with ModifySampleIDTestComparer,
                // so results are appended in the comparer's order whatever order the infos came
                // in. A test listed by two infos appears twice.
                List<ITest> tests = infos.SelectMany(i => i.AllTests).OrderBy(t => t, comparer).ToList();
                foreach (ITest test in tests)
                {
                    TestType testType = test.Type;
                    // A test type with no registered creator is skipped without any log entry, and
                    // so is a creator that returns null.
                    Func<ITest, SampleInfo, AnalyzerResultBase> creator = analyzeResultCreators.ContainsKey(testType)
                        ? analyzeResultCreators[testType] : null;
                    AnalyzerResultBase result = creator == null ? null : creator(test, newSampleInfo);
                    if (result != null)
                    {
                        results.Add(result);
                    }
                }
                // This counts results, not tests, so source tests that produced no result are not
                // included.
                testsCount = results.Count;
                bool needMerge = testsCount > 0;
                success = needMerge;
                return success;
            }
            finally
            {
                // Logged only on failure. An exception leaves success false, so that path is
                // logged too.
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.PrepareMergeResults:fail, newSampleInfo is {0}, testsCount is {1}.",
                    newSampleInfo, testsCount);
            }
        }

        /// <summary>
        /// May set state.Sample and state.History by ordering a sample for the new ID at the tube's
        /// position. It returns without touching state when oldCreateTime falls outside the current
        /// work day, or when a related sample exists whose create time falls outside it. For
        /// example, an old sample created in an earlier work day causes no order, and state keeps
        /// its previous values.
        /// </summary>
        private static void PrepareOrderSample(string newSampleID, ItemType itemType,
            IAnalyzer analyzer, ITube tube, PrepareSampleState state, List<AnalyzerResultBase> results, DateTime oldCreateTime, IOrderUserState orderUserState)
        {
            ISample relateSample = AnalyzeService.Instance.FindRelateSample(tube, newSampleID, itemType);
            WorkDay nowWorkDay = WorkDayHelper.ComputeWorkDay(DateTimeHelper.Now);
            if (!nowWorkDay.Contains(oldCreateTime) || (relateSample != null
                && !nowWorkDay.Contains(relateSample.SampleInfo.CreateTime)))
            {
                return;
            }
            // Only the first result's analysis info is used for the query. An empty list, or a
            // first result with no info, ends the method without ordering.
            AnalyseInfoBase analyzeInfo = results.Select(r => r.GetAnalyseInfo<AnalyseInfoBase>()).FirstOrDefault();
            if (analyzeInfo == null)
            {
                return;
            }
            // The rack and tube position is copied from that analysis info, so the order targets
            // the same position the result was measured at.
            AnalyzerQuery query = new AnalyzerQuery(newSampleID, null, itemType, analyzeInfo.InstrumentSerialNo, analyzeInfo.InstrumentName)
            {
                ShelfCode = analyzeInfo.RackCode,
                ShelfNo = analyzeInfo.RackID,
                TubeNo = analyzeInfo.TubeID,
                RackIdentifier = analyzeInfo.RackIdentifier,
            };
            // oldCreateTime is passed through so the order is tied to the original creation time
            // rather than to now.
            OrderSampleOperationResult sampleOperationResult = ReportService.Instance.Order(
                oldCreateTime, query, analyzer, tube, LisActivateService.Instance.ActiveLis, false, orderUserState);
            // A null operation result clears state.Sample. History is always rebuilt from the
            // resulting Sample, so the two stay paired.
            state.Sample = sampleOperationResult == null ? null : sampleOperationResult.Sample;
            state.History = ApplicationsHelper.PrepareSampleHistory(state.Sample);
        }

        /// <summary>
        /// Applies each result through the merger registered for its test type and skips types
        /// without one. Success depends only on state.Sample being non-null after the loop. With an
        /// empty results list it therefore reflects whatever Sample was before the call.
        /// </summary>
        private static bool MergeResults(PrepareSampleState state, List<AnalyzerResultBase> results, ITube tube)
        {
            bool success = false;
            try
            {
                foreach (AnalyzerResultBase result in results)
                {
                    TestType testType = result.TestType;
                    Action<PrepareSampleState, AnalyzerResultBase, ITube> merger = resultMergers.ContainsKey(testType)
                        ? resultMergers[testType] : null;
                    if (merger != null)
                    {
                        merger(state, result, tube);
                    }
                }
                success = state.Sample != null;
                return success;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.MergeResults:fail.tube is {0}", tube);
            }
        }

        /// <summary>
        /// Picks the sample ID to write onto the CRP data: when CRP results exist it uses the ID of
        /// the first one's origin sample, otherwise newSampleID. For example, CRP results moved
        /// from sample "S1" pass "S1". Exceptions still propagate after the failure log.
        /// </summary>
        private static void CorrectCrp(IAnalyzer analyzer, ISample sample, string newSampleID, List<ModifyAnalyzerCrpResult> crps)
        {
            int crpResultsCount = 0;
            string sampleIDOnCrp = string.Empty;
            bool success = false;
            try
            {
                crpResultsCount = crps.Count;
                sampleIDOnCrp = (crpResultsCount > 0 ? crps[0].OriginSample.SampleInfo.SampleID : newSampleID);
                SampleOperateService.Instance.CorrectSampleCrp(analyzer, sample, sampleIDOnCrp);
                success = true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.CorrectCrp:fail, analyzer is {0}, sample is {1}, newSampleID is {2}, crpResultsCount is {3}, sampleIDOnCrp is {4}",
                    analyzer, sample, newSampleID, crpResultsCount, sampleIDOnCrp);
            }
        }

        /// <summary>
        /// Converts only blood-routine tests; other types return null. When the test has an owner,
        /// that early return is not logged as a failure, because success is set to whether the
        /// owner exists. The direct cast to AnalyseInfo throws if the test carries another info
        /// type.
        /// </summary>
        private static ModifyAnalyzerResult ToNonInfoAnalyzerResult(ITest test, SampleInfo newSampleInfo)
        {
            AnalyseInfo analyseInfo = null;
            bool success = false;
            try
            {
                ISample originSample = test.Owner;
                if (originSample == null || test == null || TestType.BloodRoutine != test.Type)
                {
                    success = originSample != null;
                    return null;
                }
                analyseInfo = (AnalyseInfo)test.AnalyseInfo;
                // A result is built only for a test that has actually been analysed; a missing
                // info or AnalyseTime returns null and is logged.
                if (analyseInfo == null || !analyseInfo.AnalyseTime.HasValue)
                {
                    return null;
                }
                Parameters parameters = test.ParametersInCurrentUnit;
                // CRP parameters are removed from the set handed to the blood-routine result, so
                // it carries no CRP values; CRP data goes through ToNonInfoAnalyzerCrpResult.
                parameters.RemoveCrpParameters();
                success = true;
                return new ModifyAnalyzerResult(originSample, analyseInfo,
                    newSampleInfo, parameters, test.FlagAlarms, test.GraphData);
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.ToNonInfoAnalyzerResult:fail, test is {0}, newSampleInfo is {1}, analyseInfo is {2}.",
                    test, newSampleInfo, analyseInfo);
            }
        }

        /// <summary>
        /// Builds a CRP result. A missing owner, parameters, analysis info or analysis time returns
        /// null and is logged as a failure.
        /// </summary>
        private static ModifyAnalyzerCrpResult ToNonInfoAnalyzerCrpResult(ITest test, SampleInfo newSampleInfo)
        {
            CrpAnalyseInfo analyseInfo = null;
            bool success = false;
            try
            {
                ISample originSample = test.Owner;
                if (originSample == null)
                {
                    return null;
                }
                if (test == null)
                {
                    success = true;
                    return null;
                }
                Parameters parameters = test.ParametersInCurrentUnit;
                analyseInfo = (CrpAnalyseInfo)test.AnalyseInfo;
                if (parameters == null || analyseInfo == null || !analyseInfo.AnalyseTime.HasValue)
                {
                    return null;
                }
                success = true;
                return new ModifyAnalyzerCrpResult(originSample, newSampleInfo, parameters, test.FlagAlarms, analyseInfo);
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.ToNonInfoAnalyzerCrpResult:fail, test is {0}, newSampleInfo is {1}, test is {2}, analyseInfo is {3}.",
                    test, newSampleInfo, test, analyseInfo);
            }
        }

        /// <summary>
        /// Builds a smear result from the test's SmearResult and ItemSource. Unlike the CRP
        /// converter, it does not check parameters.
        /// </summary>
        private static ModifyAnalyzerSmearResult ToNonInfoAnalyzerSmearResult(ITest test, SampleInfo newSampleInfo)
        {
            SmearAnalyseInfo analyseInfo = null;
            bool success = false;
            try
            {
                ISample originSample = test.Owner;
                if (originSample == null)
                {
                    return null;
                }
                if (test == null)
                {
                    success = true;
                    return null;
                }
                analyseInfo = (SmearAnalyseInfo)test.AnalyseInfo;
                if (analyseInfo == null || !analyseInfo.AnalyseTime.HasValue)
                {
                    return null;
                }
                success = true;
                return new ModifyAnalyzerSmearResult(originSample, newSampleInfo, test.SmearResult, analyseInfo, test.ItemSource);
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.ToNonInfoAnalyzerSmearResult:fail, test is {0}, newSampleInfo is {1}, test is {2}, analyseInfo is {3}.",
                    test, newSampleInfo, test, analyseInfo);
            }
        }

        /// <summary>
        /// Builds an A1c result. It has no test-type check and does not remove CRP parameters.
        /// Parameters are passed through even if null.
        /// </summary>
        private static ModifyAnalyzerA1cResult ToNonInfoAnalyzerA1cResult(ITest test, SampleInfo newSampleInfo)
        {
            AnalyseInfo analyseInfo = null;
            bool success = false;
            try
            {
                ISample originSample = test.Owner;
                if (originSample == null)
                {
                    return null;
                }
                if (test == null)
                {
                    success = true;
                    return null;
                }
                analyseInfo = (AnalyseInfo)test.AnalyseInfo;
                if (analyseInfo == null || !analyseInfo.AnalyseTime.HasValue)
                {
                    return null;
                }
                Parameters parameters = test.ParametersInCurrentUnit;
                success = true;
                return new ModifyAnalyzerA1cResult(originSample, analyseInfo,
                    newSampleInfo, parameters, test.FlagAlarms, test.GraphData);
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.ToNonInfoAnalyzerA1cResult:fail, test is {0}, newSampleInfo is {1}, analyseInfo is {2}.",
                    test, newSampleInfo, analyseInfo);
            }
        }

        /// <summary>
        /// Builds a result only for tests that implement IThirdPartyScanningTest; any other test
        /// returns null and is logged as a failure.
        /// </summary>
        private static ModifyAnalyzerHemaScanningResult ToNonInfoAnalyzerHemaScanningResult(ITest test, SampleInfo newSampleInfo)
        {
            AnalyseInfo analyseInfo = null;
            bool success = false;
            try
            {
                ISample originSample = test.Owner;
                if (originSample == null)
                {
                    return null;
                }
                if (test == null)
                {
                    success = true;
                    return null;
                }
                IThirdPartyScanningTest thirdPartyScanningTest = test as IThirdPartyScanningTest;
                if (thirdPartyScanningTest == null)
                {
                    return null;
                }
                analyseInfo = (AnalyseInfo)thirdPartyScanningTest.AnalyseInfo;
                if (analyseInfo == null || !analyseInfo.AnalyseTime.HasValue)
                {
                    return null;
                }
                success = true;
                // The scanning test is passed both as itself and as the source of PatientInfo, so
                // the result keeps the third-party patient data.
                return new ModifyAnalyzerHemaScanningResult(originSample, analyseInfo,
                    newSampleInfo, thirdPartyScanningTest.PatientInfo, thirdPartyScanningTest);
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.ToNonInfoAnalyzerHemaScanningResult:fail, test is {0}, newSampleInfo is {1}, analyseInfo is {2}.",
                    test, newSampleInfo, analyseInfo);
            }
        }

        /// <summary>
        /// Same shape as the CRP converter but casts to the general AnalyseInfo. It requires
        /// parameters, info and an analysis time.
        /// </summary>
        private static ModifyAnalyzerSaaResult ToNonInfoAnalyzerSaaResult(ITest test, SampleInfo newSampleInfo)
        {
            AnalyseInfo analyseInfo = null;
            bool success = false;
            try
            {
                ISample originSample = test.Owner;
                if (originSample == null)
                {
                    return null;
                }
                if (test == null)
                {
                    success = true;
                    return null;
                }
                Parameters parameters = test.ParametersInCurrentUnit;
                analyseInfo = (AnalyseInfo)test.AnalyseInfo;
                if (parameters == null || analyseInfo == null || !analyseInfo.AnalyseTime.HasValue)
                {
                    return null;
                }
                success = true;
                return new ModifyAnalyzerSaaResult(originSample, newSampleInfo, parameters, test.FlagAlarms, analyseInfo);
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.ToNonInfoAnalyzerSaaResult:fail, test is {0}, newSampleInfo is {1}, test is {2}, analyseInfo is {3}.",
                    test, newSampleInfo, test, analyseInfo);
            }
        }

        /// <summary>
        /// Wraps one sample into a single-element list holding only its tests that have an analysis
        /// time. A null sample returns null, not an empty list, and is logged.
        /// </summary>
        private static List<SampleIDModifyInfo> GetInvalidSampleIDModifyInfo(ISample sample)
        {
            bool success = false;
            List<SampleIDModifyInfo> sampleIDModifyInfos = new List<SampleIDModifyInfo>();
            try
            {
                if (sample == null)
                {
                    return null;
                }
                success = true;
                SampleIDModifyInfo info = new SampleIDModifyInfo()
                {
                    Sample = sample,
                    AllTests = sample.Tests.Where(t => t.AnalyzeTime.HasValue).ToList(),
                };
                sampleIDModifyInfos.Add(info);
                return sampleIDModifyInfos;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.GetInvalidSampleIDModifyInfo:fail, sample is {0}, sampleIDModifyInfos is {1}.",
                    sample, string.Join(",", sampleIDModifyInfos));
            }
        }

        /// <summary>
        /// Writes one user-log entry per result that implements IModifyAnalyzerResult; other
        /// results are ignored.
        /// </summary>
        private static void RecordModifySampleIDLog(ClientServiceProviderContextBase context,
            string newSampleID, List<AnalyzerResultBase> results)
        {
            foreach (AnalyzerResultBase result in results)
            {
                IModifyAnalyzerResult modifyResult = result as IModifyAnalyzerResult;
                if (modifyResult != null)
                {
                    RecordModifySampleIDLog(modifyResult.OriginSample, newSampleID, result.GetAnalyseInfo<AnalyseInfoBase>(), context);
                }
            }
        }

        /// <summary>
        /// Formats the localized modify-sample-ID template with a description of the old sample and
        /// its analysis, plus the new ID. It records this as an OtherLog event with the operator
        /// and access level taken from context.
        /// </summary>
        private static void RecordModifySampleIDLog(ISample originSample, string newSampleID,
            AnalyseInfoBase analyzeInfo, ClientServiceProviderContextBase context)
        {
            SampleInfo sampleInfo = originSample.SampleInfo;
            string msg = string.Format(ResManager.GetStrOrId("IDS_MODIFY_SAMPLEID_LOG"),
                LogHelper.GetModifySampleIDString(sampleInfo, analyzeInfo), newSampleID);
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(context), LogType.OtherLog,
                ResManager.GetStrOrId("IDS_MODIFY_SAMPLEID"), msg, LogHelper.GetAccessLevel(context));
        }

        /// <summary>
        /// Collects an operate history for each modified result whose origin sample ID counts as
        /// invalid, then stores them one by one. A failed store is counted and the loop continues;
        /// the outcome appears only in the log, not as a return value.
        /// </summary>
        private static void AddModifyInvalidSampleIDOperateHistories(ISample newSample, List<AnalyzerResultBase> results)
        {
            // Read once, so every history from this call carries the same modification time.
            DateTime modifyTime = DateTimeHelper.Now;
            List<IOperateHistory> histories = new List<IOperateHistory>();
            int addFailCount = 0;
            bool success = false;
            try
            {
                SampleInfo newSampleInfo = newSample.SampleInfo;
                foreach (AnalyzerResultBase result in results)
                {
                    IModifyAnalyzerResult modifyResult = result as IModifyAnalyzerResult;
                    if (modifyResult == null)
                    {
                        continue;
                    }
                    IOperateHistory history = GetModifyInvalidSampleIDHistory(modifyTime, newSampleInfo,
                        modifyResult.OriginSample.SampleInfo, result.GetAnalyseInfo<AnalyseInfoBase>());
                    if (history != null)
                    {
                        histories.Add(history);
                    }
                }
                foreach (var history in histories)
                {
                    bool result = ApplicationsHelper.AddOperateHistory(history);
                    addFailCount += result ? 0 : 1;
                }
                success = addFailCount <= 0;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.AddModifyInvalidSmapleIDOperateHistories:fail, newSample is {0}, modifyTime is {1}, histories is {2}, addFailCount is {3}.",
                    newSample, modifyTime, string.Join("+", histories), addFailCount);
            }
        }

        /// <summary>
        /// Returns null when the origin sample ID is valid, so only moves away from an invalid ID
        /// are recorded. Reading AnalyseTime.Value relies on results being built only from tests
        /// with an analysis time, as the converters above require.
        /// </summary>
        private static IOperateHistory GetModifyInvalidSampleIDHistory(DateTime modifyTime,
            SampleInfo newSampleInfo, SampleInfo originSampleInfo, AnalyseInfoBase analyzeInfo)
        {
            bool isInvalidSID = SampleDataHelper.IsSampleInvalid(originSampleInfo.SampleID);
            if (!isInvalidSID)
            {
                return null;
            }
            ModifyInvalidSampleIDHistoryInfo info = new ModifyInvalidSampleIDHistoryInfo(originSampleInfo.SampleID, analyzeInfo.InstrumentSerialNo,
                analyzeInfo.AnalyseTime.Value, newSampleInfo.SampleID, newSampleInfo.SerialNumber);
            return OperateHistoryFactory.Instance.Create(modifyTime, info);
        }

        /// <summary>
        /// Invalid samples are always deleted. Otherwise a sample is deleted only when it has no
        /// remaining test items and no analysed test. For example, 0 remaining items and 1 analysed
        /// test means it is kept.
        /// </summary>
        private static bool NeedDelete(ISample sample)
        {
            if (sample.IsInvalid)
            {
                return true;
            }
            TestItems testItems = sample.RemainTestItemsInfo;
            bool hasRemainItems = testItems.RemainTestItems.Count > 0;
            bool hasScannedItems = sample.Tests.Any(t => t.AnalyzeTime.HasValue);
            bool keepSample = hasRemainItems || hasScannedItems;
            return !keepSample;
        }

        /// <summary>
        /// Runs two passes over the modify infos. The first removes the moved tests from each valid
        /// source sample; invalid ones are skipped because NeedDelete will remove them anyway. The
        /// second pass deletes each distinct sample or recalculates and updates it. Failures are
        /// counted without stopping, and the method returns true only when all three counters stay
        /// at zero. deletedCount counts successful deletions only.
        /// </summary>
        private bool MaintainModifiedSamples(IList<SampleIDModifyInfo> infos,
            CurrentParamUnitConfig currentUnits, out int deletedCount)
        {
            deletedCount = 0;
            int removeTestItemsFailCount = 0;
            int updateFailCount = 0;
            int deleteFailCount = 0;
            bool success = false;
            try
            {
                deletedCount = 0;
                // Read once so every sample in this call uses the same setting.
                bool reportLatestResult = ApplicationsHelper.IsReportLatestResult();
                foreach (SampleIDModifyInfo info in infos)
                {
                    ISample sample = info.Sample;
                    if (sample.IsInvalid)
                    {
                        continue;
                    }
                    bool removeSuccess = sample.RemoveTests(info.AllTests);
                    removeTestItemsFailCount += removeSuccess ? 0 : 1;
                }
                // Distinct keeps the first-seen order and ensures a sample shared by several infos
                // is deleted or updated only once.
                List<ISample> orderedSample = infos.Select(i => i.Sample).Distinct().ToList();
                foreach (ISample sample in orderedSample)
                {
                    bool needDelete = NeedDelete(sample);
                    if (!needDelete)
                    {
                        // Custom parameters, and critical flags when tests remain, are recomputed
                        // before the update so the saved sample reflects the removed tests.
                        CalculateCustomParams(sample);
                        if (sample != null && sample.Tests != null && sample.Tests.Count > 0)
                        {
                            RunRuleOptions options = ApplicationsHelper.GetRunRuleOptions(currentUnits);
                            ApplicationsHelper.CalculateAndResetCriticalFlag(sample,
                                sample.Tests, null, options);
                        }
                    }
                    if (needDelete)
                    {
                        bool deleteSuccess = ApplicationsHelper.DeleteSample(sample);
                        deleteFailCount += deleteSuccess ? 0 : 1;
                        deletedCount += deleteSuccess ? 1 : 0;
                    }
                    else
                    {
                        // The test types passed are the union across all infos, not just those
                        // removed from this sample.
                        SampleOperateService.Instance.AutoSetCurrentTest(sample,
                            infos.SelectMany(i => i.AllTests.Select(t => t.Type)).Distinct().ToArray(), reportLatestResult);
                        bool updateSuccess = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                        updateFailCount += updateSuccess ? 0 : 1;
                    }
                }
                success = (removeTestItemsFailCount <= 0 && updateFailCount <= 0 && deleteFailCount <= 0);
                return success;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!success, "SampleManageApp.EndClassifyModifySample:fail, infos is {0}, removeTestItemsFailCount is {1}, updateFailCount is {2}, deleteFailCount is {3}.",
                    string.Join("+", infos), removeTestItemsFailCount, updateFailCount, deleteFailCount);
            }
        }
    }
}

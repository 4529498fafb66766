/*
 * Turns analyzer traffic into sample objects and then drives their automatic classification. Query
 * and counting events find or create the work-day sample under a per-sample-ID lock. The
 * PrepareSample overloads match blood-routine bundles, single results, CRP and smear results into
 * a PrepareSampleState, and they share its Sample and History across calls. AutoClassify then runs
 * the critical, audit, transmit and reexam steps on the prepared sample and always ends with
 * DetermineNeedManualCheck. Each method collects its intermediate values in locals so that its
 * finally block can log them.
 */
namespace Quavito.Hematology.Applications
{
    // 此类存放一些业务逻辑的辅助方法，方便多个地方调用，但本身不是业务逻辑的关键实现
    // 业务逻辑的关键实现，放在ReportService, AnalyzeService, SampleServic等类
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CommonTypes = Quavito.Hematology.CommonTypes;
    using ConfigService = Quavito.Hematology.ConfigService;
    using CoreDomains = Quavito.Hematology.CoreDomains;
    using DataTransNativeMethods = Quavito.Hematology.Libcommport.DataTransNativeMethods;
    using AutoExamChannelNativeMethods = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods;
    using Logger = Quavito.Hematology.Logger;
    using Repositories = Quavito.Hematology.Repositories;
    using ServiceObservation = Quavito.Hematology.ServiceObservation;
    using Utility = Quavito.Hematology.Utility;

    internal static partial class ApplicationsHelper
    {
        // 依据质控协议，仪器需要处理测试信息上报时返回值中指定的样本类型值
        public static CoreDomains.ISample PrepareSampleByPosition(CommonTypes.AnalyzerQuery query, CoreDomains.IAnalyzer analyzer, CoreDomains.ITube tube, out CoreDomains.ITubeOrder tubeOrder, out bool sampleUpdated)
        {
            // Both out values are set before the try block, so every early return leaves them
            // defined.
            tubeOrder = null;
            sampleUpdated = false;
            DateTime now = Utility.DateTimeHelper.Now;
            // The repository lookup is keyed on this work day, the sample ID and the project type.
            // A sample from an earlier work day is therefore not found, and a new one is created
            // instead.
            CommonTypes.WorkDay date = CommonTypes.WorkDayHelper.ComputeWorkDay(now);
            CoreDomains.ISampleRepository reps = null;
            CommonTypes.AnalyzerResponse order = null;
            string sampleID = string.Empty;
            CoreDomains.ISample queryRes = null;
            CoreDomains.ISample newSample = null;
            bool addNewSampleRes = false;
            bool isAddNewSample = false;
            try
            {
                reps = (CoreDomains.ISampleRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.ISample));
                // On this early return isAddNewSample stays false, so the finally block logs the
                // call as a failure.
                if (analyzer == null || tube == null || reps == null)
                {
                    return null;
                }
                var tubePosition = tube.Position;
                // 根据试管位置向后台查询试管信息。
                order = CoreDomains.AnalyzeService.Instance.QueryOrderByPosition(query, analyzer, tube, out tubeOrder);
                if (order == null)
                {
                    return null;
                }
                CoreDomains.ISample sample = null;
                CommonTypes.SampleInfo sampleInfo = order.SampleInfo;
                sampleID = sampleInfo.SampleID;
                // Locking the object returned for this sample ID keeps the query and the add below
                // as one step for any caller that locks the same object, such as the counting
                // overload of PrepareSample.
                object sampleLock = ((CoreDomains.IReportPreparationService)CoreDomains.ReportService.Instance).GetSampleLock(sampleID);
                lock (sampleLock)
                {
                    queryRes = reps.Query(date, sampleID, query.ProjectType);
                    if (queryRes != null)
                    {
                        sample = queryRes;
                        // An existing sample is not recreated. Only its order is rearranged for
                        // this tube, and the method reports it as updated.
                        CoreDomains.AnalyzeService.Instance.ReorderByPosition(queryRes, tube, tubeOrder);
                        // 样本内容发生了改变
                        sampleUpdated = true;
                        // Set even though nothing was added, so that finding an existing sample is
                        // not logged as a failure.
                        isAddNewSample = true;
                    }
                    else
                    {
                        // The raw analyse mode is read before it is overwritten on the next lines.
                        // The factory receives both the mapped mode and this original text.
                        string originAnalyseMode = order.AnalyzeInfo.AnalyseMode;
                        CommonTypes.SampleInfo orderSampleInfo = order.SampleInfo;
                        CommonTypes.PatientInfo patientInfo = order.PatientInfo;
                        CommonTypes.ReportObservationInfo observationInfo = order.ObservationInfo;
                        CommonTypes.AnalyseInfo analyseInfo = order.AnalyzeInfo;
                        // The mode text is mapped within the blood routine mode group before the
                        // new sample is built.
                        analyseInfo.AnalyseMode = CommonTypes.AnalyzeModeWords.GetMode(originAnalyseMode, CommonTypes.AnalyzeModeGroup.BloodRoutine);
                        // Whether the sample ID marks a direct-transmit QC sample is passed to the
                        // factory as a flag.
                        bool directType = IsDirectTransmitQCSample(orderSampleInfo.SampleID);
                        newSample = CoreDomains.SampleFactory.Instance.Create(orderSampleInfo, patientInfo, observationInfo, analyseInfo, originAnalyseMode, directType, CommonTypes.SampleQueryState.OK);
                        sample = newSample;
                        // If Add returns false, the new sample is still returned, but
                        // isAddNewSample stays false and the call is logged as failed.
                        addNewSampleRes = reps.Add(newSample);
                        isAddNewSample = addNewSampleRes;
                    }
                }
                return sample;
            }
            finally
            {
                // The log is written whenever no sample was found or stored, including early
                // returns and exceptions. The log includes every intermediate value.
                Logger.TraceLogger.RecordInfoIf(!isAddNewSample, "ApplicationsHelper.PrepareSampleByPosition:fail, query is {0}, analyzer is {1}, tube is {2}, sampleUpdated is {3}, queryTime is {4}, today is {5}, reps is {6}, order is {7}, tubeOrder is {8}, sampleID is {9}, queryRes is {10}, newSample is {11}, addNewSampleRes is {12}.", query, analyzer, tube, sampleUpdated, now, date, reps, order, tubeOrder, sampleID, queryRes, newSample, addNewSampleRes);
            }
        }

        // onCount: 一次次加入实体
        public static CoreDomains.ISample PrepareSample(string instrumentName, DataTransNativeMethods.EvtCommonStartcounting counting)
        {
            // Builds an almost empty sample when counting starts and no sample with this ID exists
            // yet on the current work day.
            DateTime now = Utility.DateTimeHelper.Now;
            CommonTypes.WorkDay date = CommonTypes.WorkDayHelper.ComputeWorkDay(now);

            // 构造返回值失败时的调试信息
            CoreDomains.ISampleRepository reps = null;
            CoreDomains.ISample queryRes = null;
            bool needDirectOrder = false;
            CoreDomains.ISample newSample = null;
            bool addNewSampleRes = false;

            try
            {
                reps = (CoreDomains.ISampleRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.ISample));
                if (reps == null)
                {
                    return null;
                }

                string sampleID = counting.SampleId;
                // The item type is fixed to Blood here, while PrepareSampleByPosition uses the
                // project type of the query.
                CommonTypes.ItemType sampleType = CommonTypes.ItemType.Blood;

                // Background runs get no sample object. The method returns null, and because
                // needDirectOrder stays false, nothing is logged.
                bool isBackground = CommonTypes.SampleDataHelper.IsBackground(sampleID);
                if (isBackground)
                {
                    return null;
                }
                object sampleLock = ((CoreDomains.IReportPreparationService)CoreDomains.ReportService.Instance).GetSampleLock(sampleID);
                lock (sampleLock)
                {
                    // An existing sample is returned unchanged, with no log.
                    queryRes = reps.Query(date, sampleID, sampleType);
                    if (queryRes != null)
                    {
                        return queryRes;
                    }

                    // 主动创建样本情况，样本信息什么都没有
                    needDirectOrder = true;
                    // 主动创建空实体之后首先要做的事情：匹配要保存配管前提取自起始计数事件的必要信息，让仪器配管处理代码在获取样本对象之后可以直接使用
                    CommonTypes.SampleInfo si = new CommonTypes.SampleInfo { SampleID = sampleID, ItemType = sampleType, CreateTime = Utility.DateTimeHelper.Now };
                    // Patient and observation info stay empty. Only the counting event's
                    // instrument serial number and tube position fill the analyse info, besides
                    // the caller's instrument name.
                    CommonTypes.PatientInfo pi = new CommonTypes.PatientInfo();
                    CommonTypes.ReportObservationInfo oi = new CommonTypes.ReportObservationInfo();
                    CommonTypes.AnalyseInfo ai = new CommonTypes.AnalyseInfo();
                    // The analysis time stays null and the tester stays empty, so later matching
                    // has to fill them in.
                    ai.AnalyseTime = (DateTime?)null;
                    ai.InstrumentName = instrumentName;
                    ai.InstrumentSerialNo = counting.Serialno;
                    ai.Tester = string.Empty;
                    // The native position from the counting event is converted into the shared
                    // TubePosition form.
                    ai.TubePosition = CommonTypes.NativeCommportConvertor.ToPosition(counting.Position);
                    string originAnalyseMode = counting.AnalyzeMode;
                    bool directType = IsDirectTransmitQCSample(si.SampleID);
                    newSample = CoreDomains.SampleFactory.Instance.Create(si, pi, oi, ai, originAnalyseMode, directType, CommonTypes.SampleQueryState.OK);
                    // The result of Add is not checked. The new sample is returned either way, and
                    // addNewSampleRes only appears in the log.
                    addNewSampleRes = reps.Add(newSample);
                    return newSample;
                }
            }
            finally
            {
                // The log is written every time a new sample was built, whether or not it was
                // stored.
                Logger.TraceLogger.RecordInfoIf(needDirectOrder, "ApplicationHelper.PrepareSample:finished, instrumentName is {0}, counting is {1}, now is {2}, date is {3}, reps is {4}, queryRes is {5}, needDirectOrder is {6}, newSample is {7}, addNewSampleRes is {8}.", instrumentName, counting, now, date, reps, queryRes, needDirectOrder, newSample, addNewSampleRes);
            }
        }

        /// <summary>
        /// State carries the sample and its history between calls. On the first call (Sample is
        /// null) a sample is prepared through the report service and its history is built. On later
        /// calls the results are matched into the existing sample, and the history is kept.
        /// </summary>
        public static void PrepareSample(PrepareSampleState state, CommonTypes.AnalyzerResults results, CoreDomains.ITube relateTube, CoreDomains.IAnalyzer analyzer, out List<CoreDomains.ITest> matchedTests)
        {
            if (state == null)
            {
                throw new System.ArgumentNullException("state");
            }
            if (results == null)
            {
                throw new System.ArgumentNullException("results");
            }

            bool isMatched = false;
            matchedTests = null;

            CoreDomains.ISample currentSample = null;
            CoreDomains.ITest matchedTest = null;
            bool isSuccess = false;
            try
            {
                currentSample = state.Sample;
                if (currentSample == null)
                {
                    // The report service both creates the sample and matches the results. It
                    // returns the matched tests and whether the results matched an order.
                    state.Sample = ((CoreDomains.IReportPreparationService)CoreDomains.ReportService.Instance).PrepareMatchSample(results, relateTube, analyzer, IsReportLatestResult(), out matchedTests, out isMatched);
                    state.History = PrepareSampleHistory(state.Sample);
                }
                else
                {
                    // Matching into the existing sample leaves state.History untouched.
                    currentSample.Match(results, IsReportLatestResult(), out matchedTests, out isMatched);
                }

                // 增加了对复检结果同时提交历史的操作
                matchedTest = matchedTests.Find(t => t.Type == CommonTypes.TestType.BloodRoutine);

                bool hasSampleAndHistory = state.Sample != null && state.History != null;
                bool hasBloodRoutineTest = (matchedTest != null);
                // Submission time and analyze history are recorded when the results matched no
                // order or when a blood routine test matched. For example, a match with only a CRP
                // test skips this block and also counts as a failure below.
                if (!isMatched || hasBloodRoutineTest)
                {
                    AddSampleSubmissionTime(state.Sample, state.History);
                    AddAnalyzeHistory(state.History, matchedTests);
                    // RecentReexamTests is replaced, not appended, with the automatic reexam tests
                    // from this call.
                    state.RecentReexamTests = matchedTests.FindAll(p => CommonTypes.TestTypeHelper.IsAutoReexamTest(p.Type)).ToArray();
                }

                // A matched call succeeds only with a sample, a history and a blood routine test.
                // An unmatched call needs only a sample and a history.
                isSuccess = isMatched ? (hasSampleAndHistory && hasBloodRoutineTest) : hasSampleAndHistory;
            }
            finally
            {
                // Only failures are logged. An exception also lands here, because isSuccess is
                // still false.
                if (!isSuccess)
                {
                    Logger.TraceLogger.RecordInfo("ApplicationsHelper.PrepareSample:fail, state is {0}, results is {1}, currentPreparedSample is {2}, matchedTest is {3}, isSuccess is {4}, relateTube is {5}.", state, results, currentSample, matchedTest, isSuccess, relateTube);
                }
            }
        }

        /// <summary>
        /// 根据本次异步处理的破坏式样本进样结果来初始化状态对象中的样本对象，并增加相应对象到各类借口快照中
        /// </summary>
        public static void PrepareSample(PrepareSampleState state, CommonTypes.AnalyzerResult result, CoreDomains.ITube relateTube)
        {
            if (state == null)
            {
                throw new System.ArgumentNullException("state");
            }
            if (result == null)
            {
                throw new System.ArgumentNullException("result");
            }

            CoreDomains.ISample currentSample = null;
            CoreDomains.ITest matchedTest = null;
            bool isSuccess = false;
            try
            {
                currentSample = state.Sample;
                if (currentSample == null)
                {
                    // The first single result creates the sample through this class's own
                    // PrepareMatchSample. That method also returns the matched test.
                    state.Sample = PrepareMatchSample(result, relateTube, out matchedTest);
                    state.History = PrepareSampleHistory(state.Sample);
                }
                else
                {
                    // Later results are matched piecewise from the result's sample info, analyze
                    // info, parameters, alarms and graph data.
                    currentSample.Match(result.SampleInfo, result.AnalyzeInfo, result.TestParameters, result.Alarms, result.GraphData, IsReportLatestResult(), out matchedTest);
                }

                // Success starts from whether a test matched. Without one, no submission time or
                // history entry is added.
                isSuccess = matchedTest != null;
                if (isSuccess)
                {
                    AddSampleSubmissionTime(state.Sample, state.History);
                    // The report type comes from the matched test's type. The final false is the
                    // flag that the smear overload sets to true.
                    AddAnalyzeHistory(state.History, CommonTypes.ReportTypeHelper.GetReport(matchedTest.Type), matchedTest.AnalyseInfo, false);
                    // RecentReexamTests is replaced with just this one test.
                    state.RecentReexamTests = new CoreDomains.ITest[] { matchedTest };
                }

                // Even a matched test counts as a failure when the sample or its history is
                // missing.
                isSuccess = (state.Sample != null && state.History != null) ? isSuccess : false;
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.TraceLogger.RecordInfo("ApplicationsHelper.PrepareSample:fail, state is {0}, result is {1}, currentPreparedSample is {2}, matchedTest is {3}, isSuccess is {4}, relateTube is {5}.", state, result, currentSample, matchedTest, isSuccess, relateTube);
                }
            }
        }

        public static void PrepareSample(PrepareSampleState state, CommonTypes.AnalyzerCrpResult result, CoreDomains.ITube relateTube)
        {
            if (state == null)
            {
                throw new System.ArgumentNullException("state");
            }
            if (result == null)
            {
                throw new System.ArgumentNullException("result");
            }

            CoreDomains.ISample currentSample = null;
            bool isSuccess = false;
            try
            {
                currentSample = state.Sample;
                if (currentSample == null)
                {
                    // The first CRP result creates the sample through PrepareCrpSample, and a
                    // history is built for it.
                    state.Sample = PrepareCrpSample(result, relateTube);
                    state.History = PrepareSampleHistory(state.Sample);
                }
                else
                {
                    // The matched tests and the success flag from this match are not used
                    // afterwards.
                    List<CoreDomains.ITest> mTests = new List<CoreDomains.ITest>();
                    bool mSuccess = false;
                    // The single CRP result is wrapped in a one-element AnalyzerResults with an
                    // empty patient. When AnalyzeInfo is null, the time is null, the strings are
                    // empty, the type is None and the position is a new TubePosition. The
                    // latest-result flag is passed as true instead of reading
                    // IsReportLatestResult.
                    currentSample.Match(new CommonTypes.AnalyzerResults(new List<CommonTypes.AnalyzerResultBase> { result }
                    , result.SampleInfo
                    , new CommonTypes.PatientInfo()
                    , null == result.AnalyzeInfo ? (DateTime?)null : result.AnalyzeInfo.AnalyseTime
                    , null == result.AnalyzeInfo ? string.Empty : result.AnalyzeInfo.InstrumentSerialNo
                    , null == result.AnalyzeInfo ? CommonTypes.InstrumentType.None : result.AnalyzeInfo.InstrumentType
                    , null == result.AnalyzeInfo ? string.Empty : result.AnalyzeInfo.AnalyseMode
                    , null == result.AnalyzeInfo ? string.Empty : result.AnalyzeInfo.InstrumentName
                    , null == result.AnalyzeInfo ? new CommonTypes.TubePosition() : result.AnalyzeInfo.TubePosition)
                    , true
                    , out mTests, out mSuccess);
                }
                // Unlike the other overloads, this call records the time and history without
                // regard to any match result, always under the blood routine report type.
                AddSampleSubmissionTime(state.Sample, state.History);
                AddAnalyzeHistory(state.History, BloodRoutineReportType, result.AnalyzeInfo, false);

                // Success here depends only on the state holding both a sample and a history.
                isSuccess = (state.Sample != null && state.History != null) ? true : false;
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.TraceLogger.RecordInfo("ApplicationsHelper.PrepareSample:fail, state is {0}, result is {1}, currentSample is {2}, isSuccess is {3}, relateTube is {4}.", state, result, currentSample, isSuccess, relateTube);
                }
            }
        }

        public static void PrepareSample(PrepareSampleState state, CommonTypes.AnalyzerSmearResult result, CoreDomains.ITube relateTube)
        {
            if (state == null)
            {
                throw new System.ArgumentNullException("state");
            }
            if (result == null)
            {
                throw new System.ArgumentNullException("result");
            }

            CoreDomains.ISample currentSample = null;
            bool isSuccess = false;
            try
            {
                currentSample = state.Sample;
                if (currentSample == null)
                {
                    // The first smear result creates the sample through PrepareSmearSample, and a
                    // history is built for it.
                    state.Sample = PrepareSmearSample(result, relateTube);
                    state.History = PrepareSampleHistory(state.Sample);
                }
                else
                {
                    // Later smear results are merged into the existing sample instead of being
                    // matched.
                    state.Sample.MergeSmear(result);
                }
                AddSampleSubmissionTime(state.Sample, state.History);
                // The history is recorded under the blood routine report type, with the final flag
                // true for smear results.
                AddAnalyzeHistory(state.History, BloodRoutineReportType, result.AnalyzeInfo, true);

                isSuccess = (state.Sample != null && state.History != null) ? true : false;
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.TraceLogger.RecordInfo("ApplicationsHelper.PrepareSample:fail, state is {0}, result is {1}, currentSample is {2}, isSuccess is {3}, relateTube is {4}.", state, result, currentSample, isSuccess, relateTube);
                }
            }
        }

        /// <summary>
        /// Bundles several result parts into one AnalyzerResults and hands it to the results
        /// overload of PrepareSample.
        /// </summary>
        public static void PrepareMultipleResultsSample(PrepareSampleState state, CoreDomains.ITube relateTube, CommonTypes.SampleInfo si, CommonTypes.PatientInfo pi, params CommonTypes.AnalyzerResultBase[] resultParts)
        {
            // With no parts the method returns at once. State is untouched, and nothing is logged.
            if (resultParts.Length <= 0)
            {
                return;
            }
            // The analyse info of the first part supplies the time, serial number, instrument
            // type, mode, name and tube position for the whole bundle. If it is missing, the
            // method returns without touching state.
            CommonTypes.AnalyseInfoBase ai = resultParts[0].GetAnalyseInfo<CommonTypes.AnalyseInfoBase>();
            if (null == ai)
            {
                return;
            }

            CommonTypes.AnalyzerResults results = new CommonTypes.AnalyzerResults(
                resultParts.ToList(),
                si,
                pi,
                ai.AnalyseTime,
                ai.InstrumentSerialNo, ai.InstrumentType, ai.AnalyseMode, ai.InstrumentName,
                ai.TubePosition);

            List<CoreDomains.ITest> matchedTests = null;
            // The analyzer is taken from the tube, and a null tube gives a null analyzer.
            CoreDomains.IAnalyzer analyzer = relateTube == null ? null : relateTube.Analyzer;
            // The matched tests produced here are not returned to the caller.
            PrepareSample(state, results, relateTube, analyzer, out matchedTests);
        }

        public static void PrepareConsistencySample(PrepareConsistencySampleState state, CommonTypes.AnalyzerResults results, CoreDomains.ITube tube, CoreDomains.IAnalyzer analyzer, out List<CoreDomains.IConsistencyTest> matchedTests)
        {
            if (results == null)
            {
                throw new System.ArgumentNullException("results");
            }
            matchedTests = null;
            bool isSuccess = false;

            CoreDomains.IConsistencyGroup preparedGroup = null;
            try
            {
                // The consistency group service returns both the consistency sample and the group
                // it was prepared into. The two are stored on state together.
                state.ConsistencySample = CoreDomains.ConsistencyGroupService.Instance.PrepareConsistencySample(results, tube, analyzer, out matchedTests, out preparedGroup);
                state.Group = preparedGroup;

                bool hasSampleAndGroup = state.ConsistencySample != null && state.Group != null;
                bool hasMatchedTests = matchedTests != null && matchedTests.Count > 0;
                // Success needs a sample, a group and at least one matched test. An empty test
                // list counts as a failure.
                isSuccess = hasSampleAndGroup ? hasMatchedTests : false;
            }
            finally
            {
                Logger.TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.PrepareConsistencySample:fail, state is {0} results is {1}, tube is {2}", state, results, tube);
            }
        }

        /// <summary>
        /// Returns the outcome of the reexam-instruction calculation, and returns true when no
        /// reexam applies. Every exit, including the early false return and exceptions, runs
        /// DetermineNeedManualCheck and writes a log.
        /// </summary>
        public static bool AutoClassify(CoreDomains.IAnalyzer analyzer, CoreDomains.SampleAutoClassifyStatus status, CoreDomains.ITest[] reexamTests, CoreDomains.ISampleHistory history, 
            AutoExamChannelNativeMethods.ExamSource source, out bool isTransmit)
        {
            isTransmit = false;
            // A null status yields a null sample, which the guard below turns into a false result.
            CoreDomains.ISample sample = null == status ? null : status.Sample;
            CommonTypes.SampleInfo sampleInfo = null;
            bool isInvalid = false; 
            bool isBackground = false;
            bool isQCSample = false; 
            CommonTypes.RouteResult currentHistoryResult = CommonTypes.RouteResult.None, newHistoryResult = CommonTypes.RouteResult.None;
            bool calcReexamInstructionsRes = false;
            string orginBloodRoutineMode = string.Empty;
            CoreDomains.ITube tube = null;
            bool tryNotify = false; 
            bool isSuccess = false;
            try
            {
                var affectedReportTypes = null == status ? null : status.AffectedReportTypes;
                // Any missing input gives false. The finally block still runs, and with a null
                // sample DetermineNeedManualCheck returns null and logs a failure.
                if (null == status || null == sample || null == history || null == affectedReportTypes)
                {
                    return false;
                }

                sampleInfo = ((CoreDomains.IRuleProcessDataAccessor)sample).SampleInfo;
                isInvalid = sample.IsInvalid; 
                isBackground = sample.IsBackground;
                isQCSample = IsDirectTransmitQCSample(sampleInfo.SampleID);
                // 获取存储的历史记录信息，首先处理历史记录，历史记录路径为已触发的自动审核及复检路径，不包含本次。
                currentHistoryResult = history.GetAutoAuditHistoryRoute(out _);
                // The active LIS is passed to the critical marking and to the automatic
                // transmission.
                CoreDomains.ILis lis = CoreDomains.LisActivateService.Instance.ActiveLis;

                // The unit config is read only when first needed. Passing false makes the Lazy not
                // thread-safe, which is acceptable because it is read only within this call.
                Lazy<CommonTypes.CurrentParamUnitConfig> currentUnits = new Lazy<CommonTypes.CurrentParamUnitConfig>(() =>
                {
                    return ConfigService.ConfigProvider.New<CommonTypes.CurrentParamUnitConfig>();
                }, false);

                Func<CoreDomains.IPatient> queryPatient = () => { return QueryPatient(sample); };

                // The patient is queried at most once, and only if a rule step reads it.
                Lazy<CoreDomains.IPatient> getPatient = new Lazy<CoreDomains.IPatient>(queryPatient);
                // The rule options depend on the unit config, so reading them also loads the
                // units.
                Lazy<CoreDomains.RunRuleOptions> ruleOptions = new Lazy<CoreDomains.RunRuleOptions>(() => GetRunRuleOptions(currentUnits.Value));
                // AutoAuditSample fills this list, and AutoAuditTransmit then uses it to decide
                // what to send.
                List<CommonTypes.ReportType> reportTypesForTransmited = new List<CommonTypes.ReportType>();
                
                // The signature is read only after the check, so the audit and the transmit both
                // use the corrected value.
                CheckAndCorrectSpecialisSignature();
                string signature = CommonTypes.AutoAuditConfig.Signature;
                ((CoreDomains.IRuleProcessAdapter)sample).SetSuggestedRecheckInstructions(new string[] { });

                // 设置危急结果
                TryMarkCriticalSample(sample, affectedReportTypes, lis, getPatient, ruleOptions);
                // Each report type affected by this run is audited in turn, against the same
                // history and signature.
                foreach (CommonTypes.ReportType report in affectedReportTypes)
                {
                    AutoAuditSample(sample, report, getPatient, ruleOptions, history, signature, reportTypesForTransmited);
                }
                // The tests that SignCV returns are handed to the transmit step.
                List<CoreDomains.ITest> autoClassifyCVHasFatalRes = CoreDomains.ReportService.Instance.SignCV(status);
                // 自动传输
                isTransmit = CoreDomains.SampleOperateService.Instance.AutoAuditTransmit(sample, reportTypesForTransmited, autoClassifyCVHasFatalRes, history, lis, signature);
                // The route is read again after audit and transmit. Comparing it with the earlier
                // reading tells whether this call completed a run.
                newHistoryResult = history.GetAutoAuditHistoryRoute(out _);

                // 是否成功完成了复检
                bool hasNewSuccessfulRun = !CommonTypes.RouteResultHelper.HasCompleteRun(currentHistoryResult) && CommonTypes.RouteResultHelper.HasCompleteRun(newHistoryResult);
                // 本次是否为需要进行复检的情况
                bool isReexam = reexamTests != null && reexamTests.Length > 0 && !isBackground && !isQCSample && !hasNewSuccessfulRun;
                // Instructions are calculated only when a reexam applies. Otherwise this is true,
                // so a background or QC sample, or one without reexam tests, makes the method
                // return true.
                calcReexamInstructionsRes = isReexam ? CalcReexamInstructions(reexamTests, getPatient.Value, ruleOptions.Value, history) : true;
                bool doReexam = isReexam;
                // A newly completed run takes priority. Its mode comes from the sample's current
                // blood routine test, and only otherwise from the blood routine reexam test.
                if (hasNewSuccessfulRun)
                {
                    CoreDomains.ITest bloodRoutine = sample.GetCurrentTest(CommonTypes.TestType.BloodRoutine);
                    orginBloodRoutineMode = null == bloodRoutine ? string.Empty : bloodRoutine.AnalyseInfo.AnalyseMode;
                }
                else if (doReexam)
                {
                    CoreDomains.ITest reExamBlood = reexamTests.FirstOrDefault(p => p.Type == CommonTypes.TestType.BloodRoutine);
                    orginBloodRoutineMode = null == reExamBlood ? string.Empty : reExamBlood.AnalyseInfo.AnalyseMode;
                }

                // Automatic exams always update the testing info. Other sources update it only
                // after a newly completed run or when a reexam applies.
                bool tryUpdate = source == AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO ? true : (hasNewSuccessfulRun ? true : doReexam);
                // 自动审核更新样本信息
                CommonTypes.UserInfo auditor = GetUserInfo(CommonTypes.AutoAuditConfig.GetAuditor(), true);
                List<CoreDomains.IAnalyzer> analyzers = CoreDomains.AnalyzerActivateService.Instance.Analyzers;
                if (tryUpdate)
                {
                    CoreDomains.AnalyzeService.Instance.AutoUpdateTestingInfo(sample, analyzer, orginBloodRoutineMode, source, auditor, analyzers);
                }
                // The tube is looked up for this analyzer and sample. Whether resolving it
                // notifies anyone is kept only for the log.
                tube = CoreDomains.AnalyzeService.Instance.FindTube(analyzer, sample);
                tryNotify = CoreDomains.AnalyzeService.Instance.ResolveTube(sample, tube);
                isSuccess = calcReexamInstructionsRes;
                return isSuccess;
            }
            finally
            {
                // Runs on every exit, so the manual-check decision is made even after a failed or
                // aborted classification.
                DetermineNeedManualCheck(sample);
                Logger.TraceLogger.RecordInfo("ApplicationsHelper.AutoClassify:finished, analyzer is {0}, status is {1}, history is {2}, source is {3}, isTransmit is {4}, sampleInfo is {5}, isInvalid is {6}, isBackground is {7}, isQCSample is {8}, currentHistoryResult is {9}, newHistoryResult is {10}, calcReexamInstructionsRes is {11}, orginBloodRoutineMode is {12}, tube is {13}, tryNotify is {14}, isSuccess is {15}, testType is {16}.", analyzer, status, history, source, isTransmit, sampleInfo, isInvalid, isBackground, isQCSample, currentHistoryResult, newHistoryResult, calcReexamInstructionsRes, orginBloodRoutineMode, tube, tryNotify, isSuccess, null == reexamTests ? string.Empty : string.Join<CommonTypes.TestType >("+", reexamTests.Where(p => null != p).Select(p => p.Type).ToArray()));
            }
        }

        /// <summary>
        /// Delegates to the analyze service and returns its status. A null sample returns null
        /// without that call. A null status, including the null-sample case, is logged as a
        /// failure.
        /// </summary>
        public static CoreDomains.ManualCheckStatus DetermineNeedManualCheck(CoreDomains.ISample sample)
        {
            CoreDomains.ManualCheckStatus status = null;
            bool isSuccess = false;
            try
            {
                if (null == sample)
                {
                    return null;
                }

                // 调用核心入口函数
                status = CoreDomains.AnalyzeService.Instance.DetermineNeedManualCheck(sample);
                isSuccess = status != null;
                return status;
            }
            finally
            {
                Logger.TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.DetermineNeedManualCheck:fail, sample is {0}, status is {1}.", sample, status);
            }
        }
    }
}

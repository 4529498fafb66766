/*
 * Builds sample domain objects, each with a new GUID identifier, one report for each valid report
 * type and a list of tests; all of this is done by the static Create near the end of the file. The
 * public overloads differ in three ways: the report state they suggest, whether the sample counts
 * as history, and the CreateTestsFunc callback. That callback receives the partly built sample and
 * returns its tests, so each test is owned by its sample. The core Create then sets report states
 * from the tests and remaining items, stores the given info, derives the rerun policy and alert
 * flags, may decide the resolve state, and sets up TAT state. It uses a TATInfo that the public
 * entry points read from configuration on every call. Querying and result-matching samples start
 * with no tests and write a log entry when creation does not finish.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    ///样本创建器
    /// </summary>
    public class SampleFactory : ISampleFactory 
	{
		/// <summary>
		/// SampleFactory的静态实例
		/// </summary>
        private static ISampleFactory instance;

        /// <summary>
        /// Private, so Instance is the only way to get a factory.
        /// </summary>
        private SampleFactory() { }
        /// <summary>
        /// SampleFactory的静态实例
        /// </summary>
        public static ISampleFactory Instance
		{ 
			get 
            {
                // Built on first access and reused by every later access.
                if (instance == null)
                {
                    instance = new SampleFactory();
                }
				return instance; 
			} 
		}
		/// <summary>
		/// 接口定义--创建用于结果匹配的样本
		/// </summary>
		/// <param name="srcSampleInfo">样本信息</param>
		/// <param name="isDirectTransmitQC">是否直接传输QC数据</param>
		/// <returns>样本</returns>
		/// <exception cref="ArgumentNullException">srcSampleInfo == null</exception>
        public ISample CreateResultMatchingSample(SampleInfo srcSampleInfo, bool isDirectTransmitQC)
        {
            if (null == srcSampleInfo)
            {
                throw new ArgumentNullException("sampleInfo");
            }
               // Reads TATInfo from configuration on every call and passes it to the internal
               // overload, which does the work.
               return CreateResultMatchingSample(srcSampleInfo, isDirectTransmitQC, ConfigProvider.ReadConfig<TATInfo>());
        }
        /// <summary>
        /// 接口定义--创建中间状态的Querying样本
        /// </summary>
        /// <param name="createTime">样本创建时间(上机/接受到请求)</param>
        /// <param name="query">Lis查询信息(仅包含基本的信息)</param>
        /// <param name="isDirectTransmitQC">是否直接传输QC数据</param>
        /// <returns>创建后的样本对象</returns>
        /// <exception cref="ArgumentNullException">query is null</exception>
        public ISample CreateQueringSample(DateTime createTime, AnalyzerQuery query, bool isDirectTransmitQC)
        {
            if (null == query)
            {
                throw new ArgumentNullException("query");
            }
            // Same pattern as above: only a null query is rejected here, and the configuration is
            // read on every call.
            return CreateQueringSample(createTime, query, isDirectTransmitQC, ConfigProvider.ReadConfig<TATInfo>());
		}
		/// <summary>
		/// 按分析模式创建中间状态的测试样本
		/// </summary>
		/// <param name="sampleInfo">样本基本信息</param>
		/// <param name="patientInfo">病人基本信息</param>
		/// <param name="observationInfo">上机测试描述信息</param>
		/// <param name="analyseInfo">分析信息</param>
		/// <param name="totalAnalyzeMode">样本的分析模式</param>
		/// <param name="isDirectTransmitQC">是否直接传输QC数据</param>
		/// <param name="lisQueryState">Lis交互中的样本状态</param>
		/// <returns>样本</returns>
        public ISample Create(SampleInfo sampleInfo, PatientInfo patientInfo,
                              ReportObservationInfo observationInfo, AnalyseInfo analyseInfo, string totalAnalyzeMode, bool isDirectTransmitQC, SampleQueryState lisQueryState = default(SampleQueryState))
        {
            // Tests are chosen from totalAnalyzeMode, always in the order blood routine, CRP,
            // smear. For example, a mode string holding the blood-routine and smear groups gives
            // two tests, and a string holding none of the groups gives an empty list.
            var testCreator = new CreateTestsFunc(owner =>
                {
                    var ret = new List<ITest>();

                    if (AnalyzeModeWords.HasMode(totalAnalyzeMode, AnalyzeModeGroup.BloodRoutine))
                    {
                        // The blood-routine test starts with empty graph data, parameters and
                        // alarms.
                        ret.Add(CreateTest(owner
                                        , analyseInfo
                                        , new GraphData()
                                        , new Parameters()
                                        , new AbnormalAlarm()
                                        , ResultType.Matched)
                                );
                    }

                    if (AnalyzeModeWords.HasMode(totalAnalyzeMode, AnalyzeModeGroup.Crp))
                    {
                        // The CRP and smear tests are each built from the shared analyseInfo and
                        // given their own group's sub-mode, read from the same mode string, so
                        // each test keeps its own mode.
                        var crpAnalyzeInfo = new CrpAnalyseInfo(analyseInfo);
                        crpAnalyzeInfo.AnalyseMode = AnalyzeModeWords.GetMode(totalAnalyzeMode, AnalyzeModeGroup.Crp);

                        ret.Add(CreateTest(owner
                                        , crpAnalyzeInfo
                                        , new Parameters()
                                        , new AbnormalAlarm()
                                        , ResultType.Matched)
                                );
                    }

                    if (AnalyzeModeWords.HasMode(totalAnalyzeMode, AnalyzeModeGroup.Smear))
                    {
                        var smearAnalyzeInfo = new SmearAnalyseInfo(analyseInfo);
                        smearAnalyzeInfo.AnalyseMode = AnalyzeModeWords.GetMode(totalAnalyzeMode, AnalyzeModeGroup.Smear);

                        ret.Add(CreateTest(owner
                                        , smearAnalyzeInfo
                                        , SmearResult.Succeed
                                        , ResultType.Matched
                                        , ItemSource.Default)
                                );
                    }
                    return ret;
                });
            // totalAnalyzeMode is also passed as the remaining test items. It therefore also
            // decides which reports are effective and sets the blood-routine rerun policy. With an
            // Initial state and no history flag, TAT treats a valid, non-background sample as
            // needing a run.
            return Create(ConfigProvider.ReadConfig<TATInfo>(),
                          SampleState.Initial,
                          sampleInfo,
                          patientInfo,
                          observationInfo,
                          new Parameters(),//The ranges for user defined parameter ranges
                          new Parameters(),
                          new List<string>(),//Specialist prompt messages propagated from Analyzer Observation Items
                          totalAnalyzeMode,
                          isHistory: false,
                          createTestsFunc: testCreator,
                          determiningResolveState: true,
                          isDirectTransmitQC: isDirectTransmitQC,
                          lisQueryState:lisQueryState);
        }
        /// <summary>
        /// 创建包含结果的样本(适用于校准创建)
        /// </summary>
        /// <param name="sampleInfo">样本基本信息</param>
        /// <param name="patientInfo">病人基本信息</param>
        /// <param name="observationInfo">上机测试描述信息</param>
        /// <param name="analyseInfo">样本的分析信息</param>
        /// <param name="graphData">样本的直方图数据</param>
        /// <param name="testParams">样本的实验结果（包含元素）</param>
        /// <param name="alarms">样本的报警信息</param>
        /// <param name="isDirectTransmitQC">是否直接传输QC数据</param>
        /// <returns>创建样本</returns>
        public ISample Create(SampleInfo sampleInfo, PatientInfo patientInfo,
                              ReportObservationInfo observationInfo, AnalyseInfo analyseInfo,
                              GraphData graphData, Parameters testParams, AbnormalAlarm alarms, bool isDirectTransmitQC)
        {
            // Completed is only a suggestion: FillReportsState applies it to the reports the
            // single blood-routine test makes effective, and the other reports stay Initial.
            const SampleState ReportStateSuggested = SampleState.Completed;

            // With empty remaining items, DevicePolicyRB is left unset and report effectiveness
            // depends on the single test alone.
            var result = Create(ConfigProvider.ReadConfig<TATInfo>(),
                                ReportStateSuggested,
                                sampleInfo,
                                patientInfo,
                                observationInfo,
                                new Parameters(),//The ranges for user defined parameter ranges
                                new Parameters(),
                                new List<string>(),//Specialist prompt messages propagated from Analyzer Observation Items
                                string.Empty,//remain test items
                                isHistory: false,
                                createTestsFunc: owner => new List<ITest>() { CreateTest(owner, analyseInfo, graphData, testParams, alarms, ResultType.Matched) },
                                determiningResolveState: true,
                                isDirectTransmitQC: isDirectTransmitQC);
            return result;
        }

        /// <summary>
        /// 创建样本(CRP样本)
        /// </summary>
        /// <param name="sampleInfo">样本的基本信息</param>
        /// <param name="analyzeInfo">分析信息</param>
        /// <param name="crps">CRP项目的结果列表</param>
        /// <param name="alarms">CRP报警信息</param>
        /// <param name="isDirectTransmitQC">是否是直接传输QC数据</param>
        /// <returns>创建后的样本</returns>
        public ISample Create(SampleInfo sampleInfo, CrpAnalyseInfo analyzeInfo,
                              Parameters crps, AbnormalAlarm alarms, bool isDirectTransmitQC)
        {
            // A CRP-only sample gets empty patient info, observation info, parameter sets and
            // prompt list, so only the CRP test carries data.
            var patientInfo = new PatientInfo();
            var observationInfo = new ReportObservationInfo();

            var customParams = new Parameters();
            var microCheckResult = new Parameters();
            var specialistPrompt = new List<string>();

            const SampleState ReportStateSuggested = SampleState.Completed;
            string remainTestItems = String.Empty;
            // The callback wraps the caller's crps and alarms objects in exactly one CRP test.
            var testCreator = new CreateTestsFunc(owner =>
                {
                    return new List<ITest>() { CreateTest(owner, analyzeInfo, crps, alarms, ResultType.Matched) };
                });

            var result = Create(ConfigProvider.ReadConfig<TATInfo>(),
                                ReportStateSuggested,
                                sampleInfo,
                                patientInfo,
                                observationInfo,
                                customParams, microCheckResult, specialistPrompt,
                                remainTestItems,
                                isHistory: false,
                                createTestsFunc: testCreator,
                                determiningResolveState: true,
                                isDirectTransmitQC: isDirectTransmitQC);
            return result;
        }

        /// <summary>
        /// 创建样本(Smear样本)
        /// </summary>
        /// <param name="sampleInfo">样本的基本信息</param>
        /// <param name="analyzeInfo">分析信息</param>
        /// <param name="result">Smear项目的结果</param>
        /// <param name="source">Smear项目的结果来源, Auto指自动审核计算, Manual指人工审核</param>
        ///  <param name="isDirectTransmitQC">是否是直接传输QC</param>
        /// <returns>创建后的样本</returns>
        public ISample Create(SampleInfo sampleInfo, SmearAnalyseInfo analyzeInfo, SmearResult result, ItemSource source, bool isDirectTransmitQC)
        {
            // Same as the CRP overload, except that the single test is a smear test whose result
            // and source come from the caller.
            var patientInfo = new PatientInfo();
            var observationInfo = new ReportObservationInfo();

            var customParams = new Parameters();
            var microCheckResult = new Parameters();
            var specialistPrompt = new List<string>();

            const SampleState ReportStateSuggested = SampleState.Completed;
            string remainTestItems = String.Empty;
            var testCreator = new CreateTestsFunc(owner =>
                {
                    return new List<ITest>() { CreateTest(owner, analyzeInfo, result, ResultType.Matched, source) };
                });

            var retResult = Create(ConfigProvider.ReadConfig<TATInfo>(),
                                   ReportStateSuggested,
                                   sampleInfo,
                                   patientInfo,
                                   observationInfo,
                                   customParams, microCheckResult, specialistPrompt,
                                   remainTestItems,
                                   isHistory: false,
                                   createTestsFunc: testCreator,
                                   determiningResolveState: true,
                                   isDirectTransmitQC: isDirectTransmitQC);
            return retResult;
        }

        /// <summary>
        /// 创建样本
        /// </summary>
        /// <param name="sampleInfo">样本的基本信息</param>
        /// <param name="patientInfo">病人的基本信息</param>
        /// <param name="observationInfo">上机测试描述信息</param>
        /// <param name="customParams">用户自定义参数范围</param>
        /// <param name="microCheckResult">微量十项检测参数范围</param>
        /// <param name="analyseInfo">RBC Analyse信息</param>
        /// <param name="crpAnalyseInfo">CRP的分析信息</param>
        /// <param name="saaAnalyseInfo">Saa的分析信息</param>
        /// <param name="smearAnalyseInfo">Smear的分析信息</param>
        /// <param name="graphData">样本的直方图数据</param>
        /// <param name="rbParams">RBC的检测结果（包含元素）</param>
        /// <param name="rbAlarms">RBC的报警信息</param>
        /// <param name="crpParams">CRP的检测结果</param>
        /// <param name="crpAlarms">CRP的报警信息</param>
        /// <param name="saaParams">SAA检测结果</param>
        /// <param name="saaAlarms">SAA报警信息</param>
        /// <param name="specialistPrompt">审核员提示信息</param>
        /// <param name="isDirectTransmitQC">是否是直接传输QC数据</param>
        /// <returns>样本</returns>
        public ISample Create(SampleInfo sampleInfo, PatientInfo patientInfo, ReportObservationInfo observationInfo,
                              Parameters customParams, Parameters microCheckResult,
                              AnalyseInfo analyseInfo, CrpAnalyseInfo crpAnalyseInfo, AnalyseInfo saaAnalyseInfo, SmearAnalyseInfo smearAnalyseInfo,
                              GraphData graphData, Parameters rbParams, AbnormalAlarm rbAlarms,
                              Parameters crpParams, AbnormalAlarm crpAlarms,
                              Parameters saaParams, AbnormalAlarm saaAlarms,
                              List<string> specialistPrompt,
                              bool isDirectTransmitQC)
        {
            // Every report effective for the created tests becomes Completed. Because isHistory is
            // true below, the sample is also treated as history.
            const SampleState ReportStateSuggested = SampleState.Completed;
            string remainTestItems = String.Empty;
            var testCreator = new CreateTestsFunc(owner =>
                {
                    var ret = new List<ITest>();
                    // A test is added for each analyse info whose AnalyseTime is set. For example,
                    // if only crpAnalyseInfo has a time, the sample gets just a CRP test. All four
                    // info objects are dereferenced here, so none of them may be null.
                    if (analyseInfo.AnalyseTime != null)
                    {
                        ret.Add(CreateTest(owner, analyseInfo, graphData, rbParams, rbAlarms, ResultType.Matched));
                    }
                    if (crpAnalyseInfo.AnalyseTime != null)
                    {
                        ret.Add(CreateTest(owner, crpAnalyseInfo, crpParams, crpAlarms, ResultType.Matched));
                    }
                    if (saaAnalyseInfo.AnalyseTime != null)
                    {
                        ret.Add(CreateSaaTest(owner, saaAnalyseInfo, saaParams, saaAlarms, ResultType.Matched));
                    }
                    if (smearAnalyseInfo.AnalyseTime != null)
                    {
                        // Whatever was stored, the smear test is always created with Succeed and
                        // the default item source.
                        ret.Add(CreateTest(owner, smearAnalyseInfo, SmearResult.Succeed, ResultType.Matched, ItemSource.Default));
                    }
                    return ret;
                });

            // isHistory true makes Create call FreshDanger. It also makes TAT treat the sample as
            // not needing a run, whatever its validity.
            var result = Create(ConfigProvider.ReadConfig<TATInfo>(),
                                ReportStateSuggested,
                                sampleInfo,
                                patientInfo,
                                observationInfo,
                                customParams, microCheckResult, specialistPrompt,
                                remainTestItems,
                                isHistory: true,
                                createTestsFunc: testCreator,
                                determiningResolveState: true,
                                isDirectTransmitQC: isDirectTransmitQC);
            return result;
        }

        /// <summary>
        /// 上机中的Querying样本
        /// </summary>
        /// <param name="createTime">样本创建时间(上机/接受到请求)</param>
        /// <param name="query">Lis查询信息(至少包含样本条码)</param>
        /// <param name="isDirectTransmitQC">是否直接传输QC数据</param>
        /// <param name="tatcfg">TAT配置</param>
        /// <returns>创建后的样本对象</returns>
        internal ISample CreateQueringSample(DateTime createTime, AnalyzerQuery query, bool isDirectTransmitQC, TATInfo tatcfg)
        {
            // result and succeed are declared outside the try block so that finally can log them.
            // If Create throws, succeed stays false, so the message is logged and the exception
            // still propagates.
            ISample result = null;
            bool succeed = false;
            try
            {
                // A querying sample starts with no tests, so no report is made effective by a
                // test.
                var testCreator = new CreateTestsFunc(s => { return new List<ITest>(); });

                // Only the creation time, sample ID and item type are taken from the query.
                var sampleInfo = new SampleInfo
                {
                    CreateTime = createTime,
                    SampleID = query.SampleID,
                    ItemType = query.ProjectType,
                };
                var patientInfo = new PatientInfo();
                var observationInfo = new ReportObservationInfo();
                // This query state is stored on the sample and is what
                // DetermineSampleInitialResolveState checks with IsQuerying.
                var queryState = SampleQueryStateHelper.InitQueryingSample();
                result = Create(tatcfg,
                                 SampleState.Initial,
                                 sampleInfo, patientInfo, observationInfo,
                                 new Parameters(), new Parameters(),
                                 new List<string>(),//specialist prompt
                                 remainTestItems: String.Empty,
                                 isHistory: false,
                                 createTestsFunc: testCreator,
                                 determiningResolveState: true,
                                 isDirectTransmitQC: isDirectTransmitQC,
                                 lisQueryState:queryState);
                succeed = (result != null);
                return result;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!succeed, "SampleFactory.CreateQueringSample:fail, createTime is {0}, query is {1}, sample is {2}.",
                                        createTime, query, result);
            }
        }

        /// <summary>
        /// Builds a test-less sample whose SampleInfo is a new object built from srcSampleInfo. The
        /// resolve state is not decided here, and no query state is passed, so the default
        /// SampleQueryState is stored.
        /// </summary>
        internal ISample CreateResultMatchingSample(SampleInfo srcSampleInfo, bool isDirectTransmitQC, TATInfo tatcfg)
        {
            ISample result = null;
            bool succeed = false;
            try
            {
                // No tests are created, so every report ends up Initial unless the empty
                // remaining-items groups make it effective in Sample.IsReportEffective.
                var testCreator = new CreateTestsFunc(s => { return new List<ITest>(); });

                var sampleInfo = new SampleInfo(srcSampleInfo);
                var patientInfo = new PatientInfo();
                var observationInfo = new ReportObservationInfo();
                result = Create(tatcfg,
                                SampleState.Initial,
                                sampleInfo, patientInfo, observationInfo,
                                new Parameters(), new Parameters(),
                                new List<string>(),//specialist prompt
                                remainTestItems: String.Empty,
                                isHistory: false,
                                createTestsFunc: testCreator,
                                determiningResolveState: false,
                                isDirectTransmitQC: isDirectTransmitQC);
                succeed = (result != null);
                return result;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!succeed, "SampleFactory.CreateQueringSample:fail, sampleInfo is {0}, sample is {1}."
                                         , srcSampleInfo
                                         , result);
            }
        }

        /// <summary>
        /// A report ID is the sample ID and the report type name joined by an underscore. Invariant
        /// culture keeps that form the same on every machine, and the reports of one sample get
        /// distinct IDs because their types differ.
        /// </summary>
        internal static string GenerateReportIdentifier(string sampleIdentifier, ReportType type)
        {
            return string.Format(CultureInfo.InvariantCulture,
                                 "{0}_{1}",
                                 sampleIdentifier,
                                 type);
        }

        /// <summary>
        /// 创建一个Sample
        /// </summary>
        /// <param name="tatcfg">TAT配置</param>
        /// <param name="state">报告单的建议状态</param>
        /// <param name="sampleInfo">样本上机基本信息</param>
        /// <param name="patientInfo">病人基本信息</param>
        /// <param name="observationInfo">样本测试描述</param>
        /// <param name="customParams">用户自定义参数范围</param>
        /// <param name="microCheckResult">微量十项检测参数范围</param>
        /// <param name="specialistPrompt">实验室专家提示信息</param>
        /// <param name="remainTestItems">样本的剩余测试项目</param>
        /// <param name="isHistory">样本是否作为历史数据创建</param>
        /// <param name="createTestsFunc">创建测试的方法</param>
        /// <param name="determiningResolveState">是否需要确定样本的解决状态</param>
        /// <param name="isDirectTransmitQC">是否直接传输QC数据</param>
        /// <param name="lisQueryState">Lis交互中的样本状态</param>
        /// <returns>创建的样本对象</returns>
        static internal ISample Create(TATInfo tatcfg,
                                       SampleState state,
                                       SampleInfo sampleInfo,
                                       PatientInfo patientInfo,
                                       ReportObservationInfo observationInfo,
                                       Parameters customParams,
                                       Parameters microCheckResult,
                                       List<string> specialistPrompt,
                                       string remainTestItems,
                                       bool isHistory,
                                       CreateTestsFunc createTestsFunc,
                                       bool determiningResolveState,
                                       bool isDirectTransmitQC,
                                       SampleQueryState lisQueryState = default(SampleQueryState))
        {
            // Each sample gets a new GUID, and every report ID below is derived from it.
            string sampleId = GuidCreator.NewGuid().ToString();
            var ret = new Sample(sampleId);

            var reportTypes = ReportTypeHelper.ValidReportTypes;
            // Creates one report for each valid report type, each owned by the new sample.
            var reports = reportTypes.Select(t => new Report(GenerateReportIdentifier(sampleId, t), ret, t)).ToList();
            ret.ReportsInternal = reports;

            ret.RemainTestItems = remainTestItems;
            ret.DiluteRB = false;
            ret.MultiQuantityRB = false;
            // The callback runs after the reports and RemainTestItems are set, but before
            // SampleInfo, PatientInfo and Tests are assigned. A callback should use the sample
            // only as the owner of its tests and must not read those properties.
            var tests = createTestsFunc.Invoke(ret);

            // Report states are fixed here, before TATInit, which reads each report's state to
            // decide whether it counts as calculated.
            FillReportsState(ret.ReportsInternal, remainTestItems, tests, state, observationInfo);

            // Validity is derived from the sample ID alone.
            ret.IsInvalid = SampleDataHelper.IsSampleInvalid(sampleInfo.SampleID);
            ret.IsDirectTransmitQC = isDirectTransmitQC;
            ret.SampleInfo = sampleInfo;
            ret.PatientInfo = patientInfo;
            ret.CustomParameters = customParams;
            ret.MicroCheckResult = microCheckResult;
            ret.SpecialistPrompt = specialistPrompt;

            ret.QueryState = lisQueryState;

            // The blood-routine rerun policy is set only when items remain: SameDevice if the
            // blood-routine group is among them, otherwise Invalid. With no remaining items, the
            // policy keeps its initial value.
            if (!String.IsNullOrEmpty(remainTestItems))
            {
                ret.DevicePolicyRB = (AnalyzeModeWords.HasMode(remainTestItems, AnalyzeModeGroup.BloodRoutine))
                                     ? RerunDevicePolicy.SameDevice
                                     : RerunDevicePolicy.Invalid;
            }

            ret.MorphologyCheckResult = new Parameters();

            // Tests is set before UpdateSampleAlertFlags, the resolve-state step and the TAT step,
            // so any of these that read the tests see the final list.
            ret.Tests = tests;
            ret.UpdateSampleAlertFlags();

            if (determiningResolveState)
            {
                DetermineSampleInitialResolveState(ret, lisQueryState);
            }
            if (isHistory)
            {
                ret.FreshDanger();
            }
            // The sample needs a run only when it is valid, not history and not background;
            // otherwise TATInit treats it as scanned to Lis.
            bool isNeedRun = !ret.IsInvalid && !isHistory && !ret.IsBackground;
            TATInit(tatcfg, ret, reports, isNeedRun);

            return ret;
        }

        /// <summary>
        /// For each report, Sample.IsReportEffective decides from the report type, the tests and
        /// the groups parsed from remainTestItems. Effective reports take the suggested state and
        /// the observation info. The others are set to Initial and keep their current observation
        /// info.
        /// </summary>
        static private void FillReportsState(List<Report> reports,
                                             string remainTestItems,
                                             IEnumerable<ITest> tests,
                                             SampleState reportStateSuggested,
                                             ReportObservationInfo observationInfo)
        {
            var groups = AnalyzeModeWords.GetGroups(remainTestItems);
            foreach (var report in reports)
            {
                var effective = Sample.IsReportEffective(report.Type, tests, groups);
                report.ChangeState(effective ? reportStateSuggested : SampleState.Initial);
                if (effective)
                {
                    report.ObservationInfo = observationInfo;
                }
            }
        }

        /// <summary>
        /// A sample is left UnResolved for manual audit when it is invalid, or when it is neither
        /// querying nor has blood routine. For example, a valid querying sample without blood
        /// routine is Resolved, while the same sample with a non-querying state is UnResolved. An
        /// invalid sample is UnResolved in every case.
        /// </summary>
        static private void DetermineSampleInitialResolveState(Sample sample,
                                                               SampleQueryState queryState)
        {
            var isQuerying = SampleQueryStateHelper.IsQuerying(queryState);
            bool isNeedManualAudit = sample.IsInvalid || (!isQuerying && !sample.HasBloodRoutine);

            sample.ResolvedState = isNeedManualAudit ? ResolvedState.UnResolved : ResolvedState.Resolved;
        }

        static private void TATInit(TATInfo cfg, Sample sample, List<Report> reports, bool isNeedRun)
        {
            // A null configuration turns off all three TAT options instead of throwing.
            bool enable = (cfg == null) ? false : cfg.Enable;
            bool useCollectTime = (cfg == null) ? false : cfg.UseCollectTime;
            bool useSignTime = (cfg == null) ? false : cfg.UseSignTime;

            // TAT runs in scan-to-Lis mode exactly when the sample does not need a run.
            bool isScanCodeToLis = !isNeedRun;

            SampleInfo sampleInfo = sample.SampleInfo;
            bool animal = false;
            foreach (var report in reports)
            {
                SampleState reportState = report.State;
                bool calculated = (reportState == SampleState.Completed);
                bool isAnimal;
                // Each report's TAT state comes from its type, the scan-to-Lis flag, the enable
                // flag, and whether the report is already Completed.
                report.TATState = TatStateMachine.Init(report.Type, isScanCodeToLis, enable, calculated, out isAnimal);
                // This is a logical OR across the reports: once any report reports isAnimal,
                // animal stays true for the rest of the loop.
                animal = animal ? true : isAnimal;
            }
            // One start time is set for the whole sample from its SampleInfo, the combined animal
            // flag and the two time options. With a null configuration, both time options are
            // false.
            sample.TATStartTime = TatStateMachine.GetTatStartTime(sampleInfo, animal,useCollectTime, useSignTime);
        }

        /// <summary>
        /// Each test gets its own GUID and its owning sample. TransmitState is initialised from the
        /// test's Type, so Type must be set before that step.
        /// </summary>
        static private ITest CreateTest(ISample owner,
                                        AnalyseInfo analyseInfo,
                                        GraphData graphData,
                                        Parameters testParams,
                                        AbnormalAlarm alarms,
                                        ResultType state)
        {
            var testIDStr = GuidCreator.NewGuid().ToString();
            var test = new Test(owner, testIDStr);
            test.Type = TestType.BloodRoutine;
            test.State = state;
            test.AnalyseInfo = analyseInfo;

            // The graph data is wrapped together with a loader that returns the same object that
            // was passed in.
            test.GraphDataInternal = new LightWeight<GraphData>(graphData, () => { return graphData; });
            

            
            test.Parameters = testParams;
            test.FlagAlarms = alarms;

            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);

            return test;
        }

        static private ITest CreateTest(ISample owner,
                                       CrpAnalyseInfo analyseInfo,
                                       Parameters testParams,
                                       AbnormalAlarm alarms,
                                       ResultType state)
        {
            var testIDStr = GuidCreator.NewGuid().ToString();
            var test = new Test(owner, testIDStr);
            test.Type = TestType.Crp;
            test.State = state;
            test.AnalyseInfo = analyseInfo;
            // CRP tests carry parameters and alarms but have no graph data.
            test.GraphDataInternal = null;
            test.Parameters = testParams;
            test.FlagAlarms = alarms;

            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);

            return test;
        }

        static private ITest CreateSaaTest(ISample owner,
                                       AnalyseInfo saaAnalyseInfo,
                                       Parameters testParams,
                                       AbnormalAlarm alarms,
                                       ResultType state)
        {
            var testIDStr = GuidCreator.NewGuid().ToString();
            var test = new Test(owner, testIDStr);
            // SAA tests take a plain AnalyseInfo, are typed SAA and have no graph data.
            test.Type = TestType.SAA;
            test.State = state;
            test.AnalyseInfo = saaAnalyseInfo;
            test.GraphDataInternal = null;
            test.Parameters = testParams;
            test.FlagAlarms = alarms;

            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);

            return test;
        }

        static private ITest CreateTest(ISample owner,
                                       SmearAnalyseInfo analyseInfo,
                                       SmearResult smearResult,
                                       ResultType state,
                                       ItemSource source)
        {
            var testIDStr = GuidCreator.NewGuid().ToString();
            var test = new Test(owner, testIDStr);
            test.Type = TestType.Smear;
            test.State = state;
            test.AnalyseInfo = analyseInfo;
            test.GraphDataInternal = null;
            // Smear tests carry a smear result and an item source instead of parameters and
            // alarms, which are not set here.
            test.SmearResult = smearResult;
            test.ItemSource = source;

            test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);

            return test;
        }
    }
}

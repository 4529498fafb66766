using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Anchors the sample status and operation, similar to the relationship between range and sequence.
    /// </summary>
    public interface ISample : IEntityObjectRoot<string>, IRuleProcessAdapter, IRuleProcessDataAccessor, IAnalyzeSample
    {
        /// <summary>
        /// Takes IThirdPartyScanningFrame items. The bool result reports whether the reset was
        /// applied, so a caller must check it.
        /// </summary>
        bool ResetWbcObservationFramesSelection(IList<IThirdPartyScanningFrame> frames);
        
        /// <summary>
        /// Sample can be read by sample list
        /// </summary>
        event EventHandler SampleReaderUpdated;

        /// <summary>
        /// Sample can be modified by sample list
        /// </summary>
        event EventHandler SampleEditerUpdated;

        /// <summary>
        /// Sample's remain test items changed
        /// </summary>
        event EventHandler RemainTestItemsChanged;
        /// <summary>
        /// object for sync
        /// </summary>
        object SyncObj { get; }
        /// <summary>
        /// Sample ID
        /// </summary>
        string SampleID { get; }

        /// <summary>
        /// The time when sample informtion can be queryed
        /// </summary>
        DateTime CreateTime { get; }
        /// <summary>
        /// 样本日期, 仅设置查询样本MODE_STAT的样本类型时才会存储样本检测时间, 为优化时间范围查询速度
        /// </summary>
        DateTime? SampleAnalyzeTime { get; }
        /// <summary>
        /// This sample's project type
        /// </summary>
        ItemType ItemType { get; }

        /// <summary>
        /// Flag of whether sample is invalid, Invalid sample will be hid at most case, and can be query only by invalidation
        /// </summary>
        bool IsInvalid { get; }

        /// <summary>
        /// Is a direct transmit QC sample
        /// </summary>
        bool IsDirectTransmitQC { get; }

        /// <summary>
        /// Has blood routine, correspond total analysis mode is blood routine, CBC or CBC+DIFF
        /// </summary>
        bool HasBloodRoutine { get; }

        /// <summary>
        /// 样本处于编辑或阅读状态 
        /// </summary>
        SampleOperateState OperateState { get; }
        /// <summary>
        /// Remain test items info
        /// </summary>
        TestItems RemainTestItemsInfo { get; }

        /// <summary>
        /// 用户自定义参数
        /// </summary>
        Parameters CustomParameters { get; }
        /// <summary>
        /// List form of the custom parameter values. SetCustomParamResult writes it with the same
        /// element type, while CustomParameters exposes them as Parameters.
        /// </summary>
        List<CustomParamObject> CustomParamResult { get; }
        /// <summary>
        /// Micro check result
        /// </summary>
        Parameters MicroCheckResult { get; }
        /// <summary>
        /// Macro check result
        /// </summary>
        Parameters MorphologyCheckResult { get; }
        /// <summary>
        /// Prompts from specialist
        /// </summary>
        List<string> SpecialistPrompt { get; }
        /// <summary>
        /// RBTestCount
        /// </summary>
        int RBTestCount { get; }
        /// <summary>
        /// All Reports of the sample
        /// </summary>
        List<IReport> Reports { get; }

        /// <summary>
        /// Effective Reports of the sample,exclude reports that do not have results.
        /// </summary>
        List<IReport> EffectiveReports { get; }
        /// <summary>
        /// All Tests of the sample
        /// </summary>
        List<ITest> Tests { get; }

        /// <summary>
        /// ThirdPartyScanningTest of the sample
        /// </summary>
        IThirdPartyScanningTest ThirdPartyScanningTest { get; }

        /// <summary>
        /// Sample's version in database
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Get the users who is reading the sample
        /// </summary>
        List<UserInfo> Readers { get; }

        /// <summary>
        /// Research information
        /// </summary>
        ResearchInfo ResearchInfo { get; }

        /// <summary>
        /// Critical comment information
        /// </summary>
        CriticalCommet CriticalComment { get; }

        /// <summary>
        /// Get the user who is editing the sample
        /// </summary>
        UserInfo Editer { get; }

        bool IsBackground { get; }

        /// <summary>
        /// This is a danger sample
        /// </summary>
        bool IsDanger { get; }
        /// <summary>
        /// 检查样本是否存在危急值, 如果过late&gt;=Withheld(设置下该值时, 会设置历史), 且未处理(比如沟通、修改了危急值标识==Normal等)的情况
        /// </summary>
        bool IsUnhandleDanger { get; }
        /// <summary>
        /// 检查样本是否紧急, 如果grade&gt;=Withheld, 且未处理(比如沟通、修改了危急值标识==Normal等)的情况
        /// </summary>
        bool IsUnhandleSTAT { get; }
        /// <summary>
        /// 检查样本是否是急诊, 如果grade&gt;=Warning, 且未处理(比如沟通、修改了危急值标识==Normal等)的情况
        /// </summary>
        bool IsUnhandleASAP { get; }

        /// <summary>
        /// 获取未处理的TAT状态
        /// </summary>
        Dictionary<ReportType, TATState> GetUnhandleTAT();
        /// <summary>
        /// 样本过时状态, null :, warning:, fail,
        /// </summary>
        TATState? TatStateWarningOrFail { get; }
        /// <summary>
        /// The sample measurement result is abnormal, can only identified after analyzer results come in. Any instrument flag has intention will be considered as measurement error.
        /// </summary>
        bool MeasureError { get; }
        /// <summary>
        /// 样本满足已决条件, 会重置样本析出. 样本满足已决条件：数据变化后的结果与原来的样本一致
        /// </summary>
        ResolvedState ResolvedState { get; }

        /// <summary>
        /// Is sample micro-checked.
        /// </summary>
        bool IsMicroChecked { get; }
        /// <summary>
        /// Read side of SuggestReexam, which takes and returns this same type.
        /// </summary>
        SuggestedReexamInfo SuggestedReexamInfo { get; }
        /// <summary>
        /// Indicate whether the sample is ordered by analyzer or not
        /// </summary>
        SampleQueryState QueryState { get; set; }
        /// <summary>
        /// ILisTest info, queried from Lis.
        /// </summary>
        ILisTest LisTest { get; }
        /// <summary>
        /// the test items sample remain after test
        /// </summary>
        string RemainTestItems { get; set; }
        /// <summary>
        /// sample alert flags
        /// </summary>
        AbnormalAlertType SampleAlertFlags { get; set; }
        /// <summary>
        /// the print state of the sample
        /// </summary>
        SamplePrintState SamplePrintState { get; set; }
        /// <summary>
        /// crp correct info
        /// </summary>
        CrpCorrectInfo CrpCorrectInfo { get; set; }
        /// <summary>
        /// The analyzer send operate information
        /// </summary>
        OriginalAnalyseModeInfo OriginModeInfo { get; set; }    
        
        /// <summary>
        /// Get application's status object
        /// </summary>
        TObject GetAppStatus<TObject>(String key, TObject defaultValue);

        /// <summary>
        /// Write counterpart of GetAppStatus for the same key. It takes the default value too, so
        /// both calls can agree on a value for a key that was never set.
        /// </summary>
        TObject SetAppStatus<TObject>(String key, TObject newValue, TObject defaultValue);

        /// <summary>
        /// Pairs with ReachMaxLisCorrectCount; the two together track LIS-side CRP corrections
        /// against a limit.
        /// </summary>
        void NotifyLisCorrectedCrp();

        bool ReachMaxLisCorrectCount();

        /// <summary>
        /// Results are restricted to the listed report types. paramUnits is a plain
        /// string-to-string map, so a misspelled key fails silently rather than at compile time.
        /// </summary>
        Parameters GetCurrentParameters(List<ReportType> reportTypes, Dictionary<string, string> paramUnits);
        AbnormalAlarm GetCurrentAbnormalAlarm(List<ReportType> reportTypes);
        IReport GetReport(ReportType reportType);
        /// <summary>
        /// Returns the single latest automatic tube position, unlike the next method, which gives
        /// one position per report type.
        /// </summary>
        TubePosition GetLatestAutoTubePosition();
        /// <summary>
        /// isTestSupportDispatch is tri-state, so null is a separate case from false.
        /// </summary>
        Dictionary<ReportType, TubePositionDto> GetReportLatestTubePosition(bool? isTestSupportDispatch);

        /// <summary>
        /// Set customer parameters' value
        /// </summary>
        bool SetCustomParamResult(List<CustomParamObject> customParamObjects);

        /// <summary>
        /// Edit sample information. User information(Editer, Reader) cannot be edited by this method.
        /// </summary>
        bool EditSampleInfo(SampleInfo info);

        /// <summary>
        /// Observation info is edited per report type, not for the whole sample.
        /// </summary>
        bool EditObservationInfo(ReportType reportType, ReportObservationInfo info);

        bool EditSampleRefGroupName(string matchedRefGroupName);

        /// <summary>
        /// The outer key is the test, so limits for several tests can be updated in one call.
        /// </summary>
        bool UpdateParamRefLimits(Dictionary<ITest, Dictionary<string, ParamObject>> paraRefLimit);
        /// <summary>
        /// Edit patient information
        /// </summary>
        bool EditPatientInfo(PatientInfo info);
        /// <summary>
        /// Edit research information
        /// </summary>
        OperateResult EditResearchInfo(ResearchInfo info, string version);
        /// <summary>
        /// Edit critical comment information
        /// </summary>
        OperateResult EditCriticalComment(CriticalCommet comment, string version);

        /// <summary>
        /// Set current test to specified test, and update the sample
        /// </summary>
        /// <param name="dict">Test params updated</param>
        bool EditTestParameters(Dictionary<string, Parameters> dict, Parameters microParams, out string rbId);

        /// <summary>
        /// Edit micro check info
        /// </summary>
        bool EditMicroCheckVerifyInfo(MicroCheckVerifyInfo microCheckVerifyInfo);

        /// <summary>
        /// Edit micro parameters
        /// </summary>
        bool EditMicroParameters(Parameters parameters);

        /// <summary>
        /// Selects by test ID. GetCurrentTest reads back by TestType.
        /// </summary>
        bool SetCurrentTest(string testID);

        /// <summary>
        /// Get a test by type
        /// </summary>
        ITest GetCurrentTest(TestType testType);

        /// <summary>
        /// Returns only the tests matching the given identifiers, as a new list.
        /// </summary>
        List<ITest> GetRelatedTests(List<string> testsIdentifier);

        /// <summary>
        /// Edit macro parameters
        /// </summary>
        bool EditMorphologyParameters(Parameters parameters);

        /// <summary>
        /// 切换样本审核方法
        /// </summary>
        OperateResult ShiftAuditMethod(ReportType reportType, SampleState targetState, string version);

        /// <summary>
        /// Match latest results only
        /// </summary>
        CommonMatchResult Match(AnalyzerResults analyzerResults, bool isReportLatestResult, out List<ITest> matchedTests, out bool isContainBlood);

        /// <summary>
        /// If update is success, the new test will be current test. use for Host main
        /// </summary>
        MatchResult Match(SampleInfo sampleInfo, AnalyseInfo analyseInfo, Parameters testParams, AbnormalAlarm alarms, GraphData graphData, bool isReportLatestResult, out ITest matchedTest);

        /// <summary>
        /// Audits per parameter set. The dictionary key groups the parameters, and the version is
        /// the caller's copy of Version.
        /// </summary>
        OperateResult PartialAudit(string auditer, string version, Dictionary<string, Parameters> parameters);

        /// <summary>
        /// The report types come through params, so any number of them, including none, can be
        /// passed.
        /// </summary>
        ReportsUnauditOperationResult Unaudit(string version, params ReportType[] reportTypes);

        /// <summary>
        /// Restores the listed tests by ID under the caller's version.
        /// </summary>
        OperateResult Recover(string version, List<string> testIds);

        /// <summary>
        /// Increase read count
        /// </summary>
        bool BeginRead(UserInfo reader);

        /// <summary>
        /// Descrip read count
        /// </summary>
        bool EndRead(UserInfo reader);

        /// <summary>
        /// Notify that user want to edit the sample
        /// </summary>
        /// <returns>The edit is allowed or not</returns>
        SampleBeginEditOperateResult BeginEdit(string version, SampleBeginEditCheckCondition sampleBeginEditCheckCondition, UserInfo editer = null);

        /// <summary>
        /// Closes an edit opened by BeginEdit. It takes no version or user, unlike BeginEdit.
        /// </summary>
        bool EndEdit();

        /// <summary>
        /// Acts on a single report type.
        /// </summary>
        bool SetsReport(ReportType reportType);

        /// <summary>
        /// Delete sample
        /// </summary>
        OperateResult BeginDelete(UserInfo user);
        /// <summary>
        /// Acts on one test. The list names the parameters whose critical flag is reset.
        /// </summary>
        int ResetParameterCriticalFlag(ITest test, IList<string> criticalParameters);
        /// <summary>
        /// Evaluates TAT against the passed configuration rather than one stored on the sample.
        /// </summary>
        bool CheckTATState(TATInfo cfg);

        /// <summary>
        /// correctedInfo is an out parameter, so every implementation must assign it before
        /// returning, even when forCrpCorrecting is false.
        /// </summary>
        Parameters QueryParametersForInstrument(bool forCrpCorrecting, out CrpCorrectInfo correctedInfo);
        /// <summary>
        /// Merges a smear result from the analyzer into this sample and reports the outcome through
        /// MergeSmearResult.
        /// </summary>
        MergeSmearResult MergeSmear(AnalyzerSmearResult smear);

        List<string> GetSuggestedRecheckInstructions();

        /// <summary>
        /// Setter for MeasureError, which has no setter of its own.
        /// </summary>
        bool SetMeasureError(bool measureError);
        /// <summary>
        /// devicePolicy, dilute and multiQuantity travel with the new remain-item string, so all
        /// four are updated together.
        /// </summary>
        void UpdateRemainTestItems(string remainTestItems, RerunDevicePolicy devicePolicy, bool dilute, bool multiQuantity);
        bool RemoveTests(List<ITest> removeTests);
        /// <summary>
        /// Takes and returns the same type, so the returned value may differ from the one passed
        /// in.
        /// </summary>
        SuggestedReexamInfo SuggestReexam(SuggestedReexamInfo info);

        /// <summary>
        /// Write side of the ResolvedState property.
        /// </summary>
        void Resolve(ResolvedState state);

        /// <summary>
        /// Lets a caller test its version string against the stored Version before calling one of
        /// the version-taking edits.
        /// </summary>
        bool CheckVersion(string version);

        OperateResult UpdateLisInfo(AnalyzerResponse response, string version);
        /// <summary>
        /// The query state is passed separately from the writable QueryState property.
        /// </summary>
        SampleOrderProcess Order(AnalyzerResponse order, SampleQueryState orderQueryState);

        bool SetTestPrintState(List<string> testIds);
        
        /// <summary>
        /// Unlike ISampleSummary.IsIdentified, this overload takes no WorkDay, so only the sample
        /// ID and item type are compared.
        /// </summary>
        bool IsIdentified(string specifiedSampleId, ItemType specifiedItemType);
        /// <summary>
        /// Takes the analyze-mode groups as they were before the change, so call it after the test
        /// items change.
        /// </summary>
        List<IReport> DeterminePrintReportAfterChangingTestItems(AnalyzeModeGroup[] oldanalyzegroup);

        TimeRangeType CheckSampleTimeRange(TimeRangeCross timeRangeCross);

        List<ITest> GetTestByTestIds(IEnumerable<string> testIds);
        /// <summary>
        /// testTypes is a params array, so it may be empty. isReportLatestResult must come first
        /// because a params array must be the last parameter.
        /// </summary>
        void AutoSetCurrentTest(bool isReportLatestResult, params TestType[] testTypes);
        /// <summary>
        /// Compares against the sample's own blood routine tests, so the passed test should belong
        /// to this sample.
        /// </summary>
        bool IsFirstBloodRoutineTest(ITest test);
        /// <summary>
        /// For calc database condition with sample
        /// </summary>
        bool IsMatchCondition(DBQueryCondition condition);

        /// <summary>
        /// correctCrpTest names the test whose CRP is corrected; crpCorrectInfo carries the
        /// correction details.
        /// </summary>
        bool CorrectCRP(AnalyzerCrpResult crp, CrpCorrectInfo crpCorrectInfo, ITest correctCrpTest);

        /// <summary>
        /// Match Lis test
        /// </summary>
        MatchLisResult Match(string lisTestIdentifier, Parameters testParams);
    }
}

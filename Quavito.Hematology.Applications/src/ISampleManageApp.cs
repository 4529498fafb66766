/*
 * Declares the sample-management operations the application layer exposes. These cover reading a
 * sample's details, graphs, history and print state; editing its sample, patient, research and
 * parameter data; auditing and unauditing; communication; and changing or checking sample IDs.
 * Most single-sample members key on a sample id string, and many that change a sample also take a
 * version string. Some members take no id and instead work on whatever sample is current for a
 * SampleTabType, so the implementation must hold per-tab state. Batch audit is split across two
 * calls: BeginBatchAudit takes the ids, and EndBatchAudit takes nothing yet returns results keyed
 * by sample id, so the batch must be held between the two calls.
 */
using System.Collections.Generic;
using System.Dynamic;
using Quavito.Hematology.CommonTypes;


namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 样本管理接口
    /// </summary>
    public interface ISampleManageApp
    {

        /// <summary>
        /// 根据售后的需求彩报告类型输出报告类型的数量
        /// </summary>
        /// <returns></returns>
        List<AbnormalAlert> GetAbnormalAlertByReportType(ReportType[] reportTypes);
        /// <summary>
        /// Print state is set for an explicit list of testIds under one Identifier rather than for
        /// everything under that identifier at once.
        /// </summary>
        bool SetTestPrintState(string Identifier , List<string> testIds);

        #region 样本信息

        /// <summary>
        /// Takes no sample id, so the tab type alone decides which sample is polled, as with
        /// GetCurrentSampleDto and GetCurrentSampleOperater.
        /// </summary>
        bool PollSampleData(SampleTabType SampleTabType);

        #endregion
        #region 样本操作员信息
        bool PollSampleOperater(SampleTabType SampleTabType);
        #endregion
        #region 样本详情页面（查看状态）
        /// <summary>
        /// There is no per-flag setter, so a caller changing one trigger must still pass the
        /// current values of the other two.
        /// </summary>
        bool UpdateAutoPrintSet( bool isArrivedPrint, bool isAuditedPrint, bool isWaitingMicroPrint);

        /// <summary>
        /// Takes no argument, and each returned AutoPrintSampleInfo is the input
        /// IsSampleTestNeedPrint expects.
        /// </summary>
        List<AutoPrintSampleInfo> GetAutoPrintSampleInfo();

        SampleModelDto GetCurrentSampleDto(SampleTabType SampleTabType);

        SampleModelDto GetPerformanceVerifySampleDto(string id);
        List<HistoryInfo> GetHistoryInfos(string id, List<ReportType> reportTypes);

        /// <summary>
        /// Keyed by both sampleID and testID, so each test of one sample can yield its own graph.
        /// </summary>
        AnalyzeGraphDto GetSampleGraph(string sampleID, string testID);

        SampleOperaterModel GetCurrentSampleOperater(SampleTabType SampleTabType);
        #endregion

        #region 样本详情页面EDIT相关

        /// <summary>
        /// EndEdit takes only the id, not the version passed here.
        /// </summary>
        SampleEditStatus BeginEdit(SampleBeginEditCheckCondition sampleBeginEditCheckCondition, string id, string version);

        bool EndEdit(string id);

        /// <summary>
        /// remarks is a dictionary, so there is at most one remark per ReportType.
        /// </summary>
        bool EditSampleInfo(string id, SampleInfo info, Dictionary<ReportType, string> remarks);

        bool EditPatientInfo(string id, PatientInfo info);

        /// <summary>
        /// Unlike EditSampleInfo and EditPatientInfo, this edit and EditCriticalComment take a
        /// version string and return an OperateResult instead of a bool.
        /// </summary>
        OperateResult EditResearchInfo(string id, ResearchInfo info, string version);

        OperateResult EditCriticalComment(string id, CriticalCommet comment, string version);

        #endregion

        #region 样本详情页面SAMPLEPROCESS相关

        bool IsReadyForAudit(string id, ReportType[] reportTypes);

        /// <summary>
        /// Works on a single testid and a list of parameter names, not on whole report types as
        /// IsReadyForAudit and Unaudit do.
        /// </summary>
        OperateResult PartialAudit(string id, string version, string testid, List<string> parameters);

        #endregion

        #region 样本详情页面SAMPLEACTION相关
        OperateResult Resolve(string id, string version);

        /// <summary>
        /// Returns a ReportOperateResult, the same result type PollBatchAudit and EndBatchAudit
        /// use.
        /// </summary>
        ReportOperateResult Unaudit(string id, string version, ReportType[] reportTypes);

        OperateResult Recover(string id, string version);

        OperateResult UseRefResult(string id, string version, List<string> testIds);

        /// <summary>
        /// Unlike the dispatch Comm, this takes List&lt;ReportType&gt; and tryDirectTransmit. The
        /// dispatch contract has no tryDirectTransmit, so the layer calling this member chooses it.
        /// </summary>
        Dictionary<ReportType, SampleCommResult> Comm(string id, List<ReportType> reportTypes, bool tryDirectTransmit, string version, CommunicationContentType type);

        OperateResult DeleteSample(string id);

        #endregion

        #region 样本详情页面相关
        /// <summary>
        /// The autoPrint arguments tie this read to one report type and a set of tests, the same
        /// kind of data AutoPrintSampleInfo carries for auto-print.
        /// </summary>
        SampleModelDto GetSampleModelDtoWithoutHistoryResult(string sampleId, ReportType autoPrintReportType, List<string> autoPrintTestIds);

        bool IsSampleTestNeedPrint(AutoPrintSampleInfo info);

        /// <summary>
        /// Returns an EditedParamResult rather than a bool, unlike the micro and morphology
        /// parameter edits.
        /// </summary>
        EditedParamResult EditTestParameters(string sampleID, List<ParamModel> parameters, List<string> testIds);

        bool EditMicroCheckVerifyInfo(string sampleID, MicroCheckVerifyInfo microCheckVerifyInfo);

        bool EditMicroParameters(string sampleID, List<ParamModel> parameters);

        bool SetCurrentTest(string sampleID, string testID);

        bool UpdateTestsParamRefLimits(string sampleID, List<ReportType> reportTypes);

        bool EditMorphologyParameters(string sampleID, List<ParamModel> parameters);
        
        #endregion

        #region 样本筛选历史记录查询

        #endregion

        #region 复检、审核相关状态

        /// <summary>
        /// The change is stated as the SampleState the sample should reach, checked against the
        /// given version.
        /// </summary>
        OperateResult ShiftAuditMethod(string sampleId, SampleState targetState, string version);

        #endregion



        #region 样本批处理状态
        /// <summary>
        /// EndBatchAudit takes no arguments, so it can only return the batch begun on this
        /// instance. Its result holds at most one entry per sample id.
        /// </summary>
        bool BeginBatchAudit(List<string> ids);

        Dictionary<string, ReportOperateResult> EndBatchAudit();
        #endregion

        #region 大颗粒查询
        /// <summary>
        /// Handles one sample id and version at a time with a chosen set of report types, yielding
        /// the same result type EndBatchAudit collects per id.
        /// </summary>
        ReportOperateResult PollBatchAudit(string id, string version, List<ReportType> reportTypes);

        /// <summary>
        /// On the dispatch contract, microParams and series arrive packed in one
        /// MicroCorrectStruct.
        /// </summary>
        List<ParamModel> MicroCorrectParams(string id, List<ParamModel> testParams, List<ParamModel> microParams, MicroCorrectSeries series, List<string> testIds);

        ReviseTestItemsResult TryReviseTestItems(string id, TestItems testItem, string version);
        #endregion

        #region 无效样本ID精细修改

        /// <summary>
        /// Several ids share one newSampleID, and the call returns one SampleDispatchDto for all of
        /// them.
        /// </summary>
        SampleDispatchDto ModifyInvalidSampleID(string[] ids, string newSampleID);

        /// <summary>
        /// Reached through the dispatch operation ModifyNormalSampleID, whose name differs from
        /// this one.
        /// </summary>
        ModifySampleIDResult ModifySampleID(string id, ModifySampleIDInfo[] infos, string newSampleID);

        /// <summary>
        /// Only a sample id goes in, so the check needs no version or report type.
        /// </summary>
        bool IsInvalidSampleID(string sampleID);

        string QuerySampleLisLog(string id);

        RackFlowNos QueryRackFlowNos(string id);

        /// <summary>
        /// Takes one sample id and returns a list, so several invalid samples may come back for it.
        /// </summary>
        List<AbnormalSampleModel> QuerySameTubeInvalidSamples(string id);

        #endregion

        #region 参数走势图

        #region 样本试管码与试管位置

        /// <summary>
        /// 查询当前样本的样本杯是否有rackcache错误，如果有，则可以进行联合的信息查询
        /// </summary>
        /// <param name="sampleID"></param>
        /// <returns></returns>
        bool HasRackCacheBlock(string sampleID);

        /// <summary>
        /// 查询样本杯位置信息
        /// </summary>
        /// <param name="sampleID"></param>
        /// <returns></returns>
        List<TubePosition> QueryTubePositions(string sampleID);

        #endregion
        #region 图类型查询

        List<GraphDataType> GetGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes);

        /// <summary>
        /// Takes the same inputs as GetGraphDataTypes plus graphClass to narrow the kinds, and
        /// returns an array instead of a list.
        /// </summary>
        GraphDataType[] GetSpecificClassGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes, List<UserGraphClass> graphClass);

        #endregion
        #endregion

        #region LIS查询
        /// <summary>
        /// LIS系统查询应用接口
        /// </summary>
        /// <returns></returns>
        OperateResult RunLisQuery(string id, string version);
        #endregion

        #region 性能验证相关参数信息

        List<List<string>> GetPerformanceVerifySupportParams(List<ReportType> reportTypes);

        #endregion

        #region 高级查询相关参数信息
        List<List<string>> GetAdvanceQuerySupportParams(List<ReportType> reportTypes);
        #endregion

        #region 查询机型的报告类型
        /// <summary>
        /// Being a dictionary, the result has at most one entry per instrument type, even if types
        /// lists one twice.
        /// </summary>
        Dictionary<InstrumentType, List<ReportType>> GetInstrumentReportTypes(List<InstrumentType> types);
        #endregion

        #region 白利多计数
        /// <summary>
        /// 重置此血涂片上的WBC观察帧选择情况（即：清除所有帧的已选择标志集）
        /// </summary>
        /// <param name="id"></param>
        /// <param name="frameIds"></param>
        /// <returns></returns>
        OperateResult ResetWbcObservationFramesSelection( string id, List<string> frameIds);
        #endregion
        
        #region 切换性别、年龄、测量方式后，根据选中的radiobox确认选中的ID查询最近的样本的patientInfo
        /// <summary>
        /// Takes only a patientID, with no sample id or version.
        /// </summary>
        PatientInfo GetLatestPatientInfoByPatientID(string patientID);
        #endregion
    }
}

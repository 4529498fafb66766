/*
 * Declares the WCF service contract through which a client works with hematology samples: polling
 * and refreshing sample lists per tab, editing sample and patient data, audit and unaudit, LIS
 * communication, import and export, batch audit, search, prompt messages and settings. Every
 * operation takes the caller's client id as its first argument. Several tasks are split into a
 * Begin call, a completion or poll check and an End call, and the End calls take nothing but the
 * client id, so in the parameters the client id is all that ties an End call to its Begin. Many
 * edit and audit operations carry a version string along with the sample id.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Name and Namespace set here, not the C# interface name, make up the contract identity that
    /// WCF publishes and clients are generated against, so changing either one, or renaming any
    /// operation method, breaks existing clients.
    /// </summary>
    [ServiceContract(Name = "SampleAppManagerDispatchService", Namespace = "http://sampleservice.example/")]
    public interface ISampleAppManagerDispatchService
    {
        [OperationContract]
        List<AbnormalAlert> GetAbnormalAlertByReportType(string clientid, ReportType[] reportTypes);

        [OperationContract]
        bool SetTestPrintState(string clientid, string Identifier, List<string> testIds);

        #region Service Status

        /// <summary>
        /// The nullable result lets the service return null, a third answer that
        /// ISampleCollectionManageApp.IsShowSampleTabRackCache, returning plain bool, cannot carry,
        /// so whatever bridges the two must decide what null turns into.
        /// </summary>
        [OperationContract]
        bool? IsShowSampleTabRackCache(string clientid, List<string> filterAnalyzerID);

        #endregion
        #region 样本信息

        [OperationContract]
        SampleModelDto GetSampleModelDtoWithoutHistoryResult(string clientid,string sampleId, ReportType autoPrintReportType, List<string>  autoPrintTestIds);

        [OperationContract]
        bool IsSampleTestNeedPrint(string clientId, AutoPrintSampleInfo info);

        #endregion

        #region 样本管理（样本筛选）页面

        /// <summary>
        /// Returns only a bool; the sample data itself comes from GetCurrentSampleDto, which takes
        /// the same client id and tab type, just as PollSampleOperater pairs with
        /// GetCurrentSampleOperater.
        /// </summary>
        [OperationContract]
        bool PollSampleData(string clientid, SampleTabType sampleTabType);

        [OperationContract]
        List<AutoPrintSampleInfo> GetAutoPrintSampleInfo(string clientId);

        [OperationContract]
        bool PollSampleOperater(string clientid, SampleTabType sampleTabType);

        [OperationContract]
        CollectionPollResult PollCollectionData(string clientid, SampleTabType sampleTabType);

        [OperationContract]
        CollectionState PollAlarmSampleCollectionData(string clientid, SampleTabType sampleTabType);

        [OperationContract]
        AlarmSampleModel RefreshAlarmSamples(string clientid, SampleTabType sampleTabType, SampleOrderField orderColumn);

        /// <summary>
        /// GetCurrentSampleDto and GetCurrentSampleOperater take no sample id of their own, only
        /// the client id and tab type, so this is the operation that names the sample they work on
        /// for each tab.
        /// </summary>
        [OperationContract]
        bool SetCurrentSample(string clientid, SampleTabType sampleTabType, string id);

        [OperationContract]
        SampleModelDto GetPerformanceVerifySampleDto(string clientid, string id);

        [OperationContract]
        SampleModelDto GetCurrentSampleDto(string clientid, SampleTabType sampleTabType);

        [OperationContract]
        List<HistoryInfo> GetHistoryInfos(string clientid, string id, List<ReportType> reportTypes);

        [OperationContract]
        AnalyzeGraphDto GetSampleGraph(string clientid, string sampleID, string testID);

        [OperationContract]
        SampleOperaterModel GetCurrentSampleOperater(string clientid, SampleTabType sampleTabType);

        [OperationContract]
        SampleDisplayFields QuerySampleFields(string clientid, SampleTabType sampleTabType, string id);

        [OperationContract]
        TableDisplayFields QueryTableFields(string clientid, string id);

        [OperationContract]
        List<TableDisplayFields> QueryBatchTableFields(string clientid, List<string> ids);

        /// <summary>
        /// Takes the version and a check condition and reports the outcome as a SampleEditStatus
        /// rather than a bool; EndEdit takes only the client and sample ids, so the edit it closes
        /// is found by that pair alone.
        /// </summary>
        [OperationContract]
        SampleEditStatus BeginEdit(string clientid, SampleBeginEditCheckCondition sampleBeginEditCheckCondition, string id, string version);

        [OperationContract]
        bool EndEdit(string clientid, string id);

        /// <summary>
        /// EditSampleInfo and EditPatientInfo take no version and return a bool, while
        /// EditCriticalComment and EditResearchInfo take a version and return an OperateResult, so
        /// callers must handle the two groups differently.
        /// </summary>
        [OperationContract]
        bool EditSampleInfo(string clientid, string id, SampleInfo info, Dictionary<ReportType, string> reportRemarks);

        [OperationContract]
        bool EditPatientInfo(string clientid, string id, PatientInfo info);

        [OperationContract]
        OperateResult EditCriticalComment(string clientid, string id, CriticalCommet comment, string version);

        [OperationContract]
        OperateResult EditResearchInfo(string clientid, string id, ResearchInfo info, string version);

        /// <summary>
        /// IsReadyForAudit, CommonSingleAudit and Unaudit all take the same ReportType array, so a
        /// check and the audit that follows it can be made for the same set of reports.
        /// </summary>
        [OperationContract]
        bool IsReadyForAudit(string clientid, string id, ReportType[] reportTypes);

        /// <summary>
        /// Audits a single test, named by testid, limited to the listed parameter names, unlike
        /// CommonSingleAudit, which works per report type.
        /// </summary>
        [OperationContract]
        OperateResult PartialAudit(string clientid, string id, string version, string testid , List<string>  parameters);

        [OperationContract]
        ReportOperateResult CommonSingleAudit(string clientid, string id, string version, ReportType[] reportTypes);

        [OperationContract]
        OperateResult Resolve(string clientid, string id, string version);

        [OperationContract]
        ReportOperateResult Unaudit(string clientid, string id, string version, ReportType[] reportTypes);

        [OperationContract]
        OperateResult Recover(string clientid, string id, string version);

        [OperationContract]
        OperateResult UseRefResult(string clientid, string id, string version, List<string> testIds);

        /// <summary>
        /// Despite its singular name, reportType is an array, and the answer comes back as a
        /// dictionary keyed by ReportType, so a caller looks up each report type it sent.
        /// </summary>
        [OperationContract]
        Dictionary<ReportType, SampleCommResult> Comm(string clientid, string id, ReportType[] reportType, string version,
                                                      CommunicationContentType type);

        [OperationContract]
        List<string> GetDirtySamples(string clientid, SampleTabType sampleTabType);

        [OperationContract]
        SampleCollectionModelExtension RefreshSpecificOrderSamples(string clientid, SampleTabType sampleTabType,
                                                                   SampleOrderField orderColumn);

        [OperationContract]
        OperateResult DeleteSample(string clientid, string id);

        [OperationContract]
        int GetSamplesCount(string clientid, SampleTabType sampleTabType);

        /// <summary>
        /// First step of a three-call sequence: start here with the tab specification, query
        /// condition, search type and serial-number filter, check
        /// IsAsyncQueryExportSampleIdsCompleted, then collect the ids with EndExportSampleIdsQuery.
        /// </summary>
        [OperationContract]
        bool BeginExportSampleIdsQuery(string clientid, SampleTabSpecification sampleTabDetails,
                                       DBQueryCondition condition, SearchType type, List<string> filterSerialNos);

        [OperationContract]
        bool IsAsyncQueryExportSampleIdsCompleted(string clientid);

        
        /// <summary>
        /// Carries only the client id, so the ids it returns belong to the query that
        /// BeginExportSampleIdsQuery started for the same client.
        /// </summary>
        [OperationContract]
        List<string> EndExportSampleIdsQuery(string clientid);

        #endregion
        #region 样本编辑相关
        /// <summary>
        /// Takes the parameters and test ids together and returns an EditedParamResult instead of a
        /// bool, so a caller gets more back than success or failure.
        /// </summary>
        [OperationContract]
        EditedParamResult EditTestParameters(string clientid, string sampleId, List<ParamModel> parameters, List<string> testIds);

        [OperationContract]
        bool UpdateTestsParamRefLimits(string clientid, string sampleId, List<ReportType> reportTypes);
        
        [OperationContract]
        bool EditMicroCheckVerifyInfo(string clientid, string sampleID, MicroCheckVerifyInfo microCheckVerifyInfo);

        [OperationContract]
        bool EditMicroParameters(string clientid, string sampleId, List<ParamModel> parameters);

        [OperationContract]
        bool SetCurrentTest(string clientid, string sampleId, string testId);

        [OperationContract]
        bool EditMorphologyParameters(string clientid, string sampleId, List<ParamModel> parameters);

        [OperationContract]
        bool UpdateSampleTabSpecification(string clientid, SampleTabType tabType, SampleTabSpecification sampleTabSpecification, bool isInital);

        #endregion
        #region 复检审核相关状态

        /// <summary>
        /// Moves the sample to the given target SampleState, with the version passed as in the
        /// other audit operations.
        /// </summary>
        [OperationContract]
        OperateResult ShiftAuditMethod(string clientid, string sampleId, SampleState targetState, string version);

        #endregion

        #region 样本导出状态
        /// <summary>
        /// Both BeginBatchExportSample and BeginBatchExportSampleByTime take a file name and
        /// SampleExportOptions as well, and EndBatchExportSamples takes only the client id; the
        /// by-id variant adds an explicit id array, the other does not.
        /// </summary>
        [OperationContract]
        bool PrepareBatchExportSample(string clientid, string fileName);

        [OperationContract]
        bool BeginBatchExportSample(string clientid, string[] id, string fileName, SampleExportOptions options);

        [OperationContract]
        bool BeginBatchExportSampleByTime(string clientid, string fileName, SampleExportOptions options);

        [OperationContract]
        bool EndBatchExportSamples(string clientid);
        #endregion

        #region 样本导入状态
        /// <summary>
        /// Import has no End call: BeginBatchImport and PollBatchImport both return a
        /// StreamResultType, and PollBatchImport takes only the client id, so polling is the way to
        /// follow the import it started.
        /// </summary>
        [OperationContract]
        StreamResultType BeginBatchImport(string clientid, string fileName);

        [OperationContract]
        StreamResultType PollBatchImport(string clientid);
        #endregion

        #region 样本批处理状态
        /// <summary>
        /// Takes the ids to audit; EndBatchAudit, with only the client id, returns a
        /// ReportOperateResult per string key.
        /// </summary>
        [OperationContract]
        bool BeginBatchAudit(string clientid, List<string> ids);

        [OperationContract]
        Dictionary<string, ReportOperateResult> EndBatchAudit(string clientid);

        #endregion

        #region 大颗粒查询
        [OperationContract]
        bool UpdateAutoPrintSet(string clientId, bool isArrivedPrint, bool isAuditedPrint, bool isWaitingMicroPrint);

        /// <summary>
        /// Same parameter and result shape as CommonSingleAudit with a List instead of an array,
        /// working on one sample id and version per call.
        /// </summary>
        [OperationContract]
        ReportOperateResult PollBatchAudit(string clientid, string id, string version, List<ReportType> reportTypes);

        [OperationContract]
        List<ParamModel> MicroCorrectParams(string clientid, string id, List<ParamModel> testParams, MicroCorrectStruct microCorrectStruct, List<string> testIds);

        [OperationContract]
        ReviseTestItemsResult TryReviseTestItems(string clientid, string id, TestItems testItem, string version);

        #endregion

        #region 异常样本锁定

        [OperationContract]
        List<AbnormalSampleModel> QueryAbnormalSamples(string clientid, string analyzerID);

        [OperationContract]
        int QueryAbnormalSamplesCount(string clientid, string analyzerID);

        #endregion

        #region 无效样本ID精细修改


        /// <summary>
        /// Gives several sample ids one new sample id in a single call, while ModifyNormalSampleID
        /// works on one id with an array of ModifySampleIDInfo.
        /// </summary>
        [OperationContract]
        SampleDispatchDto ModifyInvalidSampleID(string clientid, string[] ids, string newSampleID);

        [OperationContract]
        ModifySampleIDResult ModifyNormalSampleID(string clientid, string id, ModifySampleIDInfo[] infos,
                                                  string newSampleID);

        [OperationContract]
        bool IsInvalidSampleID(string clientid, string sampleID);

        [OperationContract]
        string QuerySampleLisLog(string clientid, string id);


        [OperationContract]
        RackFlowNos QueryRackFlowNos(string clientid, string id);

        [OperationContract]
        List<AbnormalSampleModel> QuerySameTubeInvalidSamples(string clientid, string id);

        #endregion

        #region 提示信息相关

        [OperationContract]
        int GetFilterTotalPrompCount(string clientid);

        /// <summary>
        /// Takes the version the caller last saw as oldVer; the prompt data itself comes from
        /// GetTodayPrompCount and GetTodayPrompInfos for the same analyzer, and ClearPrompInfo
        /// removes prompts by id.
        /// </summary>
        [OperationContract]
        bool PollPrompInfo(string clientid, string analyzerIdenty, string oldVer);

        [OperationContract]
        int GetTodayPrompCount(string clientid, string analyzerIdenty);

        [OperationContract]
        PromptCollectionModel GetTodayPrompInfos(string clientid, string analyzerIdenty);

        [OperationContract]
        bool ClearPrompInfo(string clientid, List<string> promptIds);

        #endregion

        #region 修改无效样本ID历史信息

        /// <summary>
        /// Same poll-then-get shape as the prompt operations: the version goes in here, and
        /// GetModifyInvalidSampleIDHistories, with no version, returns the data for the same
        /// analyzer.
        /// </summary>
        [OperationContract]
        bool PollModifyInvalidSampleIDHistories(string clientid, string analyzerID, string version);

        [OperationContract]
        ModifyInvalidSampleIDHistoriesModel GetModifyInvalidSampleIDHistories(string clientid, string analyzerID);

        #endregion

        #region 根量程计算参数的超低超高值
        [OperationContract]
        HintResult CalHintResult(string clientid, ParamModel model);
        #endregion

        #region 样本日志查询
        /// <summary>
        /// BeginSearchQuery and EndSearchQuery take only the client id and return no data; the
        /// query condition is carried by BeginSearchSampleCount and BeginExeSearchQuery.
        /// </summary>
        [OperationContract]
        bool BeginSearchQuery(string clientid);

        [OperationContract]
        bool EndSearchQuery(string clientid);

        [OperationContract]
        DateTime[] QuerySearschDateTimeRange(string clientid);

        [OperationContract]
        bool BeginSearchSampleCount(string clientid, DBQueryCondition condition, SearchType type,
                                    List<string> filterSerialNos);

        [OperationContract]
        int EndSearchSampleCount(string clientid);

        /// <summary>
        /// Adds a sort order to the same condition, type and filter that BeginSearchSampleCount
        /// takes; IsAsyncQueryCompleted reports progress, and EndExeSearchQuery, with only the
        /// client id, returns the resulting SampleCollectionModel.
        /// </summary>
        [OperationContract]
        bool BeginExeSearchQuery(string clientid, DBQueryCondition condition, SearchType type, SampleOrderField order,
                                 List<string> filterSerialNos);

        [OperationContract]
        bool IsAsyncQueryCompleted(string clientid);

        [OperationContract]
        bool IsAsyncExportSampleCompleted(string clientid);

        [OperationContract]
        SampleCollectionModel EndExeSearchQuery(string clientid);

        [OperationContract]
        List<AdvanceSearchHistoryDto> PrepareUserAdvanceSearchHistory(string clientid);

        [OperationContract]
        bool UpdateUserAdvanceSearchHistory(string clientid, AdvanceSearchHistoryDto changedSearchHistory);

        [OperationContract]
        List<AnalyzerInfo> GetFilterAutoAnalyzers(string clientid);


        #endregion

        #region 样本试管码与试管位置

        [OperationContract]
        bool HasRackCacheBlock(string clientid, string sampleID);

        [OperationContract]
        List<TubePosition> QueryTubePositions(string clientid, string sampleID);

        #endregion

        #region 参数走势图

        #region 图类型查询

        [OperationContract]
        List<GraphDataType> GetGraphDataTypes(string clientid, List<InstrumentType> instrumentTypes, List<ReportType> reportTypes);

        /// <summary>
        /// Adds a list of graph classes to the instrument and report type filters of
        /// GetGraphDataTypes, and returns an array rather than a List.
        /// </summary>
        [OperationContract]
        GraphDataType[] GetSpecificClassGraphDataTypes(string clientid, List<InstrumentType> instrumentTypes, List<ReportType> reportTypes, List<UserGraphClass> graphClasses);

        #endregion
        #endregion

        #region LIS查询
        [OperationContract]
        OperateResult RunLisQuery(string clientid, string id, string version);

        /// <summary>
        /// Returns a list of string lists, nested one level deeper than a flat parameter list, as
        /// GetAdvanceQuerySupportParams also does.
        /// </summary>
        [OperationContract]
        List<List<string>> GetPerformanceVerifySupportParams(string clientid, List<ReportType> reportTypes);

        [OperationContract]
        List<List<string>> GetAdvanceQuerySupportParams(string clientid, List<ReportType> reportTypes);

        #endregion

        #region 性能验证设置
        [OperationContract]
        PerformanceVerifySpecification GetPerformanceVerifySpecification(string clientid);

        [OperationContract]
        bool SetPerformanceVerifySpecification(string clientid, PerformanceVerifySpecification specification);
        #endregion

        #region 自动匹配选取样本
        [OperationContract]
        string GetMatchSample(string clientid, SampleTabType sampleTabType, DBQueryCondition condition);
        #endregion

        #region 查询机型的报告类型
        [OperationContract]
        Dictionary<InstrumentType, List<ReportType>> GetInstrumentReportTypes(string clientid, List<InstrumentType> types);
        #endregion

        #region 白利多计数
        /// <summary>
        /// 重置此血涂片上的WBC观察帧选择情况（即：清除所有帧的已选择标志集）
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="id"></param>
        /// <param name="frameIds"></param>
        /// <returns></returns>
        [OperationContract]
        OperateResult ResetWbcObservationFramesSelection(string clientid, string id, List<string> frameIds);
        #endregion

        #region 切换性别、年龄、测量方式后，根据选中的radiobox确认选中的ID查询最近的样本的patientInfo
        [OperationContract]
        PatientInfo GetLatestPatientInfoByPatientID(string clientid, string patientID);
        #endregion
    }
}

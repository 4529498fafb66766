namespace Quavito.Hematology.LabXpertServices
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.ServiceModel;
	using System.ServiceModel.Channels;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;
	
	/// <summary>
	/// WCF服务客户端
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    	public class SampleAppManagerDispatchServiceClient : System.ServiceModel.ClientBase<SampleAppManagerDispatchService>, SampleAppManagerDispatchService
    	{
    		
    		public SampleAppManagerDispatchServiceClient()
    		{
    		}
    		
    		public SampleAppManagerDispatchServiceClient(string endpointConfigurationName) : 
    				base(endpointConfigurationName)
    		{
    		}
    		
    		public SampleAppManagerDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
    				base(endpointConfigurationName, remoteAddress)
    		{
    		}
    		
    		public SampleAppManagerDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
    				base(endpointConfigurationName, remoteAddress)
    		{
    		}
    		
    		public SampleAppManagerDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
    				base(binding, remoteAddress)
    		{
    		}
    		
    		public AbnormalAlert[] GetAbnormalAlertByReportType(string clientid, ReportType[] reportTypes)
    		{
    			return base.Channel.GetAbnormalAlertByReportType(clientid, reportTypes);
    		}
    		
    		public bool SetTestPrintState(string clientid, string Identifier, string[] testIds)
    		{
    			return base.Channel.SetTestPrintState(clientid, Identifier, testIds);
    		}
    		
    		public System.Nullable<bool> IsShowSampleTabRackCache(string clientid, string[] filterAnalyzerID)
    		{
    			return base.Channel.IsShowSampleTabRackCache(clientid, filterAnalyzerID);
    		}
    		
    		public SampleModelDto GetSampleModelDtoWithoutHistoryResult(string clientid, string sampleId, ReportType autoPrintReportType, string[] autoPrintTestIds)
    		{
    			return base.Channel.GetSampleModelDtoWithoutHistoryResult(clientid, sampleId, autoPrintReportType, autoPrintTestIds);
    		}
    		
    		public bool IsSampleTestNeedPrint(string clientId, AutoPrintSampleInfo info)
    		{
    			return base.Channel.IsSampleTestNeedPrint(clientId, info);
    		}
    		
    		public bool PollSampleData(string clientid, SampleTabType sampleTabType)
    		{
    			return base.Channel.PollSampleData(clientid, sampleTabType);
    		}
    		
    		public AutoPrintSampleInfo[] GetAutoPrintSampleInfo(string clientId)
    		{
    			return base.Channel.GetAutoPrintSampleInfo(clientId);
    		}
    		
    		public bool PollSampleOperater(string clientid, SampleTabType sampleTabType)
    		{
    			return base.Channel.PollSampleOperater(clientid, sampleTabType);
    		}
    		
    		public CollectionPollResult PollCollectionData(string clientid, SampleTabType sampleTabType)
    		{
    			return base.Channel.PollCollectionData(clientid, sampleTabType);
    		}
    		
    		public CollectionState PollAlarmSampleCollectionData(string clientid, SampleTabType sampleTabType)
    		{
    			return base.Channel.PollAlarmSampleCollectionData(clientid, sampleTabType);
    		}
    		
    		public AlarmSampleModel RefreshAlarmSamples(string clientid, SampleTabType sampleTabType, SampleOrderField orderColumn)
    		{
    			return base.Channel.RefreshAlarmSamples(clientid, sampleTabType, orderColumn);
    		}
    		
    		public bool SetCurrentSample(string clientid, SampleTabType sampleTabType, string id)
    		{
    			return base.Channel.SetCurrentSample(clientid, sampleTabType, id);
    		}
    		
    		public SampleModelDto GetPerformanceVerifySampleDto(string clientid, string id)
    		{
    			return base.Channel.GetPerformanceVerifySampleDto(clientid, id);
    		}
    		
    		public SampleModelDto GetCurrentSampleDto(string clientid, SampleTabType sampleTabType)
    		{
    			return base.Channel.GetCurrentSampleDto(clientid, sampleTabType);
    		}
    		
    		public HistoryInfo[] GetHistoryInfos(string clientid, string id, ReportType[] reportTypes)
    		{
    			return base.Channel.GetHistoryInfos(clientid, id, reportTypes);
    		}
    		
    		public AnalyzeGraphDto GetSampleGraph(string clientid, string sampleID, string testID)
    		{
    			return base.Channel.GetSampleGraph(clientid, sampleID, testID);
    		}
    		
    		public SampleOperaterModel GetCurrentSampleOperater(string clientid, SampleTabType sampleTabType)
    		{
    			return base.Channel.GetCurrentSampleOperater(clientid, sampleTabType);
    		}

		public SampleDisplayFields QuerySampleFields(string clientid, SampleTabType sampleTabType, string id)
		{
			return base.Channel.QuerySampleFields(clientid, sampleTabType, id);
		}

		public TableDisplayFields QueryTableFields(string clientid, string id)
		{
			return base.Channel.QueryTableFields(clientid, id);
		}

		public TableDisplayFields[] QueryBatchTableFields(string clientid, string[] ids)
		{
			return base.Channel.QueryBatchTableFields(clientid, ids);
		}

		public SampleEditStatus BeginEdit(string clientid, SampleBeginEditCheckCondition sampleBeginEditCheckCondition, string id, string version)
    		{
    			return base.Channel.BeginEdit(clientid, sampleBeginEditCheckCondition, id, version);
    		}
    		
    		public bool EndEdit(string clientid, string id)
    		{
    			return base.Channel.EndEdit(clientid, id);
    		}
    		
    		public bool EditSampleInfo(string clientid, string id, SampleInfo info, System.Collections.Generic.Dictionary<ReportType, string> reportRemarks)
    		{
    			return base.Channel.EditSampleInfo(clientid, id, info, reportRemarks);
    		}
    		
    		public bool EditPatientInfo(string clientid, string id, PatientInfo info)
    		{
    			return base.Channel.EditPatientInfo(clientid, id, info);
    		}
    		
    		public OperateResult EditCriticalComment(string clientid, string id, CriticalCommet comment, string version)
    		{
    			return base.Channel.EditCriticalComment(clientid, id, comment, version);
    		}
    		
    		public OperateResult EditResearchInfo(string clientid, string id, ResearchInfo info, string version)
    		{
    			return base.Channel.EditResearchInfo(clientid, id, info, version);
    		}
    		
    		public bool IsReadyForAudit(string clientid, string id, ReportType[] reportTypes)
    		{
    			return base.Channel.IsReadyForAudit(clientid, id, reportTypes);
    		}
    		
    		public OperateResult PartialAudit(string clientid, string id, string version, string testid, string[] parameters)
    		{
    			return base.Channel.PartialAudit(clientid, id, version, testid, parameters);
    		}
    		
    		public ReportOperateResult CommonSingleAudit(string clientid, string id, string version, ReportType[] reportTypes)
    		{
    			return base.Channel.CommonSingleAudit(clientid, id, version, reportTypes);
    		}
    		
    		public OperateResult Resolve(string clientid, string id, string version)
    		{
    			return base.Channel.Resolve(clientid, id, version);
    		}
    		
    		public ReportOperateResult Unaudit(string clientid, string id, string version, ReportType[] reportTypes)
    		{
    			return base.Channel.Unaudit(clientid, id, version, reportTypes);
    		}
    		
    		public OperateResult Recover(string clientid, string id, string version)
    		{
    			return base.Channel.Recover(clientid, id, version);
    		}
    		
    		public OperateResult UseRefResult(string clientid, string id, string version, string[] testIds)
    		{
    			return base.Channel.UseRefResult(clientid, id, version, testIds);
    		}
    		
    		public System.Collections.Generic.Dictionary<ReportType, SampleCommResult> Comm(string clientid, string id, ReportType[] reportType, string version, CommunicationContentType type)
    		{
    			return base.Channel.Comm(clientid, id, reportType, version, type);
    		}
    		
    		public string[] GetDirtySamples(string clientid, SampleTabType sampleTabType)
    		{
    			return base.Channel.GetDirtySamples(clientid, sampleTabType);
    		}
    		
		public SampleCollectionModelExtension RefreshSpecificOrderSamples(string clientid, SampleTabType sampleTabType, SampleOrderField orderColumn)
		{
			return base.Channel.RefreshSpecificOrderSamples(clientid, sampleTabType, orderColumn);
		}

		public OperateResult DeleteSample(string clientid, string id)
    		{
    			return base.Channel.DeleteSample(clientid, id);
    		}
    		
    		public int GetSamplesCount(string clientid, SampleTabType sampleTabType)
    		{
    			return base.Channel.GetSamplesCount(clientid, sampleTabType);
    		}
    		
    		public bool BeginExportSampleIdsQuery(string clientid, SampleTabSpecification sampleTabDetails, DBQueryCondition condition, SearchType type, string[] filterSerialNos)
    		{
    			return base.Channel.BeginExportSampleIdsQuery(clientid, sampleTabDetails, condition, type, filterSerialNos);
    		}
    		
    		public bool IsAsyncQueryExportSampleIdsCompleted(string clientid)
    		{
    			return base.Channel.IsAsyncQueryExportSampleIdsCompleted(clientid);
    		}
    		
    		public string[] EndExportSampleIdsQuery(string clientid)
    		{
    			return base.Channel.EndExportSampleIdsQuery(clientid);
    		}
    		
    		public EditedParamResult EditTestParameters(string clientid, string sampleId, ParamModel[] parameters, string[] testIds)
    		{
    			return base.Channel.EditTestParameters(clientid, sampleId, parameters, testIds);
    		}
    		
    		public bool UpdateTestsParamRefLimits(string clientid, string sampleId, ReportType[] reportTypes)
    		{
    			return base.Channel.UpdateTestsParamRefLimits(clientid, sampleId, reportTypes);
    		}
    		
    		public bool EditMicroCheckVerifyInfo(string clientid, string sampleID, MicroCheckVerifyInfo microCheckVerifyInfo)
    		{
    			return base.Channel.EditMicroCheckVerifyInfo(clientid, sampleID, microCheckVerifyInfo);
    		}
    		
    		public bool EditMicroParameters(string clientid, string sampleId, ParamModel[] parameters)
    		{
    			return base.Channel.EditMicroParameters(clientid, sampleId, parameters);
    		}
    		
    		public bool SetCurrentTest(string clientid, string sampleId, string testId)
    		{
    			return base.Channel.SetCurrentTest(clientid, sampleId, testId);
    		}

		public bool EditMorphologyParameters(string clientid, string sampleId, ParamModel[] parameters)
		{
			return base.Channel.EditMorphologyParameters(clientid, sampleId, parameters);
		}

		public bool UpdateSampleTabSpecification(string clientid, SampleTabType tabType, SampleTabSpecification sampleTabSpecification, bool isInital)
    		{
    			return base.Channel.UpdateSampleTabSpecification(clientid, tabType, sampleTabSpecification, isInital);
    		}
    		
    		public OperateResult ShiftAuditMethod(string clientid, string sampleId, SampleState targetState, string version)
    		{
    			return base.Channel.ShiftAuditMethod(clientid, sampleId, targetState, version);
    		}

		public bool PrepareBatchExportSample(string clientid, string fileName)
		{
			return base.Channel.PrepareBatchExportSample(clientid, fileName);
		}

		public bool BeginBatchExportSample(string clientid, string[] id, string fileName, SampleExportOptions options)
    		{
    			return base.Channel.BeginBatchExportSample(clientid, id, fileName, options);
    		}
    		
    		public bool BeginBatchExportSampleByTime(string clientid, string fileName, SampleExportOptions options)
    		{
    			return base.Channel.BeginBatchExportSampleByTime(clientid, fileName, options);
    		}
    		
    		public bool EndBatchExportSamples(string clientid)
    		{
    			return base.Channel.EndBatchExportSamples(clientid);
    		}
    		
    		public StreamResultType BeginBatchImport(string clientid, string fileName)
    		{
    			return base.Channel.BeginBatchImport(clientid, fileName);
    		}
    		
    		public StreamResultType PollBatchImport(string clientid)
    		{
    			return base.Channel.PollBatchImport(clientid);
    		}
    		
    		public bool BeginBatchAudit(string clientid, string[] ids)
    		{
    			return base.Channel.BeginBatchAudit(clientid, ids);
    		}
    		
    		public System.Collections.Generic.Dictionary<string, ReportOperateResult> EndBatchAudit(string clientid)
    		{
    			return base.Channel.EndBatchAudit(clientid);
    		}
    		
    		public bool UpdateAutoPrintSet(string clientId, bool isArrivedPrint, bool isAuditedPrint, bool isWaitingMicroPrint)
    		{
    			return base.Channel.UpdateAutoPrintSet(clientId, isArrivedPrint, isAuditedPrint, isWaitingMicroPrint);
    		}
    		
    		public ReportOperateResult PollBatchAudit(string clientid, string id, string version, ReportType[] reportTypes)
    		{
    			return base.Channel.PollBatchAudit(clientid, id, version, reportTypes);
    		}

		public ParamModel[] MicroCorrectParams(string clientid, string id, ParamModel[] testParams, MicroCorrectStruct microCorrectStruct, string[] testIds)
    		{
    			return base.Channel.MicroCorrectParams(clientid, id, testParams, microCorrectStruct, testIds);
    		}

		public ReviseTestItemsResult TryReviseTestItems(string clientid, string id, TestItems testItem, string version)
		{
			return base.Channel.TryReviseTestItems(clientid, id, testItem, version);
		}

		public AbnormalSampleModel[] QueryAbnormalSamples(string clientid, string analyzerID)
    		{
    			return base.Channel.QueryAbnormalSamples(clientid, analyzerID);
    		}
    		
    		public int QueryAbnormalSamplesCount(string clientid, string analyzerID)
    		{
    			return base.Channel.QueryAbnormalSamplesCount(clientid, analyzerID);
    		}
    		
		public SampleDispatchDto ModifyInvalidSampleID(string clientid, string[] ids, string newSampleID)
    		{
			return base.Channel.ModifyInvalidSampleID(clientid, ids, newSampleID);
		}

		public ModifySampleIDResult ModifyNormalSampleID(string clientid, string id, ModifySampleIDInfo[] infos, string newSampleID)
		{
			return base.Channel.ModifyNormalSampleID(clientid, id, infos, newSampleID);
		}

		public bool IsInvalidSampleID(string clientid, string sampleID)
    		{
    			return base.Channel.IsInvalidSampleID(clientid, sampleID);
    		}
    		
    		public string QuerySampleLisLog(string clientid, string id)
    		{
    			return base.Channel.QuerySampleLisLog(clientid, id);
    		}

		public RackFlowNos QueryRackFlowNos(string clientid, string id)
		{
			return base.Channel.QueryRackFlowNos(clientid, id);
		}

		public AbnormalSampleModel[] QuerySameTubeInvalidSamples(string clientid, string id)
		{
			return base.Channel.QuerySameTubeInvalidSamples(clientid, id);
		}

		public int GetFilterTotalPrompCount(string clientid)
    		{
    			return base.Channel.GetFilterTotalPrompCount(clientid);
    		}
    		
    		public bool PollPrompInfo(string clientid, string analyzerIdenty, string oldVer)
    		{
    			return base.Channel.PollPrompInfo(clientid, analyzerIdenty, oldVer);
    		}
    		
    		public int GetTodayPrompCount(string clientid, string analyzerIdenty)
    		{
    			return base.Channel.GetTodayPrompCount(clientid, analyzerIdenty);
    		}
    		
    		public PromptCollectionModel GetTodayPrompInfos(string clientid, string analyzerIdenty)
    		{
    			return base.Channel.GetTodayPrompInfos(clientid, analyzerIdenty);
    		}
    		
    		public bool ClearPrompInfo(string clientid, string[] promptIds)
    		{
    			return base.Channel.ClearPrompInfo(clientid, promptIds);
    		}
    		
    		public bool PollModifyInvalidSampleIDHistories(string clientid, string analyzerID, string version)
    		{
    			return base.Channel.PollModifyInvalidSampleIDHistories(clientid, analyzerID, version);
    		}
    		
    		public ModifyInvalidSampleIDHistoriesModel GetModifyInvalidSampleIDHistories(string clientid, string analyzerID)
    		{
    			return base.Channel.GetModifyInvalidSampleIDHistories(clientid, analyzerID);
    		}
    		
    		public HintResult CalHintResult(string clientid, ParamModel model)
    		{
    			return base.Channel.CalHintResult(clientid, model);
    		}
    		
    		public bool BeginSearchQuery(string clientid)
    		{
    			return base.Channel.BeginSearchQuery(clientid);
    		}
    		
    		public bool EndSearchQuery(string clientid)
    		{
    			return base.Channel.EndSearchQuery(clientid);
    		}
    		
    		public System.DateTime[] QuerySearschDateTimeRange(string clientid)
    		{
    			return base.Channel.QuerySearschDateTimeRange(clientid);
    		}
    		
    		public bool BeginSearchSampleCount(string clientid, DBQueryCondition condition, SearchType type, string[] filterSerialNos)
    		{
    			return base.Channel.BeginSearchSampleCount(clientid, condition, type, filterSerialNos);
    		}
    		
    		public int EndSearchSampleCount(string clientid)
    		{
    			return base.Channel.EndSearchSampleCount(clientid);
    		}
    		
    		public bool BeginExeSearchQuery(string clientid, DBQueryCondition condition, SearchType type, SampleOrderField order, string[] filterSerialNos)
    		{
    			return base.Channel.BeginExeSearchQuery(clientid, condition, type, order, filterSerialNos);
    		}
    		
    		public bool IsAsyncQueryCompleted(string clientid)
    		{
    			return base.Channel.IsAsyncQueryCompleted(clientid);
    		}
    		
    		public bool IsAsyncExportSampleCompleted(string clientid)
    		{
    			return base.Channel.IsAsyncExportSampleCompleted(clientid);
    		}
    		
    		public SampleCollectionModel EndExeSearchQuery(string clientid)
    		{
    			return base.Channel.EndExeSearchQuery(clientid);
    		}
    		
    		public AdvanceSearchHistoryDto[] PrepareUserAdvanceSearchHistory(string clientid)
    		{
    			return base.Channel.PrepareUserAdvanceSearchHistory(clientid);
    		}
    		
    		public bool UpdateUserAdvanceSearchHistory(string clientid, AdvanceSearchHistoryDto changedSearchHistory)
    		{
    			return base.Channel.UpdateUserAdvanceSearchHistory(clientid, changedSearchHistory);
    		}
    		
    		public AnalyzerInfo[] GetFilterAutoAnalyzers(string clientid)
    		{
    			return base.Channel.GetFilterAutoAnalyzers(clientid);
    		}
    		
    		public bool HasRackCacheBlock(string clientid, string sampleID)
    		{
    			return base.Channel.HasRackCacheBlock(clientid, sampleID);
    		}
    		
    		public TubePosition[] QueryTubePositions(string clientid, string sampleID)
    		{
    			return base.Channel.QueryTubePositions(clientid, sampleID);
    		}
    		
    		public GraphDataType[] GetGraphDataTypes(string clientid, InstrumentType[] instrumentTypes, ReportType[] reportTypes)
    		{
    			return base.Channel.GetGraphDataTypes(clientid, instrumentTypes, reportTypes);
    		}
    		
    		public GraphDataType[] GetSpecificClassGraphDataTypes(string clientid, InstrumentType[] instrumentTypes, ReportType[] reportTypes, UserGraphClass[] graphClasses)
    		{
    			return base.Channel.GetSpecificClassGraphDataTypes(clientid, instrumentTypes, reportTypes, graphClasses);
    		}
    		
    		public OperateResult RunLisQuery(string clientid, string id, string version)
    		{
    			return base.Channel.RunLisQuery(clientid, id, version);
    		}
    		
    		public string[][] GetPerformanceVerifySupportParams(string clientid, ReportType[] reportTypes)
    		{
    			return base.Channel.GetPerformanceVerifySupportParams(clientid, reportTypes);
    		}
    		
    		public string[][] GetAdvanceQuerySupportParams(string clientid, ReportType[] reportTypes)
    		{
    			return base.Channel.GetAdvanceQuerySupportParams(clientid, reportTypes);
    		}
    		
    		public PerformanceVerifySpecification GetPerformanceVerifySpecification(string clientid)
    		{
    			return base.Channel.GetPerformanceVerifySpecification(clientid);
    		}
    		
    		public bool SetPerformanceVerifySpecification(string clientid, PerformanceVerifySpecification specification)
    		{
    			return base.Channel.SetPerformanceVerifySpecification(clientid, specification);
    		}
    		
    		public string GetMatchSample(string clientid, SampleTabType sampleTabType, DBQueryCondition condition)
    		{
    			return base.Channel.GetMatchSample(clientid, sampleTabType, condition);
    		}
    		
    		public System.Collections.Generic.Dictionary<InstrumentType, ReportType[]> GetInstrumentReportTypes(string clientid, InstrumentType[] types)
    		{
    			return base.Channel.GetInstrumentReportTypes(clientid, types);
    		}
    		
    		public OperateResult ResetWbcObservationFramesSelection(string clientid, string id, string[] frameIds)
    		{
    			return base.Channel.ResetWbcObservationFramesSelection(clientid, id, frameIds);
    		}

		public PatientInfo GetLatestPatientInfoByPatientID(string clientid, string patientID)
		{
			return base.Channel.GetLatestPatientInfoByPatientID(clientid, patientID);
		}
	}
}

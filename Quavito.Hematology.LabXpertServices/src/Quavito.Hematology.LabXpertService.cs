namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sampleservice.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.SampleAppManagerDispatchService")]
    public interface SampleAppManagerDispatchService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetAbnormalAlertByR" +
            "eportType", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetAbnormalAlertByR" +
            "eportTypeResponse")]
        Quavito.Hematology.LabXpertServices.AbnormalAlert[] GetAbnormalAlertByReportType(string clientid, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/SetTestPrintState", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/SetTestPrintStateRespo" +
            "nse")]
        bool SetTestPrintState(string clientid, string Identifier, string[] testIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/IsShowSampleTabRackC" +
            "ache", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/IsShowSampleTabRackC" +
            "acheResponse")]
        System.Nullable<bool> IsShowSampleTabRackCache(string clientid, string[] filterAnalyzerID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetSampleModelDtoWit" +
            "houtHistoryResult", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetSampleModelDtoWit" +
            "houtHistoryResultResponse")]
        Quavito.Hematology.LabXpertServices.SampleModelDto GetSampleModelDtoWithoutHistoryResult(string clientid, string sampleId, Quavito.Hematology.CommonTypes.ReportType autoPrintReportType, string[] autoPrintTestIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/IsSampleTestNeedPrin" +
            "t", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/IsSampleTestNeedPrin" +
            "tResponse")]
        bool IsSampleTestNeedPrint(string clientId, Quavito.Hematology.CommonTypes.AutoPrintSampleInfo info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PollSampleData", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PollSampleDataRespons" +
            "e")]
        bool PollSampleData(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetAutoPrintSampleInf" +
            "o", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetAutoPrintSampleInf" +
            "oResponse")]
        Quavito.Hematology.CommonTypes.AutoPrintSampleInfo[] GetAutoPrintSampleInfo(string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PollSampleOperater" +
            "", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PollSampleOperater" +
            "Response")]
        bool PollSampleOperater(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PollCollectionData", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PollCollectionDataR" +
            "esponse")]
        Quavito.Hematology.Applications.CollectionPollResult PollCollectionData(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PollAlarmSampleColle" +
            "ctionData", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PollAlarmSampleColle" +
            "ctionDataResponse")]
        Quavito.Hematology.LabXpertServices.CollectionState PollAlarmSampleCollectionData(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/RefreshAlarmSamples", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/RefreshAlarmSampl" +
            "esResponse")]
        Quavito.Hematology.LabXpertServices.AlarmSampleModel RefreshAlarmSamples(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType, Quavito.Hematology.CommonTypes.SampleOrderField orderColumn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/SetCurrentSample", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/SetCurrentSampleRe" +
            "sponse")]
        bool SetCurrentSample(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetPerformanceVeri" +
            "fySampleDto", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetPerformanceVeri" +
            "fySampleDtoResponse")]
        Quavito.Hematology.LabXpertServices.SampleModelDto GetPerformanceVerifySampleDto(string clientid, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetCurrentSampleDt" +
            "o", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetCurrentSampleDt" +
            "oResponse")]
        Quavito.Hematology.LabXpertServices.SampleModelDto GetCurrentSampleDto(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetHistoryInfos", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetHistoryInfosRespon" +
            "se")]
        Quavito.Hematology.Applications.HistoryInfo[] GetHistoryInfos(string clientid, string id, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetSampleGraph", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetSampleGraphRespons" +
            "e")]
        Quavito.Hematology.Applications.AnalyzeGraphDto GetSampleGraph(string clientid, string sampleID, string testID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetCurrentSampleOper" +
            "ater", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetCurrentSampleOper" +
            "aterResponse")]
        Quavito.Hematology.Applications.SampleOperaterModel GetCurrentSampleOperater(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QuerySampleFields", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QuerySampleFieldsRes" +
            "ponse")]
        Quavito.Hematology.LabXpertServices.SampleDisplayFields QuerySampleFields(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QueryTableFields", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QueryTableFieldsResp" +
            "onse")]
        Quavito.Hematology.LabXpertServices.TableDisplayFields QueryTableFields(string clientid, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QueryBatchTableFiel" +
            "ds", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QueryBatchTableFiel" +
            "dsResponse")]
        Quavito.Hematology.LabXpertServices.TableDisplayFields[] QueryBatchTableFields(string clientid, string[] ids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginEdit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginEditResponse")]
        Quavito.Hematology.Applications.SampleEditStatus BeginEdit(string clientid, Quavito.Hematology.CommonTypes.SampleBeginEditCheckCondition sampleBeginEditCheckCondition, string id, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EndEdit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EndEditResponse")]
        bool EndEdit(string clientid, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EditSampleInfo", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EditSampleInfoResp" +
            "onse")]
        bool EditSampleInfo(string clientid, string id, Quavito.Hematology.CommonTypes.SampleInfo info, System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReportType, string> reportRemarks);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EditPatientInfo", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EditPatientInfoRes" +
            "ponse")]
        bool EditPatientInfo(string clientid, string id, Quavito.Hematology.CommonTypes.PatientInfo info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EditCriticalCommen" +
            "t", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EditCriticalCommen" +
            "tResponse")]
        Quavito.Hematology.CommonTypes.OperateResult EditCriticalComment(string clientid, string id, Quavito.Hematology.CommonTypes.CriticalCommet comment, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EditResearchInfo", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EditResearchInfoRe" +
            "sponse")]
        Quavito.Hematology.CommonTypes.OperateResult EditResearchInfo(string clientid, string id, Quavito.Hematology.CommonTypes.ResearchInfo info, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/IsReadyForAudit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/IsReadyForAuditRes" +
            "ponse")]
        bool IsReadyForAudit(string clientid, string id, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PartialAudit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PartialAuditRespon" +
            "se")]
        Quavito.Hematology.CommonTypes.OperateResult PartialAudit(string clientid, string id, string version, string testid, string[] parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/CommonSingleAudit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/CommonSingleAudit" +
            "Response")]
        Quavito.Hematology.CommonTypes.ReportOperateResult CommonSingleAudit(string clientid, string id, string version, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/Resolve", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/ResolveRespons" +
            "e")]
        Quavito.Hematology.CommonTypes.OperateResult Resolve(string clientid, string id, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/Unaudit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/UnauditResponse")]
        Quavito.Hematology.CommonTypes.ReportOperateResult Unaudit(string clientid, string id, string version, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/Recover", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/RecoverResponse" +
            "")]
        Quavito.Hematology.CommonTypes.OperateResult Recover(string clientid, string id, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/UseRefResult", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/UseRefResultRes" +
            "ponse")]
        Quavito.Hematology.CommonTypes.OperateResult UseRefResult(string clientid, string id, string version, string[] testIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/Comm", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/CommResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReportType, Quavito.Hematology.Applications.SampleCommResult> Comm(string clientid, string id, Quavito.Hematology.CommonTypes.ReportType[] reportType, string version, Quavito.Hematology.LabXpertServices.CommunicationContentType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetDirtySamples", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetDirtySampl" +
            "esResponse")]
        string[] GetDirtySamples(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/RefreshSpecificOrde" +
            "rSamples", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/RefreshSpecificOrde" +
            "rSamplesResponse")]
        Quavito.Hematology.Applications.SampleCollectionModelExtension RefreshSpecificOrderSamples(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType, Quavito.Hematology.CommonTypes.SampleOrderField orderColumn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/DeleteSample", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/DeleteSampleRe" +
            "sponse")]
        Quavito.Hematology.CommonTypes.OperateResult DeleteSample(string clientid, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetSamplesCount", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetSamplesCount" +
            "Response")]
        int GetSamplesCount(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginExportSampleId" +
            "sQuery", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginExportSampleId" +
            "sQueryResponse")]
        bool BeginExportSampleIdsQuery(string clientid, Quavito.Hematology.LabXpertServices.SampleTabSpecification sampleTabDetails, Quavito.Hematology.CommonTypes.DBQueryCondition condition, Quavito.Hematology.Applications.SearchType type, string[] filterSerialNos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/IsAsyncQueryExportSampl" +
            "eIdsCompleted", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/IsAsyncQueryExportSampl" +
            "eIdsCompletedResponse")]
        bool IsAsyncQueryExportSampleIdsCompleted(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EndExportSampleIdsQu" +
            "ery", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EndExportSampleIdsQu" +
            "eryResponse")]
        string[] EndExportSampleIdsQuery(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EditTestParameters", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EditTestParameter" +
            "sResponse")]
        Quavito.Hematology.CommonTypes.EditedParamResult EditTestParameters(string clientid, string sampleId, Quavito.Hematology.Applications.ParamModel[] parameters, string[] testIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/UpdateTestsParamRefL" +
            "imits", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/UpdateTestsParamRefL" +
            "imitsResponse")]
        bool UpdateTestsParamRefLimits(string clientid, string sampleId, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EditMicroCheckVerif" +
            "yInfo", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EditMicroCheckVerif" +
            "yInfoResponse")]
        bool EditMicroCheckVerifyInfo(string clientid, string sampleID, Quavito.Hematology.CommonTypes.MicroCheckVerifyInfo microCheckVerifyInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EditMicroParameter" +
            "s", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EditMicroParameter" +
            "sResponse")]
        bool EditMicroParameters(string clientid, string sampleId, Quavito.Hematology.Applications.ParamModel[] parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/SetCurrentTest", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/SetCurrentTestRe" +
            "sponse")]
        bool SetCurrentTest(string clientid, string sampleId, string testId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EditMorphologyParam" +
            "eters", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EditMorphologyParam" +
            "etersResponse")]
        bool EditMorphologyParameters(string clientid, string sampleId, Quavito.Hematology.Applications.ParamModel[] parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/UpdateSampleTabSpec" +
            "ification", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/UpdateSampleTabSpec" +
            "ificationResponse")]
        bool UpdateSampleTabSpecification(string clientid, Quavito.Hematology.CommonTypes.SampleTabType tabType, Quavito.Hematology.LabXpertServices.SampleTabSpecification sampleTabSpecification, bool isInital);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/ShiftAuditMethod", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/ShiftAuditMethodRe" +
            "sponse")]
        Quavito.Hematology.CommonTypes.OperateResult ShiftAuditMethod(string clientid, string sampleId, Quavito.Hematology.CommonTypes.SampleState targetState, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PrepareBatchExportS" +
            "ample", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PrepareBatchExportS" +
            "ampleResponse")]
        bool PrepareBatchExportSample(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginBatchExportSam" +
            "ple", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginBatchExportSam" +
            "pleResponse")]
        bool BeginBatchExportSample(string clientid, string[] id, string fileName, Quavito.Hematology.CommonTypes.SampleExportOptions options);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginBatchExportSam" +
            "pleByTime", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginBatchExportSam" +
            "pleByTimeResponse")]
        bool BeginBatchExportSampleByTime(string clientid, string fileName, Quavito.Hematology.CommonTypes.SampleExportOptions options);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EndBatchExportSampl" +
            "es", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EndBatchExportSampl" +
            "esResponse")]
        bool EndBatchExportSamples(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginBatchImport", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginBatchImportRe" +
            "sponse")]
        Quavito.Hematology.LabXpertServices.StreamResultType BeginBatchImport(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PollBatchImport", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PollBatchImportRes" +
            "ponse")]
        Quavito.Hematology.LabXpertServices.StreamResultType PollBatchImport(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginBatchAudit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginBatchAuditRes" +
            "ponse")]
        bool BeginBatchAudit(string clientid, string[] ids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EndBatchAudit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EndBatchAuditRes" +
            "ponse")]
        System.Collections.Generic.Dictionary<string, Quavito.Hematology.CommonTypes.ReportOperateResult> EndBatchAudit(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/UpdateAutoPrintSet", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/UpdateAutoPrintSet" +
            "Response")]
        bool UpdateAutoPrintSet(string clientId, bool isArrivedPrint, bool isAuditedPrint, bool isWaitingMicroPrint);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PollBatchAudit", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PollBatchAuditRe" +
            "sponse")]
        Quavito.Hematology.CommonTypes.ReportOperateResult PollBatchAudit(string clientid, string id, string version, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/MicroCorrectParams" +
            "", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/MicroCorrectParams" +
            "Response")]
        Quavito.Hematology.Applications.ParamModel[] MicroCorrectParams(string clientid, string id, Quavito.Hematology.Applications.ParamModel[] testParams, Quavito.Hematology.Applications.MicroCorrectStruct microCorrectStruct, string[] testIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/TryReviseTestItems" +
            "", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/TryReviseTestItems" +
            "Response")]
        Quavito.Hematology.CommonTypes.ReviseTestItemsResult TryReviseTestItems(string clientid, string id, Quavito.Hematology.CommonTypes.TestItems testItem, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QueryAbnormalSamp" +
            "les", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QueryAbnormalSamp" +
            "lesResponse")]
        Quavito.Hematology.Applications.AbnormalSampleModel[] QueryAbnormalSamples(string clientid, string analyzerID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QueryAbnormalSamp" +
            "lesCount", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QueryAbnormalSamp" +
            "lesCountResponse")]
        int QueryAbnormalSamplesCount(string clientid, string analyzerID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/ModifyInvalidSample" +
            "ID", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/ModifyInvalidSample" +
            "IDResponse")]
        Quavito.Hematology.Applications.SampleDispatchDto ModifyInvalidSampleID(string clientid, string[] ids, string newSampleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/ModifyNormalSampl" +
            "eID", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/ModifyNormalSampl" +
            "eIDResponse")]
        Quavito.Hematology.CommonTypes.ModifySampleIDResult ModifyNormalSampleID(string clientid, string id, Quavito.Hematology.CommonTypes.ModifySampleIDInfo[] infos, string newSampleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/IsInvalidSampleID", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/IsInvalidSampleID" +
            "Response")]
        bool IsInvalidSampleID(string clientid, string sampleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QuerySampleLisLog", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QuerySampleLisLog" +
            "Response")]
        string QuerySampleLisLog(string clientid, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QueryRackFlowNos", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QueryRackFlowNosR" +
            "esponse")]
        Quavito.Hematology.CommonTypes.RackFlowNos QueryRackFlowNos(string clientid, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QuerySameTubeInvali" +
            "dSamples", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QuerySameTubeInvali" +
            "dSamplesResponse")]
        Quavito.Hematology.Applications.AbnormalSampleModel[] QuerySameTubeInvalidSamples(string clientid, string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetFilterTotalProm" +
            "pCount", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetFilterTotalProm" +
            "pCountResponse")]
        int GetFilterTotalPrompCount(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PollPrompInfo", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PollPrompInfoRespo" +
            "nse")]
        bool PollPrompInfo(string clientid, string analyzerIdenty, string oldVer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetTodayPrompCount", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetTodayPrompCount" +
            "Response")]
        int GetTodayPrompCount(string clientid, string analyzerIdenty);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetTodayPrompInfos", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetTodayPrompInfos" +
            "Response")]
        Quavito.Hematology.Applications.PromptCollectionModel GetTodayPrompInfos(string clientid, string analyzerIdenty);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/ClearPrompInfo", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/ClearPrompInfoRes" +
            "ponse")]
        bool ClearPrompInfo(string clientid, string[] promptIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PollModifyInvalidS" +
            "ampleIDHistories", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PollModifyInvalidS" +
            "ampleIDHistoriesResponse")]
        bool PollModifyInvalidSampleIDHistories(string clientid, string analyzerID, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetModifyInvalid" +
            "SampleIDHistories", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetModifyInvalid" +
            "SampleIDHistoriesResponse")]
        Quavito.Hematology.Applications.ModifyInvalidSampleIDHistoriesModel GetModifyInvalidSampleIDHistories(string clientid, string analyzerID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/CalHintResult", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/CalHintResultResp" +
            "onse")]
        Quavito.Hematology.Applications.HintResult CalHintResult(string clientid, Quavito.Hematology.Applications.ParamModel model);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginSearchQuery", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginSearchQueryRe" +
            "sponse")]
        bool BeginSearchQuery(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EndSearchQuery", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EndSearchQuery" +
            "Response")]
        bool EndSearchQuery(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QuerySearschDateT" +
            "imeRange", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QuerySearschDateT" +
            "imeRangeResponse")]
        System.DateTime[] QuerySearschDateTimeRange(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginSearchSampleC" +
            "ount", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginSearchSampleC" +
            "ountResponse")]
        bool BeginSearchSampleCount(string clientid, Quavito.Hematology.CommonTypes.DBQueryCondition condition, Quavito.Hematology.Applications.SearchType type, string[] filterSerialNos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EndSearchSampleCoun" +
            "t", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EndSearchSampleCoun" +
            "tResponse")]
        int EndSearchSampleCount(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/BeginExeSearchQuery", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/BeginExeSearchQue" +
            "ryResponse")]
        bool BeginExeSearchQuery(string clientid, Quavito.Hematology.CommonTypes.DBQueryCondition condition, Quavito.Hematology.Applications.SearchType type, Quavito.Hematology.CommonTypes.SampleOrderField order, string[] filterSerialNos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/IsAsyncQueryComplete" +
            "d", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/IsAsyncQueryComplete" +
            "dResponse")]
        bool IsAsyncQueryCompleted(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/IsAsyncExportSamp" +
            "leCompleted", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/IsAsyncExportSamp" +
            "leCompletedResponse")]
        bool IsAsyncExportSampleCompleted(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/EndExeSearchQuery", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/EndExeSearchQuer" +
            "yResponse")]
        Quavito.Hematology.Applications.SampleCollectionModel EndExeSearchQuery(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/PrepareUserAdvance" +
            "SearchHistory", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/PrepareUserAdvance" +
            "SearchHistoryResponse")]
        Quavito.Hematology.CommonTypes.AdvanceSearchHistoryDto[] PrepareUserAdvanceSearchHistory(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/UpdateUserAdvanceS" +
            "earchHistory", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/UpdateUserAdvanceS" +
            "earchHistoryResponse")]
        bool UpdateUserAdvanceSearchHistory(string clientid, Quavito.Hematology.CommonTypes.AdvanceSearchHistoryDto changedSearchHistory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetFilterAutoAnaly" +
            "zers", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetFilterAutoAnaly" +
            "zersResponse")]
        Quavito.Hematology.CommonTypes.AnalyzerInfo[] GetFilterAutoAnalyzers(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/HasRackCacheBlock", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/HasRackCacheBlockR" +
            "esponse")]
        bool HasRackCacheBlock(string clientid, string sampleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/QueryTubePositions", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/QueryTubePositionsR" +
            "esponse")]
        Quavito.Hematology.CommonTypes.TubePosition[] QueryTubePositions(string clientid, string sampleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetGraphDataTypes", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetGraphDataTypesR" +
            "esponse")]
        Quavito.Hematology.LabXpertServices.GraphDataType[] GetGraphDataTypes(string clientid, Quavito.Hematology.CommonTypes.InstrumentType[] instrumentTypes, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetSpecificClassGra" +
            "phDataTypes", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetSpecificClassGra" +
            "phDataTypesResponse")]
        Quavito.Hematology.LabXpertServices.GraphDataType[] GetSpecificClassGraphDataTypes(string clientid, Quavito.Hematology.CommonTypes.InstrumentType[] instrumentTypes, Quavito.Hematology.CommonTypes.ReportType[] reportTypes, Quavito.Hematology.LabXpertServices.UserGraphClass[] graphClasses);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/RunLisQuery", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/RunLisQueryRespons" +
            "e")]
        Quavito.Hematology.CommonTypes.OperateResult RunLisQuery(string clientid, string id, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetPerformanceVeri" +
            "fySupportParams", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetPerformanceVeri" +
            "fySupportParamsResponse")]
        string[][] GetPerformanceVerifySupportParams(string clientid, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetAdvanceQuerySup" +
            "portParams", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetAdvanceQuerySup" +
            "portParamsResponse")]
        string[][] GetAdvanceQuerySupportParams(string clientid, Quavito.Hematology.CommonTypes.ReportType[] reportTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetPerformanceVeri" +
            "fySpecification", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetPerformanceVeri" +
            "fySpecificationResponse")]
        Quavito.Hematology.CommonTypes.PerformanceVerifySpecification GetPerformanceVerifySpecification(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/SetPerformanceVeri" +
            "fySpecification", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/SetPerformanceVeri" +
            "fySpecificationResponse")]
        bool SetPerformanceVerifySpecification(string clientid, Quavito.Hematology.CommonTypes.PerformanceVerifySpecification specification);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetMatchSample", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetMatchSampleRes" +
            "ponse")]
        string GetMatchSample(string clientid, Quavito.Hematology.CommonTypes.SampleTabType sampleTabType, Quavito.Hematology.CommonTypes.DBQueryCondition condition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetInstrumentRepo" +
            "rtTypes", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetInstrumentRepo" +
            "rtTypesResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.InstrumentType, Quavito.Hematology.CommonTypes.ReportType[]> GetInstrumentReportTypes(string clientid, Quavito.Hematology.CommonTypes.InstrumentType[] types);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/ResetWbcObservationF" +
            "ramesSelection", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/ResetWbcObservationF" +
            "ramesSelectionResponse")]
        Quavito.Hematology.CommonTypes.OperateResult ResetWbcObservationFramesSelection(string clientid, string id, string[] frameIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sampleservice.example/SampleAppManagerDispatchService/GetLatestPatientInf" +
            "oByPatientID", ReplyAction="http://sampleservice.example/SampleAppManagerDispatchService/GetLatestPatientInf" +
            "oByPatientIDResponse")]
        Quavito.Hematology.CommonTypes.PatientInfo GetLatestPatientInfoByPatientID(string clientid, string patientID);
    }
}

namespace Quavito.Hematology.LabXpertServices {
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class QCManagementDispatcherClient : System.ServiceModel.ClientBase<Quavito.Hematology.LabXpertServices.QCManagementDispatcher>, Quavito.Hematology.LabXpertServices.QCManagementDispatcher {
        
        public QCManagementDispatcherClient() {
        }
        
        public QCManagementDispatcherClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public QCManagementDispatcherClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public QCManagementDispatcherClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public QCManagementDispatcherClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public CommonTypes.InstrumentQCControlStautsSummary[] GetInstumentQCOutOfControlStatus(string clientid) {
            return base.Channel.GetInstumentQCOutOfControlStatus(clientid);
        }
        
        public string GetQcSetToken(string clientid, string instrumentSerialNo) {
            return base.Channel.GetQcSetToken(clientid, instrumentSerialNo);
        }
        
        public CommonTypes.QCBatchSummary[] QueryLJBatchSummaries(string clientid) {
            return base.Channel.QueryLJBatchSummaries(clientid);
        }
        
        public CommonTypes.QCSetSummary[] QueryLJSetSummaries(string clientid) {
            return base.Channel.QueryLJSetSummaries(clientid);
        }
        
        public CommonTypes.SyncQCSetSummary[] QuerySyncLJSetSummaries(string clientid) {
            return base.Channel.QuerySyncLJSetSummaries(clientid);
        }
        
        public bool ValidateSampleId(string clientid, string sampleId, int batchNo, LabXpertServices.QCMaterialLevel level) {
            return base.Channel.ValidateSampleId(clientid, sampleId, batchNo, level);
        }
        
        public bool IVDDiffQCChannelHasSameSampleId(string clientid, string sampleId, LabXpertServices.InstrumentQCChannelType qcChannelType, string excludeBatchIdentifier) {
            return base.Channel.IVDDiffQCChannelHasSameSampleId(clientid, sampleId, qcChannelType, excludeBatchIdentifier);
        }
        
        public CommonTypes.ReasonResult SyncSingleLJSetToInstrument(string clientid, CommonTypes.SyncQCSetSummary summary) {
            return base.Channel.SyncSingleLJSetToInstrument(clientid, summary);
        }
        
        public CommonTypes.ReasonResult UpdateLJSet(string clientid, Applications.QCLJSetModel model) {
            return base.Channel.UpdateLJSet(clientid, model);
        }
        
        public CommonTypes.QCChannelInfo GetMonthChannelInfo(string clientid, string batchId, LabXpertServices.CountChannelType channelType, string paraName) {
            return base.Channel.GetMonthChannelInfo(clientid, batchId, channelType, paraName);
        }
        
        public bool SetCurrentIVD(string clientid, string serialNo, LabXpertServices.InstrumentQCChannelType qcChannelType, CommonTypes.InstrumentType instrumentType) {
            return base.Channel.SetCurrentIVD(clientid, serialNo, qcChannelType, instrumentType);
        }
        
        public bool SetCurrentQCType(string clientid, CommonTypes.QCType type) {
            return base.Channel.SetCurrentQCType(clientid, type);
        }
        
        public bool SetCurrentBatchNo(string clientid, int batchNo) {
            return base.Channel.SetCurrentBatchNo(clientid, batchNo);
        }
        
        public int GetCurrentBatchNo(string clientid) {
            return base.Channel.GetCurrentBatchNo(clientid);
        }
        
        public System.Collections.Generic.Dictionary<LabXpertServices.CountChannelType, string[]> GetQCDisplayParams(string clientid, LabXpertServices.InstrumentQCChannelType instrumentQCChannelType, string[] analyseModes) {
            return base.Channel.GetQCDisplayParams(clientid, instrumentQCChannelType, analyseModes);
        }
        
        public LabXpertServices.CountChannelType[] GetCRPSerialQCCountChannel(string clientid) {
            return base.Channel.GetCRPSerialQCCountChannel(clientid);
        }
        
        public System.Collections.Generic.Dictionary<LabXpertServices.QCLostRuleType, bool> GetQcLostControl(string clientid) {
            return base.Channel.GetQcLostControl(clientid);
        }
        
        public bool SetQCLostControl(string clientid, System.Collections.Generic.Dictionary<LabXpertServices.QCLostRuleType, bool> rule) {
            return base.Channel.SetQCLostControl(clientid, rule);
        }
        
        public bool Is75CRPSeries(string clientid) {
            return base.Channel.Is75CRPSeries(clientid);
        }
        
        public Applications.LJQCBatchModel GetLJSingleGraphModel(string clientid, CommonTypes.QCPointSelectCondition selectCondition) {
            return base.Channel.GetLJSingleGraphModel(clientid, selectCondition);
        }
        
        public bool SetLJSingleGraphModelParamMeanSd(string clientid, CommonTypes.QCParamVariableRange range, LabXpertServices.CountChannelType channelType) {
            return base.Channel.SetLJSingleGraphModelParamMeanSd(clientid, range, channelType);
        }
        
        public bool SetLJSingleGraphModelParamConclusion(string clientid, CommonTypes.QCParamOutOfControlConclusion conclusion, LabXpertServices.CountChannelType channelType) {
            return base.Channel.SetLJSingleGraphModelParamConclusion(clientid, conclusion, channelType);
        }
        
        public bool SetLJSingleGraphModelNewBottlePoint(string clientid, string[] id, bool open, LabXpertServices.CountChannelType channelType) {
            return base.Channel.SetLJSingleGraphModelNewBottlePoint(clientid, id, open, channelType);
        }
        
        public bool SetLJMultiQCNewBottle(string clientid, string[] id, bool newBottle) {
            return base.Channel.SetLJMultiQCNewBottle(clientid, id, newBottle);
        }
        
        public Applications.QCLJSetModel GetLJQCSetModel(string clientid) {
            return base.Channel.GetLJQCSetModel(clientid);
        }
        
        public bool SetLJPointsForQC(string clientid, System.Collections.Generic.Dictionary<LabXpertServices.CountChannelType, string[]> points) {
            return base.Channel.SetLJPointsForQC(clientid, points);
        }
        
        public Applications.LJQCBatchModel GetLJMultiQCModel(string clientid) {
            return base.Channel.GetLJMultiQCModel(clientid);
        }
        
        public bool PollLJMultiQCModel(string clientid, string oldVer) {
            return base.Channel.PollLJMultiQCModel(clientid, oldVer);
        }
        
        public bool PollLJSingleGraphQCModel(string clientid, string oldVer) {
            return base.Channel.PollLJSingleGraphQCModel(clientid, oldVer);
        }
        
        public bool SetLJSingleGraphModelPointSelectCondition(string clientid, CommonTypes.QCPointSelectCondition condition) {
            return base.Channel.SetLJSingleGraphModelPointSelectCondition(clientid, condition);
        }
        
        public int MaxLJFileNO(string clientid) {
            return base.Channel.MaxLJFileNO(clientid);
        }
        
        public int MaxLJPonits(string clientid) {
            return base.Channel.MaxLJPonits(clientid);
        }
        
        public System.DateTime SelectFirstAyalyzeTime(string clientid, string paraName, LabXpertServices.CountChannelType channelType) {
            return base.Channel.SelectFirstAyalyzeTime(clientid, paraName, channelType);
        }
        
        public System.DateTime SelectLastAnalyzeTime(string clientid, string paraName, LabXpertServices.CountChannelType channelType) {
            return base.Channel.SelectLastAnalyzeTime(clientid, paraName, channelType);
        }
        
        public CommonTypes.QCStatisticCalResult GetLJParamStatisticCalResult(string clientid, CommonTypes.QCComputeTargetValueCondition conditon) {
            return base.Channel.GetLJParamStatisticCalResult(clientid, conditon);
        }
        
        public CommonTypes.QCParamVariableRange GetLJParamVariableRange(string clientid, CommonTypes.QCComputeTargetValueCondition conditon) {
            return base.Channel.GetLJParamVariableRange(clientid, conditon);
        }
        
        public CommonTypes.QCChannelInfo GetLJSingleGraphModelChannelInfo(string clientid, LabXpertServices.CountChannelType channelType, CommonTypes.QCParamVariableRange range, CommonTypes.QCPointSelectCondition condition) {
            return base.Channel.GetLJSingleGraphModelChannelInfo(clientid, channelType, range, condition);
        }
        
        public LabXpertServices.QCLJMonthlyGraphicModel GetQCLJMonthlyGraphicModel(string clientid, CommonTypes.QCPointSelectCondition selectCondition, CommonTypes.QCMonthDisplayInfo displayInfo, LabXpertServices.InstrumentQCChannelType qcChannelType) {
            return base.Channel.GetQCLJMonthlyGraphicModel(clientid, selectCondition, displayInfo, qcChannelType);
        }
        
        public bool PollQCLJMonthlyGraphicModel(string clientid, string oldVer) {
            return base.Channel.PollQCLJMonthlyGraphicModel(clientid, oldVer);
        }
        
        public bool SetQCLJMonthlyGraphicModelCondition(string clientid, CommonTypes.QCPointSelectCondition condition, CommonTypes.QCMonthDisplayInfo displayInfov, LabXpertServices.InstrumentQCChannelType qcChannelType) {
            return base.Channel.SetQCLJMonthlyGraphicModelCondition(clientid, condition, displayInfov, qcChannelType);
        }
        
        public bool SetQCLJMonthlyGraphicModelParamMeanSd(string clientid, CommonTypes.QCMonthlyGraphiclParamRangeInfo info) {
            return base.Channel.SetQCLJMonthlyGraphicModelParamMeanSd(clientid, info);
        }
        
        public CommonTypes.QCChannelInfo GetQCLJMonthlyGraphicModelChannelInfo(string clientid, CommonTypes.QCMonthlyGraphiclParamRangeInfo info) {
            return base.Channel.GetQCLJMonthlyGraphicModelChannelInfo(clientid, info);
        }
        
        public bool RemoveAllQCPoints(string clientid) {
            return base.Channel.RemoveAllQCPoints(clientid);
        }
        
        public bool RemoveQCPoints(string clientid, System.Collections.Generic.Dictionary<LabXpertServices.CountChannelType, string[]> points) {
            return base.Channel.RemoveQCPoints(clientid, points);
        }
        
        public bool Communicate(string clientid, LabXpertServices.CountChannelType channelType, string pointIdenty) {
            return base.Channel.Communicate(clientid, channelType, pointIdenty);
        }
        
        public Applications.ReadMqiFileResultInfo ReadMqiFile(string clientid, byte[] bytes, CommonTypes.InstrumentType type, LabXpertServices.InstrumentQCChannelType instrumentQCChannelType) {
            return base.Channel.ReadMqiFile(clientid, bytes, type, instrumentQCChannelType);
        }
        
        public CommonTypes.QCLotNoParserResultInfo ParserQCLotNo(string clientid, string strLotNo) {
            return base.Channel.ParserQCLotNo(clientid, strLotNo);
        }
        
        public string[] CopySet(string clientid, Applications.QCLJSetModel model, CommonTypes.QCDetailInstrumentInfo[] list) {
            return base.Channel.CopySet(clientid, model, list);
        }
        
        public bool SetPredefineValue(string clientid, System.Collections.Generic.Dictionary<LabXpertServices.CountChannelType, CommonTypes.QCParamVariableRange[]> predefineValues) {
            return base.Channel.SetPredefineValue(clientid, predefineValues);
        }
        
        public System.Collections.Generic.Dictionary<LabXpertServices.CountChannelType, CommonTypes.QCParamVariableRange[]> GetPredefineValue(string clientid, LabXpertServices.QCLimitMagnify limitMagnify) {
            return base.Channel.GetPredefineValue(clientid, limitMagnify);
        }
        
        public LabXpertServices.QCLimitMagnify GetQCLimitMagnify(string clientid) {
            return base.Channel.GetQCLimitMagnify(clientid);
        }
        
        public bool SetQCLimitMagnify(string clientid, LabXpertServices.QCLimitMagnify limitMagnify) {
            return base.Channel.SetQCLimitMagnify(clientid, limitMagnify);
        }
        
        public Applications.QCXBSetModel QueryXBDefaultSet(string clientid) {
            return base.Channel.QueryXBDefaultSet(clientid);
        }
        
        public Applications.QCXBSetModel QueryXBSet(string clientid) {
            return base.Channel.QueryXBSet(clientid);
        }
        
        public bool UpdateXBSet(string clientid, Applications.QCXBSetModel model) {
            return base.Channel.UpdateXBSet(clientid, model);
        }
        
        public Applications.XBQCBatchModel GetXBQCBatchModel(string clientid) {
            return base.Channel.GetXBQCBatchModel(clientid);
        }
        
        public Applications.QCMqiModel OnLineDownloadMqiFile(string clientid, string fileNo, LabXpertServices.InstrumentQCChannelType qcChannelType) {
            return base.Channel.OnLineDownloadMqiFile(clientid, fileNo, qcChannelType);
        }
        
        public string[] GetLJQcAnalyseModes(string clientid, CommonTypes.InstrumentType instrumentType, LabXpertServices.InstrumentQCChannelType instrumentQCChannelType) {
            return base.Channel.GetLJQcAnalyseModes(clientid, instrumentType, instrumentQCChannelType);
        }
        
        public System.Collections.Generic.Dictionary<CommonTypes.SampleMode, LabXpertServices.BloodMode[]> GetLJQcCountModes(string clientid, CommonTypes.InstrumentType instrumentType, LabXpertServices.InstrumentQCChannelType instrumentQCChannelType) {
            return base.Channel.GetLJQcCountModes(clientid, instrumentType, instrumentQCChannelType);
        }
        
        public CommonTypes.QCDetailInstrumentInfo[] GetLJQcCompatibleIVDs(string clientid, LabXpertServices.InstrumentQCChannelType instrumentQCChannelType, string currentAnalyseMode) {
            return base.Channel.GetLJQcCompatibleIVDs(clientid, instrumentQCChannelType, currentAnalyseMode);
        }
        
        public bool HCPExport(string clientid, LabXpertServices.CountChannelType channelType, string[] pointIdentifies, string filename) {
            return base.Channel.HCPExport(clientid, channelType, pointIdentifies, filename);
        }
        
        public string Export(string clientid, string identifer, System.DateTime srcStart, System.DateTime srcEnd) {
            return base.Channel.Export(clientid, identifer, srcStart, srcEnd);
        }
        
        public CommonTypes.QCMonthGraphDisplayInfo GetQCMonthGraphDisplayInfo(string clientid) {
            return base.Channel.GetQCMonthGraphDisplayInfo(clientid);
        }
        
        public bool SetQCMonthGraphDisplayInfo(string clientid, CommonTypes.QCMonthGraphDisplayInfo displayInfo) {
            return base.Channel.SetQCMonthGraphDisplayInfo(clientid, displayInfo);
        }
        
        public CommonTypes.QCDetailInstrumentInfo[] GetQCSupportIvdInfo(string clientid) {
            return base.Channel.GetQCSupportIvdInfo(clientid);
        }
        
        public CommonTypes.QCDetailInstrumentInfo GetLatestQCInstrumentInfo(string clientid, string serialNo, LabXpertServices.InstrumentQCChannelType qcChannelType) {
            return base.Channel.GetLatestQCInstrumentInfo(clientid, serialNo, qcChannelType);
        }
        
        public LabXpertServices.QCDisplayParamsInfo GetQCDisplayParamsInfo(string clientid) {
            return base.Channel.GetQCDisplayParamsInfo(clientid);
        }
        
        public LabXpertServices.QCDisplayParamsInfo GetDefaultQCDisplayParamsInfo(string clientid) {
            return base.Channel.GetDefaultQCDisplayParamsInfo(clientid);
        }
        
        public bool SetQCDisplayParamsInfo(string clientid, LabXpertServices.QCDisplayParamsInfo info) {
            return base.Channel.SetQCDisplayParamsInfo(clientid, info);
        }
        
        public Applications.QCBatchModelBase GetMultiQCModelOnlyReadToQueryControlStatus(string clientid, string batchIdentifer, CommonTypes.QCType qcType, string[] qcParams) {
            return base.Channel.GetMultiQCModelOnlyReadToQueryControlStatus(clientid, batchIdentifer, qcType, qcParams);
        }
    }
}

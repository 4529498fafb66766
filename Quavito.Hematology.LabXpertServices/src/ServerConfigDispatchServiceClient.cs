namespace Quavito.Hematology.LabXpertServices
{
    using System;
    using System.Collections.Generic;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServerConfigDispatchServiceClient : System.ServiceModel.ClientBase<ServerConfigDispatchService>, ServerConfigDispatchService
    {
        
        public ServerConfigDispatchServiceClient()
        {
        }
        
        public ServerConfigDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public ServerConfigDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ServerConfigDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ServerConfigDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public TransmitInfo QueryDirectTransmitState(string clientID)
        {
            return base.Channel.QueryDirectTransmitState(clientID);
        }
        
        public bool QueryIsSupportReConnectLIS(string clientID)
        {
            return base.Channel.QueryIsSupportReConnectLIS(clientID);
        }
        
        public bool QueryIsSupportDefaultCrpParam(string clientID)
        {
            return base.Channel.QueryIsSupportDefaultCrpParam(clientID);
        }
        
        public bool PollDisplayConfig(string clientID)
        {
            return base.Channel.PollDisplayConfig(clientID);
        }
        
        public bool SetsDirectTransmitState(string clientID, TransmitInfo transmitInfo)
        {
            return base.Channel.SetsDirectTransmitState(clientID, transmitInfo);
        }
        
        public int QueryVisitTimeRange(string clientID)
        {
            return base.Channel.QueryVisitTimeRange(clientID);
        }
        
        public bool SetVisitTimeRange(string clientID, int days)
        {
            return base.Channel.SetVisitTimeRange(clientID, days);
        }
        
        public AutoCommType QuerySampleAutoCommType(string clientID)
        {
            return base.Channel.QuerySampleAutoCommType(clientID);
        }
        
        public bool SetSampleAutoCommType(string clientID, AutoCommType SampleAutoCommType)
        {
            return base.Channel.SetSampleAutoCommType(clientID, SampleAutoCommType);
        }
        
        public bool QueryIsAutoCommQC(string clientID)
        {
            return base.Channel.QueryIsAutoCommQC(clientID);
        }
        
        public bool SetIsAutoCommQC(string clientID, bool isautoCommQC)
        {
            return base.Channel.SetIsAutoCommQC(clientID, isautoCommQC);
        }
        
        public string QueryAutoAuditor(string clientID)
        {
            return base.Channel.QueryAutoAuditor(clientID);
        }
        
        public bool SetAutoAuditor(string clientID, string auditor)
        {
            return base.Channel.SetAutoAuditor(clientID, auditor);
        }
        
        public string QueryCurLanguage(string clientID)
        {
            return base.Channel.QueryCurLanguage(clientID);
        }
        
        public UserWbcCounterConfigDTO GetWbcCounterConfig(string clientID)
        {
            return base.Channel.GetWbcCounterConfig(clientID);
        }
        
        public bool UpdateWbcCounterConfig(string clientID, UserWbcCounterConfigDTO config)
        {
            return base.Channel.UpdateWbcCounterConfig(clientID, config);
        }
        
        public UserDisplayConfigDTO GetUserDisplayConfig(string clientID)
        {
            return base.Channel.GetUserDisplayConfig(clientID);
        }
        
        public bool UpdateUserDisplayConfig(string clientID, UserDisplayConfigDTO config)
        {
            return base.Channel.UpdateUserDisplayConfig(clientID, config);
        }
        
        public NameFormat GetNameFormatConfig(string clientID)
        {
            return base.Channel.GetNameFormatConfig(clientID);
        }
        
        public bool UpdateDisplayNameFormatConfig(string clientID, NameFormat nameFormat)
        {
            return base.Channel.UpdateDisplayNameFormatConfig(clientID, nameFormat);
        }
        
        public SampleFormattingSpecification GetSampleFormattingSpecification(string clientID)
        {
            return base.Channel.GetSampleFormattingSpecification(clientID);
        }
        
        public bool UpdateSampleFormattingSpecification(string clientID, SampleFormattingSpecification specification)
        {
            return base.Channel.UpdateSampleFormattingSpecification(clientID, specification);
        }
        
        public string GetCurrentCultureInfoName(string clientID)
        {
            return base.Channel.GetCurrentCultureInfoName(clientID);
        }
        
        public MorphologyConfigDto QueryMorphologyCfg(string clientID)
        {
            return base.Channel.QueryMorphologyCfg(clientID);
        }
        
        public bool SetMorphologyCfg(string clientID, MorphologyConfigDto dto)
        {
            return base.Channel.SetMorphologyCfg(clientID, dto);
        }
        
        public System.TimeSpan GetFreshTime(string clientID)
        {
            return base.Channel.GetFreshTime(clientID);
        }
        
        public bool SetFreshTime(string clientID, System.TimeSpan timeSpan)
        {
            return base.Channel.SetFreshTime(clientID, timeSpan);
        }
        
        public ShortcutFieldItemCollection[] GetsShortcutConfig(string clientID)
        {
            return base.Channel.GetsShortcutConfig(clientID);
        }
        
        public PrintLaboratoryParam GetLaboratoryName(string clientID)
        {
            return base.Channel.GetLaboratoryName(clientID);
        }
        
        public bool SetLaboratoryName(string clientID, PrintLaboratoryParam name)
        {
            return base.Channel.SetLaboratoryName(clientID, name);
        }
        
        public int GetDaysToKeepLisOrder(string clientID)
        {
            return base.Channel.GetDaysToKeepLisOrder(clientID);
        }
        
        public bool SetDaysToKeepLisOrder(string clientID, int days)
        {
            return base.Channel.SetDaysToKeepLisOrder(clientID, days);
        }
        
        public int GetSearchSampleRange(string clientID)
        {
            return base.Channel.GetSearchSampleRange(clientID);
        }
        
        public bool SetSearchSampleRange(string clientID, int days)
        {
            return base.Channel.SetSearchSampleRange(clientID, days);
        }
        
        public bool SetsShortcutConfig(string clientID, ShortcutFieldItemCollection[] shortcuts)
        {
            return base.Channel.SetsShortcutConfig(clientID, shortcuts);
        }
        
        public bool RecordShortcutSetupLog(string clientid, string logStr)
        {
            return base.Channel.RecordShortcutSetupLog(clientid, logStr);
        }
        
        public SampleListCol[] GetDsiplayCols(string clientID)
        {
            return base.Channel.GetDsiplayCols(clientID);
        }
        
        public bool GetDisplayQcMonthType(string clientID)
        {
            return base.Channel.GetDisplayQcMonthType(clientID);
        }
        
        public bool UpdateDisplayQcMonthType(string clientID, bool allow)
        {
            return base.Channel.UpdateDisplayQcMonthType(clientID, allow);
        }
        
        public bool GetSampleOrderSet(string clientID)
        {
            return base.Channel.GetSampleOrderSet(clientID);
        }
        
        public bool UpdateSampleOrderSet(string clientID, bool isUrgencySampleFirst)
        {
            return base.Channel.UpdateSampleOrderSet(clientID, isUrgencySampleFirst);
        }
        
        public bool GetDisplayPartialAudit(string clientID)
        {
            return base.Channel.GetDisplayPartialAudit(clientID);
        }
        
        public bool UpdateDisplayPartialAudit(string clientID, bool isSupport)
        {
            return base.Channel.UpdateDisplayPartialAudit(clientID, isSupport);
        }
        
        public bool UpdateDisplayCols(string clientID, Dictionary<SampleListCol, string> cols)
        {
            return base.Channel.UpdateDisplayCols(clientID, cols);
        }
        
        public UnitSuitInfo GetParamAllUnitSuits(string clientid)
        {
            return base.Channel.GetParamAllUnitSuits(clientid);
        }
        
        public UnitSuitInfo GetParamDefaultInUnitSuit(string clientid)
        {
            return base.Channel.GetParamDefaultInUnitSuit(clientid);
        }
        
        public bool SetCustomParamUnits(string clientid, UnitSuitInfo unitSuitInfo)
        {
            return base.Channel.SetCustomParamUnits(clientid, unitSuitInfo);
        }
        
        public TATInfo GetTATInfo(string clientid)
        {
            return base.Channel.GetTATInfo(clientid);
        }
        
        public bool SetTATInfo(string clientid, TATInfo info)
        {
            return base.Channel.SetTATInfo(clientid, info);
        }
        
        public Dictionary<string, string> GetCurrentParamUnits(string clientid, AnalyzeModeGroup analyzeModeType)
        {
            return base.Channel.GetCurrentParamUnits(clientid, analyzeModeType);
        }
        
        public Dictionary<string, string> GetAllIvdSerialNos(string clientid)
        {
            return base.Channel.GetAllIvdSerialNos(clientid);
        }
        
        public Dictionary<string, string> GetQCSupportSerialNos(string clientid)
        {
            return base.Channel.GetQCSupportSerialNos(clientid);
        }
        
        public ReagentType[] GetAllReagentTypes(string clientid, bool allSupportReagents)
        {
            return base.Channel.GetAllReagentTypes(clientid, allSupportReagents);
        }
        
        public ReagentType[] GetAllReagentTypesRelateToReportTypes(string clientid, bool isAllSupportReagents, ReportType[] reportTypes)
        {
            return base.Channel.GetAllReagentTypesRelateToReportTypes(clientid, isAllSupportReagents, reportTypes);
        }
        
        public string[] GetDisplayParams(string clientid, ParamUseType[] useTypes, CellSeriesType[] seriesTypes, ItemType itemType, TestType testType, InstrumentType instrumentType)
        {
            return base.Channel.GetDisplayParams(clientid, useTypes, seriesTypes, itemType, testType, instrumentType);
        }
        
        public string[] GetDisplayParamsIncludeCrp(string clientid, ParamUseType[] useTypes, CellSeriesType[] seriesTypes, ItemType itemType)
        {
            return base.Channel.GetDisplayParamsIncludeCrp(clientid, useTypes, seriesTypes, itemType);
        }
        
        public string[] GetRefRangeDisplayParam(string clientid)
        {
            return base.Channel.GetRefRangeDisplayParam(clientid);
        }
        
        public string[] GetUnitSetDisplayParam(string clientid)
        {
            return base.Channel.GetUnitSetDisplayParam(clientid);
        }
        
        public string[] GetCustomParamDisplayParams(string clientId)
        {
            return base.Channel.GetCustomParamDisplayParams(clientId);
        }
        
        public RuleOptions GetRuleOptions(string clientid)
        {
            return base.Channel.GetRuleOptions(clientid);
        }
        
        public bool SetRuleOptions(string clientid, RuleOptions options)
        {
            return base.Channel.SetRuleOptions(clientid, options);
        }
        
        public SampleAnalyzeSpecification GetSampleAnalyzeSpecification(string clientid)
        {
            return base.Channel.GetSampleAnalyzeSpecification(clientid);
        }
        
        public bool SetSampleAnalyzeSpecification(string clientid, SampleAnalyzeSpecification specification)
        {
            return base.Channel.SetSampleAnalyzeSpecification(clientid, specification);
        }
        
        public AutoCommentSpecification GetAutoCommentSpecification(string clientid)
        {
            return base.Channel.GetAutoCommentSpecification(clientid);
        }
        
        public bool SetAutoCommentSpecification(string clientid, AutoCommentSpecification specification)
        {
            return base.Channel.SetAutoCommentSpecification(clientid, specification);
        }
        
        public ReportSpecification GetReportSpecification(string clientID)
        {
            return base.Channel.GetReportSpecification(clientID);
        }
        
        public bool SetReportSpecification(string clientID, ReportSpecification specification)
        {
            return base.Channel.SetReportSpecification(clientID, specification);
        }
        
        public SeriesGroupParam[][] GetPartialAuditGroupParam(string clientid, string[] parameters, ParamModel[] paramModels, string[] reportOrderParams)
        {
            return base.Channel.GetPartialAuditGroupParam(clientid, parameters, paramModels, reportOrderParams);
        }
        
        public AnalyzeModeGroup[] GetAnalyzeModeGroup(string clientid, string[] analyzerIds)
        {
            return base.Channel.GetAnalyzeModeGroup(clientid, analyzerIds);
        }
        
        public InstrumentClassInfo[] GetInstrumentGroup(string clientid)
        {
            return base.Channel.GetInstrumentGroup(clientid);
        }
        
        public string[] GetCrpSerialResearchParams(string clientid)
        {
            return base.Channel.GetCrpSerialResearchParams(clientid);
        }
        
        public string[] GetSaaSerialResearchParams(string clientid)
        {
            return base.Channel.GetSaaSerialResearchParams(clientid);
        }
        
        public string[] GetCrpSerialReportParams(string clientid)
        {
            return base.Channel.GetCrpSerialReportParams(clientid);
        }
        
        public bool IsSupportTestType(string clientid, TestType testType)
        {
            return base.Channel.IsSupportTestType(clientid, testType);
        }
        
        public string[] GetHbA1cReportParams(string clientid)
        {
            return base.Channel.GetHbA1cReportParams(clientid);
        }
        
        public A1cParamConfigDTO GetA1cParamConfig(string clientid)
        {
            return base.Channel.GetA1cParamConfig(clientid);
        }
        
        public bool SetA1cParamConfig(string clientid, A1cParamConfigDTO configDto)
        {
            return base.Channel.SetA1cParamConfig(clientid, configDto);
        }
        
        public A1cParamConfigDTO GetDefaultA1cParamConfig(string clientid)
        {
            return base.Channel.GetDefaultA1cParamConfig(clientid);
        }
        
        public double CalculateA1cParameter(string clientid, ParamObject srcParamObj, ParamObject targetParamObj)
        {
            return base.Channel.CalculateA1cParameter(clientid, srcParamObj, targetParamObj);
        }
        
        public string[] GetA1CDisplayParameters(string clientid)
        {
            return base.Channel.GetA1CDisplayParameters(clientid);
        }
        
        public UserCustomParamConfigDto GetCustomParamConfig(string clientid)
        {
            return base.Channel.GetCustomParamConfig(clientid);
        }
        
        public bool SetCustomParamConfig(string clientid, UserCustomParamConfigDto configDto)
        {
            return base.Channel.SetCustomParamConfig(clientid, configDto);
        }
        
        public bool RecordCustomParamLog(string clientid, string logStr)
        {
            return base.Channel.RecordCustomParamLog(clientid, logStr);
        }
        
        public bool IsCustomFormulaExpressionValid(string clientid, string foumula)
        {
            return base.Channel.IsCustomFormulaExpressionValid(clientid, foumula);
        }
        
        public CellaVisionOrderSetupConfigDto GetCellaVisionOrderSetup(string clientid)
        {
            return base.Channel.GetCellaVisionOrderSetup(clientid);
        }

        /// <summary>
        /// 取得当前增值的条码打印参数
        /// </summary>
        public BarcodePrintParameter GetBarcodePrintParameter(string clientid)
        {
            return base.Channel.GetBarcodePrintParameter(clientid);
        }

        /// <summary>
        /// 取得增值属性：用于条码打印的参数默认值配置
        /// </summary>
        public BarcodePrintParameter GetBarcodePrintDefaultParameter(string clientid)
        {
            return base.Channel.GetBarcodePrintDefaultParameter(clientid);
        }

        /// <summary>
        /// 取得CellVison触发复检的WBC个数配置
        /// </summary>
        public int GetCellaVisionDefaultWBCCount(string clientid)
        {
            return base.Channel.GetCellaVisionDefaultWBCCount(clientid);
        }
        
        public bool SetCellaVisionOrderStup(string clientid, CellaVisionOrderSetupConfigDto configDto)
        {
            return base.Channel.SetCellaVisionOrderStup(clientid, configDto);
        }
        
        public QCOufOfControlCfg GetQCOufOfControlSpecification(string clientid)
        {
            return base.Channel.GetQCOufOfControlSpecification(clientid);
        }
        
        public bool SetQCOufOfControlSpecification(string clientid, QCOufOfControlCfg config)
        {
            return base.Channel.SetQCOufOfControlSpecification(clientid, config);
        }
        
        public int GetMaxDaysToDisplayWorklist(string clientid)
        {
            return base.Channel.GetMaxDaysToDisplayWorklist(clientid);
        }
        
        public int GetMinDaysToDisplayWorklist(string clientid)
        {
            return base.Channel.GetMinDaysToDisplayWorklist(clientid);
        }
        
        public int GetDaysToDisplayWorklist(string clientid)
        {
            return base.Channel.GetDaysToDisplayWorklist(clientid);
        }
        
        public bool SetDaysToDisplayWorklist(string clientid, int days)
        {
            return base.Channel.SetDaysToDisplayWorklist(clientid, days);
        }
        
        public InstrumentType[] GetWorklistSupportInstrumentType(string clientid)
        {
            return base.Channel.GetWorklistSupportInstrumentType(clientid);
        }



    }
}

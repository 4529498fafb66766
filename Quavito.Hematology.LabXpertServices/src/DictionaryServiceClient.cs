namespace Quavito.Hematology.LabXpertServices
{
    using System.Collections.Generic;
    using Quavito.Hematology.CommonTypes;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DictionaryServiceClient : System.ServiceModel.ClientBase<DictionaryService>, DictionaryService
    {
        
        public DictionaryServiceClient()
        {
        }
        
        public DictionaryServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public DictionaryServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public DictionaryServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public DictionaryServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public CellaVisionConfigEncodingEntry[] GetCellaVisionEncodings()
        {
            return base.Channel.GetCellaVisionEncodings();
        }
        
        public AnalyzeModeWordsProvider GetAnalyzeModeWords()
        {
            return base.Channel.GetAnalyzeModeWords();
        }

        public SampleEmergencyWordsProvider GetSampleEmergencyWords()
        {
            return base.Channel.GetSampleEmergencyWords();
        }

        public ParaNameWordsProvider GetParamNameWords()
        {
            return base.Channel.GetParamNameWords();
        }

        public UnitConvertInfoCollection GetUnitConvertInfos()
        {
            return base.Channel.GetUnitConvertInfos();
        }
        
        public NoCanEditParamCollection GetNoCanEditParamCollection()
        {
            return base.Channel.GetNoCanEditParamCollection();
        }
        
        public CrpParamCollection GetCrpParamCollection()
        {
            return base.Channel.GetCrpParamCollection();
        }
        
        public SaaParamCollection GetSaaParamCollection()
        {
            return base.Channel.GetSaaParamCollection();
        }
        
        public CellaVisionExpandParamCollection GetCellaVisionExpandParamCollection()
        {
            return base.Channel.GetCellaVisionExpandParamCollection();
        }
        
        public CellaVisionCellCategoryOrderCollection GetCellaVisionCellCategoryOrderCollection()
        {
            return base.Channel.GetCellaVisionCellCategoryOrderCollection();
        }
        
        public CellaVisionMophologyTypesOrderCollection GetCellaVisionMophologyTypesOrderCollection()
        {
            return base.Channel.GetCellaVisionMophologyTypesOrderCollection();
        }
        
        public KeyboardKeyWordsProvider GetKeyboardKeyWords()
        {
            return base.Channel.GetKeyboardKeyWords();
        }

        public MicroCheckParaNameWordsProvider GetMicroCheckParaNameWords()
        {
            return base.Channel.GetMicroCheckParaNameWords();
        }

        public Dictionary<AbnormalAlert, string> GetAbnormalAlertMap()
        {
            return base.Channel.GetAbnormalAlertMap();
        }

        public Dictionary<ReagentType, string> GetReagentTypeMap()
        {
            return base.Channel.GetReagentTypeMap();
        }

        public Dictionary<ReagentType, string> GetReagentUnitMap()
        {
            return base.Channel.GetReagentUnitMap();
        }

        public Dictionary<string, string> GetMicroCheckIdsMap()
        {
            return base.Channel.GetMicroCheckIdsMap();
        }
        
        public string[] GetMicroCheckMajorParamList()
        {
            return base.Channel.GetMicroCheckMajorParamList();
        }

        public Dictionary<string, string> GetMicroAbbreviations()
        {
            return base.Channel.GetMicroAbbreviations();
        }

        public Dictionary<string, string> GetParamIdsMap()
        {
            return base.Channel.GetParamIdsMap();
        }

        public Dictionary<string, string> GetA1cParamContainUnitIdsMap()
        {
            return base.Channel.GetA1cParamContainUnitIdsMap();
        }
        

        public SampleTabSpecification[] GetDefaultSampleTabSpecification()
        {
            return base.Channel.GetDefaultSampleTabSpecification();
        }
        
        public string[] GetAllRefGroupIds()
        {
            return base.Channel.GetAllRefGroupIds();
        }
        
        public ParamConstValues GetParamConstValues()
        {
            return base.Channel.GetParamConstValues();
        }
        
        public string[] GetRecheckInstructions()
        {
            return base.Channel.GetRecheckInstructions();
        }
        
        public Dictionary<string, string> GetRecheckInstructionIdsMap()
        {
            return base.Channel.GetRecheckInstructionIdsMap();
        }
        
        public string GetSaaDiluentRecheckInstruction()
        {
            return base.Channel.GetSaaDiluentRecheckInstruction();
        }
        
        public Dictionary<SampleTabType, SampleTabAllowCustomizedLevel> GetTabAllowCustomizedInfos()
        {
            return base.Channel.GetTabAllowCustomizedInfos();
        }
        
        public Dictionary<SampleTabSampleState, ReportType[]> GetTabSampleStateReportTypeInfo()
        {
            return base.Channel.GetTabSampleStateReportTypeInfo();
        }
        
        public Dictionary<ReexamState, ReportType[]> GetTabReexamStateInfo()
        {
            return base.Channel.GetTabReexamStateInfo();
        }
        
        public Dictionary<InstrumentType, CountChannelType[]> GetInstrumentsChannelTypes()
        {
            return base.Channel.GetInstrumentsChannelTypes();
        }
        
        public Dictionary<ReportType, string> GetReportTypeEnumToIdsDict()
        {
            return base.Channel.GetReportTypeEnumToIdsDict();
        }
        
        public InstrumentType[] GetHbA1cInstrumentTypes()
        {
            return base.Channel.GetHbA1cInstrumentTypes();
        }

        public Dictionary<ReportType, TestType[]> GetReportTypeTests()
        {
            return base.Channel.GetReportTypeTests();
        }
        
        public Dictionary<string, AnalyzeModeGroup> GetAnalyzeModeToGroupDict()
        {
            return base.Channel.GetAnalyzeModeToGroupDict();
        }
        
        public Dictionary<BloodMode, ReportType[]> GetBloodModeToSupportReportTypesDict()
        {
            return base.Channel.GetBloodModeToSupportReportTypesDict();
        }
        
        public Dictionary<ReportType, AnalyzeModeGroup[]> GetReportTypeAnalyzeModeGroupses()
        {
            return base.Channel.GetReportTypeAnalyzeModeGroupses();
        }
        
        public Dictionary<SampleMode, ReportType[]> GetSampleModeReportTypes()
        {
            return base.Channel.GetSampleModeReportTypes();
        }

        public Dictionary<ReportType, bool> GetReportTypesConcernDanger()
        {
            return base.Channel.GetReportTypesConcernDanger();
        }

        public Dictionary<InstrumentType, ThirdPartyScanningCellCategoryParamMap> GetScanParamIdsMap()
        {
            return base.Channel.GetScanParamIdsMap();
        }

        public Dictionary<InstrumentType, ThirdPartyScanningMophologyParamMap> GetScanMophologyParamIdsMap()
        {
            return base.Channel.GetScanMophologyParamIdsMap();
        }
        
        public InstrumentType[] GetCSSerialInstrumentTypes()
        {
            return base.Channel.GetCSSerialInstrumentTypes();
        }

        public Dictionary<string, CountChannelType[]> GetCountChannelsMap()
        {
            return base.Channel.GetCountChannelsMap();
        }
    }
}

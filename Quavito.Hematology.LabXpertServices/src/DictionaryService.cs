namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://lab.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.DictionaryService")]
    public interface DictionaryService {
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetCellaVisionEncodings", ReplyAction="http://lab.example/DictionaryService/GetCellaVisionEncodingsResponse")]
        Quavito.Hematology.CommonTypes.CellaVisionConfigEncodingEntry[] GetCellaVisionEncodings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetAnalyzeModeWords", ReplyAction="http://lab.example/DictionaryService/GetAnalyzeModeWordsResponse")]
        Quavito.Hematology.CommonTypes.AnalyzeModeWordsProvider GetAnalyzeModeWords();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetSampleEmergencyWords", ReplyAction="http://lab.example/DictionaryService/GetSampleEmergencyWordsResponse")]
        Quavito.Hematology.LabXpertServices.SampleEmergencyWordsProvider GetSampleEmergencyWords();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetParamNameWords", ReplyAction="http://lab.example/DictionaryService/GetParamNameWordsResponse")]
        Quavito.Hematology.LabXpertServices.ParaNameWordsProvider GetParamNameWords();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetUnitConvertInfos", ReplyAction="http://lab.example/DictionaryService/GetUnitConvertInfosResponse")]
        Quavito.Hematology.LabXpertServices.UnitConvertInfoCollection GetUnitConvertInfos();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetNoCanEditParamCollection", ReplyAction="http://lab.example/DictionaryService/GetNoCanEditParamCollectionResponse")]
        Quavito.Hematology.LabXpertServices.NoCanEditParamCollection GetNoCanEditParamCollection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetCrpParamCollection", ReplyAction="http://lab.example/DictionaryService/GetCrpParamCollectionResponse")]
        Quavito.Hematology.LabXpertServices.CrpParamCollection GetCrpParamCollection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetSaaParamCollection", ReplyAction="http://lab.example/DictionaryService/GetSaaParamCollectionResponse")]
        Quavito.Hematology.CommonTypes.SaaParamCollection GetSaaParamCollection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetCellaVisionExpandParamCollection", ReplyAction="http://lab.example/DictionaryService/GetCellaVisionExpandParamCollectionResponse")]
        Quavito.Hematology.CommonTypes.CellaVisionExpandParamCollection GetCellaVisionExpandParamCollection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetCellaVisionCellCategoryOrderCollection", ReplyAction="http://lab.example/DictionaryService/GetCellaVisionCellCategoryOrderCollectionResponse")]
        Quavito.Hematology.CommonTypes.CellaVisionCellCategoryOrderCollection GetCellaVisionCellCategoryOrderCollection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetCellaVisionMophologyTypesOrderCollection", ReplyAction="http://lab.example/DictionaryService/GetCellaVisionMophologyTypesOrderCollectionResponse")]
        Quavito.Hematology.CommonTypes.CellaVisionMophologyTypesOrderCollection GetCellaVisionMophologyTypesOrderCollection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetKeyboardKeyWords", ReplyAction="http://lab.example/DictionaryService/GetKeyboardKeyWordsResponse")]
        Quavito.Hematology.CommonTypes.KeyboardKeyWordsProvider GetKeyboardKeyWords();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetMicroCheckParaNameWords", ReplyAction="http://lab.example/DictionaryService/GetMicroCheckParaNameWordsResponse")]
        Quavito.Hematology.CommonTypes.MicroCheckParaNameWordsProvider GetMicroCheckParaNameWords();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetAbnormalAlertMap", ReplyAction="http://lab.example/DictionaryService/GetAbnormalAlertMapResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.LabXpertServices.AbnormalAlert, string> GetAbnormalAlertMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetReagentTypeMap", ReplyAction="http://lab.example/DictionaryService/GetReagentTypeMapResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReagentType, string> GetReagentTypeMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetReagentUnitMap", ReplyAction="http://lab.example/DictionaryService/GetReagentUnitMapResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReagentType, string> GetReagentUnitMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetMicroCheckIdsMap", ReplyAction="http://lab.example/DictionaryService/GetMicroCheckIdsMapResponse")]
        System.Collections.Generic.Dictionary<string, string> GetMicroCheckIdsMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetMicroCheckMajorParamList", ReplyAction="http://lab.example/DictionaryService/GetMicroCheckMajorParamListResponse")]
        string[] GetMicroCheckMajorParamList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetMicroAbbreviations", ReplyAction="http://lab.example/DictionaryService/GetMicroAbbreviationsResponse")]
        System.Collections.Generic.Dictionary<string, string> GetMicroAbbreviations();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetParamIdsMap", ReplyAction="http://lab.example/DictionaryService/GetParamIdsMapResponse")]
        System.Collections.Generic.Dictionary<string, string> GetParamIdsMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetA1cParamContainUnitIdsMap", ReplyAction="http://lab.example/DictionaryService/GetA1cParamContainUnitIdsMapResponse")]
        System.Collections.Generic.Dictionary<string, string> GetA1cParamContainUnitIdsMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetDefaultSampleTabSpecification", ReplyAction="http://lab.example/DictionaryService/GetDefaultSampleTabSpecificationResponse")]
        Quavito.Hematology.LabXpertServices.SampleTabSpecification[] GetDefaultSampleTabSpecification();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetAllRefGroupIds", ReplyAction="http://lab.example/DictionaryService/GetAllRefGroupIdsResponse")]
        string[] GetAllRefGroupIds();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetParamConstValues", ReplyAction="http://lab.example/DictionaryService/GetParamConstValuesResponse")]
        Quavito.Hematology.CommonTypes.ParamConstValues GetParamConstValues();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetRecheckInstructions", ReplyAction="http://lab.example/DictionaryService/GetRecheckInstructionsResponse")]
        string[] GetRecheckInstructions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetRecheckInstructionIdsMap", ReplyAction="http://lab.example/DictionaryService/GetRecheckInstructionIdsMapResponse")]
        System.Collections.Generic.Dictionary<string, string> GetRecheckInstructionIdsMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetSaaDiluentRecheckInstruction", ReplyAction="http://lab.example/DictionaryService/GetSaaDiluentRecheckInstructionResponse")]
        string GetSaaDiluentRecheckInstruction();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetTabAllowCustomizedInfos", ReplyAction="http://lab.example/DictionaryService/GetTabAllowCustomizedInfosResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.SampleTabType, Quavito.Hematology.CommonTypes.SampleTabAllowCustomizedLevel> GetTabAllowCustomizedInfos();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetTabSampleStateReportTypeInfo", ReplyAction="http://lab.example/DictionaryService/GetTabSampleStateReportTypeInfoResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.SampleTabSampleState, Quavito.Hematology.CommonTypes.ReportType[]> GetTabSampleStateReportTypeInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetTabReexamStateInfo", ReplyAction="http://lab.example/DictionaryService/GetTabReexamStateInfoResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReexamState, Quavito.Hematology.CommonTypes.ReportType[]> GetTabReexamStateInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetInstrumentsChannelTypes", ReplyAction="http://lab.example/DictionaryService/GetInstrumentsChannelTypesResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.InstrumentType, Quavito.Hematology.LabXpertServices.CountChannelType[]> GetInstrumentsChannelTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetReportTypeEnumToIdsDict", ReplyAction="http://lab.example/DictionaryService/GetReportTypeEnumToIdsDictResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReportType, string> GetReportTypeEnumToIdsDict();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetHbA1cInstrumentTypes", ReplyAction="http://lab.example/DictionaryService/GetHbA1cInstrumentTypesResponse")]
        Quavito.Hematology.CommonTypes.InstrumentType[] GetHbA1cInstrumentTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetReportTypeTests", ReplyAction="http://lab.example/DictionaryService/GetReportTypeTestsResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReportType, Quavito.Hematology.LabXpertServices.TestType[]> GetReportTypeTests();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetAnalyzeModeToGroupDict", ReplyAction="http://lab.example/DictionaryService/GetAnalyzeModeToGroupDictResponse")]
        System.Collections.Generic.Dictionary<string, Quavito.Hematology.LabXpertServices.AnalyzeModeGroup> GetAnalyzeModeToGroupDict();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetBloodModeToSupportReportTypesDict", ReplyAction="http://lab.example/DictionaryService/GetBloodModeToSupportReportTypesDictResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.LabXpertServices.BloodMode, Quavito.Hematology.CommonTypes.ReportType[]> GetBloodModeToSupportReportTypesDict();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetReportTypeAnalyzeModeGroupses", ReplyAction="http://lab.example/DictionaryService/GetReportTypeAnalyzeModeGroupsesResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReportType, Quavito.Hematology.LabXpertServices.AnalyzeModeGroup[]> GetReportTypeAnalyzeModeGroupses();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetSampleModeReportTypes", ReplyAction="http://lab.example/DictionaryService/GetSampleModeReportTypesResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.SampleMode, Quavito.Hematology.CommonTypes.ReportType[]> GetSampleModeReportTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetReportTypesConcernDanger", ReplyAction="http://lab.example/DictionaryService/GetReportTypesConcernDangerResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.ReportType, bool> GetReportTypesConcernDanger();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetScanParamIdsMap", ReplyAction="http://lab.example/DictionaryService/GetScanParamIdsMapResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.InstrumentType, Quavito.Hematology.CommonTypes.ThirdPartyScanningCellCategoryParamMap> GetScanParamIdsMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetScanMophologyParamIdsMap", ReplyAction="http://lab.example/DictionaryService/GetScanMophologyParamIdsMapResponse")]
        System.Collections.Generic.Dictionary<Quavito.Hematology.CommonTypes.InstrumentType, Quavito.Hematology.CommonTypes.ThirdPartyScanningMophologyParamMap> GetScanMophologyParamIdsMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetCSSerialInstrumentTypes", ReplyAction="http://lab.example/DictionaryService/GetCSSerialInstrumentTypesResponse")]
        Quavito.Hematology.CommonTypes.InstrumentType[] GetCSSerialInstrumentTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lab.example/DictionaryService/GetCountChannelsMap", ReplyAction="http://lab.example/DictionaryService/GetCountChannelsMapResponse")]
        System.Collections.Generic.Dictionary<string, Quavito.Hematology.LabXpertServices.CountChannelType[]> GetCountChannelsMap();
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DimensionType", Namespace="http://datacontracts.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum DimensionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fsc = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fl = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ssc = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FscLog = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FlExt = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CellType = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FsPlto = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FlExtPlto = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Vol = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hc = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FsGrid = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SsGrid = 11,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DiskForDBFreeSpaceResult", Namespace="http://analyzer-station.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum DiskForDBFreeSpaceResult : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enouph = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotEnouph = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DryRunResult", Namespace="http://datacontracts.example/")]
    public enum DryRunResult : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOperation = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 1,
    }
}

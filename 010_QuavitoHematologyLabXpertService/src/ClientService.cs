namespace Quavito.Hematology.LabXpertServices
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ChromatoPeakType", Namespace="http://quavito.labxpert.com/")]
    public enum ChromatoPeakType : int
    {
        
        [EnumMemberAttribute()]
        Invalid = 0,
        
        [EnumMemberAttribute()]
        A1a = 1,
        
        [EnumMemberAttribute()]
        A1b = 2,
        
        [EnumMemberAttribute()]
        F = 3,
        
        [EnumMemberAttribute()]
        La1c = 4,
        
        [EnumMemberAttribute()]
        Sa1c = 5,
        
        [EnumMemberAttribute()]
        A0 = 6,
        
        [EnumMemberAttribute()]
        P00 = 7,
        
        [EnumMemberAttribute()]
        P01 = 8,
        
        [EnumMemberAttribute()]
        P02 = 9,
        
        [EnumMemberAttribute()]
        P03 = 10,
        
        [EnumMemberAttribute()]
        P04 = 11,
        
        [EnumMemberAttribute()]
        P05 = 12,
        
        [EnumMemberAttribute()]
        P06 = 13,
        
        [EnumMemberAttribute()]
        P07 = 14,
        
        [EnumMemberAttribute()]
        P08 = 15,
        
        [EnumMemberAttribute()]
        P09 = 16,
        
        [EnumMemberAttribute()]
        P10 = 17,
        
        [EnumMemberAttribute()]
        P11 = 18,
        
        [EnumMemberAttribute()]
        P12 = 19,
        
        [EnumMemberAttribute()]
        P13 = 20,
        
        [EnumMemberAttribute()]
        P14 = 21,
        
        [EnumMemberAttribute()]
        P15 = 22,
        
        [EnumMemberAttribute()]
        D = 23,
        
        [EnumMemberAttribute()]
        S = 24,
        
        [EnumMemberAttribute()]
        C = 25,
        
        [EnumMemberAttribute()]
        Variant = 26,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ClientOperateResult", Namespace="http://quavito.labxpert.com/")]
    public enum ClientOperateResult : int
    {
        
        [EnumMemberAttribute()]
        Ok = 0,
        
        [EnumMemberAttribute()]
        InvalidOperation = 1,
        
        [EnumMemberAttribute()]
        VersionNotSupported = 2,
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://quavito.labxpert.com/", ConfigurationName="Quavito.Hematology.LabXpertServices.ClientService")]
    public interface ClientService
    {
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ClientService/ValidateClientVersion", ReplyAction="http://quavito.labxpert.com/ClientService/ValidateClientVersionResponse")]
        ClientOperateResult ValidateClientVersion(string clientVersion);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ClientService/CompareClientVersion", ReplyAction="http://quavito.labxpert.com/ClientService/CompareClientVersionResponse")]
        VersionCompareResult CompareClientVersion(string clientVersion);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ClientService/AddClient", ReplyAction="http://quavito.labxpert.com/ClientService/AddClientResponse")]
        AddClientResult AddClient(string clientVersion);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ClientService/AddIosClient", ReplyAction="http://quavito.labxpert.com/ClientService/AddIosClientResponse")]
        AddClientResult AddIosClient(string clientVersion);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ClientService/KeepAlive", ReplyAction="http://quavito.labxpert.com/ClientService/KeepAliveResponse")]
        ClientOperateResult KeepAlive(string clientId);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ClientService/RemoveClient", ReplyAction="http://quavito.labxpert.com/ClientService/RemoveClientResponse")]
        ClientOperateResult RemoveClient(string clientId);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ClientService/CheckDiskSpace", ReplyAction="http://quavito.labxpert.com/ClientService/CheckDiskSpaceResponse")]
        DiskForDBFreeSpaceResult CheckDiskSpace(string clientId);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ClientService/QueryAnalyzerProtocolCfgInfo", ReplyAction="http://quavito.labxpert.com/ClientService/QueryAnalyzerProtocolCfgInfoResponse")]
        AnalyzerProtocolCfgInfo QueryAnalyzerProtocolCfgInfo(string clientId);
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CollectionState", Namespace="http://quavito.labxpert.com/")]
    [System.FlagsAttribute()]
    public enum CollectionState : int
    {
        
        [EnumMemberAttribute()]
        False = 0,
        
        [EnumMemberAttribute()]
        True = 1,
        
        [EnumMemberAttribute()]
        NeedFresh = 2,
        
        [EnumMemberAttribute()]
        ForceFresh = 4,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ColorPosition", Namespace="http://quavito.labxpert.com/")]
    public enum ColorPosition : int
    {
        
        [EnumMemberAttribute()]
        TextColor = 0,
        
        [EnumMemberAttribute()]
        BkgdColor = 1,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CommunicationChannel", Namespace="http://quavito.labxpert.com/")]
    public enum CommunicationChannel : int
    {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        TcpServer = 1,
        
        [EnumMemberAttribute()]
        TcpClient = 2,
        
        [EnumMemberAttribute()]
        Files = 3,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CommunicationContentType", Namespace="http://quavito.labxpert.com/")]
    public enum CommunicationContentType : int
    {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        CvResult = 1,
        
        [EnumMemberAttribute()]
        AllExceptCvResult = 2,
        
        [EnumMemberAttribute()]
        All = 3,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CommunicationEncoding", Namespace="http://quavito.labxpert.com/")]
    public enum CommunicationEncoding : int
    {
        
        [EnumMemberAttribute()]
        Default = 0,
        
        [EnumMemberAttribute()]
        Utf8 = 1,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CommunicationGraphData", Namespace="http://quavito.labxpert.com/")]
    public enum CommunicationGraphData : int
    {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        DisplayBmp = 1,
        
        [EnumMemberAttribute()]
        PrintBmp = 2,
        
        [EnumMemberAttribute()]
        Binary = 3,
        
        [EnumMemberAttribute()]
        DisplayPng = 4,
        
        [EnumMemberAttribute()]
        PrintPng = 5,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ConsistencyFreshState", Namespace="http://quavito.labxpert.com/")]
    [System.FlagsAttribute()]
    public enum ConsistencyFreshState : int
    {
        
        [EnumMemberAttribute()]
        False = 0,
        
        [EnumMemberAttribute()]
        True = 1,
        
        [EnumMemberAttribute()]
        NeedFresh = 2,
        
        [EnumMemberAttribute()]
        ForceFresh = 4,
        
        [EnumMemberAttribute()]
        ForceFreshAll = 8,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ConsistencyIVDType", Namespace="http://quavito.labxpert.com/")]
    [System.FlagsAttribute()]
    public enum ConsistencyIVDType : int
    {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        BloodRoutine = 1,
        
        [EnumMemberAttribute()]
        CRP = 2,
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://quavito.labxpert.com/", ConfigurationName="Quavito.Hematology.LabXpertServices.ConsistencyManagementDispatcher")]
    public interface ConsistencyManagementDispatcher
    {
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/QueryConsistencyGroupModelSe" +
            "t", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/QueryConsistencyGroupModelSetResponse" +
            "")]
        ConsistencyGroupModel[] QueryConsistencyGroupModelSet(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/CreateDefaultConsistencyG" +
            "roupModelSet", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/CreateDefaultConsistencyGroupM" +
            "odelSetResponse")]
        ConsistencyGroupModel[] CreateDefaultConsistencyGroupModelSet(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/UpdateConsistencyGroupMode" +
            "l", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/UpdateConsistencyGroupModelRespon" +
            "se")]
        bool UpdateConsistencyGroupModel(string clientid, ConsistencyGroupModel groupInfo);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/DeleteConsistencyGroupMode" +
            "l", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/DeleteConsistencyGroupModelRespon" +
            "se")]
        bool DeleteConsistencyGroupModel(string clientid, ConsistencyGroupModel groupInfo);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetAllReportParamsByInstru" +
            "ments", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetAllReportParamsByInstruments" +
            "Response")]
        string[] GetAllReportParamsByInstruments(string clientid, InstrumentType[] instrumentTypes);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/CopyCurGroupContentToTarge" +
            "tGroups", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/CopyCurGroupContentToTargetGroup" +
            "sResponse")]
        string[] CopyCurGroupContentToTargetGroups(string clientid, ConsistencyGroupModel[] targetGroups, ConsistencyGroupModel curSelectedGroupModel);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetConsistencyIVDsCommonTyp" +
            "e", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetConsistencyIVDsCommonTypeRespons" +
            "e")]
        ConsistencyIVDType GetConsistencyIVDsCommonType(string clientid, ConsistencyGroupIVDInfoDto[] ivdSet);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetAllAnalyseModes", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetAllAnalyseModesResponse")]
        string[] GetAllAnalyseModes(string clientid, InstrumentType[] instrumentTypes);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsGroupExistsConsisData", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsGroupExistsConsisDataResponse" +
            "")]
        bool IsGroupExistsConsisData(string clientid, ConsistencyGroupModel groupModel);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetConsistencyAnalyzersIvds" +
            "Set", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetConsistencyAnalyzersIvdsSetRes" +
            "ponse")]
        IVDInfo[] GetConsistencyAnalyzersIvdsSet(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/BeginArchiveAsync", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/BeginArchiveAsyncResponse")]
        bool BeginArchiveAsync(string clientid, ConsistencyGroupLoaction groupLocation, System.DateTime endDateTime);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsAsyncArchiveCompleted", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsAsyncArchiveCompletedRespo" +
            "nse")]
        bool IsAsyncArchiveCompleted(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/EndArchiveAsync", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/EndArchiveAsyncResponse")]
        bool EndArchiveAsync(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/BeginDeleteConsistencyRepos" +
            "itoryAsync", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/BeginDeleteConsistencyReposi" +
            "toryAsyncResponse")]
        bool BeginDeleteConsistencyRepositoryAsync(string clientid, ConsistencyGroupLoaction groupLocation);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsAsyncDeleteConsistencyRep" +
            "ositoryCompleted", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsAsyncDeleteConsistencyRepos" +
            "itoryCompletedResponse")]
        bool IsAsyncDeleteConsistencyRepositoryCompleted(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/EndDeleteConsistencyReposit" +
            "ory", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/EndDeleteConsistencyRepositoryRes" +
            "ponse")]
        bool EndDeleteConsistencyRepository(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/SwitchConsistencyGroup", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/SwitchConsistencyGroupRespo" +
            "nse")]
        bool SwitchConsistencyGroup(string clientid, ConsistencyFilterCondition condition);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/UpdateConsistencyFilterCond" +
            "iton", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/UpdateConsistencyFilterConditon" +
            "Response")]
        bool UpdateConsistencyFilterConditon(string clientid, ConsistencyFilterCondition condition);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetConsistencySampleDtos", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetConsistencySampleDtosResp" +
            "onse")]
        ConsistencySampleDto[] GetConsistencySampleDtos(string clientid, System.DateTime start, System.DateTime end);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/BeginAsyncDeleteSample", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/BeginAsyncDeleteSampleResp" +
            "onse")]
        bool BeginAsyncDeleteSample(string clientid, ConsistencyGroupLoaction loaction, string[] sampleIds);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsAsyncDeleteSample", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsAsyncDeleteSampleRespon" +
            "se")]
        bool IsAsyncDeleteSample(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/EndAsyncDeleteSample", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/EndAsyncDeleteSampleResponse" +
            "")]
        bool EndAsyncDeleteSample(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/FindConsistencySampleDetail" +
            "", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/FindConsistencySampleDetailRespons" +
            "e")]
        ConsistencySampleDetailDto FindConsistencySampleDetail(string clientid, ConsistencyGroupLoaction loaction, string identifier);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/UpdateConsistencySample", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/UpdateConsistencySampleResp" +
            "onse")]
        bool UpdateConsistencySample(string clientid, ConsistencyGroupLoaction loaction, string identifier, string[] deletedTestIds, ConsistencyTestSummary[] tests);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/BeginAsyncExport", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/BeginAsyncExportResponse" +
            "")]
        bool BeginAsyncExport(string clientid, System.DateTime start, System.DateTime end);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsAsyncExporCompleted", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/IsAsyncExporCompletedResp" +
            "onse")]
        bool IsAsyncExporCompleted(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/EndAsyncExport", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/EndAsyncExportRespons" +
            "e")]
        string EndAsyncExport(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/QueryBatchConsistencySampl" +
            "e", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/QueryBatchConsistencySampleRespons" +
            "e")]
        ConsistencySampleDto[] QueryBatchConsistencySample(string clientid, string[] ids);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/RefreshCurrentConsistencyM" +
            "odel", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/RefreshCurrentConsistencyModelR" +
            "esponse")]
        ConsistencyModel RefreshCurrentConsistencyModel(string clientid);

        [OperationContractAttribute(Action = "http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetConsistencyGroups", ReplyAction = "http://quavito.labxpert.com/ConsistencyManagementDispatcher/GetConsistencyGroupsResponse")]
        ConsistencyGroupLoaction[] GetConsistencyGroups(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/PollConsistencyCollectionData", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/PollConsistencyCollectionDataRes" +
            "ponse")]
        ConsistencyPollResult PollConsistencyCollectionData(string clientid);
        
        [OperationContractAttribute(Action="http://quavito.labxpert.com/ConsistencyManagementDispatcher/ObtainConsistencyDirtySamples", ReplyAction="http://quavito.labxpert.com/ConsistencyManagementDispatcher/ObtainConsistencyDirtySamp" +
            "lesResponse")]
        string[] ObtainConsistencyDirtySamples(string clientid);
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ControlDeviceType", Namespace="http://quavito.labxpert.com/")]
    public enum ControlDeviceType : int
    {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        Cal8000 = 1,
        
        [EnumMemberAttribute()]
        Cal3000 = 2,
        
        [EnumMemberAttribute()]
        Cal6000 = 3,
        
        [EnumMemberAttribute()]
        Cal3000Plus = 4,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CountChannelType", Namespace="http://quavito.labxpert.com/")]
    public enum CountChannelType : int
    {
        
        [EnumMemberAttribute()]
        Default = 0,
        
        [EnumMemberAttribute()]
        Crp1 = 1,
        
        [EnumMemberAttribute()]
        Crp2 = 2,
        
        [EnumMemberAttribute()]
        Crp3 = 3,
        
        [EnumMemberAttribute()]
        Crp4 = 4,
        
        [EnumMemberAttribute()]
        Saa1 = 5,
        
        [EnumMemberAttribute()]
        Saa2 = 6,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CounterKeysType", Namespace="http://quavito.labxpert.com/")]
    public enum CounterKeysType : int
    {
        
        [EnumMemberAttribute()]
        NumPadKeys = 0,
        
        [EnumMemberAttribute()]
        FuncKeys = 1,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DailySampleStatistiType", Namespace="http://quavito.labxpert.com/")]
    public enum DailySampleStatistiType : int
    {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        Monthly = 1,
        
        [EnumMemberAttribute()]
        Custom = 2,
    }
}

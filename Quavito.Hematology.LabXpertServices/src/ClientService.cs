namespace Quavito.Hematology.LabXpertServices
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ChromatoPeakType", Namespace="http://hemalab.example/")]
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
    [DataContractAttribute(Name="ClientOperateResult", Namespace="http://analyzer-station.example/")]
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
    [ServiceContractAttribute(Namespace="http://labcenter.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.ClientService")]
    public interface ClientService
    {
        
        [OperationContractAttribute(Action="http://labcenter.example/ClientService/ValidateClientVersion", ReplyAction="http://labcenter.example/ClientService/ValidateClientVersionResponse")]
        ClientOperateResult ValidateClientVersion(string clientVersion);
        
        [OperationContractAttribute(Action="http://labcenter.example/ClientService/CompareClientVersion", ReplyAction="http://labcenter.example/ClientService/CompareClientVersionResponse")]
        VersionCompareResult CompareClientVersion(string clientVersion);
        
        [OperationContractAttribute(Action="http://labcenter.example/ClientService/AddClient", ReplyAction="http://labcenter.example/ClientService/AddClientResponse")]
        AddClientResult AddClient(string clientVersion);
        
        [OperationContractAttribute(Action="http://labcenter.example/ClientService/AddIosClient", ReplyAction="http://labcenter.example/ClientService/AddIosClientResponse")]
        AddClientResult AddIosClient(string clientVersion);
        
        [OperationContractAttribute(Action="http://labcenter.example/ClientService/KeepAlive", ReplyAction="http://labcenter.example/ClientService/KeepAliveResponse")]
        ClientOperateResult KeepAlive(string clientId);
        
        [OperationContractAttribute(Action="http://labcenter.example/ClientService/RemoveClient", ReplyAction="http://labcenter.example/ClientService/RemoveClientResponse")]
        ClientOperateResult RemoveClient(string clientId);
        
        [OperationContractAttribute(Action="http://labcenter.example/ClientService/CheckDiskSpace", ReplyAction="http://labcenter.example/ClientService/CheckDiskSpaceResponse")]
        DiskForDBFreeSpaceResult CheckDiskSpace(string clientId);
        
        [OperationContractAttribute(Action="http://labcenter.example/ClientService/QueryAnalyzerProtocolCfgInfo", ReplyAction="http://labcenter.example/ClientService/QueryAnalyzerProtocolCfgInfoResponse")]
        AnalyzerProtocolCfgInfo QueryAnalyzerProtocolCfgInfo(string clientId);
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CollectionState", Namespace="http://hemalab.example/")]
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
    [DataContractAttribute(Name="ColorPosition", Namespace="http://analyzer-station.example/")]
    public enum ColorPosition : int
    {
        
        [EnumMemberAttribute()]
        TextColor = 0,
        
        [EnumMemberAttribute()]
        BkgdColor = 1,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CommunicationChannel", Namespace="http://hemalab.example/")]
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
    [DataContractAttribute(Name="CommunicationContentType", Namespace="http://hemalab.example/")]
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
    [DataContractAttribute(Name="CommunicationEncoding", Namespace="http://hemalab.example/")]
    public enum CommunicationEncoding : int
    {
        
        [EnumMemberAttribute()]
        Default = 0,
        
        [EnumMemberAttribute()]
        Utf8 = 1,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CommunicationGraphData", Namespace="http://hemalab.example/")]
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
    [DataContractAttribute(Name="ConsistencyFreshState", Namespace="http://hemalab.example/")]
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
    [DataContractAttribute(Name="ConsistencyIVDType", Namespace="http://hemalab.example/")]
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
    [ServiceContractAttribute(Namespace="http://labcenter.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.ConsistencyManagementDispatcher")]
    public interface ConsistencyManagementDispatcher
    {
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/QueryConsistencyGroupModelSe" +
            "t", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/QueryConsistencyGroupModelSetResponse" +
            "")]
        ConsistencyGroupModel[] QueryConsistencyGroupModelSet(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/CreateDefaultConsistencyG" +
            "roupModelSet", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/CreateDefaultConsistencyGroupM" +
            "odelSetResponse")]
        ConsistencyGroupModel[] CreateDefaultConsistencyGroupModelSet(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/UpdateConsistencyGroupMode" +
            "l", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/UpdateConsistencyGroupModelRespon" +
            "se")]
        bool UpdateConsistencyGroupModel(string clientid, ConsistencyGroupModel groupInfo);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/DeleteConsistencyGroupMode" +
            "l", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/DeleteConsistencyGroupModelRespon" +
            "se")]
        bool DeleteConsistencyGroupModel(string clientid, ConsistencyGroupModel groupInfo);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/GetAllReportParamsByInstru" +
            "ments", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/GetAllReportParamsByInstruments" +
            "Response")]
        string[] GetAllReportParamsByInstruments(string clientid, InstrumentType[] instrumentTypes);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/CopyCurGroupContentToTarge" +
            "tGroups", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/CopyCurGroupContentToTargetGroup" +
            "sResponse")]
        string[] CopyCurGroupContentToTargetGroups(string clientid, ConsistencyGroupModel[] targetGroups, ConsistencyGroupModel curSelectedGroupModel);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/GetConsistencyIVDsCommonTyp" +
            "e", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/GetConsistencyIVDsCommonTypeRespons" +
            "e")]
        ConsistencyIVDType GetConsistencyIVDsCommonType(string clientid, ConsistencyGroupIVDInfoDto[] ivdSet);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/GetAllAnalyseModes", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/GetAllAnalyseModesResponse")]
        string[] GetAllAnalyseModes(string clientid, InstrumentType[] instrumentTypes);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/IsGroupExistsConsisData", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/IsGroupExistsConsisDataResponse" +
            "")]
        bool IsGroupExistsConsisData(string clientid, ConsistencyGroupModel groupModel);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/GetConsistencyAnalyzersIvds" +
            "Set", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/GetConsistencyAnalyzersIvdsSetRes" +
            "ponse")]
        IVDInfo[] GetConsistencyAnalyzersIvdsSet(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/BeginArchiveAsync", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/BeginArchiveAsyncResponse")]
        bool BeginArchiveAsync(string clientid, ConsistencyGroupLoaction groupLocation, System.DateTime endDateTime);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/IsAsyncArchiveCompleted", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/IsAsyncArchiveCompletedRespo" +
            "nse")]
        bool IsAsyncArchiveCompleted(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/EndArchiveAsync", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/EndArchiveAsyncResponse")]
        bool EndArchiveAsync(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/BeginDeleteConsistencyRepos" +
            "itoryAsync", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/BeginDeleteConsistencyReposi" +
            "toryAsyncResponse")]
        bool BeginDeleteConsistencyRepositoryAsync(string clientid, ConsistencyGroupLoaction groupLocation);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/IsAsyncDeleteConsistencyRep" +
            "ositoryCompleted", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/IsAsyncDeleteConsistencyRepos" +
            "itoryCompletedResponse")]
        bool IsAsyncDeleteConsistencyRepositoryCompleted(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/EndDeleteConsistencyReposit" +
            "ory", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/EndDeleteConsistencyRepositoryRes" +
            "ponse")]
        bool EndDeleteConsistencyRepository(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/SwitchConsistencyGroup", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/SwitchConsistencyGroupRespo" +
            "nse")]
        bool SwitchConsistencyGroup(string clientid, ConsistencyFilterCondition condition);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/UpdateConsistencyFilterCond" +
            "iton", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/UpdateConsistencyFilterConditon" +
            "Response")]
        bool UpdateConsistencyFilterConditon(string clientid, ConsistencyFilterCondition condition);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/GetConsistencySampleDtos", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/GetConsistencySampleDtosResp" +
            "onse")]
        ConsistencySampleDto[] GetConsistencySampleDtos(string clientid, System.DateTime start, System.DateTime end);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/BeginAsyncDeleteSample", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/BeginAsyncDeleteSampleResp" +
            "onse")]
        bool BeginAsyncDeleteSample(string clientid, ConsistencyGroupLoaction loaction, string[] sampleIds);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/IsAsyncDeleteSample", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/IsAsyncDeleteSampleRespon" +
            "se")]
        bool IsAsyncDeleteSample(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/EndAsyncDeleteSample", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/EndAsyncDeleteSampleResponse" +
            "")]
        bool EndAsyncDeleteSample(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/FindConsistencySampleDetail" +
            "", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/FindConsistencySampleDetailRespons" +
            "e")]
        ConsistencySampleDetailDto FindConsistencySampleDetail(string clientid, ConsistencyGroupLoaction loaction, string identifier);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/UpdateConsistencySample", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/UpdateConsistencySampleResp" +
            "onse")]
        bool UpdateConsistencySample(string clientid, ConsistencyGroupLoaction loaction, string identifier, string[] deletedTestIds, ConsistencyTestSummary[] tests);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/BeginAsyncExport", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/BeginAsyncExportResponse" +
            "")]
        bool BeginAsyncExport(string clientid, System.DateTime start, System.DateTime end);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/IsAsyncExporCompleted", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/IsAsyncExporCompletedResp" +
            "onse")]
        bool IsAsyncExporCompleted(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/EndAsyncExport", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/EndAsyncExportRespons" +
            "e")]
        string EndAsyncExport(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/QueryBatchConsistencySampl" +
            "e", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/QueryBatchConsistencySampleRespons" +
            "e")]
        ConsistencySampleDto[] QueryBatchConsistencySample(string clientid, string[] ids);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/RefreshCurrentConsistencyM" +
            "odel", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/RefreshCurrentConsistencyModelR" +
            "esponse")]
        ConsistencyModel RefreshCurrentConsistencyModel(string clientid);

        [OperationContractAttribute(Action = "http://labcenter.example/ConsistencyManagementDispatcher/GetConsistencyGroups", ReplyAction = "http://labcenter.example/ConsistencyManagementDispatcher/GetConsistencyGroupsResponse")]
        ConsistencyGroupLoaction[] GetConsistencyGroups(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/PollConsistencyCollectionData", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/PollConsistencyCollectionDataRes" +
            "ponse")]
        ConsistencyPollResult PollConsistencyCollectionData(string clientid);
        
        [OperationContractAttribute(Action="http://labcenter.example/ConsistencyManagementDispatcher/ObtainConsistencyDirtySamples", ReplyAction="http://labcenter.example/ConsistencyManagementDispatcher/ObtainConsistencyDirtySamp" +
            "lesResponse")]
        string[] ObtainConsistencyDirtySamples(string clientid);
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ControlDeviceType", Namespace="http://hemalab.example/")]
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
    [DataContractAttribute(Name="CountChannelType", Namespace="http://hemalab.example/")]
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
    [DataContractAttribute(Name="CounterKeysType", Namespace="http://hemalab.example/")]
    public enum CounterKeysType : int
    {
        
        [EnumMemberAttribute()]
        NumPadKeys = 0,
        
        [EnumMemberAttribute()]
        FuncKeys = 1,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DailySampleStatistiType", Namespace="http://hemalab.example/")]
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

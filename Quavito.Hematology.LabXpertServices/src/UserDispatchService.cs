namespace Quavito.Hematology.LabXpertServices
{
    #region Data Modle
    using System.Runtime.Serialization;
    using System;
    using System.ServiceModel;
    using Quavito.Hematology.CommonTypes;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserReturnType", Namespace="http://quavito.labxpert.com/")]
    public enum UserReturnType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exist = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotExist = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnLine = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Succeed = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalPassword = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OneAdminAbove = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LicenceInvalid = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserGraphClass", Namespace="http://labxpert.example/")]
    public enum UserGraphClass : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hist = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportScatter = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ResearchScatter = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Chromato = 3,
    }
    #endregion

    #region Service Modle
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://quavito.labxpert.com/", ConfigurationName="Quavito.Hematology.LabXpertServices.UserDispatchService")]
    public interface UserDispatchService
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserDispatchService/Add", ReplyAction="http://quavito.labxpert.com/UserDispatchService/AddResponse")]
        UserReturnType Add(string clientid, UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserDispatchService/QueryAllManualAddUsers", ReplyAction="http://quavito.labxpert.com/UserDispatchService/QueryAllManualAddUsersResponse")]
        UserInfo[] QueryAllManualAddUsers(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserDispatchService/Query", ReplyAction="http://quavito.labxpert.com/UserDispatchService/QueryResponse")]
        UserInfo Query(string clientid, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserDispatchService/Update", ReplyAction="http://quavito.labxpert.com/UserDispatchService/UpdateResponse")]
        UserReturnType Update(string clientid, UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserDispatchService/Delete", ReplyAction="http://quavito.labxpert.com/UserDispatchService/DeleteResponse")]
        UserReturnType Delete(string clientid, UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserDispatchService/Validate", ReplyAction="http://quavito.labxpert.com/UserDispatchService/ValidateResponse")]
        bool Validate(string clientID, AuthCode func);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserDispatchService/GetGuest", ReplyAction="http://quavito.labxpert.com/UserDispatchService/GetGuestResponse")]
        UserInfo GetGuest(string clientID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserDispatchService/UpdateGuest", ReplyAction="http://quavito.labxpert.com/UserDispatchService/UpdateGuestResponse")]
        UserReturnType UpdateGuest(string clientID, UserInfo userInfo);
    }
    #endregion Service Modle

    #region Data Model
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthCode", Namespace="http://quavito.labxpert.com/")]
    public enum UserAuthCode : int
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserLogin = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserLogout = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserAdd = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDelete = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserModify = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserView = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleTubeOrder = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleUnread = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleModify = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleDelete = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleArchive = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleReportView = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StatisticReportExport = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleInfoOverview = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemView = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemIVDsView = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemIVDQCView = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemIVDQCEditing = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemDilutionJoinOrgan = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemEditing = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemIVDsOperating = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemAllowAutoAudit = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestItemAllowRepeat = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentOperating = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentStop = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentQC = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentChange = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentResearch = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentMacroscopicView = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentMacroscopicEditing = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentMicroscopicView = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentMicroscopicEditing = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentParameterView = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentParameterEditing = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentUserExportRule = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentExperimentalView = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentExperimentalEditing = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DebugView = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DebugHighlyEditing = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommuErrorProcess = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsView = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsEditing = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCHRISIVDs = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCHRISQualityItems = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCHRISQualityValues = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCHRISUploadSwitch = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCHRISParameter = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCHRISProcessed = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCHRISUserParameter = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCHRISIP = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationView = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationHISParameter = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationLISParameter = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationSIAcquireEdit = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationIPDownload = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationHISSocket = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationLISSocket = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationIndependentUploadSocket = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationPrintingParameter = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsCommunicationConsoleHost = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsMiscView = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsMiscDatabase = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsMiscDatabaseUpgrading = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsMiscImport = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingsMiscExport = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HelpView = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HelpManual = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HelpDynamicWay = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HelpAnimation = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HelpViewInEn = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HelpAbout = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartupView = 71,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartupOperating = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartupShutdown = 73,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaintenanceView = 74,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaintenanceOperating = 75,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SampleManualTest = 76,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AnalyzerParameters_MaintainType = 77,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AnalyzerParameters_MaintainHour = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlwaysOpenFunction = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitMemoryrRemain = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitBCCompensationFactor = 81,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitWBCAttenuationFactor = 82,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitRBCAttenuationfactor = 83,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitPLTAttenuationFactor = 84,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitRTCAttenuationFactor = 85,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitSamplingFactor = 86,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitSampleAspirateWithoutAir = 87,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitSampleAspirateWithAir = 88,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitChangeN2toAir = 89,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserManagement = 90,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserRole", Namespace="http://labxpert.example/")]
    public enum UserRole : int
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Admin = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Service = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Product = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Develop = 4,
    }
    #endregion

}

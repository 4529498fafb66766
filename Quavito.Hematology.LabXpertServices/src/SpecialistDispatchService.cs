namespace Quavito.Hematology.LabXpertServices
{
    using System.Runtime.Serialization;
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dispatch.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.SpecialistDispatchService")]
    public interface SpecialistDispatchService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/QuerySpecialistHint", ReplyAction="http://dispatch.example/SpecialistDispatchService/QuerySpecialistHintResponse")]
        Quavito.Hematology.Applications.SpecialistHintsModel QuerySpecialistHint(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/UpdateSpecialistHint", ReplyAction="http://dispatch.example/SpecialistDispatchService/UpdateSpecialistHintResponse")]
        bool UpdateSpecialistHint(string clientid, Quavito.Hematology.Applications.SpecialistHintsModel list);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/CanEditRule", ReplyAction="http://dispatch.example/SpecialistDispatchService/CanEditRuleResponse")]
        bool CanEditRule(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/IsExpressionValid", ReplyAction="http://dispatch.example/SpecialistDispatchService/IsExpressionValidResponse")]
        bool IsExpressionValid(string clientid, string expression);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/GetFlagExpressionReportTypes", ReplyAction="http://dispatch.example/SpecialistDispatchService/GetFlagExpressionReportTypesR" +
            "esponse")]
        Quavito.Hematology.CommonTypes.ReportType[] GetFlagExpressionReportTypes(string clientid, string flagExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/IsSampleIdRangeValid", ReplyAction="http://dispatch.example/SpecialistDispatchService/IsSampleIdRangeValidResponse")]
        bool IsSampleIdRangeValid(string clientid, string sampleIdLower, string sampleIdUpper);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/GetOperateMode", ReplyAction="http://dispatch.example/SpecialistDispatchService/GetOperateModeResponse")]
        Quavito.Hematology.LabXpertServices.SpecialistOperateMode GetOperateMode(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/EnterDryRunMode", ReplyAction="http://dispatch.example/SpecialistDispatchService/EnterDryRunModeResponse")]
        bool EnterDryRunMode(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/BeginDryRun", ReplyAction="http://dispatch.example/SpecialistDispatchService/BeginDryRunResponse")]
        int BeginDryRun(string clientid, System.DateTime begin, System.DateTime end);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/DryRunReturnFormattedSample", ReplyAction="http://dispatch.example/SpecialistDispatchService/DryRunReturnFormattedSampleRespo" +
            "nse")]
        Quavito.Hematology.CommonTypes.SpecialistDryRunResult DryRunReturnFormattedSample(string clientid, int index);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/GetDryRunFormattedSampleHeader", ReplyAction="http://dispatch.example/SpecialistDispatchService/GetDryRunFormattedSampleHeaderR" +
            "esponse")]
        string GetDryRunFormattedSampleHeader(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/GetDryRunFirstLineHeader", ReplyAction="http://dispatch.example/SpecialistDispatchService/GetDryRunFirstLineHeaderRespo" +
            "nse")]
        string GetDryRunFirstLineHeader(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/CommitDryRun", ReplyAction="http://dispatch.example/SpecialistDispatchService/CommitDryRunResponse")]
        bool CommitDryRun(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/IsDryRunUncommited", ReplyAction="http://dispatch.example/SpecialistDispatchService/IsDryRunUncommitedResponse")]
        bool IsDryRunUncommited(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/EndDryRun", ReplyAction="http://dispatch.example/SpecialistDispatchService/EndDryRunResponse")]
        bool EndDryRun(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/LeaveDryRunMode", ReplyAction="http://dispatch.example/SpecialistDispatchService/LeaveDryRunModeResponse")]
        bool LeaveDryRunMode(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/GetDryRunSpecialist", ReplyAction="http://dispatch.example/SpecialistDispatchService/GetDryRunSpecialistResponse")]
        Quavito.Hematology.Applications.AutoAuditRulesModel GetDryRunSpecialist(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/ExportRule", ReplyAction="http://dispatch.example/SpecialistDispatchService/ExportRuleResponse")]
        bool ExportRule(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/ImportRule", ReplyAction="http://dispatch.example/SpecialistDispatchService/ImportRuleResponse")]
        bool ImportRule(string clientid, string fileName, bool allowAutoAudit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/ExportPrompt", ReplyAction="http://dispatch.example/SpecialistDispatchService/ExportPromptResponse")]
        bool ExportPrompt(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/ImportPrompt", ReplyAction="http://dispatch.example/SpecialistDispatchService/ImportPromptResponse")]
        bool ImportPrompt(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/GetEffectiveAutoAuditSpecialist" +
            "s", ReplyAction="http://dispatch.example/SpecialistDispatchService/GetEffectiveAutoAuditSpecialist" +
            "sResponse")]
        Quavito.Hematology.LabXpertServices.SpecialistUsage[] GetEffectiveAutoAuditSpecialists(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/SetActiveAutoAuditSpecialist", ReplyAction="http://dispatch.example/SpecialistDispatchService/SetActiveAutoAuditSpecialistResponse")]
        bool SetActiveAutoAuditSpecialist(string clientid, Quavito.Hematology.LabXpertServices.SpecialistUsage usage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/GetActiveAutoAuditSpecialist" +
            "", ReplyAction="http://dispatch.example/SpecialistDispatchService/GetActiveAutoAuditSpecialist" +
            "Response")]
        Quavito.Hematology.Applications.AutoAuditRulesModel GetActiveAutoAuditSpecialist(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/UpdateAutoAuditSpecialist", ReplyAction="http://dispatch.example/SpecialistDispatchService/UpdateAutoAuditSpecialistResponse")]
        bool UpdateAutoAuditSpecialist(string clientid, Quavito.Hematology.Applications.AutoAuditRulesModel rules);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dispatch.example/SpecialistDispatchService/CopyAutoAuditSpecialist", ReplyAction="http://dispatch.example/SpecialistDispatchService/CopyAutoAuditSpecialistRespon" +
            "se")]
        bool CopyAutoAuditSpecialist(string clientid, Quavito.Hematology.Applications.AutoAuditRulesModel srcRules, Quavito.Hematology.LabXpertServices.SpecialistUsage destUsage);
    }

    #region Data Model
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SpecialistUsage", Namespace="http://datacontracts.example/")]
    public enum SpecialistUsage : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Prompt = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DemoAutoAudit = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC6800SerialsAutoAudit = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC6000SerialsAutoAudit = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC6800PlusSerialsAutoAudit = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC7500SerialsAutoAudit = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SpecialistOperateMode", Namespace="http://quavito.labxpert.com/")]
    public enum SpecialistOperateMode : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DryRun = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SmearResult", Namespace="http://datacontracts.example/")]
    public enum SmearResult : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Succeed = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fail = 2,
    }
    #endregion Data Model


}

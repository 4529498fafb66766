namespace Quavito.Hematology.LabXpertServices
{
    using System.Runtime.Serialization;
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://quavito.labxpert.com/", ConfigurationName="Quavito.Hematology.LabXpertServices.SpecialistDispatchService")]
    public interface SpecialistDispatchService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/QuerySpecialistHint", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/QuerySpecialistHintResponse")]
        Quavito.Hematology.Applications.SpecialistHintsModel QuerySpecialistHint(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/UpdateSpecialistHint", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/UpdateSpecialistHintResponse")]
        bool UpdateSpecialistHint(string clientid, Quavito.Hematology.Applications.SpecialistHintsModel list);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/CanEditRule", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/CanEditRuleResponse")]
        bool CanEditRule(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/IsExpressionValid", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/IsExpressionValidResponse")]
        bool IsExpressionValid(string clientid, string expression);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/GetFlagExpressionReportTypes", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/GetFlagExpressionReportTypesR" +
            "esponse")]
        Quavito.Hematology.CommonTypes.ReportType[] GetFlagExpressionReportTypes(string clientid, string flagExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/IsSampleIdRangeValid", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/IsSampleIdRangeValidResponse")]
        bool IsSampleIdRangeValid(string clientid, string sampleIdLower, string sampleIdUpper);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/GetOperateMode", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/GetOperateModeResponse")]
        Quavito.Hematology.LabXpertServices.SpecialistOperateMode GetOperateMode(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/EnterDryRunMode", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/EnterDryRunModeResponse")]
        bool EnterDryRunMode(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/BeginDryRun", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/BeginDryRunResponse")]
        int BeginDryRun(string clientid, System.DateTime begin, System.DateTime end);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/DryRunReturnFormattedSample", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/DryRunReturnFormattedSampleRespo" +
            "nse")]
        Quavito.Hematology.CommonTypes.SpecialistDryRunResult DryRunReturnFormattedSample(string clientid, int index);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/GetDryRunFormattedSampleHeader", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/GetDryRunFormattedSampleHeaderR" +
            "esponse")]
        string GetDryRunFormattedSampleHeader(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/GetDryRunFirstLineHeader", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/GetDryRunFirstLineHeaderRespo" +
            "nse")]
        string GetDryRunFirstLineHeader(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/CommitDryRun", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/CommitDryRunResponse")]
        bool CommitDryRun(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/IsDryRunUncommited", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/IsDryRunUncommitedResponse")]
        bool IsDryRunUncommited(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/EndDryRun", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/EndDryRunResponse")]
        bool EndDryRun(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/LeaveDryRunMode", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/LeaveDryRunModeResponse")]
        bool LeaveDryRunMode(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/GetDryRunSpecialist", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/GetDryRunSpecialistResponse")]
        Quavito.Hematology.Applications.AutoAuditRulesModel GetDryRunSpecialist(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/ExportRule", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/ExportRuleResponse")]
        bool ExportRule(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/ImportRule", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/ImportRuleResponse")]
        bool ImportRule(string clientid, string fileName, bool allowAutoAudit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/ExportPrompt", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/ExportPromptResponse")]
        bool ExportPrompt(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/ImportPrompt", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/ImportPromptResponse")]
        bool ImportPrompt(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/GetEffectiveAutoAuditSpecialist" +
            "s", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/GetEffectiveAutoAuditSpecialist" +
            "sResponse")]
        Quavito.Hematology.LabXpertServices.SpecialistUsage[] GetEffectiveAutoAuditSpecialists(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/SetActiveAutoAuditSpecialist", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/SetActiveAutoAuditSpecialistResponse")]
        bool SetActiveAutoAuditSpecialist(string clientid, Quavito.Hematology.LabXpertServices.SpecialistUsage usage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/GetActiveAutoAuditSpecialist" +
            "", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/GetActiveAutoAuditSpecialist" +
            "Response")]
        Quavito.Hematology.Applications.AutoAuditRulesModel GetActiveAutoAuditSpecialist(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/UpdateAutoAuditSpecialist", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/UpdateAutoAuditSpecialistResponse")]
        bool UpdateAutoAuditSpecialist(string clientid, Quavito.Hematology.Applications.AutoAuditRulesModel rules);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/SpecialistDispatchService/CopyAutoAuditSpecialist", ReplyAction="http://quavito.labxpert.com/SpecialistDispatchService/CopyAutoAuditSpecialistRespon" +
            "se")]
        bool CopyAutoAuditSpecialist(string clientid, Quavito.Hematology.Applications.AutoAuditRulesModel srcRules, Quavito.Hematology.LabXpertServices.SpecialistUsage destUsage);
    }

    #region Data Model
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SpecialistUsage", Namespace="http://quavito.labxpert.com/")]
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SmearResult", Namespace="http://quavito.labxpert.com/")]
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

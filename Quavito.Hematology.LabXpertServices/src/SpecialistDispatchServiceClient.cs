namespace Quavito.Hematology.LabXpertServices
{
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;
    
    
    /// <summary>
    /// WCF服务客户端
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SpecialistDispatchServiceClient : System.ServiceModel.ClientBase<SpecialistDispatchService>, SpecialistDispatchService
    {
        
        /// <summary>
        /// <para>Constructor</para>
        /// </summary>
        public SpecialistDispatchServiceClient()
        {
        }


        public SpecialistDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public SpecialistDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SpecialistDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SpecialistDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public SpecialistHintsModel QuerySpecialistHint(string clientid)
        {
            return base.Channel.QuerySpecialistHint(clientid);
        }
        
        public bool UpdateSpecialistHint(string clientid, SpecialistHintsModel list)
        {
            return base.Channel.UpdateSpecialistHint(clientid, list);
        }
        
        public bool CanEditRule(string clientid)
        {
            return base.Channel.CanEditRule(clientid);
        }
        
        public bool IsExpressionValid(string clientid, string expression)
        {
            return base.Channel.IsExpressionValid(clientid, expression);
        }
        
        public ReportType[] GetFlagExpressionReportTypes(string clientid, string flagExpression)
        {
            return base.Channel.GetFlagExpressionReportTypes(clientid, flagExpression);
        }
        
        public bool IsSampleIdRangeValid(string clientid, string sampleIdLower, string sampleIdUpper)
        {
            return base.Channel.IsSampleIdRangeValid(clientid, sampleIdLower, sampleIdUpper);
        }
        
        public SpecialistOperateMode GetOperateMode(string clientid)
        {
            return base.Channel.GetOperateMode(clientid);
        }
        
        public bool EnterDryRunMode(string clientid)
        {
            return base.Channel.EnterDryRunMode(clientid);
        }
        
        public int BeginDryRun(string clientid, System.DateTime begin, System.DateTime end)
        {
            return base.Channel.BeginDryRun(clientid, begin, end);
        }
        
        public SpecialistDryRunResult DryRunReturnFormattedSample(string clientid, int index)
        {
            return base.Channel.DryRunReturnFormattedSample(clientid, index);
        }
        
        public string GetDryRunFormattedSampleHeader(string clientid)
        {
            return base.Channel.GetDryRunFormattedSampleHeader(clientid);
        }
        
        public string GetDryRunFirstLineHeader(string clientid)
        {
            return base.Channel.GetDryRunFirstLineHeader(clientid);
        }
        
        public bool CommitDryRun(string clientid)
        {
            return base.Channel.CommitDryRun(clientid);
        }
        
        public bool IsDryRunUncommited(string clientid)
        {
            return base.Channel.IsDryRunUncommited(clientid);
        }
        
        public bool EndDryRun(string clientid)
        {
            return base.Channel.EndDryRun(clientid);
        }
        
        public bool LeaveDryRunMode(string clientid)
        {
            return base.Channel.LeaveDryRunMode(clientid);
        }
        
        public AutoAuditRulesModel GetDryRunSpecialist(string clientid)
        {
            return base.Channel.GetDryRunSpecialist(clientid);
        }
        
        public bool ExportRule(string clientid, string fileName)
        {
            return base.Channel.ExportRule(clientid, fileName);
        }
        
        public bool ImportRule(string clientid, string fileName, bool allowAutoAudit)
        {
            return base.Channel.ImportRule(clientid, fileName, allowAutoAudit);
        }
        
        public bool ExportPrompt(string clientid, string fileName)
        {
            return base.Channel.ExportPrompt(clientid, fileName);
        }
        
        public bool ImportPrompt(string clientid, string fileName)
        {
            return base.Channel.ImportPrompt(clientid, fileName);
        }
        
        public SpecialistUsage[] GetEffectiveAutoAuditSpecialists(string clientid)
        {
            return base.Channel.GetEffectiveAutoAuditSpecialists(clientid);
        }
        
        public bool SetActiveAutoAuditSpecialist(string clientid, SpecialistUsage usage)
        {
            return base.Channel.SetActiveAutoAuditSpecialist(clientid, usage);
        }
        
        public AutoAuditRulesModel GetActiveAutoAuditSpecialist(string clientid)
        {
            return base.Channel.GetActiveAutoAuditSpecialist(clientid);
        }
        
        public bool UpdateAutoAuditSpecialist(string clientid, AutoAuditRulesModel rules)
        {
            return base.Channel.UpdateAutoAuditSpecialist(clientid, rules);
        }
        
        public bool CopyAutoAuditSpecialist(string clientid, AutoAuditRulesModel srcRules, SpecialistUsage destUsage)
        {
            return base.Channel.CopyAutoAuditSpecialist(clientid, srcRules, destUsage);
        }
    }
}

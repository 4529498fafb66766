/*
 * Declares the auto-audit rule features twice: ISpecialistApp for in-process use, and
 * ISpecialistServiceDispatcher as a WCF contract in which each app method appears under the same
 * name with a client id added first. The members cover importing and exporting rules and prompts,
 * checking expressions and sample-id ranges, hint settings, and the rule sets in use. They also
 * cover a dry-run sequence: enter the mode, begin a run over a time window, fetch formatted
 * samples by index, then commit, end the run and leave the mode.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    #region Interface
    /// <summary>
    /// Specialist应用程序（接口）
    /// </summary>
    public interface ISpecialistApp
    {
        SpecialistOperateMode GetOperateMode();

        bool EnterDryRunMode();

        /// <summary>
        /// Takes the start and end of the window as DateTime values and returns an int;
        /// DryRunReturnFormattedSample later takes an int index.
        /// </summary>
        int BeginDryRun(DateTime begin, DateTime end);

        SpecialistDryRunResult DryRunReturnFormattedSample(int index);

        bool CommitDryRun();

        bool IsDryRunUncommited();

        bool EndDryRun();

        bool LeaveDryRunMode();

        bool CanEditRule();

        /// <summary>
        /// Returns the dry-run rules as AutoAuditRulesModel, the same type
        /// GetActiveAutoAuditSpecialist returns, so either result can be the source passed to
        /// CopyAutoAuditSpecialist.
        /// </summary>
        AutoAuditRulesModel GetDryRunSpecialist();

        bool ExportRule(string fileName);

        bool ImportRule(string fileName, bool allowAutoAudit);

        bool ExportPrompt(string fileName);

        bool ImportPrompt(string fileName);

        SpecialistHintsModel QuerySpecialistHint();

        bool UpdateSpecialistHint(SpecialistHintsModel hints);

        bool IsExpressionValid(string expression);

        List<ReportType> GetFlagExpressionReportTypes(string flagExpression);

        bool IsSampleIdRangeValid(string sampleIdLower, string sampleIdUpper);

        SpecialistUsage[] GetEffectiveAutoAuditSpecialists();

        bool SetActiveAutoAuditSpecialist(SpecialistUsage usage);

        AutoAuditRulesModel GetActiveAutoAuditSpecialist();

        bool CopyAutoAuditSpecialist(AutoAuditRulesModel srcRules, SpecialistUsage destUsage);

        bool UpdateAutoAuditSpecialist(AutoAuditRulesModel rules);

        string GetDryRunFormattedSampleHeader();

        string GetDryRunFirstLineHeader();

    }

    #endregion

    #region DispatchInterface
    /// <summary>
    /// As in the other dispatch contracts, the wire name set here differs from the interface name,
    /// and clients depend on the wire name.
    /// </summary>
    [ServiceContract(Name = "SpecialistDispatchService", Namespace = "http://dispatch.example/")]
    public interface ISpecialistServiceDispatcher
    {
        [OperationContract]
        SpecialistHintsModel QuerySpecialistHint(string clientid);

        /// <summary>
        /// The parameter is named list here but hints in ISpecialistApp; only this name appears in
        /// messages.
        /// </summary>
        [OperationContract]
        bool UpdateSpecialistHint(string clientid, SpecialistHintsModel list);

        [OperationContract]
        bool CanEditRule(string clientid);

        [OperationContract]
        bool IsExpressionValid(string clientid, string expression);

        [OperationContract]
        List<ReportType> GetFlagExpressionReportTypes(string clientid, string flagExpression);

        [OperationContract]
        bool IsSampleIdRangeValid(string clientid, string sampleIdLower, string sampleIdUpper);

        /// <summary>
        /// 获取运行模式，LoclSM为Dryrun模式，其它为Check模式
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        SpecialistOperateMode GetOperateMode(string clientid);

        /// <summary>
        /// 进入空运行模式，仅CheckSM模式时可用
        /// 
        /// 空运行模式，是指在不影响系统当前状态的情况下，进行智能审核规则的模拟操作。
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        [OperationContract]
        bool EnterDryRunMode(string clientid);

        [OperationContract]
        int BeginDryRun(string clientid, DateTime begin, DateTime end);

        [OperationContract]
        SpecialistDryRunResult DryRunReturnFormattedSample(string clientid, int index);

        [OperationContract]
        string GetDryRunFormattedSampleHeader(string clientid);

        [OperationContract]
        string GetDryRunFirstLineHeader(string clientid);

        [OperationContract]
        bool CommitDryRun(string clientid);

        [OperationContract]
        bool IsDryRunUncommited(string clientid);

        [OperationContract]
        bool EndDryRun(string clientid);

        [OperationContract]
        bool LeaveDryRunMode(string clientid);

        [OperationContract]
        AutoAuditRulesModel GetDryRunSpecialist(string clientid);

        [OperationContract]
        bool ExportRule(string clientid, string fileName);

        [OperationContract]
        bool ImportRule(string clientid, string fileName, bool allowAutoAudit);

        [OperationContract]
        bool ExportPrompt(string clientid, string fileName);

        [OperationContract]
        bool ImportPrompt(string clientid, string fileName);

        [OperationContract]
        SpecialistUsage[] GetEffectiveAutoAuditSpecialists(string clientid);

        /// <summary>
        /// Takes a single SpecialistUsage, the element type of the array that
        /// GetEffectiveAutoAuditSpecialists returns.
        /// </summary>
        [OperationContract]
        bool SetActiveAutoAuditSpecialist(string clientid, SpecialistUsage usage);

        [OperationContract]
        AutoAuditRulesModel GetActiveAutoAuditSpecialist(string clientid);

        [OperationContract]
        bool UpdateAutoAuditSpecialist(string clientid, AutoAuditRulesModel rules);

        /// <summary>
        /// Takes the rules to copy and the SpecialistUsage to copy them into, in that order.
        /// </summary>
        [OperationContract]
        bool CopyAutoAuditSpecialist(string clientid, AutoAuditRulesModel srcRules, SpecialistUsage destUsage);

    }
    #endregion
}

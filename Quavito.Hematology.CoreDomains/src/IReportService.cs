using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using System;

namespace Quavito.Hematology.CoreDomains {
  /// <summary>
  /// Combines local report preparation with LIS result preparation. Initialize takes the service
  /// setting and pairs with Uninitialize.
  /// </summary>
  public interface IReportService : IReportPreparationService, ILisReportResultPreparationService {

    void Initialize(ReportServiceSetting setting);

    void Uninitialize();

    /// <summary>
    /// info decides whether this sample's tests fall under auto print.
    /// </summary>
    bool IsSampleTestNeedPrint(ISample sample, AutoPrintSampleInfo info);

    //1. Calculate CR data;
    //2. Calculate R custom parameter;
    bool CalculateCustomParams(ISample sample, UserCustomParamConfig cfg, Dictionary<string, string> currentParamUnit);

    /// <summary>
    /// When sample arrived, try its RL/NR and WB report for manual check mission
    /// </summary>
    /// <param name="sample"></param>
    /// <param name="reportTypes"></param>
    void NotifySampleArrived(ISample sample, IList<ReportType> reportTypes);

    /// <summary>
    /// When sample audited, try its RL/NR and WB report for auto print
    /// </summary>
    /// <param name="sample"></param>
    /// <param name="reportTypes"></param>
    void NotifySampleAudited(ISample sample, IList<ReportType> reportTypes);

    #region WaitMicroSample

    /// <summary>
    /// If RLReport is made to wait for manu
    /// try put this sample into WaitingMicroSample dic queue and notify print
    /// </summary>
    /// <param name="sample"></param>
    /// <param name="reportType"></param>
    void NotifySampleWaitMicro(ISample sample, ReportType reportType);
    #endregion

    #region TurnAroundTime

    /// <summary>
    /// TurnAroundTime is sample's TAT test dispatch time 
    /// TAT Test get a valid result is sample.BeginTATTime(system time)
    /// TAT Report audited is sample end TAT time(system time)
    /// Waiting for micro sample is ReportTATState.
    /// </summary>
    void NotitySampleBeginTAT(ISample sample);
    
    #endregion

    #region RefRange

    /// <summary>
    /// Picks one group inside the given refRange from the patient data. The plural form below works
    /// per report type and takes no range.
    /// </summary>
    IRefGroup GetCurrentRefGroup(PatientInfo patientInfo, IRefRange refRange);

    Dictionary<ReportType, IRefGroup> GetCurrentRefGroups(List<ReportType> reportTypes, PatientInfo patientInfo);

    #endregion

    #region MatchAuditResult

    /// <summary>
    /// instrument is keyed by InstrumentType.
    /// </summary>
    bool MatchRefGroup(ISample sample, Dictionary<InstrumentType, IInstrument> instrument);

    #endregion

    #region CrossValid

    /// <param name="status"></param>
    /// <returns>如果返回null说明没有签名，不为null说明签名的test列表</returns>
    List<ITest> SignCV(SampleAutoClassifyStatus status);

    #endregion

    #region Audit
    
    /// <summary>
    /// Audits every given report in one call and returns one OperateResult per report type. Because
    /// reports is params, a single report can be passed directly.
    /// </summary>
    Dictionary<ReportType, OperateResult> Audit(UserAuditMethod method, string auditer, string version, Dictionary<SystemAutoRemarkType, string> remarkDic, ISampleHistory history, params IReport[] reports);

    /// <summary>
    /// 设置report部分审核结果功能
    /// </summary>
    /// <param name="report"></param>
    /// <param name="version"></param>
    /// <param name="auditer"></param>
    /// <param name="auditTime"></param>
    OperateResult PartialAudit(ISampleHistory history, IReport report, string version, string auditer, DateTime auditTime, List<string> analyzeModes, Dictionary<string, Parameters> parameters);

    /// <summary>
    /// Flattens the alerts grouped by TestType into one ordered list.
    /// </summary>
    List<AbnormalAlert> GetOrderedAbnormalAlerts(Dictionary<TestType, List<AbnormalAlert>> typeAlertDic);

    #endregion

    #region TestMaintenance

    /// <summary>
    /// Fills the scanning test from the third-party scanning result.
    /// </summary>
    void FillThirdPartyScanningResult(IThirdPartyScanningTest thirdPartyScanningTest, AnalyzerThirdPartyScanningResult thirdPartyScanningResult);

    #endregion

    #region AnalyzeResult

    //描述:  获取status兼容testTypes中describe的所有Test，布尔值用or逻辑，string类型用or逻辑，数值类型用max逻辑
    SampleAutoClassifyStatus PrepareAutoClassifyStatusForAnalyze(ISample sample, List<TestType> testTypes);

    /// <summary>
    /// Variant for sample ID changes. Like the analyze form, it is driven by test types.
    /// </summary>
    SampleAutoClassifyStatus PrepareAutoClassifyStatusForModifySampleID(ISample sample, List<TestType> testTypes);

    /// <summary>
    /// Variant for revised test items. It is driven by report types, not test types.
    /// </summary>
    SampleAutoClassifyStatus PrepareAutoClassifyStatusForReviseTestItems(ISample sample, IList<ReportType> reportTypes);

    /// <summary>
    /// Turns a stored sample back into the AnalyzerResults shape.
    /// </summary>
    AnalyzerResults ToAnalyzerResults(ISample sample);

    #endregion

    #region AutoPrint
    /// <summary>
    /// All three auto-print events share SampleAutoPrintEventArgs. Subscribers tell them apart only
    /// by which event fired.
    /// </summary>
    event EventHandler<SampleAutoPrintEventArgs> SampleResultArrived;

    event EventHandler<SampleAutoPrintEventArgs> SampleResultAudited;

    event EventHandler<SampleAutoPrintEventArgs> SampleWaitMicro;

    #endregion
 }
}

/*
 * Groups operations applied to a whole sample. These cover sending results to a LIS (automatically
 * after audit, manually, or directly), correcting CRP values through an analyzer, and reading and
 * setting audit and transmit state. They also turn abnormal alerts into flag values and text. The
 * sample, LIS and version string are passed to each call, not held by the service.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本传输结果
    /// </summary>
    public interface ISampleOperateService
    {
        #region Transmit
        /// <summary>
        /// 自动审核且传输结果
        /// </summary>
        bool AutoAuditTransmit(ISample sample, List<ReportType> reportTypes, List<ITest> signningTests, ISampleHistory history, ILis lis, string auditor);

        TransmitResult Transmit(SampleTransmitOption option, ISample sample, ReportType reportType, ILis lis, string version, TransmitReason reason);

        /// <summary>
        /// Builds the transmit option for a content type; Transmit, ManualTransmit and
        /// DirectTransmit each take such an option.
        /// </summary>
        SampleTransmitOption GetManualTransmitOption(CommunicationContentType content);

        /// <summary>
        /// 手动传输结果
        /// </summary>
        TransmitResult ManualTransmit(SampleTransmitOption option, ISample sample, ReportType reportType, ILis lis, bool tryDirectTransmit, ServerTransmitConfig transmitConfig, string version, TransmitReason reason);

        /// <summary>
        /// Works out which tests a direct transmit would send after a prompt is deleted; the list
        /// can then be passed to DirectTransmit.
        /// </summary>
        List<ITest> GetDirectTransmittingTestsAfterDeletePrompt(ServerTransmitConfig transmitCfg, IPrompt prompt, ISample sample);

        List<ITest> GetDirectTransmittingTestsAfterManualReviseTestItems(ServerTransmitConfig transmitCfg, ISample sample, List<IReport> reports);

        bool DirectTransmit(SampleTransmitOption option, ISample sample, ILis lis, List<ITest> tests, IPrompt samplePrompt, TransmitReason transmitReason);

        bool NeedCorrectCrp(ISample sample);

        /// <summary>
        /// instrumentSampleId is passed separately from the sample's own SampleID.
        /// </summary>
        CorrectSampleCrpResult CorrectSampleCrp(IAnalyzer analyzer, ISample sample, String instrumentSampleId);
        #endregion

        #region Audit
        /// <summary>
        /// 获得指定样本的审核状态
        /// </summary>
        /// <param name="sample">样本</param>
        SampleState GetSampleAutitState(ISampleSummary sample, ReportType reportType, ILis lis);
        /// <summary>
        /// postedSuccess tells whether posting the given tests succeeded.
        /// </summary>
        void SetSampleTransmitState(ISample sample, List<ITest> tests, Boolean postedSuccess);

        #endregion

        /// <summary>
        /// 获取异常标识
        /// </summary>
        string GetSampleAlertFlags(ISampleSummary sample);

        /// <summary>
        /// Combines a list of alerts into one AbnormalAlertType, the type ISample.SampleAlertFlags
        /// holds; GetAbnormalAlertTypeStr turns that value into text.
        /// </summary>
        AbnormalAlertType GetAbnormalAlertsType(List<AbnormalAlert> alerts);
        string GetAbnormalAlertTypeStr(AbnormalAlertType alertType);

        /// <summary>
        /// Here the latest-result flag comes last; ISample.AutoSetCurrentTest takes it first.
        /// </summary>
        void AutoSetCurrentTest(ISample sample, TestType[] testTypes, bool isReportLatestResultOnUse);
    }

}

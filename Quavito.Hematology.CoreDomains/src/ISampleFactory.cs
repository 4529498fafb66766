/*
 * Declares the ways to build an ISample. A sample can start from sample info that waits for
 * analyzer results to be matched, or from an analyzer query stamped with its creation time. It can
 * also be built from patient, observation, analysis and result data for blood routine, CRP or
 * smear tests, or from all of these at once. Every overload takes isDirectTransmitQC, and ISample
 * exposes IsDirectTransmitQC without a setter, so that flag is fixed when the sample is created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ISampleFactory
    {
        ISample CreateResultMatchingSample(SampleInfo sampleInfo, bool isDirectTransmitQC);
        ISample CreateQueringSample(DateTime createTime, AnalyzerQuery query, bool isDirectTransmitQC);
        /// <summary>
        /// lisQueryState falls back to default(SampleQueryState) when omitted; ISample.QueryState
        /// has a setter, so it can still change after creation.
        /// </summary>
        ISample Create(SampleInfo sampleInfo,PatientInfo patientInfo, ReportObservationInfo observationInfo, AnalyseInfo analyseInfo, String totalAnalyzeMode, bool isDirectTransmitQC, SampleQueryState lisQueryState = default(SampleQueryState));

        ISample Create(SampleInfo sampleInfo, CrpAnalyseInfo analyzeInfo, Parameters crps, AbnormalAlarm alarms, bool isDirectTransmitQC);
        ISample Create(SampleInfo sampleInfo, SmearAnalyseInfo analyzeInfo, SmearResult result, ItemSource source, bool isDirectTransmitQC);

        #region For HOST

        /// <summary>
        /// 创建HOST主机样本
        /// </summary>
        ISample Create(SampleInfo sampleInfo, PatientInfo patientInfo, ReportObservationInfo observationInfo, 
            AnalyseInfo analyseInfo, GraphData graphData, Parameters testParams, AbnormalAlarm alarms, bool isDirectTransmitQC);

        /// <summary>
        /// Combined form that takes separate analysis info for blood routine, CRP, SAA and smear,
        /// with parameter and alarm pairs for rb, CRP and SAA.
        /// </summary>
        ISample Create(SampleInfo sampleInfo, PatientInfo patientInfo, ReportObservationInfo observationInfo,
            Parameters customParams, Parameters microCheckResult, AnalyseInfo analyseInfo,
            CrpAnalyseInfo crpAnalyseInfo, AnalyseInfo saaAnalyseInfo, SmearAnalyseInfo smearAnalyseInfo,
            GraphData graphData, Parameters rbParams, AbnormalAlarm rbAlarms,
            Parameters crpParams, AbnormalAlarm crpAlarms, Parameters saaParams, AbnormalAlarm saaAlarms,
            List<string> specialistPrompt, bool isDirectTransmitQC);

        #endregion

    }
}

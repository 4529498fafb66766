/*
 * Gives a read-only view of a sample. It holds identity, patient and owner fields, effective
 * report summaries, and the location of its latest test. It also answers state questions such as
 * audit need, danger, TAT and urgency. Every property is get-only. Many queries take a list of
 * report types and answer only over the reports of those types.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;

namespace Quavito.Hematology.CoreDomains
{
    public interface ISampleSummary
    {
        string Identifier { get; }
        DateTime CreateTime { get; }
        string SampleID { get; }
        ItemType ItemType { get; }
        string SerialNo { get; }
        string ComparableSerialNo { get; }
        AbnormalAlertType SampleAlertFlags { get; }
        string PatientName { get; }
        string AnimalType { get; }
        string OwnerName { get; }
        string PatientID { get; }
        string PatientLastName { get; }
        /// <summary>
        /// Holds ReportSummary items, where ISample.EffectiveReports holds IReport objects.
        /// </summary>
        List<ReportSummary> EffectiveReports { get; }

        /// <summary>
        /// This is a invalid sample
        /// </summary>
        bool IsInvalid { get; }
        /// <summary>
        /// This is a direct transmit QC sample
        /// </summary>
        bool IsDirectTransmitQC { get; }
        bool IsBackground { get; }
        /// <summary>
        /// The latest test's instrument serial number, rack and tube are also available directly;
        /// the rack and tube IDs are nullable.
        /// </summary>
        TestSummary LastestTest { get; }
        string LastestTestInstrumentSerialNo { get; }
        int? LastestTestRackID { get; }
        int? LastestTestTubeID { get; }
        string LastestTestRackIdentifier { get; }

        bool IsNormallyUserAccessable(List<ReportType> reportTypes);
        bool NeedManualAudit(List<ReportType> reportTypes);
        bool WaitReport(List<ReportType> reportTypes);

        bool IsMicroChecked { get; }//镜检
        bool HasBloodRoutineReexam { get; }//血常规重复检测
        bool IsDanger { get; }//危机
        string EmergencyState { get; }//急诊
        List<AnalyzeModeGroup> RemainTestTypes { get; }//检测项目
        List<string> AllAnalyzedMode { get; }
        SamplePrintState SamplePrintState { get; }
        string InstrumentName { get; }
        /// <summary>
        /// Checks the sample against a list of instrument serial numbers.
        /// </summary>
        bool MeetIvdFilter(IList<string> instrumentSerialNos);
        /// <summary>
        /// Unlike ISample.IsIdentified, this also takes a WorkDay.
        /// </summary>
        bool IsIdentified(WorkDay day, String specifiedSampleId, ItemType specifiedItemType);

        bool IsUnhandleDangerSample(List<ReportType> reportTypes);
        bool IsUnhandleTATFailSample(List<ReportType> reportTypes);
        bool IsTATWarningSample(List<ReportType> reportTypes);
        bool IsTATCheckingSample();
        bool IsUrgentSample(List<ReportType> reportTypes);
        bool OnceOnRack(string rackIdentifier);
        /// <summary>
        /// tubeId is nullable, as LastestTestTubeID is.
        /// </summary>
        bool OnceOnTube(string rackIdentifier, int? tubeId);
        /// <summary>
        /// Keyed by report type; it takes the same nullable dispatch filter as
        /// ISample.GetReportLatestTubePosition.
        /// </summary>
        Dictionary<ReportType, TestSummary> GetLatestTestSummary(bool? isTestSupportDispatch);

    }

}

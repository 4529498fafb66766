using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SampleDisplayFields", Namespace = "http://lab.example/")]
    public class SampleDisplayFields : SampleDisplayFieldsBase
    {
        private string AnalyzerField;
        private string AnimalTypeField;
        private DateTime CreateTimeField;
        private string OwnerNameField;
        private string PatientIDField;
        private string PatientLastNameField;
        private string PatientNameField;
        private SamplePrintState SamplePrintStateField;
        private string SerialNoField;
        private Dictionary<ReportType, TubePositionDto> TubePosField;

        /// <summary>
        /// 血常规报告的状态
        /// </summary>
        public SampleState SampleState
        {
            get
            {
                if (ReportStates != null && ReportStates.ContainsKey(ReportType.BloodRoutine))
                    return ReportStates[ReportType.BloodRoutine];
                else
                    return SampleState.None;
            }
        }

        /// <summary>
        /// 血常规报告的审核状态
        /// </summary>
        public SampleState AuditState
        {
            get
            {
                if (ReportAuditState != null && ReportAuditState.ContainsKey(ReportType.BloodRoutine))
                    return ReportAuditState[ReportType.BloodRoutine];
                else
                    return SampleState.None;
            }
        }

        /// <summary>
        /// 血常规报告的传输状态
        /// </summary>
        public TransmitState TransmitState
        {
            get
            {
                if (ReportTransmitState != null && ReportTransmitState.ContainsKey(ReportType.BloodRoutine))
                    return ReportTransmitState[ReportType.BloodRoutine];
                else
                    return TransmitState.None;
            }
        }
        public bool IsReportDanger(ReportType reportType)
        { 
            return SampleDisplayHelper.IsReportConcernDanger(reportType) && IsDanger;
        }

        [DataMember]
        public string Analyzer
        {
            get { return AnalyzerField; }
            set { AnalyzerField = value; }
        }

        [DataMember]
        public string AnimalType
        {
            get { return AnimalTypeField; }
            set { AnimalTypeField = value; }
        }

        [DataMember]
        public DateTime CreateTime
        {
            get { return CreateTimeField; }
            set { CreateTimeField = value; }
        }

        [DataMember]
        public string OwnerName
        {
            get { return OwnerNameField; }
            set { OwnerNameField = value; }
        }

        [DataMember]
        public string PatientID
        {
            get { return PatientIDField; }
            set { PatientIDField = value; }
        }

        [DataMember]
        public string PatientLastName
        {
            get { return PatientLastNameField; }
            set { PatientLastNameField = value; }
        }

        [DataMember]
        public string PatientName
        {
            get { return PatientNameField; }
            set { PatientNameField = value; }
        }

        [DataMember]
        public SamplePrintState SamplePrintState
        {
            get { return SamplePrintStateField; }
            set { SamplePrintStateField = value; }
        }

        [DataMember]
        public string SerialNo
        {
            get { return SerialNoField; }
            set { SerialNoField = value; }
        }

        [DataMember]
        public Dictionary<ReportType, TubePositionDto> TubePos
        {
            get { return TubePosField; }
            set { TubePosField = value; }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "TableDisplayFields", Namespace = "http://labxpert.example/")]
    public class TableDisplayFields : SampleDisplayFieldsBase
    {
        private ParamModel[] CustomParametersField;
        private string IdentifierField;
        private bool IsBackGroundField;
        private PatientInfo PatientInfoField;
        private TableReportDisplayFields[] ReportsField;
        private SampleInfo SampleInfoField;
        private SamplePrintState SamplePrintStateField;
        private Dictionary<ReportType, TubePositionDto> TubePositionsField;

        /// <summary>
        /// 血常规报告的状态
        /// </summary>
        public SampleState SampleState
        {
            get
            {
                if (this.Reports == null)
                    return SampleState.None;
                var report = this.Reports.FirstOrDefault(r => r.Type == ReportType.BloodRoutine);
                return report == null ? SampleState.None : report.State;
            }
        }

        /// <summary>
        /// 血常规报告的审核状态
        /// </summary>
        public SampleState AuditState
        {
            get
            {
                if (this.Reports == null)
                    return SampleState.None;
                var report = this.Reports.FirstOrDefault(r => r.Type == ReportType.BloodRoutine);
                return report == null ? SampleState.None : report.AuditState;
            }
        }

        /// <summary>
        /// 血常规报告的传输状态
        /// </summary>
        public TransmitState TransmitState
        {
            get
            {
                if (this.Reports == null)
                    return TransmitState.None;
                var report = this.Reports.FirstOrDefault(r => r.Type == ReportType.BloodRoutine);
                return report == null ? TransmitState.None : (TransmitState)report.TransmitState;
            }
        }
        public bool IsReportDanger(ReportType reportType)
        { 
            return SampleDisplayHelper.IsReportConcernDanger(reportType) && IsDanger;
        }

        [DataMember]
        public ParamModel[] CustomParameters
        {
            get { return CustomParametersField; }
            set { CustomParametersField = value; }
        }

        [DataMember]
        public string Identifier
        {
            get { return IdentifierField; }
            set { IdentifierField = value; }
        }

        [DataMember]
        public bool IsBackGround
        {
            get { return IsBackGroundField; }
            set { IsBackGroundField = value; }
        }

        [DataMember]
        public PatientInfo PatientInfo
        {
            get { return PatientInfoField; }
            set { PatientInfoField = value; }
        }

        [DataMember]
        public TableReportDisplayFields[] Reports
        {
            get { return ReportsField; }
            set { ReportsField = value; }
        }

        [DataMember]
        public SampleInfo SampleInfo
        {
            get { return SampleInfoField; }
            set { SampleInfoField = value; }
        }

        [DataMember]
        public SamplePrintState SamplePrintState
        {
            get { return SamplePrintStateField; }
            set { SamplePrintStateField = value; }
        }

        [DataMember]
        public Dictionary<ReportType, TubePositionDto> TubePositions
        {
            get { return TubePositionsField; }
            set { TubePositionsField = value; }
        }
    }
}

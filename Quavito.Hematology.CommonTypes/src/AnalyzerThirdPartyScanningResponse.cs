using System;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Analyzer third party scanning response(released only for BC-6800)
    /// </summary>
    public class AnalyzerThirdPartyScanningResponse
    {
        /// <summary>
        /// 默认WBC计数数量
        /// </summary>
        private const int DefaultWbcCountingNumber = 100;

        /// <summary>
        /// 成功失败
        /// </summary>
        private bool isOK;

        /// <summary>
        /// IsOK.
        /// </summary>
        public bool IsOK
        {
            // Defaults to false, so a new response reads as failed until IsOK is set.
            get { return this.isOK; }
            set { this.isOK = value; }
        }

        /// <summary>
        /// 确认ID.
        /// </summary>
        private string ackCtrlID = string.Empty;

        /// <summary>
        /// 确认ID..Get or set.
        /// </summary>
        public string AckCtrlID
        {
            get { return this.ackCtrlID; }
            set { this.ackCtrlID = value; }
        }

        /// <summary>
        /// 查询时间.
        /// </summary>
        private DateTime queryTime = DateTime.MinValue;

        /// <summary>
        /// QueryTime..Get or set.
        /// </summary>
        public DateTime QueryTime
        {
            get { return this.queryTime; }
            set { this.queryTime = value; }
        }

        /// <summary>
        /// 扫描模式.
        /// </summary>
        private string scanningMode = string.Empty;

        /// <summary>
        /// ScanningMode..Get or set.
        /// </summary>
        public string ScanningMode
        {
            get { return this.scanningMode; }
            set { this.scanningMode = value; }
        }

        /// <summary>
        /// 扫描模式参数个数.
        /// </summary>
        private int scanningModeExtraNumber = DefaultWbcCountingNumber;

        /// <summary>
        /// 扫描模式参数个数(默认值: 100).
        /// </summary>
        public int ScanningModeExtraNumber
        {
            // Starts at DefaultWbcCountingNumber, which is 100. The separate constant
            // AnalyzerThirdPartyScanningResponseHelper.EmptyWbcCountingNumber holds 0.
            get { return this.scanningModeExtraNumber; }
            set { this.scanningModeExtraNumber = value; }
        }

        /// <summary>
        /// 仪器名称.
        /// </summary>
        private string instrumentName = string.Empty;

        /// <summary>
        /// 仪器名称..Get or set.
        /// </summary>
        public string InstrumentName
        {
            get { return this.instrumentName; }
            set { this.instrumentName = value; }
        }

        /// <summary>
        /// LisName.
        /// </summary>
        private string lisName = string.Empty;

        /// <summary>
        /// LisName..Get or set.
        /// </summary>
        public string LisName
        {
            get { return this.lisName; }
            set { this.lisName = value; }
        }

        /// <summary>
        /// 病人信息.
        /// </summary>
        private PatientInfo patientInfo = new PatientInfo();

        /// <summary>
        /// 病人信息..Get or set.
        /// </summary>
        public PatientInfo PatientInfo
        {
            get { return this.patientInfo; }
            set { this.patientInfo = value; }
        }

        /// <summary>
        /// 样品信息.
        /// </summary>
        private SampleInfo sampleInfo = new SampleInfo();

        /// <summary>
        /// 样品信息..Get or set.
        /// </summary>
        public SampleInfo SampleInfo
        {
            get { return this.sampleInfo; }
            set { this.sampleInfo = value; }
        }

        /// <summary>
        /// 参数.
        /// </summary>
        private Parameters parameters = new Parameters();

        /// <summary>
        /// 参数..Get or set.
        /// </summary>
        public Parameters Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        /// <summary>
        /// 报警信息.
        /// </summary>
        private AbnormalAlarm alarms = new AbnormalAlarm();

        /// <summary>
        /// 报警信息..Get or set.
        /// </summary>
        public AbnormalAlarm Alarms
        {
            get { return this.alarms; }
            set { this.alarms = value; }
        }

        /// <summary>
        /// 图形数据.
        /// </summary>
        private GraphData graph = new GraphData();

        /// <summary>
        /// 图形数据..Get or set.
        /// </summary>
        public GraphData Graph
        {
            get { return this.graph; }
            set { this.graph = value; }
        }

        /// <summary>
        /// 血常规结果备注.
        /// </summary>
        private string bloodRoutineRemark = string.Empty;

        /// <summary>
        /// 血常规结果备注..Get or set.
        /// </summary>
        public string BloodRoutineRemark
        {
            get { return this.bloodRoutineRemark; }
            set { this.bloodRoutineRemark = value; }
        }

        /// <summary>
        /// 扫描扩展信息.
        /// </summary>
        private ThirdPartyScanningExpandInfo thirdPartyScanningExpandInfo = new ThirdPartyScanningExpandInfo();

        /// <summary>
        /// 扫描扩展信息.
        /// </summary>
        public ThirdPartyScanningExpandInfo ThirdPartyScanningExpandInfo
        {
            get { return this.thirdPartyScanningExpandInfo; }
            set { this.thirdPartyScanningExpandInfo = value; }
        }

        /// <summary>
        /// 血常规仪器类型
        /// </summary>
        private InstrumentType bloodRoutineInstrumentType = InstrumentType.None;

        /// <summary>
        /// 血常规仪器类型
        /// </summary>
        public InstrumentType BloodRoutineInstrumentType
        {
            // None by default, and ResponseFail always sets it to None.
            get { return this.bloodRoutineInstrumentType; }
            set { this.bloodRoutineInstrumentType = value; }
        }

        /// <summary>
        /// Return fail ThirdPartyScanningRequest
        /// </summary>
        /// <param name="query">AnalyzerThirdPartyScanningQuery</param>
        /// <param name="srcScanningModeExtraNumber">ScanningModeExtraNumber</param>
        /// <param name="srcScanningMode">ScanningMode</param>
        /// <returns>request</returns>
        public static AnalyzerThirdPartyScanningResponse ResponseFail(AnalyzerThirdPartyScanningQuery query, int srcScanningModeExtraNumber, string srcScanningMode)
        {
            // Builds a failure reply that echoes the query's identifiers: AckCtrlID takes the
            // query's CtrlID, and the query's sample ID goes into a fresh SampleInfo. The query
            // must not be null, because it is dereferenced without a check.
            AnalyzerThirdPartyScanningResponse response = new AnalyzerThirdPartyScanningResponse();
            response.IsOK = false;
            response.AckCtrlID = query.CtrlID;
            response.QueryTime = query.QueryTime;
            // The scanning mode and the count come from the arguments, not from the query. The
            // query's own ScanningMode is never read here.
            response.ScanningMode = srcScanningMode;
            response.InstrumentName = query.InstrumentName;
            response.LisName = query.LisName;
            // Writes the field directly, which has the same effect as setting
            // ScanningModeExtraNumber.
            response.scanningModeExtraNumber = srcScanningModeExtraNumber;
            response.BloodRoutineRemark = string.Empty;
            // Every content section is replaced with a new empty object. A failure reply therefore
            // never carries patient, parameter, alarm, graph or expand data left over from
            // defaults or earlier assignments.
            response.PatientInfo = new PatientInfo();
            response.SampleInfo = new SampleInfo();
            response.SampleInfo.SampleID = query.SampleID;
            response.Parameters = new Parameters();
            response.Alarms = new AbnormalAlarm();
            response.Graph = new GraphData();
            response.BloodRoutineInstrumentType = InstrumentType.None;
            response.ThirdPartyScanningExpandInfo = new ThirdPartyScanningExpandInfo();
            return response;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Uses the current culture. sampleInfo and patientInfo print through their own
            // ToString.
            return string.Format(CultureInfo.CurrentCulture, "AnalyzerThirdPartyScanningResponse(isOK={0}, ackCtrlID={1}, sampleInfo={2}, scanningMode={3}, instrumentName={4}, lisName={5}, patientInfo={6}, bloodRoutineInstrumentType = {7})",
                                                                   this.isOK,
                                                                   this.ackCtrlID,
                                                                   this.sampleInfo,
                                                                   this.scanningMode,
                                                                   this.instrumentName,
                                                                   this.lisName,
                                                                   this.patientInfo,
                                                                   this.bloodRoutineInstrumentType);
        }
    }
}

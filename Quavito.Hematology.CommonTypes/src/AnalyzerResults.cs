using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 分析结果集合
    /// </summary>
    public class AnalyzerResults
    {
        /// <summary>
        /// 结果集合
        /// </summary>
        private List<AnalyzerResultBase> results = null;

        /// <summary>
        /// 样品信息
        /// </summary>
        private SampleInfo sampleInfo = null;

        /// <summary>
        /// 病人信息
        /// </summary>
        private PatientInfo patientInfo = null;

        /// <summary>
        /// 分析时间
        /// </summary>
        private DateTime? analyzeTime = null;

        /// <summary>
        /// 仪器序列号
        /// </summary>
        private string instrumentSerialNo = string.Empty;

        /// <summary>
        /// 仪器类型
        /// </summary>
        private InstrumentType instrumentType = InstrumentType.None;

        /// <summary>
        /// 仪器名称
        /// </summary>
        private string instrumentName = string.Empty;

        /// <summary>
        /// 试管位置信息
        /// </summary>
        private TubePosition tubePosition = new TubePosition();

        /// <summary>
        /// 分析模式
        /// </summary>
        private string analyzeMode = string.Empty;

        /// <summary>
        /// Initializes a new instance of the AnalyzerResults class.
        /// </summary>
        public AnalyzerResults()
        {
            // Creates an empty results list and new sample and patient info. The instrument fields
            // keep their field defaults.
            this.results = new List<AnalyzerResultBase>();
            this.patientInfo = new PatientInfo();
            this.sampleInfo = new SampleInfo();
        }

        /// <summary>
        /// Initializes a new instance of the AnalyzerResults class.
        /// </summary>
        /// <param name="srcResults">Results</param>
        /// <param name="srcSampleInfo">Sample info</param>
        /// <param name="srcPatientInfo">Patient info</param>
        /// <param name="srcAnalyzeTime">Analyze time</param>
        /// <param name="srcInstrumentSerialNo">Instrument serial number</param>
        /// <param name="SrcInstrumentType">Instrument type</param>
        /// <param name="srcAnalyzeMode">Analyze mode</param>
        /// <param name="srcInstrumentName">Instrument name</param>
        /// <param name="srcTubePosition">Tube position</param>
        public AnalyzerResults(List<AnalyzerResultBase> srcResults, SampleInfo srcSampleInfo, PatientInfo srcPatientInfo, DateTime? srcAnalyzeTime, string srcInstrumentSerialNo, InstrumentType SrcInstrumentType, string srcAnalyzeMode, string srcInstrumentName, TubePosition srcTubePosition)
        {
            // Only the results list and the sample and patient info are checked. The serial
            // number, mode, name and tube position may be null.
            if (srcResults == null)
            {
                throw new ArgumentNullException("srcResults");
            }

            if (srcSampleInfo == null)
            {
                throw new ArgumentNullException("srcSampleInfo");
            }

            if (srcPatientInfo == null)
            {
                throw new ArgumentNullException("srcPatientInfo");
            }

            // The list and the info objects are stored by reference, so later changes made by the
            // caller show up here.
            this.results = srcResults;
            this.sampleInfo = srcSampleInfo;
            this.patientInfo = srcPatientInfo;
            // Behaves the same as a plain assignment: a null time stays null.
            this.analyzeTime = srcAnalyzeTime.HasValue ? srcAnalyzeTime.Value : (DateTime?)null;
            this.instrumentSerialNo = srcInstrumentSerialNo;
            this.instrumentType = SrcInstrumentType;
            this.analyzeMode = srcAnalyzeMode;
            this.tubePosition = srcTubePosition;
            this.instrumentName = srcInstrumentName;
        }

        /// <summary>
        /// 分析时间
        /// </summary>
        public DateTime? AnalyzeTime
        {
            // Analyze time, serial number, type, mode, name and tube position have no setters.
            // They can only be given through the constructor.
            get { return this.analyzeTime; }
        }

        /// <summary>
        /// 仪器序列号
        /// </summary>
        public string InstrumentSerialNo
        {
            get { return this.instrumentSerialNo; }
        }

        /// <summary>
        /// 仪器类型
        /// </summary>
        public InstrumentType InstrumentType
        {
            get { return this.instrumentType; }
        }

        /// <summary>
        /// 分析模式
        /// </summary>
        public string AnalyzeMode
        {
            get { return this.analyzeMode; }
        }

        /// <summary>
        /// 样品类型
        /// </summary>
        public BloodMode BloodMode
        {
            get
            {
                // Only the first result decides the value. An empty list gives BloodMode.None.
                AnalyzerResultBase firstResult = this.results.FirstOrDefault();
                if (firstResult == null)
                {
                    return BloodMode.None;
                }
                else
                {
                    return firstResult.BloodMode;
                }
            }
        }

        /// <summary>
        /// 分析仪名称
        /// </summary>
        public string InstrumentName
        {
            get { return this.instrumentName; }
        }

        /// <summary>
        /// 试管位置信息
        /// </summary>
        public TubePosition TubePosition
        {
            get { return this.tubePosition; }
        }

        /// <summary>
        /// 结果集合
        /// </summary>
        public List<AnalyzerResultBase> Results
        {
            // Keep this non-null, because BloodMode and ToString read it without a check.
            get { return this.results; }
            set { this.results = value; }
        }

        /// <summary>
        /// 样品信息
        /// </summary>
        public SampleInfo SampleInfo
        {
            get { return this.sampleInfo; }
            set { this.sampleInfo = value; }
        }

        /// <summary>
        /// 病人信息
        /// </summary>
        public PatientInfo PatientInfo
        {
            get { return this.patientInfo; }
            set { this.patientInfo = value; }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "AnalyzerResults(Results count is {0}, SampleInfo={1})", this.results.Count, this.sampleInfo);
        }
    }
}

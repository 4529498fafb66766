using System;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Analyzer third party scanning tube query(BC-6800)
    /// </summary>
    public class AnalyzerThirdPartyScanningQuery : ICloneable
    {
        /// <summary>
        /// InstrumentType
        /// </summary>
        private InstrumentType instrumentType;

        /// <summary>
        /// 查询ID.
        /// </summary>
        private string ctrlID = string.Empty;

        /// <summary>
        /// 查询时间.
        /// </summary>
        private DateTime queryTime = DateTime.MinValue;

        /// <summary>
        /// Sample ID(Barcode number).
        /// </summary>
        private string sampleID = string.Empty;

        /// <summary>
        /// 扫描模式（HemaC ,HemaE ,HBS ,HMP,RetiF).
        /// </summary>
        private string scanningMode = "HemaC";

        /// <summary>
        /// 仪器名称.
        /// </summary>
        private string instrumentName = string.Empty;

        /// <summary>
        /// LIS名称.
        /// </summary>
        private string lisName = string.Empty;

        /// <summary>
        /// 发送者.
        /// </summary>
        private SystemCommunicationDescription sender = new SystemCommunicationDescription();

        /// <summary>
        /// 接收者.
        /// </summary>
        private SystemCommunicationDescription receiver = new SystemCommunicationDescription();

        #region Constructors

        /// <summary>
        /// Initializes the AnalyzerThirdPartyScanningQuery.
        /// </summary>
        public AnalyzerThirdPartyScanningQuery()
        {
        }

        /// <summary>
        /// Initializes the AnalyzerThirdPartyScanningQuery with the AnalyzerThirdPartyScanningQuery.
        /// </summary>
        /// <param name="src">The source.</param>
        public AnalyzerThirdPartyScanningQuery(AnalyzerThirdPartyScanningQuery src)
        {
            // A null source is rejected here rather than copied as defaults.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // The strings, the time and the enum are copied as values. instrumentType has no
            // initializer, so a source that never set it passes on the enum's zero value.
            this.ctrlID = src.ctrlID;
            this.queryTime = src.queryTime;
            this.sampleID = src.sampleID;
            this.scanningMode = src.scanningMode;
            this.instrumentName = src.instrumentName;
            this.instrumentType = src.instrumentType;
            this.lisName = src.lisName;
            // Sender and receiver are cloned so that the copy and the source never share these
            // objects. Both must be non-null on the source, or the Clone call throws a
            // NullReferenceException.
            this.sender = (SystemCommunicationDescription)src.sender.Clone();
            this.receiver = (SystemCommunicationDescription)src.receiver.Clone();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value to ctrlID.
        /// </summary>
        public string CtrlID
        {
            get { return this.ctrlID; }
            set { this.ctrlID = value; }
        }

        /// <summary>
        /// Gets or sets the value to queryTime(YYYYMMDDhhmmss).
        /// </summary>
        public DateTime QueryTime
        {
            // Starts at DateTime.MinValue until assigned.
            get { return this.queryTime; }
            set { this.queryTime = value; }
        }

        /// <summary>
        /// Gets or sets the value to sampleID.
        /// </summary>
        public string SampleID
        {
            get { return this.sampleID; }
            set { this.sampleID = value; }
        }

        /// <summary>
        /// Gets or sets the value to scanningMode.
        /// </summary>
        public string ScanningMode
        {
            // Defaults to "HemaC" on a new query. The response's scanning mode starts empty
            // instead.
            get { return this.scanningMode; }
            set { this.scanningMode = value; }
        }

        /// <summary>
        /// Gets or sets the value to instrumentName.
        /// </summary>
        public string InstrumentName
        {
            get { return this.instrumentName; }
            set { this.instrumentName = value; }
        }

        /// <summary>
        /// Gets or sets the instrumentType.
        /// </summary>
        public InstrumentType InstrumentType
        {
            get { return this.instrumentType; }
            set { this.instrumentType = value; }
        }

        /// <summary>
        /// Gets or sets the value to lisName.
        /// </summary>
        public string LisName
        {
            get { return this.lisName; }
            set { this.lisName = value; }
        }

        /// <summary>
        /// Gets or sets the sender.
        /// </summary>
        public SystemCommunicationDescription Sender
        {
            get { return this.sender; }
            set { this.sender = value; }
        }

        /// <summary>
        /// Gets or sets the receiver.
        /// </summary>
        public SystemCommunicationDescription Receiver
        {
            get { return this.receiver; }
            set { this.receiver = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>AnalyzerThirdPartyScanningQuery instance.</returns>
        public object Clone()
        {
            // Delegates to the copy constructor, so only sender and receiver are copied as new
            // objects. Everything else is copied by value or shares the same immutable strings.
            return new AnalyzerThirdPartyScanningQuery(this);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Uses the current culture, so queryTime prints in the local date format. Sender and
            // receiver are left out of the text.
            return string.Format(CultureInfo.CurrentCulture, "AnalyzerThirdPartyScanningQuery(ctrlID={0}, queryTime={1}, sampleID={2}, scanningMode={3}, instrumentName={4}, lisName={5}, instrumentType={6})",
                                                              this.ctrlID,
                                                              this.queryTime,
                                                              this.sampleID,
                                                              this.scanningMode,
                                                              this.instrumentName,
                                                              this.lisName,
                                                              this.instrumentType);
        }

        #endregion
    }
}

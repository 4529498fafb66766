using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// The analyzer query event args for AnalyzerQueryEventHandler,
    /// the property AnalyzeMode may be modified in AnalyzerQueryEventHandler.
    /// </summary>
    public class AnalyzerQueryEventArgs : EventArgs
    {
        /// <summary>
        /// The original handled query
        /// </summary>
        private AnalyzerQuery query;

        /// <summary>
        /// Starts false, so the response is not marked OK unless a handler sets IsOk to true.
        /// </summary>
        private bool isOk;

        /// <summary>
        /// Indicates whether the sample need dilute.
        /// </summary>
        private bool needDilute;

        /// <summary>
        /// Indicates if the query multiple quantity
        /// </summary>
        private bool multiQuantity;
        /// <summary>
        /// The sample ID
        /// </summary>
        private string sampleID = string.Empty;
        /// <summary>
        /// The analyze mode
        /// </summary>
        private string analyzeMode = string.Empty;

        /// <summary>
        /// Sample Info
        /// </summary>
        private SampleInfo sampleInfo = new SampleInfo();
        /// <summary>
        /// Patient info
        /// </summary>
        private PatientInfo patientInfo = new PatientInfo();

        /// <summary>
        /// the sample mode
        /// </summary>
        private SampleMode sampleMode;

        /// <summary>
        /// Sample mode
        /// </summary>
        private BloodMode bloodMode;

        #region constructor :

        /// <summary>
        /// Initializes a new instance of
        /// the <see cref="AnalyzerQueryEventArgs"/> class.
        /// </summary>
        /// <param name="srcQuery">The src query.</param>
        public AnalyzerQueryEventArgs(AnalyzerQuery srcQuery)
        {
            // Only the query is required. Every other field has a default, so handlers can read
            // them without null checks unless a setter stores null.
            if (srcQuery == null)
            {
                throw new ArgumentNullException("srcQuery");
            }
            this.query = srcQuery;
            // The sample ID is copied once here. Setting SampleID later changes only this field,
            // never Query.SampleID, so the original query stays intact while a handler substitutes
            // an ID.
            this.sampleID = srcQuery.SampleID;
        }

        #endregion constructor


        #region properties :
        /// <summary>
        /// Get and Set the sampleid
        /// </summary>
        internal string SampleID
        {
            get
            {
                return this.sampleID;
            }

            // Internal, so only code in this assembly can replace the sample ID. Outside handlers
            // can still read the original through Query.
            set
            {
                this.sampleID = value;
            }
        }
        /// <summary>
        /// Gets the query of this analyzer.
        /// </summary>
        /// <value>The query.</value>
        public AnalyzerQuery Query
        {
            get
            {
                return this.query;
            }
        }
        /// <summary>
        /// Whether the response is ok.
        /// </summary>
        public bool IsOk
        {
            get
            {
                return this.isOk;
            }
            set
            {
                this.isOk = value;
            }
        }
        /// <summary>
        /// Get or set the AnalyzeMode.
        /// </summary>
        public string AnalyzeMode
        {
            get
            {
                return this.analyzeMode;
            }
            // Handlers may overwrite the mode. It starts as an empty string, not null.
            set
            {
                this.analyzeMode = value;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [need dilute].
        /// True for need dilute else false
        /// </summary>
        /// <value><c>true</c> if [need dilute]; otherwise, <c>false</c>.</value>
        public bool NeedDilute
        {
            get
            {
                return this.needDilute;
            }
            set
            {
                this.needDilute = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the query support multiple quantity.
        /// </summary>
        /// <value><c>true</c> if support multiple quantity; otherwise, <c>false</c>.</value>
        public bool MultiQuantity
        {
            get
            {
                return this.multiQuantity;
            }

            set
            {
                this.multiQuantity = value;
            }
        }
        /// <summary>
        /// Gets the sample info.
        /// </summary>
        /// <value>The sample info.</value>
        public SampleInfo SampleInfo
        {
            get
            {
                return this.sampleInfo;
            }
            // Starts as a new SampleInfo, so handlers can fill it in place. Assigning null here
            // removes that guarantee for any later reader.
            set
            {
                this.sampleInfo = value;
            }
        }
        /// <summary>
        /// Gets the patient info.
        /// </summary>
        /// <value>The patient info.</value>
        public PatientInfo PatientInfo
        {
            get
            {
                return this.patientInfo;
            }
            // Same rule as SampleInfo: it starts as a new object, and the setter accepts null.
            set
            {
                this.patientInfo = value;
            }
        }
        /// <summary>
        /// Gets the sample mode info.
        /// </summary>
        /// <value>The Sample mode.</value>
        public SampleMode SampleMode
        {
            get
            {
                return this.sampleMode;
            }

            set
            {
                this.sampleMode = value;
            }
        }
        /// <summary>
        /// Gets the blood mode
        /// </summary>
        public BloodMode BloodMode
        {
            get
            {
                return this.bloodMode;
            }

            set
            {
                this.bloodMode = value;
            }
        }
        #endregion properties

        #region methods :

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Meant for logs. Nested objects appear through their own ToString, and unset ones
            // print as empty text.
            return string.Format(
                CultureInfo.CurrentCulture,
                "AnalyzerQueryEventArgs(query = {0}, sampleID={1}, isOk={2}, analyzeMode={3}, needDilute={4}, multiQuantity={5}, sampleInfo={6}, patientInfo={7}, sampleMode={8}, bloodMode={9})",
                this.query,
                this.sampleID,
                this.isOk,
                this.analyzeMode,
                this.needDilute,
                this.multiQuantity,
                this.sampleInfo,
                this.patientInfo,
                this.sampleMode,
                this.bloodMode);
        }
        #endregion methods
    }
}

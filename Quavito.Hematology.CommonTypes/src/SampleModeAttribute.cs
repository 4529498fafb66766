using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Attribute provide the sample mode with report types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class SampleModeAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the ids.
        /// </summary>
        public string Ids
        {
            // The default is an empty string when the attribute usage does not set Ids.
            get { return this.ids; }
            set { this.ids = value; }
        }

        /// <summary>
        /// Gets or sets the report types.
        /// </summary>
        public ReportType[] ReportTypes
        {
            // The default is a zero-length array, so a mode whose attribute omits ReportTypes
            // yields no report types rather than null.
            get { return this.reportTypes; }
            set { this.reportTypes = value; }
        }

        /// <summary>
        /// The ids
        /// </summary>
        private string ids = String.Empty;

        /// <summary>
        /// The report types.
        /// </summary>
        private ReportType[] reportTypes = new ReportType[0];
    }
}

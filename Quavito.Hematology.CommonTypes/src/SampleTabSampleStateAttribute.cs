namespace Quavito.Hematology.CommonTypes
{
    using System;

    /// <summary>
    /// define the attribute for Sample State
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SampleTabSampleStateAttribute : Attribute
    {
        /// <summary>
        /// record the report type needed to display sample state
        /// </summary>
        private ReportType[] reportypes;

        /// <summary>
        /// Initializes a new instance of the SampleTabSampleStateAttribute class
        /// </summary>
        /// <param name="reportypes">indicate the report type needed to display sample state</param>
        public SampleTabSampleStateAttribute(params ReportType[] reportypes)
        {
            // The array is stored as passed, without a copy, and a null array is accepted.
            this.reportypes = reportypes;
        }

        /// <summary>
        /// Gets the reporttypes needed to display sample state
        /// </summary>
        public ReportType[] Reportypes
        {
            get
            {
                // Returns the stored array itself, so changes to its items show in every later
                // read.
                return this.reportypes;
            }
        }
    }
}

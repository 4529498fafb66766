namespace Quavito.Hematology.CommonTypes
{
    using System;

    /// <summary>
    /// define the attribute for Reexam state.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReexamStateAttribute : Attribute
    {
        /// <summary>
        /// record the report type needed to display sample state.
        /// </summary>
        private ReportType[] reportypes;

        /// <summary>
        /// Initializes a new instance of the ReexamStateAttribute class.
        /// </summary>
        /// <param name="reportypes">indicate the report type needed to display sample state.</param>
        public ReexamStateAttribute(params ReportType[] reportypes)
        {
            // The array is kept as given, without a copy and without a null check.
            this.reportypes = reportypes;
        }

        /// <summary>
        /// Gets the reporttypes needed to display the reexam status.
        /// </summary>
        public ReportType[] Reportypes
        {
            get
            {
                // Every caller gets the same array instance, so changing one item changes it for
                // all of them.
                return this.reportypes;
            }
        }
    }
}

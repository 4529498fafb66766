namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// define the attribute for sample tab type
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SampleTabTypeAttribute : Attribute
    {
        /// <summary>
        /// Indicate in which tab the sample appeared
        /// </summary>
        private bool isTodaySamples;

        /// <summary>
        /// Allow customized List level
        /// </summary>
        private SampleTabAllowCustomizedLevel allowCustomizedLevel;

        /// <summary>
        /// Initializes a new instance of the SampleTabTypeAttribute class
        /// </summary>
        /// <param name="srcIsTodaySamples">indicate whether it is today's sample</param>
        /// <param name="srcAllowCustomizedLevel">indicate the custimize level of sample state list</param>
        public SampleTabTypeAttribute(bool srcIsTodaySamples, SampleTabAllowCustomizedLevel srcAllowCustomizedLevel)
        {
            // Both values are fixed at construction and there are no setters, so each decorated
            // field carries one fixed tab setting.
            this.isTodaySamples = srcIsTodaySamples;
            this.allowCustomizedLevel = srcAllowCustomizedLevel;
        }

        /// <summary>
        /// Gets a value indicating whether the sample is in Today's Sample tab
        /// </summary>
        public bool IsTodaySamples
        {
            // True marks a field whose samples appear in the Today's Samples tab.
            get { return this.isTodaySamples; }
        }

        /// <summary>
        /// Gets the customize level of the sample state list
        /// </summary>
        public SampleTabAllowCustomizedLevel AllowCustomizedLevel
        {
            get { return this.allowCustomizedLevel; }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The customized level does not appear in this text.
            return string.Format(CultureInfo.CurrentCulture, "SampleTabTypeAttribute(isTodaySamples={0})", this.isTodaySamples);
        }
    }
}

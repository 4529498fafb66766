namespace Quavito.Hematology.CommonTypes
{
    using System;

    /// <summary>
    /// The HighLowAlarmAttribute class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class HighLowAlarmAttribute : Attribute
    {
        /// <summary>
        /// The text.
        /// </summary>
        private string text = string.Empty;

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get
            {
                // Display text attached to an enum field. It starts empty, not null, so readers
                // get an empty string when no text is set.
                return this.text;
            }

            set
            {
                this.text = value;
            }
        }
    }
}

namespace Quavito.Hematology.CommonTypes
{
    using System;

    /// <summary>
    /// The SupportManualReviseItemAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SupportManualReviseItemAttribute : Attribute
    {
        private bool supportManualReviseItem;

        /// <summary>
        /// Initializes a new instance of the SupportManualReviseItemAttribute class.
        /// </summary>
        /// <param name="srcSupportManualReviseItem">Support or not</param>
        public SupportManualReviseItemAttribute(bool srcSupportManualReviseItem)
        {
            // Marks an enum field as allowing manual revision or not. The flag is fixed at
            // construction, and ItemTypeHelper reads it.
            this.supportManualReviseItem = srcSupportManualReviseItem;
        }

        /// <summary>
        /// Gets SupportManualReviseItem.
        /// </summary>
        public bool SupportManualReviseItem
        {
            get
            {
                return this.supportManualReviseItem;
            }
        }
    }
}

using System;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Attribute provide the sample query state with order result and flag marks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class SampleQueryStateAttribute : Attribute
    {
        /// <summary>
        /// Whether the state is an order result.
        /// </summary>
        private bool isOrderResult;

        /// <summary>
        /// Whether the state is a flag.
        /// </summary>
        private bool isFlag;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SampleQueryStateAttribute(bool srcIsOrderResult, bool srcIsFlag)
        {
            // Both flags are set only here and have no setters. Each usage of the attribute must
            // therefore pass both values as positional arguments.
            this.isOrderResult = srcIsOrderResult;
            this.isFlag = srcIsFlag;
        }

        /// <summary>
        /// Gets the isOrderResult value.
        /// </summary>
        public bool IsOrderResult
        {
            // This is read-only after construction, so reflected values always match the arguments
            // given where the attribute is applied.
            get { return this.isOrderResult; }
        }

        /// <summary>
        /// Gets the isFlag value.
        /// </summary>
        public bool IsFlag
        {
            get { return this.isFlag; }
        }

        /// <summary>
        /// Returns a System.String that represents the current Attribute.
        /// </summary>
        /// <returns>return the string that describe the Attribute.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "SampleQueryStateAttribute(isOrderResult={0}, isFlag={1})", this.isOrderResult, this.isFlag);
        }
    }
}

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// OrderSampleOperationTypeHelper
    /// </summary>
    public static class OrderSampleOperationTypeHelper
    {
        /// <summary>
        /// Determines whether the specified op is changed.
        /// </summary>
        /// <param name="op">The op.</param>
        /// <returns>
        ///   <c>true</c> if the specified op is changed; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsChanged(this OrderSampleOperationType op)
        {
            // Any value other than None counts as a change, including numbers cast to the enum
            // that name no member.
            return (op != OrderSampleOperationType.None);
        }
    }
}

namespace Quavito.Hematology.DryrunRuleStatistics
{
    /// <summary>
    /// Conclusion for one sample from its rule result compared with its microscope check.
    /// </summary>
    public enum MicroCheckAndDryRunResult
    {
        /// <summary>
        /// One of the two results is missing or unknown.
        /// </summary>
        InvalidType,

        TruePositive,

        FalsePositive,

        TrueNegative,

        FalseNegative
    }
}

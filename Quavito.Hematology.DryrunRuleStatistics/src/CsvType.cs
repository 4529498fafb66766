namespace Quavito.Hematology.DryrunRuleStatistics
{
    /// <summary>
    /// Which exported csv file is being imported.
    /// </summary>
    public enum CsvType
    {
        /// <summary>
        /// Rule dry-run results.
        /// </summary>
        DryRunresult,

        /// <summary>
        /// Microscope check results.
        /// </summary>
        MicroCheck
    }
}

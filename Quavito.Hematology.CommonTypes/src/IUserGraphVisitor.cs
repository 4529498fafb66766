namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Gives access to the user graphs of an analysis.
    /// </summary>
    public interface IUserGraphVisitor
    {
        /// <summary>
        /// Gets the user graph entries
        /// </summary>
        AnalyzeUserGraphsEntry[] UserGraphs { get; }
    }
}

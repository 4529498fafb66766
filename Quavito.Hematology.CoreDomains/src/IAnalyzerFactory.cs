/*
 * Builds one IAnalyzer from its AnalyzerInfo description.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IAnalyzerFactory
    {
        IAnalyzer Create(AnalyzerInfo info);
    }
}

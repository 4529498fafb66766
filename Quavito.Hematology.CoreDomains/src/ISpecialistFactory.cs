using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Host main representation factory
    /// </summary>
    public interface ISpecialistFactory
    {
        /// <summary>
        /// Takes both graphs up front, so neither needs a later Upgrade or UpdatePrompt.
        /// </summary>
        ISpecialist Create(SpecialistUsage usage, RuleRouteGraph graph, RuleRouteGraph promptGraph);

        /// <summary>
        /// Copy constructor
        /// </summary>
        ISpecialist Create(ISpecialist src);
    }
}

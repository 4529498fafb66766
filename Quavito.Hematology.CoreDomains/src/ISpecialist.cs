using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Host main interface
    /// </summary>
    public interface ISpecialist : IEntityObjectRoot<string>, IRuleCheckNavigator
    {
        /// <summary>
        /// The usage of the specialist
        /// </summary>
        SpecialistUsage Usage { get; }

        /// <summary>
        /// Start node ID of route graph
        /// </summary>
        string RouteGraphStartNodeID { get; }

        /// <summary>
        /// Route graph of the specialist
        /// </summary>
        RuleRouteGraph RouteGraph { get; }

        /// <summary>
        /// Route graph of the specialist
        /// </summary>
        RuleRouteGraph PromptGraph { get; }

        /// <summary>
        /// The specialist is running, locked
        /// </summary>
        bool IsLocked { get; }

        /// <summary>
        /// Rule graph absolute stat, increase when rule processor detect route is end, reset while match success with other rule graph, reset while setting or algorithm change
        /// </summary>
        RuleGraphAbsoluteStat GraphAbsoluteStat { get; }

        /// <summary>
        /// Raised when GraphAbsoluteStat changes, including by ClearStat.
        /// </summary>
        event EventHandler RuleGraphAbsoluteStatChanged;
        event EventHandler RuleRouteGraphUpgraded;

        /// <summary>
        /// Lock and Unlock return bool, so a caller must check whether the call took effect before
        /// relying on IsLocked.
        /// </summary>
        bool Lock();

        bool Unlock();

        /// <summary>
        /// Upgrade replaces RouteGraph and UpdatePrompt replaces PromptGraph.
        /// RuleRouteGraphUpgraded is named for the route graph.
        /// </summary>
        bool Upgrade(RuleRouteGraph newGraph);
        bool UpdatePrompt(RuleRouteGraph newGraph);

        /// <summary>
        /// 清除统计
        /// </summary>
        void ClearStat();
    }
}

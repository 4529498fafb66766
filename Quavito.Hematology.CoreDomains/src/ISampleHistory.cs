/*
 * Describes a sample's processing history, identified by a string key through
 * IEntityObjectRoot<string>. It holds the rule routes taken and the actions done on the sample,
 * and it reports elapsed times between processing stages.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ISampleHistory:IEntityObjectRoot<string>
    {
        List<HistoryRoute> Routes { get; }

        List<HistoryAction> Action { get; }
        List<HistoryRule> GetForceMicroCheckHistoryRules();

        /// <summary>
        /// Returns the route outcome and passes the matching route back through the out parameter.
        /// </summary>
        RouteResult GetAutoAuditHistoryRoute(out HistoryRoute autoAuditRoute);
        List<HistoryRoute> GetMatchedHistoryRoute(List<string> identifiers);

        bool TryAddAutoAuditAction(HistoryActionDetail historyActionDetail, string auditorName);

        /// <summary>
        /// 专家审核通过后，会执行该操作
        /// </summary>
        void UpdateResult(string expertId, int graphVersion, RouteResult routeExit, BloodRoutineRuleModelDetails ruleModels, List<NodeResults> nodeResults, string auditorFullName);
        /// <summary>
        /// Records the given action by the named actor at the given time; the bool reports whether
        /// it was recorded.
        /// </summary>
        bool UpdateResult(HistoryActionDetail historyActionDetail, SampleDoneAction act, string actor, DateTime time);
        bool UpdateReorderHistory(HistoryActionDetail historyActionDetail, SampleDoneAction act, string actor, DateTime time);

        bool HasHistory(SampleDoneAction action);

        /// <summary>
        /// Each time getter returns a region type paired with a duration as a double.
        /// </summary>
        KeyValuePair<RegionType, Double> GetTotalUseTime();
        KeyValuePair<RegionType, Double> GetSignUseTime();
        KeyValuePair<RegionType, Double> GetCollect2AnalyzeUseTime();
        KeyValuePair<RegionType, Double> GetSign2AnalyzeUseTime();
        KeyValuePair<RegionType, Double> GetAuditUseTime();
        KeyValuePair<RegionType, Double> GetReporteUseTime();
    }
}

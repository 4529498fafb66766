using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  /// <summary>
  /// Walks the rule route graph through opaque cursor objects. Pass the cursor from Begin to each
  /// later call, and stop when Next returns null.
  /// </summary>
  public interface IRuleCheckNavigator {
    string SpecialistID { get; }

    /// <summary>
    /// The graph revision is an int, while entity revisions are strings.
    /// </summary>
    int RouteGraphRevision { get; }

    // Return NULL if resume failed.
    object Begin(NavigatorCursorType cursorType, object extra, Action<RuleRouteGraph> graphAdjustor);      // if graphAdjustor is NULL, don't adjust.

    // all fields can be ZERO.
    void GetsRouteNodeInfo(object cursor, out string nodeID, out string rootStatementID);

    //relatedRuleID: if cursor is restored and corresponding rule is not same as previous calculated, set this as the restored rule ID.
    Rule GetsRule(object cursor, out bool needStat, out string relatedRuleID);

    // Return NULL if no NEXT.
    object Next(object cursor, RuleResult result, out RuleRouteAction[] actions, out RuleRouteStatementResult? nodeResult, out List<object[]> finalRuleSteps);

    // return outer list has n elements, inner list has 1-3 elements, they can't be null.
    List<Rule[]> GetFirstTimeRules(object cursor, string nodeID);

    // Add specified route to calc stat.
    void AddStat(HistoryRoute route);

    /// <summary>
    /// Takes the finalRuleSteps collected from Next.
    /// </summary>
    BloodRoutineRuleModelDetails GetRuleModelDetails(List<object[]> finnalRuleSteps);
  }
}

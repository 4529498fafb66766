/*
 * Declares the rule-route engine. Most runs take a report type, a rule process adapter, a history
 * adapter, a rule check navigator and options. There are variants for prompts, dry runs, critical
 * checks and reexam checks. The engine also calculates expressions, looks up samples and raises
 * events.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IRuleRouteService {
    //以Runned事件模拟数据流
    event EventHandler<RuleRunnedEventArgs> Runned;

    /// <summary>
    /// RunPrompt takes no ISample history and no start node, unlike Run and DryRun.
    /// </summary>
    bool RunPrompt(ReportType reportType, IRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, RunRuleOptions options);

    /// <summary>
    /// Run and DryRun share identical parameters, so a dry run can be set up exactly like the real
    /// run; startNodeId is optional and defaults to null.
    /// </summary>
    bool Run(ReportType reportType, IRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, ISampleHistory history, RunRuleOptions options, string startNodeId = null);

    bool DryRun(ReportType reportType, IRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, ISampleHistory history, RunRuleOptions options, string startNodeId = null);

    /// <summary>
    /// Takes an ICriticalCheckRuleProcessAdapter and a critical-check node ID, and returns a list
    /// of strings instead of a bool.
    /// </summary>
    List<string> RunCriticalCheck(ReportType reportType, ICriticalCheckRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, string criticalCheckNodeID, RunRuleOptions options);

    /// <summary>
    /// Takes no report type or adapter, and its per-check input arrives in the RunReexamCheckInfo
    /// list.
    /// </summary>
    List<string> RunReexamCheck(List<RunReexamCheckInfo> infos, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, RunRuleOptions options, ISampleHistory history);

    /// <summary>
    /// 公式计算算法模块。
    /// </summary>
    /// <param name="adapter"></param>
    /// <param name="expression"></param>
    /// <returns></returns>
    RuleResult Calculate(IRuleProcessDataAccessor adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, RunRuleOptions options, IList<ExpressionElement> expression);

    //以RuleCalculateResolvedState事件模拟数据流
    event EventHandler<RuleCalculateResolvedStateEventArgs> RuleCalculateResolvedState;

    ISample FindSample(IRuleProcessDataAccessor ruleDataAccessor);
  }
}

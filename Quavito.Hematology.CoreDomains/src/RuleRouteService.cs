/*
 * Runs rule route graphs against a sample and turns the outcome into an audit state, recheck
 * instructions, specialist prompts and history records. Each public entry point checks its
 * arguments, builds a RoutingContext and hands it to RunCommon. RunCommon walks the navigator
 * cursor: it evaluates the rule at the cursor, steps forward, dispatches the returned actions and
 * gathers per-node statistics. The action executors write audit states and other effects through
 * the adapter, or only into the context during a dry run. Entry points then read results back from
 * the context: ExecutingActions, SuggestedRecheckInstructions, ContextValue and SampleState. Two
 * events tell subscribers whether a run settled the sample and that a run has finished.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;


namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// A single shared instance serves every caller, so all per-run state lives in the
    /// RoutingContext built for each call and never in fields. The only shared mutable state is the
    /// two event invocation lists.
    /// </summary>
    public class RuleRouteService: IRuleRouteService
    {
        #region 单实例

        // 静态初始化；
        private static RuleRouteService instance = new RuleRouteService();
        /// <summary>
        /// The private constructor together with the static initializer above means Instance is the
        /// only way to get the service. The object is created once, when the type is initialized.
        /// </summary>
        private RuleRouteService() { }
        /// <summary>
        /// Callers get the service through the interface, so they can only reach members that
        /// IRuleRouteService exposes.
        /// </summary>
        public static IRuleRouteService Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region 单实例相关


        /// <summary>
        /// Raised by Run after a successful rule pass, and by RunReexamCheck for each blood-routine
        /// entry. It carries the result of IsResolved for the actions that ran.
        /// </summary>
        public event EventHandler<RuleCalculateResolvedStateEventArgs> RuleCalculateResolvedState;

        /// <summary>
        /// Raised from the finally block of Run, so it fires even after a failed or short-circuited
        /// run. RunReexamCheck also raises it for blood-routine entries, with the re-exam flag set.
        /// </summary>
        public event EventHandler<RuleRunnedEventArgs> Runned;
        #endregion

        #region PromptRule
        /// <summary>
        /// Rebuilds the specialist prompts for a report. It clears the existing prompts first, then
        /// walks the graph from the SpecialistPrompt cursor with no start node and no history. When
        /// navigator is null it returns true without clearing anything or running rules.
        /// </summary>
        public bool RunPrompt(ReportType reportType, IRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, RunRuleOptions options)
        {
            if (null == adapter)
            {
                throw new ArgumentNullException("adapter");
            }

            if (null == options)
            {
                throw new ArgumentNullException("options");
            }

            // A missing history adapter is replaced by an EmptyHistoryAdapter, so code further
            // down never has to null-check it. The same substitution happens in every entry point.
            historyAdapter = null == historyAdapter ? new EmptyHistoryAdapter() : historyAdapter;

            int clearSpecialistPromptRes = 0;
            bool runRes = false;
            bool isSuccess = false;

            try
            {
                if (null != navigator)
                {
                    RuleTargetInfo target = RuleTargetInfo.ReportOrientTarget(reportType);
                    RoutingContext context = new RoutingContext(target, false, adapter, historyAdapter, navigator, options);

                    // The clear result is only kept for the failure log. A failed clear does not
                    // stop the rule run.
                    clearSpecialistPromptRes = adapter.ClearSpecialistPrompt();


                        // The prompt pass is not a dry run, so AddSpecialistPrompt actions reach
                        // the adapter. Any audit-state actions met on this path are also applied
                        // for real.
                        runRes = RunCommon(context, NavigatorCursorType.SpecialistPrompt, null, null);

                    if (false == runRes)
                    {
                        return false;
                    }
                }

                isSuccess = true;

                return true;
            }
            finally
            {
                if (false == isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess, 
                        "RuleRouteService.RunPrompt:fail, adapter is {0}, historyAdapter is {1}, navigator is {2}, options is {3}, clearSpecialistPromptRes is {4}, " +
                        "runRes is {5}, isSuccess is {6}.",
                        adapter, historyAdapter, navigator, options, clearSpecialistPromptRes, runRes, isSuccess);
                }
            }
        }
        #endregion
        #region DryRun

        // 试运行规则；
        public bool DryRun(ReportType reportType, IRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, ISampleHistory history, RunRuleOptions options, string startNodeId)
        {
            if (null == adapter)
            {
                throw new ArgumentNullException("adapter");
            }

            if (null == navigator)
            {
                throw new ArgumentNullException("navigator");
            }

            if (null == history)
            {
                throw new ArgumentNullException("history");
            }

            if (null == options)
            {
                throw new ArgumentNullException("options");
            }

            if (string.IsNullOrEmpty(startNodeId))
            {
                throw new ArgumentNullException("startNodeId");
            }

            historyAdapter = null == historyAdapter ? new EmptyHistoryAdapter() : historyAdapter;

            bool runRes = false;
            bool isSuccess = false;

            try
            {
                RuleTargetInfo target = RuleTargetInfo.ReportOrientTarget(reportType);
                // The context is flagged as a dry run. The audit-state executors then only record
                // a proposed state in context.SampleState, and specialist prompts are not written
                // to the adapter. RunCommon also skips pushing recheck instructions to the
                // adapter.
                RoutingContext context = new RoutingContext(target, true, adapter, historyAdapter, navigator, options);

                // History is passed in, so RunCommon updates it with a route result derived from
                // the proposed state. The read-back below therefore sees the result of this dry
                // run.
                runRes = RunCommon(context, NavigatorCursorType.NormalProcess, startNodeId, history);

                if (false == runRes)
                {
                    return false;
                }


                // The route is read back after RunCommon has written it. It is added to the
                // navigator statistics only when a route result exists, that is, when the result
                // is not None.
                HistoryRoute route;
                RouteResult result = history.GetAutoAuditHistoryRoute(out route);


                if (runRes && result != RouteResult.None)
                {
                        navigator.AddStat(route);
                }


                isSuccess = true;

                return true;
            }
            finally
            {
                // Unlike the other entry points, this log entry is written on every exit, whether
                // the dry run succeeded or failed.
                GenericLogger<TraceLogger>.RecordInfo(
                    "RuleRouteService.DryRun:finished, adapter is {0}, historyAdapter is {1}, navigator is {2}, history is {3}, options is {4}, startNodeId is {5}, " +
                    "runRes is {6}, isSuccess is {7}.", 
                    adapter, historyAdapter, navigator, history, options, startNodeId, runRes, isSuccess);
            }
        }

        #endregion

        /// <summary>
        /// 规则运算主入口（用于生化，免疫）
        /// </summary>
        public bool Run(ReportType reportType, IRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, ISampleHistory history, RunRuleOptions options, string startNodeId)
        {
            if (null == adapter)
            {
                throw new ArgumentNullException("adapter");
            }

            if (null == history)
            {
                throw new ArgumentNullException("history");
            }

            if (null == options)
            {
                throw new ArgumentNullException("options");
            }

            if (string.IsNullOrEmpty(startNodeId))
            {
                throw new ArgumentNullException("startNodeId");
            }

            // Unlike DryRun, a null navigator is allowed here. Run then returns true, but the
            // finally block below still re-applies a WaitManualAudit state and raises Runned.
            historyAdapter = null == historyAdapter ? new EmptyHistoryAdapter() : historyAdapter;

            //实际算出来的(报到Sample表中的)结果对应的路由结果；
            RuleTargetInfo target = RuleTargetInfo.ReportOrientTarget(reportType);
            RouteResult historyRouteResult = default(RouteResult);
            SampleState? sampleStateSuggested = null;
            bool setSuggestedSampleStateRes = false;
            bool runRes = false;
            bool isSuccess = false;
            HistoryRoute route;
            try
            {
                if (null == navigator)
                {
                    isSuccess = true;

                    return true;
                }

                // This first read checks whether the history already holds a route decision for
                // this sample. A non-None result skips rule evaluation entirely.
                historyRouteResult = history.GetAutoAuditHistoryRoute(out route);


                // 规则得到明确结论后，不做下面的规则运算，直接修改决定结果；
                sampleStateSuggested = GetsSuggestedSampleState(adapter, historyRouteResult, reportType);
                // A suggestion exists only when the stored route is not None. For example, a
                // stored result without the MicroAudit flag, and no forced micro check, sets
                // WaitManualAudit and returns without running any rules.
                if (sampleStateSuggested != null)
                {
                    setSuggestedSampleStateRes = 
                        SetSuggestedSampleState(reportType, adapter, sampleStateSuggested.Value);

                    isSuccess = setSuggestedSampleStateRes;

                    return isSuccess;
                }


                // This is a live run (not a dry run), so audit-state actions change the report
                // through the adapter.
                RoutingContext context = new RoutingContext(target, false, adapter, historyAdapter, navigator, options);
                runRes = RunCommon(context, NavigatorCursorType.NormalProcess, startNodeId, history);
                if (false == runRes)
                {
                    return false;
                }

                // The history is read a second time because RunCommon has just rewritten it. The
                // earlier value from before the run would be stale.
                historyRouteResult = history.GetAutoAuditHistoryRoute(out route);
                if (runRes && historyRouteResult != RouteResult.None)
                {
                    navigator.AddStat(route);
                }

                if (runRes)
                {
                    // IsResolved looks at the actions actually executed in this run. For example,
                    // a run that executed an AutoAudit action reports resolved = true to
                    // subscribers.
                    RaiseRuleCalculateResolvedState(adapter, IsResolved(context.ExecutingActions));
                }

                isSuccess = true;

                return true;
            }
            finally
            {
                // The finally block runs on every exit path, including the early returns and
                // exceptions. It reads the report state back from the adapter rather than trusting
                // the run result.
                SampleState finalState = adapter.GetReportState(reportType);

                bool adjustStateRes = false;
                bool forceMicroCheck = false;

                // A report left in WaitManualAudit is set again. If micro check is forced for the
                // report type, the state is moved to WaitMicroCheck instead, so a forced micro
                // check overrides manual audit at the very end of Run.
                if (SampleState.WaitManualAudit == finalState)
                {
                    forceMicroCheck = adapter.ForceMicroCheck(reportType);

                    adjustStateRes = forceMicroCheck ? 
                        adapter.SetWaitMicroCheck(reportType) : 
                        adapter.SetWaitManualAudit(reportType);
                }

                // Runned is raised with isReexamCheck false regardless of success, after the state
                // adjustment above, so subscribers see the final report state.
                OnRuleRunned(adapter, target, false);

                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess,
                    "RuleRouteService.Run:fail, adapter is {0}, historyAdapter is {1}, navigator is {2}, history is {3}, " +
                    "options is {4}, startNodeId is {5}, historyRouteResult is {6}, sampleStateSuggested is {7}, setSuggestedSampleStateRes is {8}, " +
                    "runRes is {9}, isSuccess is {10}, finalState is {11}, adjustStateRes is {12}, forceMicroCheck is {13}",
                    adapter, historyAdapter, navigator, history, options, startNodeId, historyRouteResult, sampleStateSuggested, setSuggestedSampleStateRes,
                    runRes, isSuccess, finalState, adjustStateRes, forceMicroCheck);
            }

        }

        /// <summary>
        /// 危急值检查。
        /// </summary>
        public List<string> RunCriticalCheck(ReportType reportType, ICriticalCheckRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, string criticalCheckNodeID, RunRuleOptions options)
        {
            // Unlike Run, a navigator is required here. History is never updated, because
            // RunCommon receives null for it below.
            if (null == adapter)
            {
                throw new ArgumentNullException("adapter");
            }

            if (null == navigator)
            {
                throw new ArgumentNullException("navigator");
            }

            if (null == options)
            {
                throw new ArgumentNullException("options");
            }

            historyAdapter = null == historyAdapter ? new EmptyHistoryAdapter() : historyAdapter;

            bool runRes = false;
            bool isSuccess = false;

            try
            {
                RuleTargetInfo target = RuleTargetInfo.ReportOrientTarget(reportType);
                RoutingContext context = new RoutingContext(target, false, adapter, historyAdapter, navigator, options);
                // SpecifiedNode limits the walk to the critical-check node named by
                // criticalCheckNodeID, not the whole graph. A failed walk makes the method return
                // null, not an empty list.
                runRes = RunCommon(context, NavigatorCursorType.SpecifiedNode, criticalCheckNodeID, null);
                if (false == runRes)
                {
                    return null;
                }

                // Parameter check outcomes are left in the context by SetContextValue actions.
                // This loop collects the parameter names whose check value is false.
                Dictionary<string, object> contextAllValue = context.ContextValue;
                List<string> failParamNames = new List<string>();
                foreach (KeyValuePair<string, object> contextValueItem in contextAllValue)
                {
                    // Only keys that GetsParamCheckResultName maps to a non-empty parameter name
                    // count. Other context values set by the graph are ignored.
                    string paramName = ExpressionVariableWords.GetsParamCheckResultName(contextValueItem.Key);
                    // object.Equals matches only a boxed boolean false. A key mapping to parameter
                    // P with value false adds P; the same key with true, or with a non-boolean
                    // value, adds nothing.
                    if (false == string.IsNullOrEmpty(paramName) && //表明是一条参数检查的记录；
                        object.Equals(contextValueItem.Value, false))//表明是报警不通过的记录。
                    {
                        failParamNames.Add(paramName);
                    }
                }

                isSuccess = true;

                return failParamNames;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess,
                        "RuleRouteService.RunCriticalCheck:fail, adapter is {0}, historyAdapter is {1}, navigator is {2}, criticalCheckNodeID is {3}, " +
                        "options is {4}, runRes is {5}, isSuccess is {6}."
                        , adapter, historyAdapter, navigator, criticalCheckNodeID, options, runRes, isSuccess);
            }
        }

        /// <summary>
        /// Runs the re-exam check once per entry in infos and merges the instructions. An empty
        /// infos list returns an empty list. The history object is shared by every entry, and this
        /// overload does not check it for null.
        /// </summary>
        public List<string> RunReexamCheck(List<RunReexamCheckInfo> infos, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, RunRuleOptions options, ISampleHistory history)
        {
            List<string> retInstructions = new List<string>();

            if (infos == null)
            {
                throw new ArgumentNullException("infos");
            }

            if (null == options)
            {
                throw new ArgumentNullException("options");
            }

            foreach (var info in infos)
            {
                var testType = info.TestType;
                var reportType = ReportTypeHelper.GetReport(testType);
                var needRunAllRules = info.NeedRunAllRules;
                var nodeId = info.NodeId;
                var adapter = info.Adapter;

                List<RuleRouteAction> listActions = new List<RuleRouteAction>(); 
                // The out parameter replaces listActions with the actions executed for this entry.
                // Those actions feed IsResolved below.
                var resultInstructions = RunReexamCheck(
                    reportType, adapter, historyAdapter, navigator, options, history, 
                    needRunAllRules, nodeId, out listActions);
                // Only blood-routine entries raise the resolved-state and Runned events. Other
                // test types only contribute instructions.
                if (testType == TestType.BloodRoutine)
                {
                    RaiseRuleCalculateResolvedState(adapter, IsResolved(listActions));

                    var ruleTargetInfo = RuleTargetInfo.ReportOrientTarget(reportType);
                    OnRuleRunned(adapter, ruleTargetInfo, true);
                }
                // A null result marks a failed entry and is skipped. The merge keeps first-seen
                // order and drops duplicates. For example, entries returning [A, B] and [B, C]
                // give [A, B, C].
                if (resultInstructions != null)
                {
                    foreach (var item in resultInstructions)
                    {
                        if (!retInstructions.Contains(item))
                        {
                            retInstructions.Add(item);
                        }
                    }
                }
            }

            return retInstructions;
        }

        /// <summary>
        /// 复查检查(重规则、免疫)
        /// </summary>
        private List<string> RunReexamCheck(
            ReportType reportType, IReexamRuleProcessAdapter adapter, IHistoryAdapter historyAdapter, 
            IRuleCheckNavigator navigator, RunRuleOptions options, ISampleHistory history, bool runWholeTree, string nodeId, out List<RuleRouteAction> executingActions)
        {
            // runWholeTree chooses between walking the graph onward from nodeId (NormalProcess)
            // and evaluating only that node (SpecifiedNode).
            if (null == adapter)
            {
                throw new ArgumentNullException("adapter");
            }

            if (null == options)
            {
                throw new ArgumentNullException("options");
            }

            if (string.IsNullOrEmpty(nodeId))
            {
                throw new ArgumentNullException("nodeId");
            }

            historyAdapter = null == historyAdapter ? new EmptyHistoryAdapter() : historyAdapter;

            bool runRes = false;
            bool isSuccess = false;

            RuleTargetInfo target = RuleTargetInfo.ReportOrientTarget(reportType);
            // executingActions is assigned before the try block, so callers always receive a list,
            // even when the method returns early or throws.
            executingActions = new List<RuleRouteAction>();
            try
            {
                // A missing navigator means there are no rules to run. The result is an empty
                // instruction list, which counts as success, not as a failure.
                if (null == navigator)
                {
                    isSuccess = true;

                    return new List<string>();
                }

                RoutingContext context = new RoutingContext(target, false, adapter, historyAdapter, navigator, options);
                if (runWholeTree)
                {
                    runRes = RunCommon(context, NavigatorCursorType.NormalProcess, nodeId, null);
                }
                else
                {
                    runRes = RunCommon(context, NavigatorCursorType.SpecifiedNode, nodeId, null);
                }

                if (false == runRes)
                {
                    return null;
                }

                executingActions.AddRange(context.ExecutingActions);
                

                // The instructions are copied before the history update, so the returned list is
                // independent of the context's collection.
                List<string> suggestedRecheckInstructions = new List<string>(context.SuggestedRecheckInstructions);

                context.RuleModelsDetails.TestsIdentifier = adapter == null ? new List<string>() : adapter.GetRunRuleTestsIdentifier(reportType);

                // History is recorded with RouteResult.None, so a re-exam run stores rule details
                // and node results without recording an audit route decision.
                history.UpdateResult(context.Navigator.SpecialistID, context.Navigator.RouteGraphRevision, 
                    RouteResult.None, context.RuleModelsDetails, context.NodeResults, context.Signature);


                isSuccess = true;

                return suggestedRecheckInstructions;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess, 
                    "RuleRouteService:fail, adapter is {0}, historyAdapter is {1}, navigator is {2}, options is {3}, runWholeTree is {4}, nodeId is {5}, runRes is {6}.", 
                    adapter, historyAdapter, navigator, options, runWholeTree, nodeId, runRes);
            }
        }

        #region Calculate

        /// <summary>
        /// Evaluates a single expression outside any route graph. The context uses the non-report
        /// target and is not a dry run. An empty rule ID is passed, so rule-specific first-time
        /// variables are looked up under that empty ID.
        /// </summary>
        public RuleResult Calculate(IRuleProcessDataAccessor adapter, IHistoryAdapter historyAdapter, IRuleCheckNavigator navigator, RunRuleOptions options, IList<ExpressionElement> expression)
        {
            if (null == adapter)
            {
                throw new ArgumentNullException("adapter");
            }

            if (null == navigator)
            {
                throw new ArgumentNullException("navigator");
            }

            if (null == options)
            {
                throw new ArgumentNullException("options");
            }

            if (null == expression)
            {
                throw new ArgumentNullException("expression");
            }

            historyAdapter = null == historyAdapter ? new EmptyHistoryAdapter() : historyAdapter;

            // NoReportOrientTarget is used because no report type is supplied here. Variables that
            // read context.Target.ReportType, such as the remark, are read with that target's
            // report type.
            RuleTargetInfo target = RuleTargetInfo.NoReportOrientTarget;
            RoutingContext context = new RoutingContext(target, false, adapter, historyAdapter, navigator, options);
            return Calculate(context, expression, string.Empty);
        }

        #endregion

        #region Private

        /// <summary>
        /// Resolves the owning sample of an accessor. An accessor that is itself an ISample is
        /// returned as is, an ITest yields its Owner, and anything else yields null.
        /// </summary>
        public ISample FindSample(IRuleProcessDataAccessor ruleDataAccessor)
        {
            ISample sample = ruleDataAccessor as ISample;
            if (null != sample)
            {
                return sample;
            }

            ITest patient = ruleDataAccessor as ITest;
            if (null != patient)
            {
                return patient.Owner;
            }

            return null;
        }

        /// <summary>
        /// The shared walk loop behind every entry point. It begins the navigator at the cursor
        /// type, then alternates rule evaluation and forward steps until the navigator returns a
        /// null cursor. It then publishes recheck instructions, rule details and node results, and
        /// finally updates history when given. It returns false only for InvalidOperationException;
        /// other exceptions propagate.
        /// </summary>
        private static bool RunCommon(RoutingContext context, NavigatorCursorType cursorType, 
            object cursorExtra, ISampleHistory history)
        {
            string sampleKey = string.Empty;
            string expertID = string.Empty;
            int graphRevision = 0;
            bool isSuccess = false;

            try
            {
                IRuleProcessDataAccessor accessor = context.Adapter;
                IRuleCheckNavigator navigator = context.Navigator;

                sampleKey = null != accessor ? accessor.SampleIdentifier : string.Empty;
                expertID = navigator.SpecialistID;
                graphRevision = navigator.RouteGraphRevision;

                List<NodeResults> nodeResults = new List<NodeResults>();
                List<RuleResults> nodeRuleResults = new List<RuleResults>();

                List<object[]> finalRuleSteps = null;
                // BeginNavigateRules also prepares the first-time context for the start node.
                // ForwardAndStatCurrentNode only does that for later nodes, after a node
                // completes.
                object cursor = BeginNavigateRules(context, cursorType, cursorExtra);
                while (null != cursor)
                {
                    RuleResult result = CalculateAndStatCurrentRule(context, cursor, nodeRuleResults);

                    cursor = ForwardAndStatCurrentNode(context, cursor, result, nodeResults, nodeRuleResults, out finalRuleSteps);
                }

                // Suggested recheck instructions are written to the adapter only on live runs, and
                // only when the accessor is a full IRuleProcessAdapter. A critical-check or bare
                // data accessor that is not one keeps the instructions in the context only.
                if ((accessor is IRuleProcessAdapter) && false == context.IsDryRun)
                {
                    ((IRuleProcessAdapter)accessor).SetSuggestedRecheckInstructions(context.SuggestedRecheckInstructions);
                }

                // finalRuleSteps holds the value from the last forward step. When the navigator
                // never supplied steps, RuleModelsDetails keeps whatever the context already held.
                if (null != finalRuleSteps)
                {
                    context.RuleModelsDetails = navigator.GetRuleModelDetails(finalRuleSteps);
                }


                context.NodeResults = nodeResults;


                // When history is given, the route result is derived from context.SampleState,
                // which the audit executors set. An unexpected state throws
                // InvalidOperationException here and ends in the catch below.
                if (null != history)
                {
                    context.RuleModelsDetails.TestsIdentifier = accessor == null ? new List<string>() : accessor.GetRunRuleTestsIdentifier(context.Target.ReportType);
                    RouteResult historyResult = GetsRouteHistoryResult(context);

                    history.UpdateResult(expertID, graphRevision, historyResult, context.RuleModelsDetails, nodeResults, 
                        context.Signature);
                }


                isSuccess = true;

                return true;
            }
            catch (InvalidOperationException ex)
            {
                // Expression evaluation already swallows its own InvalidOperationException inside
                // Calculate. What reaches this catch comes from navigation, for example a null
                // rule, an unsupported action type, or an unexpected sample state.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                return false;
            }
            finally
            {
                if (false == isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("RuleRouteService.RunCommon:fail, context is {0}, cursorType is {1}, history is {2}, " +
                        "sampleKey is {3}, expertID is {4}, graphRevision is {5}, isSuccess is {6}.", 
                        context, cursorType, history, sampleKey, expertID, graphRevision, isSuccess);
                }
            }
        }

        /// <summary>
        /// Evaluates the rule at the cursor and optionally records its result in ruleStat. ruleStat
        /// is the buffer of rule results for the node currently being walked, which
        /// ForwardAndStatCurrentNode later attaches to that node.
        /// </summary>
        private static RuleResult CalculateAndStatCurrentRule(RoutingContext context, object cursor, IList<RuleResults> ruleStat)
        {
            bool needStat = false;
            string relatedRuleID = string.Empty;

            Rule currentRule = null;
            RuleResult ret = RuleResult.Unknown;
            bool isSuccess = false;

            try
            {
                needStat = false;
                // The navigator decides whether this rule counts toward the node statistics. It
                // also supplies a related rule ID, used when resolving the first-time-no-history
                // variable.
                currentRule = context.Navigator.GetsRule(cursor, out needStat, out relatedRuleID);
                if (null == currentRule)
                {
                    throw new InvalidOperationException("Navigate rule fail.");
                }

                ret = Calculate(context, currentRule.Expression, relatedRuleID);

                // Unknown results are not recorded. Otherwise Pass maps to RunResult.Pass and Fail
                // to RunResult.Fail.
                if (needStat && ret != RuleResult.Unknown)
                {
                    ruleStat.Add(new RuleResults(currentRule.ID, ret == RuleResult.Pass ? RunResult.Pass : RunResult.Fail));
                }


                isSuccess = true;

                return ret;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess, 
                    "RuleRouteService.CalculateAndStatCurrentRule:fail, context is {0}, cursor is {1}, ruleStat is {2}, needStat is {3}, relatedRuleID is {4}, " + 
                    "currentRule is {5}, ret is {6}, isSuccess is {7}.",
                    context, cursor, ruleStat, needStat, relatedRuleID, currentRule, ret, isSuccess);
            }
        }


        /// <summary>
        /// Moves the cursor on from the current rule, runs the actions the navigator returns for
        /// that step, and closes a node's statistics when the navigator reports a node result. It
        /// returns the new cursor, which is null when the walk is over.
        /// </summary>
        private static object ForwardAndStatCurrentNode(RoutingContext context, object cursor, 
            RuleResult result, List<NodeResults> nodeResults, List<RuleResults> nodeRuleResults, out List<object[]> finalRuleSteps)
        {
            string currentNodeID = string.Empty;
            string currentRootStatementID = string.Empty;
            RuleRouteStatementResult? nodeResult = default(RuleRouteStatementResult?);

            bool isSuccess = false;
            try
            {

                currentNodeID = string.Empty;
                currentRootStatementID = string.Empty;


                IRuleCheckNavigator navigator = context.Navigator;
                // Node IDs are read before Next, because Next returns the cursor for the following
                // position. The recorded node result must belong to the node that was just left.
                navigator.GetsRouteNodeInfo(cursor, out currentNodeID, out currentRootStatementID);

                RuleRouteAction[] actions = null;
                cursor = navigator.Next(cursor, result, out actions, out nodeResult, out finalRuleSteps);
                if (null != actions)
                {
                    // Actions run in the order the navigator gives them, and their boolean results
                    // are not checked here. An unsupported action type throws, and that exception
                    // ends the whole run through RunCommon.
                    Array.ForEach(actions, a => DispatchRuleActions(context, a));
                }

                // A node result means the node is finished. Its buffered rule results are attached
                // to it and the buffer is cleared, so the next node starts with an empty list.
                if (nodeResult.HasValue)
                {
                    NodeResults nodeInfo = new NodeResults(currentNodeID, currentRootStatementID, 
                        ToNodeResult(nodeResult.Value));

                    nodeInfo.IncludeRuleResults.AddRange(nodeRuleResults);
                    nodeResults.Add(nodeInfo);
                    nodeRuleResults.Clear();

                    // The first-time context is prepared for the node the cursor now points at. A
                    // null cursor, meaning the walk has ended, does nothing.
                    CheckAndPrepareNodeFirstTimeContext(context, cursor);
                }


                isSuccess = true;

                return cursor;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess,
                    "RuleRouteService.ForwardAndStatCurrentNode:fail, context is {0}, cursor is {1}, result is {2}, nodeResults is {3}, " +
                    "nodeRuleResults is {4}, currentNodeID is {5}, currentRootStatementID is {6}, nodeResult is {7}, isSuccess is {8}.",
                    context, cursor, result, nodeResults, nodeRuleResults, currentNodeID, currentRootStatementID, nodeResult, isSuccess);
            }
        }


        /// <summary>
        /// Passed to the navigator as the graph adjustment callback in BeginNavigateRules.
        /// Currently it only applies the block precondition adjustment below.
        /// </summary>
        private static void AdjustRuleRouteGraph(RuleRouteGraph graph, IRuleProcessDataAccessor adapter)
        {
            AdjustCRPBlockPrecondition(graph, adapter);
        }

        /// <summary>
        /// Disables statements that suggest the named recheck instruction when the adapter cannot
        /// supply the listed sample modes.
        /// </summary>
        private static void AdjustCRPBlockPrecondition(RuleRouteGraph graph, IRuleProcessDataAccessor adapter)
        {
            List<string> sampleModes = new List<string>() { "CRP" };
            AdjustRecheckInstructionPreconditionFalseIfCondition(sampleModes, "RecheckInstructionCRPBlock",
                graph, adapter);
        }

        /// <summary>
        /// If the adapter can supply the remaining sample modes, the graph is left untouched.
        /// Otherwise every Simple statement that suggests recheckInstruction, under any of its
        /// outcomes, gets its precondition replaced by a constant false.
        /// </summary>
        internal static void AdjustRecheckInstructionPreconditionFalseIfCondition(List<string> sampleModes, 
            string recheckInstruction, RuleRouteGraph graph, IRuleProcessDataAccessor adapter)
        {
            if (adapter.CanGetRemainModes(sampleModes))
            {
                return;
            }

            RuleRouteStatementCollection statements = graph.Statements;
            if (null == statements)
            {
                return;
            }

            // Only Simple statements are inspected. Statements of other types keep their
            // preconditions even if they carry the same instruction.
            IEnumerable<RuleRouteStatement> ifs = statements.Statements.Where(s => s.Type == RuleRouteStatementType.Simple);
            foreach (RuleRouteStatement @if in ifs)
            {
                Dictionary<RuleRouteStatementResult, IList<RuleRouteAction>> actions = @if.Actions;
                if (null != actions)
                {
                    // Actions from every outcome of the statement are flattened together. An
                    // instruction suggested under either a pass or a fail branch disables the
                    // whole statement.
                    IEnumerable<RuleRouteAction> arrSuggested = actions
                        .SelectMany(action => action.Value)
                        .Where(a => a.Type == RuleRouteActionWords.AddSuggestedRecheckInstruction);
                    if (arrSuggested.Count() > 0)
                    {
                        if (arrSuggested.Select(i => i.Arg).Contains(recheckInstruction))
                        {
                            // The precondition is cleared before the false literal is added, so
                            // the statement's original conditions no longer apply. This changes
                            // the graph object that the navigator handed to the callback.
                            @if.Precondition.Clear();
                            @if.Precondition.Add(new ExpressionElement(ExpressionElementType.Bool, false));
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Starts the navigation for this context, handing the navigator a callback that adjusts
        /// the graph with the context's adapter. It returns the first cursor, which is null when
        /// there is nothing to walk.
        /// </summary>
        private static object BeginNavigateRules(RoutingContext context, NavigatorCursorType cursorType, object cursorExtra)
        {
            IRuleCheckNavigator navigator = context.Navigator;
            // The callback captures context.Adapter, so the mode check in the graph adjustment
            // uses the same accessor that the rules will read.
            object cursor = navigator.Begin(cursorType, cursorExtra, 
                graph => AdjustRuleRouteGraph(graph, context.Adapter));

            CheckAndPrepareNodeFirstTimeContext(context, cursor);

            return cursor;
        }

        /// <summary>
        /// 检查（当前节点）是否需要做第一次命中（包括无历史规则通过条件）的检查和规则运算；
        /// </summary>
        /// <param name="context"></param>
        /// <param name="cursor"></param>
        private static void CheckAndPrepareNodeFirstTimeContext(RoutingContext context, object cursor)
        {
            string currentNodeID = string.Empty;
            string rootStatementID = string.Empty;

            bool isSuccess = false;

            try
            {
                // A null cursor means navigation has ended, so there is no node to prepare. This
                // case counts as success.
                if (null == cursor)
                {
                    isSuccess = true;

                    return;
                }

                IRuleCheckNavigator navigator = context.Navigator;
                navigator.GetsRouteNodeInfo(cursor, out currentNodeID, out rootStatementID);

                List<NodeFirstTimeHitResult> firstTimeRuleResults = context.FirstTimeRuleResults;
                // Each node gets exactly one entry per context. A node reached again keeps its
                // first first-time results and is not evaluated a second time.
                if (firstTimeRuleResults.Any(r => r.NodeID == currentNodeID))
                {
                    isSuccess = true;

                    return;
                }

                // The entry is added even when PrepareNodeFirstTimeContext finds no rules or no
                // first-time accessor. In that case its hit list is simply empty.
                NodeFirstTimeHitResult nodeResults = new NodeFirstTimeHitResult(currentNodeID);
                PrepareNodeFirstTimeContext(context, cursor, nodeResults);
                firstTimeRuleResults.Add(nodeResults);


                isSuccess = true;

            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess,
                    "RuleRouteService.CheckAndPrepareNodeFirstTimeContext:fail, context is {0}, cursor is {1}, currentNodeID is {2}, currentRootStatementID is {3}.",
                    context, cursor, currentNodeID, rootStatementID);
            }
        }

        /// <summary>
        /// Evaluates the node's first-time rules against the context's FirstTimeAccessor and stores
        /// each hit in nodeResults. These hits are what the first-time-no-history variable reads
        /// later.
        /// </summary>
        private static void PrepareNodeFirstTimeContext(RoutingContext context, object cursor, NodeFirstTimeHitResult nodeResults)
        {
            bool hasFirstTimeRules = false;
            IRuleProcessDataAccessor firstTimeAccessor = null;
            bool isSuccess = false;
            try
            {
                IRuleCheckNavigator navigator = context.Navigator;

                // Each entry is a pair: index 0 is the condition rule and index 1 is the rule
                // evaluated when the condition passes. A null or empty list means the node has no
                // first-time rules.
                List<Rule[]> firstTimeRules = navigator.GetFirstTimeRules(cursor, nodeResults.NodeID);
                hasFirstTimeRules = firstTimeRules != null && firstTimeRules.Count > 0;
                if (false == hasFirstTimeRules)
                {
                    isSuccess = true;

                    return;
                }

                // Without a first-time accessor the rules cannot be evaluated, so the hit list
                // stays empty and the node still counts as prepared.
                firstTimeAccessor = context.FirstTimeAccessor;
                if (null == firstTimeAccessor)
                {
                    isSuccess = true;

                    return;
                }

                // A separate context is built around the first-time accessor so the rules read its
                // data. It copies target, dry-run flag, history adapter, navigator and options
                // from the current context.
                RoutingContext toFirstTimeContext = new RoutingContext(context.Target, context.IsDryRun, firstTimeAccessor,
                    context.HistoryAdapter, context.Navigator, context.Options);

                foreach (Rule[] rule in firstTimeRules)
                {
                    Rule conditionRule = rule[0];
                    Rule actionRule = rule[1];

                    RuleResult conditionResult = Calculate(toFirstTimeContext, conditionRule.Expression, string.Empty);

                    // The action rule is evaluated only when the condition rule passes. A Fail or
                    // Unknown condition leaves no hit for that pair. The hit stores the action
                    // rule's ID and its result, which may itself be Unknown.
                    if (conditionResult == RuleResult.Pass)
                    {
                        RuleResult ruleResult = Calculate(toFirstTimeContext, actionRule.Expression, string.Empty);

                        nodeResults.RuleHitResults.Add(new RuleFirstTimeHitResult()
                        {
                            RuleID = actionRule.ID,
                            Result = ruleResult
                        });
                    }
                }
                
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess,
                    "RuleRouteService.PrepareNodeFirstTimeContext:fail, context is {0}, hasFirstTimeRules is {1}, firstTimeAccessor is {2}.",
                    context, hasFirstTimeRules, firstTimeAccessor);
            }
        }

        /// <summary>
        /// Applies a suggested state taken from history. Only WaitMicroCheckAudit and
        /// WaitManualAudit are handled; any other state leaves isSuccess false, so the method
        /// returns false and logs the failure.
        /// </summary>
        private static bool SetSuggestedSampleState(ReportType reportType, IRuleProcessAdapter adapter, SampleState state)
        {
            bool setWaitMicroCheckRes = false;
            bool setWaitManualAuditRes = false;
            bool isSuccess = false;

            try
            {
                switch (state)
                {
                    case SampleState.WaitMicroCheckAudit:
                        {
                            setWaitMicroCheckRes = adapter.SetWaitMicroCheck(reportType);
                            isSuccess = setWaitMicroCheckRes;

                            break;
                        }
                    case SampleState.WaitManualAudit:
                        {
                            setWaitManualAuditRes = adapter.SetWaitManualAudit(reportType);
                            isSuccess = setWaitManualAuditRes;

                            break;
                        }
                }

                return isSuccess;
            }
            finally
            {
                if (false == isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleRouteService.SetSampleState:fail, adapter is {0}, state is {1}, setWaitMicroCheckRes is {2}, " + 
                        "setWaitManualAuditRes is {3}, isSuccess is {4}.", 
                        adapter, state, setWaitMicroCheckRes, setWaitManualAuditRes, isSuccess);
                }
            }

            
        }

        /// <summary>
        /// Turns a stored history route into the state to apply directly, or returns null when the
        /// history has no decision (None) and the rules must run.
        /// </summary>
        private static SampleState? GetsSuggestedSampleState(IRuleProcessDataAccessor accessor, RouteResult result, 
            ReportType reportType)
        {
            if (result == RouteResult.None)
            {
                return default(SampleState?);
            }

            // A forced micro check takes precedence over the stored route. Any non-None history
            // then yields WaitMicroCheckAudit.
            if (accessor.ForceMicroCheck(reportType))
            {
                return new SampleState?(SampleState.WaitMicroCheckAudit);
            }


            // RouteResult is tested as a bit flag. A stored value of ManualAudit combined with
            // MicroAudit yields WaitMicroCheckAudit, while ManualAudit alone falls through to
            // WaitManualAudit.
            if ((result & RouteResult.MicroAudit) != 0)
            {
                return new SampleState?(SampleState.WaitMicroCheckAudit);
            }

            return new SampleState?(SampleState.WaitManualAudit);
        }

        /// <summary>
        /// Derives the route result to store in history from the state left by the audit executors,
        /// adding the Rerun flag when effective rerun instructions were suggested.
        /// </summary>
        private static RouteResult GetsRouteHistoryResult(RoutingContext context)
        {
            SampleState state = context.SampleState;


            RouteResult result = RouteResult.None;        
            
            // Each known state maps to one route value. Any other state throws
            // InvalidOperationException, which RunCommon turns into a false result.
            switch (state)
            {
                case SampleState.AutoAudited:
                    {
                        result = RouteResult.AutoAudit;
                        break;
                    }
                case SampleState.WaitManualAudit:
                    {
                        result = RouteResult.ManualAudit;
                        break;
                    }
                case SampleState.WaitMicroCheckAudit:
                    {
                        result = RouteResult.MicroAudit;
                        break;
                    }
                case SampleState.None:
                    {
                        result = RouteResult.None;
                        break;
                    }
                default:
                    {
                        throw new InvalidOperationException("Unexpected sample state.");
                    }
            }

            // Rerun is ORed onto the base value. For example, a WaitManualAudit state with one
            // effective rerun instruction gives ManualAudit | Rerun, and a None state with one
            // gives Rerun alone.
            IList<string> efficRerunInstructions = 
                RecheckInstructionWords.GetAllEffectiveRerunInstructions(context.SuggestedRecheckInstructions);
            if (efficRerunInstructions.Count > 0)
            {
                result |= RouteResult.Rerun;
            }

            return result;
        }

        /// <summary>
        /// Only a Fail node result maps to RunResult.Fail. Every other statement result, whatever
        /// it is, counts as Pass.
        /// </summary>
        private static RunResult ToNodeResult(RuleRouteStatementResult nodeResult)
        {
            if (nodeResult != RuleRouteStatementResult.Fail)
            {
                return RunResult.Pass;
            }
            else
            {
                return RunResult.Fail;
            }
        }


        /// <summary>
        /// Resolves one expression variable into a value for the expression calculator. The
        /// prefixed families (parameter, alert, delta check, alert delta, check result, existence)
        /// are tried first, in order; then fixed IDs in the switch. A null return means the value
        /// is absent, and an unsupported ID throws InvalidOperationException.
        /// </summary>
        private static ExpressionElement InterpretVariable(RoutingContext context, VariableExpressionElementValue variable, string ruleID)
        {

            string id = variable.ID;

            IRuleProcessDataAccessor accessor = context.Adapter;

            string paramName = string.Empty;
            IList<AbnormalAlert> alert = null;
            bool isZScore = false;

            // The parameter is read in the unit currently configured in the options. A parameter
            // the accessor does not have yields null rather than an exception.
            if (ExpressionVariableWords.GetsParamName(id, out paramName))
            {
                string unit = context.Options.FindCurrentUnit(paramName);

                ParameterResult result = accessor.GetsParameter(paramName, unit);
                if (null == result)
                {
                    return null;
                }

                object value = result.Result;
                // The parameter named by ParaNameWords.SAA is wrapped as a calculate-only
                // ParamObject instead of a plain number or text. It bypasses the double/string
                // type check below.
                if (paramName == ParaNameWords.SAA)
                {
                    ParamObject model = new ParamObject();
                    model.Name = paramName;
                    model.Result = value;

                    ExpressionElement element = ExpressionElement
                        .CreateCalculateOnlyElement(ExpressionElementType.ParamObject, model);

                    return element;
                }

                // Only double and string results are supported. Any other result type throws
                // InvalidOperationException, which Calculate turns into Unknown.
                if (value is double)
                {
                    return new ExpressionElement(ExpressionElementType.Number, (double)value);
                }
                else if (value is string)
                {
                    return new ExpressionElement(ExpressionElementType.Text, (string)value);
                }
                else
                {
                    throw new InvalidOperationException("Parameter result not supported.");
                }
            }
            else if (ExpressionVariableWords.GetsAlert(id, out alert))
            {
                return new ExpressionElement(ExpressionElementType.Bool, accessor.GetsAlert(alert));
            }
            else if (ExpressionVariableWords.GetsDeltaCheck(id, out paramName, out isZScore))
            {
                // variable.Extra is cast to int and passed as the first argument to the
                // delta-check lookup. A missing value throws RuleEngineInvalidOperationException,
                // which Calculate turns into Unknown without logging.
                double? value = context.GetsDeltaCheck((int)variable.Extra, paramName, isZScore);
                if (false == value.HasValue)
                {
                    throw new RuleEngineInvalidOperationException("Gets delta check value fail.");
                }

                // Z_SCORE can be NaN when calculation is fail, just forward NaN to rule expression.

                return new ExpressionElement(ExpressionElementType.Number, value.Value);
            }
            else if (ExpressionVariableWords.GetsAlertDelta(id, out alert))
            {
                // The alert delta uses the same integer Extra argument as the delta check. A
                // missing value likewise ends the rule as Unknown.
                bool? value = context.GetsAlertDelta((int)variable.Extra, alert);
                if (false == value.HasValue)
                {
                    throw new RuleEngineInvalidOperationException("Gets alert delta value fail.");
                }

                return new ExpressionElement(ExpressionElementType.Bool, value.Value);
            }
            else if (ExpressionVariableWords.AllParamAlertCheckResultIDs.Contains(id))
            {
                // Check-result variables are read from the context values set by SetContextValue
                // actions. The default of true means a check that never ran counts as passed.
                return new ExpressionElement(ExpressionElementType.Bool,
                    (bool)context.GetsContextValue(id, true));
            }
            else if (ExpressionVariableWords.GetsParamExistenceName(id, out paramName))
            {
                // Existence tests use the same unit lookup as the parameter read. They return true
                // exactly when the accessor returns a non-null parameter.
                string unit = context.Options.FindCurrentUnit(paramName);
                return new ExpressionElement(ExpressionElementType.Bool,
                    null != accessor.GetsParameter(paramName, unit));
            }
            else if (ExpressionVariableWords.GetsParamDeltaCheckExistenceName(id, out paramName))
            {
                // Tests whether a non-Z-score delta-check value is available. A missing value
                // gives false here instead of the exception thrown above.
                return new ExpressionElement(ExpressionElementType.Bool,
                    context.GetsDeltaCheck((int)variable.Extra, paramName, false).HasValue);
            }



            string customParamName = string.Empty;

            SampleId sampleIdHead = null;
            TubePosition tubePosition = null;

            switch (id)
            {
                case "IDS_SCAN_PARAM_CUSTOM":
                    {
                        // For this ID, variable.Extra holds the custom parameter name. A missing
                        // custom parameter yields null, and the same double/string rule applies as
                        // for normal parameters.
                        customParamName = (string)variable.Extra;

                        CustomParamObject result = accessor.GetCustomParam(customParamName);
                        if (null == result)
                        {
                            return null;
                        }

                        object value = result.Result;
                        if (value is double)
                        {
                            return new ExpressionElement(ExpressionElementType.Number, value);
                        }
                        else if (value is string)
                        {
                            return new ExpressionElement(ExpressionElementType.Text, value);
                        }
                        else
                        {
                            throw new InvalidOperationException("Parameter result not supported.");
                        }
                    }
                case "IDS_IS_FIRST_VISIT":
                    {
                        bool isFirstVisit = context.IsFirstVisit;
                        return new ExpressionElement(ExpressionElementType.Bool, isFirstVisit);
                    }
                case "IDS_DEPARTMENT":
                    {
                        string department = accessor.PatientInfo.Department;
                        return new ExpressionElement(ExpressionElementType.Text, department);
                    }
                case "IDS_GENDER":
                    {
                        string gender = accessor.PatientInfo.Gender;
                        return new ExpressionElement(ExpressionElementType.Text, gender);
                    }
                case "IDS_AGE":
                    {
                        var patientInfo = accessor.PatientInfo;
                        return new ExpressionElement(ExpressionElementType.PatientAge, 
                            new PatientAgeExpressionElementValue(patientInfo.Age, patientInfo.AgeType));
                    }
                case "IDS_DIAGNOSIS":
                    {
                        string diagnosis = accessor.PatientInfo.Diagnosis;
                        return new ExpressionElement(ExpressionElementType.Text, diagnosis);
                    }
                case "IDS_REMARK":
                    {
                        string remark = accessor.GetRemark(context.Target.ReportType);
                        return new ExpressionElement(ExpressionElementType.Text, remark);
                    }
                case "IDS_PATIENTAREA":
                    {
                        string patientArea = accessor.PatientInfo.PatientArea;
                        return new ExpressionElement(ExpressionElementType.Text, patientArea);
                    }
                case "IDS_PATIENTTYPE":
                    {
                        string patientType = accessor.PatientInfo.PatientType;
                        return new ExpressionElement(ExpressionElementType.Text, patientType);
                    }
                case "IDS_SPECIMENTYPE":
                    {
                        string specimenType = accessor.SampleInfo.SpecimenType;
                        return new ExpressionElement(ExpressionElementType.Text, specimenType);
                    }
                case "IDS_ALL_PARAMALERTCHECK_PASS":
                    {
                        ExpressionElementType type = ExpressionElementType.Bool;
                        string[] alertIDs = ExpressionVariableWords.AllParamAlertCheckResultIDs;
                        // All returns true for every check result ID that is true or unset,
                        // because unset values default to true. An empty ID array also yields
                        // true.
                        Func<string, bool> action = alertID => (bool)context.GetsContextValue(alertID, true);
                        return new ExpressionElement(type, alertIDs.All(action));
                    }
                case "IDS_NEED_MICRO_RECHECK":
                    {
                        // True when at least one suggested recheck instruction so far counts as an
                        // effective micro-check instruction. Rules evaluated earlier in the same
                        // walk therefore affect this value.
                        IList<string> recheckMicroInstructions = 
                            RecheckInstructionWords.GetEffectiveMicroCheckInstructions(context.SuggestedRecheckInstructions);

                        return new ExpressionElement(ExpressionElementType.Bool, recheckMicroInstructions.Count > 0);
                    }
                case "IDS_SAMPLEID":
                    {
                        return new ExpressionElement(ExpressionElementType.SampleId,
                            accessor.SampleInfo.SampleID);
                    }
                case "IDS_SAMPLEID_COMPUTABLE":
                    {
                        // The sample ID counts as computable when SampleId parses a numeric tail
                        // from it. The head variable below returns the part that SampleId exposes
                        // as Head.
                        sampleIdHead = new SampleId(accessor.SampleInfo.SampleID);

                        return new ExpressionElement(ExpressionElementType.Bool,
                            sampleIdHead.Tail.HasValue);
                    }
                case "IDS_SAMPLEID_HEAD":
                    {
                        sampleIdHead = new SampleId(accessor.SampleInfo.SampleID);

                        return new ExpressionElement(ExpressionElementType.Text,
                            sampleIdHead.Head);
                    }
                case "IDS_RACKID_COMPUTABLE":
                    {
                        tubePosition = accessor.TubePosition;
                        return new ExpressionElement(ExpressionElementType.Bool,
                            tubePosition.RackID.HasValue);
                    }
                case "IDS_RACKID":
                    {
                        tubePosition = accessor.TubePosition;
                        // Without a rack ID the variable resolves to null. Otherwise the rack ID
                        // is turned into a double so it compares as a number.
                        if (tubePosition.RackID.HasValue)
                        {
                            return new ExpressionElement(ExpressionElementType.Number,
                                (double)tubePosition.RackID.Value);
                        }

                        return null;
                    }
                case ExpressionVariableWords.VariableFirstTimeNoHistoryPass:
                    {
                        // The most recently added first-time entry is used, which may be null when
                        // none exists yet. The hit is matched against ruleID, the related rule ID
                        // supplied by the navigator.
                        bool passed = NodeFirstTimeHitResult.IsFirstTimeNoHistoryPass(
                            context.FirstTimeRuleResults.LastOrDefault(), ruleID);

                        return new ExpressionElement(ExpressionElementType.Bool, passed);
                    }
            }

            throw new InvalidOperationException("Not supported variable type.");
        }

        /// <summary>
        /// Converts the expression to postfix, evaluates it with InterpretVariable resolving each
        /// variable, and maps the outcome to a rule result. Only a boolean outcome gives Pass or
        /// Fail; a number, text or null gives Unknown.
        /// </summary>
        private static RuleResult Calculate(RoutingContext context, IList<ExpressionElement> expression, string ruleID)
        {
            try
            {
                object value = ExpressionCalculateHelper.Calculate(v => InterpretVariable(context, v, ruleID), 
                    ExpressionCalculateHelper.ConvertToPostfixExpression(expression));
                if (value is bool)
                {
                    return ((bool)value) ? RuleResult.Pass : RuleResult.Fail;
                }

                return RuleResult.Unknown;

            }
            catch(RuleEngineInvalidOperationException)
            {
                // Failed delta-check lookups end here and are treated as Unknown, with nothing
                // logged.
                return RuleResult.Unknown;
            }
            catch (InvalidOperationException ex)
            {
                // Other InvalidOperationException cases, such as unsupported variables or
                // parameter types, are logged and also give Unknown. They never stop the walk.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                return RuleResult.Unknown;
            }
        }


        /// <summary>
        /// Signature shared by every action handler. It returns false when the action could not be
        /// applied.
        /// </summary>
        private delegate bool RuleActionExecutor(RoutingContext context, RuleRouteAction action);


        /// <summary>
        /// Maps each action type word to its handler. An action type missing from this map makes
        /// DispatchRuleActions throw.
        /// </summary>
        private static Dictionary<string, RuleActionExecutor> CreateRuleActionExecutorMap()
        {
            return new Dictionary<string, RuleActionExecutor>() 
            { 
                { RuleRouteActionWords.AutoAudit, new RuleActionExecutor(ExecuteAutoAudit) },
                { RuleRouteActionWords.WaitManualAudit, new RuleActionExecutor(ExecuteWaitManualAudit) },
                { RuleRouteActionWords.WaitMicroCheck, new RuleActionExecutor(ExecuteWaitMicroCheck) },
                { RuleRouteActionWords.AddMessage, new RuleActionExecutor(ExecuteAddMessage) },
                { RuleRouteActionWords.SetContextValue, new RuleActionExecutor(ExecuteSetContextValue) },
                { RuleRouteActionWords.AddSpecialistPrompt, new RuleActionExecutor(ExecuteAddSpecialistPrompt) },
                { RuleRouteActionWords.AddSuggestedRecheckInstruction, new RuleActionExecutor(ExecuteAddSuggestedRecheckInstruction)}
            };
        }


        /// <summary>
        /// Built once when the type is initialized and only read afterwards, so it is shared by all
        /// calls.
        /// </summary>
        private static Dictionary<string, RuleActionExecutor> actionExecutors = CreateRuleActionExecutorMap();

        /// <summary>
        /// Looks up the handler for the action type and runs it. A false result is logged and
        /// returned. An unknown type throws InvalidOperationException and is logged through the
        /// finally block.
        /// </summary>
        private static bool DispatchRuleActions(RoutingContext context, RuleRouteAction action)
        {
            if (null == context)
            {
                throw new ArgumentNullException("context");
            }

            if (null == action)
            {
                throw new ArgumentNullException("action");
            }

            bool executeRes = false;
            bool isSuccess = false;

            try
            {
                string type = action.Type;
                if (false == actionExecutors.ContainsKey(type))
                {
                    throw new InvalidOperationException("NotSupported action type.");
                }

                executeRes = actionExecutors[type](context, action);
                if (false == executeRes)
                {
                    return false;
                }

                isSuccess = true;

                return true;
            }
            finally
            {
                if (false == isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleRouteService.DispatchRuleActions:fail, context is {0}, action is {1}, executeRes is {2}, isSuccess is {3}."
                        , context, action, executeRes, isSuccess);
                }
            }
             
        }

        /// <summary>
        /// Applies an AutoAudit action. On a dry run it only proposes AutoAudited in the context.
        /// On a live run a forced micro check wins first, then a forced manual check, and only
        /// otherwise is the report auto-audited with the context signature.
        /// </summary>
        private static bool ExecuteAutoAudit(RoutingContext context, RuleRouteAction action)
        {
            Func<IRuleProcessAdapter, bool> func = apt =>
                {
                    bool adjustStateRes = false;

                    bool forceMicroCheck = apt.ForceMicroCheck(context.Target.ReportType);
                    bool forceManualCheck = apt.ForceManualCheck;
                    if (context.IsDryRun)
                    {
                        SampleState proposedFinalState = SampleState.AutoAudited;
                        // On dry runs the first state-setting action wins. A state already
                        // proposed by an earlier action is kept, and AutoAudited is used only if
                        // the state is still None.
                        context.SampleState = context.SampleState == SampleState.None ?
                            proposedFinalState : context.SampleState;

                        adjustStateRes = true;
                    }
                    else
                    {
                        adjustStateRes = forceMicroCheck ? apt.SetWaitMicroCheck(context.Target.ReportType) : 
                            forceManualCheck ? apt.SetWaitManualAudit(context.Target.ReportType) :
                            apt.SetAutoAudit(context.Target.ReportType, context.Signature);

                        // The state is read back from the adapter instead of assumed.
                        // context.SampleState therefore reflects whichever of the three setters
                        // actually ran.
                        context.SampleState = apt.GetReportState(context.Target.ReportType);
                    }

                    return adjustStateRes;
                };

            return ExecuteActionCommonImpl<IRuleProcessAdapter>(context, action, func);
        }

        private static bool ExecuteWaitManualAudit(RoutingContext context, RuleRouteAction action)
        {
            Func<IRuleProcessAdapter, bool> func = apt =>
                {
                    bool adjustStateRes = false;

                    bool forceMicroCheck = apt.ForceMicroCheck(context.Target.ReportType);
                    if (context.IsDryRun)
                    {
                        SampleState proposedFinalState = SampleState.WaitManualAudit;
                        context.SampleState = context.SampleState == SampleState.None ?
                            proposedFinalState : context.SampleState;

                        adjustStateRes = true;
                    }
                    else
                    {
                        // A forced micro check redirects a manual-audit action to micro check. The
                        // resulting report state is then read back into the context.
                        adjustStateRes = forceMicroCheck ?
                        apt.SetWaitMicroCheck(context.Target.ReportType) :
                        apt.SetWaitManualAudit(context.Target.ReportType);

                        context.SampleState = apt.GetReportState(context.Target.ReportType);
                    }

                    return adjustStateRes;
                };

            return ExecuteActionCommonImpl<IRuleProcessAdapter>(context, action, func);
        }

        private static bool ExecuteWaitMicroCheck(RoutingContext context, RuleRouteAction action)
        {
            Func<IRuleProcessAdapter, bool> func = apt =>
                {
                    bool adjustStateRes = false;
                    if (context.IsDryRun)
                    {
                        SampleState proposedFinalState = SampleState.WaitMicroCheckAudit;
                        context.SampleState = context.SampleState == SampleState.None ?
                            proposedFinalState : context.SampleState;

                        adjustStateRes = true;
                    }
                    else
                    {
                        // The micro-check action has no forced alternative. It always calls
                        // SetWaitMicroCheck on live runs and then records the resulting state.
                        adjustStateRes = apt.SetWaitMicroCheck(context.Target.ReportType);
                        context.SampleState = apt.GetReportState(context.Target.ReportType);
                    }

                    return adjustStateRes;
                };

            return ExecuteActionCommonImpl<IRuleProcessAdapter>(context, action, func);
        }

        /// <summary>
        /// Always succeeds and does nothing. Because it does not go through
        /// ExecuteActionCommonImpl, the action is not added to ExecutingActions.
        /// </summary>
        private static bool ExecuteAddMessage(RoutingContext context, RuleRouteAction action)
        {
            return true;
        }
        
        private static bool ExecuteSetContextValue(RoutingContext context, RuleRouteAction action)
        {
            SetContextActionArgument arg = (SetContextActionArgument)action.Arg;

            Func<IRuleProcessDataAccessor, bool> func = apt =>
                {
                    // The stored value is what RunCriticalCheck scans and what check-result
                    // variables read. A later action with the same ID is passed to the same
                    // setter.
                    context.SetsContextValue(arg.ID, arg.Val);
                    return true;
                };

            return ExecuteActionCommonImpl<IRuleProcessDataAccessor>(context, action, func);
        }

        private static bool ExecuteAddSpecialistPrompt(RoutingContext context, RuleRouteAction action)
        {
            string prompt = (string)action.Arg;
            Func<IRuleProcessAdapter, bool> func = apt =>
                {
                    // On a dry run the prompt is not written and the action still counts as a
                    // success.
                    return context.IsDryRun || apt.AddSpecialistPrompt(prompt);
                };

            return ExecuteActionCommonImpl<IRuleProcessAdapter>(context, action, func);
        }


        private static bool ExecuteAddSuggestedRecheckInstruction(RoutingContext context, RuleRouteAction action)
        {
            string instruction = RuleRouteActionWords.ToRecheckInstruction((string)action.Arg);

            // An argument that ToRecheckInstruction cannot translate returns false before
            // ExecuteActionCommonImpl, so that action is not recorded in ExecutingActions.
            bool isSuccess = false == string.IsNullOrEmpty(instruction);
            if (false == isSuccess)
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "RuleRouteService.ExecuteAddSuggestedRecheckInstruction:unrecognized recheck instruction, context is {0}, action is {1}.", 
                    context, action);

                return false;
            }

            Func<IRuleProcessDataAccessor, bool> func = apt =>
                {
                    // When the context does not support rechecks, the instruction is dropped but
                    // the action still succeeds and stays recorded in ExecutingActions.
                    if (context.SupportsRecheck)
                    {
                        context.SuggestedRecheckInstructions.Add(instruction);
                    }

                    return true;
                };

            return ExecuteActionCommonImpl<IRuleProcessDataAccessor>(context, action, func);
        }

        /// <summary>
        /// Records the action in the context, casts the context adapter to the type the handler
        /// needs, and runs the handler. If the adapter is not of that type, the handler is skipped
        /// and the result is false.
        /// </summary>
        private static bool ExecuteActionCommonImpl<TRuleAdapter>(RoutingContext context, RuleRouteAction action, 
            Func<TRuleAdapter, bool> func) where TRuleAdapter: class
        {
            TRuleAdapter adapter = default(TRuleAdapter);

            bool res = false;
            bool isSuccess = false;

            try
            {
                // Recording happens before the adapter check. An action whose handler fails, or
                // whose adapter has the wrong type, still appears in ExecutingActions and counts
                // in IsResolved.
                if (null != context && null != action)
                {
                    context.ExecutingActions.Add(action);
                }

                if (null != context)
                {
                    adapter = context.Adapter as TRuleAdapter;
                }

                if (null == adapter)
                {
                    return false;
                }

                res = func(adapter);
                if (false == res)
                {
                    return false;
                }

                isSuccess = true;

                return true;
            }
            finally
            {
                if (false == isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RuleRouteService.ExecuteActionCommonImpl:fail, context is {0}, action is {1}, " + 
                        "func is {2}, adapter is {3}, res is {4}, isSuccess is {5}.",
                        context, action, func, adapter, res, isSuccess);
                }
            }
        }


        /// <summary>
        /// 是否再次规则计算(重规则、免疫)
        /// </summary>
        /// <param name="actions"></param>
        /// <returns></returns>
        bool IsRedispatched(List<RuleRouteAction> actions)
        {
            // Returns true when any executed AddSuggestedRecheckInstruction action carries an
            // instruction that ConcernResolveStateCalculate accepts. A null or empty list returns
            // false.
            if (null == actions || actions.Count <= 0)
                return false;

            List<string> concernResolveStateInstructions = new List<string>();
            foreach (var action in actions)
            {
                if (null == action || RuleRouteActionWords.AddSuggestedRecheckInstruction != action.Type)
                {
                    continue;
                }

                string instruction = RuleRouteActionWords.ToRecheckInstruction((string)action.Arg);
                // The action argument is translated again here, the same way the executor
                // translates it. Other action types and null entries are skipped before this
                // point.
                if (RecheckInstructionWords.ConcernResolveStateCalculate(instruction))
                {
                    concernResolveStateInstructions.Add(instruction);
                }
            }

            return concernResolveStateInstructions.Count > 0;
        }


        /// <summary>
        /// 判断是否稳定？(重规则、免疫)
        /// </summary>
        bool IsResolved(List<RuleRouteAction> actions)
        {
            // A run that executed no actions is never resolved.
            if (null == actions || actions.Count <= 0)
                return false;

            // Any AutoAudit or WaitMicroCheck action settles the result. For example,
            // [WaitManualAudit] alone gives false unless a resolve-relevant recheck instruction
            // was also suggested, while [WaitManualAudit, AutoAudit] gives true.
            bool isAutoAudit = actions.Count(n => n.Type == RuleRouteActionWords.AutoAudit) > 0;
            bool isWaitMicroCheck = actions.Count(n => n.Type == RuleRouteActionWords.WaitMicroCheck) > 0;

            bool isRedispatched = IsRedispatched(actions);

            if (!isAutoAudit && !isWaitMicroCheck)
            {
                return isRedispatched;
            }

            return true;
        }


        private void RaiseRuleCalculateResolvedState(IRuleProcessDataAccessor srcAccessor, bool srcIsResolved)
        {
            EventHandler<RuleCalculateResolvedStateEventArgs> handler = null;

            try
            {
                // The handler is copied to a local before the null check, so a subscriber removed
                // between the check and the call cannot cause a null invocation.
                handler = RuleCalculateResolvedState;
                if (null != handler)
                {
                    handler(this, new RuleCalculateResolvedStateEventArgs(srcAccessor, srcIsResolved));
                }
            }
            finally
            {
                // The log entry is written whether or not anyone subscribed. An exception thrown
                // by a handler still propagates to the caller after logging.
                GenericLogger<TraceLogger>.RecordInfo(
                    "RuleRouteService.RaiseRuleCalculateResolvedState: handler is {0}, srcAccessor is {1}, srcIsResolved is {2}",
                    handler, srcAccessor, srcIsResolved);
            }
            
        }

        /// <summary>
        /// Raises Runned with the accessor, the target and the re-exam flag, using the same
        /// local-copy pattern as the resolved-state event.
        /// </summary>
        private void OnRuleRunned(IRuleProcessDataAccessor srcAccessor, RuleTargetInfo ruleTargetInfo, bool isReexamCheck)
        {
            EventHandler<RuleRunnedEventArgs> handler = null;

            try
            {
                handler = Runned;
                if (null != handler)
                {
                    handler(this, new RuleRunnedEventArgs(srcAccessor, ruleTargetInfo, isReexamCheck));
                }
            }
            finally
            {
                // Logged on every call, including when no handler is attached or a handler throws.
                GenericLogger<TraceLogger>.RecordInfo(
                    "RuleRouteService.OnRuleRunned: handler is {0}, srcAccessor is {1}, isReeaxmCheck is {2}",
                    handler, srcAccessor, isReexamCheck);
            }
        }

        #endregion
    }
}

/*
 * Carries the state of one rule run over a sample. It holds the current data accessor, history
 * adapter, navigator, options and target, plus collections that callers fill in as the run
 * proceeds: node results, recheck instructions, executing actions, first-time results and a
 * string-keyed value bag. The constructor validates its dependencies and fixes the signature and
 * recheck support once. History-based answers are computed on first use and cached per instance:
 * the first-time accessor, one history record per period, and delta and alert-change values per
 * period. IsFirstVisit, by contrast, queries the history adapter on every read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 规则运行上下文。
    /// </summary>
    public class RoutingContext
    {
        /// <summary>
        /// 构造 <see cref="RoutingContext"/> 实例。
        /// </summary>
        /// <param name="srcTarget">规则运行目标上下文。</param>
        /// <param name="srcIsDryRun">是否 DryRun 执行。</param>
        /// <param name="srcAdapter">数据适配器。</param>
        /// <param name="srcHistoryAdapter">历史数据适配器。</param>
        /// <param name="srcNavigator">规则校查导航器。</param>
        /// <param name="srcOptions">规则校查配置。</param>
        public RoutingContext(RuleTargetInfo srcTarget, bool srcIsDryRun, IRuleProcessDataAccessor srcAdapter,
            IHistoryAdapter srcHistoryAdapter, IRuleCheckNavigator srcNavigator, RunRuleOptions srcOptions)
        {
            // Every reference dependency is checked before any field is assigned, so a throwing
            // constructor never yields a partly filled context. The dry-run flag needs no check.
            if (srcTarget == null) throw new ArgumentNullException("srcTarget");
            if (srcAdapter == null) throw new ArgumentNullException("srcAdapter");
            if (srcHistoryAdapter == null) throw new ArgumentNullException("srcHistoryAdapter");
            if (srcNavigator == null) throw new ArgumentNullException("srcNavigator");
            if (srcOptions == null) throw new ArgumentNullException("srcOptions");
            target = srcTarget;
            // The signature is read from AutoAuditConfig once, here. Later changes to that setting
            // do not alter the value this context reports.
            signature = AutoAuditConfig.Signature;
            isDryRun = srcIsDryRun;
            adapter = srcAdapter;
            historyAdapter = srcHistoryAdapter;
            navigator = srcNavigator;
            options = srcOptions;
            // Recheck support is asked of the adapter once, for the target's report type at
            // construction time, and then held for the life of the context.
            supportsRecheck = adapter.SupportsRecheck(srcTarget.ReportType);
            // The lookup runs only on the first read of FirstTimeAccessor. Its result, including
            // null when no history exists, is kept and never retried. The Lazy is created without
            // thread safety, so that first read should come from one thread.
            firstTimeAccessor = new Lazy<IRuleProcessDataAccessor>(() => GetFirstTimeAccessor(), false);
        }

        /// <summary>
        /// Gets 规则运行目标上下文。
        /// </summary>
        public RuleTargetInfo Target
        {
            get
            {
                return target;
            }
        }

        /// <summary>
        /// Gets or sets 样本状态。
        /// </summary>
        internal SampleState SampleState { get { return samplestate; } set { samplestate = value; } }

        /// <summary>
        /// Gets 当前 RoutingContext 值, 用于内部节点通讯。
        /// </summary>
        internal Dictionary<string, object> ContextValue
        {
            get
            {
                return contextValue;
            }
        }
        /// <summary>
        /// Gets 当时实例规则系统签名。
        /// </summary>
        public string Signature
        {
            get
            {
                return signature;
            }
        }

        /// <summary>
        /// Gets 是否为 DryRun 执行（不真正执行动作）。
        /// </summary>
        public bool IsDryRun
        {
            get
            {
                return isDryRun;
            }
        }

        /// <summary>
        /// Gets 数据适配器。
        /// </summary>
        public IRuleProcessDataAccessor Adapter
        {
            get
            {
                return adapter;
            }
        }

        /// <summary>
        /// Gets 规则校查导航器。
        /// </summary>
        public IRuleCheckNavigator Navigator
        {
            get
            {
                return navigator;
            }
        }

        /// <summary>
        /// Gets 历史数据适配器。
        /// </summary>
        public IHistoryAdapter HistoryAdapter
        {
            get
            {
                return historyAdapter;
            }
        }

        /// <summary>
        /// Gets 规则校查配置。
        /// </summary>
        public RunRuleOptions Options
        {
            get
            {
                return options;
            }
        }

        /// <summary>
        /// Gets a value indicating whether 是否为第一次处理。
        /// </summary>
        public bool IsFirstVisit
        {
            get
            {
                // Not cached: each read asks the history adapter whether history exists within
                // options.FirstVisitThreshold for the target's report type, and returns true when
                // it does not.
                return !historyAdapter.ExistsHistoryAdapter(adapter, target.ReportType, options.FirstVisitThreshold);
            }
        }

        /// <summary>
        /// Gets or Sets 运行模式。
        /// </summary>
        public BloodRoutineRuleModelDetails RuleModelsDetails
        {
            get
            {
                return ruleModesDetails;
            }
            set
            {
                ruleModesDetails = value;
            }
        }


        /// <summary>
        /// Gets or Sets 规则结果。
        /// </summary>
        public List<NodeResults> NodeResults
        {
            get
            {
                return nodeResults;
            }
            set
            {
                nodeResults = value;
            }
        }

        /// <summary>
        /// Gets 是否支持复检。
        /// </summary>
        public bool SupportsRecheck
        {
            get
            {
                return supportsRecheck;
            }
        }

        /// <summary>
        /// Gets 建议复检原因。
        /// </summary>
        public IList<string> SuggestedRecheckInstructions
        {
            get
            {
                return suggestedRecheckInstructions;
            }
        }

        /// <summary>
        /// Gets 当前动作执行序列。
        /// </summary>
        public List<RuleRouteAction> ExecutingActions
        {
            get
            {
                return executingActions;
            }
        }


        /// <summary>
        /// Gets 当前首次处理。
        /// </summary>
        public IRuleProcessDataAccessor FirstTimeAccessor
        {
            get
            {
                // Triggers GetFirstTimeAccessor on first access and may return null when no
                // first-time history was found.
                return firstTimeAccessor.Value;
            }
        }

        /// <summary>
        /// Gets 第一次规则命中。
        /// </summary>
        public List<NodeFirstTimeHitResult> FirstTimeRuleResults
        {
            get
            {
                return firstTimeRuleResults;
            }
        }



        /// <summary>
        /// 获取当前第一次命中历史。
        /// </summary>
        /// <returns> 返回数据访问器。</returns>
        private IRuleProcessDataAccessor GetFirstTimeAccessor()
        {
            var firstTimeRange = options.FirstTimeHitRange;
            // Requests a single history record within options.FirstTimeHitRange with the last flag
            // set to true. Delta and alert lookups go through PrepareHistoryProcessAdapters, which
            // passes false and their own period.
            var historyAll = historyAdapter.GetsHistoryAdapters(adapter, target.ReportType, firstTimeRange, 1, true);
            // A null or empty list yields null; otherwise only the first returned record is used.
            var firstAccessor = historyAll != null && historyAll.Count > 0 ? historyAll[0] : null;
            return firstAccessor;
        }


        /// <summary>
        /// 添加或修改一个上下文值。
        /// </summary>
        /// <param name="id"> 值 ID。</param>
        /// <param name="val">值。</param>
        public void SetsContextValue(string id, object val)
        {
            // Empty ids and null values are rejected, so the bag never holds a null value.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }
            if (val == null)
            {
                throw new ArgumentNullException("val");
            }
            // Indexer assignment overwrites an existing id instead of throwing, as Add would.
            contextValue[id] = val;
        }

        /// <summary>
        /// 获取上下文值，如果不存在则返回默认值。
        /// </summary>
        /// <param name="id">值 ID。</param>
        /// <param name="defaultValue"> 默认值。</param>
        /// <returns>返回查找结果。</returns>
        public object GetsContextValue(string id, object defaultValue)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }
            // A null default is rejected as well. Together with SetsContextValue, this means the
            // method never returns null.
            if (defaultValue == null)
            {
                throw new ArgumentNullException("defaultValue");
            }
            if (!contextValue.ContainsKey(id))
            {
                return defaultValue;
            }
            return contextValue[id];
        }



        /// <summary>
        /// 获取规则校查前后两次同一项目变化值。
        /// </summary>
        /// <param name="period">前后结果时常，单位天。</param>
        /// <param name="paramName"> 变化参数，注意需要各外仪器单位统一。</param>
        /// <param name="isCV"> 是否以 CV 方式计算。</param>
        /// <returns> 返回数值变化。</returns>
        public double? GetsDeltaCheck(int period, string paramName, bool isCV)
        {
            // Fills the caches before reading them. For example, GetsDeltaCheck(7, "WBC", true)
            // fetches the 7-day history once, computes the WBC delta once and returns its CV. A
            // later call with isCV false returns SD from the same cached value without
            // recomputing.
            PrepareDeltaValue(period, paramName);
            // The value is absent when no history record exists for the period, because
            // PrepareDeltaValue then caches nothing. A null from ComputeDeltaCheck is cached too,
            // and both cases return null.
            var deltaValue = deltaCheckValues.ContainsKey(period) && deltaCheckValues[period].ContainsKey(paramName)?deltaCheckValues[period][paramName]:null;
            if (deltaValue == null)
            {
                return null;
            }
            else
            {
                if(!isCV)
                {
                    return deltaValue.SD;
                }
                else
                {
                    return deltaValue.CV;
                }
            }
        }

        /// <summary>
        /// 获取规则校查前后两次 ALERT 变化。
        /// </summary>
        /// <param name="period">前后结果时常，单位天。</param>
        /// <param name="alerts">前后变化的警示。</param>
        /// <returns>所有 Boolean 值。</returns>
        public bool? GetsAlertDelta(int period, IList<AbnormalAlert> alerts)
        {
            PrepareAlertDelta(period, alerts);
            // A missing period entry means no history record was found, so null reports "unknown"
            // rather than "no change".
            if (!alertDeltaValues.ContainsKey(period))
            {
                return null;
            }

            // True when at least one of the given alerts changed, and false for an empty list.
            // PrepareAlertDelta has added an entry for every alert in the list, so each lookup
            // finds its key.
            return alerts.Any(a=>alertDeltaValues[period][a]);
        }
        
        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "RoutingCountext(target={0}, signature={1}, isDryRun={2}, options={3}, supportsRecheck={4})",
                new object[] {target, signature, isDryRun, options, supportsRecheck});
        }

        /// <summary>
        /// 准备历史结果集。
        /// </summary>
        /// <param name="period">处理时间，单位天。</param>
        /// <param name="isFirstTime">是否查找第一次比对历史。</param>
        void PrepareHistoryProcessAdapters(int period,bool isFirstTime=false)
        {
            // One lookup per period. A null result is stored as well, so a period without history
            // is not queried again. Both callers use the default isFirstTime of false.
            if (!historyProcessAdapters.ContainsKey(period))
            {
                var processes = historyAdapter.GetsHistoryAdapters(adapter, target.ReportType, period, 1, isFirstTime);
                // Only the first returned record is kept for comparisons.
                var historyProcess = processes != null && processes.Count > 0?processes[0]:null;
                historyProcessAdapters.Add(period, historyProcess);
            }
        }

        /// <summary>
        /// 准备比对值结果。
        /// </summary>
        /// <param name="period">比对历史时间，单位天。</param>
        /// <param name="paramName">参数名字。</param>
        void PrepareDeltaValue(int period, string paramName)
        {
            PrepareHistoryProcessAdapters(period);
            // The key is always present after the preparation call, so null here means the history
            // lookup found no record.
            var historyProcess = historyProcessAdapters.ContainsKey(period) ? historyProcessAdapters[period] : null;
            if (historyProcess == null)
            {
                return;
            }
            if (!deltaCheckValues.ContainsKey(period))
            {
                deltaCheckValues.Add(period, new Dictionary<string, DeltaCheckValue>());
            }
            if (!deltaCheckValues[period].ContainsKey(paramName))
            {
                // The unit comes from the options and is null when CurrentUnits is unset or has no
                // entry for the parameter.
                var currentUnit = options.FindCurrentUnit(paramName);
                // Computed once per period and parameter pair from the current accessor and the
                // cached history record, then reused by later calls.
                deltaCheckValues[period].Add(paramName, DeltaCheckComputeService.ComputeDeltaCheck(adapter, historyProcess, paramName, currentUnit));
            }
        }

        /// <summary>
        /// 准备 ALERTS 变化。
        /// </summary>
        /// <param name="period"> 比对历史时间，单位天。</param>
        /// <param name="alerts"> 变化的警示。</param>
        void PrepareAlertDelta(int period, IList<AbnormalAlert> alerts)
        {
            PrepareHistoryProcessAdapters(period);
            var historyProcess = historyProcessAdapters.ContainsKey(period) ? historyProcessAdapters[period] : null;
            if (historyProcess == null)
            {
                return;
            }
            if (!alertDeltaValues.ContainsKey(period))
            {
                alertDeltaValues.Add(period, new Dictionary<AbnormalAlert, bool>());
            }

            // The one-element array is reused so that each GetsAlert call asks about exactly one
            // alert, on both the current and the history accessor.
            AbnormalAlert[] oneAlert = new AbnormalAlert[1];
            foreach (var alert in alerts)
            {
                // Alerts already compared for this period are skipped, so duplicates in the list
                // and repeated calls reuse the first comparison.
                if(!alertDeltaValues[period].ContainsKey(alert))
                {
                    oneAlert[0] = alert;
                    var current = adapter.GetsAlert(oneAlert);
                    var history = historyProcess.GetsAlert(oneAlert);
                    // Records true when the current and history results compare unequal with the
                    // != operator.
                    alertDeltaValues[period][alert] = current != history;
                }
            }
        }

        bool isDryRun;
        IRuleProcessDataAccessor adapter;
        IHistoryAdapter historyAdapter;
        IRuleCheckNavigator navigator;
        SampleState samplestate;
        RunRuleOptions options;
        bool supportsRecheck;
        Lazy<IRuleProcessDataAccessor> firstTimeAccessor;
        RuleTargetInfo target = new RuleTargetInfo();
        string signature = string.Empty;
        /// <summary>
        /// Keyed by period in days. A null value marks a period for which no history record was
        /// found.
        /// </summary>
        Dictionary<int, IRuleProcessDataAccessor> historyProcessAdapters = new Dictionary<int, IRuleProcessDataAccessor>();
        /// <summary>
        /// Period in days, then parameter name, then the computed delta value, which may be null.
        /// </summary>
        Dictionary<int, Dictionary<string, DeltaCheckValue>> deltaCheckValues = new Dictionary<int, Dictionary<string, DeltaCheckValue>>();
        /// <summary>
        /// Period in days, then alert, then whether that alert differs between the current and the
        /// history record.
        /// </summary>
        Dictionary<int, Dictionary<AbnormalAlert, bool>> alertDeltaValues = new Dictionary<int, Dictionary<AbnormalAlert, bool>>();
        BloodRoutineRuleModelDetails ruleModesDetails = new BloodRoutineRuleModelDetails();
        List<NodeResults> nodeResults = new List<NodeResults>();
        /// <summary>
        /// Shared value bag through which nodes pass values to one another. It is written by
        /// SetsContextValue and read by GetsContextValue or ContextValue.
        /// </summary>
        Dictionary<string, object> contextValue = new Dictionary<string, object>();
        List<string> suggestedRecheckInstructions = new List<string>();
        List<RuleRouteAction> executingActions = new List<RuleRouteAction>();
        List<NodeFirstTimeHitResult> firstTimeRuleResults = new List<NodeFirstTimeHitResult>();
    }
}

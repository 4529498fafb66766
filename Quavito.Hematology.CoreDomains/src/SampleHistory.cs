/*
 * Keeps one sample's completion history as two ordered lists: routing results (routes) and
 * completion actions (acts). Every public method that reads or changes these lists does so under
 * lock(this); the private helpers rely on the caller already holding that lock, and the Routes and
 * Action properties hand out and take in cloned copies. Routes are appended with a 1-based
 * sequence number, and actions are appended only after duplicate checks. Lookup methods match
 * stored routes against test identifiers or pick out auto-audit and forced micro-check results.
 * The timing methods pick pairs of actions and measure the gap between them in minutes through
 * CalculateUseTime and QueryAuditBeforeReport.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本完成历史记录。
    /// </summary>
	internal class SampleHistory : EntityObjectRoot<string>, ISampleHistory
    {
		#region Fields
        /// <summary>
        /// Routing results in the order UpdateResult appended them; each route's sequence number is
        /// its position plus one.
        /// </summary>
        private List<HistoryRoute> routes;
        /// <summary>
        /// Completion actions in the order they were recorded; the timing methods depend on this
        /// order, and acts[0] is treated as the earliest event.
        /// </summary>
        private List<HistoryAction> acts;
        /// <summary>
        /// Holds the same key passed to the base class; every new HistoryAction is tagged with it.
        /// </summary>
        private string sampleKey;
		#endregion

        #region Constructors
        /// <summary>
        /// 使用指定的标识初始化 <see cref="SampleHistory"/> 类的新实例。
        /// </summary>
        /// <param name="key">指定的标识。</param>
        public SampleHistory(string key)
            : base(key)
        {
            acts = new List<HistoryAction>();
            sampleKey = key;
            routes = new List<HistoryRoute>();
        }
        #endregion 

        /// <summary>
        /// 获取或设置样本的路由信息。
        /// </summary>
        public List<HistoryRoute> Routes
        {
            get
            {
                lock (this)
                {
                    // Each route is cloned, so changes a caller makes to the returned list or its
                    // items do not reach the stored history.
                    return routes.Select(r => (HistoryRoute)r.Clone()).ToList();
                }
            }
            internal set
            {
                lock (this)
                {
                    // The incoming routes are cloned, so the caller keeps no handle into the
                    // stored list; a null value makes Select throw ArgumentNullException.
                    this.routes = value.Select(r => (HistoryRoute)r.Clone()).ToList();
                }
            }
        }

        /// <summary>
        /// 获取或设置样本的动作信息。
        /// </summary>
        public List<HistoryAction> Action
        {
            get
            {
                lock (this)
                {
                    // Same copy-out rule as Routes: callers get clones, never the stored action
                    // objects.
                    return acts.Select(hitoryAction => (HistoryAction)hitoryAction.Clone()).ToList();
                }
            }
            internal set
            {
                lock (this)
                {
                    // Clones the incoming actions, just as the Routes setter does.
                    this.acts = value.Select(hitoryAction => (HistoryAction)hitoryAction.Clone()).ToList();
                }
            }
        }

        /// <summary>
        /// 获取上次路由的强制镜检规则节点下的规则信息。
        /// </summary>
        public List<HistoryRule> GetForceMicroCheckHistoryRules()
        {
            // Stays empty when there are no routes or when the last route has no ForceMicroCheck
            // node.
            List<HistoryRule> microCheckRules = new List<HistoryRule>();
            // Iterates a cloned snapshot and gathers rules from the last route only, taking only the
            // first ForceMicroCheck node of that route.
            foreach (HistoryRoute route in Routes.AsEnumerable().Reverse().Take(1))
            {
                foreach (HistoryNode node in route.Nodes)
                {
                    // The break stops the search at the first matching node, so rules from any
                    // later node with the same id are ignored.
                    if (node.NodeId == "ForceMicroCheck")
                    {
                        microCheckRules.AddRange(node.Rules);
                        break;
                    }
                }
            }
            return microCheckRules;
        }

        /// <summary>
        /// 获取通过规则的详细信息。
        /// </summary>
        /// <param name="autoAuditRoute">返回的历史路由信息。</param>
        public RouteResult GetAutoAuditHistoryRoute(out HistoryRoute autoAuditRoute)
        {
            // Reads the field directly, without a lock or a clone, so the caller gets the stored
            // route itself; the oldest route whose exit is not None wins. TryAddAutoAuditAction
            // calls this while already holding the lock, which the same thread can take again.
            autoAuditRoute = routes.FirstOrDefault(r => RouteResult.None != r.RouteExit);
            if (autoAuditRoute != null)
            {
                return autoAuditRoute.RouteExit;
            }
            // Reached when there are no routes or every route exited with None; autoAuditRoute is
            // then null.
            return RouteResult.None;
        }

        /// <summary>
        /// 获得历史路由记录。
        /// </summary>
        /// <param name="identifiers">检验项标识列表。</param>
        /// <returns>历史路由信息列表</returns>
        public List<HistoryRoute> GetMatchedHistoryRoute(List<string> identifiers)
        {
            if (identifiers == null)
            {
                throw new ArgumentNullException("tests");
            }

            // An empty request matches nothing, not even routes with an empty identifier list.
            if (identifiers.Count == 0)
            {
                return new List<HistoryRoute>();
            }
            try
            {
                lock (this)
                {
                    // Both sides are sorted, so order does not matter: input [WBC, RBC] matches a
                    // route holding [RBC, WBC]. SequenceEqual still counts repeats, so [RBC, RBC]
                    // does not match [RBC].
                    List<string> inputIdentifierList = identifiers.OrderBy(i => i).ToList();
                    //查询标识完全匹配的历史路由
                    foreach (HistoryRoute route in routes)
                    {
                        // A null identifier list is treated as empty here. Because the input is
                        // not empty at this point, such a route can never be an exact match.
                        List<string> historyRuleTestIdentifierList = (route.BRRuleModelDetails.TestsIdentifier ?? new List<string>()).OrderBy(t => t).ToList();
                        if (inputIdentifierList.SequenceEqual<string>(historyRuleTestIdentifierList))
                        {
                            // Only the first exact match is returned, even if later routes match
                            // as well.
                            return new List<HistoryRoute> { route };
                        }
                    }

                    //如果查询历史路由的输入项标识列表与当前输入不一致，尝试Bypass：包含任意一个输入标识的路由记录（输入路由为空时）
                    List<HistoryRoute> foundRoutes = new List<HistoryRoute>();
                    // Fallback when no route matched exactly. A route qualifies if it contains any
                    // input identifier or has an empty, non-null identifier list; routes with a
                    // null list are skipped here.
                    foreach (string targetIdentifier in inputIdentifierList)
                    {
                        foreach (HistoryRoute route in routes)
                        {
                            List<string> historyRuleTestIdentifierList = route.BRRuleModelDetails.TestsIdentifier;
                            if (historyRuleTestIdentifierList != null)
                            {
                                if (historyRuleTestIdentifierList.Contains(targetIdentifier) || historyRuleTestIdentifierList.Count == 0)
                                {
                                    // A route that contains two of the input identifiers is added
                                    // once for each, and an empty-list route is added once per
                                    // input identifier.
                                    foundRoutes.Add(route);
                                }
                            }
                        }
                    }

                    // Removes those repeats. The result keeps the order in which routes were first
                    // found: by sorted identifier, then by route order.
                    return foundRoutes.Distinct().ToList();
                }
            }
            catch (Exception e)
            {
                // Every exception is logged. Critical ones are rethrown; the rest fall through to
                // the empty list below, so the caller cannot tell a failure from having no match.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }

            return new List<HistoryRoute>();
        }

        /// <summary>
        /// 更新复查结果（规则命中结果模型化版本）
        /// </summary>
        /// <param name="expertId">知识图谱ID</param>
        /// <param name="graphVersion">知识图谱版本</param>
        /// <param name="routeExit">路由结果</param>
        /// <param name="ruleModels">规则知识输入结果模型</param>
        /// <param name="nodeResults">其他节点命中结果</param>
        /// <param name="auditorFullName">全名</param>
        public void UpdateResult(string expertId, int graphVersion, RouteResult routeExit, BloodRoutineRuleModelDetails ruleModels, List<NodeResults> nodeResults, string auditorFullName)
        {
            lock (this)
            {
                // Sequence number is Count + 1 taken inside the lock, so the first route gets 1
                // and two concurrent calls cannot get the same number.
                routes.Add(new HistoryRoute(Identifier, expertId, graphVersion, routeExit, ruleModels, nodeResults, this.routes.Count + 1));             
            }
        }

        /// <summary>
        /// 添加自动审核信息。
        /// </summary>
        /// <param name="historyActionDetail">样本完成动作的关联信息。</param>
        /// <param name="auditorName">用户名。</param>
        /// <returns>如果成功添加了自动审核动作，返回true，否则返回false。</returns>
        public bool TryAddAutoAuditAction(HistoryActionDetail historyActionDetail, string auditorName)
        {
            if (auditorName == null)
            {
                throw new ArgumentNullException("auditorName");
            }

            if (null == historyActionDetail)
            {
                throw new ArgumentNullException("historyActionDetail");
            }

            // Declared outside the try so that the finally block can log them whichever way the
            // method ends.
            RouteResult routeExit = RouteResult.None;
            HistoryAction autoAuditAction = null;

            try
            {
                lock (this)
                {
                    // An auto-audit action is allowed only if the first route with a non-None exit
                    // reports a complete run according to RouteResultHelper.
                    routeExit = GetAutoAuditHistoryRoute(out HistoryRoute r);
                    if (!RouteResultHelper.HasCompleteRun(routeExit))
                    {
                        return false;
                    }

                    // Only one AutoAudited action is ever recorded. A second call returns false
                    // and leaves the history unchanged.
                    autoAuditAction = acts.FirstOrDefault(a => a.Action == SampleDoneAction.AutoAudited);
                    if (autoAuditAction != null)
                    {
                        return false;
                    }

                    // The action time comes from DateTimeHelper.Now, not from the caller.
                    acts.Add(new HistoryAction(sampleKey, 
                        historyActionDetail, this.acts.Count + 1, SampleDoneAction.AutoAudited, auditorName, DateTimeHelper.Now));
                    return true;
                }
            }
            finally
            {
                // Runs on every exit from the try, including early returns and exceptions.
                // autoAuditAction holds an action that already existed, so it logs null when a new
                // action was just added.
                GenericLogger<TraceLogger>.RecordInfo("SampleHistory.TryAddAutoAuditAction:finished, auditorName is {0}, routeExit is {1}, autoAuditAction is {2}.",
                    auditorName, routeExit, autoAuditAction);
            }
        }

        /// <summary>
        /// 更新执行动作行为，一般是分析仪上传的动作信息。
        /// </summary>
        /// <param name="historyActionDetail">样本完成动作的关联信息</param>
        /// <param name="act">动作类型</param>
        /// <param name="actor">动作的执行者</param>
        /// <param name="time">动作的执行时间</param>
        /// <returns>如果传入参数是新的事件而没有在当前的样本对象上发现，则返回true；
        /// 如果事件重复了则返回false，说明本次调用没有修改样本对象。</returns>
        public bool UpdateResult(HistoryActionDetail historyActionDetail, SampleDoneAction act, string actor, DateTime time)
        {
            if (null == historyActionDetail)
            {
                throw new ArgumentNullException("historyActionDetail");
            }

            HistoryAction found = null;

            try
            {
                lock (this)
                {
                    // An action counts as a duplicate only if kind, time and detail all match; the
                    // detail is compared with the == operator. The same kind at a different time
                    // is recorded as a new action.
                    found = acts.FirstOrDefault(a => a.Action == act && a.ActTime == time
                        && a.ActionDetail == historyActionDetail);
                    if (found != null)
                    {
                        return false;
                    }
                    acts.Add(new HistoryAction(sampleKey, historyActionDetail, this.acts.Count + 1, act, actor, time));
                    return true;
                }
            }
            finally
            {
                // Logs only the duplicate case. Successful additions and exceptions leave found
                // null and are not logged.
                bool isExisted = found != null;
                if (isExisted)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SampleHistory.UpdateResult:unexpected, act is {0}, actor is {1}, time is {2}, found is {3}.",
                        act, actor, time, found);
                }
            }
        }

        /// <summary>
        /// 更新重测历史
        /// </summary>
        public bool UpdateReorderHistory(HistoryActionDetail historyActionDetail, SampleDoneAction act, string actor, DateTime time)
        {
            // A reorder without an analyze mode is rejected before any duplicate check, and the
            // history is left unchanged.
            if (historyActionDetail == null || string.IsNullOrEmpty(historyActionDetail.AnalyzeMode))
            {
                return false;
            }

            return UpdateResult(historyActionDetail, act, actor, time);
        }

        /// <summary>
        /// 判断当前历史记录中是否存在指定的样本完成动作。
        /// </summary>
        /// <param name="action">样本完成动作。</param>
        /// <returns>如果存在，则返回true，否则返回false。</returns>
        public bool HasHistory(SampleDoneAction action)
        {
            lock (this)
            {
                return acts.Any(a => a.Action == action);
            }
        }

        /// <summary>
        /// 获取样本总处理时间
        /// UseTime总处理时间=审核时间-新增分杯时间（包括主动分杯和提前分杯）。
        /// </summary>
        /// <returns>样本总处理时间对象。</returns>
        public KeyValuePair<RegionType, double> GetTotalUseTime()
        {
            lock (this)
            {
                RegionType regionType = RegionType.Total;
                
                // Uses the first recorded action of any kind as the start time, whatever that
                // action is.
                HistoryAction action1 = acts.Count > 0 ? acts[0] : null;//首次的时间，兼容老版本无分分杯历史的情况
                HistoryAction action2 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Reported);

                // Gives -1 when there is no Reported action. In that case QueryAuditBeforeReport
                // also gets null, so no correction is applied below.
                double useTime = CalculateUseTime(action1, action2);

                HistoryAction auditBeforeReport = QueryAuditBeforeReport(action2);
                // When the audit was automatic, the Collect/Scan-to-audit gap is subtracted.
                // Example: acts[0] at 0 min, Collect at 10, AutoAudited at 25, Reported at 30
                // gives 30 - (25 - 10) = 15.
                if (auditBeforeReport != null && auditBeforeReport.Action == SampleDoneAction.AutoAudited)
                {
                    HistoryAction preCollectAction = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Collect || p.Action == SampleDoneAction.Scan);
                    double tempUseTime = CalculateUseTime(preCollectAction, auditBeforeReport);
                    // A negative gap, such as -1 when there is no Collect or Scan action, leaves
                    // the total unchanged.
                    if (tempUseTime >= 0)
                    {
                        useTime -= tempUseTime;
                    }
                }

                return new KeyValuePair<RegionType, double>(regionType, useTime);
            }
        }

        /// <summary>
        /// 获取样本签收用时
        /// </summary>
        public KeyValuePair<RegionType, double> GetSignUseTime()
        {
            lock (this)
            {
                RegionType regionType = RegionType.Sign;
                // Uses only the first Sign and the first Analyzed action; later repeats of either
                // do not affect the result.
                HistoryAction action1 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Sign);
                HistoryAction action2 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Analyzed);
                double useTime = CalculateUseTime(action1, action2);
                return new KeyValuePair<RegionType, double>(regionType, useTime);
            }
        }

        /// <summary>
        /// 获取分配样本用时//分杯管
        /// </summary>
        public KeyValuePair<RegionType, double> GetCollect2AnalyzeUseTime()
        {
            lock (this)
            {
                RegionType regionType = RegionType.Analyze;
                HistoryAction action1 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Sign);
                // Measures from Sign to the first Collect or Scan action, whichever comes first in
                // the list.
                HistoryAction action2 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Collect || p.Action == SampleDoneAction.Scan);
                double useTime = CalculateUseTime(action1, action2);
                return new KeyValuePair<RegionType, double>(regionType, useTime);
            }
        }

        /// <summary>
        /// 获取锁分用时
        /// </summary>
        public KeyValuePair<RegionType, double> GetSign2AnalyzeUseTime()
        {
            lock (this)
            {
                RegionType regionType = RegionType.Analyze;
                HistoryAction action1 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Analyzed);
                // Start and end are Analyzed then Collect/Scan, so the result is negative when
                // collection happened before analysis.
                HistoryAction action2 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Collect || p.Action == SampleDoneAction.Scan);
                double useTime = CalculateUseTime(action1, action2);
                return new KeyValuePair<RegionType, double>(regionType, useTime);
            }
        }

        /// <summary>
        /// 获取样本审核用时
        /// </summary>
        public KeyValuePair<RegionType, double> GetAuditUseTime()
        {
            lock (this)
            {
                RegionType regionType = RegionType.Reporte;
                HistoryAction action1 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Collect || p.Action == SampleDoneAction.Scan);
                // The audit taken is the one closest before the first Reported action. Later
                // audits and reports are ignored.
                HistoryAction action2 = QueryAuditBeforeReport(acts.FirstOrDefault(p => p.Action == SampleDoneAction.Reported));
                if (action2 != null)
                {
                    if (action2.Action == SampleDoneAction.AutoAudited)
                    {
                        // An automatic audit reports zero time under AutoAudit, without computing
                        // a gap.
                        regionType = RegionType.AutoAudit;
                        return new KeyValuePair<RegionType, double>(regionType, 0);
                    }
                    else if (action2.Action == SampleDoneAction.MicroCheckAudit)
                    {
                        regionType = RegionType.MicroCheckAudit;
                    }
                    else if (action2.Action == SampleDoneAction.ManualAudit || action2.Action == SampleDoneAction.ForceAudit)
                    {
                        regionType = RegionType.ManualAudit;
                    }
                }

                // If no audit precedes a report, action2 is null, so the result is -1 under the
                // default Reporte type. Audit kinds not listed above also keep Reporte.
                return new KeyValuePair<RegionType, double>(regionType, CalculateUseTime(action1, action2));
            }
        }

        /// <summary>
        /// 获得报告用时
        /// 报告用时=报告时间-审核通过时间
        /// </summary>
        public KeyValuePair<RegionType, double> GetReporteUseTime()
        {
            lock (this)
            {
                RegionType regionType = RegionType.Reporte;
                HistoryAction action1 = acts.FirstOrDefault(p => p.Action == SampleDoneAction.Reported);
                HistoryAction action2 = QueryAuditBeforeReport(action1);
                // The audit comes first and the report second, so the result is report time minus
                // audit time; it is -1 if either is missing.
                return new KeyValuePair<RegionType, double>(regionType, CalculateUseTime(action2, action1));
            }
        }

        /// <summary>
        /// 根据两个事件信息计算结果用时(min)
        /// </summary>
        /// <param name="action1">开始行为事件</param>
        /// <param name="action2">结束行为事件</param>
        /// <returns>返回行为事件的时间间隔(min)，返回小于0表示不存在这个时间内的2个行为事件</returns>
        private double CalculateUseTime(HistoryAction action1, HistoryAction action2)
        {
            // -1 marks a missing action. A real gap where action2 is earlier than action1 is also
            // below zero, so a negative result alone does not show which case occurred.
            double useTime = -1;
            if (action1 != null && action2 != null)
            {
                // TotalMinutes keeps fractions, so 90 seconds gives 1.5.
                useTime = (action2.ActTime - action1.ActTime).TotalMinutes;
            }

            return useTime;
        }

        /// <summary>
        /// 查询审核前的行为事件
        /// </summary>
        /// <param name="report">报告事件</param>
        /// <returns>返回审核前的行为事件</returns>
        private HistoryAction QueryAuditBeforeReport(HistoryAction report)
        {
            // Not locked here; every caller already holds the lock on this object.
            if (report != null)
            {
                //计算审核到报告的时长，审核包括人工审核、自动审核、复审、专家会诊
                for (int i = acts.IndexOf(report); i > 0; i--)
                {
                    // Walks backward from the action just before the report, so the nearest
                    // earlier audit of any of the four kinds wins. A report at index 0 has nothing
                    // before it and yields null.
                    HistoryAction tempHistoryAction = acts[i - 1];
                    if (tempHistoryAction.Action == SampleDoneAction.AutoAudited || SampleDoneAction.ManualAudit == tempHistoryAction.Action
                        || SampleDoneAction.ForceAudit == tempHistoryAction.Action || SampleDoneAction.MicroCheckAudit == tempHistoryAction.Action)
                    {
                        return tempHistoryAction;
                    }
                }
            }

            return null;
        }
    }
}

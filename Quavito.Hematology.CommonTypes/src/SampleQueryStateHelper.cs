/*
 * Extension methods drive two sample state enums. SampleQueryState is handled as bit flags.
 * InitQueryingSample sets Querying. Order or RelisFinished clear it when the LIS answer arrives
 * and merge in its failure bits. FinishCount sets QueryBreak if counting ends while the query is
 * still open. SampleState is handled as single values: FinishAnalyze and Unaudit choose the next
 * state in code, while Audit and ReviseTestItems look it up in SampleStateAttribute tables that
 * ReflectionHelper reads from the enum fields into a static dictionary; an undeclared state leaves
 * the lookups returning false or the state unchanged.
 */
using System.Linq;
using System.Collections.Generic;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// SampleQueryState类的extend方法，方便对这个enum的操作。
    /// </summary>
    public static class SampleQueryStateHelper
    {
        /// <summary>
        /// 判断当前的检测状态是否是查询的状态。
        /// </summary>
        /// <param name="state">当前的状态</param>
        /// <returns>如果是查询状态，则返回<c>true</c>。其它情况返回<c>false</c></returns>
        public static bool IsQuerying(this SampleQueryState state)
        {
            // True only when every bit of Querying is present; any other flags set alongside it,
            // such as failure bits or QueryBreak, do not change the answer.
            return (state & SampleQueryState.Querying) == SampleQueryState.Querying;
        }

        /// <summary>
        /// 是否强制出报告。
        /// </summary>
        /// <param name="state">当前的状态</param>
        /// <returns>能强制出报告则返回<c>true</c>。其它情况返回<c>false</c>。</returns>
        public static bool ForceResolve(this SampleQueryState state)
        {
            SampleQueryState queryBreak = SampleQueryState.QueryBreak;
            // Any overlap with the QueryBreak bits counts, unlike IsQuerying, which needs all of
            // them; FinishCount is what sets this bit.
            return (state & queryBreak) != 0;
        }

        /// <summary>
        /// 是否允许自动审核。
        /// </summary>
        /// <param name="state">当前的状态</param>
        /// <returns>能自动审核则返回<c>true</c>。其它情况返回<c>false</c>。</returns>
        public static bool AllowAutoAudit(this SampleQueryState state)
        {
            // Exact equality, so OK combined with any other flag, for example a leftover Querying
            // or a LIS failure bit, returns false.
            return SampleQueryState.OK == state;
        }

        /// <summary>
        /// 是否存取LIS失败。
        /// </summary>
        /// <param name="state">当前的状态</param>
        /// <returns>有LIS存取失败则返回<c>true</c>。其它情况返回<c>false</c>。</returns>
        public static bool HasLisFail(this SampleQueryState state)
        {
            // True as soon as any single bit inside LisQueryFailMask is set, so a partial failure
            // already counts.
            return (state & SampleQueryState.LisQueryFailMask) != 0;
        }

        /// <summary>
        /// 从LIS获取工作模式是否失败。
        /// </summary>
        /// <param name="state">当前的状态</param>
        /// <returns>从LIS获取工作模式失败则返回<c>true</c>。其它情况返回<c>false</c>。</returns>
        public static bool FailedToRetrieveModeFromLis(this SampleQueryState state)
        {
            // Masking first discards every non-failure flag, so Querying or QueryBreak cannot
            // affect the test below.
            SampleQueryState maskedState = state & SampleQueryState.LisQueryFailMask;
            // Every AllFailed bit must be set: a state holding only some of those failure bits
            // makes HasLisFail true but this method false.
            return (maskedState & SampleQueryState.AllFailed) == SampleQueryState.AllFailed;
        }

        /// <summary>
        /// 初始化采样的检测状态。
        /// </summary>
        /// <returns>初始化完成后的检测状态</returns>
        public static SampleQueryState InitQueryingSample()
        {
            // Starting point of a sample's query lifecycle: the query is open and no failure or
            // break bit is set yet.
            return SampleQueryState.Querying;
        }

        /// <summary>
        /// 当下达完医嘱以后，修改当前检测状态。
        /// </summary>
        /// <param name="currentState">下达医嘱前的检测状态</param>
        /// <param name="orderResult">下达医嘱时的检测状态</param>
        /// <returns>下达医嘱以后的检测状态</returns>
        public static SampleQueryState Order(this SampleQueryState currentState, SampleQueryState orderResult)
        {
            // Only the failure bits of the LIS answer are taken over; any other flag passed in
            // orderResult is dropped.
            orderResult &= SampleQueryState.LisQueryFailMask;
            // The answer arrived, so a break that FinishCount recorded while the query was open is
            // cancelled here.
            currentState &= ~SampleQueryState.QueryBreak;
            currentState &= ~SampleQueryState.Querying;
            // OR-ing keeps failure bits already in currentState, so failures from earlier calls
            // accumulate instead of being replaced; for example Querying|QueryBreak plus an answer
            // carrying one failure bit yields just that failure bit.
            currentState |= orderResult;
            return currentState;
        }

        /// <summary>
        /// 当做完一次复查以后，修改当前检测状态。
        /// </summary>
        /// <param name="currentState">复查前的检测状态</param>
        /// <param name="newOrderResult">复查获得检测模式后的检测状态</param>
        /// <returns>复查后的检测状态</returns>
        public static SampleQueryState RelisFinished(this SampleQueryState currentState, SampleQueryState newOrderResult)
        {
            // As in Order, only the failure part of the re-query answer is used.
            SampleQueryState newFail = newOrderResult & SampleQueryState.LisQueryFailMask;
            SampleQueryState modified = currentState;
            // Unlike Order, QueryBreak is not cleared, so a break recorded during counting
            // survives a re-query; only Querying is removed.
            modified &= ~SampleQueryState.Querying;
            // New failure bits are added to the old ones and never clear them.
            modified |= newFail;
            return modified;
        }

        /// <summary>
        /// 分析完成的检测状态改变。
        /// </summary>
        /// <param name="currentState">分析完成前的检测状态</param>
        /// <param name="occursBreak">如果有发生强制出报告则返回<c>true</c>，其它情况则返回<c>false</c>。</param>
        /// <returns>分析完成后的检测状态</returns>
        public static SampleQueryState FinishCount(this SampleQueryState currentState, out bool occursBreak)
        {
            // Stays false on every path that does not find the query still open.
            occursBreak = false;

            // Read before the flags are touched, so the decision is based on the state the caller
            // passed in.
            bool querying = ((currentState & SampleQueryState.Querying) == SampleQueryState.Querying);
            // Clearing first means a break from an earlier call is not carried over: the result
            // has QueryBreak only if the query is still open now.
            currentState &= ~SampleQueryState.QueryBreak;

            // Counting finished before the LIS answer came back; Querying itself is left set, so a
            // later Order or RelisFinished still closes the query.
            if (querying)
            {
                currentState |= SampleQueryState.QueryBreak;
                occursBreak = true;
            }

            return currentState;
        }

        /// <summary>
        /// 初始化SampleQueryState -> SampleQueryStateAttribute的对应集。
        /// </summary>
        private static Dictionary<SampleQueryState, SampleQueryStateAttribute> attributes 
            = ReflectionHelper.ReadStaticAttributes<SampleQueryState, SampleQueryStateAttribute>(typeof(SampleQueryState));

        /// <summary>
        /// 获取SampleQueryState中所有与医嘱结果对应的枚举值。
        /// </summary>
        public static SampleQueryState[] ValidQueryStates { get { return attributes.Keys.ToArray(); } }

        /// <summary>
        /// 检查给定的 SampleQueryState 是不是医嘱结果。
        /// </summary>
        /// <param name="state">用于检查的 SampleQueryState</param>
        /// <returns>如果是医嘱结果用的 SampleQueryState 则返回真，否则返回假。</returns>
        internal static bool IsOrderResult(this SampleQueryState state)
        {
            // The lookup uses the exact enum value, so a combination of flags that is not declared
            // as its own field has no entry and returns false.
            return attributes.ContainsKey(state) && attributes[state].IsOrderResult;
        }

        /// <summary>
        /// 检查给定的 SampleQueryState 是不是复查结果。
        /// </summary>
        /// <param name="state">用于检查的 SampleQueryState</param>
        /// <returns>如果是复查结果用的 SampleQueryState 则返回真，否则返回假。</returns>
        internal static bool IsFlagResult(this SampleQueryState state)
        {
            // Same exact-value lookup as IsOrderResult; an undeclared combination returns false.
            return attributes.ContainsKey(state) && attributes[state].IsFlag;
        }
    }

    /// <summary>
    /// SampleState类的extend方法，方便对这个enum的操作。
    /// </summary>
    public static class SampleStateHelper
    {
        /// <summary>
        /// 审核结果。
        /// </summary>
        /// <param name="state">审核前的状态</param>
        /// <param name="method">审核的方式</param>
        /// <param name="isComplete">是否是完整报告</param>
        /// <param name="error">错误原因</param>
        /// <returns>审核成功则返回审核后的状态，审核失败则返回审核前的状态并报告错误原因</returns>
        public static SampleState Audit(this SampleState state, UserAuditMethod method, bool isComplete, out UserAuditStateError error)
        {
            // Default error; each early return below either keeps it or overwrites it, and only
            // the successful path sets OK.
            error = UserAuditStateError.InvalidOperation;

            // A state whose field carries no SampleStateAttribute cannot be audited at all.
            var attribute = attributes.ContainsKey(state) ? attributes[state] : null;
            if (null == attribute)
            {
                error = UserAuditStateError.InvalidOperation;
                return state;
            }

            // Fully audited or reported states are refused here before their tables are consulted;
            // UnCompletedAudited and UnCompletedReported are not in this list and fall through to
            // the action lookup.
            if (SampleState.MicroCheckAudited == state || SampleState.AutoAudited == state || SampleState.ManualAudited == state || SampleState.Reported == state)
            {
                error = UserAuditStateError.AlreadyAudited;
                return state;
            }

            // States built with the three-argument attribute constructor have an empty table and
            // therefore always end here with LimitAudit.
            var actions = attribute.AuditActions;
            if ((null == actions) || (0 >= actions.Count))
            {
                error = UserAuditStateError.LimitAudit;
                return state;
            }

            // The order of checks decides the error: an incomplete report is rejected with the
            // attribute's NonCompleteForbidError before the audit method is looked at.
            if (attribute.RequestCompleteBeforeAudit && !isComplete)
            {
                error = attribute.NonCompleteForbidError;
                return state;
            }

            // Audit methods absent from this state's table are refused with the same error as an
            // empty table.
            if (!actions.ContainsKey(method))
            {
                error = UserAuditStateError.LimitAudit;
                return state;
            }

            error = UserAuditStateError.OK;
            // The target state comes from the attribute's table for this exact method.
            return actions[method];
        }

        /// <summary>
        /// 解除审核后，样本将要修改到目标状态。
        /// </summary>
        /// <param name="state">将要接触审核的状态</param>
        /// <param name="isCompleted">是否是完整性报告</param>
        /// <param name="unauditing">是否是撤销审核</param>
        /// <returns>经解除审核后能修改到的状态</returns>
        public static SampleState Unaudit(this SampleState state, bool isCompleted, out bool unauditing)
        {
            unauditing = false;
            // Allowed from any state whose attribute marks WaitReport, and from the two reported
            // states; every other state, including audited-but-unreported ones without WaitReport,
            // stays as it is.
            bool canUnaudit = IsWaitingForReport(state) || SampleState.Reported == state || SampleState.UnCompletedReported == state;
            if (!canUnaudit)
            {
                return state;
            }

            // Set only after the check, so callers can tell a real unaudit from a returned
            // unchanged state.
            unauditing = true;

            // The target ignores the previous state: an incomplete report always goes back to
            // UnCompleted, a complete one to WaitManualAudit.
            if (!isCompleted)
            {
                return SampleState.UnCompleted;
            }

            return SampleState.WaitManualAudit;
        }

        /// <summary>
        /// 分析完成以后样本状态的变化。
        /// </summary>
        /// <param name="state">将要接受分析结果的样本状态</param>
        /// <param name="isCompleted">是否是完整性报告</param>
        /// <returns>分析完成以后样本的状态</returns>
        public static SampleState FinishAnalyze(this SampleState state, bool isCompleted)
        {
            // Only fresh states move forward; for example a complete result on UnCompleted gives
            // Completed, while a complete result on an audited state leaves it audited.
            if (isCompleted)
            {
                // 0 covers a default value that may not equal Initial, so an unset state is
                // treated like Initial.
                return ((0 == state) || (state == SampleState.Initial) || (SampleState.UnCompleted == state)) ? SampleState.Completed : state;
            }
            else
            {
                // An incomplete result never downgrades: Completed or any later state is returned
                // unchanged.
                return (((0 == state) || (state == SampleState.Initial)) ? SampleState.UnCompleted : state);
            }
        }

        /// <summary>
        /// 测试项目改变导致样本状态的变化
        /// </summary>
        /// <param name="state">需要预测的样本状态</param>
        /// <param name="oldCompleted">更改之前的是否完整性报告</param>
        /// <param name="newCompleted">更改之后的是否完整性报告</param>
        /// <returns>经过更改修改测试项目以后的样本状态</returns>
        public static SampleState ReviseTestItems(this SampleState state, bool oldCompleted, bool newCompleted)
        {
            // The pair of completeness flags is reduced to one action key for the attribute table.
            ReviseReportTestItemAction action;
            // Complete before and incomplete after, meaning items were added to a finished report.
            if (oldCompleted && !newCompleted)
            {
                action = ReviseReportTestItemAction.AddTestItemOnCompleteReport;
            }
            else if (!oldCompleted && newCompleted)
            {
                action = ReviseReportTestItemAction.RemoveTestItemToCompleteReport;
            }
            else
            {
                // Unchanged completeness still maps to None and is looked up, so an attribute
                // could define a transition for it.
                action = ReviseReportTestItemAction.None;
            }

            var attributre = attributes.ContainsKey(state) ? attributes[state] : null;
            var actions = attributre == null ? null : attributre.ReviseTestItemsAction;
            // No attribute, a null table or no entry for the action all leave the state unchanged.
            if ((null == actions) || (!actions.ContainsKey(action)))
            {
                return state;
            }

            return actions[action];
        }

        /// <summary>
        /// 样本是否允许客户操作
        /// </summary>
        /// <param name="state">需要判定的样本状态</param>
        /// <returns><c>true</c>：样本可以被客户操作；<c>false</c>答案不可以被客户操作</returns>
        public static bool IsUserAccessable(this SampleState state)
        {
            // Undeclared states are treated as not accessible to the user.
            return attributes.ContainsKey(state) && attributes[state].IsUserAccessable;
        }

        /// <summary>
        /// 样本需要通过手动审核
        /// </summary>
        /// <param name="state">测试样本状态</param>
        /// <returns>是否要通过手动审核操作</returns>
        public static bool NeedManualAudit(this SampleState state)
        {
            // Undeclared states are treated as not needing a manual audit.
            return attributes.ContainsKey(state) && attributes[state].NeedManualAudit;
        }

        /// <summary>
        /// 检测样本是否已经完成至少一次报告的确认
        /// </summary>
        /// <param name="state">当前的样本状态</param>
        /// <param name="analyzeModeGroup">此样本的分析模式</param>
        /// <returns>如果样本已经完成至少一次的已识别报告返回<c>true</c>；否则返回<c>false</c></returns>
        public static bool IsFinishedConfirmReportState(this SampleState state, List<AnalyzeModeGroup> analyzeModeGroup)
        {
            // The argument is checked first, so a null list throws even when the state alone would
            // decide the answer.
            if (analyzeModeGroup == null)
            {
                throw new System.ArgumentNullException("analyzeModeGroup");
            }

            // Fully audited or reported states qualify regardless of the list; the two incomplete
            // states qualify only with at least one analyze mode group, so UnCompletedAudited with
            // an empty list returns false.
            return state == SampleState.ManualAudited ||
                    state == SampleState.MicroCheckAudited ||
                    state == SampleState.AutoAudited ||
                    state == SampleState.Reported ||
                    ((state == SampleState.UnCompletedAudited ||
                     state == SampleState.UnCompletedReported) && analyzeModeGroup.Count > 0);
        }

        /// <summary>
        /// 样本是否已经完全可报告。(已完成及已确定)
        /// </summary>
        /// <param name="state">当前试管的状态</param>
        /// <returns>
        /// 如果样本已经完全可报告(已完成及已确定),则返回<c>true</c>;否则返回<c>false</c>
        /// </returns>
        public static bool IsWaitingForReport(this SampleState state)
        {
            // Undeclared states are treated as not waiting for a report.
            return attributes.ContainsKey(state) && attributes[state].WaitReport;
        }

        /// <summary>
        /// 样本是否已经审核过。
        /// </summary>
        /// <param name="state">当前样本的状态</param>
        /// <returns>样本已经被过自动审核或是手动审核则返回<c>true</c>;否则返回<c>false</c>。</returns>
        public static bool IsAudited(this SampleState state)
        {
            // Broader than the AlreadyAudited check in Audit: it also counts UnCompletedAudited
            // and UnCompletedReported.
            return SampleState.ManualAudited == state || SampleState.MicroCheckAudited == state || SampleState.AutoAudited == state || SampleState.UnCompletedAudited == state || SampleState.Reported == state || SampleState.UnCompletedReported == state;
        }

        /// <summary>
        /// 样本是否已经存在报告。
        /// </summary>
        /// <param name="state">当前样本的状态</param>
        /// <returns>
        /// 如果完整性报告或非完整性报告已生成以后返回<c>true</c>；否则返回<c>false</c>
        /// </returns>
        public static bool IsReported(this SampleState state)
        {
            // Both the complete and the incomplete reported states count.
            return SampleState.Reported == state || SampleState.UnCompletedReported == state;
        }

        /// <summary>
        /// 初始化SampleState -> SampleStateAttribute的对应集。
        /// </summary>
        private static Dictionary<SampleState, SampleStateAttribute> attributes 
            = ReflectionHelper.ReadStaticAttributes<SampleState, SampleStateAttribute>(typeof(SampleState));
    }

    /// <summary>
    /// Per-field metadata on SampleState: three flags plus two transition tables, keyed by audit
    /// method and by test-item revision action, that Audit and ReviseTestItems read through the
    /// static dictionary.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    internal class SampleStateAttribute
        : System.Attribute
    {
        /// <summary>
        /// 初始化样本状态的特性。
        /// </summary>
        /// <param name="srcIsUserAccessable">该状态是否是需要检查室人员进行处理的</param>
        /// <param name="srcNeedManualAudit">该状态是否需要检查室人员点击审核的</param>
        /// <param name="srcWaitReport">该状态是否表示分析已经完毕可以生成报告的</param>
        public SampleStateAttribute(bool srcIsUserAccessable, bool srcNeedManualAudit, bool srcWaitReport)
            : this(srcIsUserAccessable, srcNeedManualAudit, srcWaitReport, new ReviseReportTestItemAction[0], new SampleState[0], new UserAuditMethod[0], new SampleState[0])
        {
        }

        /// <summary>
        /// 初始化样本状态的特性。
        /// </summary>
        /// <param name="srcIsUserAccessable">该状态是否是需要检查室人员进行处理的</param>
        /// <param name="srcNeedManualAudit">该状态是否需要检查室人员点击审核的</param>
        /// <param name="srcWaitReport">该状态是否表示分析已经完毕可以生成报告的</param>
        /// <param name="reviseActions">会引起状态发生变化的转换行为</param>
        /// <param name="statesAfterRevise">执行了转换以后的样本状态</param>
        /// <param name="auditActions">会引起状态发生变化的审核方式</param>
        /// <param name="statesAfterAudit">执行了审核以后的样本状态</param>
        public SampleStateAttribute(bool srcIsUserAccessable, bool srcNeedManualAudit, bool srcWaitReport, ReviseReportTestItemAction[] reviseActions, SampleState[] statesAfterRevise, UserAuditMethod[] auditActions, SampleState[] statesAfterAudit)
        {
            // Field initializers have already created both dictionaries, so the ForEach calls
            // below can write into them.
            this.isUserAccessable = srcIsUserAccessable;
            this.needManualAudit = srcNeedManualAudit;
            this.waitReport = srcWaitReport;
            // reviseActions and statesAfterRevise are parallel arrays: entry i maps to state i, a
            // shorter state array throws IndexOutOfRangeException, and a repeated action keeps the
            // later state.
            Enumerable.Range(0, reviseActions.Length).ToList().ForEach(i => this.reviseTestItemActions[reviseActions[i]] = statesAfterRevise[i]);
            // Same parallel-array rule for audit methods; with the three-argument constructor both
            // arrays are empty and the table stays empty.
            Enumerable.Range(0, auditActions.Length).ToList().ForEach(i => this.auditActions[auditActions[i]] = statesAfterAudit[i]);
        }

        /// <summary>
        /// 是否可以由客户操作。
        /// </summary>
        public bool IsUserAccessable
        {
            get { return this.isUserAccessable; }
        }

        /// <summary>
        /// 是否需要手动审核。
        /// </summary>
        public bool NeedManualAudit
        {
            get { return this.needManualAudit; }
        }

        /// <summary>
        /// 是否是已经确认好可以出报告的。
        /// </summary>
        public bool WaitReport
        {
            get { return waitReport; }
        }

        /// <summary>
        /// 在审核之前是否要判定为完整报告。
        /// </summary>
        public bool RequestCompleteBeforeAudit
        {
            // Settable so it can be given as a named attribute argument; Audit reads it before
            // checking the audit method.
            get { return this.requestCompleteBeforeAudit; }
            set { this.requestCompleteBeforeAudit = value; }
        }

        /// <summary>
        /// 在审核之前是否要判定为完整报告，如果不是而产生的审核错误。
        /// </summary>
        public UserAuditStateError NonCompleteForbidError
        {
            // Only used when RequestCompleteBeforeAudit is true; it defaults to InvalidOperation.
            get { return this.nonCompleteForbidError; }
            set { this.nonCompleteForbidError = value; }
        }

        /// <summary>
        /// 会引起状态发生变化的审核方式
        /// </summary>
        public Dictionary<UserAuditMethod, SampleState> AuditActions
        {
            // Returns the field itself, not a copy.
            get { return this.auditActions; }
        }

        /// <summary>
        /// 会引起状态发生变化的转换行为。
        /// </summary>
        public Dictionary<ReviseReportTestItemAction, SampleState> ReviseTestItemsAction
        {
            get { return this.reviseTestItemActions; }
            // Can be replaced with null; ReviseTestItems treats a null table like a missing entry.
            set { this.reviseTestItemActions = value; }
        }

        /// <summary>
        /// 标识样本状态是否是供客户使用。
        /// </summary>
        private bool isUserAccessable;

        /// <summary>
        /// 标识样本状态是否需要显式使用<c>审核</c>。
        /// </summary>
        private bool needManualAudit;

        /// <summary>
        /// 标识样本状态是否是可接受的分析完毕状态。
        /// </summary>
        private bool waitReport;

        /// <summary>
        /// 标识在审核之前是否要进行完整的测试项目才会接受审核。
        /// </summary>
        private bool requestCompleteBeforeAudit;

        /// <summary>
        /// 在审核之前是否要进行完整的测试项目才会接受审核，如果产生的错误。
        /// </summary>
        private UserAuditStateError nonCompleteForbidError = UserAuditStateError.InvalidOperation;

        /// <summary>
        /// 会引起状态发生变化的审核方式。
        /// </summary>
        private Dictionary<UserAuditMethod, SampleState> auditActions = new Dictionary<UserAuditMethod, SampleState>();

        /// <summary>
        /// 会引起状态发生变化的转换行为。
        /// </summary>
        private Dictionary<ReviseReportTestItemAction, SampleState> reviseTestItemActions = new Dictionary<ReviseReportTestItemAction, SampleState>();
    }
}

/*
 * Runs a sequence of actions on the UI thread as one long operation, calling Application.DoEvents
 * after each action so the UI stays responsive, for example to AbortCurrentOperation. The run
 * state is a NoreentryRunningState field driven by NoreentryRunningStateMachine. A
 * RunLongOperation call made while a run is active does not start; it is counted as blocked and
 * raises LongOperationStartFail. While a run is active, ExecuteOrDelayBeginInvokeAction queues
 * actions instead of running them. When the run ends, the queue is moved to a local list and each
 * queued action executes in order, after the running state has been left. RunLongOperationModal
 * wraps this by disabling the control for the whole call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 响应的长时UI操作的执行器。
    /// 使长时间UI操作执行期间（每个Action之后处理消息）也能够及时响应用户请求，比如中止操作；
    /// 长操作执行期间不空闲时，请求执行的Action被延后，长操作结束后再执行。
    /// 长操作不可重入：已有长操作运行时，新的长操作启动失败。
    /// </summary>
    public class ResponsibleLongUIOperationRunner
    {
        /// <summary>
        /// The control is used only to toggle Enabled in modal runs and as the runner's ToString
        /// text.
        /// </summary>
        public ResponsibleLongUIOperationRunner(Control srcControl)
        {
            if (srcControl == null) {
                throw new ArgumentNullException("srcControl");
            }
            this.control = srcControl;
        }

        /// <summary>
        /// 长操作启动失败事件。
        /// </summary>
        public event EventHandler<LongOperationEventArgs> LongOperationStartFail;

        /// <summary>
        /// Raised when an action is queued because a run is active, and again after that queued
        /// action has executed once the run ends.
        /// </summary>
        public event EventHandler<BeginInvokeActionEventArgs> BeginInvokeActionDelaying;
        public event EventHandler<BeginInvokeActionEventArgs> BeginInvokeActionDelayExecuted;

        /// <summary>
        /// 运行长操作（模式）——
        /// 使Control.Enabled=FALSE，运行长操作，长操作结束后恢复Control.Enabled原始状态。
        /// </summary>
        /// <param name="opid"></param>
        /// <param name="arg"></param>
        /// <param name="actions"></param>
        /// <param name="abortAction"></param>
        public RunLongOperationRunResult RunLongOperationModal(Object opid, Object arg, IEnumerable<Action<Object>> actions, Action<Object> abortAction)
        {
            // Enabled is restored in finally, so an exception or a refused start still leaves the
            // control as it was. Queued actions execute inside RunLongOperation, before the
            // finally block, so they run while the control is still disabled.
            bool preEnabled = control.Enabled;
            try {
                control.Enabled = false;
                return RunLongOperation(opid, arg, actions, abortAction);
            } finally {
                control.Enabled = preEnabled;
            }
        }

        /// <summary>
        /// 运行长操作。
        /// 长操作结束后，执行期间被延后的Action依次执行。
        /// </summary>
        /// <param name="opid"></param>
        /// <param name="arg"></param>
        /// <param name="actions"></param>
        /// <param name="abortAction"></param>
        /// <returns>长操作的运行结果。</returns>
        public RunLongOperationRunResult RunLongOperation(Object opid, Object arg, IEnumerable<Action<Object>> actions, Action<Object> abortAction)
        {
            if (actions == null) {
                throw new ArgumentNullException("actions");
            }

            // ResetStateAfterRun fills this list when the run ends, and its actions execute here,
            // after RunLongOpeation has returned and the running state has been left. If the run
            // did not start, the list stays empty and the queue belonging to the active run is
            // left untouched.
            RunLongOperationRunResult result = new RunLongOperationRunResult();
            List<BeginInvokeAction> executingDelayedBeginInvokeActions = new List<BeginInvokeAction>();
            RunLongOpeation(result, opid, arg, actions, abortAction, executingDelayedBeginInvokeActions);

            // Queued actions run in the order they were added, each followed by
            // BeginInvokeActionDelayExecuted; an exception from one stops the rest.
            executingDelayedBeginInvokeActions.ForEach(
                (a) =>
                {
                    ExecuteDelayedAction(a);
                });

            return result;
        }


        /// <summary>
        /// Holds the identifier and argument of a run, handed to LongOperationStartFail handlers
        /// through LongOperationEventArgs.
        /// </summary>
        public class LongOperationInfo
        {
            internal LongOperationInfo(Object srcOpid, Object srcArg)
            {
                this.opid = srcOpid;
                this.arg = srcArg;
            }

            public Object OpID
            {
                get { return opid; }
                set { opid = value; }
            }

            public Object Arg
            {
                get { return arg; }
                set { arg = value; }
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "LongOperationInfo(opid={0}, arg={1})", this.opid, this.arg);
            }

            private Object opid;
            private Object arg;
        }

        /// <summary>
        /// 长操作事件参数。
        /// </summary>
        public class LongOperationEventArgs : EventArgs
        {
            internal LongOperationEventArgs(Object srcOpid, Object srcArg)
            {
                this.info = new LongOperationInfo(srcOpid, srcArg);
            }

            /// <summary>
            /// 获取长操作信息。
            /// </summary>
            public LongOperationInfo Info
            {
                get { return info; }
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}", this.info);
            }

            protected LongOperationInfo info;
        }

        /// <summary>
        /// 长操作的运行结果。
        /// </summary>
        public class RunLongOperationRunResult
        {
            /// <summary>
            /// 获取本次总共运行时间（ms）。
            /// </summary>
            public long ElapsedTime
            {
                get { return elapsedTime; }
                internal set { elapsedTime = value; }
            }

            /// <summary>
            /// 获取是否正常启动了长操作。如果长操作已经启动，调用者不报错，而是失败返回。
            /// </summary>
            public bool StartRun
            {
                // False means the start was refused because another run was active; the other
                // fields then keep their default values.
                get { return startRun; }
                internal set { startRun = value; }
            }

            /// <summary>
            /// 本次运行过程中，阻塞的长操作的次数。
            /// </summary>
            public int BlockedOperationCount
            {
                // Copied from the runner's counter when the run ends: the number of
                // RunLongOperation calls refused while this run was active.
                get { return blockedOperationCount; }
                internal set { blockedOperationCount = value; }
            }

            /// <summary>
            /// 本次运行是否因为用户请求而中止。
            /// </summary>
            public bool UserAbort
            {
                get { return userAbort; }
                internal set { userAbort = value; }
            }

            /// <summary>
            /// 执行的最大的单个Action的耗时。
            /// </summary>
            public long MaxActionElapseTime
            {
                get { return maxActionElapseTime; }
            }

            /// <summary>
            /// The number of actions in the queue when the run ended, read before the queue is
            /// handed over for execution. Removals through RemoveDelayedBeginInvokeActions during
            /// the run lower it.
            /// </summary>
            public int DelayedBeginInvokeActionCount
            {
                get { return delayedBeginInvokeActionCount; }
                set { delayedBeginInvokeActionCount = value; }
            }

            internal void UpdateActionElapseTime(long actionElapsedTime)
            {
                // Keeps the longest single action time in milliseconds; for example, actions
                // taking 5, 40 and 12 ms leave 40.
                this.maxActionElapseTime = Math.Max(this.maxActionElapseTime, actionElapsedTime);
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture,
                    "LongOperationRunResult(elapsedTime={0}, startRun={1}, blockedOperationCount={2}, userAbort={3}, maxActionElapseTime={4}, delayedBeginInvokeActionCount={5})",
                    elapsedTime, startRun, blockedOperationCount, userAbort, maxActionElapseTime, delayedBeginInvokeActionCount);
            }

            private long elapsedTime;
            private bool startRun;
            private int blockedOperationCount;
            private bool userAbort;
            private long maxActionElapseTime;
            private int delayedBeginInvokeActionCount;
        }

        /// <summary>
        /// An action paired with its argument and a caller-chosen ID, stored in the delay queue;
        /// predicates passed to RemoveDelayedBeginInvokeActions can match on the ID.
        /// </summary>
        public class BeginInvokeAction
        {
            public BeginInvokeAction(Object srcID, Action<Object> srcAction, Object srcArg)
            {
                if (srcAction == null) {
                    throw new ArgumentNullException("srcAction");
                }
                this.id = srcID;
                this.action = srcAction;
                this.arg = srcArg;
            }

            public Object ID
            {
                get { return id; }
            }

            public Action<Object> Action
            {
                get { return action; }
            }

            public Object Arg
            {
                get { return arg; }
            }

            public void Execute()
            {
                this.Action.Invoke(this.Arg);
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "BeginInvokeAction(id={0}, action={1}, arg={2})",
                    this.id, this.action, this.arg);
            }

            private Object id;
            private Action<Object> action;
            private Object arg;
        }

        public class BeginInvokeActionEventArgs : EventArgs
        {
            internal BeginInvokeActionEventArgs(BeginInvokeAction srcAction)
            {
                if (srcAction == null) {
                    throw new ArgumentNullException("srcAction");
                }
                this.action = srcAction;
            }

            public BeginInvokeAction Action
            {
                get { return action; }
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}", this.Action);
            }

            private BeginInvokeAction action;
        }

        /// <summary>
        /// 激发长操作启动失败事件。
        /// </summary>
        protected virtual void OnLongOperationStartFail(LongOperationEventArgs e)
        {

            // Handlers are notified first and the failure is traced afterwards; the trace
            // condition here is the constant true.
            DelegateHelper.RaiseEvent<LongOperationEventArgs>(this.LongOperationStartFail, this, e);
            Logging.TraceIf(true,
                "ResponsibleLongUIOperationRunner: runner {0}, long operation {1} start fail.", this, e);
        }
        protected virtual void OnBeginInvokeActionDelaying(BeginInvokeActionEventArgs e)
        {
            DelegateHelper.RaiseEvent<BeginInvokeActionEventArgs>(this.BeginInvokeActionDelaying, this, e);
            Logging.TraceIf(true,
                "ResponsibleLongUIOperationRunner:runner {0}, begin invoke action {1} delaying.", this, e);

        }
        protected virtual void OnBeginInvokeActionDelayExecuted(BeginInvokeActionEventArgs e)
        {
            DelegateHelper.RaiseEvent<BeginInvokeActionEventArgs>(this.BeginInvokeActionDelayExecuted, this, e);
            Logging.TraceIf(true,
                "ResponsibleLongUIOperationRunner:runner {0}, begin invoke action {1} delay executed.", this, e);

        }

        public bool OperationIsRunning()
        {
            // True from EnterRunningState at the start of a run until LeaveRunningState in the
            // run's exit step.
            bool isIdle = NoreentryRunningStateMachine.IsIdle(this.runningState);
            return !isIdle;
        }

        /// <summary>
        /// 操作抢占（Preemption）。
        /// 用于丢弃不再需要执行而耽搁执行的Action。
        /// <remarks>
        /// 抢占->丢弃。
        /// </remarks>
        /// </summary>
        /// <param name="actionMatcher"></param>
        public int RemoveDelayedBeginInvokeActions(Predicate<BeginInvokeAction> actionMatcher)
        {
            // Returns the number of actions dropped. When a run ends, its queue is moved to a
            // local list, so a call made from a queued action that is executing finds nothing to
            // remove.
            return beginInvokeActionsDelayed.RemoveAll(actionMatcher);
        }

        /// <summary>
        /// 用户请求终止当前长时操作。
        /// </summary>
        public void AbortCurrentOperation()
        {
            // This only marks the running state. The run loop checks the mark before each action,
            // so the current action finishes, abortAction then runs, and the remaining actions are
            // skipped. A request made during the last action is not seen by the loop.
            NoreentryRunningStateMachine.UserAbort(ref this.runningState);
        }

        /// <summary>
        /// 如果空闲就执行；否则延后执行。
        /// </summary>
        /// <param name="actionId"></param>
        /// <param name="action"></param>
        /// <param name="arg"></param>
        /// <returns>如果实际执行返回TRUE，否则返回FALSE。</returns>
        public bool ExecuteOrDelayBeginInvokeAction(Object actionId, Action<Object> action, Object arg)
        {
            if (action == null) {
                throw new ArgumentNullException("action");
            }

            /* 空闲，立即执行。
             */
            bool isIdle = NoreentryRunningStateMachine.IsIdle(this.runningState);
            // Idle means no run is active, so the action runs synchronously and nothing is queued.
            if (isIdle) {
                action(arg);
                return true;
            }

            /* 不空闲，先创建动作的副本，然后添加到延后执行队列。
             * 然后通知监听者（提供调试、监控的参考信息）。
             */
            BeginInvokeAction theAction = new BeginInvokeAction(actionId, action, arg);
            // No duplicate check is made: the same action added twice runs twice after the run.
            this.beginInvokeActionsDelayed.Add(theAction);
            this.OnBeginInvokeActionDelaying(new BeginInvokeActionEventArgs(theAction));
            return false;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", control);
        }

        #region 实现
        /// <summary>
        /// Performs the run itself. It enters the running state, executes actions until the
        /// sequence ends or an abort is seen, and on exit moves the queued actions into
        /// executingDelayedBeginInvokeActions for the caller to execute.
        /// </summary>
        private void RunLongOpeation(RunLongOperationRunResult result, Object opid, Object arg, IEnumerable<Action<Object>> actions, Action<Object> abortAction, List<BeginInvokeAction> executingDelayedBeginInvokeActions)
        {
            // 先清空，后续添加
            executingDelayedBeginInvokeActions.Clear();

            // 启动长操作
            bool startRun = Quavito.Hematology.Utility.NoreentryRunningStateMachine.EnterRunningState(ref this.runningState);
            result.StartRun = startRun;
            if (!startRun) {
                // A refused start raises the shared counter that the active run copies into its
                // own result; this call's result only gets StartRun false.
                ++this.blockedOperationCount;
                this.OnLongOperationStartFail(new LongOperationEventArgs(opid, arg));
                return;
            }

            // **长操作模式**
            Stopwatch action_sw = new Stopwatch();
            // The scope's entry step starts timing and resets the counter and the queue. Its exit
            // step stops timing, fills the result, leaves the running state and moves the queue
            // out. The running state is left before the moved actions execute, so those actions,
            // and anything they call, find the runner idle.
            using (ObjectAccessScope<Stopwatch>.Enter(action_sw, (sw) => { sw.Start(); this.ResetStateBeforeRun(); }, (sw) =>
            {
                sw.Stop();
                result.ElapsedTime = sw.ElapsedMilliseconds;
                result.BlockedOperationCount = this.blockedOperationCount;
                // Read before ResetStateAfterRun empties the queue; for example, three actions
                // queued during the run give 3 here.
                result.DelayedBeginInvokeActionCount = this.beginInvokeActionsDelayed.Count;
                NoreentryRunningStateMachine.LeaveRunningState(ref this.runningState);
                this.ResetStateAfterRun(executingDelayedBeginInvokeActions);
            })) {
                // DoEvents after each action lets clicks, paints and abort requests be handled
                // between actions. Calls from those handlers find the running state set: a new run
                // is refused, and ExecuteOrDelayBeginInvokeAction queues its action.
                foreach (Action<Object> action in actions) {
                    /* 如果用户请求中止，那么中止。*/

                    bool bUserAbort = NoreentryRunningStateMachine.IsUserAborting(this.runningState);
                    // Checked before each action, so an abort never interrupts an action already
                    // under way; abortAction runs once and UserAbort is recorded.
                    if (bUserAbort) {
                        this.DoAbortAction(arg, abortAction);
                        result.UserAbort = bUserAbort;
                        break;
                    }
                    /* 执行Action */
                    this.DoAction(result, arg, action);
                    
                    /* 在每个 Action 执行之后，响应 WindowsMsg，即响应用户界面的单击事件，也响应 PaintMsg */
                    Application.DoEvents();
                }
            }
        }

        private void DoAbortAction(Object arg, Action<Object> abortAction)
        {
            if (abortAction == null)    // 提供终止任务之前的善后操作的Action對象可以为NULL，比如不需要该功能的场景。
            {
                return;
            }

            abortAction(arg);
        }
        
        /// <summary>
        /// 执行一个Action。调用前后分别启动和停止计时。
        /// </summary>
        private void DoAction(RunLongOperationRunResult result, Object arg, Action<Object> action)
        {
            // Each action is timed on its own; only the longest time is kept in the result.
            Stopwatch sw_action_executing = new Stopwatch();
            using (
                ObjectAccessScope<Stopwatch>.Enter(sw_action_executing,
                    (sw) => { sw.Start(); },
                    (sw) =>
                    {
                        sw.Stop();
                        result.UpdateActionElapseTime(sw.ElapsedMilliseconds);
                    })) {
                action(arg);
            }
        }

        private void ResetStateBeforeRun()
        {
            // The blocked counter is reset here and again in ResetStateAfterRun.
            this.blockedOperationCount = 0;
            /* 大概率情况下，这里就是空的。*/
            ClearDelayedBeginInvokeActionBeforeRun();
        }

        private void ResetStateAfterRun(List<BeginInvokeAction> executingDelayedBeginInvokeActions)
        {
            // Queued actions are only moved here, not executed; RunLongOperation executes them
            // after RunLongOpeation returns.
            this.blockedOperationCount = 0;

            executingDelayedBeginInvokeActions.Clear();
            executingDelayedBeginInvokeActions.AddRange(this.beginInvokeActionsDelayed);
            this.beginInvokeActionsDelayed.Clear();
        }

        private void ClearDelayedBeginInvokeActionBeforeRun()
        {
            // The queue is expected to be empty at this point, because every run moves it out when
            // it ends. Anything left over is dropped without being executed and is traced.
            int delayedBeginInvokeActionCount = this.beginInvokeActionsDelayed.Count;
            this.beginInvokeActionsDelayed.Clear();
            Logging.TraceIf(delayedBeginInvokeActionCount > 0,
                "ResponsibleLongUIOperationRunner:{0}, has unexpected {1} delayed action(should be 0).", this, delayedBeginInvokeActionCount);
        }

        private void ExecuteDelayedAction(BeginInvokeAction action)
        {
            // The event is raised only after the action returns without throwing.
            action.Execute();
            this.OnBeginInvokeActionDelayExecuted(new BeginInvokeActionEventArgs(action));
        }

        private Control control;
        /// <summary>
        /// Counts refused starts during the current run; reset to zero at both the start and the
        /// end of a run.
        /// </summary>
        private int blockedOperationCount;
        private Quavito.Hematology.Utility.NoreentryRunningState runningState = NoreentryRunningStateMachine.Init();
        /// <summary>
        /// Actions queued while a run is active; cleared when a run starts and moved out when it
        /// ends.
        /// </summary>
        private List<BeginInvokeAction> beginInvokeActionsDelayed = new List<BeginInvokeAction>();

        #endregion
    }
}

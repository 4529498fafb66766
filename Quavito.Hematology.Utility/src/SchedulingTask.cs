/*
 * Wraps one scheduled action with its DeadLine and starts it asynchronously when the scheduler
 * finds it overdue. TaskScheduler builds instances through the internal setters, calls
 * CheckOverdueAndDelay and then BeginExecuteTask from its timer, and calls CancelAndWaitExit on
 * shutdown. Locking on the instance guards the deadline, the cancel flag and the pending
 * IAsyncResult, so a new run never starts while the previous one is unfinished.
 */
using System;

using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    public class SchedulingTask
    {
        #region Fields
        private string name = string.Empty;
        private object tag;
        private Action<SchedulingTask> action;
        private DeadLine deadline;
        private bool canceled;

        private IAsyncResult taskAsyncResult;
        /// <summary>
        /// Cached delegate to ExecuteTask, so that BeginInvoke and EndInvoke are made on the same
        /// delegate instance.
        /// </summary>
        private Action execution;
        #endregion

        #region Construction
        internal SchedulingTask()
        {
            execution = ExecuteTask;
        }
        #endregion

        #region Properties

        public string Name
        {
            get { return this.name; }
            internal set { this.name = value; }
        }

        public object Tag
        {
            get { return this.tag; }
            internal set { this.tag = value; }
        }

        public Action<SchedulingTask> Action
        {
            get { return this.action; }
            internal set { this.action = value; }
        }

        public DeadLine Deadline
        {
            get
            {
                lock (this)
                {
                    return this.deadline;
                }
            }

            internal set
            {
                lock (this)
                {
                    this.deadline = value;
                }
            }
        }

        #endregion

        #region Methods
        internal bool CheckOverdueAndDelay()
        {
            lock (this)
            {
                DateTime now = DateTimeHelper.Now;
                // Shrink runs before the overdue check and Grow runs after it, all against one
                // captured now. Their outcomes are only logged, and the method returns the overdue
                // result alone.
                DeadLine.ShrinkResult shrinkRes = this.deadline.Shrink(now);
                bool shrinked = (shrinkRes != null && shrinkRes.Shrinked);
                GenericLogger<TraceLogger>.RecordInfoIf(shrinked,
                    "ShedulingTask.CheckOverdueAndDelay:deadline shrink, probaly modified system time, shrink status is {0}.",
                    shrinkRes);

                bool overdue = this.deadline.CheckOverdueAndDelay(now);

                DeadLine.GrowResult growRes = this.deadline.Grow(now);
                bool growed = (growRes != null && growRes.Growed);
                GenericLogger<TraceLogger>.RecordInfoIf(growed, "ShedulingTask.CheckOverdueAndDelay:deadline grow, probaly modified system time, grow status is {0}.", growRes);

                return overdue;
            }
        }

        public void BeginExecuteTask()
        {
            lock (this)
            {
                // A cancelled task is never started again, since nothing in this class resets
                // canceled.
                if (this.canceled)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SchedulingTask.BeginExecuteTask:no being execute, since task cancelled.");
                    return;
                }

                // If the previous run's IAsyncResult is not yet completed, this call does nothing,
                // so overlapping runs of the same task are skipped rather than queued.
                bool lastRunning = (taskAsyncResult != null && !taskAsyncResult.IsCompleted);
                if (lastRunning)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SchedulingTask.BeginExecuteTask:no begin execute, since last task is running.");
                    return;
                }

                taskAsyncResult = this.execution.BeginInvoke(null, null);
            }
        }

        public override string ToString()
        {
            string deadlineStr = string.Empty;
            lock (this)
            {
                deadlineStr = this.deadline.ToString();
            }

            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "SchedulingTask(name={0}, tag={1}, action={2}, deadline={3})",
                this.name, this.tag, this.action, deadlineStr);
        }

        public void CancelAndWaitExit()
        {
            IAsyncResult asyncResult = null;
            // The flag is set and the pending result is taken under the lock, but EndInvoke waits
            // outside it. The running action can therefore still read Deadline or call ToString,
            // which take the same lock, without deadlocking.
            lock (this)
            {
                //pre-cancel rather than waiting for now
                this.canceled = true;

                asyncResult = this.taskAsyncResult;
                this.taskAsyncResult = null;
            }

            if (asyncResult != null)
            {
                // EndInvoke blocks until the action returns and rethrows any exception the action
                // threw.
                execution.EndInvoke(asyncResult);
            }
        }

        private void ExecuteTask()
        {
            // The action receives the task itself, which gives it access to Name, Tag and
            // Deadline.
            this.action.Invoke(this);
        }
        #endregion
    }
}

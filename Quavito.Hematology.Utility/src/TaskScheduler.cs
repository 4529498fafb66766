/*
 * A process-wide singleton that runs SchedulingTask actions when their deadlines pass, checking
 * them on a timer. Initialize creates the timer once, and AddTask and RemoveTask edit the task
 * list. OnTimer walks the list on every tick and starts each overdue task asynchronously.
 * Uninitialize detaches the timer and the list, disposes the timer, and cancels every task while
 * waiting for running ones. The instance lock guards both the timer field and the task list.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// The task scheduler that is driven by periodically timer and fixed time point.
    /// </summary>
    public class TaskScheduler
    {
        #region Fields
        public const int DefaultTimeInterval = 10000;

        /// <summary>
        /// Special the timer with default interval
        /// </summary>
        private MRNoreentrancyTimer timer;

        private static TaskScheduler instance = new TaskScheduler();

        private List<SchedulingTask> tasks = new List<SchedulingTask>();
        #endregion

        #region Construction
        private TaskScheduler()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets this singleton's instance.
        /// </summary>
        public static TaskScheduler Instance
        {
            get { return TaskScheduler.instance; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// userTimeInterval is passed as both timing arguments of MRNoreentrancyTimer. A second
        /// call while a timer exists returns false and keeps the first timer and its interval.
        /// </summary>
        public bool Initialize(int userTimeInterval)
        {
            //initialize with user's interval as the normal check.
            bool timerInitialized = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    if (null != timer)
                    {
                        timerInitialized = true;
                        return false;
                    }

                    timer = new MRNoreentrancyTimer(OnTimer, null, userTimeInterval, userTimeInterval);
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("TaskScheduler.Initialize:finished, timerInitialized is {0}, isSuccess is {1}.", timerInitialized, isSuccess);
            }
        }

        public bool Uninitialize()
        {
            bool hasTimer = false;
            bool isSuccess = false;
            try
            {
                MRNoreentrancyTimer timer = null;
                List<SchedulingTask> toDelTasks = null;
                // The timer and the list are swapped out under the lock and then disposed and
                // cancelled outside it, because OnTimer takes the same lock and CancelAndWaitExit
                // can block until a running action returns.
                lock (this)
                {
                    timer = this.timer;
                    this.timer = null;

                    toDelTasks = this.tasks;
                    this.tasks = new List<SchedulingTask>();
                }

                hasTimer = (null != timer);
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }

                // Each task is cancelled and waited on in order. An exception rethrown from a
                // task's EndInvoke stops the loop and propagates after the finally block logs.
                toDelTasks.ForEach(t => t.CancelAndWaitExit());

                // The result reports only whether a timer existed; the task list is emptied even
                // when this returns false.
                isSuccess = hasTimer;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("TaskScheduler.Uninitialize:finished, hasTimer is {0}, isSuccess is {1}.", hasTimer, isSuccess);
            }
        }

        public SchedulingTask AddTask(string name, object tag, Action<SchedulingTask> action, TimeSpan timePoint)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            SchedulingTask addedTask = null;
            try
            {
                // Tasks are created non-repeating here; timePoint is handed to DeadLine.Create
                // together with false and this flag.
                bool repeat = false;

                addedTask = new SchedulingTask()
                {
                    Name = name,
                    Tag = tag,
                    Action = action,
                    Deadline = DeadLine.Create(timePoint, false, repeat),
                };

                // A task can be added before Initialize; it is only checked once a timer is
                // running.
                lock (this)
                {
                    tasks.Add(addedTask);
                }

                return addedTask;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("TaskScheduler.AddTask:finished, name is {0}, tag is {1}, action is {2}, timePoint is {3}, task is {4}.",
                    name, tag, action, timePoint, addedTask);
            }
        }

        public bool RemoveTask(SchedulingTask task)
        {
            bool removeRes = false;
            try
            {
                if (task == null)
                {
                    return false;
                }

                lock (this)
                {
                    // Removal only drops the task from the list; an execution already started is
                    // neither cancelled nor waited for. A null or unknown task yields false.
                    removeRes = this.tasks.Remove(task);
                }
                return removeRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("TaskScheduler.RemoveTask:finished, task is {0}, removeRes is {1}.", task, removeRes);
            }
        }

        private void OnTimer(object state)
        {
            // Holding the lock for the whole pass stops AddTask and RemoveTask from changing the
            // list mid-enumeration. BeginExecuteTask only starts work, so the lock is not held
            // while actions run.
            lock (this)
            {
                foreach (SchedulingTask task in tasks)
                {
                    bool dead = task.CheckOverdueAndDelay();
                    if (!dead)
                    {
                        continue;
                    }

                    task.BeginExecuteTask();
                }
            }
        }
        #endregion
    }
}

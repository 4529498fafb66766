/*
 * Tracks the current work day for the process through a single shared instance, and swaps the
 * per-day prompt, operate-history and work-day-history objects when the computed day moves on.
 * Initialize supplies the starting set and Activate starts a 10-second poll timer. Each tick
 * computes the day, asks WorkDayChanging subscribers for the new day's objects and, only if all
 * three are supplied, replaces them under a lock before raising the change events. Deactivate
 * stops the poll and Uninitialize clears the state; all four per-day fields are read and written
 * under lock(this).
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 工作日服务工具类。
    /// </summary>
    public class WorkDayService : DisposableObjectBase, IWorkDayService
    {
        #region Fields

        /// <summary>
        /// Used both as the timer's first delay and as its period, in milliseconds: after Activate,
        /// the first check runs at 10 s and then every 10 s.
        /// </summary>
        private const int PollTimerInterval = 10 * 1000;
        /// <summary>
        /// Created during type initialization; the private constructor leaves Instance as the only
        /// instance reachable from outside.
        /// </summary>
        private static WorkDayService instance = new WorkDayService();

        /// <summary>
        /// Null until Activate; Deactivate disposes it and sets it back to null.
        /// </summary>
        private MRNoreentrancyTimer pollTimer;
        /// <summary>
        /// Starts from the computed day so that CurrentWorkDay has a value before Initialize; the
        /// prompt and history fields stay null until Initialize or a switch sets them.
        /// </summary>
        private WorkDay currentWorkDay = WorkDayHelper.ComputeWorkDay();
        private IWorkDayPrompts currentPrompts;
        private IWorkDayOperateHistories currentOperateHistories;
        private IWorkDayHistory currentWorkDayHistory;

        #endregion

        #region Constructors

        /// <summary>
        /// Define ctor as private to avoid external instantiating.
        /// </summary>
        private WorkDayService()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// 工作日现将发生改变。
        /// </summary>
        public event EventHandler<WorkDayChangingEventArgs> WorkDayChanging;

        /// <summary>
        /// 工作日已经发生改变。
        /// </summary>
        public event EventHandler WorkDayChanged;

        /// <summary>
        /// Fired when CurrentPrompts property has changed.
        /// </summary>
        public event EventHandler<WorkingPromptsChangedEventArgs> CurrentPromptsChanged;

        /// <summary>
        /// Fired when CurrentOperateHistories property has changed.
        /// </summary>
        public event EventHandler<WorkingOperateHistoriesChangedEventArgs>
            CurrentOperateHistoriesChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the instance of WorkDayService.
        /// </summary>
        public static WorkDayService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 获取当前工作日。
        /// </summary>
        public WorkDay CurrentWorkDay
        {
            get
            {
                // The lock pairs with the writes in Initialize, Uninitialize and
                // TrySwitchCurrentWorkDay. Each property read is consistent on its own, but
                // reading two properties in turn can span a switch.
                lock (this)
                {
                    return this.currentWorkDay;
                }
            }
        }

        /// <summary>
        /// Gets an instance of object implements IWorkDayPrompts.
        /// </summary>
        public IWorkDayPrompts CurrentPrompts
        {
            get
            {
                lock (this)
                {
                    return currentPrompts;
                }
            }
        }

        /// <summary>
        /// Gets an instance of type inherited from IWorkDayOperateHistory&lt;&gt;..
        /// </summary>
        public IWorkDayOperateHistories CurrentOperateHistories
        {
            get
            {
                lock (this)
                {
                    return currentOperateHistories;
                }
            }
        }

        /// <summary>
        /// Gets an instance of object implements IWorkDayHistory..
        /// </summary>
        public IWorkDayHistory CurrentWorkDayHistory
        {
            get
            {
                lock (this)
                {
                    return currentWorkDayHistory;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 使用工作日参数、提示集、操作历史集初始化。
        /// 必须执行或成功执行本方法之后才能使用本类提供的相关工作功能。
        /// </summary>
        public bool Initialize(
            WorkDay day,
            IWorkDayPrompts prompts,
            IWorkDayOperateHistories operateHistories,
            IWorkDayHistory workDayHistory)
        {
            // All four arguments are required; any null throws before the state changes.
            if (day == null)
            {
                throw new ArgumentNullException("day");
            }

            if (prompts == null)
            {
                throw new ArgumentNullException("prompts");
            }

            if (operateHistories == null)
            {
                throw new ArgumentNullException("operateHistories");
            }

            if (workDayHistory == null)
            {
                throw new ArgumentNullException("workDayHistory");
            }

            try
            {
                lock (this)
                {
                    // Stores a clone of the day rather than the caller's object, while prompts and
                    // histories are kept as the references given.
                    this.currentWorkDay = (WorkDay)day.Clone();
                    this.currentPrompts = prompts;
                    this.currentOperateHistories = operateHistories;
                    this.currentWorkDayHistory = workDayHistory;
                }

                return true;
            }
            finally
            {
                // Logs in finally, so the entry is written even if Clone throws.
                GenericLogger<TraceLogger>.RecordInfo(
                    "WorkDayService.Initialize:finished, day is {0}, prompts is {1}, operateHistories is {2}. workDayHistory is {3}",
                    new object[] { day, prompts, operateHistories, workDayHistory });
            }
        }

        /// <summary>
        /// 取消初始化本类。
        /// </summary>
        public bool Uninitialize()
        {
            try
            {
                lock (this)
                {
                    // After this, CurrentWorkDay and the other getters return null until
                    // Initialize runs again; the poll timer keeps running until Deactivate is
                    // called.
                    currentWorkDay = null;
                    currentPrompts = null;
                    currentOperateHistories = null;
                    currentWorkDayHistory = null;
                }

                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("WorkDayService.Uninitialize:finished .");
            }
        }

        /// <summary>
        /// 激活本服务。
        /// </summary>
        public bool Activate()
        {
            bool isSuccess = false;
            try
            {
                // Passes null as the callback state, which OnPollTimer ignores.
                this.pollTimer = new MRNoreentrancyTimer(
                new System.Threading.TimerCallback(this.OnPollTimer), null, PollTimerInterval, PollTimerInterval);

                isSuccess = true;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "WorkDayService.Activate:finished, isSuccess is {0}..",
                    new object[] { isSuccess });
            }
        }

        /// <summary>
        /// 取消激活本服务。
        /// </summary>
        public bool Deactivate()
        {
            MRNoreentrancyTimer currentPollTimer = null;
            bool hasError = false;

            try
            {
                currentPollTimer = this.pollTimer;
                // Calling Deactivate without an active timer returns false, but it still clears
                // the field and logs.
                hasError = hasError || (currentPollTimer == null);

                if (currentPollTimer != null)
                {
                    currentPollTimer.Dispose();
                }

                this.pollTimer = null;
                return !hasError;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "WorkDayService.Deactivate:finished, currentPollTimer is {0}, hasError is {1}.",
                    new object[] { currentPollTimer, hasError });
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Timer callback: recomputes the day on each tick and hands it to TrySwitchCurrentWorkDay,
        /// which does nothing if the day matches.
        /// </summary>
        private void OnPollTimer(object state)
        {
            TrySwitchCurrentWorkDay(WorkDayHelper.ComputeWorkDay());
        }

        private void TrySwitchCurrentWorkDay(WorkDay newWorkDay)
        {
            WorkDay currentWorkDayTemp = null;
            bool isWorkDayChanged = false;

            WorkDayChangingEventArgs changingArgs = null;

            try
            {
                currentWorkDayTemp = this.CurrentWorkDay;
                // The comparison uses WorkDay's != operator; when it reports no change the method
                // returns at once, and RecordInfoIf in finally writes nothing because
                // isWorkDayChanged is false.
                isWorkDayChanged = currentWorkDayTemp != newWorkDay;

                if (!isWorkDayChanged)
                {
                    return;
                }

                changingArgs = new WorkDayChangingEventArgs(currentWorkDayTemp, newWorkDay);
                // Runs the subscribers synchronously on the timer thread; the switch below goes
                // ahead only if they set NewPrompts, NewOperateHistories and NewWorkDayHistory on
                // changingArgs.
                this.OnWorkDayChanging(changingArgs);

                if (changingArgs.NewOperateHistories == null
                    || changingArgs.NewPrompts == null
                    || changingArgs.NewWorkDayHistory == null)
                {
                    // Giving up here leaves the old day and objects in place, so the next tick 10
                    // s later computes the new day again and repeats the whole request.
                    return;
                }

                IWorkDayPrompts currentPromptsTemp = null;
                IWorkDayOperateHistories currentOperateHistoriesTemp = null;

                var promptsArgs = (WorkingPromptsChangedEventArgs)null;
                var operateHistoriesArgs = (WorkingOperateHistoriesChangedEventArgs)null;

                // The old prompt and operate-history references are captured and all four fields
                // replaced in one locked block, so no getter sees a field in the middle of the
                // swap.
                lock (this)
                {
                    currentPromptsTemp = this.currentPrompts;
                    currentOperateHistoriesTemp = this.currentOperateHistories;

                    this.currentWorkDay = (WorkDay)newWorkDay.Clone();
                    this.currentPrompts = changingArgs.NewPrompts;
                    this.currentOperateHistories = changingArgs.NewOperateHistories;
                    this.currentWorkDayHistory = changingArgs.NewWorkDayHistory;

                    promptsArgs = new WorkingPromptsChangedEventArgs(
                        currentPromptsTemp, this.currentPrompts);

                    operateHistoriesArgs = new WorkingOperateHistoriesChangedEventArgs(
                        currentOperateHistoriesTemp, this.currentOperateHistories);
                }

                // Events are raised after the lock is released, so handlers run without holding
                // it; the order is prompts, operate histories, then WorkDayChanged. The replaced
                // work-day history is not passed to any event.
                DelegateHelper.RaiseEvent(this.CurrentPromptsChanged, this, promptsArgs);
                DelegateHelper.RaiseEvent(this.CurrentOperateHistoriesChanged, this, operateHistoriesArgs);

                DelegateHelper.RaiseEvent(this.WorkDayChanged, this);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    isWorkDayChanged,
                    "WorkDayService.TrySwitchCurrentWorkDay:finished, newWorkDay is {0}, currentWorkDayTemp is {1}, isWorkDayChanged is {2}, changingArgs is {3}.",
                    new object[] { newWorkDay, currentWorkDayTemp, isWorkDayChanged, changingArgs });
            }
        }

        private void OnWorkDayChanging(WorkDayChangingEventArgs e)
        {
            // Copying the delegate to a local keeps an unsubscribe on another thread from nulling
            // it between the check and the call.
            EventHandler<WorkDayChangingEventArgs> handler = this.WorkDayChanging;
            try
            {
                if (handler == null)
                {
                    return;
                }

                handler(this, e);
            }
            finally
            {
                // Logs only when at least one of the three objects is still null after the
                // handlers, which is the same condition that makes TrySwitchCurrentWorkDay give
                // up.
                var hasError = e.NewOperateHistories == null
                    || e.NewPrompts == null
                    || e.NewWorkDayHistory == null;

                GenericLogger<TraceLogger>.RecordInfoIf(
                    hasError,
                    "WorkDayService.OnWorkDayChanging:unexpected, e is {0}, handler is {1}.",
                    new object[] { e, handler });
            }
        }

        #endregion
    }
}

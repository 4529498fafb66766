/*
 * Runs registered actions on the thread pool once their condition functions return true, polling
 * those conditions from a timer. AddTask pairs an action with a condition in a ConditionTask and
 * appends it to a shared list. On each tick OnTimer walks that list, calls each condition and
 * starts the tasks whose condition holds, with ExcuteCallback as their completion callback. That
 * callback removes the finished task, so a task is normally dropped once its action has run. The
 * list, the timer and isInitialized are only changed under syncObj; Dispose clears them, after
 * which AddTask returns null and RemoveTask returns false.
 */
namespace Quavito.Hematology.Utility
{
    #region 使用命名空间

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Quavito.Hematology.Logger;

    #endregion

    /// <summary>
    /// 带条件的异步任务的执行器
    /// </summary>
    public class AsyncTaskConditionalRunner : DisposableObjectBase
    {
        #region 成员变量

        /// <summary>
        /// 定时任务
        /// </summary>
        private MRNoreentrancyTimer timer;

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// 带条件执行的任务容器
        /// </summary>
        private List<ConditionTask> tasks = new List<ConditionTask>();

        /// <summary>
        /// 同步锁对象
        /// </summary>
        private object syncObj = new object();

        #endregion

        #region 构造/析构函数

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncTaskConditionalRunner"/> class.
        /// </summary>
        /// <param name="userTimerInterval">检测条件的周期</param>
        public AsyncTaskConditionalRunner(int userTimerInterval)
        {
            // The bool result of Initialize is not used here; a failure would surface only as an
            // exception from the timer constructor.
            this.Initialize(userTimerInterval);
        }

        #endregion

        #region 方法

        /// <summary>
        /// 添加带有条件的异步任务
        /// </summary>
        /// <param name="name">任务的名称</param>
        /// <param name="tag">任务的tag</param>
        /// <param name="action">
        /// 要执行的任务，该任务接受的参数是当前的ConditionTask对象
        /// 该任务必须能够保证完成，否则可能导致==AsyncTaskConditionalRunner==出现异常，
        /// 在任务内部必须要有catch所可能抛出异常的代码；如果调用方的操作需要一定能执行完，则需要在此任务内部保证其操作的原子状态
        /// </param>
        /// <param name="excuteConditionFunc">检测条件是否可执行的函数(不能够有任何长时间的执行动作)</param>
        /// <returns>添加的带有条件的异步任务</returns>
        public ConditionTask AddTask(string name, object tag, Action<ConditionTask> action, Func<bool> excuteConditionFunc)
        {
            // These argument checks run before the try block, so a rejected call throws without
            // writing the finished log entry.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            if (excuteConditionFunc == null)
            {
                throw new ArgumentNullException("excuteConditionFunc");
            }

            ConditionTask task = null;

            try
            {
                lock (this.syncObj)
                {
                    // isInitialized is false only after Dispose, so a disposed runner rejects new
                    // tasks by returning null instead of throwing.
                    if (!this.isInitialized)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("AsyncTaskConditionRunner.AddTask:failed,runner is not initialized.");
                        return null;
                    }

                    task = new ConditionTask { Name = name, Tag = tag, Action = action, ExcuteConditionFunc = excuteConditionFunc };
                    // The same action and condition can be added twice; each call creates a
                    // separate ConditionTask that is checked and removed on its own.
                    this.tasks.Add(task);
                }

                return task;
            }
            finally
            {
                // Runs on every path after the argument checks, so the log shows task as null when
                // the runner was already disposed.
                GenericLogger<TraceLogger>.RecordInfo(
                    "AsyncTaskConditionalRunner.AddTask:finished, name is {0}, tag is {1}, "
                    + "action is {2}, task is {3}.", name, tag, action, task);
            }
        }

        /// <summary>
        /// 移除清理任务
        /// </summary>
        /// <remarks>
        /// <para>
        /// 如果带有条件的异步操作已经开始执行，则也会将其反注册，执行完成之后会自动退出
        /// </para>
        /// <para>
        /// 该方法是同步的(不等待任务完成)，但是可以保证移除之后，任务不会被真正执行
        /// </para>
        /// </remarks>
        /// <param name="task">
        /// 要移除的清理任务(若为null则直接返回false)
        /// </param>
        /// <returns>
        /// true：成功移除清理任务
        /// false:没有成功移除清理任务(没有找到该任务，或者已经初始化)
        /// </returns>
        public bool RemoveTask(ConditionTask task)
        {
            bool removeRes = false;

            try
            {
                if (task == null)
                {
                    return false;
                }

                // The lock keeps Remove from changing the list while OnTimer is enumerating it,
                // which would otherwise make the foreach throw.
                lock (this.syncObj)
                {
                    if (!this.isInitialized)
                    {
                        return false;
                    }

                    // Only the list entry goes away; a task already started keeps running, but
                    // later ticks no longer check or start it. A second removal of the same task
                    // returns false.
                    removeRes = this.tasks.Remove(task);
                }

                return removeRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AsyncTaskConditionalRunner.RemoveTask:finished, task is {0}, removeRes is {1}.", task, removeRes);
            }
        }

        /// <summary>
        /// 获取执行器中任务的个数
        /// </summary>
        /// <returns>执行器中任务的个数</returns>
        public int GetTaskCount()
        {
            int count;
            // Reading Count under the lock gives a value consistent with any add, remove or clear
            // in progress.
            lock (this.syncObj)
            {
                count = this.tasks.Count;
            }

            return count;
        }

        #region Dispose the objects

        /// <summary>
        /// 回收托管的资源对象
        /// </summary>
        /// <param name="isDisposing">指示方法是在托管还是非托管方法中调用</param>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            // Uninitialize runs after the base disposal and empties the task list, so pending
            // tasks are dropped without ever running.
            this.Uninitialize();
        }
        #endregion

        #endregion

        #region 内部方法

        #region 初始化和清理

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="userTimeInterval">检测条件的间隔时间(单位：ms)</param>
        /// <returns>初始化是否成功</returns>
        private bool Initialize(int userTimeInterval)
        {
            bool isSuccess = false;

            try
            {
                lock (this.syncObj)
                {
                    // The timer and the flag are set together under the lock, so AddTask never
                    // sees the flag set without a timer.
                    this.timer = new MRNoreentrancyTimer(this.OnTimer, null, userTimeInterval, userTimeInterval);
                    this.isInitialized = true;
                }

                // Initialize either returns true or throws; there is no path that returns false.
                isSuccess = true;
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AsyncTaskConditionalRunner.Initialize:finished, timerInitialized is {0}, isSuccess is {1}.", this.isInitialized, isSuccess);
            }
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        /// <returns>是否可以执行反初始化</returns>
        /// <remarks>该方法会清空当前待执行的任务</remarks>
        private bool Uninitialize()
        {
            bool hasTimer = false;
            bool isSuccess = false;

            try
            {
                MRNoreentrancyTimer TempTimer = null;

                lock (this.syncObj)
                {
                    // Clearing the flag first makes concurrent AddTask and RemoveTask calls fail
                    // fast while teardown continues.
                    this.isInitialized = false;
                    // The timer is taken out under the lock and disposed after the lock is
                    // released, so syncObj is not held during the timer's disposal.
                    TempTimer = this.timer;
                    this.timer = null;
                    // Clearing only stops future checks; a task already started keeps running, and
                    // its completion callback then finds nothing to remove.
                    this.tasks.Clear();
                }

                hasTimer = TempTimer != null;

                if (TempTimer != null)
                {
                    TempTimer.Dispose();
                }

                // The result is false when the timer was already gone, for example on a second
                // Dispose.
                isSuccess = hasTimer;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AsyncTaskConditionalRunner.Uninitialize:finished, hasTimer is {0}, isSuccess is {1}.", hasTimer, isSuccess);
            }
        }
        #endregion

        #region 定时器及任务的执行回调

        /// <summary>
        /// 定时器事件处理方法
        /// </summary>
        /// <param name="state">定时器事件处理方法的参数</param>
        private void OnTimer(object state)
        {
            // The whole scan holds syncObj, so every condition function and every start request
            // runs under the lock; a slow condition blocks AddTask, RemoveTask, GetTaskCount and
            // completion callbacks until the scan ends.
            lock (this.syncObj)
            {
                // (IMPORTANT)尽早的完成CheckExcuteCondition！
                foreach (ConditionTask task in this.tasks)
                {
                    bool isMeetCondition = task.CheckExcuteCondition();
                    if (isMeetCondition)
                    {
                        // BeginExecuteTask itself skips a task that was cancelled or whose
                        // previous run has not completed, so a condition that stays true does not
                        // start overlapping runs.
                        task.BeginExecuteTask(this.ExcuteCallback);
                    }
                }
            }
        }

        /// <summary>
        /// 定时器引发的异步任务执行后的回调
        /// </summary>
        /// <param name="ar">异步任务执行结果</param>
        private void ExcuteCallback(IAsyncResult ar)
        {
            if (ar == null)
            {
                return;
            }

            // AsyncState is the ConditionTask because BeginExecuteTask passes the task itself as
            // the state object of BeginInvoke.
            ConditionTask task = ar.AsyncState as ConditionTask;
            if (task == null)
            {
                return;
            }

            // Removing the finished task keeps it from being checked again; after Dispose this
            // returns false because the list is already empty.
            bool res = this.RemoveTask(task);
            GenericLogger<TraceLogger>.RecordInfo(
                "AsyncTaskConditionalRunner.ExcuteCallback:Task:{0} excute complete,RemoveTask result is {1}",
                task.ToString(),
                res);
        }

        #endregion
        #endregion
    }
}

/*
 * Runs plain Action delegates on a CasualWorker thread. Each queued Action runs in RunTask.
 * OnTaskHandled first lets the base react, then passes the task, its cancellation source and any
 * exception to an optional callback. The constructors pass name, capacity and optional sleep
 * duration straight to the base. The enter, leave, remaining-task and exception hooks do nothing
 * here.
 */
using System;
using System.Threading;

namespace Quavito.Hematology.Utility {
    /// <summary>
    /// 休息工作线程
    /// </summary>
    public class ActionCasualWorker : CasualWorker<Action>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcName">线程名称</param>
        /// <param name="capcity">容量</param>
        public ActionCasualWorker(string srcName, int capcity)
            : base(srcName, capcity)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcName">线程名称</param>
        /// <param name="capcity">容量</param>
        /// <param name="srcDuration">睡眠时间</param>
        public ActionCasualWorker(string srcName, int capcity, int srcDuration)
            : base(srcName, capcity, srcDuration)
        {
        }

        /// <summary>
        /// Optional callback fired from OnTaskHandled with the handled Action, its cancellation
        /// source and the exception reported for it; setting null turns the notification off.
        /// </summary>
        public Action<Action, CancellationTokenSource, Exception> ActionOnTaskHandled
        {
            get { return this.actionOnTaskHandled; }
            set { this.actionOnTaskHandled = value; }
        }

        /// <summary>
        /// 运行任务
        /// </summary>
        /// <param name="task">所处理的任务</param>
        /// <param name="cancellation">运行时的取消令牌</param>
        protected override void RunTask(Action task, CancellationTokenSource cancellation)
        {
            // The base step runs before the delegate, so its per-task work happens first; a null
            // task is accepted and skipped without error.
            base.RunTask(task, cancellation);
            if (task != null)
            {
                task();
            }
        }

        /// <summary>
        /// 当工作线程处理任务出现异常时被调用
        /// </summary>
        /// <param name="e">工作线程处理任务时出现的异常</param>
        protected override void OnWorkingThreadTakeTaskException(Exception e)
        {
        }

        protected override void OnEnterWorkingThread()
        {
        }

        protected override void OnLeaveWorkingThread()
        {
        }

        protected override void OnWorkingThreadHandlingRemainingTasks()
        {
        }

        protected override void OnTaskHandled(Action task, CancellationTokenSource cancellation, Exception e)
        {
            // Base handling comes before the user callback, which runs only when one has been set.
            base.OnTaskHandled(task, cancellation, e);
            if (actionOnTaskHandled != null)
            {
                actionOnTaskHandled(task, cancellation, e);
            }
        }

        /// <summary>
        /// Null until assigned through ActionOnTaskHandled, so by default nothing beyond the base
        /// reacts to handled tasks.
        /// </summary>
        private Action<Action, CancellationTokenSource, Exception> actionOnTaskHandled;
    }
}

namespace Quavito.Hematology.Utility
{
    #region 使用命名空间

    using System;
    using System.Globalization;
    using Quavito.Hematology.Logger;

    #endregion

    /// <summary>
    /// 条件任务类
    /// </summary>
    public class ConditionTask
    {
        #region 成员变量

        /// <summary>
        /// 任务的名称
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// 任务的tag
        /// </summary>
        private object tag;

        /// <summary>
        /// 指向要完成的任务
        /// </summary>
        private Action<ConditionTask> action;

        /// <summary>
        /// 检测条件是否可执行的函数
        /// </summary>
        private Func<bool> excuteConditionFunc;

        /// <summary>
        /// 是否取消了该清理任务
        /// </summary>
        private bool canceled;

        /// <summary>
        /// 异步任务的结果回调
        /// </summary>
        private IAsyncResult taskAsyncResult;

        /// <summary>
        /// 异步任务
        /// </summary>
        private Action execution;
        #endregion 成员变量

        #region 构造/析构函数

        /// <summary>
        /// Prevents a default instance of the <see cref="ConditionTask"/> class from being created.
        /// </summary>
        /// <remarks>外界只能通过TaskionalRunner中注册(AddTask)创建，但是类本身可以外界可读</remarks>
        internal ConditionTask()
        {
            // 执行清理动作的执行任务
            this.execution = new Action(this.ExecuteTask);
        }

        #endregion

        #region 属性

        /// <summary>
        /// Gets the name of the string that represents this instance.
        /// <para>
        /// 该属性不需要同步
        /// </para>
        /// </summary>
        /// <value>
        /// The name of the string that represents this instance.
        /// </value>
        public string Name
        {
            get
            {
                return this.name;
            }

            internal set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets the tag.
        /// <para>
        /// 该属性不需要同步
        /// </para>
        /// </summary>
        /// <value>The tag.</value>
        public object Tag
        {
            get
            {
                return this.tag;
            }

            internal set
            {
                this.tag = value;
            }
        }

        /// <summary>
        /// Gets the action.
        /// <para>
        /// 该属性不需要同步
        /// </para>
        /// </summary>
        /// <value>The action.</value>
        public Action<ConditionTask> Action
        {
            get
            {
                return this.action;
            }

            internal set
            {
                this.action = value;
            }
        }

        /// <summary>
        /// Gets the excute condition func.
        /// </summary>
        /// <value>
        /// The excute condition func.
        /// </value>
        public Func<bool> ExcuteConditionFunc
        {
            get
            {
                // Reads and writes of the condition function share the task's lock with
                // CheckExcuteCondition and BeginExecuteTask.
                lock (this)
                {
                    // 清理任务是否可以执行取决于调用方，不在此处检测
                    return this.excuteConditionFunc;
                }
            }

            internal set
            {
                lock (this)
                {
                    this.excuteConditionFunc = value;
                }
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Checks the excute condition.
        /// </summary>
        /// <returns>
        /// 是否可执行
        /// </returns>
        internal bool CheckExcuteCondition()
        {
            bool isMeetCondition;
            // When called from OnTimer, the condition runs while both this lock and the runner's
            // syncObj are held.
            lock (this)
            {
                // 该任务是否可以执行取决于调用方，不在此处检测
                isMeetCondition = this.excuteConditionFunc();
                if (isMeetCondition)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "ConditionTask.CheckExcuteCondition: isMeetCondition is {0}.", isMeetCondition);
                }

                return isMeetCondition;
            }
        }

        /// <summary>
        /// 开始执行任务
        /// </summary>
        /// <param name="asyncCallback">
        /// 异步任务的回调
        /// </param>
        public void BeginExecuteTask(AsyncCallback asyncCallback)
        {
            lock (this)
            {
                // Once cancelled the task never starts again, though it stays in the runner until
                // removed.
                if (this.canceled)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConditionTask.BeginExecuteTask:no being execute, since task cancelled.");
                    return;
                }

                // At most one run at a time: a new run starts only when there is none or the last
                // one has completed.
                bool isExecuting = this.taskAsyncResult != null && !this.taskAsyncResult.IsCompleted;
                if (isExecuting)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "ConditionTask.BeginExecuteTask:no begin execute, since last task is running.");
                    return;
                }

                // The same execution delegate serves every run, as EndInvoke must be called on the
                // delegate that began the call. The task itself is the async state that
                // ExcuteCallback reads back.
                this.taskAsyncResult = this.execution.BeginInvoke(asyncCallback, this);
            }
        }

        /// <summary>
        /// 返回描述该实例的字符串
        /// </summary>
        /// <returns>
        /// 返回描述该实例的字符串
        /// </returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture, 
                "ConditionTask(name={0}, tag={1}, action={2}, excuteConditionFunc={3})",
                this.name,
                this.tag,
                this.action,
                this.excuteConditionFunc);
        }

        /// <summary>
        /// 取消清理任务的执行并等待其退出
        /// </summary>
        public void CancelAndWaitExit()
        {
            IAsyncResult taskAR = null;

            lock (this)
            {
                // 通知清理任务取消
                this.canceled = true;

                // 记录当前正在执行任务的异步操作
                taskAR = this.taskAsyncResult;
                // EndInvoke may be called only once per IAsyncResult; clearing the field means a
                // second call does not wait again.
                this.taskAsyncResult = null;
            }

            // 等待当前正在执行任务的退出
            if (taskAR != null)
            {
                // Waiting happens outside the lock, so BeginExecuteTask, CheckExcuteCondition and
                // the runner's timer pass are not blocked meanwhile. Called from inside the task's
                // own action, this waits on that action and never returns. Critical exceptions
                // rethrown by ExecuteTask surface here.
                this.execution.EndInvoke(taskAR);
            }
        }
        #endregion

        #region 异步清理任务相关

        /// <summary>
        /// 执行清理任务
        /// </summary>
        private void ExecuteTask()
        {
            try
            {
                this.action(this);
            }
            catch (Exception exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(
                    "Exception occurs in ConditionTask.ExecuteTask:ConditionTask is {0}", 
                    this.ToString());
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                // Other exceptions are logged and swallowed, so they never reach EndInvoke;
                // critical ones are rethrown.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
        }
        #endregion
    }
}

/*
 * Relays the add, reschedule and remove notifications of the work day's current IWorkDayPrompts
 * through this singleton's own events, so subscribers need not track which prompts object is
 * current. Initialize attaches to the current prompts and then to WorkDayService's
 * CurrentPromptsChanged, and each change moves the handlers from the old prompts object to the new
 * one. Uninitialize reverses this, detaching from the service first so no swap can re-attach
 * handlers during teardown.
 */
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using GenericLogger = Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.TraceLogger>;
using Quavito.Hematology.Utility;
using System;


namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 工作日备忘事件监听类
    /// </summary>
    internal class WorkDayPromptsEventsListener
    {
        #region Public Event
        /// <summary>
        /// 添加工作日备忘事件
        /// </summary>
        public event EventHandler<WorkingPromptEventArgs> WorkingPromptAdded;
        /// <summary>
        /// Forwards with the original sender, so listeners see the prompts object that raised the
        /// change rather than this listener.
        /// </summary>
        void OnWorkingPromptAdded(object sender, WorkingPromptEventArgs e)
        {
            DelegateHelper.RaiseEvent(WorkingPromptAdded, sender, e);
        }

        /// <summary>
        /// 改变工作日备忘事件
        /// </summary>
        public event EventHandler<WorkingPromptEventArgs> WorkingPromptRescheduled;
        /// <summary>
        /// Same relay for rescheduled prompts.
        /// </summary>
        void OnWorkingPromptRescheduled(object sender, WorkingPromptEventArgs e)
        {
            DelegateHelper.RaiseEvent(WorkingPromptRescheduled, sender, e);
        }

        /// <summary>
        /// 删除工作日备忘事件
        /// </summary>
        public event EventHandler<WorkingPromptEventArgs> WorkingPromptRemoved;
        /// <summary>
        /// Same relay for removed prompts.
        /// </summary>
        void OnWorkingPromptRemoved(object sender, WorkingPromptEventArgs e)
        {
            DelegateHelper.RaiseEvent(WorkingPromptRemoved, sender, e);
        }
        #endregion

        #region instance
        /// <summary>
        /// instance
        /// </summary>
        private static WorkDayPromptsEventsListener instance = new WorkDayPromptsEventsListener();
        /// <summary>
        /// Shared instance from the static initializer above.
        /// </summary>
        public static WorkDayPromptsEventsListener Instance
        {
            get
            {
                return instance;
            }
        } 
        #endregion

        #region method
        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // Declared outside the try so the finally log can report which prompts object was
            // used, or null if reading it failed.
            IWorkDayPrompts prompts = null;
            try
            {
                prompts = WorkDayService.Instance.CurrentPrompts;
                // A null current prompts skips these subscriptions, but the service event below is
                // still attached, so a later non-null prompts is picked up through the change
                // handler.
                RegisterWorkDaySamplePromptsEvents(prompts);
                RegisterWorkDayServiceEvents();
            }
            finally
            {
                GenericLogger.RecordInfo("WorkDaySamplePromptsEventsListener.Initialize:finished, prompts is {0}.", prompts);
            }
        }

        /// <summary>
        /// 去初始化
        /// </summary>
        public void Uninitialize()
        {
            IWorkDayPrompts prompts = null;
            try
            {
                // Service event goes first so a prompts swap during teardown cannot attach
                // handlers to a new object after they were removed.
                UnregisterWorkDayServiceEvents();
                prompts = WorkDayService.Instance.CurrentPrompts;
                UnregisterWorkDaySamplePromptsEvents(prompts);
            }
            finally
            {
                GenericLogger.RecordInfo("WorkDaySamplePromptsEventsListener.Uninitialize:finished, prompts is {0}.", prompts);
            }
        }

        /// <summary>
        /// 注册工作日服务事件
        /// </summary>
        private void RegisterWorkDayServiceEvents()
        {
            // Removing first keeps at most one subscription when Initialize is called repeatedly,
            // since removing an absent handler is a no-op.
            UnregisterWorkDayServiceEvents();
            WorkDayService.Instance.CurrentPromptsChanged += OnWorkDayServiceCurrentPromptsChanged;
        }

        /// <summary>
        /// 反注册工作日服务事件
        /// </summary>
        private void UnregisterWorkDayServiceEvents()
        {
            WorkDayService.Instance.CurrentPromptsChanged -= OnWorkDayServiceCurrentPromptsChanged;
        }

        /// <summary>
        /// 对工作日备忘关注的事件进行注册
        /// </summary>
        private void RegisterWorkDaySamplePromptsEvents(IWorkDayPrompts prompts)
        {
            //标志变量，在退出函数前判断本函数是否执行成功
            bool isSucceed = false;
            try
            {
                // A null prompts returns before isSucceed is set, so it is logged as a failure, as
                // is any exception thrown while attaching.
                if (null == prompts)
                {
                    return;
                }

                //先反注册，防止重复注册
                UnregisterWorkDaySamplePromptsEvents(prompts);

                //注册工作日备忘事件
                prompts.WorkingPromptAdded += OnWorkingPromptAdded;
                prompts.WorkingPromptRescheduled += OnWorkingPromptRescheduled;
                prompts.WorkingPromptRemoved += OnWorkingPromptRemoved;
                isSucceed = true;
            }
            finally
            {
                GenericLogger.RecordInfoIf(!isSucceed, "WorkDaySamplePromptsEventsListener.RegisterWorkDaySamplePromptsEvents:fail, prompts is {0}.", prompts);
            }
        }

        /// <summary>
        /// 对工作日备忘关注的事件进行反注册
        /// </summary>
        private void UnregisterWorkDaySamplePromptsEvents(IWorkDayPrompts prompts)
        {
            //标志变量，在退出函数前判断本函数是否执行成功
            bool isSucceed = false;
            try
            {
                // As in registration, null prompts or an exception leaves isSucceed false and
                // writes the failure log.
                if (null == prompts)
                {
                    return;
                }

                //反注册工作日备忘事件
                prompts.WorkingPromptAdded -= OnWorkingPromptAdded;
                prompts.WorkingPromptRescheduled -= OnWorkingPromptRescheduled;
                prompts.WorkingPromptRemoved -= OnWorkingPromptRemoved;
                isSucceed = true;
            }
            finally
            {
                GenericLogger.RecordInfoIf(!isSucceed, "WorkDaySamplePromptsEventsListener.UnregisterWorkDaySamplePromptsEvents:fail, prompts is {0}.", prompts);
            }
        }

        /// <summary>
        /// 响应当前工作日备忘更新事件
        /// </summary>
        private void OnWorkDayServiceCurrentPromptsChanged(object sender, WorkingPromptsChangedEventArgs e)
        {
            // Registration also removes its handlers before adding them, so even when old and new
            // are the same object each handler ends attached once.
            try
            {
                //对变化的备忘做反注册和注册
                UnregisterWorkDaySamplePromptsEvents(e.OldPrompts);
                RegisterWorkDaySamplePromptsEvents(e.NewPrompts);
            }
            finally
            {
                GenericLogger.RecordInfo("WorkDaySamplePromptsEventsListener.OnWorkDayServiceCurrentPromptsChanged:finished e is {0}.", e);
            }
        }
        #endregion
    }
}

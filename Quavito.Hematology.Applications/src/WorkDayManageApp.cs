/*
 * Keeps the current work day's in-memory prompts and operation histories in step with the
 * repositories by listening to their events. It also fills in the data a new work day needs when
 * the work day service announces a change. Initialize subscribes the handlers and Uninitialize
 * removes them, both reached through the single static instance. Prompt handlers look up the
 * affected prompt and pass it to WorkDayService's current prompt collection, while the history
 * handler appends the new history there. Each method writes its log entry from a finally block, so
 * logging happens even when an exception propagates.
 */
namespace Quavito.Hematology.Applications
{
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// This class is work day manage application. It will manage prompts and operation history during worklist.
    /// </summary>
    public class WorkDayManageApp
    {
        /// <summary>
        /// the application singleton.
        /// </summary>
        private static WorkDayManageApp instance = new WorkDayManageApp();

        #region construction and destruction

        /// <summary>
        ///  the application singleton.
        /// </summary>
        public static WorkDayManageApp Instance 
        { 
            get 
            { 
                return instance; 
            } 
        }

        #endregion

        #region life cycle

        /// <summary>
        /// initialize work day manage application.
        /// </summary>
        /// <returns> returns true, if initialize successfully; false, otherwise.</returns>
        public bool Initialize()
        {
            try
            {
                // Returns true whenever RegisterEvents does not throw, even if a repository could
                // not be obtained; that case is only logged.
                this.RegisterEvents();                
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "WorkDayManageApp.Initialize:finished.");
            }
        }

        /// <summary>
        /// uninitialize work day manage application.
        /// </summary>
        /// <returns> returns true, if uninitialize successfully; false, otherwise.</returns>
        public bool Uninitialize()
        {
            try
            {
                // As with Initialize, the result is true unless UnregisterEvents throws; a missing
                // repository is only logged.
                this.UnregisterEvents();
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "WorkDayManageApp.Uninitialize:finished.");
            }
        }

        /// <summary>
        /// register events.
        /// </summary>
        private void RegisterEvents()
        {
            IPromptRepository promptReps = null;
            IOperateHistoryRepository operateHistoryReps = null;
            bool hasError = false;

            try
            {
                // Unsubscribing first keeps a repeated Initialize from attaching each handler
                // twice, since removing a handler that is not attached does nothing for ordinary
                // event fields.
                this.UnregisterEvents();

                // applications need register work day and it's histories add and delete events.
                WorkDayService.Instance.WorkDayChanging += this.OnWorkDayChanging;

                // getting repositories.
                promptReps = (IPromptRepository)RepositoryFactory.GetRepository(typeof(IPrompt));
                operateHistoryReps = (IOperateHistoryRepository)RepositoryFactory.GetRepository(typeof(IOperateHistory));

                // hasError only drives the log; a missing repository does not stop the other one
                // from being subscribed.
                hasError = hasError || promptReps == null || operateHistoryReps == null;

                // applications need register repositories events.
                if (promptReps != null)
                {
                    promptReps.PromptAdded += this.OnPromptAdded;
                    promptReps.PromptDeleted += this.OnPromptDeleted;
                    promptReps.PromptUpdated += this.OnPromptUpdated;
                }

                if (operateHistoryReps != null)
                {
                    operateHistoryReps.OperateHistoryAdded += this.OnOperateHistoryAdded;
                }
            }
            finally
            {
                // Logs only when hasError is set; if GetRepository or a cast throws, hasError is
                // still false and nothing is logged here.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    hasError,
                    "WorkDayManageApp.RegisterEvents:fail, promptReps is {0}, operateHistoryReps is {1}, hasError is {2}.",
                    promptReps,
                    operateHistoryReps,
                    hasError);
            }
        }

        /// <summary>
        /// unregister events.
        /// </summary>
        private void UnregisterEvents()
        {
            IPromptRepository promptReps = null;
            IOperateHistoryRepository operateHistoryReps = null;
            bool hasError = false;

            try
            {
                // Also runs at the start of RegisterEvents, so it must tolerate handlers that were
                // never attached.
                WorkDayService.Instance.WorkDayChanging -= this.OnWorkDayChanging;

                // getting repositories.
                promptReps = (IPromptRepository)RepositoryFactory.GetRepository(typeof(IPrompt));
                operateHistoryReps = (IOperateHistoryRepository)RepositoryFactory.GetRepository(typeof(IOperateHistory));

                hasError = hasError || promptReps == null || operateHistoryReps == null;

                // applications need unregister repositories events.
                if (promptReps != null)
                {
                    promptReps.PromptAdded -= this.OnPromptAdded;
                    promptReps.PromptDeleted -= this.OnPromptDeleted;
                    promptReps.PromptUpdated -= this.OnPromptUpdated;
                }

                if (operateHistoryReps != null)
                {
                    operateHistoryReps.OperateHistoryAdded -= this.OnOperateHistoryAdded;
                }
            }
            finally 
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    hasError,
                    "WorkDayManageApp.UnregisterEvents:fail, promptReps is {0}, operateHistoryReps is {1}, hasError is {2}.",
                    promptReps,
                    operateHistoryReps,
                    hasError);
            }
        }
        #endregion

        #region work day event implementation

        /// <summary>
        /// handle work day service's work day changing event.
        /// </summary>
        /// <param name="sender"> event's sender. </param>
        /// <param name="e"> event's arguments.</param>
        private void OnWorkDayChanging(object sender, WorkDayChangingEventArgs e)
        {
            try
            {
                // Results reach the caller only through the properties set on e: prompts,
                // operation histories and a work-day history, all built for the incoming work day.
                // The sample querier is then refreshed for that same day.
                WorkDay newWorkDay = e.NewWorkDay;

                e.NewPrompts = ApplicationsHelper.CreatePrompts(newWorkDay);
                e.NewOperateHistories = ApplicationsHelper.CreateOperateHistories(newWorkDay);
                e.NewWorkDayHistory = ApplicationsHelper.PrepareCreateWorkDayHistory(newWorkDay);

                WorkDaySamplesQuerier.Instance.Refresh(newWorkDay);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "WorkDayManageApp.OnWorkDayChanging:finished, sender is {0}, e is {1}.",
                    sender,
                    e);
            }
        }

        #endregion

        #region prompt repository event implementation
        /// <summary>
        /// handle prompt repository's add event.
        /// </summary>
        /// <param name="sender"> event's sender. </param>
        /// <param name="e"> event's arguments. </param>
        private void OnPromptAdded(object sender, PromptEventArgs e)
        {
            IWorkDayPrompts prompts = null;
            IPrompt oldPrompt = null;
            bool isSuccess = false;
            bool isHandle = false;

            try
            {
                prompts = WorkDayService.Instance.CurrentPrompts;
                // The added prompt is fetched through ApplicationsHelper.QueryPrompt by
                // identifier. The update and delete handlers instead look it up in the current
                // prompt collection.
                oldPrompt = ApplicationsHelper.QueryPrompt(e.Identifier);

                // Nothing is added when there is no current prompt collection or the identifier
                // matches no prompt. Those cases and a false AddWorkingPrompt are the only ones
                // logged.
                isHandle = prompts != null && oldPrompt != null;
                isSuccess = isHandle && prompts.AddWorkingPrompt(oldPrompt);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "WorkDayManageApp.OnPromptAdded:fail, sender is {0}, e is {1}, prompts is {2}, found is {3}, addPromptRes is {4}.",
                    sender,
                    e,
                    prompts,
                    oldPrompt,
                    isSuccess);
            }
        }

        /// <summary>
        /// handle prompt repository's updated event.
        /// </summary>
        /// <param name="sender"> event's sender. </param>
        /// <param name="e"> event's arguments. </param>
        private void OnPromptUpdated(object sender, PromptEventArgs e)
        {
            IWorkDayPrompts prompts = null;
            IPrompt newPrompt = null;
            bool isHandle = false;
            bool isSuccess = false;

            try
            {
                prompts = WorkDayService.Instance.CurrentPrompts;
                // The updated prompt is looked up in the working collection itself, so a prompt
                // not already there is not rescheduled and the failure is logged.
                newPrompt = prompts == null ? null : prompts.FindPrompt(e.Identifier);

                isHandle = newPrompt != null && prompts != null;
                isSuccess = isHandle && prompts.ResheduleWorkingPrompt(newPrompt);                
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "WorkDayManageApp.OnPromptUpdated:fail, sender is {0}, e is {1}, prompts is {2}, found is {3}, reschedulePromptRes is {4}.",
                    sender,
                    e,
                    prompts,
                    newPrompt,
                    isSuccess);
            }
        }

        /// <summary>
        /// handle prompt repository's deleted event.
        /// </summary>
        /// <param name="sender"> event's sender.</param>
        /// <param name="e"> event's arguments. </param>
        private void OnPromptDeleted(object sender, PromptEventArgs e)
        {
            IWorkDayPrompts prompts = null;
            bool isHandled = false;
            IPrompt prompt = null;
            bool isSuccess = false;

            try
            {
                prompts = WorkDayService.Instance.CurrentPrompts;
                // Deletion also looks the prompt up in the working collection, so an identifier it
                // does not hold leaves nothing removed and only produces a log entry.
                prompt = prompts == null ? null : prompts.FindPrompt(e.Identifier);

                isHandled = prompts != null && prompt != null;
                isSuccess = isHandled && prompts.RemoveWorkingPrompt(prompt);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "WorkDayManageApp.OnPromptDeleted:fail, sender is {0}, e is {1}, prompts is {2}, found is {3}, removeRes is {4}, isSuccess is {5}.",
                    sender,
                    e,
                    prompts,
                    prompt,
                    isSuccess,
                    isSuccess);
            }
        }

        #endregion

        #region history repository event implementation

        /// <summary>
        /// handle operate history repository's added event.
        /// </summary>
        /// <param name="sender"> event's sender.</param>
        /// <param name="e"> event's argument. </param>
        private void OnOperateHistoryAdded(object sender, OperateHistoryEventArgs e)
        {
            IWorkDayOperateHistories histories = null;
            bool isSuccess = false;
            
            try
            {
                histories = WorkDayService.Instance.CurrentOperateHistories;
                // A null current history collection leaves isSuccess false. Unlike the prompt
                // handlers, this one logs every call, whether or not the add succeeded.
                isSuccess = histories != null && histories.AddOperateHistory(e.History);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "workDayManageApp.OnOperateHistoryAdded:finished, sender is {0}, e is {1}, histories is {2}, addRes is {3}.",
                    sender,
                    e,
                    histories,
                    isSuccess);
            }
        }

        #endregion
    }
}

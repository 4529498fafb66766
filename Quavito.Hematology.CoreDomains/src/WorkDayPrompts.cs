/*
 * Keeps the prompts scheduled within one work day and announces changes through three events.
 * Every access to the prompt list and the work day happens under a lock on the instance. Add,
 * reschedule and remove do their check or change inside the lock, then raise their event after
 * leaving it, using a handler captured on entry. Queries return new lists, filtered and, where
 * ordered, sorted by prompt time. The mutating methods and the analyzer queries write a trace
 * entry from a finally block when they did not complete, and the mutating ones also when no
 * handler was subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 某一工作日中的提示排程信息。
    /// 
    /// 内部类。
    /// </summary>
    /* NOTE, 当前类专门用来保存单个工作日所有的提示排程信息，未来可以无限
         * 扩展。例如，可以在当前类内根据提示信息建立哈希表，以便当根据某些
         * 特定信息查询时能迅速返回结果。
         */
    class WorkDayPrompts : IWorkDayPrompts
    {
        /// <summary>
        /// 当此工作日添加新的提示时发生。
        /// </summary>
        public event EventHandler<WorkingPromptEventArgs> WorkingPromptAdded;

        /// <summary>
        /// 当此工作日有新的提示重排程序之后发生。
        /// </summary>
        public event EventHandler<WorkingPromptEventArgs> WorkingPromptRescheduled;

        /// <summary>
        /// 当此工作日有提示被移除时发生。
        /// </summary>
        public event EventHandler<WorkingPromptEventArgs> WorkingPromptRemoved;


        /// <summary>
        /// 无论此工作日有无排程的样本，总是可以正常创建。
        /// </summary>
        /// <param name="srcWorkDay">工作日。</param>
        /// <param name="srcPrompts">空或非空的提示列表。</param>
        public WorkDayPrompts(WorkDay srcWorkDay, IList<IPrompt> srcPrompts)
        {
            // Both arguments are required, though an empty prompt list is allowed; the initial
            // prompts are neither checked against the work day nor deduplicated, unlike those
            // passed to AddWorkingPrompt.
            if (srcWorkDay == null)
            {
                throw new ArgumentNullException("srcWorkDay");
            }
            if (srcPrompts == null)
            {
                throw new ArgumentNullException("srcPrompts");
            }

            // The instance keeps the result of Clone and its own list of the given prompts, so
            // later changes to the caller's list do not reach this object.
            workDay = srcWorkDay.Clone() as WorkDay;
            prompts = new List<IPrompt>(srcPrompts);
        }

        /// <summary>
        /// Returns a new list filled under the lock, so callers can iterate it while other threads
        /// add or remove prompts.
        /// </summary>
        [ThreadSafety]
        internal List<IPrompt> Prompts
        {
            get
            {
                lock (this)
                {
                    return new List<IPrompt>(prompts);
                }
            }
        }

        /// <summary>
        /// 获取本工作日分类，此属性的类型等同于此工作日中所有
        /// 样本的类型。
        /// 
        /// 属性获取器总是可以被访问。
        /// </summary>
        public WorkDay WorkDay
        {
            get
            {
                lock (this)
                {
                    // A clone is returned on each call, so callers never receive the stored
                    // instance itself.
                    return workDay.Clone() as WorkDay;
                }
            }
        }

        /// <summary>
        /// 回复人类可以观察的文本描述。
        /// </summary>
        /// <returns>人类可以观察的文本描述。</returns>
        public override string ToString()
        {
            // Reads WorkDay through the property, which takes the lock and clones the work day on
            // every call.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture,
                "WorkDaySamplePrompts(WorkDay={0})", this.WorkDay);
        }

        /// <summary>
        /// 当添加排程时，检查此提示是否位于此工作日中。如果不在，
        /// 不作任何操作，仅返回。如果提示位于此工作日，但已经包含了，
        /// 同样不作任何操作，仅返回。如果不包含，即添加，并触发事件。
        /// </summary>
        /// <param name="prompt">要添加的提示。</param>
        /// <returns>返回真表示提示被添加到列表中, 并引发事件。返回假表示不在此工作日或已经存在。</returns>
        public bool AddWorkingPrompt(IPrompt prompt)
        {
            if (prompt == null)
            {
                throw new ArgumentNullException("prompt");
            }

            // The handler is captured before the lock, so a subscriber added after this point does
            // not receive this call's event.
            EventHandler<WorkingPromptEventArgs> exposedCallback = this.WorkingPromptAdded;
            // Keeps MinValue if reading PromptTime throws, so the trace entry then shows MinValue.
            DateTime promptTime = DateTime.MinValue;
            bool isInWorkDay = false;
            bool isAlreadyInPrompts = false;
            bool isSuccess = false;

            try
            {
                promptTime = prompt.PromptTime;
                lock (this)
                {
                    // A prompt whose time falls outside the day is refused first, before any
                    // duplicate check.
                    isInWorkDay = workDay.Contains(promptTime);

                    if (!isInWorkDay)
                    {
                        return false;
                    }
                    // Duplicates are detected through the list's Contains, that is by the prompts'
                    // own equality, not by identifier.
                    isAlreadyInPrompts = prompts.Contains(prompt);
                    if (isAlreadyInPrompts)
                    {
                        return false;
                    }
                    prompts.Add(prompt);
                }

                // The event is raised after the lock is released, so handlers do not run while it
                // is held. If a handler throws, the prompt stays added but the call ends with the
                // exception and the trace entry is written.
                DelegateHelper.RaiseEvent(
                    exposedCallback, this, new WorkingPromptEventArgs(prompt));
                isSuccess = true;
                return true;
            }
            finally
            {
                // Logs on every false return or exception, and also on success when no handler was
                // subscribed.
                TraceLogger.RecordInfoIf(!isSuccess
                    || exposedCallback == null, "WorkDaySamplePrompts.AddWorkingPrompt:"
                    + "fail or unexpected, this is {0}, prompt is {1}, handler is {2}, "
                    + "promptTime is {3}, isInWorkDay is {4}, isAlreadyInPrompts is {5}.",
                    this, prompt, exposedCallback, promptTime, isInWorkDay,
                    isAlreadyInPrompts);
            }
        }

        /// <summary>
        /// 当提示的排程改变以后。
        /// </summary>
        /// <param name="prompt">修改了排程的提示。</param>
        /// <returns>引发事件返回真，提示不在此工作日中返回假。</returns>
        public bool ResheduleWorkingPrompt(IPrompt prompt)
        {
            if (prompt == null)
            {
                throw new ArgumentNullException("prompt");
            }

            EventHandler<WorkingPromptEventArgs> exposedCallback = this.WorkingPromptRescheduled;
            bool isInPrompts = false;
            bool isSuccess = false;

            try
            {
                // NOTE, 此对象中，prompt.PromptTime总是对应此工作日
                lock (this)
                {
                    // Only membership is checked; nothing in the list changes, so the method just
                    // relays the reschedule to subscribers.
                    isInPrompts = prompts.Contains(prompt);
                    if (!isInPrompts)
                    {
                        return false;
                    }
                }

                DelegateHelper.RaiseEvent(
                    exposedCallback, this, new WorkingPromptEventArgs(prompt));
                isSuccess = true;
                return true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess
                    || exposedCallback == null, "WorkDaySamplePrompts.ResheduleWorkingPrompt:"
                    + "fail or unexpected, prompt is {0}, handler is {1}, isInPrompts is {2}.",
                    prompt, exposedCallback, isInPrompts);
            }
        }

        /// <summary>
        /// 移除排程提示。
        /// </summary>
        /// <param name="prompt">要移除的提示。</param>
        /// <returns>移除成功返回真引发事件，移除不成功返回假。</returns>
        public bool RemoveWorkingPrompt(IPrompt prompt)
        {
            if (prompt == null)
            {
                throw new ArgumentNullException("prompt");
            }

            EventHandler<WorkingPromptEventArgs> exposedCallback = this.WorkingPromptRemoved;
            bool removeRes = false;
            bool isSuccess = false;

            try
            {
                lock (this)
                {
                    // List.Remove drops only the first matching entry and returns false when none
                    // matches, in which case no event is raised.
                    removeRes = prompts.Remove(prompt);
                    if (!removeRes)
                    {
                        return false;
                    }
                }

                DelegateHelper.RaiseEvent(exposedCallback, this, new WorkingPromptEventArgs(prompt));
                isSuccess = true;
                return true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess
                    || exposedCallback == null, "WorkDaySamplePrompts.RemoveWorkingPrompt:"
                    + "fail or unexpected, prompt is {0}, handler is {1}, removeRes is {2}.",
                    prompt, exposedCallback, removeRes);
            }
        }

        /// <summary>
        /// 获取发送至指定流水线的提示数量.
        /// </summary>
        /// <param name="analyzer">指定流水线.</param>
        /// <returns>发送至指定流水线的提示数量.</returns>
        public int GetPromptsCountOnAnalyzer(IAnalyzer analyzer)
        {
            if (analyzer == null)
            {
                throw new ArgumentNullException("analyzer");
            }

            bool isSuccess = false;

            try
            {
                int count = 0;
                lock (this)
                {
                    // Counting runs under the lock because it enumerates the live list.
                    count = this.prompts.Count(p => IsPromptOnAnalyzer(p, analyzer));
                }
                isSuccess = true;
                return count;
            }
            finally
            {
                // Logs only on failure, since this query has no handler to be missing.
                TraceLogger.RecordInfoIf(!isSuccess, "WorkDaySamplePrompts.GetPromptsCountOnFlowLine:"
                    + "fail, analyzer is {0}.", analyzer);
            }
        }

        /// <summary>
        /// 查找发送至指定流水线的提示.
        /// </summary>
        /// <param name="analyzer">指定流水线.</param>
        /// <returns>发送至指定流水线的提示集合, 按照提示时间排序.</returns>
        public List<IPrompt> FindPromptsOnFlowLine(IAnalyzer analyzer)
        {
            if (analyzer == null)
            {
                throw new ArgumentNullException("analyzer");
            }

            bool isSuccess = false;
            try
            {
                List<IPrompt> results = null;
                lock (this)
                {
                    results = this.prompts.Where(p => IsPromptOnAnalyzer(p, analyzer))
                        .ToList();
                }
                // Sorting happens outside the lock on the private result list; List.Sort is not
                // stable, so prompts with equal times may come back in any order.
                results.Sort(CompareTime);
                isSuccess = true;
                return results;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "WorkDaySamplePrompts.FindPromptsOnFlowLine:"
                    + "fail, analyzer is {0}, isSuccess is {1}.", analyzer, isSuccess);
            }
        }

        /// <summary>
        /// 获取第一个具有指定标识符的提示，如果没有任何提示具有此标识符则返回
        /// 空.
        /// </summary>
        /// <param name="identifier">提示标识符.</param>
        /// <returns>第一个具有指定标识符的提示，如果没有则返回空.</returns>
        public IPrompt FindPrompt(string identifier)
        {
            // An empty identifier is rejected with the same ArgumentNullException as null.
            if (String.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            lock (this)
            {
                // Searches in list order, so with several matches the earliest-added one is
                // returned, not the earliest by time.
                return this.prompts.FirstOrDefault(p => p.Identifier == identifier);
            }
        }

        /// <summary>
        /// 查找与指定样本ID相对应的提示.
        /// </summary>
        /// <param name="sampleId">指定样本ID.</param>
        /// <returns>与指定样本ID相对应的提示, 按照提示时间升序排列.</returns>
        public List<IPrompt> FindSamplePrompts(string sampleId)
        {
            if (String.IsNullOrEmpty(sampleId))
            {
                throw new ArgumentNullException("sampleId");
            }

            List<IPrompt> results = null;
            lock (this)
            {
                // Returns an empty list, never null, when no prompt has this sample ID; IDs
                // compare by ordinal string value.
                results = this.prompts.Where(p => p.SampleID == sampleId).ToList();
            }

            results.Sort(CompareTime);
            return results;
        }

        /// <summary>
        /// 查找特定类型的与指定样本ID相对应的提示, 如果没有与此ID关联的
        /// 提示则返回空.
        /// </summary>
        /// <param name="sampleId">指定样本ID.</param>
        /// <param name="type">提示类型.</param>
        /// <returns>特定类型的与指定样本ID相对应的提示, 如果没有与此ID关联
        /// 的提示则返回空.</returns>
        public IPrompt FindSamplePrompt(string sampleId, PromptType type)
        {
            if (String.IsNullOrEmpty(sampleId))
            {
                throw new ArgumentNullException("sampleId");
            }

            lock (this)
            {
                // Only the first prompt in list order matching both ID and type is returned; the
                // result is null when none matches.
                return this.prompts.FirstOrDefault(
                    p => p.SampleID == sampleId && p.PromptType == type);
            }
        }

        /// <summary>
        /// 判断提示是否与给定的流水线相关.
        /// </summary>
        /// <param name="prompt">提示.</param>
        /// <param name="analyzer">流水线.</param>
        /// <returns>如果提示包含分析仪实例标识符返回真, 
        /// 否则返回假.</returns>
        private static bool IsPromptOnAnalyzer(IPrompt prompt, IAnalyzer analyzer)
        {
            // True when the analyzer's identifier appears among the prompt's flow line
            // identifiers.
            return prompt.FlowLineIdentifiers.Contains(analyzer.Identifier);
        }

        /// <summary>
        /// 比较方法，按照提示时间升序排列.
        /// </summary>
        /// <param name="x">提示.</param>
        /// <param name="y">提示.</param>
        /// <returns>同基类.</returns>
        private static int CompareTime(IPrompt x, IPrompt y)
        {
            // Ascending by prompt time: a prompt at 08:00 against one at 09:30 gives a negative
            // result, so 08:00 sorts first.
            return DateTime.Compare(x.PromptTime, y.PromptTime);
        }

        /// <summary>
        /// 此工作日.
        /// </summary>
        private WorkDay workDay;

        /// <summary>
        /// 提示列表.
        /// </summary>
        private List<IPrompt> prompts = new List<IPrompt>();
    }
}

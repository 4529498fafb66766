/*
 * Wraps repository and prompt-service calls for analyzers, sample histories, workday histories,
 * operation histories and prompts behind static methods that report failure as false, null or an
 * empty list instead of throwing. Each repository method asks CoreDomains.RepositoryFactory for
 * the repository registered under a domain interface type, casts it to the matching repository
 * interface, and returns the fallback value when that lookup yields null. A finally block then
 * writes a trace line, in most methods only on the failure path, so a missing repository or empty
 * result leaves a record. The prompt-check methods hand their work to the PromptService singleton
 * and turn an ArgumentNullException into a logged failure. Shared static state is promptLock,
 * which serializes clearing a revise-fail prompt, and qctypeDescriptions, which maps each QC type
 * to its batch test and query and update delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Summary description for ApplicationsHelper.
    /// </summary>
    // 说明：封装复杂的调用关系

    internal static partial class ApplicationsHelper
    {
        /// <summary>
        /// 更新信息
        /// </summary>
        public static Boolean Update(CoreDomains.IAnalyzer analyzer)
        {
            // The argument is checked outside the try, so a null analyzer throws
            // ArgumentNullException and no failure trace is written.
            if (analyzer == null)
            {
                throw new ArgumentNullException("analyzer");
            }

            CoreDomains.IAnalyzerRepository reps = null;
            Boolean updateRes = false;
            Boolean isSuccess = false;

            try
            {
                // The repository is looked up by the IAnalyzer interface type, and the result is
                // cast to IAnalyzerRepository. A registration of another type would make this cast
                // throw InvalidCastException, which the catch below logs, returning false unless
                // the exception counts as critical.
                reps = (CoreDomains.IAnalyzerRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IAnalyzer));
                if (reps == null)
                {
                    return false;
                }
                updateRes = reps.Update(analyzer);
                if (!updateRes)
                {
                    return false;
                }
                // isSuccess is set only after the repository exists and reps.Update reports true.
                // Every early return and every exception leaves it false, so the finally block
                // traces those cases.
                isSuccess = true;
                return true;
            }
            catch (Exception e)
            {
                // Each exception is logged first. Exceptions that ExceptionHelper marks as
                // critical are then rethrown with their original stack, and any other exception
                // becomes a false result.
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(e);
                if (Quavito.Hematology.Utility.ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                // Runs after the try and after the catch, including when a critical exception is
                // being rethrown. The trace therefore records the repository and the update result
                // for every unsuccessful call.
                if (!isSuccess)
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(
                        "ApplicationsHelper.Update:fail, analyzer is {0}, reps is {1}, updateRes is {2}, isSuccess is {3}.",
                        analyzer, reps, updateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Looks up the stored history of one sample by its Identifier. It returns null when the
        /// sample is null, when no history repository is registered, or when the repository finds
        /// nothing. This method has no catch, so repository exceptions reach the caller after the
        /// trace line is written.
        /// </summary>
        public static CoreDomains.ISampleHistory QuerySampleHistory(CoreDomains.ISample sample)
        {
            CoreDomains.ISampleHistoryRepository reps = null;
            CoreDomains.ISampleHistory history = null;
            Boolean isSuccess = false;
            try
            {
                // The repository is fetched before the sample is checked, so a null sample still
                // goes through the factory lookup. The trace line can then show which of the two
                // was missing.
                reps = (CoreDomains.ISampleHistoryRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.ISampleHistory));
                if (sample == null || reps == null)
                {
                    return null;
                }
                string identifier = sample.Identifier;
                history = reps.QuerySampleHistory(identifier);
                // A null history counts as a failure for logging, even though it may only mean
                // that the sample has no stored history.
                isSuccess = (history != null);
                return history;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.QuerySampleHistory:fail, sample is {0}, reps is {1}, history is {2}, isSuccess is {3}.",
                    sample, reps, history, isSuccess);
            }
        }

        /// <summary>
        /// 按照指定的标识查询样本
        /// </summary>
        /// <remarks>
        /// 标识符的数量较大（>3000）时，该方法的性能提升较明显，目前用在查询开机后所有历史样本的功能中
        /// </remarks>
        public static List<Quavito.Hematology.CoreDomains.ISampleHistory> QuerySampleHistory(string[] identifiers)
        {
            // A null array yields an empty list rather than null, so callers can enumerate the
            // result without a check. The repository's own result is returned as is.
            if (null == identifiers)
            {
                return new List<Quavito.Hematology.CoreDomains.ISampleHistory>();
            }

            CoreDomains.ISampleHistoryRepository reps = (CoreDomains.ISampleHistoryRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.ISampleHistory));
            if (null == reps)
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("ApplicationsHelper.QuerySampleHistory(string[] identifiers): reps == null");
                return new List<Quavito.Hematology.CoreDomains.ISampleHistory>();
            }
            // Passes the whole identifier array to one repository call. The remarks above tie the
            // speed gain to this batch form when there are more than about 3000 identifiers.
            return reps.QuerySamplesHistory(identifiers);
        }

        /// <summary>
        /// Returns the workday history covering the workday's StartTime..EndTime, creating and
        /// storing a new one when none exists. It returns null only when no workday-history
        /// repository is registered.
        /// </summary>
        public static CoreDomains.IWorkDayHistory PrepareCreateWorkDayHistory(CommonTypes.WorkDay workday)
        {
            if (null == workday)
            {
                throw new ArgumentNullException("workday");
            }

            CoreDomains.IWorkDayHistoryRepository reps = null;
            CoreDomains.ARContainer<CoreDomains.IWorkDayHistory> workDayHistories = null;
            int workDayHistoryCount = 0;
            CoreDomains.IWorkDayHistory workDayHistory = null;

            try
            {
                reps = (CoreDomains.IWorkDayHistoryRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IWorkDayHistory));
                if (reps == null)
                {
                    return null;
                }
                // The query is bounded by the workday's StartTime and EndTime, so one stored
                // history stands for one workday span.
                workDayHistories = reps.Query(workday.StartTime, workday.EndTime);

                // A null container and an empty one are treated alike: a fresh history comes from
                // the singleton factory and is added to the repository. The bool returned by Add
                // is not examined, so the new object is returned even if storing it failed.
                if (workDayHistories == null || workDayHistories.Count <= 0)
                {
                    workDayHistory = CoreDomains.WorkDayHistoryFactory.Instance.Create();
                    reps.Add(workDayHistory);
                }
                else
                {
                    // When several histories match, the first one in container order is used, and
                    // the count goes to the trace. For example, with 2 matches, element [0] is
                    // returned and the trace shows workDayHistoryCount is 2. On the create path
                    // the count stays 0.
                    workDayHistoryCount = workDayHistories.Count;
                    workDayHistory = workDayHistories[0];
                }
                return workDayHistory;
            }
            finally
            {
                // Unlike most methods here, this trace is written on every call, on both the found
                // and the created paths.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(
                    "ApplicationsHelper.PrepareCreateWorkDayHistory: workDay is {0}, reps is {1}, workDayHistoryCount is {2}.",
                    workday, reps, workDayHistoryCount);
            }
        }

        /// <summary>
        /// Builds the workday's operate-history collection from whatever the repository holds for
        /// that workday. A missing repository or a null query result yields a collection built on
        /// an empty list instead of null.
        /// </summary>
        public static CoreDomains.IWorkDayOperateHistories CreateOperateHistories(CommonTypes.WorkDay workDay)
        {
            if (workDay == null)
            {
                throw new ArgumentNullException("workDay");
            }

            CoreDomains.IOperateHistoryRepository reps = null;
            CoreDomains.ARContainer<CoreDomains.IOperateHistory> histories = null;
            Boolean isSuccess = false;
            try
            {
                reps = (CoreDomains.IOperateHistoryRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IOperateHistory));
                histories = (reps == null) ? null : reps.Query(workDay);

                // In this method isSuccess becomes true exactly when the repository or the query
                // result is null. The finally block writes its trace line when the flag is true,
                // so only those two cases are logged.
                isSuccess |= (reps == null) || (histories == null);

                // The list follows the container's QueryIndex order, and each id is resolved
                // through the container indexer.
                List<CoreDomains.IOperateHistory> historyList = (histories != null) ? histories.QueryIndex.Select(id => histories[id]).ToList() : new List<CoreDomains.IOperateHistory>();
                return CoreDomains.WorkDayOperateHistoriesFactory.Instance.Create(workDay, historyList);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(isSuccess,
                    "ApplicationsHelper.CreateOperateHistories:fail, workDay is {0}, reps is {1}, histories is {2}.",
                    workDay, reps, histories);
            }
        }

        public static Boolean AddOperateHistory(CoreDomains.IOperateHistory history)
        {
            CoreDomains.IOperateHistoryRepository reps = null;
            Boolean addRes = false;
            Boolean isSuccess = false;

            try
            {
                reps = (CoreDomains.IOperateHistoryRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IOperateHistory));

                if (reps == null || history == null)
                {
                    return false;
                }
                addRes = reps.Add(history);
                isSuccess = addRes;
                return isSuccess;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.AddOperateHistory:fail, history is {0}, reps is {1}, addRes is {2}.",
                    history, reps, addRes);
            }
        }
        #region Prompt Service

        /// <summary>
        /// Removes the ReviseFail prompt recorded for the sample's Identifier, if one exists.
        /// Nothing is returned, and a null sample or a missing repository simply ends the call.
        /// </summary>
        public static void ClearSampleRevisePrompt(CoreDomains.ISample sample)
        {
            CoreDomains.IPromptRepository reps = null;
            CoreDomains.IPrompt prompt = null;
            Boolean isDelRess = false;
            Boolean directTransmitRes = false;
            try
            {
                reps = (CoreDomains.IPromptRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IPrompt));

                if (sample == null || reps == null)
                {
                    return;
                }
                // Holding promptLock across the query and the delete means two threads in this
                // method cannot both find the same revise-fail prompt and each try to delete it.
                lock (promptLock)
                {
                    prompt = reps.Query(sample.Identifier, CommonTypes.PromptType.ReviseFail);
                    if (prompt != null)
                    {
                        isDelRess = reps.Delete(prompt);
                        // DirectTransmitAfterDelSamplePrompt runs whenever a prompt was found,
                        // whatever reps.Delete returned. Both results go only into the trace line.
                        directTransmitRes = DirectTransmitAfterDelSamplePrompt(prompt);
                    }
                }
            }
            finally
            {
                // Logged on every call, not only on failure, so each attempt to clear a prompt
                // leaves a trace.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(
                    "ApplicationsHelper.ClearSampleRevisePrompt:finished, sample is {0}, reps is {1}, prompt is {2}, deletePromptRes is {3}, directTransmitRes is {4}.",
                    sample, reps, prompt, isDelRess, directTransmitRes);
            }
        }

        /// <summary>
        /// Collects the prompts stored within the workday's active time range and wraps them with
        /// the workday in an IWorkDayPrompts. It falls back to an empty prompt list when the
        /// repository or the query result is missing.
        /// </summary>
        public static CoreDomains.IWorkDayPrompts CreatePrompts(CommonTypes.WorkDay workDay)
        {
            if (workDay == null)
            {
                throw new ArgumentNullException("workDay");
            }

            CoreDomains.IPromptRepository reps = null;
            CoreDomains.ARContainer<CoreDomains.IPrompt> prompts = null;
            Boolean hasError = false;

            try
            {
                // The current time is only an initial value for both bounds. The branch below
                // replaces it with the workday's active range.
                DateTime beginTime = Quavito.Hematology.Utility.DateTimeHelper.Now;
                DateTime endTime = Quavito.Hematology.Utility.DateTimeHelper.Now;
                CommonTypes.ServerTransmitConfig serverTransmitConfig = ConfigService.ConfigProvider.ReadConfig<CommonTypes.ServerTransmitConfig>();
                // A missing ServerTransmitConfig counts as direct transmission. Otherwise the
                // DirectTransmit flag from the config decides.
                Boolean isDirectTransmit = (null == serverTransmitConfig) || serverTransmitConfig.TransmitInfo.DirectTransmit;
                if (isDirectTransmit)
                {
                    Utility.Pair<DateTime, DateTime> timeSpan = CommonTypes.WorkDayHelper.GetActivedTimeRangeOfOneDays(workDay);
                    beginTime = timeSpan.First;
                    endTime = timeSpan.Second;
                }
                else
                {
                    Utility.Pair<DateTime, DateTime> timeSpan = CommonTypes.WorkDayHelper.GetActivedTimeRangeOfOneDays(workDay);
                    beginTime = timeSpan.First;
                    endTime = timeSpan.Second;
                }

                reps = (CoreDomains.IPromptRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IPrompt));

                prompts = (reps == null) ? null : reps.Query(beginTime, endTime);

                // hasError marks only a missing repository or a null query result. An empty result
                // is a valid outcome and is not logged.
                hasError = (reps == null) || (prompts == null);

                // As in CreateOperateHistories, the prompt order follows QueryIndex.
                List<CoreDomains.IPrompt> promptList = (prompts != null) ? prompts.QueryIndex.Select(id => prompts[id]).ToList() : new List<CoreDomains.IPrompt>();
                return CoreDomains.WorkDayPromptsFactory.Instance.Create(workDay, promptList);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(hasError,
                    "ApplicationsHelper.CreatePrompts:fail, workDay is {0}, reps is {1}, prompts is {2}, hasError is {3}.",
                    workDay, reps, prompts, hasError);
            }
        }

        /// <summary>
        /// Looks up a single prompt by identifier. It returns null without querying when the
        /// identifier is null or empty, and it logs that case as a failure along with a lookup that
        /// finds nothing.
        /// </summary>
        public static CoreDomains.IPrompt QueryPrompt(string identifier)
        {
            CoreDomains.IPromptRepository reps = null;
            CoreDomains.IPrompt prompt = null;
            Boolean isSuccess = false;
            try
            {
                reps = (CoreDomains.IPromptRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IPrompt));

                if (reps == null || string.IsNullOrEmpty(identifier))
                {
                    return null;
                }
                prompt = reps.Query(identifier);
                isSuccess = (prompt != null);
                return prompt;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.QueryPrompt:fail, identifier is {0}, reps is {1}, prompt is {2}.",
                    identifier, reps, prompt);
            }
        }

        /// <summary>
        /// Deletes prompts through the repository's Delete overload that takes the workday's
        /// StartTimeExpand value. It returns false only when the repository or the workday is
        /// missing.
        /// </summary>
        public static Boolean DeletePrompts(CommonTypes.WorkDay workDay)
        {
            CoreDomains.IPromptRepository reps = null;
            Boolean deleteRes = false;
            Boolean isSuccess = false;
            try
            {
                reps = (CoreDomains.IPromptRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IPrompt));

                if (reps == null || workDay == null)
                {
                    return false;
                }
                // The bool from this Delete is kept only for the trace line. The method returns
                // true once the call completes without throwing.
                deleteRes = reps.Delete(workDay.StartTimeExpand);
                isSuccess = true;
                return true;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.DeletePrompts:fail, workDay is {0}, reps is {1}, deleteRes is {2}.",
                    workDay, reps, deleteRes);
            }
        }

        /// <summary>
        /// Stores a new prompt. The result is the repository's Add result, and the method returns
        /// false without calling Add when the prompt or the repository is null.
        /// </summary>
        public static Boolean AddPrompt(CoreDomains.IPrompt prompt)
        {
            CoreDomains.IPromptRepository reps = null;
            Boolean addRes = false;
            Boolean isSuccess = false;

            try
            {
                reps = (CoreDomains.IPromptRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IPrompt));

                if (prompt == null || reps == null)
                {
                    return false;
                }
                addRes = reps.Add(prompt);
                isSuccess = addRes;
                return isSuccess;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.AddPrompt:fail, prompt is {0}, reps is {1}, addRes is {2}.",
                    prompt, reps, addRes);
            }
        }

        /// <summary>
        /// Removes one prompt object from the repository. The result mirrors reps.Delete, and the
        /// method returns false when the prompt or the repository is null.
        /// </summary>
        public static Boolean DeletePrompt(CoreDomains.IPrompt prompt)
        {
            CoreDomains.IPromptRepository reps = null;
            Boolean deleteRes = false;
            Boolean isSuccess = false;

            try
            {
                reps = (CoreDomains.IPromptRepository)CoreDomains.RepositoryFactory.GetRepository(typeof(CoreDomains.IPrompt));

                if (prompt == null || reps == null)
                {
                    return false;
                }
                deleteRes = reps.Delete(prompt);
                isSuccess = deleteRes;
                return isSuccess;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.DeletePrompt:fail, prompt is {0}, reps is {1}, deleteRes is {2}.",
                    prompt, reps, deleteRes);
            }
        }

        /// <summary>
        /// Hands the uncomplete-sample prompt check to the PromptService singleton. Only
        /// ArgumentNullException is caught and logged. Any other exception propagates, and the
        /// failure trace is still written because isSuccess remains false.
        /// </summary>
        public static void CheckAndProductUncompletePrompt(CoreDomains.IWorkDayPrompts prompts, CoreDomains.ISample sample, CoreDomains.ITube tube, string sampleId, string externalOpinfo)
        {
            Boolean isSuccess = false;
            try
            {
                CoreDomains.PromptService.Instance.CheckAndProductUncompleteSamplePrompt(prompts, sample, tube, sampleId, externalOpinfo);
                isSuccess = true;
            }
            catch (ArgumentNullException e)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(e);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.CheckAndProductUncompletePrompt:fail, prompts is {0}, sample is {1}, tube is {2}, sampleId is {3}, opinfo is {4}, isSuccess is {5}.",
                    prompts, sample, tube, sampleId, externalOpinfo, isSuccess);
            }
        }

        /// <summary>
        /// Delegates to PromptService so prompts for sampleId can be cleared when an analysis
        /// result arrives. Error handling is the same as in CheckAndProductUncompletePrompt: only
        /// ArgumentNullException is absorbed.
        /// </summary>
        public static void CheckAndAutoEleminatePromptsWhenResultArrived(CoreDomains.IWorkDayPrompts prompts, string sampleId, CommonTypes.AnalyseInfoBase result)
        {
            Boolean isSuccess = false;
            try
            {
                CoreDomains.PromptService.Instance.CheckAndAutoElimatingSamplePromptsWhenResultArrived(prompts, sampleId, result);
                isSuccess = true;
            }
            catch (ArgumentNullException e)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(e);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.CheckAndAutoEleminatePromptsWhenResultArrived:fail, prompts is {0}, sampleId is {1}, result is {2}, isSuccess is {3}.",
                    prompts, sampleId, result, isSuccess);
            }
        }

        /// <summary>
        /// Delegates to PromptService so prompts can be cleared when a tube is loaded. An
        /// ArgumentNullException is logged and absorbed. Other exceptions reach the caller after
        /// the trace line.
        /// </summary>
        public static void CheckAndAutoElimatePrompsWhenLoadTube(CoreDomains.IWorkDayPrompts prompts, CoreDomains.ITube tube)
        {
            Boolean isSuccess = false;
            try
            {
                CoreDomains.PromptService.Instance.CheckAndAutoElimatingSamplePromptWhenLoadTube(prompts, tube);
                isSuccess = true;
            }
            catch (ArgumentNullException e)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(e);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isSuccess,
                    "ApplicationsHelper.CheckAndAutoElimatePromptsWhenLoadTube:fail, prompts is {0}, tube is {1}.",
                    prompts, tube);
            }
        }

        /// <summary>
        /// Chooses the suggestion text for an unfinished-sample prompt. An analyzer that supports
        /// rack orders gets the rack form with rackID substituted into its first placeholder. A
        /// null analyzer, or one without rack support, gets the single-tube form.
        /// </summary>
        private static string GetUnfinishedPromptSuggest(CoreDomains.IAnalyzer analyzer, string rackID)
        {
            bool isSupportRack = ((analyzer != null) && analyzer.IsSupportRackOrders);
            string suggest = string.Empty;
            if (isSupportRack)
            {
                // The resource string is used as a format string, so any placeholder beyond {0} in
                // it would make string.Format throw FormatException, because only rackID is
                // supplied.
                suggest = string.Format(Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_PROMPT_NOT_FINISH_SUGGEST"), rackID);
            }
            else
            {
                suggest = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_PROMPT_SINGLE_NOTFINISH_SUGGEST");
            }
            return suggest;
        }

        #endregion

        /// <summary>
        /// One description per QC type with its own batch repository, keyed by the type it
        /// describes.
        /// </summary>
        private static readonly Dictionary<CommonTypes.QCType, QCTypeDescription> qctypeDescriptions = new Dictionary<CommonTypes.QCType, QCTypeDescription>()
            {
                { CommonTypes.QCType.LJ, new QCTypeDescription(CommonTypes.QCType.LJ, b => b is CoreDomains.ILJQCBatch, QueryLJ, QueryLJByIdenty, UpdateLJ) },
                { CommonTypes.QCType.XB, new QCTypeDescription(CommonTypes.QCType.XB, b => b is CoreDomains.IXBQCBatch, QueryXB, QueryXBByIdenty, UpdateXB) }
            };

        /// <summary>
        /// Lock object for prompt repository access in ClearSampleRevisePrompt. It is static, so
        /// one lock is shared by all callers in the process.
        /// </summary>
        private static object promptLock = new object();
    } //End ApplicationsHelper.
}

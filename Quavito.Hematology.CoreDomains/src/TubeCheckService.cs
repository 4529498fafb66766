/*
 * Decides, on tube and sample events, which prompts in a work day's prompt store should be
 * eliminated automatically and when an uncomplete-processing record is needed. The singleton
 * PromptService does not change the store itself; it raises AutoElimatingPrompt once per chosen
 * prompt and ProductingUncompletePrompt with the failed items and reasons, and subscribers do the
 * real work. The two event argument classes carry those payloads.
 * CheckAndProductUncompleteSamplePrompt reads failed test items and block-mode reasons from a Tube
 * and may add an external reason. It eliminates the sample's last RackAbnormalUnmount prompt
 * before raising the uncomplete event. Success everywhere means only that a subscriber existed,
 * and each step writes its log from a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    #region AutoElimatingPromptEventArgs
    /// <summary>
    /// 自动剔除事件参数类。
    /// </summary>
    public class AutoElimatingPromptEventArgs : EventArgs
    {
        /// <summary>
        /// 带参构造函数。
        /// </summary>
        /// <param name="srcPrompt">提示。</param>
        /// <exception cref="System.ArgumentNullException">srcPrompt为null。</exception>
        internal AutoElimatingPromptEventArgs(IPrompt srcPrompt)
        {
            // Guarantees that Prompt is never null for subscribers of AutoElimatingPrompt.
            if (srcPrompt == null) { throw new ArgumentNullException("srcPrompt"); }
            this.prompt = srcPrompt;
        }

        /// <summary>
        /// 获取与当前事件相关的提示。
        /// </summary>
        public IPrompt Prompt
        {
            get
            {
                return this.prompt;
            }
        }

        /// <summary>
        /// 返回自动剔除事件参数类型的String表示形式。
        /// </summary>
        /// <returns>自动剔除事件参数类型的String表示形式。</returns>
        public override string ToString()
        {
            // The prompt is formatted through its own ToString.
            return string.Format(CultureInfo.CurrentCulture,
                "AutoElimatingPromptEventArgs(prompt={0})", this.prompt);
        }

        //
        // Class fields
        //
        private IPrompt prompt = null;
    }
    #endregion

    #region UncompleteProductingEventArgs
    /// <summary>
    /// 产生非完成处理信息的事件参数类。
    /// </summary>
    public class ProductingUncompleteEventArgs : EventArgs, IEquatable<ProductingUncompleteEventArgs>
    {
        /// <summary>
        /// 带参构造函数。
        /// </summary>
        /// <param name="srcTube">试管。</param>
        /// <param name="srcSample">样本。</param>
        /// <param name="srcSampleId">样本ID。</param>
        /// <param name="srcTestItems">样本对应的实际项目。</param>
        /// <param name="srcInternalPromptMessages">内部的非完成原因和建议。</param>
        /// <param name="srcOpinfo">外部的非完成原因和建议。</param>
        internal ProductingUncompleteEventArgs(ITube srcTube, ISample srcSample, string srcSampleId,
            TestItems srcTestItems, List<PromptMessage> srcInternalPromptMessages, string srcOpinfo)
        {
            // Every field is assigned here and this is the only constructor, so the field
            // initializers below are always replaced. The list is kept by reference, so later
            // changes to the caller's list show up in PromptMessages and in Equals.
            this.tube = srcTube;
            this.sample = srcSample;
            this.testItems = srcTestItems;
            this.promptMessages = srcInternalPromptMessages;
            this.sampleId = srcSampleId;
            this.externalOpinfo = srcOpinfo;
        }

        /// <summary>
        /// 获取试管。
        /// </summary>
        public ITube Tube
        {
            get
            {
                return this.tube;
            }
        }

        /// <summary>
        /// 获取样本。
        /// </summary>
        public ISample Sample
        {
            get
            {
                return this.sample;
            }
        }

        /// <summary>
        /// 获取样本ID。
        /// </summary>
        public string SampleId
        {
            get
            {
                return this.sampleId;
            }
        }

        /// <summary>
        /// 获取样本对应的实际项目。
        /// </summary>
        public TestItems TestItems
        {
            get
            {
                return this.testItems;
            }
        }

        /// <summary>
        /// 获取内部的非完成原因和建议列表。
        /// </summary>
        public List<PromptMessage> PromptMessages
        {
            get
            {
                return this.promptMessages;
            }
        }

        /// <summary>
        /// 获取样本的外部的非完成原因和建议。
        /// </summary>
        public string ExternalOpinfo
        {
            get
            {
                return this.externalOpinfo;
            }
        }

        //
        // Class Operator
        //
        /// <summary>
        /// 判断两个非完成处理事件参数是否相等。
        /// </summary>
        /// <param name="obj1">第一个非完成处理事件参数。</param>
        /// <param name="obj2">第二个非完成处理事件参数。</param>
        /// <returns>如果两个非完成处理事件参数相等，返回true；否则返回false。</returns>
        public static bool operator ==(ProductingUncompleteEventArgs obj1, ProductingUncompleteEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }
        /// <summary>
        /// 判断两个非完成处理事件参数是否不相等。
        /// </summary>
        /// <param name="obj1">第一个非完成处理事件参数。</param>
        /// <param name="obj2">第二个非完成处理事件参数。</param>
        /// <returns>如果两个非完成处理事件参数不相等，返回true；否则返回false。</returns>
        public static bool operator !=(ProductingUncompleteEventArgs obj1, ProductingUncompleteEventArgs obj2)
        {
            // Both operators go through ObjectHelper.Equals, and != is its exact negation.
            return !ObjectHelper.Equals(obj1, obj2);
        }

        //
        // Interface IEquatable<ProductingUncompleteEventArgs>
        //
        #region IEquatable<ProductingUncompleteEventArgs> Member
        /// <summary>
        /// 指示当前实例是否与同一类的另一个实例相等。
        /// </summary>
        /// <param name="other">同一个类的另一个对象。</param>
        /// <returns>如果相等，返回True，否则返回False。</returns>
        public bool Equals(ProductingUncompleteEventArgs other)
        {
            // A null other is never equal. Tube and sample use == on interface types, which
            // compares references, and the message lists are compared by
            // CollectionAdditory.UniqueCollectionEquals.
            if (object.ReferenceEquals(other, null)) { return false; }
            return
                (this.tube == other.tube) &&
                (this.sample == other.sample) &&
                (this.sampleId == other.sampleId) &&
                (this.testItems == other.testItems) &&
                CollectionAdditory.UniqueCollectionEquals<PromptMessage>(this.promptMessages, other.promptMessages) &&
                (this.externalOpinfo == other.externalOpinfo);
        }
        #endregion

        //
        // Override Object
        //
        /// <summary>
        /// 判断当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">对象。</param>
        /// <returns>如果相等，返回True，否则返回False。</returns>

        public override bool Equals(object obj)
        {
            // Any object that is not a ProductingUncompleteEventArgs becomes null through the as
            // cast and so compares unequal.
            return this.Equals(obj as ProductingUncompleteEventArgs);
        }
        /// <summary>
        /// 返回当前实例的哈希代码。
        /// </summary>
        /// <returns>哈希代码。</returns>
        public override int GetHashCode()
        {
            // Hashes only the sample, which Equals also requires to match, so instances that
            // compare equal give the same hash.
            return this.sample.GetHashCode();
        }
        /// <summary>
        /// 返回表示当前对象的字符串。
        /// </summary>
        /// <returns>表示当前对象的字符串。</returns>
        public override string ToString()
        {
            // The internal prompt messages are joined into one text with '+' between them.
            return string.Format(CultureInfo.CurrentCulture,
                "ProductingUncompleteEventArgs(tube={0}, sample={1}, sampleId={2}, testItems={3}, opinfo={4}, internalPromptMessages={5})",
                this.tube, this.sample, this.sampleId, this.testItems, this.externalOpinfo, 
                string.Join("+", this.promptMessages));
        }
        //
        // Private Fields
        //
        private ITube tube = null;
        private ISample sample = null;
        private string sampleId = string.Empty;
        private TestItems testItems = null;
        private List<PromptMessage> promptMessages = new List<PromptMessage>();
        private string externalOpinfo = string.Empty;
    }
    #endregion

    /// <summary>
    /// 提示管理服务类。
    /// 
    /// 实现了IPromptService接口。
    /// </summary>
    /// <remarks>
    /// 
    /// 将IPromptManager分为两个部分的原因：
    /// 
    /// 变化快速的业务不应暴露给其他多个功能操作模块使用，这样的业务操作将导致
    /// 不同模块中逻辑大量重复。IPromptService提供高层的业务功能操作接口，专门
    /// 用于变化快速的业务场景；而IPromptManager面向底层数据的操作功能，是通用
    /// 型的接口。
    /// 
    /// PromptService会传递一些事件，客户端通过订阅或者取消这些事件（AutoEliminatingPrompt，
    /// ProductingUncompletePrompt）来进行数据库UI等的处理。
    /// </remarks>
    public class PromptService : IPromptService
    {
        /// <summary>
        /// 单子模式实例。
        /// </summary>
        private static IPromptService instance = new PromptService();

        /// <summary>
        /// 默认构造函数。
        /// </summary>
        private PromptService() { }

        //
        // Interface IPromptService
        //
        #region IPromptService Members
        /// <summary>
        /// 自动剔除提示事件。
        /// </summary>
        public event EventHandler<AutoElimatingPromptEventArgs> AutoElimatingPrompt;

        /// <summary>
        /// 产生非完成处理信息事件。
        /// </summary>
        public event EventHandler<ProductingUncompleteEventArgs> ProductingUncompletePrompt;

        /// <summary>
        /// 获取当前PromptService实例。
        /// </summary>
        public static IPromptService Instance
        {
            get
            {
                // The constructor is private, so this eagerly created object is the only instance.
                // Every subscription to its events is shared by all callers.
                return PromptService.instance;
            }
        }
        /// <summary>
        /// 指定样本检查是否有提示信息，如果有，进行非完成处理。
        /// </summary>
        /// <param name="prompts">XML数据库。</param>
        /// <param name="sample">样本。</param>
        /// <param name="tube">试管。</param>
        /// <param name="sampleId">样本ID。</param>
        /// <param name="externalOpinfo">外际结果非完成原因和建议。</param>       
        public void CheckAndProductUncompleteSamplePrompt(IWorkDayPrompts prompts, ISample sample,
            ITube tube, string sampleId, string externalOpinfo)
        {
            // Parameter check
            if (prompts == null)
            {
                // Sample and tube are not checked here. A null sample is allowed and changes the
                // skip rule below. externalOpinfo may be empty but not null.
                throw new ArgumentNullException("prompts");
            }
            if (string.IsNullOrEmpty(sampleId))
            {
                throw new ArgumentNullException("sampleId");
            }
            if (object.ReferenceEquals(externalOpinfo, null))
            {
                throw new ArgumentNullException("opinfo");
            }

            // Declared outside the try so the finally block can log whatever was reached before an
            // early return or exception.
            TestItems testItems = null;
            List<TubeBlockModesItem> blockModes = null;
            IPrompt lastUncompletePrompt = null;

            // 自动消除那些在进入开始模式后立刻要被消除的提示类型。
            //
            bool autoElimatePromptRes = false;
            //
            // 处理提示信息。
            //
            bool productUncompletePrompt = false;
            //
            // 是否无需非完成处理。
            //
            bool noNeedProduct = false;
            // Every exit, early returns included, passes through the finally block. It logs unless
            // noNeedProduct was set to true.
            try
            {
                // A tube that is not a Tube, or is null, ends processing with nothing raised.
                // noNeedProduct stays false, so the call is logged as a failure.
                Tube tubes = tube as Tube;
                if (tubes == null)
                {
                    return;
                }
                // 得到未分析成功的项目，以及相应的原因。
                //
                testItems = tubes.GetCountErrorTestItems(out blockModes);
                // The remaining test items text is split into analyze mode groups, and the QOS run
                // types are derived from those groups.
                AnalyzeModeGroup[] analyzeModeGroups = AnalyzeModeWords.GetGroups(testItems.RemainTestItemsString);
                List<RunType> qosRunTypes = RunTypeHelper.GetQosItems(analyzeModeGroups);
                // With a sample present and no QOS run types, nothing is produced and nothing is
                // logged. With a null sample, processing continues even when the list is empty.
                if ((sample != null) && (qosRunTypes.Count <= 0))
                {
                    noNeedProduct = true;
                    return;
                }
                // For a prediluent Sample whose groups include Scanning, an empty external reason
                // is replaced by a resource text. The new reason then counts in the skip test
                // below and is passed on in the event.
                if (analyzeModeGroups.Contains(AnalyzeModeGroup.Scanning)
                    && string.IsNullOrEmpty(externalOpinfo)
                    && (sample is Sample)
                    && ((sample as Sample).BloodMode == BloodMode.Prediluent))
                {
                    externalOpinfo = ResManager.GetStrOrId("IDS_NOANALYZEREASON_NO_MATCH_SM");
                }

                // Internal reasons and suggestions come from the block modes that
                // GetCountErrorTestItems returned through its out parameter.
                List<PromptMessage> internalPromptMessages =
                    TubeBlockModesItemHelper.GetInternalBlockModeReasonAndSuggest(blockModes);
                // Skips only when there are no internal messages and no external reason; either
                // one alone is enough to continue.
                if ((internalPromptMessages == null) || (internalPromptMessages.Count <= 0))
                {
                    if (string.IsNullOrEmpty(externalOpinfo))
                    {
                        noNeedProduct = true;
                        return;
                    }
                }

                //
                // 产生指定样本号的最后一条信息，直接修改并返回。
                //
                lastUncompletePrompt = prompts.FindSamplePrompt(sampleId,
                    PromptType.RackAbnormalUnmount);
                // The elimination event is raised before the uncomplete event. When the store has
                // no such prompt for this sample, AutoElimatePrompt gets null and reports success
                // without raising anything.
                autoElimatePromptRes = AutoElimatePrompt(lastUncompletePrompt);
                productUncompletePrompt = ProductUncompletePrompt(tube, sample, sampleId, testItems,
                    internalPromptMessages, externalOpinfo);
                // True only if both events found a subscriber, which suppresses the failure log.
                // An exception from a subscriber leaves it false, is logged in finally, and then
                // propagates.
                noNeedProduct = autoElimatePromptRes && productUncompletePrompt;
            }
            finally
            {
                //
                /// 没有处理方法是记录日志。
                //
                GenericLogger<TraceLogger>.RecordInfoIf(!noNeedProduct, "PromptService.CheckAndProductUncompleteSamplePrompt:fail, " +
                    "prompts is {0}, sample is {1}, tube is {2}, sampleId is {3}, opinfo is {4}, testItems is {5}, " + 
                    "lastUncompletePrompt is {6}, autoElimatePromptRes is {7}, productUncompletePrompt is {8}.",
                    prompts, sample, tube, sampleId, externalOpinfo, testItems,
                    lastUncompletePrompt, autoElimatePromptRes, productUncompletePrompt);
            }
        }

        /// <summary>
        /// 仪器加载预稀释管时自动剔除通过Reload来修改的提示类型。
        /// </summary>
        /// <param name="prompts">XML数据库。</param>
        /// <param name="tube">试管。</param>
        public void  CheckAndAutoElimatingSamplePromptWhenLoadTube(IWorkDayPrompts prompts, ITube tube)
        {
            // Parameter check
            if (prompts == null)
            {
                throw new ArgumentNullException("prompts");
            }
            //
            if (tube == null)
            {
                // LastScanCode is read from the tube below, so the tube must be present even
                // though an empty scan code is tolerated.
                throw new ArgumentNullException("tube");
            }
            //
            // 提示信息对应的样本号。
            //
            string sampleId = string.Empty;
            //
            // 可自动剔除的提示个数。
            //
            int elimatingPromptsCount = 0;
            //
            // 是否全部自动剔除。
            //
            bool autoElimateFlag = false;
            try
            {
                // 获得指定试管可自动剔除的提示。
                //
                sampleId = tube.LastScanCode;
                // An empty or null scan code gives an empty list, so nothing is eliminated and the
                // flag stays false.
                List<IPrompt> srcPrompts = string.IsNullOrEmpty(sampleId) ?
                    new List<IPrompt>() : prompts.FindSamplePrompts(sampleId);
                List<IPrompt> elimatingPrompts = new List<IPrompt>();
                foreach (IPrompt prompt in srcPrompts)
                {
                    PromptType promptType = prompt.PromptType;
                    // Only prompt types that allow elimination at the LoadTube moment are
                    // selected.
                    bool autoEleminateAble = promptType.CanAutoEliminating(PromptAutoElimatingTime.LoadTube);
                    if (autoEleminateAble)
                    {
                        elimatingPrompts.Add(prompt);
                    }
                }
                elimatingPromptsCount = elimatingPrompts.Count;
                //
                // 自动剔除。
                //
                AutoElimatePrompts(elimatingPrompts);
                // Set only after AutoElimatePrompts returns. If it throws, the flag stays false.
                // The flag is the condition passed to RecordInfoIf, and it is true when at least
                // one prompt was selected, whether or not a subscriber handled it.
                autoElimateFlag = (elimatingPromptsCount > 0);
            }
            finally
            {
                //
                /// 没有处理方法是记录日志。
                //
                GenericLogger<TraceLogger>.RecordInfoIf(autoElimateFlag, "PromptService.CheckAndAutoElimatingSamplePromptsWhenLoadTube:finished, " +
                    "prompts is {0}, tube is {1}, sampleId is {2}, elimatingPromptsCount is {3}.",
                    prompts, tube, sampleId, elimatingPromptsCount);
            }
        }
        /// <summary>
        /// 指定样本的结果到达以后，自动剔除某些提示类型。
        /// </summary>
        /// <param name="prompts">XML数据库。</param>
        /// <param name="sampleId">样本ID。</param>
        /// <param name="result">结果。</param>
        public void CheckAndAutoElimatingSamplePromptsWhenResultArrived(IWorkDayPrompts prompts,
            string sampleId, AnalyseInfoBase result)
        {
            // Parameter check
            if (prompts == null)
            {
                throw new ArgumentNullException("prompts");
            }
            if (string.IsNullOrEmpty(sampleId))
            {
                throw new ArgumentNullException("sampleId");
            }
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            //
            // 可自动剔除的提示个数。
            //
            int autoEleminatePromptCount = 0;
            //
            // 是否全部自动剔除。
            //
            bool autoEleminatePromptFlag = false;
            try
            {
                // The position of the result is compared with each RackAbnormalUnmount prompt's
                // position below.
                TubePosition tubePosition = result.TubePosition;
                List<IPrompt> srcPrompts = prompts.FindSamplePrompts(sampleId);
                List<IPrompt> eleminatePrompts = new List<IPrompt>();
                foreach (IPrompt prompt in srcPrompts)
                {
                    PromptType promptType = prompt.PromptType;
                    // Worked example: a RackAbnormalUnmount prompt at position A with a result at
                    // A is kept, but a result at B eliminates it. TestError and LisQueryFail
                    // prompts are always eliminated. Every other type is left in place.
                    switch (promptType)
                    {
                        case PromptType.RackAbnormalUnmount:
                            {// 检验样本，只有当所在位置与当前结果位置加载不一致时，才自动剔除。
                                bool eleminatePromptFlag = prompt.TubePostion != tubePosition;
                                if (eleminatePromptFlag)
                                {
                                    eleminatePrompts.Add(prompt);
                                }
                            }
                            break;
                        case PromptType.TestError:
                            {
                                eleminatePrompts.Add(prompt);
                            }
                            break;
                        case PromptType.LisQueryFail:
                            {
                                eleminatePrompts.Add(prompt);
                            }
                            break;
                        default:
                            break;
                    }
                }
                autoEleminatePromptCount = eleminatePrompts.Count;
                //
                // 自动剔除。
                //
                AutoElimatePrompts(eleminatePrompts);
                // Same rule as the load-tube path: true when at least one prompt was selected, and
                // left false if elimination throws.
                autoEleminatePromptFlag = autoEleminatePromptCount > 0;
            }
            finally
            {
                //
                /// 没有处理方法是记录日志。
                //
                GenericLogger<TraceLogger>.RecordInfoIf(autoEleminatePromptFlag, "PromptService.CheckAndAutoEleminatingSamplePromptsWhenResultArrived:finished, " +
                    "prompts is {0}, sampleId is {1}, result is {2}, autoEleminatePromptCount is {3}.",
                    prompts, sampleId, result, autoEleminatePromptCount);
            }
        }

        /// <summary>
        /// 从内部非完成原因当中根据优先级得到最终的非完成原因和建议。
        /// </summary>
        /// <param name="promptMessages">内部的非完成原因和建议。</param>
        /// <param name="modeDisplayString">
        /// 未成功分析的分析模式。
        /// 如：WBC DIFF。
        /// </param>
        /// <param name="reasons">最终的非完成原因。</param>
        /// <param name="suggests">非完成原因对应的建议。</param>
        public void GetFinalUnCompleteReasonAndSuggest(IEnumerable<PromptMessage> promptMessages, 
            string modeDisplayString, out string reasons, out string suggests)
        {
            // Both outputs start empty, so each early return leaves empty strings rather than
            // unassigned values.
            reasons = string.Empty;
            suggests = string.Empty;
            if (promptMessages == null)
            {
                return;
            }
            // Choosing the single reason by priority is left entirely to
            // PromptMessage.GetFinalReasonAndSuggest.
            PromptMessage promptMessage = PromptMessage.GetFinalReasonAndSuggest(promptMessages);
            // A chosen message with neither text nor suggestion is treated as no message.
            if ((null == promptMessage) || (string.IsNullOrEmpty(promptMessage.Msg) && string.IsNullOrEmpty(promptMessage.Suggestion)))
            {
                return;
            }
            // With a mode string such as "WBC DIFF", the first template gets the mode as argument
            // 0 and the message as argument 1. Without one, the second template gets only the
            // message as argument 0.
            reasons = !string.IsNullOrEmpty(modeDisplayString) ?
                string.Format(ResManager.GetStrOrId("IDS_PROMPT_NOT_FINISH_REASON_1"), modeDisplayString, promptMessage.Msg) :
                string.Format(ResManager.GetStrOrId("IDS_PROMPT_NOT_FINISH_REASON_2"), promptMessage.Msg);
            // The suggestion is returned as is, so it may be empty while the reason is not.
            suggests = promptMessage.Suggestion;
        }
        #endregion

        /// <summary>
        /// 判断提示类型是否触发试管重新加载。
        /// </summary>
        /// <param name="promptType">提示类型。</param>
        /// <returns>如果触发试管重新加载，返回True，否则返回False。</returns>
        private static bool IsReloadTubeRequired(PromptType promptType)
        {
            return (promptType == PromptType.RackAbnormalUnmount);
        }

        /// <summary>
        /// 对多个提示执行自动剔除处理。
        /// </summary>
        /// <param name="prompts">提示列表。</param>
        private void AutoElimatePrompts(IList<IPrompt> prompts)
        {
            //
            // someone of all has been executed fail.
            //
            int autoElimatePromptsFailCount = 0;
            //
            // the result to exeucite whole list.
            //
            bool autoElimatePromptsSuccess = false;
            try
            {
                // Each prompt is processed even after an earlier one fails; failures are only
                // counted.
                foreach(IPrompt prompt in prompts)
                {
                    bool autoElimatePromptSuccess = AutoElimatePrompt(prompt);
                    // Example: three non-null prompts with no subscriber give a fail count of 3.
                    // Null entries count as successes.
                    autoElimatePromptsFailCount += autoElimatePromptSuccess ? 0 : 1;
                }
                // An empty list leaves the count at 0, so the whole call counts as a success and
                // writes no log.
                autoElimatePromptsSuccess = autoElimatePromptsFailCount <= 0;
            }
            finally
            {
                // if someone of all is failure, record log for refering problem.
                //
                GenericLogger<TraceLogger>.RecordInfoIf(!autoElimatePromptsSuccess, "PromptService.AutoElimatePrompts:fail, " +
                    "prompts is {0}, autoElimatePromptFailCount is {1}.",
                    string.Join("+",prompts), autoElimatePromptsFailCount);
            }
        }

        /// <summary>
        /// 对单个提示执行自动剔除处理。
        /// </summary>
        /// <param name="prompt">提示。</param>
        /// <returns>
        /// 如果执行成功，返回True，否则返回False。
        /// </returns>
        private bool AutoElimatePrompt(IPrompt prompt)
        {
            //
            // the event when eliminate someone prompt.
            //
            EventHandler<AutoElimatingPromptEventArgs> handler = null;
            //
            // if be invoke handler.
            //
            bool isInvoke = false;
            //
            // the res of invoking handler.
            //
            bool autoElimatePromptRes = false;
            try
            {
                // if nothing be needed eliminate, return true estimately.
                //
                if (prompt == null)
                {
                    // A null prompt counts as success without raising the event. isInvoke stays
                    // false, so nothing is logged.
                    autoElimatePromptRes = true;
                    return true;
                }
                //
                // raise the event to eliminate the prompt.
                //
                isInvoke = true;
                // The event delegate is read once into a local. That same reference is raised,
                // tested for success and logged, so a subscription change in between does not
                // split these steps.
                handler = this.AutoElimatingPrompt;
                DelegateHelper.RaiseEvent<AutoElimatingPromptEventArgs>(handler, this, new AutoElimatingPromptEventArgs(prompt));
                // Success means only that a subscriber existed when the delegate was read. What
                // the handlers did is not checked. An exception from a handler skips this
                // assignment, so the log shows false.
                autoElimatePromptRes = handler != null;
                return autoElimatePromptRes;
            }
            finally
            {
                // reocord log for be helpful to diagnose problem.
                //
                GenericLogger<TraceLogger>.RecordInfoIf(isInvoke, "PromptSerivce.AutoElimatePrompt:finished, prompt is {0}, " +
                    "handler is {1}, isSuccess is {2}.", prompt, handler, autoElimatePromptRes);
            }
        }

        /// <summary>
        /// 产生非完成处理信息。
        /// </summary>
        /// <param name="tube">试管。</param>
        /// <param name="sample">样本。</param>
        /// <param name="sampleId">样本ID。</param>
        private bool ProductUncompletePrompt(ITube tube, ISample sample, string sampleId, TestItems testItems, 
            List<PromptMessage> internalPromptMessages, string externalOpinfo)
        {
            //
            // the event when producting uncomplete prompt.
            //
            EventHandler<ProductingUncompleteEventArgs> handler = null;
            //
            // the result of productUncomplete only to judge if be invoke handler.
            //
            bool productUncompleteRes = false;
            try
            {
                // Each call builds new event arguments. The message list inside is the same list
                // the caller passed, not a copy.
                handler = this.ProductingUncompletePrompt;
                DelegateHelper.RaiseEvent<ProductingUncompleteEventArgs>(handler, this,
                    new ProductingUncompleteEventArgs(tube, sample, sampleId, testItems, internalPromptMessages, externalOpinfo));
                // True exactly when a subscriber existed when the delegate was read. The finally
                // block below logs every call, success or not.
                productUncompleteRes = handler != null;
                return productUncompleteRes;
            }
            finally
            {
                //
                /// 没有处理方法是记录日志。
                //
                GenericLogger<TraceLogger>.RecordInfo("PromptService.ProductUncompletePrompt:finished, tube is {0}, sample is {1}, sampleId is {2}," +
                " testItems is {3}, opinfo is {4}, handler is {5}, isSuccess is {6}.",
                tube, sample, sampleId, testItems, externalOpinfo, handler, productUncompleteRes);
            }
        }
    }
}

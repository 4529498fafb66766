/*
 * Maintains a list of blocked-mode items and turns it into user prompts. ProductBlockMode adds a
 * new item for an analyze mode group or merges into an existing one.
 * GetInternalBlockModeReasonAndSuggest builds a reason-and-suggestion message for rule limits,
 * then one for the tiny whole blood limit. SubstractBlockedMode removes the blocked groups from a
 * TestItems' remaining modes.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 每种禁止原因都有自己的提示信息，依据禁止原因产生提示消息
    /// 有序的字符串提示：每个禁止原因都有理由和建议
    /// </summary>
    public class TubeBlockModesItemHelper
    {
        #region  ProductBlockMode

        /// <summary>
        /// 根据是否存在该AnalyzeModeGroup，禁止和禁止的原因，产生禁止信息的列表；
        /// </summary>
        public static void ProductBlockMode(List<TubeBlockModesItem> blockedModeItems, AnalyzeModeGroup group, string blockMode,TubeBlockModeReason reason)
        {
            // Only the first item whose mode falls in the same AnalyzeModeGroup is merged into. If
            // none matches, a new item is appended, and a null blockMode then throws
            // ArgumentNullException.
            TubeBlockModesItem storeGroup = blockedModeItems.FirstOrDefault(item => group == AnalyzeModeWords.GetGroup(item.BlockedMode));
            if (null == storeGroup)
            {
                blockedModeItems.Add(new TubeBlockModesItem(blockMode,reason));                
            }
            else
            {
                // Merging changes the stored item in place. Its mode string is combined with the
                // new one, and the new reason is OR-ed into its flags; for example, RuleLimit
                // joined with InstrumentLimit gives InstrumentLimit | RuleLimit.
                storeGroup.BlockedMode = AnalyzeModeWords.PromptModes(blockMode, storeGroup.BlockedMode);
                storeGroup.BlockedReason |= reason;
            }
        }
        #endregion 
        #region GetInternalBlockModeReasonAndSuggest
              
        /// <summary>
        /// 得到禁止理由和建议信息
        /// </summary>
        public static List<PromptMessage> GetInternalBlockModeReasonAndSuggest(List<TubeBlockModesItem> blockedModeItems)
        {
            if (blockedModeItems == null)
            { 
                throw new ArgumentNullException("blockedModeItems");
            }
            List<PromptMessage> promptMessage = new List<PromptMessage>();
            // Rule-limit prompts come before tiny-whole-blood prompts in the returned list. An
            // empty list means neither applies.
            GetRuleLimitPromptMessage(promptMessage, blockedModeItems);
            GetTinyWholeBloodLimitPromptMessage(promptMessage, blockedModeItems);
            return promptMessage;
        }
        private static void GetRuleLimitPromptMessage(List<PromptMessage> promptMessage,List<TubeBlockModesItem> blockedModeItems)
        {
            // Distinct relies on TubeBlockModesItem's Equals and GetHashCode, so items equal in
            // both mode and reason count once.
            var ruleConfigedBlocked = blockedModeItems.Where(i => (i.BlockedReason & TubeBlockModeReason.RuleLimit) == TubeBlockModeReason.RuleLimit).Distinct();

            List<string> reasonList = new List<string>();
            foreach (var item in ruleConfigedBlocked)
            {
                // Only modes that are keys in ruleLimitBlockModeToReasonMap add a reason, and that
                // map holds only CRP. The key must match BlockedMode exactly.
                string reason = ruleLimitBlockModeToReasonMap.ContainsKey(item.BlockedMode) ? ruleLimitBlockModeToReasonMap[item.BlockedMode] : string.Empty;
                if(!string.IsNullOrEmpty(reason))
                {
                    reasonList.Add(reason);
                }
            }

            string reasonContents = string.Join(PromptMessage.Connector,reasonList);
            // The suggestion is used only when some reason was found, so a message is added only
            // when reasonContents is non-empty.
            string suggestContents = !string.IsNullOrEmpty(reasonContents)
                                     && blockModeReasonToSuggestMap.ContainsKey(TubeBlockModeReason.RuleLimit) ? blockModeReasonToSuggestMap[TubeBlockModeReason.RuleLimit] : string.Empty;

            if (!string.IsNullOrEmpty(reasonContents) || !string.IsNullOrEmpty(suggestContents))
            {
                promptMessage.Add(new PromptMessage(reasonContents, suggestContents));
            }
        }

        private static void GetTinyWholeBloodLimitPromptMessage(List<PromptMessage> promptMessage, List<TubeBlockModesItem> blockedModeItems)
        {
            var autoTinyWholeBlockeds = blockedModeItems.Where(i => (i.BlockedReason & TubeBlockModeReason.AutoTinyWholeBloodLimit) == TubeBlockModeReason.AutoTinyWholeBloodLimit).Distinct();

            // One fixed reason is used however many items carry the AutoTinyWholeBloodLimit flag,
            // including items with combined flag values.
            string reasonContents = autoTinyWholeBlockeds.Count() > 0 ? ResManager.GetStrOrId("IDS_TINY_BLOOD_UNANALYZED_REASON") : string.Empty;
            string suggestContents = !string.IsNullOrEmpty(reasonContents) 
                                     && blockModeReasonToSuggestMap.ContainsKey(TubeBlockModeReason.AutoTinyWholeBloodLimit) ? blockModeReasonToSuggestMap[TubeBlockModeReason.AutoTinyWholeBloodLimit] : string.Empty;

            if (!string.IsNullOrEmpty(reasonContents) || !string.IsNullOrEmpty(suggestContents))
            {
                promptMessage.Add(new PromptMessage(reasonContents, suggestContents));
            }
        }

        /// <summary>
        /// Both maps are filled when the type is initialized, so their resource strings are fetched
        /// once and then kept.
        /// </summary>
        private static Dictionary<string, string> ruleLimitBlockModeToReasonMap = CollectionAdditory.CreateDictionary<string, string>(
            "CRP", ResManager.GetStrOrId("IDS_SKIP_CRP_RESEAN"));

        private static Dictionary<TubeBlockModeReason, string> blockModeReasonToSuggestMap = CollectionAdditory.CreateDictionary<TubeBlockModeReason, string>(
            TubeBlockModeReason.RuleLimit, ResManager.GetStrOrId("IDS_SKIP_CRP_SUGGEST"),
            TubeBlockModeReason.AutoTinyWholeBloodLimit, ResManager.GetStrOrId("IDS_TINY_BLOOD_UNANALYZED_SUGGEST"));

        #endregion 
        #region SubstractBlockedMode
        
        /// <summary>
        /// 过滤本次测试中禁止模式
        /// </summary>
        public static void SubstractBlockedMode( TestItems updatedTestItems, List<TubeBlockModesItem> blockedItems)
        {
            // The groups of all blocked items are subtracted from the joined remaining-mode string
            // by AnalyzeModeWords.Substract.
            AnalyzeModeGroup[] blockedGroups = blockedItems.Select(m => AnalyzeModeWords.GetGroup(m.BlockedMode)).ToArray();
            string originTestItem = AnalyzeModeWords.Substract(updatedTestItems.RemainTestItemsString, blockedGroups);
            // The TestItems is changed in place. An empty result becomes an empty list; otherwise
            // the string is split back into separate modes.
            updatedTestItems.RemainTestItems = string.IsNullOrEmpty(originTestItem)
                                             ? new List<string>()
                                             : AnalyzeModeWords.SplitMode(originTestItem).ToList();               
        }
        #endregion
    }
}

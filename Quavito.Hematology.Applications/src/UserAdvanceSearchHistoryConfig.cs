/*
 * Keeps each user's advanced-search history as a list of SearchHistory entries in a dictionary
 * keyed by user name, newest entry first, trimmed to SearchFlagHistorySetMaxLength when an entry
 * is added. The constructor loads the dictionary through ConfigKeeper; the two public methods then
 * read or update a user's list and call UpdateConfig(false) after changing it. For storage the
 * dictionary becomes an array with one entry per user, each holding the user name and a nested
 * array of SearchHistory store objects, and ToConfigObject rebuilds the dictionary from that
 * layout.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.ConfigService;

    /// <summary>
    ///  用户高级搜索历史记录配置
    /// </summary>
    public class UserAdvanceSearchHistoryConfig : BaseConfigDataWithFile
    {
        /// <summary>
        ///  配置文件模板名，必须与xml文件里的属性"TemplateName"一致
        /// </summary>
        public const string ConfigTemplateName = "UserAdvanceSearchHistoryConfig";

        /// <summary>
        /// Upper bound on a user's history length, enforced when an entry is added.
        /// </summary>
        public const int SearchFlagHistorySetMaxLength = 10;

        /// <summary>
        /// 用户设置信息MAP
        /// </summary>
        private System.Collections.Generic.Dictionary<string, List<SearchHistory>> userSearchHistory = new System.Collections.Generic.Dictionary<string, List<SearchHistory>>();

        public UserAdvanceSearchHistoryConfig()
            : base(ConfigTemplateName, ConfigTemplateName + ".xml")
        {
            // A false result from ConfigKeeper.GetConfigData aborts construction with
            // InvalidOperationException, so no instance exists without a successful load.
            if (!ConfigKeeper.GetConfigData(this.ConfigFileType, this))
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// 获取用户的历史记录列表
        /// </summary>
        /// <returns>历史记录列表</returns>
        public List<AdvanceSearchHistoryDto> PrepareUserSearchHistoryConfig(string user)
        {
            if (string.IsNullOrEmpty(user) || userSearchHistory == null)
            {
                return new System.Collections.Generic.List<AdvanceSearchHistoryDto>();
            }
            
            // An unknown user gets an empty list added and UpdateConfig(false) called, whose
            // result is ignored; the returned list is then empty.
            if (!this.userSearchHistory.ContainsKey(user))
            {
                this.userSearchHistory[user] = new List<SearchHistory>();
                UpdateConfig(false);
            }
            // Returns new DTOs in stored order, so the caller sees the most recently added flag
            // first.
            return this.userSearchHistory[user].Select(item => new AdvanceSearchHistoryDto(item.SearchFlagHistory)).ToList();
        }

        /// <summary>
        /// 更新配置
        /// </summary>
        /// <param name="changedHistory">新增的历史记录</param>
        public bool UpdateUserSearchHistoryConfig(string user, AdvanceSearchHistoryDto changedHistory)
        {
            if (string.IsNullOrEmpty(user) || null == changedHistory || userSearchHistory == null)
            {
                return false;
            }

            // A null flag is stored as an empty string.
            SearchHistory newHistoryModel = new SearchHistory { SearchFlagHistory = changedHistory.SearchFlagHistory ?? string.Empty };
            
            if (!this.userSearchHistory.ContainsKey(user))
            {
                this.userSearchHistory[user] = new List<SearchHistory>() { newHistoryModel };
            }
            else
            {
                // An existing entry with the same flag text is removed before the new one goes to
                // the front, so searching a flag again moves it to the top without duplicating it.
                SearchHistory tempSearchHistory =
                    userSearchHistory[user].FirstOrDefault(n => n.SearchFlagHistory == changedHistory.SearchFlagHistory);
                if (tempSearchHistory != null)
                {
                    userSearchHistory[user].Remove(tempSearchHistory);
                }
                userSearchHistory[user].Insert(0, newHistoryModel);
            }

            int count = userSearchHistory[user].Count();
            // Each call adds at most one entry, so dropping the last one keeps the list at the
            // cap: with 10 entries and a new flag the list reaches 11 and the oldest is removed;
            // if the flag was already present the count stays 10 and nothing is removed.
            if (count > SearchFlagHistorySetMaxLength)
            {
                userSearchHistory[user].RemoveAt(count - 1);
            }

            // Returns whatever UpdateConfig(false) reports, after the in-memory list has already
            // changed.
            return this.UpdateConfig(false);
        }

        /// <summary>
        ///  Covert class object to ConfigStoreDictionary
        /// </summary>
        /// <returns>
        /// return class key-value present
        /// </returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configValue = new ConfigStoreDictionary();
            configValue.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is a template built from an empty user name and one default
            // SearchHistory, kept apart from the per-user entries.
            configValue[fieldmap[0]].ArrayDescribeNode = new ConfigNode(ToStoreKeyValueObject(string.Empty, new List<SearchHistory>() { new SearchHistory() }));
            foreach (var item in this.userSearchHistory)
            {
                configValue[fieldmap[0]].ArrayNode.Add(new ConfigNode(ToStoreKeyValueObject(item.Key, item.Value)));
            }

            return configValue;
        }

        private const string UserNodeName = "UserName";

        private const string ValueNodeName = "SearchHistory";

        private static ConfigStoreDictionary ToStoreKeyValueObject(string key, List<SearchHistory> value)
        {
            ConfigStoreDictionary configValue = new ConfigStoreDictionary();
            configValue.Add(UserNodeName, new ConfigNode(key));
            configValue.Add(ValueNodeName, new ConfigNode(ConfigNodeStyle.ArrayStyle));
            configValue[ValueNodeName].ArrayDescribeNode = new ConfigNode(new SearchHistory().ToStoreObject());
            foreach (SearchHistory item in value)
            {
                configValue[ValueNodeName].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
            }

            return configValue;
        }

        /// <summary>
        ///  Covert ConfigStoreDictionary to class object
        /// </summary>
        /// <param name='storeObject'>
        /// return class key-value present
        /// </param>
        /// <returns>
        ///  true : success; false : failure
        /// </returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // Clearing first makes a load replace, not merge with, the current histories.
            userSearchHistory.Clear();

            foreach (var item in storeObject[fieldmap[0]].ArrayNode)
            {
                if (!ToConfigKeyValueObject(item.EmbedNode, userSearchHistory))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool ToConfigKeyValueObject(ConfigStoreDictionary storeObject, Dictionary<string, List<SearchHistory>> historyConfigDict)
        {
            if (null == storeObject || null == historyConfigDict)
            {
                return false;
            }

            string key = storeObject[UserNodeName].ValueNode;

            List<SearchHistory> value = new List<SearchHistory>();
            foreach (var item in storeObject[ValueNodeName].ArrayNode)
            {
                SearchHistory unit = new SearchHistory();
                // One unreadable history item rejects the whole user entry before it reaches the
                // dictionary.
                if (!unit.ToConfigObject(item.EmbedNode))
                {
                    return false;
                }

                value.Add(unit);
            }

            // Indexer assignment means a user name repeated in the store keeps only its last list.
            historyConfigDict[key] = value;

            return true;
        }

        /// <summary>
        /// 数组属性名
        /// </summary>
        private static string[] fieldmap = new[] { "userSearchHistory" };
    }
}

/*
 * Holds one advanced-search history entry as a single string and converts it to and from a
 * ConfigStoreDictionary keyed by the one name in fieldsmap. ToStoreObject writes that key and
 * ToConfigObject reads it back, so both must use the same fieldsmap entry for saved data to
 * round-trip. Equality, hashing and Clone all rest on that one string, so two entries with the
 * same flag text count as duplicates.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 高级搜索历史记录项
    /// </summary>
    public class SearchHistory : IConfigData, IEquatable<SearchHistory>, ICloneable
    {
        /// <summary>
        /// 标志的多语言字段
        /// </summary>
        public string SearchFlagHistory
        {
            get
            {
                return this.searchFlagHistory;
            }

            set
            {
                this.searchFlagHistory = value;
            }
        }

        /// <summary>
        ///  ConfigFileInfo Template Name，pls ensure same as "TemplateName" in xml file 
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        /// <summary>
        /// 配置文件模板名
        /// </summary>
        private readonly string templateName = "SearchHistory";

        /// <summary>
        /// 标志的多语言字段
        /// </summary>
        private string searchFlagHistory = string.Empty;
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchHistory"/> class.
        /// </summary>
        public SearchHistory()
        {
        }

        /// <summary>
        /// 转换为存储对象
        /// </summary>
        /// <returns>key value格式存储对象</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // Writes the single key taken from fieldsmap, the same key ToConfigObject reads back.
            storeObject.Add(fieldsmap[0], new ConfigNode(this.SearchFlagHistory));

            return storeObject;
        }

        /// <summary>
        /// 从存储对象转换
        /// </summary>
        /// <param name="storeObject">key value格式存储对象</param>
        /// <returns>true转换成功,false转换失败</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Only a null store throws; otherwise the value under the fieldsmap key is taken as it
            // is and the method reports success.
            this.searchFlagHistory = storeObject[fieldsmap[0]].ValueNode;

            return true;
        }

        public static bool operator ==(SearchHistory obj1, SearchHistory obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SearchHistory obj1, SearchHistory obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SearchHistory other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares the flag strings with string equality, which is ordinal and case-sensitive,
            // so entries that differ only in case are distinct.
            return this.searchFlagHistory == other.searchFlagHistory;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SearchHistory);
        }

        public override int GetHashCode()
        {
            // A null flag hashes to 0 so hashing does not throw here; equal flags give equal
            // hashes, matching Equals.
            return this.searchFlagHistory == null ? 0 : this.searchFlagHistory.GetHashCode();
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>return a new object</returns>
        public object Clone()
        {
            // Strings are immutable, so sharing the reference still gives an independent copy.
            return new SearchHistory { SearchFlagHistory = this.searchFlagHistory };
        }

        private static readonly string[] fieldsmap = new[] { "searchFlagHistory" };
    }
}

/*
 * Wraps one RuleOptions instance as a file-backed configuration object and nests its dictionary
 * under the single key "Options". ToStoreObject embeds the options' own store dictionary.
 * ToConfigObject hands the embedded node back to that same instance, so the instance is updated in
 * place rather than replaced. A new config starts with a hit range of 3 and details hidden, and
 * these values hold until a load overwrites them. Equality and hashing delegate to the wrapped
 * options.
 */
using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 规则选项的配置文件类型
    /// </summary>
    public class RuleOptionsConfig : ConfigService.BaseConfigDataWithFile, System.IEquatable<RuleOptionsConfig>
    {
        static string[] fieldmaps =
        {
            "Options"
        };
        
        /// <summary>
        /// These defaults apply until ToConfigObject runs. Load and store both dereference this
        /// field, so it must not be null when either is called.
        /// </summary>
        RuleOptions options = new RuleOptions(){FirstTimeHitRange = 3, IsRuleShowDetail = false};
        /// <summary>
        /// 初始化RuleOptionsConfig的新实例。
        /// </summary>
        public RuleOptionsConfig():base("RuleOptionsConfig", "RuleConfig.xml")
        {
        }

        /// <summary>
        /// 配置文件提供的规则选项。
        /// </summary>
        public RuleOptions Options
        {
            get
            {
                return options;
            }
            set
            {
                options = value;
            }
        }

        /// <summary>
        /// ==运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>相等返回true,否则返回false。</returns>
        public static bool operator ==(RuleOptionsConfig obj1, RuleOptionsConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// !=运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>不相等返回true,否则返回false。</returns>
        public static bool operator !=(RuleOptionsConfig obj1, RuleOptionsConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region BaseConfigDataWithFile
        public override bool ToConfigObject(ConfigService.ConfigStoreDictionary storeObject)
        {
            if(null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            // Loads into the existing options object; when this fails, that object may already be
            // partly changed, for example with its hit range reset to 0.
            if(false == options.ToConfigObject(storeObject[fieldmaps[0]].EmbedNode))
            {
                return false;
            }
            return true;
        }

        public override ConfigService.ConfigStoreDictionary ToStoreObject()
        {
            ConfigService.ConfigStoreDictionary stDict = new ConfigService.ConfigStoreDictionary();
            // The options are nested as an embedded node, matching the EmbedNode read in
            // ToConfigObject.
            stDict.Add(fieldmaps[0], new ConfigService.ConfigNode(options.ToStoreObject()));
            return stDict;

        }
        #endregion

        #region IEquatable<RuleOptionsConfig> 成员
        /// <summary>
        /// 指示当前对象是否等于同一类型的另一个对象。
        /// </summary>
        /// <param name="other">要与此对象进行比较的对象。</param>
        /// <returns>如果当前对象等于 other 参数，则为 true；否则为 false。</returns>
        public bool Equals(RuleOptionsConfig other)
        {
            // Compares through the RuleOptions == operator rather than by reference.
            return !object.ReferenceEquals(other, null)
                && this.options == other.options;
        }
        #endregion

        /// <summary>
        /// 确定指定对象是否等于当前对象。
        /// </summary>
        /// <param name="obj">要与当前对象进行比较的对象。</param>
        /// <returns>如果指定的对象等于当前对象，则为 true；否则为 false。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as RuleOptionsConfig);
        }

        /// <summary>
        /// 用作特定类型的哈希算法与数据结构（如哈希表）。
        /// </summary>
        /// <returns>当前 System.Object 的哈希代码。</returns>
        public override int GetHashCode()
        {
            // A null Options, which the setter allows, hashes to 0 instead of throwing.
            return (options == null) ? 0 : options.GetHashCode();
        }
        /// <summary>
        /// 返回表示当前对象的字符串。
        /// </summary>
        /// <returns>表示当前对象的字符串。</returns>
        public override string ToString()
        {
            // A null Options prints as an empty string.
            return (options == null) ? String.Empty : options.ToString();
        }

    }
}

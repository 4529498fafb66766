/*
 * Holds two rule settings, a hit-range count and a show-detail flag, which serialize both as a
 * data contract and as a ConfigStoreDictionary under the keys in fieldmaps. ToStoreObject writes
 * the count as invariant-culture text and the flag through CfgConverter, and ToConfigObject reads
 * the same keys back in the same order. Equality compares both settings, and the hash uses the
 * count alone.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 规则选项。
    /// </summary>
    [DataContract(Namespace = "http://lab-rules.example/")]
    public class RuleOptions : IEquatable<RuleOptions>, ConfigService.IConfigData
    {
        public string TemplateName
        {
            get { return "RuleOptions"; }
        }

        int firstTimeHitRange;
        [DataMember]
        public int FirstTimeHitRange
        {
            get { return firstTimeHitRange; }
            set { this.firstTimeHitRange = value; }
        }

        bool isRuleShowDetail;
        [DataMember]
        public bool IsRuleShowDetail
        {
            get { return isRuleShowDetail; }
            set { this.isRuleShowDetail = value; }
        }

        /// <summary>
        /// ==运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>相等返回true,否则返回false。</returns>
        public static bool operator ==(RuleOptions obj1, RuleOptions obj2)
        {
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// !=运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>不相等返回true,否则返回false。</returns>
        public static bool operator !=(RuleOptions obj1, RuleOptions obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        #region IConfigData 成员

        public bool ToConfigObject(ConfigService.ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Parses straight into the backing field. On failure the field is left at 0 and the
            // method returns false before the flag is read, so the flag keeps its earlier value.
            // With NumberStyles.Any and invariant culture, text such as "1,000" parses to 1000.
            if (!int.TryParse(storeObject[fieldmaps[0]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out this.firstTimeHitRange))
            {
                return false;
            }
            // The flag text is converted by CfgConverter, the counterpart of the
            // CfgConverter.ToString call used in ToStoreObject.
            this.isRuleShowDetail = ConfigService.CfgConverter.To(storeObject[fieldmaps[1]].ValueNode, false);
            return true;
        }

        public ConfigService.ConfigStoreDictionary ToStoreObject()
        {
            ConfigService.ConfigStoreDictionary stDict = new ConfigService.ConfigStoreDictionary();
            // Invariant culture keeps the stored digits free of locale formatting.
            stDict.Add(fieldmaps[0], new ConfigService.ConfigNode(firstTimeHitRange.ToString(CultureInfo.InvariantCulture)));
            stDict.Add(fieldmaps[1], new ConfigService.ConfigNode(ConfigService.CfgConverter.ToString(isRuleShowDetail)));
            return stDict;
        }

        #endregion

        #region IEquatable<RuleOptions> 成员

        public bool Equals(RuleOptions other)
        {
            return !object.ReferenceEquals(other, null)
                && this.firstTimeHitRange == other.firstTimeHitRange
                && this.isRuleShowDetail == other.isRuleShowDetail;
        }
        #endregion

        public override bool Equals(object obj)
        {
            return this.Equals(obj as RuleOptions);
        }
        public override int GetHashCode()
        {
            // Returning the count is consistent with Equals, since equal objects always share it.
            return firstTimeHitRange;
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "RuleOptions(firstTimeHitRange={0}, isRuleShowDetail={1})", this.firstTimeHitRange, this.isRuleShowDetail);
        }

        /// <summary>
        /// Key order matters: index 0 is the count and index 1 the flag, for both load and store.
        /// </summary>
        static string[] fieldmaps =
        {
            "FirstTimeHitRange",
            "IsRuleShowDetail"
        };
    }
}

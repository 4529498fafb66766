/*
 * Describes one rule configuration group: name, usage rate, enabled flag, include and exclude
 * conditions, plus the rule model ID kept by RuleModelBase. The value and copy constructors clone
 * both conditions, so a group never shares condition objects with its source, and Clone returns
 * such a copy. Equals compares the five own properties and RuleModelID but leaves out
 * RelatedNodeID and RelateCfgGroup. The hash uses Name alone, which equal groups share.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 规则配置组模型
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class CfgGroupModel : RuleModelBase, ICloneable, IEquatable<CfgGroupModel>
    {
        /// <summary>
        /// 初始化CfgGroupModel实例
        /// </summary>
        public CfgGroupModel()
            : base()
        {
        }

        /// <summary>
        /// 初始化CfgGroupModel实例
        /// </summary>
        /// <param name="srcName">组名称</param>
        /// <param name="srcUsedRate">使用比例</param>
        /// <param name="srcEnabled">使用启用参数</param>
        /// <param name="srcInclude">包括条件</param>
        /// <param name="srcExclude">排除条件</param>
        /// <param name="srcRuleModelID">使用规则类型</param>
        public CfgGroupModel(string srcName, double srcUsedRate, bool srcEnabled, IncludeCondition srcInclude, ExcludeCondition srcExclude, string srcRuleModelID)
            : base(srcRuleModelID)
        {
            // Name and both conditions are required. UsedRate is taken as given with no range
            // check, and srcRuleModelID may be null.
            if (null == srcName)
            {
                throw new ArgumentNullException("srcName");
            }

            if (null == srcInclude)
            {
                throw new ArgumentNullException("srcInclude");
            }

            if (null == srcExclude)
            {
                throw new ArgumentNullException("srcExclude");
            }

            this.Name = srcName;
            this.UsedRate = srcUsedRate;
            this.Enabled = srcEnabled;
            // Cloning the conditions means later edits to the caller's objects do not change this
            // group.
            this.Include = (IncludeCondition)srcInclude.Clone();
            this.Exclude = (ExcludeCondition)srcExclude.Clone();
        }

        /// <summary>
        /// 初始化CfgGroupModel的副本
        /// </summary>
        /// <param name="src">要拷贝的实例</param>
        public CfgGroupModel(CfgGroupModel src)
        {
            // This constructor runs the parameterless base constructor, so RelatedNodeID and
            // RelateCfgGroup start empty instead of being copied. Only RuleModelID is carried over
            // below.
            if (null == src)
            {
                throw new ArgumentNullException("CfgGroupModel");
            }

            this.Name = src.Name;
            this.UsedRate = src.UsedRate;
            this.Enabled = src.Enabled;
            // The source's Include and Exclude must not be null here. A group from the
            // parameterless constructor has both null until they are set, and cloning such a group
            // throws NullReferenceException.
            this.Include = (IncludeCondition)src.Include.Clone();
            this.Exclude = (ExcludeCondition)src.Exclude.Clone();
            this.RuleModelID = src.RuleModelID;
        }

        /// <summary>
        /// 获取或设置组名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 获取或设置组使用比例
        /// </summary>
        [DataMember]
        public double UsedRate { get; set; }

        /// <summary>
        /// 获取或设置组使用状态
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// 获取或设置包括条件
        /// </summary>
        [DataMember]
        public IncludeCondition Include { get; set; }

        /// <summary>
        /// 获取或设置不包括条件
        /// </summary>
        [DataMember]
        public ExcludeCondition Exclude { get; set; }
        /// <summary>
        /// 判断等式 ==
        /// </summary>
        /// <param name="obj1">左运算数</param>
        /// <param name="obj2">右运算数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public static bool operator ==(CfgGroupModel obj1, CfgGroupModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断不等式 !=
        /// </summary>
        /// <param name="obj1">左运算数</param>
        /// <param name="obj2">右运算数</param>
        /// <returns>返回false-相等，否则为true</returns>
        public static bool operator !=(CfgGroupModel obj1, CfgGroupModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 返回对象副本实例
        /// </summary>
        /// <returns>克隆得到的新实例</returns>
        public override object Clone()
        {
            return new CfgGroupModel(this);
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="other">比较数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public bool Equals(CfgGroupModel other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // UsedRate is compared with exact double equality, so a rate computed as 0.1 + 0.2 and
            // a stored 0.3 count as different.
            return this.Name == other.Name
                && this.UsedRate == other.UsedRate
                && this.Enabled == other.Enabled
                && this.Include == other.Include
                && this.Exclude == other.Exclude
                && this.RuleModelID == other.RuleModelID;
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="obj">比较数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as CfgGroupModel);
        }

        /// <summary>
        /// 返回当前对象的散列，散列相等的对象不一定相等，但相等的对象散列一定相等
        /// </summary>
        /// <returns>返回当前对象的hashcode</returns>
        public override int GetHashCode()
        {
            // Hashing Name alone keeps equal groups' hashes equal. A null Name, as left by the
            // parameterless constructor, makes this throw.
            return this.Name.GetHashCode();
        }

        /// <summary>
        /// 返回当前实例的字符串表示.
        /// </summary>
        /// <returns>返回当前实例的字符串表示</returns>
        public override string ToString()
        {
            // CurrentCulture formats UsedRate, so 0.5 may print as 0,5 under some cultures.
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "CfgGroupModel(Name={0}, UsedRate={1}, Enabled={2}, Include={3}, Exclude={4}, RuleModelID={5})",
                this.Name, this.UsedRate, this.Enabled, this.Include, this.Exclude, this.RuleModelID);
        }
    }
}

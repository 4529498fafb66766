/*
 * Adds a pass rate and a used rate to the rule identity inherited from RuleModelBase: RuleModelID,
 * RelatedNodeID and RelateCfgGroup. The copy constructor, which Clone uses, copies all five values
 * by assigning them after the parameterless base constructor has run. AlertDeltaCheckModel derives
 * from this class, calls this copy constructor from its own, and begins its Equals with this
 * class's Equals. Changes to the five compared members therefore reach that model too.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 规则运行统计结果模型。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class RuleRunStatist : RuleModelBase, IEquatable<RuleRunStatist>
    {
        #region ctor

        /// <summary>
        /// 规则运行统计结果的构造函数。
        /// </summary>
        public RuleRunStatist()
        {
            // Both rates default to zero; the identity members are left to the parameterless base
            // constructor.
            UsedRate = 0;
            PassRate = 0;
        }

        /// <summary>
        /// 规则运行统计结果的构造函数。
        /// </summary>
        /// <param name="srcUsedRate">使用率。</param>
        /// <param name="srcPassRate">运行表示。</param>
        /// <param name="srcRuleModelID">规则模型的唯一标识。</param>
        /// <param name="srcRelatedNodeID">此规则关联的节点 ID。</param>
        /// <param name="srcRelateCfgGroup">此规则关联的配置分组。多个用';'分隔。</param>
        public RuleRunStatist(double srcUsedRate, double srcPassRate, string srcRuleModelID, string srcRelatedNodeID, string srcRelateCfgGroup)
            : base(srcRuleModelID, srcRelatedNodeID, srcRelateCfgGroup)
        {
            // The identity values go to the base constructor; only the two rates are stored here,
            // as given, with no range check.
            UsedRate = srcUsedRate;
            PassRate = srcPassRate;
        }

        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="src">数据源。</param>
        /// <exception cref="ArgumentNullException">如果<paramref name="src"/>为<c>null</c>，将引发异常。</exception>
        public RuleRunStatist(RuleRunStatist src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // The identity members are assigned here rather than passed to a base constructor,
            // which requires them to be settable from this class.
            this.UsedRate = src.UsedRate;
            this.PassRate = src.PassRate;
            this.RuleModelID = src.RuleModelID;
            this.RelatedNodeID = src.RelatedNodeID;
            this.RelateCfgGroup = src.RelateCfgGroup;
        }

        #endregion ctor

        #region parameter

        /// <summary>
        /// 通过率。
        /// </summary>
        [DataMember]
        public double PassRate { get; set; }

        /// <summary>
        /// 使用率。
        /// </summary>
        [DataMember]
        public double UsedRate { get; set; }

        #endregion parameter

        #region operator

        /// <summary>
        /// “等于”运算符。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>
        /// 如果两个参数对象的对等，返回<c>true</c>，否则返回<c>false</c>。
        /// </returns>
        public static bool operator ==(RuleRunStatist obj1, RuleRunStatist obj2)
        {
            // The operator delegates to ObjectHelper.Equals rather than comparing references.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// “不等于”运算符。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>
        /// 如果两个参数对象相异，返回<c>true</c>，否则返回<c>false</c>。
        /// </returns>
        public static bool operator !=(RuleRunStatist obj1, RuleRunStatist obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion operator

        #region methods

        /// <summary>
        /// 克隆当前对象。
        /// </summary>
        /// <returns>克隆后的新对象。</returns>
        public override object Clone()
        {
            // Returns a plain RuleRunStatist when called on a derived instance that does not
            // override Clone; AlertDeltaCheckModel overrides it.
            return new RuleRunStatist(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 相等。
        /// </summary>
        /// <param name="other">规则统计结果。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(RuleRunStatist other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The rates use exact double equality, so a rate computed as 0.1 + 0.2 and a stored
            // 0.3 count as different. The three identity strings use ordinal comparison.
            return PassRate == other.PassRate
                && UsedRate == other.UsedRate
                && RuleModelID == other.RuleModelID
                && RelatedNodeID == other.RelatedNodeID
                && RelateCfgGroup == other.RelateCfgGroup;
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果<paramref name="obj"/>与这个实例表示同一类型和同一个值。返回<c>true</c>，否则返回<c>false</c>。</returns>
        public override bool Equals(object obj)
        {
            // The as cast accepts derived instances, so an AlertDeltaCheckModel passed here is
            // compared on these five members only.
            return this.Equals(obj as RuleRunStatist);
        }

        /// <summary>
        /// 获取当前实例的哈希码。
        /// </summary>
        /// <returns>当前实例的哈希码。</returns>
        public override int GetHashCode()
        {
            // The cast truncates toward zero, so a PassRate of 0.85 hashes to 0 and 1.0 hashes to
            // 1. Equal objects share a PassRate and therefore a hash.
            return (int)this.PassRate;
        }

        /// <summary>
        /// 返回表示当前 object 的字符串。
        /// </summary>
        /// <returns>表示字符串。</returns>
        public override string ToString()
        {
            // CurrentCulture decides the decimal separator for the rates, so 0.5 may print as 0,5
            // under some cultures.
            return string.Format(CultureInfo.CurrentCulture, "RuleRunStatist(PassRate={0}, UsedRate={1}, RuleModelID={2}, RelatedNodeID={3}, RelateCfgGroup={4})", PassRate, UsedRate, RuleModelID, RelatedNodeID, RelateCfgGroup);
        }

        #endregion methods
    }
}

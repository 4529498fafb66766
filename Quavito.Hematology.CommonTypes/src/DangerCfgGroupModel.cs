using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 危急值分组规则模型。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class DangerCfgGroupModel : CfgGroupModel, ICloneable, IEquatable<DangerCfgGroupModel>
    {
        #region ctor

        /// <summary>
        /// 危急值分组规则模型。
        /// </summary>
        public DangerCfgGroupModel()
        {
            // Empty list rather than null, so Clone and Equals can enumerate it on a freshly built
            // instance.
            DangerModels = new List<DangerModel>();
        }

        /// <summary>
        /// 危急值分组规则模型。
        /// </summary>
        /// <param name="srcName">配置分组的名称。</param>
        /// <param name="srcUsedRate">规则组使用率。</param>
        /// <param name="srcEnabled">规则是否启用。</param>
        /// <param name="srcInclude">生效条件。</param>
        /// <param name="srcExclude">失效条件。</param>
        /// <param name="srcRuleModelID">规则可被组引用的唯一 Id。</param>
        /// <exception cref="ArgumentException">如果 <paramref name="srcName"/> 为 <c>null</c>，<see cref="string.Empty"/>，或者<see cref="string.IsNullOrWhiteSpace"/> 将这个参数视为空白，将引发异常。</exception>
        public DangerCfgGroupModel(string srcName, double srcUsedRate, bool srcEnabled, IncludeCondition srcInclude, ExcludeCondition srcExclude, string srcRuleModelID)
            : base(srcName, srcUsedRate, srcEnabled, srcInclude, srcExclude, srcRuleModelID)
        {
            // Same empty list as the parameterless constructor; the base has already validated the
            // name.
            DangerModels = new List<DangerModel>();
        }

        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="src">源。</param>
        /// <exception cref="ArgumentNullException">如果<paramref name="src"/>为<c>null</c>，将引发异常。</exception>
        public DangerCfgGroupModel(DangerCfgGroupModel src)
            : base(src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Each DangerModel is cloned, so the copy shares no rule instance with src.
            // src.DangerModels must not be null, which a deserialized instance lacking that member
            // would not satisfy.
            DangerModels = src.DangerModels.Select(m => (DangerModel)m.Clone()).ToList();
        }

        #endregion ctor

        #region parameter

        /// <summary>
        /// 危急值参数范围规则模型模型列表。
        /// </summary>
        [DataMember]
        public List<DangerModel> DangerModels { get; set; }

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
        public static bool operator ==(DangerCfgGroupModel obj1, DangerCfgGroupModel obj2)
        {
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
        public static bool operator !=(DangerCfgGroupModel obj1, DangerCfgGroupModel obj2)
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
            return new DangerCfgGroupModel(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 是否相等。
        /// </summary>
        /// <param name="other">危急值分组规则模型。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(DangerCfgGroupModel other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Base fields are checked first; the DangerModels comparison runs only when they
            // match.
            return base.Equals(other)
                && CollectionAdditory.UniqueCollectionEquals(this.DangerModels, other.DangerModels);
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果<paramref name="obj"/>与这个实例表示同一类型和同一个值。返回<c>true</c>，否则返回<c>false</c>。。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as DangerCfgGroupModel);
        }

        /// <summary>
        /// 获取当前实例的哈希码。
        /// </summary>
        /// <returns>当前实例的哈希码。</returns>
        public override int GetHashCode()
        {
            // Only the base hash is used. This is consistent because Equals requires base
            // equality, and it is unaffected by edits to DangerModels.
            return base.GetHashCode();
        }

        /// <summary>
        /// 返回表示当前 object 的字符串。
        /// </summary>
        /// <returns>表示字符串。</returns>
        public override string ToString()
        {
            // DangerModels is not included in the text.
            return string.Format(CultureInfo.CurrentCulture, "DangerCfgGroupModel(base={0})", base.ToString());
        }
        #endregion methods
    }
}

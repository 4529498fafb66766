using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// DeltaCheck模型。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class AlertDeltaCheckModel : RuleRunStatist, ICloneable
    {
        #region ctor

        /// <summary>
        /// DeltaCheck模型。
        /// </summary>
        public AlertDeltaCheckModel()
        {
            // Defaults are an Invalid alert, zero hours and an empty comment. Comments never
            // starts as null.
            Alert = AbnormalAlert.Invalid;
            TimeRange = 0;
            Comments = String.Empty;
        }

        /// <summary>
        /// DeltaCheck模型。
        /// </summary>
        /// <param name="srcAlert">异常警告类型。</param>
        /// <param name="srcTimeRange">时间间隔。（小时）。</param>
        /// <param name="srcComment"> 备注。</param>
        /// <param name="srcUsedRate">规则使用率。</param>
        /// <param name="srcPassRate">规则通过率。</param>
        /// <param name="srcRuleModelID">规则模型的唯一标识。</param>
        /// <param name="srcRelatedNodeID">此规则关联的节点 ID。</param>
        /// <param name="srcRelateCfgGroup">此规则关联的配置分组。多个用';'分隔。</param>
        /// <exception cref="ArgumentNullException"> 如果 <paramref name="srcComment"/> 参数为 <c>null</c>，将引发异常。
        /// </exception>
        public AlertDeltaCheckModel(AbnormalAlert srcAlert, int srcTimeRange, string srcComment, double srcUsedRate, double srcPassRate, string srcRuleModelID, string srcRelatedNodeID, string srcRelateCfgGroup)
            : base(srcUsedRate,srcPassRate,srcRuleModelID, srcRelatedNodeID,srcRelateCfgGroup)
        {
            // A null comment is rejected so Comments starts non-null. An empty comment is
            // accepted.
            if (srcComment == null)
            {
                throw new ArgumentNullException("srcComment");
            }

            Alert = srcAlert;
            TimeRange = srcTimeRange;
            Comments = srcComment;
        }

        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="src">数据源。</param>
        /// <exception cref="ArgumentNullException">如果<paramref name="src"/>为<c>null</c>，将引发异常。</exception>
        public AlertDeltaCheckModel(AlertDeltaCheckModel src)
            : base(src)
        {
            // A null src is already rejected with ArgumentNullException by the RuleRunStatist copy
            // constructor before this body runs.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // base(src) has already copied the rates, IDs and group. Only the members declared
            // here are copied here.
            this.Alert = src.Alert;
            this.TimeRange = src.TimeRange;
            this.Comments = src.Comments;
        }
        #endregion ctor

        #region parameter

        /// <summary>
        /// 异常警告类型。
        /// </summary>
        [DataMember]
        public AbnormalAlert Alert { get; set; }

        /// <summary>
        /// 时间间隔。（小时）。
        /// </summary>
        [DataMember]
        public int TimeRange { get; set; }

        /// <summary>
        /// 备注。
        /// </summary>
        [DataMember]
        public string Comments { get; set; }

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
        public static bool operator ==(AlertDeltaCheckModel obj1, AlertDeltaCheckModel obj2)
        {
            // Operators bind statically, so comparing through RuleRunStatist-typed variables uses
            // the base operator instead of this one.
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
        public static bool operator !=(AlertDeltaCheckModel obj1, AlertDeltaCheckModel obj2)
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
            // Overrides the base Clone, so cloning through a RuleRunStatist reference still yields
            // an AlertDeltaCheckModel.
            return new AlertDeltaCheckModel(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 相等。
        /// </summary>
        /// <param name="other">DeltaCheck模型。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(AlertDeltaCheckModel other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // base.Equals binds to RuleRunStatist.Equals(RuleRunStatist), so rates, IDs and group
            // must match as well as alert, time range and comment.
            return base.Equals(other)
                && this.Alert == other.Alert
                && this.TimeRange == other.TimeRange
                && this.Comments == other.Comments;
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果<paramref name="obj"/>与这个实例表示同一类型和同一个值。返回<c>true</c>，否则返回<c>false</c>。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as AlertDeltaCheckModel);
        }

        /// <summary>
        /// 获取当前实例的哈希码。
        /// </summary>
        /// <returns>当前实例的哈希码。</returns>
        public override int GetHashCode()
        {
            // Hash from Alert only. Equal instances share Alert, so the hash rule holds, while all
            // rules with one alert type collide.
            return Alert.GetHashCode();
        }
        #endregion methods
    }
}

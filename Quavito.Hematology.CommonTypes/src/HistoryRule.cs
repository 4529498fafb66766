using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 历史规则元素。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class HistoryRule : ICloneable, IEquatable<HistoryRule>
    {
        #region ctor

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="id">规则Id。</param>
        /// <param name="group">分组名。</param>
        public HistoryRule(String id, String group)
        {
            // Result keeps its default value until assigned.
            RuleId = id;
            CfgGroupName = group;
        }

        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="src">源。</param>
        public HistoryRule(HistoryRule src)
        {
            // src must not be null. RuleId and CfgGroupName are immutable strings, so copying the
            // references is enough.
            RuleId = src.RuleId;
            Result = src.Result;
            CfgGroupName = src.CfgGroupName;
        }

        #endregion

        #region Parameter

        /// <summary>
        /// 历史序列 Id。
        /// </summary>
        [DataMember]
        public String RuleId { get; set; }

        /// <summary>
        /// 运行结果。
        /// </summary>
        [DataMember]
        public RunResult Result { get; set; }

        /// <summary>
        /// 规则所属分组。
        /// </summary>
        [DataMember]
        public String CfgGroupName { get; set; }

        #endregion

        #region operator

        /// <summary>
        /// “等于”运算符。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>
        /// 如果两个参数对象的对等，返回<c>true</c>，否则返回<c>false</c>。
        /// </returns>
        public static bool operator ==(HistoryRule obj1, HistoryRule obj2)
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
        public static bool operator !=(HistoryRule obj1, HistoryRule obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region methods

        /// <summary>
        /// 克隆当前对象。
        /// </summary>
        /// <returns>克隆后的新对象。</returns>
        public object Clone()
        {
            return new HistoryRule(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 是否相等。
        /// </summary>
        /// <param name="other">参数及报警对象。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(HistoryRule other)
        {
            if(Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All three members must match. String == compares by value, ordinal and
            // case-sensitive.
            return RuleId == other.RuleId
                   && Result == other.Result
                   && CfgGroupName == other.CfgGroupName;
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果<paramref name="obj"/>与这个实例表示同一类型和同一个值。返回<c>true</c>，否则返回<c>false</c>。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as HistoryRule);
        }

        /// <summary>
        /// 获取当前实例的哈希码。
        /// </summary>
        /// <returns>当前实例的哈希码。</returns>
        public override int GetHashCode()
        {
            // Hash from RuleId only; equal rules share RuleId, so the hash rule holds. A null
            // RuleId throws here.
            return RuleId.GetHashCode();
        }

        /// <summary>
        /// 返回表示当前 object 的字符串。
        /// </summary>
        /// <returns>表示字符串。</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "HistoryRule(RuleId={0}, Result={1}, CfgGroupName={2})", RuleId, Result, CfgGroupName);
        }

        #endregion
    }
}

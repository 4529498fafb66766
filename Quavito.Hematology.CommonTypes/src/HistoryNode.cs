/*
 * Records one history node: its ID, its run result, the configuration group it belongs to and a
 * list of HistoryRule items. The copy constructor, used by Clone, copies the three scalar values
 * and clones every HistoryRule into a new list, so the copy owns its rules. Equality compares all
 * four members, with the rule list compared in order. The hash comes from NodeId alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 历史节点元素。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class HistoryNode : ICloneable, IEquatable<HistoryNode>
    {
        #region ctor

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="id">序列Id。</param>
        /// <param name="group">分组。</param>
        public HistoryNode(String id, String group)
        {
            // Result is not set here and keeps its type's default value until assigned.
            NodeId = id;
            CfgGroupName = group;
            // Rules starts empty because Equals and the copy constructor enumerate it without
            // checking for null.
            Rules = new List<HistoryRule>();
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="src">源。</param>
        public HistoryNode(HistoryNode src)
        {
            NodeId = src.NodeId;
            Result = src.Result;
            CfgGroupName = src.CfgGroupName;

            // Each rule is cloned through HistoryRule.Clone, which builds a new HistoryRule with
            // the same RuleId, Result and CfgGroupName.
            Rules = new List<HistoryRule>();
            foreach (HistoryRule m in src.Rules)
            {
                Rules.Add((HistoryRule)m.Clone());
            }
        }

        #endregion

        #region Parameter

        /// <summary>
        /// 历史序列 Id。
        /// </summary>
        [DataMember]
        public String NodeId { get; set; }

        /// <summary>
        /// 运行结果。
        /// </summary>
        [DataMember]
        public RunResult Result { get; set; }

        /// <summary>
        /// 所属分组名称。
        /// </summary>
        [DataMember]
        public String CfgGroupName { get; set; }

        /// <summary>
        /// 全部规则数。
        /// </summary>
        [DataMember]
        public List<HistoryRule> Rules { get; set; }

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
        public static bool operator ==(HistoryNode obj1, HistoryNode obj2)
        {
            // The operator delegates to ObjectHelper.Equals instead of comparing references.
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
        public static bool operator !=(HistoryNode obj1, HistoryNode obj2)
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
            return new HistoryNode(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 相等。
        /// </summary>
        /// <param name="other">参数及报警对象。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(HistoryNode other)
        {
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The rule list is compared with SequenceEqual, which is order-sensitive, so rules [A,
            // B] and [B, A] make two nodes unequal. Each pair of rules is compared through
            // HistoryRule.Equals via the default equality comparer.
            return NodeId == other.NodeId
                && Result == other.Result
                && CfgGroupName == other.CfgGroupName
                && Rules.SequenceEqual(other.Rules);
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果<paramref name="obj"/>与这个实例表示同一类型和同一个值。返回<c>true</c>，否则返回<c>false</c>。</returns>
        public override bool Equals(object obj)
        {
            // A null or non-HistoryNode argument becomes null through the as cast and yields
            // false.
            return this.Equals(obj as HistoryNode);
        }

        /// <summary>
        /// 获取当前实例的哈希码。
        /// </summary>
        /// <returns>当前实例的哈希码。</returns>
        public override int GetHashCode()
        {
            // Only NodeId feeds the hash, which stays consistent with Equals because equal nodes
            // have equal NodeId values.
            return NodeId.GetHashCode();
        }

        /// <summary>
        /// 返回表示当前 object 的字符串。
        /// </summary>
        /// <returns>表示字符串。</returns>
        public override string ToString()
        {
            // CurrentCulture governs how the values are formatted, and Rules is inserted through
            // the list's own ToString.
            return string.Format(CultureInfo.CurrentCulture, "HistoryNode(NodeId={0}, Result＝{1}, CfgGroupName={2}, Rules={3})", NodeId, Result, CfgGroupName, Rules);
        }

        #endregion
    }
}

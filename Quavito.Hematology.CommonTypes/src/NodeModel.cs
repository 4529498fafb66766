using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 统计之后的 Node 数据模型。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class NodeModel : IEquatable<NodeModel>
    {
        #region ctor

        /// <summary>
        /// 节点模型。
        /// </summary>
        public NodeModel()
        {
        }

        /// <summary>
        /// Node 模型，用于界面显示的流程单元模型。
        /// </summary>
        /// <param name="srcNodeElementType"> Node 的类型。</param>
        /// <param name="srcPassRate">通过率。</param>
        /// <param name="srcFailRate">不通过率。</param>
        public NodeModel(RuleGraphElementType srcNodeElementType, double srcPassRate, double srcFailRate)
        {
            // Rates are stored as given, with no range check.
            NodeElementType = srcNodeElementType;
            PassRate = srcPassRate;
            FailRate = srcFailRate;
        }
        #endregion ctor

        #region parameter
        /// <summary>
        /// 节点类型。
        /// </summary>
        [DataMember]
        public RuleGraphElementType NodeElementType { get; set; }

        /// <summary>
        /// 通过率。
        /// </summary>
        [DataMember]
        public double PassRate { get; set; }

        /// <summary>
        /// 不通过率。
        /// </summary>
        [DataMember]
        public double FailRate { get; set; }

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
        public static bool operator ==(NodeModel obj1, NodeModel obj2)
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
        public static bool operator !=(NodeModel obj1, NodeModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion operator

        #region methods

        /// <summary>
        /// 是否与 <paramref name="other"/> 相等。
        /// </summary>
        /// <param name="other">参数及报警对象。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(NodeModel other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Rates use exact double equality, so 0.1 + 0.2 does not equal 0.3. Rates reached by
            // different arithmetic may fail to match.
            return (NodeElementType == other.NodeElementType)
                && (PassRate == other.PassRate)
                && (FailRate == other.FailRate);
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果<paramref name="obj"/>与这个实例表示同一类型和同一个值。返回<c>true</c>，否则返回<c>false</c>。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as NodeModel);
        }

        /// <summary>
        /// 获取当前实例的哈希码。
        /// </summary>
        /// <returns>当前实例的哈希码。</returns>
        public override int GetHashCode()
        {
            // Hash from the node type only. Equal models share a type, so the hash rule holds,
            // while all models of one type collide.
            return NodeElementType.GetHashCode();
        }

        /// <summary>
        /// 返回表示当前 object 的字符串。
        /// </summary>
        /// <returns>表示字符串。</returns>
        public override string ToString()
        {
            // CurrentCulture formats rates with the local decimal separator, so 0.5 may print as
            // "0,5".
            return string.Format(CultureInfo.CurrentCulture, "NodeModel(NodeElementType={0}, PassRate={1}, FailRate={2})", NodeElementType, PassRate, FailRate);
        }
        #endregion methods
    }
}

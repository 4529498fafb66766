using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数取值范围模型
    /// </summary>
    [DataContract(Namespace = "http://lab-rules.example/")]
    public class ParamRangeModel : RuleRunStatist, ICloneable, IEquatable<ParamRangeModel>
    {
        /// <summary>
        /// 生成一个新的 ParamRangeModel 实例
        /// </summary>
        public ParamRangeModel()
        {
            // The default instance has an empty name and comment and no limits, so both sides are
            // unbounded.
            this.Name = string.Empty;
            this.UpperLimit = null;
            this.LowerLimit = null;
            this.Comments = string.Empty;
        }

        /// <summary>
        /// 使用指定的参数生成一个新的 ParamRangeModel 实例
        /// </summary>
        /// <param name="srcName">参数名称</param>
        /// <param name="srcLowerLimit">取值下限</param>
        /// <param name="srcUpperLimit">取值上限</param>
        /// <param name="srcComment">备注</param>
        /// <param name="srcUsedRate">使用率</param>
        /// <param name="srcPassRate">通过率</param>
        /// <param name="srcRuleModelID">规则模型ID</param>
        /// <param name="srcRelatedNodeID">关联节点ID</param>
        /// <param name="srcRelateCfgGroup">关联配置组</param>
        public ParamRangeModel(string srcName, double? srcLowerLimit, double? srcUpperLimit, string srcComment, double srcUsedRate, double srcPassRate, string srcRuleModelID, string srcRelatedNodeID, string srcRelateCfgGroup)
            : base(srcUsedRate, srcPassRate, srcRuleModelID, srcRelatedNodeID, srcRelateCfgGroup)
        {
            // The name must be non-empty. The comment must be non-null but may be empty. Either
            // limit may be null to leave that side unbounded.
            if (string.IsNullOrEmpty(srcName))
            {
                throw new ArgumentNullException("srcName");
            }
            if (null == srcComment)
            {
                throw new ArgumentNullException("srcComment");
            }

            this.Name = srcName;
            this.LowerLimit = srcLowerLimit;
            this.UpperLimit = srcUpperLimit;
            this.Comments = srcComment;
        }

        /// <summary>
        /// 使用指定的 ParamRangeModel 对象初始化 ParamRangeModel 实例
        /// </summary>
        /// <param name="src">源参数</param>
        public ParamRangeModel(ParamRangeModel src)
            : base(src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.Name = src.Name;
            this.UpperLimit = src.UpperLimit;
            this.LowerLimit = src.LowerLimit;
            this.Comments = src.Comments;
        }
      
        /// <summary>
        /// 参数名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 取值上限，可以为 null, 表示没有考虑上限。
        /// </summary>
        [DataMember]
        public double? UpperLimit { get; set; }

        /// <summary>
        /// 取值下限，可以为 null, 表示没有考虑下限。
        /// </summary>
        [DataMember]
        public double? LowerLimit { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Comments { get; set; }

        /// <summary>
        /// ==运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>相等返回true,否则返回false。</returns>
        public static bool operator ==(ParamRangeModel obj1, ParamRangeModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// !=运算符重载。
        /// </summary>
        /// <param name="obj1">运算符左边的A对象。</param>
        /// <param name="obj2">运算符右边的A对象。</param>
        /// <returns>不相等返回true,否则返回false。</returns>
        public static bool operator !=(ParamRangeModel obj1, ParamRangeModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 使用指定的 ParamRangeModel 对象初始化的 ParamRangeModel 新实例赋值给 System.ICloneable.Clone 方法实现的对象。
        /// </summary>
        /// <returns>一个源对象的克隆。</returns>
        public override object Clone()
        {
            // Overrides the base Clone so the copy keeps the derived type and the range fields.
            return new ParamRangeModel(this);
        }

        /// <summary>
        /// 指示当前对象是否等于同一类型的另一个对象。
        /// </summary>
        /// <param name="other">要与此对象进行比较的对象。</param>
        /// <returns>如果当前对象等于 other 参数，则为 true；否则为 false。</returns>
        public bool Equals(ParamRangeModel other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // The inherited statistics must match as well as the range. With double?, null equals
            // only null, so a bounded side never equals an unbounded one. A NaN limit never
            // compares equal.
            return base.Equals(other)
                && this.Name == other.Name
                && this.LowerLimit == other.LowerLimit
                && this.UpperLimit == other.UpperLimit
                && this.Comments == other.Comments;
        }

        /// <summary>
        /// 确定指定对象是否等于当前对象。
        /// </summary>
        /// <param name="obj">要与当前对象进行比较的对象。</param>
        /// <returns>如果指定的对象等于当前对象，则为 true；否则为 false。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ParamRangeModel);
        }

        /// <summary>
        /// 用作特定类型的哈希算法与数据结构（如哈希表）。
        /// </summary>
        /// <returns>当前 System.Object 的哈希代码。</returns>
        public override int GetHashCode()
        {
            // Hashes by Name only, so Name must be non-null when this is called. The property
            // setter allows null.
            return this.Name.GetHashCode();
        }
    }
}

/*
 * Describes one specialist-mode sample hint as a serializable data contract. It holds a name,
 * include and exclude filter conditions, an enable switch, a message, two expression strings and
 * the logical relation between them. Value equality compares all eight members. The == and !=
 * operators route through Utility.ObjectHelper.Equals, while GetHashCode uses only Name.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes {

    /// <summary>
    /// 专家模式下样本提示
    /// </summary>
    [DataContract(Namespace = "http://service.lab.example/")]
    public class SpecialistHintModel : IEquatable<SpecialistHintModel> {
        /// <summary>
        /// 初始化SpecialistHintModel类的新实例
        /// </summary>
        public SpecialistHintModel() {
            // Every string starts empty and both conditions start as new objects. This keeps Name
            // non-null for GetHashCode and gives Equals non-null operands by default.
            this.Name = string.Empty;
            this.Include = new IncludeCondition();
            this.Exclude = new ExcludeCondition();
            this.Enable = false;
            this.Msg = string.Empty;
            this.InnerParameterExpression = string.Empty;
            this.InnerFlagExpression = string.Empty;
            this.LogicalRelation1 = string.Empty;
        }

        /// <summary>
        /// 获取或设置名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 获取或设置专家模式下样本提示的包含筛选条件
        /// </summary>
        [DataMember]
        public IncludeCondition Include { get; set; }

        /// <summary>
        /// 获取或设置专家模式下样本提示的排除筛选条件
        /// </summary>
        [DataMember]
        public ExcludeCondition Exclude { get; set; }

        /// <summary>
        /// 获取或设置是否启用内置测试项配置标识提示
        /// </summary>
        [DataMember]
        public bool Enable { get; set; }

        /// <summary>
        /// 获取或设置内置测试项配置的样本提示
        /// </summary>
        [DataMember]
        public string Msg { get; set; }

        /// <summary>
        /// 内置测试项配置_键指标表达式
        /// </summary>
        [DataMember]
        public string InnerParameterExpression { get; set; }

        /// <summary>
        /// 获取或设置内置测试项配置_内置测试项配置标识表达式
        /// </summary>
        [DataMember]
        public string InnerFlagExpression { get; set; }

        /// <summary>
        /// 内置测试项配置_内置测试项配置标识表达式和键指标表达式之间的关系
        /// </summary>
        [DataMember]
        public string LogicalRelation1 { get; set; }

        #region 重载运算符
        public static bool operator ==(SpecialistHintModel obj1, SpecialistHintModel obj2) {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }
        /// <summary>
        /// Defined as the exact negation of the same helper call as ==, so the two operators can
        /// never disagree.
        /// </summary>
        public static bool operator !=(SpecialistHintModel obj1, SpecialistHintModel obj2) {
            return !Utility.ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region IEquatable<SpecialistHintModel> Members
        /// <summary>
        /// A null argument is never equal. Because of the null check, this.Equals(null) returns
        /// false rather than throwing.
        /// </summary>
        public bool Equals(SpecialistHintModel other) {
            if (object.ReferenceEquals(other, null)) {
                return false;
            }
            // Include is compared with the == that the IncludeCondition static type binds to.
            // Exclude is cast to RuleCondition on both sides, which makes the compiler bind the ==
            // for RuleCondition instead, since operators are chosen by static type. The strings
            // compare by value and ordinally.
            return this.Name == other.Name && this.Include == other.Include && ((RuleCondition)this.Exclude) == ((RuleCondition)other.Exclude)
                && this.Enable == other.Enable && this.Msg == other.Msg && this.InnerParameterExpression == other.InnerParameterExpression
                && this.InnerFlagExpression == other.InnerFlagExpression && this.LogicalRelation1 == other.LogicalRelation1;
        }

        public override bool Equals(object obj) {
            // A null or non-SpecialistHintModel argument becomes null through as, and the typed
            // Equals then returns false.
            return this.Equals(obj as SpecialistHintModel);
        }

        public override int GetHashCode() {
            // Hashes only Name, which stays consistent with Equals because equal models have equal
            // names. For example, two hints both named "A" that differ only in Msg share a hash
            // code but are not equal. Name must be non-null here or the call throws.
            return this.Name.GetHashCode();
        }

        #endregion

        #region ToString
        public override string ToString() {
            return string.Format(CultureInfo.CurrentCulture, "SpecialistHintModel(Name={0}, Include={1}, Exclude={2}, Enable={3}, Msg={4}"
                + ", InnerParameterExpression={5}, InnerFlagExpression={6}, LogicalRelation1={7})",
                this.Name, this.Include, this.Exclude, this.Enable, this.Msg,
                this.InnerParameterExpression, this.InnerFlagExpression, this.LogicalRelation1);
        }
        #endregion
    }
}

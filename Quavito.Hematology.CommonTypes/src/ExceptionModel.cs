/*
 * Holds an alert rule's enabled flag, alert kind and comment text on top of the run statistics
 * inherited from RuleRunStatist. It supports copying, value equality and data-contract
 * serialization.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 异常报警模型
    /// </summary>
    [DataContract(Namespace = "http://lab-analyzer.example/")]
    public class ExceptionModel : RuleRunStatist, ICloneable, IEquatable<ExceptionModel>
    {
        #region  Constructor/Destructor/Initialize/Dispose

        /// <summary>
        /// 构造函数
        /// </summary>
        public ExceptionModel()
        {
            // The defaults leave the rule disabled with an Invalid alert.
            this.IsEnabled = false;
            this.Alert = AbnormalAlert.Invalid;
            // An empty string rather than null, so ToString and comparisons see text from the
            // start.
            this.Comments = string.Empty;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcIsEnabled">是否启动</param>
        /// <param name="srcAlert">参考值类型</param>
        /// <param name="srcComment">备注</param>
        /// <param name="srcUsedRate">当前规则使用率</param>
        /// <param name="srcPassRate">当前规则通过率</param>
        /// <param name="srcRuleModelID">当前规则模型ID</param>
        /// <param name="srcRelatedNodeID">当前规则所属路线图节点ID</param>
        /// <param name="srcRelateCfgGroup">配置组名称</param>
        public ExceptionModel(bool srcIsEnabled, AbnormalAlert srcAlert, string srcComment,
                              double srcUsedRate, double srcPassRate,
                              string srcRuleModelID, string srcRelatedNodeID, string srcRelateCfgGroup)
            : base(srcUsedRate, srcPassRate, srcRuleModelID, srcRelatedNodeID, srcRelateCfgGroup)
        {
            // The comment is required here, although the Comments setter itself still accepts
            // null.
            if (srcComment == null)
            {
                throw new ArgumentNullException("srcComment");
            }

            this.IsEnabled = srcIsEnabled;
            this.Alert = srcAlert;
            this.Comments = srcComment;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="src">异常报警对象</param>
        public ExceptionModel(ExceptionModel src)
            : base(src)
        {
            // This check runs after base(src) has been given the same argument.
            if (null == src)
            {
                throw new ArgumentNullException(@"src");
            }

            // The fields are copied one by one; Comments is a string, so sharing the reference is
            // enough.
            this.IsEnabled = src.IsEnabled;
            this.Alert = src.Alert;
            this.Comments = src.Comments;
        }

        #endregion

        /// <summary>
        /// 是否启动
        /// </summary>
        [DataMember]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 参考值类型
        /// </summary>
        [DataMember]
        public AbnormalAlert Alert { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Comments { get; set; }

        #region operator

        /// <summary>
        /// 对象比较运算符 ==
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns></returns>
        public static bool operator ==(ExceptionModel obj1, ExceptionModel obj2)
        {
            // Equality is delegated to ObjectHelper.Equals rather than done inline.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 对象比较运算符 !=
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns></returns>
        public static bool operator !=(ExceptionModel obj1, ExceptionModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion operator

        #region ICloneable接口

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>拷贝后的对象</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the base statistics are copied by
            // base(src) as well.
            return new ExceptionModel(this);
        }
        #endregion

        #region IEquatable 接口
        /// <summary>
        /// 判断是否与指定对象相等
        /// </summary>
        /// <param name="other">待比较的对象</param>
        /// <returns>
        /// 相等则返回True; 否则返回false
        /// </returns>
        public bool Equals(ExceptionModel other)
        {
            // A null argument, or a non-ExceptionModel passed through Equals(object), compares
            // unequal.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The base statistics must match first. Comments is then compared with string ==,
            // which is ordinal and case-sensitive.
            return base.Equals(other) &&
                   (this.IsEnabled == other.IsEnabled) &&
                   (this.Alert == other.Alert) &&
                   (this.Comments == other.Comments);
        }

        /// <summary>
        /// 判断是否与指定对象相等
        /// </summary>
        /// <param name="obj">待比较的对象</param>
        /// <returns>
        /// 相等则返回True; 否则返回false
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ExceptionModel);
        }

        /// <summary>
        /// 返回哈希码
        /// </summary>
        /// <returns>
        /// HashCode
        /// </returns>
        public override int GetHashCode()
        {
            // Only Alert is hashed. This stays consistent with Equals, because equal objects
            // always share Alert. Objects that differ only in other fields collide.
            return this.Alert.GetHashCode();
        }

        /// <summary>
        /// 与此对象等效的字符串。
        /// </summary>
        /// <returns>
        /// 描述当前对象的字符串
        /// </returns>
        public override string ToString()
        {
            // Formats with the current culture, so how Alert and IsEnabled appear follows their
            // own ToString output.
            return string.Format(CultureInfo.CurrentCulture, "ExceptionModel(IsEnabled={0}, Alert={1}, Comments={2})", this.IsEnabled, this.Alert, this.Comments);
        }
        #endregion
    }
}

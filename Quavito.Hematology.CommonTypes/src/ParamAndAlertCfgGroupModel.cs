using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数及报警配置分组模型。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class ParamAndAlertCfgGroupModel : CfgGroupModel, ICloneable, IEquatable<ParamAndAlertCfgGroupModel>
    {
        #region ctor

        /// <summary>
        /// 参数及报警配置分组模型的构造函数。
        /// </summary>
        public ParamAndAlertCfgGroupModel()
        {
            // Starts with an empty container, so Equals and Clone never meet a null
            // ParamAndAlertModels on a freshly built instance.
            ParamAndAlertModels = new ParamAndAlertModels();
        }

        /// <summary>
        /// 参数及报警配置分组模型的构造函数。
        /// </summary>
        /// <param name="srcName">配置分组的名称。</param>
        /// <param name="srcUsedRate">规则组使用率。</param>
        /// <param name="srcEnabled">规则是否启用。</param>
        /// <param name="srcInclude">生效条件。</param>
        /// <param name="srcExclude">失效条件。</param>
        /// <param name="srcRuleModelID">规则可被组引用的唯一 Id。</param>
        /// <exception cref="ArgumentException">如果 <paramref name="srcName"/> 为 <c>null</c>，<see cref="string.Empty"/>，或者<see cref="string.IsNullOrWhiteSpace"/> 将这个参数视为空白，将引发异常。</exception>
        public ParamAndAlertCfgGroupModel(string srcName, double srcUsedRate, bool srcEnabled, IncludeCondition srcInclude, ExcludeCondition srcExclude, string srcRuleModelID)
            : base(srcName, srcUsedRate, srcEnabled, srcInclude, srcExclude, srcRuleModelID)
        {
            // Same empty container as the parameterless constructor, so every constructed instance
            // can be cloned and compared.
            ParamAndAlertModels = new ParamAndAlertModels();
        }

        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="src">源。</param>
        /// <exception cref="ArgumentNullException">如果<paramref name="src"/>为<c>null</c>，将引发异常。</exception>
        public ParamAndAlertCfgGroupModel(ParamAndAlertCfgGroupModel src)
            : base(src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Deep copy through ParamAndAlertModels.Clone, so the copy's range and alert lists are
            // independent of src. src.ParamAndAlertModels must not be null.
            ParamAndAlertModels = (ParamAndAlertModels)src.ParamAndAlertModels.Clone();
        }

        #endregion ctor

        #region parameter

        /// <summary>
        /// 参数及报警配置模型。
        /// </summary>
        [DataMember]
        public ParamAndAlertModels ParamAndAlertModels { get; set; }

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
        public static bool operator ==(ParamAndAlertCfgGroupModel obj1, ParamAndAlertCfgGroupModel obj2)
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
        public static bool operator !=(ParamAndAlertCfgGroupModel obj1, ParamAndAlertCfgGroupModel obj2)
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
            return new ParamAndAlertCfgGroupModel(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 是否相等。
        /// </summary>
        /// <param name="other">参数及报警配置分组模型。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(ParamAndAlertCfgGroupModel other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Uses the overloaded == of ParamAndAlertModels, so two distinct containers with
            // matching contents count as equal, not only the same reference.
            return base.Equals(other)
                && ParamAndAlertModels == other.ParamAndAlertModels;
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果<paramref name="obj"/>与这个实例表示同一类型和同一个值。返回<c>true</c>，否则返回<c>false</c>。。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ParamAndAlertCfgGroupModel);
        }

        /// <summary>
        /// 获取当前实例的哈希码。
        /// </summary>
        /// <returns>当前实例的哈希码。</returns>
        public override int GetHashCode()
        {
            // Only the base hash is used. Equals requires base.Equals to hold, so equal instances
            // still share a hash, and edits to ParamAndAlertModels leave the hash unchanged.
            return base.GetHashCode();
        }

        /// <summary>
        /// 返回表示当前 object 的字符串。
        /// </summary>
        /// <returns>表示字符串。</returns>
        public override string ToString()
        {
            // Only the base description is printed. The models container is left out.
            return string.Format(CultureInfo.CurrentCulture, "ParamAndAlertCfgGroupModel(base={0})", base.ToString());
        }
        #endregion methods
    }
}

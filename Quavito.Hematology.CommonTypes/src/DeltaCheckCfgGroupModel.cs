/*
 * Extends the configuration group with a DeltaCheckModels collection of exception delta models.
 * Each constructor leaves that collection non-null, either new and empty or cloned from a source.
 * Clone goes through the copy constructor, so the subtype and the collection survive a copy made
 * through a CfgGroupModel reference. Equality adds a == comparison of the collections to the base
 * comparison. The hash stays the base Name hash, which equal instances still share.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Delta检查规则用配置组模型
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class DeltaCheckCfgGroupModel : CfgGroupModel, ICloneable, IEquatable<DeltaCheckCfgGroupModel>
    {
        /// <summary>
        /// 初始化DeltaCheckGroupModel实例
        /// </summary>
        public DeltaCheckCfgGroupModel()
        {
            // The implicit base call is the parameterless CfgGroupModel constructor, so Name,
            // Include and Exclude stay null here.
            this.ExceptionDeltaCheckModels = new DeltaCheckModels();
        }

        /// <summary>
        /// 初始化DeltaCheckGroupModel实例
        /// </summary>
        /// <param name="srcName">组名称</param>
        /// <param name="srcUsedRate">使用比例</param>
        /// <param name="srcEnabled">使用启用参数</param>
        /// <param name="srcInclude">包括条件</param>
        /// <param name="srcExclude">排除条件</param>
        /// <param name="srcRuleModelID">使用规则类型</param>
        public DeltaCheckCfgGroupModel(string srcName, double srcUsedRate, bool srcEnabled, IncludeCondition srcInclude, ExcludeCondition srcExclude, string srcRuleModelID)
            : base(srcName, srcUsedRate, srcEnabled, srcInclude, srcExclude, srcRuleModelID)
        {
            this.ExceptionDeltaCheckModels = new DeltaCheckModels();
        }

        /// <summary>
        /// 初始化DeltaCheckCfgGroupModel的副本
        /// </summary>
        /// <param name="src">要拷贝的实例</param>
        public DeltaCheckCfgGroupModel(DeltaCheckCfgGroupModel src)
            : base((CfgGroupModel)src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // The cast in the base call selects CfgGroupModel's copy constructor, which copies the
            // shared fields and throws on a null source before this body runs. Cloning the
            // collection keeps the copy from sharing it with the source.
            this.ExceptionDeltaCheckModels = (DeltaCheckModels)src.ExceptionDeltaCheckModels.Clone();
        }

        /// <summary>
        /// 获取或设置组异常Delta模型组
        /// </summary>
        [DataMember]
        public DeltaCheckModels ExceptionDeltaCheckModels { get; set; }

        /// <summary>
        /// 判断等式 ==
        /// </summary>
        /// <param name="obj1">左运算数</param>
        /// <param name="obj2">右运算数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public static bool operator ==(DeltaCheckCfgGroupModel obj1, DeltaCheckCfgGroupModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断不等式 !=
        /// </summary>
        /// <param name="obj1">左运算数</param>
        /// <param name="obj2">右运算数</param>
        /// <returns>返回false-相等，否则为true</returns>
        public static bool operator !=(DeltaCheckCfgGroupModel obj1, DeltaCheckCfgGroupModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 返回对象副本实例
        /// </summary>
        /// <returns>克隆得到的新实例</returns>
        public override object Clone()
        {
            // Overriding Clone keeps the runtime type. Cloning a delta group held as a
            // CfgGroupModel still yields a DeltaCheckCfgGroupModel with its own copy of the
            // exception models.
            return new DeltaCheckCfgGroupModel(this);
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="other">比较数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public bool Equals(DeltaCheckCfgGroupModel other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // base.Equals(other) binds to CfgGroupModel.Equals(CfgGroupModel), the most specific
            // overload, so the shared fields are checked before the collections.
            return base.Equals(other) 
                && this.ExceptionDeltaCheckModels == other.ExceptionDeltaCheckModels;
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="obj">比较数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public override bool Equals(object obj)
        {
            // A plain CfgGroupModel passed here becomes null through the as cast, so from this
            // side it never equals a delta group.
            return this.Equals(obj as DeltaCheckCfgGroupModel);
        }

        /// <summary>
        /// 返回当前对象的散列，散列相等的对象不一定相等，但相等的对象散列一定相等
        /// </summary>
        /// <returns>返回当前对象的hashcode</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// 返回当前实例的字符串表示.
        /// </summary>
        /// <returns>返回当前实例的字符串表示</returns>
        public override string ToString()
        {
            // Only the base fields are printed; the exception delta models are not part of the
            // text.
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "DeltaCheckCfgGroupModel(base={0})",
                base.ToString());
        }
    }
}

/*
 * Identifies a parameter by name and use type, for use as a dictionary key. Two keys are equal
 * when both fields match. Equals(object) forwards to the typed Equals. The == and != operators go
 * through ObjectHelper.Equals.
 */
using System;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 唯一标识参数项
    /// </summary>
    public class ParamKey : IEquatable<ParamKey>
    {
        /// <summary>
        /// Neither field has a setter, so a key can't change while it sits in a dictionary.
        /// </summary>
        private string name = string.Empty;
        private ParamUseType useType;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">参数名称</param>
        /// <param name="useType">参数类型</param>
        public ParamKey(string name, ParamUseType useType)
        {
            this.name = name;
            this.useType = useType;
        }

        #region 属性
        /// <summary>
        /// 参数名称
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// 参数类型
        /// </summary>
        public ParamUseType UseType
        {
            get { return useType; }
        }
        #endregion

        #region 运算符
        /// <summary>
        /// 判断两个参数值是否相同
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(ParamKey obj1, ParamKey obj2)
        {
            return ObjectHelper.Equals<ParamKey>(obj1, obj2);
        }

        /// <summary>
        /// 判断两个参数值是否不同
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(ParamKey obj1, ParamKey obj2)
        {
            return !ObjectHelper.Equals<ParamKey>(obj1, obj2);
        }
        #endregion

        #region IEquatable<ParamKey> 成员

        /// <summary>
        /// 实现接口IEquatable
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ParamKey other)
        {
            if (object.ReferenceEquals(other, null)) return false;
            // The names are compared with the string == operator, which is ordinal and
            // case-sensitive and treats two null names as equal.
            if (name == other.name && useType == other.useType)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 复写object的方法
        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A non-ParamKey argument becomes null through as, so the typed Equals returns false
            // for it.
            return Equals(obj as ParamKey);
        }

        /// <summary>
        /// 获取哈希值
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Only the use type feeds the hash; this is consistent with Equals because equal keys
            // share a use type, but keys with the same use type all land in one hash bucket and
            // are told apart by name there.
            return useType.GetHashCode();
        }
        #endregion
    }
}

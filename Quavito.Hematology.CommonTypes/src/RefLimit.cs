/*
 * Stores the reference range for one parameter: its name and unit, and its current and default low
 * and high limits. New objects take ParamConstValues.Instance.EmptyParamValue for all four limits,
 * and the copy constructor and Clone copy every value. Equality compares all six members exactly,
 * and the hash uses only the name.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 单个参考范围
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class RefLimit : ICloneable, IEquatable<RefLimit>
    {
        #region 接口
        /// <summary>
        /// 参数名称
        /// </summary>
        [DataMember]
        public string ParamName
        {
            get;
            set;
        }

        /// <summary>
        /// 单位
        /// </summary>
        [DataMember]
        public string Unit
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置参考值组上限值。
        /// </summary>
        [DataMember]
        public double HighLimit
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置参考值组默认上限值。
        /// </summary>
        [DataMember]
        public double DefaultHighLimit
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置参考值组下限值。
        /// </summary>
        [DataMember]
        public double LowLimit
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置参考值组默认下限值。
        /// </summary>
        [DataMember]
        public double DefaultLowLimit
        {
            get;
            set;
        }
        #endregion // 接口

        #region 构造
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public RefLimit()
        {
            ParamName = string.Empty;
            Unit = string.Empty;
            // Each limit starts at ParamConstValues.Instance.EmptyParamValue rather than 0, so a
            // fresh object's limits read back as that value until they are set.
            HighLimit = ParamConstValues.Instance.EmptyParamValue;
            DefaultHighLimit = ParamConstValues.Instance.EmptyParamValue;
            LowLimit = ParamConstValues.Instance.EmptyParamValue;
            DefaultLowLimit = ParamConstValues.Instance.EmptyParamValue;
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="src"></param>
        public RefLimit(RefLimit src)
        {
            // A null source throws ArgumentNullException naming the parameter.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            ParamName = src.ParamName;
            Unit = src.Unit;
            HighLimit = src.HighLimit;
            DefaultHighLimit = src.DefaultHighLimit;
            LowLimit = src.LowLimit;
            DefaultLowLimit = src.DefaultLowLimit;
        }
        #endregion // 构造

        #region object 重载
        public object Clone()
        {
            return new RefLimit(this);
        }

        public override bool Equals(object obj)
        {
            // RefLimit defines no == operator, so == compares references; this override lets
            // List<RefLimit>.Contains and similar calls compare by value.
            return Equals(obj as RefLimit);
        }
        #endregion // object 重载

        #region IEquatable<RefLimit> 成员

        public bool Equals(RefLimit other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Limits are compared with exact double ==, so 5.0 and 5.0000001 differ; no tolerance
            // is applied.
            return ParamName == other.ParamName
                && Unit == other.Unit
                && HighLimit == other.HighLimit
                && DefaultHighLimit == other.DefaultHighLimit
                && LowLimit == other.LowLimit
                && DefaultLowLimit == other.DefaultLowLimit;
        }

        public override int GetHashCode()
        {
            // Agrees with Equals because equal limits share ParamName; if ParamName was set to
            // null, this throws NullReferenceException.
            return ParamName.GetHashCode();
        }

        #endregion
    }
}

/*
 * Describes one parameter bound for a worklist filter: a parameter name, a lower and an upper
 * value (either may be null) and a unit. Instances are copied through the copy constructor and
 * compared field by field; == and != route through ObjectHelper.Equals.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 工作列表过滤条件中参数最大最小值组合
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class ParamRange : ICloneable, IEquatable<ParamRange>
    {
        #region 数据
        /// <summary>
        /// Name and unit start empty rather than null, so a new range can be hashed and printed
        /// straight away.
        /// </summary>
        string paramName = string.Empty;
        double? lowValue;
        double? highValue;
        // 单位
        string unit = string.Empty;
        #endregion // 数据

        #region 构造
        /// <summary>
        /// 空构造
        /// </summary>
        public ParamRange()
        {

        }

        /// <summary>
        /// 拷贝构造
        /// </summary>
        /// <param name="src"></param>
        public ParamRange(ParamRange src)
        {
            // A null source throws ArgumentNullException instead of a NullReferenceException on
            // the first field read.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            paramName = src.paramName;
            lowValue = src.lowValue;
            highValue = src.highValue;
            unit = src.unit;
        }
        #endregion // 构造

        #region 接口
        /// <summary>
        /// 参数名称
        /// </summary>
        [DataMember]
        public string ParamName
        {
            get
            {
                return paramName;
            }
            set
            {
                paramName = value;
            }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        [DataMember]
        public double? LowValue
        {
            get
            {
                return lowValue;
            }
            set
            {
                lowValue = value;
            }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        [DataMember]
        public double? HighValue
        {
            get
            {
                return highValue;
            }
            set
            {
                highValue = value;
            }
        }

        /// <summary>
        /// 单位名称
        /// </summary>
        [DataMember]
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }
        #endregion // 接口

        #region 重载
        public static bool operator ==(ParamRange obj1, ParamRange obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ParamRange obj1, ParamRange obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion // 重载

        #region ICloneable 成员

        /// <summary>
        /// Returns a separate object; every field is a string or a nullable double, so the copy
        /// shares nothing that can be changed in place.
        /// </summary>
        public object Clone()
        {
            return new ParamRange(this);
        }

        #endregion

        #region IEquatable<ParamRange> 成员

        public bool Equals(ParamRange other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Bounds use lifted equality on double?: two nulls are equal, null and 5.0 are not,
            // and 5.0 equals only an exact 5.0.
            return (paramName == other.paramName
                && lowValue == other.lowValue
                && highValue == other.highValue
                && unit == other.unit);
        }

        #endregion

        #region 重载
        public override bool Equals(object obj)
        {
            return Equals(obj as ParamRange);
        }

        public override int GetHashCode()
        {
            // Hashes only the name, which agrees with Equals; if ParamName was set to null, this
            // throws NullReferenceException.
            return paramName.GetHashCode();
        }

        public override string ToString()
        {
            // Prints HighValue before LowValue; a null bound shows as empty text.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "ParamRange(ParamName={0}, HighValue={1}, LowValue={2}, unit={3})", ParamName, HighValue, LowValue, Unit);
        }
        #endregion
    }
}

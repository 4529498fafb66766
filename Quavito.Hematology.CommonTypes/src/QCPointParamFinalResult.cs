/*
 * Holds one parameter's result at a quality-control point: a name, a result value typed as object,
 * and a unit. IsResultValid and FormatParamValue treat only double results as numbers. Both use
 * ParamConstValues.Instance.EmptyParamValue as the marker for an absent value. Copies come from
 * the copy constructor through Clone. Equality compares all three fields, and the hash uses only
 * the name.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// QC点参数检测结果
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class QCPointParamFinalResult : ICloneable, IEquatable<QCPointParamFinalResult>
    {
        /// <summary>
        /// 参数名
        /// </summary>
        private string name = string.Empty;
        /// <summary>
        /// 参数的结果
        /// </summary>
        private object result = 0.0D;
        /// <summary>
        /// 参数的单位
        /// </summary>
        private string unit = string.Empty;

        /// <summary>
        /// 初始化QCPointParamFinalResult实例。
        /// </summary>
        public QCPointParamFinalResult()
        {
        }

        /// <summary>
        /// 初始化QCPointParamFinalResult实例。
        /// </summary>
        public QCPointParamFinalResult(string srcName, object srcResult, string srcUnit)
        {
            // The name must be non-empty and the result non-null, while the unit may be empty but
            // not null.
            if (string.IsNullOrEmpty(srcName))
            {
                throw new ArgumentNullException("srcName");
            }

            if (srcResult == null)
            {
                throw new ArgumentNullException("srcResult");
            }
            if (srcUnit == null)
            {
                throw new ArgumentNullException("srcUnit");
            }

            name = srcName;
            result = srcResult;
            unit = srcUnit;
        }

        /// <summary>
        /// QCPointParamFinalResult实例。
        /// </summary>
        public QCPointParamFinalResult(QCPointParamFinalResult src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            name = src.name;
            // The result object is shared, not copied. A boxed double cannot change, but a mutable
            // result object would be seen by both instances.
            result = src.result;
            unit = src.unit;
        }

        /// <summary>
        /// 有效的值或有效的标识，否则为空白。
        /// </summary>
        [DataMember]
        public bool IsResultValid
        {
            get
            {
                // Any non-double result, such as a string or a boxed int, counts as invalid.
                if (!(result is double))
                {
                    return false;
                }
                else
                {
                    double val = (double)result;
                    // A double is valid unless it exactly equals the shared empty-value marker.
                    return !(val == ParamConstValues.Instance.EmptyParamValue);
                }


            }

            // Assigned values are discarded, so after deserialization validity is again computed
            // from Result.
            set
            {

            }
        }

        /// <summary>
        /// 参数名。
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 参数的结果。
        /// </summary>
        [DataMember]
        public object Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// 参数的单位。
        /// </summary>
        [DataMember]
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// 格式化值。
        /// </summary>
        /// <remarks>
        /// 若转化信息无效，使用当前线程区域格式。
        /// </remarks>
        public static string FormatParamValue(UnitConvertInfo info, object val)
        {
            // A null value formats as an empty string.
            if (val == null)
            {
                return string.Empty;
            }
            const string COMMON_FORMAT = "F{0}";
            if (val is double)   //选定的参数类型必须为浮点类型
            {
                double dbl = (double)val;

                // The empty-value marker also formats as an empty string, so absent results show
                // as blanks.
                if (dbl == ParamConstValues.Instance.EmptyParamValue)   //值为空返回空字符
                {
                    return string.Empty;
                }

                if (info == null)   //自定义当前值类型默认精度
                {
                    // Without conversion info the default representation is used, so 4.125 stays
                    // 4.125, with the current culture's separator.
                    return (dbl).ToString(CultureInfo.CurrentCulture);
                }

                // 浓度显示精度
                string format = string.Format(CultureInfo.InvariantCulture, COMMON_FORMAT, info.Digit);
                // The digit count becomes a fixed-point format, so Digit 2 gives F2 and 3.14159
                // shows as 3.14. The format string is built invariantly, and the number is
                // rendered in the current culture.
                return dbl.ToString(format, CultureInfo.CurrentCulture);

            }
            else
            {
                // Non-double values skip both precision and the empty marker, so an int 5 formats
                // as 5 whatever Digit is.
                return val.ToString();
            }
        }

        /// <summary>
        /// 等于号重载。
        /// </summary>
        public static bool operator ==(QCPointParamFinalResult obj1, QCPointParamFinalResult obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等于号重载。
        /// </summary>
        public static bool operator !=(QCPointParamFinalResult obj1, QCPointParamFinalResult obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 实现<see cref="ICloneable"/>的Clone方法。
        /// </summary>
        public object Clone()
        {
            return new QCPointParamFinalResult(this);
        }
        #endregion

        #region IEquatable<QCPointParamFinalResult> Members

        /// <summary>
        /// 实现<see cref="IEquatable&lt;dynamic&gt;"/>的Equals方法。
        /// </summary>
        public bool Equals(QCPointParamFinalResult other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // object.Equals compares the boxed results by type and value, so a double 1.0 and an
            // int 1 are unequal, and two null results are equal.
            return this.name == other.name
                && object.Equals(this.result, other.result)
                && this.unit == other.unit
                ;
        }
        #endregion

        #region 重载相关函数
        /// <summary>
        /// 重载Equals方法。
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCPointParamFinalResult);
        }

        /// <summary>
        /// 重载GetHashCode方法。
        /// </summary>
        public override int GetHashCode()
        {
            // Only the name feeds the hash, and Equals also compares it.
            return this.name.GetHashCode();
        }

        /// <summary>
        /// 重载ToString方法。
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "QCPointParamFinalResult(name={0}, result={1}, unit={2})",
                this.name,
                this.result,
                this.unit);
        }
        #endregion

    }
}

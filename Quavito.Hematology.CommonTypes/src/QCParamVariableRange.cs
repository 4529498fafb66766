/*
 * Holds the quality-control range of one parameter: its name, mean, standard deviation and unit.
 * The coefficient of variation is derived from mean and SD rather than stored. Instances can be
 * built empty, from values, or as a copy, and Clone uses the copy constructor. Equality compares
 * all four stored fields while the hash uses only the name, so equal ranges share a name and thus
 * a hash. The == and != operators defer to ObjectHelper.Equals instead of comparing references.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// QC参数变化区间
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class QCParamVariableRange : ICloneable, IEquatable<QCParamVariableRange>
    {
        /// <summary>
        /// 参数名
        /// </summary>
        private string name = string.Empty;
        /// <summary>
        /// 均值
        /// </summary>
        private double? mean;
        /// <summary>
        /// 标准偏差
        /// </summary>
        private double? sd;
        /// <summary>
        /// 单位
        /// </summary>
        private string unit = string.Empty;


        /// <summary>
        /// 初始化QCParamVariableRange实例。
        /// </summary>
        public QCParamVariableRange()
        {
        }

        /// <summary>
        /// 初始化QCParamVariableRange实例。
        /// </summary>
        public QCParamVariableRange(string srcName, double? srcMean, double? srcSD, string srcUnit)
        {
            // An empty name is rejected like a null one. The unit may be empty but not null, and
            // mean and SD may both be null.
            if (string.IsNullOrEmpty(srcName))
            {
                throw new ArgumentNullException("srcName");
            }

            if (srcUnit == null)
            {
                throw new ArgumentNullException("srcUnit");
            }

            this.name = srcName;
            // A null input stays null, so a range may lack a mean or an SD, and HasVariableRange
            // then reports false.
            this.mean = srcMean != null ? new double?(srcMean.Value) : null;
            this.sd = srcSD != null ? new double?(srcSD.Value) : null;
            this.unit = srcUnit;
        }

        /// <summary>
        /// 初始化QCParamVariableRange实例。
        /// </summary>
        public QCParamVariableRange(QCParamVariableRange src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.name = src.name;
            // Same field-by-field copy as the value constructor; strings and nullable doubles need
            // no deeper copy.
            this.mean = src.mean != null ? new double?(src.mean.Value) : null;
            this.sd = src.sd != null ? new double?(src.sd.Value) : null;
            this.unit = src.unit;
        }

        /// <summary>
        /// 是否含有范围。
        /// </summary>
        public bool HasVariableRange
        {
            // A range counts only when both mean and SD are present; either one alone gives false.
            get { return this.mean.HasValue && this.sd.HasValue; }
        }

        /// <summary>
        /// 参数名。
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// 均值。
        /// </summary>
        [DataMember]
        public double? Mean
        {
            get { return this.mean; }
            set { this.mean = value; }
        }

        /// <summary>
        /// 标准偏差
        /// </summary>
        [DataMember]
        public double? SD
        {
            get { return this.sd; }
            set { this.sd = value; }
        }

        /// <summary>
        /// 变异系数。
        /// </summary>
        [DataMember]
        public double? CV
        {
            get
            {
                // CV is 100 times SD over mean, so mean 5.0 and SD 0.2 give 4.0. A missing mean or
                // SD, or a zero mean, gives null instead of dividing.
                if (this.mean != null && this.sd != null)
                {
                    if (this.mean == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return new double?(100 * this.sd.Value / this.mean.Value);
                    }
                }
                else
                {
                    return null;
                }
            }
            // Assignments, including those made during deserialization, are ignored, so CV always
            // reflects the current mean and SD.
            set { }
        }

        /// <summary>
        /// 单位。
        /// </summary>
        [DataMember]
        public string Unit
        {
            get { return this.unit; }
            set { this.unit = value; }
        }
        /// <summary>
        /// 等于号重载。
        /// </summary>
        public static bool operator ==(QCParamVariableRange obj1, QCParamVariableRange obj2)
        {
            // Both operators go through ObjectHelper.Equals, so use object.ReferenceEquals when
            // identity is meant.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等于号重载。
        /// </summary>
        public static bool operator !=(QCParamVariableRange obj1, QCParamVariableRange obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 实现<see cref="ICloneable"/>的Clone方法。
        /// </summary>
        public object Clone()
        {
            return new QCParamVariableRange(this);
        }
        #endregion

        #region IEquatable<QCParamVariableRange> Members

        /// <summary>
        /// 实现<see cref="IEquatable&lt;dynamic&gt;"/>的Equals方法。
        /// </summary>
        public bool Equals(QCParamVariableRange other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Nullable comparison is lifted: two null means count as equal, while null against 0.0
            // does not. Names and units compare by string value.
            return this.name == other.name
                && this.mean == other.mean
                && this.sd == other.sd
                && this.unit == other.unit;
        }
        #endregion

        #region 重载相关函数
        /// <summary>
        /// 重载Equals方法。
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null or non-range argument becomes null through the as cast and so compares
            // unequal.
            return this.Equals(obj as QCParamVariableRange);
        }

        /// <summary>
        /// 重载GetHashCode方法。
        /// </summary>
        public override int GetHashCode()
        {
            return this.name.GetHashCode();
        }

        /// <summary>
        /// 重载ToString方法。
        /// </summary>
        public override string ToString()
        {
            // A null mean or SD prints as empty, and numbers use the current culture's decimal
            // separator.
            return string.Format(
                CultureInfo.CurrentCulture,
                "QCParamVariableRange(name={0}, mean={1}, sd={2}, unit={3})",
                this.name, this.mean, this.sd, this.unit);
        }
        #endregion
    }
}

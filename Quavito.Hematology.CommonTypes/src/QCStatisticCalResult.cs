/*
 * Pairs a QCParamVariableRange with the number of points used to compute it. The copy constructor,
 * used by Clone, copies the range reference, so a clone and its source share one range object.
 * Equality compares the range with its == operator and the count exactly. The == and != operators
 * defer to ObjectHelper.Equals.
 */
using System;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;



namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 统计计算结果
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class QCStatisticCalResult : ICloneable, IEquatable<QCStatisticCalResult>
    {
        /// <summary>
        /// 统计参数的范围。
        /// </summary>
        private QCParamVariableRange range;


        /// <summary>
        /// 用于计算统计结果的点数。
        /// </summary>
        private int calCount;

        /// <summary>
        /// QC参数变化区间
        /// </summary>
        [DataMember]
        public QCParamVariableRange Range
        {
            get { return range; }
            set { range = value; }
        }

        /// <summary>
        /// 用于计算统计结果的点数。
        /// </summary>
        [DataMember]
        public int CalCount
        {
            get { return calCount; }
            set { calCount = value; }
        }

        /// <summary>
        /// 初始化QCStatisticCalResult实例。
        /// </summary>
        public QCStatisticCalResult()
        {
        }

        /// <summary>
        /// 初始化QCStatisticCalResult实例。
        /// </summary>
        public QCStatisticCalResult(QCStatisticCalResult src)
        {

            // Only the reference to the range is copied, so a change to its mean or SD through
            // either object shows in both. src must not be null.
            this.range = src.range;
            this.calCount = src.calCount;
        }

        /// <summary>
        /// 等于号重载。
        /// </summary>
        public static bool operator ==(QCStatisticCalResult obj1, QCStatisticCalResult obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等于号重载。
        /// </summary>
        public static bool operator !=(QCStatisticCalResult obj1, QCStatisticCalResult obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 实现<see cref="ICloneable"/>的Clone方法。
        /// </summary>
        public object Clone()
        {
            return new QCStatisticCalResult(this);
        }
        #endregion

        #region IEquatable<QCStatisticCalResult> Members

        /// <summary>
        /// 实现<see cref="IEquatable&lt;dynamic&gt;"/>的Equals方法。
        /// </summary>
        public bool Equals(QCStatisticCalResult other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The range is compared through QCParamVariableRange's == operator, and so through
            // ObjectHelper.Equals, not by reference.
            return
                this.range == other.range
                && this.calCount == other.calCount;


        }
        #endregion

        #region 重载相关函数
        /// <summary>
        /// 重载Equals方法。
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null or other-type argument becomes null through the as cast and compares unequal.
            return this.Equals(obj as QCStatisticCalResult);
        }

        /// <summary>
        /// 重载GetHashCode方法。
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the range, and so from its name. A null range hashes to zero.
            return object.ReferenceEquals(this.range, null) ? 0 : this.range.GetHashCode();
        }

        /// <summary>
        /// 重载ToString方法。
        /// </summary>
        public override string ToString()
        {
            // A null range prints as an empty slot; otherwise the range's own ToString is used.
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "QCStatisticCalResult(range={0}, calCount={1})",
                this.range, this.calCount);
        }
        #endregion
    }
}

/*
 * One range section: optional lower and upper bounds plus an offset whose meaning OffsetValType
 * selects. FindParamRangeSection treats the lower bound as inclusive, the upper as exclusive and
 * null as open. It builds new instances of this type from converted values. Every field is a value
 * type, so the copy constructor and Clone give a full copy. Equality compares all four fields
 * exactly, while the hash uses only the offset type.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// “控图参数组容差区域”相关内容的实体
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyInControlParamRangeSection : IEquatable<ConsistencyInControlParamRangeSection>, ICloneable
    {
        #region 构造、析构函数
        /// <summary>
        /// Defaults are both bounds open, a null offset and PercentVal.
        /// </summary>
        public ConsistencyInControlParamRangeSection()
        { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcLow"></param>
        /// <param name="srcUpper"></param>
        /// <param name="srcOffsetValue"></param>
        /// <param name="offsetValType"></param>
        public ConsistencyInControlParamRangeSection(double? srcLow
            , double? srcUpper, double? srcOffsetValue
            , OffsetType offsetValType)
        {
            // Values are stored as given; nothing checks that low is at most upper.
            low = srcLow;
            upper = srcUpper;
            offsetValue = srcOffsetValue;
            this.offsetValType = offsetValType;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="srcParamIndexRange"></param>
        public ConsistencyInControlParamRangeSection(ConsistencyInControlParamRangeSection srcParamIndexRange)
        {
            if (null == srcParamIndexRange)
            {
                throw new ArgumentNullException("srcParamIndexRange");
            }

            // Nullable doubles and an enum are value types, so these assignments leave the copy
            // with no shared state.
            this.low = srcParamIndexRange.low;
            this.upper = srcParamIndexRange.upper;
            this.offsetValue = srcParamIndexRange.offsetValue;
            offsetValType = srcParamIndexRange.offsetValType;
        }
        #endregion

        #region information attributes

        /// <summary>
        /// Null leaves the section open below. A set value is an inclusive lower bound in
        /// FindParamRangeSection.
        /// </summary>
        double? low = null;
        [DataMember]
        public double? Low
        {
            get { return low; }
            set { low = value; }
        }

        /// <summary>
        /// Null leaves the section open above. A set value is an exclusive upper bound in
        /// FindParamRangeSection.
        /// </summary>
        double? upper = null;
        [DataMember]
        public double? Upper
        {
            get { return upper; }
            set { upper = value; }
        }

        /// <summary>
        /// 结果值判读偏移量，有如下含义：
        /// 如果OffsetValType = AbsoluteVal，表示结果值判读偏移量的绝对值
        /// 如果OffsetValType = PercentVal，表示结果值范围判读偏移量的%比
        /// </summary>
        double? offsetValue = null;
        /// <summary>
        /// FindParamRangeSection converts this value between units only when OffsetValType is
        /// AbsoluteVal.
        /// </summary>
        [DataMember]
        public double? OffsetValue
        {
            get { return offsetValue; }
            set { offsetValue = value; }
        }

        /// <summary>
        /// Note that this default is PercentVal, whereas ConsistencyParamComputeResult defaults its
        /// DeviationType to AbsoluteVal.
        /// </summary>
        OffsetType offsetValType = OffsetType.PercentVal;
        [DataMember]
        public OffsetType OffsetValType
        {
            get { return offsetValType; }
            set { offsetValType = value; }
        }
        #endregion

        #region static成员

        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals.
        /// </summary>
        public static bool operator ==(ConsistencyInControlParamRangeSection obj1,
            ConsistencyInControlParamRangeSection obj2)
        {
            return ObjectHelper.Equals<ConsistencyInControlParamRangeSection>(obj1, obj2);
        }

        public static bool operator !=(ConsistencyInControlParamRangeSection obj1,
            ConsistencyInControlParamRangeSection obj2)
        {
            return !ObjectHelper.Equals<ConsistencyInControlParamRangeSection>(obj1, obj2);
        }

        #endregion

        #region interface ICloneable

        /// <summary>
        /// 克隆出新对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy constructor's null check cannot fail here, since this is never null.
            return new ConsistencyInControlParamRangeSection(this);
        }
        #endregion

        //================= Object相关 =================
        #region interface IEquatable

        /// <summary>
        /// 指定的对象是否等于当前对象(IEquatable成员)
        /// </summary>
        /// <param name="other">要进行比较的对象</param>
        /// <returns>如果当前对象等于 other 参数，则为 true；否则为 false。</returns>
        public bool Equals(ConsistencyInControlParamRangeSection other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Nullable equality counts two nulls as equal and null against a value as unequal.
            // Doubles are compared exactly, so 0.1+0.2 and 0.3 differ.
            return (this.low == other.low) &&
                (this.upper == other.upper) &&
                (this.offsetValue == other.offsetValue) &&
                (this.offsetValType == other.offsetValType);
        }

        /// <summary>
        /// 指定的对象是否等于当前对象(Object重载)
        /// </summary>
        /// <param name="obj">要进行比较的对象</param>
        /// <returns>如果当前 <see cref="System.Object"/> 等于 obj，则为 true；否则为 false。</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ConsistencyInControlParamRangeSection);
        }

        /// <summary>
        /// 获取此实例的哈希代码(Object重载)
        /// </summary>
        /// <returns>32 位有符号的整数哈希值。</returns>
        public override int GetHashCode()
        {
            // The offset type takes part in Equals, so equal sections share a hash. Sections that
            // differ only in bounds all collide.
            return this.OffsetValType.GetHashCode();
        }

        /// <summary>
        /// 以字符串形式获取此实例的信息。(Object重载)
        /// </summary>
        /// <returns>表示当前对象的字符串。</returns>
        public override String ToString()
        {
            // Null bounds and offsets print as empty text.
            return String.Format(
                CultureInfo.CurrentCulture,
                "ConsistencyInControlParamRangeSection(low={0}, upper={1}, offsetValue={2},offsetValType = {3})",
                this.low,
                this.upper,
                this.offsetValue,
                this.offsetValType
                );
        }

        #endregion
    }
}

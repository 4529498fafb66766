namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 描述单位转换中的项目信息
    /// </summary>
    [DataContract(Namespace = Namespaces.Default)]
    public class UnitConvertInfo : IEquatable<UnitConvertInfo>
    {
        #region 构造函数
        /// <summary>
        /// 初始化UnitConvertInfo
        /// </summary>
        /// <param name="paramName">项目名</param>
        /// <param name="unit">单位</param>
        /// <param name="digit">显示小数点位数</param>
        /// <param name="power">单位倍率</param>
        /// <param name="unitFormat">单位显示格式</param>
        /// <param name="minDisplayValue">可显示的最低值</param>
        /// <param name="maxDisplayValue">可显示的最大值</param>
        /// <param name="minOrMaxDisplayDefaultUnit">超出最大最小值显示的默认值</param>
        public UnitConvertInfo(string paramName, string unit, int digit, double power = 0, string unitFormat = "", double minDisplayValue = 0,
double maxDisplayValue = 0, string minOrMaxDisplayDefaultUnit = "")
        {
            // Values are set once here. The private setters leave the data contract serializer as
            // the only other writer.
            this.ParamName = paramName;
            this.Unit = unit;
            this.Digit = digit;
            this.Power = power;
            this.UnitFormat = unitFormat;
            this.MinDisplayValue = minDisplayValue;
            this.MaxDisplayValue = maxDisplayValue;
            this.MinDisplayOrMaxDisplayDefaultUnit = minOrMaxDisplayDefaultUnit;
        }
        #endregion

        #region 属性和字段
        /// <summary>
        /// 获得项目名
        /// </summary>
        [DataMember]
        public string ParamName { get; private set; }

        /// <summary>
        /// 获得单位
        /// </summary>
        [DataMember]
        public string Unit { get; private set; }

        /// <summary>
        /// 获得单位显示格式转换前默认显示小数点位数
        /// </summary>
        [DataMember]
        public int Digit { get; private set; }

        /// <summary>
        /// 获得单位倍率
        /// </summary>
        [DataMember]
        public double Power { get; private set; }

        /// <summary>
        /// 单位显示格式
        /// </summary>
        [DataMember]
        public string UnitFormat { get; private set; }

        /// <summary>
        /// 可显示的最低值
        /// </summary>
        [DataMember]
        public double MinDisplayValue { get; private set; }

        /// <summary>
        /// 可显示的最大值
        /// </summary>
        [DataMember]
        public double MaxDisplayValue { get; private set; }

        /// <summary>
        /// 超出最大最小值显示的默认值
        /// </summary>
        [DataMember]
        public string MinDisplayOrMaxDisplayDefaultUnit { get; private set; }

        #endregion

        #region ---判等,判断相等的比较等操作
        /// <summary>
        /// 是否相等的比较。
        /// </summary>
        /// <param name="obj1">对象1。</param>
        /// <param name="obj2">对象2。</param>
        /// <returns>如果相等返回<c>True</c>；否则返回<c>False</c>。</returns>
        public static bool operator ==(UnitConvertInfo obj1, UnitConvertInfo obj2)
        {
            return ObjectHelper.Equals<UnitConvertInfo>(obj1, obj2);
        }

        /// <summary>
        /// 是否不相等的比较。
        /// </summary>
        /// <param name="obj1">对象1。</param>
        /// <param name="obj2">对象2。</param>
        /// <returns>如果不相等返回<c>True</c>；否则返回<c>False</c>。</returns>
        public static bool operator !=(UnitConvertInfo obj1, UnitConvertInfo obj2)
        {
            return !ObjectHelper.Equals<UnitConvertInfo>(obj1, obj2);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        public bool Equals(UnitConvertInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares every field. The doubles are compared with exact ==, so two values that
            // differ only by rounding are unequal, and NaN never equals itself.
            return this.ParamName == other.ParamName && this.Unit == other.Unit
                && this.Digit == other.Digit && this.Power == other.Power && this.UnitFormat == other.UnitFormat
                && this.MinDisplayValue == other.MinDisplayValue && this.MaxDisplayValue == other.MaxDisplayValue
                && this.MinDisplayOrMaxDisplayDefaultUnit == other.MinDisplayOrMaxDisplayDefaultUnit;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The other <see cref="UnitConvertInfo"/>.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as UnitConvertInfo);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only ParamName, a field Equals also compares. All units of one parameter
            // therefore land in the same hash bucket.
            if (this.ParamName != null)
            {
                return this.ParamName.GetHashCode();
            }

            return 0;
        }

        #endregion ---判等,判断相等的比较等操作

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>UnitConvertInfo的转换后的字符串。</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "UnitConvertInfo(ParamName={0}, Unit={1}, Digit={2}, Power={3}, UnitFormat={4}, MinDisplay={5}, MaxDisplay={6}, MinOrMaxDisplayDefaultUnit={7})",
                this.ParamName,
                this.Unit,
                this.Digit,
                this.Power,
                this.UnitFormat,
                this.MinDisplayValue,
                this.MaxDisplayValue,
                this.MinDisplayOrMaxDisplayDefaultUnit);
        }
    }
}

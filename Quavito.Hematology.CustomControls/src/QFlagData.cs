/*
 * Immutable value holding one flag row: a name, a value and a limit. QFlag draws these as the name
 * text, the value text, the bar length and the limit marker. Equality compares all three fields,
 * comparing names by content, and Equals accepts only a boxed QFlagData. The constructor turns a
 * null name into an empty string, but default(QFlagData) bypasses the constructor and keeps a null
 * name. Such a default value is therefore not equal to new QFlagData(null, 0, 0).
 */
namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 存放QFlagData坐标值。
    /// </summary>
    public struct QFlagData
    {
        private string paramName;
        private int paramVaue;
        private int limitValue;

        /// <summary>
        /// 初始化QFlagData实例。
        /// </summary>
        /// <param name="name">参数名。</param>
        /// <param name="value">参数值。</param>
        /// <param name="limit">Flags的限值。</param>
        public QFlagData(string name, int value, int limit)
        {
            // Keeps ParamName non-null for every constructed instance; QFlag passes it straight to
            // DrawString.
            this.paramName = name == null ? string.Empty : name;
            this.paramVaue = value;
            this.limitValue = limit;
        }

        /// <summary>
        /// 参数名。
        /// </summary>
        public string ParamName
        {
            get { return this.paramName; }            
        }

        /// <summary>
        /// 参数值。
        /// </summary>
        public int ParamValue
        {
            get { return this.paramVaue; }            
        }

        /// <summary>
        /// Flags的限值。
        /// </summary>
        public int LimitValue
        {
            get { return this.limitValue; }            
        }

        #region Object重载的方法
        /// <summary>
        /// 重载 == 操作符。
        /// </summary>
        /// <param name="r1">进行比较的第一个实例。</param>
        /// <param name="r2">进行比较的第二个实例。</param>
        /// <returns>如果相等返回true，否则返回false。</returns>
        public static bool operator ==(QFlagData r1, QFlagData r2)
        {            
            // String == compares content ordinally, so two separately built names with the same
            // characters are equal.
            if (r1.paramName == r2.paramName && 
                r1.paramVaue == r2.paramVaue && 
                r1.limitValue == r2.limitValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 重载 != 操作符。
        /// </summary>
        /// <param name="r1">进行比较的第一个实例。</param>
        /// <param name="r2">进行比较的第二个实例。</param>
        /// <returns>如果相等返回false，否则返回true。</returns>
        public static bool operator !=(QFlagData r1, QFlagData r2)
        {
            return !(r1 == r2);
        }

        /// <summary>
        /// 重载Equals方法。
        /// </summary>
        /// <param name="obj">进行比较的另一个对象。</param>
        /// <returns>如果相等返回true，否则返回false。</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Rejects any other type, including boxed values of other structs, before the unboxing
            // cast below.
            if (!(obj is QFlagData))
            {
                return false;
            }

            var r = (QFlagData)obj;
            return this == r;
        }

        /// <summary>
        /// 重载 缺省的GetHashCode方法。
        /// </summary>
        /// <returns>当前实例的Hash值。</returns>
        public override int GetHashCode()
        {
            // Uses the runtime's default struct hash instead of combining the three fields.
            return base.GetHashCode();
        }
        #endregion
    }
}

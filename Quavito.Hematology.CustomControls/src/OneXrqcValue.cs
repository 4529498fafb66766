/*
 * Holds one X–R quality-control sample: an X value and an R value, an in-control flag for each, an
 * original control state for each, and a validity flag. Equality compares the two values through
 * FloatCompare.Equals with a tolerance argument of 0.000001, then the current in-control flags and
 * validity. The two original control states take no part in it. The hash code uses only the X
 * value.
 */
using System;

using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public struct OneXrqcValue
    {
        #region 成员变量

        /// <summary>
        /// x值
        /// </summary>
        private Double xqcvalue;

        /// <summary>
        /// r值
        /// </summary>
        private Double rqcvalue;

        /// <summary>
        /// X 在控制
        /// </summary>
        private bool isxInControl;

        /// <summary>
        /// R 在控制
        /// </summary>
        private bool isrInControl;

        /// <summary>
        /// X 原控制
        /// </summary>
        private Boolean xoriginControlState;

        /// <summary>
        /// R 原控制
        /// </summary>
        private Boolean roriginControlState;

        /// <summary>
        /// 是否是无效
        /// </summary>
        private Boolean isValid;
        #endregion

        #region 属性

        public double XqcValue
        {
            get { return xqcvalue; }
            set { xqcvalue = value; }
        }

        /// <summary>
        /// RqcValue is compared in equality but never feeds the hash code.
        /// </summary>
        public double RqcValue
        {
            get { return rqcvalue; }
            set { rqcvalue = value; }
        }

        public bool IsxInControl
        {
            get { return isxInControl; }
            set { isxInControl = value; }
        }

        public bool IsrInControl
        {
            get { return isrInControl; }
            set { isrInControl = value; }
        }

        /// <summary>
        /// Set independently of IsxInControl; nothing in this struct copies one into the other.
        /// </summary>
        public Boolean XoriginControlState
        {
            get { return xoriginControlState; }
            set { xoriginControlState = value; }
        }

        public Boolean RoriginControlState
        {
            get { return roriginControlState; }
            set { roriginControlState = value; }
        }

        public Boolean IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }
        #endregion

        #region 运算符重载

        /// <summary>
        /// 判断两个struct是否相等
        /// </summary>
        public static bool operator ==(OneXrqcValue left, OneXrqcValue right)
        {
            if (!FloatCompare.Equals(left.XqcValue, right.XqcValue, 0.000001))
            {
                return false;
            }
            if (!FloatCompare.Equals(left.RqcValue, right.RqcValue, 0.000001))
            {
                return false;
            }
            // These compare the current flags only, so two samples whose original states differ
            // but whose current states match are equal.
            if (left.IsxInControl != right.IsxInControl)
            {
                return false;
            }
            if (left.IsrInControl != right.IsrInControl)
            {
                return false;
            }
            if (left.IsValid != right.IsValid)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// 判断两个struct是否不等格
        /// </summary>
        public static bool operator !=(OneXrqcValue left, OneXrqcValue right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Null or any type other than OneXrqcValue is never equal.
            return obj is OneXrqcValue && this == (OneXrqcValue)obj;
        }

        public override int GetHashCode()
        {
            // Takes the X value's thousandths. For 12.3456, times 1000 is 12345.6, the cast gives
            // 12345, and 12345 % 1000 is 345. A negative value such as -1.2345 gives -1234 % 1000,
            // which is -234.
            return (int)(this.xqcvalue * 1000) % 1000;
        }
        #endregion
    }

}

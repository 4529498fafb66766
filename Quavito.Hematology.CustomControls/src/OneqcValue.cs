/*
 * Holds one quality-control sample value with flags for in control, original control state and
 * validity. Equality tests the value with FloatCompare.Compare at a tolerance argument of 0.000001
 * and treats any nonzero result as a difference. It then tests the in-control and validity flags;
 * the original control state is not compared.
 */
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public struct OneqcValue
    {
        #region 成员变量

        private double qcvalue;

        private bool isInControl;

        private bool originControlState;

        private bool isValid;
        #endregion

        #region 属性
        public double QCValue
        {
            get { return qcvalue; }
            set { qcvalue = value; }
        }
        public bool IsInControl
        {
            get { return isInControl; }
            set { isInControl = value; }
        }

        /// <summary>
        /// Not part of equality, so changing this flag alone never makes two values unequal.
        /// </summary>
        public bool OriginControlState
        {
            get { return originControlState; }
            set { originControlState = value; }
        }

        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }
        #endregion

        #region 运算符的运用
        /// <summary>
        /// 判断两个struct是否相等
        /// </summary>
        public static bool operator ==(OneqcValue left, OneqcValue right)
        {
            if (FloatCompare.Compare(left.QCValue, right.QCValue, 0.000001) != 0)
            {
                return false;
            }

            if (left.IsInControl != right.IsInControl)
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
        public static bool operator !=(OneqcValue left, OneqcValue right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return this == (OneqcValue)obj;
        }

        public override int GetHashCode()
        {
            // Takes the value's thousandths. For 0.5678, times 1000 is about 567.8, the cast gives
            // 567, and 567 % 1000 stays 567. For 3.25 the product is 3250, and 3250 % 1000 is 250.
            return (int)(this.qcvalue * 1000) % 1000;
        }
        #endregion
    }

}

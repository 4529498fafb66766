/*
 * Records who ran one quality-control test, when it ran, and whether the reagent was out of date,
 * as a value type with field-by-field equality. The hash code is the millisecond part of the time,
 * 0 to 999. Equal instances share it because equal times have equal milliseconds.
 */
using System;


namespace Quavito.Hematology.CustomControls
{
    public struct OneqcInfo
    {
        #region 成员变量

        private string strOperator;

        private DateTime qctime;

        private bool isreagentOutofDate;
        #endregion

        #region 属性

        public string StrOperator
        {
            get { return strOperator; }
            set { strOperator = value; }
        }

        public DateTime QCTime
        {
            get { return qctime; }
            set { qctime = value; }
        }

        public bool IsreagentOutofDate
        {
            get { return isreagentOutofDate; }
            set { isreagentOutofDate = value; }
        }
        #endregion

        #region 运算符重载

        /// <summary>
        /// 判断两个struct是否相等
        /// </summary>
        public static bool operator ==(OneqcInfo left, OneqcInfo right)
        {
            // A null operator on either side compares equal only to another null operator.
            if (!string.Equals(left.strOperator, right.strOperator))
            {
                return false;
            }
            // DateTime.Equals compares tick counts, so the times must match to the tick; the Kind
            // of the two values is not compared.
            if (!left.qctime.Equals(right.qctime))
            {
                return false;
            }
            if (left.IsreagentOutofDate != right.IsreagentOutofDate)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断两个struct是否不等格
        /// </summary>
        public static bool operator !=(OneqcInfo left, OneqcInfo right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Null, or a boxed value of another type, fails the is test and yields false before
            // the cast runs.
            return obj is OneqcInfo && this == (OneqcInfo)obj;
        }

        public override int GetHashCode()
        {
            return this.qctime.Millisecond;
        }
        #endregion
    }
}

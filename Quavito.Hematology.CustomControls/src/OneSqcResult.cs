/*
 * Holds one stored quality-control result: operator, date, value, point status, and three flags
 * for validity, new bottle and retest. The struct compares by value over every field and returns
 * false at the first field that differs. It hashes by the value truncated to an integer.
 */
using System;


using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CustomControls
{
    public struct OneSqcResult
    {
        #region 成员变量
        
        /// <summary>
        /// 操作人员
        /// </summary>
        private string sqcOperator;

        /// <summary>
        /// Compared exactly in equality, so two results recorded one tick apart are different
        /// results.
        /// </summary>
        private DateTime sqcDate;

        /// <summary>
        /// 血球质控值
        /// </summary>
        private Double sqcValue;

        /// <summary>
        /// 点状态
        /// </summary>
        private QCPointStatus pointStatus;

        /// <summary>
        /// 是否是有效点
        /// </summary>
        private bool isvalid;


        /// <summary>
        /// 是否是新瓶
        /// </summary>
        private Boolean newBottle;	//是否是标记点

        /// <summary>
        /// 是否复测
        /// </summary>
        private bool isCurrent;
        #endregion

        #region 属性
        public string SqcOperator
        {
            get { return sqcOperator; }
            set { sqcOperator = value; }
        }

        public DateTime SqcDate
        {
            get { return sqcDate; }
            set { sqcDate = value; }
        }

        /// <summary>
        /// Stored as given, with no rounding; display precision is not applied here.
        /// </summary>
        public double SqcValue
        {
            get { return sqcValue; }
            set { sqcValue = value; }
        }

        public QCPointStatus PointStatus
        {
            get { return pointStatus; }
            set { pointStatus = value; }
        }

        /// <summary>
        /// Kept apart from PointStatus, and both are compared in equality, so two results with the
        /// same status but different validity are unequal.
        /// </summary>
        public bool Isvalid
        {
            get { return isvalid; }
            set { isvalid = value; }
        }

        public Boolean NewBottle
        {
            get { return newBottle; }
            set { newBottle = value; }
        }

        /// <summary>
        /// A retest result and an original one with otherwise identical fields compare unequal
        /// because of this flag.
        /// </summary>
        public bool IsCurrent
        {
            get { return isCurrent; }
            set { isCurrent = value; }
        }
        #endregion


        #region 运算符重载
        
        /// <summary>
        /// 判断两个struct是否相等
        /// </summary>
        public static bool operator ==(OneSqcResult left, OneSqcResult right)
        {
            // Every field takes part in equality. A null operator equals only another null
            // operator. The date must
            // match exactly, but the value allows a difference of up to 0.000001.
            if (!string.Equals(left.sqcOperator, right.sqcOperator))
            {
                return false;
            }
            // The flag and status checks run before the date and value checks. The order does not
            // change the result, since any one mismatch makes the results unequal.
            if (left.isvalid != right.isvalid)
            {
                return false;
            }
            if (left.pointStatus != right.pointStatus)
            {
                return false;
            }
            if (left.newBottle != right.newBottle)
            {
                return false;
            }
            if (left.sqcDate != right.sqcDate)
            {
                return false;
            }
            if (!FloatCompare.Equals(left.SqcValue, right.SqcValue, 0.000001))
            {
                return false;
            }
            if (left.isCurrent != right.isCurrent)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 判断两个struct是否不等格
        /// </summary>
        public static bool operator !=(OneSqcResult left, OneSqcResult right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Null or any type other than OneSqcResult is never equal.
            return obj is OneSqcResult && this == (OneSqcResult)obj;
        }

        public override int GetHashCode()
        {
            // The cast truncates toward zero: 7.9 hashes to 7, and -2.5 hashes to -2.
            return (int)sqcValue;
        }
        #endregion
    }

}

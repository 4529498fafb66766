/*
 * Describes one point as drawn on a single quality-control chart: the source value with its date
 * and operator, its point status, its index and table column, its plotted PointF, and two flags.
 * Equality compares these fields one at a time and returns false at the first difference. The
 * value allows a small tolerance, while the date, the index and the plotted position must match
 * exactly. The hash code is the truncated X coordinate, which equal points always share because
 * their positions are compared exactly.
 */
using System;


using System.Drawing;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public struct OneSqcDrawPoint
    {

        #region 成员变量

        /// <summary>
        /// 操作者
        /// </summary>
        private string sqcOperator;

        /// <summary>
        /// 新瓶
        /// </summary>
        private QCPointStatus pointStatus;

        /// <summary>
        /// 表格列索引
        /// </summary>
        private int tableColumnIndex;

        /// <summary>
        /// The measured value, compared in equality with an absolute tolerance of 0.000001.
        /// </summary>
        private Double orgSqcValue;

        private DateTime orgSqcDate;

        /// <summary>
        /// 和本类数组的位置索引相等
        /// </summary>
        private int orgIndex;

        /// <summary>
        /// 坐标位置
        /// </summary>
        private PointF coordValue;


        /// <summary>
        /// 是否是有效点
        /// </summary>
        private Boolean isValid;

        /// <summary>
        /// 1:复测值
        /// 0: 原测量值
        /// </summary>
        private bool isCurrent;
        #endregion

        #region 属性
        public string SqcOperator
        {
            get { return sqcOperator; }
            set { sqcOperator = value; }
        }

        public QCPointStatus PointStatus
        {
            get { return pointStatus; }
            set { pointStatus = value; }
        }

        public int TableColumnIndex
        {
            get { return tableColumnIndex; }
            set { tableColumnIndex = value; }
        }

        public double OrgSqcValue
        {
            get { return orgSqcValue; }
            set { orgSqcValue = value; }
        }

        public DateTime OrgSqcDate
        {
            get { return orgSqcDate; }
            set { orgSqcDate = value; }
        }

        /// <summary>
        /// No setter check ties this index to any array; the value is stored as given.
        /// </summary>
        public int OrgIndex
        {
            get { return orgIndex; }
            set { orgIndex = value; }
        }

        public PointF CoordValue
        {
            get { return coordValue; }
            set { coordValue = value; }
        }

        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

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
        public static bool operator ==(OneSqcDrawPoint left, OneSqcDrawPoint right)
        {
            // TableColumnIndex is the only field left out of equality. A null operator on either
            // side is compared like any other value.
            if (!string.Equals(left.sqcOperator, right.sqcOperator))
            {
                return false;
            }
            if (left.PointStatus != right.PointStatus)
            {
                return false;
            }
            // Example: 5.0000004 and 5.0 differ by 0.0000004, which is not above 0.000001, so this
            // check passes. 5.00001 and 5.0 differ by 0.00001 and fail it.
            if (Math.Abs(left.orgSqcValue - right.orgSqcValue) > 0.000001)
            {
                return false;
            }
            // DateTime != compares tick counts, so two dates one tick apart are already unequal.
            if (left.orgSqcDate != right.orgSqcDate)
            {
                return false;
            }
            if (left.orgIndex != right.orgIndex)
            {
                return false;
            }
            // PointF.Equals needs both X and Y to match as floats, with no tolerance, unlike the
            // value check above.
            if (!left.coordValue.Equals(right.coordValue))
            {
                return false;
            }
            if (left.isValid != right.isValid)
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
        public static bool operator !=(OneSqcDrawPoint left, OneSqcDrawPoint right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Null or any type other than OneSqcDrawPoint is never equal.
            return obj is OneSqcDrawPoint && this == (OneSqcDrawPoint)obj;
        }

        public override int GetHashCode()
        {
            // The cast truncates toward zero: an X of 42.7 gives 42, and -3.9 gives -3.
            return (int)this.coordValue.X;
        }
        #endregion
    }
}

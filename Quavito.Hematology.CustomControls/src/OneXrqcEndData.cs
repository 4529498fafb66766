/*
 * Holds the two end points of an X–R quality-control plot, one for the X chart and one for the R
 * chart, each with its own in-control flag and PointF position. Equality checks the X half first
 * and then the R half. It compares each coordinate through FloatCompare.Equals with a tolerance
 * argument of 0.000001 and returns false at the first mismatch.
 */
using System;

using System.Drawing;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public struct OneXrqcEndData
    {
        #region 成员变量

        private bool incontrolX;

        private bool incontrolR;

        private PointF qcpointX;

        private PointF qcpointR;
        #endregion

        #region 属性

        /// <summary>
        /// x是否在控制
        /// </summary>
        public bool IncontrolX
        {
            get { return incontrolX; }
            set { incontrolX = value; }
        }

        /// <summary>
        /// r 是否在控制
        /// </summary>
        public bool IncontrolR
        {
            get
            { return incontrolR; }
            set { incontrolR = value; }
        }

        /// <summary>
        /// QCPointX and QCPointR are independent; setting one never changes the other or either
        /// flag.
        /// </summary>
        public PointF QCPointX
        {
            get { return qcpointX; }
            set { qcpointX = value; }
        }

        public PointF QCPointR
        {
            get { return qcpointR; }
            set { qcpointR = value; }
        }
        #endregion

        #region 运算符重载
        /// <summary>
        /// All six checks must pass. For example, two values that match on the X chart but differ
        /// only in IncontrolR are unequal.
        /// </summary>
        public static bool operator ==(OneXrqcEndData left, OneXrqcEndData right)
        {
            if (left.IncontrolX != right.IncontrolX)
            {
                return false;
            }
            if (!FloatCompare.Equals(left.QCPointX.X, right.QCPointX.X, 0.000001))
            {
                return false;
            }
            if (!FloatCompare.Equals(left.QCPointX.Y, right.QCPointX.Y, 0.000001))
            {
                return false;
            }
            // The R half is reached only when the whole X half has matched.
            if (left.IncontrolR != right.IncontrolR)
            {
                return false;
            }
            if (!FloatCompare.Equals(left.QCPointR.X, right.QCPointR.X, 0.000001))
            {
                return false;
            }
            if (!FloatCompare.Equals(left.QCPointR.Y, right.QCPointR.Y, 0.000001))
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(OneXrqcEndData left, OneXrqcEndData right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Null or any type other than OneXrqcEndData is never equal.
            return obj is OneXrqcEndData && this == (OneXrqcEndData)obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}

/*
 * Stores one end point of a quality-control plot: whether it is in control, and its PointF
 * position. Equality checks the flag first, then the X and Y coordinates, each through
 * FloatCompare.Equals with a tolerance argument of 0.000001, and stops at the first mismatch.
 */
using System;


using System.Drawing;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public struct OneQCEndData
    {
        #region 成员变量

        private bool incontrol;

        private PointF qcpoint;
        #endregion

        #region 属性

        public bool Incontrol
        {
            get
            {
                return incontrol;
            }
            set
            {
                incontrol = value;
            }
        }
        public PointF QCPoint
        {
            get { return qcpoint; }
            set { qcpoint = value; }
        }
        #endregion

        #region 运算符重载
        public static bool operator ==(OneQCEndData left, OneQCEndData right)
        {
            // The flag is tested before the coordinates, so two points at the same position but
            // with different in-control states are unequal.
            if (left.Incontrol != right.Incontrol)
            {
                return false;
            }
            if (!FloatCompare.Equals(left.QCPoint.X, right.QCPoint.X, 0.000001))
            {
                return false;
            }
            if (!FloatCompare.Equals(left.QCPoint.Y, right.QCPoint.Y, 0.000001))
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(OneQCEndData left, OneQCEndData right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Null or any type other than OneQCEndData is never equal.
            return obj is OneQCEndData && this == (OneQCEndData)obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}

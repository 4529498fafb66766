/*
 * Records a first index, a last index and a valid count as one value type, with equality over all
 * three integers. The hash code is the valid count alone, which equal instances always share.
 */
namespace Quavito.Hematology.CustomControls
{
    public struct PreValueCalRecorder
    {
        #region 构造函数

        /// <summary>
        /// Stores the three values as given. Nothing checks that first is at most last or that the
        /// count fits between them, so (5, 2, 10) is accepted.
        /// </summary>
        public PreValueCalRecorder(int first, int last, int count)
        {
            this.firstIndex = first;
            this.lastIndex = last;
            this.validCount = count;
        }
        #endregion

        #region 成员变量

        int firstIndex;

        int lastIndex;

        int validCount;
        #endregion

        #region 属性

        public int FirstIndex
        {
            get { return this.firstIndex; }
            set { this.firstIndex = value; }
        }

        public int LastIndex
        {
            get { return this.lastIndex; }
            set { this.lastIndex = value; }
        }

        public int ValidCount
        {
            get { return this.validCount; }
            set { this.validCount = value; }
        }
        #endregion

        #region 重载运算符

        /// <summary>
        /// 判断两个struct是否相等
        /// </summary>
        public static bool operator ==(PreValueCalRecorder left, PreValueCalRecorder right)
        {
            // Fields are read directly rather than through the properties; this behaves the same,
            // since the properties only pass them through.
            if (left.firstIndex != right.firstIndex)
            {
                return false;
            }
            if (left.lastIndex != right.lastIndex)
            {
                return false;
            }
            if (left.validCount != right.validCount)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断两个struct是否不等格
        /// </summary>
        public static bool operator !=(PreValueCalRecorder left, PreValueCalRecorder right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Null, or any other boxed type, fails the is test, so the cast runs only on a
            // PreValueCalRecorder.
            return obj is PreValueCalRecorder && this == (PreValueCalRecorder)obj;
        }

        public override int GetHashCode()
        {
            return this.validCount;
        }
        
        #endregion
    }
}

/*
 * Carries two integers, a current index and a count, as one value type that compares by value. Two
 * instances are equal only when both integers match. The hash code is the count alone, so equal
 * instances always hash alike.
 */
namespace Quavito.Hematology.CustomControls
{
    public struct FocusInfo
    {
        /// <summary>
        /// Sets both fields directly. Nothing ties the index to the count, so an index of -1, or
        /// one equal to the count, is stored as given.
        /// </summary>
        public FocusInfo(int index, int count)
        {
            this.currentIndex = index;
            this.qccount = count;
        }
        private int currentIndex;

        private int qccount;

        public int CurrentIndex
        {
            get { return this.currentIndex; }
            set { this.currentIndex = value; }
        }

        public int Qccount
        {
            get { return this.qccount; }
            set { this.qccount = value; }
        }

        #region 重载运算符

        /// <summary>
        /// 判断两个struct是否相等
        /// </summary>
        public static bool operator ==(FocusInfo left, FocusInfo right)
        {

            return left.CurrentIndex == right.CurrentIndex && left.Qccount == right.Qccount;
        }

        /// <summary>
        /// 判断两个struct是否不等格
        /// </summary>
        public static bool operator !=(FocusInfo left, FocusInfo right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Null or any type other than FocusInfo is never equal.
            return obj is FocusInfo && (FocusInfo)obj == this;
        }

        public override int GetHashCode()
        {
            return this.qccount;
        }
        #endregion
    }
}

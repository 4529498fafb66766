/*
 * Mutable value for one point to plot: its coordinates, an event count and a colour type byte.
 * Equality compares all four fields, and Equals accepts only an exact boxed ScatterDrawPoint. The
 * hash agrees with this equality.
 */
namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// SCATTER的绘制点结构体
    /// </summary>
    public struct ScatterDrawPoint
    {
        private int x;

        /// <summary>
        /// 坐标X
        /// </summary>
        public int X
        {
            get { return x; }
            set { x = value; }
        }

        private int y;

        /// <summary>
        /// 坐标Y
        /// </summary>
        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        private int count;

        /// <summary>
        /// 点的个数
        /// </summary>
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        private byte colorType;

        /// <summary>
        /// 点的颜色类型
        /// </summary>
        public byte ColorType
        {
            get { return colorType; }
            set { colorType = value; }
        }

        /// <summary>
        /// 相等运算符
        /// </summary>
        /// <param name="p1">操作数1</param>
        /// <param name="p2">操作数2</param>
        /// <returns>操作数相等返回True，反之返回False.</returns>
        public static bool operator ==(ScatterDrawPoint p1, ScatterDrawPoint p2)
        {
            // All four fields must match, so two points at the same place with different counts
            // are not equal.
            return p1.colorType == p2.colorType && p1.x == p2.x && p1.y == p2.y && p1.count == p2.count;
        }

        /// <summary>
        /// 不等运算符
        /// </summary>
        /// <param name="p1">操作数1</param>
        /// <param name="p2">操作数2</param>
        /// <returns>操作数不相等返回True，反之返回False.</returns>
        public static bool operator !=(ScatterDrawPoint p1, ScatterDrawPoint p2)
        {
            return !(p1 == p2);
        }

        /// <summary>
        /// 比较结构体是否相等
        /// </summary>
        /// <param name="obj">拆箱对象</param>
        /// <returns>相等返回True，反之返回False.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // An exact type test: any other boxed type returns false before the cast.
            if (obj.GetType() != typeof(ScatterDrawPoint))
            {
                return false;
            }

            return this == (ScatterDrawPoint)obj;
        }

        /// <summary>
        /// 获取对象的哈希值
        /// </summary>
        /// <returns>对象的哈希值</returns>
        public override int GetHashCode()
        {
            // Equal points have the same x and y and therefore the same hash. Count and colour
            // type are left out, and (3, 5) and (5, 3) both hash to 8.
            return x + y;
        }
    }
}

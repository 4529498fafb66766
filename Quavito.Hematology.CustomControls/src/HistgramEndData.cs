/*
 * Mutable holder for one histogram's header values and its Point array. Every property is a plain
 * field with get and set, with no checks and no links between fields. SetData and GetData pass the
 * array reference through, so the caller and this object share the same points.
 */
using System.Drawing;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 直方图数据
    /// </summary>
    public class HistgramEndData
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public HistgramEndData()
        {
        }

        private int total;

        /// <summary>
        /// 总数
        /// </summary>
        public int Total 
        {
            get { return total; }
            set { total = value; }
        }

        private int histLen;

        /// <summary>
        /// 有效长度
        /// </summary>
        public int HistLen 
        {
            get { return histLen; }
            set { histLen = value; }
        }

        private int unitaryHeight;

        /// <summary>
        /// 统一高度
        /// </summary>
        public int UnitaryHeight 
        {
            get { return unitaryHeight; }
            set { unitaryHeight = value; }
        }

        private int left;

        /// <summary>
        /// 左标志
        /// </summary>
        public int Left 
        {
            get { return left; }
            set { left = value; }
        }

        private int right;

        /// <summary>
        /// 右标志
        /// </summary>
        public int Right 
        {
            get { return right; }
            set { right = value; }
        }

        /// <summary>
        /// Stays null until SetData is called, and GetData returns it exactly as stored.
        /// </summary>
        private Point[] data;

        /// <summary>
        /// 获取直方图数据
        /// </summary>
        /// <returns>直方图数据</returns>
        public Point[] GetData()
        {
            return data;
        }

        /// <summary>
        /// 设置直方图数据
        /// </summary>
        /// <param name="enddata">直方图数据</param>
        public void SetData(Point [] enddata)
        {
            // Stores the caller's array itself, so later changes to its elements are visible
            // through GetData.
            data = enddata;
        }

        private int maxXCoord;

        /// <summary>
        /// 转化后的直方图图表的最大Y值.
        /// </summary>
        public int MaxXCoord 
        {
            get { return maxXCoord; }
            set { maxXCoord = value; }
        }
    }
}

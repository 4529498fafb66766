using System.Collections.Generic;
using System.Drawing;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 定义Scatter额外需要保存的信息
    /// </summary>
    public class ScatterExtraData
    {
        /// <summary>
        /// 定义ScatterExtraData的构造函数
        /// </summary>
        /// <param name="srcMultiple">乘数因子</param>
        /// <param name="srcLeft">散点图的左边距应小于256点范围且Left>5</param>
        /// <param name="srcRight">散点图的右边距应小于256点范围且Right>5</param>
        /// <param name="srcTop">散点图的上边距应小于256点范围且Top>5</param>
        /// <param name="srcBottom">散点图的下边距应小于256点范围且Bottom>5</param>
        /// <param name="srcGrid">网格数据封装于一条二维数组</param>
        public ScatterExtraData(MultipleFactor srcMultiple, byte srcLeft, byte srcRight, byte srcTop, byte srcBottom, List<List<Point>> srcGrid)
        {
            this.multiple = srcMultiple;
            this.left = srcLeft;
            this.right = srcRight;
            this.top = srcTop;
            this.bottom = srcBottom;
            this.grid = srcGrid;
        }

        /// <summary>
        /// 定义乘数因子
        /// </summary>
        private MultipleFactor multiple;

        /// <summary>
        /// 乘数因子
        /// </summary>
        public MultipleFactor Multiple
        {
            get { return multiple; }
            set { multiple = value; }
        }

        /// <summary>
        /// 定义左边距
        /// </summary>
        private byte left;

        /// <summary>
        /// 散点图的左边距应小于256点范围且Left>5
        /// </summary>
        public byte Left
        {
            get { return left; }
            set { left = value; }
        }

        /// <summary>
        /// 定义右边距
        /// </summary>
        private byte right;

        /// <summary>
        /// 散点图的右边距应小于256点范围且Right>5
        /// </summary>
        public byte Right
        {
            get { return right; }
            set { right = value; }
        }

        /// <summary>
        /// 定义上边距
        /// </summary>
        private byte top;

        /// <summary>
        /// 散点图的上边距应小于256点范围且Top>5
        /// </summary>
        public byte Top
        {
            get { return top; }
            set { top = value; }
        }

        /// <summary>
        /// 定义下边距
        /// </summary>
        private byte bottom;

        /// <summary>
        /// 散点图的下边距应小于256点范围且Bottom>5
        /// </summary>
        public byte Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        /// <summary>
        /// 定义网格数组
        /// </summary>
        private List<List<Point>> grid = new List<List<Point>>();

        /// <summary>
        /// 网格数组非空
        /// </summary>
        public List<List<Point>> Grid
        {
            get { return grid; }
            set { grid = value; }
        }
    }
}

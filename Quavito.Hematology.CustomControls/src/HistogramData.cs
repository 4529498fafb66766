namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 封装直方图数据
    /// </summary>
    public class HistogramData
    {
        private int total;

        /// <summary>
        /// 数据的总数
        /// </summary>
        public int Total
        {
            get { return total; }
        }

        private int histLen;

        /// <summary>
        /// 有效长度
        /// </summary>
        public int HistLen
        {
            get { return histLen; }
        }

        private int unitaryHeight;

        /// <summary>
        /// 统一高度
        /// </summary>
        public int UnitaryHeight
        {
            get { return unitaryHeight; }
        }

        private int left;

        /// <summary>
        /// 左标志
        /// </summary>
        public int Left
        {
            get { return left; }
        }

        private int right;

        /// <summary>
        /// 右标志
        /// </summary>
        public int Right
        {
            get { return right; }
        }

        private byte[] data;

        /// <summary>
        /// 获取直方图数据
        /// </summary>
        /// <returns>直方图数据</returns>
        public byte[] GetData()
        {
            return data;
        }

        private int maxXCoord;

        /// <summary>
        /// 转化后的直方图图表的最大Y值.
        /// </summary>
        public int MaxXCoord
        {
            get { return maxXCoord; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="num">数据总数</param>
        /// <param name="validLen">有效数据长度</param>
        /// <param name="height">统一高度</param>
        /// <param name="leftLine">左标志</param>
        /// <param name="rightLine">右标志</param>
        /// <param name="data">数据</param>
        /// <param name="maxXCoord">最大坐标</param>
        public HistogramData(int num, int validLen, int height, int leftLine, int rightLine, byte[] data, int maxXCoord)
        {
            this.total = num;
            this.histLen = validLen;
            this.unitaryHeight = height;
            this.left = leftLine;
            this.right = rightLine;
            this.data = data;
            this.maxXCoord = maxXCoord;
        }
    }
}

using System.Collections.Generic;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 色谱图数据
    /// </summary>
    public class ChromatogramData
    {
        /// <summary>
        /// 设定色谱图数据
        /// </summary>
        /// <param name="maxAxisX">X轴最大值</param>
        /// <param name="maxAxisY">Y轴最大值</param>
        /// <param name="wave">波峰波谷信息数据</param>
        /// <param name="baseLine">基线数据</param>
        /// <param name="totalArea">总面积</param>
        /// <param name="peaks">峰信息数据</param>
        public ChromatogramData(int maxAxisX, int maxAxisY, List<float> wave, List<float> baseLine, float totalArea, List<ChromatoPeakData> peaks)
        {
            MaxAxisX = maxAxisX;
            MaxAxisY = maxAxisY;
            Wave = wave;
            BaseLine = baseLine;
            TotalArea = totalArea;
            Peaks = peaks;
        }

        /// <summary>
        /// X轴最大值
        /// </summary>
        public int MaxAxisX { get; private set; }

        /// <summary>
        /// Y轴最大值
        /// </summary>
        public int MaxAxisY { get; private set; }

        /// <summary>
        /// 波峰波谷信息数据
        /// </summary>
        public List<float> Wave { get; private set; }

        /// <summary>
        /// 基线数据
        /// </summary>
        public List<float> BaseLine { get;  private set; }

        /// <summary>
        /// 总面积
        /// </summary>
        public float TotalArea { get;  private set; }

        /// <summary>
        /// 峰位置保存容器
        /// </summary>
        public List<ChromatoPeakData> Peaks { get;  private set; }
    }
}

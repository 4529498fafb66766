namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 色谱峰数据
    /// </summary>
    public class ChromatoPeakData
    {
        /// <summary>
        /// 设定色谱峰数据
        /// </summary>
        /// <param name="type">峰类型</param>
        /// <param name="rTime">保留时间</param>
        /// <param name="area">峰面积</param>
        /// <param name="areaPercent">面积百分比</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        public ChromatoPeakData(ChromatoGraphPeakType type, float rTime, float area, float areaPercent, float startTime, float endTime)
        {
            Type = type;
            RTime = rTime;
            Area = area;
            AreaPercent = areaPercent;
            StartTime = startTime;
            EndTime = endTime;
        }

        /// <summary>
        /// 峰类型
        /// </summary>
        public ChromatoGraphPeakType Type { get; private set; }

        /// <summary>
        /// 保留时间
        /// </summary>
        public float RTime { get; private set; }

        /// <summary>
        /// 峰面积
        /// </summary>
        public float Area { get; private set; }

        /// <summary>
        /// 面积百分比
        /// </summary>
        public float AreaPercent { get; private set; }

        /// <summary>
        /// 起始时间
        /// </summary>
        public float StartTime { get; private set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public float EndTime { get; private set; }
    }
}

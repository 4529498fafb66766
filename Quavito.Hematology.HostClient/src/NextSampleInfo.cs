/*
 * Carries the next sample's number, its analysis mode and the last handled number as plain
 * settable strings.
 */
namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 下个样本信息
    /// </summary>
    public class NextSampleInfo
    {
        /// <summary>
        /// 样本编号
        /// </summary>
        public string SampleNo
        {
            get;
            set;
        }

        /// <summary>
        /// 分析模式
        /// </summary>
        public string AnalyzeModel
        {
            get;
            set;
        }

        /// <summary>
        /// 最后成功的编号，用于描绘报错时界面特色
        /// </summary>
        public string LastHandledSample
        {
            get;
            set;
        }

        /// <summary>
        /// Copies all three strings into a new instance. Strings are immutable, so later changes to
        /// either object do not affect the other.
        /// </summary>
        public NextSampleInfo Clone()
        {
            NextSampleInfo info = new NextSampleInfo();

            info.AnalyzeModel = this.AnalyzeModel;
            info.SampleNo = this.SampleNo;
            info.LastHandledSample = this.LastHandledSample;

            return info;
        }

        /// <summary>
        /// Resets the three values to empty strings rather than to null.
        /// </summary>
        public void Clear()
        {
            this.AnalyzeModel = string.Empty;
            this.SampleNo = string.Empty;
            this.LastHandledSample = string.Empty;
        }
    }
}

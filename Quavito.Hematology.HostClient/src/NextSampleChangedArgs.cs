using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 下一个样本变更的事件参数信息类
    /// </summary>
    public class NextSampleChangedArgs : EventArgs
    {

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="sampleId">当前样本的编号</param>
        /// <param name="analyzeMode">当前样本的分析模式</param>
        /// <param name="changing">当前样本是否正在变更中</param>
        public NextSampleChangedArgs(string sampleId, string analyzeMode, bool changing)
        {
            // Values are stored as given, without checks, so null sample or mode strings reach
            // handlers unchanged.
            SampleId = sampleId;
            AnalyzeMode = analyzeMode;
            Changing = changing;
        }

        /// <summary>
        /// 样本编号
        /// </summary>
        public string SampleId
        {
            get;
            private set;
        }

        /// <summary>
        /// 当前样本的分析模式
        /// </summary>
        public string AnalyzeMode
        {
            get;
            private set;
        }

        /// <summary>
        /// 当前样本是否正在变更中
        /// </summary>
        public bool Changing
        {
            get;
            private set;
        }
    }
}

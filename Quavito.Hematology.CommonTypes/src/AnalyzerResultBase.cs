using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 表示一个检测结果的基类
    /// </summary>
    public abstract class AnalyzerResultBase
    {
        /// <summary>
        /// 获取检测项目类型
        /// </summary>
        public abstract TestType TestType { get; }

        /// <summary>
        /// 获取检测时间
        /// </summary>
        public abstract DateTime? AnalyzeTime { get; }
        
        /// <summary>
        /// 获取检测者名称
        /// </summary>
        public abstract string Tester { get; }

        /// <summary>
        /// 获取定量重测指标结果
        /// </summary>
        public abstract Parameters Parameters { get; set; }

        /// <summary>
        /// 如果检测信息类型为 <typeparamref name="TAnalyzeInfo"/> 类型，获取 <typeparamref name="TAnalyzeInfo"/>类型的检测信息。
        /// 如检测信息类型不为 <typeparamref name="TAnalyzeInfo"/>，返回 <c>null</c>
        /// </summary>
        public abstract TAnalyzeInfo GetAnalyseInfo<TAnalyzeInfo>()
            where TAnalyzeInfo : AnalyseInfoBase;

        /// <summary>
        /// 检测模式
        /// </summary>
        public virtual string AnalyzeMode
        {
            get
            {
                // Asking for the base info type accepts whatever info a subclass stores. A result
                // without info gives an empty mode instead of null.
                var analyseInfo = GetAnalyseInfo<AnalyseInfoBase>();
                return (analyseInfo == null) ? string.Empty : analyseInfo.AnalyseMode;
            }
        }

        /// <summary>
        /// 血液分析的检测模式
        /// </summary>
        public virtual BloodMode BloodMode
        {
            get
            {
                // BloodMode.None stands in when the result carries no info.
                var analyseInfo = this.GetAnalyseInfo<AnalyseInfoBase>();
                return (analyseInfo == null) ? BloodMode.None : analyseInfo.BloodMode;
            }
        }

        /// <summary>
        /// 检测结果来源，缺省 <see cref="ItemSource.Default"/>
        /// </summary>
        public virtual ItemSource Source
        {
            // Subclasses override this to report another source. The A1c and SAA results keep the
            // default.
            get { return ItemSource.Default; }
        }
    }
}

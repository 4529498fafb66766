using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 分析过、含有分析信息的样本
    /// </summary>
    public interface IAnalyzeSample 
    {
        /// <summary>
        /// 样本已经打印或覆盖过部分项目，不再允许被操作
        /// </summary>
        bool AlreadyTakenOnMachine { get; }

        /// <summary>
        /// 是否意外传送，例如：CFG-3812 IEL二次计数，删除结果，重发样本
        /// 此时需要对该样本分配新的条码号。
        /// </summary>
        bool UnexpectedDispatch { get; }

        /// <summary>
        /// 得到最近一次的分析信息
        /// 注意：返回的 TubeState Rerun/State/IsAutoRerun需要在外部覆盖
        ///       实际场景中可能有多个机型，缓存位为独享，而返回的Tube是共享的。
        /// </summary>
        AnalyseInfoBase GetLatestAnalyzeInfo();

        /// <summary>
        /// 得到当前和历史所有的分析信息
        /// </summary>
        IList<AnalyseInfoBase> GetAllAnalyzeInfo();

        /// <summary>
        /// 是否可优化Rerun
        /// BLD-3972 【BS830/BF-6900】【样本操作】如果改变模式，软件应重新判断rerun规则
        /// </summary>
        bool CanRerun(String rerunMode, SampleAnalyzeSpecification specification);
    }
}

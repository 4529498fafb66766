namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Provides useful methods about <see cref="RunType"/>.
    /// </summary>
    public static class RunTypeHelper
    {
        /// <summary>
        /// the dictionaries in using
        /// </summary>
        private static Dictionary<RunType, RunTypeAttribute> attributes = ReflectionHelper.ReadStaticAttributes<RunType, RunTypeAttribute>(typeof(RunType));

        /// <summary>
        /// 由指定的模式组组装成模式组类型
        /// </summary>
        /// <param name="group">分析模式组</param>
        /// <returns>返回模式组类型</returns>
        public static RunType? FromModeGroup(AnalyzeModeGroup group)
        {
            // A linear scan in dictionary order. If several run types share one mode group,
            // whichever is enumerated first wins. Null means no run type declares this group.
            foreach (var item in attributes)
            {
                if (item.Value.ModeGroup == group)
                {
                    return item.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// 检测结果模式集合
        /// </summary>
        /// <param name="groups">检测结果模式</param>
        /// <returns>结果查询选项</returns>
        public static List<RunType> GetQosItems(this IList<AnalyzeModeGroup> groups)
        {
            // groups must not be null. Groups that map to no run type are skipped, and several
            // groups that map to the same run type give a single entry.
            List<RunType> result = new List<RunType>();
            foreach(var g in groups)
            {
                RunType? type = RunTypeHelper.FromModeGroup(g);
                if (type.HasValue && !result.Contains(type.Value))
                {
                    result.Add(type.Value);
                }
            }

            // Sorting by the enum's underlying value makes the result independent of the order of
            // groups.
            result.Sort();
            return result;
        }
        /// <summary>
        /// 描述报告类型的关系
        /// </summary>
        /// <param name="runType">
        /// 检测类型
        /// </param>
        /// <returns>
        /// 报告类型
        /// </returns>
        public static ReportType ConcernReportType(this RunType runType)
        {
            // A RunType field without a RunTypeAttribute reports Unknown instead of throwing.
            if (!attributes.ContainsKey(runType))
            {
                return ReportType.Unknown;
            }

            return attributes[runType].ConcernReportType;
        }

        /// <summary>
        /// 得到分析模式组
        /// </summary>
        /// <param name="runType">检测类型</param>
        /// <returns>分析模式组</returns>
        public static AnalyzeModeGroup GetAnalyzeModeGroup(this RunType runType)
        {
            // A RunType field without a RunTypeAttribute reports None instead of throwing.
            if (!attributes.ContainsKey(runType))
            {
                return AnalyzeModeGroup.None;
            }

            return attributes[runType].ModeGroup;
        }
    }

    /// <summary>
    /// Define the custom attribute base of <see cref="RunType"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class RunTypeAttribute : Attribute
    {
        /// <summary>
        /// 分析模式
        /// </summary>
        private AnalyzeModeGroup modeGroup;

        /// <summary>
        /// 描述检测类型对报告类型的影响
        /// </summary>
        private ReportType concernReportType;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunTypeAttribute" /> class.
        /// </summary>
        /// <param name="srcModeGroup">The source mode group.</param>
        /// <param name="srcReportType">Type of the source report.</param>
        internal RunTypeAttribute(AnalyzeModeGroup srcModeGroup, ReportType srcReportType)
        {
            this.modeGroup = srcModeGroup;
            this.concernReportType = srcReportType;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public AnalyzeModeGroup ModeGroup
        {
            get { return this.modeGroup; }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public ReportType ConcernReportType
        {
            get { return this.concernReportType; }
        }
    }
}

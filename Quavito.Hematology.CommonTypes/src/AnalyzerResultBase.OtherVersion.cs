using System;


namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 分析仪测试结果抽象类。
    /// </summary>
    public abstract class AnalyzerResultBase
    {
        /// <summary>
        /// 用于从结果对应的分析获取试信息并转型到目标类型。
        /// </summary>
        /// <remarks>
        /// 若结果 目标类型不支持，返回null。
        /// 若分析信息为null，返回null.
        /// </remarks>
        public abstract TAnalyzeInfo GetAnalyseInfo<TAnalyzeInfo>()
                    where TAnalyzeInfo : class;

        /// <summary>
        /// 测试类型
        /// </summary>
        public abstract TestType TestType { get; }

        /// <summary>
        /// 参数信息
        /// </summary>
        public abstract Parameters Parameters { get; set; }

        /// <summary>
        /// 分析时间。
        /// </summary>
        public abstract Nullable<DateTime> AnalyzeTime { get; }

        /// <summary>
        /// 操作者。
        /// </summary>
        public abstract string Tester { get; }
    }
}

using System;

using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本传输选项。
    /// </summary>
    public class SampleTransmitOption
    {
        /// <summary>
        /// 获取或设置排除器。
        /// </summary>
        public Predicate<ITest> Exceptor { get; set; }
    }
}

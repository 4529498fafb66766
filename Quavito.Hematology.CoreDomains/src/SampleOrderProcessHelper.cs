/*
 * An extension method that tells whether a sample order process counts as regular. Only the
 * Ordering value counts.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 标本调度扩展类
    /// </summary>
    public static class SampleOrderProcessHelper
    {
        /// <summary>
        /// 是否属于常规的标本调度过程
        /// </summary>
        /// <param name="process">process</param>
        /// <returns>判断结果</returns>
        public static bool IsRegularProcess(this SampleOrderProcess process)
        {
            return process == SampleOrderProcess.Ordering;
        }
    }

}

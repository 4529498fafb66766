/*
 * Reads the sample analysis specification from configuration and, when it allows full smear,
 * appends the "SMST" smear mode to a sample's remaining test items unless a smear mode is already
 * pending, tagging them as extra.
 */
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CoreDomains
{
    class AnalyzeHelper
    {
        private AnalyzeHelper() { }

        #region 其它判断
        /// <summary>
        /// 获取样本核心分析配置
        /// </summary>
        internal static SampleAnalyzeSpecification GetSampleAnalyzeSpecification()
        {
            var analyseInfoConfig = ConfigProvider.New<SampleAnalyzeConfig>();
            return analyseInfoConfig == null ? null : analyseInfoConfig.Specification;
        }

        /// <summary>
        /// 是否允许增加涂片模式
        /// </summary>
        internal static bool AddExtraSmearMode(TestItems testItems, SampleAnalyzeSpecification specification)
        {
            // 涂片混检机只开启部分涂片功能
            if (specification.AllSmear == false)
            {
                return false;
            }

            var modes = testItems.RemainTestItems;
            // 已启动涂片项目
            if (modes.Any(m => AnalyzeModeWords.GetGroup(m) == AnalyzeModeGroup.Smear))
            {
                // Any remaining item already in the smear group means a smear is pending, so
                // nothing is added.
                return false;
            }

            // 添加涂片模式
            modes.Add("SMST");
            // Assigning back keeps the change even if the getter returns a copy.
            testItems.RemainTestItems = modes;
            testItems.Extra = new TestItemsExtra(ItemSource.Extra);
            return true;
        }

        #endregion
    }
}

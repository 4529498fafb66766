using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本统计查询接口
    /// </summary>
    public interface ISampleStatisticRepository
    {
        /// <summary>
        /// 查询危机和正常样本的数量，正常样本的数量-1表示超出临界数值
        /// </summary>
        Dictionary<bool, int> QueryDangerousGroupCount(WorkDay day, IList<SampleState> states, List<string> serials);
    }
}

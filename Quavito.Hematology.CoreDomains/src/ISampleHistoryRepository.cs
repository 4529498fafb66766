using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本历史信息仓库
    /// </summary>
    public interface ISampleHistoryRepository
    {
        /// <summary>
        /// 查询样本历史信息
        /// </summary>
        /// <param name="samplekey">数据库唯一编号</param>
        ISampleHistory QuerySampleHistory(string samplekey);

        /// <summary>
        /// 查询样本历史信息
        /// </summary>
        List<ISampleHistory> QuerySamplesHistory(string[] identifiers);

        /// <summary>
        /// 添加样本历史
        /// </summary>
        bool Add(ISampleHistory histroy);

        /// <summary>
        /// add route when analyse with old rule graph
        /// </summary>
        bool AddRoute(List<HistoryRoute> route);

        /// <summary>
        /// 删除样本
        /// </summary>
        bool DeleteBySampleKey(string sampleKey);
    }    
}

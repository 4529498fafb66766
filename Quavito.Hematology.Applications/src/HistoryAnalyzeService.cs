/*
 * Builds the test route of one sample by pairing the sample from ApplicationsHelper with its
 * history from the sample-history repository that the constructor obtains once.
 */
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.ServiceObservation;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 历史图表服务。
    /// </summary>
    internal class HistoryAnalyzeService : ServiceProviderBase, IHistoryAnalyzeService
    {
        /// <summary>
        /// 模型仓储。
        /// </summary>
        private ISampleHistoryRepository repository;

        /// <summary>
        /// 路径模型。
        /// </summary>
        private RouteDataModel curRouteModel;

        /// <summary>
        /// 初始化 HistoryAnalyzeService 类的一个新实例。
        /// </summary>
        /// <param name="srcContext">服务上下文。</param>
        public HistoryAnalyzeService(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            // The factory is asked for the repository of ISampleHistory, and the result is cast to
            // ISampleHistoryRepository, so a repository of another type throws
            // InvalidCastException here.
            repository = (ISampleHistoryRepository)RepositoryFactory.GetRepository(typeof(ISampleHistory));
        }

        /// <summary>
        /// 获得指定样本追踪的测试路径。
        /// </summary>
        /// <param name="samplekey">样本键。</param>        
        /// <returns>测试路径。</returns>
        public RouteDataModel SampleRouteTrace(string samplekey)
        {
            ISample sample = ApplicationsHelper.QuerySample(samplekey);
            ISampleHistory history = repository.QuerySampleHistory(samplekey);

            // Only the history decides the null case; a missing history returns null and also
            // clears curRouteModel, which otherwise keeps the last route this instance returned.
            if (history != null)
            {
                curRouteModel = new RouteDataModel(sample, history);
            }
            else
            {
                curRouteModel = null;
            }

            return curRouteModel;
        }
    }
}

/*
 * Exposes, as a per-call WCF service with multiple concurrency, a sample route trace query. It
 * resolves the caller's client id to that client's IHistoryAnalyzeService through
 * ClientServiceProvider and forwards the sample key to it. Finding the service also refreshes the
 * client's keep-alive tick. An unknown id, or a context without that service, returns null and is
 * logged.
 */
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Logger;
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    ///<remarks>
    /// IPLIS7000-546图形和历史结果稳定性优化:
    /// <br>1. 调整服务并发模式.</br>
    /// </remarks>
    [ServiceBehavior(Name = "HistoryAnalyzeDispatchService", Namespace = "http://hematology.example/", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class HistoryAnalyzeDispatcher : IHistoryAnalyzeDispatchService
    {
        /// <summary>
        /// 样本分析轨迹信息查询.
        /// </summary>
        /// <param name="id">客户端ID.</param>
        /// <param name="samplekey">样本主键ID.</param>
        /// <returns>轨迹记录.</returns>
        /// <remarks>
        /// ISSUE#IPLIS7000-318应用程序生命周期优化:
        /// <br>1. 获取计时服务且刷新超时计时器.</br>
        /// ISSUE#IPLIS7000-336历史轨迹无结果:
        /// <br>1. 添加消息返回监控.</br>
        /// </remarks>
        public RouteDataModel SampleRouteTrace(string id, string samplekey)
        {
            IHistoryAnalyzeService service = null;
            bool isSuccess = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IHistoryAnalyzeService>(id);
                if (service == null)
                {
                    return null;
                }

                // isSuccess is set before the service call, so an exception from SampleRouteTrace
                // propagates without the failure log.
                isSuccess = true;
                return service.SampleRouteTrace(samplekey);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("HistoryAnalyzeDispatcher.SampleRouteTrace:fail, id is {0}, samplekey is {1}, service is {2}, isSuccess is {3}.", id, samplekey, service, isSuccess);
                }
            }
        }
    }
}

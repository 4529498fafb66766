/*
 * Wraps the history-analysis dispatch service for the client and offers one operation, a route
 * trace lookup for a sample, through the connection of the ClientServiceOP passed at construction.
 * The call hands the private CreateClient factory, the operation and a null default result to that
 * connection.
 */
using System;
using Quavito.Hematology.Applications;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 客户端的<seealso cref="HistoryAnalyzeDispatchService"/>客户端服务。
    /// </summary>
    public class HistoryAnalyzeServiceOP
    {
        /// <summary>
        /// 客户端服务。
        /// </summary>
        private ClientServiceOP clientService;

        /// <summary>
        /// Being internal, this constructor can only be called from code in this assembly, and it
        /// rejects a null connection owner at once.
        /// </summary>
        internal HistoryAnalyzeServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        /// <summary>
        /// 样本流程追踪功能；返回样本对应的流程追踪信息列表。
        /// </summary>
        /// <param name="sampleKey"></param>
        /// <returns>流程追踪信息</returns>
        public RouteDataModel SampleRouteTrace(string sampleKey)
        {
            // The sample key is sent unchanged, and null is the default result handed to Call.
            return this.clientService.ConnectionInternal.Call<HistoryAnalyzeDispatchServiceClient, string, RouteDataModel>(
                CreateClient,
                c => c.SampleRouteTrace,
                sampleKey,
                null);
        }

        /// <summary>
        /// 创建客户端
        /// </summary>
        /// <returns>WCF客户端。</returns>
        private static HistoryAnalyzeDispatchServiceClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            // 0x1900000 bytes is 26214400, that is 25 × 1024² or 25 MiB, the largest reply this
            // client accepts.
            binding.MaxReceivedMessageSize = 0x1900000L;
            var serviceAddress = ServiceModelHelper.CreateEndPoint(Quavito.Hematology.ConfigService.ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/HistoryAnalyzeDispatchService");
            return (HistoryAnalyzeDispatchServiceClient)new HistoryAnalyzeDispatchServiceClient(binding, serviceAddress).AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}

/*
 * Wraps the print management dispatch service for the client, reading and updating the print
 * settings the server keeps for a given instrument type. Both operations hand four things to the
 * shared connection of the ClientServiceOP supplied at construction: the private CreateClient
 * factory, the operation to call, its arguments, and a default result.
 */
using System.ServiceModel;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 客户端的<seealso cref="PrintAppDispatcher"/>客户端服务.
    /// </summary>
    public class PrintManagementServiceOP
    {
        /// <summary>
        /// 客户端服务.
        /// </summary>
        private ClientServiceOP clientService;

        /// <summary>
        /// 初始化类型<see cref="PrintManagementServiceOP"/>的实例.
        /// </summary>
        /// <param name="srcClientService">客户端服务</param>
        /// <exception cref="ArgumentNullException">当srcClientService为空时</exception>
        public PrintManagementServiceOP(ClientServiceOP srcClientService)
        {
            // A null connection owner is rejected at construction, so the methods never need a
            // check of their own.
            if (srcClientService == null)
            {
                throw new System.ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        /// <summary>
        /// 获取打印信息.
        /// </summary>
        /// <param name="instrumentType">仪器类型.</param>
        /// <returns>打印信息</returns>
        public PrintDetails GetPrintDetails(InstrumentType instrumentType)
        {
            // The instrument type selects which print settings come back, and null is the default
            // result handed to Call.
            return this.clientService.ConnectionInternal.Call<PrintAppDispatcherClient, InstrumentType, PrintDetails>(
                CreateClient,
                c => c.GetPrintDetails,
                instrumentType,
                null);
        }

        /// <summary>
        /// 修改打印信息.
        /// </summary>
        /// <param name="printDetails">打印信息.</param>
        /// <param name="instrumentType">仪器类型.</param>
        /// <returns><c>True</c> if success, otherwise, <c>False</c></returns>
        public bool UpdatePrintDetails(PrintDetails printDetails, InstrumentType instrumentType)
        {
            // The settings and the instrument type are sent together, so the update is tied to
            // that type; false is the default result, which matches the documented false on
            // failure.
            return this.clientService.ConnectionInternal.Call<PrintAppDispatcherClient, PrintDetails, InstrumentType, bool>(
                CreateClient,
                c => c.UpdatePrintDetails,
                printDetails,
                instrumentType,
                false);
        }

        /// <summary>
        /// 创建客户端
        /// </summary>
        /// <returns>WCF客户端</returns>
        private static PrintAppDispatcherClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            // 26214400 bytes is 25 × 1024², that is 25 MiB, the same reply limit as the LIS
            // client.
            binding.MaxReceivedMessageSize = 26214400L;
            // CreateEndPoint fills the host and port placeholders from ServiceClientConfig, which
            // is read again each time a client is created.
            var serviceAddress = ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/PrintAppDispatcherService");
            return (PrintAppDispatcherClient)new PrintAppDispatcherClient(binding, serviceAddress).AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}

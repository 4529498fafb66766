/*
 * Wraps the LIS manager dispatch service for the client. It reads and edits the server's
 * communication settings, triggers a server reconnect, asks whether sample serial numbers are
 * supported, and caches two dictionaries fetched from the server. Synchronize loads the protocol
 * dictionary first and the communication catalogs second. The ProtocolDictionary and
 * CommunicationCatalogs properties return null until Synchronize has loaded them. Every other
 * member is a direct server call through the shared connection of the ClientServiceOP given at
 * construction, with CreateClient as the factory and false or null as the default result.
 */
using System;
using System.ServiceModel;
using System.Linq;
using System.Collections.Generic;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 客户端的<seealso cref="LisAppManager"/>客户端服务.
    /// </summary>
    public class LisManagerServiceOP
    {
        /// <summary>
        /// 客户端服务.
        /// </summary>
        private ClientServiceOP clientService;

        /// <summary>
        /// LIS协议字典.
        /// </summary>
        private List<LisProtocolDescription> protocolDictionary;

        /// <summary>
        /// Cached communication catalogs: loaded by Synchronize and left null until a fetch returns
        /// a value.
        /// </summary>
        private CommunicationCatalogs communicationCatalogs;

        /// <summary>
        /// 初始化类型<see cref="LisManagerServiceOP"/>的实例.
        /// </summary>
        /// <param name="srcClientService">客户端服务</param>
        /// <exception cref="ArgumentNullException">当srcClientService为空时</exception>
        public LisManagerServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
            {
                throw new System.ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        /// <summary>
        /// 返回LIS协议，包括服务器和客户端，见<seealso cref="LisProtocolDescription"/>.
        /// </summary>
        public IEnumerable<LisProtocolDescription> ProtocolDictionary
        {
            // Returns the cached list itself, which is null before a successful Synchronize.
            get { return this.protocolDictionary; }
        }

        /// <summary>
        /// 返回通信通道字典，见<seealso cref="CommunicationCatalogs"/>.
        /// </summary>
        public CommunicationCatalogs CommunicationCatalogs
        {
            get { return this.communicationCatalogs; }
        }

        /// <summary>
        /// 获取服务端是否支持传输样本序列号.
        /// </summary>
        public bool SupportSerialNo
        {
            get
            {
                // Nothing is cached here, so every read of this property makes a server call, and
                // false is the default result handed to Call.
                return this.clientService.ConnectionInternal.Call<LisAppManagerDispatchServiceClient, bool>(
                        CreateClient,
                        c => c.SupportSerialNo,
                        false);
            }
        }

        /// <summary>
        /// 同步协议字典和通信方式字典.
        /// </summary>
        /// <remarks>因调用此方法必须访问服务器，因此创建此类型实例时应用线程异步调用.</remarks>
        internal bool Synchronize()
        {
            // These locals exist so that the finally block can log how far synchronization got
            // before it stopped.
            LisProtocolDescription[] protocolDictionaryTemp = null;
            bool readProtocolDictionaryOk = false;
            bool getsCommunicationCatalogsOk = false;
            bool isSuccess = false;

            try
            {
                // 获取协议字典
                if (this.protocolDictionary == null)
                {
                    // The dictionary is fetched only while the cache is empty, so calling
                    // Synchronize again after a partial failure requests only what is still
                    // missing.
                    protocolDictionaryTemp = this.clientService.ConnectionInternal.Call<LisAppManagerDispatchServiceClient, LisProtocolDescription[]>(
                            CreateClient,
                            c => c.GetsProtocolDictionary,
                            null);

                    // A null reply leaves the cache null, so the next Synchronize tries the fetch
                    // again.
                    this.protocolDictionary = protocolDictionaryTemp == null ? null : protocolDictionaryTemp.ToList();
                }

                // Without a protocol dictionary the catalogs are not requested at all and the
                // method returns false at once.
                readProtocolDictionaryOk = this.protocolDictionary != null;
                if (!readProtocolDictionaryOk)
                {
                    return false;
                }

                // 获取通信方式字典
                if (this.communicationCatalogs == null)
                {
                    // The same cache-once rule applies as for the protocol dictionary, so once
                    // both are set, Synchronize returns true without contacting the server.
                    this.communicationCatalogs = this.clientService.ConnectionInternal.Call<LisAppManagerDispatchServiceClient, CommunicationCatalogs>(
                        CreateClient,
                        c => c.GetsCommunicationCatalogs,
                        null);
                }

                getsCommunicationCatalogsOk = this.communicationCatalogs != null;

                if (!getsCommunicationCatalogsOk)
                {
                    return false;
                }

                // This is set only after both dictionaries are present, and an exception thrown by
                // either server call leaves it false.
                isSuccess = true;

                return true;
            }
            finally
            {
                // This runs on every exit, including an exception, and logs only when isSuccess is
                // false; protocolDictionaryTemp shows as null when the dictionary was already
                // cached before this call.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "LisManagerService.Synchronize:fail, protocolDictionaryTemp is {0}, readProtocolDictionaryOk is {1}," + 
                        " getsCommunicationCatalogsOk is {2}, isSuccess is {3}.",
                    protocolDictionaryTemp,
                    readProtocolDictionaryOk,
                    getsCommunicationCatalogsOk,
                    isSuccess);
            }
        }

        /// <summary>
        /// 调用服务端方法<see cref="LisAppManagerDispatchService.LoadLis"/>，返回服务器当前的通讯设置。
        /// </summary>
        /// <returns>服务器当前的通讯设置模型数据。</returns>
        public LisModel LoadLis()
        {
            // null is the default result handed to Call, so callers must test the returned model
            // before using it.
            return this.clientService.ConnectionInternal.Call<LisAppManagerDispatchServiceClient, LisModel>(
                CreateClient,
                c => c.LoadLis,
                null);
        }

        /// <summary>
        /// 调用服务端方法<see cref="LisAppManagerDispatchService.EditLis"/>，编辑服务器端通讯设置。
        /// </summary>
        /// <param name="lis">通讯设置模型数据。</param>
        /// <returns>true编辑成功；false编辑失败。</returns>
        public bool EditLis(LisModel lis)
        {
            // The whole settings model is sent, and false is the default result, which matches the
            // documented false for a failed edit.
            return this.clientService.ConnectionInternal.Call<LisAppManagerDispatchServiceClient, LisModel, bool>(
                CreateClient,
                c => c.EditLis,
                lis,
                false);
        }

        /// <summary>
        /// 调用服务端方法<see cref="LisAppManagerDispatchService.TriggerReconnect"/>，服务端重新进行连接。
        /// </summary>
        /// <returns>true成功；false失败。</returns>
        public bool TriggerReconnect()
        {
            return this.clientService.ConnectionInternal.Call<LisAppManagerDispatchServiceClient, bool>(
                CreateClient,
                c => c.TriggerReconnect,
                false);
        }

        /// <summary>
        /// 创建客户端
        /// </summary>
        /// <returns>WCF客户端</returns>
        private static LisAppManagerDispatchServiceClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            // 26214400 bytes is 25 × 1024², that is 25 MiB, the largest reply this client accepts.
            binding.MaxReceivedMessageSize = 26214400L;
            var serviceAddress = ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/LisAppManagerDispatchService");
            return (LisAppManagerDispatchServiceClient)new LisAppManagerDispatchServiceClient(binding, serviceAddress).AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}

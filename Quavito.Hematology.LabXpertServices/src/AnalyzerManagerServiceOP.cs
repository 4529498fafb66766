/*
 * Client-side proxy that forwards analyzer management requests to a remote HTTP dispatch service.
 * These cover analyzer lists, cell-AI settings, racks, tubes, work modes, ports, quality-control
 * authorization, summaries and protocol mismatches. Every remote method goes through
 * clientService.ConnectionInternal.Call with three things: the static CreateClient factory, a
 * lambda that picks the service operation, and the arguments followed by a default of the method's
 * return type. The only local state is the cached default analyzer protocol, which Synchronize
 * fills, and the RefreshState event, which SynchroOpt raises. Every call depends on the
 * ClientServiceOP supplied to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 微型业务支持服务
    /// </summary>
    public class AnalyzerManagerServiceOP
    {
        /// <summary>
        /// Every public method dereferences clientService, so the instance cannot be built without
        /// one.
        /// </summary>
        public AnalyzerManagerServiceOP(ClientServiceOP srcClientService)
        {
            // A null argument is rejected here rather than surfacing later as a
            // NullReferenceException on the first remote call.
            if (null == srcClientService)
            {
                throw new ArgumentNullException("srcClientService");
            }

            // The reference is kept for the lifetime of this object and is never replaced, so all
            // calls share that service's ConnectionInternal.
            this.clientService = srcClientService;
        }

        #region Fields
        // 客户端服务
        private ClientServiceOP clientService;

        // 状态通知
        public event EventHandler RefreshState;

        /// <summary>
        /// 分析仪缺省工作模式。
        /// </summary>
        private string defaultAnalyzerProtocol = string.Empty;
        #endregion

        #region	Get	Set
        /// <summary>
        /// Read-only view of the cached protocol; it stays string.Empty until Synchronize has read
        /// a non-empty value from the service.
        /// </summary>
        public string DefaultAnalyzerProtocol
        {
            get
            {
                return this.defaultAnalyzerProtocol;
            }
        }
        #endregion

        #region 公共函数

        /// <summary>
        /// Ensures the default analyzer protocol is cached, and returns true only when a non-empty
        /// value is held afterwards.
        /// </summary>
        internal bool Synchronize()
        {
            // Both flags start false so the finally block can report which stage was reached,
            // including when an exception escapes the try.
            bool readDefaultAnalyzerProtocolOk = false;
            bool isSuccess = false;
            try
            {
                // Once a non-empty protocol has been cached, later calls skip the remote request
                // entirely, so a changed server value is not picked up by this instance.
                if (string.IsNullOrEmpty(defaultAnalyzerProtocol))
                {
                    // string.Empty is handed to Call as the default; an empty result leaves the
                    // cache unfilled so the next Synchronize asks again.
                    this.defaultAnalyzerProtocol = this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetsDefaultAnalyzerProtocol, string.Empty);
                }

                // This checks the field rather than the call result, so a value cached by an
                // earlier successful call also counts as success.
                readDefaultAnalyzerProtocolOk = (!string.IsNullOrEmpty(defaultAnalyzerProtocol));
                if (!readDefaultAnalyzerProtocolOk)
                {
                    // Returning from inside try still runs the finally block, which logs the
                    // failure because isSuccess is false.
                    return false;
                }

                // isSuccess is set only on this path, so any early return or thrown exception is
                // logged as a failure.
                isSuccess = true;
                return true;
            }
            finally
            {
                // There is no catch clause, so an exception is logged here and then continues to
                // propagate to the caller.
                if (!isSuccess)
                {
                    // The message records both flags, for example readDefaultAnalyzerProtocolOk
                    // False and isSuccess False for an empty protocol.
                    Logger.TraceLogger.RecordInfo("AnalyzerManagerService.Synchronize:fail, readDefaultAnalyzerProtocolOk is {0}, isSuccess is {1}.", readDefaultAnalyzerProtocolOk, isSuccess);
                }
            }
        }

        #region 细胞Ai配置
        /// <summary>
        /// 共享配置，不需访问IP权限验证
        /// 读取细胞Ai通讯设置
        /// </summary>
        public CellaVisionCommunicationSpecification GetCellaVisionCommunicationConfig()
        {
            // A null CellaVisionCommunicationSpecification is the default handed to Call, so
            // callers must handle null.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetCellaVisionCommunicationConfig, (CellaVisionCommunicationSpecification)null);
        }

        /// <summary>
        /// 共享配置，不需访问IP权限验证
        /// 配置细胞Ai通讯设置
        /// </summary>
        /// <returns>Whether success.</returns>
        public bool SetCellaVisionCommunicationConfig(CellaVisionCommunicationSpecification spec)
        {
            // The spec is passed unchanged to the remote operation, and false is the default
            // result handed to Call.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.SetCellaVisionCommunicationConfig, spec, false);
        }

        #endregion
        /// <summary>
        /// 获取所有连接配置列表，不管是否连接
        /// </summary>
        public AnalyzerInfo[] GetAnalyzers()
        {
            // Returns all configured analyzers whether connected or not, with a null array as the
            // default handed to Call.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetAnalyzers, (AnalyzerInfo[])null);
        }

        /// <summary>
        /// 更新所有连接列表，不管是否连接
        /// </summary>
        public bool SetAnalyzers(AnalyzerInfo[] list, bool isActivelyChanged)
        {
            // isActivelyChanged is forwarded as a second argument after the list; the local side
            // does not interpret it.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.SetAnalyzers, list, isActivelyChanged, false);
        }

        /// <summary>
        /// 获取服务端已经占用的TCP通道号
        /// </summary>
        /// <returns>Returns the lockal port collection on server on connecting to lis.</returns>
        public int[] GetServerOccupiedTCPPort()
        {
            // A null array is the default, which differs from an empty array meaning that no ports
            // are occupied.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetServerOccupiedTCPPort, (int[])null);
        }

        /// <summary>
        /// 只读属性，获取细胞ai通道默认端口。禁止用户指定端口或者配置端口。
        /// </summary>
        /// <returns>DefaultCellaVisionCommucationProt equal 7001.</returns>
        public int GetCellaVisionCommucationDefaultPort()
        {
            // The literal 7001 serves both as the generic type argument for Call and as the
            // default result.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetCellaVisionCommucationDefaultPort, 7001);
        }

        /// <summary>
        /// 搜索所有分析仪
        /// </summary>
        public AnalyzerInfo[] SearchAnalyzers()
        {
            // Uses the same signature and null default as GetAnalyzers but invokes the remote
            // search operation instead.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.SearchAnalyzers, (AnalyzerInfo[])null);
        }

        /// <summary>
        /// Does not contact the service; it only notifies RefreshState subscribers, with this
        /// instance as sender.
        /// </summary>
        public void SynchroOpt()
        {
            DelegateHelper.RaiseEvent(this.RefreshState, this);
        }

        /// <summary>
        /// 获取样本架状态
        /// </summary>
        /// <param name="analyzerID">分析仪ID</param>
        public RackOrder[] GetRackOrders(string analyzerID)
        {
            // The analyzer ID is passed as the first argument ahead of the null default.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetRackOrders, analyzerID, (RackOrder[])null);
        }

        /// <summary>
        /// 更新样本架状态
        /// </summary>
        /// <param name="analyzerID">分析仪ID</param>
        /// <param name="list">架子集合</param>
        public bool UpdateRackOrders(string analyzerID, RackOrder[] list)
        {
            // The rack list is sent whole for the given analyzer, and false is the default result.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.UpdateRackOrders, analyzerID, list, false);
        }

        /// <summary>
        /// 获取样本试管状态
        /// </summary>
        /// <param name="analyzerID">分析仪ID</param>
        public TubeOrderData[] GetTubeOrders(string analyzerID)
        {
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetTubeOrders, analyzerID, (TubeOrderData[])null);
        }

        /// <summary>
        /// 添加样本试管
        /// </summary>
        /// <param name="analyzerID">分析仪ID</param>
        /// <param name="order">样本试管</param>
        public TubeOrderData AddTubeOrder(string analyzerID, TubeOrderData order)
        {
            // Returns the tube order as produced by the service rather than the one passed in, or
            // null as the default.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.AddTubeOrder, analyzerID, order, (TubeOrderData)null);
        }

        /// <summary>
        /// 添加样本试管
        /// </summary>
        /// <param name="analyzerID">分析仪ID</param>
        /// <param name="orders">样本试管集合</param>
        public bool AddTubeOrders(string analyzerID, TubeOrderData[] orders)
        {
            // Batch form of AddTubeOrder that yields only a bool instead of the stored orders.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.AddTubeOrders, analyzerID, orders, false);
        }

        /// <summary>
        /// 更新样本试管
        /// </summary>
        /// <param name="analyzerID">分析仪ID</param>
        /// <param name="order">样本试管</param>
        public TubeOrderData UpdateTubeOrder(string analyzerID, TubeOrderData order)
        {
            // As with AddTubeOrder, the caller should use the returned object, since the default
            // is null.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.UpdateTubeOrder, analyzerID, order, (TubeOrderData)null);
        }

        /// <summary>
        /// 复查样本试管
        /// </summary>
        /// <param name="analyzerID">分析仪ID</param>
        /// <param name="order">样本试管</param>
        public TubeOrderData RedoTubeOrder(string analyzerID, TubeOrderData order)
        {
            // Same argument shape as UpdateTubeOrder but targets the remote redo operation.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.RedoTubeOrder, analyzerID, order, (TubeOrderData)null);
        }

        /// <summary>
        /// 删除样本试管
        /// </summary>
        /// <param name="analyzerID">分析仪ID</param>
        /// <param name="ids">样本试管编号集合</param>
        public bool DeleteTubeOrder(string analyzerID, string[] ids)
        {
            // Deletes by an array of tube order IDs rather than by order objects.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.DeleteTubeOrder, analyzerID, ids, false);
        }

        public string[] AutoCreateTubeOrdersSmpleIDs(string startSampleId, int sampleCount)
        {
            // Both the start ID and the count are forwarded as given; no local check is made on
            // sampleCount.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.AutoCreateTubeOrdersSmpleIDs, startSampleId, sampleCount, (string[])null);
        }

        public TubePosition[] AutoCreateTubeOrdersTubePos(int? rackNo, int? tubeNo, int sampleCount)
        {
            // rackNo and tubeNo are nullable and forwarded as they are, so a null position is left
            // for the service to handle.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.AutoCreateTubeOrdersTubePos, rackNo, tubeNo, sampleCount, (TubePosition[])null);
        }

        public string[] GetSupportRBModes(string analyzerID)
        {
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetSupportRBModes, analyzerID, (string[])null);
        }

        /// <summary>
        /// 由仪器类型提示得到支持的工作模式
        /// </summary>
        public string[] GetSupportModes(InstrumentType instrumentType)
        {
            // Keyed by instrument type rather than by analyzer ID, unlike GetSupportRBModes above.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetSupportModes, instrumentType, (string[])null);
        }

        /// <summary>
        ///  获取所有子机的定制样本模式
        /// </summary>
        public string[] GetCustomSampleTabAnalyzeModeCollection(string[] analyzerIds)
        {
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetCustomSampleTabAnalyzeModeCollection, analyzerIds, (string[])null);
        }

        /// <summary>
        /// 轮询分析状态
        /// </summary>
        /// <param name="version">分析摘要状态指令</param>
        public bool PollAnalyzerSummary(string version)
        {
            // The version string is forwarded unchanged, and false is the default result.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.PollAnalyzerSummary, version, false);
        }

        public AnalyzerSummaryModel GetAnalyzerSummaryModel()
        {
            // Takes no arguments and returns null as the default.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetAnalyzerSummaryModel, (AnalyzerSummaryModel)null);
        }

        /// <summary>
        /// 轮询Unknown IVD
        /// </summary>
        /// <returns>ID array of Unknown IVD. IVD0001..IVD0060</returns>
        public string[] PollUnknownIvds()
        {
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.PollUnknownIvds, (string[])null);
        }


        /// <summary>
        /// 三级质控的主机侦测与授权
        /// </summary>
        /// <returns>返回当前是否有已授权的运行中的分析仪</returns>
        public bool DetectAndAuthorize()
        {
            // false is the default result, so a failed call reads the same as having no authorized
            // running analyzer.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.DetectAndAuthorize, false);
        }

        /// <summary>
        /// 通过流水线别名获取流水线的仪器供应成员
        /// </summary>
        public InstrumentType[] GetInstrumentTypesBySerialAlias(InstrumentSerialAlias alias)
        {
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetInstrumentTypesBySerialAlias, alias, (InstrumentType[])null);
        }

        /// <summary>
        /// 判断当前仪器是否是多通道质控仪器
        /// </summary>
        public bool IsMulInstrumentQCChannel(InstrumentType instrumentType)
        {
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.IsMulInstrumentQCChannel, instrumentType, false);
        }

        /// <summary>
        /// 获取数据通道的默认端口
        /// </summary>
        public int GetDataChannelDefautPort()
        {
            // 0 is the default handed to Call here, unlike the 7001 used for the cell-AI port.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetDataChannelDefautPort, 0);

        }

        /// <summary>
        /// 是否支持建议条码号
        /// </summary>
        public bool IsSupportSuggestedSampleNo(string analyzerID)
        {
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.IsSupportSuggestedSampleNo, analyzerID, false);
        }

        /// <summary>
        /// 通过IP获取当前仪器所属的流水线名
        /// </summary>
        /// FDM-082283
        public string GetFlowLineNameByAnalyzerID(string analyzerID)
        {
            // string.Empty rather than null is the default handed to Call.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetFlowLineNameByAnalyzerID, analyzerID, string.Empty);
        }

        /// <summary>
        /// 通过仪器类型获取仪器支持的animal species
        /// </summary>
        /// <returns>返回值不会为null，仪器不存在时返回空字典</returns>
        public Dictionary<string, int> GetAnimalSpeciesByInstrumentType(InstrumentType instrumentType)
        {
            // A new empty dictionary is built on every call as the default, so a returned default
            // is never shared between callers.
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetAnimalSpeciesByInstrumentType, instrumentType, new Dictionary<string, int>());
        }

        /// <summary>
        /// 获取协议版本不一致信息
        /// </summary>
        public ProtocolVersionDismatchRecord GetVersionDismatchInfo()
        {
            return this.clientService.ConnectionInternal.Call(CreateClient, company => company.GetVersionDismatchInfo, (ProtocolVersionDismatchRecord)null);
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// Factory that Call receives as a delegate; it builds a fresh client from the current
        /// configuration each time it is invoked.
        /// </summary>
        static AnalyzerAppManagerDispatchServiceClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            // The receive limit is 25 × 1024 × 1024 = 26,214,400 bytes, so larger replies such as
            // big analyzer or tube lists are rejected by the binding.
            binding.MaxReceivedMessageSize = 25L * 1024L * 1024L;

            // The address template has two placeholders, {0} and {1}, and is passed with the
            // ServiceClientConfig read through ConfigProvider to
            // ServiceModelHelper.CreateEndPoint. The DataContractSerializerServiceOptBehavior
            // singleton is attached before the client is returned.
            return (AnalyzerAppManagerDispatchServiceClient)new AnalyzerAppManagerDispatchServiceClient(binding, ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/AnalyzerAppManagerDispatchService")).AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
        #endregion
    }
}

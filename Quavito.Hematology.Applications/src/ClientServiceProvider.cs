/*
 * Keeps one registry of connected clients for the whole process, with each client held as a
 * context object keyed by a generated GUID string, and hands out per-client services from those
 * contexts. Clients register through AddClient or AddIosClient, which succeed only when the client
 * version string compares equal to the configured server version. Later calls pass the returned
 * ID, and each successful KeepAlive or service lookup moves that context's last-call tick forward.
 * A timer started by the private constructor sweeps every 20 seconds and disposes contexts whose
 * idle time exceeds their own KeepAliveTimeout. The dictionary is guarded by locking on the
 * instance; RemoveClient and the sweep dispose removed contexts only after releasing that lock.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Repositories;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 客户端服务提供者(单例验证).
    /// <para>
    /// 注释：
    /// <br>以委托注册方式提供服务；</br>
    /// <br>为客户端提供独立服务线程，然后转交给各个客户对象实例执行服务。</br>
    /// </para>
    /// </summary>
    internal class ClientServiceProvider : IClientService, IDisposable
    {
        #region 常量.

        /// <summary>
        /// 清理计时器的检测间隔.[ms]
        /// </summary>
        private const int RemoveDeadContextInterval = 20000;

        #endregion

        #region 属性

        /// <summary>
        /// 获取单实例.
        /// </summary>
        public static ClientServiceProvider Instance
        {
            // The instance comes from the static field initializer, which runs the private
            // constructor and so also starts the sweep timer.
            get { return ClientServiceProvider.instance; }
        }

        /// <summary>
        /// 获取对象是否已经被回收.
        /// </summary>
        /// <remarks>
        /// ISSUE#IPLIS7000-318应用程序生命周期优化:
        /// <br>1. 增加对象释放状态检查属性.</br>
        /// </remarks>
        public bool IsDisposed
        {
            // Set by Dispose(bool), which is reached from Dispose or from the finalizer. It
            // reflects only that the timer was released, not the state of the client contexts.
            get { return this.isDisposed; }
        }

        #endregion
        #region 方法.

        /// <summary>
        /// 回收对象.
        /// </summary>
        /// <remarks>
        /// ISSUE#IPLIS7000-318应用程序生命周期优化:
        /// <br>1. 增加回收对象的方法.</br>
        /// </remarks>
        public void Dispose()
        {
            // Passes true for an explicit call. GC.SuppressFinalize then keeps the finalizer from
            // running Dispose(false) afterwards.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region 客户端管理.

        /// <summary>
        /// 验证客户端版本是否兼容.
        /// </summary>
        /// <param name="clientVersion">客户端版本.</param>
        /// <returns>
        /// 版本是否兼容的有效性.
        /// <br>Ok:版本兼容.</br>
        /// <br>VersionIncompatible:版本不兼容.</br>
        /// </returns>
        /// <exception cref="ArgumentNullException">参数clientVersion为null或空字符串.</exception>
        public ClientOperateResult ValidateClientVersion(string clientVersion)
        {
            // An empty string is rejected the same way as null, and both throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(clientVersion))
            {
                throw new ArgumentNullException("clientVersion");
            }

            // isCompatible starts false. If IsVersionCompatible throws, the finally block logs
            // false and the exception propagates to the caller.
            bool isCompatible = false;
            ClientOperateResult ret = ClientOperateResult.VersionNotSupported;
            try
            {
                // Compatible means both strings parse as valid VersionNumber values and compare
                // equal. An unparsable client string gives VersionNotSupported, just like a
                // mismatch does.
                isCompatible = IsVersionCompatible(clientVersion);
                ret = isCompatible ? ClientOperateResult.Ok : ClientOperateResult.VersionNotSupported;
                return ret;
            }
            finally
            {
                // Runs on every exit path, including exceptions, so each validation leaves a trace
                // entry.
                Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.ValidateClientVersion, isCompatible is {0}", isCompatible);
            }
        }

        /// <summary>
        /// 获取客户端版本对应到服务端版本的比较结果.
        /// </summary>
        /// <param name="clientVersion">客户端版本.</param>
        /// <returns>[客户端版本到to服务端版本]的比较结果.</returns>
        public VersionCompareResult CompareClientVersion(string clientVersion)
        {
            if (string.IsNullOrEmpty(clientVersion))
            {
                throw new ArgumentNullException("clientVersion");
            }

            // None is the value left if building VersionConfig or either VersionNumber throws. The
            // finally block still logs it before the exception propagates.
            VersionCompareResult result = VersionCompareResult.None;
            VersionConfig cfg = null;
            VersionNumber clientVersionNumber = null;
            VersionNumber serverVersionNumber = null;
            bool isClientVersionNumberValid = false;
            bool isServerVersionNumberValid = false;
            try
            {
                cfg = new VersionConfig();
                clientVersionNumber = new VersionNumber(clientVersion);
                serverVersionNumber = new VersionNumber(cfg.AppVersion);
                isClientVersionNumberValid = clientVersionNumber.IsValid();
                isServerVersionNumberValid = serverVersionNumber.IsValid();
                // Invalid is returned before any comparison when either side fails to parse, so
                // CompareTo only ever receives two valid numbers.
                if (!isClientVersionNumberValid || !isServerVersionNumberValid)
                {
                    result = VersionCompareResult.Invalid;
                    return result;
                }

                // The sign is read from the client's side. A positive result means the client is
                // newer and gives High, a negative result gives Low, and zero gives Equal.
                int compareRes = clientVersionNumber.CompareTo(serverVersionNumber);
                if (compareRes == 0)
                {
                    result = VersionCompareResult.Equal;
                }
                else if (compareRes > 0)
                {
                    result = VersionCompareResult.High;
                }
                else if (compareRes < 0)
                {
                    result = VersionCompareResult.Low;
                }

                return result;
            }
            finally
            {
                Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.CompareClientVersion:finish, clientVersion is {0}, cfg is {1}, clientVersionNumber is {2}, serverVersionNumber is {3}, isClientVersionNumberValid is {4}, isServerVersionNumberValid is {5}, result is {6}.", clientVersion, cfg, clientVersionNumber, serverVersionNumber, isClientVersionNumberValid, isServerVersionNumberValid, result);
            }
        }

        /// <summary>
        /// 添加客户端，返回唯一性ID.
        /// <br>同时为客户端提供服务线程.</br>
        /// </summary>
        /// <param name="clientVersion">客户端版本.</param>
        /// <returns>支持的操作执行结果.</returns>
        /// <exception cref="ArgumentNullException">参数clientVersion为null或空字符串.</exception>
        /// <remarks>
        /// IPLIS7000-138客户端版本不匹配提示：
        /// <br>1. 从原来只返回ID的String类型修改为返回AddClientResult对象，确保不兼容版本有返回提示值；</br>
        /// 修改原因：NET服务器端只需要版本的前3项主版本相同即可，开发序列号不匹配也配置为允许访问，但同时返回版本不匹配的提示；
        /// </remarks>
        public AddClientResult AddClient(string clientVersion)
        {
            if (string.IsNullOrEmpty(clientVersion))
            {
                throw new ArgumentNullException("clientVersion");
            }

            // The lambda only decides the context type, which here is
            // PCClientServiceProviderContext. AddClientImpl supplies the GUID-based id and
            // registers whatever the lambda returns.
            return this.AddClientImpl(clientVersion, (string id) =>
                                          {
                                              ClientServiceProviderContextBase context = new PCClientServiceProviderContext(id);
                                              return context;
                                          });
        }

        /// <summary>
        /// 添加Ios客户端, 返回唯一性ID.
        /// <br>
        /// ISSUE#IPLIS7000-32_IOS接入Host:
        /// </br>
        /// <br>
        /// 1. 依据客户端类型, 创建对应的服务上下文;
        /// </br>
        /// </summary>
        /// <param name="clientVersion">客户端版本.</param>
        /// <returns>支持的操作执行结果.</returns>
        /// <exception cref="ArgumentNullException">参数clientVersion为null或空字符串.</exception>
        /// <remarks>
        /// ISSUE#IPLIS7000-32_IOS接入Host:
        /// <br>
        /// 1. 增加添加Ios客户端的方法;
        /// </br>
        /// <br>
        /// 2. 从原来只返回ID的String类型修改为返回AddClientResult对象，确保不兼容版本有返回提示值;
        /// 修改原因：NET服务器端只需要版本的前3项主版本相同即可，开发序列号不匹配也配置为允许访问，但同时返回版本不匹配的提示;
        /// </br>
        /// ISSUE#IPLIS7000-32_IOS接入Host:IPLIS7000-138客户端版本不匹配提示：
        /// <br>
        /// 1. 从原来只返回ID的String类型修改为返回AddClientResult对象，确保不兼容版本有返回提示值；
        /// </br>
        /// 修改原因：NET服务器端只需要版本的前3项主版本相同即可，开发序列号不匹配也配置为允许访问，但同时返回版本不匹配的提示；
        /// </remarks>
        public AddClientResult AddIosClient(string clientVersion)
        {
            if (string.IsNullOrEmpty(clientVersion))
            {
                throw new ArgumentNullException("clientVersion");
            }

            // Takes the same registration path as AddClient; only the context type created for the
            // id differs.
            return this.AddClientImpl(clientVersion, (string id) =>
            {
                ClientServiceProviderContextBase context = new IosClientServiceProviderContext(id);
                return context;
            });
        }

        /// <summary>
        /// 通知服务端客户端保持联系.
        /// </summary>
        /// <param name="clientId">客户端ID.</param>
        /// <returns>支持的操作执行结果.</returns>
        /// <exception cref="ArgumentNullException">参数clientId为null或空字符串.</exception>
        public ClientOperateResult KeepAlive(string clientId)
        {
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentNullException("clientId");
            }

            ClientServiceProviderContextBase context = null;
            bool isSuccess = false;
            try
            {
                // An id that was never issued, was removed by RemoveClient, or was swept as timed
                // out gives null here and InvalidOperation to the caller.
                context = this.GetsContext(clientId);
                if (context == null)
                {
                    return ClientOperateResult.InvalidOperation;
                }

                // Moves forward the tick that RemoveDeadContext subtracts from the current tick. A
                // client that calls this within its KeepAliveTimeout is never swept.
                context.UpdateLastCallTick();
                isSuccess = true;
                return ClientOperateResult.Ok;
            }
            finally
            {
                // Successful keep-alives write nothing; only the unknown-id path reaches this log.
                if (!isSuccess)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.KeepAlive:fail, clientId is {0}, context is {1}, isSuccess is {2}.", clientId, context, isSuccess);
                }
            }
        }

        /// <summary>
        /// 移除客户端.
        /// </summary>
        /// <param name="clientId">客户端ID.</param>
        /// <returns>支持的操作执行结果.</returns>
        /// <exception cref="ArgumentNullException">参数clientId为null或空字符串.</exception>
        public ClientOperateResult RemoveClient(string clientId)
        {
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentNullException("clientId");
            }

            bool getContextRes = false;
            bool removeRes = false;
            ClientServiceProviderContextBase context = null;
            bool isSuccess = false;

            try
            {
                // Lookup and removal share one lock, so the context read is exactly the one
                // removed, and a concurrent sweep cannot remove it in between.
                lock (this)
                {
                    getContextRes = this.clientContexts.TryGetValue(clientId, out context);
                    removeRes = this.clientContexts.Remove(clientId);                
                }

                // Ok requires that the id was present. A second RemoveClient for the same id finds
                // nothing and returns InvalidOperation.
                isSuccess = getContextRes && removeRes && context != null;

                return isSuccess ? ClientOperateResult.Ok : ClientOperateResult.InvalidOperation;
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.RemoveClient:fail, clientId is {0}, getContextRes is {1}, removeRes is {2}, context is {3}, isSuccess is {4}.", clientId, getContextRes, removeRes, context, isSuccess);
                }

                // Disposal happens after the lock is released. context is non-null only when this
                // call found the id and removed it from the dictionary.
                if (context != null)
                {
                    context.Dispose();
                    context = null;
                }
            }
        }
        #endregion

        #region 数据库服务功能.

        /// <summary>
        /// 检查数据库和数据备份磁盘空间.
        /// </summary>
        /// <param name="clientId">客户端ID.</param>
        /// <returns>检查数据库和备份磁盘空间是否充足.</returns>
        /// <remarks>
        /// ISSUE#IPLIS7000-3启动应用程序速度快化:
        /// <br>1. 删除获取磁盘可用区域大小的方法; 删除获取文件/文件夹大小的方法;</br>
        /// <br>2. 修改检查磁盘空间方法,将剩余磁盘可用区域大小单位转换为GB; </br>
        /// <br>3. 直接调用AutoBackupCfgEx中的方法检查;</br>
        /// ISSUE#IPLIS7000-1数据环境统一:
        /// <br>1. 调用CheckDiskSpace()方法无法判断Disk是否为剩余空间不足;</br>
        /// <br>2. 除去查询可用磁盘空间的操作移至AutoBackupCfgEx类;</br>
        /// <br>3. 修改返回类型DiskForDBFreeSpaceResult, 使用enum定义返回值.</br>
        /// </remarks>
        public DiskForDBFreeSpaceResult CheckDiskSpace(string clientId)
        {
            // Maps the boolean from AutoBackupCfgEx onto the enum: true gives NotEnouph, and
            // otherwise the initial Enouph is returned.
            DiskForDBFreeSpaceResult ret = DiskForDBFreeSpaceResult.Enouph;

            var autoBackupCfgEx = new AutoBackupCfgEx();
            bool isFreeSpaceNotEnough  = autoBackupCfgEx.CheckDBBackupFreeSpaceNotEnough();
            if (isFreeSpaceNotEnough)
            {
                ret = DiskForDBFreeSpaceResult.NotEnouph;
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// 查询协议配置信息.
        /// </summary>
        /// <param name="clientId">客户端ID.</param>
        /// <returns>所有分析仪信息和协议信息.</returns>
        /// <remarks>
        /// ISSUE#IPLIS7000-466修改一个信号颜色，会导致全局图形颜色发生变化:
        /// <br>1. 修正查询数据名称错误, 将数据名称由CommportCfg修改为AnalyserProtocolCfg.</br>
        /// <br>2. 防止读取空配置文件.</br>
        /// </remarks>
        public AnalyzerProtocolCfgInfo QueryAnalyzerProtocolCfgInfo(string clientId)
        {
            AnalyzerProtocolCfg analyzerProtocolCfg = ConfigProvider.ReadConfig<AnalyzerProtocolCfg>();
            // When the stored configuration lists no analyzers, the built-in default is used for
            // this reply. The default is also passed to ConfigKeeper.UpdateConfigData under
            // UserSetWithFileConfig.
            if (analyzerProtocolCfg.analyzer.Count == 0)
            {
                analyzerProtocolCfg = AnalyzerProtocolCfg.DefaultAnalyzerProtocolCfg;
                ConfigKeeper.UpdateConfigData(ConfigType.UserSetWithFileConfig, analyzerProtocolCfg);
            }
            var analyzerProtocolCfgInfo = new AnalyzerProtocolCfgInfo();

            // Flattens each configured analyzer into a data-contract object holding its name,
            // support list and default protocol name.
            foreach (AnalyzerCfgInfo analyzerCfg in analyzerProtocolCfg.Analyzer)
            {
                analyzerProtocolCfgInfo.Analyzers.Add(new AnalyzerSetInfo(analyzerCfg.Name, analyzerCfg.Support,
                                                                          analyzerCfg.DefaultProtocol));
            }

            // Protocols are copied as a separate list. Analyzers refer to a protocol only through
            // their DefaultProtocol name.
            foreach (ProtocolCfgInfo pcinfo in analyzerProtocolCfg.Protocol)
            {
                analyzerProtocolCfgInfo.Protocols.Add(new ProtocolInfo(pcinfo.Name, pcinfo.Version, pcinfo.Port));
            }

            return analyzerProtocolCfgInfo;
        }

        #region 内部方法.

        /// <summary>
        /// 清理所有客户端.
        /// </summary>
        /// <returns>清理的个数.</returns>
        /// <remarks>
        /// IPLIS7000-321客户端服务资源(client service转移):
        /// <br>1. 对操作加锁.</br>
        /// </remarks>
        internal int RemoveAllClients()
        {
            lock (this)
            {
                // The count is taken before clearing, so the caller learns how many contexts were
                // released. Unlike the sweep, every context here is disposed while the lock is
                // held.
                int ret = this.clientContexts.Count;
                foreach (var kvp in this.clientContexts)
                {
                    kvp.Value.Dispose();
                }

                // Entries are cleared after the loop, because changing the dictionary during
                // foreach would invalidate the enumerator.
                this.clientContexts.Clear();

                return ret;
            }
        }

        /// <summary>
        /// 获取服务并刷新超时计时器.
        /// </summary>
        /// <typeparam name="T">服务类型.</typeparam>
        /// <param name="id">上下文ID.</param>
        /// <returns>服务对象.</returns>
        /// <remarks>
        /// IPLIS7000-96IPLIS超时机制：
        /// <br>1. 刷新超时计时器.</br>
        /// </remarks>
        internal T GetServiceAndRefreshCallTimer<T>(string id)
            where T : class
        {
            ClientServiceProviderContextBase context = null;
            T ret = default(T);
            bool isSuccess = false;
            try
            {
                // The method fails in two ways: the id is unknown, or the context has no service
                // of type T. Both return null and are logged.
                context = this.GetsContext(id);
                if (context == null)
                {
                    return default(T);
                }

                ret = context.GetsService<T>();
                // Because of the class constraint, default(T) is null, so this is a plain
                // null-reference check.
                if (ret == default(T))
                {
                    return default(T);
                }

                // The tick is refreshed only after a service was found. A request for an
                // unsupported service type therefore does not keep the client alive.
                context.UpdateLastCallTick();
                isSuccess = true;

                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.GetServiceAndRefreshCallTimer:fail, context is {0}, ret is {1}, isSuccess is {2}.", context, ret, isSuccess);
                }
            }
        }

        /// <summary>
        /// 调用客户端服务对象提供的服务.
        /// </summary>
        /// <typeparam name="TService">服务类型.</typeparam>
        /// <typeparam name="TResult">服务返回结果类型.</typeparam>
        /// <param name="id">上下文ID.</param>
        /// <param name="func">服务内容.</param>
        /// <param name="defaultResult">默认返回结果.</param>
        /// <returns>调用服务的执行结果.</returns>
        /// <exception cref="ArgumentNullException">参数id为空.</exception>
        /// <exception cref="ArgumentNullException">参数func为空.</exception>
        internal TResult Call<TService, TResult>(string id, Func<TService, TResult> func, TResult defaultResult = default(TResult))
            where TService : class
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            TService service = default(TService);
            bool isSuccess = false;

            try
            {
                // The lookup also refreshes the client's last-call tick, so every call dispatched
                // through here counts as a keep-alive.
                service = this.GetServiceAndRefreshCallTimer<TService>(id);
                if (service == null)
                {
                    // A missing client or service returns the caller-supplied defaultResult
                    // instead of throwing.
                    return defaultResult;
                }

                // isSuccess is set before func runs, so an exception thrown by func propagates
                // without this method's failure log.
                isSuccess = true;
                return func(service);
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.Call:fail, id is {0}, func is {1}, defaultResult is {2}, service is {3}, isSuccess is {4}.", id, func, defaultResult, service, isSuccess);
                }
            }
        }
        #endregion
        #endregion

        #region 析构函数

        /// <summary>
        /// 析构函数.
        /// </summary>
        ~ClientServiceProvider()
        {
            // Runs only when Dispose was not called. It releases the timer exactly as
            // Dispose(true) would, because Dispose(bool) does not branch on its argument.
            this.Dispose(false);
        }
        
        #endregion

        #region 内部静态成员.

        /// <summary>
        /// 单实例.
        /// </summary>
        private static ClientServiceProvider instance = new ClientServiceProvider();

        #endregion

        #region 内部实例成员.

        /// <summary>
        /// 客户端上下文管理.
        /// </summary>
        private Dictionary<string, ClientServiceProviderContextBase> clientContexts = new Dictionary<string, ClientServiceProviderContextBase>();

        /// <summary>
        /// 超时管理的计时器.
        /// </summary>
        private System.Threading.Timer removeDeadTimer;

        /// <summary>
        /// 超时管理的计时器的触发后函数执行数量.
        /// </summary>
        private int removeDeadTimerEntryCounter;

        /// <summary>
        /// 标识对象是否已经被回收.
        /// </summary>
        private bool isDisposed;
        #endregion

        #region 构造函数.

        /// <summary>
        /// 构造函数.
        /// </summary>
        private ClientServiceProvider()
        {
            // dueTime 0 starts the first sweep at once on a thread-pool thread, and later sweeps
            // follow every 20000 ms. Timer callbacks can overlap, which
            // RemoveDeadContextTimerCallback guards against.
            this.removeDeadTimer = new System.Threading.Timer(this.RemoveDeadContextTimerCallback, null, 0, RemoveDeadContextInterval);
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 判断版本是否兼容.
        /// </summary>
        /// <param name="clientVersion">客户端版本.</param>
        /// <returns>版本是否兼容.</returns>
        /// <exception cref="ArgumentNullException">参数clientVersion为null或空字符串.</exception>
        private static bool IsVersionCompatible(string clientVersion)
        {
            VersionConfig cfg = null;
            VersionNumber clientVersionNumber = null;
            VersionNumber serverVersionNumber = null;
            bool isClientVersionNumberValid = false;
            bool isServerVersionNumberValid = false;
            int compareRes = 0;
            bool isSuccess = false;
            try
            {
                // Both versions must parse. An invalid client or server version returns false
                // instead of throwing.
                cfg = new VersionConfig();
                clientVersionNumber = new VersionNumber(clientVersion);
                serverVersionNumber = new VersionNumber(cfg.AppVersion);
                isClientVersionNumberValid = clientVersionNumber.IsValid();
                isServerVersionNumberValid = serverVersionNumber.IsValid();
                if (!isClientVersionNumberValid || !isServerVersionNumberValid)
                {
                    return false;
                }

                // Any nonzero comparison is incompatible, so a newer client is refused just as an
                // older one is.
                compareRes = clientVersionNumber.CompareTo(serverVersionNumber);
                if (compareRes != 0)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                // Logs every outcome, including the parsed numbers and the comparison result.
                // isSuccess is true only on the equal path.
                Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.IsVersionCompartible:finish, clientVersion is {0}, cfg is {1}, clientVersionNumber is {2}, serverVersionNumber is {3}, isClientVersionNumberValid is {4}, isServerVersionNumberValid is {5}, compareRes is {6}, isSuccess is {7}.", clientVersion, cfg, clientVersionNumber, serverVersionNumber, isClientVersionNumberValid, isServerVersionNumberValid, compareRes, isSuccess);
            }
        }

        /// <summary>
        /// 添加客户端实现, 返回唯一性ID.
        /// <br>
        /// ISSUE#IPLIS7000-32_IOS接入Host:
        /// </br>
        /// <br>
        /// 1. 依据客户端类型, 创建对应的服务上下文;
        /// </br>
        /// </summary>
        /// <param name="clientVersion">客户端版本.</param>
        /// <param name="contextCreator">上下文创建者.</param>
        /// <returns>支持的操作执行结果及新创建的客户端ID.</returns>
        /// <exception cref="ArgumentNullException">参数clientVersion为null或空字符串.</exception>
        /// <exception cref="ArgumentNullException">参数contextCreator为null或空.</exception>
        /// <remarks>
        /// ISSUE#IPLIS7000-32_IOS接入Host:IPLIS7000-138客户端版本不匹配提示：
        /// <br>1. 从原来只返回ID的String类型修改为返回AddClientResult对象，确保不兼容版本有返回提示值；</br>
        /// 修改原因：NET服务器端只需要版本的前3项主版本相同即可，开发序列号不匹配也配置为允许访问，但同时返回版本不匹配的提示；
        /// </remarks>
        private AddClientResult AddClientImpl(string clientVersion, Func<string, ClientServiceProviderContextBase> contextCreator)
        {
            bool isCompatible = false;
            string id = string.Empty;
            ClientServiceProviderContextBase context = null;
            bool isSuccess = false;

            try
            {
                isCompatible = IsVersionCompatible(clientVersion);
                if (!isCompatible)
                {
                    // An incompatible version returns VersionNotSupported with an empty id, and no
                    // context is created.
                    return new AddClientResult(ClientOperateResult.VersionNotSupported, string.Empty);
                }

                //ISSUE#IPLIS7000-32_IOS接入Host:
                var newGuid = GuidCreator.NewGuid();
                // This GUID string becomes the dictionary key and the id the client passes on
                // every later call.
                id = newGuid.ToString();
                context = contextCreator(id);
                if (context == null)
                {
                    // A factory that returns null gives InvalidOperation and registers nothing.
                    return new AddClientResult(ClientOperateResult.InvalidOperation, string.Empty);
                }

                // Only the insertion is locked. The version check and context creation run
                // alongside other callers.
                lock (this)
                {
                    this.clientContexts.Add(id, context);
                }

                isSuccess = true;
                return new AddClientResult(ClientOperateResult.Ok, id);
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.AddClientImpl:fail, clientVersion is {0}, contextCreator is {1}, isCompatible is {2}, id is {3}, context is {4}, isSuccess is {5}.", clientVersion, contextCreator, isCompatible, id, context, isSuccess);
                }
            }
        }

        /// <summary>
        /// 超时处理的计时器回调函数.
        /// <para>此函数保证只有一个线程处理Timer事件.</para>
        /// </summary>
        /// <param name="state">状态.</param>
        /// <remarks>
        /// ISSUE#IPLIS7000-318应用程序生命周期优化:
        /// <br>1. 在释放上下文时, 检查超时计时器对象是否已被释放;</br>
        /// <br>2. 将清除超时上下文操作提升为函数.</br>
        /// </remarks>
        private void RemoveDeadContextTimerCallback(object state)
        {
            try
            {
                // Only the callback that raises the counter from 0 to 1 runs the sweep. Example:
                // while a sweep runs with the counter at 1, a second tick raises it to 2 and
                // returns, and its finally lowers it back to 1. When the sweep ends, its own
                // finally returns the counter to 0.
                int orderNum = System.Threading.Interlocked.Increment(ref this.removeDeadTimerEntryCounter);
                if (orderNum != 1)
                {
                    return;
                }

                RemoveDeadContext();
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref this.removeDeadTimerEntryCounter);
            }
        }

        /// <summary>
        /// 移除超时的上下文对象.
        /// </summary>
        /// <remarks>
        /// ISSUE#IPLIS7000-318应用程序生命周期优化:
        /// <br>1. 操作上下文对象池时加锁;</br>
        /// <br>2. 提高代码可读性.</br>
        /// </remarks>
        private void RemoveDeadContext()
        {
            // One tick value is used for the whole pass, so every context is judged against the
            // same moment.
            int curTick = Environment.TickCount;
            Dictionary<string, ClientServiceProviderContextBase> deadContext = null;
            lock (this)
            {
                // 去除超时的客户端.
                foreach (string id in this.clientContexts.Keys)
                {
                    ClientServiceProviderContextBase context = this.clientContexts[id];
                    int timeout = context.KeepAliveTimeout;
                    // A context is dead when its idle time strictly exceeds its own timeout. With
                    // KeepAliveTimeout 30000 and LastCallTick 1000, a curTick of 32000 gives 31000
                    // and the context is collected. A curTick of 31000 gives exactly 30000 and the
                    // context survives.
                    bool isDead = timeout < curTick - context.LastCallTick;
                    if (!isDead)
                    {
                        continue;
                    }

                    // The dead set is created only when the first dead context appears. Removal
                    // waits for a second loop because the dictionary cannot change while its Keys
                    // are being enumerated.
                    deadContext = deadContext == null ? new Dictionary<string, ClientServiceProviderContextBase>() : deadContext;
                    deadContext.Add(id, context);
                }

                if (deadContext == null)
                {
                    return;
                }

                foreach (var id in deadContext.Keys)
                {
                    // A failed removal is only logged; the context is still disposed in the loop
                    // below.
                    if (!this.clientContexts.Remove(id))
                    {
                        Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.RemoveDeadContext:remove fail, id is {0}.", id);
                    }
                }
            }

            if (deadContext == null)
            {
                return;
            }

            // Disposal and logging run after the lock is released, so a slow Dispose does not hold
            // up AddClient, KeepAlive or service lookups.
            foreach (var id in deadContext.Keys)
            {
                deadContext[id].Dispose();
                Logger.GenericLogger<TraceLogger>.RecordInfo("ClientServiceProvider.RemoveDeadContext:remove dead client, id is {0}.", id);
            }

            deadContext.Clear();
        }
        
        /// <summary>
        /// 回收对象.
        /// </summary>
        /// <param name="isDisposing">是否正在回收对象;
        /// <br>true: 正在被回收;</br>
        /// <br>false: 不是被回收;</br>
        /// </param>
        /// <remarks>
        /// ISSUE#IPLIS7000-318应用程序生命周期优化:
        /// <br>1. 回收超时检查的计时器资源.</br>
        /// </remarks>
        protected virtual void Dispose(bool isDisposing)
        {
            // The reference is set to null after disposal so that repeated calls skip it. Client
            // contexts are not released here; RemoveAllClients releases them.
            if (this.removeDeadTimer != null)
            {
                this.removeDeadTimer.Dispose();
                this.removeDeadTimer = null;
            }

            this.isDisposed = true;
        }

        /// <summary>
        /// 获取客户端上下文.
        /// </summary>
        /// <param name="id">客户端ID.</param>
        /// <returns>客户端上下文.</returns>
        private ClientServiceProviderContextBase GetsContext(string id)
        {
            ClientServiceProviderContextBase context = null;
            bool res = false;

            // Only the lookup is locked. Callers use the returned context after the lock has been
            // released.
            lock (this)
            {
                res = this.clientContexts.TryGetValue(id, out context);
            }

            if (!res)
            {
                return null;
            }

            return context;
        }
        #endregion
    }
}

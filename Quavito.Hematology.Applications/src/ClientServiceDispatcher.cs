/*
 * Exposes client session management as a WCF service, and each operation delegates directly to the
 * shared ClientServiceProvider.Instance with the same name and arguments. With
 * InstanceContextMode.PerCall, a new dispatcher is created for every request and keeps nothing
 * between calls. ConcurrencyMode.Multiple lets requests run at the same time, so session state and
 * its locking live in the provider.
 */
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 客户端管理服务调度器
    /// </summary>
    [ServiceBehavior(Namespace = "http://service.example",
                         Name = "ClientServiceProvider",
        ConcurrencyMode=ConcurrencyMode.Multiple,
                     InstanceContextMode=InstanceContextMode.PerCall)]
    public class ClientServiceDispatcher : IClientService
    {
        /// <summary>
        /// 验证客户端版本是否与server匹配
        /// </summary>
        /// <param name="clientVersion"></param>
        /// <returns></returns>
        public ClientOperateResult ValidateClientVersion(string clientVersion)
        {
            return ClientServiceProvider.Instance.ValidateClientVersion(clientVersion);

        }

        /// <summary>
        /// Returns a VersionCompareResult instead of the ClientOperateResult from
        /// ValidateClientVersion; both take the same version string but go to separate provider
        /// methods.
        /// </summary>
        public VersionCompareResult CompareClientVersion(string clientVersion)
        {
            return ClientServiceProvider.Instance.CompareClientVersion(clientVersion);
        }

        /// <summary>
        /// 添加一个客户端到服务端，并返回该客户端ID，否则为null
        /// 只有pc结构才有，表示网络上唯一的客户端身份
        /// </summary>
        /// <returns></returns>
        public AddClientResult AddClient(string clientVersion)
        {
            return ClientServiceProvider.Instance.AddClient(clientVersion);
        }

        /// <summary>
        /// 添加一个IOS客户端到服务端，并返回该客户端ID，否则为null
        /// 只有pc结构才有，表示网络上唯一的客户端身份
        /// </summary>
        /// <returns></returns>
        public AddClientResult AddIosClient(string clientVersion)
        {
            // iOS clients register through a separate provider method, though the result type and
            // the version argument match AddClient.
            return ClientServiceProvider.Instance.AddIosClient(clientVersion);
        }

        /// <summary>
        /// 保持客户端活动的操作
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public ClientOperateResult KeepAlive(string clientId)
        {
            return ClientServiceProvider.Instance.KeepAlive(clientId);
        }

        /// <summary>
        /// Takes the id returned by AddClient or AddIosClient; the provider alone decides the
        /// outcome for an unknown or already removed id.
        /// </summary>
        public ClientOperateResult RemoveClient(string clientId)
        {
            return ClientServiceProvider.Instance.RemoveClient(clientId);
        }
        
        /// <summary>
        /// 检查当前数据库剩余空间，返回是否可以缓存数据、是否可以写临时数据库
        /// 是否可以操作，数据库容量
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public DiskForDBFreeSpaceResult CheckDiskSpace(string clientId)
        {
            return ClientServiceProvider.Instance.CheckDiskSpace(clientId);
        }


        /// <summary>
        /// The protocol configuration is read by the provider for the given client id; this class
        /// only passes the id through.
        /// </summary>
        public AnalyzerProtocolCfgInfo QueryAnalyzerProtocolCfgInfo(string clientId)
        {
            return ClientServiceProvider.Instance.QueryAnalyzerProtocolCfgInfo(clientId);
        }
    }
}

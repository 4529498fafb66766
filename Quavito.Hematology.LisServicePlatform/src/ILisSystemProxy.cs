/*
 * Declares the proxy that is started with Run and a LisEnvironment. On top of ILisProxy, it raises
 * events for connection state changes and for arriving results and queries.
 */
using System;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 该类是PLF与LIS通讯所提供的服务的具体实现。一共需要三个服务，由三个接口描述。
    /// 接口需要实现所有上位机的业务命令，但提供的服务只有三个，在实现时需要留意
    /// 。这三个服务由ILisSystemProxy实现。该类在EmSystem中创建
    /// </summary>
    public interface ILisSystemProxy : ILisProxy, ILisDebugableObject, IDisposable
    {
        /// <summary>
        /// 启动代理对象，开始服务
        /// </summary>
        bool Run(LisEnvironment environment);

        event EventHandler<LisProxyConnectionStateChangedEventArgs> ConnectionStateChanged;

        event EventHandler<ResultArrivedEventArgs> ResultArrived;
        event EventHandler<QueryArrivedEventArgs> QueryArrived;
    }
}

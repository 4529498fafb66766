using System;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 该枚举一个LisStreamBuilder所支持的Stream特性
    /// </summary>
    public enum LisChannel
    {
        TcpServer,
        TcpClient,
        Files
    }

    /// <summary>
    /// Streams come from Build, which waits up to its timeout. They go back through Detroy, which
    /// may start building a new stream.
    /// </summary>
    public interface IStreamBuilder : ILisDebugableObject, IDisposable
    {
        /// <summary>
        /// 获得代理层是否已被绝对禁用
        /// </summary>
        bool IsDisposed { get; }

        LisErrorCode LastErrorCode { get; }
        /// <summary>
        /// 返回内部的当前Stream
        /// </summary>
        IControllableLisStream CurStreamInternal { get; }

        /// <summary>
        /// 开始Stream块建设工作
        /// </summary>
        void Start();

        /// <summary>
        /// 获得一个可用的Stream
        /// </summary>
        IControllableLisStream Build(int timeout);

        /// <summary>
        /// 终断Stream的Build工作
        /// </summary>
        void Break();

        /// <summary>
        /// 销毁一个Stream.在LisProxy需要销毁一个Stream时调用。该方法是关键，该方法的调入可能会
        /// 执行一个生成新流树的过程
        /// </summary>
        void Detroy(IControllableLisStream stream);
    }
}

/*
 * Owns one stream builder chosen from a LisEnvironment, and hands out or takes back streams
 * through it. The constructor and the Environment setter call ChangeBuilder, which rebuilds only
 * when the channel type, address or port differ. CreateNewBuilder disposes the old builder and
 * makes a TcpClientBuilder or TcpServerBuilder, or none for any other channel type. CreateStream,
 * ReleaseStream and the setter run under SyncObject, and CreateStream rebuilds a missing or
 * disposed builder on demand. Dispose detaches the builder under the lock and disposes it outside.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 表示LIS流管理器。
    /// </summary>
    public sealed class LisStreamManager : LisDebugableObject, IDisposable
    {
        #region 构造函数

        /// <summary>
        /// 创建新的LisStreamManager实例。
        /// </summary>
        /// <param name="srcLogger">日志</param>
        /// <param name="environment">运行环境。</param>
        public LisStreamManager(ILisLogger srcLogger, LisEnvironment environment)
            : base(srcLogger)
        {
            // The lock object must exist before the Environment setter or CreateStream can run,
            // and before the check below throws, as the finalizer still locks it then.
            SyncObject = new object();

            if (null == environment)
            {
                throw new ArgumentNullException("environment");
            }

            ChangeBuilder(environment);
        }

        /// <summary>
        /// 析构函数。
        /// </summary>
        ~LisStreamManager()
        {
            Dispose(false);
        }
        #endregion

        #region 机能函数

        /// <summary>
        /// 创建新的LIS子流。
        /// </summary>
        /// <param name="timeout">超时。</param>
        /// <returns>新的LIS子流。</returns>
        public ILisStream CreateStream(int timeout)
        {
            LastErrorCode = LisErrorCode.Success;

            lock (SyncObject)
            {
                if (isDisposed)
                {
                    LastErrorCode = LisErrorCode.StreamDisposed;
                    return null;
                }

                // With a channel type other than TcpClient or TcpServer there is no builder, so
                // this returns null while LastErrorCode stays Success.
                return Build(timeout);
            }
        }

        /// <summary>
        /// 打断。
        /// </summary>
        public void Break()
        {
            // Works on a snapshot without taking the lock, so a concurrent swap or Dispose cannot
            // null the builder between the check and the call.
            var tmpbuilder = builder;

            bool isSucccess = false;

            try
            {
                if (tmpbuilder == null) return;

                tmpbuilder.Break();

                isSucccess = true;
            }
            finally
            {
                // Runs even when Break throws; isSucccess is false then, and also when there was
                // no builder.
                LisRecorder.RecordInfo(internalLogger, "LisStreamManager.Break:finished, builder is {0}, isSucccess is {1}.",
                   tmpbuilder, isSucccess);
            }
        }

        /// <summary>
        /// 释放LIS中的流。
        /// </summary>
        /// <param name="stream">子流。</param>
        public void ReleaseStream(ILisStream stream)
        {
            LastErrorCode = LisErrorCode.Success;

            lock (SyncObject)
            {
                Destroy(stream);
            }
        }

        #endregion

        #region 工厂机能

        /// <summary>
        /// 获取 或 设置LIS通信有关的参数。
        /// </summary>
        public LisEnvironment Environment { get { return envir; } set { lock (SyncObject) { ChangeBuilder(value); } } }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放资源。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 获取上次操作时的错误代码。
        /// </summary>
        public LisErrorCode LastErrorCode { get; private set; }

        /// <summary>
        /// 获取是否已经释放标识。
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                var tmpBuilder = builder;

                // Also true when the builder has disposed itself, even though CreateStream would
                // replace such a builder.
                return isDisposed || (tmpBuilder != null && tmpBuilder.IsDisposed);
            }
        }

        #endregion
        #region 内部机能

        /// <summary>
        /// 内部流建造器。
        /// </summary>
        internal IStreamBuilder InternalBuilder { get { return builder; } }

        #endregion
        #region 私有部分

        private readonly object SyncObject;

        private LisEnvironment envir;

        private IStreamBuilder builder;

        private bool isDisposed;

        private void Dispose(bool disposing)
        {
            IStreamBuilder oldBuilder = null;

            lock (SyncObject)
            {
                // Makes repeat calls do nothing.
                if (isDisposed) return;

                // The builder is detached under the lock but disposed after the lock is released,
                // so other callers are not blocked while it shuts down.
                oldBuilder = builder;
                builder = null;
                isDisposed = true;
            }

            LisRecorder.RecordInfo(internalLogger, "LisStreamManager.Dispose bengin disposing= {0}", disposing);

            if (oldBuilder != null)
            {
                oldBuilder.Dispose();
            }

            LisRecorder.RecordInfo(internalLogger, "LisStreamManager.Dispose end disposing= {0}", disposing);
        }

        private ILisStream Build(int timeout)
        {
            var tmpbuilder = builder;

            // A builder that was never created, or has disposed itself, is replaced from the
            // current envir before building.
            if (tmpbuilder == null || tmpbuilder.IsDisposed)
            {
                CreateNewBuilder();
            }

            tmpbuilder = builder;

            if (tmpbuilder == null) return null;

            return tmpbuilder.Build(timeout);
        }

        /// <summary>
        /// 销毁。
        /// </summary>
        /// <param name="stream">流。</param>
        private void Destroy(ILisStream stream)
        {
            var sub = stream as IControllableLisStream;
            // Streams that do not implement IControllableLisStream are ignored.
            if (sub == null) return;

            var tmpbuilder = builder;

            if (tmpbuilder != null)
            {
                // With a builder present, disposal is left to its Detroy. Only without one does
                // the manager dispose the stream itself, and only an undisposed stream marked
                // IsAutoDispose.
                tmpbuilder.Detroy(sub);
            }
            else
            {
                if (!sub.IsDisposed && sub.IsAutoDispose)
                {
                    sub.Dispose();
                }
            }
        }

        /// <summary>
        /// 切换构造器。
        /// </summary>
        /// <param name="value">环境。</param>
        private void ChangeBuilder(LisEnvironment value)
        {
            // When the settings match, envir keeps the earlier instance and the new object is not
            // stored.
            if (!IsChanged(value)) return;

            envir = value;
            CreateNewBuilder();
        }

        private void CreateNewBuilder()
        {
            IStreamBuilder newBuilder = null;

            if (builder != null)
            {
                builder.Dispose();
                builder = null;
            }

            // No environment, or a channel type other than TcpClient and TcpServer, leaves the
            // manager without a builder.
            if (envir == null)
            {
            }
            else if (envir.ChannelType == LisChannel.TcpClient)
            {
                newBuilder = new TcpClientBuilder(internalLogger, envir.NetIP, envir.NetPort);
            }
            else if (envir.ChannelType == LisChannel.TcpServer)
            {
                newBuilder = new TcpServerBuilder(internalLogger, envir.NetIP, envir.NetPort);
            }

            newBuilder = System.Threading.Interlocked.Exchange(ref builder, newBuilder);
        }

        /// <summary>
        /// 判断环境是否有变化。
        /// </summary>
        /// <param name="value">环境。</param>
        /// <returns>是否变化。</returns>
        private bool IsChanged(LisEnvironment value)
        {
            // With no builder, any non-null value counts as a change, even one equal to envir, so
            // a new builder is always attempted; with both null nothing changes.
            if (value != null && builder == null) return true;
            if (value == null && builder != null) return true;
            if (value == null && builder == null) return false;

            // Reached only when there is both a value and a builder, and envir is then non-null
            // because a builder is made only from a non-null envir. Only ChannelType, NetIP and
            // NetPort are compared.
            return (value.ChannelType != envir.ChannelType
                 || value.NetIP != envir.NetIP
                 || value.NetPort != envir.NetPort);
        }

        #endregion
    }
}

/*
 * Runs one relay channel on a background thread for the life of the object.
 * EstablishBiDirectTransmitChannel builds a BiConnection for the given ports and peer IP and
 * starts maintainTask. It passes MaintainConnection as the work, the connection as state and
 * DisposeConnection as the callback. MaintainConnection gives the connection the thread's cancel
 * signal, so its wait in Maintain ends when the thread is stopped.
 */
using System;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// TCP双向透传类。
    /// 监听端采用的是先监听后连接的方式、
    /// 连接端采用的是先连接后监听的方式
    /// </summary>
    public class BiDirectTransmitor : DisposableObjectBase
    {
        #region 字段 & 属性
        /// <summary>
        /// 此线程Task负责中转站和仪器通讯的双向连接，
        /// 包括种情形：出现某一方断开连接、出现socket出现通信异常等
        /// </summary>
        private CancellationThread maintainTask;
        #endregion

        #region 公共方法

        #region 线程启动

        /// <summary>
        /// 启动主动和被动监视线程，启动本类访问各线程里面元素的唯一入口
        /// 如果监视线程已经处于监视状态，该方法将抛出激活已经运行的监视线程的异常
        /// </summary>
        /// <param name="portServer">服务器端监听端口的端口</param>
        /// <param name="ipClient">客户端IP</param>
        /// <param name="portClient">客户端端口</param>
        /// <param name="option">连接配置</param>
        public void EstablishBiDirectTransmitChannel(int portServer, string ipClient, int portClient, ConnectionOptions option)
        {
            // A null or empty peer IP is rejected before any thread is started.
            if (ipClient == null || String.Empty == ipClient)
            {
                throw new ArgumentException("EstablishBiDirectTransmitChannel(): ipClient");
            }

            // A channel can be started only once per instance; a second call throws while
            // maintainTask is set.
            if (maintainTask != null)
            {
                throw new InvalidOperationException("EstablishBiDirectTransmitChannel(): Already start maintainTask.");
            }

            // The connection opens no socket yet; its first Maintain call does the listen, accept
            // and connect.
            BiConnection connection = new BiConnection(portServer, ipClient, portClient, option);
            maintainTask = new CancellationThread();
            maintainTask.StartThread(this.MaintainConnection, connection, this.DisposeConnection);

            GenericLogger<TraceLogger>.RecordInfo(string.Format(
                "BiDirectTransmitor: EstablishBiDirectTransmitChannel start successfully. portServer is {0}, ipClient is {1}, portClient is {2}.", portServer, ipClient, portClient));
        }
        #endregion

        #region Override

        /// <summary>
        /// Dispose方法
        /// </summary>
        /// <param name="isDisposing">isDisposing</param>
        protected override void Dispose(bool isDisposing)
        {
            // Nothing was started, so there is no thread to stop.
            if (maintainTask == null)
            {
                return;
            }

            // Stops the maintenance thread. The BiConnection it drives is disposed in
            // DisposeConnection, not here.
            maintainTask.StopThreadAndDispose();
            maintainTask = null;
            base.Dispose(isDisposing);
            GenericLogger<TraceLogger>.RecordInfo("BiDirectTransmitor: maintainTask stop succeed.");
        }
        #endregion

        #endregion

        #region 私有方法

        /// <summary>
        /// 不断维护TcpClientTaskAndTcpServerService
        /// </summary>
        /// <param name="connection">connection</param>
        /// <returns>正常退出</returns>
        private bool MaintainConnection(object connection)
        {
            if (connection == null)
            {
                throw new ArgumentException("MaintainConnection()：connection.");
            }

            BiConnection tcpConnection = (BiConnection)connection;
            // Passing ThreadCancellSignal lets a blocked Maintain return when the thread is asked
            // to stop, instead of waiting only for needConnectSignal.
            tcpConnection.Maintain(this.maintainTask.ThreadCancellSignal);

            return true;
        }

        /// <summary>
        /// 释放连接
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="isExcepitionExit">isExcepitionExit</param>
        private void DisposeConnection(object connection, bool isExcepitionExit)
        {
            if (connection == null)
            {
                throw new ArgumentException("MaintainConnection()：connection.");
            }

            BiConnection tcpConnection = (BiConnection)connection;
            // Disposing the connection stops both relay threads, then closes the two relay
            // sockets, then the listener.
            tcpConnection.Dispose();

            GenericLogger<TraceLogger>.RecordInfo("DisposeConnection：connection is {0}，isBreakExit is {1}", connection, isExcepitionExit);
        }
        #endregion
    }
}

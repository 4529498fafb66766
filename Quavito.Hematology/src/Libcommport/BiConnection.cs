/*
 * Relays TCP traffic between a peer that connects in on a local listening port and a remote
 * endpoint this class dials out to, copying bytes both ways on two relay threads. Maintain blocks
 * until needConnectSignal or the caller's cancel signal is set. needConnectSignal triggers a
 * rebuild: the old sockets and threads are torn down, one inbound connection is accepted, the
 * outbound one is connected, and the C2S and S2C threads start. needConnectSignal starts set, is
 * reset while a channel is being built or is live, and is set again by any failed build or failed
 * relay pass. handleAccessLock guards the socket and thread fields: builders and stoppers take it
 * for writing, relay passes take it for reading.
 */
using System;
using System.Globalization;
using System.Net;
using System.Security;
using System.Threading;
using System.Net.Sockets;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// 此类负责一个TCP服务对象（包含使用指定Port建立monitor socket、对单个客户发起新Connect、
    /// Accpet新建立的Connection、开始和客户端的双向数据传输）和一个TCP客户对象（对指定的远程服务发起连接）
    /// </summary>
    internal class BiConnection : DisposableObjectBase
    {
        #region 字段 & 属性
        /// <summary>
        /// 使用恒定Port监听新建立连接的请求
        /// </summary>
        private TcpListener listener = null;

        /// <summary>
        /// tcpListener用来Accept新建立连接的
        /// </summary>
        private TcpClient transmitorServer = null;

        /// <summary>
        /// 主动发起的报警服务连接
        /// </summary>
        private TcpClient transmitorClient = null;

        /// <summary>
        /// 发送信号后发起连接，收到确认信息后可发送数据 
        /// WaitOne：申请发起交换信息连接
        /// </summary>
        private ManualResetEvent needConnectSignal = new ManualResetEvent(true);

        /// <summary>
        /// 指定tcp连接endpoint中的servicePort
        /// </summary>
        private int portServer;

        /// <summary>
        /// 指定tcp连接endpoint中的clientPort
        /// </summary>
        private int portClient;

        /// <summary>
        /// 连接配置
        /// </summary>
        private ConnectionOptions connectionOptions;

        /// <summary>
        /// transmitor的服务端连接modbusSocket接收数据，并转发至monitorSocket，
        /// 此线程Task负责此数据传输工作
        /// </summary>
        private CancellationThread transmitToTcpServerTask;

        /// <summary>
        /// transmitor的客户端连接monitorSocket接收数据，并转发至modbusSocket，
        /// 此线程Task负责此数据传输工作
        /// </summary>
        private CancellationThread transmitToTcpClientTask;

        /// <summary>
        /// 和当前对象关联的TcpClient,用于记录Trace和Exception日志
        /// </summary>
        private string ipClient = string.Empty;

        /// <summary>
        /// 锁定只有内部管理维护的方法才能访问handleAccessLock
        /// </summary>
        private ReaderWriterLock handleAccessLock = new ReaderWriterLock();

        /// <summary>
        /// 锁定只有内部管理维护的方法才能访问handleAccessLock时的超时时间
        /// </summary>
        private readonly int handleAccessTimeout = -1;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="portNumService"></param>
        /// <param name="ipAddressClient"></param>
        /// <param name="portNumClient"></param>
        public BiConnection(int portNumService, string ipAddressClient, int portNumClient, ConnectionOptions option)
        {
            // Only stores the settings; no socket is opened until Maintain decides a channel must
            // be built.
            this.portServer = portNumService;
            this.ipClient = ipAddressClient;
            this.portClient = portNumClient;
            this.connectionOptions = option;
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// BiConnection对象的主要方法。
        /// 这个方法，他会维护BiConnection所有的操作，他们包含对各种连接的监控，超时处理及连接重试等操作。
        /// </summary>
        public void Maintain(ManualResetEvent threadCancellSignal)
        {
            // Blocks until a rebuild is requested or the thread is cancelled. Because
            // needConnectSignal starts set, the first call returns true at once and builds the
            // channel.
            bool isNeedToRebluidChannel = this.IsNeedToBuildBiDirectTransmitChannel(threadCancellSignal);

            if (isNeedToRebluidChannel)
            {
                this.BuildBiDirectTransmitChannel(this.portServer, this.ipClient, 
                    this.portClient, this.connectionOptions);
            }
            else
            {
                // Reached when the cancel signal won the wait. Nothing is torn down here; the
                // sockets and threads are closed only by Dispose.
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "Maintain(): No need to build sokcet channel. this is {0}.", this));
            }
         }

        #region Override

        /// <summary>
        /// ToString方法，部分实现
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // Identifies the channel by its ports and peer IP in this class's trace lines.
            return string.Format(CultureInfo.CurrentCulture,
                "BiConnection(portServer={0},ipClient={1}, portClient={2})", portServer, ipClient, portClient);
        }

        #endregion

        #endregion

        #region 私有方法            
        /// <summary>
        /// Dispose方法
        /// </summary>
        /// <param name="isDisposing">isDisposing</param>
        protected override void Dispose(bool isDisposing)
        {
            // Relay threads and both relay sockets are stopped before the listener. The listener
            // is stopped only on this path, so rebuilds keep listening on the same port.
            this.StopConnectAndTransmitExceptListener();

            this.StopListener();

            base.Dispose(isDisposing); 
        }

        /// <summary>
        /// 停止TCPListener监听新建立的连接
        /// </summary>
        private void StopListener()
        {
            // handleAccessTimeout is -1, which ReaderWriterLock treats as an infinite wait, so
            // this blocks until running relay passes drop their reader locks.
            this.handleAccessLock.AcquireWriterLock(handleAccessTimeout);

            if (this.listener != null)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "StopListener(): StopListener succeed. listener is {0}, ipServer = {1}.", listener, listener.LocalEndpoint));
                
                this.listener.Stop();
                // With the field null, a later PrepareListener would open a fresh listener.
                this.listener = null;
            }

            this.handleAccessLock.ReleaseWriterLock();
        }

        /// <summary>
        /// 判断是否需要建立连接
        /// </summary>
        /// <param name="threadCancellSignal">线程Task取消信号</param>
        /// <returns>判断是否需要建立连接</returns>
        private bool IsNeedToBuildBiDirectTransmitChannel(ManualResetEvent threadCancellSignal)
        {
            if (needConnectSignal == null)
            {
                throw new ArgumentException("IsNeedToBuildBiDirectTransmitChannel(): needConnectSignal");
            }

            if (threadCancellSignal == null)
            {
                throw new ArgumentException("IsNeedToBuildBiDirectTransmitChannel(): threadCancellSignal");
            }

            // WaitAny returns the lowest index among signalled handles. If a rebuild is pending
            // when cancellation arrives, index 0 still wins and the rebuild runs.
            int waitTaskIndex = WaitHandle.WaitAny(new WaitHandle[]{needConnectSignal, threadCancellSignal});
            bool isNeedToConnect = waitTaskIndex == 0;
            if (isNeedToConnect)
            {
                return true;
            }

            GenericLogger<TraceLogger>.RecordInfo(string.Format(
                "IsNeedToBuildBiDirectTransmitChannel(): Receive TaskCancell signal. this is {0}.", this));

            return false;
        }

        /// <summary>
        /// 建立到Monitor端的双向通信连路，以透明传送的方式转发MODBUS主机的请求，
        /// 采用多线程方式同时接收双向的消息并透明传送
        /// </summary>
        private void BuildBiDirectTransmitChannel(int portService, string ipClient, int portClient, ConnectionOptions options)
        {
            // A null or empty peer IP is rejected before any old channel is torn down.
            if (ipClient == null || String.Empty == ipClient)
            {
                throw new ArgumentException("BuildBiDirectTransmitChannel(): ipClient");
            }

            bool isTransimitSuccess = false;    //监听和消息双向透传线程均已成功启动标志
            bool isHasError = false;
            try
            {
                // Clearing the old channel also sets needConnectSignal, so the Reset that follows
                // marks the new attempt as in progress. It must stay reset while the new relay
                // threads start, because a pass that sees it set exits at once.
                this.StopConnectAndTransmitExceptListener();
                this.needConnectSignal.Reset();

                // Returning here still runs the finally block, which sets needConnectSignal again
                // so the next Maintain call retries.
                bool isConnectSucceed = this.StartBuildConnect(portService, ipClient, portClient, options);
                if (!isConnectSucceed)
                {
                    return;
                }
                 
                // Relay threads start only after both new sockets are stored in the fields they
                // read.
                isTransimitSuccess = this.StartBuildTransmit();
                isHasError |= !isTransimitSuccess;
            }
            finally
            {
                // Any outcome short of started relay threads closes what was opened and re-arms
                // needConnectSignal. This includes a failed accept or connect.
                if (!isTransimitSuccess)
                {
                    this.StopConnectAndTransmitExceptListener();
                    this.needConnectSignal.Set();
                }

                // Example: an accept that times out returns before isHasError is touched, so both
                // flags are false and no trace line is written. A failed relay start sets
                // isHasError and is logged, and so is a success.
                bool isTraceLogOn = isTransimitSuccess ? true : isHasError;
                GenericLogger<TraceLogger>.RecordInfoIf(isTraceLogOn, "BuildBiDirectTransmitChannel:finished, " +
                    "this is {0}, buildChannelSuccess is {1}, hasError is {2}.", this, isTransimitSuccess, isHasError);
            }                       
        }

        /// <summary>
        /// 停止用C2M和 M2C传输数据的线程,不包括监听的TCP连接
        /// </summary>
        private void StopConnectAndTransmitExceptListener()
        {       
            // Threads are stopped before their sockets are closed. StopBuildConnect's writer lock
            // also waits out any pass still holding the reader lock.
            this.StopBuildTransmit();            
            this.StopBuildConnect();

            // A set signal marks the channel as down, so any relay pass that still runs returns
            // false without touching the sockets.
            this.needConnectSignal.Set();
        }

        /// <summary>
        /// 建立Tcp传输的连接
        /// </summary>
        /// <param name="portService">Service端端口</param>
        /// <param name="ipClient">region设备端IP</param>
        /// <param name="portClient">region设备端端口</param>
        /// <param name="options">选项</param>
        /// <returns>是否启动成功</returns>
        private bool StartBuildConnect(int portService, string ipClient, int portClient, ConnectionOptions options)
        {
            // The peer IP is checked again because this method also runs the outbound connect.
            if (ipClient == null || String.Empty == ipClient)
            {
                throw new ArgumentException("StartBuildConnect(): ipClient");
            }

            bool isConnectObjectSetSucceed = false;
            TcpClient tcpServer = null;
            TcpClient tcpClient = null;
            bool isSuccess = true;
            try
            {
                // The whole accept-then-connect sequence runs under the writer lock, so relay
                // passes and other builders wait through it. That includes the listen poll of up
                // to ListenTimeOut seconds.
                handleAccessLock.AcquireWriterLock(handleAccessTimeout);

                // Both relay socket fields must already be null, which the preceding teardown in
                // BuildBiDirectTransmitChannel provides. Otherwise the InvalidOperationException
                // below is thrown.
                isConnectObjectSetSucceed = this.transmitorServer == null && this.transmitorClient == null;
                if (!isConnectObjectSetSucceed)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format(
                       "StartBuildConnect(): StartBuildConnect fail. the ipService is {0}, the portServer is {1}, " +
                       "the ipClient is {2}, the portClient is {3}.", transmitorServer != null ? 
                       transmitorServer.Client.LocalEndPoint.ToString() : string.Empty, portService, ipClient, portClient));
                    throw new InvalidOperationException("Unexpected error.");
                }

                // The inbound side is accepted first. When no peer connects within the listen
                // timeout, tcpServer comes back null and no outbound connection is attempted.
                this.ToAcceptConnectoinAsServerUnsafe(portService, options, out tcpServer);
                if (tcpServer == null)
                {
                    isSuccess = false;
                    return isSuccess;
                }

                // The accepted socket's local endpoint is passed only for log lines.
                this.ToConnectRemoteAsClientUnsafe(ipClient, portClient, options, tcpServer.Client.LocalEndPoint.ToString(), out tcpClient);
                if (tcpClient == null)
                {                    
                    isSuccess = false;
                    return isSuccess;
                }

                return isSuccess;
            }
            finally
            {
                // The fields receive the new sockets only when both sides succeeded; otherwise
                // they end up null and the locals hold what must be closed. Example: the accept
                // succeeds but the remote refuses, so tcpClient is null, the fields are cleared
                // and the accepted tcpServer is closed below.
                bool isTcpObjectAssignToField = isConnectObjectSetSucceed && isSuccess;
                this.transmitorServer = isTcpObjectAssignToField ? tcpServer : null;
                this.transmitorClient = isTcpObjectAssignToField ? tcpClient : null;
                tcpServer = isTcpObjectAssignToField ? null : tcpServer;  //这里并不是必须的，但为了将来变形和增加通用性，保留这行代码
                tcpClient = isTcpObjectAssignToField ? null : tcpClient;

                // Read before the lock is released, while transmitorServer is known to hold the
                // new socket.
                string localEndPoint = isTcpObjectAssignToField ? this.transmitorServer.Client.LocalEndPoint.ToString() : string.Empty;

                // Released before closing the locals, since those sockets were never published to
                // the fields.
                handleAccessLock.ReleaseWriterLock();

                if (!isSuccess)
                {
                    if (tcpServer != null)
                    {
                        tcpServer.Close();
                        tcpServer = null;
                    }

                    if (tcpClient != null)
                    {
                        tcpClient.Close();
                        tcpClient = null;
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format(
                        "StartBuildConnect(): StartBuildConnect succeed. the ipService is {0}, the portServer is {1}, " +
                        "the ipClient is {2}, the portClient is {3}.", localEndPoint, portService, ipClient, portClient));
                }
            }
        }

        /// <summary>
        /// 停止双向TCP连接
        /// </summary>
        private void StopBuildConnect()
        {
            try
            {
                // The writer lock keeps this from interleaving with a relay pass, which holds the
                // reader lock while it uses these sockets.
                handleAccessLock.AcquireWriterLock(handleAccessTimeout);

                if (this.transmitorClient != null)
                {
                    this.transmitorClient.Close();
                    // Nulling each field is what lets the next StartBuildConnect pass its check
                    // that both are null.
                    this.transmitorClient = null;
                    GenericLogger<TraceLogger>.RecordInfo(string.Format(
                        "StopBuildConnect(): transmitorClient stop succeed. this is {0}", this));
                }

                if (this.transmitorServer != null)
                {
                    this.transmitorServer.Close();
                    this.transmitorServer = null;
                    GenericLogger<TraceLogger>.RecordInfo(string.Format(
                        "StopBuildConnect(): transmitorServer stop succeed. this is {0}", this));
                }
            }
            finally
            {
                handleAccessLock.ReleaseWriterLock();                
            }
        }

        /// <summary>
        /// 如果传入参数为空，就创建该对象然后返回
        /// </summary>
        /// <param name="tcplistener">TCPListener实例</param>
        /// <param name="portService">Completion(完整的)端口</param>
        /// <returns>返回构造完成的TCPListener实例</returns>
        private static TcpListener PrepareListener(TcpListener tcplistener, int portService)
        {           
            // An existing listener is reused, so after the first successful listen, later rebuilds
            // only poll and accept.
            if (tcplistener == null)
            {
                return TryListen(portService);
            }

            return tcplistener;
        }

        /// <summary>
        /// Tcp开始监听到指定端口，并返回对象
        /// </summary>
        /// <param name="portServer">需监听的端口</param>
        /// <returns>监听端的Tcp对象</returns>
        private static TcpListener TryListen(int portServer)
        {
            TcpListener newListener = null;
            try
            {
                System.Threading.Thread.Sleep(100);

                // IPAddress.Any binds every local IPv4 interface on portServer.
                newListener = new TcpListener(IPAddress.Any, portServer);
                newListener.Start(0);
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "TryListen(): Listen succeed. listener is {0}, ipServer = {1}.", newListener, newListener.LocalEndpoint));

                return newListener;
            }
            catch (ArgumentOutOfRangeException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return null;
            }
            catch (SocketException exception)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                        "TryListen(): SocketExceptionCode is {0}. portServer is {1}", exception.ErrorCode, portServer));
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                // Failures return null rather than throwing. The caller treats null as a failed
                // accept, and the channel is retried through needConnectSignal.
                return null;
            }
            catch (InvalidOperationException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return null;
            }
        }        

        /// <summary>
        /// 检测是否有新连接被Accept，
        /// 如果有，则Accpet之，如果是，则返回成功的结果;否则，返回false。
        /// </summary>
        /// <param name="listener">TCPListener实例</param>
        /// <param name="options">socket的操作属性</param>   
        /// <param name="portService">portService服务端端口</param>   
        /// <returns>表示是否成功收到一个连接</returns>
        private static CommunicateResult IsReceiveConnectRequest(TcpListener listener, ConnectionOptions options, int portServer)
        {
            if (listener == null)
            {
                throw new ArgumentException("IsReceiveConnectRequest(): TcpListener");
            }
            
            bool isSuccess = false;
            try
            {
                // ListenTimeOut is in seconds and Poll takes microseconds, so the default 2
                // becomes 2 * 1000 * 1000 = 2,000,000. On a listening socket, SelectRead is true
                // when a connection is waiting to be accepted.
                isSuccess = listener.Server.Poll(options.ListenTimeOut * 1000 * 1000, SelectMode.SelectRead);        
            }
            catch (NotSupportedException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return CommunicateResult.ConnectionError;
            }
            catch (ObjectDisposedException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return CommunicateResult.ConnectionError;
            }
            catch (SocketException exception)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "IsReceiveConnectRequest(): SocketExceptionCode is {0}, portServer is {1}.", exception.ErrorCode, portServer));
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return CommunicateResult.ConnectionError;
            }
            
            // A false poll means no connection arrived in time and is reported as TimeOut, which
            // the accept step treats as a quiet failure.
            return (isSuccess == true) ? CommunicateResult.Readable : CommunicateResult.TimeOut;
        }

        /// <summary>
        /// TCP连接点连接到目标服务端的连接点
        /// </summary>
        /// <param name="client">tcp连接点</param>
        /// <param name="ipClient">目标服务主机ip</param>
        /// <param name="portClient">目标服务主机端口</param>
        /// <returns>如果返回Tcp成功连接到目标服务端</returns>
        private static bool TryConnect(TcpClient client, string ipClient, int portClient, string localEndPoint)
        {
            if (ipClient == null || String.Empty == ipClient)
            {
                throw new ArgumentException("TryConnect(): ipClient");
            }

            try
            {             
                // IPAddress.Parse needs a literal address. A host name raises FormatException,
                // which none of the catches below handle, so it leaves this method.
                client.Connect(new IPEndPoint(IPAddress.Parse(ipClient), portClient));
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "TryConnect(): Connect succeed. client is {0}, ipServer = {1}, ipClient={2}, portClient={3} .", client, localEndPoint, ipClient, portClient));

                return true;
            }
            catch (ArgumentNullException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
            }
            catch (SocketException exception)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "TryConnect(): SocketExceptionCode is {0}, client is {1}, ipServer = {2}, ipClient={3}, portClient={4}.", 
                    exception.ErrorCode, client, localEndPoint, ipClient, portClient));
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
            }
            catch (ObjectDisposedException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
            }

            GenericLogger<TraceLogger>.RecordInfo(string.Format(
                "TryConnect(): fail. client is {0}, ipServer = {1}, ipClient={2}, portClient={3}.", client, localEndPoint, ipClient, portClient));
            // Every caught failure falls through to here and returns false without rethrowing.
            return false;
        }

        /// <summary>
        /// BiConnection作为Tcp服务器端连接
        /// </summary>
        /// <param name="portServer">BiConnection作为服务器端连接的端口</param>
        /// <param name="options">通讯设定</param>
        /// <param name="server">Tcp服务器端连接</param>
        private void ToAcceptConnectoinAsServerUnsafe(int portServer, ConnectionOptions options, out TcpClient server)
        {
            // Writes this.listener without taking handleAccessLock; its caller, StartBuildConnect,
            // holds the writer lock.
            server = new TcpClient();
            bool isSuccess = true;
            CommunicateResult result = CommunicateResult.NonException;
            try
            {
                this.listener = PrepareListener(this.listener, portServer);
                if (this.listener == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format(
                        "ToAcceptConnectoinAsServerUnsafe(): listener is null. portServer is {0}", portServer));
                    isSuccess = false;
                    return;
                }

                // Accept runs only after the poll reports a pending connection; TimeOut and
                // ConnectionError both end the attempt.
                result = IsReceiveConnectRequest(this.listener, options, portServer);
                if (CommunicateResult.Readable != result)
                {
                    isSuccess = false;
                    return;
                }

                server = listener.AcceptTcpClient();
                // portServer is passed so a socket error during setup is logged against the
                // listening port. The -1 and the empty strings fill the unused client fields of
                // that message.
                this.SetTimeoutAndDelay(server, options, string.Empty, -1, string.Empty, portServer);

                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "ToAcceptConnectoinAsServerUnsafe(): AcceptTcpClient succeed. server is {0}, this is {1}.", server, this));

                isSuccess = true;
                return;
            }
            catch(InvalidOperationException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                isSuccess = false;
                return;
            }
            catch(SocketException exception)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "ToAcceptConnectoinAsServerUnsafe(): ToAcceptConnectoinAsServerUnsafe fail. SocketExceptionCode is {0}, portServer is {1}.", exception.ErrorCode, portServer));
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                isSuccess = false;
                return;
            }
            catch (Exception exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                // Exceptions that ExceptionHelper.IsCritialException flags are rethrown; the rest
                // end as a failed accept.
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }
                isSuccess = false;
                return;
            }
            finally
            {
                // Each failure path leaves server null, which is how StartBuildConnect detects
                // failure.
                if (!isSuccess)
                {
                    server = null;
                }

                // Timeouts are not logged, so a poll that simply sees no peer within the listen
                // timeout stays out of the trace.
                if (result != CommunicateResult.TimeOut && !isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format(
                        "ToAcceptConnectoinAsServerUnsafe(): ToAcceptConnectoinAsServerUnsafe fail. server is {0}, this is {1}， result is {2}, isSuccess is {3}.", server, this, result.ToString(), isSuccess));
                }
            }
        }

        /// <summary>
        /// BiConnection作为Tcp客户端连接
        /// </summary>
        /// <param name="ipClient">BiConnection作为客户端连接时远程服务器端的IP地址</param>
        /// <param name="portClient">BiConnection作为客户端连接时远程服务器端的端口</param>
        /// <param name="option">通讯设定</param>
        /// <param name="client">Tcp客户端连接</param>
        private void ToConnectRemoteAsClientUnsafe(string ipClient, int portClient, ConnectionOptions option, string localEndPoint, out TcpClient client)
        {
            if (ipClient == null || String.Empty == ipClient)
            {
                throw new ArgumentException("StartBuildConnect(): ipClient");
            }

            client = new TcpClient();
            // On failure client is set to null, which StartBuildConnect checks before storing
            // anything.
            bool isConnectSucceed = TryConnect(client, ipClient, portClient, localEndPoint);
            if (!isConnectSucceed)
            {
                client = null;
                return;
            }
                       
            // Applied only after the connect succeeds. Here the client fields are filled and
            // portServer is -1.
            SetTimeoutAndDelay(client, option, ipClient, portClient, localEndPoint, -1);
            GenericLogger<TraceLogger>.RecordInfo(string.Format(
                "ToConnectRemoteAsClientUnsafe(): ToConnectRemoteAsClientUnsafe succeed. client is {0}, ipServier is {1}, this is {2}.", 
                client, localEndPoint, this));
        }

        /// <summary>
        /// 设定Timeout和Nagle的状态
        /// </summary>
        /// <param name="client">设定客户端</param>
        /// <param name="option">通讯设定</param>
        /// <param name="ipClient">ip客户端</param>
        /// <param name="portClient">客户端端口</param>
        /// <param name="localEndPoint">Tcp本地开放端点</param>
        /// <param name="portServer">Tcp服务端地址</param>
        /// <returns>操作执行成功标志</returns>
        private bool SetTimeoutAndDelay(TcpClient client, ConnectionOptions option, string ipClient, int portClient, string localEndPoint, int portServer)
        {
            try
            {
                // Options are in seconds and TcpClient timeouts in milliseconds, so the default 2
                // becomes 2000 ms for both. A Send in a relay pass that cannot complete within
                // that time fails with SocketException.
                client.SendTimeout = option.SendDataTimeOut * 1000;     //单位毫秒                
                client.ReceiveTimeout = option.ReceiveDataTimeOut * 1000;   //单位毫秒
                // With Nagle off, each relayed chunk is sent at once instead of being held back to
                // be coalesced.
                client.NoDelay = true;      //关闭Nagle

                return true;
            }
            catch (SocketException exception)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "SetTimeoutAndDelay(): SocketExceptionCode is {0}. ipServer is {1}, portServer is {2}, ipClient is {3}, portClient is {4}",
                    exception.ErrorCode, localEndPoint, portServer, ipClient, portClient));
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return false;
            }
        }  

        /// <summary>
        /// 开始收发数据的线程
        /// </summary>
        /// <returns>成功启动返回true, 否则返回false</returns>
        private bool StartBuildTransmit()
        {
            // Both thread fields must be null, which the teardown at the start of each rebuild
            // ensures.
            if (transmitToTcpServerTask != null)
            {
                throw new InvalidOperationException("StartBuildTransmit(): Already start transmitToTcpServerTask.");
            }

            if (transmitToTcpClientTask != null)
            {
                throw new InvalidOperationException("StartBuildTransmit(): Already start this.transmitToTcpClientTask.");
            }
            bool isC2SStartSucceed = false;
            bool isS2CStartSucceed = false;
            try
            {
                // Holding the writer lock means a relay pass that starts early waits on its reader
                // lock until both threads exist and this method returns.
                this.handleAccessLock.AcquireWriterLock(handleAccessTimeout);

                string transmitToTcpServerDirection = "transmitToTcpServerTask(C2S)";
                transmitToTcpServerTask = new CancellationThread();
                // The lambda reads transmitorClient and transmitorServer each time it runs. C2S
                // copies from the outbound connection to the accepted one, and S2C below swaps the
                // two sockets. The direction string is the thread's state and appears in relay and
                // callback logs.
                transmitToTcpServerTask.StartThread((obj) => this.TransmitData(obj, this.transmitorClient.Client, this.transmitorServer.Client, this),
                    transmitToTcpServerDirection, this.TransmitDataCallBack);
                isC2SStartSucceed = true;

                string transmitToTcpClientDirection = "transmitToTcpClientTask(S2C)";
                transmitToTcpClientTask = new CancellationThread();
                transmitToTcpClientTask.StartThread((obj) => this.TransmitData(obj, this.transmitorServer.Client, this.transmitorClient.Client, this),
                    transmitToTcpClientDirection, this.TransmitDataCallBack);
                isS2CStartSucceed = true;

                return true;
            }
            catch (ArgumentNullException exception)
            {
                // Returning false makes the caller tear the channel down. The start flags logged
                // in finally show which thread got started.
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return false;
            }
            catch (ThreadStateException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return false;
            }
            catch (OutOfMemoryException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return false;
            }
            finally
            {
                this.handleAccessLock.ReleaseWriterLock();
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "StartBuildTransmit(): isC2SStartSucceed is {0}, isS2CStartSucceed is {1}, this is {2}.", isC2SStartSucceed, isS2CStartSucceed, this));
            }
        }

        /// <summary>
        /// 停止双向数据传输线程
        /// </summary>
        private void StopBuildTransmit()
        {
            // The detached threads are kept in locals so they can be stopped after the lock is
            // released.
            CancellationThread detachedToServerTask = null;
            CancellationThread detachedToClientTask = null;

            try
            {
                // The fields are detached under the lock, but the threads are stopped only after
                // it is released, since each relay pass itself takes the reader lock.
                this.handleAccessLock.AcquireWriterLock(handleAccessTimeout);

                if (this.transmitToTcpServerTask != null)
                {
                    detachedToServerTask = transmitToTcpServerTask;
                    this.transmitToTcpServerTask = null;
                }

                if (this.transmitToTcpClientTask != null)
                {
                    detachedToClientTask = this.transmitToTcpClientTask;
                    this.transmitToTcpClientTask = null;
                }
            }
            finally
            {
                this.handleAccessLock.ReleaseWriterLock();

                if (detachedToClientTask != null)
                {
                    // S2C is stopped before C2S. Each thread is disposed, not reused, so the next
                    // start creates new ones.
                    detachedToClientTask.StopThreadAndDispose();
                    detachedToClientTask = null;
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("StopBuildTransmit(): transmitToTcpClientTask(S2C) stop succeed. this is {0}", this));
                }

                if (detachedToServerTask != null)
                {
                    detachedToServerTask.StopThreadAndDispose();
                    detachedToServerTask = null;
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("StopBuildTransmit(): transmitToTcpServerTask(C2S) stop succeed. this is {0}", this));
                }
            }
        }

        /// <summary>
        /// 传输线程活动回调方法
        /// </summary>
        /// <param name="state">对象标识</param>
        /// <param name="isBreakExit">是否断点退出</param>
        private void TransmitDataCallBack(object state, bool isBreakExit)
        {
            // Passed to StartThread with each relay thread. It only logs the direction and
            // isBreakExit; recovery goes through needConnectSignal.
            GenericLogger<TraceLogger>.RecordInfo(
                "TransmitDataCallBack：isBreakExit is {0}, this is {1}, {2} stop succeed", isBreakExit, this, state);
        }

        /// <summary>
        /// TCP传输线程
        /// </summary>
        /// <param name="state">线程与BiConnection的唯一标识（含义：线程传输方向）</param>
        /// <param name="socket">转发请求或回应的TCP通道</param>
        /// <param name="oppositeSocket">配对转发回应或请求的TCP通道</param>
        /// <param name="biConnection">biConnection</param>
        /// <returns>返回传输是否成功</returns>
        private bool TransmitData(object state, Socket socket, Socket oppositeSocket, BiConnection biConnection)
        {
            if (socket == null)
            {
                throw new ArgumentException("TransmitData()： socket");
            }

            if (oppositeSocket == null)
            {
                throw new ArgumentException("TransmitData()： oppositeSocket");
            }

            // WaitOne(0) tests without blocking. A set signal means the channel was torn down or a
            // failure was reported, so the pass returns false without touching the sockets.
            if (this.needConnectSignal.WaitOne(0))
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "TransmitData(): TransmitData exit by mistake. this is {0}, the transmition direction is {1}.", biConnection, state));
                return false;
            }

            // At most 1024 bytes are relayed per pass, so larger bursts take several passes.
            Byte[] buff = new Byte[1024];

            bool isSuccess = true;
            bool isPollSuccessied = false;
            bool isRecvSuccessied = false;
            bool isSendSuccessied = false; 

            try
            {
                // Reader locks let the C2S and S2C passes run at the same time while keeping out
                // connect, start and stop, which take the writer lock.
                this.handleAccessLock.AcquireReaderLock(handleAccessTimeout);
                // Waits 10 * 1000 = 10,000 microseconds, which is 10 ms. SelectRead is also true
                // when the peer has closed, which the zero-byte check below catches.
                bool pollResult = socket.Poll(10 * 1000, SelectMode.SelectRead);      //close by opposite
                if (pollResult == true)
                {
                    isPollSuccessied = true;
                    int receiveByteCount = socket.Receive(buff);        //0 byte also RETURNED
                    isRecvSuccessied = true;

                    // A count of 0 means the peer closed its side, so the pass fails and the
                    // channel is marked for rebuild.
                    if (receiveByteCount <= 0)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(string.Format(
                            "TransmitData(): TransmitData exit. Receive bytes is {0}, this is {1}, {2} stop succeed.", receiveByteCount, biConnection, state));
                        isSuccess = false;
                        return isSuccess;
                    }

                    // Sends exactly the received count. Example: 300 bytes arrive, Send is called
                    // with 300, and the pass returns true.
                    oppositeSocket.Send(buff, receiveByteCount, SocketFlags.None);
                    isSendSuccessied = true;
                }
                // A poll that sees no data within 10 ms also returns true, with nothing sent.
                return isSuccess;
            }
            catch (ArgumentNullException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                isSuccess = false;
                return isSuccess;
            }
            catch (SocketException exception)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "TransmitData(): SocketExceptionCode is {0}, this is {1}.", exception.ErrorCode, biConnection));
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                isSuccess = false; 
                return isSuccess;
            }
            catch (ObjectDisposedException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                isSuccess = false;
                return isSuccess;
            }
            catch (SecurityException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                isSuccess = false;
                return isSuccess;
            }
            catch (ArgumentOutOfRangeException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                isSuccess = false; 
                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    if (!isPollSuccessied || !isSendSuccessied || !isRecvSuccessied)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(string.Format(
                            "TransmitData(): poll fail. poll is {0}, send is {1}, receive is {2}, this is {3}.", isPollSuccessied, isSendSuccessied, isRecvSuccessied, biConnection));
                    }

                    // A failed pass sets needConnectSignal. That wakes Maintain to rebuild both
                    // connections and makes the other direction's next pass return false.
                    this.needConnectSignal.Set();
                    GenericLogger<TraceLogger>.RecordInfo(string.Format(
                        "TransmitData(): this.needConnectSignal is set. this is {0}, the transmit direction is {1}.", biConnection, state));
                }

                // Released in finally, so a failed pass still frees its reader lock and a waiting
                // writer can proceed.
                this.handleAccessLock.ReleaseReaderLock();
            }
        }

        #endregion  
    }
}

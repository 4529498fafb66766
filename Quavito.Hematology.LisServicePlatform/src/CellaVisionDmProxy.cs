/*
 * Drives the sending side of an ASTM-style exchange over short TCP connections, using ENQ, ACK,
 * NAK and EOT control bytes. Each public Begin method passes one of Ping, Query, SendResult or
 * SendTestMessage, plus a state object, to the worker's ExecuteAsynchronously, whose callback
 * signature takes a work entry and a connect exception. The last three callbacks follow one path:
 * check the socket, take the current encoding and a cloned convertor, wrap the client in a
 * profiled stream, and run EstablishConnection (ENQ until ACK). They then send frames through
 * SendMessage, optionally wait for a reply object, and raise their Finished event from a finally
 * block. The encoding is read and written under a lock; the worker, logger, convertor and profiler
 * fields are read and written without one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 中央诊断平台代理实现。
    /// </summary>
    public class CellaVisionDmProxy : ICellaVisionDmProxy
    {
        /// <summary>
        /// 中央诊断平台代理Profiler。
        /// </summary>
        private ICellaVisionDmProxyProfiler profiler;

        /// <summary>
        /// Log adapter.
        /// </summary>
        private ILisLogger logger;

        /// <summary>
        /// 转换器。
        /// </summary>
        private ILisObjectConvertor convertorInternal;

        /// <summary>
        /// 检测完成时事件，返回操作结果。
        /// </summary>
        public event EventHandler<CellaVisionDmProxyOperationEventArgs> PingFinished;

        /// <summary>
        /// 查询完成时事件，返回操作结果。
        /// </summary>
        public event EventHandler<CellaVisionDmProxyOperationEventArgs> QueryFinished;

        /// <summary>
        /// 发送结果完成时事件，返回操作结果。
        /// </summary>
        public event EventHandler<CellaVisionDmProxyOperationEventArgs> SendResultFinished;

        /// <summary>
        /// 发送测试消息完成时事件，返回操作结果。
        /// </summary>
        public event EventHandler<CellaVisionDmProxyOperationEventArgs> SendTestMessageFinished;

        /// <summary>
        /// Worker for tcp connection.
        /// </summary>
        private ShortConnectionTcpWorker worker = ShortConnectionTcpWorker.Default;

        /// <summary>
        /// The encoding.
        /// </summary>
        private Encoding encoding = CellaVisionEncodings.GetEncodingOrDefault(CellaVisionEncodings.DefaultEncoding);

        /// <summary>
        /// Only the profiler is set here; the logger and convertor stay null until SetLogAdapter
        /// and SetConvertor are called, and without a convertor every transaction except Ping ends
        /// with LisEnvironmentInvalid.
        /// </summary>
        public CellaVisionDmProxy()
        {
            // The factory instance is asked for a fresh profiler per proxy, so the Notify helpers
            // below report to this object's own profiler.
            this.profiler = CellaVisionDmProxyProfilerFactory.Instance.Create();
        }

        /// <summary>
        /// Gets profiler.
        /// </summary>
        public ICellaVisionDmProxyProfiler Profiler
        {
            // Returns the profiler passed to TcpStreamWithProfiler and notified at transaction
            // milestones; it can be null only if the factory returned null, which the Notify
            // helpers tolerate.
            get
            {
                return this.profiler;
            }
        }

        /// <summary>
        /// Sets worker.
        /// </summary>
        /// <param name="srcWorker">The worker.</param>
        public void SetWorker(ShortConnectionTcpWorker srcWorker)
        {
            // No lock or null check: a null worker makes the next Begin call throw when it reads
            // Cancellation, while transactions already started keep the worker they copied.
            this.worker = srcWorker;
        }

        /// <summary>
        /// Sets logger.
        /// </summary>
        /// <param name="srcLogger">The logger adapter.</param>
        public void SetLogAdapter(ILisLogger srcLogger)
        {
            // A null logger is passed on unchanged to LisRecorder, TcpStream and the profiled
            // stream on every later transaction.
            this.logger = srcLogger;
        }

        /// <summary>
        /// 获取编码。
        /// </summary>
        /// <returns>返回当前编码。</returns>
        public Encoding GetEncoding()
        {
            // Locking on this pairs with SetEncoding so a transaction thread reads either the old
            // or the new encoding as a whole.
            lock (this)
            {
                return this.encoding;
            }
        }

        /// <summary>
        /// 设置该对象的编码，编码为空时不做修改。
        /// </summary>
        /// <param name="srcEncoding">编码。</param>
        public void SetEncoding(Encoding srcEncoding)
        {
            lock (this)
            {
                // A null argument leaves the previous encoding in place, so GetEncoding returns
                // non-null as long as the default from CellaVisionEncodings was non-null.
                if (srcEncoding == null)
                {
                    return;
                }

                // Transactions already running keep the encoding they read at start; only later
                // transactions see this one.
                this.encoding = srcEncoding;
            }
        }

        /// <summary>
        /// Sets the convertor adapter.
        /// </summary>
        /// <param name="srcConvertor">LisObjectConvertor.</param>
        public void SetConvertor(ILisObjectConvertor srcConvertor)
        {
            // The stored convertor is never used directly by a transaction; NewConvertor hands
            // each one the object returned by Clone.
            this.convertorInternal = srcConvertor;
        }

        /// <summary>
        /// 开始检测是否可以连接设备。
        /// </summary>
        /// <param name="ip">IP 地址。</param>
        /// <param name="port">端口。</param>
        public void BeginPing(string ip, int port)
        {
            // Copying the field once makes Cancellation and ExecuteAsynchronously come from the
            // same worker even if SetWorker replaces it in between.
            ShortConnectionTcpWorker worker = this.worker;
            // Ping needs no state, so null is passed; the worker's shared cancellation source is
            // handed over along with the target address.
            worker.ExecuteAsynchronously(worker.Cancellation, ip, port, this.Ping, null);
        }

        /// <summary>
        /// 开始执行查询。
        /// </summary>
        /// <param name="ip">IP 地址。</param>
        /// <param name="port">端口。</param>
        /// <param name="query">查询对象。</param>
        public void BeginQuery(string ip, int port, object query)
        {
            // The query object travels as the entry state and reaches EncodeAndGenerateSendFrames
            // unchanged.
            ShortConnectionTcpWorker worker = this.worker;
            worker.ExecuteAsynchronously(worker.Cancellation, ip, port, this.Query, query);
        }

        /// <summary>
        /// 开始发送结果。
        /// </summary>
        /// <param name="ip">IP 地址。</param>
        /// <param name="port">端口。</param>
        /// <param name="result">结果。</param>
        public void BeginSendResult(string ip, int port, object result)
        {
            // The result object is carried as entry state exactly as in BeginQuery; only the
            // callback differs.
            ShortConnectionTcpWorker worker = this.worker;
            worker.ExecuteAsynchronously(worker.Cancellation, ip, port, this.SendResult, result);
        }

        /// <summary>
        /// begin to send test message.
        /// </summary>
        /// <param name="ip">The ip address.</param>
        /// <param name="port">The port.</param>
        /// <param name="records">The records to send.</param>
        /// <param name="waitAck">The flag to wait for ack.</param>
        public void BeginSendTestMessage(string ip, int port, List<string> records, bool waitAck)
        {
            // Records and the ack flag are bundled so SendTestMessage can read both from the
            // single state slot and return the same object in its event.
            ShortConnectionTcpWorker worker = this.worker;
            worker.ExecuteAsynchronously(
                worker.Cancellation,
                ip,
                port,
                this.SendTestMessage,
                new TestMessageTransaction { Records = records, WaitAck = waitAck });
        }

        /// <summary>
        /// 真正执行检测工作。
        /// </summary>
        /// <param name="entry">The work entry.</param>
        /// <param name="connectException">Exception.</param>
        internal void Ping(ShortConnectionTcpWorkerEntry entry, Exception connectException)
        {
            // Both values are set before the try so the finally block can log and report them even
            // when a step returns or throws early.
            string logIdentifier = string.Empty;
            LisErrorCode error = LisErrorCode.Unknown;

            // Ping only checks that the peer answers an ENQ with some bytes; it never inspects
            // what those bytes are and builds no frames.
            try
            {
                // A null entry gives a null client, which CheckConnectOK turns into CreateStream
                // rather than an exception.
                TcpClient client = entry == null ? null : entry.Client;
                logIdentifier = GetLogIdentifier(client);
                error = this.CheckConnectOK(client, connectException);
                if (error != LisErrorCode.Success)
                {
                    LisRecorder.RecordInfo(this.logger, "CDMS({0}).connect fail.", logIdentifier);
                    return;
                }

                // The using block disposes the stream on every exit, including the early return
                // after a failed ENQ write.
                using (TcpStream stream = new TcpStream(this.logger, client))
                {
                    // If ENQ cannot be written, Ping returns without the read or the closing EOT,
                    // and the write error becomes the result.
                    LisErrorCode sentEnq = stream.WriteByteWithLog(AstmKeyWord.CtrllEnq);
                    if (sentEnq != LisErrorCode.Success)
                    {
                        error = sentEnq;
                        return;
                    }

                    // The 1024 passed to CacheBuffer and the 20000 passed to ReadFromStream are
                    // handed over as they stand; the code here relies only on the read result
                    // being above zero.
                    CacheBuffer buffer = new CacheBuffer(1024);
                    int readResult = buffer.ReadFromStream(stream, 20000);
                    LisErrorCode readError = stream.LastErrorCode;
                    // Example: readResult 0 with LastErrorCode Success yields TimeOutError;
                    // readResult 0 with a stream error yields that error; any positive count
                    // yields Success.
                    LisErrorCode readOpError = readResult > 0 ? LisErrorCode.Success :
                        (readError != LisErrorCode.Success ? readError : LisErrorCode.TimeOutError);

                    // EOT is written even when the read failed, so the peer's session is closed
                    // whatever answer came back.
                    LisErrorCode sentEot = stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
                    // A read failure outranks the EOT outcome; the EOT write error is reported
                    // only when the read succeeded.
                    error = readOpError != LisErrorCode.Success ? readOpError : sentEot;
                }
            }
            finally
            {
                LisRecorder.RecordInfo(this.logger, "CDMS({0}).Ping:finished, error is {1}.", logIdentifier, error);
                // The event args carry no object for Ping, only the final error code, raised on
                // every path including an exception.
                DelegateHelper.RaiseEvent(this.PingFinished, this, new CellaVisionDmProxyOperationEventArgs(null, error));
            }
        }

        /// <summary>
        /// 真正执行查询工作。
        /// </summary>
        /// <param name="entry">The work entry, its state is the query object.</param>
        /// <param name="connectException">Exception.</param>
        internal void Query(ShortConnectionTcpWorkerEntry entry, Exception connectException)
        {
            // Unknown is what subscribers receive if an exception escapes before any error value
            // is assigned.
            string logIdentifier = string.Empty;
            LisErrorCode error = LisErrorCode.Unknown;

            try
            {
                TcpClient client = entry == null ? null : entry.Client;
                // The cancellation source lets EstablishConnection and SendMessage cut their retry
                // sleeps short.
                CancellationTokenSource cancellation = entry == null ? null : entry.Cancellation;
                logIdentifier = GetLogIdentifier(client);
                // entry.State is read further down only after this check passes, which needs a
                // non-null client and so a non-null entry.
                error = this.CheckConnectOK(client, connectException);
                if (error != LisErrorCode.Success)
                {
                    LisRecorder.RecordInfo(this.logger, "CDMS({0}).query:no connect.", logIdentifier);
                    return;
                }

                // Encoding and convertor are captured once so the whole transaction uses one
                // consistent pair even if the setters run meanwhile.
                Encoding encoding = this.GetEncoding();
                // A fresh clone per transaction keeps concurrent transactions from sharing the
                // convertor object held in convertorInternal.
                ILisObjectConvertor convertor = this.NewConvertor();
                if (encoding == null || convertor == null)
                {
                    LisRecorder.RecordInfo(
                        this.logger,
                        "CDMS({0}).query:prepare fail, encoding is {1}, convertor is {2}.",
                        logIdentifier,
                        encoding,
                        convertor);
                    error = LisErrorCode.LisEnvironmentInvalid;
                    return;
                }

                // Notify profiler anyway
                this.NotifyProfilerEnterTransaction();

                // The profiled stream reports traffic to the profiler; it wraps the same client
                // the connect check just approved.
                using (TcpStreamWithProfiler stream = new TcpStreamWithProfiler(this.profiler, this.logger, client))
                {
                    // The controller receives this proxy so it can call back into it, and the
                    // encoding so it can turn text into bytes and back.
                    CellaVisionDmProxyProtocolController streamController =
                        new CellaVisionDmProxyProtocolController(this, stream, encoding);
                    CacheBuffer buffer = new CacheBuffer(1024);

                    // EnQ and Ack
                    LisErrorCode established = this.EstablishConnection(cancellation, streamController, stream, buffer);
                    // Any failure here, including a user cancel during the ENQ retry sleep, ends
                    // the transaction before a frame is built.
                    if (established != LisErrorCode.Success)
                    {
                        error = established;
                        return;
                    }

                    // Query and preps.
                    IList<AstmSendFrameRecord> records = streamController.EncodeAndGenerateSendFrames(
                        convertor,
                        entry.State);
                    // A null frame list means the convertor could not turn the state into a
                    // message; ObjectToMessage is reported and nothing is sent.
                    if (records == null)
                    {
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}) encode fail.", logIdentifier);
                        error = LisErrorCode.ObjectToMessage;
                        return;
                    }

                    // SendMessage writes every frame, waits for ACK after each, and closes with
                    // EOT; the same buffer is reused after EstablishConnection.
                    LisErrorCode send = this.SendMessage(cancellation, streamController, records, stream, buffer);
                    if (send != LisErrorCode.Success)
                    {
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}) send fail.", logIdentifier);
                        error = send;
                        return;
                    }

                    // The profiler is told before the wait starts, so it sees the moment sending
                    // ended and the reply wait began.
                    this.NotifyProfilerQueryBeginWaitResponse();
                    object queryObject = null;
                    // WaitObject reads the peer's reply within LisTimeout.ThirtySeconds and uses
                    // the cloned convertor to decode it into queryObject.
                    LisErrorCode result = streamController.WaitObject(convertor, LisTimeout.ThirtySeconds, out queryObject);
                    LisRecorder.RecordInfo(this.logger, "CDMS({0}) wait object, result is {1}.", logIdentifier, result);

                    bool gotObject = queryObject != null;
                    // EOT is written only when no object came back; when an object arrived, no
                    // extra EOT is sent here.
                    LisErrorCode eot = gotObject ? LisErrorCode.Success : stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
                    // Example: a timed-out wait followed by a successful EOT reports the wait
                    // error; a successful wait with no object reports the EOT write result.
                    error = result != LisErrorCode.Success ? result : eot;
                }
            }
            finally
            {
                LisRecorder.RecordInfo(this.logger, "CDMS({0}).Query:finished, error is {1}.", logIdentifier, error);
                // Only the error is published; a decoded queryObject is not placed in the event
                // args.
                DelegateHelper.RaiseEvent(this.QueryFinished, this, new CellaVisionDmProxyOperationEventArgs(null, error));
            }
        }

        /// <summary>
        /// 真正执行发送结果工作。
        /// </summary>
        /// <param name="entry">The work entry, its state is the result.</param>
        /// <param name="connectException">Exception.</param>
        internal void SendResult(ShortConnectionTcpWorkerEntry entry, Exception connectException)
        {
            string logIdentifier = string.Empty;
            LisErrorCode error = LisErrorCode.Unknown;

            try
            {
                // SendResult mirrors Query up to SendMessage but never waits for a reply, so
                // success means every frame was acknowledged and EOT was written.
                TcpClient client = entry == null ? null : entry.Client;
                CancellationTokenSource cancellation = entry == null ? null : entry.Cancellation;
                logIdentifier = GetLogIdentifier(client);
                error = this.CheckConnectOK(client, connectException);
                if (error != LisErrorCode.Success)
                {
                    LisRecorder.RecordInfo(this.logger, "CDMS({0}) send result:no connect.", logIdentifier);
                    return;
                }

                // The encoding is read under the lock once and reused for the whole exchange.
                Encoding encoding = this.GetEncoding();
                ILisObjectConvertor convertor = this.NewConvertor();
                if (encoding == null || convertor == null)
                {
                    LisRecorder.RecordInfo(
                        this.logger,
                        "CDMS({0}).SendResult:prepare fail, encoding is {1}, convertor is {2}.",
                        logIdentifier,
                        encoding,
                        convertor);
                    error = LisErrorCode.LisEnvironmentInvalid;
                    return;
                }

                // Notify profiler anyway
                this.NotifyProfilerEnterTransaction();

                // Disposal of the stream ends this short connection whether sending succeeded or
                // not.
                using (TcpStreamWithProfiler stream = new TcpStreamWithProfiler(this.profiler, this.logger, client))
                {
                    CellaVisionDmProxyProtocolController streamController = new CellaVisionDmProxyProtocolController(this, stream, encoding);
                    CacheBuffer buffer = new CacheBuffer(1024);

                    // EnQ and Ack
                    LisErrorCode established = this.EstablishConnection(cancellation, streamController, stream, buffer);
                    if (established != LisErrorCode.Success)
                    {
                        error = established;
                        return;
                    }

                    // Result and preps.
                    IList<AstmSendFrameRecord> records = streamController.EncodeAndGenerateSendFrames(
                        convertor,
                        entry.State);
                    // Null frames mean the result object could not be encoded; no bytes beyond the
                    // handshake have been written at this point.
                    if (records == null)
                    {
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}) encode fail.", logIdentifier);
                        error = LisErrorCode.ObjectToMessage;
                        return;
                    }

                    LisErrorCode send = this.SendMessage(cancellation, streamController, records, stream, buffer);
                    // The send outcome is stored before the check so the finally block reports it
                    // in both branches.
                    error = send;
                    if (error != LisErrorCode.Success)
                    {
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}).SendResult send fail, sendError is {1}.", logIdentifier, send);
                        return;
                    }
                }
            }
            finally
            {
                LisRecorder.RecordInfo(this.logger, "CDMS({0}).SendResult:finished, error is {1}.", logIdentifier, error);
                // Subscribers learn only success or the failing code; the result object is not
                // returned in the args.
                DelegateHelper.RaiseEvent(this.SendResultFinished, this, new CellaVisionDmProxyOperationEventArgs(null, error));
            }
        }

        /// <summary>
        /// Send the test message.
        /// </summary>
        /// <param name="entry">The work entry.</param>
        /// <param name="connectException">Exception.</param>
        internal void SendTestMessage(ShortConnectionTcpWorkerEntry entry, Exception connectException)
        {
            // Declared outside the try so the finally block can hand the same transaction object
            // back in the event.
            TestMessageTransaction transaction = null;
            string logIdentifier = string.Empty;
            LisErrorCode error = LisErrorCode.Unknown;

            try
            {
                // A state of any other type gives null here; the code below then treats it as
                // having no records and not waiting for an ack.
                transaction = entry == null ? null : entry.State as TestMessageTransaction;
                TcpClient client = entry == null ? null : entry.Client;
                CancellationTokenSource cancellation = entry == null ? null : entry.Cancellation;
                logIdentifier = GetLogIdentifier(client);
                // A failed connection still reports the transaction object, because transaction is
                // assigned before this check.
                error = this.CheckConnectOK(client, connectException);
                if (error != LisErrorCode.Success)
                {
                    LisRecorder.RecordInfo(this.logger, "CDMS({0}).send test message:no connect.", logIdentifier);
                    return;
                }

                Encoding encoding = this.GetEncoding();
                ILisObjectConvertor convertor = this.NewConvertor();
                if (encoding == null || convertor == null)
                {
                    LisRecorder.RecordInfo(
                        this.logger,
                        "CDMS({0}).send test message:prepare fail, encoding is {1}, convertor is {2}.",
                        logIdentifier,
                        encoding,
                        convertor);
                    error = LisErrorCode.LisEnvironmentInvalid;
                    return;
                }

                // Notify profiler anyway
                this.NotifyProfilerEnterTransaction();

                using (TcpStreamWithProfiler stream = new TcpStreamWithProfiler(this.profiler, this.logger, client))
                {
                    CellaVisionDmProxyProtocolController streamController = new CellaVisionDmProxyProtocolController(this, stream, encoding);
                    CacheBuffer buffer = new CacheBuffer(1024);

                    // EnQ and Ack
                    LisErrorCode established = this.EstablishConnection(cancellation, streamController, stream, buffer);
                    if (established != LisErrorCode.Success)
                    {
                        error = established;
                        return;
                    }

                    // Each record string is encoded separately with the captured encoding; a
                    // missing transaction or null record list gives null instead of a list.
                    List<byte[]> bytes = transaction == null || transaction.Records == null ? null :
                        transaction.Records.Select((string r) => { return encoding.GetBytes(r); }).ToList();
                    // The byte blocks are cut into frame records with 240 as the split size,
                    // skipping the convertor-based encoding that Query and SendResult use.
                    IList<AstmSendFrameRecord> records = streamController.Split(bytes, 240);
                    // A null split result is reported as ObjectToMessage, the same code used when
                    // object encoding fails.
                    if (records == null)
                    {
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}) encode fail.", logIdentifier);
                        error = LisErrorCode.ObjectToMessage;
                        return;
                    }

                    // The frames go through the same per-frame ACK and retry logic as query and
                    // result messages.
                    LisErrorCode send = this.SendMessage(cancellation, streamController, records, stream, buffer);
                    if (send != LisErrorCode.Success)
                    {
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}) send fail.", logIdentifier);
                        error = send;
                        return;
                    }

                    // Without a transaction the flag defaults to false, so the exchange ends after
                    // the EOT that SendMessage already wrote.
                    bool waitAck = transaction == null ? false : transaction.WaitAck;
                    if (!waitAck)
                    {
                        // Success here means every frame was acknowledged; no reply from the peer
                        // is expected.
                        error = LisErrorCode.Success;
                    }
                    else
                    {
                        this.NotifyProfilerQueryBeginWaitResponse();
                        object resultObject = null;
                        // When an ack is requested, the reply is decoded with the cloned
                        // convertor, but only its presence affects the outcome.
                        LisErrorCode result = streamController.WaitObject(convertor, LisTimeout.ThirtySeconds, out resultObject);
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}) wait object, result is {1}.", logIdentifier, result);
                        bool gotObject = resultObject != null;
                        // As in Query, EOT is written only when no object arrived, and a wait
                        // error outranks the EOT result.
                        LisErrorCode eot = gotObject ? LisErrorCode.Success : stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
                        error = result != LisErrorCode.Success ? result : eot;
                    }
                }
            }
            finally
            {
                LisRecorder.RecordInfo(this.logger, "CDMS({0}).SendTestMessage:finished, error is {1}.", logIdentifier, error);
                // Unlike the other Finished events, this one carries the transaction so a
                // subscriber can tell which records the outcome belongs to.
                DelegateHelper.RaiseEvent(
                    this.SendTestMessageFinished,
                    this,
                    new CellaVisionDmProxyOperationEventArgs(transaction, error));
            }
        }

        /// <summary>
        /// Notify LIS that all bytes of last message are got.
        /// </summary>
        /// <param name="rawMessage">The last message.</param>
        internal void NotifyGotLastMessageOK(byte[] rawMessage)
        {
            // The protocol controller is constructed with this proxy, and this internal entry
            // point passes completed raw bytes to the profiler.
            this.NotifyProfilerGotMessage(rawMessage);
        }

        /// <summary>
        /// Get the identifier for log.
        /// </summary>
        /// <param name="controller">The protocol controller.</param>
        /// <returns>The log identifier.</returns>
        private static string GetLogIdentifier(ProtocolController controller)
        {
            // Resolves the client through the controller's stream when it is a TcpStream; any
            // other stream type or a null controller yields a null client.
            TcpStream stream = controller == null ? null : controller.Stream as TcpStream;
            TcpClient client = stream == null ? null : stream.Client;
            return GetLogIdentifier(client);
        }

        /// <summary>
        /// Get the identifier for log.
        /// </summary>
        /// <param name="client">The tcp client.</param>
        /// <returns>The log identifier.</returns>
        private static string GetLogIdentifier(TcpClient client)
        {
            IPEndPoint localEndPoint = NetworkHelper.GetLocalEndPoint(client);
            IPEndPoint remoteEndPoint = NetworkHelper.GetRemoteEndPoint(client);
            return string.Format("{0} -> {1}", localEndPoint, remoteEndPoint);
        }

        /// <summary>
        /// Sleep for some time.
        /// </summary>
        /// <param name="cancellation">The cancellation.</param>
        /// <param name="timeout">The time to sleep.</param>
        /// <param name="isCancelled">Indicate cancelled signal is got.</param>
        private static void Sleep(CancellationTokenSource cancellation, int timeout, out bool isCancelled)
        {
            // Reset first so the caller sees false whenever no cancellation source is available.
            isCancelled = false;

            // Without a cancellation source the full interval is slept and nothing can interrupt
            // it.
            if (cancellation == null)
            {
                Thread.Sleep(timeout);
                return;
            }

            // The result of ThreadHelper.WaitOne on the token's wait handle is taken directly as
            // the cancelled flag, so a cancel ends the wait early.
            isCancelled = ThreadHelper.WaitOne(cancellation.Token.WaitHandle, timeout);
        }

        /// <summary>
        /// Check conection is ok.
        /// </summary>
        /// <param name="client">The tcp client.</param>
        /// <returns>The error code.</returns>
        private LisErrorCode CheckConnectOK(TcpClient client, Exception exception)
        {
            // The socket is read through client.Client, so a null client or a client without a
            // socket both count as not connected.
            Socket socket = client == null ? null : client.Client;
            // Connected reflects the socket state as of its last operation, so a peer that dropped
            // the link later is caught only by the following writes and reads.
            bool connected = socket != null && socket.Connected;
            if (connected)
            {
                return LisErrorCode.Success;
            }

            // The exception from the connect attempt is logged only on failure; it may be null
            // when the socket simply is not connected.
            this.CheckAndRecordException(exception);
            // Every connect failure maps to CreateStream, whatever the underlying cause.
            return LisErrorCode.CreateStream;
        }

        /// <summary>
        /// Notify profiler of LIS that the last messag eis complete.
        /// </summary>
        /// <param name="rawMessage">The raw message, bytes read from device.</param>
        private void NotifyProfilerGotMessage(byte[] rawMessage)
        {
            // The field is copied so the null check and the call use the same reference.
            var currentProfiler = this.profiler;
            // The notification runs only when a profiler exists; the raw bytes are passed on as
            // received.
            CodeSnippets.ExecuteIf(
                currentProfiler != null,
                () =>
                {
                    currentProfiler.NotifyGotMessage(this, rawMessage);
                });
        }

        /// <summary>
        /// Notify profiler of LIS that new data transaction enetered.
        /// </summary>
        private void NotifyProfilerEnterTransaction()
        {
            // Called once per transaction, before the stream is created, so the profiler counts
            // transactions even when the handshake later fails.
            var currentProfiler = this.profiler;
            if (currentProfiler != null)
            {
                currentProfiler.NotifyEnterTransaction(this);
            }
        }

        /// <summary>
        /// Notify profiler of LIS that query message is sent complete and wait for response.
        /// </summary>
        private void NotifyProfilerQueryBeginWaitResponse()
        {
            // Called only by Query and by SendTestMessage when it waits for an ack, just before
            // WaitObject.
            var currentProfiler = this.profiler;
            if (currentProfiler != null)
            {
                currentProfiler.NotifyBeginWaitQueryResponse(this);
            }
        }

        /// <summary>
        /// Check and record exception.
        /// </summary>
        /// <param name="exception">The exception to check.</param>
        private void CheckAndRecordException(Exception exception)
        {
            // A null exception logs nothing, which is the case when the connect succeeded but the
            // socket no longer reports connected.
            if (exception != null)
            {
                LisRecorder.RecordInfo(this.logger, exception);
            }

            // For socket failures the native error code is also logged, as it can be more specific
            // than the message.
            SocketException socketException = exception as SocketException;
            if (socketException != null)
            {
                LisRecorder.RecordInfo(this.logger, "socket error code is {0}.", socketException.ErrorCode);
            }
        }

        /// <summary>
        /// Converts from shared convertor of LisObjectConvertor for single instace of convertor.
        /// </summary>
        /// <returns>The single instance of convertor.</returns>
        private ILisObjectConvertor NewConvertor()
        {
            // Read once into a local so the null check and Clone act on the same instance even if
            // SetConvertor runs concurrently.
            ILisObjectConvertor convertor = this.convertorInternal;
            // The cast assumes Clone returns an ILisObjectConvertor; a null stored convertor
            // yields null, which callers turn into LisEnvironmentInvalid.
            return convertor == null ? null : (ILisObjectConvertor)convertor.Clone();
        }

        /// <summary>
        /// Create connection as data sender.
        /// </summary>
        /// <param name="cancellation">Cancellation.</param>
        /// <param name="controller">The stream controller.</param>
        /// <param name="stream">The stream.</param>
        /// <param name="buffer">The buffer.</param>
        /// <returns>Result.</returns>
        private LisErrorCode EstablishConnection(
            CancellationTokenSource cancellation,
            CellaVisionProtocolController controller,
            TcpStream stream,
            CacheBuffer buffer)
        {
            // Missing parts are reported as StreamDisposed without writing anything to the peer.
            if (controller == null || stream == null || buffer == null)
            {
                return LisErrorCode.StreamDisposed;
            }

            // Only ACK and NAK are recognised while reading the ENQ reply; any other byte leads to
            // the shorter one-second wait.
            byte[] expectedControlCharacters = new byte[2];
            expectedControlCharacters[0] = AstmKeyWord.CtrllAck;
            expectedControlCharacters[1] = AstmKeyWord.CtrllNak;
            // retryTime only labels log lines and sleep reasons; it does not limit the loop.
            int retryTime = 0;
            // The loop exits only on a write or read error, an empty reply, an ACK, or a cancel
            // during the wait between attempts.
            while (true)
            {
                // Stale bytes from the previous attempt are dropped so the next reply is judged on
                // its own.
                buffer.Discard();
                // Each attempt starts with a fresh ENQ; a write failure ends the handshake with
                // that error.
                LisErrorCode senENQ = stream.WriteByteWithLog(AstmKeyWord.CtrllEnq);
                LisRecorder.RecordInfo(this.logger, "CDMS({0}.send ENQ({1}) with result {2}.", GetLogIdentifier(stream.Client), retryTime, senENQ);
                if (senENQ != LisErrorCode.Success)
                {
                    return senENQ;
                }

                string reason = string.Format("ENQ({0})", retryTime);
                // The read waits up to LisTimeout.FifteenSeconds; the reason string tags the
                // attempt, e.g. "ENQ(2)" on the third try.
                LisErrorCode read = controller.ReadStreamUntilProcessFinish(
                    reason,
                    buffer,
                    stream,
                    LisTimeout.FifteenSeconds,
                    null);
                if (read != LisErrorCode.Success)
                {
                    return read;
                }

                // A successful read that produced no bytes counts as no answer within the timeout.
                int readCount = buffer.Count;
                if (readCount <= 0)
                {
                    LisRecorder.RecordInfo(this.logger, "CDMS({0}) no ENQ({1}) replay got.", GetLogIdentifier(stream.Client), retryTime);
                    // EOT is sent before giving up so the peer can leave its receive state; the
                    // result of this write is not checked.
                    stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
                    return LisErrorCode.TimeOutError;
                }

                // The controller looks for one of the expected control bytes among the readCount
                // bytes buffered.
                byte expectedControlCharacter = controller.ReadControlCharacter(buffer, readCount, expectedControlCharacters);
                if (expectedControlCharacter == AstmKeyWord.CtrllAck)
                {
                    LisRecorder.RecordInfo(this.logger, "CDMS({0}) read ACK({1}), establish success", GetLogIdentifier(stream.Client), retryTime);
                    return LisErrorCode.Success;
                }

                // NAK leads to a LisTimeout.TenSeconds wait, anything else to
                // LisTimeout.OneSecond; a cancel during that wait sends EOT and returns
                // UserAborted.
                LisErrorCode sleepResult = this.SleepWhenEnqUnexpected(
                    cancellation,
                    stream,
                    retryTime,
                    expectedControlCharacter == AstmKeyWord.CtrllNak);
                if (sleepResult != LisErrorCode.Success)
                {
                    return sleepResult;
                }

                // Counted only after a wait that was not cancelled, so log lines show 0, 1, 2 for
                // consecutive attempts.
                retryTime++;
            }
        }

        /// <summary>
        /// Send message.
        /// </summary>
        /// <param name="cancellation">Cancellation.</param>
        /// <param name="controller">The stream controller.</param>
        /// <param name="frames">The frames to send.</param>
        /// <param name="stream">The stream.</param>
        /// <param name="buffer">The buffer.</param>
        /// <returns>The error code.</returns>
        private LisErrorCode SendMessage(
            CancellationTokenSource cancellation,
            CellaVisionProtocolController controller,
            IList<AstmSendFrameRecord> frames,
            TcpStream stream,
            CacheBuffer buffer)
        {
            // A null frame list or helper is reported as StreamDisposed before any frame is
            // written.
            if (controller == null || frames == null || stream == null || buffer == null)
            {
                return LisErrorCode.StreamDisposed;
            }

            // Numbering starts at 1 and advances once per frame, so a retried frame is resent with
            // the same number.
            int frameIndex = 1;
            // Only ACK and EOT are recognised here; a NAK or other byte is treated as an
            // unrecognised reply.
            byte[] controlCharacters = new byte[2] { AstmKeyWord.CtrllAck, AstmKeyWord.CtrllEot };
            string logIdentifier = GetLogIdentifier(stream.Client);
            // Frames go strictly in list order, and the next is sent only after the previous got
            // an ACK.
            foreach (AstmSendFrameRecord record in frames)
            {
                bool sent = false;
                int retryTime;
                // Each frame gets at most six attempts, retryTime 0 through 5.
                for (retryTime = 0; retryTime < 6; retryTime++)
                {
                    // Clearing the buffer keeps a late reply to an earlier attempt from being read
                    // as the answer to this one.
                    buffer.Discard();

                    // 构造帧并发送.
                    LisErrorCode sentFrame = this.SendFrame(controller, stream, frameIndex, record);
                    // A write failure ends the whole message at once with no retry and no EOT.
                    if (sentFrame != LisErrorCode.Success)
                    {
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}, write frame fail", logIdentifier);
                        return sentFrame;
                    }

                    // 读取返回.
                    string reason = string.Format("Frame retry({0})", retryTime);
                    // The reply to each frame is read within LisTimeout.FifteenSeconds; read
                    // errors abort the message.
                    LisErrorCode read = controller.ReadStreamUntilProcessFinish(
                        reason,
                        buffer,
                        stream,
                        LisTimeout.FifteenSeconds,
                        null);
                    if (read != LisErrorCode.Success)
                    {
                        return read;
                    }

                    int readCount = buffer.Count;
                    if (readCount <= 0)
                    {
                        LisRecorder.RecordInfo(this.logger, "CDMS({0}) no Frame ({1}) replay got.", logIdentifier, retryTime);
                        // An empty reply aborts the whole message after sending EOT, without using
                        // the remaining attempts.
                        stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
                        return LisErrorCode.TimeOutError;
                    }

                    // The controller picks out ACK or EOT from the buffered reply; only ACK marks
                    // the frame as delivered.
                    byte expectedControlCharacter = controller.ReadControlCharacter(buffer, readCount, controlCharacters);
                    if (expectedControlCharacter == AstmKeyWord.CtrllAck)
                    {
                        sent = true;
                        break;
                    }

                    // A reply other than ACK or EOT returns at once with no wait, so the frame is
                    // resent straight away; EOT causes a long wait first.
                    LisErrorCode sleepResult = this.SleepWhenSendFrameUnexpected(
                        cancellation,
                        stream,
                        expectedControlCharacter == AstmKeyWord.CtrllEot);
                    if (sleepResult != LisErrorCode.Success)
                    {
                        return sleepResult;
                    }
                }

                // The number advances before the check, but the failed path returns right after,
                // so it matters only for the next frame.
                frameIndex++;
                // After six attempts without ACK the loop ends with retryTime 6, which is the
                // value logged below.
                if (!sent)
                {
                    LisRecorder.RecordInfo(this.logger, "CDMS({0}) Frame ({1}) send fail.", logIdentifier, retryTime);
                    // EOT is written before returning MoreNak, with its write result ignored.
                    stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
                    return LisErrorCode.MoreNak;
                }
            }

            // EOT.
            LisErrorCode eot = stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
            // All frames were acknowledged; a failed closing EOT is still reported as the
            // message's error.
            if (eot != LisErrorCode.Success)
            {
                LisRecorder.RecordInfo(this.logger, "CDMS({0}) eot fail.", logIdentifier);
                return eot;
            }

            return LisErrorCode.Success;
        }

        /// <summary>
        /// Send frame.
        /// </summary>
        /// <param name="controller">The stream controller.</param>
        /// <param name="stream">The stream.</param>
        /// <param name="frameIndex">The index of frame.</param>
        /// <param name="record">The frame content.</param>
        /// <returns>Result.</returns>
        private LisErrorCode SendFrame(
            CellaVisionProtocolController controller,
            TcpStream stream,
            int frameIndex,
            AstmSendFrameRecord record)
        {
            // Guards the two helpers SendFrame uses; a null record is passed on to the controller
            // unchecked.
            if (controller == null || stream == null)
            {
                return LisErrorCode.StreamDisposed;
            }

            string logIdentifier = GetLogIdentifier(stream.Client);
            // The running frame index is turned into the protocol frame number by
            // AstmProtocolController.ToFrameNo.
            byte frameNumber = AstmProtocolController.ToFrameNo(frameIndex);
            // The controller returns the frame as several byte blocks, or null when the record
            // cannot be packed.
            List<byte[]> bytesList = controller.ToSendFrame(frameNumber, record);
            if (bytesList == null)
            {
                LisRecorder.RecordInfo(this.logger, "CDMS({0}) failed to pack send frame.", logIdentifier);
                return LisErrorCode.ObjectToMessage;
            }

            // The blocks are joined in order into one array so the frame goes out in a single
            // write and is logged as one piece.
            List<byte> wholeFrame = new List<byte>();
            bytesList.ForEach(p => wholeFrame.AddRange(p));
            byte[] frameBytes = wholeFrame.ToArray();

            // 写入本帧.
            LisRecorder.RecordWriteData(this.logger, frameBytes, 0, frameBytes.Length);
            // The stream's own error code is returned; failure is logged before returning.
            LisErrorCode sentFrame = stream.Write(frameBytes, 0, frameBytes.Length);
            LisRecorder.RecordInfoIf(sentFrame != LisErrorCode.Success, this.logger, "CDMS({0}) send fail, error is {1}.", logIdentifier, sentFrame);
            return sentFrame;
        }

        /// <summary>
        /// Sleep when connection is re-established.
        /// </summary>
        /// <param name="cancellation">The cancellation.</param>
        /// <param name="stream">The stream we are using.</param>
        /// <param name="retryTime">The retry time.</param>
        /// <param name="hasNak">The flag indicates we got NAK last time.</param>
        /// <returns>Eeror when EOT is sent.</returns>
        private LisErrorCode SleepWhenEnqUnexpected(
            CancellationTokenSource cancellation,
            TcpStream stream,
            int retryTime,
            bool hasNak)
        {
            // NAK gets the longer LisTimeout.TenSeconds wait; a reply with no recognised control
            // byte gets LisTimeout.OneSecond.
            int sleepInterval = hasNak ? LisTimeout.TenSeconds : LisTimeout.OneSecond;
            string reason = string.Format("ENQ({0}) sleep for {1}", retryTime, hasNak ? "NAK" : "NoCtrlCh");
            return this.SleepWithEot(reason, cancellation, sleepInterval, stream);
        }

        /// <summary>
        /// Sleep when frame is sent.
        /// </summary>
        /// <param name="cancellation">The cancellation.</param>
        /// <param name="stream">The stream we are using.</param>
        /// <param name="hasEot">The flag indicates we got EOT last time.</param>
        /// <returns>Eeror when EOT is sent.</returns>
        private LisErrorCode SleepWhenSendFrameUnexpected(
            CancellationTokenSource cancellation,
            TcpStream stream,
            bool hasEot)
        {
            // Only an EOT from the peer triggers a wait; any other unrecognised reply returns
            // Success with no delay.
            if (hasEot)
            {
                string reason = string.Format("CDMS({0} Frame got eot", GetLogIdentifier(stream.Client));
                // 150000 goes to Sleep, which Thread.Sleep reads as milliseconds (150 seconds)
                // when no cancellation source is set.
                return this.SleepWithEot(reason, cancellation, 150000, stream);
            }

            // Returning Success tells SendMessage to keep retrying the same frame.
            return LisErrorCode.Success;
        }

        /// <summary>
        /// Sleep, and then write eot.
        /// </summary>
        /// <param name="reason">The prefix of interruption error.</param>
        /// <param name="cancellation">The cancellation.</param>
        /// <param name="timeout">The time to sleep.</param>
        /// <param name="stream">The tcp stream.</param>
        /// <returns>The error code.</returns>
        private LisErrorCode SleepWithEot(
            string reason,
            CancellationTokenSource cancellation,
            int timeout,
            TcpStream stream)
        {
            bool cancelled = false;
            // The wait blocks the worker's thread; only a cancel on the source ends it early.
            Sleep(cancellation, timeout, out cancelled);

            if (cancelled)
            {
                LisRecorder.RecordInfo(
                    this.logger,
                    "CDMS({0}) {1} interrupted by user cancel",
                    GetLogIdentifier(stream.Client),
                    reason);
                // On cancel, EOT is written so the peer leaves the exchange, and UserAborted is
                // returned regardless of the write result.
                stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
                return LisErrorCode.UserAborted;
            }

            // A full, uncancelled wait returns Success, and the calling loop then retries.
            return LisErrorCode.Success;
        }

        /// <summary>
        /// The transaction.
        /// </summary>
        private class TestMessageTransaction
        {
            /// <summary>
            /// The flag to wait for ack.
            /// </summary>
            private bool waitAck;

            /// <summary>
            /// Gets or sets the messages to send.
            /// </summary>
            public List<string> Records
            {
                get
                {
                    // Starts as an empty list but is replaced by whatever BeginSendTestMessage
                    // passes, which may be null.
                    return this.records;
                }

                set
                {
                    // The caller's list is stored as given; later changes to that list show up
                    // when the records are encoded.
                    this.records = value;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether to wait for ack
            /// </summary>
            public bool WaitAck
            {
                get
                {
                    // False by default, so a transaction built without setting it ends right after
                    // the frames are acknowledged.
                    return this.waitAck;
                }

                set
                {
                    // When true, SendTestMessage waits for and decodes a reply object after the
                    // final EOT.
                    this.waitAck = value;
                }
            }

            /// <summary>
            /// The records.
            /// </summary>
            private List<string> records = new List<string>();
        }
    }
}

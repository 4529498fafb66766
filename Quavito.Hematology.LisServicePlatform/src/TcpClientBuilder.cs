/*
 * Outgoing-connection variant of the builder. OnBeginConnect creates a TcpClient and connects it
 * on a thread-pool thread, with an AyncResultWaiter standing in for the IAsyncResult. That same
 * thread then calls DoTcpClientConnectCallback, which takes the client back through EndConnect
 * (null if the attempt was aborted). Under the builder lock it wraps the client in an Idel
 * TcpStream and signals waiting Build calls, unless the current stream is still usable. A
 * connection whose local port matches a port registered by any builder is aborted.
 */
using System;
using System.Net.Sockets;
using Quavito.Hematology.Utility;
using System.Net;

namespace Quavito.Hematology.LisServicePlatform
{
    public class TcpClientBuilder : TcpBaseBuilder
    {
        #region properites
        /// <summary>
        /// Client of the connect in flight. It is cleared when the connect callback runs or when
        /// starting fails, and OnClose closes it.
        /// </summary>
        private TcpClient client;
        #endregion properites

        #region constructors
        public TcpClientBuilder(ILisLogger srcLogger, string strIP, int port)
            : base(srcLogger, strIP, port)
        {
            // A client needs a target address. The base constructor, which would map an empty IP
            // to IPAddress.Any, has already run by the time this check throws.
            if (string.IsNullOrEmpty(strIP))
            {
                throw new System.ArgumentNullException("strIP");
            }
        }
        #endregion constructors

        #region override methods
        /// <summary>
        /// Closes a client whose connect is still in flight. Socket errors are logged, and the base
        /// hook runs either way.
        /// </summary>
        protected override void OnClose()
        {
            try
            {
                if (this.client != null)
                {
                    this.client.Close();
                    this.client = null;
                }
            }
            catch (SocketException exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "TcpClientBuilder.Close get a \'SocketException\'");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            finally
            {
                base.OnClose();
            }

            LisRecorder.RecordInfo(this.internalLogger, "TcpClientBuilder.Disposed");
        }

        protected override void OnBeginConnect()
        {
            lock (this.SyncObject)
            {
                // Under the builder lock, nothing starts after Dispose or while an attempt is
                // pending, so at most one connect runs at a time.
                if (this.IsDisposed || this.IsConnectCreating)
                {
                    return;
                }

                this.BeginTcpClientConnect();
            }
        }
        #endregion override methods

        #region helper methods
        private void BeginTcpClientConnect()
        {
            try
            {
                TcpClient tclient = new TcpClient();
                LisRecorder.RecordInfo(this.internalLogger, "tcp client begin to connect.");
                // The pending flag and the client are set before the connect starts and rolled
                // back in each catch; unexpected exceptions are rethrown after the rollback.
                this.IsConnectCreating = true;
                this.client = tclient;
                this.BeginConnect(this.Address, this.Port, new AsyncCallback(this.DoTcpClientConnectCallback), tclient);
            }
            catch (SocketException exp)
            {
                this.IsConnectCreating = false;
                this.client = null;
                LisRecorder.RecordInfo(this.internalLogger, "BeginTcpClientConnect get a \'SocketException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (System.ObjectDisposedException exp)
            {
                this.IsConnectCreating = false;
                this.client = null;
                LisRecorder.RecordInfo(this.internalLogger, "BeginTcpClientConnect get a \'ObjectDisposedException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (System.Exception exp)
            {
                this.IsConnectCreating = false;
                this.client = null;
                LisRecorder.RecordInfo(this.internalLogger, exp);
                throw;
            }
        }

        private void DoTcpClientConnectCallback(IAsyncResult ar)
        {
            TcpClient tclient = null;
            try
            {
                LisRecorder.RecordInfo(this.internalLogger, "to handle tcp client connect:begin");
                lock (this.SyncObject)
                {
                    // Clearing the pending flag first lets a later OnBeginConnect start a new
                    // attempt, whatever this one produced.
                    this.client = null;
                    this.IsConnectCreating = false;
                    tclient = EndConnect(this.internalLogger, ar);
                    //会出现AbortCompleted但是IsDisposed false情况。
                    if (this.IsDisposed)
                    {
                        LisRecorder.RecordInfo(this.internalLogger, "to handle tcp client accept:end, because of the disposed.");
                        return;
                    }

                    // A null client means the attempt was aborted. Nothing is published, so a
                    // later Build finds no stream and requests another connect.
                    if (tclient != null)
                    {
                        this.OnHandleConnected(tclient);
                        LisRecorder.RecordInfo(this.internalLogger, "to handle tcp client connect:end");
                    }
                }
            }
            catch (System.ObjectDisposedException exp)
            {
                // Errors raised while handling the result are logged and swallowed; only
                // unexpected exception types are rethrown.
                LisRecorder.RecordInfo(this.internalLogger, "DoTcpClientConnectCallback:end");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (System.InvalidOperationException exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "DoTcpClientConnectCallback get a \'InvalidOperationException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (SocketException exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "DoTcpClientConnectCallback get a \'SocketException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (System.ArgumentException exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "DoTcpClientConnectCallback get a \'ArgumentException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (System.Exception exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "DoTcpClientConnectCallback get a \'Exception\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
                throw;
            }
        }

        /// <summary>
        /// Follows the Begin/End pattern: the returned waiter carries the client in AsyncState. The
        /// callback receives the waiter after success, after a forbidden local port, or after a
        /// socket, disposed or invalid-operation error. Any other error aborts and disposes the
        /// waiter and is rethrown without calling back.
        /// </summary>
        private IAsyncResult BeginConnect(IPAddress address, int port, AsyncCallback callback, TcpClient tclient)
        {
            ILisLogger        logger = this.internalLogger;
            AyncResultWaiter waiter = new AyncResultWaiter();
            waiter.AsyncState = tclient;
            EventHandler starter = delegate(object sender, EventArgs args)
            {
                try
                {
                    tclient.Connect(address, port);
                    // Connect binds the unbound client to a local port. If any builder registered
                    // that port, the attempt is aborted, which closes the client, so EndConnect
                    // yields null.
                    var localEP = tclient.Client.LocalEndPoint as IPEndPoint;
                    if (!TcpBaseBuilder.IsForbiddenPort(localEP.Port))
                    {
                        waiter.Completed();
                    }
                    else
                    {
                        waiter.Abort();
                        LisRecorder.RecordInfo(logger, "BeginConnect: local port({0}) is forbidden, the connect is closed!", localEP.Port);
                    }

                   
                    if (callback != null)
                    {
                        callback(waiter);
                    }
                }
                catch (SocketException exp)
                {
                    waiter.Abort();
                    LisRecorder.RecordInfo(logger, "BeginConnect get a \'SocketException\'.");
                    LisRecorder.RecordInfo(logger, exp);

                    if (callback != null)
                    {
                        callback(waiter);
                    }
                }
                catch (System.ObjectDisposedException exp)
                {
                    waiter.Abort();
                    LisRecorder.RecordInfo(logger, "BeginConnect get a \'ObjectDisposedException\'.");
                    LisRecorder.RecordInfo(logger, exp);

                    if (callback != null)
                    {
                        callback(waiter);
                    }
                }
                catch (System.InvalidOperationException exp)
                {
                    waiter.Abort();
                    LisRecorder.RecordInfo(logger, "BeginConnect get a \'InvalidOperationException\'.");
                    LisRecorder.RecordInfo(logger, exp);

                    if (callback != null)
                    {
                        callback(waiter);
                    }
                }
                catch (System.Exception exp)
                {
                    waiter.Abort();
                    waiter.Dispose();
                    LisRecorder.RecordInfo(logger, exp);
                    throw;
                }
            };

            // Runs starter on a thread-pool thread through the delegate's BeginInvoke; that call's
            // own IAsyncResult is discarded and the waiter is returned instead.
            starter.BeginInvoke(null, null, null, null);

            return waiter;
        }

        /// <summary>
        /// Returns the connected client, or null for an IAsyncResult of another type or for an
        /// aborted attempt. The client is read before Dispose clears AsyncState.
        /// </summary>
        private static TcpClient EndConnect(ILisLogger logger, IAsyncResult ar)
        {
            AyncResultWaiter waiter = ar as AyncResultWaiter;
            if (waiter == null)
            {
                LisRecorder.RecordInfo(logger, "EndConnect: the waiter is null.");
                return null;
            }

            TcpClient tclient = waiter.AbortCompleted ? null : waiter.AsyncState as TcpClient;
           
            waiter.Dispose();

            return tclient;
        }

        /// <summary>
        /// Keeps the current stream if it still passes IsConnected and is neither Fault nor None,
        /// and closes the new client. Otherwise the new client becomes the current Idel stream, and
        /// StreamWaiter wakes blocked Build calls.
        /// </summary>
        private void OnHandleConnected(TcpClient tclient)
        {
            bool isAccepted = false;
            TcpStream curStream = this.CurStream;
            if (IsConnected(curStream))
            {
                isAccepted = (curStream.State != LisStreamState.Fault && curStream.State != LisStreamState.None);
            }

            if (!isAccepted)
            {
                curStream = new TcpStream(this.internalLogger, tclient);
                curStream.State = LisStreamState.Idel;
                this.CurStream = curStream;
                LisRecorder.RecordInfo(this.internalLogger, "tcp client is connected.");
                this.StreamWaiter.Set();
            }
            else
            {
                if (tclient != null)
                {
                    tclient.Close();
                }
            }
        }
        #endregion helper methods
    }
}

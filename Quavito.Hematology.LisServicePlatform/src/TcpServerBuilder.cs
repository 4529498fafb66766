/*
 * Listening variant of the builder, bound to IPAddress.Any at the configured port with a backlog
 * of one. OnBeginConnect begins one asynchronous accept at a time. Each accepted client replaces
 * the current stream as a new Idel TcpStream and signals waiting Build calls. The accept callback
 * re-arms the listener right away, also after most accept errors, so new connections keep being
 * taken until Dispose stops the listener.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    public class TcpServerBuilder : TcpBaseBuilder
    {
        #region properites
        /// <summary>
        /// Created in the constructor, started on the first accept, and stopped and set to null by
        /// OnClose.
        /// </summary>
        private TcpListener listener;
        #endregion properites

        #region constructors
        public TcpServerBuilder(ILisLogger srcLogger, string strip, int port)
            : base(srcLogger, strip, port)
        {
            // Always listens on every address; a non-empty IP must still parse, because the base
            // constructor checks it.
            this.Address = IPAddress.Any;
            this.listener = new TcpListener(this.Address, this.Port);
        }
        #endregion constructors

        #region override methods
        /// <summary>
        /// Runs under syncObject after isDisposed is set. An accept callback completed by stopping
        /// the listener therefore waits for the lock and then returns at its disposed check.
        /// </summary>
        protected override void OnClose()
        {
            try
            {
                if (this.listener != null)
                {
                    this.listener.Stop();
                    this.listener = null;
                }
            }
            catch (SocketException exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "TcpServerBuilder.Close get a \'SocketException\'");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            finally 
            {
                base.OnClose();
            }

            LisRecorder.RecordInfo(this.internalLogger, "TcpServerBuilder.Disposed");
        }

        protected override void OnBeginConnect()
        {
            lock (this.SyncObject)
            {
                // Under the builder lock, nothing starts after Dispose or while an accept is
                // pending.
                if (this.IsDisposed || this.IsConnectCreating)
                {
                    return;
                }

                LisRecorder.RecordInfo(this.internalLogger, "wait tcp client connect!");
                this.BeginAcceptTcpClient();
            }
        }
        #endregion override methods

        #region helper methods
        private void BeginAcceptTcpClient()
        {
            try
            {
                // Starts the listener on first use with a backlog of one. An accept begins only on
                // a bound socket, and the pending flag is rolled back in each catch.
                if (!this.listener.Server.IsBound)
                {
                    this.listener.Start(1);
                }

                if (this.listener.Server.IsBound)
                {
                    this.IsConnectCreating = true;
                    this.listener.BeginAcceptTcpClient(new AsyncCallback(this.DoAcceptTcpClientCallback), this.listener);
                }
            }
            catch (SocketException exp)
            {
                this.IsConnectCreating = false;
                LisRecorder.RecordInfo(this.internalLogger, "BeginAcceptTcpClient get a \'SocketException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (System.ObjectDisposedException exp)
            {
                this.IsConnectCreating = false;
                LisRecorder.RecordInfo(this.internalLogger, "BeginAcceptTcpClient get a \'ObjectDisposedException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (ArgumentException exp)
            {
                this.IsConnectCreating = false;
                LisRecorder.RecordInfo(this.internalLogger, "BeginAcceptTcpClient get a \'ArgumentException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
            }
            catch (System.Exception exp)
            {
                this.IsConnectCreating = false;
                LisRecorder.RecordInfo(this.internalLogger, exp);
                throw;
            }
        }

        private void DoAcceptTcpClientCallback(IAsyncResult ar)
        {
            TcpClient tclient = null; ;
            TcpListener listener = (TcpListener)ar.AsyncState;
            try
            {
                LisRecorder.RecordInfo(this.internalLogger, "to handle tcp client accept:begin");
                lock (this.SyncObject)
                {
                    // Cleared first so that the OnBeginConnect calls below can queue the next
                    // accept.
                    this.IsConnectCreating = false;

                    if (this.IsDisposed)
                    {
                        LisRecorder.RecordInfo(this.internalLogger, "to handle tcp client accept:end, because of the disposed.");
                        return;
                    }
     
                    // The client is accepted only after the disposed check, so a disposed builder
                    // never publishes one.
                    tclient = listener.EndAcceptTcpClient(ar);
                    this.OnHandleConnected(tclient);

                    LisRecorder.RecordInfo(this.internalLogger, "to handle tcp client accept:end");
                    // Queues the next accept at once; the monitor is reentrant, so OnBeginConnect
                    // can take SyncObject again here.
                    this.OnBeginConnect();
                }
            }
            catch (System.Net.Sockets.SocketException exp)
            {
                // Socket, disposed, invalid-operation and argument errors all re-arm the listener;
                // OnBeginConnect returns at once if the builder is disposed.
                LisRecorder.RecordInfo(this.internalLogger, "to handle tcp client accept:end");
                LisRecorder.RecordInfo(this.internalLogger, exp);
                this.OnBeginConnect();
            }
            catch (System.ObjectDisposedException exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "DoAcceptTcpClientCallback get a \'ObjectDisposedException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
                this.OnBeginConnect();
            }
            catch (System.InvalidOperationException exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "DoTcpClientConnectCallback get a \'InvalidOperationException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
                this.OnBeginConnect();
            }
            catch (System.ArgumentException exp)
            {
                LisRecorder.RecordInfo(this.internalLogger, "DoAcceptTcpClientCallback get a \'ArgumentException\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
                this.OnBeginConnect();
            }
            catch (System.Exception exp)
            {
                // Unexpected exception types are logged and rethrown without re-arming the
                // listener.
                LisRecorder.RecordInfo(this.internalLogger, "DoAcceptTcpClientCallback get a \'Exception\'.");
                LisRecorder.RecordInfo(this.internalLogger, exp);
                throw;
            }
        }

        /// <summary>
        /// The newest connection always wins: it becomes the current Idel stream, and StreamWaiter
        /// is set before the previous stream is examined.
        /// </summary>
        private void OnHandleConnected(TcpClient client)
        {
            TcpStream curStream = this.CurStream;

            TcpStream newStateam = new TcpStream(this.internalLogger, client);
            newStateam.State = LisStreamState.Idel;
            this.CurStream = newStateam;
            LisRecorder.RecordInfo(this.internalLogger, "accept tcp client connected!");
            this.StreamWaiter.Set();

            if (curStream == null)
            {
                return;
            }

            // A previous stream still in Work stays with its holder, and IsAutoDispose makes
            // Detroy dispose it when it is handed back; any other previous stream is closed now.
            if (curStream.State == LisStreamState.Work)
            {
                curStream.IsAutoDispose = true;
            }
            else
            {
                curStream.Dispose();
                LisRecorder.RecordInfo(this.internalLogger, "close the old tcp client.");
            }
        }
        #endregion helper methods
    }
}

/*
 * Holds the state of one short TCP exchange: the remote endpoint, the TcpClient, the connect
 * IAsyncResult, a cancellation source, the action to run and a caller state object. Every member
 * is a plain read-write property, with no locking or validation of its own.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Quavito.Hematology.Utility
{
    public class ShortConnectionTcpWorkerEntry : DisposableObjectBase
    {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string remoteIP = string.Empty;
        public string RemoteIP
        {
            get { return remoteIP; }
            set { remoteIP = value; }
        }

        private int remotePort;
        public int RemotePort
        {
            get { return remotePort; }
            set { remotePort = value; }
        }

        private TcpClient client;
        public TcpClient Client
        {
            get { return client; }
            set { client = value; }
        }

        private IAsyncResult beginConnectAR;
        public IAsyncResult BeginConnectAR
        {
            get { return beginConnectAR; }
            set { beginConnectAR = value; }
        }

        private CancellationTokenSource cancellation;
        public CancellationTokenSource Cancellation
        {
            get { return cancellation; }
            set { cancellation = value; }
        }

        private ShortConnectionTcpWorkerAction action;
        public ShortConnectionTcpWorkerAction Action
        {
            get { return action; }
            set { action = value; }
        }

        private object state;
        public object State
        {
            get { return state; }
            set { state = value; }
        }
    }
}

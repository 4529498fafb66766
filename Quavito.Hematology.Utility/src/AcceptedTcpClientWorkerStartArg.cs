namespace Quavito.Hematology.Utility
{    
    using System.Net.Sockets;

    /// <summary>
    /// Represents the transferrable arguments of <see cref="AcceptedTcpClientWorker{TStartArg, TContext, TServerContext}"/> instance.
    /// </summary>
    /// <remarks>
    /// The child instance of this class can carry info from server to accepted tcp client worker when starting it.
    /// </remarks>
    public class AcceptedTcpClientWorkerStartArg
    {
        /// <summary>
        /// The tcp client.
        /// </summary>
        private TcpClient client;

        /// <summary>
        /// Initializes a new instance of the <see cref="AcceptedTcpClientWorkerStartArg"/> class.
        /// </summary>
        public AcceptedTcpClientWorkerStartArg()
        {
        }

        /// <summary>
        /// Gets or sets the tcp client which was accepted by server.
        /// </summary>
        public TcpClient Client
        {
            // This is null until CreateStartArg sets it. Derived args add fields for other data
            // passed from the server.
            get { return this.client; }
            set { this.client = value; }
        }
    }
}

namespace Quavito.Hematology.Utility
{
    using System.Net.Sockets;

    /// <summary>
    /// The context of <see cref="AcceptedTcpClientWorker{TStartArg, TContext, TServerContext}"/>.
    /// </summary>
    public class AcceptedTcpClientWorkerContext
    {

        /// <summary>
        /// The client of this worker.
        /// </summary>
        private TcpClient client;

        /// <summary>
        /// Gets or sets the client of this worker.
        /// </summary>
        public TcpClient Client
        {
            // This is copied from the start arg in CreateContext and disposed when polling ends,
            // unless DisposeClientWhenExit is false.
            get { return this.client; }
            set { this.client = value; }
        }
    }
}

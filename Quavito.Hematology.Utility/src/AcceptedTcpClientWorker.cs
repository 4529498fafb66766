namespace Quavito.Hematology.Utility
{
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// The base class of accepted tcp client worker.
    /// </summary>
    /// <typeparam name="TStartArg">The type of worker start arg.</typeparam>
    /// <typeparam name="TContext">The type of worker context</typeparam>
    /// <typeparam name="TServerContext">The tpye of server context.</typeparam>
    public class AcceptedTcpClientWorker<TStartArg, TContext, TServerContext> : SimplePollingWorker<TStartArg, TContext>, IAcceptedTcpClientWorker
        where TStartArg : AcceptedTcpClientWorkerStartArg, new()
        where TContext : AcceptedTcpClientWorkerContext, new()
        where TServerContext : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcceptedTcpClientWorker{TStartArg, TContext, TServerContext}"/> class.
        /// </summary>
        /// <param name="srcCancellation">The source cancellation that implements the abort logic of this worker.</param>
        public AcceptedTcpClientWorker(CancellationTokenSource srcCancellation)
            : base(srcCancellation, false)
        {
        }

        /// <summary>
        /// Gets the worker name.
        /// </summary>
        public override string Name
        {
            get { return "AcceptedTcpClientWorker"; }
        }

        /// <summary>
        /// Gets a value indicating whether dispose <see cref="TcpClient"/> when this worker exit
        /// or not.
        /// </summary>
        protected virtual bool DisposeClientWhenExit
        {
            // By default the worker owns the accepted client and disposes it when polling ends.
            // Override with false when something else keeps using the client.
            get { return true; }
        }

        /// <summary>
        /// Creates the start arg from internal.
        /// </summary>
        /// <param name="context">The context of server that starts the worker.</param>
        /// <param name="client">the client that connects with the server.</param>
        /// <returns>
        /// The started arg of worker, if the
        /// <strong>client</strong> is not null.
        /// Otherwise, null.
        /// </returns>
        internal TStartArg CreateStartArgInternal(TServerContext context, TcpClient client)
        {
            // This gives server code in the assembly a way to reach the protected virtual factory.
            return this.CreateStartArg(context, client);
        }

        /// <summary>
        /// Create the start arg for starting child worker.
        /// </summary>
        /// <param name="context">The context of server that starts the worker.</param>
        /// <param name="client">the client that connects with the server.</param>
        /// <returns>
        /// The started arg of worker, if the
        /// <strong>client</strong> is not null.
        /// Otherwise, null.
        /// </returns>
        protected virtual TStartArg CreateStartArg(TServerContext context, TcpClient client)
        {
            // The arg is returned even when client is null. Context is not used here and is there
            // for overrides, which should still set Client.
            TStartArg arg = new TStartArg();
            arg.Client = client;
            return arg;
        }

        /// <summary>
        /// Creates the context.
        /// </summary>
        /// <param name="cancellation">Cancelling the creation of context.</param>
        /// <param name="arg">The arg of this worker.</param>
        /// <returns>The new context.</returns>
        protected override TContext CreateContext(CancellationTokenSource cancellation, TStartArg arg)
        {
            TContext context = new TContext();            
            // The context holds the client that is cleaned up when the loop ends. Without this
            // copy the client would never be disposed.
            context.Client = arg.Client;
            return context;
        }

        /// <summary>
        /// Polls the <paramref name="context" />.
        /// </summary>
        /// <param name="cancellation">Cancelling the polling loop.</param>
        /// <param name="context">The polling context.</param>
        /// <param name="breakOff">Sets to true to break off the polling loop.</param>
        /// <param name="timeout">Sets a value as a timeout, and retries polling after this duration.</param>
        protected override void Poll(CancellationTokenSource cancellation, TContext context, ref bool breakOff, ref int timeout)
        {
            // This only defers to the base. Derived workers override this to talk to the client.
            base.Poll(cancellation, context, ref breakOff, ref timeout);
        }

        /// <summary>
        /// Called when the polling loop is done.
        /// </summary>
        /// <param name="cancellation">Cancelling the end of polling loop.</param>
        /// <param name="context">The polling context.</param>
        protected override void OnEndPollingLoop(CancellationTokenSource cancellation, TContext context)
        {
            // The base end-of-loop work runs while the client is still open, and only then is the
            // client disposed.
            base.OnEndPollingLoop(cancellation, context);
            this.CleanContext(context);
        }
    
        /// <summary>
        /// Cleans the context.
        /// </summary>
        /// <param name="context">The specified context.</param>
        private void CleanContext(TContext context)
        {
            if (context == null)
            {
                return;
            }

            // The virtual property is read at exit time, so an override decides ownership per
            // worker.
            bool disposeClientWhenExit = this.DisposeClientWhenExit;
            if (!disposeClientWhenExit)
            {
                return;
            }

            // Client may still be null if no client was ever set.
            ObjectHelper.SafeDispose(context.Client);
        }
    }
}

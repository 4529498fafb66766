namespace Quavito.Hematology.Applications
{
    using System;
    using System.Globalization;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Dispatcher;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// TimoutDispatchMessageInspector.
    /// </summary>
    internal class TimoutDispatchMessageInspector : IDispatchMessageInspector
    {
        /// <summary>
        /// Thread timeout.
        /// </summary>
        private const int Timeout = 3000;
        
        /// <summary>
        /// AfterReceiveRequest.
        /// </summary>
        /// <param name="request">request</param>
        /// <param name="channel">channel</param>
        /// <param name="instanceContext">instanceContext</param>
        /// <returns>result</returns>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            // Times each request: a tick is taken on receipt and compared when the reply goes out.
            // With no operation context, no state is returned and BeforeSendReply skips the check.
            OperationContext context = OperationContext.Current;
            if (context == null)
            {
                return null;
            }

            string action = context.IncomingMessageHeaders.Action;
            // WCF hands this object back to BeforeSendReply as correlationState for the same
            // request.
            return new RequestState(action, Environment.TickCount);
        }

        /// <summary>
        /// BeforeSendReply.
        /// </summary>
        /// <param name="reply">reply</param>
        /// <param name="correlationState">correlationState</param>
        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // Each reply closes its connection. Mono's listener closes an idle kept-alive connection
            // on a pool timer that can run late, after a request has come in on it, and its reply
            // channel then fails reading that request's client address and stops the server.
            if (reply != null)
            {
                HttpResponseMessageProperty http = new HttpResponseMessageProperty();
                http.Headers[HttpResponseHeader.Connection] = "close";
                reply.Properties[HttpResponseMessageProperty.Name] = http;
            }

            RequestState state = correlationState as RequestState;
            if (state == null)
            {
                return;
            }

            // Environment.TickCount counts milliseconds since system start and wraps around after
            // about 24.9 days; Math.Abs keeps the difference non-negative. Example: received at
            // 10000, replying at 13500 gives 3500, which is at least Timeout (3000), so the
            // request is logged.
            int curTick = Environment.TickCount;
            if (Timeout <= Math.Abs(curTick - state.RequestTick))
            {
                // This only writes a trace entry; the reply is still sent unchanged.
                GenericLogger<TraceLogger>.RecordInfo("Request takes too much time, state is {0}, curTick is {1}.", state, curTick);
            }
        }

        /// <summary>
        /// Service request's state.
        /// </summary>
        private class RequestState
        {
            #region member

            /// <summary>
            /// Request's tick.
            /// </summary>
            private int requestTick;

            /// <summary>
            /// Action.
            /// </summary>
            private string action = string.Empty;

            #endregion

            #region constructor

            /// <summary>
            /// Initializes a new instance of the RequestState class.
            /// </summary>
            /// <param name="srcAction">Source action.</param>
            /// <param name="srcTick">Source tick.</param>
            public RequestState(string srcAction, int srcTick)
            {
                this.action = srcAction;
                this.requestTick = srcTick;
            }
            #endregion //constructor

            #region property

            /// <summary>
            /// Gets or sets the action.
            /// This is not used but left only for watching.
            /// </summary>
            public string Action
            {
                get
                {
                    return this.action;
                }

                set
                {
                    this.action = value;
                }
            }

            /// <summary>
            /// Gets or sets the request's tick.
            /// </summary>
            public int RequestTick
            {
                get
                {
                    return this.requestTick;
                }

                set
                {
                    this.requestTick = value;
                }
            }

            #endregion //property          

            #region method

            /// <summary>
            /// String representation.
            /// </summary>
            /// <returns>String representation.</returns>
            public override string ToString()
            {
                // The slow-request entry prints this string through its {0} placeholder, so it is
                // the one place Action and the start tick show up.
                return string.Format(CultureInfo.CurrentCulture, "RequlestState(action={0}, requestTick={1})", this.action, this.requestTick);
            }

            #endregion //method
        }
    }
}

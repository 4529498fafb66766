using System;
using System.Net.Sockets;
using System.Threading;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.LisServicePlatform
  {
    /// <summary>
    /// 为了接受合作方客户端的主动查询和时间通知，需要实现一个服务端
    /// </summary>
    public class CellaVisionLabSystemProxy : TcpListenerWorker<CellaVisionLabSystemServerStartArg, CellaVisionLabSystemServerContext, CellaVisionLabSystemClientStartArg, CellaVisionLabSystemClientContext>, ICellaVisionLabSystemProxy, ICellaVisionLabSystemProxyNotifier
      {
        /// <summary>
        /// Listener worker name.
        /// </summary>
        public override string Name
          {
            get
              {
                return "CVListener";
              }
          }

        /// <summary>
        /// Derived only from IsListening, so this reports None or Work and never Fault.
        /// </summary>
        public LisStreamState LisState
          {
            get
              {

                if (!IsListening) 
                  {
                    return LisStreamState.None;
                  }
                return LisStreamState.Work;
              }
          }

        /// <summary>
        /// set the logger for debug
        /// </summary>
        /// <param name="srcLogger"></param>
        /// <returns></returns>
        public ILisLogger SetLogger(ILisLogger srcLogger)
          {
            // The logger is swapped under the same lock as GetLogger. The previous logger is
            // returned so a caller can restore it.
            ILisLogger logger = null;
            lock (this)
              {
                logger = this.logger;
                this.logger = srcLogger;
              }
            return logger;
          }

        #region ICellaVisionLabSystemProxyNotifier Members

        public event EventHandler<CellaVisionLabSystemProxyRequestEventArgs> Query;
        public event EventHandler<CellaVisionLabSystemProxyRequestEventArgs> Notify;


        /// <summary>
        /// Handler exceptions are logged and swallowed unless ExceptionHelper classifies them as
        /// critical. Only critical ones propagate to the caller.
        /// </summary>
        public void NotifyQuery(CellaVisionLabSystemProxyRequestEventArgs e)
          {
            try
              {
                DelegateHelper.RaiseEvent(this.Query, this, e);
              }
            catch (Exception ex)
              {
                RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                  {
                    throw;
                  }
              }
          }


        /// <summary>
        /// Same exception policy as NotifyQuery: non-critical handler failures are logged and
        /// swallowed.
        /// </summary>
        public void NotifyEvent(CellaVisionLabSystemProxyRequestEventArgs e)
          {
            try
              {
                DelegateHelper.RaiseEvent(this.Notify, this, e);
              }
            catch (Exception ex)
              {

                RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                  {
                    throw;
                  }
              }
          }
        #endregion


        #region Recordable Overrides
        /// <summary>
        /// Records the specified app log key and error code.
        /// </summary>
        /// <param name="appLogKey">The application log key.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="exception">The exception.</param>
        protected override void RecordDailyInfo(String appLogKey, String errorCode, Exception exception)
          {
            // Produces "key code" separated by one space, e.g. "AppKey 42", formatted with the
            // current culture.
            String text = String.Format(CultureInfo.CurrentCulture, "{0} {1}", appLogKey, errorCode);
            LisRecorder.RecordDailyInfo(this.logger, text, exception);
          }

        /// <summary>
        /// Records information for the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        protected override void RecordInfo(Exception exception)
          {
            LisRecorder.RecordInfo(this.logger, exception);
          }

        /// <summary>
        /// Records information in the specified format and its parameters.
        /// </summary>
        /// <param name="format">The string format.</param>
        /// <param name="parameters">The parameters.</param>
        protected override void RecordInfo(String format, params Object[] parameters)
          {
            LisRecorder.RecordInfo(this.logger, format, parameters);
          }
        #endregion

        #region ListenerWorker Overrides
        /// <summary>
        /// Creates the context.
        /// </summary>
        /// <param name="cancellation">The cancellation.</param>
        /// <param name="arg">The arg.</param>
        /// <returns>The context.</returns>
        protected override CellaVisionLabSystemServerContext CreateContext(CancellationTokenSource cancellation, CellaVisionLabSystemServerStartArg arg)
          {
            // The base builds the context. This copies the encoding name and convertor from the
            // start argument so accepted clients can read them.
            CellaVisionLabSystemServerContext context = base.CreateContext(cancellation, arg);
            context.EncodingCodePage = arg.EncodingCodePage;
            context.Convertor = arg.Convertor;
            return context;
          }

        /// <summary>
        /// Creates the accept TCP client worker.
        /// </summary>
        /// <param name="cancellation">The cancellation.</param>
        /// <param name="context">The context.</param>
        /// <returns>New instance of AcceptedTcpClientWorker.</returns>
        protected override AcceptedTcpClientWorker<CellaVisionLabSystemClientStartArg, CellaVisionLabSystemClientContext, CellaVisionLabSystemServerContext> CreateAcceptTcpClientWorker(CancellationTokenSource cancellation, CellaVisionLabSystemServerContext context)
          {
            // Each accepted connection gets its own worker bound to this proxy. The worker is
            // given the logger that is current at accept time.
            CellaVisionLabSystemProxyClient worker = new CellaVisionLabSystemProxyClient(this, GetLogger(), this.cancellationInternal);
            return worker;
          }
        #endregion

        /// <summary>
        /// 得到logger.
        /// </summary>
        /// <returns>logger对象</returns>
        private ILisLogger GetLogger()
          {
            // This uses the same lock as SetLogger, so the read sees the latest swap.
            lock (this)
              {
                return this.logger;
              }
          }

        /// <summary>
        /// 日志对象
        /// </summary>
        private ILisLogger logger;
      }
  }

/*
 * Holds the most recent print error raised by PrintErrorService so that other code can read it
 * once. Initialize subscribes to the service's ErrorOccurred event and Uninitialize unsubscribes.
 * Each non-Ok error overwrites the stored one, and DetectAndClearPrintError returns it and resets
 * it to Ok. A lock on the instance guards that stored value between the event side and the reader.
 */
namespace LabXpertDmuClient
{
    using PrintPlatform.PrintFun;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// 打印异常处理器。
    /// </summary>
    public class PrintErrorHandler
    {
        /// <summary>
        /// 单例实例对象。
        /// </summary>
        private static PrintErrorHandler instance = new PrintErrorHandler();

        /// <summary>
        /// 存储错误对象，线程安全。
        /// </summary>
        private PrintErrorInfo lastError = PrintErrorInfo.Ok;

        /// <summary>
        /// 构造函数
        /// </summary>
        private PrintErrorHandler()
        {
        }

        /// <summary>
        /// 单例实例对象。
        /// </summary>
        /// <value>单例实例对象。</value>
        public static PrintErrorHandler Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 初始化打印异常处理器。
        /// </summary>
        public void Initialize()
        {
            try
            {
                this.RegisterPrintErrorServiceEvents();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("PrintErrorHandler.Initialize:finished.");
            }
        }

        /// <summary>
        /// 反初始化打印异常处理器。
        /// </summary>
        public void Uninitialize()
        {
            try
            {
                this.UnregisterPrintErrorServiceEvents();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("PrintErrorHandler.Uninitialize:finished.");
            }   
        }

        /// <summary>
        /// 检测打印异常，如果存在异常，则处理一次悬而未决的异常，再清除。
        /// </summary>
        /// <returns>检测出的异常对象。</returns>
        public PrintErrorInfo DetectAndClearPrintError()
        {
            PrintErrorInfo lastErr = PrintErrorInfo.Ok;

            lock (this)
            {
                lastErr = this.lastError;
                // The reset happens inside the same lock as the read, so an error arriving between
                // them cannot be lost.
                this.lastError = PrintErrorInfo.Ok;
            }

            return lastErr;
        }

        /// <summary>
        /// 处理打印异常。
        /// </summary>
        /// <param name="error">错误对象。</param>
        internal void HandlePrintError(PrintErrorInfo error)
        {
            // Ok codes are ignored so they never overwrite an error that has not yet been read.
            if (error.Code == PrintErrorCode.Ok)
            {
                return;
            }

            lock (this)
            {
                // Only the latest error is kept; an earlier unread one is replaced.
                this.lastError = error;
            }
        }

        /// <summary>
        /// 注册打印异常服务相关消息。
        /// </summary>
        private void RegisterPrintErrorServiceEvents()
        {
            // Unsubscribing first keeps repeated Initialize calls from attaching the handler
            // twice; removing a handler that is not attached does nothing.
            this.UnregisterPrintErrorServiceEvents();
            PrintErrorService.Instance.ErrorOccurred += this.OnPrintErrorOccurred;
        }

        /// <summary>
        /// 反注册打印异常服务相关消息。
        /// </summary>
        private void UnregisterPrintErrorServiceEvents()
        {
            PrintErrorService.Instance.ErrorOccurred -= this.OnPrintErrorOccurred;
        }

        /// <summary>
        /// 接收到打印异常消息。
        /// </summary>
        /// <param name="sender">异常发生器。</param>
        /// <param name="e">异常对象。</param>
        private void OnPrintErrorOccurred(object sender, PrintErrorEventArgs e)
        {
            this.HandlePrintError(e.ErrorInfo);
        }
    }
}

/*
 * Single instance that subscribes to PrintEvents.Instance.PrintError when it is created and
 * re-raises each error through its own ErrorOccurred event, so client code can subscribe here.
 */
using System;

using Quavito.Hematology.Utility;
using PrintPlatform.PrintFun;


namespace LabXpertDmuClient
{
    /// <summary>
    /// 打印报错服务类
    /// </summary>
    public class PrintErrorService
    {
        private PrintErrorService()
        {
            // The constructor is private and runs only for the static instance, so the handler is
            // attached once.
            PrintEvents.Instance.PrintError += OnPrintError;
        }

        private static PrintErrorService instance = new PrintErrorService();

        /// <summary>
        /// 错误发生时触发的事件
        /// </summary>
        public event EventHandler<PrintErrorEventArgs> ErrorOccurred;

        /// <summary>
        /// PrintErrorService实例属性
        /// </summary>
        public static PrintErrorService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 报错方法
        /// </summary>
        /// <param name="error">错误信息</param>
        internal void ReportError(PrintErrorInfo error)
        {
            // Internal, so code in this assembly can raise errors directly as well as through the
            // platform event.
            DelegateHelper.RaiseEvent(ErrorOccurred, this, new PrintErrorEventArgs(error));
        }

        private void OnPrintError(object sender, PrintErrorEventArgs args)
        {
            ReportError(args.ErrorInfo);
        }
    }
}

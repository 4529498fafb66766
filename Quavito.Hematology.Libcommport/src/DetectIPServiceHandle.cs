/*
 * Wraps one native IP-detection service pointer. Open starts the service with a detection type,
 * port, serial number and a callback delegate built once in the constructor, and keeps the pointer
 * it gets back. ReplyIP sends an answer through that pointer. Dispose or the finalizer stops the
 * service and zeroes the field. Each request that native code reports through the callback is
 * copied into IPDetectRequestEventArgs and raised as RequestIP. ReplyIP only works after a
 * successful Open, and Open refuses while a pointer is already held.
 */
namespace Quavito.Hematology.Libcommport
{
    using System;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.Logger;

    public class DetectIPServiceHandle : IDisposable
    {
        /// <summary>
        /// 扫描IP请求事件参数
        /// </summary>
        public class IPDetectRequestEventArgs : EventArgs
        {
            /// <summary>
            /// 扫描IP请求事件参数
            /// </summary>
            /// <param name="info">扫描IP请求事件参数</param>
            public IPDetectRequestEventArgs(IPDetectNativeMethods.DetectIpInfo info)
            {
                detectIpInfo = info;
            }

            private IPDetectNativeMethods.DetectIpInfo detectIpInfo = IPDetectNativeMethods.DetectIpInfo.Empty;

            /// <summary>
            /// 发现IP请求
            /// </summary>
            public IPDetectNativeMethods.DetectIpInfo DetectRequestIpInfo
            {
                get { return detectIpInfo; }
                set { detectIpInfo = value; }
            }
        }

        private IntPtr handle;

        /// <summary>
        /// Kept in a field so the delegate stays referenced from managed code while the native
        /// service may still call it; a delegate reachable only from native code can be garbage
        /// collected.
        /// </summary>
        private IPDetectNativeMethods.CallbackDetectIpRequestNotify callbackDetectIpRequestNotify;

        /// <summary>
        /// 构造器（初始化）
        /// </summary>
        public DetectIPServiceHandle()
        {
            // Built once, so every Open passes the same delegate instance to the native init.
            callbackDetectIpRequestNotify = new IPDetectNativeMethods.CallbackDetectIpRequestNotify(OnDetectIPRequestNotify);
        }

        /// <summary>
        /// Runs only when Dispose was not called, and still stops the native service if a pointer
        /// is held.
        /// </summary>
        ~DetectIPServiceHandle()
        {
            this.Dispose(false);
        }
  
        /// <summary>
        /// IP检测事件
        /// </summary>
        public event EventHandler<IPDetectRequestEventArgs> RequestIP;

        /// <summary>
        /// 句柄是否有效
        /// </summary>
        public bool IsInvalid
        {
            // True while no native pointer is held: before a successful Open, after a failed one,
            // and after Dispose.
            get { return this.handle == IntPtr.Zero; }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Dispose has already zeroed the pointer, so the finalizer would have nothing left to
            // release.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 打开ipdetect句柄
        /// </summary>
        /// <param name="type">IP检测类型</param>
        /// <param name="port">端口号</param>
        /// <param name="serialNo">序列号</param>
        /// <returns>打开失败返回false，打开成功返回true</returns>
        public bool Open(IPDetectNativeMethods.DetectIPType type, int port, string serialNo)
        {
            // Only null is rejected here; an empty serial number still reaches the native init.
            if (serialNo == null)
            {
                throw new ArgumentNullException("serialNo");
            }

            // Declared before the try so the finally block can log their values on any failure
            // path.
            IntPtr currentHandle = IntPtr.Zero;

            IntPtr initRes = IntPtr.Zero;

            bool isSuccess = false;

            try
            {
                currentHandle = this.handle;

                // A second Open while a pointer is held returns false, keeps the existing pointer
                // and is logged as a failure.
                if (currentHandle != IntPtr.Zero)
                {
                    return false;
                }

                initRes = IPDetectNativeMethods.IvdDetectIpServiceInit(type, port, serialNo,
                     this.callbackDetectIpRequestNotify);

                // A zero pointer from the native init means failure; the field stays zero, so
                // IsInvalid stays true.
                if (initRes == IntPtr.Zero)
                {
                    return false;
                }

                this.handle = initRes;

                isSuccess = true;

                return true;
            }
            finally
            {
                // Logs every path that did not set isSuccess, including an exception from the
                // native call, which still propagates after logging.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("DetectIPServiceHandle.Open:fail, " +
                        "type is {0}, port is {1}, serialNo is {2}, currentHandle is {3}, initRes is {4}, isSuccess is {5}.",
                    type, port, serialNo, currentHandle, initRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 回复IP正确
        /// </summary>
        /// <param name="info">App下发需要检测的IP</param>
        /// <param name="ip">IP地址</param>
        /// <returns>回复失败返回false，回复成功返回true</returns>
        public bool ReplyIP(IPDetectNativeMethods.NodeIvdInfo info, string ip)
        {
            IntPtr currentHandle = IntPtr.Zero;

            int replyRes = 0;

            bool isSuccess = false;

            try
            {
                currentHandle = this.handle;

                // Without a successful Open there is no pointer to reply through, so the call
                // returns false and is logged.
                if (currentHandle == IntPtr.Zero)
                {
                    return false;
                }

                replyRes = IPDetectNativeMethods.IvdDetectIpServiceReplyIpInfo(currentHandle, ref info, ip);

                // Only a native result of exactly 1 counts as success; 0, a negative value or any
                // other number returns false.
                if (replyRes != 1)
                {
                    return false;
                }

                isSuccess = true;

                return true;
            }
            finally
            {
                if (!isSuccess)
                {

                    GenericLogger<TraceLogger>.RecordInfo("DetectIPServiceHandle.ReplyIP:fail, " +
                        "info is {0}, currentHandle is {1}, replyRes is {2}, isSuccess is {3}.",
                    info, currentHandle, replyRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="isDisposing"></param>
        protected virtual void Dispose(bool isDisposing)
        {
            // isDisposing is not read, so Dispose and the finalizer take the same path; zeroing
            // after uninit makes any later call do nothing.
            if (handle != IntPtr.Zero)
            {
                IPDetectNativeMethods.IvdDetectIpServiceUninit(handle);

                handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// 扫描IP请求，触发事件
        /// </summary>
        /// <param name="pstDetectIpInfo">扫描IP请求参数</param>
        private void OnDetectIPRequestNotify(ref IPDetectNativeMethods.DetectIpInfo pstDetectIpInfo)
        {
            // Called by native code through the delegate passed to Open; each notification gets
            // new event args holding a copy of the request struct.
            DelegateHelper.RaiseEvent<IPDetectRequestEventArgs>(this.RequestIP, this,
                new IPDetectRequestEventArgs(pstDetectIpInfo));
        }

    }
}

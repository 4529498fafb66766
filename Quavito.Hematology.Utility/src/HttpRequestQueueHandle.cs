/*
 * Wraps an HTTP Server API request queue handle and exposes its calls as instance methods. Static
 * OpenExisting and Create obtain the queue and return null on any failure. ReceiveHttpRequest,
 * WaitForDemandStart and the Get...Result methods drive overlapped receives, and
 * ReceiveRequestSynchronously blocks until one request header is read. The Send methods write a
 * response header and memory-backed body chunks. Most public methods come in pairs whose shorter
 * overload drops the native error code, every call uses the inherited handle, and the queue is
 * closed through HttpCloseRequestQueue on release.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// HTTP请求队列操作句柄
    /// </summary>
    public class HttpRequestQueueHandle : MRSimpleSafeHandle
    {
        /// <summary>
        /// 内嵌构造函数
        /// </summary>
        /// <param name="srcHandle">内嵌操作句柄</param>
        protected HttpRequestQueueHandle(IntPtr srcHandle)
            : base(srcHandle, IntPtr.Zero)
        {
        }

        /// <summary>
        /// [Api:HttpCreateRequestQueue]创建或者打开一个HTTP请求队列操作句柄
        /// </summary>
        /// <param name="version">httpapi版本</param>
        /// <param name="name">队列名称</param>
        /// <returns>HTTP请求队列操作句柄，失败返回null</returns>
        public static HttpRequestQueueHandle OpenExisting(HttpApiNativeMethods.HttpApiVersion version, string name)
        {
            UInt32 tLastError = 0;
            // The error code is dropped here; use the overload with out error to learn why null
            // came back.
            return HttpRequestQueueHandle.OpenExisting(version, name, out tLastError);
        }

        /// <summary>
        /// [Api:HttpCreateRequestQueue]创建或者打开一个HTTP请求队列操作句柄
        /// </summary>
        /// <param name="version">httpapi版本</param>
        /// <param name="name">队列名称</param>
        /// <param name="error">错误码</param>
        /// <returns>HTTP请求队列操作句柄，失败返回null</returns>
        public static HttpRequestQueueHandle OpenExisting(HttpApiNativeMethods.HttpApiVersion version, string name, out UInt32 error)
        {
            error = 0;
            IntPtr tHandleValue = IntPtr.Zero;
            IntPtr tSecurityOrSource = IntPtr.Zero; //SECURITY_ATTRIBUTES
            // This path always passes flags value 1 and a zero security pointer, while Create
            // takes both from the caller.
            UInt32 tFlags = 1;
            error = HttpApiNativeMethods.HttpCreateRequestQueue(version, name, tSecurityOrSource, tFlags, ref tHandleValue);
            // Null is returned when the call reports any nonzero code or hands back a zero handle,
            // so a non-null result always holds a nonzero handle.
            bool tIsValid = (error != 0) || HttpRequestQueueHandle.IsInvalidHandleInternal(tHandleValue);
            if (tIsValid)
            {
                return null;
            }

            // Ownership of the native handle passes to the new object, which closes it through
            // ReleaseHandle.
            return new HttpRequestQueueHandle(tHandleValue);
        }

        /// <summary>
        /// [Api:HttpCreateRequestQueue]创建或者打开一个HTTP请求队列操作句柄
        /// </summary>
        /// <param name="version">httpapi版本</param>
        /// <param name="name">队列名称</param>
        /// <param name="securityAttributes">队列名字的安全参数，可以为null</param>
        /// <param name="flags">创建队列的类型标识</param>
        /// <returns>HTTP请求队列操作句柄，失败返回null</returns>
        public static HttpRequestQueueHandle Create(HttpApiNativeMethods.HttpApiVersion version, string name, WinNtNativeMethods.SecurityAttributes securityAttributes, HttpApiNativeMethods.HttpCreateRequestQueueFlag flags)
        {
            UInt32 tLastError = 0;
            return HttpRequestQueueHandle.Create(version, name, securityAttributes, flags, out tLastError);
        }

        /// <summary>
        /// [Api:HttpCreateRequestQueue]创建或者打开一个HTTP请求队列操作句柄
        /// </summary>
        /// <param name="version">httpapi版本</param>
        /// <param name="name">队列名称</param>
        /// <param name="securityAttributes">队列名字的安全参数，可以为null</param>
        /// <param name="flags">创建队列的类型标识</param>
        /// <param name="error">错误码</param>
        /// <returns>HTTP请求队列操作句柄，失败返回null</returns>
        public static HttpRequestQueueHandle Create(HttpApiNativeMethods.HttpApiVersion version, string name, WinNtNativeMethods.SecurityAttributes securityAttributes, HttpApiNativeMethods.HttpCreateRequestQueueFlag flags, out UInt32 error)
        {
            error = 0;
            IntPtr tHandleValue = IntPtr.Zero;
            // The caller's flag enum is cast to UInt32 for the native call, and error keeps the
            // raw return code for the caller.
            error = HttpApiNativeMethods.HttpCreateRequestQueue(version, name, ref securityAttributes, (UInt32)flags, ref tHandleValue);
            // Same success test as OpenExisting: a nonzero code or a zero handle gives null.
            bool tIsValid = (error != 0) || HttpRequestQueueHandle.IsInvalidHandleInternal(tHandleValue);
            if (tIsValid)
            {
                return null;
            }

            return new HttpRequestQueueHandle(tHandleValue);
        }

        /// <summary>
        /// [Api:HttpReceiveHttpRequest]从队列中接收http请求，异步返回http请求头文件，如果有http请求体，继续调用异步ReceiveEntityBody函数来接收
        /// </summary>
        /// <param name="requestID">http请求ID，第一次调用为0</param>
        /// <param name="flags">请求的标识位集合</param>
        /// <param name="requestBuffer">存储http请求数据的非托管内存的指针</param>
        /// <param name="requestBufferLength">请求存储空间的字节大小</param>
        /// <param name="requestBufferReceived">接收到http请求数据所占用的存储空间的字节大小</param>
        /// <param name="overlapped">OVERLAPPED结构指针值，当ReceiveHttpRequest以异步模式调用此参数必须不能为0，但可置为IntPtr.Zero</param>
        /// <returns>是否成功或者正在异步处理</returns>
        public bool ReceiveHttpRequest(ulong requestID, HttpApiNativeMethods.HttpReceiveRequestFlag flags, IntPtr requestBuffer, uint requestBufferLength, ref uint requestBufferReceived, IntPtr overlapped)
        {
            UInt32 tLastError = 0;
            return this.ReceiveHttpRequest(requestID, flags, requestBuffer, requestBufferLength, ref requestBufferReceived, overlapped, out tLastError);
        }

        /// <summary>
        /// [Api:HttpReceiveHttpRequest]从队列中接收http请求，异步返回http请求头文件，如果有http请求体，继续调用异步ReceiveEntityBody函数来接收
        /// </summary>
        /// <param name="requestID">http请求ID，第一次调用为0</param>
        /// <param name="flags">请求的标识位集合</param>
        /// <param name="requestBuffer">存储http请求数据的非托管内存的指针</param>
        /// <param name="requestBufferLength">请求存储空间的字节大小</param>
        /// <param name="requestBufferReceived">接收到http请求数据所占用的存储空间的字节大小</param>
        /// <param name="overlapped">OVERLAPPED结构指针值，当ReceiveHttpRequest以异步模式调用此参数必须不能为0，但可置为IntPtr.Zero</param>
        /// <param name="error">错误码</param>
        /// <returns>是否成功或者正在异步处理</returns>
        public bool ReceiveHttpRequest(ulong requestID, HttpApiNativeMethods.HttpReceiveRequestFlag flags, IntPtr requestBuffer, uint requestBufferLength, ref uint requestBufferReceived, IntPtr overlapped, out uint error)
        {
            error = 0;
            // With a non-zero overlapped pointer the call may return ERROR_IO_PENDING; that counts
            // as success, and the finished result is collected later through
            // GetReceiveHttpRequestResult.
            error = HttpApiNativeMethods.HttpReceiveHttpRequest(this.handle, requestID, (uint)flags, requestBuffer, requestBufferLength, ref requestBufferReceived, overlapped);
            return (error == 0) || (error == HttpApiNativeMethods.ERROR_IO_PENDING);
        }

        /// <summary>
        /// 获取重叠IO的结果
        /// </summary>
        /// <param name="overlapped">OVERLAPPED结构指针值，由ReceiveRequest调用传入的overlapped指针</param>
        /// <param name="isWait">调用该函数后，时候等待到IO处理完成，注意事如果等待需要阻塞</param>
        /// <param name="numberOfBytesTransferred">被传送的实际字节数</param>
        /// <returns>检测重叠IO操作的结果</returns>
        public DetectOverlappedIOResult GetReceiveHttpRequestResult(IntPtr overlapped, bool isWait, out uint numberOfBytesTransferred)
        {
            UInt32 tLastError = 0;
            return this.GetReceiveHttpRequestResult(overlapped, isWait, out numberOfBytesTransferred, out tLastError);
        }

        /// <summary>
        /// 获取重叠IO的结果
        /// </summary>
        /// <param name="overlapped">OVERLAPPED结构指针值，由ReceiveRequest调用传入的overlapped指针</param>
        /// <param name="isWait">调用该函数后，时候等待到IO处理完成，注意事如果等待需要阻塞</param>
        /// <param name="numberOfBytesTransferred">被传送的实际字节数</param>
        /// <param name="error">错误码</param>
        /// <returns>检测重叠IO操作的结果</returns>
        public DetectOverlappedIOResult GetReceiveHttpRequestResult(IntPtr overlapped, bool isWait, out uint numberOfBytesTransferred, out uint error)
        {
            // Completion lookup shares OverlappedIOOperatorContext.CommonGetOverlappedResult with
            // the wait-for-demand path, always against this queue's handle.
            return OverlappedIOOperatorContext.CommonGetOverlappedResult(this.handle, overlapped, isWait, out numberOfBytesTransferred, out error);
        }

        /// <summary>
        /// 同步执行接受http请求动作，阻塞掉当前线程，不建议使用
        /// </summary>
        /// <param name="requestID">收到请求对应的id</param>
        /// <returns>http请求头信息</returns>
        public HttpApiNativeMethods.HttpRequestData ReceiveRequestSynchronously(ulong requestID)
        {
            uint tLastError = 0;
            return this.ReceiveRequestSynchronously(requestID, out tLastError);
        }

        /// <summary>
        /// 同步执行接受http请求动作，阻塞掉当前线程
        /// </summary>
        /// <param name="requestID">收到请求对应的id</param>
        /// <param name="error">错误码</param>
        /// <returns>http请求头信息</returns>
        public HttpApiNativeMethods.HttpRequestData ReceiveRequestSynchronously(ulong requestID, out uint error)
        {
            error = 0;
            // Stays null unless a pass returns success.
            HttpApiNativeMethods.HttpRequestData tRequestData = null;
            // The flush-body flag has the API discard the entity body, so only header data comes
            // back from this method.
            HttpApiNativeMethods.HttpReceiveRequestFlag tFlags = HttpApiNativeMethods.HttpReceiveRequestFlag.HTTP_RECEIVE_REQUEST_FLAG_FLUSH_BODY;

            // The first buffer holds exactly one HttpRequestV2 structure; headers and strings
            // beyond it need the larger buffers of later passes.
            int tRequestLength = Marshal.SizeOf(typeof(HttpApiNativeMethods.HttpRequestV2));
            bool tIsExited = false;
            while (!tIsExited)
            {
                // A new unmanaged buffer is made on every pass and disposed when the pass ends, so
                // the request is parsed through FromPtr inside the block while the buffer is still
                // in scope.
                using (UnmanagedMemoryHandle tRequestBuffer = new UnmanagedMemoryHandle(new byte[tRequestLength]))
                {
                    UInt32 tBytesRecived = 0;
                    // Passing no overlapped pointer makes this a synchronous receive that returns
                    // only once the call has finished.
                    UInt32 tResult = HttpApiNativeMethods.HttpReceiveHttpRequest(this.handle, requestID, (uint)tFlags, tRequestBuffer.Ptr, (uint)tRequestBuffer.Length, ref tBytesRecived, IntPtr.Zero);
                    if (tResult == 0)
                    {
                        tIsExited = true;
                        // Success stops the loop and builds the result from the current buffer.
                        tRequestData = HttpApiNativeMethods.HttpRequestData.FromPtr(tRequestBuffer.Ptr);
                    }
                    else if (tResult != HttpApiNativeMethods.ERROR_MORE_DATA)
                    {
                        // Any code other than success or ERROR_MORE_DATA ends the loop with a null
                        // result.
                        tIsExited = true;
                        tRequestData = null;
                    }
                    else
                    {
                        // RequestId sits at offset 16 of HTTP_REQUEST; the next pass must use it.
                        requestID = (ulong)Marshal.ReadInt64(tRequestBuffer.Ptr, 16);
                    }
                }

                // The size doubles before each retry; a first size S gives 2S, then 4S, until the
                // header fits or another code ends the loop.
                tRequestLength = tRequestLength * 2;
            }

            return tRequestData;
        }

        /// <summary>
        /// [Api:HttpSendHttpResponse]发送http响应头,也包括通过head构造的简单的响应体,整个动作比较昂贵，所以不可滥用
        /// </summary>
        /// <param name="requestID">与发送Http响应相对应的http请求ID</param>
        /// <param name="flags">发送http响应头的控制位集合</param>
        /// <param name="response">http响应头必须传输的参数（推荐使用非托管内存）</param>
        /// <param name="logData">http日志数据</param>
        /// <param name="bytesSent">发送的字节数</param>
        /// <param name="error">错误码</param>
        public bool SendHttpResponseSynchronously(ulong requestID, HttpApiNativeMethods.HttpSendResponseFlag flags, IntPtr response, IntPtr logData, out uint bytesSent, out uint error)
        {
            // bytesSent must be assigned before it can be passed by ref to the native call, and
            // error is reset the same way.
            bytesSent = 0;
            error = 0;
            // Apart from the response and log data, the remaining native arguments are zero,
            // including the overlapped pointer, so the send is synchronous and error holds its
            // final code.
            error = HttpApiNativeMethods.HttpSendHttpResponse(this.handle, requestID, (uint)flags, response, IntPtr.Zero, ref bytesSent, IntPtr.Zero, 0, IntPtr.Zero, logData);
            return error == 0;
        }

        /// <summary>
        /// [Api:HttpSendResponseEntityBody]发送http响应体,目前只用于多次请求时发送entity数据
        /// </summary>
        /// <param name="requestID">与发送Http响应相对应的http请求ID</param>
        /// <param name="flags">发送http响应头的控制位集合</param>
        /// <param name="memory">要发送的数据仅仅支持内存结构，这样避免扩展开更多的结构枚举操作,传入null时，表示发送最后一个响应</param>
        /// <param name="bytesSent">发送的字节数</param>
        public bool SendHttpResponseEntityBodyMemorySynchronously(ulong requestID, HttpApiNativeMethods.HttpSendResponseFlag flags, byte[] memory, out uint bytesSent)
        {
            UInt32 tLastError = 0;
            return this.SendHttpResponseEntityBodyMemorySynchronously(requestID, flags, memory, out bytesSent, out tLastError);
        }

        /// <summary>
        /// [Api:HttpSendResponseEntityBody]发送http响应体,目前只用于多次请求时发送entity数据
        /// </summary>
        /// <param name="requestID">与发送Http响应相对应的http请求ID</param>
        /// <param name="flags">发送http响应头的控制位集合</param>
        /// <param name="memory">要发送的数据仅仅支持内存结构，这样避免扩展开更多的结构枚举操作,传入null时，表示发送最后一个响应</param>
        /// <param name="bytesSent">发送的字节数</param>
        /// <param name="error">错误码</param>
        public bool SendHttpResponseEntityBodyMemorySynchronously(ulong requestID, HttpApiNativeMethods.HttpSendResponseFlag flags, byte[] memory, out uint bytesSent, out uint error)
        {
            bytesSent = 0;
            error = 0;
            // A null memory array gives no buffer, so the single chunk carries length 0 and a zero
            // pointer; using accepts a null resource and skips its disposal.
            using (UnmanagedMemoryHandle tMemoryHandle = (memory == null ? null : new UnmanagedMemoryHandle(memory)))
            {
                // The chunk is built inside out: the memory descriptor goes into the dummy union,
                // which then goes into an HttpDataChunk tagged FromMemory.
                HttpApiNativeMethods.HttpDataChunkDummyFromMemory tChunkFromMemory = HttpApiNativeMethods.HttpDataChunkDummyFromMemory.Empty;
                tChunkFromMemory.BufferLength = (uint)(tMemoryHandle == null ? 0 : tMemoryHandle.Length);
                tChunkFromMemory.Buffer = (tMemoryHandle == null ? IntPtr.Zero : tMemoryHandle.Ptr);
                HttpApiNativeMethods.HttpDataChunkDummy tChunkDummy = HttpApiNativeMethods.HttpDataChunkDummy.Empty;
                tChunkDummy.FromMemory = tChunkFromMemory;

                HttpApiNativeMethods.HttpDataChunk tChunk = HttpApiNativeMethods.HttpDataChunk.Empty;
                tChunk.DataChunkType = (uint)HttpApiNativeMethods.HttpDataChunkType.FromMemory;
                tChunk.Dummy = tChunkDummy;

                // The chunk array is copied into unmanaged memory and the call is told there is
                // exactly 1 chunk. Both buffers stay in scope until the call returns because it
                // runs inside both using blocks.
                using (UnmanagedMemoryHandle tSendChunksHandle = UnmanagedMemoryHandle.Create(new HttpApiNativeMethods.HttpDataChunk[] { tChunk }))
                {
                    HttpApiNativeMethods.HttpLogFieldsData tLogData = HttpApiNativeMethods.HttpLogFieldsData.Empty;
                    error = HttpApiNativeMethods.HttpSendResponseEntityBody(this.handle, requestID, (uint)flags, 1, tSendChunksHandle.Ptr, ref bytesSent, IntPtr.Zero, 0, IntPtr.Zero, ref tLogData);
                }

                // The result is read after the chunk buffer's block ends but before the data
                // buffer's; only a zero return counts as success.
                return error == 0;
            }
        }

        /// <summary>
        /// [Api:WaitForDemandStart]异步等待HTTP请求到来
        /// 
        /// 调用该函数后，如果收到http请求应该使用ReceiveHttpRequest函数去读取，也可以调用GetReceiveHttpRequestResult函数等待读取
        /// </summary>
        /// <param name="overlapped">OVERLAPPED结构指针值</param>
        /// <returns>检测动作完成</returns>
        public bool WaitForDemandStart(IntPtr overlapped)
        {
            UInt32 tLastError = 0;
            return this.WaitForDemandStart(overlapped, out tLastError);
        }

        /// <summary>
        /// [Api:WaitForDemandStart]异步等待HTTP请求到来
        /// 
        /// 调用该函数后，如果收到http请求应该使用ReceiveHttpRequest函数去读取，也可以调用GetReceiveHttpRequestResult函数等待读取
        /// </summary>
        /// <param name="overlapped">OVERLAPPED结构指针值</param>
        /// <param name="error">错误码</param>
        /// <returns>检测动作完成</returns>
        public bool WaitForDemandStart(IntPtr overlapped, out uint error)
        {
            // ERROR_IO_PENDING counts as success: the notification completes later on the
            // overlapped structure and is read through GetWaitForDemandResult.
            error = HttpApiNativeMethods.HttpWaitForDemandStart(this.handle, overlapped);
            return (error == 0) || (error == HttpApiNativeMethods.ERROR_IO_PENDING);
        }

        /// <summary>
        /// 获取重叠IO的结果
        /// </summary>
        /// <param name="overlapped">OVERLAPPED结构指针值，由ReceiveHttpRequest或者WaitForDemand调用传入的overlapped指针</param>
        /// <param name="isWait">调用该函数后，时候等待到IO处理完成，注意事如果等待需要阻塞</param>
        /// <param name="numberOfBytesTransferred">被传送的实际字节数</param>
        /// <returns>检测重叠IO操作的结果</returns>
        public DetectOverlappedIOResult GetWaitForDemandResult(IntPtr overlapped, bool isWait, out uint numberOfBytesTransferred)
        {
            UInt32 tLastError = 0;
            // The native error code is discarded, so only the returned DetectOverlappedIOResult
            // tells the outcome.
            return OverlappedIOOperatorContext.CommonGetOverlappedResult(this.handle, overlapped, isWait, out numberOfBytesTransferred, out tLastError);
        }

        /// <summary>
        /// [Api:CancelIoEx]取消异步读取
        /// </summary>
        /// <param name="overlapped">异步io指针</param>
        /// <returns>是否成功</returns>
        public bool CancelWaitForDemand(IntPtr overlapped)
        {
            // CancelIoEx returns nonzero on success, so any nonzero value maps to true; the
            // overlapped pointer selects the pending operation on this handle to cancel.
            UInt32 tResult = Kernel32NativeMethods.CancelIoEx(this.handle, overlapped);
            return !(tResult == 0);
        }

        /// <summary>
        /// 判断指定的操作句柄是否有效
        /// </summary>
        /// <param name="handle">操作句柄</param>
        /// <returns>true表示无效句柄，false表示有效句柄</returns>
        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            // Zero is the only invalid value, and OpenExisting and Create apply the same test to
            // reject a failed open.
            return (handle == IntPtr.Zero);
        }

        /// <summary>
        /// overwrite:判断句柄是否有效
        /// </summary>
        /// <returns>true表示无效句柄，false表示有效句柄</returns>
        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            // Delegates to the static check so the base and the open paths share one definition of
            // invalid.
            return HttpRequestQueueHandle.IsInvalidHandleInternal(handleValue);
        }

        /// <summary>
        /// overwrite:释放本地操作句柄
        /// </summary>
        protected override void ReleaseHandle(IntPtr handleValue)
        {
            // The return code of HttpCloseRequestQueue is not checked, so a failed close goes
            // unreported.
            HttpApiNativeMethods.HttpCloseRequestQueue(handleValue);
            handleValue = IntPtr.Zero;
        }
    }
}

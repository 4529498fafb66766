/*
 * Runs one overlapped Windows IO operation at a time on a handle, through start, detect and cancel
 * delegates supplied by the caller. CheckAndBeginIO builds a context, an event-backed OVERLAPPED
 * block in unmanaged memory that an OverlappedWrapper holds and an OverlappedIOOperatorContext
 * owns, and keeps it only if the starter succeeds. While that context exists, further begin calls
 * start nothing. DetectAndFinishIO runs the detector through ThreadHelper.Loop and, once the
 * result is no longer Pending, disposes the context, which closes the event and frees the block.
 * CommonGetOverlappedResult is a ready-made detector step that combines GetOverlappedResult with a
 * test of the block's event.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 实现不能重入的OverlappedIO操作器，提供标准IO操作，
    /// 仅提供一次只能进行一次IO操作功能，如果重入IO操作会失败，取消正常IO方法也可以取消重入IO操作
    ///     由用户提供或者覆盖IO操作方法
    ///             > Starter
    ///             > Detecter
    ///             > Canceller
    ///     IO操作需要的额外上下文和参数信息（= 不要让操作器构造该类的对象，但是可以派生它）
    ///             > THandleObject
    ///             > TOverlappedIOOperationContext
    ///             > TIOArg
    ///     用户提供或者覆盖重用的初始化动作
    ///             > CreateContext( )
    ///             > CreateContextWrapper( )
    /// </summary>
    public class NoReentryOverlappedIOOperator<THandleObject, TOverlappedIOOperationContext, TIOArg>
        : DisposableObjectBase
        where THandleObject : MRSimpleSafeHandle
        where TOverlappedIOOperationContext : OverlappedIOOperatorContext
    {
        #region Delegates

        /// <summary>
        /// 指定操作该handle的异步操作启动方法
        /// </summary>
        public delegate bool OverlappedIOStarter(THandleObject handle, TIOArg arg, IntPtr overlapped);

        /// <summary>
        /// 指定操作该handle的异步操作状态检测方法
        /// </summary>
        public delegate DetectOverlappedIOResult OverlappedIOStatusDetecter(THandleObject handle, IntPtr overlapped, ref uint numberOfBytesTransferred);

        /// <summary>
        /// 指定操作该handle的异步操作取消方法
        /// </summary>
        public delegate void OverlappedIOCanceller(THandleObject handle, IntPtr overlapped);

        #endregion

        #region Constructions And Destructions

        /// <summary>
        /// 必须传入欧这些回调处理方法，因为这些方法需要其它类实现，它无法静态化，所以我认为调用者应该在构造时传入具体方法
        /// </summary>
        public NoReentryOverlappedIOOperator(THandleObject srcHandle,
            OverlappedIOStarter srcStarter,
            OverlappedIOStatusDetecter srcDetector,
            OverlappedIOCanceller srcCanceller)
        {
            // All four arguments are required; a null one throws before any field is set.
            if (srcHandle == null)
            {
                throw new ArgumentNullException("srcHandle");
            }
            if (srcStarter == null)
            {
                throw new ArgumentNullException("srcStarter");
            }
            if (srcDetector == null)
            {
                throw new ArgumentNullException("srcDetector");
            }
            if (srcCanceller == null)
            {
                throw new ArgumentNullException("srcCanceller");
            }

            this.handle = srcHandle;
            // A null context means no IO is outstanding; it becomes non-null only after a
            // successful start and returns to null when detection ends.
            this.context = null;
            this.starter = srcStarter;
            this.detector = srcDetector;
            this.canceller = srcCanceller;
        }

        #endregion

        #region Methods And Event Handlers

        /// <summary>
        /// 检测并开始一个异步IO操作。
        /// 会调用CreateContextWrapper(arg)创建上下文，再调用构造时传入的starter开始IO。
        /// </summary>
        public bool CheckAndBeginIO(TIOArg arg)
        {
            // While an IO is outstanding this returns true without calling the starter, so the
            // caller gets the same result as for a fresh start.
            if (this.context != null)
            {
                // 上一次IO没有完全清除
                return true;
            }

            if (this.starter == null)
            {
                return false;
            }

            TOverlappedIOOperationContext newContext = null;

            bool isStarterSucceed = false;

            bool success = false;
            try
            {
                // Creates the wrapper and context; a null here means nothing was allocated that
                // still needs release.
                newContext = this.CreateContextWrapper(arg);
                if (newContext == null)
                {
                    return false;
                }

                // The starter gets the native OVERLAPPED address. If it returns false, the finally
                // block disposes newContext, which closes the event and frees the block.
                isStarterSucceed = this.starter(this.handle, arg, newContext.OverlappedPtr);
                if (isStarterSucceed == false)
                {
                    return false;
                }

                // 成功开始，记录上下文
                this.context = newContext;
                // Clearing the local hands ownership to the field, so the finally block leaves the
                // stored context alone.
                newContext = null;

                success = true;
                return true;
            }
            finally
            {
                if (success == false)
                {
                    ObjectHelper.SafeDisposeAndClear(ref newContext);
                }
            }
        }

        /// <summary>
        /// 检测异步IO操作状态，操作结束后清除上下文
        /// </summary>
        public bool DetectAndFinishIO(CancellationTokenSource cancellation, int timeout, int period, out uint numberOfBytesTransferred)
        {
            numberOfBytesTransferred = 0;

            if (this.detector == null)
            {
                return false;
            }

            // Without a started IO there is nothing to detect, so the call returns false with zero
            // bytes.
            if (this.context == null)
            {
                return false;
            }

            // The byte count goes through a local because C# anonymous methods cannot capture out
            // parameters; it is copied to the out parameter after the loop.
            uint numberOfBytesTransferredTemp = 0;
            ThreadHelper.LoopFunc<object, object, object, DetectOverlappedIOResult> action
                = delegate(
                      CancellationTokenSource c,
                      object a1, object a2, object a3,
                      ThreadHelper.LoopStatus<DetectOverlappedIOResult> s
                  )
                {
                    // Each detector call may update the byte count, so the value from the last
                    // call is the one returned.
                    s.Result = this.detector(this.handle, this.context.OverlappedPtr, ref numberOfBytesTransferredTemp);

                    bool isPending = s.Result == DetectOverlappedIOResult.Pending;
                    return ! isPending;
                };

            // Pending is the starting result. If the result is still Pending after the loop ends,
            // the context is kept and a later call can resume detection.
            DetectOverlappedIOResult result = ThreadHelper.Loop(
                null, null, null,
                cancellation, timeout, period,
                DetectOverlappedIOResult.Pending,
                action);

            numberOfBytesTransferred = numberOfBytesTransferredTemp;

            if (result == DetectOverlappedIOResult.Pending)
            {
                // 异步操作没有完成
                return false;
            }

            // 清除上下文
            ObjectHelper.SafeDispose(this.context);
            this.context = null;

            // Any result other than Pending clears the context, but only Finished returns true; an
            // Exception result clears it and returns false.
            return result == DetectOverlappedIOResult.Finished;
        }

        /// <summary>
        /// 遇到各种情况时，用户可能需要取消当前异步操作。阻塞等待异步操作结束，返回后Operator可以安全进入新一轮的检测和启动。
        /// </summary>
        public void CancelAndWaitIOFinish()
        {
            if (this.canceller == null)
            {
                return;
            }

            if (this.context == null)
            {
                // 没有进行过IO
                return;
            }

            // The cancel request alone does not release the context. The following
            // DetectAndFinishIO call disposes it once the detector stops reporting Pending, after
            // which CheckAndBeginIO can start a new IO.
            this.canceller(this.handle, this.context.OverlappedPtr);

            // 等待结束
            uint numberOfBytesTransferred = 0;
            this.DetectAndFinishIO(null, -1, 10, out numberOfBytesTransferred);
        }

        /// <summary>
        /// 创建OVERLAPPED结构并通过CreateContext创建TOverlappedIOOperationContext对象
        /// </summary>
        protected TOverlappedIOOperationContext CreateContextWrapper(TIOArg arg)
        {
            bool success = false;

            OverlappedWrapper overlapped = null;
            try
            {
                // The wrapper owns a new event and unmanaged block; a null result means neither
                // exists.
                overlapped = OverlappedWrapper.Create();
                if (overlapped == null)
                {
                    return null;
                }

                // On success the context owns the wrapper, so clearing the local below keeps the
                // finally block from disposing it; on any failure the finally block releases the
                // wrapper.
                TOverlappedIOOperationContext context = this.CreateContext(arg, overlapped);
                if (context == null)
                {
                    return null;
                }

                success = true;
                overlapped = null;
                return context;
            }
            finally
            {
                if (!success)
                {
                    ObjectHelper.SafeDisposeAndClear(ref overlapped);
                }
            }
        }

        protected virtual TOverlappedIOOperationContext CreateContext(TIOArg arg, OverlappedWrapper overlapped)
        {
            TOverlappedIOOperationContext context;
            try
            {
                // Needs a public constructor on TOverlappedIOOperationContext that takes an
                // OverlappedWrapper. A non-critical failure returns null, which makes
                // CreateContextWrapper dispose the wrapper.
                context = Activator.CreateInstance(typeof(TOverlappedIOOperationContext), overlapped) as TOverlappedIOOperationContext;
                return context;
            }
            catch (Exception exc)
            {
                if (ExceptionHelper.IsCritialException(exc))
                {
                    throw;
                }

                return null;
            }
        }
        #endregion

        #region Attributes

        private THandleObject handle;

        /// <summary>
        /// Stored as the base context type; only its OverlappedPtr and disposal are used here.
        /// </summary>
        private OverlappedIOOperatorContext context;

        /// <summary>
        /// Overlapped IO 异步操作启动方法
        /// </summary>
        private OverlappedIOStarter starter;

        /// <summary>
        /// Overlapped IO 异步操作检测方法
        /// </summary>
        private OverlappedIOStatusDetecter detector;

        /// <summary>
        /// Overlapped IO 异步操作取消方法
        /// </summary>
        private OverlappedIOCanceller canceller;
        #endregion
    }

    /// <summary>
    /// 提供OverlappedIO操作的上下文信息
    /// </summary>
    public class OverlappedIOOperatorContext : DisposableObjectBase
    {
        #region Constructs And Destructs

        /// <summary>
        /// The context takes ownership of the wrapper and disposes it in its own Dispose.
        /// </summary>
        public OverlappedIOOperatorContext(OverlappedWrapper srcOverlapped)
        {
            if (srcOverlapped == null)
            {
                throw new ArgumentNullException("srcOverlapped");
            }

            this.overlapped = srcOverlapped;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The address passed to the starter, detector and canceller, or IntPtr.Zero when no
        /// wrapper is held.
        /// </summary>
        internal IntPtr OverlappedPtr
        {
            get
            {
                if (this.overlapped != null)
                {
                    return this.overlapped.Ptr;
                }

                return IntPtr.Zero;
            }
        }

        #endregion

        #region Methods

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            // Disposing the wrapper closes its event and frees the native block, so OverlappedPtr
            // must not be used after this.
            ObjectHelper.SafeDispose(overlapped);
        }
        #endregion

        #region Static Methods

        public static DetectOverlappedIOResult CommonGetOverlappedResult(IntPtr handle, IntPtr overlapped,
            bool isWait, out uint numberOfBytesTransferred, out uint error)
        {
            numberOfBytesTransferred = 0;
            error = 0;

            // Converts the flag to the numeric form of GetOverlappedResult's wait argument.
            uint waitParam = isWait ? (uint)1 : (uint)0;
            var overlappedResult = Kernel32NativeMethods.GetOverlappedResult(handle, overlapped, ref numberOfBytesTransferred, waitParam);
            // GetLastError is read straight after the call and only when it failed; on success
            // error stays 0.
            error = Convert.ToBoolean(overlappedResult) ? (uint)0 : Kernel32NativeMethods.GetLastError();

            // The event test comes before the error check, so a failure caused by an operation
            // still running is reported as Pending rather than Exception.
            bool isPending = IsPending(overlapped);
            if (isPending)
            {
                return DetectOverlappedIOResult.Pending;
            }

            // 一般情况下，操作完成返回0；操作发生后立刻取消（unplug）将返回 ERROR_OPERATION_ABORTED [996]
            // ERROR_MORE_DATA [234] 也视为可以忽略的错误
            bool unexpectingError = error != 0 && error != 996 && error != 234;
            if (unexpectingError)
            {
                return DetectOverlappedIOResult.Exception;
            }

            return DetectOverlappedIOResult.Finished;
        }

        /// <summary>
        /// 通过判断OVERLAPPED结构的EventHandle域来确定前面通过ReadFile函数或者WriteFile函数发出的读取或者写入文件（或者通信串口）的IO请求是否尚未结束。
        /// 注意：不要使用OVERLAPPED结构的Internal域进行判断，正常情况下该域会被赋值为STATUS_PENDING,当该值为0x103时不能表示IO操作尚未结束，实际上可能相反
        /// </summary>
        private static bool IsPending(IntPtr overlappedPtr)
        {
            // With no block there is no IO to wait for, so the result falls through to the error
            // check.
            if (overlappedPtr == IntPtr.Zero)
            {
                // 没有执行过IO
                return false;
            }

            // Copies the structure out of unmanaged memory only to read the event handle stored in
            // it.
            WinNtNativeMethods.Overlapped overlapped
                = (WinNtNativeMethods.Overlapped)Marshal.PtrToStructure(overlappedPtr, typeof(WinNtNativeMethods.Overlapped));
            // A zero timeout makes this a non-blocking test; 0 means the event is signalled, and
            // any other return value counts as still pending.
            uint stamp = Kernel32NativeMethods.WaitForSingleObject(overlapped.EventHandle, 0);

            // 最终的判断：事件是否触发
            bool isNotTriggered = stamp != 0;
            return isNotTriggered;
        }
        #endregion

        #region Attributes

        private OverlappedWrapper overlapped;

        #endregion
    }

    /// <summary>
    /// OVERLAPPED结构实例/指针的管理类，确保Overlapped实例的有效性
    /// </summary>
    public class OverlappedWrapper : DisposableObjectBase
    {
        #region Constructs And Destructs

        /// <summary>
        /// 封装Dispose逻辑
        /// </summary>
        private OverlappedWrapper(IntPtr srcPtr)
        {
            // Reachable only through Create, so every instance owns a block that Allocate filled
            // and the event stored in it.
            this.ptr = srcPtr;
        }
        #endregion

        #region Properties

        public IntPtr Ptr
        {
            get
            {
                return this.ptr;
            }
        }
        #endregion

        #region Methods

        public static OverlappedWrapper Create()
        {
            // Creates the block with both internal fields zero.
            return Create(UIntPtr.Zero, UIntPtr.Zero);
        }

        public static OverlappedWrapper Create(UIntPtr internalState, UIntPtr internalStateHigh)
        {
            IntPtr eventHandle = IntPtr.Zero;
            IntPtr ptr = IntPtr.Zero;

            bool success = false;
            try
            {
                // 创建OVERLAPPED的事件
                eventHandle = Kernel32NativeMethods.CreateEvent(true, false);
                // If the event cannot be created, Create returns null and nothing is allocated.
                if (eventHandle == IntPtr.Zero)
                {
                    return null;
                }

                // 分配Overlapped实例内存
                WinNtNativeMethods.Overlapped overlapped = WinNtNativeMethods.Overlapped.Empty;
                // The event handle is stored inside the native structure, and IsPending and
                // Dispose later read it back from there.
                overlapped.InternalState = internalState;
                overlapped.InternalStateHigh = internalStateHigh;
                overlapped.EventHandle = eventHandle;

                // Copies the managed structure into newly allocated unmanaged memory.
                ptr = Allocate(overlapped);
                if (ptr == IntPtr.Zero)
                {
                    return null;
                }

                success = true;

                return new OverlappedWrapper(ptr);
            }
            finally
            {
                // On failure both the event and the memory are released; on success both belong to
                // the new instance.
                CodeSnippets.ExecuteIf(!success, () => Kernel32NativeMethods.CloseAndClearHandle(ref eventHandle));
                CodeSnippets.ExecuteIf(!success, () => Free(ref ptr));
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            // The event is closed before the memory is freed because its handle is read from that
            // memory.
            if (ptr != IntPtr.Zero)
            {
                // 释放事件句柄
                WinNtNativeMethods.Overlapped overlapped = InteropHelper.PtrToStructure<WinNtNativeMethods.Overlapped>(ptr);
                uint result = Kernel32NativeMethods.CloseHandle(overlapped.EventHandle);
                // The error is captured immediately after CloseHandle, before another call can
                // overwrite it.
                uint error = Kernel32NativeMethods.GetLastError();
                bool isCloseHandleFailed = result == 0;
                CodeSnippets.ExecuteIf(isCloseHandleFailed, () => HandleCloseHandleError(error));
                overlapped.EventHandle = IntPtr.Zero;
            }

            // 释放Overlapped结构体
            Free(ref ptr);
        }

        /// <summary>
        /// 关闭OVERLAPPED事件句柄失败时调用，派生类可重写以处理该错误。
        /// </summary>
        protected virtual void HandleCloseHandleError(uint error)
        {
        }

        /// <summary>
        /// 分配结构体
        /// </summary>
        private static IntPtr Allocate<TStructure>(TStructure obj)
        {
            bool success = false;

            IntPtr buffer = IntPtr.Zero;
            try
            {
                int size = Marshal.SizeOf(typeof(TStructure));
                buffer = Marshal.AllocHGlobal(size);
                if (buffer == IntPtr.Zero)
                {
                    return IntPtr.Zero;
                }

                // The buffer was just allocated, so there is no old content to release and false
                // is passed.
                Marshal.StructureToPtr(obj, buffer, false);

                success = true;
                // Clearing buffer before returning keeps the finally block from freeing memory
                // that now belongs to the caller.
                IntPtr tmp = buffer;
                buffer = IntPtr.Zero;
                return tmp;
            }
            catch (ArgumentNullException)
            {
                // Marshalling failures return IntPtr.Zero, and the finally block frees the buffer.
                return IntPtr.Zero;
            }
            catch (ArgumentException)
            {
                return IntPtr.Zero;
            }
            finally
            {
                CodeSnippets.ExecuteIf(!success, () => Free(ref buffer));
            }
        }

        /// <summary>
        /// 释放结构体所占用的空间
        /// </summary>
        private static void Free(ref IntPtr ptr)
        {
            // Marshal.FreeHGlobal ignores IntPtr.Zero, so Free can run on a pointer that was never
            // allocated; resetting it keeps a later call from freeing the same memory.
            Marshal.FreeHGlobal(ptr);
            ptr = IntPtr.Zero;
        }

        #endregion

        #region Attributes

        private IntPtr ptr;

        #endregion
    }
}

/*
 * Wraps a native communication-port handle so several threads can open, query and close it,
 * guarding the stored handle with a reader/writer lock. Open and Close take the writer lock to
 * install or detach the handle. The actual creation and destruction are delegated to the
 * overridable CreateHandle and DestroyHandle. Queries go through GetUseHandleAccessor, which holds
 * the reader lock until the returned accessor is disposed, so Close cannot detach a handle that
 * another thread is still using. Native net-state callbacks arrive in OnNetMsgNotify and are
 * forwarded to NetStateChanged subscribers asynchronously.
 */
namespace Quavito.Hematology.Libcommport
{
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public class CommportHandleBase : IDisposable
    {
        /// <summary>
        /// Guards internalHandle: Open and Close are the writers, and each UseHandleAccessor holds
        /// a reader lock for its lifetime.
        /// </summary>
        private ReaderWriterLock handleAccessLock = new ReaderWriterLock();
        /// <summary>
        /// A timeout of -1 makes every lock acquisition wait without a time limit.
        /// </summary>
        private readonly int handleAccessTimeout = -1;
        /// <summary>
        /// Kept in a field so the delegate wrapping OnNetMsgNotify stays reachable, and is not
        /// collected, for as long as this object lives.
        /// </summary>
        internal AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg callbackNetMsg;
        /// <summary>
        /// Zero means no handle is open; it is only written while the writer lock is held.
        /// </summary>
        private IntPtr internalHandle;
        private EventHandler<NetStateEventArgs> NetStateChangedHandler;

        public event EventHandler<NetStateEventArgs> NetStateChanged
        {
            // Lock-free add: combine the new handler with the current list and publish it with
            // CompareExchange; if another thread changed the field in between, the returned value
            // differs from comparand and the loop retries with that newer list.
            add
            {
                EventHandler<NetStateEventArgs> netStateChangedHandler = this.NetStateChangedHandler;
                EventHandler<NetStateEventArgs> comparand = null;
                do
                {
                    EventHandler<NetStateEventArgs> source = netStateChangedHandler;
                    comparand = netStateChangedHandler;
                    netStateChangedHandler = Interlocked.CompareExchange<EventHandler<NetStateEventArgs>>(ref this.NetStateChangedHandler, (EventHandler<NetStateEventArgs>) Delegate.Combine(source, value), comparand);
                }
                while (netStateChangedHandler != comparand);
            }
            // Same compare-and-retry loop as add, but removing the handler from the current list.
            remove
            {
                EventHandler<NetStateEventArgs> netStateChangedHandler = this.NetStateChangedHandler;
                EventHandler<NetStateEventArgs> comparand = null;
                do
                {
                    EventHandler<NetStateEventArgs> source = netStateChangedHandler;
                    comparand = netStateChangedHandler;
                    netStateChangedHandler = Interlocked.CompareExchange<EventHandler<NetStateEventArgs>>(ref this.NetStateChangedHandler, (EventHandler<NetStateEventArgs>) Delegate.Remove(source, value), comparand);
                }
                while (netStateChangedHandler != comparand);
            }
        }

        public CommportHandleBase()
        {
            this.callbackNetMsg = new AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg(this.OnNetMsgNotify);
        }

        ~CommportHandleBase()
        {
            // The finalizer still runs Close, so the lock, OnClosing and DestroyHandle all execute
            // on the finalizer thread.
            this.Dispose(false);
        }

        /// <summary>
        /// The handle is detached under the writer lock but destroyed only after the lock is
        /// released. A repeated Close finds a zero handle, so DestroyCommportHandle just logs it,
        /// and OnClosed still runs because success is set.
        /// </summary>
        public void Close()
        {
            bool needReleaseChangeLock = false;
            bool success = false;
            IntPtr commportHandle = IntPtr.Zero;
            try
            {
                this.OnClosing();
                // Blocks until every outstanding reader accessor has been disposed.
                this.handleAccessLock.AcquireWriterLock(this.handleAccessTimeout);
                needReleaseChangeLock = true;
                if (IntPtr.Zero != this.internalHandle)
                {
                    commportHandle = this.internalHandle;
                    this.internalHandle = IntPtr.Zero;
                }
                success = true;
            }
            catch (ApplicationException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
            }
            finally
            {
                if (needReleaseChangeLock)
                {
                    this.handleAccessLock.ReleaseWriterLock();
                }
                // Runs even when the lock failed; commportHandle is then zero and the call only
                // logs.
                this.DestroyCommportHandle(commportHandle);
                commportHandle = IntPtr.Zero;
                if (success)
                {
                    this.OnClosed();
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("CommportHandleBase.Close:fail, this is {0}, needReleaseChangeLock is {1}, isSuccess is {2}.", new object[] { this, needReleaseChangeLock, success });
                }
            }
        }

        /// <summary>
        /// The caller must dispose the accessor to release the reader lock; while it is held, the
        /// handle it carries cannot be detached by Close. On a lock failure the method returns null
        /// instead.
        /// </summary>
        protected CommportHandleBase.UseHandleAccessor GetUseHandleAccessor()
        {
            try
            {
                this.handleAccessLock.AcquireReaderLock(this.handleAccessTimeout);
                return new CommportHandleBase.UseHandleAccessor(this.internalHandle, this.handleAccessLock);
            }
            catch (ApplicationException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return null;
            }
        }

        /// <summary>
        /// Disposes the handles in parallel, one task each, and blocks until all have finished; a
        /// failure in any task surfaces from WaitAll as an AggregateException.
        /// </summary>
        public static void DisposeMultipleHandles(IList<CommportHandleBase> handles)
        {
            if (handles == null)
            {
                throw new ArgumentNullException("handles");
            }
            List<Task> items = new List<Task>();
            foreach (CommportHandleBase handle in handles)
            {
                items.Add(Task.Factory.StartNew(delegate (object temp) {
                    ((CommportHandleBase) temp).Dispose();
                }, handle));
            }
            Task.WaitAll(items.ToArray());
        }

        /// <summary>
        /// Both the explicit and the finalizer paths end in Close; the disposing flag is not
        /// consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            this.Close();
        }

        /// <summary>
        /// A zero handle is logged and skipped. Exceptions from DestroyHandle are logged and
        /// swallowed unless ExceptionHelper classifies them as critical, in which case they are
        /// rethrown.
        /// </summary>
        private void DestroyCommportHandle(IntPtr handle)
        {
            if (IntPtr.Zero == handle)
            {
                GenericLogger<TraceLogger>.RecordInfo("CommportHandleBase.DestroyCommportHandle: handle is IntPtr.Zero");
            }
            else
            {
                try
                {
                    this.DestroyHandle(handle);
                }
                catch (Exception exception)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(exception);
                    if (ExceptionHelper.IsCritialException(exception))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The base version returns zero, so Open on a class that does not override this always
        /// fails.
        /// </summary>
        protected virtual IntPtr CreateHandle(object[] args)
        {
            return IntPtr.Zero;
        }

        protected virtual void DestroyHandle(IntPtr handle)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual CommportGenericNativeDefine.NetState GetNetStateUnsafe(IntPtr handle)
        {
            // Default used by the base class; NetState returns the same value when no handle is
            // open.
            return CommportGenericNativeDefine.NetState.NET_DISCONNECT;
        }

        protected virtual CommportGenericNativeDefine.VersionStatus GetVersionStatusSafe(IntPtr handle)
        {
            return CommportGenericNativeDefine.VersionStatus.EQUAL;
        }

        protected virtual void OnClosed()
        {
        }

        protected virtual void OnClosing()
        {
        }

        /// <summary>
        /// evt is copied because a ref parameter cannot be captured by the lambda. BeginInvoke
        /// raises the event on a thread-pool thread, so the native callback returns without waiting
        /// for subscribers.
        /// </summary>
        private void OnNetMsgNotify(IntPtr handle, ref CommportGenericNativeDefine.NetStateEvt evt)
        {
            CommportGenericNativeDefine.NetStateEvt tempNotify = evt;
            Action action = delegate {
                EventHandler<NetStateEventArgs> handler = this.NetStateChangedHandler;
                if (handler != null)
                {
                    handler(this, new NetStateEventArgs(tempNotify));
                }
            };
            action.BeginInvoke(null, null);
            GenericLogger<TraceLogger>.RecordInfo("CommportHandleBase.OnNetMsgNotify:this is {0}, evt is {1}, handler is {2}.", new object[] { this, evt, this.NetStateChangedHandler });
        }

        protected virtual void OnOpened()
        {
        }

        /// <summary>
        /// Unlike OnNetMsgNotify, this raises the event synchronously on the calling thread.
        /// </summary>
        protected void OnNetStateChanged(NetStateEventArgs e)
        {
            DelegateHelper.RaiseEvent<NetStateEventArgs>(this.NetStateChangedHandler, this, e);
        }

        /// <summary>
        /// Returns false without calling CreateHandle when a handle is already open; the existing
        /// handle is kept. It also returns false if CreateHandle yields zero. OnOpened runs only on
        /// success, after the lock has been released, so overrides may take a reader accessor
        /// without blocking on the writer lock this method held.
        /// </summary>
        protected bool Open(object[] args)
        {
            bool needReleaseChangeLock = false;
            IntPtr internalHandle = IntPtr.Zero;
            IntPtr handle = IntPtr.Zero;
            bool success = false;
            try
            {
                this.handleAccessLock.AcquireWriterLock(this.handleAccessTimeout);
                needReleaseChangeLock = true;
                internalHandle = this.internalHandle;
                if (IntPtr.Zero != internalHandle)
                {
                    return false;
                }
                handle = this.CreateHandle(args);
                if (IntPtr.Zero == handle)
                {
                    return false;
                }
                this.internalHandle = handle;
                success = true;
                return true;
            }
            catch (ApplicationException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return false;
            }
            finally
            {
                if (needReleaseChangeLock)
                {
                    this.handleAccessLock.ReleaseWriterLock();
                }
                if (success)
                {
                    this.OnOpened();
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("CommportHandleBase.Open:fail, this is {0}, needReleaseChangeLock is {1}, oldHandle is {2}, newHandle is {3}, isSuccess is {4}.", new object[] { this, needReleaseChangeLock, internalHandle, handle, success });
                }
            }
        }

        /// <summary>
        /// True when no handle is open, checked under a reader accessor.
        /// </summary>
        public bool IsInvalid
        {
            get
            {
                using (CommportHandleBase.UseHandleAccessor accessor = this.GetUseHandleAccessor())
                {
                    return (accessor.Handle == IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Reports a disconnect without calling the subclass when no handle is open. Otherwise
        /// GetNetStateUnsafe runs while the reader lock is held, so the handle cannot be destroyed
        /// mid-query.
        /// </summary>
        public CommportGenericNativeDefine.NetState NetState
        {
            get
            {
                using (CommportHandleBase.UseHandleAccessor accessor = this.GetUseHandleAccessor())
                {
                    IntPtr handle = accessor.Handle;
                    return ((IntPtr.Zero == handle) ? CommportGenericNativeDefine.NetState.NET_DISCONNECT : this.GetNetStateUnsafe(handle));
                }
            }
        }

        /// <summary>
        /// Returns EQUAL without consulting the subclass when no handle is open.
        /// </summary>
        public CommportGenericNativeDefine.VersionStatus VersionStatus
        {
            get
            {
                using (CommportHandleBase.UseHandleAccessor accessor = this.GetUseHandleAccessor())
                {
                    IntPtr handle = accessor.Handle;
                    return ((IntPtr.Zero == handle) ? CommportGenericNativeDefine.VersionStatus.EQUAL : this.GetVersionStatusSafe(handle));
                }
            }
        }

        /// <summary>
        /// Holds a snapshot of the handle together with the reader lock taken in
        /// GetUseHandleAccessor; disposing the accessor gives the lock back.
        /// </summary>
        protected class UseHandleAccessor : IDisposable
        {
            private bool isDisposed;
            private IntPtr handle = IntPtr.Zero;
            private ReaderWriterLock useLock;

            public UseHandleAccessor(IntPtr srcHandle, ReaderWriterLock srcUseLock)
            {
                this.handle = srcHandle;
                this.useLock = srcUseLock;
            }

            ~UseHandleAccessor()
            {
                this.Dispose(false);
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// isDisposed ensures the reader lock is released at most once per accessor. An
            /// ApplicationException from the release is logged, and the accessor is marked disposed
            /// either way.
            /// </summary>
            protected virtual void Dispose(bool isDisposing)
            {
                if (!this.isDisposed)
                {
                    try
                    {
                        this.useLock.ReleaseReaderLock();
                    }
                    catch (ApplicationException exception)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(exception);
                    }
                    this.isDisposed = true;
                }
            }

            public IntPtr Handle
            {
                get
                {
                    return this.handle;
                }
            }
        }
    }
}

/*
 * Base for caches that are filled asynchronously. GetObject returns a cached value or, on a miss,
 * pushes the key onto a BlockStack and returns null. A worker thread started by Init repeatedly
 * pops up to popRangeCount keys and hands them to the virtual RefreshCache, which derived classes
 * override to load data and raise ObjectArrivedEvt. After each batch, QueryCompletedEvt fires if
 * no keys are left. Uninit stops the thread; Init must run first, or missed keys are only queued.
 */
using System;
using System.Linq;
using System.Threading;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// “缓存基类”类。
    /// </summary>
    public class ViewCacheBase
    {
        /// <summary>
        /// “缓存字符串堆栈”字段。
        /// </summary>
        protected BlockStack<string> stack = new BlockStack<string>();

        /// <summary>
        /// “系统缓存”字段。
        /// </summary>
        protected LruCache cache;

        /// <summary>
        /// “缓存托管线程”字段。
        /// </summary>
        protected Thread thread;

        /// <summary>
        /// 用于取消工作线程的令牌源。
        /// </summary>
        protected CancellationTokenSource tokenSource;

        /// <summary>
        /// 弹出范围计数。
        /// </summary>
        protected int popRangeCount = 30;

        /// <summary>
        /// “缓存名称”字段。
        /// </summary>
        protected string cacheName = string.Empty;

        /// <summary>
        /// 初始化ViewCacheBase类的新实例。
        /// </summary>
        /// <param name="cacheName">缓存名称。</param>
        /// <param name="capacity">缓存容量。</param>
        protected ViewCacheBase(string cacheName, int capacity)
        {
            // Null and empty names are both rejected, because the name is used as the prefix of
            // every log line.
            if (string.IsNullOrEmpty(cacheName))
            {
                throw new ArgumentNullException("cacheName");
            }

            this.cacheName = cacheName;
            this.cache = new LruCache(capacity, capacity);
        }

        /// <summary>
        /// “对象到达事件”事件。
        /// </summary>
        public event EventHandler<ObjectArrivedArgs> ObjectArrivedEvt;

        /// <summary>
        /// “查询完成事件”事件。
        /// </summary>
        public event EventHandler QueryCompletedEvt;

        /// <summary>
        /// 初始化ViewCache。
        /// </summary>
        public void Init()
        {
            GenericLogger<TraceLogger>.RecordInfo("{0}: Init", this.cacheName);

            // A second Init while the thread exists does nothing; after Uninit has cleared the
            // thread, Init starts a fresh one with a new token source.
            if (this.thread == null)
            {   
                // 创建取消操作的新实例
                this.tokenSource = new CancellationTokenSource();

                // 线程对象，值得注意的是new Thread(Function)有多种，可以根据不同的需要进行选择
                ThreadStart threadStart = new ThreadStart (this.DoWorker);
                // The thread is a foreground thread by default, so it keeps the process running
                // until Uninit stops it.
                this.thread = new Thread(threadStart);
                this.thread.Start();

            }
        }

        /// <summary>
        /// 系统注销。
        /// </summary>
        public void Uninit()
        {
            GenericLogger<TraceLogger>.RecordInfo("{0}: Uninit", this.cacheName);

            // Cancel is requested before Flush and Join so that once PopRange returns, the loop
            // condition is false and the thread can exit; queued keys are discarded rather than
            // refreshed.
            if (this.thread != null)
            {
                // 请求取消。
                this.tokenSource.Cancel();

                // 清理内容
                this.stack.Flush();

                // 阻止调用线程，直到线程终止
                this.thread.Join();

                // 释放资源
                this.tokenSource.Dispose();
                // Clearing these lets a later Init start again.
                this.thread = null;
                this.tokenSource = null;
            }
        }

        /// <summary>
        /// 获取对象。
        /// </summary>
        /// <param name="key">编辑键。</param>
        /// <returns>返回指定key的对象，对象不存在返回null。</returns>
        public object GetObject(string key)
        {
            // 获取对象获取值
            object value = this.cache.GetObject(key, DefaultValue);
            // A miss queues the key for the worker and returns null; the data is expected to
            // arrive later through the events.
            if (value == null)
            {
                this.stack.Push(key);
                return null;
            }

            // 强制转换。
            CacheContainerObject container = (CacheContainerObject)value;
            // Entries must be CacheContainerObject, or the cast throws InvalidCastException. A
            // container holding null returns null here without queuing the key again, unlike a
            // miss.
            return container.Data;
        }

        /// <summary>
        /// 刷新对象。
        /// </summary>
        /// <param name="key">编辑键。</param>
        public void RefreshObject(string key)
        {
            this.RefreshObject(key, this.cache.Count > 0);
        }

        /// <summary>
        /// 刷新对象。
        /// </summary>
        /// <param name="key">编辑键。</param>
        /// <param name="isRefreshData">如果为<c>true</c>刷新数据，否则<c>false</c>。</param>
        public void RefreshObject(string key, bool isRefreshData)
        {
            // The entry is removed first, so GetObject misses until RefreshCache stores it again;
            // the key is then queued for reload.
            this.cache.RemoveObject(key);
            this.stack.Push(key);
        }

        /// <summary>
        /// 获取缓存对象个数。
        /// </summary>
        /// <returns>返回缓存中的对象个数。</returns>
        public int GetCount()
        {
            return this.cache.Count;
        }

        /// <summary>
        /// 清除。
        /// </summary>
        public void Clear()
        {
            // Only the cache is emptied; keys already on the stack are still refreshed.
            this.cache.Clear();
        }

        /// <summary>
        /// 刷新缓存。
        /// </summary>
        /// <param name="ids">ID集合。</param>
        protected virtual void RefreshCache(string[] ids)
        {
        }

        /// <summary>
        /// 默认值。
        /// </summary>
        /// <param name="id">编辑ID。</param>
        /// <returns>返回null。</returns>
        protected object DefaultValue(object id)
        {
            // Used as the fallback in GetObject; returning null is what marks a miss.
            return null;
        }

        /// <summary>
        /// 工作线程方法。
        /// </summary>
        protected void DoWorker()
        {
            GenericLogger<TraceLogger>.RecordInfo("{0}: DoWorker begin", this.cacheName);

            // Cancellation is checked once per pass, so a batch already in RefreshCache finishes
            // before the thread exits.
            while (!tokenSource.IsCancellationRequested)
            {
                string[] ids = null;
                int maxCount = this.popRangeCount;
                var hasPopped = this.stack.PopRange(out ids, maxCount);
                // An empty or failed pop just loops back to the cancellation check.
                if (hasPopped == true && ids != null)
                {
                    try
                    {   
                        this.RefreshCache(ids);

                        // If keys were pushed while this batch ran, the completion event is
                        // deferred to a later batch that leaves the stack empty.
                        this.RaiseEventsIfCompleted();
                    }
                    catch (Exception ex)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(ex);
                        // Non-critical errors are logged and the loop continues with the next
                        // batch; a critical one is rethrown and leaves DoWorker unhandled on this
                        // thread.
                        if (ExceptionHelper.IsCritialException(ex))
                        {
                            throw;
                        }
                    }
                }
            }

            GenericLogger<TraceLogger>.RecordInfo("{0}: DoWorker exit", this.cacheName);
        }

        /// <summary>
        /// 引发“对象到达”事件。
        /// </summary>
        /// <param name="args">事件参数。</param>
        protected void RaiseObjectArrivedEvt(ObjectArrivedArgs args)
        {
            // Null arguments are refused before any handler is invoked.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            DelegateHelper.RaiseEvent(this.ObjectArrivedEvt, this, args);
        }

        /// <summary>
        /// 如果全部处理完成则引发“查询完成”事件。
        /// </summary>
        protected void RaiseEventsIfCompleted()
        {
            // Compared after a batch has been processed, so the event means no keys are waiting at
            // that moment.
            if (this.stack.Count == 0)
            {
                DelegateHelper.RaiseEvent(this.QueryCompletedEvt, this);
            }
        }
    }
}

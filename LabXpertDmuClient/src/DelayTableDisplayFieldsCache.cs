using System;
using Quavito.Hematology.Logger;
using System.Threading;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Caches TableDisplayFields by identifier. A lookup that misses queues its key on a
    /// BlockStack, and one background thread fetches queued keys in batches of up to 30, newest
    /// request first.
    /// </summary>
    public class DelayTableDisplayFieldsCache
    {
        /// <summary>
        /// 单次查询slide信息的数量
        /// </summary>
        private const int PopRangeCount = 30;

        private static DelayTableDisplayFieldsCache instance;
        private LruCache cache;
        private BlockStack<string> stack = new BlockStack<string>();
        private Thread thread;
        private CancellationTokenSource tokenSource;

        public DelayTableDisplayFieldsCache(int capacity)
        {
            cache = new LruCache(capacity, capacity);
        }

        public static DelayTableDisplayFieldsCache Instance
        {
            get
            {
                if (null == instance)
                {
                    // The first access creates the shared instance, holding up to 4000 entries.
                    instance = new DelayTableDisplayFieldsCache(4000);
                }

                return instance;
            }
        }

        /// <summary>
        /// Raised on the worker thread, once per returned batch. Result holds that batch's
        /// TableDisplayFields array.
        /// </summary>
        public event EventHandler<ObjectArrivedArgs> ObjectArrivedEvt;

        public event EventHandler QueryCompletedEvt;

        public void Init()
        {
            GenericLogger<TraceLogger>.RecordInfo("DelayTableDisplayFieldsCache: Init");
            if (null == thread)
            {
                ThreadStart start = new ThreadStart(this.DoWorker);
                this.thread = new Thread(start);
                this.tokenSource = new CancellationTokenSource();
                this.thread.Start();
            }
        }

        public void Uninit()
        {
            GenericLogger<TraceLogger>.RecordInfo("DelayTableDisplayFieldsCache: Uninit");
            if (null != this.thread)
            {
                // 发请求，取消线程
                tokenSource.Cancel();

                //解锁，退出
                this.stack.Flush();

                // Cancel comes before Flush so that a worker woken by Flush sees the cancellation
                // and leaves its loop. Join before disposing the token source, because the loop
                // reads it until it exits.
                this.thread.Join();
                tokenSource.Dispose();
                this.thread = null;
                this.tokenSource = null;
            }
        }

        /// <summary>
        /// 获取key对应的TableDisplayFields的对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetObject(string key)
        {
            // DefaultValue returns null, so null means a miss. The key is queued, and the caller
            // gets null now and the value later through ObjectArrivedEvt.
            object value = cache.GetObject(key, DefaultValue);
            if (null == value)
            {
                this.stack.Push(key);
                return null;
            }
            else
                return value;
        }

        public void RefreshObject(string key)
        {
            RefreshObject(key, (cache.Count > 0) ? true : false);
        }

        public void RefreshObject(string key, bool isRefreshData)
        {
            // Removing the entry forces the next GetObject to miss. Pushing puts the key on top,
            // so it goes into the next batch.
            cache.RemoveObject(key);
            this.stack.Push(key);
        }

        /// <summary>
        /// 获取内存表中Slide的数量
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            return this.cache.Count;
        }

        private Object DefaultValue(Object id)
        {
            return null;
        }

        private void DoWorker()
        {
            GenericLogger<TraceLogger>.RecordInfo("DelayTableDisplayFieldsCache: DoWorker begin");

            while (!tokenSource.IsCancellationRequested)
            {
                string[] values;
                // Blocks until keys are queued or Flush releases it. An empty wake-up returns
                // false and the loop re-checks cancellation.
                if (this.stack.PopRange(out values, PopRangeCount)
                    && null != values)
                {
                    try
                    {
                        TableDisplayFields[] result = ClientServiceOP.Instance.SampleManagerService.QueryBatchTableFields(values);
                        if (result != null)
                        {
                            foreach (TableDisplayFields rt in result)
                            {
                                // Remove before add so that a fetched record replaces any entry
                                // cached under the same identifier.
                                cache.RemoveObject(rt.Identifier);
                                cache.AddObject(rt.Identifier, rt);
                            }
                            //如果返回空，此时可能连接断开
                            DelegateHelper.RaiseEvent(this.ObjectArrivedEvt, this, new ObjectArrivedArgs(result));
                        }
                        // Raised only when no keys are left after this batch, even when the
                        // service returned null.
                        this.RaiseEventsIfCompleted();
                    }
                    catch (Exception exp)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(exp);
                        // Other exceptions are logged and the loop goes on to the next batch. The
                        // failed batch's keys are not queued again.
                        if (exp.IsCritialException())
                        {
                            throw;
                        }
                    }
                }
            }

            GenericLogger<TraceLogger>.RecordInfo("DelayTableDisplayFieldsCache: DoWorker exit");
        }

        private void RaiseEventsIfCompleted()
        {
            if (0 == this.stack.Count)
            {
                DelegateHelper.RaiseEvent(this.QueryCompletedEvt, this);
            }
        }
    }

    public class ObjectArrivedArgs : EventArgs
    {
        public ObjectArrivedArgs(object result)
        {
            this.Result = result;
        }

        public object Result { get; private set; }
    }
}

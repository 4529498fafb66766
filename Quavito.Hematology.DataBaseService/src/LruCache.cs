/*
 * Caches objects by key in a bounded set of strong references, backed by weak references to values
 * that have been evicted. dict holds the values and queue orders their keys from most to least
 * recently used. Every public call takes syncRoot before it touches either. When the set is full,
 * adding a new key moves the least recent value into weakRefs. GetObject takes that value back if
 * it is still alive, and otherwise rebuilds it through the handler.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.DataBaseService
{
    ///<summary>
    ///Lru缓存管理器,时间复杂度为O(1).
    ///</summary>
    public class LruCache : IRepsCache
    {
        #region Field

        private readonly Dictionary<object, object> dict;
        /// <summary>
        /// Keys of dict, most recently used first; its last node is the next one evicted.
        /// </summary>
        private readonly LinkedList<object> queue = new LinkedList<object>();
        private readonly object syncRoot = new object();
        /// <summary>
        /// Upper bound on dict.Count, kept by CheckAndTruncate before each new key.
        /// </summary>
        private readonly int maxCount;
        private readonly Dictionary<object, WeakReference> weakRefs = new Dictionary<object, WeakReference>();

        #endregion

        #region Init
        ///<summary>
        /// 构造新的 LruCache.
        ///</summary>
        ///<param name="capacity"> 缓存的初始容量.</param>
        ///<param name="max">缓存允许的最大容量.</param>
        public LruCache(int capacity, int max)
        {
            this.dict = new Dictionary<object, object>(capacity);
            this.maxCount = max;
        }
        #endregion

        #region IRepsCache
        ///<summary>
        /// 添加一个对象
        ///</summary>
        ///<returns> 缓存中存储的数量</returns>
        public int AddObject(object key, object data)
        {
            int count = 0;
            lock (syncRoot)
            {
                count = Add(key, data);
            }

            return count;
        }

        ///<summary>
        /// 获取缓存的值
        ///</summary>
        ///<returns> key值对应的数据</returns>
        public object GetObject(object key, BuildObjectHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            object obj = null;

            WeakReference weakRef;
            lock (syncRoot)
            {
                if (dict.ContainsKey(key))
                {
                    obj = dict[key];
                    // Moving a hit to the front keeps it from being evicted next.
                    queue.Remove(key);
                    queue.AddFirst(key);
                }
                else
                {
                    if (weakRefs.ContainsKey(key))
                    {
                        weakRef = weakRefs[key];
                        obj = weakRef.Target;
                        // The weak entry is dropped either way, because a value that is still
                        // alive goes back into dict below.
                        weakRefs.Remove(key);
                    }

                    if (obj == null)
                    {
                        // Reached when the key was never cached or its weak target has been
                        // collected.
                        obj = handler(key);
                    }

                    // A null from the handler is returned but not cached, so the next lookup calls
                    // the handler again.
                    if (obj != null)
                    {
                        Add(key, obj);
                    }
                }
            }

            return obj;
        }

        ///<summary>
        ///从缓存中去除某个对象
        ///</summary>
        public int RemoveObject(object key)
        {
            lock (syncRoot)
            {
                if (dict.ContainsKey(key))
                {
                    dict.Remove(key);
                    queue.Remove(key);
                }

                if (weakRefs.ContainsKey(key))
                {
                    weakRefs.Remove(key);
                }
            }

            return dict.Count;
        }
        #endregion

        #region Function

        private void CheckAndTruncate()
        {
            // With maxCount 3 and three entries, i starts at 3 and evicts once, leaving two; the
            // caller's Add then brings the count back to three.
            for (int i = dict.Count; i >= this.maxCount; i--)
            {
                // A key evicted before gets its weak reference replaced by one to the newer value.
                weakRefs[queue.Last.Value] = new WeakReference(dict[queue.Last.Value], false);

                dict.Remove(queue.Last.Value);
                queue.RemoveLast();
            }
        }

        private int Add(object key, object data)
        {
            // An existing key keeps its old value and position, and data is ignored.
            if (!dict.ContainsKey(key))
            {
                CheckAndTruncate();
                queue.AddFirst(key);
                dict.Add(key, data);
            }

            return dict.Count;
        }

        #endregion

    }
}

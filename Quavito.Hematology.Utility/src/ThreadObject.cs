/*
 * Keeps at most one value per managed thread id in a dictionary guarded by a private lock, so each
 * thread can store and later look up its own object. AddObject replaces the calling thread's
 * earlier entry, and when Limit is positive and reached it first evicts one other entry.
 * TryGetObject reads without removing. A Limit of 0 blocks all adds, and the default -1 means no
 * limit.
 */
using System.Collections.Generic;
using System.Threading;


namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 基于线程保护的数据实例
    /// </summary>
    public class ThreadObject<T>
    {
        /// <summary>
        /// 线程共享对象
        /// </summary>
        private readonly object SynObject = new object();

        /// <summary>
        /// 槽上线，需注意线程保护
        /// </summary>
        private int uplimit = -1;

        /// <summary>
        /// 数据存放容器，需注意线程保护
        /// </summary>
        Dictionary<int, T> dicts = new Dictionary<int, T>();

        /// <summary>
        /// 构造对象
        /// </summary>
        public ThreadObject()
        {
        }

        /// <summary>
        /// 槽上线，需注意线程保护
        /// </summary>
        public int Limit
        {
            get
            {
                return this.uplimit;
            }

            set
            {
                lock (this.SynObject)
                {
                    this.uplimit = value;
                }
            }
        }     

        /// <summary>
        /// 线程安全的获取对象
        /// </summary>
        /// <param name="objectvalue">默认值或者返回的对象</param>
        /// <returns>为True表示该线程有对象，否则表示无该线程下的对象</returns>
        public bool TryGetObject(out T objectvalue)
        {
            objectvalue = default(T);
            lock (this.SynObject)
            {
                // The entry stays after reading, so the same value comes back until that thread
                // adds a new one.
                return this.dicts.TryGetValue(Thread.CurrentThread.ManagedThreadId, out objectvalue);
            }
        }

        /// <summary>
        /// 线程安全的添加一个对象到集合中
        /// </summary>
        /// <param name="objectvalue">要存放的对象</param>
        /// <returns>为True表示添加成功，否则添加失败(槽上限为0)</returns>
        public bool AddObject(T objectvalue)
        {
            lock (this.SynObject)
            {
                int tThreadId = Thread.CurrentThread.ManagedThreadId;
                //上次的值没有取出来，又写入相同线程的新值，删除上次的值
                this.dicts.Remove(tThreadId);

                // The old entry is already gone at this point, so with Limit 0 a call empties this
                // thread's slot and returns false.
                if (this.uplimit == 0)
                {
                    return false;
                }

                if (this.uplimit > 0 && this.dicts.Count >= this.uplimit)
                {
                    // The evicted entry is the first key the dictionary enumerates, which has no
                    // defined order, so it may belong to any thread; with Limit 2 and entries for
                    // threads 5 and 7, an add from thread 9 drops one of them.
                    Dictionary<int, T>.KeyCollection.Enumerator etor = this.dicts.Keys.GetEnumerator();
                    if (etor.MoveNext())
                    {
                        this.dicts.Remove(etor.Current);
                    }
                }

                this.dicts.Add(tThreadId, objectvalue);
                return true;
            }
        }
    }
}

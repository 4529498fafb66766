/*
 * A thread-safe FIFO buffer whose Dequeue blocks on a manual-reset event until the queue holds an
 * item or Flush is called. Every change to the list happens under one lock object. Enqueue opens
 * the event when it fills an empty queue, and Dequeue or Clear closes it once the queue is empty
 * again. Re-enqueuing an item that is already present moves it to the tail instead of adding a
 * duplicate, and a positive length limit drops the oldest items to make room.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Quavito.Hematology.UserLogService
{
    //动态队列
    public class BlockQueue<TValue>
    {
        readonly object SynObject;
        readonly List<TValue> queue;
        readonly EventWaitHandle waiter;
        /// <summary>
        /// A positive value caps the item count; zero or a negative value disables trimming in
        /// Enqueue.
        /// </summary>
        private int lenghtLimit;

        public BlockQueue():this(10)
        {

        }
        /// <summary>
        /// 缓存队列
        /// </summary>
        /// <param name="limit">队长限制,-1为不限值</param>
        public BlockQueue(int limit)
        {
            SynObject = new object();
            lenghtLimit=limit;
            queue = new List<TValue>();
            // Starts unsignalled so a consumer blocks until the first Enqueue; manual reset keeps
            // it open for repeated Dequeue calls until the queue drains.
            waiter = new EventWaitHandle(false, EventResetMode.ManualReset);
        }
        public int Count
        {
            get
            {
                return queue.Count;
            }
        }
        /// <summary>
        /// 队列长度限制，默认+1用于末尾结束标志，-1不限队列大小
        /// </summary>
        public int LenghtLimit
        {
            get
            {
                return lenghtLimit;
            }
            set
            {
                if (value > 0 || value < 0)
                {
                    lock (SynObject)
                    {
                        // A positive value is stored one higher, e.g. setting 10 stores 11, unlike
                        // the constructor, which stores its argument unchanged; any negative value
                        // becomes -1, and zero is skipped by the guard, keeping the previous
                        // limit.
                        lenghtLimit = value > 0 ? value + 1 : -1;
                    }
                }
            }
        }
        public void Clear()
        {
            lock (SynObject)
            {
                if (queue.Count > 0)
                {
                    queue.Clear();
                    waiter.Reset();
                }
            }
        }
        public void Flush()
        {
            lock (SynObject)
            {
                if (queue.Count <= 0)
                {
                    // Opens the event only when the queue is empty, so a blocked Dequeue wakes and
                    // returns false; UserLogger's Dispose uses this to release its worker.
                    waiter.Set();
                }
             }
        }
        public bool Dequeue(out TValue outvalue)
        {
            // Waits outside the lock so producers can still take the lock and Enqueue while a
            // consumer is blocked.
            waiter.WaitOne();
            lock (SynObject)
            {
                bool ret = false;
                outvalue = default(TValue);
                // Rechecked under the lock because a Flush opens the event with nothing queued,
                // and several consumers may pass it at once; both cases yield default and false.
                if (queue.Count > 0)
                {
                    outvalue = queue[0];
                    queue.RemoveAt(0);
                    ret = true;
                }
                if (queue.Count <= 0)
                {
                    waiter.Reset();
                }
                return ret;
            }
        }
        public void Enqueue(TValue item)
        {
            lock (SynObject)
            {
                // IndexOf uses the element type's default equality, so for a reference type
                // without an Equals override only the same instance counts as a duplicate.
                int index = queue.IndexOf(item);//判断元素是否存在 避免重复，
                if (index >= 0)
                {
                    queue.RemoveAt(index);
                    queue.Add(item);
                    return;
                }
                bool isSignal = 0 == queue.Count;
                // Drops from the head until there is room, e.g. with limit 3 holding A,B,C, adding
                // D removes A and leaves B,C,D.
                while (lenghtLimit > 0 && queue.Count >= lenghtLimit)
                {
                    queue.RemoveAt(0);
                }
                queue.Add(item);
                if (isSignal)
                {
                    waiter.Set();
                }
            }
        }
        public void Enqueue(ICollection<TValue> items)
        {
            if (items == null || items.Count <= 0)
            {
                return;
            }
            lock (SynObject)
            {
                // Same rules as the single-item overload, applied to each item under one lock, so
                // consumers see the batch only after all of it is added.
                bool isSignal = 0 == queue.Count;
                foreach (TValue item in items)
                {
                    int index = queue.IndexOf(item);
                    if (index >= 0)
                    {
                        queue.RemoveAt(index);
                        queue.Add(item);
                        continue;
                    }
                    else
                    {
                        while (lenghtLimit > 0 && queue.Count >= lenghtLimit)
                        {
                            queue.RemoveAt(0);
                        }
                        queue.Add(item);
                    }
                }
                if (isSignal && queue.Count > 0)
                {
                    waiter.Set();
                }
            }
        }
        public bool Contains(TValue item)
        {
            lock (SynObject)
            {
                return -1 != queue.IndexOf(item);
            }
        }
    }
}

using System.Collections.Generic;
using System.Threading;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// queue that can block consumer thread.
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    public class BlockQueue<TValue> : System.IDisposable
    {

        #region private fields

        /// <summary>
        /// object for synchronization.
        /// </summary>
        private readonly object SynObject;

        /// <summary>
        /// internal data container.
        /// </summary>
        private readonly List<TValue> queue;

        /// <summary>
        /// wait handle of consumer.
        /// </summary>
        private readonly EventWaitHandle waiter;

        /// <summary>
        /// flag of being disposed.
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// max count of internal queue.
        /// </summary>
        private int lenghtLimit;

        #endregion private fields

        /// <summary>
        /// Constructor of Block Queue with a integer Generic.
        /// </summary>
        public BlockQueue() : this(-1) { }
        /// <summary>
        /// Constructor of Block Queue with a integer Generic.
        /// </summary>
        /// <param name="limit">Max tlength limit of internal queue.</param>
        public BlockQueue(int limit)
        {
            // The limit is stored as given here. Trimming only runs while it is above zero, so the
            // default of -1 leaves the queue unbounded.
            this.SynObject = new object();
            this.lenghtLimit = limit;
            this.queue = new List<TValue>();
            // Manual reset keeps the handle signalled while items remain, so each Dequeue passes
            // without waiting until the queue is empty again.
            this.waiter = new EventWaitHandle(false, EventResetMode.ManualReset);
        }

        ~BlockQueue()
        {
            this.Dispose(false);
        }

        #region public property

        /// <summary>
        /// Length of item count.
        /// </summary>
        public int Count
        {
            // Read without taking the lock, so the value may already be stale when used.
            get { return this.queue.Count; }
        }

        /// <summary>
        /// Max count limit of internal queue. A value of zero is ignored.
        /// </summary>
        public int LenghtLimit
        {
            get { return this.lenghtLimit; }
            set
            {
                // Zero leaves the limit unchanged. A positive value is stored plus one: setting 10
                // stores 11, so a full queue keeps 11 items. Any negative value becomes -1, which
                // means unbounded.
                if (value > 0 || value < 0)//valid condition
                {
                    lock (this.SynObject)
                    {
                        this.lenghtLimit = value > 0 ? value + 1 : -1;//+1 for fifo requirement
                    }
                }
            }
        }

        /// <summary>
        /// If is disposed.
        /// </summary>
        public bool IsDisposed
        {
            get { return this.isDisposed; }
        }

        #endregion public property

        /// <summary>
        /// Clear all data item.
        /// </summary>
        public void Clear()
        {
            lock (this.SynObject)
            {
                if (this.isDisposed)
                {
                    return;
                }

                if (this.queue.Count > 0)
                {
                    this.queue.Clear();
                    // Reset so the next Dequeue blocks instead of finding an empty queue.
                    this.waiter.Reset();
                }
            }
        }

        /// <summary>
        /// Release the 'dequeue' thread if exist blocking.
        /// </summary>
        public void Flush()
        {
            lock (this.SynObject)
            {
                if (this.isDisposed)
                {
                    return;
                }

                // Only signals an empty queue. The woken consumer finds nothing, returns false and
                // resets the handle again.
                if (this.queue.Count <= 0)
                {
                    this.waiter.Set();
                }
            }
        }

        /// <summary>
        /// Get item from top of internal queue.
        /// </summary>
        /// <param name="tvalue">Have item when return true, no item when return false.</param>
        /// <param name="timeout">Wait time.</param>
        /// <returns>If get item return true, else return false.</returns>
        public bool Dequeue(out TValue tvalue, int timeout)
        {
            tvalue = default(TValue);

            try//blocking for new data.
            {
                // The wait is outside the lock so producers can enqueue meanwhile. The state is
                // checked again under the lock, because another consumer may have taken the item
                // or the queue may have been disposed.
                if (this.isDisposed || !this.waiter.WaitOne(timeout))
                {
                    return false;
                }
            }
            catch (System.ObjectDisposedException)
            {
                // The handle was disposed between the flag check and the wait.
                return false;
            }

            lock (this.SynObject)
            {
                if (this.isDisposed)
                {
                    return false;
                }

                bool res = false;
                if (this.queue.Count > 0)
                {
                    tvalue = this.queue[0];
                    this.queue.RemoveAt(0);
                    res = true;
                }

                // The handle is reset only when the last item is taken, so it stays set exactly
                // while the queue is non-empty.
                if (this.queue.Count <= 0)
                {
                    this.waiter.Reset();
                }

                return res;
            }
        }

        /// <summary>
        /// Add a item to internal queue.
        /// </summary>
        /// <param name="item">Add item.</param>
        public void Enqueue(TValue item)
        {
            lock (this.SynObject)
            {
                if (this.isDisposed)
                {
                    return;//disposed
                }

                // A duplicate (by Equals) is moved to the tail instead of added twice. No trimming
                // or signal is needed, because the queue was not empty.
                int index = this.queue.IndexOf(item);
                if (index >= 0)//aleady exist
                {
                    this.queue.RemoveAt(index);
                    this.queue.Add(item);

                    return;
                }

                // Captured before adding, so the handle is set only on the empty to non-empty
                // change.
                bool isEmpty = (0 == this.queue.Count);

                // Oldest items are dropped from the head until there is room for the new one.
                while ((this.lenghtLimit > 0) && (this.queue.Count >= this.lenghtLimit))//delete old data
                {
                    this.queue.RemoveAt(0);
                }

                this.queue.Add(item);

                if (isEmpty)
                {
                    this.waiter.Set();//release consumer thread
                }
            }
        }

        /// <summary>
        /// Add some items to internal queue.
        /// </summary>
        /// <param name="items">Add items.</param>
        public void Enqueue(ICollection<TValue> items)
        {
            if (items == null || items.Count <= 0)
            {
                return;//wrong parameter
            }

            lock (this.SynObject)
            {
                if (this.isDisposed)
                {
                    return;//disposed
                }

                // The handle is set once after the whole batch. Duplicates, including repeats
                // within the batch, are moved to the tail.
                bool isEmpty = (0 == this.queue.Count);

                foreach (TValue item in items)
                {
                    int index = this.queue.IndexOf(item);
                    if (index >= 0)// aleady exist
                    {
                        this.queue.RemoveAt(index);
                        this.queue.Add(item);

                        continue;
                    }

                    while ((this.lenghtLimit > 0) && (this.queue.Count >= this.lenghtLimit))
                    {
                        this.queue.RemoveAt(0);//delete old data
                    }

                    this.queue.Add(item);
                }

                if (isEmpty && this.queue.Count > 0)
                {
                    this.waiter.Set();//release consumer thread
                }
            }
        }

        /// <summary>
        /// Weather it contains a item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool Contains(TValue item)
        {
            lock (this.SynObject)
            {
                return !(-1 == this.queue.IndexOf(item));
            }
        }

        /// <summary>
        /// Dispose this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose this object.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            lock (this.SynObject)
            {
                // The finalizer path does nothing, so the handle and the list are never touched
                // from the finalizer thread.
                if (!disposing || this.isDisposed)
                {
                    return;//wrong input or disposed
                }

                this.isDisposed = true;

                // Set before Dispose so a blocked Dequeue wakes. It then sees isDisposed or gets
                // ObjectDisposedException, and returns false.
                this.waiter.Set();//release the dequeue thread
                this.queue.Clear();

                this.waiter.Dispose();//dispose unmanaged resource
            }
        }

    }
}

using System;
using System.Collections.Generic;
using System.Threading;

namespace LabXpertDmuClient
{
    /// <summary>
    /// A list-backed stack whose top is index 0. The manual-reset waiter is set whenever items are
    /// present, so pops block while it is empty.
    /// </summary>
    public class BlockStack<TValue>
    {
        /// <summary>
        /// 同步对象
        /// </summary>
        private readonly object SynObject;

        private readonly List<TValue> stack;

        private readonly EventWaitHandle waiter;

        /// <summary>
        ///  存储栈的数组长度，-1：无限制。
        /// </summary>
        private int lenghtLimit;

        public BlockStack()
            : this(100)
        {
        }

        public BlockStack(int limit)
        {
            this.SynObject = new object();
            this.lenghtLimit = limit;
            this.stack = new List<TValue>();
            this.waiter = new EventWaitHandle(false, EventResetMode.ManualReset);
        }

        public int Count
        {
            get
            {
                int ret;
                lock (this.SynObject)
                {
                    ret = this.stack.Count;
                }
                
                return ret;
            }
        }

        public int LenghtLimit
        {
            get { return this.lenghtLimit; }
            set
            {
                if (value > 0 || value < 0)
                {
                    lock (this.SynObject)
                    {
                        // A positive value is stored plus one, zero is ignored, and a negative
                        // value means no limit. Setting 100 stores 101, so Push keeps up to 101
                        // items, while the constructor's 100 keeps up to 100.
                        this.lenghtLimit = value > 0 ? value + 1 : -1;
                    }
                }
            }
        }

        /// <summary>
        /// 清除栈内所有数据
        /// </summary>
        public void Clear()
        {
            lock (this.SynObject)
            {
                if (this.stack.Count > 0)
                {
                    this.stack.Clear();
                    this.waiter.Reset();
                }
            }
        }

        public void Flush()
        {
            lock (this.SynObject)
            {
                if (this.stack.Count <= 0)
                {
                    // This wakes a pop blocked on an empty stack, which then returns false. When
                    // items are present the waiter is already set.
                    this.waiter.Set();
                }
            }
        }

        public bool Pop(out TValue outvalue)
        {
            // Wait outside the lock so that Push can take it. After waking, the count is checked
            // again because another pop may have emptied the stack.
            this.waiter.WaitOne();
            bool ret;

            lock (this.SynObject)
            {
                ret = false;
                outvalue = default(TValue);
                if (this.stack.Count > 0)
                {
                    outvalue = this.stack[0];
                    this.stack.RemoveAt(0);
                    ret = true;
                }

                if (this.stack.Count <= 0)
                {
                    this.waiter.Reset();
                }
            }

            return ret;
        }

        public bool PopRange(out TValue[] outvalue, int rangeCount)
        {
            this.waiter.WaitOne();
            bool ret;

            lock (this.SynObject)
            {
                ret = false;
                outvalue = null;
                if (this.stack.Count > 0)
                {
                    int length = Math.Min(this.stack.Count, rangeCount);
                    outvalue = new TValue[length];
                    // Takes the newest items first. With 45 queued and a range of 30, it returns
                    // 30, leaves 15, and the waiter stays set.
                    this.stack.CopyTo(0, outvalue, 0, length);
                    this.stack.RemoveRange(0, length);
                    ret = true;
                }

                if (this.stack.Count <= 0)
                {
                    this.waiter.Reset();
                }
            }

            return ret;
        }

        public void Push(TValue item)
        {
            lock (this.SynObject)
            {
                // A duplicate is moved to the top instead of being added again. The count does not
                // change, so no trimming or signal is needed.
                int index = stack.IndexOf(item);
                if (index >= 0)
                {
                    //根据竞技场的需求，每次pop都是后来push的先pop
                    this.stack.RemoveAt(index);
                    this.stack.Insert(0, item);
                    return;
                }

                // Signal only on the change from empty to non-empty, because otherwise the waiter
                // is already set.
                bool isSignal = (0 == this.stack.Count);

                while (this.lenghtLimit > 0
                    && this.stack.Count >= this.lenghtLimit)
                {
                    // When the stack is full, the oldest items at the bottom are dropped to make
                    // room.
                    this.stack.RemoveAt(this.stack.Count - 1);
                }

                this.stack.Insert(0, item);
                if (isSignal)
                {
                    this.waiter.Set();
                }
            }
        }

        public bool Contains(TValue item)
        {
            bool ret;
            lock (this.SynObject)
            {
                ret = -1 != this.stack.IndexOf(item);
            }
            return ret;
        }
    }
}

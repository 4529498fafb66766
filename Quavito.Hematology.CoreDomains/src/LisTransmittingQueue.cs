/*
 * Keeps a lock-guarded list of transmitting tasks, each pairing a content object with its finish
 * result. Callers Add a content, later store and read its LisWorkFinishEventArgs through the
 * indexer, and Remove it when done. Every lookup matches content by reference, not by Equals, so
 * only the same instance finds its task.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    internal class LisTransmittingQueue<T> where T : class
    {
        /// <summary>
        /// Every member guards this list with lock(this). The same content may appear more than
        /// once, and lookups then always hit the earliest entry.
        /// </summary>
        private List<LisTransmittingTask<T>> tasks = new List<LisTransmittingTask<T>>();

        /// <summary>
        /// Reading returns null both when no task holds the content and when its result has not
        /// been set yet.
        /// </summary>
        public LisWorkFinishEventArgs this[T content]
        {
            get
            {
                if (content == null)
                {
                    throw new ArgumentNullException("content");
                }

                lock (this)
                {
                    LisTransmittingTask<T> task = this.tasks.FirstOrDefault(t => object.ReferenceEquals(content, t.Content));

                    return task == null ? null : task.Result;
                }
            }
            set
            {
                if (content == null)
                {
                    throw new ArgumentNullException("content");
                }

                lock (this)
                {
                    LisTransmittingTask<T> task = this.tasks.FirstOrDefault(t => object.ReferenceEquals(content, t.Content));
                    if (task != null)
                    {
                        // Unknown content is ignored without error, so a result set after Remove
                        // is dropped.
                        task.Result = value;
                    }
                }
            }
        }

        public void Add(T content)
        {
            lock (this)
            {
                // There is no null check here because the LisTransmittingTask constructor throws
                // ArgumentNullException for null content.
                this.tasks.Add(new LisTransmittingTask<T>(content));
            }
        }

        public bool Remove(T content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            bool hasFound = false;
            bool removeRes = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    LisTransmittingTask<T> task = this.tasks.FirstOrDefault(t => object.ReferenceEquals(content, t.Content));
                    hasFound = (task != null);
                    if (false == hasFound)
                    {
                        // The finally block still runs and logs this failure with hasFound false.
                        return false;
                    }
                    // Removes only the first matching task; if the content was added twice, one
                    // entry remains after a single Remove.
                    removeRes = this.tasks.Remove(task);
                    isSuccess = removeRes;
                    return isSuccess;
                }
            }
            finally
            {
                // Logs only failures. It runs after the return inside the lock, so isSuccess
                // already holds the outcome.
                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess, "LisTransmittingQueue.Remove:fail, content is {0}, hasFound is {1}, removeRes is {2}, isSuccess is {3}.", content, hasFound, removeRes, isSuccess);
            }
        }
    }

    /// <summary>
    /// Pairs one non-null content with the result reported for it; the content is fixed at
    /// construction, while the result stays null until set.
    /// </summary>
    internal class LisTransmittingTask<T> where T : class
    {
        private readonly T content;
        private LisWorkFinishEventArgs result;

        public LisTransmittingTask(T srcContent)
        {
            if (srcContent == null)
            {
                throw new ArgumentNullException("srcContent");
            }

            content = srcContent;
        }

        public T Content
        {
            get
            {
                return this.content;
            }
        }

        public LisWorkFinishEventArgs Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "LisTransmittingTask(content={0}, result={1})", this.content, this.result);
        }
    }
}

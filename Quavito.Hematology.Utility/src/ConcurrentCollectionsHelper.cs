/*
 * Wraps a blocking add to a BlockingCollection so that cancellation, disposal or a collection
 * closed for adding are logged and reported as false instead of thrown. Only null arguments still
 * throw.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    public class ConcurrentCollectionsHelper
    {
        private ConcurrentCollectionsHelper()
        {
        }

        /// <summary>
        /// Adds the specified collection.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="item">The item.</param>
        /// <param name="cancellation">The cancellation.</param>
        /// <returns></returns>
        public static bool Add<TItem>(BlockingCollection<TItem> collection, TItem item, CancellationTokenSource cancellation)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (cancellation == null)
            {
                throw new ArgumentNullException("cancellation");
            }

            // On a bounded collection that is full, Add blocks until space frees up or the token
            // is cancelled.
            try
            {
                collection.Add(item, cancellation.Token);
                return true;
            }
            catch (OperationCanceledException e)
            {
                // The cancelled add is logged and the item is not added.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (ObjectDisposedException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (InvalidOperationException e)
            {
                // BlockingCollection throws this once CompleteAdding has been called.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
        }
    }
}

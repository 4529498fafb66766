/*
 * Keeps one snapshot value behind a private lock, so a thread can read the current snapshot, build
 * the next one and publish it with no other writer in between. BeginUpdateSnapshot enters the lock
 * and returns the current value. EndUpdateSnapshot stores the replacement and exits the lock, so
 * each Begin needs exactly one End on the same thread.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Threading;
    using CommonTypes = Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// 多线程访问下ar关联推送层推送的数据时。关联层要保持一致性。
    /// 因此在ActiveRecord（ar） 模式下引入快照ARWithSnapShot，保证线程的事务性。
    /// 这样能够降低线程之间的竞争，更大范围地提高并发性。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TSnapShot"></typeparam>
    internal class ARWithSnapShot<T,TSnapShot> : EntityObjectRoot<T>
    {
        private object snapshotLock = new object();
        /// <summary>
        /// Holds default(TSnapShot) until the first EndUpdateSnapshot.
        /// </summary>
        private TSnapShot snapShot = default(TSnapShot);

        public ARWithSnapShot(T srcIdentifier)
            : base(srcIdentifier)
        {
            if (null == srcIdentifier)
            {
                throw new ArgumentNullException("srcIdentifier");
            }
        }

        public TSnapShot BeginUpdateSnapshot()
        {
            Monitor.Enter(snapshotLock);
            return this.snapShot;
        }

        public void EndUpdateSnapshot(TSnapShot nextSnapshot)
        {
            try
            {
                this.snapShot = nextSnapshot;
            }
            finally
            {
                Monitor.Exit(snapshotLock);
            }
        }  
    }
}

/*
 * A process-wide cache of consistency samples keyed by identifier, built on ViewCacheBase. The
 * single instance is created on first access with room for 1000 entries. When the base class asks
 * for a refresh, RefreshCache fetches every requested id in one service call. It replaces each
 * id's entry, raises the arrived event with the fetched batch, and logs how long the call took.
 */
using Quavito.Hematology.LabXpertServices;
using System.Diagnostics;
using System.Linq;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public class ConsistencySampleCache : ViewCacheBase
    {
        private ConsistencySampleCache(int capacity) : base("ConsistencySampleCache", capacity)
        {
            this.popRangeCount = 11;
        }

        private static ConsistencySampleCache instance;
        public static ConsistencySampleCache Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ConsistencySampleCache(1000);
                }
                return instance;
            }
        }

        protected override void RefreshCache(string[] ids)
        {
            var sw = new Stopwatch();
            int idsCount = ids == null ? 0 : ids.Length;
            try
            {
                sw.Start();
                var newDatas = ClientServiceOP.Instance.ConsistencyManagementService.QueryBatchConsistencySample(ids);
                if (newDatas != null && ids != null)
                {
                    foreach (var item in ids)
                    {
                        cache.RemoveObject(item);
                        // An id the service did not return gets a container holding null, so it
                        // counts as cached rather than absent.
                        var tmp = newDatas.FirstOrDefault(p => p.Identifier == item);
                        cache.AddObject(item, new CacheContainerObject(tmp));
                    }
                    RaiseObjectArrivedEvt(new ObjectArrivedArgs(newDatas));
                }
            }
            finally
            {
                // This runs even when the query throws, so the timing is logged before the
                // exception propagates.
                sw.Stop();

                ViewMonitor.Instance.RecordInfo("ConsistencySampleCache.RefreshData", "refresh {0} samples, used {1} ms.", idsCount, sw.ElapsedMilliseconds);
            }

        }
    }
}

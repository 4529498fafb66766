/*
 * Caches scan frame images per test id in an LruCache sized by maxCacheNum, and fetches them from
 * the sample scan image service on a miss. GetOrCacheFramesDic returns the cached frames only when
 * every requested frame id is already present. Otherwise CacheFrames fetches the full frame set
 * for the scan type, merges it into the entry for that test id (creating and adding the entry if
 * absent) and returns the freshly fetched dictionary. Each entry guards its dictionary with a lock
 * and hands out copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    public class HemaScanningFrameCacheManager
    {
        private const int maxCacheNum = 10;

        public static HemaScanningFrameCacheManager Instance
        {
            get { return instance; }
        }

        private LruCache hemaScanCache = new LruCache(maxCacheNum, maxCacheNum);

        private static HemaScanningFrameCacheManager instance = new HemaScanningFrameCacheManager();

        public Dictionary<string, byte[]> GetOrCacheFramesDic(string sampleId,
                                                              string testId,
                                                              ScanFrameType scanFrameType,
                                                              List<string> frameIds)
        {
            // A null or empty frameIds returns null without touching the cache or the service.
            if (frameIds == null || frameIds.Count == 0)
            {
                return null;
            }

            // The cast yields null both when the cache supplies nothing for the key and when the
            // stored object is of another type; either way the frames are fetched.
            var hemaScanCacheEntry = hemaScanCache.GetObject(testId, GetDefaultValue) as HemaScanningFrameCacheEntry;
            if (hemaScanCacheEntry == null)
            {
                return CacheFrames(sampleId, testId, scanFrameType);
            }

            var allCachedFrameIds = hemaScanCacheEntry.FramesDic.Keys.ToList();
            // Example: with cached ids {a, b, c}, a request for {a, c} is a hit, while a request
            // for {a, d} misses and refetches the whole set for the scan type.
            bool allFrameInCache = frameIds.All(f => allCachedFrameIds.Contains(f));
            if (allFrameInCache)
            {
                // Returns a copy of all frames cached for the test, which may include ids that
                // were not requested.
                return hemaScanCacheEntry.FramesDic;
            }

            // Entries are looked up by testId alone, so sampleId only affects the service call.
            return CacheFrames(sampleId, testId, scanFrameType);
        }

        /// <summary>
        /// Maps each scan frame type to the service call that fetches its frames. A type missing
        /// from this map makes CacheFrames return null.
        /// </summary>
        private static Dictionary<ScanFrameType, Func<string, string, Dictionary<string, byte[]>>> getFramesDicFunc =
            new Dictionary<ScanFrameType, Func<string, string, Dictionary<string, byte[]>>>()
                {
                    {
                        ScanFrameType.Wbc,
                        (sampleId, testId) => 
                        ClientServiceOP.Instance.SampleScanImageService.GetWbcFrameImages(sampleId,testId)
                    },
                    {
                        ScanFrameType.RbcPlt,
                        (sampleId, testId) => 
                        ClientServiceOP.Instance.SampleScanImageService.GetOtherFrameImages(sampleId,testId)
                    },
                    {
                        ScanFrameType.SelectedWbc,
                        (sampleId, testId) => 
                        ClientServiceOP.Instance.SampleScanImageService.GetSelectedWbcFrameImages(sampleId,testId)
                    }                    
                };

        private Dictionary<string, byte[]> CacheFrames(string sampleId, string testId, ScanFrameType scanFrameType)
        {
            if (!getFramesDicFunc.ContainsKey(scanFrameType))
            {
                return null;
            }

            var getFramesDic = getFramesDicFunc[scanFrameType];
            var framesDic = getFramesDic(sampleId, testId);

            bool needCacheObject = false;
            // The cache is read again so that an existing entry gets the new frames merged in and
            // keeps the ids it already held.
            var cacheEntry = hemaScanCache.GetObject(testId, GetDefaultValue) as HemaScanningFrameCacheEntry;
            if (cacheEntry == null)
            {
                cacheEntry = new HemaScanningFrameCacheEntry(sampleId, testId);
                needCacheObject = true;
            }

            // Fetched ids overwrite any cached bytes for the same id. A null framesDic adds
            // nothing, but a newly created empty entry is still cached.
            cacheEntry.AddToCache(framesDic);

            if (needCacheObject)
            {
                hemaScanCache.AddObject(testId, cacheEntry);
            }

            return framesDic;
        }

        /// <summary>
        /// Passed to every GetObject lookup; it always returns null.
        /// </summary>
        protected object GetDefaultValue(object id)
        {
            return null;
        }
    }

    internal class HemaScanningFrameCacheEntry
    {
        private string sampleId = string.Empty;
        private string testId = string.Empty;
        private Dictionary<string, byte[]> framesDic = new Dictionary<string, byte[]>();
        private object syncObj = new object();

        public HemaScanningFrameCacheEntry(string srcSampleId, string srcTestId)
        {
            sampleId = srcSampleId;
            testId = srcTestId;
        }

        public string SampleId
        {
            get { return sampleId; }
        }

        public string TestId
        {
            get { return testId; }
        }

        public Dictionary<string, byte[]> FramesDic
        {
            get
            {
                lock (syncObj)
                {
                    // Copies under the lock so callers can enumerate the result while AddToCache
                    // writes. The byte arrays themselves are shared, not copied.
                    return new Dictionary<string, byte[]>(this.framesDic);
                }
            }
        }

        public void AddToCache(Dictionary<string, byte[]> cachedFramesDic)
        {
            if (cachedFramesDic != null)
            {
                lock (syncObj)
                {
                    foreach (var cache in cachedFramesDic)
                    {
                        framesDic[cache.Key] = cache.Value;
                    }
                }
            }
        }
    }
}

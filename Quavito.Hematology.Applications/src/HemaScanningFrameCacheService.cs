/*
 * Keeps an in-memory cache of scanning-test frame images, one CachedHemaScanningFrames entry per
 * sample ID, kept in step with WorkDaySamplesQuerier. Initialize enables the service and
 * subscribes to the querier's added, removed and updated events. An added or updated sample with a
 * ThirdPartyScanning test queues a rebuild, and a removed one queues an eviction. The work runs as
 * tasks on the casual worker named HemaScanningFrameCacheWorker: handlers only capture IDs, and
 * the task re-reads the sample, copies each frame's image bytes into a new entry and puts it in
 * the LruCache. Uninitialize unsubscribes and stops further queueing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    public class HemaScanningFrameCacheService
    {
        private static string cacheWorkerName = "HemaScanningFrameCacheWorker";
        /// <summary>
        /// Passed as both constructor arguments of the LruCache below.
        /// </summary>
        private static int cacheSize = 100;
        /// <summary>
        /// Eagerly created singleton; the private constructor leaves Instance as the only way to
        /// reach the service.
        /// </summary>
        private static HemaScanningFrameCacheService instance = new HemaScanningFrameCacheService();
        /// <summary>
        /// Checked when an event arrives, not when a queued task runs, so tasks queued before
        /// Uninitialize or before IsEnabled is set false still execute.
        /// </summary>
        private bool isEnabled;

        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private LruCache hemaScanningCache = new LruCache(cacheSize, cacheSize);
        /// <summary>
        /// Lets RecordWorkerNullLog write its trace once; after the first missing-worker log it
        /// stays false for the life of the instance.
        /// </summary>
        private bool isRecordWorkerNullLog = true;

        private HemaScanningFrameCacheService()
        {
            // empty
        }

        public static HemaScanningFrameCacheService Instance
        {
            get
            {
                return instance;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
            }
        }

        public bool Initialize()
        {
            // Enabled before subscribing, so the first event after subscription is not dropped by
            // the isEnabled guard.
            isEnabled = true;
            RegisterWorkDaySamplesQuerierEvents();

            return true;
        }

        public void Uninitialize()
        {
            UnregisterWorkDaySamplesQuerierEvents();
            isEnabled = false;
        }

        private void RegisterWorkDaySamplesQuerierEvents()
        {
            // Removing first means a second Initialize call still leaves each handler attached
            // only once; in C# removing a handler that is not attached has no effect.
            UnregisterWorkDaySamplesQuerierEvents();

            var workDaySamplesQuerier = WorkDaySamplesQuerier.Instance;
            workDaySamplesQuerier.SampleAdded += OnWorkDaySampleAdded;
            workDaySamplesQuerier.SampleRemoved += OnWorkDaySampleRemoved;
            workDaySamplesQuerier.SampleUpdated += OnWorkDaySampleUpdated;
        }

        private void UnregisterWorkDaySamplesQuerierEvents()
        {
            var workDaySamplesQuerier = WorkDaySamplesQuerier.Instance;
            workDaySamplesQuerier.SampleAdded -= OnWorkDaySampleAdded;
            workDaySamplesQuerier.SampleRemoved -= OnWorkDaySampleRemoved;
            workDaySamplesQuerier.SampleUpdated -= OnWorkDaySampleUpdated;
        }

        private void UpdateCache(IThirdPartyScanningTest hemaScanningTest)
        {
            if (!isEnabled)
            {
                return;
            }

            // The IDs are copied into locals so the queued lambda captures strings rather than the
            // test object.
            var sampleId = hemaScanningTest.SampleIdentifier;
            var testId = hemaScanningTest.Identifier;
            var worker = CasualWorkersService.Instance.
                GetWorker<ActionCasualWorker>(cacheWorkerName);
            if (worker != null)
            {
                Action task = () => { CacheScanningTestAction(sampleId, testId); };
                worker.AddTask(task);
            }
            else
            {
                // Without the worker the event is dropped and nothing retries it; only the first
                // such case is logged.
                RecordWorkerNullLog("UpdateCache", hemaScanningTest);
            }
        }

        private void RemoveFromCache(IThirdPartyScanningTest hemaScanningTest)
        {
            if (!isEnabled)
            {
                return;
            }

            var sampleId = hemaScanningTest.SampleIdentifier;
            var worker = CasualWorkersService.Instance.
                GetWorker<ActionCasualWorker>(cacheWorkerName);
            if (worker != null)
            {
                // Eviction goes through the same worker as rebuilds rather than running inline on
                // the event thread.
                Action task = () => { hemaScanningCache.RemoveObject(sampleId); };
                worker.AddTask(task);
            }
            else
            {
                RecordWorkerNullLog("RemoveFromCache", hemaScanningTest);
            }
        }

        private void CacheScanningTestAction(string sampleId, string scanTestId)
        {
            // Re-reading the sample when the task runs means a task that waited in the queue works
            // on current data, not the state at event time.
            var sample = ApplicationsHelper.QuerySample(sampleId);
            if (sample == null)
            {
                return;
            }

            var hemaScanningTest = sample.ThirdPartyScanningTest;
            // Drops the task if the sample has lost its scanning test or now carries a different
            // one; e.g. a task queued for test T1 after the sample was re-run as T2 does nothing,
            // and T2's own event queues its rebuild.
            if ((hemaScanningTest == null) || (scanTestId != hemaScanningTest.Identifier))
            {
                return;
            }

            // The old entry is removed before the new one is built, because CacheScanningTest runs
            // as the argument to AddObject; during the build lookups for this sample find nothing,
            // and if the build throws the sample stays uncached.
            hemaScanningCache.RemoveObject(sampleId);
            hemaScanningCache.AddObject(sampleId, CacheScanningTest(hemaScanningTest));
        }

        private void OnWorkDaySampleAdded(object sender, WorkDaySamplesQuerierModifiedEventArgs e)
        {
            try
            {
                var sample = e.Sample;
                if (sample == null)
                {
                    // A null sample is logged and the event ignored.
                    GenericLogger<TraceLogger>.RecordInfo("HemaScanningFrameCacheService.OnWorkDaySampleAdded: sender is{0}, e is {1}.", sender, e);

                    return;
                }

                // Only the first ThirdPartyScanning test of the sample is considered.
                var test = sample.Tests.
                    FirstOrDefault(t => (t.Type == TestType.ThirdPartyScanning));
                if (test != null)
                {
                    UpdateCache(test as IThirdPartyScanningTest);
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged; only those ExceptionHelper.IsCritialException flags
                // are rethrown to the querier raising the event, and the rest are swallowed.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void OnWorkDaySampleRemoved(object sender, WorkDaySamplesQuerierModifiedEventArgs e)
        {
            try
            {
                var sample = e.Sample;
                if (sample == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("HemaScanningFrameCacheService.OnWorkDaySampleRemoved: sender is{0}, e is {1}.", sender, e);

                    return;
                }

                var test = sample.Tests.
                    FirstOrDefault(t => (t.Type == TestType.ThirdPartyScanning));
                if (test != null)
                {
                    // Removal is keyed by sample ID alone, so the test identifier is not checked
                    // here.
                    RemoveFromCache(test as IThirdPartyScanningTest);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void OnWorkDaySampleUpdated(object sender, WorkDaySamplesQuerierModifiedEventArgs e)
        {
            try
            {
                var sample = e.Sample;
                if (sample == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("HemaScanningFrameCacheService.OnWorkDaySampleUpdated: sender is{0}, e is {1}.", sender, e);

                    return;
                }

                var test = sample.Tests.
                    FirstOrDefault(t => (t.Type == TestType.ThirdPartyScanning));
                if (test != null)
                {
                    // Updates take the same rebuild path as additions.
                    UpdateCache(test as IThirdPartyScanningTest);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds a new CachedHemaScanningFrames from the test's WBC category frames, then RBC, PLT
        /// and other frames, and returns null for a null test. Frames are keyed by identifier, so
        /// an identifier repeated across observations keeps the image copied last.
        /// </summary>
        private object CacheScanningTest(IThirdPartyScanningTest hemaScanningTest)
        {
            if (hemaScanningTest == null)
            {
                return null;
            }

            var watch = new Stopwatch();
            var isSuccess = false;
            CachedHemaScanningFrames cachedScanningFrames = null;
            try
            {
                watch.Start();
                cachedScanningFrames = new CachedHemaScanningFrames(hemaScanningTest.SampleIdentifier,
                    hemaScanningTest.Identifier);

                var wbcObservation = hemaScanningTest.ThirdPartyScanningWbcObservation;
                var cellCategories = wbcObservation == null ? null : wbcObservation.Categories;
                if ((wbcObservation != null) && (cellCategories != null))
                {
                    // Categories with null Frames are skipped; null frames inside a list are
                    // skipped by CacheFrame.
                    cellCategories.Where(c => c.Frames != null).ToList().ForEach(
                        c => c.Frames.ForEach(f => CacheFrame(cachedScanningFrames, f)));
                }

                var rbcObservation = hemaScanningTest.ThirdPartyScanningRbcObservation;
                if (rbcObservation != null)
                {
                    CacheFrameList(cachedScanningFrames, rbcObservation.Frames);
                }

                var pltObservation = hemaScanningTest.ThirdPartyScanningPltObservation;
                if (pltObservation != null)
                {
                    CacheFrameList(cachedScanningFrames, pltObservation.Frames);
                }

                var otherObservation = hemaScanningTest.ThirdPartyScanningOtherObservation;
                if (otherObservation != null)
                {
                    CacheFrameList(cachedScanningFrames, otherObservation.Frames);
                }

                // Reached only when every step completed; an exception leaves isSuccess false and
                // propagates to the caller after the finally block logs it.
                isSuccess = true;
                return cachedScanningFrames;
            }
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;
                // A build taking e.g. 2350 ms is logged even though it succeeded, while one taking
                // 1999 ms is not.
                var unexpected = usedTime >= 2000; 
                if ((!isSuccess) || unexpected) 
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        string.Format("HemaScanningFrameCacheService.CacheScanningTest:fail or unexpected, IHemaScanningTest is {0}, cachedScanningFrames is {1}, usedTime is {2}, unexpected is {3}, isSuccess is {4}.",
                            hemaScanningTest, cachedScanningFrames, usedTime, unexpected, isSuccess));
                }
            }
        }

        private void CacheFrameList(CachedHemaScanningFrames cachedScanningFrames,
            List<IThirdPartyScanningFrame> frameList)
        {
            if ((cachedScanningFrames == null) || (frameList == null))
            {
                return;
            }

            frameList.ForEach(f => CacheFrame(cachedScanningFrames, f));
        }

        private void CacheFrame(CachedHemaScanningFrames cachedScanningFrames,
            IThirdPartyScanningFrame frame)
        {
            if ((cachedScanningFrames == null) || (frame == null) || (frame.Image == null))
            {
                return;
            }

            // Indexer assignment overwrites an earlier entry with the same identifier instead of
            // throwing as Add would; if Value is not a byte array, as yields null and a null entry
            // is stored.
            cachedScanningFrames.FrameImagesDic[frame.Identifier] = frame.Image.Value as Byte[];
        }

        private void RecordWorkerNullLog(string source, IThirdPartyScanningTest hemaScanningTest)
        {
            if (isRecordWorkerNullLog)
            {
                GenericLogger<TraceLogger>.
                    RecordInfo("HemaScanningFrameCache.{0}:worker is null, hemaScanningTest is {1}",
                    source, hemaScanningTest);
                isRecordWorkerNullLog = false;
            }
        }
    }
}

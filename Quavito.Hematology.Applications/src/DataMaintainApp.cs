/*
 * Keeps the sample store within a fixed size and reports whether the analyzer is idle, using a
 * singleton that runs a timer every 5 seconds. Repository events record when samples were last
 * touched. Each tick checks whether 15 minutes have passed with no outside sample activity. If so,
 * it clears the graphic cache and deletes the oldest samples above the cap. It then works out the
 * idle state and passes it to the database image service and to any active HCP or LIS link. Init
 * must run before any of this happens, and Uninit detaches the handlers and stops the timer.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;
using System.Threading;
using Quavito.Hematology.DataBaseService;

namespace Quavito.Hematology.Applications
{
    public class DataMaintainApp
    {
        /// <summary>
        /// The cap on stored samples. Maintenance deletes only the amount above it: with 400,120
        /// samples, 120 are removed.
        /// </summary>
        private const int MaxSamplesCount = 400000;
        /// <summary>
        /// Quiet period with no outside sample activity before maintenance may run. It is also
        /// checked between single deletes.
        /// </summary>
        private const int WaitTime = 15 * 60 * 1000;
        /// <summary>
        /// Time with no repository operation of any kind before the state can become idle.
        /// </summary>
        private const int ImageWaitTime = 30 * 60 * 1000;
        private const int Period = 5 * 1000;

        /// <summary>
        /// Busy window in local hours, from 3 up to but not including 15. The state is never
        /// reported idle inside this window.
        /// </summary>
        private const int UserBusyTimeLowerLimit = 3;
        private const int UserBusyTimeUpperLimit = 15;

        private ISampleRepository repository;
        private MRNoreentrancyTimer timer;

        /// <summary>
        /// Last state sent to DbImageService. It starts false and Init sends this value.
        /// </summary>
        private bool isApplicationIdle = false;
        /// <summary>
        /// Set by repository events that are not about the sample being deleted, and reset after
        /// each maintenance pass. Tick differences stay correct across TickCount wrap because int
        /// subtraction is unchecked.
        /// </summary>
        private int lastApplicationCallTick = Environment.TickCount;
        private int lastRepositoryOperateTick = Environment.TickCount;
        /// <summary>
        /// The sample that maintenance is deleting. Events for it do not count as user activity.
        /// </summary>
        private string curSampleGuid = String.Empty;

        private static readonly DataMaintainApp instance = new DataMaintainApp();
        public static DataMaintainApp Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// The repository comes from the factory once and is shared by all handlers and the timer.
        /// </summary>
        private DataMaintainApp()
        {
            repository = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
        }


        public bool Init()
        {
            // Sends the starting state (not idle) before the timer can change it.
            DbImageService.UpdateApplicationSate(isApplicationIdle);
            try
            {
                repository.SampleAdded += OnSampleOperate;
                repository.SampleDeleted += OnSampleOperate;
                repository.SampleUpdated += OnSampleOperate;
                repository.SampleQueryed += OnSampleOperate;

                // Also on SampleDeleted, so each delete removes that sample's history records as
                // well.
                repository.SampleDeleted += OnSampleDeleted;

                // The timer type's name says it does not re-enter, so a long deletion pass should
                // delay later ticks rather than overlap them.
                timer = new MRNoreentrancyTimer(OnTimerTick, null, Period, Period);
                return true;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("DataMaintainApp.Init:finished.");
            }
        }

        public bool Uninit()
        {
            try
            {

                repository.SampleAdded -= OnSampleOperate;
                repository.SampleDeleted -= OnSampleOperate;
                repository.SampleUpdated -= OnSampleOperate;
                repository.SampleQueryed -= OnSampleOperate;

                repository.SampleDeleted -= OnSampleDeleted;

                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }

                return true;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("DataMaintainApp.Uninit:finished.");
            }
        }

        private void OnTimerTick(object state)
        {
            // Outside activity within the last 15 minutes skips maintenance, but the idle state
            // below is still worked out on every tick.
            if (Environment.TickCount - lastApplicationCallTick >= WaitTime)
            {
                MaintainSampleGraphicCache();
                MaintainSample();
            }
            UpdateApplicationState();
        }

        private void MaintainSample()
        {
            CompositeStopWatch sw = new CompositeStopWatch("MaintainSample");
            bool triggeringMaintain = false;
            long overCount = 0;
            bool querySamplesOK = false;

            try
            {
                sw.Start();
                CompositeStopWatch querySampleCount = sw.NewSubStopwatch("QuerySampleCount");
                querySampleCount.Start();
                long count = repository.QuerySamplesCount();
                querySampleCount.Stop();
                triggeringMaintain = count > MaxSamplesCount;

                if (!triggeringMaintain)
                {
                    return;
                }

                CompositeStopWatch queryIdentifier = sw.NewSubStopwatch("QueryIdentifiers");
                queryIdentifier.Start();
                // Stays positive because this runs only when count is above the cap. It is cast to
                // int for the query.
                overCount = count - MaxSamplesCount;
                ARContainer<ISample> container = repository.QueryTopSamples((int)overCount);
                queryIdentifier.Stop();

                CompositeStopWatch deleteSamples = sw.NewSubStopwatch("DeleteSamples");
                deleteSamples.Start();
                querySamplesOK = container != null;
                if (querySamplesOK)
                {
                    List<string> identifierList = container.QueryIndex;
                    for (int i = 0; i < identifierList.Count; ++i)
                    {
                        // Stops as soon as an outside sample event arrives, so a partial pass is
                        // allowed. What is left is handled after the next quiet period.
                        if (Environment.TickCount - lastApplicationCallTick < WaitTime)
                        {
                            break;
                        }

                        // Set before Query and Delete so that the events they raise are not taken
                        // as user activity.
                        curSampleGuid = identifierList[i];
                        ISample sample = repository.Query(curSampleGuid);
                        if (sample != null)
                        {
                            repository.Delete(sample);
                            // The pause spreads the deletions out over time. 1,000 surplus samples
                            // take at least 300 seconds.
                            Thread.Sleep(300);
                        }
                    }
                }

                deleteSamples.Stop();
            }
            finally
            {
                // Restarts the 15-minute wait even when nothing was deleted, so a count check runs
                // at most once per quiet period.
                lastApplicationCallTick = Environment.TickCount;

                sw.Stop();
                // Logs only when deletion was triggered and the whole pass took at least one
                // minute.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(triggeringMaintain && !(sw.ElapseMilliseconds < 60 * 1000), "DataMaintainApp.MaintainSample:finished, triggeringMaintain is {0}, overCount is {1}, querySamplesOK is {2}, sw is {3}.",
                                                                      triggeringMaintain, overCount, querySamplesOK, sw);
            }
        }

        private void MaintainSampleGraphicCache()
        {
            repository.CleanSampleGraphicCache();
        }

        /// <summary>
        /// A missing sample or history repository is ignored. Exceptions are logged and swallowed,
        /// except critical ones, which are rethrown to the repository that raised the event.
        /// </summary>
        private void OnSampleDeleted(object sender, SampleEventArgs e)
        {
            ISample sample = null;
            ISampleHistoryRepository sampleHistoryRepository = null;
            try
            {
                sample = e.Sample;
                sampleHistoryRepository = RepositoryFactory.GetRepository(typeof(ISampleHistory)) as ISampleHistoryRepository;
                if (sample == null || sampleHistoryRepository == null)
                {
                    return;
                }

                string sampleIdentifer = sample.Identifier;

                sampleHistoryRepository.DeleteBySampleKey(sampleIdentifer);
            }
            catch (Exception ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void OnSampleOperate(object sender, SampleEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Every event counts here, including maintenance deletes. A deletion pass therefore
            // also keeps the state from turning idle.
            lastRepositoryOperateTick = Environment.TickCount;
            if (e.Identifier != curSampleGuid)
            {
                lastApplicationCallTick = Environment.TickCount;
            }
        }

        private void UpdateApplicationState()
        {
            // Example: at 16:00 with the last operation 40 minutes ago, isBusyTime is false and
            // isIdleTimeArrived is true, so the state is idle. At 10:00 it is not idle.
            bool isBusyTime = DateTimeHelper.Now.Hour >= UserBusyTimeLowerLimit && DateTimeHelper.Now.Hour < UserBusyTimeUpperLimit;
            bool isIdleTimeArrived = Environment.TickCount - lastRepositoryOperateTick >= ImageWaitTime;


            bool newState = isIdleTimeArrived && !isBusyTime;
            // HCP and LIS are told the state on every tick. DbImageService hears only of changes.
            NotifyStateChanged(newState);
            if (newState != isApplicationIdle)
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("DataMaintainApp.UpdateApplicationState for db image, New State{0}.", newState);
                isApplicationIdle = newState;
                DbImageService.UpdateApplicationSate(newState);
            }
        }

        private void NotifyStateChanged(bool isIdel)
        {
            // Each link gets the state only if it is active at this moment. A missing link is
            // skipped.
            IHCP theHCP = HCPActivateService.Instance.ActiveHCP;
            if (theHCP != null)
            {
                theHCP.NotifyStateChanged(isIdel);
            }

            ILis theLIS = LisActivateService.Instance.ActiveLis;
            if (theLIS != null)
            {
                theLIS.NotifyStateChanged(isIdel);
            }
        }
    }
}

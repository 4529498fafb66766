/*
 * Writes user operation log records by listening for events from elsewhere in the application. It
 * listens for a tube order being put into use and for consistency results arriving. Each event is
 * passed straight to a matching ApplicationsHelper log method. The single instance is built
 * eagerly, and Initialize and Uninitialize attach and detach its handlers.
 */
using System;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    public class UserLogRecordApplication
    {
        /// <summary>
        /// Built when the type is first used, so Instance never returns null.
        /// </summary>
        private static UserLogRecordApplication instance = new UserLogRecordApplication();

        private UserLogRecordApplication()
        {

        }

        public static UserLogRecordApplication Instance
        {
            get { return instance; }
        }

        public void Initialize()
        {
            try
            {
                RegisterEvents();
            }
            finally
            {
                // The finished message is logged even when registration throws, and the exception
                // still reaches the caller.
                GenericLogger<TraceLogger>.RecordInfo("UserLogRecordApplication.Initialize:finished.");
            }
        }

        public void Uninitialize()
        {
            try
            {
                UnregisterEvents();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("UserLogRecordApplication.Uninitialize:finished.");
            }
        }

        private void RegisterEvents()
        {
            // Detaching first means a second Initialize does not attach the handlers twice. A new
            // delegate for the same instance method compares equal to the one already attached.
            UnregisterEvents();
            AnalyzerEventsListener.Instance.TubeOrderPutInUse += new EventHandler<TubeOrderEventArgs>(OnAnalyzerTubeOrderPutInUse);
            ConsistencyGroupService.Instance.ConsistencyResultArrived += new EventHandler<ConsistencyResultArrivedEventArgs>(OnConsistencyResultsArrived);
        }

        private void UnregisterEvents()
        {
            AnalyzerEventsListener.Instance.TubeOrderPutInUse -= new EventHandler<TubeOrderEventArgs>(OnAnalyzerTubeOrderPutInUse);
            ConsistencyGroupService.Instance.ConsistencyResultArrived -= new EventHandler<ConsistencyResultArrivedEventArgs>(OnConsistencyResultsArrived);
        }

        private void OnAnalyzerTubeOrderPutInUse(object sender, TubeOrderEventArgs e)
        {
            ITubeOrder tubeOrder = e.TubeOrder;
            // Only the tube order is taken from the event arguments.
            ApplicationsHelper.RecordPutTubeOrderNoUseLog(tubeOrder);
        }

        private void OnConsistencyResultsArrived(object sender, ConsistencyResultArrivedEventArgs e)
        {
            CommonTypes.AnalyzerResults sampleResults = e.Results;
            // Only the results are taken from the event arguments.
            ApplicationsHelper.RecordConsitencySampleUseLog(sampleResults);
        }
    }
}

/*
 * Polls the sample manager service for samples queued for automatic printing and prints each one
 * the service says still needs a print. InitTimer creates a poll timer with OnTimerElapsed as its
 * callback, and UninitTimer disposes it. UpdateAutoPrintSet sends the three auto-print switches
 * from PrintConfig to the service. On each tick, entries with an empty sample id or no sample
 * model are logged and skipped, so one bad entry does not stop the rest from printing.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.ConfigService;

    public class AutoPrintSampleManager
    {

        /// <summary>
        /// Created eagerly at type load. The private constructor makes Instace the only way to
        /// reach it.
        /// </summary>
        private static AutoPrintSampleManager instance = new AutoPrintSampleManager();
        private MRNoreentrancyTimer pollTimer;
        private AutoPrintSampleManager()
        {
        }

        public static AutoPrintSampleManager Instace
        {
            get
            {
                return instance;
            }
        }

        public void InitTimer()
        {
            // A second InitTimer call keeps the existing timer rather than starting a second
            // poller.
            if (null != pollTimer)
            {
                return;
            }

            pollTimer = new MRNoreentrancyTimer(OnTimerElapsed, null, 0, 1000);
        }

        public bool UpdateAutoPrintSet()
        {
            PrintConfig pc = ConfigProvider.New<PrintConfig>();

            // The flags go to the service in the order arrived, audited, waiting-micro, and the
            // service's result is returned unchanged.
            return ClientServiceOP.Instance.SampleManagerService.UpdateAutoPrintSet(pc.IsAutoSampleArrived, pc.IsAutoSampleAudited, pc.IsAutoSampleWaitingMicro);
        }

        public void UninitTimer()
        {
            if (null == pollTimer)
            {
                return;
            }

            pollTimer.Dispose();
            // Clearing the field lets a later InitTimer create a fresh timer.
            pollTimer = null;
        }

        private void OnTimerElapsed(object state)
        {
            // Reused across loop iterations, but it is reassigned before each null check, so one
            // sample's model is never printed for another.
            SampleModelDto sampleModelDto = null;
            List<AutoPrintSampleInfo> listSampleAllInfo;

            listSampleAllInfo = ClientServiceOP.Instance.SampleManagerService.GetAutoPrintSampleInfo();
            
            // A null or empty list ends the tick with nothing printed.
            if (null == listSampleAllInfo || 0 >= listSampleAllInfo.Count)
            {
                return;
            }
            foreach (AutoPrintSampleInfo info in listSampleAllInfo)
            {
                if (string.IsNullOrEmpty(info.SampleId))
                {
                    GenericLogger<TraceLogger>.RecordInfo("AutoPrintSampleManager.OnTimerElapsed, info.SampleId is {0}. ", info.SampleId);
                    continue;
                }
                // The service alone decides whether an entry still needs printing. Entries it
                // rejects are skipped without logging.
                if (ClientServiceOP.Instance.SampleManagerService.IsSampleTestNeedPrint(info))
                {
                    sampleModelDto = ClientServiceOP.Instance.SampleManagerService.GetSampleModelDtoWithoutHistoryResult(info.SampleId, info.Report, info.TestIdentifiers.ToArray());

                    if (null == sampleModelDto)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("AutoPrintSampleManager.OnTimerElapsed, sampleModelDto is null, sampleId is {0}. ", info.SampleId);
                        continue;
                    }
                    // The entry's own report is used both to fetch the model and to print it as
                    // report content.
                    SamplePrint.PrintUsingSampleModelDto(sampleModelDto, info.Report, PrintContentType.Report);
                    
                }
            }
        }
    }
}

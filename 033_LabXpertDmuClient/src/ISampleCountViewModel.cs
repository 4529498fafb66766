using Quavito.Hematology.LabXpertServices;
using System;
using System.Collections.Generic;

namespace LabXpertDmuClient
{
    public interface ISampleCountViewModel
    {
        event EventHandler SampleCountChanged;

        IList<SampleTabType> SuggestedClassifications { get; }

        /// <summary>
        /// Counts are read per tab type; SampleCountChanged signals a change.
        /// </summary>
        int GetCount(SampleTabType sampleTabType);

        void TimerStart();
        void TimerStop();
    }
}

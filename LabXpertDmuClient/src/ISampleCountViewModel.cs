/*
 * Sample counts per tab type, a list of suggested classifications, a change event, and calls to
 * start and stop a timer.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public interface ISampleCountViewModel
    {
        event EventHandler SampleCountChanged;

        IList<SampleTabType> SuggestedClassifications { get; }

        int GetCount(SampleTabType sampleTabType);

        void TimerStart();
        void TimerStop();
    }
}

/*
 * Contract for a view model of invalid samples. It exposes counts, the current invalid sample
 * list, and sample-ID modification histories, both overall and on the flow line. It raises an
 * event when each of these changes or when new samples arrive. Init and Uninit report success.
 */
using System;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public interface IInvalidSampleViewModel
    {
        event EventHandler InvalidSamplesChanged;
        event EventHandler InvalidCountChanged;
        event EventHandler NewSamplesAdded;

        event EventHandler HistoriesOnFlowLineChanged;
        event EventHandler HistoriesChanged;

        int Total { get; }
        int FlowLineInvalidCount { get; }
        AbnormalSampleModel[] InvalidSamples { get; }
        ModifyInvalidSampleIDHistoriesModel HistoriesOnFlowLine { get; }
        ModifyInvalidSampleIDHistoriesModel Histories { get; }

        bool Init();
        bool Uninit();
        AbnormalSampleModel[] QureyAllInvalidSamples();
    }
}

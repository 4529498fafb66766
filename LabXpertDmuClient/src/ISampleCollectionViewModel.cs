/*
 * Declares the contract for a view model over a sample collection. It exposes the collection, the
 * current sample id and the tab layout as read-only properties, and reports changes through
 * events. Callers change samples through methods that take the sample id, and several of these
 * also take a version string. Batch audit is split into begin, poll and end calls.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Several state-changing calls take a version string together with the sample id.
    /// </summary>
    public interface ISampleCollectionViewModel
    {
        event EventHandler<CurSampleChangedEventArgs> CurSampleChanged;
        event EventHandler<SampleCollectionChangedEventArgs> SampleCollectionChanged;
        event EventHandler<SampleOperateEventArgs> SampleStateChanged;
        event EventHandler<SampleCollectionDirtyEventArgs> SampleCollectionDirty;
        event EventHandler<SampleCollectionAddEventArgs> SampleCollectionAdded;
        event EventHandler AlarmSamplesNotice;
        event EventHandler RefreshSamples;

        SampleCollectionModel Data { get; }
        string CurSampleId { get; }
        SampleTabSpecification TabSpecification { get; }

        /// <summary>
        /// When the caller omits isForce, it is false; the bool result reports the outcome.
        /// </summary>
        bool SetCurrentSample(string id, bool isForce = false);
        SampleViewModel GetCurrentSample();

        SampleDisplayFields QuerySampleFields(string id);
        TableDisplayFields QueryTableFields(string id);
        /// <summary>
        /// Report types are passed as an array here and to PollBatchAudit, but as a List to
        /// SetCommState.
        /// </summary>
        ReportOperateResult SetCommonAuditState(string id, bool audit, string version, ReportType[] reportTypes);
        OperateResult SetResolvedState(string id, string version);

        bool SetTestPrintState(string sampleId, List<string> testIds);

        /// <summary>
        /// Returns a list of SampleCommResult entries rather than one result, unlike the audit and
        /// resolve calls.
        /// </summary>
        List<SampleCommResult> SetCommState(string id,
            List<ReportType> reportTypes, string version, CommunicationContentType commType);
        bool RefreshOrderSamples(SampleOrderField orderColumn);

        /// <summary>
        /// isSample is true unless the caller passes false.
        /// </summary>
        OperateResult DeleteSample(string id, bool isSample = true);

        /// <summary>
        /// BeginBatchAudit takes the ids; EndBatchAudit returns a result per string key, and
        /// PollBatchAudit returns the result for one sample.
        /// </summary>
        bool BeginBatchAudit(List<string> ids);
        Dictionary<string, ReportOperateResult> EndBatchAudit();
        ReportOperateResult PollBatchAudit(string id, string version, ReportType[] reportTypes);

        /// <summary>
        /// When the caller omits updateType, it is SampleCollectionUpdateType.Default.
        /// </summary>
        bool UpdateCollection(SampleCollectionModel newModel, SampleCollectionUpdateType updateType = SampleCollectionUpdateType.Default);
        void UpdateSampleTabSpecification(SampleTabSpecification sampleTabSpecification);
    }
}

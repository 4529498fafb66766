/*
 * Declares a read-side querier for LJ quality-control batches. It is set up with a database path,
 * a password and a batch repository, answers summary and channel queries per instrument serial
 * number and QC channel type, and is closed with Uninitialize.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ILJQCBatchesQuerier
    {
        /// <summary>
        /// The bool result reports whether setup succeeded.
        /// </summary>
        bool Initialize(string dbpath, string password, ILJQCBatchRepository qcbatchRepository);
        void Uninitialize();
        List<QCBatchSummary> QueryByInstrument(string serialNo, InstrumentQCChannelType qcChannelType);
        /// <summary>
        /// Filters by material level and a begin/end time window.
        /// </summary>
        List<QCBatchSummary> QueryMonthBatchSummary(string serialNo, InstrumentQCChannelType qcChannelType,
            QCMaterialLevel level, DateTime beginTime, DateTime endTime);
        QCChannelInfo QueryChannelInfo(string batchIdentifier, CountChannelType channelType, string paramName, string paramUnit, QCMonthDisplayInfo displayInfo, QCPointSelectCondition pointSelectCondition);
        QCChannelInfo QueryChannelInfo(QCMonthlyGraphiclParamRangeInfo info);
        List<QCSetSummary> QuerySetSummaries(string serialNo, InstrumentQCChannelType instrumentQCChannelType);
        List<SyncQCSetSummary> QuerySyncSetSummaries(string serialNo, InstrumentQCChannelType instrumentQCChannelType);
    }
}

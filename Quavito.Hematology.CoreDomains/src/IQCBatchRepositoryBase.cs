/*
 * Declares generic storage for QC batches of any IQCBatchBase type. It adds and updates batches
 * and looks them up by identifier or by instrument serial number, channel type and batch number.
 * It also runs filtered searches and raises events when batches are added or updated.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IQCBatchRepositoryBase<TBatch> where TBatch : IQCBatchBase
    {
        bool Add(TBatch batch);
        TBatch Query(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, int batchNo);
        /// <summary>
        /// This overload returns an int rather than a batch: it matches a sample ID on an
        /// instrument and channel type and skips one batch identifier.
        /// </summary>
        int Query(string sampleId, string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, string excludeBatchIdentifier);
        ARContainer<TBatch> QueryByInstrument(string instrumentSerialNo);
        ARContainer<TBatch> Query(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, string sampleId, int excludeBatchNo, QCMaterialLevel excludeLevel);
        ARContainer<TBatch> Query(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, QCMaterialLevel level, SampleMode sampleMode, string sampleId, QCBatchState usable, int excludeBatchNo);
        ARContainer<TBatch> Query(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, string sampleId, QCBatchState usable, int excludeBatchNo);
        ARContainer<TBatch> QueryAnalyzedBatches(string instrumentSerialNo, QCMaterialLevel level, DateTime beginTime, DateTime endTime);
        //某月某通道下限(或上限)上的x月之前的效靶批
        ARContainer<TBatch> QueryActiveAnalyzedBatches(string instrumentSerialNo, CountChannelType channelType, DateTime analyseTime);
        TBatch Query(string identifier);
        /// <summary>
        /// Update also reports, through an out parameter, which parts of the batch changed, and
        /// BatchUpdated carries its own update args.
        /// </summary>
        bool Update(TBatch batch, out QCBatchRepositoryUpdateParts updateParts);
        event EventHandler<QCBatchRepositoryEventArgs<TBatch>> BatchAdded;
        event EventHandler<QCBatchRepositoryUpdateEventArgs<TBatch>> BatchUpdated;
    }
}

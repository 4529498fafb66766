/*
 * Declares the factory that assembles one LJ quality-control batch from its setup data.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ILJQCBatchFactory
    {
        /// <summary>
        /// Reference limits are keyed by count channel, with one list of limits per channel.
        /// </summary>
        ILJQCBatch Create(int batchNo, QCInstrumentInfo instrumentInfo, IList<CountChannelType> controlChannels,
            string inputPerson, bool isInUse, QCUserIdentifier userIdentifier,
            QCMaterialInfo materialInfo, QCCountInfo countInfo,
            Dictionary<CountChannelType, IList<QCParamRefLimit>> refLimits);
    }
}

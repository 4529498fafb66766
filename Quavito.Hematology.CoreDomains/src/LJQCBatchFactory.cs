/*
 * Validates the arguments for a new quality-control batch and assembles an LJQCBatch from them,
 * exposing one shared factory through Instance. Create rejects null or empty input before anything
 * is built. It then gives the batch a fresh GUID identifier and a generated revision, and runs the
 * inherited Fill steps for settings, sample material, control channels and reference limits, in
 * that order.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System.Collections.Generic;
    using Quavito.Hematology.CommonTypes;

    /// <summary>
    /// Factory that creates LJQCBatch instances.
    /// </summary>
    public class LJQCBatchFactory : QCBatchFactoryBase, ILJQCBatchFactory
    {
        /// <summary>
        /// Initializes a new instance of the LJQCBatchFactory class.
        /// </summary>
        public LJQCBatchFactory()
        {
        }

        /// <summary>
        /// Gets a QCBatchFactory instance.
        /// </summary>
        public static ILJQCBatchFactory Instance
        {
            get
            {
                // Returns the static instance created when the type is initialized; the public
                // constructor still allows further instances to be made.
                return LJQCBatchFactory.instance;
            }
        }

        /// <summary>
        /// factory method to create a new LJQCBatch.
        /// </summary>
        /// <param name="batchNo">workBatchNo.</param>
        /// <param name="instrumentInfo">instrumentInfo.</param>
        /// <param name="controlChannels">controlChannels.</param>
        /// <param name="inputPerson">inputPerson.</param>
        /// <param name="isInUse">have started way.</param>
        /// <param name="userIdentifier">userIdentifier.</param>
        /// <param name="materialInfo">materialInfo.</param>
        /// <param name="countInfo">countInfo.</param>
        /// <param name="refLimits">referenceLimits.</param>
        /// <returns>a new LJQCBatch object.</returns> 
        public ILJQCBatch Create(
            int batchNo,
            QCInstrumentInfo instrumentInfo,
            IList<CountChannelType> controlChannels,
            string inputPerson,
            bool isInUse,
            QCUserIdentifier userIdentifier,
            QCMaterialInfo materialInfo,
            QCCountInfo countInfo,
            Dictionary<CountChannelType, IList<QCParamRefLimit>> refLimits)
        {
            // null check.
            if (instrumentInfo == null)
            {
                throw new System.ArgumentNullException("instrumentInfo");
            }

            if (controlChannels == null)
            {
                throw new System.ArgumentNullException("controlChannels");
            }

            // A non-null but empty channel list is rejected separately with ArgumentException, so
            // a created batch controls at least one channel.
            if (controlChannels.Count <= 0)
            {
                throw new System.ArgumentException("Must control some channel.");
            }

            // An empty name is treated like null here and also raises ArgumentNullException.
            if (string.IsNullOrEmpty(inputPerson))
            {
                throw new System.ArgumentNullException("inputPerson");
            }

            if (userIdentifier == null)
            {
                throw new System.ArgumentNullException("userIdentifier");
            }

            if (materialInfo == null)
            {
                throw new System.ArgumentNullException("materialInfo");
            }

            if (countInfo == null)
            {
                throw new System.ArgumentNullException("countInfo");
            }

            if (refLimits == null)
            {
                throw new System.ArgumentNullException("refLimits");
            }

            // Every call gets a new GUID as identifier, so two batches made from identical
            // arguments are still distinct batches with distinct identities.
            LJQCBatch ljBatch = new LJQCBatch(GuidCreator.NewGuid().ToString(), LJQCBatch.GenerateRevision());
            // The inherited Fill helpers write into the new batch before it is returned, so the
            // caller receives it already populated.
            FillQCBatchSettings(ljBatch, batchNo, instrumentInfo, inputPerson, isInUse, userIdentifier, countInfo);
            FillQCSampleInfo(ljBatch, materialInfo); 
            FillControlChannels(ljBatch, controlChannels);
            FillRefLimits(ljBatch, refLimits);
            return ljBatch;
        }

        /// <summary>
        /// The _instance
        /// </summary>
        private static LJQCBatchFactory instance = new LJQCBatchFactory();
    }
}

/*
 * Attaches three QC channel lists to a field of InstrumentType. InstrumentTypeHelper returns the
 * first from GetInstrumentQCChannelTypes and the second from GetInstrumentQCChannelTypesOnlyQuery.
 * The third is used by GetInstrumentCombineQCChannel and IsSupportQCClassify.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class InstrumentQCChannelGroupAttribute : Attribute
    {
        private InstrumentQCChannelType[] qcChannelTypesAddOrUpdate = new InstrumentQCChannelType[] { };
        private InstrumentQCChannelType[] qcChannelTypesQuery = new InstrumentQCChannelType[] { };
        private InstrumentQCChannelType[] qcChannelCombineTypes = new InstrumentQCChannelType[] { };

        /// <summary>
        /// The third argument becomes QCChannelCombineTypes; IsSupportQCClassify is true only when
        /// it holds more than one entry, so two combined channels give true and one gives false.
        /// </summary>
        public InstrumentQCChannelGroupAttribute(InstrumentQCChannelType[] srcQCChannelTypesAddOrUpdate, InstrumentQCChannelType[] srcQCChannelTypesQuery, InstrumentQCChannelType[] srcQCChannelTypesGroup)
        {
            this.qcChannelTypesAddOrUpdate = srcQCChannelTypesAddOrUpdate;
            this.qcChannelTypesQuery = srcQCChannelTypesQuery;
            this.qcChannelCombineTypes = srcQCChannelTypesGroup;
        }

        public InstrumentQCChannelType[] QCChannelTypesAddOrUpdate
        {
            get { return qcChannelTypesAddOrUpdate; }
        }

        public InstrumentQCChannelType[] QCChannelTypesQuery
        {
            get { return qcChannelTypesQuery; }
        }

        public InstrumentQCChannelType[] QCChannelCombineTypes
        {
            get { return qcChannelCombineTypes; }
        }
    }
}

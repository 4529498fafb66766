/*
 * Attaches to a field of InstrumentType the ConsistencyIVDType list returned by
 * InstrumentTypeHelper.GetConsistencyIVDType; because the constructor takes params, writing the
 * attribute with no arguments stores an empty array.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class ConsistencyGroupIVDTypeAttribute : Attribute
    {
        private ConsistencyIVDType[] consistencyGroupIVDType = new ConsistencyIVDType[] { };

        public ConsistencyGroupIVDTypeAttribute(params ConsistencyIVDType[] consistencyGroupIVDType)
        {
            this.consistencyGroupIVDType = consistencyGroupIVDType;
        }

        public ConsistencyIVDType[] ConsistencyGroupIVDType
        {
            get { return consistencyGroupIVDType; }
        }
    }
}

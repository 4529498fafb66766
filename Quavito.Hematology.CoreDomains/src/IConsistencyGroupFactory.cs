/*
 * Declares a factory that builds an IConsistencyGroup from a name, a TargetValueType and four
 * configuration lists; related samples are not among its inputs.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencyGroupFactory
    {
        IConsistencyGroup Create(string groupName, TargetValueType targetValueType, List<ConsistencyGroupIVDInfo> ivdInfos, List<ConsistencyGroupSampleInfo> sampleInfos, List<ConsistencyGroupRackOrder> rackOrders, List<ConsistencyGroupInControlParamRange> inControlParams);
    }
}

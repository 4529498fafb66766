/*
 * Poll reply made of a freshness state and a list of added sample strings. As a struct, its
 * default leaves AddSamples null, as the dispatcher's no-app reply does.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://service.example/")]
    public struct ConsistencyPollResult
    {
        [DataMember]
        public ConsistencyFreshState State { get; set; }
        [DataMember]
        public List<string> AddSamples { get; set; }
    }
}

/*
 * Carries six integer sample counts as a data contract, so a data-contract serializer writes and
 * reads each marked property under the contract namespace.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://contracts.example/")]
    public class SampleGroupCounterModel
    {
        /// <summary>
        /// Each count starts at zero and can be set to any int, including negatives; nothing here
        /// keeps the counts consistent with one another.
        /// </summary>
        [DataMember]
        public int WaitFinishSampleCount { get; set; }

        [DataMember]
        public int WaitAuditSampleCount { get; set; }

        [DataMember]
        public int WaitMicroCheckSampleCount { get; set; }

        [DataMember]
        public int WaitTransmitSampleCount { get; set; }

        [DataMember]
        public int CriticalSampleCount { get; set; }

        [DataMember]
        public int NonCriticalSampleCount { get; set; }
    }
}

/*
 * Result codes for sample communication; Ok is the zero default, so an uninitialized value reads
 * as success rather than as a failure.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace="http://quavito.labxpert.com/")]
    public enum SampleCommResult
    {
        [EnumMember]
        Ok,
        [EnumMember]
        InvalidOperation,
        [EnumMember]
        InvalidSampleState,
        [EnumMember]
        TransmitError,
        [EnumMember]
        OutOfDate,
        [EnumMember]
        NoNeedTransmit
    }
}

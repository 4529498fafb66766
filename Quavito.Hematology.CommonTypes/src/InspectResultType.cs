using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The enum of inspect result type
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum InspectResultType
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// positive
        /// </summary>
        [EnumMember]
        Positive,

        /// <summary>
        /// negative
        /// </summary>
        [EnumMember]
        Negative,
    }
}

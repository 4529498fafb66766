using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The enum of gender
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum GenderType
    {
        /// <summary>
        /// None, only used by control material edit UI
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// male
        /// </summary>
        [EnumMember]
        Male,

        /// <summary>
        /// female
        /// </summary>
        [EnumMember]
        Female,

        /// <summary>
        /// unknown
        /// </summary>
        [EnumMember]
        Unknown
    }
}

using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Defining the IVD types
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum IVDType
    {
        /// <summary>
        ///  None
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// Blood routine.
        /// </summary>
        [EnumMember]
        BloodRoutine,

        /// <summary>
        /// CRP.
        /// </summary>
        [EnumMember]
        CRP,

        /// <summary>
        /// smst
        /// </summary>
        [EnumMember]
        SMST,

        /// <summary>
        /// Scanner
        /// </summary>
        [EnumMember]
        Scanner,
    }
}

using System.Runtime.Serialization;
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// An enumerator that defines the different types of instruments available.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum InstrumentCategory
    {
        /// <summary>
        /// UnKnown
        /// </summary>
        [EnumMember]
        UnKnown = 0,
        /// <summary>
        /// Blood Cell Instrument(BC serial)
        /// </summary>
        [EnumMember]
        BloodCell,
        /// <summary>
        /// Biochemical instrument(BS serial)
        /// </summary>
        [EnumMember]
        Biochemical,

        /// <summary>
        /// Immune instrument(I,S serial)
        /// </summary>
        [EnumMember]
        Immune,
        /// <summary>
        /// Urine instrument
        /// </summary>
        [EnumMember]
        Urine,
        /// <summary>
        /// Molecule instrument CL6000i
        /// </summary>
        [EnumMember]
        Molecule,
    }
}

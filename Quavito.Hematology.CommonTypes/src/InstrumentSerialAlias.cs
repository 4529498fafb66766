using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// An enumerator to define the different serials.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum InstrumentSerialAlias
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// BC-6800
        /// </summary>
        [EnumMember]
        BC6800 = 1,

        /// <summary>
        /// BC-6000 Without Retic Channel
        /// </summary>
        [EnumMember]
        BC6000NoRet = 2,

        /// <summary>
        /// BC-6000 With Retic Channel
        /// </summary>
        [EnumMember]
        BC6000Ret = 3,

        /// <summary>
        /// BC-6000
        /// </summary>
        [EnumMember]
        BC6000 = 4,

        /// <summary>
        /// BloodRoutine
        /// </summary>
        [EnumMember]
        [InstrumentSerialMqi]
        BloodRoutine = 5,

        /// <summary>
        /// Crp
        /// </summary>
        [EnumMember]
        [InstrumentSerialMqi]
        Crp = 6,

        /// <summary>
        /// Smear
        /// </summary>
        [EnumMember]
        Smear = 7,

        /// <summary>
        /// Support Reexam
        /// </summary>
        [EnumMember]
        SupportReexam = 8,

        /// <summary>
        /// BC-6800Plus
        /// </summary>
        [EnumMember]
        BC6800Plus = 9,

        /// <summary>
        /// BC-7500
        /// </summary>
        [EnumMember]
        BC7500 = 10,

        /// <summary>
        /// BC-7500B
        /// </summary>
        [EnumMember]
        BC7500B = 11,

        /// <summary>
        /// BC-7500CRP
        /// </summary>
        [EnumMember]
        BC7500CRP = 12,

        /// <summary>
        /// BC-7500 with Ret Channel
        /// </summary>
        [EnumMember]
        BC7500Ret = 13,

        /// <summary>
        /// BC-7500 not Ret Channel
        /// </summary>
        [EnumMember]
        BC7500NotRet = 14,

        /// <summary>
        /// BC-HBA
        /// </summary>
        [EnumMember]
        HBA = 15,

        /// <summary>
        /// BC-7500CS
        /// </summary>
        [EnumMember]
        BC7500CS = 16,

        /// <summary>
        /// BC-60RVet
        /// </summary>
        [EnumMember]
        BC60RVet = 17,

        /// <summary>
        /// BC-5000Vet
        /// </summary>
        [EnumMember]
        BC5000Vet = 18,

        /// <summary>
        /// BC-75RVet
        /// </summary>
        [EnumMember]
        BC75RVet = 19,
    }
}

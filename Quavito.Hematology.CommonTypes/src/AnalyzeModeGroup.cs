/*
 * Defines the analysis mode groups as data-contract enum values. Every member except None carries
 * an AnalyzeModeGroupAttribute with a boolean flag: true for Crp, Smear, A1c and Saa, and false
 * for BloodRoutine and Scanning.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 分析模式组
    /// </summary>
    [DataContract(Name = "AnalyzeModeGroup", Namespace = "http://hemalab.example/")]
    public enum AnalyzeModeGroup
    {
        /// <summary>
        /// None is the only member with no AnalyzeModeGroupAttribute. Its value of 0 is also what
        /// an uninitialized AnalyzeModeGroup field holds.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// 血常规
        /// </summary>
        [EnumMember]
        [AnalyzeModeGroupAttribute(false)]
        BloodRoutine = 1,

        /// <summary>
        /// crp
        /// </summary>
        [EnumMember]
        [AnalyzeModeGroupAttribute(true)]
        Crp = 2,

        /// <summary>
        /// 推片
        /// </summary>
        [EnumMember]
        [AnalyzeModeGroupAttribute(true)]
        Smear = 3,

        /// <summary>
        /// A1c
        /// </summary>
        [EnumMember]
        [AnalyzeModeGroupAttribute(true)]
        A1c = 4,

        /// <summary>
        /// 扫描片
        /// </summary>
        [EnumMember]
        [AnalyzeModeGroupAttribute(false)]
        Scanning = 5,

        /// <summary>
        /// Saa
        /// </summary>
        [EnumMember]
        [AnalyzeModeGroupAttribute(true)]
        Saa = 6

    }
}

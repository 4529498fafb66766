/*
 * Lists the chromatogram peak kinds used in data contracts. Each member is tied through
 * NativeDataTransChromatoPeekType to a constant of the native
 * DataTransNativeMethods.ChromatoPeekType enum, so managed and native peak identifiers can be
 * matched through that attribute. Members take implicit sequential values from Invalid = 0 to
 * Variant = 26, separate from whatever the native constants hold. Because EnumMember sets no
 * Value, data contract serialization writes each member by its name rather than its number.
 */
using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 色谱峰类型
    /// </summary>
    [DataContract(Name = "ChromatoPeakType", Namespace = "http://hemalab.example/")]
    public enum ChromatoPeakType
    {
        /// <summary>
        /// Invalid is 0, so a ChromatoPeakType field that was never assigned reads as Invalid.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_INVALID)]
        [EnumMember]
        Invalid,

        /// <summary>
        /// A1a through A0 take values 1 to 6 in declaration order. Inserting a member anywhere
        /// above shifts the integer value of every member after it.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_A1A)]
        [EnumMember]
        A1a,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_A1B)]
        [EnumMember]
        A1b,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_F)]
        [EnumMember]
        F,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_LA1C)]
        [EnumMember]
        La1c,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_SA1C)]
        [EnumMember]
        Sa1c,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_A0)]
        [EnumMember]
        A0,

        /// <summary>
        /// P00 to P15 are sixteen consecutive members with values 7 to 22. Each maps to the native
        /// constant with the same suffix; P05, for example, is 7 + 5 = 12.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P00)]
        [EnumMember]
        P00,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P01)]
        [EnumMember]
        P01,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P02)]
        [EnumMember]
        P02,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P03)]
        [EnumMember]
        P03,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P04)]
        [EnumMember]
        P04,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P05)]
        [EnumMember]
        P05,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P06)]
        [EnumMember]
        P06,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P07)]
        [EnumMember]
        P07,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P08)]
        [EnumMember]
        P08,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P09)]
        [EnumMember]
        P09,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P10)]
        [EnumMember]
        P10,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P11)]
        [EnumMember]
        P11,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P12)]
        [EnumMember]
        P12,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P13)]
        [EnumMember]
        P13,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P14)]
        [EnumMember]
        P14,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_P15)]
        [EnumMember]
        P15,

        /// <summary>
        /// D, S and C follow the numbered peaks, holding 23, 24 and 25.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_D)]
        [EnumMember]
        D,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_S)]
        [EnumMember]
        S,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_C)]
        [EnumMember]
        C,

        /// <summary>
        /// Variant is last at 26. Every member here carries a native mapping attribute, so a member
        /// added after it would take 27 and need its own attribute too.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.CHROMATO_VARIANT)]
        [EnumMember]
        Variant,
    }
}

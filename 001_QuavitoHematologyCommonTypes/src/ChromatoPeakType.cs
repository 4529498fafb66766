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
        /// No member sets a value, so each takes its declaration position: Invalid = 0, which is
        /// also the default. The native peak type comes from the attribute on each member, not from
        /// this number.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.Invalid)]
        [EnumMember]
        Invalid,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.A1a)]
        [EnumMember]
        A1a,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.A1b)]
        [EnumMember]
        A1b,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.F)]
        [EnumMember]
        F,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.La1c)]
        [EnumMember]
        La1c,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.Sa1c)]
        [EnumMember]
        Sa1c,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.A0)]
        [EnumMember]
        A0,

        /// <summary>
        /// The sixteen numbered peaks run from P00 = 7 to P15 = 22, because Invalid through A0
        /// already hold 0 to 6.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P00)]
        [EnumMember]
        P00,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P01)]
        [EnumMember]
        P01,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P02)]
        [EnumMember]
        P02,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P03)]
        [EnumMember]
        P03,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P04)]
        [EnumMember]
        P04,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P05)]
        [EnumMember]
        P05,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P06)]
        [EnumMember]
        P06,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P07)]
        [EnumMember]
        P07,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P08)]
        [EnumMember]
        P08,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P09)]
        [EnumMember]
        P09,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P10)]
        [EnumMember]
        P10,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P11)]
        [EnumMember]
        P11,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P12)]
        [EnumMember]
        P12,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P13)]
        [EnumMember]
        P13,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P14)]
        [EnumMember]
        P14,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.P15)]
        [EnumMember]
        P15,

        /// <summary>
        /// D, S and C follow P15 as 23, 24 and 25. Inserting a member anywhere above them shifts
        /// their values.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.D)]
        [EnumMember]
        D,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.S)]
        [EnumMember]
        S,

        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.C)]
        [EnumMember]
        C,

        /// <summary>
        /// Variant is last at 26. New members appended after it leave all earlier values unchanged.
        /// </summary>
        [NativeDataTransChromatoPeekType(DataTransNativeMethods.ChromatoPeekType.Variant)]
        [EnumMember]
        Variant,
    }
}

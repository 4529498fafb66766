using System;
using Quavito.Hematology.Libcommport;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Instrument Quality Control Channel type
    /// </summary>
    [Flags]
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum InstrumentQCChannelType
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        [MaxLJFileNO(0)]
        [NativeDataTransConvertIVDQcChannelType(DataTransNativeMethods.IVDQcChannelType.ChannelType_None)]
        [IVDQCChannelType]
        None = 0x00000000,

        /// <summary>
        /// BloodCell
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertIVDQcChannelType(DataTransNativeMethods.IVDQcChannelType.ChannelType_BloodRoutine)]
        [SupportQCLevel(new QCMaterialLevel[] { QCMaterialLevel.High, QCMaterialLevel.Middle, QCMaterialLevel.Low })]
        [MaxLJFileNO(100)]
        [IVDQCChannelType]
        BloodRoutine = 0x01,

        /// <summary>
        /// CRP
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertIVDQcChannelType(DataTransNativeMethods.IVDQcChannelType.ChannelType_CRP)]
        [SupportQCLevel(new QCMaterialLevel[] { QCMaterialLevel.Normal, QCMaterialLevel.Abnormal })]
        [MaxLJFileNO(100)]
        [IVDQCChannelType]
        CRP = 0x02,

        /// <summary>
        /// BodyFluid
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertIVDQcChannelType(DataTransNativeMethods.IVDQcChannelType.ChannelType_BodyFluid)]
        [SupportQCLevel(new QCMaterialLevel[] { QCMaterialLevel.High, QCMaterialLevel.Middle, QCMaterialLevel.Low })]
        [MaxLJFileNO(100)]
        [IVDQCChannelType]
        BodyFluid = 0x04,

        /// <summary>
        /// HbA1c S Channel
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertIVDQcChannelType(DataTransNativeMethods.IVDQcChannelType.ChannelType_A1c_S)]
        [SupportQCLevel(new QCMaterialLevel[] { QCMaterialLevel.Crl1, QCMaterialLevel.Crl2 })]
        [SupportA1cQCMode("A1C_S")]
        [MaxLJFileNO(12)]
        [IVDQCChannelType]
        A1cS = 0x08,

        /// <summary>
        /// HbA1c E Channel
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertIVDQcChannelType(DataTransNativeMethods.IVDQcChannelType.ChannelType_A1c_E)]
        [SupportQCLevel(new QCMaterialLevel[] { QCMaterialLevel.Crl1, QCMaterialLevel.Crl2 })]
        [SupportA1cQCMode("A1C_E")]
        [MaxLJFileNO(12)]
        [IVDQCChannelType]
        A1cE = 0x10,

        /// <summary>
        /// HbA1c V Channel
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertIVDQcChannelType(DataTransNativeMethods.IVDQcChannelType.ChannelType_A1c_V)]
        [SupportQCLevel(new QCMaterialLevel[] { QCMaterialLevel.Crl1, QCMaterialLevel.Crl2 })]
        [SupportA1cQCMode("A1C_V")]
        [MaxLJFileNO(12)]
        [IVDQCChannelType]
        A1cV = 0x20,

        /// <summary>
        /// HbA1c QC group channels
        /// </summary>
        [EnumMember]
        A1cSetGroupChannels = A1cS | A1cV | A1cE,
    }
}

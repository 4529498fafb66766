using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCType
    {
        /// <summary>
        /// LJ均值质控
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertQcType(DataTransNativeMethods.QcType.QCTYPE_LJ)]
        LJ = 0,

        /// <summary>
        /// XB均值质控
        /// </summary>
        [EnumMember]
        XB,

        /// <summary>
        /// 移动X均值质控
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertQcType(DataTransNativeMethods.QcType.QCTYPE_X)]
        XMean,

        /// <summary>
        /// 移动X极差质控
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertQcType(DataTransNativeMethods.QcType.QCTYPE_XR)]
        XR,

        /// <summary>
        /// X批次均值 MEAN为确定批号的XB质控图质控品的均值，
        /// 这是一种带一个质控品的移动X均值质控图。
        /// </summary>
        [EnumMember]
        XBatMean
    }
}

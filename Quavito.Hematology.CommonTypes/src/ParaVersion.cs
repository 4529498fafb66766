using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数版本
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum ParaVersion
    {
        /// <summary>
        /// BC6800标准版参数版本,1型样本杯，6400所用
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertSampleConfigType(DataTransNativeMethods.SampleConfigType.TYPE_V1)]
        [ParaVersion(InstrumentType.InternalBC6800)]
        BC6800ParaV1,

        /// <summary>
        /// BC6800标准版参数版本,2型样本杯，6900和7500使用
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertSampleConfigType(DataTransNativeMethods.SampleConfigType.TYPE_V2)]
        [ParaVersion(InstrumentType.BC6900)]
        BC6800ParaV2,

        /// <summary>
        /// BC6800国际版参数版本
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertSampleConfigType(DataTransNativeMethods.SampleConfigType.TYPE_V3)]
        [ParaVersion(InstrumentType.InternationalBC6800)]
        BC6800ParaV3,

        /// <summary>
        /// BC常规临检类仪器统一的参数版本
        /// </summary>
        [EnumMember]
        BCCommomPara,

        /// <summary>
        /// BC6000的参数版本
        /// </summary>
        [EnumMember]
        BC6000ParaV1 = BCCommomPara,
        /// <summary>
        /// BC6800Plus的参数版本
        /// </summary>
        [EnumMember]
        BC6800PlusParaV1 = BCCommomPara,
        /// <summary>
        /// BC7500的参数版本
        /// </summary>
        [EnumMember]
        BC7500ParaV1 = BCCommomPara,
        /// <summary>
        /// H50的参数版本
        /// </summary>
        [EnumMember]
        [ParaVersion(InstrumentType.H50)]
        H50ParaV1


    }
}

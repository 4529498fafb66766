/*
 * Lists the blood modes a sample can be run in. Each member carries a
 * NativeDataTransConvertBloodMode attribute that names its DataTransNativeMethods.BloodMode
 * counterpart. Every member except None also carries a BloodMode attribute, which gives its
 * resource id and the report types it supports; BloodModeHelper reads these attributes by
 * reflection.
 */
using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 血液模式
    /// </summary>
    [DataContract(Name = "BloodMode", Namespace = "http://hemalab.example/")]
    public enum BloodMode
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertBloodMode(DataTransNativeMethods.BloodMode.BLOODMODE_INVALID)]
        None = 0,

        /// <summary>
        /// WholeBlood and Prediluent are the only modes whose report types include HbA1c. BodyFluid
        /// and TinyWholeBlood list blood routine alone.
        /// </summary>
        [NativeDataTransConvertBloodMode(DataTransNativeMethods.BloodMode.BLOODMODE_WB)] 
        [BloodMode(Ids = "IDS_BLOOD_MODE_WB", ReportTypes = new[] { ReportType.BloodRoutine, ReportType.HbA1c })]
        [EnumMember]
        WholeBlood,

        [BloodMode(Ids = "IDS_BLOOD_MODE_PDD", ReportTypes = new[] { ReportType.BloodRoutine, ReportType.HbA1c})]
        [NativeDataTransConvertBloodMode(DataTransNativeMethods.BloodMode.BLOODMODE_PD)]
        [EnumMember]
        Prediluent,

        /// <summary>
        /// 体液模式
        /// </summary>
        [NativeDataTransConvertBloodMode(DataTransNativeMethods.BloodMode.BLOODMODE_BD)]
        [BloodMode(Ids = "IDS_BLOOD_MODE_BODY", ReportTypes = new[]{ReportType.BloodRoutine})]
        [EnumMember]
        BodyFluid,

        /// <summary>
        /// 微量全血
        /// </summary>
        [NativeDataTransConvertBloodMode(DataTransNativeMethods.BloodMode.BLOODMODE_MICROWB)]
        [BloodMode(Ids = "IDS_BLOOD_MODE_MICRO_WB", ReportTypes = new[] { ReportType.BloodRoutine })]
        [EnumMember]
        TinyWholeBlood
    }
}

using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 年龄单位
    /// </summary>
    [DataContract(Name = "AgeType", Namespace = "http://hemalab.example/")]
    public enum AgeType
    {
        /// <summary>
        /// 不知道
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertAgeUnit(DataTransNativeMethods.AgeUnit.AGEUNIT_NONE)]
        None = 0,

        /// <summary>
        /// 年
        /// </summary>
        [NativeDataTransConvertAgeUnit(DataTransNativeMethods.AgeUnit.AGEUNIT_YEAR)]
        [EnumMember]
        Year = 1,

        /// <summary>
        /// 月
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertAgeUnit(DataTransNativeMethods.AgeUnit.AGEUNIT_MONTH)]
        Month = 2,

        /// <summary>
        /// 周
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertAgeUnit(DataTransNativeMethods.AgeUnit.AGEUNIT_WEEK)]
        Week = 3,

        /// <summary>
        /// 天
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertAgeUnit(DataTransNativeMethods.AgeUnit.AGEUNIT_DAY)]
        Day = 4,

        /// <summary>
        /// 小时
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertAgeUnit(DataTransNativeMethods.AgeUnit.AGEUNIT_HOUR)]
        Hour = 5
    }
}

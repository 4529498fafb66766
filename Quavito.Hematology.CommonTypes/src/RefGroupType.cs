/*
 * Lists the ref group IDs with fixed values 1 to 25. Each member has a RefGroupTypeGroup attribute
 * that pairs it with a category and a display string key. Common, Man, Woman, Child and Baby (1 to
 * 5) are tagged Default. Custom1 to Custom20 (6 to 25) are tagged Custom, so each custom number is
 * its value minus 5: Custom7 is 12. No member is tagged RefGroupTypeGroup.None. Baby uses the
 * NEONATE key, and Man and Woman use the MALE and FEMALE keys.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Members travel by name through this data contract, since no EnumMember sets a Value. Values
    /// start at 1 with nothing at 0, so a field left at default(RefGroupType) holds 0. That value
    /// is no member, lies outside the contract and must be replaced by a listed member before
    /// serialization. Casting an int gives a named member only for 1 to 25. Any other number yields
    /// an unnamed value that the contract does not accept.
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public enum RefGroupType
    {
        /// <summary>
        /// 通用计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Default, "IDS_SAMPLE_INFO_REF_GROUP_GENERAL")]
        Common = 1,

        /// <summary>
        /// 男计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Default, "IDS_SAMPLE_INFO_REF_GROUP_MALE")]
        [EnumMember]
        Man = 2,
        /// <summary>
        /// 女计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Default, "IDS_SAMPLE_INFO_REF_GROUP_FEMALE")]
        Woman = 3,
        /// <summary>
        /// 儿童计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Default, "IDS_SAMPLE_INFO_REF_GROUP_CHILD")]
        [EnumMember]
        Child = 4,
        /// <summary>
        /// 婴儿计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Default, "IDS_SAMPLE_INFO_REF_GROUP_NEONATE")]
        Baby = 5,
        /// <summary>
        /// 自定义1计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_1")]
        Custom1 = 6,
        /// <summary>
        /// 自定义2计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_2")]
        [EnumMember]
        Custom2 = 7,
        /// <summary>
        ///自定义3计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_3")]
        [EnumMember]
        Custom3 = 8,
        /// <summary>
        ///  自定义4计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_4")]
        [EnumMember]
        Custom4 = 9,
        /// <summary>
        ///  自定义5计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_5")]
        [EnumMember]
        Custom5 = 10,
        /// <summary>
        ///  自定义6计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_6")]
        [EnumMember]
        Custom6 = 11,
        /// <summary>
        ///  自定义7计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_7")]
        Custom7 = 12,
        /// <summary>
        /// 自定义8计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_8")]
        Custom8 = 13,
        /// <summary>
        ///  自定义9计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_9")]
        [EnumMember]
        Custom9 = 14,
        /// <summary>
        ///  自定义10计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_10")]
        Custom10 = 15,
        /// <summary>
        ///自定义11计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_11")]
        Custom11 = 16,
        /// <summary>
        ///自定义12计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_12")]
        [EnumMember]
        Custom12 = 17,
        /// <summary>
        /// 自定义13计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_13")]
        Custom13 = 18,
        /// <summary>
        ///  自定义14计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_14")]
        [EnumMember]
        Custom14 = 19,
        /// <summary>
        /// 自定义15计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_15")]
        [EnumMember]
        Custom15 = 20,
        /// <summary>
        ///  自定义16计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_16")]
        Custom16 = 21,
        /// <summary>
        ///  自定义17计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_17")]
        [EnumMember]
        Custom17 = 22,
        /// <summary>
        ///  自定义18计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_18")]
        [EnumMember]
        Custom18 = 23,
        /// <summary>
        ///  自定义19计数规则ID
        /// </summary>
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_19")]
        [EnumMember]
        Custom19 = 24,
        /// <summary>
        ///  自定义20计数规则ID
        /// </summary>
        [EnumMember]
        [RefGroupTypeGroup(RefGroupTypeGroup.Custom, "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_20")]
        Custom20 = 25,
    }
}

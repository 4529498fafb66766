/*
 * Fields that accept shortcut-code input; every value is pinned explicitly from 0 to 11, so
 * reordering members keeps their numbers, and None = 0 is both the default and the no-field value.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 快捷码的输入字段
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum ShortcutField
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Department = 1,
        [EnumMember]
        PatientArea = 2,
        [EnumMember]
        PatientType = 3,
        [EnumMember]
        SpecimenType = 4,
        [EnumMember]
        Remark = 5,
        [EnumMember]
        ChargeType = 6,
        [EnumMember]
        Sender = 7,
        [EnumMember]
        Gender = 8,
        [EnumMember]
        AgeUnit = 9,
        [EnumMember]
        BedNo = 10,
        [EnumMember]
        Diagnosis = 11,
    }
}

/*
 * Identifies sample list columns, one member per field; declaration order sets each integer value,
 * so inserting a member shifts every later one, e.g. Flag, currently 9.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 样本列信息类型
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum SampleListCol
    {
        [EnumMember]
        SampleState,
        [EnumMember]
        SampleId,
        [EnumMember]
        SerialNo,
        [EnumMember]
        PatientName,
        [EnumMember]
        AnimalType,
        [EnumMember]
        OwnerName,
        [EnumMember]
        TubePos,
        [EnumMember]
        SampleTime,
        [EnumMember]
        PatientID,
        [EnumMember]
        Flag
    }
}

using System.Runtime.Serialization;
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 按月查询的显示方式
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QcMonthDisplayType
    {
        //质控品
        [EnumMember]
        Lot = 0,
        //质控月
        [EnumMember]
        Month = 1
    }
}

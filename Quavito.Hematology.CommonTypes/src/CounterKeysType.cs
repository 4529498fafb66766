using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 计数器按键类型
    /// </summary>
    [DataContract(Name = "CounterKeysType", Namespace = "http://hemalab.example/")]
    public enum CounterKeysType
    {
        /// <summary>
        /// 小键盘输入按键(0-9 .)
        /// </summary>
        [EnumMember]
        NumPadKeys = 0,

        /// <summary>
        /// 功能按键
        /// </summary>
        [EnumMember]
        FuncKeys = 1
    }
}

/*
 * Outcome codes for reading an mqi file; None is the zero default, so an unset result is distinct
 * from both Success and every failure code.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// mqi文件读取结果
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum ResultState
    {
        [EnumMember]
        None,
        [EnumMember]
        Success,
        [EnumMember]
        NotSupportedReadMqiMachine, //机型不对
        [EnumMember]
        NullMqiFile, //文件为空
        [EnumMember]
        NotMatchMachine //不匹配的文件，后缀对，但内容不匹配，如一个boa文件的内容
    }
}

using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 打印纸张类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum PrintPaper
    {
        /// <summary>
        /// 210mm*297mm（8.27 in X 11.69 in）
        /// </summary>
        [EnumMember]
        A4,

        /// <summary>
        /// 816*1054 像素(8.5*11)
        /// </summary>
        [EnumMember]
        Letter
    }

}

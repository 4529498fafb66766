/*
 * How the QC chart is drawn: Single (0) plots one parameter and Multi (1) plots several.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控图绘制方式-单参数 - 多参数
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCGraphDrawType
    {
        [EnumMember]
        Single = 0,
        [EnumMember]
        Multi = 1
    }
}

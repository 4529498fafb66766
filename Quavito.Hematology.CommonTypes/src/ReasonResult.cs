/*
 * Pairs a yes/no result with a text reason; Empty gives false with an empty reason, while
 * default(ReasonResult) has a null Reason.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 因素查询结果，返回true/false及相关的原因描述；
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public struct ReasonResult
    {
        /// <summary>
        /// 结果
        /// </summary>
        [DataMember]
        public bool Result;
        /// <summary>
        /// 原因正文
        /// </summary>
        [DataMember]
        public string Reason;

        /// <summary>
        /// 获取一个空的定义
        /// </summary>
        public static ReasonResult Empty { get { return new ReasonResult() { Result = false, Reason = string.Empty }; } }

        public override string ToString()
        {
            // A null Reason formats as empty text, so default and Empty print alike.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "ReasonResult(Result={0}, Reason={1})", Result, Reason);
        }
    }
}

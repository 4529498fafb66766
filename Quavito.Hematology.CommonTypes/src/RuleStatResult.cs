using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Rule 统计查询结果。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class RuleStatResult
    {
        #region ctor

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="id">规则 Id。</param>
        public RuleStatResult(String id)
        {
            // Every property carries [DataMember] under the [DataContract] type, so
            // DataContractSerializer writes all of them, and a received instance holds the
            // sent values.
            RuleId = id;
        }

        #endregion

        #region Parameter

        /// <summary>
        /// 规则Id。
        /// </summary>
        [DataMember]
        public String RuleId { get; private set; }

        /// <summary>
        /// 运行结果。
        /// </summary>
        [DataMember]
        public RunResult Result { get; set; }

        /// <summary>
        /// 运行结果相同的数量。
        /// </summary>
        [DataMember]
        public long Count { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// 返回表示当前 object 的字符串。
        /// </summary>
        /// <returns>表示字符串。</returns>
        public override string ToString()
        {
            // InvariantCulture keeps the text identical regardless of locale.
            return String.Format(CultureInfo.InvariantCulture, "RuleStatResult(RuleId = {0}, Result = {1}, Count = {2})", RuleId, Result, Count);
        }

        #endregion
    }
}

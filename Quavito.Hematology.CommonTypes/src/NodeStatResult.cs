using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Node 统计查询结果。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class NodeStatResult
    {
        #region ctor

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="nodeid">序列 Id。</param>
        /// <param name="result">运行结果。</param>
        /// <param name="count">运行结果相同的数量。</param>
        public NodeStatResult(String nodeid, RunResult result, long count)
        {
            NodeId = nodeid;
            Result = result;
            Count = count;
        }

        #endregion

        #region Parameter

        /// <summary>
        /// 历史序列 Id。
        /// </summary>
        [DataMember]
        public String NodeId { get; private set; }

        /// <summary>
        /// 运行结果。
        /// </summary>
        [DataMember]
        public RunResult Result { get; private set; }

        /// <summary>
        /// 运行结果相同的数量。
        /// </summary>
        [DataMember]
        public long Count { get; private set; }

        #endregion

        #region methods

        /// <summary>
        /// 返回表示当前 object 的字符串。
        /// </summary>
        /// <returns>表示字符串。</returns>
        public override string ToString()
        {
            // InvariantCulture keeps the text identical across machine locales.
            return String.Format(CultureInfo.InvariantCulture, "NodeStatResult(NodeId = {0}, Result = {1}, Count = {2})", NodeId, Result, Count);
        }

        #endregion
    }
}

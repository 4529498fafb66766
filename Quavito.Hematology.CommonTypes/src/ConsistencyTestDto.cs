/*
 * One instrument's tests: the current test's key, analysis info per test and result lists per
 * test. GetCurrentTargetResult reads Results under CurTest.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 结果核对测试
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyTestDto
    {
        public ConsistencyTestDto()
        {
            // CurTest starts empty, so no Results key matches it until it is set.
            CurTest = string.Empty;
            AnalyseInfos = new Dictionary<string, ConsistencyTestAnalyseInfo>();
            Results = new Dictionary<string, List<ConsistencyParamComputeResult>>();
        }

        /// <summary>
        /// 参与质控的Test
        /// </summary>
        [DataMember]
        public string CurTest { get; set; }

        /// <summary>
        /// 核对期望分析的Tests
        /// </summary>
        [DataMember]
        public Dictionary<string, ConsistencyTestAnalyseInfo> AnalyseInfos { get; set; }

        /// <summary>
        /// 每个Test的结果
        /// </summary>
        [DataMember]
        public Dictionary<string, List<ConsistencyParamComputeResult>> Results { get; set; }
    }
}

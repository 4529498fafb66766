/*
 * Holds an analysis time and tester name for one test; both are plain settable properties.
 */
using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 校准关联的某个Test的分析信息
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyTestAnalyseInfo
    {
        public ConsistencyTestAnalyseInfo()
        {
            // Defaults are DateTime.MinValue and an empty tester name, never null.
            AnalysisTime = DateTime.MinValue;
            Tester = string.Empty;
        }

        /// <summary>
        /// 分析时间
        /// </summary>
         [DataMember]
        public DateTime AnalysisTime { get; set; }

        /// <summary>
        /// 检测员
        /// </summary>
         [DataMember]
        public string Tester { get; set; }
    }
}

/*
 * A sample with its test data keyed by instrument serial number and a list of per-parameter mean
 * results. GetCurrentTargetResult picks where a parameter's target comes from. For the means type
 * it searches MeanResults. Otherwise it follows the named instrument's TestData entry to that
 * entry's CurTest results. Every miss gives null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 结果核对样本(含多个测试)
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencySampleDto
    {
        /// <summary>
        /// Collections start empty rather than null, so lookups work on a new instance.
        /// </summary>
        public ConsistencySampleDto()
        {
            Identifier = string.Empty;
            SampleID = string.Empty;
            AnalysisTime = DateTime.MinValue;
            TestData = new Dictionary<string, ConsistencyTestDto>();
            MeanResults = new List<ConsistencyParamComputeResult>();
        }

        /// <summary>
        /// 样本Identifier
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// 样本编号：不可为空
        /// </summary>
        [DataMember]
        public string SampleID { get; set; }

        /// <summary>
        /// 校准分析时间
        /// </summary>
        [DataMember]
        public DateTime AnalysisTime { get; set; }

        /// <summary>
        /// 结果核对测试数据
        /// K:仪器序列号
        /// </summary>
        [DataMember]
        public Dictionary<string, ConsistencyTestDto> TestData { get; set; }

        /// <summary>
        /// 样本中所有测试的同一参数平均值集合
        /// </summary>
        [DataMember]
        public List<ConsistencyParamComputeResult> MeanResults { get; set; }
        
        /// <summary>
        /// 根据质控组目标值设定获取当前样本相应的目标值。
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="valueType">目标值设定类型</param>
        /// <param name="targetIvd">质控组目标值来源仪器序列号（仅在目标值设定类型为IvdValue时有效）</param>
        /// <returns>校准样本中的对应参数值</returns>
        public ConsistencyParamComputeResult GetCurrentTargetResult(string paramName, TargetValueType valueType, string targetIvd)
        {
            // An empty parameter name or no target type means there is no target to find.
            if (string.IsNullOrEmpty(paramName) ||
                valueType == TargetValueType.None)
            {
                return null;
            }

            // In the means case, targetIvd is ignored.
            if (valueType == TargetValueType.IvdsMeanValue)
            {
                return this.MeanResults.FirstOrDefault(p => p.ParamName == paramName);
            }

            // Every other non-None type is treated as a lookup by instrument serial number, so a
            // missing or unknown serial gives null.
            if (string.IsNullOrEmpty(targetIvd) || !this.TestData.ContainsKey(targetIvd))
            {
                return null;
            }

            ConsistencyTestDto testDto = this.TestData[targetIvd];
            string curTest = testDto.CurTest;
            // CurTest picks which of the instrument's tests supplies the target; if that test has
            // no results entry, the result is null.
            if (!testDto.Results.ContainsKey(curTest))
            {
                return null;
            }

            // The first result with a matching ParamName is returned, or null if there is none.
            return testDto.Results[curTest].FirstOrDefault(p => p.ParamName == paramName);
        }
    }
}

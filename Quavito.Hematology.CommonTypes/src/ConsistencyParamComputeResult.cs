/*
 * Carries one parameter's computed result: the value plus its bounds, range type, deviation, unit,
 * alarm and offset. The class has no logic; both constructors only assign. ConsistencySampleDto
 * and ConsistencyTestDto hold lists of these, which are searched by ParamName.
 */
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数计算后的结果
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyParamComputeResult
    {
        public ConsistencyParamComputeResult()
        {
            // The default constructor sets every member explicitly: empty strings, null numbers
            // and the None enum members.
            ParamName = string.Empty;
            // Result is typed object, so it can hold any boxed value or null, and readers must
            // cast it.
            Result = null;
            Low = null;
            Upper = null;
            ComputeResultSectionRangeType = ParamComputeResultSectionRangeType.None;
            Deviation = null;
            // Deviation defaults to the absolute type, unlike a range section's offset, which
            // defaults to percent.
            DeviationType = OffsetType.AbsoluteVal;
            Unit = string.Empty;
            Alaram = HighLowAlaram.None;
            OffSetValue = null;
        }

        /// <summary>
        /// No argument is checked; nulls and any enum values are stored as passed.
        /// </summary>
        public ConsistencyParamComputeResult(string paramName, object result, double? low, double? upper,
            ParamComputeResultSectionRangeType computeResultSectionRangeType, double? deviation, OffsetType deviationType, string unit, HighLowAlaram alarm, double? offSetValue)
        {
            this.ParamName = paramName;
            this.Result = result;
            this.Low = low;
            this.Upper = upper;
            this.ComputeResultSectionRangeType = computeResultSectionRangeType;
            this.Deviation = deviation;
            this.DeviationType = deviationType;
            this.Unit = unit;
            this.Alaram = alarm;
            this.OffSetValue = offSetValue;
        }

        /// <summary>
        /// 参数名称
        /// </summary>
        [DataMember]
        public string ParamName { get; set; }

        /// <summary>
        /// 参数结果值
        /// </summary>
         [DataMember]
        public object Result { get; set; }

        /// <summary>
        /// 参数偏差
        /// </summary>
         [DataMember]
        public double? Deviation { get; set; }

        /// <summary>
        /// 参数正常范围下限值
        /// </summary>
         [DataMember]
        public double? Low { get; set; }


        /// <summary>
        /// 参数正常范围上限值
        /// </summary>
         [DataMember]
        public double? Upper { get; set; }


        /// <summary>
        /// 参数正常范围类型
        /// </summary>
         [DataMember]
        public ParamComputeResultSectionRangeType ComputeResultSectionRangeType { get; set; }

        /// <summary>
        /// 参数偏差类型
        /// </summary>
         [DataMember]
        public OffsetType DeviationType { get; set; }


        /// <summary>
        /// 参数单位
        /// </summary>
         [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// 参数报警标致
        /// </summary>
         [DataMember]
        public HighLowAlaram Alaram { get; set; }


        /// <summary>
        /// 参数正常范围百分比
        /// </summary>
         [DataMember]
        public double? OffSetValue { get; set; }
    }
}

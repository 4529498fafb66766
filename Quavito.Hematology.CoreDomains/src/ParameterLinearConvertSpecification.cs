/*
 * Holds one linear conversion rule as plain mutable data: the source and target parameter names,
 * their units, a factor and an offset. Nothing is calculated here; the class only stores the six
 * values. They are set either all at once through the six-argument constructor or one by one
 * through properties after the parameterless constructor. Every field starts as an empty string or
 * 0.0, so a rule that is created and never filled carries a zero factor and zero offset.
 */
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 线性转换规则【计算公式：原参数值*幂因子+补偿值=目标参数值】
    /// </summary>
    internal class ParameterLinearConvertSpecification
    {
        /// <summary>
        /// 原参数名称
        /// </summary>
        public string SourceParameter
        {
            get { return sourceParameter; }
            set { sourceParameter = value; }
        }
        /// <summary>
        /// 目标参数名称
        /// </summary>
        public string TargetParameter
        {
            get { return targetParameter; }
            set { targetParameter = value; }
        }
        /// <summary>
        /// 幂因子
        /// </summary>
        public double PowerFactor
        {
            get { return powerFactor; }
            set { powerFactor = value; }
        }
        /// <summary>
        /// 补偿值
        /// </summary>
        public double Compensate
        {
            get { return compensate; }
            set { compensate = value; }
        }
        /// <summary>
        /// 原单位
        /// </summary>
        public string SourceUnit
        {
            get { return sourceUnit; }
            set { sourceUnit = value; }
        }
        /// <summary>
        /// 目标单位
        /// </summary>
        public string TargetUnit
        {
            get { return targetUnit; }
            set { targetUnit = value; }
        }

        #region 字段

        private string sourceParameter = string.Empty;
        private string targetParameter = string.Empty;
        /// <summary>
        /// Defaults to 0.0, so under the class summary's formula an unset factor maps every source
        /// value to Compensate alone; for example, 7 * 0 + 3 = 3.
        /// </summary>
        private double powerFactor = 0.0d;
        /// <summary>
        /// Example under the summary's formula: with PowerFactor 10 and Compensate 2, a source
        /// value of 5 gives 5 * 10 + 2 = 52.
        /// </summary>
        private double compensate = 0.0d;
        private string sourceUnit = string.Empty;
        private string targetUnit = string.Empty;
        
        #endregion

        #region 构造

        /// <summary>
        /// 无参构造
        /// </summary>
        public ParameterLinearConvertSpecification()
        {
        }
        /// <summary>
        /// 主构造
        /// </summary>
        /// <param name="sourceParameter"></param>
        /// <param name="targetParameter"></param>
        /// <param name="powerFactor"></param>
        /// <param name="compensate"></param>
        /// <param name="sourceUnit"></param>
        /// <param name="targetUnit"></param>
        public ParameterLinearConvertSpecification(string sourceParameter, string targetParameter,
            double powerFactor, double compensate, string sourceUnit, string targetUnit)
        {
            // Arguments are stored exactly as given, with no null or range check, so a null name
            // or unit passed here replaces the empty-string default.
            this.sourceParameter = sourceParameter;
            this.targetParameter = targetParameter;
            this.powerFactor = powerFactor;
            this.compensate = compensate;
            this.sourceUnit = sourceUnit;
            this.targetUnit = targetUnit;
        }
        #endregion
    }
}

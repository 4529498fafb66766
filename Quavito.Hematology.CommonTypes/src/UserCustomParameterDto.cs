namespace Quavito.Hematology.CommonTypes
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 自定义参数Dto
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class UserCustomParameterDto
    {
        #region 成员变量

        /// <summary>
        /// 参数名称
        /// </summary>
        private string paramName = string.Empty;

        /// <summary>
        /// 参数公式
        /// </summary>
        private string formula = string.Empty;

        /// <summary>
        /// 参数下限
        /// </summary>
        private double? lowLimit;

        /// <summary>
        /// 参数上限
        /// </summary>
        private double? highLimit;

        /// <summary>
        /// 参数单位
        /// </summary>
        private string unit = string.Empty;

        /// <summary>
        /// 参数小数位数
        /// </summary>
        private int precision = 4;

        /// <summary>
        /// 参数是否有效
        /// </summary>
        private bool isUse = true;

        #endregion 成员变量

        #region 构造方法

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCustomParameterDto" /> class.
        /// </summary>
        public UserCustomParameterDto()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCustomParameterDto" /> class.
        /// </summary>
        /// <param name="srcParamName">源参数名称</param>
        /// <param name="srcFormula">源参数公式</param>
        /// <param name="srcLowLimit">源参数下限</param>
        /// <param name="srcHighLimit">源参数上限</param>
        /// <param name="srcUnit">源参数单位</param>
        /// <param name="srcPrecision">源参数精度</param>
        /// <param name="srcIsUse">源参数有效性</param>
        public UserCustomParameterDto(string srcParamName, string srcFormula, double? srcLowLimit, double? srcHighLimit, string srcUnit, int srcPrecision, bool srcIsUse)
        {
            // Values are stored as given, so a null name, formula or unit stays null here, unlike
            // the empty strings the field initializers give.
            this.paramName = srcParamName;
            this.formula = srcFormula;
            this.lowLimit = srcLowLimit;
            this.highLimit = srcHighLimit;
            this.unit = srcUnit;
            this.precision = srcPrecision;
            this.isUse = srcIsUse;
        }

        #endregion 构造方法

        #region 公开属性

        /// <summary>
        /// 参数名称
        /// </summary>
        /// <returns>参数名称</returns>
        [DataMember]
        public string ParamName
        {
            get
            {
                return this.paramName;
            }

            set
            {
                this.paramName = value;
            }
        }

        /// <summary>
        /// 参数公式
        /// </summary>
        /// <returns>参数公式</returns>
        [DataMember]
        public string Formula
        {
            get
            {
                // Holds the formula text written by
                // CustomParamExpressionTranslator.ReadFormulaExpression, which
                // UserCustomParameterDefinition.FromDto parses back.
                return this.formula;
            }

            set
            {
                this.formula = value;
            }
        }

        /// <summary>
        /// 参数下限
        /// </summary>
        /// <returns>参数下限</returns>
        [DataMember]
        public double? LowLimit
        {
            get
            {
                // Null means no lower limit and travels as null. In the config store the same case
                // is an empty string.
                return this.lowLimit;
            }

            set
            {
                this.lowLimit = value;
            }
        }

        /// <summary>
        /// 参数上限
        /// </summary>
        /// <returns>参数上限</returns>
        [DataMember]
        public double? HighLimit
        {
            get
            {
                return this.highLimit;
            }

            set
            {
                this.highLimit = value;
            }
        }

        /// <summary>
        /// 参数单位
        /// </summary>
        /// <returns>参数单位</returns>
        [DataMember]
        public string Unit
        {
            get
            {
                return this.unit;
            }

            set
            {
                this.unit = value;
            }
        }

        /// <summary>
        /// 参数精度
        /// </summary>
        /// <returns>参数精度</returns>
        [DataMember]
        public int Precision
        {
            get
            {
                // DataContractSerializer does not run field initializers when it deserializes, so
                // a message without this member gives 0 here, not 4.
                return this.precision;
            }

            set
            {
                this.precision = value;
            }
        }

        /// <summary>
        /// 参数是否有效
        /// </summary>
        /// <returns>参数是否有效</returns>
        [DataMember]
        public bool IsUse
        {
            get
            {
                // For the same reason, a message without this member gives false, not the
                // initializer value true.
                return this.isUse;
            }

            set
            {
                this.isUse = value;
            }
        }

        #endregion 公开属性
    }
}

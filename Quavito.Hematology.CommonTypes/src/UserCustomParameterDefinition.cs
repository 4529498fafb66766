namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 自定义参数的定义
    /// </summary>
    public class UserCustomParameterDefinition : IConfigData, ICloneable, IEquatable<UserCustomParameterDefinition>
    {
        /// <summary>
        /// 字段名列表
        /// </summary>
        private static string[] fieldmap = new string[] { "ParamName", "LowLimit", "HighLimit", "Unit", "Precision", "IsUse", "Formula" };

        /// <summary>
        /// 配置文件模板
        /// </summary>
        private readonly string templateName = "UserCustomParamItem";

        #region 成员变量

        /// <summary>
        /// 参数名称
        /// </summary>
        private string paramName = string.Empty;

        /// <summary>
        /// 公式
        /// </summary>
        private IList<ExpressionElement> formula;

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
        /// Initializes a new instance of the <see cref="UserCustomParameterDefinition" /> class.
        /// </summary>
        public UserCustomParameterDefinition()
        {
            // Starts with an empty formula so ToStoreObject can iterate it and ToConfigObject can
            // call Clear on it straight away.
            this.formula = new List<ExpressionElement>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCustomParameterDefinition" /> class.
        /// </summary>
        /// <param name="srcParamName">源名称</param>
        /// <param name="srcFormula">源公式</param>
        /// <param name="srcLowLimit">源参考值下限</param>
        /// <param name="srcHighLimit">源参考值上限</param>
        /// <param name="srcUnit">源单位</param>
        /// <param name="srcPrecision">源精度</param>
        /// <param name="srcIsUse">源是否有效</param>
        public UserCustomParameterDefinition(string srcParamName, IList<ExpressionElement> srcFormula, double? srcLowLimit, double? srcHighLimit, string srcUnit, int srcPrecision, bool srcIsUse)
        {
            this.paramName = srcParamName;
            // A null formula becomes an empty list. Any other list is kept by reference, so later
            // changes by the caller show up here, and Clone relies on this constructor.
            this.formula = srcFormula == null ? new List<ExpressionElement>() : srcFormula;
            this.lowLimit = srcLowLimit;
            this.highLimit = srcHighLimit;
            this.unit = srcUnit;
            this.precision = srcPrecision;
            this.isUse = srcIsUse;
        }

        #endregion 构造方法

        #region 公开属性

        /// <summary>
        /// 配置文件模板
        /// </summary>
        /// <returns>配置文件模板</returns>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        /// <summary>
        /// 获取或设置参数名称
        /// </summary>
        /// <returns>参数名称</returns>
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
        /// 获取或设置公式
        /// </summary>
        /// <returns>公式</returns>
        public IList<ExpressionElement> Formula
        {
            get
            {
                return this.formula;
            }

            set
            {
                this.formula = value;
            }
        }

        /// <summary>
        /// 获取或设置参数下限
        /// </summary>
        /// <returns>参数下限</returns>
        public double? LowLimit
        {
            get
            {
                return this.lowLimit;
            }

            set
            {
                this.lowLimit = value;
            }
        }

        /// <summary>
        /// 获取或设置参数上限
        /// </summary>
        /// <returns>参数上限</returns>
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
        /// 获取或设置参数单位
        /// </summary>
        /// <returns>参数单位</returns>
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
        /// 获取或设置参数精度
        /// </summary>
        /// <returns>参数精度</returns>
        public int Precision
        {
            get
            {
                return this.precision;
            }

            set
            {
                this.precision = value;
            }
        }

        /// <summary>
        /// 获取或设置参数是否有效
        /// </summary>
        /// <returns>参数是否有效</returns>
        public bool IsUse
        {
            get
            {
                return this.isUse;
            }

            set
            {
                this.isUse = value;
            }
        }

        #endregion 公开属性

        #region 公开方法

        /// <summary>
        /// 重载等号运算符，以支持对象比较
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较是否相等</returns>
        public static bool operator ==(UserCustomParameterDefinition obj1, UserCustomParameterDefinition obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载不等号运算符，以支持对象比较
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较是否不等</returns>
        public static bool operator !=(UserCustomParameterDefinition obj1, UserCustomParameterDefinition obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 转为Dto对象
        /// </summary>
        /// <param name="customParam">用户自定义参数</param>
        /// <returns>Dto对象</returns>
        public static UserCustomParameterDto ToDto(UserCustomParameterDefinition customParam)
        {
            // A null definition maps to a null DTO, and UserCustomParamConfig.ToDto adds that null
            // to its list unchanged.
            if (customParam == null)
            {
                return null;
            }

            // The DTO carries the formula as one string, and FromDto turns it back into elements
            // with GenerateFormulaExpression.
            string formula = CustomParamExpressionTranslator.ReadFormulaExpression(customParam.Formula);
            UserCustomParameterDto customParamDto = new UserCustomParameterDto(customParam.ParamName, formula, customParam.LowLimit, customParam.HighLimit, customParam.Unit, customParam.Precision, customParam.IsUse);

            return customParamDto;
        }

        /// <summary>
        /// 转为对象
        /// </summary>
        /// <param name="dto">Dto对象</param>
        /// <returns>用户自定义参数</returns>
        public static UserCustomParameterDefinition FromDto(UserCustomParameterDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // Whatever list the translator returns goes to the constructor, where null becomes an
            // empty formula.
            IList<ExpressionElement> formula = CustomParamExpressionTranslator.GenerateFormulaExpression(dto.Formula);
            UserCustomParameterDefinition customParam = new UserCustomParameterDefinition(dto.ParamName, formula, dto.LowLimit, dto.HighLimit, dto.Unit, dto.Precision, dto.IsUse);

            return customParam;
        }

        /// <summary>
        /// 转换为库存储对象的方法
        /// </summary>
        /// <returns>存储对象</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            // Keys come from fieldmap by index, so ToConfigObject must read the same index for
            // each field.
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject[fieldmap[0]] = new ConfigNode(this.paramName);
            // A missing limit is stored as an empty string. ToConfigObject reads that back as null
            // because parsing fails.
            storeObject[fieldmap[1]] = new ConfigNode(this.lowLimit == null ? string.Empty : CfgConverter.ToString(this.lowLimit.Value));
            storeObject[fieldmap[2]] = new ConfigNode(this.highLimit == null ? string.Empty : CfgConverter.ToString(this.highLimit.Value));
            storeObject[fieldmap[3]] = new ConfigNode(this.unit);
            storeObject[fieldmap[4]] = new ConfigNode(CfgConverter.ToString(this.precision));
            storeObject[fieldmap[5]] = new ConfigNode(CfgConverter.ToString(this.isUse));
            // The formula is an array node. A blank element's store object is set as its describe
            // node, and one embedded node per element follows.
            storeObject.Add(fieldmap[6], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObject[fieldmap[6]].ArrayDescribeNode = new ConfigNode(new ExpressionElement().ToStoreObject());

            // Elements are written in list order. Equals compares formulas by order, so the order
            // must survive a save and load.
            foreach (ExpressionElement var in this.formula)
            {
                storeObject[fieldmap[6]].ArrayNode.Add(new ConfigNode(var.ToStoreObject()));
            }

            return storeObject;
        }

        /// <summary>
        /// 转换为配置对象的方法
        /// </summary>
        /// <param name="storeObject">存储对象</param>
        /// <returns>是否成功</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Each field is read under the same fieldmap index ToStoreObject wrote it under.
            this.paramName = storeObject[fieldmap[0]].ValueNode;

            double d = 0;
            // Parsing uses the invariant culture with NumberStyles.Any. "" or text that is not a
            // number gives null, "3.5" gives 3.5 and "1,000" gives 1000.
            this.lowLimit = double.TryParse(storeObject[fieldmap[1]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : (double?)null;
            d = 0;
            this.highLimit = double.TryParse(storeObject[fieldmap[2]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : (double?)null;
           
            this.unit = storeObject[fieldmap[3]].ValueNode;
            // Passes 1 here, and false for isUse below, to CfgConverter.To, not the field
            // initializers 4 and true.
            this.precision = CfgConverter.To(storeObject[fieldmap[4]].ValueNode, 1);
            this.isUse = CfgConverter.To(storeObject[fieldmap[5]].ValueNode, false);

            // Clears the list in place, so every object sharing it, such as the caller of the
            // full constructor, loses its formula too.
            this.formula.Clear();
            foreach (ConfigNode node in storeObject[fieldmap[6]].ArrayNode)
            {
                ExpressionElement element = new ExpressionElement();
                if (!element.ToConfigObject(node.EmbedNode))
                {
                    // Returns at the first element that fails. The fields read above are already
                    // overwritten, and the formula holds only the elements before the failing one.
                    return false;
                }

                this.formula.Add(element);
            }

            return true;
        }

        /// <summary>
        /// Copy of this object; the formula list is copied
        /// </summary>
        /// <returns>A new cloned object</returns>
        public object Clone()
        {
            // The clone gets its own list, so ToConfigObject on either copy leaves the other's
            // formula alone.
            UserCustomParameterDefinition ret = new UserCustomParameterDefinition(this.paramName, this.formula == null ? null : new List<ExpressionElement>(this.formula), this.lowLimit, this.highLimit, this.unit, this.precision, this.isUse);
            
            return ret;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>A value indicating whether this object rear is equal to the current object</returns>
        public bool Equals(UserCustomParameterDefinition other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Limits compare as nullable values, so null equals only null and never 0. Formulas
            // must match element by element in the same order.
            if (this.paramName == other.paramName
                && CollectionAdditory.OrderEqualsIncludingNull(this.formula, other.formula)
                && this.lowLimit == other.lowLimit
                && this.highLimit == other.highLimit
                && this.unit == other.unit
                && this.precision == other.precision
                && this.isUse == other.isUse)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>A value indicating whether this object rear is equal to the current object</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as UserCustomParameterDefinition);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            // Only the name feeds the hash, which stays consistent with Equals because equal
            // objects share their name. A null name makes this throw.
            return this.paramName.GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A String that represents the current object.</returns>
        public override string ToString()
        {
            // The formula is shown as each element's ToString joined with "+".
            String strRet = string.Format(
                  CultureInfo.CurrentCulture,
                  "UserCustomParameterDefinition(ParamName={0}, Formula={1}, LowLimit={2}, HighLimit={3}, Unit={4}, Precision={5}, IsUse={6})",
                  this.paramName,
                  string.Join("+", this.formula),
                  this.lowLimit,
                  this.highLimit,
                  this.unit,
                  this.precision,
                  this.isUse);

            return strRet;
        }

        #endregion 公开方法
    }
}

/*
 * Holds one computed parameter: its name, result, unit, reference limits, decimal places, status
 * and formula, with value equality, cloning and display formatting. The limits start at
 * ParamConstValues.Instance.EmptyParamValue, the same marker that FormatParamValue renders as
 * empty text. FindRelatedInstrumentParam scans the formula for bracketed names and resolves each
 * through ExpressionVariableWords.GetsParamName, giving the parameters the formula depends on. The
 * == and != operators go through ObjectHelper.Equals, Equals compares all eight values, and
 * GetHashCode uses the name alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 描述计算参数对象
    /// </summary>
    public class CustomParamObject : ICloneable, IEquatable<CustomParamObject>
    {
        private string paramName = string.Empty;
        /// <summary>
        /// Typed as object so it can hold a double or some other value such as text;
        /// FormatParamValue and Equals both allow for either.
        /// </summary>
        private object result;        
        private string unit = string.Empty;
        /// <summary>
        /// Both limits stay at the empty marker until a constructor or setter gives them a real
        /// value.
        /// </summary>
        private double high = ParamConstValues.Instance.EmptyParamValue;
        private double low = ParamConstValues.Instance.EmptyParamValue;
        /// <summary>
        /// Number of decimal places used when formatting; FormatParamValue treats a negative value
        /// as unknown precision.
        /// </summary>
        private int precision;
        private ParamObjectStatus status;
        private string formula = string.Empty;

        /// <summary>
        /// 初始化CustomParamObject类的新实例
        /// </summary>
        public CustomParamObject()
        {
        }

        /// <summary>
        /// 初始化CustomParamObject类的新实例
        /// </summary>
        /// <param name="srcName">参数名</param>
        /// <param name="srcResult">结果</param>
        /// <param name="srcUnit">单位</param>
        /// <param name="srcHigh">参考值上限</param>
        /// <param name="srcLow">参考值下限</param>
        /// <param name="srcPrecision">小数位</param>
        /// <param name="srcStatus">参数状态</param>
        /// <param name="srcFormula">公式</param>
        public CustomParamObject(string srcName, object srcResult, string srcUnit, double srcHigh, double srcLow,
                                 int srcPrecision, ParamObjectStatus srcStatus,string srcFormula)
        {
            // Arguments are stored as given, with no checks, so null strings passed here replace
            // the empty-string defaults that the parameterless constructor keeps.
            paramName = srcName;
            result = srcResult;            
            unit = srcUnit;
            high = srcHigh;
            low = srcLow;
            precision = srcPrecision;
            status = srcStatus;
            formula = srcFormula;
        }

        #region 属性和事件

        /// <summary>
        /// 获取/设置ParamName
        /// </summary>
        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }       

        /// <summary>
        /// 获取/设置Result
        /// </summary>
        public object Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// 获取/设置Unit
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// 获取/设置High
        /// </summary>
        public double HighLimit
        {
            get { return high; }
            set { high = value; }
        }

        /// <summary>
        /// 获取/设置Low
        /// </summary>
        public double LowLimit
        {
            get { return low; }
            set { low = value; }
        }

        /// <summary>
        /// 获取/设置Precision
        /// </summary>
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        /// <summary>
        /// 获取/设置Status
        /// </summary>
        public ParamObjectStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 获取/设置Formula
        /// </summary>
        public string Formula
        {
            get { return formula; }
            set { formula = value; }
        }

        #endregion

        #region IComparable Support
        /// <summary>
        /// 重载运算符==
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns>相等返回true，否则返回false</returns>
        public static bool operator ==(CustomParamObject obj1, CustomParamObject obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载运算符!=
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns>不相等返回true，否则返回false</returns>
        public static bool operator !=(CustomParamObject obj1, CustomParamObject obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion
        /// <summary>
        /// 格式化参数值
        /// </summary>
        /// <param name="val">参数值</param>
        /// <param name="digit">小数位</param>
        /// <returns>格式化后的字符串</returns>
        public static string FormatParamValue(object val, int digit)
        {
            // A null value formats as empty text rather than throwing.
            if (val == null)
            {
                return string.Empty;
            }

            // Only a boxed double gets precision formatting; any other type, such as text or a
            // boxed int, is returned through its own ToString.
            if (!(val is double))
            {
                return val.ToString();
            }

            double dVal = (double)val;
            // An exact match with the empty marker means there is no result, so nothing is shown.
            if (dVal == ParamConstValues.Instance.EmptyParamValue)
            {
                return string.Empty;
            }

            // A negative digit count skips fixed-point formatting and uses the culture's default
            // number text.
            if (digit < 0)
            {
                // 未获取到参数精度，则以系统缺省格式返回
                return dVal.ToString(CultureInfo.CurrentCulture);
            }

            // 格式化小数点
            string fDigit = string.Format(CultureInfo.InvariantCulture, "F{0}", digit);
            // The format string is built invariantly but applied with the current culture, so the
            // decimal separator follows the user's locale; for example 3.14159 with digit 2
            // becomes "F2" and renders as 3.14, and with digit 0 as 3.
            return dVal.ToString(fDigit, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 查找当前计算参数关联的仪器参数
        /// </summary>
        /// <returns>关联的仪器参数列表</returns>
        public List<string> FindRelatedInstrumentParam()
        {
            //[WBC] + ([RBC] - 3)* 0.02 +[IGR]
            if (String.IsNullOrEmpty(formula))
            {
                // No formula means the parameter depends on nothing, so an empty list is returned.
                return new List<string>();
            }
            else
            {
                try
                {
                    List<string> paramNameList = new List<string>();
                    // Matches a bracketed token made of word characters, #, %, & or -; for "[WBC]
                    // + ([RBC] - 3)* 0.02 +[IGR]" it yields [WBC], [RBC] and [IGR].
                    Regex paramRegex = new Regex(@"(\[[\w\#\%\&\-]*\])");//[wbc]
                    MatchCollection mc = paramRegex.Matches(formula);
                    foreach (Match m in mc)
                    {
                        string name = String.Empty;
                        // Strips the surrounding brackets, so "[RBC]" becomes "RBC".
                        string str=m.Value.Substring(1, m.Value.Length-2);
                        // A token is kept only if GetsParamName accepts it, and the name stored is
                        // the one it returns, which can differ from the bracket text.
                        bool bName = ExpressionVariableWords.GetsParamName(str, out name);
                        if (bName)
                        {
                            // Keeps the first occurrence in formula order and drops repeats, so
                            // "[WBC]*[WBC]" yields a single entry.
                            if (!(paramNameList.Contains(name)))
                            {
                                //去掉重复参数
                                paramNameList.Add(name);                                
                            }
                        }
                    }
                    return paramNameList;
                }
                catch (Exception ex)
                {
                    // Critical exceptions propagate; any other failure returns an empty list,
                    // which callers cannot tell apart from a formula with no references.
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                    else
                    {
                        return new List<string>();
                    }
                }
            }
        }   

        #region IClonable Members
        /// <summary>
        /// 实现IClonable的Clone方法
        /// </summary>
        /// <returns>克隆出来的当前对象的一个副本</returns>
        public object Clone()
        {
            // Built through the full constructor; the Result reference is copied as is, so a
            // reference-type result is shared between the clone and the original.
            CustomParamObject obj = new CustomParamObject(
                ParamName,
                Result, Unit,HighLimit,LowLimit,
                Precision,status,formula);
            return obj;
        }
        #endregion

        #region Implements of IEquatable
        /// <summary>
        /// 实现IEquatable的Equals方法
        /// </summary>
        /// <param name="other">相同类型的另一个对象，用于比较</param>
        /// <returns>相等返回true，否则返回false</returns>
        public bool Equals(CustomParamObject other)
        {
            // A null argument is never equal, even though the == operator takes its own path
            // through ObjectHelper.
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // Result uses object.Equals so boxed values compare by content, and the limits compare
            // with double ==.
            return ParamName == other.ParamName
                   && object.Equals(Result, other.Result)                   
                   && Unit == other.Unit
                   && HighLimit == other.HighLimit
                   && LowLimit == other.LowLimit                  
                   && Precision == other.Precision
                   && Status == other.Status
                   && Formula == other.Formula;
        }

        /// <summary>
        /// 重载Equals方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>相等返回true，否则返回false</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as CustomParamObject);
        }

        /// <summary>
        /// 重载GetHashCode方法
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // Only the name feeds the hash; this agrees with Equals because equal objects always
            // share a name.
            return ParamName.GetHashCode();
        }
        #endregion
        // End Implements of IEquatable

        /// <summary>
        /// 重写格式化字符
        /// </summary>
        /// <returns>当前对象的格式化字符串描述</returns>
        public override string ToString()
        {
            // Formats with the current culture, so the limits appear with the locale's decimal
            // separator.
            return string.Format(CultureInfo.CurrentCulture, 
                "CustomParamObject(ParamName={0}, Result={1}, Unit={2}, High={3}, Low={4}, Precision={5}, Status={6}, Formula={7})",
                paramName, result, unit, high, low, precision, status, formula);
        }
    }
}

/*
 * Holds a rule as an ID plus an ordered list of expression elements, and supplies the static
 * operators used to type-check and evaluate such expressions. Most operators come in two
 * overloads. The type overload returns the type the operation yields, with None meaning the
 * operands are rejected. The value overload builds a new ExpressionElement, or returns null when
 * an operand is missing, has the wrong type or is out of domain, so null travels upward as an
 * unknown result. And and Or can still settle from one known Bool. Numbers are compared after
 * scaling and truncation, and patient ages after converting them to hours. Persistence goes
 * through ToStoreObject and ToConfigObject, keyed by fieldmap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Quavito.Hematology.CommonTypes
{
    ///<summary>规则</summary>
    public class Rule : IConfigData, IEquatable<Rule>, ICloneable
    {
        ///<summary>模板名</summary>
        private readonly string templateName = "Rule";
        ///<summary>组件</summary>
        private List<ExpressionElement> expression;
        ///<summary>ID</summary>
        private string id = String.Empty;

        /// <summary>
        /// Leaves the ID as an empty string and the list empty. This is the state ToConfigObject
        /// fills in. After every constructor the list is non-null, which Equals, ToStoreObject and
        /// ToExpressionText rely on.
        /// </summary>
        public Rule()
        {
            expression = new List<ExpressionElement>();
        }

        public Rule(string srcID, IList<ExpressionElement> srcExpression)
        {
            // Both arguments are checked before any field is assigned, so a failed call leaves no
            // partly built rule behind.
            if (srcID == null)
            {
                throw new ArgumentNullException("srcID");
            }
            if (srcExpression == null)
            {
                throw new ArgumentNullException("srcExpression");
            }

            this.id = srcID;
            // Each element is cloned, so the rule owns its copies and later edits to the caller's
            // list or elements don't reach it. A null entry in srcExpression throws
            // NullReferenceException at the Clone call.
            this.expression = srcExpression.Select(e => (ExpressionElement)e.Clone()).ToList();
        }

        public Rule(Rule src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Clone uses this copy constructor. The id string is shared, since strings are
            // immutable, while elements are deep-cloned just as in the other constructor.
            this.id = src.id;
            this.expression = src.expression.Select(e => (ExpressionElement)e.Clone()).ToList();
        }

        #region Static Properties
        /// <summary>
        /// 获取True表达式
        /// </summary>
        public static IList<ExpressionElement> True
        {
            get
            {
                // A new one-element array is built on every read, so callers never share an
                // instance. Because it is an array, the returned IList is fixed-size: Add or
                // Remove throw NotSupportedException, though the element inside can still be
                // changed.
                var retData = new ExpressionElement[]
                {
                    new ExpressionElement(ExpressionElementType.Bool,true)
                };
                return retData;
            }
        }
        /// <summary>
        /// 获取False表达式
        /// </summary>
        public static IList<ExpressionElement> False
        {
            get
            {
                // Built anew on each read, like True, holding one Bool element whose value is
                // false.
                var retData = new ExpressionElement[]
                {
                    new ExpressionElement(ExpressionElementType.Bool,false)
                };
                return retData;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get the type name of the template
        /// </summary>
        public string TemplateName
        {
            get
            {
                // Always the constant held in templateName; there is no setter.
                return this.templateName;
            }
        }

        ///<summary>ID</summary>
        public string ID
        {
            get
            {
                return this.id;
            }

            set
            {
                // Stores the value as given. Equals, GetHashCode and ToString all read id, so
                // changing it changes how the rule compares and hashes, including while it is a
                // dictionary key or set member.
                this.id = value;
            }
        }

        /// <summary>
        /// 表达式组件
        /// </summary>
        public List<ExpressionElement> Expression
        {
            // Returns the live list, not a copy. Adding or removing through it changes this rule,
            // its equality and what ToStoreObject writes.
            get { return this.expression; }
        }
        #endregion

        /// <summary>
        /// 获取表达式的文本
        /// </summary>
        /// <param name="expression">表达式</param>
        /// <returns>表达式文本</returns>
        public static string ToExpressionText(IList<ExpressionElement> expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // Writes each element followed by one space, with Text values wrapped in double quotes
            // and every other type through ToString. For example, [Number 2, Text ab, Bool true]
            // gives 2 "ab" True with a trailing space. A null element throws
            // NullReferenceException at ele.Type.
            StringBuilder sb = new StringBuilder();
            foreach (ExpressionElement ele in expression)
            {
                var type = ele.Type;
                switch (type)
                {
                    case ExpressionElementType.Text:     /*文本*/
                        {
                            sb.AppendFormat("\"{0}\"", ele.Val);
                            break;
                        }
                    default:
                        {
                            sb.Append(ele.Val.ToString());
                            break;
                        }
                }

                sb.Append(" ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 正
        /// </summary>
        public static ExpressionElement Positive(ExpressionElement element)
        {
            if (element == null)
            {
                return null;
            }

            // Only a Number passes. The result is a new element with the same type and Val; any
            // other type, or a null element, gives null.
            if (element.Type == ExpressionElementType.Number)
            {
                return new ExpressionElement(element.Type, element.Val);
            }

            return null;
        }

        /// <summary>
        /// 正
        /// </summary>
        public static ExpressionElementType Positive(ExpressionElementType type)
        {
            // Type overloads mirror the value overloads for checking an expression before
            // evaluation: they return the result type, or None when the operand type is rejected.
            if (type == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }
            return ExpressionElementType.None;
        }

        /// <summary>
        /// 负
        /// </summary>
        public static ExpressionElement Negative(ExpressionElement element)
        {
            if (element == null)
            {
                return null;
            }

            if (element.Type == ExpressionElementType.Number)
            {
                // Val is unboxed as double. Unboxing must match the boxed type exactly, so a
                // Number whose Val holds a boxed int would throw InvalidCastException here and at
                // every other (double) cast in this class.
                return new ExpressionElement(element.Type, -(double)element.Val);
            }

            return null;
        }

        /// <summary>
        /// 负
        /// </summary>
        public static ExpressionElementType Negative(ExpressionElementType type)
        {
            if (type == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }
            return ExpressionElementType.None;
        }

        /// <summary>
        /// 包含
        /// </summary>
        public static ExpressionElement Contains(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Text && element2.Type == ExpressionElementType.Text)
            {
                // The test ignores case by lowercasing both strings with the current culture
                // before String.Contains. For example, "Blast Cells" contains "blast" gives true.
                // An empty second string always yields true.
                string str1 = ((string)element1.Val).ToLower();
                string str2 = ((string)element2.Val).ToLower();
                return new ExpressionElement(ExpressionElementType.Bool, str1.Contains(str2));
            }

            return null;
        }

        /// <summary>
        /// 包含
        /// </summary>
        public static ExpressionElementType Contains(ExpressionElementType type1, ExpressionElementType type2)
        {
            if (type1 == ExpressionElementType.Text && type2 == ExpressionElementType.Text)
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 不包含
        /// </summary>
        public static ExpressionElement Excludes(ExpressionElement element1, ExpressionElement element2)
        {
            ExpressionElement result;
            // Contains returns a new element, so flipping its Val in place changes no shared
            // element. A null from Contains, meaning a missing or non-Text operand, stays null
            // rather than becoming true.
            result = Contains(element1, element2);
            if (result == null)
            {
                return null;
            }
            else
            {
                result.Val = !(bool)(result.Val);
            }

            return result;
        }

        /// <summary>
        /// 不包含
        /// </summary>
        public static ExpressionElementType Excludes(ExpressionElementType type1, ExpressionElementType type2)
        {
            // Excludes accepts exactly the operands Contains does, so the type check is shared.
            return Contains(type1, type2);
        }

        /// <summary>
        /// LOG
        /// </summary>
        public static ExpressionElementType Log(ExpressionElementType type)
        {
            if (type == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// LOG
        /// </summary>
        public static ExpressionElement Log(ExpressionElement element)
        {
            if (element == null)
            {
                return null;
            }

            if (element.Type == ExpressionElementType.Number)
            {
                double element1 = (double)element.Val;
                // Zero and negative input return null instead of -Infinity or NaN. Otherwise the
                // result is base 10: 100 gives 2 and 0.01 gives -2.
                if (element1 <= 0)
                {
                    return null;
                }

                double result = Math.Log10(element1);
                return new ExpressionElement(ExpressionElementType.Number, result);
            }
            return null;
        }

        /// <summary>
        /// ABS
        /// </summary>
        public static ExpressionElementType Abs(ExpressionElementType type)
        {
            if (type == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// ABS
        /// </summary>
        public static ExpressionElement Abs(ExpressionElement element)
        {
            if (element == null)
            {
                return null;
            }

            if (element.Type == ExpressionElementType.Number)
            {
                // Returns a new Number holding the magnitude, so -3.5 gives 3.5.
                double paramData = Math.Abs((double)element.Val);
                return new ExpressionElement(ExpressionElementType.Number, paramData);
            }
            return null;
        }

        /// <summary>
        /// 平方根
        /// </summary>
        public static ExpressionElementType SqareRoot(ExpressionElementType type)
        {
            if (type == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 平方根
        /// </summary>
        public static ExpressionElement SqareRoot(ExpressionElement element)
        {
            if (element == null)
            {
                return null;
            }

            if (element.Type == ExpressionElementType.Number)
            {
                double element1 = (double)element.Val;
                // Negative input returns null instead of NaN. Zero is allowed and gives 0, and 16
                // gives 4.
                if (element1 < 0)
                {
                    return null;
                }

                double result = Math.Sqrt(element1);
                return new ExpressionElement(ExpressionElementType.Number, result);
            }

            return null;
        }

        /// <summary>
        /// Power
        /// </summary>
        public static ExpressionElementType Power(ExpressionElementType type1, ExpressionElementType type2)
        {
            if (type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// Power
        /// </summary>
        public static ExpressionElement Power(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                double param1 = (double)element1.Val;
                double param2 = (double)element2.Val;
                double paramData = Math.Pow(param1, param2);
                // Math.Pow yields NaN for a negative base with a non-integer exponent, so
                // Power(-8, 0.5) returns null while Power(-8, 2) returns 64. Only a NaN result is
                // turned into null here.
                if (Double.IsNaN(paramData))
                {
                    return null;
                }
                else
                {
                    return new ExpressionElement(ExpressionElementType.Number, paramData);
                }
            }

            return null;
        }

        /// <summary>
        /// 乘
        /// </summary>
        public static ExpressionElementType Multiply(ExpressionElementType type1, ExpressionElementType type2)
        {
            if (type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 乘
        /// </summary>
        public static ExpressionElement Multiply(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                // A plain product with no range check. Either operand missing or not a Number
                // gives null.
                double result = (double)element1.Val * (double)element2.Val;
                return new ExpressionElement(ExpressionElementType.Number, result);
            }
            return null;
        }

        /// <summary>
        /// 除
        /// </summary>
        public static ExpressionElement Divide(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                double param1 = (double)element1.Val;
                double param2 = (double)element2.Val;
                // Only an exact zero divisor returns null; any nonzero divisor, however small,
                // divides. For example, 10 / 4 gives 2.5.
                if (param2 == 0)
                {
                    return null;
                }

                double result = param1 / param2;
                return new ExpressionElement(ExpressionElementType.Number, result);
            }
            return null;
        }

        /// <summary>
        /// 除
        /// </summary>
        public static ExpressionElementType Divide(ExpressionElementType type1, ExpressionElementType type2)
        {
            if (type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 加
        /// </summary>
        public static ExpressionElement Add(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                // A plain sum. Either operand missing or not a Number gives null.
                double result = (double)element1.Val + (double)element2.Val;
                return new ExpressionElement(ExpressionElementType.Number, result);
            }
            return null;
        }

        /// <summary>
        /// 加
        /// </summary>
        public static ExpressionElementType Add(ExpressionElementType type1, ExpressionElementType type2)
        {
            if (type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 减
        /// </summary>
        public static ExpressionElement Substract(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                // Operand order matters: the result is element1 minus element2, so Substract(10,
                // 3) gives 7.
                double result = (double)element1.Val - (double)element2.Val;
                return new ExpressionElement(ExpressionElementType.Number, result);
            }

            return null;
        }

        /// <summary>
        /// 减
        /// </summary>
        public static ExpressionElementType Substract(ExpressionElementType type1, ExpressionElementType type2)
        {
            if (type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
            {
                return ExpressionElementType.Number;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 小于
        /// </summary>
        public static ExpressionElement Lower(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                // Both numbers are multiplied by ParamConstValues.Instance.Multiple and cast to
                // long, which truncates toward zero, so differences smaller than one scaled unit
                // vanish. With Multiple at 100, 1.234 becomes 123 and 1.239 becomes 123, so Lower
                // returns false. Equal, LowerOrEqual, UpperOrEqual and the private Compare(double,
                // double) scale the same way.
                var num = ParamConstValues.Instance.Multiple;
                long val1 = (long)(((double)element1.Val) * num);
                long val2 = (long)(((double)element2.Val) * num);
                bool result = val1 < val2;

                return new ExpressionElement(ExpressionElementType.Bool, result);
            }

            if (element1.Type == ExpressionElementType.PatientAge && element2.Type == ExpressionElementType.PatientAge)
            {
                // Ages go through the private Compare, which converts both to hours. When Compare
                // returns null (an age without a value or an unknown unit), the result is null
                // rather than false.
                int? isLower = Rule.Compare((PatientAgeExpressionElementValue)element1.Val, (PatientAgeExpressionElementValue)element2.Val);
                if (isLower.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isLower.Value < 0 && isLower.HasValue);
                }
                return null;
            }

            if (element1.Type == ExpressionElementType.SampleId && element2.Type == ExpressionElementType.SampleId)
            {
                // Each string is wrapped in a new SampleId and the pair is ordered by
                // SampleId.Compare. If that comparison returns null, the operation returns null.
                var isLower = SampleId.Compare(new SampleId((string)element1.Val), new SampleId((string)element2.Val));
                if (isLower.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isLower.Value < 0 && isLower.HasValue);
                }
                return null;
            }
            
            // Every other pairing, including mixed types such as a Number against a PatientAge,
            // yields null.
            return null;
        }

        /// <summary>
        /// 小于
        /// </summary>
        public static ExpressionElementType Lower(ExpressionElementType type1, ExpressionElementType type2)
        {
            // Accepts the same three same-typed pairs the value overload handles.
            if ((type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
                || (type1 == ExpressionElementType.PatientAge && type2 == ExpressionElementType.PatientAge)
                || (type1 == ExpressionElementType.SampleId && type2 == ExpressionElementType.SampleId))
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 小于等于
        /// </summary>
        public static ExpressionElement LowerOrEqual(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                // Same scaling as Lower, tested with <=. With Multiple at 100, 1.239 <= 1.231 is
                // true because both truncate to 123.
                var num = ParamConstValues.Instance.Multiple;
                long val1 = (long)(((double)element1.Val) * num);
                long val2 = (long)(((double)element2.Val) * num);
                bool result = val1 <= val2;

                return new ExpressionElement(ExpressionElementType.Bool, result);
            }

            if (element1.Type == ExpressionElementType.PatientAge && element2.Type == ExpressionElementType.PatientAge)
            {
                // Because <= 0 is used, ages within 0.001 hours of each other, which Compare
                // reports as 0, count as lower-or-equal.
                int? isLower = Rule.Compare((PatientAgeExpressionElementValue)element1.Val, (PatientAgeExpressionElementValue)element2.Val);
                if (isLower.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isLower.Value <= 0 && isLower.HasValue);
                }
                return null;
            }

            if (element1.Type == ExpressionElementType.SampleId && element2.Type == ExpressionElementType.SampleId)
            {
                var isLower = SampleId.Compare(new SampleId((string)element1.Val), new SampleId((string)element2.Val));
                if (isLower.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isLower.Value <= 0 && isLower.HasValue);
                }
                return null;
            }

            
            return null;
        }

        /// <summary>
        /// 小于等于
        /// </summary>
        public static ExpressionElementType LowerOrEqual(ExpressionElementType type1, ExpressionElementType type2)
        {
            if ((type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
                || (type1 == ExpressionElementType.PatientAge && type2 == ExpressionElementType.PatientAge)
                || (type1 == ExpressionElementType.SampleId && type2 == ExpressionElementType.SampleId))
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 大于
        /// </summary>
        public static ExpressionElement Upper(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                // The number path goes through the private Compare(double, double), which scales
                // and truncates the same way Lower does inline.
                int isUpper = Compare((double)element1.Val, (double)element2.Val);
                return new ExpressionElement(ExpressionElementType.Bool, isUpper > 0);
            }

            if (element1.Type == ExpressionElementType.PatientAge &&
                element2.Type == ExpressionElementType.PatientAge)
            {
                int? isUpper = Rule.Compare((PatientAgeExpressionElementValue)element1.Val, (PatientAgeExpressionElementValue)element2.Val);
                if (isUpper.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isUpper.Value > 0 && isUpper.HasValue);
                }
                return null;
            }

            if (element1.Type == ExpressionElementType.SampleId && element2.Type == ExpressionElementType.SampleId)
            {
                var isUpper = SampleId.Compare(
                    new SampleId((string)element1.Val), new SampleId((string)element2.Val));
                if (isUpper.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isUpper.Value > 0 && isUpper.HasValue);
                }
                return null;
            }

            // Only Upper accepts a ParamObject, and only on the left against a Number. IsUpper
            // reads the parameter's Result as a double or as a string starting with ">". The
            // reverse order, and ParamObject in the other comparisons, return null.
            if (element1.Type == ExpressionElementType.ParamObject && element2.Type == ExpressionElementType.Number)
            {
                bool? isUpper = IsUpper((ParamObject)element1.Val, (double)element2.Val);
                if (isUpper.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool, isUpper.Value);
                }
                return null;
            }
            
            return null;
        }

        /// <summary>
        /// 大于
        /// </summary>
        public static ExpressionElementType Upper(ExpressionElementType type1, ExpressionElementType type2)
        {
            // Includes the ParamObject and Number pair, which UpperOrEqual, Lower and LowerOrEqual
            // reject.
            if ((type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
                || (type1 == ExpressionElementType.PatientAge && type2 == ExpressionElementType.PatientAge)
                || (type1 == ExpressionElementType.SampleId && type2 == ExpressionElementType.SampleId)
                || (type1 == ExpressionElementType.ParamObject && type2 == ExpressionElementType.Number))
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 大于等于
        /// </summary>
        public static ExpressionElement UpperOrEqual(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                // Same scaling and truncation as Lower, tested with >=.
                var num = ParamConstValues.Instance.Multiple;
                long val1 = (long)(((double)element1.Val) * num);
                long val2 = (long)(((double)element2.Val) * num);
                bool result = val1 >= val2;
                return new ExpressionElement(ExpressionElementType.Bool, result);
            }

            if (element1.Type == ExpressionElementType.PatientAge &&
                element2.Type == ExpressionElementType.PatientAge)
            {
                // Ages within 0.001 hours count as equal and therefore satisfy >=.
                int? isUpper = Rule.Compare((PatientAgeExpressionElementValue)element1.Val, (PatientAgeExpressionElementValue)element2.Val);
                if (isUpper.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isUpper.Value >= 0 && isUpper.HasValue);
                }
                return null;
            }

            if (element1.Type == ExpressionElementType.SampleId && element2.Type == ExpressionElementType.SampleId)
            {
                var isUpper = SampleId.Compare(new SampleId((string)element1.Val), new SampleId((string)element2.Val));
                if (isUpper.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isUpper.Value >= 0 && isUpper.HasValue);
                }
                return null;
            }
            
            return null;
        }

        /// <summary>
        /// 大于等于
        /// </summary>
        public static ExpressionElementType UpperOrEqual(ExpressionElementType type1, ExpressionElementType type2)
        {
            if ((type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
                || (type1 == ExpressionElementType.PatientAge && type2 == ExpressionElementType.PatientAge)
                || (type1 == ExpressionElementType.SampleId && type2 == ExpressionElementType.SampleId))
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 等于
        /// </summary>
        public static ExpressionElement Equal(ExpressionElement element1, ExpressionElement element2)
        {
            if (element1 == null || element2 == null)
            {
                return null;
            }

            if (element1.Type == ExpressionElementType.Number && element2.Type == ExpressionElementType.Number)
            {
                // Two numbers are equal when they truncate to the same scaled long. With Multiple
                // at 100, 2.001 and 2.009 both become 200 and compare equal, while 2.009 and 2.010
                // become 200 and 201 and do not.
                var num = ParamConstValues.Instance.Multiple;
                long val1 = (long)(((double)element1.Val) * num);
                long val2 = (long)(((double)element2.Val) * num);
                bool result = val1 == val2;
                return new ExpressionElement(ExpressionElementType.Bool, result);
            }

            if (element1.Type == ExpressionElementType.PatientAge && element2.Type == ExpressionElementType.PatientAge)
            {
                int? isLower = Rule.Compare((PatientAgeExpressionElementValue)element1.Val, (PatientAgeExpressionElementValue)element2.Val);
                if (isLower.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isLower.Value == 0 && isLower.HasValue);
                }
                return null;
            }

            if (element1.Type == ExpressionElementType.SampleId && element2.Type == ExpressionElementType.SampleId)
            {
                var isLower = SampleId.Compare(new SampleId((string)element1.Val), new SampleId((string)element2.Val));
                if (isLower.HasValue)
                {
                    return new ExpressionElement(ExpressionElementType.Bool,
                        isLower.Value == 0 && isLower.HasValue);
                }
                return null;
            }

            // Bool values are compared directly, so true equals true and true differs from false.
            if (element1.Type == ExpressionElementType.Bool && element2.Type == ExpressionElementType.Bool)
            {
                bool result = ((bool)element1.Val) == ((bool)element2.Val);
                return new ExpressionElement(ExpressionElementType.Bool, result);
            }

            if (element1.Type == ExpressionElementType.Text && element2.Type == ExpressionElementType.Text)
            {
                string str1 = (string)element1.Val;
                string str2 = (string)element2.Val;
                // String.Compare with ignoreCase true treats "Neg" and "NEG" as equal. This uses a
                // comparer, whereas Contains lowercases instead.
                bool result = String.Compare(str1, str2, true) == 0;
                return new ExpressionElement(ExpressionElementType.Bool, result);
            }

            // Mixed or unsupported pairings yield null, which NotEqual passes on unchanged.
            return null;
        }

        /// <summary>
        /// 等于
        /// </summary>
        public static ExpressionElementType Equal(ExpressionElementType type1, ExpressionElementType type2)
        {
            // Accepts five same-typed pairs: Number, PatientAge, Bool, Text and SampleId.
            if ((type1 == ExpressionElementType.Number && type2 == ExpressionElementType.Number)
                || (type1 == ExpressionElementType.PatientAge && type2 == ExpressionElementType.PatientAge)
                || (type1 == ExpressionElementType.Bool && type2 == ExpressionElementType.Bool)
                || (type1 == ExpressionElementType.Text && type2 == ExpressionElementType.Text)
                || (type1 == ExpressionElementType.SampleId && type2 == ExpressionElementType.SampleId))
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 不等
        /// </summary>
        public static ExpressionElement NotEqual(ExpressionElement element1, ExpressionElement element2)
        {
            // Equal returns a fresh element, so negating its Val in place touches no other
            // element. A null from Equal stays null rather than becoming true.
            ExpressionElement result = Equal(element1, element2);
            if (result == null)
            {
                return null;
            }
            else
            {
                bool temp = (bool)result.Val;
                result.Val = !temp;
            }

            return result;
        }

        /// <summary>
        /// 不等
        /// </summary>
        public static ExpressionElementType NotEqual(ExpressionElementType type1, ExpressionElementType type2)
        {
            // NotEqual accepts exactly the operands Equal does, so the type check is shared.
            return Equal(type1, type2);
        }

        /// <summary>
        /// 且
        /// </summary>
        public static ExpressionElement And(ExpressionElement element1, ExpressionElement element2)
        {
            // A null element is treated as None, which gives three-valued logic where a missing
            // operand is unknown.
            ExpressionElementType type1 = element1 == null ? ExpressionElementType.None : element1.Type;
            ExpressionElementType type2 = element2 == null ? ExpressionElementType.None : element2.Type;

            // The value is set only for Bool elements; every other type leaves it null.
            bool? value1 = type1 != ExpressionElementType.Bool ? default(bool?) : (bool)element1.Val;            
            bool? value2 = type2 != ExpressionElementType.Bool ? default(bool?) : (bool)element2.Val;

            if (type1 == ExpressionElementType.Bool && type2 == ExpressionElementType.Bool)
            {                
                return new ExpressionElement(ExpressionElementType.Bool, value1.Value && value2.Value);
            }
            
            // A known false settles And even when the other side is unknown: And(null, false)
            // gives false, but And(null, true) gives null. A non-null element of another type,
            // such as a Number, has type Number rather than None, so And(Number, false) falls
            // through to null.
            if (type1 == ExpressionElementType.None && Equals(value2, false))
            {
                return new ExpressionElement(ExpressionElementType.Bool, false);
            }

            if (type2 == ExpressionElementType.None && Equals(value1, false))
            {
                return new ExpressionElement(ExpressionElementType.Bool, false);
            }

            return null;
        }

        /// <summary>
        /// 且
        /// </summary>
        public static ExpressionElementType And(ExpressionElementType type1, ExpressionElementType type2)
        {
            // Requires both sides to be Bool. The None shortcut exists only in the value overload.
            if (type1 == ExpressionElementType.Bool && type2 == ExpressionElementType.Bool)
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 或
        /// </summary>
        public static ExpressionElement Or(ExpressionElement element1, ExpressionElement element2)
        {
            // Or mirrors And with true as the deciding value: Or(null, true) gives true, while
            // Or(null, false) gives null.
            ExpressionElementType type1 = element1 == null ? ExpressionElementType.None : element1.Type;
            ExpressionElementType type2 = element2 == null ? ExpressionElementType.None : element2.Type;

            bool? value1 = type1 != ExpressionElementType.Bool ? default(bool?) : (bool)element1.Val;
            bool? value2 = type2 != ExpressionElementType.Bool ? default(bool?) : (bool)element2.Val;

            if (type1 == ExpressionElementType.Bool && type2 == ExpressionElementType.Bool)
            {                
                return new ExpressionElement(ExpressionElementType.Bool, value1.Value || value2.Value);
            }

            if (type1 == ExpressionElementType.None && Equals(value2, true))
            {
                return new ExpressionElement(ExpressionElementType.Bool, true);
            }

            if (type2 == ExpressionElementType.None && Equals(value1, true))
            {
                return new ExpressionElement(ExpressionElementType.Bool, true);
            }

            return null;
        }

        /// <summary>
        /// 或
        /// </summary>
        public static ExpressionElementType Or(ExpressionElementType type1, ExpressionElementType type2)
        {
            if (type1 == ExpressionElementType.Bool && type2 == ExpressionElementType.Bool)
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        /// <summary>
        /// 非
        /// </summary>
        public static ExpressionElement Not(ExpressionElement element)
        {
            if (element == null)
            {
                return null;
            }

            // Not has no three-valued shortcut: a null or non-Bool operand gives null.
            if (element.Type == ExpressionElementType.Bool)
            {
                bool element1 = (bool)element.Val;
                return new ExpressionElement(ExpressionElementType.Bool, !element1);
            }

            return null;
        }

        /// <summary>
        /// 非
        /// </summary>
        public static ExpressionElementType Not(ExpressionElementType type)
        {
            if (type == ExpressionElementType.Bool)
            {
                return ExpressionElementType.Bool;
            }

            return ExpressionElementType.None;
        }

        ///<summary>判等操作符</summary>
        ///<param name="obj1">左操作数</param>
        ///<param name="obj2">右操作数</param>
        ///<returns>相等返回true，否则返回false</returns>
        public static bool operator ==(Rule obj1, Rule obj2)
        {
            // Both operators go through the same ObjectHelper.Equals call, so != is always the
            // exact negation of ==.
            return ObjectHelper.Equals(obj1, obj2);
        }

        ///<summary>判不等操作符</summary>
        ///<param name="obj1">左操作数</param>
        ///<param name="obj2">右操作数</param>
        ///<returns>不等返回true，否则返回false</returns>
        public static bool operator !=(Rule obj1, Rule obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Converts itself to an object that could be saved as xml file
        /// </summary>
        /// <returns>Object that could be saved as xml file</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            // The store object has two keys taken from fieldmap. The first holds id as a value
            // node, and the second is an array-style node for the elements.
            ConfigStoreDictionary ret = new ConfigStoreDictionary();
            ret.Add(fieldmap[0], new ConfigNode(this.id));
            ret.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node comes from a default ExpressionElement's store object, so the
            // array is described even when the list is empty.
            ret[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new ExpressionElement().ToStoreObject());
            foreach (ExpressionElement ele in expression)
            {
                // Elements are appended in list order, which ToConfigObject reads back in the same
                // order.
                ret[fieldmap[1]].ArrayNode.Add(new ConfigNode(ele.ToStoreObject()));
            }
            return ret;
        }

        /// <summary>
        /// Converts from an object of ConfigStoreDictionary type
        /// </summary>
        /// <param name="storeObj">The object to be converted from</param>
        /// <returns>True on success, False on failure</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // The id is replaced and the list cleared before any element is parsed. If an element
            // fails, the method returns false with the new id already set and only the elements
            // read before the failure in the list.
            this.id = storeObj[fieldmap[0]].ValueNode;
            this.expression.Clear();
            foreach (ConfigNode ele in storeObj[fieldmap[1]].ArrayNode)
            {
                ExpressionElement temp = new ExpressionElement();
                // Each array entry's embedded node is read into a new ExpressionElement, keeping
                // the stored order.
                if (!temp.ToConfigObject(ele.EmbedNode))
                {
                    return false;
                }

                this.expression.Add(temp);
            }

            return true;
        }

        /// <summary>
        /// Clone itself
        /// </summary>
        /// <returns>A cloned object</returns>
        public object Clone()
        {
            // Goes through the copy constructor, so the clone's elements are independent copies.
            return new Rule(this);
        }

        /// <summary>
        /// Compare to another <see cref="Rule"/> object
        /// </summary>
        /// <param name="other">The object to be compared</param>
        /// <returns>True if they are the same, false otherwise</returns>
        public bool Equals(Rule other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // The id uses ordinal string equality, and the expressions must match element by
            // element in the same order, so [a, b] and [b, a] are different rules.
            return this.id == other.id &&
                CollectionAdditory.OrderedEquals(this.expression, other.expression);
        }

        /// <summary>
        /// Compare to another object
        /// </summary>
        /// <param name="obj">The object to be compared</param>
        /// <returns>True if they are the same, false otherwise</returns>
        public override bool Equals(object obj)
        {
            // For an object that is not a Rule, as yields null, which the typed Equals answers
            // with false.
            return this.Equals(obj as Rule);
        }

        /// <summary>
        /// Gets the hash code for itself
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Only id feeds the hash. Rules equal under Equals share an id and therefore a hash,
            // and editing Expression leaves the hash unchanged.
            return this.id.GetHashCode();
        }

        /// <summary>
        /// Gets the content in a human-readable format
        /// </summary>
        /// <returns>A string value indicating the content for a human-readable format</returns>
        public override string ToString()
        {
            // Produces text such as Rule(id=R1, this.expression=5 "abc" ), including the trailing
            // space left by ToExpressionText.
            return string.Format(
                "Rule(id={0}, this.expression={1})",
                this.id,
                Rule.ToExpressionText(this.expression));
        }

        #region Private Methods
        /// <summary>
        /// 比较年龄大小
        /// </summary>
        /// <param name="src">比较对象年龄</param>
        /// <param name="dst">目标年龄</param>
        /// <returns>
        /// int? -1: src< dst
        /// 0: src=dst
        /// 1: src> dst
        /// null 比较器异常
        /// </returns>
        private static int? Compare(PatientAgeExpressionElementValue src, PatientAgeExpressionElementValue dst)
        {
            // Returns null when either value is null or either age has no value, and the callers
            // turn that into a null result.
            if (src == null || dst == null
                || !(src.Age.HasValue && dst.Age.HasValue))
            {
                return null;
            }

            // Both ages are converted to hours so that different units compare. For example, 2 Day
            // is 48 hours and 1 Week is 168 hours, so the result is -1.
            var srcHours = GetHours(src.Age.Value, src.Type);
            var dstHours = GetHours(dst.Age.Value, dst.Type);
            if (!srcHours.HasValue || !dstHours.HasValue)
            {
                return null;
            }

            double val1 = srcHours.Value;
            double val2 = dstHours.Value;

            // Hour totals closer than 0.001 count as equal, which absorbs rounding from the
            // fractional month and year factors.
            if (Math.Abs(val1 - val2) < 0.001)
            {
                return 0;
            }

            return val1 < val2 ? -1 : 1;
        }

        /// <summary>
        /// 将年龄转换成小时
        /// </summary>
        /// <param name="age">年龄值</param>
        /// <param name="at">单位</param>
        private static double? GetHours(double age, AgeType at)
        {
            double hours = 0;
            switch (at)
            {
                case AgeType.Hour:
                    {
                        hours = age;
                        break;
                    }
                case AgeType.Day:
                    {
                        hours = 24 * age;
                        break;
                    }
                case AgeType.Week:
                    {
                        hours = age * 24 * 7;
                        break;
                    }
                case AgeType.Month:
                    {
                        // (int)age / 12 is integer division, adding 5 days for each whole 12
                        // months. For 13 months: 13 * 720 = 9360, plus 1 * 5 * 24 = 120, giving
                        // 9480 hours. For 11.5 months: 8280 plus 0, giving 8280 hours.
                        hours = age * 30 * 24 + (int)age / 12 * 5 * 24; //大小月每个月时间多1天，2月少2天
                        break;
                    }
                case AgeType.Year:
                    {
                        // One year is 8760 hours, and 12 months also gives 12 * 720 + 120 = 8760,
                        // so 12 Month and 1 Year compare equal.
                        hours = age * 365 * 24;
                        break;
                    }
                default:
                    // An AgeType with no case here gives null, so Compare returns null and the age
                    // comparison yields no result.
                    return null;
            }
            return hours;
        }

        ///<summary>是否大于比较值</summary>
        ///<param name="paramObj">参数数据</param>
        ///<param name="compareVal">比较值</param>
        ///<returns>True：大于；False：小于或等于；Null不能比较</returns>
        private static bool? IsUpper(ParamObject paramObj, double compareVal)
        {
            if (paramObj == null)
            {
                return null;
            }

            object val = paramObj.Result;
            // Result is dispatched on its runtime type. A boxed double is compared with Compare >
            // 0, a string is parsed, and anything else, including null, gives null.
            if (val is double)
            {
                return Compare((double)val, compareVal) > 0;
            }
            else if (val is string)
            {
                string str = val.ToString();
                // Matches ">" optionally followed by one space, then digits, an optional single
                // '.', '|' or ',' (inside a character class '|' is literal), then more digits.
                // ">5", "> 12.5" and ">3,2" match, while "5", ">-1" and ">>5" do not.
                string pattern = @"^> ?[\d]+[.|,]?[\d]*$";
                Regex re = new Regex(pattern);
                if (re.IsMatch(str)) //表达式包含>符号
                {
                    // Substring(1) removes only the leading ">", and Trim removes the optional
                    // space, so "> 12.5" becomes "12.5".
                    string newStr = str.Substring(1, str.Length - 1).Trim();//去掉>符号
                    double value = 0;
                    // Parsing uses the current culture, so how a ',' or '.' in the text is read
                    // depends on that culture's separators. A failed parse gives null.
                    bool isConvert = Double.TryParse(newStr, NumberStyles.Any, CultureInfo.CurrentCulture, out value);
                    if (isConvert)
                    {
                        // A ">N" result counts as above N even when compareVal equals N: ">5"
                        // against 5 gives true, whereas a plain 5.0 against 5 gives false.
                        return Compare(value, compareVal) >= 0;
                    }
                    else
                    {
                        return null;
                    }
                }

                // Strings that don't match the pattern, such as plain numbers or flags, cannot be
                // compared and give null.
                return null;
            }

            return null;
        }

        ///<summary>比较判定</summary>
        ///<param name="src">源数</param>
        ///<param name="dst">目的数</param>
        ///<returns>
        ///1表示大于
        ///0表示相等
        ///-1表示小于
        ///</returns>
        private static int Compare(double src, double dst)
        {
            // The same scaling used inline by Lower, LowerOrEqual, UpperOrEqual and Equal. The
            // cast truncates toward zero, so with Multiple at 100, both -1.239 and -1.231 become
            // -123 and compare equal.
            int num = ParamConstValues.Instance.Multiple;
            long val1 = (long)(src * num);
            long val2 = (long)(dst * num);
            if (val1 == val2) return 0;
            if (val1 > val2) return 1;
            return -1;
        }
        #endregion Private Methods

        #region Static Fields
        ///<summary>字段映射</summary>
        private static string[] fieldmap = new string[]
			{
				"ID",
				"Expression"
			};
        #endregion
    }
}

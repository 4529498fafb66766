/*
 * Holds one constant element of an expression, either an operand or an operator token, as a
 * string, bool, int or double, together with a decimal precision in Digit, where a negative value
 * means unset. StoreValue encodes the value as invariant-culture text passed through
 * ComputedExpression.Encode16Code, but operator tokens stay plain. Decoding reverses this by
 * trying bool, then int, then double, then string, and it takes Digit from the decimal places
 * found. ToString renders numbers with Digit in the current culture. ExpressionComputer reads
 * these elements through CalcValue and ToString.
 */
using System;
using System.Globalization;
using LoggerNamespace = Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 实常量表达式计算
    /// </summary>
    public sealed class ComputeConstElement : IComputeElement, IEquatable<IComputeElement>,
        ICloneable
    {
        #region IComputeElement 成员

        /// <summary>
        /// 计算前的数据
        /// text/double/int
        /// </summary>
        private object result;

        public ComputeConstElement()
        {
            Clear();
        }

        public ComputeConstElement(object result)
        {
            // Null is stored as the empty string. Only string, bool, int and double pass the type
            // check, so a long, float or decimal throws InvalidCastException, including a value
            // that a NeededValue handler hands back.
            if (result == null)
            {
                result = string.Empty;
            }
            if (!(result is string) && !(result is bool) && !(result is int) && !(result is double))
            {
                throw new InvalidCastException();
            }
            Digit = -1;
            this.result = result;
        }

        /// <summary>
        /// 获取一个空对象
        /// </summary>
        public static ComputeConstElement Empty
        {
            get
            {
                // Each read builds a new instance, so a caller can change the returned element
                // freely.
                return new ComputeConstElement() { result = string.Empty };
            }
        }
        /// <summary>
        /// 检查是否为空
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // True for the empty string, which Clear, a null constructor argument and a failed
                // decode all leave behind.
                return result == null || string.IsNullOrEmpty(result.ToString());
            }
        }

        /// <summary>
        /// 检查是否为变量
        /// </summary>
        public bool IsVariable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 编码成存储字符串
        /// </summary>
        public string StoreValue
        {
            get
            {
                return Encode();
            }
            set
            {
                Decode(value);
            }
        }
        /// <summary>
        /// 获取执行结果的字符或数据
        /// </summary>
        public object CalcValue
        {
            get
            {
                return result;
            }
            set
            {
                // Unlike the constructor, this setter does no type check; it only replaces null
                // with the empty string.
                result =  value ?? string.Empty;
            }
        }

        /// <summary>
        /// 小数点后的精度(负数表示未使用该参数)
        /// </summary>
        public int Digit { get; set; }
        #endregion

        #region Operator overloads

        /// <summary>
        /// Two nulls give true and a null left side gives false; otherwise Equals(object) decides,
        /// which compares only the string forms and ignores Digit.
        /// </summary>
        public static bool operator ==(ComputeConstElement obj1, ComputeConstElement obj2)
        {
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (object.ReferenceEquals(obj1, null))
            {
                return false;
            }
            return obj1.Equals(obj2);
        }
        public static bool operator !=(ComputeConstElement obj1, ComputeConstElement obj2)
        {
            return !(obj1 == obj2);
        }

        #endregion

        /// <summary>
        /// Compares the string forms of both values plus Digit, so int 2 and string "2" match when
        /// their Digit values are equal; an element of any other type never matches.
        /// </summary>
        public bool Equals(IComputeElement other)
        {
            ComputeConstElement element = other as ComputeConstElement;
            if (object.ReferenceEquals(element, null))
            {
                return false;
            }
            return element.result.ToString() == result.ToString() && Digit == element.Digit;
        }
        /// <summary>
        /// Compares string forms only; double 2.0 prints as "2", so it equals int 2 here whatever
        /// their Digit.
        /// </summary>
        public override bool Equals(object obj)
        {
            ComputeConstElement element = obj as ComputeConstElement;
            if (object.ReferenceEquals(element, null))
            {
                return false;
            }
            return element.result.ToString() == result.ToString();
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region ICloneable 成员

        public object Clone()
        {
            return new ComputeConstElement() { Digit = Digit, result = result };
        }

        #endregion

        public void Clear()
        {
            Digit = -1;
            result = string.Empty;
        }

        /// <summary>
        /// Strings, bools and any value with a negative Digit print through CalcValue.ToString. An
        /// int, or a double with Digit above 0, uses the "F{Digit}" format in the current culture:
        /// 3.14159 with Digit 2 gives "3.14", and int 5 with Digit 2 gives "5.00". A double with
        /// Digit 0 is rounded and then given a trailing separator, so 2.6 becomes "3." and still
        /// reads as a decimal value.
        /// </summary>
        public override string ToString()
        {
            bool dbl = result is double;
            if (Digit < 0 || (!dbl && !(result is int)))
            {
                return CalcValue.ToString();
            }

            if (Digit > 0 || !dbl)
            {
                double value = Convert.ToDouble(result);
                return value.ToString(string.Format("F{0}", Digit));
            }

            // 避免小数点时 把小数点去掉了 故会有 Digit = 0 的情况.
            string temp = Convert.ToDouble(result).ToString(string.Format("F{0}", Digit));
            return temp + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        #region 私有方法

        /// <summary>
        /// 将数据编码为字符串
        /// </summary>
        /// <returns></returns>
        private string Encode()
        {
            // Numbers are written with InvariantCulture, so the stored text uses '.' on any
            // machine. A double with a Digit keeps exactly that many decimals: 2.5 with Digit 3 is
            // stored from "2.500", which Decode later reads back as Digit 3.
            string value = string.Empty;
            if (result is bool)
            {
                return ComputedExpression.Encode16Code(result.ToString());
            }

            if (result is int)
            {
                value = ((int)result).ToString(CultureInfo.InvariantCulture);
                return ComputedExpression.Encode16Code(value);
            }

            if (result is double)
            {
                if (Digit < 0)
                {
                    double temp = (double)result;
                    value = temp.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    string format = string.Format("F{0}", Digit);
                    value = ((double)result).ToString(format, CultureInfo.InvariantCulture);
                }

                return ComputedExpression.Encode16Code(value);
            }
            value = result.ToString();
            // Operator tokens stay plain text. Decode checks IsValidOpt before decoding, so both
            // directions agree.
            if (ExpressionComputer.IsValidOpt(value))
            {
                return value;
            }

            return ComputedExpression.Encode16Code(value);
        }

        /// <summary>
        /// 将字符串解码为数据，并进行相应的类型转换
        /// </summary>
        /// <param name="value"></param>
        private void Decode(string value)
        {
            // Clearing first drops the earlier value and leaves Digit at -1 unless a decimal part
            // is found below.
            Clear();
            string temp = value == null ? string.Empty : value.Trim();

            if (string.IsNullOrEmpty(temp))
            {
                result = string.Empty;
                return;
            }

            if (ExpressionComputer.IsValidOpt(temp))
            {
                result = value;
                return;
            }
            // Text that is neither an operator nor decodable becomes the empty string and is
            // logged, instead of throwing.
            if (!ComputedExpression.Decode16Code(temp, out value))
            {
                result = string.Empty;
                LoggerNamespace.GenericLogger<LoggerNamespace.TraceLogger>.RecordInfo("ComputeConstElement:Decode:: value={0}", value);
                return;
            }

            // The order matters: "True" becomes a bool, "5" an int because NumberStyles.Integer
            // rejects a decimal point, "5.0" a double, and anything else stays a string.
            bool b = false;
            if (bool.TryParse(value, out b))
            {
                result = b;
                return;
            }

            int i = 0;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            {
                result = i;
                return;
            }

            double d = 0;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                result = value;
                return;
            }

            result = d;

            // Digit counts the characters after '.': in "2.500" the point sits at index 1 and the
            // length is 5, giving 5 - 1 - 1 = 3. Exponent forms such as "1.5E3" keep Digit -1, and
            // the count is capped at 99.
            int index = value.IndexOf(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal);
            if (index >= 0 && value.IndexOfAny(new[] { 'e', 'E' }) < 0)
            {
                Digit = Math.Min(value.Length - index - 1, 99);
            }
        }

        #endregion
    }
}

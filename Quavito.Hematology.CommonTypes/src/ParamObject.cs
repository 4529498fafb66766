/*
 * Holds one measured parameter: a shown value, an absolute value and a reference value, each with
 * its own flag, plus the unit, the limits, a comment and a status. Static helpers format values as
 * text using a UnitConvertInfo digit count, and Round rounds doubles through that same text form.
 * A value equal to ParamConstValues.Instance.EmptyParamValue stands for no value and formats as an
 * empty string. ExportParam and ImportParam move one parameter to and from a single eight-field
 * string, joined by MergeString and split by SplitString, so the two methods must keep the same
 * field order. DeltaCheckResultDto is a small value type for a delta check outcome.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// <para>冻结数据及参数数据的显示类型</para>
    /// </summary>
    /// <remarks>
    /// <para>修改需要和框图一致</para>
    /// </remarks>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class ParamObject : ICloneable, IEquatable<ParamObject>
    {
        #region 构造

        /// <summary>
        /// 初始化一个ParamObject对象
        /// </summary>
        public ParamObject()
        {
        }

        /// <summary>
        /// 初始化一个ParamObject对象
        /// </summary>
        /// <param name="srcName">参数组件ID，区分大小写，便于转换为XML元素</param>
        /// <param name="srcFullName">参数显示全名</param>
        /// <param name="srcResult">参数原始测试值(与单位及基准配置取值有关)</param>
        /// <param name="srcOrgResult">参数绝对测试值(与单位配置取值有关)</param>
        /// <param name="srcRefResult">参数冻结时使用的基准测试值(与单位及基准配置取值有关)</param>
        /// <param name="srcUnit">单位</param>
        /// <param name="srcFlag">标志，是否超高、超低等</param>
        /// <param name="srcOrgFlag">绝对标志，是否超高、超低等</param>
        /// <param name="srcRefFlag">基准标志，是否超高、超低等</param>
        /// <param name="srcHigh">参考范围上限(与单位及基准配置取值有关)</param>
        /// <param name="srcLow">参考范围下限(与单位及基准配置取值有关)</param>
        /// <param name="srcComment">参数提示</param>
        /// <param name="status">标志</param>
        public ParamObject(string srcName, string srcFullName, object srcResult, object srcOrgResult, object srcRefResult, string srcUnit, ParamFlag srcFlag, ParamFlag srcOrgFlag, ParamFlag srcRefFlag, double srcHigh, double srcLow, string srcComment = "", ParamObjectStatus status = ParamObjectStatus.None)
        {
            // Stores every argument as given, with no checks. GetHashCode later reads Name, so
            // Name must not be null if the object is hashed.
            Name = srcName;
            FullName = srcFullName;
            Result = srcResult;
            OrgResult = srcOrgResult;
            RefResult = srcRefResult;
            Unit = srcUnit;
            Flag = srcFlag;
            OrgFlag = srcOrgFlag;
            RefFlag = srcRefFlag;
            High = srcHigh;
            Low = srcLow;
            Comment = srcComment;
            Status = status;
        }

        #endregion 构造


        #region 公共属性
        /// <summary>
        /// 参数组件ID
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 参数显示全名
        /// </summary>
        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// 显示参数值
        /// </summary>
        [DataMember]
        public object Result { get; set; }

        /// <summary>
        /// 绝对参数值
        /// </summary>
        [DataMember]
        public object OrgResult { get; set; }

        /// <summary>
        /// 冻结使用的基准参数
        /// </summary>
        [DataMember]
        public object RefResult { get; set; }

        /// <summary>
        /// 参数单位
        /// </summary>
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// 超标志
        /// </summary>
        [DataMember]
        public ParamFlag Flag { get; set; }

        /// <summary>
        /// 绝对超标志
        /// </summary>
        [DataMember]
        public ParamFlag OrgFlag { get; set; }

        /// <summary>
        /// 基准超标志
        /// </summary>
        [DataMember]
        public ParamFlag RefFlag { get; set; }

        /// <summary>
        /// 参考值上限
        /// </summary>
        [DataMember]
        public double High { get; set; }

        /// <summary>
        /// 参考值下限
        /// </summary>
        [DataMember]
        public double Low { get; set; }

        /// <summary>
        /// 数值提示
        /// </summary>
        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// 标志
        /// </summary>
        [DataMember]
        public ParamObjectStatus Status { get; set; }

        /// <summary>
        /// 当前显示参数值是否为数值
        /// </summary>
        public bool IsNumberResult
        {
            get
            {
                // True only when Result holds a boxed double; an int, a float, a numeric string or
                // null all give false.
                return Result is double;
            }
        }
        #endregion 公共属性

        #region Operator
        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(ParamObject obj1, ParamObject obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(ParamObject obj1, ParamObject obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operator

        #region 公共函数
        #region Value Format

        /// <summary>
        /// 返回参数值的分辨率
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static double GetPrecision(UnitConvertInfo info)
        {
            // The resolution is one tenth of the last shown digit: Digit 2 gives 1 / 10^3 = 0.001,
            // and Digit 0 gives 0.1. A null info or a negative Digit yields double.Epsilon, the
            // smallest positive double.
            if (info == null)
            {
                return double.Epsilon;
            }

            int digit = info.Digit;
            if (digit < 0)
            {
                return double.Epsilon;
            }

            return 1.0 / System.Math.Pow(10, digit+1);
        }

        /// <summary>
        /// 按反算单位换算信息对值做四舍五入处理
        /// </summary>
        /// <param name="info"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static double Round(UnitConvertInfo info, double val)
        {
            if(info == null)
            {
                return val;
            }

            // The empty marker is passed through untouched, so it keeps its exact value and still
            // equals the marker afterwards.
            if (val == ParamConstValues.Instance.EmptyParamValue)
            {
                return val;
            }

            // Rounding goes through text: with Digit 1, 3.14159 is formatted as "3.1" and parsed
            // back to 3.1.
            var format = string.Format(CultureInfo.InvariantCulture, @"F{0}", info.Digit);
            // Formatting and parsing both use the current culture, so the decimal separator that
            // is written is the one that is read back.
            var sval = val.ToString(format, CultureInfo.CurrentCulture.NumberFormat);
            double ret = val;
            bool parse = double.TryParse(sval, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out ret);
            if (!parse)
            {
                TraceLogger.RecordInfo(@"ParamObject.Round:parse sval fail, info is {0}, val is {1}.", info, val);
                return val;
            }

            return ret;
        }

        /// <summary>
        /// 将数据根据单位转换对象格式化成字符串
        /// </summary>
        /// <param name="info"></param>
        /// <param name="val"></param>
        public static string FormatParamValue(UnitConvertInfo info, object val)
        {
            // Null becomes an empty string, and a non-double is shown with its own ToString, so
            // non-numeric results such as strings pass through unchanged.
            if (val == null)
            {
                return string.Empty;
            }

            if (!(val is double))
            {
                return val.ToString();
            }

            var dval = (double)val;
            // The empty marker is shown as an empty field rather than as its number.
            if (dval == ParamConstValues.Instance.EmptyParamValue)
            {
                return string.Empty;
            }

            if (info == null)
            {
                // Without unit info the double uses the invariant default format, so 5 shows as
                // "5" and 0.25 as "0.25".
                return dval.ToString(CultureInfo.InvariantCulture);
            }

            // With info the value gets exactly Digit decimals in the invariant culture, so Digit 2
            // turns 5 into "5.00" and 3.14159 into "3.14". The text never depends on the machine's
            // culture, which is what lets ImportParam parse it back with the invariant culture.
            var format = string.Format(CultureInfo.InvariantCulture, @"F{0}", info.Digit);
            return dval.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 将数据根据单位转换对象按InvariantCulture格式化成字符串
        /// </summary>
        /// <param name="info"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string FormatParamValueWithInvariantCulture(UnitConvertInfo info, object val)
        {
            // Returns the same string as FormatParamValue for every input: null and the empty
            // marker give an empty string, other non-doubles use ToString, and doubles use the
            // invariant culture with or without a Digit format.
            if (val == null)
            {
                return string.Empty;
            }

            if (!(val is double))
            {
                return val.ToString();
            }

            var dval = (double)val;
            if (dval == ParamConstValues.Instance.EmptyParamValue)
            {
                return string.Empty;
            }

            if (info != null)
            {
                return dval.ToString(string.Format(CultureInfo.InvariantCulture, @"F{0}", info.Digit), CultureInfo.InvariantCulture);
            }

            return dval.ToString(CultureInfo.InvariantCulture);
        }
        #endregion Value Format

        #region 导入导出需要
        /// <summary>
        /// 参数导出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="info"></param> 
        public static string ExportParam(ParamObject data, UnitConvertInfo info)
        {
            // A null parameter exports as an empty string, which ImportParam turns back into null.
            // Only OrgResult is written: Result, RefResult and RefFlag are not in the string, and
            // ImportParam receives the shown value as a separate argument.
            if (data == null)
            {
                return string.Empty;
            }

            // The fields are, in order: measured value, low limit, high limit, unit, flag, absolute
            // flag, status, comment. Low and High
            // are boxed doubles here, so they take the same digit count as the value, and a limit
            // holding the empty marker exports as an empty field.
            string ret = MergeString(new List<string> 
                                    { 
                                        FormatParamValue(info, data.OrgResult),         //实际测试值
                                        FormatParamValue(info, data.Low),               //低
                                        FormatParamValue(info, data.High),              //高
                                        data.Unit,                                      //单位
                                        ((int)data.Flag).ToString(CultureInfo.InvariantCulture),
                                        ((int)data.OrgFlag).ToString(CultureInfo.InvariantCulture),
                                        ((int)data.Status).ToString(CultureInfo.InvariantCulture),
                                        data.Comment,
                                    });
            return ret;
        }

        /// <summary>
        /// 参数导入
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fullname"></param>
        /// <param name="data"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ParamObject ImportParam(string name, string fullname, string data, string value)
        {
            // Null or empty data gives null. So does any string that does not split into exactly
            // eight fields, for example one where a field itself contains the separator character.
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }

            ParamObject ret = null;

            // The split keeps empty fields, so an export with an empty unit or comment still
            // yields eight entries.
            List<string> lst = SplitString(data);
            if (lst.Count == 8)
            {
                double orgresult = 0;
                object objOrgResult = null;
                // Field 0 becomes a double when it parses; otherwise it stays the raw string, so a
                // non-numeric absolute result survives the round trip.
                if (double.TryParse(lst[0], NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out orgresult))
                {
                    objOrgResult = orgresult;
                }
                else
                {
                    objOrgResult = lst[0];
                }

                // Low and High fall back to the empty marker when their field is empty or
                // unparseable, which matches ExportParam writing the marker as an empty field.
                double low = ParamConstValues.Instance.EmptyParamValue;
                if (double.TryParse(lst[1], NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out orgresult))
                {
                    low = orgresult;
                }

                double high = ParamConstValues.Instance.EmptyParamValue;
                if (double.TryParse(lst[2], NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out orgresult))
                {
                    high = orgresult;
                }

                string unit = lst[3];

                ParamFlag flag = ParamFlag.None;
                int orgflag = 0;
                // The two flags and the status are read as integers in the current culture, while
                // ExportParam writes them as plain invariant integers. The variable orgflag is
                // reused for all three parses, and only a successful parse is used; a failed parse
                // leaves None. Any integer is cast to the enum, even one that names no member.
                if (int.TryParse(lst[4], NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out orgflag))
                {
                    flag = (ParamFlag)orgflag;
                }

                //refflag not used now
                ParamFlag orgOrgflag = ParamFlag.None;
                if (int.TryParse(lst[5], NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out orgflag))
                {
                    orgOrgflag = (ParamFlag)orgflag;
                }

                ParamObjectStatus cardState = ParamObjectStatus.None;
                if (int.TryParse(lst[6], NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out orgflag))
                {
                    cardState = (ParamObjectStatus)orgflag;
                }
                string comment = lst[7];
                // The shown value comes from the separate value argument, not from the data
                // string. A non-numeric value is kept as given, and a null value stays null,
                // because TryParse fails on null.
                double dvalue = 0.0;
                object objValue;
                // Parsed with the invariant culture, the culture FormatParamValue writes with.
                if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out dvalue))
                {
                    objValue = dvalue;
                }
                else
                {
                    // 保留非数值的测试值，避免修改临床解释时清空样本参数测试值
                    objValue = value;
                }

                // RefResult is left null and RefFlag None because the export does not carry them.
                // High and low are passed in the constructor's High-then-Low order.
                ret = new ParamObject(name, fullname, objValue, objOrgResult, null, unit, flag, orgOrgflag, ParamFlag.None, high, low, comment, cardState);
            }
            return ret;
        }
        #endregion 导入导出需要

        #region ICloneable Members

        /// <summary>
        /// 克隆出一个ParamObject对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy is shallow: it shares the Result, OrgResult and RefResult references, which
            // are immutable when they hold boxed doubles or strings.
            var ret = new ParamObject(Name, FullName, Result, OrgResult, RefResult, Unit, Flag, OrgFlag, RefFlag, High, Low, Comment, Status);

            return ret;
        }
        #endregion

        #region IEquatable<ParamObject> Members

        /// <summary>
        /// 是否等于另一个ParamObject对象
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ParamObject other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Results are compared with object.Equals, so two boxed doubles match by value but a
            // double 5 and a string "5" do not. High and Low use ==, under which a NaN limit never
            // equals another NaN.
            return Name == other.Name && 
                   FullName == other.FullName && 
                   Equals(Result, other.Result) && 
                   Equals(OrgResult, other.OrgResult) &&
                   Equals(RefResult, other.RefResult) &&
                   Unit == other.Unit && 
                   Flag == other.Flag && 
                   OrgFlag == other.OrgFlag && 
                   RefFlag == other.RefFlag &&
                   High == other.High && 
                   Low == other.Low && 
                   Comment == other.Comment &&
                   Status == other.Status;
        }
        #endregion

        #region Object Members

        /// <summary>
        /// 是否等于另一对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A non-ParamObject argument becomes null through "as", which Equals(ParamObject)
            // reports as unequal.
            return Equals(obj as ParamObject);
        }

        /// <summary>
        /// 取HashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes only Name, which agrees with Equals because equal objects share a Name. Name
            // must be non-null here.
            return Name.GetHashCode();
        }

        /// <summary>
        /// 取对象的String表达式
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses the current culture, so doubles print with the local decimal separator.
            return string.Format(CultureInfo.CurrentCulture, @"ParamObject(Name={0}, FullName={1}, Result={2}, OrgResult={3}, " +
@"RefResult={4}, Unit={5}, Flag={6}, OrgFlag={7}, RefFlag={8}, High={9}, Low={10}, Comment={11}, Status={12})",
                    Name, FullName,
                    Result, OrgResult, RefResult,
                    Unit,
                     Flag, OrgFlag, RefFlag,
                      High, Low, Comment, Status);
        }
        #endregion

        /// <summary>
        /// 设置参数显示类型
        /// </summary>
        /// <param name="paramUseType"></param>
        public virtual void SetParamUseType(ParamUseType paramUseType)
        {
        }

        /// <summary>
        /// Puts one separator character (char code 1) between neighbouring fields and none after
        /// the last, so ["a","","b"] gives a, separator, separator, b. A null list gives an empty
        /// string, and a null entry appends nothing, so it acts as an empty field.
        /// </summary>
        private static string MergeString(IList<string> data)
        {
            StringBuilder sb = new StringBuilder();
            if (data != null)
            {
                char c = (char)1;
                string spliter = new string(c, 1);
                for (int i = 0; i < data.Count; i++)
                {
                    sb.Append(data[i]);
                    if (i != data.Count - 1)
                    {
                        sb.Append(spliter);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits on the same code-1 character with StringSplitOptions.None, so empty fields keep
        /// their positions and n separators yield n+1 entries; an empty string yields one empty
        /// entry. The data must be non-null, which ImportParam checks first.
        /// </summary>
        private static List<string> SplitString(string data)
        {
            List<string> ret = new List<string>();
            char c = (char)1;
            string spliter = new string(c, 1);
            ret.AddRange(data.Split(new string[] { spliter }, StringSplitOptions.None));
            return ret;
        }
        #endregion 公共函数
    }
    #region DeltaCheck
    /// <summary>
    /// delta检查结果
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public struct DeltaCheckResultDto : IEquatable<DeltaCheckResultDto>
    {
        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="srcEnabled"></param>
        /// <param name="srcIsPass"></param>
        /// <param name="srcValue"></param>
        public DeltaCheckResultDto(bool srcEnabled, bool srcIsPass, double srcValue)
        {
            // Sets all three public fields. The struct's default value leaves Enable and IsPass
            // false and Value 0.
            Enable = srcEnabled;
            IsPass = srcIsPass;
            Value = srcValue;
        }
        #endregion 构造

        #region 公共属性
        /// <summary>
        /// 是否开启Delta
        /// </summary>
        [DataMember]
        public bool Enable;

        /// <summary>
        /// 是否通过
        /// </summary>
        [DataMember]
        public bool IsPass;

        /// <summary>
        /// Delta值
        /// </summary>
        [DataMember]
        public double Value;
        #endregion 公共属性

        #region Operator
        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(DeltaCheckResultDto obj1, DeltaCheckResultDto obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(DeltaCheckResultDto obj1, DeltaCheckResultDto obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operator

        #region IEquatable<DeltaCheckResultDto> Members

        /// <summary>
        /// 是否等于另一DeltaCheckResultDto对象
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(DeltaCheckResultDto other)
        {
            // Value is compared with ==, so a NaN delta makes two otherwise identical results
            // unequal.
            return Enable == other.Enable && 
                   IsPass == other.IsPass && 
                   Value == other.Value;
        }
        #endregion

        #region Object Members

        /// <summary>
        /// 是否等于另一对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Only a boxed DeltaCheckResultDto can match; null or any other type gives false.
            return (obj is DeltaCheckResultDto) && Equals((DeltaCheckResultDto)obj);
        }

        /// <summary>
        /// 取HashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes Value alone; equal results always share Value, so this agrees with Equals.
            return Value.GetHashCode();
        }
        #endregion
    }
    #endregion DeltaCheck
}

/*
 * Converts between internal analyzer objects (queries, responses, sample results and QC results)
 * and a text message made of JSON objects separated by carriage returns. On the way in, ToObject
 * joins the message content into one string. A small hand-written scanner cuts out each top-level
 * {...} object, skipping over strings and nested objects. JavaScriptSerializer parses each object
 * into a dictionary, and a converter is chosen from the segments' type field. On the way out,
 * ToMessage picks a converter by the runtime type of the value; it fills BriefLisSegment sets
 * through CheckAddField, serializes them into one '\r'-joined text and adds that text to the
 * message. Most failures come back as false or null and are logged in finally blocks; null
 * arguments and critical exceptions are thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Web.Script.Serialization;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// brief类的协议格式转换器（版本号：01.01.xxx）
    /// 内部使用brief库提供的json处理工具，外部通过这个类灌入对象数据;
    /// </summary>
    public partial class BriefLisObjectConvertor : LisObjectConvertorBase
    {
        #region Ext Fileds

        /// <summary>
        /// 创建通道峰属性字典
        /// </summary>
        /// <returns></returns>
        private static Dictionary<ChromatoPeakType, Dictionary<ChromaPeakInfoField, string>> CreateChromaPeakAttributeDict()
        {
            // Two-level table: peak type first, then peak info field, then the protocol key
            // string. Within one peak type, a later field with the same PeakField overwrites the
            // earlier one.
            Dictionary<ChromatoPeakType, Dictionary<ChromaPeakInfoField, string>> chromaPeakFieldDict = new Dictionary<ChromatoPeakType, Dictionary<ChromaPeakInfoField, string>>();
            // Only static fields of this class that carry ProtocolChromaPeakAttribute are read, so
            // the protocol keys for peaks come from those fields' values.
            List<KeyValuePair<FieldInfo, ProtocolChromaPeakAttribute>> chromaPeakFields = ReflectionHelper.ReadStaticFieldAttributes<ProtocolChromaPeakAttribute>(typeof(BriefLisObjectConvertor));
            foreach (var chromaPeakField in chromaPeakFields)
            {
                if (!chromaPeakFieldDict.ContainsKey(chromaPeakField.Value.PeakType))
                {
                    chromaPeakFieldDict[chromaPeakField.Value.PeakType] = new Dictionary<ChromaPeakInfoField, string>();
                }
                var subDict = chromaPeakFieldDict[chromaPeakField.Value.PeakType];
                // GetValue(null) works because the fields are static; the cast requires every
                // attributed field to hold a string.
                subDict[chromaPeakField.Value.PeakField] = (string)chromaPeakField.Key.GetValue(null);
            }
            return chromaPeakFieldDict;
        }

        /// <summary>
        /// 通道峰类型与峰信息字段名的字典
        /// </summary>
        protected Dictionary<ChromatoPeakType, Dictionary<ChromaPeakInfoField, string>> chromaPeakFieldDict = CreateChromaPeakAttributeDict();

        #endregion

        #region Construction & De-Construction

        /// <summary>
        /// 静态构造函数，建立参数名、参数标志名及报警字到字段名的映射
        /// </summary>
        static BriefLisObjectConvertor()
        {
            // Runs once per AppDomain, before the first instance or static member use, and reads
            // fieldAttributes, so that table must already be filled when this body runs.
            parameterNameToFieldName.Clear();
            parameterNameToFlagFieldName.Clear();
            foreach (KeyValuePair<string, BriefFieldAttribute> fieldAttribute in fieldAttributes)
            {
                string fieldName = fieldAttribute.Key;
                BriefFieldAttribute attribute = fieldAttribute.Value;
                // Maps the lowercase form of each field name back to its declared casing, so
                // GetParamName can accept names in any case; names that differ only by case
                // collapse to the last one seen.
                lowerFieldMap[fieldName.ToLower()] = fieldName;
                if (attribute.Group == BriefFieldGroup.Parameter)
                {
                    // Dictionary.Add throws on a duplicate key, so each ParamName must be unique
                    // within the Parameter group (the same holds for flags and alerts below).
                    parameterNameToFieldName.Add(attribute.ParamName, fieldName);
                }
                else if (attribute.Group == BriefFieldGroup.ParameterFlags)
                {
                    parameterNameToFlagFieldName.Add(attribute.ParamName, fieldName);
                }
                else if (attribute.Group == BriefFieldGroup.Alert)
                {
                    // Alert fields are keyed by their AbnormalAlert value rather than a parameter
                    // name.
                    alertToFieldName.Add(attribute.Alert, fieldName);
                }
            }
        }

        /// <summary>
        /// 唯一公共构造函数
        /// </summary>
        /// <param name="srcProtocolVersion">协议版本</param>
        /// <param name="srcHistGraph">直方图通讯数据</param>
        /// <param name="srcScatterGraph">散点图通讯数据</param>
        /// <param name="srcChromaGraph">色谱图通讯数据</param>
        public BriefLisObjectConvertor(string srcProtocolVersion, CommunicationGraphData srcHistGraph, CommunicationGraphData srcScatterGraph, CommunicationGraphData srcChromaGraph = CommunicationGraphData.None)
            : base(srcProtocolVersion, true, srcHistGraph, srcScatterGraph, srcChromaGraph)
        {
        }

        /// <summary>
        /// 克隆“复制构造”函数
        /// </summary>
        /// <param name="src">源对象</param>
        public BriefLisObjectConvertor(BriefLisObjectConvertor src)
            : base(src)
        {
        } 

        #endregion

        #region Method

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override bool CanConfirmQuery { get { return true; } }
              
        /// <summary>
        /// 获取所有的字段集合
        /// </summary>
        /// <returns>字段集合</returns>
        internal static List<string> GetallFields()
        {
            // Returns a new list, so callers can change it without affecting fieldAttributes.
            return fieldAttributes.Keys.ToList();
        }

        /// <summary>
        /// 根据参数名查找对应的字段名
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <returns>字段名</returns>
        internal static string GetParameterFieldName(string paramName)
        {
            // An unknown parameter name yields string.Empty rather than null; callers test for
            // empty.
            if (!parameterNameToFieldName.ContainsKey(paramName))
            {
                return string.Empty;
            }
            return parameterNameToFieldName[paramName];
        }

        /// <summary>
        /// 根据参数名查找对应的字段名
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <returns>字段名</returns>
        internal static string GetParameterFlagsFieldName(string paramName)
        {
            if (!parameterNameToFlagFieldName.ContainsKey(paramName))
            {
                return string.Empty;
            }
            return parameterNameToFlagFieldName[paramName];
        }

        /// <summary>
        /// 根据报警字查找对应的字段名
        /// </summary>
        /// <param name="alert">报警字</param>
        /// <returns>字段名</returns>
        internal static string GetAlertFieldName(AbnormalAlert alert)
        {
            if (!alertToFieldName.ContainsKey(alert))
            {
                return string.Empty;
            }
            return alertToFieldName[alert];
        }

        /// <summary>
        /// 生成项目的标志集合
        /// </summary>
        /// <param name="param">项目</param>
        /// <returns>项目标志</returns>
        internal static string GenerateFlags(ParamObject param)
        {
            // The result starts with at most one high/low marker, followed by one marker for each
            // flag in paramFlagConsts whose bits are all set in param.Flag.
            StringBuilder sb = new StringBuilder();

            //高低报警
            HighLowAlaram highlow = ParamCalService.CalParamHighLowFlag(param);
            // A high/low state with no entry in highlowAlarmConsts contributes nothing.
            if (highlowAlarmConsts.ContainsKey(highlow))
            {
                sb.Append(highlowAlarmConsts[highlow]);
            }

            //其他标志
            ParamFlag flag = param.Flag;
            foreach (ParamFlag paramFlag in paramFlagConsts.Keys)
            {
                // Bitwise test: a key matches only when all of its bits are present in the
                // parameter's flag, so a multi-bit key needs every bit set.
                if ((paramFlag & flag) == paramFlag)
                {
                    sb.Append(paramFlagConsts[paramFlag]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取参数标志类型
        /// </summary>
        /// <param name="value">参数标志字符串</param>
        /// <returns>参数标志类型</returns>
        internal static ParamFlag GetParamFlagValue(string value)
        {
            ParamFlag retValue = ParamFlag.None;
            // Reverse of the flag part of GenerateFlags: each marker found anywhere in the text
            // sets its flag bits. The high/low marker is not decoded back here.
            foreach (ParamFlag paramFlag in paramFlagConsts.Keys)
            {
                // A null value throws here; a text containing none of the markers gives
                // ParamFlag.None.
                if (value.Contains(paramFlagConsts[paramFlag]))
                {
                    retValue |= paramFlag;
                }
            }
            return retValue;
        }

        /// <summary>
        /// 指针搜索分隔符
        /// </summary>
        /// <param name="content">搜索的字符串</param>
        /// <param name="condition">搜索的内容</param>
        /// <param name="offset">超出字符串时，offset为字符串长度(指针超出string.endindex)</param>
        internal static void SkipToSeperator(string content, char[] condition, ref int offset)
        {
            // An offset already at or past the end is left unchanged, which may be greater than
            // Length.
            if (offset >= content.Length)
            {
                return;
            }
            // Example: content "ab,c" with condition {','} and offset 0 moves offset to 2. With no
            // separator after offset, it becomes content.Length.
            int seperatorIndex = content.IndexOfAny(condition, offset);
            offset = seperatorIndex >= 0 ? seperatorIndex : content.Length;
        }

        /// <summary>
        /// 指针直接跳过json文本中的字符串，到达指向字符串结尾的后一个item
        /// </summary>
        /// <param name="content">json文本表达</param>
        /// <param name="offset">待处理的字符串偏移量</param>
        internal static void SkipJsonString(string content, ref int offset)
        {
            // Called with offset on an opening quote, this leaves offset just past the matching
            // closing quote. If offset is not on a quote, nothing moves. A quote preceded by an
            // odd run of escape chars counts as part of the string. An unterminated string leaves offset at
            // content.Length.
            if (IsSpecifiedChar(content, offset, JsonMarks.StringTirgger))
            {
                // Steps past the opening quote so the search below cannot stop on it.
                offset = Math.Min(offset + 1, content.Length);
                do
                {
                    // Jumps to the next stringSeperator character. Only a quote there goes on to
                    // the escape check.
                    SkipToSeperator(content, stringSeperator, ref offset);
                    if (IsSpecifiedChar(content, offset, JsonMarks.StringTirgger))
                    {
                        int escapeCount = 0;
                        // Walks backwards over consecutive escape characters before the quote. The
                        // walk stops at the opening quote at the latest, since that quote is not
                        // an escape character.
                        while (IsSpecifiedChar(content, offset - 1 - escapeCount, JsonMarks.EscapeChar))
                        {
                            escapeCount++;
                        }
                        // Example: in "a\"b" the inner quote has one escape before it (odd) and is
                        // skipped. In "a\\" the final quote has two (even) and closes the string.
                        bool escape = escapeCount % 2 == 1;
                        if (!escape)
                        {
                            offset = Math.Min(offset + 1, content.Length);
                            return;
                        }
                        // Escaped quote: move past it and keep scanning for the real closing
                        // quote.
                        offset = Math.Min(offset + 1, content.Length);
                    }
                } while (offset < content.Length);
            }

            return;
        }

        /// <summary>
        /// 是否是命中的字符
        /// </summary>
        /// <param name="content">字符串</param>
        /// <param name="offset">偏移量</param>
        /// <param name="c">命中的字符</param>
        /// <returns>是否命中</returns>
        internal static bool IsSpecifiedChar(string content, int offset, char c)
        {
            // Only the upper bound is checked; an offset at or past the end simply reports false.
            return offset < content.Length && content[offset] == c;
        }

        /// <summary>
        /// 指针直接跳过json文本中的object，到达指向对象文本结尾的后一个item，其中：如果offset指向空字符则representation字符串等于空；
        /// </summary>
        /// <param name="content">json文本表达</param>
        /// <param name="offset">待处理的字符串偏移量</param>
        internal static string ReadJsonObjectText(string content, ref int offset)
        {
            // Moves to the next jsonObjectStart character. If there is none, there is no further
            // object and null is returned.
            SkipToSeperator(content, jsonObjectStart, ref offset);
            if (offset >= content.Length)
            {
                return null;
            }
            // Remembers where the object starts so the returned text includes its opening brace.
            int halfOffet = offset;
            offset++;

            do
            {
                // Each pass stops only on a string, a nested object or the closing brace. Anything
                // else, including running off the end, breaks out and yields null.
                SkipToSeperator(content, jsongBoundSeperators, ref offset);
                if (IsSpecifiedChar(content, offset, JsonMarks.StringTirgger))
                {
                    // Skipping the whole string keeps braces inside quoted text from being taken
                    // as object bounds.
                    SkipJsonString(content, ref offset);
                }
                else if (IsSpecifiedChar(content, offset, JsonMarks.ObjectStart))
                {
                    // Nested objects are consumed for their offset advance only; their text is
                    // discarded because the outer substring already contains them.
                    ReadJsonObjectText(content, ref offset);
                }
                else if (IsSpecifiedChar(content, offset, JsonMarks.ObjectEnd))
                {
                    // Closing brace of this object. Example: for "x{}y" the result is "{}" and
                    // offset is left on 'y', ready for the next call.
                    int i = offset;
                    string objectJson = content.Substring(halfOffet, i - halfOffet + 1);
                    offset++;
                    return objectJson;
                }
                else
                {
                    // The scan reached the end without a closing brace or stopped on an unexpected
                    // character; the caller treats null as "no more objects".
                    break;
                }
            } while (offset < content.Length);

            return null;
        }

        /// <summary>
        /// 获取字符串类型的字段
        /// </summary>
        /// <param name="segment">文本对象</param>
        /// <param name="name">字段名</param>
        /// <returns>字段值，如果不存在或不是字符串类型则返回空字符串</returns>
        internal static string GetStringField(IDictionary<string, object> segment, string name)
        {
            // Missing keys and non-string values such as numbers, arrays or null both become
            // string.Empty, so callers cannot tell them apart.
            object value = GetField(segment, name);
            if (!(value is string))
            {
                return string.Empty;
            }
            return (string)value;
        }

        /// <summary>
        /// 获取字符串数组类型的字段
        /// </summary>
        /// <param name="segment">Message segment</param>
        /// <param name="name">字段名</param>
        /// <returns>字段字符串数组，如果不存在或不是字符串类型则返回empty集合对象</returns>
        internal static List<string> GetStringArrayField(IDictionary<string, object> segment, string name)
        {
            // JavaScriptSerializer yields arrays as object[], which implements IList<object>. A
            // missing field or a non-array value gives an empty list.
            IList<object> value = GetField(segment, name) as IList<object>;
            List<string> strArr = new List<string>();
            if (value != null)
            {
                foreach (object item in value)
                {
                    // Elements that are not strings are dropped silently, so the result can be
                    // shorter than the JSON array.
                    if (item is string)
                    {
                        strArr.Add((string)item);
                    }
                }
            }
            return strArr;
        }

        /// <summary>
        /// 获取字段
        /// </summary>
        /// <param name="segment">文本对象</param>
        /// <param name="name">字段名</param>
        /// <returns>字段对象</returns>
        internal static object GetField(IDictionary<string, object> segment, string name)
        {
            // An exact key match is tried first. The loop below falls back to a case-insensitive
            // comparison and returns the first key that matches.
            if (segment.ContainsKey(name))
            {
                return segment[name];
            }
            foreach (string key in segment.Keys)
            {
                if (string.Compare(key, name, true) == 0)
                {
                    return segment[key];
                }
            }
            return null;
        }

        /// <summary>
        /// 将内部对象转化为json object
        /// </summary>
        /// <param name="text">文本</param>
        /// <returns>json object</returns>
        internal IDictionary<string, object> ToJsonObject(string text)
        {
            object deserializeObject = null;
            bool convertOK = false;

            try
            {
                JavaScriptSerializer jser = new JavaScriptSerializer();
                // For a JSON object the serializer returns a string-keyed dictionary. Arrays and
                // scalar values fail the cast below and give null.
                deserializeObject = jser.DeserializeObject(text);
                IDictionary<string, object> jsonObj = deserializeObject as IDictionary<string, object>;
                convertOK = jsonObj != null;

                return jsonObj;

            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(Logger, ex);
                // Critical exceptions are rethrown; any other parse error is logged and becomes
                // null.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                // Runs on every exit path, so a failed cast and a thrown parse error are both
                // logged with the input text.
                LisRecorder.RecordInfoIf(!convertOK, Logger, "BriefLisObjectConvertor.ToJsonObject:fail, text is {0}, deserializeObject is {1}.",
                    text, deserializeObject);
            }
        }

        /// <summary>
        /// 获取多个UnclassifyLisObject，其中只包含brief对象
        /// </summary>
        /// <param name="content">消息文本.format:..\r{...}\r{...}\r..</param>
        /// <returns>brief对象的json形式have too</returns>
        internal List<IDictionary<string, object>> GetsBriefSegments(string content)
        {
            int toobjFailCount = 0;
            int segmentCount = 0;
            bool stsOk = false;

            try
            {
                List<IDictionary<string, object>> jsons = new List<IDictionary<string, object>>();

                int pos = 0;
                // pos is carried across calls, so each ReadJsonObjectText call continues right
                // after the previous object.
                string json = ReadJsonObjectText(content, ref pos);

                // Stops at the first null from the scanner. Objects after an unterminated or
                // malformed one are therefore not read.
                while (json != null)
                {
                    IDictionary<string, object> jsonObj = ToJsonObject(json);
                    if (jsonObj != null)
                    {
                        jsons.Add(jsonObj);
                    }
                    // Objects that fail to parse are counted and skipped, not returned, so the
                    // list can hold fewer entries than the text has objects.
                    toobjFailCount += (jsonObj == null ? 1 : 0);
                    json = ReadJsonObjectText(content, ref pos);
                }

                segmentCount = jsons.Count;
                // Logged as a failure when any object failed or none was found, but the list is
                // still returned, possibly empty.
                stsOk = toobjFailCount <= 0 && segmentCount > 0;

                return jsons;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!stsOk, Logger, "BriefLisObjectConvertor.GetsBriefSegments:fail, toobjFailCount is {0}, segmentCount is {1}.",
                    toobjFailCount, segmentCount);
            }
        }

        #region ILisObjectConvertor

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override bool Equals(ILisObjectConvertor other)
        {
            // Delegates to the typed overload; a convertor of another kind arrives there as null.
            return Equals(other as BriefLisObjectConvertor);
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override object Clone()
        {
            // The clone is built through the copy constructor, which hands the source to the base
            // class.
            return new BriefLisObjectConvertor(this);
        }

        public override bool Confirm(object src, object response)
        {
            // Only a query paired with a response is checked; any other combination is never
            // confirmed.
            if (src is AnalyzerQuery && response is AnalyzerResponse)
            {
                AnalyzerQuery query = (AnalyzerQuery)src;
                AnalyzerResponse eResponse = (AnalyzerResponse)response;

                // The response belongs to the query when the sample IDs match exactly (ordinal,
                // case-sensitive string equality).
                return query.SampleID == eResponse.SampleInfo.SampleID;
            }
            return false;
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override bool ToMessage(object value, LisMessage msg)
        {
            // Null arguments are the only failures thrown; conversion failures are returned as
            // false.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }
            Func<object, LisMessage, bool> convertFun = null;
            bool res = false;
            bool isSuccess = false;

            try
            {
                //其它消息类型的消息转换
                convertFun = GetsToMessage(value);
                // A value type with no converter is reported as false and logged in the finally
                // block.
                if (convertFun == null)
                {
                    return false;
                }
                res = convertFun(value, msg);
                isSuccess = res;
                return res;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!isSuccess, Logger, "BriefLisObjectConvertor.ToMessage:fail, value is {0}, msg is {1}, func is {2}, res is {3}, isSuccess is {4}.",
                    value, msg, convertFun, res, isSuccess);
            }
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override object ToObject(LisMessage msg, object reserve = null)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }
            List<IDictionary<string, object>> briefSegments = null;
            Func<List<IDictionary<string, object>>, object> protocolConvertor = null;
            object ret = null;
            bool isSucess = false;
            try
            {
                //第一步：从消息中分离文本表达
                briefSegments = GetsBriefSegments(msg);
                // A null here only comes from the message-level splitter; an empty list goes on
                // and fails at the converter lookup.
                if (briefSegments == null)
                {
                    return null;
                }

                //第二步：查找内部处理方法
                protocolConvertor = GetsToObject(briefSegments);
                if (protocolConvertor == null)
                {
                    return null;
                }
                //第三步：执行转换
                ret = protocolConvertor(briefSegments);
                if (ret == null)
                {
                    return null;
                }
                isSucess = true;
                return ret;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!isSucess, Logger, "BriefLisObjectConvertor.ToObject:fail, func is {0}, ret is {1}.", protocolConvertor, ret);
            }
        }

        #endregion

        #endregion

        #region Handle Protocol

        /// <summary>
        /// 获取参数名称
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="group">数据段分组</param>
        /// <returns>如果是Parameter，则返回真实检测通道的名称；如果是ParameterFlags，则返回检测通道按钮的名称</returns>
        private static string GetParamName(string fieldName, out BriefFieldGroup group)
        {
            // Normalizes the caller's casing through lowerFieldMap. An unknown name becomes empty
            // and so matches neither lookup below.
            string ignoreCaseFieldName = fieldName.ToLower();
            fieldName = lowerFieldMap.ContainsKey(ignoreCaseFieldName) ? lowerFieldMap[ignoreCaseFieldName] : string.Empty;

            // BasicInfo is the default group, reported when the field is neither a parameter nor a
            // parameter flag field.
            group = BriefFieldGroup.BasicInfo;
            string paramName = TryGetKey(parameterNameToFieldName, fieldName, string.Empty);

            // The parameter lookup is tried first and wins if it gives a name; the flag lookup is
            // used only otherwise.
            if (!string.IsNullOrEmpty(paramName))
            {
                group = BriefFieldGroup.Parameter;
                return paramName;
            }

            // If this lookup also gives empty, the group stays BasicInfo and the empty string is
            // returned.
            paramName = TryGetKey(parameterNameToFlagFieldName, fieldName, string.Empty);
            group = !string.IsNullOrEmpty(paramName) ? BriefFieldGroup.ParameterFlags : group;

            return paramName;
        }

        /// <summary>
        /// 添加字段
        /// </summary>
        /// <param name="segment">文本信息数据段</param>
        /// <param name="field">协议字段</param>
        /// <param name="value">值</param>
        /// <returns>是否添加成功</returns>
        private bool CheckAddField(BriefLisSegment segment, string field, object value)
        {
            // Empty strings are not written at all, so optional fields with no value are left out
            // of the segment; null values are not filtered here.
            if (value is string && (string)value == string.Empty)
            {
                return false;
            }

            // The field must be known in fieldAttributes, and
            // LisProtocolWords.IsVersionAbove(protocolVersion, v) must hold for at least one of
            // its listed versions. Otherwise the field is dropped and false is returned.
            if (!fieldAttributes.ContainsKey(field) || !fieldAttributes[field].ProtocolVersions.Any(v => LisProtocolWords.IsVersionAbove(protocolVersion, v)))
            {
                return false;
            };
            // Added without further checks, because name and version were validated just above.
            segment.AddWithoutCheck(field, value);
            return true;
        }

        /// <summary>
        /// 添加字段
        /// </summary>
        /// <param name="segment">文本信息数据段</param>
        /// <param name="universalField">协议字段</param>
        /// <param name="repalceStr">需要替换的字段内容</param>
        /// <param name="commField">实际协议字段</param>
        /// <param name="value">值</param>
        /// <returns>是否添加成功</returns>
        private bool CheckAddVariantField(BriefLisSegment segment, string universalfield, string repalceStr, string commField, object value)
        {
            // Same empty-string and version rules as CheckAddField, but applied to the generic
            // field name.
            if (value is string && (string)value == string.Empty)
            {
                return false;
            }
            // The version check uses the generic name, because only that name has an entry in
            // fieldAttributes.
            if (!fieldAttributes.ContainsKey(universalfield) || !fieldAttributes[universalfield].ProtocolVersions.Any(v => LisProtocolWords.IsVersionAbove(protocolVersion, v)))
            {
                return false;
            };
            // Example: universalfield "Peak{n}Width" with repalceStr "{n}" and commField "2" is
            // stored as "Peak2Width". string.Replace substitutes every occurrence.
            segment.AddWithoutCheck(universalfield.Replace(repalceStr, commField), value);
            return true;
        }

        /// <summary>
        /// 获取多个UnclassifyLisObject，其中只包含brief对象
        /// </summary>
        /// <param name="message">待分解的消息</param>
        /// <returns>brief对象的json形式have too</returns>
        private List<IDictionary<string, object>> GetsBriefSegments(LisMessage message)
        {
            bool getSegmentsRes = false;
            bool stsOk = false;

            try
            {
                //第一步：将消息content合并成为一个字符串
                StringList content = message.Content;
                // Content entries are joined with no separator; the '\r' between objects written
                // by ToMessageSegments travels inside the text and is skipped by the scanner.
                string briefMessage = string.Join("", content);

                //第二步：调用内部方法，从文本中分离brief对象
                List<IDictionary<string, object>> jsons = GetsBriefSegments(briefMessage);

                // The string overload never returns null, so this check only guards the result; an
                // empty list still counts as success here.
                getSegmentsRes = jsons != null;
                stsOk = getSegmentsRes;

                return jsons;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!stsOk, Logger, "BriefLisObjectConvertor.GetBriefSegments:fail, getSegmentsRes is {0}.",
                    getSegmentsRes);
            }
        }

        /// <summary>
        /// 获取内部对象转换方法
        /// </summary>
        /// <param name="segments">数据段集合</param>
        /// <returns>转换方法委托</returns>
        private Func<List<IDictionary<string, object>>, object> GetsToObject(List<IDictionary<string, object>> segments)
        {
            // The order of these checks sets the priority: if any segment is a query, the query
            // converter wins even when response or result segments are also present.
            if (segments.Any(s => GetStringField(s, FieldType) == SegmentTypeQuery))
            {
                return this.ToObjectAnalyzerQuery;
            }
            if (segments.Any(s => GetStringField(s, FieldType) == SegmentTypeResponse))
            {
                return this.ToObjectAnalyzerResponse;
            }
            if (segments.Any(s => GetStringField(s, FieldType) == SegmentTypeSampleResultInfo))
            {
                return this.ToObjectAnalyzerResult;
            }
            if (segments.Any(s => GetStringField(s, FieldType) == SegmentTypeQCResultInfo))
            {
                return this.ToObjectQCResult;
            }
            // An empty segment list, or segments without a recognized type, give no converter, and
            // ToObject returns null.
            return null;
        }

        /// <summary>
        /// brief协议文本key value表达转换为协议文本json表达
        /// </summary>
        /// <param name="segments">多个数据段</param>
        /// <returns>每个数据段都是json格式的字符串</returns>
        private string ToMessageSegments(params BriefLisSegment[] segments)
        {
            bool convertOk = false;

            try
            {
                StringBuilder content = new StringBuilder();
                bool firstSegment = true;
                foreach (BriefLisSegment segment in segments)
                {
                    // Separates objects with '\r', the same layout that GetsBriefSegments reads
                    // back.
                    if (!firstSegment)
                    {
                        content.Append('\r');
                    }
                    // Each segment is serialized straight into the shared StringBuilder as one
                    // JSON object.
                    JavaScriptSerializer jser = new JavaScriptSerializer();
                    jser.Serialize(segment, content);
                    firstSegment = false;
                }
                // With no segments the result is an empty string, which SetSegments treats as a
                // failure.
                convertOk = true;
                return content.ToString();
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(Logger, ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!convertOk, Logger, "BriefLisObjectConvertor.GetSegments:fail.");
            }
        }

        /// <summary>
        /// 拼接brief多个文本分段，到brief lis协议format对应的对象
        /// </summary>
        /// <param name="message">服务框架分配的lis消息</param>
        /// <param name="segments">文本分段</param>
        /// <returns>是否转换成功</returns>
        private bool SetSegments(LisMessage message, params BriefLisSegment[] segments)
        {
            bool convertOk = false;
            bool addRes = false;
            bool stsOk = false;

            try
            {
                string content = this.ToMessageSegments(segments);
                // Both a serializer failure (null) and an empty segment list (empty text) stop
                // here, before anything is added to the message.
                convertOk = !string.IsNullOrEmpty(content);
                if (!convertOk)
                {
                    return false;
                }
                // The whole multi-object text is added to the message as a single entry.
                addRes = message.Add(content);
                stsOk = addRes;

                return stsOk;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!stsOk, Logger, "BriefLisObjectConvertor.SetSegments:fail, convertOk is {0}, addRes is {1}.",
                    convertOk, addRes);
            }
        }

        /// <summary>
        /// 根据项目反馈报文，查询转换该对象到brief协议消息的方法
        /// </summary>
        /// <param name="value">内部对象</param>
        /// <returns>转换方法委托</returns>
        private Func<object, LisMessage, bool> GetsToMessage(object value)
        {
            // Type tests use 'is', so a subclass goes to the first branch whose type it matches.
            if (value is AnalyzerQuery)
            {
                return this.ToMessageAnalyzerQuery;
            }
            if (value is AnalyzerResponse)
            {
                return this.ToMessageAnalyzerResponse;
            }
            if (value is AnalyzerResult)
            {
                return this.ToMessageAnalyzerResult;
            }
            if (value is LisQCResult)
            {
                return this.ToMessageQCResult;
            }
            return null;
        }

        #region Query

        /// <summary>
        /// 查询对象CONVERTOR:内部对象转换为brief数据表达
        /// </summary>
        /// <param name="value">内部对象</param>
        /// <param name="message">转换后的brief消息数据</param>
        /// <returns>是否转换成功</returns>
        private bool ToMessageAnalyzerQuery(object value, LisMessage message)
        {
            // Reached only through GetsToMessage, which has already checked the type, so the cast
            // is not null there.
            AnalyzerQuery query = value as AnalyzerQuery;
            bool setSegmentsRes = false;
            bool stsOk = false;

            try
            {
                BriefLisSegment segment = new BriefLisSegment();
                // The results of CheckAddField are ignored; a field that is empty or not available
                // for this protocol version is simply left out.
                this.CheckAddField(segment, FieldType, SegmentTypeQuery);
                this.CheckAddField(segment, FieldSampleID, query.SampleID);
                // A project type missing from projectTypeConsts maps to an empty string, so the
                // test item type field is omitted.
                CheckAddField(segment, FieldTestItemType, TryGetValue(projectTypeConsts, query.ProjectType, string.Empty));
                // Success depends only on serializing the segment and adding it to the message.
                setSegmentsRes = this.SetSegments(message, segment);
                stsOk = setSegmentsRes;

                return stsOk;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!stsOk, Logger, "BriefLisObjectConvertor.ToMessageAnalyzerQuery:fail, value is {0}, setSegmentsRes is {1}.",
                    value, setSegmentsRes);
            }
        }

        #endregion

        #endregion

    }
}

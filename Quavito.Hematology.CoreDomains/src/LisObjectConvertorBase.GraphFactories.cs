/*
 * Turns raw instrument attribute dictionaries into Histogram and Scattergram objects, maps
 * scattergram extras into ScatterExtraData, and builds lookup tables from attributes on static
 * fields of LisObjectConvertorBase. Both graph factories follow the same steps: check that the
 * required keys exist, read them, parse the integers with the current culture, Base64-decode the
 * payload, require a metadata length of 1, then construct the object. Any early return or
 * exception makes their finally block log every value gathered so far, and the caller only sees
 * null. The reflection builders each read static string fields tagged with one attribute type and
 * key the result by the field's value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Utility;
using DimensionType = Quavito.Hematology.CommonTypes.DimensionType;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// LisObjectConvertorBase的核心类，所有协议发送端数据对象转换器实现应该是继承此类
    /// </summary>
    public partial class LisObjectConvertorBase : ILisObjectConvertor, IEquatable<ILisObjectConvertor>, ICloneable, IEquatable<LisObjectConvertorBase>
    {
        /// <summary>
        /// 判断当前协议版本是否支持项目来源
        /// 协议版本为'BC6800HL7'从'BC6800-HL7 V6.0 版本'开始支持；
        /// 协议版本为'BC6800ASTM'从'BC6800-ASTM V6.0 版本'开始支持；
        /// 协议版本为'LABXPERT'从'LABXPERT-V6.0版本'开始支持；
        /// </summary>
        /// <returns></returns>
        protected bool IsSupportProjectType()
        {
            // Returns true when any one of the four LisProtocolWords checks accepts
            // protocolVersion; they are evaluated left to right and stop at the first true.
            return LisProtocolWords.IsVersionAbove(this.protocolVersion, "BC6800HL7V3")
                   || LisProtocolWords.IsVersionAbove(this.protocolVersion, "BC6800AstmV3")
                   || LisProtocolWords.IsLabXpertVersion(this.protocolVersion)
                   || LisProtocolWords.IsBC6000Version(this.protocolVersion);
        }

        /// <summary>
        /// A null list means the caller is not collecting comments, so the call does nothing; null
        /// or empty comments are dropped, so the list only gains non-empty strings, duplicates
        /// included.
        /// </summary>
        private static void CheckAndAddComment(List<string> mathcedComments, string comment)
        {
            if (mathcedComments == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(comment))
            {
                mathcedComments.Add(comment);
            }
        }

        
        /// <summary>
        /// Returns a Histogram or null, never throwing for missing or malformed data; validLen and
        /// height are not read from rawData and go straight to the constructor.
        /// </summary>
        private static Histogram CreateHistogram(ILisLogger logger, Dictionary<string, string> rawData, int validLen, string totalAttribute, string leftAttribute,
            string rightAttribute, string metaLenAttribute, string dataAttribute, int height)
        {
            // 统计结果，如果成功则返回实例，否则返回null
            var instance = default(Histogram);

            // These locals are declared outside the try so the finally block can log how far
            // processing got; values not reached keep their initial false, empty or null.
            var containsTotal = false;
            var containsLeft = false;
            var containsRight = false;
            var containsMetaLen = false;
            var containsData = false;

            var total = string.Empty;
            var left = string.Empty;
            var right = string.Empty;
            var metaLen = string.Empty;
            var dataValue = string.Empty;

            bool tryParseTotalRes = false;
            bool tryParseLeftRes = false;
            bool tryParseRightRes = false;
            bool tryParseMetaLenRes = false;

            byte[] data = null;
            var isSuccess = false;

            try
            {
                // Dictionary.ContainsKey throws ArgumentNullException for a null attribute name,
                // and a null rawData throws NullReferenceException; in both cases the finally
                // block still runs and logs before the exception propagates.
                containsTotal = rawData.ContainsKey(totalAttribute);
                containsLeft = rawData.ContainsKey(leftAttribute);
                containsRight = rawData.ContainsKey(rightAttribute);
                containsMetaLen = rawData.ContainsKey(metaLenAttribute);
                containsData = rawData.ContainsKey(dataAttribute);

                // 只有有这些字段的时候才能正常创建直方图
                if (!containsTotal || !containsLeft || !containsRight || !containsMetaLen || !containsData)
                {
                    return null;
                }

                total = rawData[totalAttribute];
                left = rawData[leftAttribute];
                right = rawData[rightAttribute];
                metaLen = rawData[metaLenAttribute];
                dataValue = rawData[dataAttribute];

                // 刚初始化的时候，cdb记录的原始数据的字段值都是-1，serab记录的原始数据的字段值都是-10000，所以这里不能处理负数
                int total1 = 0;
                int left1 = 0;
                int right1 = 0;
                int metaLen1 = 0;
                // NumberStyles.Any with the current culture accepts signs, group separators and a
                // zero fraction, so under en-US "1,024" parses to 1024 and "12.0" to 12, while
                // "12.5" fails and leaves the result false.
                tryParseTotalRes = int.TryParse(total, NumberStyles.Any, CultureInfo.CurrentCulture, out total1);
                tryParseLeftRes = int.TryParse(left, NumberStyles.Any, CultureInfo.CurrentCulture, out left1);
                tryParseRightRes = int.TryParse(right, NumberStyles.Any, CultureInfo.CurrentCulture, out right1);
                tryParseMetaLenRes = int.TryParse(metaLen, NumberStyles.Any, CultureInfo.CurrentCulture, out metaLen1);

                // Decoding runs even when a parse above failed; a null result from
                // TryFromBase64String counts as a failure in the next check.
                data = TryFromBase64String(logger, dataValue);
                if (!tryParseTotalRes || !tryParseLeftRes || !tryParseRightRes || !tryParseMetaLenRes || data == null)
                {
                    return null;
                }

                // 直方图Data的长度元数据的类型必须为1
                if (metaLen1 != 1)
                {
                    return null;
                }

                // Only this assignment sets isSuccess, so each earlier return reaches the finally
                // block with it false and triggers the failure log.
                isSuccess = true;

                // 创建直方图实例
                instance = new Histogram(total1, validLen, height, left1, right1, data);
            }
            finally
            {
                // The finally block runs on every return and on exceptions from the lookups, so
                // one log line covers all failure paths.
                if (!isSuccess)
                {

                    LisRecorder.RecordInfo(
                        logger,
                        "LisObjectConvertorBase.CreateHistogram:fail, rawData is {0}, totalAttribute is {1}, leftAttribute is {2}, rightAttribute is {3}, metaLenAttribute is {4}, dataAttribute is {5}, height is {6}, containsTotal is {7}, containsLeft is {8}, containsRight is {9}, containsMetaLen is {10}, containsData is {11}, total is {12}, left is {13}, right is {14}, metaLen is {15}, data is {16}, tryParseTotalRes is {17}, tryParseLeftRes is {18}, tryParseRightRes is {19}, tryParseMetaLenRes is {20}, dataValue is {21}, isSuccess is {22}.",
                        rawData,
                        totalAttribute,
                        leftAttribute,
                        rightAttribute,
                        metaLenAttribute,
                        dataAttribute,
                        height,

                        containsTotal,
                        containsLeft,
                        containsRight,
                        containsMetaLen,
                        containsData,

                        total,
                        left,
                        right,
                        metaLen,
                        dataValue,
                        tryParseTotalRes,
                        tryParseLeftRes,
                        tryParseRightRes,
                        tryParseMetaLenRes, data, isSuccess);
                }
            }

            return instance;
        }

        /// <summary>
        /// Returns a Scattergram or null; the four integer attributes become the default
        /// dimensions, and the data key, unlike the histogram's, is not required to exist.
        /// </summary>
        private static Scattergram CreateScattergram(ILisLogger logger, Dictionary<string, string> rawData, string fscattribute, string sscattribute, string flattribute,
            string fsclogattribute, string metaLenAttribute, string dataAttribute)
        {
            // 统计结果，如果成功则返回实例，否则返回null
            var instance = default(Scattergram);

            var containsFsc = false;
            var containsSsc = false;
            var containsFl = false;
            var containsFsclog = false;
            var containsMetaLen = false;
            var containsData = false;

            var fsc = string.Empty;
            var ssc = string.Empty;
            var fl = string.Empty;
            var fsclog = string.Empty;
            var metaLen = string.Empty;
            var dataValue = string.Empty;

            bool tryParseFscRes = false;
            bool tryParseSscRes = false;
            bool tryParseFlRes = false;
            bool tryParseFsclogRes = false;
            bool tryParseMetaLenRes = false;

            byte[] data = null;
            var isSuccess = false;

            try
            {
                containsFsc = rawData.ContainsKey(fscattribute);
                containsSsc = rawData.ContainsKey(sscattribute);
                containsFl = rawData.ContainsKey(flattribute);
                containsFsclog = rawData.ContainsKey(fsclogattribute);
                containsMetaLen = rawData.ContainsKey(metaLenAttribute);
                containsData = rawData.ContainsKey(dataAttribute);

                // 只有这些属性全部存在的时候，才能正常创建散点图
                if (!containsFsc || !containsSsc || !containsFl || !containsFsclog || !containsMetaLen)
                {
                    return null;
                }

                fsc = rawData[fscattribute];
                ssc = rawData[sscattribute];
                fl = rawData[flattribute];
                fsclog = rawData[fsclogattribute];
                metaLen = rawData[metaLenAttribute];
                // A missing data key gives an empty string to TryFromBase64String, and whether
                // that decodes to null decides the following check.
                dataValue = containsData ? rawData[dataAttribute] : string.Empty;

                int fsc1 = 0;
                int ssc1 = 0;
                int fl1 = 0;
                int fsclog1 = 0;
                int metaLen1 = 0;
                tryParseFscRes = int.TryParse(fsc, NumberStyles.Any, CultureInfo.CurrentCulture, out fsc1);
                tryParseSscRes = int.TryParse(ssc, NumberStyles.Any, CultureInfo.CurrentCulture, out ssc1);
                tryParseFlRes = int.TryParse(fl, NumberStyles.Any, CultureInfo.CurrentCulture, out fl1);
                tryParseFsclogRes = int.TryParse(fsclog, NumberStyles.Any, CultureInfo.CurrentCulture, out fsclog1);
                tryParseMetaLenRes = int.TryParse(metaLen, NumberStyles.Any, CultureInfo.CurrentCulture, out metaLen1);

                data = TryFromBase64String(logger, dataValue);
                // The metaLen parse result is not tested here; a failed parse leaves metaLen1 at
                // 0, which the metaLen1 != 1 check then rejects, so "abc" for metaLen still yields
                // null.
                if (!tryParseFscRes || !tryParseSscRes || !tryParseFlRes || !tryParseFsclogRes || data == null)
                {
                    return null;
                }

                // 散点图Data的长度元数据的类型必须为1
                if (metaLen1 != 1)
                {
                    return null;
                }
                
                // The instance is built with MultipleType.None, zero bounds, an empty grid list
                // and the default InstrumentType, so GetScatterExtraData on it gives factor None,
                // zero bounds and no grids.
                isSuccess = true;

                // The four parsed values go to Scattergram.CreateDefaultDimension in the order
                // fsc, ssc, fl, fsclog.
                var dims = Scattergram.CreateDefaultDimension(fsc1, ssc1, fl1, fsclog1);

                // 创建散点图实例
                instance = new Scattergram(dims, data, MultipleType.None, 0, 0, 0, 0, new List<byte[]>(), false, default(InstrumentType));
            }
            finally
            {
                if (!isSuccess)
                {
                    // Logs the same kind of snapshot as the histogram factory, with the
                    // scattergram's six attribute names and their parse results.
                    LisRecorder.RecordInfo(
                        logger,
                        "LisObjectConvertorBase.CreateScattergram:fail, rawData is {0}, fscAttribute is {1}, sscAttribute is {2}, flAttribute is {3}, fsclogAttribute is {4}, metaLenAttribute is {5}, dataAttribute is {6}, containsFsc is {7}, containsSsc is {8}, containsFl is {9}, containsFsclog is {10}, containsMetaLen is {11}, containsData is {12}, fsc is {13}, ssc is {14}, fl is {15}, fsclog is {16}, metaLen is {17}, data is {18}, tryParseFscRes is {19}, tryParseSscRes is {20}, tryParseFlRes is {21}, tryParseFsclogRes is {22}, tryParseMetaLenRes is {23}, dataValue is {24}, isSuccess is {25}.",
                        rawData,
                        fscattribute,
                        sscattribute,
                        flattribute,
                        fsclogattribute,
                        metaLenAttribute,
                        dataAttribute,

                        containsFsc,
                        containsSsc,
                        containsFl,
                        containsFsclog,
                        containsMetaLen,
                        containsData,

                        fsc,
                        ssc,
                        fl,
                        fsclog,
                        metaLen,
                        dataValue,
                        tryParseFscRes,
                        tryParseSscRes,
                        tryParseFlRes,
                        tryParseFsclogRes,
                        tryParseMetaLenRes,
                        data,
                        isSuccess);
                }
            }

            return instance;
        }

        /// <summary>
        /// 生成内部采图属性名
        /// </summary>
        protected static string GenerateInternalGraphAttributeName(string className, string attributeName)
        {
            // Joins the two names with a slash, e.g. ("Wbc", "Data") gives "Wbc/Data"; the culture
            // has no effect on plain string arguments.
            return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", className, attributeName);
        }

        /// <summary>
        /// GetValue(null) reads each static field, and the cast needs the field to hold a string;
        /// two fields holding the same value make Dictionary.Add throw ArgumentException.
        /// </summary>
        private static Dictionary<string, ProtocolAbnormalAlertAttribute> CreateAlertAttributes()
        {
            var ret = new Dictionary<string, ProtocolAbnormalAlertAttribute>();
            var fieldAttrs = ReflectionHelper.ReadStaticFieldAttributes<ProtocolAbnormalAlertAttribute>(typeof(LisObjectConvertorBase));
            foreach (var fieldAttr in fieldAttrs)
            {
                ret.Add((string)fieldAttr.Key.GetValue(null), fieldAttr.Value);
            }

            return ret;
        }

        /// <summary>
        /// Same pattern as CreateAlertAttributes, for ProtocolParamFlagAttribute, with the same
        /// rule that field values must be distinct.
        /// </summary>
        private static Dictionary<string, ProtocolParamFlagAttribute> CreateParamFlagAttributes()
        {
            var ret = new Dictionary<string, ProtocolParamFlagAttribute>();
            var fieldAttrs = ReflectionHelper.ReadStaticFieldAttributes<ProtocolParamFlagAttribute>(typeof(LisObjectConvertorBase));
            foreach (var fieldAttr in fieldAttrs)
            {
                ret.Add((string)fieldAttr.Key.GetValue(null), fieldAttr.Value);
            }

            return ret;
        }

        /// <summary>
        /// Same pattern, for ProtocolParamAttribute; a repeated field value throws from Add.
        /// </summary>
        private static Dictionary<string, ProtocolParamAttribute> CreateParamAttributes()
        {
            var ret = new Dictionary<string, ProtocolParamAttribute>();
            var fieldAttrs = ReflectionHelper.ReadStaticFieldAttributes<ProtocolParamAttribute>(typeof(LisObjectConvertorBase));
            foreach (var fieldAttr in fieldAttrs)
            {
                ret.Add((string)fieldAttr.Key.GetValue(null), fieldAttr.Value);
            }

            return ret;
        }

        /// <summary>
        /// Same pattern, for ProtocolScanningParamsAttribute; a repeated field value throws from
        /// Add.
        /// </summary>
        private static Dictionary<string, ProtocolScanningParamsAttribute> CreateScanningParamAttributes()
        {
            var ret = new Dictionary<string, ProtocolScanningParamsAttribute>();
            var fieldAttrs = ReflectionHelper.ReadStaticFieldAttributes<ProtocolScanningParamsAttribute>(typeof(LisObjectConvertorBase));
            foreach (var fieldAttr in fieldAttrs)
            {
                ret.Add((string)fieldAttr.Key.GetValue(null), fieldAttr.Value);
            }

            return ret;
        }

        /// <summary>
        /// Element order follows the order in which ReadStaticFieldAttributes returns the fields,
        /// and repeated values are kept rather than merged.
        /// </summary>
        private static string[] CreateCommonAttributeCollection()
        {
            // 读取指定类中标记属性ProtocolCommonFieldAttribute的值
            var fieldAttributeList = ReflectionHelper.ReadStaticFieldAttributes<ProtocolCommonFieldAttribute>(typeof(LisObjectConvertorBase));
            
            // 考虑到修改的方便和代码的简洁，这样写还是比手动列出ProtocolCommonFieldAttribute的最后一维方便许多
            return fieldAttributeList.Select(p => (string)p.Key.GetValue(null)).ToArray();
        }

        /// <summary>
        /// Groups field values by PeakType and then PeakField; the inner indexer overwrites, so a
        /// later field with the same pair replaces an earlier one instead of throwing.
        /// </summary>
        private static Dictionary<ChromatoPeakType, Dictionary<ChromaPeakInfoField, string>> CreateChromaPeakAttributeDict()
        {
            var dict = new Dictionary<ChromatoPeakType, Dictionary<ChromaPeakInfoField, string>>();
            var raws = ReflectionHelper.ReadStaticFieldAttributes<ProtocolChromaPeakAttribute>(typeof(LisObjectConvertorBase));
            foreach (var raw in raws)
            {
                if (!dict.ContainsKey(raw.Value.PeakType))
                {
                    dict[raw.Value.PeakType] = new Dictionary<ChromaPeakInfoField, string>();
                }

                var inner = dict[raw.Value.PeakType];
                inner[raw.Value.PeakField] = (string)raw.Key.GetValue(null);
            }

            return dict;
        }

        

        /// <summary>
        /// Returns the Value of the first dimension of the given type, or 128 when none exists;
        /// e.g. a dimension of that type with Value 256 gives 256.
        /// </summary>
        private static int GetDimensionType(Scattergram data, DimensionType type)
        {
            var dims = data.Dimensions.ToList();
            return dims.Exists(d => d.Type == type) ? dims.First(d => d.Type == type).Value : 128;
        }

        /// <summary>
        /// Returns null for a null scattergram; otherwise each grid entry is a flat array of
        /// alternating x and y values turned into Points, and a null Grid gives an empty list, not
        /// null.
        /// </summary>
        private static ScatterExtraData GetScatterExtraData(Scattergram scatter)
        {
            if (null == scatter)
            {
                return null;
            }

            var grids = new List<List<Point>>();
            if (scatter.Grid != null)
            {
                for (var k = 0; k < scatter.Grid.Count; k++)
                {
                    // Null entries and odd-length arrays are skipped whole, so [10, 20, 30]
                    // contributes nothing instead of two values.
                    if (scatter.Grid[k] == null || scatter.Grid[k].Length % 2 != 0)
                    {
                        continue;
                    }

                    var gridPoints = new List<Point>();
                    // The list is added before it is filled, so a zero-length array still adds an
                    // empty point list to grids.
                    grids.Add(gridPoints);
                    for (var ix = 0; ix < scatter.Grid[k].Length; ix += 2)
                    {
                        // Pairs are read by stepping two at a time, e.g. [10, 20, 30, 40] yields
                        // (10, 20) and (30, 40).
                        gridPoints.Add(new Point(scatter.Grid[k][ix], scatter.Grid[k][ix + 1]));
                    }
                }
            }

            // Left, Right, Top and Bottom are passed through unchanged; only Multiple is
            // converted.
            return new ScatterExtraData(ToMultipleFactor(scatter.Multiple), scatter.Left, scatter.Right, scatter.Top, scatter.Bottom, grids);
        }

        /// <summary>
        /// Maps None, Three and Eight to the MultipleFactor values of the same names; any other
        /// MultipleType falls to the default and is treated like None.
        /// </summary>
        private static MultipleFactor ToMultipleFactor(MultipleType multiple)
        {
            switch (multiple)
            {
                case MultipleType.None:
                    return MultipleFactor.None;

                case MultipleType.Three:
                    return MultipleFactor.Three;

                case MultipleType.Eight:
                    return MultipleFactor.Eight;

                default:
                    // 当乘数设备不在指定类型中时，返回1倍乘数
                    return MultipleFactor.None;
            }
        }
    }
}

/*
 * Converts a parameter's result from one unit to another using UnitConvertInfo entries, each of
 * which pairs a parameter name and unit with a Power factor. UnitConvert reads the shared list
 * from DictionaryServiceOP and guards the call with a log-and-default catch. ConvertParamValue
 * adds the empty-result sentinel. ConvertParamValueInternal does the lookup and the arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 参数结果的单位转换
    /// </summary>
    public class UnitConvertor
    {
        /// <summary>
        /// The private constructor leaves the static methods as the only way to use the class.
        /// </summary>
        private UnitConvertor()
        {
        }

        /// <summary>
        /// 功能： 把目标参数进行单位转换
        /// </summary>
        /// <param name="units">单位转换信息</param>
        /// <param name="paramName">参数名称</param>
        /// <param name="srcValue">参数原始结果（如果结果为两种类型或者非数字则当作字符串处理）</param>
        /// <param name="srcUnit">参数原始单位</param>
        /// <param name="dstUnit">参数目标单位</param>
        /// <param name="defaultValue">转换失败后的返回值</param>
        /// <returns>转换后的值</returns>
        public static object ConvertParamValue(List<UnitConvertInfo> units, string paramName, object srcValue, string srcUnit, string dstUnit, object defaultValue)
        {
            return ConvertParamValueInternal(units, paramName, srcValue, srcUnit, dstUnit, defaultValue, DictionaryServiceOP.ParamConstValues.EmptyParamValue);
        }
        
        /// <summary>
        /// 单位换算
        /// </summary>
        /// <param name="paramName">参数名称</param>
        /// <param name="srcUnit">源单位</param>
        /// <param name="dstUnit">目标单位</param>
        /// <param name="srcValue">换算前数值</param>
        /// <param name="defaultValue">换算失败提供的显示,通常为「*」</param>
        /// <returns>换算后的数值</returns>
        public static object UnitConvert(string paramName, string srcUnit, string dstUnit, object srcValue, object defaultValue)
        {
            object convertResult;
            try
            {
                List<UnitConvertInfo> units = DictionaryServiceOP.UnitConvertInfos;
                convertResult = UnitConvertor.ConvertParamValue(units, paramName, srcValue, srcUnit, dstUnit, defaultValue);
            }
            catch (Exception ex)
            {
                // Every exception is logged; those that ExceptionHelper.IsCritialException flags
                // are rethrown, and the rest yield defaultValue.
                GenericLogger<TraceLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                { 
                    throw ;
                }
                return defaultValue;
            }
            return convertResult;
        }
        /// <summary>
        /// 内部方法。
        /// 功能： 把目标参数进行单位转换
        /// </summary>
        /// <param name="units">单位转换信息</param>
        /// <param name="paramName">参数名称</param>
        /// <param name="srcValue">参数原始结果（如果结果为两种类型或者非数字则当作字符串处理）</param>
        /// <param name="srcUnit">参数原始单位</param>
        /// <param name="dstUnit">参数目标单位</param>
        /// <param name="defaultValue">转换失败后的返回值</param>
        /// <param name="EmptyParamValue">空值结果</param>
        /// <returns>转换后的值</returns>
        internal static object ConvertParamValueInternal(List<UnitConvertInfo> units, string paramName, object srcValue, string srcUnit, string dstUnit, object defaultValue, double EmptyParamValue)
        {
            // A null list, null or empty name, or null unit fails before the equal-unit check, so
            // even identical units return defaultValue here.
            bool condition = units != null && !string.IsNullOrEmpty(paramName) && srcUnit != null && dstUnit != null;
            if (!condition)
            {
                return defaultValue;
            }

            // Equal units return the value untouched before any lookup, so a parameter with no
            // table entries still passes through.
            if (srcUnit == dstUnit)
            {
                return srcValue;
            }

            // FirstOrDefault takes the first matching entry when there are duplicates; if either
            // side has no entry, the result is defaultValue.
            UnitConvertInfo from = units.FirstOrDefault(u => u.ParamName == paramName && u.Unit == srcUnit);
            UnitConvertInfo to = units.FirstOrDefault(u => u.ParamName == paramName && u.Unit == dstUnit);

            if (from == null || to == null)
            {
                return defaultValue;
            }

            // Only a boxed double is scaled; strings, boxed ints and any other type come back
            // unchanged.
            if (!(srcValue is double))
            {
                return srcValue;
            }
            // The empty-result sentinel is returned as is, not scaled.
            if ((double)srcValue != EmptyParamValue)
            {
                // With from.Power 1000 and to.Power 1, a value of 4.5 becomes 4.5 * 1000 / 1 =
                // 4500.
                return ((double)srcValue) * from.Power / to.Power;
            }
            else
            {
                return srcValue;
            }
        }
    }
}

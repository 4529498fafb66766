/*
 * Declares four print-support flags as an attribute on PrintContentType members and answers flag
 * queries per content type. PrintContentTypeHelper reads all attributes once, through
 * ReflectionHelper, into a static dictionary keyed by content type. Each query looks the type up
 * there and returns the requested flag, or false when the type has no entry. The attribute's flags
 * are set only in its constructor and exposed through read-only properties.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 处理打印项目类型对功能进行支持
    /// </summary>
    public class SupportPrintAttribute : Attribute
    {
        /// <summary>
        /// 是否支持血报告
        /// </summary>
        private bool isSupportBloodPrint;

        /// <summary>
        /// 是否支持自定义项目
        /// </summary>
        private bool isSupportCustomParamPrint;

        /// <summary>
        /// 是否支持体液报告
        /// </summary>
        private bool isSupportBodyPrint;

        /// <summary>
        /// 是否更新打印状态
        /// </summary>
        private bool isNeedUpdatePrintState;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="srcSupportBloodPrint">血</param>
        /// <param name="srcSupportCustomParamPrint">自定义</param>
        /// <param name="srcSupportBodyPrint">体液</param>
        /// <param name="srcNeedUpdatePrintState">是否需要更新打印状态</param>
        public SupportPrintAttribute(
            bool srcSupportBloodPrint,
            bool srcSupportCustomParamPrint,
            bool srcSupportBodyPrint,
            bool srcNeedUpdatePrintState)
        {
            // The four flags are fixed here in constructor-argument order and cannot change
            // afterwards.
            this.isSupportBloodPrint = srcSupportBloodPrint;
            this.isSupportCustomParamPrint = srcSupportCustomParamPrint;
            this.isSupportBodyPrint = srcSupportBodyPrint;
            this.isNeedUpdatePrintState = srcNeedUpdatePrintState;
        }

        /// <summary>
        /// 是否支持自定义项目
        /// </summary>
        public bool IsSupportCustomParamPrint
        {
            get
            {
                return isSupportCustomParamPrint;
            }
        }

        /// <summary>
        /// 是否支持血报告
        /// </summary>
        public bool IsSupportBloodPrint
        {
            get
            {
                return isSupportBloodPrint;
            }
        }

        /// <summary>
        /// 是否支持体液报告
        /// </summary>
        public bool IsSupportBodyPrint
        {
            get
            {
                return isSupportBodyPrint;
            }
        }

        /// <summary>
        /// 是否需要更新打印状态
        /// </summary>
        public bool IsNeedUpdatePrintState
        {
            get
            {
                return isNeedUpdatePrintState;
            }
        }
    }

    /// <summary>
    /// 打印帮助类
    /// </summary>
    public static class PrintContentTypeHelper
    {
        /// <summary>
        /// 支持自定义项目打印类型设置
        /// </summary>
        private static Dictionary<PrintContentType, SupportPrintAttribute> supportCustomParamDict = ReflectionHelper.ReadStaticAttributes<PrintContentType, SupportPrintAttribute>(typeof(PrintContentType));

        /// <summary>
        /// 判断单个打印项目是否支持自定义项目
        /// </summary>
        /// <param name="type">打印项目</param>
        /// <returns>是否支持</returns>
        public static bool IsSupportCustomParamPrint(PrintContentType type)
        {
            // A type missing from the dictionary, or mapped to a null attribute, counts as not
            // supporting custom parameters.
            SupportPrintAttribute att = !supportCustomParamDict.ContainsKey(type) ? null : supportCustomParamDict[type];
            return att == null ? false : att.IsSupportCustomParamPrint;
        }

        /// <summary>
        /// 判断单个打印项目是否支持血报告
        /// </summary>
        /// <param name="type">打印项目</param>
        /// <returns>是否支持</returns>
        public static bool IsSupportBloodPrint(PrintContentType type)
        {
            // The same dictionary serves every query. A type without the attribute answers false
            // for blood reports.
            SupportPrintAttribute att = !supportCustomParamDict.ContainsKey(type) ? null : supportCustomParamDict[type];
            return att == null ? false : att.IsSupportBloodPrint;
        }

        /// <summary>
        /// 判断打印项目是否支持体液报告
        /// </summary>
        /// <param name="type">打印项目</param>
        /// <returns>是否支持</returns>
        public static bool IsSupportBodyPrint(PrintContentType type)
        {
            // An unknown type answers false for body-fluid reports.
            SupportPrintAttribute att = !supportCustomParamDict.ContainsKey(type) ? null : supportCustomParamDict[type];
            return att == null ? false : att.IsSupportBodyPrint;
        }

        /// <summary>
        /// 判断打印项目是否需要更新打印状态
        /// </summary>
        /// <param name="type">打印项目</param>
        /// <returns>是否需要更新打印状态</returns>
        public static bool IsNeedUpadateTestState(PrintContentType type)
        {
            // Despite its method name, this returns the attribute's IsNeedUpdatePrintState flag,
            // and false for types without the attribute.
            SupportPrintAttribute att = !supportCustomParamDict.ContainsKey(type) ? null : supportCustomParamDict[type];
            return att == null ? false : att.IsNeedUpdatePrintState;
        }
    }
}

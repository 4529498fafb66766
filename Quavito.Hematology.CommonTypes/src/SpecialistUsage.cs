/*
 * Maps each SpecialistUsage value to the ReportType and the default rule file names set by a
 * SpecialistUsageAttribute on its enum field. SpecialistUsageHelper reads those attributes once
 * into a static dictionary. Its extension methods look the usage up there and return
 * ReportType.Unknown, string.Empty or false for a value with no entry. A usage counts as for
 * auto-audit or for prompts only when the matching file name is non-empty.
 */
using System;
using Quavito.Hematology.Utility;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 报告用途
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class SpecialistUsageAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcTarget">结果类型</param>
        /// <param name="srcDefaultRuleFileName">自动审核专家库文件名</param>
        /// <param name="srcDefaultPromptRuleFileName">提示规则库文件名</param>
        internal SpecialistUsageAttribute(ReportType srcTarget, string srcDefaultRuleFileName, string srcDefaultPromptRuleFileName)
        {
            // The constructor does no checks. A null file name is stored as null, which
            // ForAutoAudit and ForPrompt treat as unset, but the name getters then return null
            // rather than string.Empty.
            target = srcTarget;
            defaultRuleFilename = srcDefaultRuleFileName;
            defaultPromptRuleFileName = srcDefaultPromptRuleFileName;
        }

        /// <summary>
        /// 判断是否被赋值表示用于自动审核配置
        /// </summary>
        public bool ForAutoAudit
        {
            get
            {
                // Null and empty both count as unset, so an attribute with no rule file name but
                // with a prompt file name is for prompts only.
                return !string.IsNullOrEmpty(defaultRuleFilename);
            }
        }

        /// <summary>
        /// 判断是否被赋值表示用于消息提示配置
        /// </summary>
        public bool ForPrompt
        {
            get
            {
                return !string.IsNullOrEmpty(defaultPromptRuleFileName);
            }
        }

        /// <summary>
        /// 结果类型
        /// </summary>
        public ReportType Target
        {
            get
            {
                return target;
            }
        }

        /// <summary>
        /// 自动审核专家库文件名
        /// </summary>
        public string DefaultRuleFileName
        {
            get
            {
                return defaultRuleFilename;
            }
        }

        /// <summary>
        /// 提示规则库文件名
        /// </summary>
        public string DefaultPromptRuleFileName
        {
            get
            {
                return defaultPromptRuleFileName;
            }
        }

        #region 字段

        /// <summary>
        /// 结果类型
        /// </summary>
        private ReportType target;

        /// <summary>
        /// 自动审核专家库文件名
        /// </summary>
        private string defaultRuleFilename = string.Empty;

        /// <summary>
        /// 提示规则库文件名
        /// </summary>
        private string defaultPromptRuleFileName = string.Empty;
        #endregion
    }

    /// <summary>
    /// 报告用途所有属性读取以及属性帮助
    /// </summary>
    public static class SpecialistUsageHelper
    {
        /// <summary>
        /// 报告用途所有属性
        /// </summary>
        private static Dictionary<SpecialistUsage, SpecialistUsageAttribute> attributes = ReflectionHelper.ReadStaticAttributes<SpecialistUsage, SpecialistUsageAttribute>(typeof(SpecialistUsage));

        /// <summary>
        /// 获取结果类型
        /// </summary>
        /// <param name="usage">报告用途</param>
        /// <returns>结果类型</returns>
        public static ReportType GetTarget(this SpecialistUsage usage)
        {
            // The key check returns a fallback for a usage that has no entry in the dictionary,
            // instead of letting the indexer throw KeyNotFoundException.
            if (!attributes.ContainsKey(usage))
            {
                return ReportType.Unknown;
            }
            return attributes[usage].Target;
        }

        /// <summary>
        /// 获取自动审核专家库文件名
        /// </summary>
        /// <param name="usage">报告用途</param>
        /// <returns>自动审核专家库文件名</returns>
        public static string GetDefaultRuleFileName(this SpecialistUsage usage)
        {
            if (!attributes.ContainsKey(usage))
            {
                // Returns string.Empty, not null, for a usage with no entry, so callers can test
                // the result with string.IsNullOrEmpty.
                return string.Empty;
            }
            return attributes[usage].DefaultRuleFileName;
        }

        /// <summary>
        /// 获取提示规则库文件名
        /// </summary>
        /// <param name="usage">报告用途</param>
        /// <returns>提示规则库文件名</returns>
        public static string GetDefaultPromptRuleFileName(this SpecialistUsage usage)
        {
            if (!attributes.ContainsKey(usage))
            {
                // As in GetDefaultRuleFileName, a usage with no entry yields string.Empty.
                return string.Empty;
            }
            return attributes[usage].DefaultPromptRuleFileName;
        }

        /// <summary>
        /// 判断是否用于自动审核，有被赋值的自动审核专家库文件名
        /// </summary>
        /// <param name="usage">报告用途</param>
        /// <returns>true指自动专家库文件名被赋值</returns>
        public static bool ForAutoAudit(this SpecialistUsage usage)
        {
            // The && short-circuits on a missing key, so a usage with no entry gives false rather
            // than throwing. A usage with an entry gives true only when its rule file name is
            // non-empty.
            return attributes.ContainsKey(usage) && attributes[usage].ForAutoAudit;
        }

        /// <summary>
        /// 判断是否用于消息提示，有被赋值的规则库文件名
        /// </summary>
        /// <param name="usage">报告用途</param>
        /// <returns>true指规则库文件名被赋值</returns>
        public static bool ForPrompt(this SpecialistUsage usage)
        {
            // Same lookup as ForAutoAudit, but it checks the prompt rule file name.
            return attributes.ContainsKey(usage) && attributes[usage].ForPrompt;
        }

    }
}

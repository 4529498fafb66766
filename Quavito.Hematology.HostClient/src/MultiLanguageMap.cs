/*
 * Maps each supported LanguageType to a culture code and a display name, and uses these maps to
 * build CultureInfo objects or to pick a LanguageType from a culture code or from the system
 * culture. Both dictionaries are filled once by InitOrginData during static initialization. The
 * public properties hand out copies, so callers cannot change the shared maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 语言种类与其他数据的关系
    /// </summary>
    public static class MultiLanguageMap
    {
        /// <summary>
        /// 语言种类与语言文化名称的对应关系
        /// </summary>
        private static Dictionary<LanguageType, string> langcultypes = null;

        /// <summary>
        /// 语言种类与语言名称的对应关系
        /// </summary>
        private static Dictionary<LanguageType, string> langtypenames = InitOrginData();

        /// <summary>
        /// 语言种类与语言文化名称的对应关系
        /// </summary>
        public static Dictionary<LanguageType, string> LangTypeCultureNames
        {
            get
            {
                return new Dictionary<LanguageType, string>(langcultypes);
            }
        }

        /// <summary>
        /// 语言种类与语言名称的对应关系
        /// </summary>
        public static Dictionary<LanguageType, string> LangTypeDisplayNames
        {
            get
            {
                return new Dictionary<LanguageType, string>(langtypenames);
            }
        }

        /// <summary>
        /// 创建语言文化对象
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static CultureInfo CreateCulture(LanguageType lang)
        {
            // Throws KeyNotFoundException for a LanguageType value that has no culture code, such
            // as an integer cast to the enum outside Chinese and English.
            return new CultureInfo(langcultypes[lang]);
        }

        /// <summary>
        /// 创建语言文化UI对象
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static CultureInfo CreateUICulture(LanguageType lang)
        {
            switch (lang)
            {
                case LanguageType.Chinese:
                    return CreateCulture(lang);
                case LanguageType.English:
                    return CreateCulture(lang);
                // Values other than Chinese and English end here with NotSupportedException and
                // never reach the dictionary lookup.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 根据语言文化代码获取语言类型，若不存在，返回原值
        /// </summary>
        /// <param name="cultureName"></param>
        /// <param name="defaultType"></param>
        /// <returns></returns>
        public static LanguageType GetLangTypeByCode(string cultureName, LanguageType defaultType)
        {
            if (string.IsNullOrEmpty(cultureName))
            {
                return defaultType;
            }

            // The match is an exact, case-sensitive string comparison, so en-GB or zh-cn return
            // defaultType.
            if (!langcultypes.ContainsValue(cultureName))
            {
                return defaultType;
            }

            // This line is reached only after ContainsValue succeeded, so FirstOrDefault always
            // finds a real pair here.
            var item = langcultypes.FirstOrDefault(l => l.Value.Equals(cultureName));

            return item.Key;
        }

        /// <summary>
        /// 根据当前系统语言，获得软件支持的语言类型
        /// </summary>
        /// <param name="defaultType">若操作系统语言不被软件支持时，返回的默认类型</param>
        /// <returns></returns>
        public static LanguageType GetLangTypeBySystem(LanguageType defaultType)
        {
            // Uses the formatting culture (CurrentCulture), not CurrentUICulture.
            string langcode = CultureInfo.CurrentCulture.Name;

            // Every Chinese variant, such as zh, zh-TW or zh-Hans, is folded to zh-CN so that it
            // maps to Chinese. Other languages are looked up as they are, so en-GB falls back to
            // defaultType.
            if (langcode == "zh"
                || langcode.StartsWith("zh-"))
            {
                langcode = "zh-CN";
            }

            return GetLangTypeByCode(langcode, defaultType);
        }

        /// <summary>
        /// 初始化资料
        /// </summary>
        /// <returns></returns>
        private static Dictionary<LanguageType, string> InitOrginData()
        {
            // Static initializers run in declaration order, so the null initializer of
            // langcultypes has already run when this assignment happens. If langcultypes were
            // declared after langtypenames, its null initializer would wipe this dictionary.
            langcultypes = new Dictionary<LanguageType, string>();
            Dictionary<LanguageType, string> langnames = new Dictionary<LanguageType, string>();

            langcultypes.Add(LanguageType.Chinese, "zh-CN");
            langnames.Add(LanguageType.Chinese, "简体中文");

            langcultypes.Add(LanguageType.English, "en-US");
            langnames.Add(LanguageType.English, "English");

            return langnames;
        }
    }
}

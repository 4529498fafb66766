/*
 * Holds three fixed tables keyed by MRLanguageType: culture names such as "fr-FR", names shown to
 * the user, and folder names for custom print templates. All three are built once during static
 * initialization. Every public property hands out a new copy, so callers may change what they get
 * without touching the shared tables. CreateCulture builds a CultureInfo from the culture-name
 * table, and CreateUICulture first maps several languages onto the Russian or Polish culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System;

namespace Quavito.Hematology.Utility
{
    public static class MultiLanguageMap
    {
        /// <summary>
        /// 多语言映射
        /// </summary>
        static System.Collections.Generic.Dictionary<MRLanguageType, string> langcultypes = null;

        /// <summary>
        /// Static field initializers run in textual order. langcultypes is first set to null, and
        /// then InitOrginData fills it while building this table. If langcultypes were declared
        /// below this line, its null initializer would run afterwards and wipe the filled table.
        /// </summary>
        static System.Collections.Generic.Dictionary<MRLanguageType, string> langtypenames = InitOrginData();

        /// <summary>
        /// Only nine languages have a template folder. PortuguesePortugal, German, Czech, Greek and
        /// Romania are absent, so an indexer lookup for them in the returned copy throws
        /// KeyNotFoundException.
        /// </summary>
        static System.Collections.Generic.Dictionary<MRLanguageType, string> customPrintTemplateLang = InitCustomPrintTemplateLang();

        /// <summary>
        /// 多语言映射
        /// </summary>
        public static Dictionary<MRLanguageType, string> LangTypeCultureNames
        {
            get
            {
                return new Dictionary<MRLanguageType, string>(langcultypes);
            }
        }

        /// <summary>
        /// 对应语言的名称
        /// </summary>
        public static Dictionary<MRLanguageType, string> LangTypeDisplayNames
        {
            get
            {
                return new Dictionary<MRLanguageType, string>(langtypenames);
            }
        }

        /// <summary>
        /// 自定义打印模板的语言文件夹名称
        /// </summary>
        public static Dictionary<MRLanguageType, string> CustomPrintTemplateLang
        {
            get
            {
                return new Dictionary<MRLanguageType, string>(customPrintTemplateLang);
            }
        }

        /// <summary>
        /// MultiLanguageMaps.CreateCulture
        /// </summary>
        /// <param name="lang"></param>
        public static CultureInfo CreateCulture(MRLanguageType lang)
        {
            // Every language added in InitOrginData has an entry; any other value throws
            // KeyNotFoundException.
            return new CultureInfo(langcultypes[lang]);
        }


        /// <summary>
        /// 由语言类型生成文化类型(没有那么多文化界面，将文化界面降级生成)
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static CultureInfo CreateUICulture(MRLanguageType lang)
        {
            // Chinese, English, Greek and Romania get their own culture. French, Turkish, Russian
            // and both Portuguese variants get ru-RU, and Spanish, Italian, Polish, German and
            // Czech get pl-PL. Any other value throws NotSupportedException, so a newly added
            // language must be listed here as well as in InitOrginData.
            switch (lang)
            {
                case MRLanguageType.Chinese:
                case MRLanguageType.English:
                case MRLanguageType.Greek:
                case MRLanguageType.Romania:
                    return  CreateCulture(lang);
                case MRLanguageType.French:
                case MRLanguageType.Turkish:
                case MRLanguageType.Russian:
                case MRLanguageType.PortuguesePortugal:
                case MRLanguageType.PortugueseBrazil:
                    return CreateCulture(MRLanguageType.Russian);
                case MRLanguageType.Spanish:
                case MRLanguageType.Italian:
                case MRLanguageType.Polish:
                case MRLanguageType.German:
                case MRLanguageType.Czech:
                    return CreateCulture(MRLanguageType.Polish);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 初始化自定义打印模板的语言文件夹名称
        /// </summary>
        /// <returns></returns>
        private static System.Collections.Generic.Dictionary<MRLanguageType, string> InitCustomPrintTemplateLang()
        {
            // The keys here are a subset of those registered in InitOrginData.
            Dictionary<MRLanguageType, string> languageType_LanguageName = new Dictionary<MRLanguageType, string>
            {
                { MRLanguageType.Chinese, "Chinese" },
                { MRLanguageType.English, "English" },
                { MRLanguageType.French, "French" },
                { MRLanguageType.Italian, "Italian" },
                { MRLanguageType.PortugueseBrazil, "PortugueseBrazil" },
                { MRLanguageType.Russian, "Russian" },
                { MRLanguageType.Spanish, "Spanish" },
                { MRLanguageType.Turkish, "Turkish" },
                { MRLanguageType.Polish, "Polish" }
            };
            return languageType_LanguageName;
        }

        private static System.Collections.Generic.Dictionary<MRLanguageType, string> InitOrginData()
        {
            // Two tables are filled side by side. Culture names go straight into the static field,
            // and display names are returned for langtypenames, so each language added here gets
            // both entries.
            langcultypes = new System.Collections.Generic.Dictionary<MRLanguageType, string>();
            Dictionary<MRLanguageType, string> tpnames = new Dictionary<MRLanguageType, string>();

            langcultypes.Add(MRLanguageType.Chinese, "zh-CN");
            tpnames.Add(MRLanguageType.Chinese, "简体中文");

            langcultypes.Add(MRLanguageType.English, "en-US");
            tpnames.Add(MRLanguageType.English, "English");

            langcultypes.Add(MRLanguageType.French, "fr-FR");
            tpnames.Add(MRLanguageType.French, "Français");

            langcultypes.Add(MRLanguageType.Spanish, "es-ES");
            tpnames.Add(MRLanguageType.Spanish, "Español");

            langcultypes.Add(MRLanguageType.Turkish, "tr-TR");
            tpnames.Add(MRLanguageType.Turkish, "Türkçe");

            langcultypes.Add(MRLanguageType.Italian, "it-IT");
            tpnames.Add(MRLanguageType.Italian, "Italiano");

            langcultypes.Add(MRLanguageType.Russian, "ru-RU");
            tpnames.Add(MRLanguageType.Russian, "Русский");

            langcultypes.Add(MRLanguageType.Polish, "pl-PL");
            tpnames.Add(MRLanguageType.Polish, "Polski");

            langcultypes.Add(MRLanguageType.PortuguesePortugal, "pt-PT");
            tpnames.Add(MRLanguageType.PortuguesePortugal, "Português-Portugal");

            langcultypes.Add(MRLanguageType.German, "de-DE");
            tpnames.Add(MRLanguageType.German, "Deutsch");

            langcultypes.Add(MRLanguageType.Czech, "cs-CZ");
            tpnames.Add(MRLanguageType.Czech, "Česky");

            langcultypes.Add(MRLanguageType.PortugueseBrazil, "pt-BR");
            tpnames.Add(MRLanguageType.PortugueseBrazil, "Português-Brazil");            

            langcultypes.Add(MRLanguageType.Greek, "el-GR");
            tpnames.Add(MRLanguageType.Greek, "Ελληνικά");

            langcultypes.Add(MRLanguageType.Romania, "ro-RO");
            tpnames.Add(MRLanguageType.Romania, "Română");

            return tpnames;
        }
    }
}

/*
 * Holds the process-wide current language in one static field, read and written through
 * CurrentLanguage; the private constructor leaves only static use, and the value starts at
 * MRLanguageType's default.
 */
namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 用于处理文化/语言环境相关的设置
    /// </summary>
    public sealed class CultureEnvironment
    {
        private CultureEnvironment()
        {
            
        }

        /// <summary>
        /// 获取或设置当前语言类型
        /// </summary>
        public static MRLanguageType CurrentLanguage
        {
            get { return currentLanguage; }
            set { 
                    if (value != CurrentLanguage)
                    {
                        currentLanguage = value;
                    }
                }
        }

        private static MRLanguageType currentLanguage;
    }
}

/*
 * Maps the current thread culture to a SQL Server collation name. Chinese culture names give
 * Chinese_PRC_CI_AS and English ones give SQL_Latin1_General_CP1_CI_AS. Every other culture yields
 * an empty string, which callers must handle.
 */
using System.Globalization;

namespace Quavito.Hematology.Utility {
    /// <summary>
    /// Collate字符串转换器
    /// </summary>
    public sealed class CollateTranslator
    {
        /// <summary>
        /// 私有构造函数避免被初始化
        /// </summary>
        private CollateTranslator()
        {
        }

        /// <summary>
        /// 取得数据库需要的好的排序规则当前文化
        /// </summary>
        /// <returns>数据库排序规则</returns>
        /// <remarks>
        /// http://msdn.microsoft.com/zh-cn/library/aa258845(v=sql.80).aspx
        /// 旧版数据库中确定的排序规则与软件当前CultureInfo比较之后，只区分中文和英文，其他文化返回空字符串
        /// </remarks>
        public static string FetchDBCollateString()
        {
            CultureInfo tCultureInfo = CultureInfo.CurrentCulture;
            string tDBCollateString = string.Empty;
            if (tCultureInfo != null)
            {
                // Matching is exact on the culture name, so for example "zh-TW" or "en-GB" reach
                // the default branch and the result stays empty.
                switch (tCultureInfo.Name)
                {
                    case "zh-CHS":
                    case "zh-CHT":
                    case "zh-CN":
                        tDBCollateString = "Chinese_PRC_CI_AS";
                        break;
                    case "en":
                    case "en-US":
                        tDBCollateString = "SQL_Latin1_General_CP1_CI_AS";
                        break;
                    default:
                        break;
                }
            }

            return tDBCollateString;
        }
    }
}

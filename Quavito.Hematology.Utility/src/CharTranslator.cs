using System;
using System.Linq;
using System.Text;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 中英文字母，标点的半角/全角转换
    /// </summary>
    public sealed class CharTranslator
    {
        #region 不应被使用的类型，工具类（仅但被用于进程空间))
        private CharTranslator()
        {
        }
        #endregion

        #region 字面常量
        private const int DbcBlank = 12288;      // Full-Blank DBC
        private const int SbcBlank  = 32;        // Semi-Blank SBC
        private const int SbcUpperLimit = 127;    // SBC 上限
        private const int DbcLowerLimit = 65280;   // DBC 下限
        private const int DbcUpperLimit = 65375;   // DBC 上限
        /// <summary>
        /// This is the offset between ASCII and fullwidth forms; for example, 'A' 65 + 65248 =
        /// 65313 (U+FF21). The space is the exception: 32 maps to 12288 (U+3000).
        /// </summary>
        private const int Coeff = 65248;
        #endregion

        #region 对外访问接口
        /// <summary>
        /// 将半角字母、数字等转化为全角
        /// </summary>
        /// <remarks>
        /// <para>
        /// 半角（英文）字 符包括：大小写英文字母、数字键、空格、以及各种符号 （如：！…… *（）——= + ·| 、{}【】；’‘：“”，。《》、？/）以 Unicode 2.1 十六进制码值表示由 0020 至 007E，其对应的全角字符 十六进制码值则由 FF00 至  FF5F，（连同特殊符号£￠￡￢￣￤￥￦和 &#8361）一起划归为全角符号区段（Fullwidth ASCII variants）。
        /// </para>
        /// </remarks>
        /// <param name="srcstring">半角字符串</param>
        /// <returns>全角字符串</returns>
        public static string ToDbc(string srcstring)
        {
            // A null string throws, and an empty string returns empty.
            if (srcstring == null)
            {
                throw new ArgumentNullException("srcstring");
            }
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < srcstring.Length; i++)
            {
                char lchar = srcstring[i];
                if (lchar == SbcBlank) // 如果是半角空格，直接用全角空格替代
                {
                    lchar = (char)DbcBlank;
                }
                else if (lchar > SbcBlank && lchar < SbcUpperLimit) // 字符是!到~之间的可见字符
                {
                    lchar = (char)(lchar + Coeff); // 全角与半角相差65248
                }
                result.Append(lchar);
            }
            srcstring = result.ToString();
            return srcstring;
        }

        /// <summary>
        /// 将全角的字符、字母转化为半角的字符、字母
        /// </summary>
        /// <remarks>
        /// <para>
        /// 半角（英文）字 符包括：大小写英文字母、数字键、空格、以及各种符号 （如：！…… *（）——= + ·| 、{}【】；’‘：“”，。《》、？/）以 Unicode 2.1 十六进制码值表示由 0020 至 007E，其对应的全角字符 十六进制码值则由 FF00 至  FF5F，（连同特殊符号£￠￡￢￣￤￥￦和 &#8361）一起划归为全角符号区段（Fullwidth ASCII variants）。
        /// </para>
        /// </remarks>
        public static string ToSbc(string srcstring)
        {
            if (srcstring == null)
            {
                throw new ArgumentNullException("srcstring");
            }
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < srcstring.Length; i++ )
            {
                char lchar = srcstring[i];
                if (lchar == DbcBlank) // 全角空格直接转换
                {
                    lchar = (char)SbcBlank;
                }
                else if (lchar > DbcLowerLimit && lchar < DbcUpperLimit) // 字符是！到～之间的可见字符
                {
                    lchar = (char)(lchar - Coeff); // 全角半角的差值
                }
                result.Append(lchar);
            }
            srcstring = result.ToString();
            return srcstring;
        }
        #endregion
    }
}

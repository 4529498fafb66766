/*
 * Maps a fixed set of character-set names to the names the CV platform shows, and turns a name
 * into an Encoding object. Each public const name field carries a CellaVisionEncodingAttribute.
 * The static attributes dictionary is built from this class's fields through ReflectionHelper when
 * the type is initialized. Encodings and GetCVName read that dictionary. GetEncodingOrDefault uses
 * the runtime's Encoding lookup, falling back to the western European name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.LisServicePlatform
  {
    /// <summary>
    /// 字符集编码
    /// </summary>
    public class CellaVisionEncodings
      {

        /// <summary>
        /// 默认编码(西欧编码).
        /// </summary>
        public static string DefaultEncoding
          {
            // This is the same const that GetEncodingOrDefault falls back to, so the default and
            // the fallback stay in step.
            get
              {
                return WesternEuropeanEncodingName;
              }
          }
        /// <summary>
        /// 支持的编码列表
        /// </summary>
        public static string[] Encodings
          {
            get
              {
                // A new array is built on each call, so a caller that changes it does not change
                // the dictionary.
                return attributes.Keys.ToArray();
              }
          }
        /// <summary>
        /// 得到编码对应的CV平台上的编码名称，如果没有对应的，则返回空字符串.
        /// </summary>
        /// <param name="codePage">编码标识.</param>
        /// <returns>CV平台上的名称.</returns>
        public static String GetCVName(String codePage)
          {
            // The null or empty test comes first because Dictionary.ContainsKey throws on a null
            // key.
            if (!String.IsNullOrEmpty(codePage) && attributes.ContainsKey(codePage))
              {
                return attributes[codePage].CVName;
              }

            // An empty string, not null, signals that there is no CV name, so callers can use the
            // result without a null check.
            return String.Empty;
          }

        /// <summary>
        /// 得到一个编码，如果无法完成就使用默认编码，如果默认编码也失败则返回空.
        /// </summary>
        /// <param name="encodingCodePage">可选编码标识</param>
        /// <returns>已初始化的编码对象，失败时返回空</returns>
        public static Encoding GetEncodingOrDefault(String encodingCodePage)
          {
            // Any name the runtime knows is accepted here, not only the listed ones; "utf-8"
            // yields UTF-8 even though GetCVName("utf-8") returns an empty string.
            Encoding encoding = CellaVisionEncodings.GetEncoding(encodingCodePage);
            if (encoding != null)
              {
                return encoding;
              }

            // This is reached for a null, empty or unknown name. It can still return null if the
            // runtime cannot supply iso-8859-1.
            return CellaVisionEncodings.GetEncoding(CellaVisionEncodings.DefaultEncoding);
          }

               /// <summary>
        /// 得到指定名称的编码，无法得到时返回空
        /// </summary>
        /// <param name="encodingCodePage">编码标识</param>
        /// <returns>已初始化的编码对象，失败时返回空</returns>
        private static Encoding GetEncoding(String encodingCodePage)
          {
            try
              {
                // Unknown names throw ArgumentException. A null name throws ArgumentNullException,
                // which derives from it, so both land in the catch.
                return Encoding.GetEncoding(encodingCodePage);
              }
            catch (ArgumentException)
              {
                return null;
              }
          }


		#region 编码标识定义
        /// <summary>
        /// 字符集 - 西欧字符编码
        /// </summary>
        [CellaVisionEncoding(CVName = "ANSI Latin1:Western European")]
        public const String WesternEuropeanEncodingName = "iso-8859-1";
        /// <summary>
        /// 字符集 - 日本
        /// </summary>
        [CellaVisionEncoding(CVName = "Janpanese(Shift-JIS)")]
        public const String JanpaneseEncodingName = "shift_jis";
        /// <summary>
        /// 字符集 - 简体中文
        /// </summary>
        [CellaVisionEncoding(CVName = "Simplied Chinese(GB2312)")]
        public const String ChineseSimpifiedEncodingName = "gb2312";
        /// <summary>
        /// 字符集 - 繁体中文
        /// </summary>
        [CellaVisionEncoding(CVName = "Traditional Chinese(Big5)")]
        public const String ChineseTraditionalEncodingName = "big5";
        /// <summary>
        /// 字符集 - 韩语
        /// </summary>
        [CellaVisionEncoding(CVName = "EUC Korean")]
        public const String KoreanEncodingName = "euc-kr";
        /// <summary>
        /// 字符集 - 俄语
        /// </summary>
        [CellaVisionEncoding(CVName = "Russian(1251)")]
        public const String RussiaEncodingName = "windows-1251";
        /// <summary>
        /// 字符集 - 泰语
        /// </summary>
        [CellaVisionEncoding(CVName = "Thai")]
        public const String ThaiEncodingName = "windows-874";
        #endregion
        /// <summary>
        /// 已配置好的编码字符属性
        /// </summary>
        private static Dictionary<String, CellaVisionEncodingAttribute> attributes = ReflectionHelper.ReadStaticAttributes<String, CellaVisionEncodingAttribute>(typeof(CellaVisionEncodings));
      }

    /// <summary>
    /// 编码属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class CellaVisionEncodingAttribute : Attribute
      {
        /// <summary>
        /// CV编码名称
        /// </summary>
        public string CVName
          {
            // An attribute that sets no CVName reports an empty string from the field initializer,
            // never null.
            get
              {
                return cvname;
              }
            set
              {
                cvname = value;
              }
          }
        //CV编码名称
        private string cvname = String.Empty;
      }
  }

/*
 * An internal attribute that attaches a fixed mode name string to an enum field and exposes that
 * string as read-only.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class NativeCommportConvertAnalyzeModeAttribute : System.Attribute
    {
        /// <summary>
        /// 生成指定类型的新的枚举值特性类的新实例。
        /// </summary>
        /// <param name="srcNativeMode">表示在数据通信模块进行完枚举值转换后的枚举值名称字符串</param>
        public NativeCommportConvertAnalyzeModeAttribute(string srcNativeMode)
        {
            // Null is rejected, but an empty string is accepted and stored as is.
            if (srcNativeMode == null)
            {
                throw new ArgumentNullException("srcNativeMode");
            }
            nativeMode = srcNativeMode;
        }
        private string nativeMode = string.Empty;
        /// <summary>
        /// 获取数据通信模块进行完枚举值转换后的枚举值名称字符串
        /// </summary>
        public string NativeMode
        {
            get { return nativeMode; }
        }
    }

}

/*
 * Looks up strings by key in loose resource files kept in a given directory, returning an empty
 * string whenever a value cannot be obtained. The constructor builds the file-based
 * ResourceManager once, and every GetString call reuses it. Lookup failures are shown to the user
 * in a message box instead of being thrown, so callers always get a non-null string.
 */
using System;
using System.Resources;
using System.Windows.Forms;

namespace PrintPlatform.Common
{
    #region 文件资源管理类
    /// <summary>
    /// 文件资源管理类
    /// </summary>
    public class FileBaseResourceManager
    {
        /// <summary>
        /// 文件资源管理器
        /// </summary>
        private System.Resources.ResourceManager rm;

        /// <summary>
        /// 用于文件资源被找不到时分析异常
        /// </summary>
        private StringResourceNotFoundException exception;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="baseName">资源文件的基础名称</param>
        /// <param name="strResourcesDir">子目录名称</param>
        public FileBaseResourceManager(string baseName, string strResourcesDir)
        {
            //实例字符串资源没找到异常
            exception = new StringResourceNotFoundException();

            //创建该组件关连的字符串资源
            rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(baseName, strResourcesDir, null);
        }

        /// <summary>
        /// 取得资源文件定义的内容
        /// </summary>
        /// <param name="name">资源内Key值</param>
        /// <returns>资源内容，未取到时为空字符串</returns>
        public string GetString(string name)
        {
            //取得资源文件定义的内容
            string strReturnMessage = null;

            // Any exception from the lookup, such as a missing resource file, is caught here so
            // the method still returns normally.
            try
            {
                strReturnMessage = rm.GetString(name);
            }
            catch (Exception err)
            {
                // The user sees only the exception text, and execution falls through with a null
                // result.
                MessageBox.Show(err.Message);
            }

            // A missing key yields null, so null and an empty value both become "", and callers
            // cannot tell an absent key from an empty entry.
            if (string.IsNullOrEmpty(strReturnMessage))
            {
                return "";
            }

           return strReturnMessage;
        }
    }
    #endregion

    #region 找不到字符串资源的异常类
    /// <summary>
    /// 找不到字符串资源的异常类
    /// </summary>
    public class StringResourceNotFoundException : System.Exception
    {
        /// <summary>
        /// The message is fixed, and no constructor accepts a key or an inner exception.
        /// </summary>
        public StringResourceNotFoundException()
            : base("String Resource Not Found Exception Happend.")
        {
        }
    }
    #endregion
}

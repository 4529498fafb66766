/*
 * Gives application-wide static access to strings in "Strings" resource files under
 * ConfigFile\MultiLanguage beside the executable. The shared manager is created once, when the
 * class is first used. Both GetString overloads look up the key, treat a missing resource set as a
 * miss, and then return the id itself instead of a value. The public constructor does nothing,
 * because all state and lookups are static.
 */
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace PrintPlatform.Common
{
    /// <summary>
    /// 资源管理器
    /// </summary>
    public sealed class ResourceManager
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ResourceManager()
        {
        }

        /// <summary>
        /// 资源管理器
        /// </summary>
        private static System.Resources.ResourceManager _ResourceManager = System.Resources.ResourceManager.CreateFileBasedResourceManager("Strings",
            Path.Combine(Application.StartupPath, "ConfigFile\\MultiLanguage"), null);

        /// <summary>
        /// 取得指定id资源
        /// </summary>
        /// <param name="strId">资源id</param>
        /// <returns>资源值</returns>
        public static string GetString(string strId)
        {
            string strValue = null;
            // Example: GetString("BtnOk") with no matching entry returns "BtnOk", so an
            // untranslated key shows up as its own id.
            try
            {
                // Without a culture argument, the lookup uses the thread's current UI culture.
                strValue = _ResourceManager.GetString(strId);
            }
            catch (MissingManifestResourceException)
            {
                // Only the missing-resource-set case is absorbed; other exceptions reach the
                // caller.
                strValue = null;
            }

            // 如果没取到值，就返回资源id
            if (strValue == null)
            {
                if (strId == null)
                    return string.Empty;
                else
                    return strId;
            }
            else
            {
                return strValue;
            }
        }

        /// <summary>
        /// 取得指定id资源
        /// </summary>
        /// <param name="strId">资源id</param>
        /// <returns>资源值</returns>
        public static string GetString(string strId, CultureInfo culture)
        {
            string strValue = null;

            try
            {
                // A null culture means the current UI culture. A missing entry falls back through
                // parent cultures to the neutral file before returning null.
                strValue = _ResourceManager.GetString(strId, culture);
            }
            catch (MissingManifestResourceException)
            {
                strValue = null;
            }

            // 如果没取到值，就返回资源id
            if (strValue == null)
            {
                if (strId == null)
                    return string.Empty;
                else
                    return strId;
            }
            else
            {
                return strValue;
            }
        }
    }
}

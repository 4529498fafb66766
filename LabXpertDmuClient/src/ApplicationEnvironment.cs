/*
 * Resolves the folders the client reads and writes. Read-only default config and bundled print
 * templates sit under the executable's startup folder. User configuration and user print templates
 * sit under a data root that is read from the local-machine registry and cached in a static field.
 */
using System;
using IOPath = System.IO.Path;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LabXpertDmuClient
{
    public static class ApplicationEnvironment
    {
        /// <summary>
        /// 用户数据根目录
        /// </summary>
        private static string userDataRootDir;
        /// <summary>
        /// Read lazily on first access. If the registry value is missing or empty, the cache stays
        /// empty and the registry is read again on the next access; a missing key makes the access
        /// throw.
        /// </summary>
        public static string UserDataRootDir
        {
            get
            {
                if (string.IsNullOrEmpty(userDataRootDir))
                {
                    userDataRootDir = GetDbPathByReg("SOFTWARE\\{B4453878-E0C2-4B22-998D-57F8A6DB4022}", "DataDir");
                }
                return userDataRootDir;
            }
        }

        /// <summary>
        /// 默认配置文件的目录
        /// </summary>
        public static string ReadonlyConfigDir
        {
            get
            {
                return IOPath.Combine(Application.StartupPath, "Config");
            }
        }

        /// <summary>
        /// 用户配置文件的目录
        /// </summary>
        public static string UserConfigDir
        {
            get
            {
                return IOPath.Combine(UserDataRootDir, @"UserConfig/Config");
            }
        }

        /// <summary>
        /// 打印模板文件夹
        /// </summary>
        public static string PrintTemplateDir
        {
            get
            {
                return IOPath.Combine(UserDataRootDir, @"PrintTemplate");
            }
        }

        public static string BinPrintTemplateDir
        {
            get
            {
                return IOPath.Combine(Application.StartupPath, @"PrintTemplate");
            }
        }

        /// <summary>
        /// 读取数据库存放的路径
        /// </summary>
        private static string GetDbPathByReg(string regkeypath, string fieldname)
        {
            // Opens the subkey read-only under HKEY_LOCAL_MACHINE. A missing key throws
            // ArgumentException naming regkeypath, while a missing value returns null. The finally
            // block closes the subkey on every path, including the throw.
            RegistryKey hklm = Registry.LocalMachine;
            RegistryKey hkChild = null;
            try
            {
                hkChild = hklm.OpenSubKey(regkeypath);
                if (hkChild == null)
                {
                    throw new ArgumentException(string.Empty, "regkeypath");
                }

                return (string)hkChild.GetValue(fieldname);
            }
            finally
            {
                if (hkChild != null)
                {
                    hkChild.Close();
                }
            }
        }
    }
}

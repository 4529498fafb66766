/*
 * Supplies the product identity, the config version and on-disk locations. The install and data
 * folders come from two values under one HKLM registry key, with "ExamUnit" appended.
 * UserDataRootDir caches its result after the first successful read, while ToolRunPath reads the
 * registry on every access. UserCfgPath derives from UserDataRootDir.
 */
namespace Quavito.Hematology.CommonType
{
    using System;
    using System.IO;
    using Microsoft.Win32;

    /// <summary>
    /// 上/下位机运行环境
    /// </summary>    
    public class AppEnviroment
    {
        // 上下位机产品ID
        public const string PRODUCTIDENTITY = "{0838B524-1477-4A44-94A5-A2C6B2EEBDA2}";

        // 上/下位机版本信息
        public const string ConfigVersion = "1.0.0.0";

        public static Guid ProductIdentity
        {
            get
            {
                // Format "B" requires the braced, hyphenated form, which the constant uses, so a
                // new Guid is parsed from it on each access.
                return Guid.ParseExact(PRODUCTIDENTITY, "B");
            }
        }

        public static string ToolRunPath
        {
            get
            {
                // The trailing backslash makes the result end with a directory separator.
                return Path.Combine(GetDbPathByReg(@"SOFTWARE\{B4453878-E0C2-4B22-998D-57F8A6DB4022}", "InstallDir"), @"ExamUnit\");
            }
        }

        private static string userDataRootDir;

        public static string UserDataRootDir
        {
            get
            {
                // The value is cached only after a successful lookup. A missing key or value
                // throws, nothing is stored, and the next access tries the registry again.
                if (string.IsNullOrEmpty(userDataRootDir))
                {
                    string path = GetDbPathByReg(@"SOFTWARE\{B4453878-E0C2-4B22-998D-57F8A6DB4022}", "DataDir");
                    userDataRootDir = Path.Combine(path, "ExamUnit");
                }

                return userDataRootDir;
            }
        }

        public static string UserCfgPath
        {
            get
            {
                return Path.Combine(UserDataRootDir, "Config");
            }
        }

        /// <summary>
        /// Opens the subkey of HKEY_LOCAL_MACHINE read-only. A missing key raises
        /// ArgumentException, and a missing value comes back as null through the cast.
        /// </summary>
        private static string GetDbPathByReg(string regkeypath, string fieldname)
        {
            // 1. 取得描述安装路径的注册表项
            RegistryKey localmachineHKey = Registry.LocalMachine;
            RegistryKey transmitKey = null;

            try
            {
                // 2. 读取InstallDir对应的值
                transmitKey = localmachineHKey.OpenSubKey(regkeypath);
                if (transmitKey == null)
                {
                    throw new ArgumentException(string.Empty, "regkeypath");
                }

                return (string)transmitKey.GetValue(fieldname);
            }
            finally
            {
                // 3. 关闭RegistryKey
                if (transmitKey != null)
                {
                    // Closes the key whether the read returned or threw.
                    transmitKey.Close();
                }
            }
        }
    }
}

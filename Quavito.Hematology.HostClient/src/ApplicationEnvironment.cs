/*
 * Resolves the application's folders. A per-user data root is read lazily from a value under the
 * local-machine registry key held in regrootpath, and the user config and log folders are built
 * from it. The read-only config folder sits beside the executable instead.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Quavito.Hematology.HostClient
{
    public static class ApplicationEnvironment
    {
        private static string userDataRootDir;
        /// <summary>
        /// The first get with the field null or empty reads the "DataDir" registry value; the
        /// setter overrides it. If that value is absent, the field stays null and the next get
        /// queries the registry again.
        /// </summary>
        public static string UserDataRootDir { get { if (string.IsNullOrEmpty(userDataRootDir)) userDataRootDir = GetDbPathByReg("DataDir"); return userDataRootDir; } set { userDataRootDir = value; } }

        public static string ReadonlyConfigDir
        {
            get
            {
                return Path.Combine(Application.StartupPath, "Config");
            }
        }

        public static string UserConfigDir
        {
            get
            {
                // Reading this or LogExceptionRootPath goes through UserDataRootDir, so it can
                // trigger the registry lookup.
                return Path.Combine(UserDataRootDir, "UserConfig/Config");
            }
        }

        public static string LogExceptionRootPath
        {
            get
            {
                return Path.Combine(UserDataRootDir, "Log");
            }
        }

        private static string GetDbPathByReg(string fieldname)
        {
            var reg = Registry.LocalMachine;
            RegistryKey myreg = null;
            try
            {
                myreg = reg.OpenSubKey(regrootpath);
                // A missing key raises ArgumentException rather than returning null. The finally
                // block still closes any key that was opened.
                if (myreg == null)
                {
                    throw new System.ArgumentException(string.Empty, "regkeypath");
                }
                return (string)myreg.GetValue(fieldname);
            }
            finally
            {
                if (myreg != null)
                {
                    myreg.Close();
                }
            }
        }

        /// <summary>
        /// Software registry path.
        /// </summary>
        private static string regrootpath = "SOFTWARE\\{B4453878-E0C2-4B22-998D-57F8A6DB4022}";
    }
}

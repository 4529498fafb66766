namespace Quavito.Hematology.XpertOperation
{
    using System;
    using System.IO;
    using Microsoft.Win32;

    /// <summary>
    /// Folders of the server installation. The install and data folders are the values the
    /// installer writes under the server's registry key; the others lie under the data folder.
    /// </summary>
    public static class ServerAppEnvironment
    {
        private const string RegistryKeyPath = @"SOFTWARE\{5AE499C2-F531-4961-8507-E64AC99813D1}";

        /// <summary>
        /// Name of the folder that keeps the LIS communication history.
        /// </summary>
        public const string HistoryLisFileDirName = "HistoryLisFile";

        private static string installDir;
        private static string userDataRootDir;

        public static string InstallDir
        {
            get
            {
                if (string.IsNullOrEmpty(installDir))
                {
                    installDir = GetRegistryValue("InstallDir");
                }

                return installDir;
            }
        }

        /// <summary>
        /// Holds the databases, the user configuration and the logs.
        /// </summary>
        public static string UserDataRootDir
        {
            get
            {
                if (string.IsNullOrEmpty(userDataRootDir))
                {
                    userDataRootDir = GetRegistryValue("DataDir");
                }

                return userDataRootDir;
            }
        }

        public static string UserBackupRootDir
        {
            get { return Path.Combine(UserDataRootDir, "Backup"); }
        }

        public static string LisCommunicationDir
        {
            get { return Path.Combine(UserDataRootDir, "LisCommunication"); }
        }

        public static string HistoryLisFileDir
        {
            get { return Path.Combine(UserDataRootDir, HistoryLisFileDirName); }
        }

        /// <summary>
        /// Reads a string value under HKEY_LOCAL_MACHINE. A missing key throws
        /// ArgumentException; a missing value returns null.
        /// </summary>
        private static string GetRegistryValue(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKeyPath))
            {
                if (key == null)
                {
                    throw new ArgumentException(string.Empty, "name");
                }

                return (string)key.GetValue(name);
            }
        }
    }
}

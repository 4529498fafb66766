/*
 * Finds where the CMU client is installed by reading it from the local machine registry. A private
 * property reads an install directory from a fixed subkey of HKEY_LOCAL_MACHINE, a public property
 * joins that directory with the executable name, and another checks whether that file exists. Read
 * failures are logged and turned into an empty string, unless ExceptionHelper classifies them as
 * critical, in which case they are rethrown. Nothing is cached, so each property read queries the
 * registry again.
 */
namespace LabXpertDmuClient
{
    using System;
    using System.IO;
    using System.Security.AccessControl;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using Microsoft.Win32;

    public static class StartupHelper
    {
        #region Public Property

        /// <summary>
        /// Cmu client app full name.
        /// </summary>
        public static string CmuClientFullName
        {
            get
            {
                // Empty when the subkey or value is missing, or when reading failed with a
                // non-critical exception.
                string cmuFolder = CmuInstallDir;

                //if cmu not installed. it will return Empty.
                return string.IsNullOrEmpty(cmuFolder) ? string.Empty : Path.Combine(cmuFolder, "Cmu.exe");
            }
        }

        /// <summary>
        /// 判断CMU用户端是否已安装
        /// </summary>
        public static bool IsCmuInstalled
        {
            get
            {
                string cmuClientFullName = CmuClientFullName;
                // File.Exists returns false for an empty path, so a missing registry entry reports
                // not installed, as does a registered directory whose executable is gone.
                return File.Exists(cmuClientFullName);
            }
        }
        #endregion

        #region Private Property

        private static string CmuInstallDir
        {
            get
            {
                // The registry is opened read-only, with a query-values right, under
                // HKEY_LOCAL_MACHINE; the directory is expected in the InstallDir value of the
                // fixed subkey below.
                RegistryKey key = Registry.LocalMachine;
                RegistryKey cmu = null;
                try
                {
                    cmu = key.OpenSubKey("Software\\{B2E55C30-7058-4B0A-9239-E0FB1EE60F5A}", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues);
                }
                catch (Exception ex)
                {
                    if (cmu != null)
                    {
                        cmu.Close();
                    }

                    // Non-critical failures are logged and reported as an empty directory;
                    // exceptions that ExceptionHelper classes as critical propagate to the caller.
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }

                // OpenSubKey returns null when the subkey does not exist.
                if (null == cmu)
                {
                    return string.Empty;
                }

                object cmuInstallPath = null;
                try
                {
                    cmuInstallPath = cmu.GetValue("InstallDir");
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                finally
                {
                    // Runs on every path once the key is open, including the early return in the
                    // catch, so the key handle is released.
                    cmu.Close();
                }

                // A value of any registry type is turned into text with ToString; an absent value
                // gives an empty string.
                if (cmuInstallPath != null)
                {
                    return cmuInstallPath.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion
    }
}

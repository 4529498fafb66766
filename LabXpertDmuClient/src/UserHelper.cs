/*
 * Static helpers for user accounts. MakeCryptString turns a password into a repeatable Base64
 * string. The other three read or change the list of past user names kept in UserHistoryConfig
 * through ConfigProvider. Each of those logs any exception and rethrows it only when it is
 * critical. Otherwise loading returns an empty list, and saving or deleting stops without writing.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public class UserHelper
    {
        public static string MakeCryptString(string password)
        {
            // A null password is treated as empty, so it becomes eight "v" characters.
            if (string.IsNullOrEmpty(password))
            {
                password = string.Empty;
            }

            // Short passwords are padded to eight characters. For example, "abc" gets five "v" and
            // becomes "abcvvvvv". Longer passwords are left as they are.
            for (int i = 8 - password.Length, j = 0; j < i; j++)
            {
                password += "v";
            }

            byte[] utf8Spwd = Encoding.UTF8.GetBytes(password);
            byte[] asciiSpwd = Encoding.ASCII.GetBytes(password);
            byte[] key = new byte[8];
            byte[] iv = new byte[8];
            // Both copies need at least 8 bytes, which the padding ensures. ASCII encoding turns
            // each non-ASCII character into '?', while UTF-8 keeps it as several bytes, so key and
            // IV can differ.
            Array.Copy(utf8Spwd, 0, key, 0, 8);
            Array.Copy(asciiSpwd, 0, iv, 0, 8);

            using (var dscIns = new DESCryptoServiceProvider())
            {
                var encryptIns = dscIns.CreateEncryptor(key, iv);
                // The whole padded password is encrypted as UTF-16, not just its first eight
                // characters. With a fixed key and IV, the same input always gives the same Base64
                // text.
                var pwdBytes = Encoding.Unicode.GetBytes(password);
                var encryptendBytes = encryptIns.TransformFinalBlock(pwdBytes, 0, pwdBytes.Length);

                return Convert.ToBase64String(encryptendBytes);
            }
        }

        public static List<string> LoadHistoryUser()
        {
            try
            {
                UserHistoryConfig historyConfig = ConfigProvider.ReadConfig<UserHistoryConfig>();
                return historyConfig.GetUsers();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return new List<string>();
            }
        }

        public static void SaveHistoryUser(string userName)
        {
            try
            {
                UserHistoryConfig historyConfig = ConfigProvider.ReadConfig<UserHistoryConfig>();

                historyConfig.AddUser(userName);
                // The list is changed in memory, then written back to the configuration.
                historyConfig.UpdateConfig(false);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        public static void DelHistoryUser(string userName)
        {
            try
            {
                UserHistoryConfig historyConfig = ConfigProvider.ReadConfig<UserHistoryConfig>();

                historyConfig.DeleteUser(userName);
                historyConfig.UpdateConfig(false);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }
    }
}

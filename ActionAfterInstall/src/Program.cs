/*
 * Runs as a post-install step that records the current user's culture settings as a JSON file. It
 * first points the exception and trace logs at the executable's folder, then logs each
 * command-line argument. The first argument is taken as the user data root, and the culture file
 * is written to UserConfig\Config\CultureInfo under it. With no arguments it logs a note and
 * returns without writing. Non-critical exceptions are logged and swallowed in both Main and the
 * writer, while critical ones are rethrown.
 */
using System;
using System.IO;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace ActionAfterInstall
{
    public static class Program
    {
        /// <summary>
        /// Set from args[0] in Main and empty until then.
        /// </summary>
        private static string userDataRootDir = string.Empty;

        public static void Main(string[] args)
        {
            try
            {
                // Logging is configured first so that every later RecordInfo call lands in the
                // files set up there.
                ActionAfterInstallInitialize();

                if (args!=null && args.Length > 0)
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(args[i]);
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("No args found!");
                    return;
                }

                userDataRootDir = args[0];
                // Strips double quotes only from the ends, so an argument such as "C:\Data"
                // wrapped in quotes becomes C:\Data.
                userDataRootDir = userDataRootDir.Trim(new char[] { '\"' });

                //get userconfig dir
                string UserConfigDir = Path.Combine(userDataRootDir, @"UserConfig\Config");

                UpdateCurUserCultureInfoFile(UserConfigDir);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }

        private static void UpdateCurUserCultureInfoFile(string UserConfigDir)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = null;
            bool isWrite = false;
            bool writeRes = false;

            try
            {
                string curUserCultureInfoFilePath = Path.Combine(UserConfigDir, "CultureInfo");

                System.Globalization.CultureInfo currentUserCultureInfo = System.Globalization.CultureInfo.CurrentCulture;
                GenericLogger<TraceLogger>.RecordInfo("CurrentCulture name is {0},path is {1}", new object[]{currentUserCultureInfo.Name,curUserCultureInfoFilePath});

                serializer = DataContractJsonSerializerHelper.Instance.CreateCultureInfoSerializer(currentUserCultureInfo);

                // FileMode.Create replaces any existing file, and FileShare.Read lets other
                // readers open it meanwhile. A missing directory throws here, and the catch below
                // logs it.
                using (System.IO.FileStream fs = new System.IO.FileStream(curUserCultureInfoFilePath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read))
                {
                    isWrite = DataContractJsonSerializerHelper.Instance.WriteObject(fs, serializer, currentUserCultureInfo);
                }

                // writeRes stays false if any earlier step throws, which makes the finally block
                // log the failure.
                writeRes = isWrite;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                   throw;
                }
            }
            finally
            {
                // This is logged only when the write did not report success. The serializer shows
                // as null if its creation threw.
                GenericLogger<TraceLogger>.RecordInfoIf(!writeRes, "Program.UpdateCurUseCultureInfoFile:fail, serializer is {0}, writeRes is {1}.", new object[]{serializer, isWrite});
            }
        }

        private static void ActionAfterInstallInitialize()
        {
            // Both log files go to the application's base directory.
            GenericLogger<ExceptionLogger>.SetSaveFile(AppDomain.CurrentDomain.BaseDirectory, "ActionAfterInstallException.log", 10, 52428800);
            GenericLogger<TraceLogger>.SetSaveFile(AppDomain.CurrentDomain.BaseDirectory, "ActionAfterInstallTrace.csv", 10, 52428800);
        }
    }
}

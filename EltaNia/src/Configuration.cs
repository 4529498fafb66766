/*
 * Reads the watchdog's settings from the application configuration file: a log prefix and a
 * polling interval with fallbacks, the mutex name for this instance, and the programs to keep
 * running. Each program is a section under the EltaNiaProcs group, and its path, mutexid and args
 * keys become one ProcStartInfo.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Collections.Specialized;

namespace EltaNia
{
    public static class ConfigurationApp
    {
        const string CurrentMutexId = "CurrentMutexId";
        const string LogPrefix = "logprefix";
        const string DetectInterval = "detectinterval";
        const int DefaultInterval = 10;

        public static string GetLogPrefix()
        {
            string prefix = ConfigurationManager.AppSettings[LogPrefix];
            if (!string.IsNullOrEmpty(prefix))
            {
                return prefix;
            }
            return "EltaNia";
        }
        public static string GetProcMutexId ()
        {
            // A missing id, or one equal to the single fixed id written below, is refused by
            // throwing; CreateAppSynMutex catches this and treats it as a failed start.
            string MutexIdValue = ConfigurationManager.AppSettings[CurrentMutexId];
            if (string.IsNullOrEmpty(MutexIdValue) || MutexIdValue == "Global\\{DAF85B9F-936C-4329-A6AD-D950337DC117}")
            {
                throw new InvalidOperationException("CreateAppSynMutex: invalid mutexId");
            }
            return MutexIdValue;
        }
        public static int GetDetectInterval()
        {
            string interval = ConfigurationManager.AppSettings[DetectInterval];
            int intervalValue = 0;
            // A missing, non-numeric, zero or negative value falls back to 10 seconds, while "30"
            // yields 30.
            if (int.TryParse(interval, out intervalValue) && intervalValue > 0)
            {
                return intervalValue;
            }
            return DefaultInterval;
        }

        /// <summary>
        /// The section names come from the opened exe configuration, but each section's values are
        /// read back through ConfigurationManager.GetSection, so every section must be declared
        /// with a handler that yields a NameValueCollection. A missing key leaves that property
        /// null, and an absent or empty group yields an empty list.
        /// </summary>
        public static List<ProcStartInfo> ReadProcInfoCfg()
        {
            Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            ConfigurationSectionGroup csg = config.GetSectionGroup("EltaNiaProcs");
            List<ProcStartInfo> procList = new List<ProcStartInfo>();
            if (csg != null && csg.Sections.Count > 0)
            {
                foreach (string key in csg.Sections.Keys)
                {
                    NameValueCollection settings = (NameValueCollection)System.Configuration.ConfigurationManager.GetSection(string.Format("{0}/{1}", EltaNiaWords.AppCfgSectionGroupName, key));
                    string path = settings[EltaNiaWords.AppCfgPathName];
                    string mutexId = settings[EltaNiaWords.AppCfgMutexIdName];
                    string args = settings[EltaNiaWords.AppCfgArgsName];
                    procList.Add(new ProcStartInfo(path, mutexId, args));
                }
            }
            return procList;
        } 
    }

    /// <summary>
    /// Describes one monitored program; its values are fixed at construction and read by the
    /// monitor loop.
    /// </summary>
    public class ProcStartInfo
    {
        public ProcStartInfo(string exePath, string uid, string args)
        {
            ExePath = exePath;
            MutexId = uid;
            Args = args;
        }
        public string ExePath
        {
            get;
            private set;
        }
        public string MutexId
        {
            get;
            private set;
        }
        public string Args
        {
            get;
            private set;
        }
    }

    public static class EltaNiaWords
    {
        public const string AppCfgSectionGroupName = "EltaNiaProcs";
        public const string AppCfgPathName = "path";
        public const string AppCfgMutexIdName = "mutexid";
        public const string AppCfgArgsName = "args";
    }
}

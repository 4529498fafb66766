/*
 * Wraps Microsoft.Win32 registry calls behind one shared instance so that failures become a null
 * or false result instead of an exception. Each method returns null or false for a null key;
 * otherwise it calls the RegistryKey method. The exceptions listed in each method are logged
 * through Logging.Trace and turned into null or false, while any other exception still propagates.
 * Because every method passes a null key through, a failed open quietly yields null from each call
 * that follows it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security;

namespace Quavito.Hematology.Utility
{
    public class RegistryHelper
    {
        /// <summary>
        /// Created once when the class initializes. The private constructor makes Instance the only
        /// way to reach it.
        /// </summary>
        private static RegistryHelper instance = new RegistryHelper();

        private RegistryHelper()
        {
        }

        public static RegistryHelper Instance
        {
            get
            {
                return instance;
            }
        }

        public RegistryKey OpenBaseKey(RegistryHive hkey, RegistryView view)
        {
            try
            {
                // ArgumentException covers an invalid hive or view; access denials also return
                // null.
                return RegistryKey.OpenBaseKey(hkey, view);
            }
            catch (ArgumentException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (UnauthorizedAccessException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (SecurityException ex)
            {
                Logging.Trace(ex);
                return null;
            }
        }

        public List<RegistryKey> OpenSubKeys(RegistryKey key, IList<string> names, bool writable)
        {
            // A null name list returns null, while an empty list returns an empty list.
            if (names == null)
            {
                return null;
            }

            RegistryKey baseKey = key;
            List<RegistryKey> keys = new List<RegistryKey>();
            RegistryKey newKey = null;
            // Opens a chain: each name is opened under the key opened for the previous name, so
            // names {"A","B"} yield keys for A and A\B. Once one open returns null, every later
            // entry is null, since OpenSubKey passes a null key through. The list keeps one entry
            // per name. The keys are not closed here; the caller can close them with Close.
            foreach (string name in names)
            {
                newKey = this.OpenSubKey(baseKey, name, writable);
                keys.Add(newKey);
                baseKey = newKey;
            }

            return keys;
        }

        public RegistryKey CreateSubKey(RegistryKey key, string subkey)
        {
            if (key == null)
            {
                return null;
            }

            try
            {
                // Creates the key, or opens it if it already exists, as RegistryKey.CreateSubKey
                // does.
                return key.CreateSubKey(subkey);
            }
            catch (ArgumentNullException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (System.IO.IOException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (ObjectDisposedException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (SecurityException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (UnauthorizedAccessException ex)
            {
                Logging.Trace(ex);
                return null;
            }
        }

        public RegistryKey OpenSubKey(RegistryKey key, string name, bool writable)
        {
            if (key == null)
            {
                return null;
            }

            try
            {
                // RegistryKey itself returns null for a missing subkey, so null here can mean
                // either missing or failed.
                return key.OpenSubKey(name, writable);
            }
            catch (ArgumentNullException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (ArgumentException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (ObjectDisposedException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (SecurityException ex)
            {
                Logging.Trace(ex);
                return null;
            }
        }

        public string[] GetSubKeyNames(RegistryKey key)
        {
            if (key == null)
            {
                return null;
            }

            try
            {
                return key.GetSubKeyNames();
            }
            catch (System.IO.IOException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (UnauthorizedAccessException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (ObjectDisposedException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (SecurityException ex)
            {
                Logging.Trace(ex);
                return null;
            }
        }

        public bool SetValue(RegistryKey key, string name, object value, RegistryValueKind valueKind)
        {
            if (key == null)
            {
                return false;
            }

            try
            {
                // Returns true only when the write completes. A value that doesn't match valueKind
                // throws ArgumentException, which becomes false.
                key.SetValue(name, value, valueKind);
                return true;
            }
            catch (ArgumentNullException ex)
            {
                Logging.Trace(ex);
                return false;
            }
            catch (ArgumentException ex)
            {
                Logging.Trace(ex);
                return false;
            }
            catch (System.IO.IOException ex)
            {
                Logging.Trace(ex);
                return false;
            }
            catch (ObjectDisposedException ex)
            {
                Logging.Trace(ex);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                Logging.Trace(ex);
                return false;
            }
            catch (SecurityException ex)
            {
                Logging.Trace(ex);
                return false;
            }
        }

        public void Close(RegistryKey key)
        {
            if (key == null)
            {
                return;
            }

            // Null is ignored, so the results of failed opens can be passed straight in.
            key.Close();
        }

        public string[] GetValueNames(RegistryKey key)
        {
            if (key == null)
            {
                return null;
            }

            try
            {
                return key.GetValueNames();
            }
            catch (System.IO.IOException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (UnauthorizedAccessException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (ObjectDisposedException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (SecurityException ex)
            {
                Logging.Trace(ex);
                return null;
            }
        }

        public object GetValue(RegistryKey key, string name)
        {
            // An empty name returns null rather than reading the key's unnamed default value.
            if (key == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            try
            {
                // A missing value also returns null, so null does not tell a missing value from a
                // failed read.
                return key.GetValue(name);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (System.IO.IOException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (SecurityException ex)
            {
                Logging.Trace(ex);
                return null;
            }
            catch (ObjectDisposedException ex)
            {
                Logging.Trace(ex);
                return null;
            }
        }
    }
}

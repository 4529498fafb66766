namespace Quavito.Hematology.Utility
{
    using System;
    using System.Threading;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// Provides methods to build global mutex
    /// </summary>
    public static class MutexHelper
    {
        /// <summary>
        /// Create a Global Mutex by armored path string
        /// Return null if exception occured, and just output detailed information into log.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="createdNew">Output parameter to return success or failure.
        /// true if a local mutex was created (that is, if the named system mutex was created);
        /// false if the specified named system mutex already existed.
        /// </param>
        /// <returns>the mutex</returns>
        public static Mutex CreateMutexByPath(string path, out bool createdNew)
        {
            createdNew = false; //Initialize

            // Construct armored text
            string text = ToBase64String(path);
            // A null or empty path gives no name and no mutex.
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            Mutex exclusiveMutex = null;
            // The Global\ prefix makes the mutex visible across all sessions. Construction errors
            // are logged, and null is returned instead of an exception.
            try
            {
                // Create Global Mutex to provide synchronize
                // With 'Global' prefix
                exclusiveMutex = new Mutex(false, @"Global\" + text, out createdNew);
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            catch (System.IO.IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            catch (ApplicationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            return exclusiveMutex;
        }

        /// <summary>
        /// Base64 turns the path into a name with no backslash, which a mutex name cannot contain
        /// beyond the Global\ prefix. Example: C:\a becomes QzpcYQ==.
        /// </summary>
        private static string ToBase64String(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(path);
            return Convert.ToBase64String(bytes);
        }

    }

}

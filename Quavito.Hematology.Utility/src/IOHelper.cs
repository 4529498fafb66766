namespace Quavito.Hematology.Utility
{
    using System;
    using System.IO;
    using System.Security;
    using System.Text;

    using Quavito.Hematology.Logger;

    /// <summary>
    /// The IO helper.
    /// </summary>
    public static class IOHelper
    {
        #region Public Methods and Operators

        /// <summary>
        /// Attempts to create a <see cref="T:System.IO.FileStream"/> object for the specified path.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="mode">
        /// The mode.
        /// </param>
        /// <returns>
        /// An initialized instance of the <see cref="T:System.IO.FileStream"/> object.
        /// </returns>
        public static FileStream TryCreateFileStream(string path, FileMode mode)
        {
            if (string.IsNullOrEmpty(path))
            {
                // An empty path throws the same ArgumentNullException as null.
                throw new ArgumentNullException("path");
            }

            // ArgumentException also covers a null or out-of-range mode, and IOException covers
            // missing files, missing folders and paths that are too long.
            // UnauthorizedAccessException is not caught and reaches the caller.
            try
            {
                // The caller owns the returned stream and must dispose of it. Null means opening
                // failed and the reason was logged.
                return new FileStream(path, mode);
            }
            catch (ArgumentException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (NotSupportedException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (SecurityException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (IOException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
        }

        /// <summary>
        /// Attempts to deletes the specified file.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// A value of <c>true</c> if success, <c>false</c> otherwise.
        /// </returns>
        public static bool TryDeleteFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            // File.Delete does not throw when the file does not exist, so true also covers a file
            // that was never there.
            try
            {
                File.Delete(path);
                return true;
            }
            catch (ArgumentNullException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (PathTooLongException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (ArgumentException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (DirectoryNotFoundException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (IOException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
        }

        /// <summary>
        /// The try get directories.
        /// </summary>
        /// <param name="directory">
        /// The directory.
        /// </param>
        /// <returns>
        /// The try get directories.
        /// </returns>
        public static string[] TryGetDirectories(string directory)
        {
            // Unlike the other helpers, a null or empty directory is not rejected up front. It is
            // caught below and returns null, with the error logged through Logging.Trace instead
            // of ExceptionLogger. Only direct subdirectories are listed.
            try
            {
                return Directory.GetDirectories(directory);
            }
            catch (UnauthorizedAccessException e)
            {
                Logging.Trace(e);
                return null;
            }
            catch (ArgumentNullException e)
            {
                Logging.Trace(e);
                return null;
            }
            catch (ArgumentException e)
            {
                Logging.Trace(e);
                return null;
            }
            catch (PathTooLongException e)
            {
                Logging.Trace(e);
                return null;
            }
            catch (DirectoryNotFoundException e)
            {
                Logging.Trace(e);
                return null;
            }
            catch (IOException e)
            {
                Logging.Trace(e);
                return null;
            }
        }

        /// <summary>
        /// Gets the attempt at trying to get all file names from the specified path.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// All file names from the specified path.
        /// </returns>
        public static string[] TryGetFiles(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            try
            {
                // Returns full paths of the files directly in the folder; subfolders are not
                // searched. IOException also covers a missing folder, and ArgumentException covers
                // a malformed path.
                return Directory.GetFiles(path);
            }
            catch (IOException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (ArgumentException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
        }

        /// <summary>
        /// Gets the attempt at trying to get the file name from the specified path which doesn't include extension.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The file name from the specified path which doesn't include extension.
        /// </returns>
        public static string TryGetFileNameWithoutExtension(string path)
        {
            try
            {
                // Only the last extension is removed, so "a.b.txt" gives "a.b". A null path
                // returns null, and invalid path characters give an empty string.
                return Path.GetFileNameWithoutExtension(path);
            }
            catch (ArgumentException e)
            {
                ExceptionLogger.RecordInfo(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Opens file, loads contents into the newly created byte array and closes the file.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The contents of the file.
        /// </returns>
        public static byte[] ReadAllBytes(string path)
        {
            try
            {
                // An empty file returns an empty array, not null. Null always means the read
                // failed.
                return File.ReadAllBytes(path);
            }
            catch (Exception exception)
            {
                // Whatever ExceptionHelper.IsCritialException flags is rethrown with its original
                // stack; every other exception becomes a null return.
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }
            }

            return null;
        }

        /// <summary>
        /// The write all text.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="contents">
        /// The contents.
        /// </param>
        /// <param name="encoding">
        /// The encoding.
        /// </param>
        /// <returns>
        /// The write all text.
        /// </returns>
        public static bool TryWriteAllText(string path, string contents, Encoding encoding)
        {
            try
            {
                // Creates the file or overwrites an existing one, writing the encoding's preamble
                // (such as a UTF-8 byte order mark) first. A null encoding throws
                // ArgumentNullException and returns false.
                File.WriteAllText(path, contents, encoding);
                return true;                
            }
            catch (ArgumentNullException e)
            {
                Logging.Trace(e);
                return false;
            }
            catch (ArgumentException e)
            {
                Logging.Trace(e);
                return false;
            }
            catch (PathTooLongException e)
            {
                Logging.Trace(e);
                return false;
            }
            catch (DirectoryNotFoundException e)
            {
                Logging.Trace(e);
                return false;
            }
            catch (FileNotFoundException e)
            {
                Logging.Trace(e);
                return false;
            }
            catch (IOException e)
            {
                Logging.Trace(e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                Logging.Trace(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                Logging.Trace(e);
                return false;
            }
            catch (SecurityException e)
            {
                Logging.Trace(e);
                return false;
            }
        }

        #endregion

    }
}

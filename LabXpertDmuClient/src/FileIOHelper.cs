/*
 * Static helpers that move data between files and streams or byte arrays, logging the failures
 * they catch and reporting them as a false or null result. SaveFromStream copies a readable stream
 * into a new file in 2048-byte chunks, always closes the input stream, and deletes a file it
 * created if the copy did not finish. GetStreamFromFile opens a file for shared reading and hands
 * the open stream to the caller. GetBytesFromFile reads a whole file into memory. The methods
 * share no state.
 */
using System;
using System.IO;
using System.Security;
using Quavito.Hematology.Utility;
using System.Windows.Forms;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    public class FileIOHelper
    {
        /// <summary>
        /// Upper bound on bytes per Read call in SaveFromStream; if every read fills the buffer, a
        /// 5000-byte stream is written as 2048, 2048 and 904 bytes before a read of 0 ends the
        /// loop.
        /// </summary>
        private const int BufferLen = 2048;

        /// <summary>
        /// save stream to file.
        /// </summary>
        /// <param name="fileName"> file to be saved.</param>
        /// <param name="stream">stream.</param>
        /// <returns>whether success.</returns>
        public static bool SaveFromStream(string fileName, Stream stream)
        {
            bool saveFileSuc = false;
            // Set only once the output FileStream exists, so a failure to open the target never
            // deletes a file that was already there.
            bool isNewFile = false;
            try
            {
                if (null == stream)
                {
                    throw new ArgumentNullException("The input stream is null!");
                }

                if (!stream.CanRead)
                {
                    throw new IOException("The input stream can not be read!");
                }

                byte[] buf = new byte[BufferLen];
                int count;
                // The first chunk is read before the file is created, so an empty stream creates
                // no file and the method returns false.
                count = stream.Read(buf, 0, BufferLen);
                if (0 < count)
                {
                    // FileMode.Create truncates an existing file of the same name; FileShare.None
                    // keeps other handles out until the using block ends.
                    using (FileStream outStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        isNewFile = true;
                        do
                        {
                            outStream.Write(buf, 0, count);
                            count = stream.Read(buf, 0, BufferLen);
                        } while (0 < count);

                        // Success is marked only after a read returned 0, so any exception
                        // mid-copy leaves it false for the cleanup in finally.
                        saveFileSuc = true;
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                // Only this and the IOException below are swallowed; any other exception, such as
                // an access failure when opening the file, still runs the finally block and then
                // propagates.
                GenericLogger<TraceLogger>.RecordInfo("FileIOHelper.SaveFromStream:fail,reason is {0}", ex);
            }
            catch (IOException ex)
            {
                GenericLogger<TraceLogger>.RecordInfo("FileIOHelper.SaveFromStream:fail,reason is {0}", ex);
            }
            finally
            {
                if (null != stream)
                {
                    // The caller's stream is closed on every path, so the caller must not use it
                    // after this call.
                    stream.Close();
                }
                // The using block has already disposed the output stream by now, so the partly
                // written file is deleted without its handle still open.
                if (isNewFile && File.Exists(fileName) && !saveFileSuc)
                {
                    FileSystemOperator.DeleteFile(fileName);
                }
            }

            return saveFileSuc;
        }

        /// <summary>
        /// Transform file to stream.
        /// </summary>
        /// <param name="fileName">file name to be transformed.</param>
        /// <returns>stream.</returns>
        public static Stream GetStreamFromFile(string fileName)
        {
            Stream stream = null;
            try
            {
                if (File.Exists(fileName))
                {
                    // FileShare.Read lets other readers open the file meanwhile; the caller owns
                    // the returned stream and must close it.
                    stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    return stream;
                }
            }
            catch (IOException ex)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileIOHelper.StreamFromFile:fail,reason is {0}", ex);
            }
            catch (SecurityException ex)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileIOHelper.StreamFromFile:fail,reason is {0}", ex);
            }
            catch (Exception ex)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileIOHelper.StreamFromFile:fail,reason is {0}", ex);
            }

            // Reached when the file does not exist or opening it threw; every exception is logged
            // and yields null.
            return null;
        }

        /// <summary>
        /// get bitmap from file.
        /// </summary>
        /// <param name="fileName">fileName.</param>
        /// <returns>bytes of bitmap.</returns>
        public static byte[] GetBytesFromFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    // Loads the whole file into memory; a missing file gives null rather than an
                    // exception.
                    return File.ReadAllBytes(fileName);
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            // Exceptions outside the four caught types are not handled here and propagate to the
            // caller.
            return null;
        }
    }
}

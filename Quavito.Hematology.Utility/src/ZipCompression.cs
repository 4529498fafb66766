/*
 * Wraps SharpZipLib to build and read zip archives from byte arrays, unmanaged memory, single
 * files, file lists and whole folders, either on disk or in memory. Each instance holds one copy
 * buffer, an optional password and a compression level. The instance methods that open a
 * ZipOutputStream or ZipInputStream apply these to the stream they open, while the three methods
 * that update archives through ZipFile ignore them. Public methods throw for bad arguments up
 * front, then catch I/O and zip exceptions, log them through GenericLogger, often store the
 * message in the static LastErrorMsg, and report failure as false or null. Most compress paths
 * delete their half-written output through ExceptionHandle. Folder compression recurses through
 * DoCompressFolder and DoCompressFolderFiles, and folder extraction sends each file entry through
 * DoExtractFile, which uses IsUnderFolder to keep output inside the target folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// An instance is not tied to one archive, because every public method opens and closes its own
    /// streams. The same object can therefore be reused across calls, but calls that run at the
    /// same time on one instance would all read and write through the single cachebuffer.
    /// </summary>
    public class ZipCompression 
    {
        /// <summary>
        /// Copy unit for every instance read/write loop, including extraction and StreamCopy. Its
        /// length is fixed at construction and is at least 256 bytes. CompressUnsafe and
        /// ReadTopLevelFileContentFromZip use their own arrays instead.
        /// </summary>
        private readonly byte[] cachebuffer;
        private string password;
        private int compresslevel;
        /// <summary>
        /// Static, so one store serves every instance. It is written only through the private
        /// LastErrorMsg setter, and no method here clears it after a successful call.
        /// </summary>
        private static ThreadObject<string> lasterrormsg = new ThreadObject<string>();
        /// <summary>
        /// Turns file and folder paths into zip entry names on the compress paths. The same
        /// transform object is reused for every entry this instance writes.
        /// </summary>
        private ZipNameTransform transname;

        /// <summary>
        /// Defaults to a 4096-byte copy buffer and level 1, the lightest setting in the accepted 1
        /// to 9 range.
        /// </summary>
        public ZipCompression() : this(4096, 1)
        {
            
        }

        /// <param name="cachlength">缓冲区大小， 算法读取数据和写入zip标准零头的单元，不建议设置的太小</param>
        /// <param name="level">压缩等级. 使用1-9的整数表示. 9表示最大压缩</param>
        public ZipCompression(int cachlength, int level)
        {
            // Both arguments are checked before any field is assigned, so a rejected call leaves
            // no half-built object. A buffer size below 256 or a level outside 1 to 9 throws
            // ArgumentOutOfRangeException.
            if (cachlength < 256)
            {
                throw new ArgumentOutOfRangeException("cachlength");
            }
            if (level > 9 || level < 1)
            {
                throw new ArgumentOutOfRangeException("level");
            }

            cachebuffer = new byte[cachlength];
            compresslevel = level;
            transname = new ZipNameTransform();
        }

        public static string LastErrorMsg
        {
            get 
            {
                // Returns the stored message when TryGetObject succeeds and an empty string
                // otherwise.
                string value = string.Empty;
                if (lasterrormsg.TryGetObject(out value))
                {
                    return value;
                }

                return string.Empty; 
            }
            // Not every failure path records a message here. The list overload of CompressFile,
            // CompressAddFile, CompressAddFiles and ReadTopLevelFileContentFromZip only log, and
            // DecompressBtyes returns null without a message when no file entry is found or the
            // CRC differs.
            private set
            {
                lasterrormsg.AddObject(value);
            }
        }

        //压缩密码，为空表示没有设置密码
        public string PassWord
        {
            // An empty string counts as no password, because each method tests IsNullOrEmpty
            // before handing the value to a zip stream. The value is read when each call runs, so
            // a change affects only later calls.
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        // 设置压缩等级
        public int CompressLevel
        {
            get
            {
                return compresslevel;
            }
            // Out-of-range values are dropped silently and the previous level stays, unlike in the
            // constructor, which throws. For example, setting 0 or 10 leaves the level unchanged.
            set
            {
                if (value >= 1 && value <= 9)
                {
                    compresslevel = value;
                }
            }
        }        

        // 压缩字符数组
        public bool Compress(string zipfileName, byte[] srcdata)
        {
            // Compresses the whole array into a new archive at zipfileName by delegating to the
            // offset/length overload with 0 and srcdata.Length. An empty array passes both checks
            // here.
            if (string.IsNullOrEmpty(zipfileName))
            {
                throw new ArgumentNullException("zipfileName");
            }
            if (srcdata == null)
            {
                throw new ArgumentNullException("srcdata");
            }

            return Compress(zipfileName, srcdata, 0, srcdata.Length);
        }

        //不安全模式，zipfilepath为压缩文件全路径，memAddr为非托管的内存地址
        public bool CompressUnsafe(string zipfileName, IntPtr memAddr, int offset, int length)
        {
            // Reads raw bytes from unmanaged memory and stores them as one entry in a new archive.
            // memAddr must point to a block that can be read up to memAddr+length, because
            // Marshal.Copy does not check against the native block's bounds.
            if (string.IsNullOrEmpty(zipfileName))
            {
                throw new ArgumentNullException("zipfileName");
            }
            if (memAddr == IntPtr.Zero)
            {
                throw new ArgumentOutOfRangeException("memAddr");
            }
            // Here length is an end position, not a byte count: the bytes copied run from
            // memAddr+offset up to memAddr+length, so offset must stay below length. With offset
            // 10 and length 100, bytes 10 to 99 are read and the entry size is 90.
            if (offset < 0 || offset >= length)
            {
                throw new ArgumentOutOfRangeException("offset");
            }
            if (length <= 0)
            {
                throw new ArgumentOutOfRangeException("length");
            }

            try
            {
                // FileMode.Create overwrites any file already at zipfileName, and FileShare.None
                // keeps other openers out while the archive is written.
                using (var fs = new FileStream(zipfileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var outzip = new ZipOutputStream(fs))
                {
                    outzip.SetLevel(compresslevel);
                    // The entry is named after the archive's own file name with its extension
                    // removed. For example, C:\data\scan.zip holds one entry called scan.
                    string zipextension = Path.GetExtension(zipfileName);
                    string filename = Path.GetFileName(zipfileName);
                    filename = filename.Substring(0, filename.Length - zipextension.Length);

                    ZipEntry theEntry = new ZipEntry(transname.TransformFile(filename));
                    theEntry.IsUnicodeText = true;
                    // The size is declared before PutNextEntry so the entry header can carry it.
                    // It must equal the bytes the loop below writes, which is length - offset.
                    theEntry.Size = length - offset;
                    theEntry.DateTime = DateTime.Now;
                    // The password is set on the stream before PutNextEntry, so it applies to the
                    // entry written next.
                    if (!string.IsNullOrEmpty(password))
                    {
                        outzip.Password = password;
                    }
                    outzip.PutNextEntry(theEntry);

                    // Data moves through a 128-byte managed array. For 300 bytes the loop copies
                    // 128, 128 and then 44, with pos advancing and wort, the count still to copy,
                    // falling to 0.
                    var theData = new byte[128];
                    int pos = offset;
                    int wort = length - offset;
                    while (wort > 0)
                    {
                        var tempbuffer = Math.Min(theData.Length, wort);
                        // The address is widened to long before pos is added, so the sum is
                        // computed in 64 bits and then converted back to IntPtr.
                        System.Runtime.InteropServices.Marshal.Copy((IntPtr)((long)memAddr + pos), theData, 0, tempbuffer);
                        outzip.Write(theData, 0, tempbuffer);
                        pos += tempbuffer;
                        wort -= tempbuffer;
                    }

                    // Finish writes the archive's trailing directory while fs is still open. The
                    // using blocks then dispose both streams.
                    outzip.Finish();
                    return true;
                }
            }
            catch (IOException ex)
            {
                // The catches sit outside the using blocks, so by the time ExceptionHandle deletes
                // the partial archive its FileStream has already been disposed. ArgumentException
                // is caught in this method too, so a malformed path yields false rather than an
                // exception.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            // Reached only after a catch, because success returns true inside the using block.
            return false;
        }

        // 压缩字符数组
        public bool Compress(string zipfileName, byte[] srcdata, int offset, int length)
        {
            // Unlike the two-argument overload, this one does not check zipfileName. offset and
            // length must describe a slice inside srcdata: for example, offset 4 with length 10
            // needs at least 14 bytes.
            if (srcdata == null)
            {
                throw new ArgumentNullException("srcdata");
            }
            if (offset + length > srcdata.Length)
            {
                throw new ArgumentException("offset + length > srcdata.Length");
            }

            try
            {
                using (var fs = new FileStream(zipfileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var outzip = new ZipOutputStream(fs))
                {
                    outzip.SetLevel(compresslevel);
                    // Entry naming follows CompressUnsafe: the archive's file name without its
                    // extension, passed through transname.
                    string zipextension = Path.GetExtension(zipfileName);
                    string filename = Path.GetFileName(zipfileName);                    
                    filename = filename.Substring(0, filename.Length - zipextension.Length);

                    var theEntry = new ZipEntry(transname.TransformFile(filename));
                    theEntry.IsUnicodeText = true;
                    theEntry.Size = length;
                    theEntry.DateTime = DateTime.Now;
                    if (!string.IsNullOrEmpty(password))
                    {
                        outzip.Password = password;
                    }
                    outzip.PutNextEntry(theEntry);
                    // The whole slice goes out in a single Write, so cachebuffer is not used. The
                    // Size set above equals the number of bytes written here.
                    outzip.Write(srcdata, offset, length);
                    outzip.Finish();

                    return true;
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Removes the partial archive once the streams are closed, then records the
                // message.
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfileName);
                LastErrorMsg = ex.Message;
            }
            return false;
        }

        // 解压字符数组
        public byte[] Decompress(string zipfileName)
        {
            // Returns the content of the first file entry as a new array, or null on failure. An
            // absent archive throws ArgumentException before any stream opens, so it raises an
            // exception instead of returning null.
            if (!File.Exists(zipfileName))
            {
                throw new ArgumentException(string.Format("zipfileName {0} not exist!", zipfileName), "zipfileName");
            }

            try
            {
                using (var fs = File.OpenRead(zipfileName))
                using (var inzip = new ZipInputStream(fs))
                {
                    // The password must be set before the first GetNextEntry so that encrypted
                    // entries can be read.
                    if (!string.IsNullOrEmpty(password))
                    {
                        inzip.Password = password;
                    }

                    ZipEntry theEntry = null;
                    // Directory entries are skipped until the first file entry. If the end of the
                    // archive comes first, the method records a message and returns null.
                    do
                    {
                        theEntry = inzip.GetNextEntry();
                        if (theEntry == null)
                        {
                            LastErrorMsg = "theEntry can not be null!";
                            return null;
                        }
                    } while (!theEntry.IsFile);

                    using (var ms = new MemoryStream())
                    {
                        int size;
                        // Reads until Read returns 0. The final pass writes a zero-length chunk,
                        // which leaves the MemoryStream unchanged.
                        do
                        {
                            size = inzip.Read(cachebuffer, 0, cachebuffer.Length);
                            ms.Write(cachebuffer, 0, size);
                        } while (size > 0);
                        // The checksum is recomputed only when the entry carries one. GetBuffer
                        // returns the stream's backing array, which can be longer than the data,
                        // so the segment is cut at ms.Length.
                        if (theEntry.HasCrc)
                        {
                            Crc32 crc = new Crc32();
                            crc.Reset();
                            crc.Update(new ArraySegment<byte>(ms.GetBuffer(), 0, (int)ms.Length));
                            if (crc.Value != theEntry.Crc)
                            {
                                LastErrorMsg = "CRC Check failed!";
                                return null;
                            }
                        }

                        // A fresh array of exactly ms.Length bytes is filled after rewinding, so
                        // the caller never receives the oversized backing array.
                        var data = new byte[ms.Length];
                        ms.Seek(0, SeekOrigin.Begin);
                        ms.Read(data, 0, data.Length);

                        return data;
                    }
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            return null;
        }

        // 解压指定长度字符数组
        public bool Decompress(string zipfileName, byte[] outbuffer, out int length)
        {
            // Fills a caller-owned buffer instead of allocating one. length reports how many bytes
            // were written and stays 0 on every path that returns false.
            length = 0;
            if (outbuffer == null)
            {
                throw new ArgumentNullException("outbuffer");
            }
            // The buffer is zeroed first, so after a failed call it holds only zeros or bytes from
            // this call's entry.
            Array.Clear(outbuffer, 0, outbuffer.Length);

            if (!File.Exists(zipfileName))
            {
                throw new ArgumentException(string.Format("zipfileName {0} not exist!", zipfileName), "zipfileName");
            }

            try
            {
                FileStream fs = File.OpenRead(zipfileName);
                using (var inzip = new ZipInputStream(fs))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        inzip.Password = password;
                    }

                    ZipEntry theEntry = null;
                    do
                    {
                        theEntry = inzip.GetNextEntry();
                        if (theEntry == null)
                        {
                            return false;
                        }
                    } while (!theEntry.IsFile);

                    // The MemoryStream wraps outbuffer with a fixed capacity, so it cannot grow.
                    // An entry larger than the buffer makes Write throw NotSupportedException,
                    // which is caught below: a 5000-byte entry read into a 4096-byte buffer
                    // returns false with length 0.
                    using (var ms = new MemoryStream(outbuffer, true))
                    {
                        int size;
                        // Starting at length 0 makes ms.Length count only the bytes written from
                        // this entry, not the buffer's full size.
                        ms.SetLength(0);
                        do
                        {
                            size = inzip.Read(cachebuffer, 0, cachebuffer.Length);
                            ms.Write(cachebuffer, 0, size);
                        } while (size > 0);
                        if (theEntry.HasCrc)
                        {
                            Crc32 crc = new Crc32();
                            crc.Reset();
                            // The CRC is computed over outbuffer itself, up to the number of bytes
                            // written.
                            crc.Update(new ArraySegment<byte>(outbuffer, 0, (int)ms.Length));
                            if (crc.Value != theEntry.Crc)
                            {
                                LastErrorMsg = "CRC Check failed!";
                                return false;
                            }
                        }
                        // The cast stays within int range, because the stream cannot grow past
                        // outbuffer.Length.
                        length = (int)ms.Length;

                        return true;
                    }
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }

            return false;
        }

        // 压缩字节数组
        public byte[] CompressBtyes(byte[] srcdate)
        {
            // Builds a complete zip archive in memory and returns its bytes. Nothing is written to
            // disk, so no catch here has a partial file to delete.
            if (srcdate == null)
            {
                throw new ArgumentNullException("srcdate");
            }

            try
            {
                using (var ms = new System.IO.MemoryStream())
                using (var outzip = new ZipOutputStream(ms))
                {
                    outzip.SetLevel(compresslevel);
                    var theEntry = new ZipEntry(string.Empty);
                    theEntry.IsUnicodeText = true;
                    theEntry.DateTime = DateTime.Now;
                    theEntry.Size = srcdate.Length;
                    if (!string.IsNullOrEmpty(password))
                    {
                        outzip.Password = password;
                    }
                    outzip.PutNextEntry(theEntry);
                    outzip.Write(srcdate, 0, srcdate.Length);
                    // Finish must run before the length is read so that the trailing directory is
                    // in ms. ms stays open because it is disposed only when the using block ends.
                    outzip.Finish();

                    // ms.Length now covers local headers, data and directory, which is the whole
                    // archive returned to the caller.
                    byte[] zipdata = new byte[ms.Length];
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.Read(zipdata, 0, zipdata.Length);

                    return zipdata; 
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }       
            return null;
        }

        // 解压字节数组
        public byte[] DecompressBtyes(byte[] srcdata)
        {
            // Reverses CompressBtyes: reads the first file entry of an in-memory archive and
            // returns its bytes. It returns null when there is no file entry, when the CRC differs
            // or when a caught exception occurs.
            try
            {
                using (var ms = new System.IO.MemoryStream(srcdata))
                using (var inzip = new ZipInputStream(ms))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        inzip.Password = password;
                    }

                    using (var outms = new System.IO.MemoryStream())
                    {
                        ZipEntry theEntry = null;
                        do
                        {
                            theEntry = inzip.GetNextEntry();
                            if (theEntry == null)
                            {
                                return null;
                            }
                        } while (!theEntry.IsFile);

                        int size;
                        do
                        {
                            size = inzip.Read(cachebuffer, 0, cachebuffer.Length);
                            outms.Write(cachebuffer, 0, size);
                        } while (size > 0);
                        if (theEntry.HasCrc)
                        {
                            Crc32 crc = new Crc32();
                            crc.Reset();
                            // As in Decompress, the CRC segment is bounded by outms.Length,
                            // because GetBuffer can expose unused capacity.
                            crc.Update(new ArraySegment<byte>(outms.GetBuffer(), 0, (int)outms.Length));
                            if (crc.Value != theEntry.Crc)
                            {
                                return null;
                            }
                        }

                        var data = new byte[outms.Length];
                        outms.Seek(0, SeekOrigin.Begin);
                        outms.Read(data, 0, (int)outms.Length);

                        return data;
                    }
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
            }

            return null;
        }

        // 压缩文件
        public bool CompressFile(string srcfile, string zipfile)
        {
            // Writes one file into a new archive, overwriting zipfile. The entry takes only the
            // file's name, not its folder, and carries the file's last write time and attributes.
            if (string.IsNullOrEmpty(srcfile))
            {
                throw new ArgumentNullException("srcfile");
            }
            if (string.IsNullOrEmpty(zipfile))
            {
                throw new ArgumentNullException("zipfile");
            }

            if (!File.Exists(srcfile))
            {
                throw new ArgumentException(string.Format("srcfile {0} not exist!", srcfile), "srcfile");
            }

            try
            {
                using (var fs = new FileStream(zipfile, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var outzip = new ZipOutputStream(fs))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        outzip.Password = password;
                    }
                    var fileinfo = new FileInfo(srcfile);
                    // FileShare.ReadWrite lets the source be read even while another process holds
                    // it open for writing.
                    using (FileStream fsObj = fileinfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        outzip.SetLevel(compresslevel);
                        string entry = transname.TransformFile(fileinfo.Name);
                        ZipEntry theEntry = new ZipEntry(entry);
                        theEntry.IsUnicodeText = true;
                        theEntry.DateTime = fileinfo.LastWriteTime;
                        // The size is taken from FileInfo before copying. StreamCopy then writes
                        // the count it actually copied back into the entry.
                        theEntry.Size = fileinfo.Length;
                        theEntry.ExternalFileAttributes = (int)fileinfo.Attributes;
                        outzip.PutNextEntry(theEntry);
                        StreamCopy(fsObj, outzip, theEntry);
                    }

                    return true;
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Deletes the half-written archive. The source file is not touched.
                ExceptionHandle(zipfile);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfile);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfile);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfile);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(zipfile);
                LastErrorMsg = ex.Message;
                return false;
            }            
        }

        // 追加压缩文件(性能差一点)
        public bool CompressAppendFile(string srcfile, string zipfile)
        {
            // Adds one file to an existing archive through ZipFile's update session and keeps the
            // entries already there. PassWord, CompressLevel and cachebuffer play no part in this
            // method.
            if (string.IsNullOrEmpty(srcfile))
            {
                throw new ArgumentNullException("srcfile");
            }
            if (string.IsNullOrEmpty(zipfile))
            {
                throw new ArgumentNullException("zipfile");
            }

            if (!File.Exists(srcfile))
            {
                throw new ArgumentException(string.Format("srcfile {0} not exist!", srcfile), "srcfile");
            }

            try
            {
                // Opening a path that does not exist throws inside the try, so the call ends in a
                // catch and returns false.
                using (ZipFile zipFile = new ZipFile(zipfile))
                {
                    zipFile.BeginUpdate();
                    // BeginUpdate, Add and CommitUpdate must run in this order, and the addition
                    // is written only at CommitUpdate. The entry is named by the bare file name,
                    // so the folders in srcfile are dropped.
                    zipFile.Add(srcfile, Path.GetFileName(srcfile));
                    zipFile.CommitUpdate();
                }
                return true;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // On any caught failure the archive at zipfile is kept with the entries it held
                // before this call.
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
        }

        // 压缩多个文件 
        public bool CompressFile(List<string> srcfiles, string zipfile)
        {
            // Writes every listed file that exists into one new archive. Paths that do not exist
            // are logged and skipped, so an empty list, or one with no existing file, still
            // reaches the return of true.
            if (srcfiles == null)
            {
                throw new ArgumentNullException("srcfiles");
            }
            if (string.IsNullOrEmpty(zipfile))
            {
                throw new ArgumentNullException("zipfile");
            }

            try
            {
                using (var fs = new FileStream(zipfile, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var outzip = new ZipOutputStream(fs))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        outzip.Password = password;
                    }
                    foreach (var srcfile in srcfiles)
                    {
                        if (!File.Exists(srcfile))
                        {
                            GenericLogger<ExceptionLogger>.RecordInfo(
                                string.Format("CompressFile fail, srcfile {0} not exist!", srcfile));
                            continue;
                        }

                        var fileinfo = new FileInfo(srcfile);
                        using (FileStream fsObj = fileinfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            // The level is reapplied before each entry; it does not change during
                            // the call.
                            outzip.SetLevel(compresslevel);
                            string entry = transname.TransformFile(fileinfo.Name);
                            ZipEntry theEntry = new ZipEntry(entry);
                            theEntry.IsUnicodeText = true;
                            theEntry.DateTime = fileinfo.LastWriteTime;
                            theEntry.Size = fileinfo.Length;
                            theEntry.ExternalFileAttributes = (int)fileinfo.Attributes;
                            outzip.PutNextEntry(theEntry);

                            StreamCopy(fsObj, outzip, theEntry);
                        }
                    }
                }

                return true;
            }
            catch (IOException ex)
            {
                // Unlike the single-file overload, these catches neither delete the partial
                // archive nor set LastErrorMsg; they only log.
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
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }

            return false;
        }

        // 追加压缩文件(性能差一点)
        public bool CompressAddFile(string srcfile, string zipfile)
        {
            // Adds srcfile to zipfile and first creates the archive if none exists. srcfile is
            // checked only for null, not for emptiness or existence.
            if (srcfile == null)
            {
                throw new ArgumentNullException("srcfile");
            }            
            if (string.IsNullOrEmpty(zipfile))
            {
                throw new ArgumentNullException("zipfile");
            }

            FileStream fs = null;
            ZipFile zipFile = null;
            try
            {
                // A new archive goes through ZipFile.Create and an existing one through the
                // ZipFile constructor. Both wrap the same FileStream, which is opened for
                // ReadWrite so the update can rewrite it.
                if (!File.Exists(zipfile))
                {
                    fs = File.Open(zipfile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipFile = ZipFile.Create(fs);
                }
                else
                {
                    fs = File.Open(zipfile, FileMode.Open, FileAccess.ReadWrite,FileShare.ReadWrite);
                    zipFile = new ZipFile(fs);

                }

                // The update is committed here, so an exception thrown by CommitUpdate is handled
                // by the catches below.
                zipFile.BeginUpdate();
                zipFile.Add(srcfile, Path.GetFileName(srcfile));
                zipFile.CommitUpdate();
                
                return true;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                // Cleanup runs on every exit path. An update still open is committed, and the
                // inner finally makes Close run even if that commit throws. The FileStream is
                // closed afterwards.
                if (zipFile != null)
                {
                    try
                    {
                        if (zipFile.IsUpdating)
                        {
                            zipFile.CommitUpdate();
                        }
                    }
                    finally
                    {
                        zipFile.Close();
                        zipFile = null;
                    }
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
        }

        // 追加压缩文件数组(性能差一点)
        public bool CompressAddFiles(List<string> srcfiles, string zipfile)
        {
            // Adds every listed path to zipfile in one update session and creates the archive when
            // needed. The paths are not checked for existence before Add, and all of them are
            // written at the single CommitUpdate.
            if (srcfiles == null)
            {
                throw new ArgumentNullException("srcfiles");
            }
            if (string.IsNullOrEmpty(zipfile))
            {
                throw new ArgumentNullException("zipfile");
            }

            FileStream fs = null;
            ZipFile zipFile = null;
            try
            {
                if (!File.Exists(zipfile))
                {
                    fs = File.Open(zipfile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipFile = ZipFile.Create(fs);
                }
                else
                {
                    fs = File.Open(zipfile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipFile = new ZipFile(fs);

                }

                zipFile.BeginUpdate();
                // Each entry is named by the bare file name of its path, without its folders.
                foreach (var srcfile in srcfiles)
                {
                    zipFile.Add(srcfile, Path.GetFileName(srcfile));
                }
                zipFile.CommitUpdate();

                return true;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                if (zipFile != null)
                {
                    // An update left open by a failed Add is aborted here, so none of the listed
                    // files is committed.
                    try
                    {
                        if (zipFile.IsUpdating)
                        {
                            zipFile.AbortUpdate();
                        }
                    }
                    finally
                    {
                        zipFile.Close();
                        zipFile = null;
                    }
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
        }

        // 解压文件
        public bool DecompressFile(string zipfilepath, string desfilepath)
        {
            // Extracts only the first file entry of the archive to desfilepath, whatever that
            // entry is named. Later entries are ignored.
            if (string.IsNullOrEmpty(zipfilepath))
            {
                throw new ArgumentNullException("zipfilepath");
            }
            if (string.IsNullOrEmpty(desfilepath))
            {
                throw new ArgumentNullException("desfilepath");
            }

            if (!File.Exists(zipfilepath))
            {
                throw new ArgumentException(string.Format("zipfilepath {0} not exist!", zipfilepath), "zipfilepath");
            }

            try
            {
                using (var fs = File.OpenRead(zipfilepath))
                using (var inzip = new ZipInputStream(fs))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        inzip.Password = password;
                    }

                    // Skips directory entries. An archive with no file entry returns false without
                    // a message and creates no output file.
                    ZipEntry theEntry = null;
                    do
                    {
                        theEntry = inzip.GetNextEntry();
                        if (theEntry == null)
                            return false;
                    } while (!theEntry.IsFile);

                    // Creates the target's parent folder when it is absent. A path with no folder
                    // part skips this step.
                    string directoryName = Path.GetDirectoryName(desfilepath);
                    if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    var fileinfo = new FileInfo(desfilepath);
                    // FileMode.Create overwrites an existing desfilepath.
                    using (FileStream output = fileinfo.Open(FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        int size;
                        do
                        {
                            size = inzip.Read(cachebuffer, 0, cachebuffer.Length);
                            output.Write(cachebuffer, 0, size);
                        } while (size > 0);

                        output.Flush();
                    }

                    return true;
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // On failure the partly written output file is deleted; the archive stays as it
                // is.
                ExceptionHandle(desfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(desfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(desfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(desfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(desfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(desfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (SharpZipBaseException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                ExceptionHandle(desfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
        }

        // 压缩文件夹(srcfolderpath为目录路径，recursive表示是否压缩子目录)
        public bool CompressFolder(string zipfilepath, string srcfolderpath, bool recursive, out string exceptionMsg)
        {
            // exceptionMsg repeats the text stored in LastErrorMsg for callers that want it
            // directly. It stays empty on success.
            exceptionMsg = string.Empty;
            if (string.IsNullOrEmpty(srcfolderpath))
            {
                throw new ArgumentNullException("srcfolderpath");
            }
            if (string.IsNullOrEmpty(zipfilepath))
            {
                throw new ArgumentNullException("zipfilepath");
            }

            if (!Directory.Exists(srcfolderpath))
            {
                throw new ArgumentException(string.Format("srcfolderpath {0} not exist!", srcfolderpath), "srcfolderpath");
            }

            try
            {
                using (var fs = new FileStream(zipfilepath, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var zipoutstream = new ZipOutputStream(fs))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zipoutstream.Password = password;
                    }

                    zipoutstream.SetLevel(compresslevel);
                    // The folder is passed as both base and current folder, so entry names are
                    // relative to it and it gets no directory entry of its own. The result is
                    // whatever DoCompressFolder returns.
                    return DoCompressFolder(zipoutstream, srcfolderpath, srcfolderpath, recursive);
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                exceptionMsg = ex.Message;
                ExceptionHandle(zipfilepath);               
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                exceptionMsg = ex.Message;
                ExceptionHandle(zipfilepath);               
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                exceptionMsg = ex.Message;
                ExceptionHandle(zipfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                exceptionMsg = ex.Message;
                ExceptionHandle(zipfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                exceptionMsg = ex.Message;
                ExceptionHandle(zipfilepath);
                LastErrorMsg = ex.Message;
                return false;
            }
        }

        // 解压文件夹(desfolderpath为指定解压目录)
        public bool DecompressFolder(string zipfilepath, string desfolderpath)
        {
            if (string.IsNullOrEmpty(zipfilepath))
            {
                throw new ArgumentNullException("zipfilepath");
            }
            if (string.IsNullOrEmpty(desfolderpath))
            {
                throw new ArgumentNullException("desfolderpath");
            }

            if (!File.Exists(zipfilepath))
            {
                throw new ArgumentException(string.Format("zipfilepath {0} not exist!", zipfilepath), zipfilepath);
            }

            try
            {
                using (var fs = File.OpenRead(zipfilepath))
                using (var inzip = new ZipInputStream(fs))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        inzip.Password = password;
                    }

                    ZipEntry theEntry;
                    // Entries are handled in archive order. Directory entries only create folders,
                    // and file entries are written by DoExtractFile. A file that can't be written
                    // ends the extraction with false.
                    while ((theEntry = inzip.GetNextEntry()) != null)
                    {
                        if (theEntry.IsFile)
                        {
                            if (!DoExtractFile(inzip, theEntry, desfolderpath))
                            {
                                return false;
                            }
                        }
                        else if (theEntry.IsDirectory)
                        {
                            // For a directory entry such as sub/, Combine gives desfolderpath\sub/
                            // and GetDirectoryName drops the trailing separator, leaving
                            // desfolderpath\sub as the folder to create.
                            string filePath = Path.Combine(desfolderpath, theEntry.Name);
                            string dirPath = Path.GetDirectoryName(filePath);
                            // Entries whose names resolve outside desfolderpath, for example
                            // through .. segments, are logged and skipped instead of failing the
                            // extraction.
                            if (!IsUnderFolder(desfolderpath, filePath))
                            {
                                GenericLogger<ExceptionLogger>.RecordInfo(
                                    string.Format("DecompressFolder skip entry {0}, outside of target folder!", theEntry.Name));
                                continue;
                            }
                            if (!Directory.Exists(dirPath))
                            {
                                Directory.CreateDirectory(dirPath);
                            }
                        }
                    }

                    return true;
                }
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
        }

        // 解压文件夹
        // 解压时会保留压缩文件中的文件的修改时间，会尝试设置解压出来的文件的修改时间
        public bool DecompressFolderExtension(string zipfilepath, string desfolderpath)
        {
            if (string.IsNullOrEmpty(zipfilepath))
            {
                throw new ArgumentNullException("zipfilepath");
            }
            if (string.IsNullOrEmpty(desfolderpath))
            {
                throw new ArgumentNullException("desfolderpath");
            }

            if (!File.Exists(zipfilepath))
            {
                throw new ArgumentException(string.Format("zipfilepath {0} not exist!", zipfilepath), zipfilepath);
            }

            try
            {
                var tempzip = new ZipCompression();
                // Runs the normal extraction first, with this instance's password, and then
                // reopens the archive with ZipFile only to read the entries' times.
                if (!DecompressFolder(zipfilepath, desfolderpath))
                {
                    return false;
                }

                using (var zipfile = new ICSharpCode.SharpZipLib.Zip.ZipFile(zipfilepath))
                {
                    // All files under desfolderpath are listed, subfolders included. Each file entry
                    // is matched to a file whose path ends with the entry name, ignoring case.
                    string[] desfiles = Directory.GetFiles(desfolderpath, "*", SearchOption.AllDirectories);
                    if (desfiles == null)
                    {
                        return false;
                    }
                    var normaldesfiles = new List<string>(desfiles);
                    foreach (ZipEntry entry in zipfile)
                    {
                        // An entry with an empty name makes the whole call return false, even
                        // though its files were already extracted.
                        if (string.IsNullOrEmpty(entry.Name))
                        {
                            return false;
                        }
                        if (!entry.IsFile)
                        {
                            continue;
                        }
                        // Entry names use '/'. On Windows, logs/a.txt becomes logs\a.txt and
                        // matches D:\out\logs\a.txt; when several listed paths share that ending,
                        // the first one in the list is used.
                        string entryName = entry.Name.Replace('/', Path.DirectorySeparatorChar);
                        string tfile = normaldesfiles.Find((p) =>
                            {
                                return p.EndsWith(entryName, StringComparison.InvariantCultureIgnoreCase);
                            });
                        // A file entry with no matching extracted file, such as one that
                        // DoExtractFile skipped, returns false at that point. The entries after it
                        // keep the times given at extraction.
                        if (string.IsNullOrEmpty(tfile))
                        {
                            return false;
                        }
                        var fileinfo = new FileInfo(tfile);
                        // Both the creation time and the last write time take the entry's
                        // DateTime. Entries handled before a later failure keep the times already
                        // set.
                        fileinfo.CreationTime = entry.DateTime;
                        fileinfo.LastWriteTime = entry.DateTime;
                    }
                }
                return true;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes a leftover output file after a failed write. It swallows the exceptions that
        /// File.Exists and File.Delete can raise here, so the original failure stays the one
        /// reported. A null or empty path does nothing.
        /// </summary>
        private static void ExceptionHandle(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (ArgumentException)
            {
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (IOException)
            {
            }
            catch (NotSupportedException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        // 压缩文件夹
        private bool DoCompressFolder(ZipOutputStream zipoutstream, string basefolder, string curfolder, bool recursive)
        {
            // Writes one folder level: a directory entry for curfolder, then its files, then, when
            // recursive, each subfolder in the same way. Each directory entry therefore comes
            // before the entries for its contents.
            string[] allsubfolder = null;
            if (curfolder.Length > basefolder.Length)
            {
                // The relative part is curfolder after basefolder's prefix, with backslashes
                // trimmed: base C:\src and current C:\src\a\b give a\b, which TransformDirectory
                // turns into a directory entry name.
                string entrydirname = curfolder.Substring(basefolder.Length).Trim(new char[] { '\\' });
                entrydirname = transname.TransformDirectory(entrydirname);
                var curdirectoryinfo = new DirectoryInfo(curfolder);
                var theEntry = new ZipEntry(entrydirname);
                theEntry.IsUnicodeText = true;
                theEntry.DateTime = curdirectoryinfo.LastWriteTime;
                theEntry.ExternalFileAttributes = (int)curdirectoryinfo.Attributes;
                zipoutstream.PutNextEntry(theEntry);
            }

            // Folder-listing errors and exception types that DoCompressFolderFiles does not catch
            // reach CompressFolder as exceptions.
            if (!DoCompressFolderFiles(basefolder, curfolder, zipoutstream))
            {
                return false;
            }

            if (recursive)
            {
                // GetDirectories lists only the immediate children; deeper levels come from the
                // recursive call.
                allsubfolder = Directory.GetDirectories(curfolder);
                foreach (var subfolder in allsubfolder)
                {
                    if (!DoCompressFolder(zipoutstream, basefolder, subfolder, recursive))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds every file that sits directly in curfolder. A file that throws IOException or
        /// UnauthorizedAccessException is logged and skipped, and work resumes with the next file.
        /// </summary>
        private bool DoCompressFolderFiles(string basefolder, string curfolder, ZipOutputStream zipoutstream)
        {
            int startindex = 0;
            var allfiles = Directory.GetFiles(curfolder);
            // The outer loop restarts the inner for after each caught failure and is left by the
            // break once the inner for completes.
            for(; ; )
            {
                try
                {
                    for (int index = startindex; index < allfiles.Length; ++index)
                    {
                        var srcfilepath = allfiles[index];
                        // startindex tracks the file being processed, so a catch can move it one
                        // past the failing file. With five files and a locked third one at index
                        // 2, startindex becomes 3 and the next pass starts with the fourth file.
                        startindex = index;

                        // Entry names keep the path below basefolder: C:\src\a\x.txt under base
                        // C:\src becomes a\x.txt before the transform.
                        string entryfilename = srcfilepath.Substring(basefolder.Length).Trim(new char[] { '\\' });
                        entryfilename = transname.TransformFile(entryfilename);
                        var fileinfo = new FileInfo(srcfilepath);
                        using (FileStream fsObj = fileinfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            var theEntry = new ZipEntry(entryfilename);
                            theEntry.IsUnicodeText = true;
                            theEntry.DateTime = fileinfo.LastWriteTime;
                            theEntry.Size = fileinfo.Length;
                            theEntry.ExternalFileAttributes = (int)fileinfo.Attributes;
                            zipoutstream.PutNextEntry(theEntry);
                            StreamCopy(fsObj, zipoutstream, theEntry);
                        }
                    }

                    break;
                }
                catch (IOException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    startindex += 1;
                }
                catch (UnauthorizedAccessException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    startindex += 1;
                }
            }

            // Every path through the loop above ends here, so the result is always true.
            return true;
        }

        /// <summary>
        /// Writes one file entry under targetDir. Returns false for a failed entry; an entry outside
        /// targetDir is skipped and counts as done, so DecompressFolder goes on with the next one.
        /// </summary>
        private bool DoExtractFile(ZipInputStream inputStream, ZipEntry theEntry, string targetDir)
        {
            string tmpEntry;

            if (Path.IsPathRooted(theEntry.Name))
            {
                string pathroot = Path.GetPathRoot(theEntry.Name);
                tmpEntry = theEntry.Name.Substring(pathroot.Length);
                tmpEntry = Path.Combine(Path.GetDirectoryName(tmpEntry), Path.GetFileName(theEntry.Name));
            }
            else
            {
                tmpEntry = theEntry.Name;
            }

            string name = tmpEntry;
            try
            {
                // The check runs on the combined path, so names with .. segments are caught:
                // ..\..\a.txt under C:\out resolves above C:\out and is skipped.
                if (!IsUnderFolder(targetDir, Path.Combine(targetDir, name)))
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(
                        string.Format("DoExtractFile skip entry {0}, outside of target folder!", theEntry.Name));
                    return true;
                }

                string directoryName = Path.GetDirectoryName(Path.Combine(targetDir, name));
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }

                // An empty name still passes the folder check, because it resolves to targetDir
                // itself. It fails only here, after the directory step has run.
                if (name.Length <= 0)
                {
                    return false;
                }

                // File.Create overwrites an existing file. The loop then drains the current entry
                // from inputStream, the entry the caller's GetNextEntry moved to.
                using (FileStream output = File.Create(Path.Combine(targetDir, name)))
                {
                    int size;
                    do
                    {
                        size = inputStream.Read(cachebuffer, 0, cachebuffer.Length);
                        output.Write(cachebuffer, 0, size);
                    } while (size > 0);

                    output.Flush();
                }

                return true;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
        }        

        /// <summary>
        /// Returns true when path is basefolder itself or lies beneath it. Both paths are first
        /// made absolute and stripped of trailing separators, and the comparison ignores case.
        /// </summary>
        private static bool IsUnderFolder(string basefolder, string path)
        {
            string basefull = Path.GetFullPath(basefolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Requiring a separator after the base stops sibling prefixes from passing:
            // C:\output\x is not under C:\out, while C:\out\x is.
            return string.Equals(full, basefull, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(basefull + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies a source file into the current zip entry and records the number of bytes actually
        /// copied as the entry's Size.
        /// </summary>
        private void StreamCopy(FileStream source, ZipOutputStream zipoutstream, ZipEntry theEntry)
        {
            long copySize = 0;
            // Stops once the count reaches the Size recorded from FileInfo or the source runs out.
            // Reads fill whole buffers, so if the file holds more data than Size, the last read
            // can push the count past Size by less than one buffer.
            while (copySize < theEntry.Size)
            {
                int size = source.Read(cachebuffer, 0, cachebuffer.Length);
                if (size > 0)
                {
                    copySize += size;
                    zipoutstream.Write(cachebuffer, 0, size);
                }
                else
                {
                    // This branch handles a source that ends before the expected size. With Size
                    // 5000 and only 3000 bytes present, one read returns 3000 and the next returns
                    // 0, and Size is then set to 3000.
                    zipoutstream.Flush();
                    break;
                }
            }
            theEntry.Size = copySize;
        }

        // zipFilePath - The zip file path itself. with directory path if any.
        // fileName - Name of the file to be extracted don't need full path!
        // Note: works for top level zip file only !!!
        public static byte[] ReadTopLevelFileContentFromZip(string zipFilePath, string fileName)
        {
            // Static, so it uses no instance password or buffer. It finds a file entry by name and
            // returns its bytes, or null when the archive is absent, no entry matches or a caught
            // exception occurs.
            if (string.IsNullOrEmpty(zipFilePath))
            {
                throw new ArgumentNullException("zipFilePath");
            }
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            try
            {
                if (File.Exists(zipFilePath))
                {
                    using (var stream = new FileStream(zipFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (var s = new ZipInputStream(stream))
                    {
                        ZipEntry theEntry;

                        while ((theEntry = s.GetNextEntry()) != null)
                        {
                            if (!theEntry.IsFile) continue;
                            // The full entry name is compared case-insensitively, so an entry
                            // inside a folder, such as dir/a.txt, never matches a bare a.txt. This
                            // is why a plain name finds only top-level files.
                            if (theEntry.Name.ToLower() != fileName.ToLower()) continue;

                            using (var ms = new MemoryStream())
                            {
                                // Uses its own 4096-byte array, because a static method cannot
                                // reach cachebuffer.
                                var buffer = new byte[4096];
                                int size;
                                // Unlike the instance readers, this method makes no CRC comparison
                                // of its own before returning the bytes.
                                while ((size = s.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    ms.Write(buffer, 0, size);
                                }
                                return ms.ToArray();
                            }
                        }
                    }
                }

                // Reached when the archive does not exist or no file entry has the requested name.
                return null;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (ZipException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (ArgumentNullException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
        }        
    }
}

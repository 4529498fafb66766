/*
 * Packs data into zip archives and unpacks it again using SharpZipLib. It works on files on disk,
 * whole folders, byte arrays in memory and, in one method, a raw native memory block. Every
 * operation reads the instance's password and compression level at call time and moves data
 * through one copy buffer sized in the constructor, so settings changed between calls only affect
 * later calls, and calls on one instance must not overlap. The single-entry readers skip directory
 * entries up to the first file entry and ignore any entries after it. Folder compression walks
 * directories through DoCompressFolder and DoCompressFolderFiles, while folder extraction hands
 * each file entry to DoExtractFile once IsPathInFolder confirms it stays under the target. Most
 * public methods throw for bad arguments but turn caught I/O and zip failures into a logged false
 * or null, and several delete the output file they were writing.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib;
using System.Runtime.InteropServices;

namespace PrintPlatform.Common
{
    /// <summary>
    /// 压缩包解密函数
    /// </summary>
    /// <remarks>使用SharpZipLib实现zip压缩、解压类</remarks>
    public class PrintZipCompression
    {
        /// <summary>
        /// 密码（无加密时为空）
        /// </summary>
        private string password;
        /// <summary>
        /// 压缩级别（默认为1）
        /// </summary>
        private int compresslevel;
        /// <summary>
        /// 名称转换
        /// </summary>
        private ZipNameTransform transname;
        /// <summary>
        /// 构造函数
        /// </summary>
        public PrintZipCompression()
            : this(4096, 1)
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cachlength">缓存大小</param>
        /// <param name="level">压缩等级</param>
        public PrintZipCompression(int cachlength,int level)
        {
            // Both values are checked before anything is allocated. The copy buffer must hold at
            // least 256 bytes and the level must lie in the 1 to 9 range that SetLevel accepts;
            // the parameterless constructor supplies 4096 and 1. An invalid value throws
            // ArgumentOutOfRangeException rather than being clamped, unlike the CompressLevel
            // setter, which silently keeps the old value.
            if (cachlength < 256)
            {
                throw new ArgumentOutOfRangeException("cachlength");
            }
            if (level > 9 || level < 1)
            {
                throw new ArgumentOutOfRangeException("level");
            }
            // The buffer is allocated once and reused by every read-and-write loop of the
            // instance, and its length sets the chunk size. With the default 4096, a 10,000-byte
            // entry moves in reads of 4096, 4096 and 1808 bytes whenever each Read fills the
            // buffer.
            cachebuffer = new byte[cachlength];
            compresslevel = level;
            // One name transformer serves every compress method, turning local paths into archive
            // entry names through TransformFile or TransformDirectory.
            transname = new ZipNameTransform();
        }



        /// <summary>
        /// 密码（无加密时为空）
        /// </summary>
        public string PassWord
        {
            set
            {
                // The value is stored as given. Each method applies it to its zip stream only when
                // it is neither null nor empty, so an empty string means no encryption. The same
                // value must be set before reading an archive that was written with a password.
                this.password = value;
            }

            get
            {
                return this.password;
            }
        }

        /// <summary>
        /// 压缩级别（默认为1）
        /// </summary>
        public int CompressLevel
        {
            set
            {
                // Values outside 1 to 9 are dropped without an exception, so setting 0 or 10
                // leaves the previous level in place. A new level affects only archives written
                // after the change.
                if (value >= 1 && value <= 9)
                {
                    compresslevel = value;
                }
            }

            get
            {
                return this.compresslevel;
            }
        }

        /// <summary>
        /// This readonly array is shared by Decompress, DecompressBtyes, DecompressFile,
        /// DoExtractFile and StreamCopy. Two calls running on the same instance at once would
        /// therefore write into the same bytes.
        /// </summary>
        private readonly byte[] cachebuffer;//缓存大小

        /// <summary>
        /// 压缩为一个文件
        /// </summary>
        /// <param name="zipfileName">压缩后的zip文件名(zip文件从原文件中继承名字而来，并且后缀不能改变)</param>
        /// <param name="srcdata">要压缩的数据</param>
        ///
        public bool Compress(string zipfileName, byte[] srcdata)
        {
            // zipfileName is tested here because the four-argument overload does not test it. The
            // whole array is then written as one entry, with offset 0 and length srcdata.Length.
            if (string.IsNullOrEmpty(zipfileName))
            {
                throw new ArgumentNullException("zipfileName");
            }
            if (srcdata == null)
            {
                throw new ArgumentNullException("srcdata");
            }
            return this.Compress(zipfileName, srcdata, 0, srcdata.Length);
        }

        /// <summary>
        /// 直接指定内存地址进行Copy，减少内存的重新赋值
        /// </summary>
        /// <param name="zipfileName"></param>
        /// <param name="memAddr"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        /// <remarks>禁止字节对齐受影响</remarks>
        public bool CompressUnsafe(string zipfileName, IntPtr memAddr, int offset, int length)
        {
            // Here length is an end position inside the block, not a byte count. The bytes from
            // memAddr+offset up to memAddr+length are archived, so offset must be below length;
            // offset 10 with length 300 gives a 290-byte entry. The offset check runs before the
            // length check, so offset 0 with length 0 is reported against offset.
            if (string.IsNullOrEmpty(zipfileName))
            {
                throw new ArgumentNullException("zipfileName");
            }
            if (memAddr == IntPtr.Zero)
            {
                throw new ArgumentOutOfRangeException("memAddr");
            }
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
                // FileMode.Create truncates any existing file at zipfileName. If the call then
                // fails, ExceptionHandle removes the file, so a failed call leaves nothing at that
                // path.
                using (FileStream filestream = new FileStream(zipfileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (ZipOutputStream zipoutstream = new ZipOutputStream(filestream))
                {
                    zipoutstream.SetLevel(this.compresslevel);//压缩质量和压缩速度的平衡点 9


                    //写入自定义文件头
                    string extension = Path.GetExtension(zipfileName);
                    // The entry is named after the archive file without its extension. For
                    // "D:\out\report.zip", extension is ".zip" and fileName is "report.zip", so
                    // the entry is "report"; a name with no extension keeps the whole file name.
                    string fileName = Path.GetFileName(zipfileName);
                    fileName = fileName.Substring(0, fileName.Length - extension.Length);

                    ZipEntry entry = new ZipEntry(transname.TransformFile(fileName));
                    entry.IsUnicodeText = true;//指定是否用Unicode文本编码 名字施加的操作的编码
                    // The declared size equals the number of bytes the copy loop below writes,
                    // because length is treated as the end position.
                    entry.Size = length - offset;

                    // The entry is stamped with the current local time, since a memory block has
                    // no file time of its own.
                    entry.DateTime = DateTime.Now;


                    // Password is applied to the stream before PutNextEntry, so the entry that
                    // follows is written with it.
                    if (!string.IsNullOrEmpty(password))
                    {
                        zipoutstream.Password = this.password;
                    }

                    //写包数据
                    zipoutstream.PutNextEntry(entry);
                    //指定内存，按段进行拷贝，不拷贝整个尺寸信息
                    byte[] tempData = new byte[128];
                    // The block is copied out through a 128-byte managed array, one Marshal.Copy
                    // per chunk, so no array of the full size is ever allocated. With 290 bytes
                    // remaining the chunks are 128, 128 and 34, and IntPtr addition moves the
                    // source address forward by curOffset each time.
                    int curOffset = offset;
                    int curRemain = length - offset;
                    while (curRemain > 0)
                    {
                        int curCopy = Math.Min(tempData.Length, curRemain);
                        Marshal.Copy(memAddr + curOffset, tempData, 0, curCopy);
                        zipoutstream.Write(tempData, 0, curCopy);
                        curOffset += curCopy;
                        curRemain -= curCopy;
                    }
                    // Finish writes the archive's central directory while the streams are still
                    // open. return true runs before the using blocks dispose the streams, and a
                    // failure during that disposal is still handled by the catch clauses below.
                    zipoutstream.Finish();//结束写包
                    return true;
                }
            }
            catch (IOException e)
            {
                // Each caught failure is logged and the output file created above is deleted; the
                // method then falls through to return false. Unlike the array overload, this
                // method also catches ArgumentException.
                ExceptionLog.WriteToLogFile(e);
                //存在文件时，进行异常处理，避免文件残留
                ExceptionHandle(zipfileName);
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);
            }
            return false;
        }

        /// <summary>
        /// 压缩为一个文件
        /// </summary>
        /// <param name="zipfileName">压缩后的zip文件名(zip文件从原文件中继承名字而来，并且后缀不能改变)</param>
        /// <param name="srcdata">要压缩的数据</param>
        /// <param name="offset">数据起始位置</param>
        /// <param name="length">数据长度</param>
        ///
        public bool Compress(string zipfileName, byte[] srcdata, int offset, int length)
        {
            // Only a null array and a slice ending past the array are rejected here. With offset 4
            // and length 8, the array needs at least 12 elements.
            if (srcdata == null)
            {
                throw new ArgumentNullException("srcdata");
            }
            if ((offset + length > srcdata.Length))
            {
                throw new ArgumentException("offset + length > srcdata.Length");
            }

            try
            {
                // FileMode.Create truncates any existing archive, and the catch clauses below
                // delete it again if writing fails.
                using (FileStream filestream = new FileStream(zipfileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (ZipOutputStream zipoutstream = new ZipOutputStream(filestream))
                {
                    zipoutstream.SetLevel(this.compresslevel);//压缩质量和压缩速度的平衡点 9


                    //写入自定义文件头
                    string extension = Path.GetExtension(zipfileName);
                    string fileName = Path.GetFileName(zipfileName);
                    // The entry name is derived exactly as in CompressUnsafe: the archive's file
                    // name with its extension removed.
                    fileName = fileName.Substring(0, fileName.Length - extension.Length);

                    ZipEntry entry = new ZipEntry(transname.TransformFile(fileName));
                    entry.IsUnicodeText = true;//指定是否用Unicode文本编码 名字施加的操作的编码
                    // Here length is a plain byte count, so the declared size is length itself,
                    // with no subtraction of offset.
                    entry.Size = length;

                    entry.DateTime = DateTime.Now;

                    if (!string.IsNullOrEmpty(password))
                    {
                        zipoutstream.Password = this.password;
                    }

                    //写包数据
                    zipoutstream.PutNextEntry(entry);
                    // The requested slice is written in a single call straight from the caller's
                    // array, with no chunking.
                    zipoutstream.Write(srcdata, offset, length);
                    
                    zipoutstream.Finish();//结束写包
                    return true;
                }
            }
            catch (IOException e)
            {
                // Caught failures are logged and the output file deleted. ArgumentException is not
                // among the caught types here, so one raised inside the try reaches the caller.
                ExceptionLog.WriteToLogFile(e);
                //存在文件时，进行异常处理，避免文件残留
                ExceptionHandle(zipfileName);
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);
               
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);               
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);               
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfileName);                
            }
            return false;
        }

        /// <summary>
        /// 压缩包解密函数
        /// </summary>
        /// <param name="zipfileName">待解压的压缩文件名称</param>
        ///<returns> 一个字节数组,表示指定的文件解压后的内容,如果出错返回一个null值.
        ///    假定文件是不大的,比如小于4M,主要用来解压包含任何属性文件和文件夹的zip包，
        ///    如果没有定义密码.
        ///    此方法可以用来解压单个文件的压缩包，
        ///    如果一个压缩包包含多个文件,函数只返回第一个文件的数据.
        ///    建议使用Decompress(string zipfileName,byte[] outbuffer,out int length)重载方法.
        /// </returns>
        public byte[] Decompress(string zipfileName)
        {
            // A missing archive throws ArgumentException before any stream opens, so it counts as
            // a caller error here rather than producing a null result.
            if (!File.Exists(zipfileName))
            {
                throw new ArgumentException(string.Format("zipfileName {0} not exist!", zipfileName), "zipfileName");
            }

            try
            {
               
                using (FileStream filestream = File.OpenRead(zipfileName))
                using (ZipInputStream zipinstream = new ZipInputStream(filestream))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zipinstream.Password = password;
                    }
                    ZipEntry theEntry = null;
                    // Directory entries are skipped until the first file entry is found. Running
                    // out of entries first is logged and returns null, and entries after the
                    // chosen file are never read.
                    do
                    {
                        theEntry = zipinstream.GetNextEntry();//文件头
                        if (theEntry == null)
                        {
                            ExceptionLog.WriteToLogFile(new Exception("theEntry can not be null!"));
                            return null;
                        }
                            
                    } while (!theEntry.IsFile);

                    // A growable MemoryStream collects the whole entry, so memory use grows with
                    // the uncompressed size of the entry.
                    using (MemoryStream memory = new MemoryStream())
                    {
                        int count;
                        //从指向压缩数据的输入流把每块数据中所有的内容传输到缓存区中，直至缓存中内容长度等于自定义文件头的包大小,完整的文件内容
                        do
                        {
                            // Read returns 0 at the end of the current entry, which ends the loop;
                            // the last Write then copies zero bytes.
                            count = zipinstream.Read(cachebuffer,0, cachebuffer.Length);
                            memory.Write(cachebuffer, 0, count);
                        } while (count > 0);


                        // The CRC is checked only when the entry records one. GetBuffer exposes
                        // the stream's internal array, which may be longer than the data, so only
                        // the first Length bytes are hashed. A mismatch is logged and returns
                        // null.
                        if (theEntry.HasCrc)
                        {
                            Crc32 crc = new Crc32();
                            crc.Reset();
                            crc.Update(new ArraySegment<byte>(memory.GetBuffer(), 0, (int)memory.Length));
                            if (crc.Value != theEntry.Crc)
                            {
                                ExceptionLog.WriteToLogFile(new Exception("CRC Check failed!"));
                                return null;
                            }
                        }

                        // Seek is needed because the position sits at the end after writing.
                        // Exactly Length bytes are then copied into a new array sized to the data.
                        byte[] resultData = new byte[memory.Length];
                        memory.Seek(0, SeekOrigin.Begin);
                        memory.Read(resultData, 0, resultData.Length);
                        return resultData;
                    }

                }
            }
            catch (IOException e)
            {
                // Failures are logged and the method falls through to return null. Nothing was
                // written to disk, so there is no file to remove.
                ExceptionLog.WriteToLogFile(e);
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            return null;


        }

        /// <summary>
        /// 压缩包解密函数重载（建议使用）
        /// </summary>
        /// <param name="zipfileName">待解压的压缩文件名称</param>
        /// <param name="outbuffer">解压后内容的缓存区</param>
        /// <param name="length">输出缓存区的数据大小</param>
        /// <returns>bool : 解压是否成功</returns>
        ///<remarks>
        ///     假定文件是不大的,比如小于4M,主要用来解压包含任何属性文件和文件夹的zip包，如果没有定义密码，
        ///     此方法可以用来解压单个文件的压缩包，
        ///     如果一个压缩包包含多个文件,函数只返回第一个文件的数据
        /// 
        ///outbuffer:缓存区的长度必须足够大.
        /// 
        /// length:返回的缓存数据长度，非outbuffer.Length.
        /// </remarks>
        public bool Decompress(string zipfileName, byte[] outbuffer, out int length)
        {
            // length is set first so that every false result reports 0. It changes only when
            // extraction succeeds.
            length = 0;
            if (outbuffer == null)
            {
                throw new ArgumentNullException("outbuffer");
            }

            // The whole buffer is zeroed before reading, so after a successful call every byte
            // past the returned length is zero.
            Array.Clear(outbuffer, 0, outbuffer.Length);
            if (!File.Exists(zipfileName))
            {
                throw new ArgumentException(string.Format("zipfileName {0} not exist!", zipfileName), "zipfileName");
            }

            try
            {
                using (FileStream filestream=File.OpenRead(zipfileName))
                using (ZipInputStream zipinstream = new ZipInputStream(filestream))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zipinstream.Password = password;
                    }

                    // As in the other overload, directory entries are skipped until the first file
                    // entry. Running out of entries returns false without a log entry.
                    ZipEntry theEntry = null;
                    do
                    {
                        theEntry = zipinstream.GetNextEntry();//文件头
                        if (null == theEntry)
                        {
                            return false;
                        }
                        
                    } while (!theEntry.IsFile);

                    using (MemoryStream memory = new MemoryStream(outbuffer, true))
                    {
                        // A MemoryStream built over an existing array starts with Length equal to
                        // the array length, so SetLength(0) is needed for memory.Length to count
                        // only written bytes. The stream cannot grow, so an entry larger than
                        // outbuffer makes Write throw NotSupportedException, which is caught below
                        // and yields false.
                        memory.SetLength(0);
                        //从指向压缩数据的输入流把每块数据中所有的内容传输到缓存区中，直至缓存中内容长度等于自定义文件头的包大小,完整的文件内容
  
                        int count;
                        do
                        {
                            count = zipinstream.Read(cachebuffer, 0,cachebuffer.Length);
                            memory.Write(cachebuffer, 0, count);
                        } while (count > 0);


                        if (theEntry.HasCrc)
                        {
                            Crc32 crc = new Crc32();
                            crc.Reset();
                            // The CRC is computed on outbuffer directly, because the MemoryStream
                            // writes into that same array; only the first memory.Length bytes are
                            // included.
                            crc.Update(new ArraySegment<byte>(outbuffer, 0, (int)memory.Length));

                            if (crc.Value != theEntry.Crc)
                            {
                                ExceptionLog.WriteToLogFile(new Exception("CRC Check failed!"));
                                return false;
                            }
                        }

                        // length reports the bytes actually extracted. A 1500-byte entry read into
                        // a 4096-byte outbuffer sets length to 1500, not 4096.
                        length = (int)memory.Length;
                        return true;
                    }

                }
            }
            catch (IOException e)
            {
                // Each listed failure is logged and ends in return false, with length left at 0.
                // This overload also catches ArgumentOutOfRangeException.
                ExceptionLog.WriteToLogFile(e);
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }         
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            return false;
        }


        /// <summary>
        /// 压缩到内存中
        /// </summary>
        /// <param name="srcdate">需要压缩数据字节数组</param>
        /// <returns>
        /// 压缩后的数据，失败时返回null
        /// </returns>
        public byte[] CompressBtyes(byte[] srcdate)
        {
            // The result is a complete zip archive held in memory, with one entry whose name is
            // empty. The level and password are applied just as for archives written to files.
            if (srcdate == null)
            {
                throw new ArgumentNullException("srcdate");
            }

            try
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    using (ZipOutputStream zipoutstream = new ZipOutputStream(memory))
                    {
                        zipoutstream.SetLevel(this.compresslevel);//压缩质量和压缩速度的平衡点 9

                        //写入自定义文件头
                        ZipEntry entry = new ZipEntry(string.Empty);

                        //写入自定义文件头 					
                        entry.IsUnicodeText = true;//指定是否用Unicode文本编码 名字施加的操作的编码
                        // The entry is stamped with the current local time, since in-memory data
                        // has no file time.
                        entry.DateTime = DateTime.Now;
                        // The size is declared up front from the whole array, which is written
                        // below in one call.
                        entry.Size = srcdate.Length;

                        if (!string.IsNullOrEmpty(this.password))
                        {
                            zipoutstream.Password = password;
                        }

                        //写包数据
                        zipoutstream.PutNextEntry(entry);
                        zipoutstream.Write(srcdate, 0, srcdate.Length);
                        // Finish must run before the copy so that the central directory is part of
                        // the result. The bytes are read out while both using blocks are still
                        // open.
                        zipoutstream.Finish();//结束写包
                        // Seek is needed because the position sits at the end after writing. The
                        // copy is sized to the archive's full length.
                        byte[] outbuffer = new byte[memory.Length];
                        memory.Seek(0, SeekOrigin.Begin);
                        memory.Read(outbuffer, 0, outbuffer.Length);
                        return outbuffer;
                    }
                }
            }
            catch (IOException e)
            {
                // Failures are logged and lead to the null result at the end of the method.
                ExceptionLog.WriteToLogFile(e);
            }        
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }          
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
            } 
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }

            return null;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="srcdata">需要解密的数据字节数组</param>
        /// <returns>
        /// 解压后的数据，失败时返回null
        /// </returns>
        public byte[] DecompressBtyes(byte[] srcdata)
        {
            // There is no null check. A null srcdata makes the MemoryStream constructor throw
            // ArgumentNullException, which none of the catch clauses below match, so it reaches
            // the caller.
            try
            {
                using (MemoryStream memoryin = new MemoryStream(srcdata))
                using (ZipInputStream zipinstream = new ZipInputStream(memoryin))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zipinstream.Password = this.password;
                    }

                    using (MemoryStream memoryout = new MemoryStream())
                    {
                        ZipEntry theEntry = null;
                        // Directory entries are skipped until the first file entry. Running out of
                        // entries returns null without logging, and later entries are ignored.
                        do
                        {
                            theEntry = zipinstream.GetNextEntry();//文件头
                            if (null == theEntry)
                            {
                                return null;
                            }
                                            
                        } while (!theEntry.IsFile);
                        
                        //从指向压缩数据的输入流把每块数据中所有的内容传输到缓存区中，直至缓存中内容长度等于自定义文件头的包大小,完整的文件内容

                        int count;
                        // Chunks are copied until Read returns 0 at the end of the entry.
                        do
                        {
                            count = zipinstream.Read(cachebuffer, 0, cachebuffer.Length);
                            memoryout.Write(cachebuffer, 0, count);
                        } while (count > 0);


                        // The CRC covers only the written part of the internal buffer. A mismatch
                        // returns null without a log entry, unlike Decompress.
                        if (theEntry.HasCrc)
                        {
                            Crc32 crc = new Crc32();
                            crc.Reset();
                            crc.Update(new ArraySegment<byte>(memoryout.GetBuffer(), 0, (int)memoryout.Length));

                            if (crc.Value != theEntry.Crc)
                            {
                                return null;
                            }
                        }


                        // The data is copied into a new array of exactly memoryout.Length bytes
                        // after rewinding the stream.
                        byte[] resultData = new byte[memoryout.Length];
                        memoryout.Seek(0, SeekOrigin.Begin);
                        memoryout.Read(resultData, 0, (int)memoryout.Length);
                        return resultData;
                    }
                }
            }
            catch (IOException e)
            {
                // Each caught failure is logged and ends in the null result.
                ExceptionLog.WriteToLogFile(e);
            }         
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
            } 
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            return null;
        }

        /// <summary>
        /// 压缩为一个文件
        /// </summary>
        /// <param name="srcfile">源文件名（包含路径名）</param>
        /// <param name="zipfile">压缩后的包文件名(包含路径，所有的zip文件都必须以.zip为后缀名)</param>
        /// <returns></returns>
        /// <remarks>
        /// 此方法非常适合于压缩单个文件，或者需要压缩单个文件的操作
        /// </remarks>
        public bool CompressFile(string srcfile, string zipfile)
        {
            // All three checks throw before the output file is opened, so an invalid call leaves
            // any existing file at zipfile untouched.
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
                // FileMode.Create truncates any existing archive at zipfile, and the catch clauses
                // below delete it if compression fails.
                using (FileStream filestream = new FileStream(zipfile, FileMode.Create, FileAccess.Write, FileShare.None))
                using (ZipOutputStream zipoutstream = new ZipOutputStream(filestream))
                {

                    // The password is set before any entry is added, so the single entry is
                    // written with it.
                    if (!string.IsNullOrEmpty(password))//条件判断
                    {
                        zipoutstream.Password = password;
                    }

                    FileInfo info = new FileInfo(srcfile);
                    // FileShare.ReadWrite lets the source be read while other processes hold it
                    // open for writing. Its length is fixed when info.Length is taken below, and
                    // StreamCopy then records how many bytes were actually read.
                    using (FileStream fileout = info.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        zipoutstream.SetLevel(this.compresslevel);
                        // The entry name is the source's bare file name, so no folder structure is
                        // kept in the archive.
                        string entryName = transname.TransformFile(info.Name);


                        //写入自定义文件头
                        ZipEntry entry = new ZipEntry(entryName);

                        //写入自定义文件头 					
                        entry.IsUnicodeText = true;//指定是否用Unicode文本编码 名字施加的操作的编码
                        // The source's last-write time is kept on the entry instead of the current
                        // time.
                        entry.DateTime = info.LastWriteTime;
                        entry.Size = info.Length;

                        // The source's FileAttributes value is stored as the entry's external
                        // attributes.
                        entry.ExternalFileAttributes = (int)info.Attributes;   //file属性

                        //写包数据

                        zipoutstream.PutNextEntry(entry);
                        //从指向原文件的文件输入流 读取字节内容到流的缓存中，再写入指向ZIP文件的输出流，直至复制完源文件全部数据
                        StreamCopy(fileout, zipoutstream, entry);

                        // There is no Finish call here; the archive is completed when the using
                        // blocks dispose the streams after return. Errors raised during that
                        // disposal still reach the catch clauses below.
                        return true;

                    }
                }
            }
            catch (IOException e)
            {
                // Each caught failure is logged, the partly written archive is deleted, and the
                // method returns false.
                ExceptionLog.WriteToLogFile(e);
                //存在文件时，进行异常处理，避免文件残留
                ExceptionHandle(zipfile);
                return false;
            }

            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfile);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfile);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfile);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(zipfile);
                return false;
            }
        }

        /// <summary>
        /// 追加文件到一个已经存在的文件包里面
        /// </summary>
        /// <param name="srcfile">待追加的源文件名</param>
        /// <param name="zipfile">原始的Zip文件(添加的文件将会追加到Zip文件中，将会修改原有的文件)</param>
        /// <returns>追加文件是否成功</returns>
        public bool CompressAppendFile(string srcfile, string zipfile)
        {
            // The archive must already exist. The ZipFile constructor opens it, and a missing file
            // raises FileNotFoundException, an IOException, so the call returns false instead of
            // creating one.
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
                using (ZipFile zipfilter = new ZipFile(zipfile))
                {
                    // Add only queues the file; CommitUpdate writes the archive with the new
                    // entry. The entry name is the bare file name, so source files with the same
                    // name from different folders get the same entry name.
                    zipfilter.BeginUpdate();

                    zipfilter.Add(srcfile, Path.GetFileName(srcfile));

                    zipfilter.CommitUpdate();

                }
                // true is returned only after the commit and the disposal of the ZipFile have both
                // completed.
                return true;
            }
            catch (IOException e)
            {
                // On any caught failure, the archive file is kept with the entries it held
                // before the append.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

            catch (UnauthorizedAccessException e)
            {
                // Each remaining caught failure is logged and returns false.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
        }

        /// <summary>
        /// 压缩为一个文件
        /// </summary>
        /// <param name="srcfiles">源文件名（包含路径名）集合</param>
        /// <param name="zipfile">压缩后的包文件名(包含路径，所有的zip文件都必须以.zip为后缀名)</param>
        public bool CompressFile(List<string> srcfiles, string zipfile)
        {
            // Only the list reference is checked. A null or missing path inside it is caught by
            // the File.Exists test in the loop.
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

                // FileMode.Create truncates any existing archive at zipfile before any source file
                // is read.
                using (FileStream filestream = new FileStream(zipfile, FileMode.Create, FileAccess.Write, FileShare.None))
                using (ZipOutputStream zipoutstream = new ZipOutputStream(filestream))
                {
                    if (!string.IsNullOrEmpty(this.password))
                    {
                        zipoutstream.Password = this.password;
                    }
                    // Paths that do not exist are logged and skipped. The method can therefore
                    // return true with fewer entries than paths, or with no entries at all for an
                    // empty list.
                    foreach (string filepath in srcfiles)
                    {
                        if (!File.Exists(filepath))
                        {
                            ExceptionLog.WriteToLogFile(new Exception(string.Format("CompressFile fail, srcfile {0} not exist!", filepath)));
                            continue;
                        }

                        FileInfo info = new FileInfo(filepath);
                        using (FileStream fileout = info.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))//无要求的进行共享
                        {
                            // The same level is set again for every entry, so all entries are
                            // compressed alike.
                            zipoutstream.SetLevel(this.compresslevel);

                            // Entry names are bare file names, so two sources with the same name
                            // in different folders produce the same entry name.
                            string entryName = transname.TransformFile(info.Name);

                            //写入自定义文件头
                            ZipEntry entry = new ZipEntry(entryName);

                            //写入自定义文件头 					
                            entry.IsUnicodeText = true;//指定是否用Unicode文本编码
                            entry.DateTime = info.LastWriteTime;
                            entry.Size = info.Length;

                            entry.ExternalFileAttributes = (int)info.Attributes;
                            //写包数据
                            zipoutstream.PutNextEntry(entry);

                            // Each file is streamed into its entry, which PutNextEntry has just
                            // opened.
                            StreamCopy(fileout, zipoutstream, entry);
                        }
                    }

                    // The archive is completed when the using blocks dispose the streams after
                    // this return.
                    return true;

                }

            }
            catch (IOException e)
            {
                // Unlike the single-file overload, caught failures here do not call
                // ExceptionHandle, so a partly written zipfile stays on disk.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
        }

        /// <summary>
        /// 追加一个文件到一个已经存在的压缩文件里面
        /// </summary>
        /// <param name="srcfile">待压缩的源文件</param>
        /// <param name="zipfile">压缩包文件名</param>
        /// <returns>追加文件是否成功</returns>
        public bool CompressAddFile(string srcfile, string zipfile)
        {
            // Only a null srcfile is rejected. An empty or missing path is not tested here, unlike
            // in CompressAppendFile.
            if (srcfile == null)
            {
                throw new ArgumentNullException("srcfile");
            }

            if (string.IsNullOrEmpty(zipfile))
            {
                throw new ArgumentNullException("zipfile");
            }

            // Both handles are declared outside the try so that the finally block can close
            // whichever of them was opened, even when opening the ZipFile fails.
            FileStream filestream = null;
            ZipFile zipfilter = null;

            try
            {

                // A missing archive is created empty with ZipFile.Create, while an existing one is
                // opened for update. Both streams use FileShare.ReadWrite.
                if (!File.Exists(zipfile))//若原始Zip包文件不存在
                {
                    filestream = File.Open(zipfile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipfilter = ZipFile.Create(filestream);

                }
                else
                {
                    filestream = File.Open(zipfile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipfilter = new ZipFile(filestream);
                }

                zipfilter.BeginUpdate();
                // The entry name is the bare file name of srcfile.
                zipfilter.Add(srcfile, Path.GetFileName(srcfile));
                zipfilter.CommitUpdate();

                // After a successful commit IsUpdating is false, so the finally block below only
                // closes the handles.
                return true;
            }
            catch (IOException e)
            {
                // Each caught failure is logged and returns false. The finally block still runs,
                // and for this method it commits any update left open.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            finally
            {
                // The update is committed in the try block. If Add fails after BeginUpdate,
                // IsUpdating is still true and whatever was added before the failure is written
                // here.
                if (null != zipfilter)
                {
                    try
                    {
                        if (zipfilter.IsUpdating)
                        {
                            zipfilter.CommitUpdate();
                        }
                    }
                    finally
                    {
                        // Close sits in an inner finally so the ZipFile is released even when the
                        // pending commit above throws.
                        zipfilter.Close();
                        zipfilter = null;
                    }

                }
                if (null != filestream)
                {
                    // The file stream is closed separately, so it is released even when the
                    // ZipFile was never created.
                    filestream.Close();
                    filestream.Dispose();
                    filestream = null;
                }
            }

        }

        /// <summary>
        /// 追加多个文件到一个已经存在的压缩文件里面
        /// </summary>
        /// <param name="srcfiles">待压缩的源文件集合</param>
        /// <param name="zipfile">压缩包文件名</param>
        /// <returns>追加文件是否成功</returns>
        public bool CompressAddFiles(List<string> srcfiles, string zipfile)
        {
            // Only the list reference and zipfile are checked. Individual paths are passed to Add
            // without an existence test.
            if (srcfiles == null)
            {
                throw new ArgumentNullException("srcfiles");
            }

            if (string.IsNullOrEmpty(zipfile))
            {
                throw new ArgumentNullException("zipfile");
            }

            FileStream filestream = null;
            ZipFile zipfilter = null;
            try
            {

                if (!File.Exists(zipfile))//若原始Zip包文件不存在
                {
                    // A missing archive is created empty and an existing one is opened for update,
                    // as in CompressAddFile.
                    filestream = File.Open(zipfile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipfilter = ZipFile.Create(filestream);

                }
                else
                {
                    filestream = File.Open(zipfile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipfilter = new ZipFile(filestream);
                }


                // All files are added inside one update, so the single CommitUpdate writes them
                // together.
                zipfilter.BeginUpdate();
                foreach (string filepath in srcfiles)
                {
                    // Each entry is named by its bare file name.
                    zipfilter.Add(filepath, Path.GetFileName(filepath));
                }
                zipfilter.CommitUpdate();

                return true;
            }
            catch (IOException e)
            {
                // Each caught failure is logged and returns false, and the finally block then
                // aborts any update still open.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            finally
            {
                // If Add fails, the update is still open and is aborted here, so none of the
                // listed files is written to the archive.
                if (null != zipfilter)
                {
                    try
                    {
                        if (zipfilter.IsUpdating)
                        {
                            zipfilter.AbortUpdate();
                        }
                    }
                    finally
                    {
                        // Close runs even when AbortUpdate throws, and the file stream is then
                        // closed on its own below.
                        zipfilter.Close();
                        zipfilter = null;
                    }

                }
                if (null != filestream)
                {
                    filestream.Close();
                    filestream.Dispose();
                    filestream = null;
                }
            }
        }

        /// <summary>
        /// 压缩解密函数
        /// </summary>
        /// <param name="zipfilepath">压缩后的包文件名(包含路径，所有的zip文件都必须以.zip为后缀名)</param>
        /// <param name="desfilepath">文件解压后的存放路径，如果路径的目录结构不存在，程序会自动创建</param>
        /// <returns>是否成功</returns>
        /// <remarks>
        /// 这个函数只能解压单个文件压缩包
        /// 即使是含有多个文件的压缩包 DecompressFile(string zipfilepath, string desfilepath)函数也只能解压第一个文件
        /// 
        /// 此方法可以用来解压单个文件的压缩包，
        ///如果一个压缩包包含多个文件,函数只返回第一个文件的数据
        /// </remarks>
        public bool DecompressFile(string zipfilepath, string desfilepath)
        {
            // Every argument check throws before the archive is opened.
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
               
                using (FileStream filestream = File.OpenRead(zipfilepath))
                using (ZipInputStream zipinstream = new ZipInputStream(filestream))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zipinstream.Password = password;
                    }
                    ZipEntry theEntry = null;
                    // Only the first file entry is extracted. An archive with no file entry
                    // returns false without logging or writing anything.
                    do
                    {
                        theEntry = zipinstream.GetNextEntry();//文件头
                        if (theEntry == null)
                        {
                            return false;
                        }
                        
                    } while (!theEntry.IsFile);
                  
                    //如果文件不存在自动创建,支持目录的自动生成
                    string extractDir = Path.GetDirectoryName(desfilepath);
                    // For a bare name such as "a.txt", GetDirectoryName returns an empty string,
                    // so no directory is created and the path is resolved against the current
                    // directory.
                    if (!string.IsNullOrEmpty(extractDir) && !Directory.Exists(extractDir))
                    {
                        Directory.CreateDirectory(extractDir);
                    }


                    FileInfo info = new FileInfo(desfilepath);

                    // The output is written to desfilepath itself, overwriting any existing file
                    // there; the entry's own name inside the archive is not used.
                    using (FileStream fileout = info.Open(FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        int count;
                        //从指向压缩数据的输入流把每块数据中所有的内容传输到缓存区中，直至读完全部数据（每块数据大小为缓存大小）
                        do
                        {
                            // Chunks are copied until Read returns 0 at the end of the entry.
                            count = zipinstream.Read(cachebuffer, 0, cachebuffer.Length);
                            fileout.Write(cachebuffer, 0, count);
                        } while (count > 0);

                        fileout.Flush();
                    }

                    return true;
                }
            }
            catch (IOException e)
            {
                // ExceptionHandle deletes whatever file is at desfilepath, including one that
                // existed before the call if the failure came before it was overwritten. This
                // method also catches SharpZipBaseException for SharpZipLib errors not covered by
                // the clauses above it.
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(desfilepath);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(desfilepath);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(desfilepath);
                return false;
            }
            catch (ArgumentOutOfRangeException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(desfilepath);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(desfilepath);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(desfilepath);
                return false;
            }
            catch (SharpZipBaseException e)
            {
                ExceptionLog.WriteToLogFile(e);
                ExceptionHandle(desfilepath);
                return false;
            }
        }

        /// <summary>
        /// 压缩为一个文件夹
        /// </summary>
        /// <param name="zipfilepath">压缩后的包文件名(包含路径，所有的zip文件都必须以.zip为后缀名)</param>
        /// <param name="srcfolderpath">需要压缩的文件夹（包含路径）</param>
        /// <param name="recursive">是否递归压缩子目录</param>
        /// <param name="exceptionMsg">异常信息</param>
        /// <returns></returns>
        /// 
        /// <remarks>
        /// 文件夹名字以 ‘/’ 分隔，for example:“sub/folder/1.txt”
        /// 有递归目录的情况下，目录深度和目录长度都是没有限制的
        /// </remarks>
        public bool CompressFolder(string zipfilepath, string srcfolderpath, bool recursive, out string exceptionMsg)
        {
            // exceptionMsg stays empty on success and whenever an argument check throws. It is
            // filled only by the catch clauses below.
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
               
                // FileMode.Create truncates any existing archive at zipfilepath, and the catch
                // clauses delete it again if the walk fails.
                using (FileStream filestream = new FileStream(zipfilepath, FileMode.Create, FileAccess.Write, FileShare.None))
                using (ZipOutputStream zipoutstream = new ZipOutputStream(filestream))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zipoutstream.Password = password;
                    }
                    zipoutstream.SetLevel(compresslevel);

                    // The base folder and the current folder start out equal, so the root folder
                    // gets no entry of its own and everything inside it is named relative to it.
                    // With recursive false, only files directly in srcfolderpath are added.
                    return DoCompressFolder(zipoutstream, srcfolderpath, srcfolderpath, recursive);
                }

            }
            catch (IOException e)
            {
                // The message is handed back through exceptionMsg, the error is logged, and the
                // partial archive is deleted before returning false.
                ExceptionLog.WriteToLogFile(e);
                exceptionMsg = e.Message;
                ExceptionHandle(zipfilepath);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                exceptionMsg = e.Message;
                ExceptionHandle(zipfilepath);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                exceptionMsg = e.Message;
                ExceptionHandle(zipfilepath);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                exceptionMsg = e.Message;
                ExceptionHandle(zipfilepath);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                exceptionMsg = e.Message;
                ExceptionHandle(zipfilepath);
                return false;
            }
        }

        /// <summary>
        /// 压缩解密文件夹
        /// </summary>
        /// <param name="zipfilepath">压缩文件包(*.zip)</param>
        /// <param name="desfolderpath">解压文件夹路径</param>
        /// <returns></returns>
        public bool DecompressFolder(string zipfilepath, string desfolderpath)
        {
            // The argument checks throw before the archive is opened.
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
                
                using (FileStream filestream = File.OpenRead(zipfilepath))
                using (ZipInputStream zipinstream = new ZipInputStream(filestream))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zipinstream.Password = password;
                    }

                    ZipEntry theEntry = null;
                    // Entries are processed in archive order. The result of DoExtractFile is
                    // ignored, so an entry it rejects or fails to write is skipped and extraction
                    // goes on with the next one.
                    while (null != (theEntry = zipinstream.GetNextEntry()))                  
                    {
                        if (theEntry.IsFile)//文件
                        {
                            this.DoExtractFile(zipinstream, theEntry, desfolderpath);
                        }
                        else if (theEntry.IsDirectory)//文件夹
                        {
                            // For desfolderpath "D:\out" and entry "sub/a/", the combined path is
                            // "D:\out\sub/a/", and on Windows GetDirectoryName gives
                            // "D:\out\sub\a". The trailing slash means the result is the directory
                            // itself rather than its parent.
                            string filepath = Path.Combine(desfolderpath, theEntry.Name);
                            string directory = Path.GetDirectoryName(filepath);//文件夹路径

                            // A directory entry that resolves outside desfolderpath is logged and
                            // skipped, and no folder is created for it.
                            if (!IsPathInFolder(desfolderpath, directory))
                            {
                                ExceptionLog.WriteToLogFile(new Exception(string.Format("Entry {0} is outside the target folder!", theEntry.Name)));
                                continue;
                            }

                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }
                        }
                    }                   

                    // true is returned even when some entries were skipped, and also for an
                    // archive with no entries.
                    return true;
                }
            }
            catch (IOException e)
            {
                // Failures are logged and return false. Any files already extracted stay in
                // desfolderpath.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
        }

        /// <summary>
        /// 解压文件夹（含扩展）
        /// </summary>
        /// <param name="zipfilepath">解压包文件(.zip)</param>
        /// <param name="desfolderpath">解压到目标目录</param>
        /// <returns></returns>
        /// 
        /// <remarks>修改文件的创建时间等信息与压缩包保持一致，用于文件列表的显示</remarks>
        public bool DecompressFolderExtension(string zipfilepath, string desfolderpath)
        {
            // The argument checks throw before any extraction starts.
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
                PrintZipCompression test = new PrintZipCompression();

                // Extraction comes first. The archive is then reopened with ZipFile, which reads
                // the central directory to get each entry's time.
                if (!this.DecompressFolder(zipfilepath, desfolderpath))//解压文件夹
                {
                    return false;
                }

                //文件修改信息
                using (ZipFile zipRead = new ZipFile(zipfilepath))
                {
                    // All files under desfolderpath are listed, subfolders included. Each file
                    // entry is matched by a case-insensitive name suffix, and directory entries
                    // are skipped. A file entry with no matching file makes the method return
                    // false after extraction has already run.
                    string[] extractFiles = Directory.GetFiles(desfolderpath, "*", SearchOption.AllDirectories);
                    if (null == extractFiles)
                    {
                        return false;
                    }
                    List<string> extractList = new List<string>(extractFiles);

                    foreach (ZipEntry entry in zipRead)
                    {
                        // An entry with an empty name stops processing and returns false. Entries
                        // after it keep the times they received during extraction.
                        if (string.IsNullOrEmpty(entry.Name))
                        {

                            return false;
                        }

                        if (!entry.IsFile)
                        {
                            continue;
                        }
                        // Zip names use '/', so they are converted to the platform separator
                        // before the suffix comparison; for example "sub/a.txt" becomes
                        // "sub\a.txt" on Windows.
                        string entryName = entry.Name.Replace('/', Path.DirectorySeparatorChar);
                        string existPath = extractList.Find(p => p.EndsWith(entryName, StringComparison.InvariantCultureIgnoreCase));

                       
                        if (string.IsNullOrEmpty(existPath))
                        {
                            return false;
                        }

                        FileInfo info = new FileInfo(existPath);

                        // Both the creation time and the last-write time take the entry's time;
                        // the last-access time is left unchanged.
                        info.CreationTime = entry.DateTime;
                        info.LastWriteTime = entry.DateTime;
                    }
                }
                // true means every file entry was matched to an extracted file and given its time.
                return true;

            }
            catch (IOException e)
            {
                // Failures are logged and return false, and the extracted files stay in place.
                ExceptionLog.WriteToLogFile(e);
                //存在文件残留
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                //存在文件残留
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ZipException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (InvalidOperationException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

        }

        /// <summary>
        /// 异常处理:文件删除
        /// </summary>
        /// <param name="path">存在文件的路径</param>
        private static void ExceptionHandle(string path)
        {
            // A null or empty path is ignored. Only a file is removed: File.Exists is false for a
            // directory, so folders are never deleted.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            // Every exception from the delete is swallowed because this runs inside the callers'
            // catch blocks. A second exception there would escape the caller instead of letting it
            // return false.
            try
            {
                if (File.Exists(path))//file
                {
                    File.Delete(path);
                }
            }

            catch (ArgumentException)
            { }
            catch (DirectoryNotFoundException)
            { }
            catch (IOException)
            { }
            catch (NotSupportedException)
            { }
            catch (UnauthorizedAccessException)
            { }
        }

        /// <summary>
        /// 递归方式实现文件夹压缩
        /// </summary>
        /// <param name="zipoutstream">zip输出流</param>
        /// <param name="basefolder">基文件夹</param>
        /// <param name="curfolder">当前文件夹</param>
        /// <param name="recursive">是否递归压缩子文件夹的内容</param>
        /// <returns></returns>
        private bool DoCompressFolder(ZipOutputStream zipoutstream, string basefolder, string curfolder, bool recursive)
        {
          
            // The walk is depth-first: each folder's own entry, then its files, then each
            // subfolder in turn.
            string[] directoryarray = null;

            //格式化文件名字 必须以 ’/‘分隔文件 'a\b.txt'-'a/b.txt'
            if (curfolder.Length > basefolder.Length)//跳过basefolder文件夹本身
            {
                // For basefolder "D:\data" and curfolder "D:\data\sub\a", Substring gives "\sub\a"
                // and Trim leaves "sub\a". TransformDirectory then turns this into the archive's
                // directory-entry form.
                string entryName = curfolder.Substring(basefolder.Length).Trim(new char[] { '\\' });//文件相对路径
                entryName = transname.TransformDirectory(entryName);//命名转换
                DirectoryInfo folder = new DirectoryInfo(curfolder);


                ZipEntry entry = new ZipEntry(entryName);

                //写入自定义文件头 					
                entry.IsUnicodeText = true;//指定是否用Unicode文本编码
                // The directory entry carries the folder's last-write time and attributes but no
                // data and no Size.
                entry.DateTime = folder.LastWriteTime;
                entry.ExternalFileAttributes = (int)folder.Attributes;

                zipoutstream.PutNextEntry(entry);

            }

            // The files of the current folder follow its directory entry directly, before any
            // subfolder is entered.
            if (!this.DoCompressFolderFiles(basefolder, curfolder, zipoutstream))//写文件数据
            {
                return false;
            }


            if (recursive)
            {
                // Subfolders are listed only when recursive is true, in the order the file system
                // returns them.
                directoryarray = Directory.GetDirectories(curfolder);
                foreach (string directory in directoryarray)
                {
                    // A false result from any level stops the whole walk. Exceptions pass up to
                    // the catch clauses in CompressFolder.
                    if (!DoCompressFolder(zipoutstream, basefolder, directory, recursive))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 写入文件到zip输出流中
        /// </summary>
        /// <param name="basefolder"></param>
        /// <param name="curfolder"></param>
        /// <param name="zipoutstream"></param>
        /// <returns></returns>
        /// <remarks>读取失败的文件记录日志后跳过</remarks>
        private bool DoCompressFolderFiles(string basefolder, string curfolder, ZipOutputStream zipoutstream)
        {
            // errorcount holds the index where the next pass begins, not a count of errors.
            int errorcount = 0;
            string[] files = Directory.GetFiles(curfolder);

            while (true)
            {
                try
                {
                    // After an IOException or UnauthorizedAccessException the loop restarts just
                    // past the failing file. With files a, b and c, if b fails, errorcount is 1 at
                    // the failure and 2 after the increment, so the next pass starts at c and a is
                    // not written again.
                    for (int i = errorcount; i < files.Length; i++)
                    {
                        string file = files[i];

                        errorcount = i;//修改错误位置

                        // Entry names are relative to basefolder; for example "D:\data\x.txt"
                        // under "D:\data" becomes "x.txt" before TransformFile.
                        string entryName = file.Substring(basefolder.Length).Trim(new char[] { '\\' });
                        entryName = transname.TransformFile(entryName);//命名转换


                        FileInfo info = new FileInfo(file);
                        // FileShare.ReadWrite lets files that other processes hold open for
                        // writing still be read.
                        using (FileStream fileout = info.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            ZipEntry entry = new ZipEntry(entryName);

                            //写入自定义文件头 					
                            entry.IsUnicodeText = true;//指定是否用Unicode文本编码
                            entry.DateTime = info.LastWriteTime;
                            entry.Size = info.Length;
                            entry.ExternalFileAttributes = (int)info.Attributes;

                            zipoutstream.PutNextEntry(entry);
                            StreamCopy(fileout, zipoutstream, entry);
                        }
                    }
                    // This is the only way out of the retry loop other than an exception.
                    // Exception types not caught below pass to CompressFolder.
                    return true;
                }
                catch (IOException e)
                {
                    // The failing file is logged and skipped, and the loop then resumes with the
                    // next index.
                    ExceptionLog.WriteToLogFile(e);
                    errorcount++;
                }
                catch (UnauthorizedAccessException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    errorcount++;
                }
            }

        }


        /// <summary>
        /// 提取文件到指定目录
        /// </summary>
        /// <param name="inputStream">输入压缩数据流</param>
        /// <param name="theEntry">zip条目 Zip文件中的文件入口（相对路径）</param>
        /// <param name="targetDir">输出目录</param>
        /// <returns></returns>
        private bool DoExtractFile(ZipInputStream inputStream, ZipEntry theEntry, string targetDir)
        {
            string entryPath;
            // A rooted name has its root removed so the file lands under targetDir.
            // "C:\data\a.txt" has root "C:\", leaving "data\a.txt"; its directory "data" and file
            // name "a.txt" then combine to "data\a.txt".
            if (Path.IsPathRooted(theEntry.Name))
            {
                string pathRoot = Path.GetPathRoot(theEntry.Name);
                pathRoot = theEntry.Name.Substring(pathRoot.Length);
                entryPath = Path.Combine(Path.GetDirectoryName(pathRoot), Path.GetFileName(theEntry.Name));

            }
            else
            {
                entryPath = theEntry.Name;

            }
            try
            {
                string destPath = Path.Combine(targetDir, entryPath);
                // The destination must resolve to a path inside targetDir. Names containing ".."
                // that climb out of it are logged and rejected.
                if (!IsPathInFolder(targetDir, destPath))
                {
                    ExceptionLog.WriteToLogFile(new Exception(string.Format("Entry {0} is outside the target folder!", theEntry.Name)));
                    return false;
                }
                string directoryPath = Path.GetDirectoryName(destPath);

                //创建必要的目录
                if (!Directory.Exists(directoryPath))
                {
                    // The entry's parent directories are created before the empty-name check
                    // below.
                    Directory.CreateDirectory(directoryPath);
                }
                //解压文件
                if (entryPath.Length <= 0)
                {
                    return false;
                }

                // File.Create overwrites any existing file at destPath.
                using (FileStream filestream = File.Create(destPath))
                {
                   
                    int count;
                    //从指向压缩数据的输入流把每块数据中所有的内容传输到缓存区中，直至缓存中内容长度等于自定义文件头的包大小（每块数据默认大小相同）
                    do
                    {
                        // Chunks are copied until Read returns 0 at the end of the current entry.
                        count =inputStream.Read(cachebuffer, 0, cachebuffer.Length);
                        filestream.Write(cachebuffer, 0, count);

                    } while (count > 0);

                    filestream.Flush();//刷新磁盘

                }

                return true;

            }
            catch (IOException e)
            {
                // Failures are logged and return false. A file that was partly written stays on
                // disk.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ArgumentOutOfRangeException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
        }

        /// <summary>
        /// 判断路径是否位于指定目录之内
        /// </summary>
        /// <param name="folder">目录</param>
        /// <param name="path">待判断的路径</param>
        /// <returns></returns>
        private static bool IsPathInFolder(string folder, string path)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            // Both paths are normalized with GetFullPath, so ".." segments are resolved before the
            // comparison.
            string basePath = Path.GetFullPath(folder);
            if (!basePath.EndsWith(separator, StringComparison.Ordinal))
            {
                // The trailing separator stops a sibling folder with a longer name from matching:
                // "C:\out\" is not a prefix of "C:\output\a\".
                basePath += separator;
            }
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.EndsWith(separator, StringComparison.Ordinal))
            {
                fullPath += separator;
            }
            // The comparison ignores case. "C:\out\..\other\a" normalizes to "C:\other\a\" and
            // fails, while a path equal to the folder itself passes.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 从指向原文件的文件输入流中读取数据到数据流缓存中，再从数据流输出流写入到指向镜像文件输出流中直至缓存中内容为空
        /// </summary>
        /// <param name="source">指向原文件的文件输入流</param>
        /// <param name="zipoutstream">指向镜像文件的文件输出流（继承自原始文件输出流）</param>
        /// <param name="theEntry">数据流条目</param>
        private void StreamCopy(FileStream source, ZipOutputStream zipoutstream, ZipEntry theEntry)
        {
            // totalcount counts the bytes actually read from source.
            long totalcount = 0;//统计总长度
            // Reading continues until the declared Size is reached or the source runs out. For
            // Size 10000 and a 4096-byte buffer, totals run 4096, 8192, then 10000 when the third
            // read returns 1808. If the file shrank to 6000 bytes, the third read returns 0 and
            // the loop ends.
            while (totalcount < theEntry.Size)
            {
                int count = source.Read(cachebuffer, 0, cachebuffer.Length);
                if (count > 0)
                {
                    totalcount += count;
                    zipoutstream.Write(cachebuffer, 0, count);

                }
                else
                {
                    // When the source ends early, the zip stream is flushed and the loop stops.
                    zipoutstream.Flush();

                    break;
                }
            }


            // Size is overwritten with the count actually read. If the file grew after its length
            // was taken, the last read can carry the total past the original Size by less than one
            // buffer.
            theEntry.Size = totalcount;
        }

    }
}

/*
 * Serves file uploads and downloads for one client session. Client uploads are copied into the
 * session's FileCacheDir and can be read back from there. The shared client setup package and a
 * zip of the PrintTemplate folder are streamed out, and hospital logo images are stored under
 * PrintTemplate\Hospital\Custom, with the laboratory config naming the current one. Each path
 * built from a client-supplied name goes through IsInsideDir before it is opened; the new logo
 * path is an exception, since it is a fresh GUID. Download methods hand an open FileStream to the
 * caller, who then owns it, while upload methods close the incoming stream themselves.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;
using Quavito.Hematology.CommonTypes;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 处理文件的上传及下载的服务端实现
    /// </summary>
    internal class FileTransferService : ServiceProviderBase
    {
        /// <summary>
        /// Chunk size in bytes for copying an upload into its target file; a 5000-byte upload is
        /// written as 2048 + 2048 + 904.
        /// </summary>
        const int BufferLen = 2048;
        /// <summary>
        /// Logo file name that UploadLogoFile never deletes when a new logo replaces it, so the
        /// shipped default stays on disk.
        /// </summary>
        const string defaultLogoFileName = "defaultLogo.png";

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcContext"></param>
        public FileTransferService(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        { 
        }

        /// <summary>
        /// 客户端下载
        /// </summary>
        /// <returns></returns>
        public static Stream DownClient()
        {
            Stream stream = null;
            try
            {
                // The package is a single file named ClientSetup directly under UserDataRootDir;
                // when it is absent the method falls through to return null, which the dispatcher
                // turns into an empty stream.
                string compressFilePath = Path.Combine(
                    ServerAppEnvironment.UserDataRootDir, "ClientSetup");
                if (File.Exists(compressFilePath))
                {
                    // Opened read-only with FileShare.Read so several clients can read it at the
                    // same time; the caller owns the returned stream and must close it.
                    stream = new FileStream(compressFilePath,
                        FileMode.Open, FileAccess.Read, FileShare.Read);
                    return stream;
                }
            }
            catch (IOException ioe)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.DownClient:fail,IOException is {0}",
                    ioe);
            }
            catch (System.Security.SecurityException se)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.DownClient:fail,reason is {0}",
                    se);
            }
            catch (Exception ex)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Non-critical exceptions are logged and swallowed so the method returns null;
                // only exceptions that ExceptionHelper classes as critical are rethrown.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// 用客户端上传的值来更新服务器端上文件的值
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool UploadFile(string fileName, Stream stream)
        {
            bool isSuccess = false;
            try
            {
                // Null or unreadable input is turned into an exception so it lands in the catch
                // blocks below and yields false instead of reaching the caller.
                if (null == stream)
                {
                    throw new ArgumentNullException("The input stream is null!");
                }

                if (false == stream.CanRead)
                {
                    throw new IOException("The input stream can not be read!");
                }

                // Path.Combine returns fileName unchanged when it is rooted and keeps any ..
                // segments, so the next check is what keeps the write inside the cache; e.g. cache
                // C:\cache with name ..\x.txt resolves to C:\x.txt and is rejected.
                fileName = Path.Combine(Context.FileCacheDir, fileName);
                if (!IsInsideDir(Context.FileCacheDir, fileName))
                {
                    throw new IOException("The file name is out of the cache directory!");
                }

                // FileMode.Create overwrites an earlier upload with the same name; FileShare.None
                // keeps other readers out until the copy ends.
                using (FileStream fs = new FileStream(
                    fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] byteArr = new byte[BufferLen];
                    int readLen = 0;
                    // Read returns 0 only at end of stream, so the loop copies until the client's
                    // data is exhausted, writing just the byte count actually read each time.
                    while ((readLen = stream.Read(byteArr, 0, BufferLen)) > 0)
                    {
                        fs.Write(byteArr, 0, readLen);
                    }
                    // Set inside the using block, so a write failure leaves it false; exceptions
                    // other than ArgumentNullException and IOException are not caught here and
                    // propagate after finally runs.
                    isSuccess = true;
                }
            }
            catch (ArgumentNullException ane)
            {
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.UploadFile:fail,reason is {0}",
                    ane);
            }
            catch (IOException ioe)
            {
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.UploadFile:fail,IOException is {0}",
                    ioe);
            }
            finally
            {
                // The incoming stream is closed on every path, success or failure, so callers must
                // not use it after this call.
                if (null != stream)
                {
                    stream.Close();
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 根据客户端发送过来的文件名,下载对应的客户端上文件的内容.
        /// 注:当找不到文件名时,返回Null。
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Stream DownLoadFile(string fileName)
        {
            Stream stream = null;
            try
            {
                // Same containment rule as UploadFile: a name that resolves outside FileCacheDir,
                // or a file that does not exist, makes the method return null rather than throw.
                fileName = Path.Combine(Context.FileCacheDir, fileName);
                if (IsInsideDir(Context.FileCacheDir, fileName) && File.Exists(fileName))
                {
                    stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    return stream;
                }
            }
            catch (IOException ioe)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.DownLoadFile:fail,IOException is {0}", ioe);
            }
            catch (System.Security.SecurityException se)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.DownLoadFile:fail,reason is {0}",
                    se);
            }
            catch (Exception ex)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取配置文件下的所有模板
        /// </summary>
        /// <returns></returns>
        public Stream DownPrintTemplate()
        {
            // The zip is written to a GUID-named file in FileCacheDir so each request gets its own
            // file; it stays there until Dispose removes the cache directory.
            string templateName = Path.Combine(Context.FileCacheDir, GuidCreator.NewGuid().ToString());
            string message = String.Empty;
            bool compressRet = false;
            try
            {
                ZipCompression zipCompression = new ZipCompression();

                // 压缩模板
                compressRet = zipCompression.CompressFolder(templateName,
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintTemplate"), true, out message);
                // The stream is opened whatever CompressFolder returned; compressRet is only
                // written to the trace log in finally.
                return new FileStream(templateName, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                // Non-critical failures, such as the zip file not existing, yield an empty stream
                // instead of null.
                return new MemoryStream();
            }
            finally
            {
                // Runs on every call, success or failure, recording the zip path and the
                // compression result.
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.DownPrintTemplate:templateName = {0},compressRet = {1}", 
                    templateName, compressRet);
            }
        }

        /// <summary>
        /// 上传使用的Logo文件
        /// </summary>
        /// <param name="stream">文件数据句柄</param>
        /// <param name="fileName">文件名</param>
        /// <returns>文件是否上传成功</returns>
        public bool UploadLogoFile(Stream stream,string fileName)
        {
            bool isSuccess = false;
            try
            {
                if (null == stream)
                {
                    throw new ArgumentNullException("The input stream is null!");
                }

                if (false == stream.CanRead)
                {
                    throw new IOException("The input stream can not be read!");
                }

                // Only the extension of the client name is used; e.g. logo.jpg becomes <guid>.jpg,
                // so directory parts of the client name never reach the target path.
                string fileType = Path.GetExtension(fileName);

                string logoFiles = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintTemplate");
                logoFiles = Path.Combine(logoFiles, "Hospital", "Custom");

                string newLogoFileName = GuidCreator.NewGuid().ToString() + fileType;
                string fileNameNewFile = Path.Combine(logoFiles, newLogoFileName);

                // The new file is written before the config is touched, so if the copy fails the
                // config still names the old logo.
                using (FileStream newFile = new FileStream(fileNameNewFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] byteArr = new byte[BufferLen];
                    int readLen = 0;
                    // 客户端复制文件到服务器同一目录 
                    while ((readLen = stream.Read(byteArr, 0, BufferLen)) > 0)
                    {
                        newFile.Write(byteArr, 0, readLen);
                    }
                    // isSuccess is already true from here on, so an IOException raised while
                    // updating the config or deleting the old file is logged and the method still
                    // returns true.
                    isSuccess = true;
                }

                // 判断是否有共享目录中删除旧的Logo文件
                LaboratoryConfig config = ConfigProvider.ReadConfig<LaboratoryConfig>();
                // When the config cannot be read, the new file is kept, but the config is not
                // switched to it and no old file is deleted.
                if (null != config)
                {
                    PrintLaboratoryParam labotoryParam = config.LaboratoryParam;
                    string oldLogoFileName = labotoryParam.LogoFileName;
                    // The config is switched to the new name before the old file is removed, so it
                    // never names a deleted file.
                    labotoryParam.LogoFileName = newLogoFileName;
                    config.UpdateConfig(labotoryParam);
                    if (!string.IsNullOrEmpty(oldLogoFileName))
                    {
                        // Empty names and the default logo are never deleted; any other previous
                        // logo is removed from the Custom folder if it exists.
                        if (oldLogoFileName != defaultLogoFileName)
                        {
                            string fileNameOldFile = Path.Combine(logoFiles, oldLogoFileName);
                            if (File.Exists(fileNameOldFile))
                            {
                                File.Delete(fileNameOldFile);
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ane)
            {
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.UploadLogoFile:fail,reason is {0}",
                    ane);
            }
            catch (IOException ioe)
            {
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.UploadLogoFile:fail,IOException is {0}",
                    ioe);
            }
            finally
            {
                // As in UploadFile, the caller's stream is closed on every path.
                if (null != stream)
                {
                    stream.Close();
                }
            }
            return isSuccess;
        }
        
        /// <summary>
        /// 下载使用的Logo文件
        /// </summary>
        /// <returns></returns>
        public Stream DownLoadLogoFile(string fileName)
        {
            Stream stream = null;
            try
            {
                string logoFiles = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintTemplate");
                logoFiles = Path.Combine(logoFiles, "Hospital", "Custom");
                string fileNameDstFile = Path.Combine(logoFiles, fileName);
                // Unlike DownLoadFile, a rejected or missing name ends at the empty MemoryStream
                // below rather than null.
                if (IsInsideDir(logoFiles, fileNameDstFile) && File.Exists(fileNameDstFile))
                {
                    stream = new FileStream(fileNameDstFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    return stream;
                }
            }
            catch (IOException ioe)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.DownLoadLogoFile:fail,IOException is {0}", ioe);
            }
            catch (System.Security.SecurityException se)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<TraceLogger>.RecordInfo("FileTransferService.DownLoadLogoFile:fail,reason is {0}",
                    se);
            }
            catch (Exception ex)
            {
                if (null != stream)
                {
                    stream.Close();
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return new MemoryStream();
        }

        /// <summary>
        /// 判断路径是否位于指定目录之内
        /// </summary>
        /// <param name="baseDir">目录</param>
        /// <param name="path">路径</param>
        /// <returns></returns>
        private static bool IsInsideDir(string baseDir, string path)
        {
            // An empty baseDir means the current working directory; GetFullPath resolves . and ..
            // segments in both paths before they are compared.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // The trailing separator stops a sibling from matching: C:\cache2\a does not start
            // with C:\cache\, though it does start with C:\cache.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            // Ordinal, case-insensitive prefix test; the base directory itself, which lacks the
            // trailing separator, does not match, only paths below it do.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// <see cref="ServiceProviderBase.Dispose"/> 
        /// </summary>
        /// <param name="isDisposing"></param>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            // Cleanup runs after base.Dispose and under lock(this); it removes the cache directory
            // that holds uploaded files and generated template zips.
            lock (this)
            {
                // 删除接口上传产生的文件
                if (System.IO.Directory.Exists(Context.FileCacheDir))
                {
                    FileSystemOperator.DeleteDir(Context.FileCacheDir, true);
                }
            }
        }
    }
}

/*
 * Wraps FtpWebRequest for one FTP server: each call joins ftpURI with relative path pieces, sends
 * one command with the stored credentials and turns the caught exceptions into a logged false,
 * null or 0. The constructor sets ftpURI and GotoDirectory rewrites it, so the working remote
 * directory is instance state used by every later call. GetDirectoryList and GetFilesList parse
 * raw LIST lines from GetFilesDirsList, the existence checks search those lists, and
 * DownloadDirectory combines them with DownloadFile to copy a remote tree recursively. The static
 * CancellationPending flag is shared by all instances and stops such a walk at its next check.
 */
namespace Quavito.Hematology.Utility
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using Quavito.Hematology.Logger;

    #endregion

    /// <summary>
    /// FTP通信。
    /// </summary>
    public class FtpWeb
    {
        #region Fields

        /// <summary>
        /// 下载过程中，是否被取消请求。
        /// </summary>
        public static bool CancellationPending = false;

        /// <summary>
        /// 最近的异常信息。
        /// </summary>
        private string lastExceptionMsg;

        /// <summary>
        /// FTP服务器名.
        /// </summary>
        private string ftpServerIP;

        /// <summary>
        /// FTP服务器中，需要操作的文件夹.
        /// </summary>
        private string ftpRemotePath;

        /// <summary>
        /// FTP服务器的用户名.
        /// </summary>
        private string ftpUserID;

        /// <summary>
        /// FTP服务器的用户密码.
        /// </summary>
        private string ftpPassword;

        /// <summary>
        /// FTP服务器URI地址.
        /// </summary>
        private string ftpURI;
        #endregion

        /// <summary> 
        /// 连接FTP服务器。
        /// </summary>
        /// <param name="ftpServerIP">FTP服务器.</param>
        /// <param name="ftpRemotePath">FTP服务器中需要操作的文件夹ftpRootPath.</param>
        /// <param name="ftpUserId">用户名.</param>
        /// <param name="ftpPassword">密码.</param>
        public FtpWeb(string ftpServerIP, string ftpRemotePath, string ftpUserId, string ftpPassword)
        {
            // get FTP server IP and remote path from input parameters.
            this.ftpServerIP = ftpServerIP;
            this.ftpRemotePath = ftpRemotePath;

            // initialize user ID and password
            this.ftpUserID = ftpUserId;
            this.ftpPassword = ftpPassword;

            // initialize the URI
            this.ftpURI = "ftp://" + this.ftpServerIP + "/";

            // go to arbitrary ftp directory ?
            this.ftpURI = string.IsNullOrEmpty(this.ftpRemotePath) ? this.ftpURI : this.ftpURI + this.ftpRemotePath + "/";
        }

        /// <summary>
        /// The default constructor.
        /// </summary>
        public FtpWeb()
        {
        }

        #region Properties        
        /// <summary>
        /// 最近的异常信息。
        /// </summary>
        public string LastExceptionMsg
        {
            // Within this class only DownloadDirectory writes the field, when it cannot create a
            // local folder; every other failure is only logged.
            get { return this.lastExceptionMsg; }
            set { this.lastExceptionMsg = value; }
        }
        #endregion

        #region 文件操作

        /// <summary>
        /// Upload the specified file to the FTP server.
        /// </summary>
        /// <param name="localFileFullName">文件.</param>
        /// <param name="relativeFtpPath">ftp下相对路径.</param>
        /// <returns>如果上传成功。返回True，否则返回False./// </returns>
        public bool Upload(string localFileFullName, string relativeFtpPath)
        {
            // Empty arguments fail before any file or network access, so every upload URL has the
            // form ftpURI + relativeFtpPath + "/" + file name.
            if (string.IsNullOrEmpty(localFileFullName) || string.IsNullOrEmpty(relativeFtpPath))
            {
                return false;
            }

            FileInfo fi = new FileInfo(localFileFullName);

            // Only the file's name is kept from the local path: local "C:\in\a.txt" with relative
            // path "up" gives ftpURI + "up/a.txt".
            string uri = this.ftpURI + relativeFtpPath + "/" + fi.Name;

            //create the FTP web request
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(uri));

            //user name and password for the FTP server
            request.Credentials = new NetworkCredential(this.ftpUserID, this.ftpPassword);
            // KeepAlive false closes the control connection after this request, so no connection
            // is reused between calls of this class.
            request.KeepAlive = false;
            // STOR writes the upload to the target URL, and binary mode sends the bytes unchanged.
            request.Method = "STOR";
            request.UseBinary = true;
            request.ContentLength = fi.Length;

            int bufferLength = 2048;
            byte[] buff = new byte[bufferLength];
            int contentLength;

            // OpenRead sits outside the try, so a missing or locked local file throws to the
            // caller instead of returning false.
            FileStream fs = fi.OpenRead();
            Stream strm = null;

            try
            {
                // The data connection opens here; a refusal by the server surfaces as WebException
                // and is caught below.
                strm = request.GetRequestStream();

                // Read from the file stream (2K) at a time.
                contentLength = fs.Read(buff, 0, bufferLength);

                // Till Stream content ends.
                while (contentLength != 0)
                {
                    // Write Content from the file stream to the FTP Upload Stream.
                    strm.Write(buff, 0, contentLength);
                    // Read returns 0 only at end of file, so the loop copies in chunks of at most
                    // 2048 bytes, e.g. a 5000-byte file as 2048, 2048 and 904.
                    contentLength = fs.Read(buff, 0, bufferLength);
                }

                // Close the Request Stream; the file stream is closed in finally.
                strm.Close();
                // Reaching this line means every chunk was written and the request stream closed
                // without an exception.
                return true;
            }
            catch (ArgumentException ex)
            {
                // Each listed exception type is logged and mapped to false; exception types not
                // listed propagate to the caller.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.Security.SecurityException ex)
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
            catch (System.Net.WebException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                // The local file stream is closed on every path, including failures inside the
                // try.
                fs.Close();
                if (strm != null)
                {
                    // Abort closes a request stream left open by a failure without finishing the
                    // upload and without throwing; after a finished upload it does nothing.
                    request.Abort();
                }
            }
        }

        /// <summary>
        /// 文件下载.
        /// </summary>
        /// <param name="ftpRelativePath">ftp工作文件夹目录下的相对路径,没有前缀“/”.</param>
        /// <param name="ftpFileName">ftp文件夹下,除去相对路径的文件名，没有前缀"/".</param>
        /// <param name="localFilePath">本地路径</param>
        /// <returns>如果可以操作，返回True，否则返回False。</returns>
        public bool DownloadFile(string ftpRelativePath, string ftpFileName, string localFilePath)
        {
            // Saves under the remote file name, so "a.txt" in "in" lands at localFilePath +
            // "/a.txt".
            return this.DownloadFile(ftpRelativePath, ftpFileName, localFilePath, ftpFileName);
        }


        /// <summary>
        /// 文件下载.
        /// </summary>
        /// <param name="ftpRelativePath">ftp工作文件夹目录下的相对路径,没有前缀“/”.</param>
        /// <param name="ftpFileName">ftp文件夹下,除去相对路径的文件名，没有前缀"/".</param>
        /// <param name="localFilePath">本地路径</param>
        /// <param name="localFileName">本地文件名称.</param>
        /// <returns>如果可以操作，返回True，否则返回False。</returns>
        public bool DownloadFile(string ftpRelativePath, string ftpFileName, string localFilePath, string localFileName)
        {
            // constructor the file URL on the ftp server.
            string fileUrl = this.ftpURI + ftpRelativePath + "/" + ftpFileName;
            // Paths are joined with '/': ftpRelativePath "in", file "a.txt" and local path
            // "C:\tmp" give URL ftpURI + "in/a.txt" and local file "C:\tmp/a.txt".
            string fileFullPath = localFilePath + "/" + localFileName;

            // FileMode.Create creates or truncates the local file before the server is contacted,
            // so a failed transfer leaves an empty or partial file behind while returning false.
            try
            {
                //constructor the local file.
                using (FileStream fs = new FileStream(fileFullPath, System.IO.FileMode.Create))
                {
                    // constructor the Ftp request.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(fileUrl));
                    // RETR fetches the file in binary mode, so its bytes reach the disk unchanged.
                    request.Method = "RETR";
                    request.KeepAlive = false;
                    request.UseBinary = true;

                    //user,password for the ftp server.
                    request.Credentials = new NetworkCredential(this.ftpUserID, this.ftpPassword);

                    // Declare response and Stream.
                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                    Stream stream = response.GetResponseStream();
                    int bufferSize = 2048;
                    int readCount;
                    byte[] buffer = new byte[bufferSize];
                    readCount = stream.Read(buffer, 0, bufferSize);
                    // The copy ends when Read returns 0 at the end of the response stream, using
                    // the same 2048-byte chunks as Upload.
                    while (readCount > 0)
                    {
                        // wirte it to the local file system.
                        fs.Write(buffer, 0, readCount);
                        readCount = stream.Read(buffer, 0, bufferSize);
                    }

                    stream.Close();
                    response.Close();
                    // Returning inside the using block still disposes the local FileStream, which
                    // writes out any buffered bytes.
                    return true;
                }
            }
            catch (ArgumentException ex)
            {
                // As in Upload, listed exceptions are logged and reported as false; others reach
                // the caller.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.Security.SecurityException ex)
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
            catch (System.Net.WebException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// 删除ftp服务器上文件.
        /// </summary>
        /// <param name="ftpRelativefileName">ftp工作文件夹目录下的相对文件名,没有前缀“/”.</param>
        /// <returns>如果可以操作，返回True，否则返回False。</returns>
        public bool Delete(string ftpRelativefileName)
        {
            // constructor the file URL on the ftp server.
            string fileUrl = this.ftpURI + ftpRelativefileName;

            // No '/' is inserted, so ftpRelativefileName must carry its own folder part, e.g.
            // "in/a.txt" gives ftpURI + "in/a.txt".
            try
            {
                // constructor the Ftp request.
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri(fileUrl));
                ftpWebRequest.Credentials = new NetworkCredential(this.ftpUserID, this.ftpPassword);
                ftpWebRequest.KeepAlive = false;
                // DELE removes the file; the response body is read to the end and discarded, and
                // only the absence of an exception signals success.
                ftpWebRequest.Method = "DELE";

                // Declare response and Stream.
                FtpWebResponse response = (FtpWebResponse)ftpWebRequest.GetResponse();
                Stream stream = response.GetResponseStream();
                StreamReader read = new StreamReader(stream);
                read.ReadToEnd();

                read.Close();
                response.Close();
                return true;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.Security.SecurityException ex)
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
            catch (System.Net.WebException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// 返回ftp的目录夹下的文件名列表.
        /// </summary>
        /// <param name="method">传入WebRequestMethods.Ftp.ListDirectory.</param>
        /// <param name="ftpRelativePath">ftp工作文件夹目录下的相对路径,没有前缀“/”.</param>
        /// <returns>返回ftp的目录夹下的文件名列表.</returns>
        public List<string> GetFilesDirsList(string ftpRelativePath, string method)
        {
            // constructor the file URL on the ftp server.
            string fileUrl = this.ftpURI + ftpRelativePath;

            // ftpRelativePath is appended directly as in Delete; an empty path lists the directory
            // at ftpURI itself.
            try
            {
                // constructor the Ftp request.
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri(fileUrl));
                ftpWebRequest.Credentials = new NetworkCredential(this.ftpUserID, this.ftpPassword);
                // method is sent as the FTP command unchanged; both parsers in this class pass
                // "LIST", whose lines carry a type flag before the name.
                ftpWebRequest.Method = method;
                ftpWebRequest.KeepAlive = false;

                // Declare response and Stream.
                WebResponse response = ftpWebRequest.GetResponse();
                StreamReader stream = new StreamReader(response.GetResponseStream());
                //loop to read & add to string list
                List<string> directoryList = new List<string>();
                string line = string.Empty;
                // Every line is kept as sent, blank ones included; the parsers below filter them.
                while (!stream.EndOfStream)
                {
                    line = stream.ReadLine();
                    directoryList.Add(line);
                }

                stream.Close();
                response.Close();
                return directoryList;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Failures return null rather than an empty list, which lets callers tell an error
                // from an empty directory.
                return null;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (System.Security.SecurityException ex)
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
            catch (System.Net.WebException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (System.InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
        }

        /// <summary>
        /// 返回ftp的目录夹下的目录列表.
        /// </summary>
        /// <param name="ftpRelativePath">ftp的目录夹下的.</param>
        /// <returns>返回ftp的目录夹下的目录夹.</returns>
        public List<string> GetDirectoryList(string ftpRelativePath)
        {
            // Null from the listing is passed on, so callers can tell a failed listing from a
            // folder with no subdirectories.
            List<string> directoryList = this.GetFilesDirsList(ftpRelativePath, "LIST");
            if (directoryList == null)
            {
                return null;
            }

            try
            {
                //parse it to filter out the direcotry
                List<string> resultList = new List<string>();
                foreach (string item in directoryList)
                {
                    // Blank and whitespace-only lines are skipped before the first character is
                    // read.
                    if (item.Length < 1 || item.Trim().Length < 1)
                    {
                        continue;
                    }

                    string temp = item.Trim();
                    //the dir is seenn followed by the flags:D
                    if (temp.Substring(0, 1).ToUpper(CultureInfo.InvariantCulture) == "D")
                    {
                        // A line counts as a directory when it starts with 'd' or 'D', and its
                        // name is taken after the last space: "drwxr-xr-x 2 ftp ftp 4096 logs"
                        // yields "logs".
                        int lastIndex = temp.LastIndexOf(' ');
                        int length = temp.Length;
                        // A line without any space is skipped; a name containing spaces keeps only
                        // its last word.
                        if (lastIndex + 1 < length && -1 != lastIndex)
                        {
                            string subStr = temp.Substring(lastIndex + 1);
                            resultList.Add(subStr);
                        }
                    }
                }

                return resultList;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Only these two argument exceptions are caught while parsing; they are logged and
                // mapped to null like a failed listing.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (ArgumentNullException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
        }

        /// <summary>
        /// 返回ftp的目录夹下的文件列表.
        /// </summary>
        /// <param name="ftpRelativePath">ftp相对路径. </param>
        /// <returns>返回ftp的目录夹下的文件.</returns>
        public List<string> GetFilesList(string ftpRelativePath)
        {
            // Sends its own LIST request, so calling both GetFilesList and GetDirectoryList for
            // one folder lists it twice.
            List<string> directoryList = this.GetFilesDirsList(ftpRelativePath, "LIST");
            if (directoryList == null)
            {
                return null;
            }

            try
            {
                //parse it to filter out the direcotry
                List<string> resultList = new List<string>();
                foreach (string item in directoryList)
                {
                    if (item.Length < 1 || item.Trim().Length < 1)
                    {
                        continue;
                    }

                    string temp = item.Trim();
                    // kind is the first character upper-cased with the invariant culture, so 'd'
                    // and 'D', 'l' and 'L' compare equal.
                    string kind = temp.Substring(0, 1).ToUpper(CultureInfo.InvariantCulture);

                    //the dir is not followed by the flags:D
                    if (kind != "D" && kind != "L"
                        && !temp.StartsWith("total", StringComparison.OrdinalIgnoreCase))
                    {
                        // Any line whose first character is not 'd', 'l' or their capitals, and
                        // which is not a "total" summary line, counts as a file.
                        int lastIndex = temp.LastIndexOf(' ');
                        int length = temp.Length;
                        if (lastIndex + 1 < length && -1 != lastIndex)
                        {
                            // Example: "-rw-r--r-- 1 ftp ftp 120 a.txt" starts with '-', passes
                            // the filter and yields "a.txt"; as with directories, a name with
                            // spaces keeps only its last word.
                            string subStr = temp.Substring(lastIndex + 1);
                            resultList.Add(subStr);
                        }
                    }
                }

                return resultList;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (ArgumentNullException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
        }

        /// <summary>
        /// 目录是否存在.
        /// </summary>
        /// <param name="ftpFileName">文件名称.</param>
        /// <param name="ftpRelativePath">ftp相对路径. </param>
        /// <returns>如果存在,返回True,否则返回False.</returns>
        public bool DirectoryExist(string ftpFileName, string ftpRelativePath)
        {
            // A null or empty name throws instead of returning false, reported as
            // ArgumentNullException even when the name is empty.
            if (string.IsNullOrEmpty(ftpFileName))
            {
                throw new ArgumentNullException("ftpFileName");
            }

            List<string> directoryList = this.GetDirectoryList(ftpRelativePath);
            if (directoryList == null)
            {
                // A failed listing also returns false, so a missing folder and an unreadable
                // listing look the same to the caller.
                return false;
            }

            foreach (string strDir in directoryList)
            {
                // Both sides are trimmed and compared with ordinal, case-sensitive equality, so
                // "Logs" does not match "logs".
                if (strDir.Trim() == ftpFileName.Trim())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 文件是否存在.
        /// </summary>
        /// <param name="ftpFileName">文件名称.</param>
        /// <param name="ftpRelativePath">ftp相对路径. </param>
        /// <returns>如果存在,返回True,否则返回False.</returns>
        public bool FileExist(string ftpFileName, string ftpRelativePath)
        {
            if (string.IsNullOrEmpty(ftpFileName))
            {
                throw new ArgumentNullException("ftpFileName");
            }

            // Same rules as DirectoryExist, but checked against the file names from GetFilesList.
            List<string> filesList = this.GetFilesList(ftpRelativePath);
            if (filesList == null)
            {
                return false;
            }

            foreach (string strDir in filesList)
            {
                if (strDir.Trim() == ftpFileName.Trim())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 创建文件夹.
        /// </summary>
        /// <param name="ftpRelativePath">ftp相对路径.</param>
        /// <param name="dirName">文件夹名.</param>
        /// <returns>如果可以操作，返回True，否则返回False。</returns>
        public bool MakeDir(string ftpRelativePath, string dirName)
        {
            // constructor the file URL on the ftp server.
            string fileUrl = this.ftpURI + ftpRelativePath + "/" + dirName;

            // The new folder's URL is ftpURI + ftpRelativePath + "/" + dirName, so "in" and "new"
            // ask the server to create "in/new" under ftpURI.
            try
            {
                // constructor the Ftp request.
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri(fileUrl));
                ftpWebRequest.Method = "MKD";
                ftpWebRequest.UseBinary = true;

                // user, password for the ftp server.
                ftpWebRequest.Credentials = new NetworkCredential(this.ftpUserID, this.ftpPassword);

                // Declare response and Stream.
                FtpWebResponse response = (FtpWebResponse)ftpWebRequest.GetResponse();
                Stream stream = response.GetResponseStream();
                stream.Close();
                response.Close();
                // Success means only that the server answered without an error; the response
                // stream is opened and closed unread.
                return true;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.Security.SecurityException ex)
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
            catch (System.Net.WebException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// 获得文件的大小.
        /// </summary>
        /// <param name="ftpRelativePath">ftp相对路径.</param>
        /// <param name="fileName">文件名.</param>
        /// <returns>如果取得成功，返回该大小，否则返回0。</returns>
        public long GetFileSize(string ftpRelativePath, string fileName)
        {
            // constructor the file URL on the ftp server.
            string fileUrl = this.ftpURI + ftpRelativePath + "/" + fileName;
            // fileSize starts at 0, which is also what every caught failure returns, so 0 means
            // either an empty file or an error.
            long fileSize = 0L;

            try
            {
                // constructor the Ftp request.
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri(fileUrl));
                // SIZE asks the server for the file length, which FtpWebRequest reports through
                // ContentLength rather than the response body.
                ftpWebRequest.Method = "SIZE";
                ftpWebRequest.UseBinary = true;

                //user, password for the ftp server.
                ftpWebRequest.Credentials = new NetworkCredential(this.ftpUserID, this.ftpPassword);

                // Declare response and Stream.
                FtpWebResponse response = (FtpWebResponse)ftpWebRequest.GetResponse();
                Stream stream = response.GetResponseStream();
                fileSize = response.ContentLength;

                // close the Stream.
                stream.Close();
                response.Close();
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return 0;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return 0;
            }
            catch (System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return 0;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return 0;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return 0;
            }
            catch (System.Net.WebException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return 0;
            }
            catch (System.InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return 0;
            }

            return fileSize;
        }

        /// <summary>
        /// 重命名.
        /// </summary>
        /// <param name="ftpRelativePath">ftp相对路径.</param>
        /// <param name="currentFileName">当前文件名.</param>
        /// <param name="newFileName">新文件名.</param>
        /// <returns>如果可以操作，返回True，否则返回False。</returns>
        public bool ReName(string ftpRelativePath, string currentFileName, string newFileName)
        {
            // constructor the file URL on the ftp server.
            string fileUrl = this.ftpURI + ftpRelativePath + "/" + currentFileName;

            try
            {
                // constructor the Ftp request.
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri(fileUrl));
                // RENAME sends the rename for the file at fileUrl, with newFileName passed
                // unchanged as the target name.
                ftpWebRequest.Method = "RENAME";
                ftpWebRequest.RenameTo = newFileName;
                ftpWebRequest.UseBinary = true;

                // user, password for the ftp server.
                ftpWebRequest.Credentials = new NetworkCredential(this.ftpUserID, this.ftpPassword);

                // Declare response and Stream.
                FtpWebResponse response = (FtpWebResponse)ftpWebRequest.GetResponse();
                Stream stream = response.GetResponseStream();
                stream.Close();
                response.Close();
                return true;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.Security.SecurityException ex)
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
            catch (System.Net.WebException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// 移动文件.
        /// </summary>
        /// <param name="ftpRelativePath">相对路径.</param>
        /// <param name="currentFileName">当前文件名.</param>
        /// <param name="newDirectory">传入/c1/download.</param>
        public void MovieFile(string ftpRelativePath, string currentFileName, string newDirectory)
        {
            // Moves by renaming: with newDirectory "/c1/download" and file "a.txt" the target
            // becomes "/c1/download/a.txt"; the bool from ReName is dropped, so the caller cannot
            // see a failure.
            this.ReName(ftpRelativePath, currentFileName, newDirectory + "/" + currentFileName);
        }

        /// <summary>
        /// 改变目录.
        /// </summary>
        /// <param name="directoryName">目录名.</param>
        /// <param name="isRoot">true:目录名需从根开始.</param>
        public void GotoDirectory(string directoryName, bool isRoot)
        {
            // Root mode replaces the remote path. Otherwise directoryName and '/' are appended to
            // it, with one '/' separator in front when the path is not empty.
            if (isRoot)
            {
                this.ftpRemotePath = directoryName;
            }
            else
            {
                // Example: remote path "data/" and directoryName "in" give "data/in/"; an empty
                // path gives "in/".
                this.ftpRemotePath = string.IsNullOrEmpty(this.ftpRemotePath) ? directoryName + "/" : this.ftpRemotePath.TrimEnd('/') + "/" + directoryName + "/";
            }

            // ftpURI is rebuilt from the server name and the new remote path, so every later call
            // on this instance works relative to the new directory.
            this.ftpURI = "ftp://" + this.ftpServerIP + "/" + this.ftpRemotePath + "/";
        }

        /// <summary>
        /// 下载一个目录.
        /// </summary>
        /// <param name="ftpRelativePath">相对路径.</param>
        /// <param name="ftpDirName">Ftp目录.</param>
        /// <param name="localPath">传入本地的目录:c:\windows.</param>
        /// <returns>成功，返回True，否则返回False。</returns>
        public bool DownloadDirectory(string ftpRelativePath, string ftpDirName, string localPath)
        {
            // CancellationPending is static, so setting it stops walks on every instance; it is
            // checked here, before each file and before each subdirectory, and nothing in this
            // class resets it.
            if (CancellationPending == true)
            {
                return false;
            }

            // All three arguments must be non-empty; otherwise nothing is listed or created and
            // false is returned.
            if (string.IsNullOrEmpty(ftpRelativePath) || string.IsNullOrEmpty(ftpDirName) || string.IsNullOrEmpty(localPath))
            {
                return false;
            }

            // create directory.
            string localDirectory = string.Empty;
            // The local folder mirrors the remote name: localPath "C:\dl" and ftpDirName "logs"
            // give "C:\dl/logs".
            localDirectory = localPath + "/" + ftpDirName;
            try
            {
                // if this directory not exists, create it.
                if (!Directory.Exists(localDirectory))
                {
                    // CreateDirectory also creates missing parent folders, so localPath itself
                    // need not exist yet.
                    Directory.CreateDirectory(localDirectory);
                }
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // These catches are the only ones in the class that record lastExceptionMsg, as
                // the local folder path, a space and the message; IOException and
                // UnauthorizedAccessException from CreateDirectory are not caught and reach the
                // caller.
                this.lastExceptionMsg = localDirectory + " " + ex.Message;
                return false;
            }
            catch (DirectoryNotFoundException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                this.lastExceptionMsg = localDirectory + " " + ex.Message;
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                this.lastExceptionMsg = localDirectory + " " + ex.Message;
                return false;
            }

            // get directory.
            string ftpDirectory = ftpRelativePath + "/" + ftpDirName;

            // get the file list.
            List<string> itemList = this.GetFilesList(ftpDirectory);

            // get the dir list.
            List<string> dirList = this.GetDirectoryList(ftpDirectory);

            // if error , return.
            if (itemList == null && dirList == null)
            {
                // Both listings are fetched before any download; the walk fails only when both are
                // null, and a single failed listing just leaves that half of the folder unvisited.
                return false;
            }

            if (itemList != null && itemList.Count > 0)
            {
                foreach (string itemName in itemList)
                {
                    // if it is cancelled.
                    if (CancellationPending == true)
                    {
                        return false;
                    }

                    // only plain names are placed under the local directory.
                    if (!IsLocalEntryName(itemName))
                    {
                        // Names that are empty, "." or "..", or that contain a separator or an
                        // invalid file name character are skipped rather than failing the walk.
                        continue;
                    }

                    // try to download file.
                    if (!this.DownloadFile(ftpDirectory, itemName, localDirectory))
                    {
                        // The first file that fails aborts the whole walk with false; files
                        // already written stay on disk.
                        return false;
                    }
                }
            }

            // Subfolders are walked only after every file of this folder has been downloaded.
            if (dirList != null && dirList.Count > 0)
            {
                //loop to download each directory
                foreach (string itemDir in dirList)
                {
                    // if it is cancelled.
                    if (CancellationPending == true)
                    {
                        return false;
                    }

                    // only plain names are placed under the local directory.
                    if (!IsLocalEntryName(itemDir))
                    {
                        continue;
                    }

                    // download it.
                    if (!this.DownloadDirectory(ftpDirectory, itemDir, localDirectory))
                    {
                        // Recursion passes the combined remote path and the new local folder, so
                        // the remote tree is mirrored level by level; a failing subfolder aborts
                        // every parent above it.
                        return false;
                    }
                }
            }

            // true means every listed plain-named file and folder was copied, or the listings held
            // nothing to copy.
            return true;
        }

        /// <summary>
        /// 判断列表中的名称是否为单一的文件或目录名.
        /// </summary>
        /// <param name="name">名称.</param>
        /// <returns>是单一名称，返回True，否则返回False。</returns>
        private static bool IsLocalEntryName(string name)
        {
            // Rejects names that cannot stand for exactly one entry inside the local folder: empty
            // names and the current and parent directory markers.
            if (string.IsNullOrEmpty(name) || name == "." || name == "..")
            {
                return false;
            }

            // Slash and backslash are checked explicitly as well, since the set from
            // GetInvalidFileNameChars differs by platform.
            return name.IndexOfAny(new[] { '/', '\\' }) < 0
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
        #endregion
    }
}

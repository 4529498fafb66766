/*
 * Static helpers for paths, files, directories, network shares and NTFS access rules; most of them
 * log exceptions through ExceptionLog and report failure as false or an empty string instead of
 * throwing. Two lookup tables, built once when the type loads, drive name cleaning. TransName
 * replaces both invalid and separator characters with '0u' codes. TransPath replaces only the
 * non-separator ones, then normalizes colons, slashes and spaces; CombinePath and
 * GetFileNameNoRepeat pass every result through it. The Everyone-access options share static SID,
 * rule and security objects. CreateDir, DeleteDir, CreateFile, DeleteFile, Move, CopyFile and
 * CreateShareDir serialize on a single lock object.
 */
using System;
using Quavito.Hematology.Utility;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;

namespace PrintPlatform.Common
{
    /// <summary>
    /// Holds only static members; the private constructor keeps it from being instantiated, so all
    /// shared state lives in the static fields below, which are initialized once, in declaration
    /// order.
    /// </summary>
    public sealed class PrintFileSystemOperator
    {
        //一个目录的路径长度不能超过256个字符（包含隔离符号）
        public const int MaxPath = 256;

        /// <summary>
        /// Filled as a side effect of InitInvalidCharsTable, not here. It must stay declared above
        /// InvalidPathChars because static field initializers run in textual order; declared below,
        /// it would still be null when InitInvalidCharsTable calls Add on it.
        /// </summary>
        private static readonly SortedDictionary<string, string> PathSeparatorChars = new SortedDictionary<string, string>();
        /// <summary>
        /// Maps each invalid file-name character that is not a separator to "0u" plus its decimal
        /// code, e.g. '*' (42) becomes "0u042"; both TransName and TransPath apply it.
        /// </summary>
        private static readonly SortedDictionary<string, string> InvalidPathChars = InitInvalidCharsTable();

        /// <summary>
        /// Must be initialized before the two fields below, because CreateEveryOneFileFullCtrlRule
        /// reads it.
        /// </summary>
        private static readonly SecurityIdentifier EveryoneSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
        /// <summary>
        /// Allow rule for Everyone with full control and no inheritance flags, shared by
        /// SetDirEveryoneFullCtrl and SetFileEveryoneFullCtrl. Unlike the rule CreateDir and
        /// MoveDirectory build, it does not flow down to children.
        /// </summary>
        private static readonly FileSystemAccessRule EveryoneFullctrlrule = CreateEveryOneFileFullCtrlRule();
        /// <summary>
        /// Descriptor that CreateFile passes when it creates a new file with Everyone access.
        /// </summary>
        private static readonly FileSecurity Everyonefsecurity = CreateEveryOneFileSecurity();

        /// <summary>
        /// Serializes the locked helpers within this process only. Monitor locks are re-entrant, so
        /// a locked method can call another locked method on the same thread without blocking.
        /// </summary>
        private static readonly object SyncObject = new object();

        private PrintFileSystemOperator()
        {

        }

        /// <summary>
        /// Returns the same FileSecurity instance that CreateFile uses, not a copy, so changes a
        /// caller makes to it affect later file creation.
        /// </summary>
        public static FileSecurity EveryOneFileSecurity { get { return Everyonefsecurity; } }

        /// <summary>
        /// 获取临时文件名称，失败时返回空字符串
        /// </summary>
        public static string TryGetTempFileName()
        {
            // Path.GetTempFileName creates a zero-byte file on disk and returns its full path, so
            // the caller owns that file and has to delete it. Only IOException becomes an empty
            // string; other exceptions propagate.
            try
            {
                return Path.GetTempFileName();
            }
            catch (IOException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
        }

        /// <summary>
        /// 合并文件或路径名称, 如E:\test和text1.txt合并为E:\test\text1.txt
        /// </summary> 
        /// <exception cref="ArgumentNullException">如果参数path1或path2为空则会抛出异常。</exception>
        public static string CombinePath(string path1, string path2)
        {
            // Null is rejected on either side, but empty is allowed: an empty path2 returns the
            // cleaned path1, an empty path1 returns the cleaned path2, and two empty strings give
            // an empty string.
            if (path1 == null)
            {
                throw new ArgumentNullException("path1");
            }

            if (path2 == null)
            {
                throw new ArgumentNullException("path2");
            }

            if (path2.Length == 0)
            {
                return TransPath(path1); //path2为空的话，那么就只返回path1
            }

            if (path1.Length == 0)
            {
                return TransPath(path2);
            }

            //path2不为空的情况
            char lastChar = path1[path1.Length - 1];

            //如果path1路径最后一个字符是分割符或者为号，则合并为path1+path2
            if (lastChar == Path.DirectorySeparatorChar
                || lastChar == Path.AltDirectorySeparatorChar
                || lastChar == Path.VolumeSeparatorChar)
            {
                // A trailing separator or volume colon needs no extra separator, e.g. "E:" with
                // "a.txt" gives "E:a.txt", and E:\test\ with a.txt gives E:\test\a.txt.
                return TransPath(path1 + path2);
            }

            // Every branch ends in TransPath, so the result has its invalid characters replaced,
            // colons after index 1 removed and repeated separators collapsed, and it is cut at
            // MaxPath; it can therefore differ from a plain join.
            return TransPath(path1 + Path.DirectorySeparatorChar + path2);
        }

        /// <summary>
        /// 转换文件名称为合法的形式，无效字符和分隔符均被替换
        /// </summary> 
        /// <exception cref="ArgumentNullException">如果参数orgFileName为空则会抛出异常。</exception>
        public static string TransName(string orgFileName)
        {
            if (orgFileName == null)
            {
                throw new ArgumentNullException("orgFileName");
            }

            // Example: " a/b*c " trims to "a/b*c". The first loop turns '*' into "0u042" and the
            // second turns '/' into "0u047", giving "a0u047b0u042c". Replacement texts hold only
            // '0', 'u' and digits, so a later pass never matches inside them.
            StringBuilder stb = new StringBuilder(orgFileName.Trim());

            //先对非分割符的无效字符串进行替换
            foreach (KeyValuePair<string, string> pair in InvalidPathChars)
            {
                stb.Replace(pair.Key, pair.Value);
            }

            //再对分割符的无效字符串进行替换
            foreach (KeyValuePair<string, string> pair in PathSeparatorChars)
            {
                stb.Replace(pair.Key, pair.Value);
            }

            //返回替换后的路径
            return stb.ToString();
        }

        /// <summary>
        /// 转换路径为合法的形式
        /// </summary> 
        /// <exception cref="ArgumentNullException">如果参数path为空则会抛出异常。</exception>
        public static string TransPath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            // Unlike TransName, only InvalidPathChars is applied, so separators and colons survive
            // this step and are handled by the passes below.
            StringBuilder stb = new StringBuilder(path.Trim());

            foreach (KeyValuePair<string, string> pair in InvalidPathChars)
            {
                stb.Replace(pair.Key, pair.Value);
            }

            //删除非法的:字符
            while (stb.Length > 0)
            {
                // Strips every leading colon, so the path cannot begin with a volume separator;
                // input made only of colons becomes empty.
                if (stb[0] != Path.VolumeSeparatorChar)
                {
                    break;
                }

                stb.Remove(0, 1);
            }

            // Starting at index 2 keeps a drive colon at index 1 and removes every later colon.
            // The index advances only when nothing was removed, because Remove shifts the next
            // character into position i. Example: "::C:\a:b" loses its leading colons, then
            // becomes "C:\ab".
            int i = 2;
            while (i < stb.Length)
            {
                if (stb[i] != Path.VolumeSeparatorChar)
                {
                    ++i;
                    continue;
                }

                stb.Remove(i, 1);
            }

            //对文件分隔符的转换修正
            if (stb.Length >= 2)
            {
                // Only index 2 onward is converted, so the first two characters are left as given.
                // The length guard keeps the count Length - 2 from going negative, which Replace
                // would reject.
                stb.Replace("/", "\\", 2, stb.Length - 2);
            }

            //去除分隔符两侧的空格以及重复的分隔符
            int strLen;
            // Each pass can only shorten the builder, so the loop ends when a full pass leaves the
            // length unchanged. Repeating is needed because one removal can bring another space or
            // separator pair together. Example: "C:\ a \\b" becomes "C:\a\b" in one pass, and a
            // second pass confirms it.
            do
            {
                strLen = stb.Length;

                if (strLen < 2)
                {
                    break;
                }

                stb.Replace(" \\", "\\");
                stb.Replace("\\ ", "\\");
                // Collapsing starts at index 2, so a leading double backslash survives:
                // \\server\share keeps its prefix, while \\server\\share becomes \\server\share.
                stb.Replace("\\\\", "\\", 2, stb.Length - 2);
            } while (strLen != stb.Length);

            if (stb.Length > MaxPath)//一个目录的路径长度不能超过256个字符（包含隔离符号）
            {
                // Everything past MaxPath (256) characters is dropped, which can cut into a file
                // name or extension; a 300-character result keeps only its first 256.
                stb.Remove(MaxPath, stb.Length - MaxPath);
            }

            //返回替换后的路径
            return stb.ToString();
        }

        /// <summary>
        /// 路径的提取
        /// </summary> 
        public static bool TryGetDirPath(string path, out string outpath)
        {
            // outpath stays empty for a null path. It can be null after a true result, because
            // Path.GetDirectoryName returns null for a root such as C:\.
            outpath = String.Empty;

            if (path == null)
            {
                return false;
            }


            try
            {
                //文件路径取得
                outpath = Path.GetDirectoryName(path);

                return true;
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (PathTooLongException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
        }

        /// <summary>
        /// 路径的提取 建议少用
        /// </summary> 
        public static bool TryGetDirName(string path, out string outname)
        {
            outname = String.Empty;

            if (path == null)
            {
                return false;
            }

            try
            {
                //文件名取得
                outname = (new DirectoryInfo(Path.GetDirectoryName(path))).Name;

                return true;
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (PathTooLongException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
        }

        /// <summary>
        /// 创建目录
        /// </summary> 
        public static bool CreateDir(string dirpath, bool everyoneopt)
        {
            // Delegates with forced = true, so an existing directory gets the Everyone rule added
            // when everyoneopt is set.
            return CreateDir(dirpath, everyoneopt, true);
        }

        /// <summary>
        /// 创建目录
        /// </summary> 
        public static bool CreateDir(string dirpath, bool everyoneopt, bool forced)
        {
            lock (SyncObject)
            {
                bool hasError;
                if (dirpath == null)
                {
                    dirpath = string.Empty;
                }

                // Null becomes empty before trimming, so null, "" and "   " all return false
                // without touching the disk.
                dirpath = dirpath.Trim();
                if (string.IsNullOrEmpty(dirpath))
                {
                    return false;
                }

                try
                {
                    if (!everyoneopt)//不需要everyone权限
                    {
                        if (!Directory.Exists(dirpath))//地址不存在
                        {
                            // CreateDirectory also creates any missing parent directories.
                            Directory.CreateDirectory(dirpath);
                        }
                    }
                    else
                    {
                        DirectoryInfo dirinfo = new DirectoryInfo(dirpath);

                        //生成everyone权限
                        SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                        //授权控制所有子目录层
                        InheritanceFlags inherits = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

                        //生成everyone访问权限规则
                        FileSystemAccessRule rule = new FileSystemAccessRule(everyone,
                            FileSystemRights.FullControl,
                            inherits,
                            PropagationFlags.None,
                            AccessControlType.Allow);

                        //把新权限添加到目录权限中
                        if (!dirinfo.Exists)//地址不存在
                        {
                            // A new directory receives a fresh DirectorySecurity holding only this
                            // rule, applied as the directory is created rather than in a second
                            // step.
                            DirectorySecurity dsec = new DirectorySecurity();
                            dsec.AddAccessRule(rule);
                            dirinfo.Create(dsec);
                        }
                        else
                        {
                            // An existing directory is left untouched when forced is false. With
                            // forced true, the rule is merged in with ModifyAccessRule and written
                            // back; a false modified flag is only logged, and the method still
                            // returns true.
                            if (forced)
                            {
                                DirectorySecurity dsec = dirinfo.GetAccessControl();
                                bool modified = false;
                                dsec.ModifyAccessRule(AccessControlModification.Add, rule, out modified);
                                dirinfo.SetAccessControl(dsec);

                                if (!modified)
                                {
                                    ExceptionLog.WriteToLogFile(new Exception("ModifyAccessRule failed! Path:" + dirpath));
                                }
                            }
                        }
                    }

                    // Reached only when no exception occurred. Every catch below logs and sets
                    // hasError, so the final return is then false.
                    return true;
                }
                catch (ArgumentException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (IOException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (System.Security.SecurityException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (UnauthorizedAccessException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (NotSupportedException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }

                return !hasError;
            }
        }

        /// <summary>
        /// 创建共享目录
        /// </summary> 
        public static bool CreateShareDir(string dirPath, bool everyoneopt)
        {
            lock (SyncObject)
            {
                // CreateDir runs first with forced = true; its nested lock on SyncObject is
                // re-entrant, so it does not block.
                bool bCreate = CreateDir(dirPath, everyoneopt);	//创建文件夹
                if (!bCreate)
                {
                    return false;
                }

                try
                {
                    Process process = new Process();
                    process.StartInfo.FileName = "net.exe";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.CreateNoWindow = true;
                    // The share name is the last segment of dirPath, e.g. D:\out\Reports is shared
                    // as "Reports" with Everyone full share permission.
                    string dirName = Path.GetFileName(dirPath);
                    string args = string.Format("share \"{0}\"=\"{1}\"  /grant:everyone,full", dirName, dirPath);
                    process.StartInfo.Arguments = args;
                    process.Start();
                    // WaitForExit blocks while the lock is held, so every other locked operation
                    // in this class waits until net.exe ends.
                    process.WaitForExit();
                    int exitCode = process.ExitCode;
                    process.Close();
                    // True means net.exe exited with code 0; its output is not examined.
                    return exitCode == 0;
                }
                catch (System.Exception e)
                {
                    // Exceptions that ExceptionHelper.IsCritialException flags are rethrown after
                    // logging; all others end in false at the return below.
                    ExceptionLog.WriteToLogFile(e);
                    if (ExceptionHelper.IsCritialException(e))
                    {
                        throw;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 删除目录
        /// </summary> 
        public static bool DeleteDir(string dirpath, bool recursive)
        {
            lock (SyncObject)
            {
                bool hasError;
                if (dirpath == null)
                {
                    dirpath = string.Empty;
                }
                dirpath = dirpath.Trim();
                if (string.IsNullOrEmpty(dirpath))
                {
                    // Null, empty or whitespace paths count as success, and so does a path that is
                    // not an existing directory.
                    return true;
                }

                try
                {
                    if (Directory.Exists(dirpath))
                    {
                        // With recursive false, a directory that still has content makes
                        // Directory.Delete throw IOException, so the result is false.
                        Directory.Delete(dirpath, recursive);		//删除文件夹
                    }

                    return true;
                }
                catch (ArgumentException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (IOException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (System.Security.SecurityException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (UnauthorizedAccessException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (NotSupportedException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }

                return !hasError;
            }
        }

        /// <summary>
        /// 创建文件
        /// </summary> 
        public static bool CreateFile(string filepath, bool everyoneopt)
        {
            // Delegates with forced = true.
            return CreateFile(filepath, everyoneopt, true);
        }

        /// <summary>
        /// 创建文件
        /// </summary> 
        public static bool CreateFile(string filepath, bool everyoneopt, bool forced)
        {
            lock (SyncObject)
            {
                if (filepath == null)
                {
                    // Unlike DeleteFile, a null or blank path returns false here.
                    return false;
                }
                filepath = filepath.Trim();
                if (string.IsNullOrEmpty(filepath))
                {
                    return false;
                }

                bool hasError;
                try
                {
                    // Existence is read once, before any change, and drives both branches below.
                    bool exists = File.Exists(filepath);
                    if (!everyoneopt)
                    {
                        if (!exists)
                        {
                            // OpenOrCreate with a stream that is disposed at once leaves a
                            // zero-length file. An existing file is never opened here, so its
                            // content is kept.
                            using (FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                            {

                            }
                        }
                    }
                    else
                    {
                        if (exists && forced != false)
                        {
                            // Its result is not passed on; SetFileEveryoneFullCtrl logs its own
                            // failures, and this method still returns true. With forced false, an
                            // existing file is left as it is.
                            SetFileEveryoneFullCtrl(filepath);
                        }
                        else if (!exists)
                        {
                            // A new file is created with the shared Everyonefsecurity descriptor
                            // and a 1024-byte buffer; the empty using block closes it straight
                            // away.
                            using (FileStream fs = File.Create(filepath, 1024, FileOptions.None, Everyonefsecurity))
                            {

                            }
                        }
                    }

                    return true;
                }
                catch (ArgumentException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (IOException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (System.Security.SecurityException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (UnauthorizedAccessException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (NotSupportedException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }

                return !hasError;
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary> 
        public static bool DeleteFile(string filepath)
        {
            lock (SyncObject)
            {
                bool hasError;
                if (filepath == null)
                {
                    filepath = string.Empty;
                }

                filepath = filepath.Trim();
                if (string.IsNullOrEmpty(filepath))
                {
                    // Null or blank paths return true.
                    return true;
                }

                try
                {
                    // File.Delete does not throw for a file that does not exist, so a missing file
                    // also gives true; failures such as a locked or read-only file give false.
                    File.Delete(filepath);		//删除临时文件
                    return true;
                }
                catch (ArgumentException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (IOException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (System.Security.SecurityException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (UnauthorizedAccessException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (NotSupportedException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }

                return !hasError;
            }
        }

        /// <summary>
        /// 移动目录 srcdir需要存在， desdir需要不存在
        /// </summary> 
        public static bool MoveDirectory(string srcdir, string desdir, bool everyoneopt)
        {
            // Runs without SyncObject, unlike the create, delete and copy helpers. These checks
            // return false before any change: srcdir must be an existing directory, and desdir
            // must be non-empty and not an existing directory.
            if (string.IsNullOrEmpty(srcdir)
                || !Directory.Exists(srcdir))
            {
                return false;
            }

            if (string.IsNullOrEmpty(desdir))
            {
                return false;
            }
            if (Directory.Exists(desdir))
            {
                return false;
            }

            bool success = false;
            try
            {
                // Directory.Move cannot cross volumes; trying to raises IOException, which reaches
                // the catch below.
                Directory.Move(srcdir, desdir);
                if (everyoneopt)
                {
                    DirectoryInfo dirinfo = new DirectoryInfo(desdir);

                    //生成everyone权限
                    SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                    //授权控制所有子目录层
                    InheritanceFlags inherits = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

                    //生成everyone访问权限规则
                    FileSystemAccessRule rule = new FileSystemAccessRule(everyone,
                        FileSystemRights.FullControl,
                        inherits,
                        PropagationFlags.None,
                        AccessControlType.Allow);

                    //把新权限添加到目录权限中
                    DirectorySecurity dirsecurity = dirinfo.GetAccessControl();
                    // The ACL update runs after the move, so a false result can come back with the
                    // directory already at desdir.
                    bool modified = false;
                    dirsecurity.ModifyAccessRule(AccessControlModification.Add, rule, out modified);
                    dirinfo.SetAccessControl(dirsecurity);
                    if (!modified)
                    {
                        ExceptionLog.WriteToLogFile(new Exception("ModifyAccessRule failed! Path:" + desdir));
                    }
                }

                success = true;
            }
            catch (System.Exception e)
            {
                // Every exception is logged. Those that ExceptionHelper.IsCritialException flags
                // are rethrown; the rest leave success false.
                ExceptionLog.WriteToLogFile(e);

                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }

            return success;
        }

        /// <summary>
        /// 移动文件
        /// </summary> 
        public static bool Move(string srcFilePath, string desFilePath)
        {
            lock (SyncObject)
            {
                bool hasError;
                try
                {
                    // Paths go straight to File.Move. A null path fails as ArgumentNullException,
                    // which the ArgumentException catch takes; an existing destination file raises
                    // IOException. Both give false.
                    File.Move(srcFilePath, desFilePath);
                    return true;
                }
                catch (IOException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (ArgumentException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (UnauthorizedAccessException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }
                catch (NotSupportedException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    hasError = true;
                }

                return !hasError;
            }
        }

        /// <summary>
        /// 复制目录，recursion为true时同时复制所有子目录
        /// </summary> 
        public static bool CopyDirectory(string srcdir, string desdir, bool recursion)
        {
            // No lock covers the whole copy. Each CreateDir and CopyFile call takes SyncObject on
            // its own, so other threads can act between files.
            if (string.IsNullOrEmpty(srcdir)
                || !Directory.Exists(srcdir))
            {
                return false;
            }

            if (string.IsNullOrEmpty(desdir))
            {
                return false;
            }

            // desdir is created or reused without Everyone rights; content already in it is kept,
            // and same-named files are overwritten below.
            if (!CreateDir(desdir, false))
            {
                return false;
            }

            // Directory.GetFiles and Directory.GetDirectories are not wrapped in a try, so their
            // exceptions reach the caller instead of becoming false.
            string[] srcfiles = Directory.GetFiles(srcdir);
            foreach (string srcfile in srcfiles)
            {
                string desfile = Path.Combine(desdir, Path.GetFileName(srcfile));
                // The first file that fails to copy stops the copy and returns false, leaving the
                // files already copied in place.
                if (!CopyFile(srcfile, desfile, true))
                {
                    return false;
                }
            }

            if (recursion)
            {
                string[] subdirs = Directory.GetDirectories(srcdir);
                foreach (string subdir in subdirs)
                {
                    DirectoryInfo subdirinfo = new DirectoryInfo(subdir);
                    // Each subdirectory maps to desdir plus its own name, so src\a\b lands at
                    // des\a\b, one nested call per level.
                    string dessubdir = Path.Combine(desdir, subdirinfo.Name);
                    if (!CopyDirectory(subdir, dessubdir, recursion))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 文件被其他程序占用时,如果使用标准CopyFile,那么拷贝文件失败,
        /// 所以拷贝时以共享写的方式打开文件,防止失败。
        /// </summary>
        public static bool CopyFileWithShareWrite(string sourcePath, string destinationPath, bool overwrite)
        {
            // Delegates with everyoneopt = false.
            return CopyFileWithShareWrite(sourcePath, destinationPath, overwrite, false);
        }
        /// <summary>
        /// 包含everyone权限
        /// </summary> 
        public static bool CopyFileWithShareWrite(string sourcePath, string destinationPath, bool overwrite, bool everyoneopt)
        {
            try
            {
                // The source is opened with FileShare.ReadWrite and copied through that stream.
                // Each derived exception type is caught before its base; the compiler rejects the
                // reverse order.
                using (FileStream source = File.Open(sourcePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                using (FileStream destination = new FileStream(destinationPath,
                    overwrite ? System.IO.FileMode.Create : System.IO.FileMode.CreateNew, System.IO.FileAccess.Write))
                {
                    // No SyncObject lock is taken here. With overwrite false, FileMode.CreateNew
                    // makes an existing destination throw IOException, giving false; with
                    // overwrite true, FileMode.Create truncates it.
                    source.CopyTo(destination);
                }
                // The ACL step runs only after both streams are disposed, so the destination is
                // closed when its rights change. With everyoneopt false, the result is true and
                // the ACL is not touched.
                return !everyoneopt || SetFileEveryoneFullCtrl(destinationPath);
            }
            catch (ArgumentNullException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ArgumentOutOfRangeException e)//参数 mode 包含无效的值。
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (ArgumentException e)//路径是空字符串 ("")；路径只包含空白；不允许使用的 access 和 share 组合。
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (PathTooLongException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (DirectoryNotFoundException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (FileNotFoundException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (System.IO.IOException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (UnauthorizedAccessException e)//path 是只读
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
        }

        /// <summary>
        /// 复制文件
        /// </summary> 
        public static bool CopyFile(string srcfilepath, string desfilepath, bool overwrite)
        {
            // Delegates with everyoneopt = false.
            return CopyFile(srcfilepath, desfilepath, overwrite, false);
        }

        /// <summary>
        /// 包含everyone权限
        /// </summary> 
        public static bool CopyFile(string srcfilepath, string desfilepath, bool overwrite, bool everyoneopt)
        {
            lock (SyncObject)
            {
                try
                {
                    // With overwrite false, File.Copy throws IOException for an existing
                    // destination, and the result is false.
                    File.Copy(srcfilepath, desfilepath, overwrite);
                    if (!everyoneopt)
                    {
                        return true;
                    }

                    // If the copy succeeds but the ACL update fails, the result is false while the
                    // copied file remains.
                    return SetFileEveryoneFullCtrl(desfilepath);
                }
                catch (ArgumentException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    return false;
                }
                catch (System.IO.IOException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    return false;
                }
                catch (System.Security.SecurityException e)
                {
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
            }
        }

        /// <summary>
        /// 尽最大努力设置对文件的写权限
        /// </summary> 
        public static bool TrySetFileCanWrite(string filepath)
        {
            if (string.IsNullOrEmpty(filepath))
            {
                return false;
            }

            if (!File.Exists(filepath))
            {
                return false;
            }

            try
            {
                // The drive comes from the path's root, e.g. D:\ for D:\x\f.txt. Network, optical
                // and other drive types return false before any change is made.
                string rootpath = Path.GetPathRoot(filepath);
                DriveInfo drivinfo = new DriveInfo(rootpath);

                //只处理本地固定磁盘、内存盘和可移动磁盘
                if (drivinfo.DriveType != System.IO.DriveType.Fixed &&
                    drivinfo.DriveType != System.IO.DriveType.Ram &&
                    drivinfo.DriveType != System.IO.DriveType.Removable)
                {
                    return false;
                }

                FileInfo fileinfo = new FileInfo(filepath);
                // The read-only attribute is cleared first, so it stays cleared even if the ACL
                // step after it fails.
                fileinfo.Attributes &= (~FileAttributes.ReadOnly);
                FileSecurity filesecurity = fileinfo.GetAccessControl();

                // Adds an allow WriteData entry for the CREATOR OWNER well-known SID to the file's
                // existing access rules; the other entries are kept.
                SecurityIdentifier csoSid = new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null);
                FileSystemAccessRule csorule = new FileSystemAccessRule(csoSid,
                    FileSystemRights.WriteData,
                    AccessControlType.Allow);
                filesecurity.AddAccessRule(csorule);

                fileinfo.SetAccessControl(filesecurity);

                return true;
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (System.IO.IOException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (System.Security.SecurityException e)
            {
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
        }

        /// <summary>
        /// 获得磁盘可用空余空间
        /// </summary>
        public static bool GetDiskSpace(System.IO.FileSystemInfo dir, out long size)
        {
            size = 0;
            if (dir == null)		//如果传入内容为空 则返回错误
            {
                return false;
            }

            try
            {
                // size stays 0 on every false path. The root of dir's full path is compared,
                // ignoring case, with each drive's root, so c:\ matches drive C:\; a root that
                // matches no listed drive returns false.
                string rootdir = Directory.GetDirectoryRoot(dir.FullName);
                DriveInfo[] alldrives = DriveInfo.GetDrives();
                foreach (DriveInfo adrive in alldrives)
                {
                    if (string.Equals(rootdir, Directory.GetDirectoryRoot(adrive.RootDirectory.FullName), StringComparison.OrdinalIgnoreCase))
                    {
                        // AvailableFreeSpace is the space open to the current user, which quotas
                        // can make smaller than the drive's total free space. A drive that is not
                        // ready throws IOException, caught below.
                        size = adrive.AvailableFreeSpace;
                        return true;
                    }
                }

                return false;
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (System.IO.IOException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            catch (System.Security.SecurityException e)
            {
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
        }

        /// <summary>
        /// 取得日期格式的临时文件名，格式是年月日时分秒加后缀和扩展名
        /// </summary>
        public static string GetDateTimeTempFileName(DateTime time, string extension, params string[] suffixes)
        {
            // Example: suffixes "a" and "b" with extension ".pdf" give the 14-digit timestamp
            // followed by "_a_b.pdf"; no suffixes give the timestamp plus ".pdf". The extension is
            // appended as given, so it has to include its dot. Two calls within the same second
            // yield the same name.
            string prefix = time.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            string suffix = String.Join("_", suffixes);
            // Suffixes that are all empty strings do not count as empty: ("", "") join to "_", so
            // the name becomes the timestamp plus "__".
            string filename = String.IsNullOrEmpty(suffix) ? prefix : prefix + "_" + suffix;

            return filename + extension;
        }

        /// <summary>
        /// 获取路径中的文件名，无后辍
        /// </summary> 
        public static string GetFileNameWithoutExtension(string filepath, string defaultName)
        {
            try
            {
                // A null path returns null from Path itself; only an ArgumentException falls back
                // to defaultName.
                return Path.GetFileNameWithoutExtension(filepath);
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return defaultName;
            }
        }

        /// <summary>
        /// 取得不重名的文件名或路径名
        /// </summary> 
        public static string GetFileNameNoRepeat(string filepath)
        {
            if (string.IsNullOrEmpty(filepath))
            {
                return String.Empty;
            }

            try
            {
                // A bare name such as "a.txt" has an empty directory part, and a path ending in a
                // separator has an empty name; either way the overload returns an empty string.
                string dir = Path.GetDirectoryName(filepath);
                string name = Path.GetFileName(filepath);
                return GetFileNameNoRepeat(dir, name);
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
            catch (PathTooLongException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
        }

        /// <summary>
        /// 取得不重名的文件名
        /// </summary> 
        public static string GetFileNameNoRepeat(string dir, string fileName)
        {
            if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(fileName))
            {
                return String.Empty;
            }

            // The directory must already exist; this method never creates it.
            if (!Directory.Exists(dir))
            {
                return String.Empty;
            }

            try
            {
                string shortName = Path.GetFileNameWithoutExtension(fileName);
                string extension = Path.GetExtension(fileName);

                // Candidates are probed as name(1).ext, name(2).ext and so on: with out.pdf and
                // out(1).pdf present, the result is dir\out(2).pdf. Only files are checked, so a
                // directory of the same name does not count as taken.
                string path = CombinePath(dir, fileName);
                int index = 0;

                while (File.Exists(path))
                {
                    string next = CombinePath(dir, string.Format("{0}({1}){2}", shortName, ++index, extension));
                    // CombinePath cuts results at MaxPath, so in a long path the counter can be
                    // cut off and two candidates come out identical; this comparison stops the
                    // loop there and returns an empty string.
                    if (next == path)
                    {
                        return String.Empty;
                    }

                    path = next;
                }

                // The returned path has passed through TransPath, so invalid characters in
                // fileName come back replaced.
                return path;
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
            catch (PathTooLongException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
        }

        /// <summary>
        /// 设置目录的everyone完全权限
        /// </summary> 
        public static bool SetDirEveryoneFullCtrl(string dirpath, bool recursion)
        {
            bool hasError = false;
            try
            {
                // An empty path throws inside the try, so it is logged and turned into false like
                // the other failures.
                if (string.IsNullOrEmpty(dirpath))
                {
                    throw new ArgumentNullException("dirpath");
                }

                DirectoryInfo dirinfo = new DirectoryInfo(dirpath);
                // With recursion, subdirectories are handled depth first, then the files, then the
                // directory itself. The first failure returns false, leaving the items already
                // handled changed.
                if (recursion)
                {
                    DirectoryInfo[] subdirs = dirinfo.GetDirectories();
                    FileInfo[] subfiles = dirinfo.GetFiles();
                    if (subdirs != null && subdirs.Length > 0)
                    {
                        foreach (DirectoryInfo subdir in subdirs)
                        {
                            if (!SetDirEveryoneFullCtrl(subdir.FullName, recursion))
                            {
                                return false;
                            }
                        }
                    }
                    if (subfiles != null && subfiles.Length > 0)
                    {
                        foreach (FileInfo subfile in subfiles)
                        {
                            if (!SetFileEveryoneFullCtrl(subfile.FullName))
                            {
                                return false;
                            }
                        }
                    }
                }

                DirectorySecurity dirsec = dirinfo.GetAccessControl();

                // The shared rule has no inheritance flags, so it covers only this directory; the
                // recursion above is what reaches its contents. It is added only when no Everyone
                // full-control rule is found, so repeated calls do not stack duplicates.
                if (!HaveEveryoneFullctrlrule(dirsec))
                {
                    dirsec.AddAccessRule(EveryoneFullctrlrule);
                    dirinfo.SetAccessControl(dirsec);
                }
                return true;
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (DirectoryNotFoundException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (System.IO.IOException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (System.Security.SecurityException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (SystemException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }

            return !hasError;
        }

        /// <summary>
        /// 设置文件的everyone完全权限
        /// </summary> 
        public static bool SetFileEveryoneFullCtrl(string filepath)
        {
            bool hasError = false;
            try
            {
                // Only the Access section is read and written back, so the owner, group and audit
                // settings are not part of the update.
                FileSecurity fsec = File.GetAccessControl(filepath, AccessControlSections.Access);

                if (!HaveEveryoneFullctrlrule(fsec))
                {
                    fsec.AddAccessRule(EveryoneFullctrlrule);
                    File.SetAccessControl(filepath, fsec);
                }
                return true;
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (SEHException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (System.IO.IOException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (System.Security.SecurityException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }
            catch (SystemException e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasError = true;
            }

            return !hasError;
        }

        /// <summary>
        /// 检测远程路径是否有效
        /// </summary> 
        public static bool IsRemotePathValid(string path)
        {
            // A purely textual check; nothing on the network is contacted. The minimum length of 5
            // fits the shortest passing form, \\a\b.
            if (string.IsNullOrEmpty(path) || path.Length < 5)
            {
                return false;
            }

            //1 检测是否以两个斜杠开头
            if (!path.StartsWith(@"\\"))
            {
                return false;
            }

            //2 第三个字符不能是斜杠
            if (@"\" == path[2].ToString())
            {
                return false;
            }

            //3 第三个以后至少有一个斜杠 \\aaaa\xxx
            int index = path.IndexOf(@"\", 3);
            if (index < 0 || index + 1 >= path.Length)
            {
                return false;
            }

            //4 排除连续的两个斜杠
            index = path.IndexOf(@"\\", 3);
            if (index >= 0)
            {
                return false;
            }

            // A colon is rejected anywhere, so a path such as \\srv\c:\x fails.
            char[] invalidChars = new char[] { '/', ':', '*', '?', '\"', '<', '>', '|' };
            return path.IndexOfAny(invalidChars) < 0;
        }

        /// <summary>
        /// 检测名称是否合法
        /// </summary> 
        public static bool IsFolderNameValid(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            // Only these nine characters are rejected; spaces and other characters pass, so "a b"
            // is valid and "a/b" is not.
            char[] invalidChars = new char[] { '\\', '/', ':', '*', '?', '\"', '<', '>', '|' };
            return path.IndexOfAny(invalidChars) < 0;
        }

        /// <summary>
        /// 取得路径的绝对路径
        /// </summary> 
        public static string GetFileFullPath(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    return String.Empty;
                }
                // A relative path is resolved against the process's current directory; existence
                // is not checked.
                return Path.GetFullPath(path);
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
            catch (System.Security.SecurityException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
            catch (NotSupportedException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
            catch (PathTooLongException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
        }

        /// <summary>
        /// 取得文件名 
        /// </summary> 
        public static string GetFileName(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    return String.Empty;
                }

                // Returns the part after the last separator, so a path ending in a separator
                // yields an empty string.
                return Path.GetFileName(path);
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return String.Empty;
            }
        }

        /// <summary>
        /// 特殊路径表,初始化为路径中不应该存在的字符 
        /// </summary> 
        private static SortedDictionary<string, string> InitInvalidCharsTable()
        {
            SortedDictionary<string, string> result = new SortedDictionary<string, string>();

            char[] invalidChars = Path.GetInvalidFileNameChars();

            CultureInfo invariantCulture = CultureInfo.InvariantCulture;

            foreach (char aChar in invalidChars)
            {
                //无效字符
                if (aChar != Path.DirectorySeparatorChar
                    && aChar != Path.AltDirectorySeparatorChar
                    && aChar != Path.VolumeSeparatorChar)
                {
                    // The d3 format pads to at least three digits, so '"' (34) becomes "0u034" and
                    // control character 1 becomes "0u001".
                    result.Add(new string(aChar, 1), string.Format(invariantCulture, "0u{0:d3}", (int)aChar));
                }
                else
                {
                    PathSeparatorChars.Add(new string(aChar, 1), string.Format(invariantCulture, "0u{0:d3}", (int)aChar));
                }
            }

            return result;
        }

        /// <summary>
        /// 创建一个文件的everyone完全访问控制权限
        /// </summary> 
        private static FileSecurity CreateEveryOneFileSecurity()
        {
            FileSecurity fsecurity = new FileSecurity();
            // Gets its own rule instance from this call instead of reading EveryoneFullctrlrule,
            // so the order of those two fields does not matter; both still depend on EveryoneSid.
            fsecurity.AddAccessRule(CreateEveryOneFileFullCtrlRule());
            return fsecurity;
        }

        /// <summary>
        /// 创建一个文件的everyone完全访问控制规则
        /// </summary> 
        private static FileSystemAccessRule CreateEveryOneFileFullCtrlRule()
        {
            FileSystemAccessRule rule = new FileSystemAccessRule(EveryoneSid,
                 FileSystemRights.FullControl,
                 AccessControlType.Allow);

            return rule;
        }

        /// <summary>
        /// 是否已经配置everyone完全权限
        /// </summary> 
        private static bool HaveEveryoneFullctrlrule(FileSystemSecurity fss)
        {
            // Reads both explicit and inherited rules, with identities as SecurityIdentifier, so
            // an inherited Everyone full-control entry also counts.
            AuthorizationRuleCollection accrules = fss.GetAccessRules(true, true, EveryoneSid.GetType());

            foreach (AuthorizationRule onerule in accrules)
            {
                var filesysaccrule = onerule as FileSystemAccessRule;
                if (filesysaccrule != null)
                {
                    // IdentityReference overloads ==, so the SIDs are compared by value. The
                    // rights must equal FullControl exactly; narrower rights such as Modify do not
                    // match.
                    if (filesysaccrule.IdentityReference == EveryoneSid
                        && filesysaccrule.FileSystemRights == FileSystemRights.FullControl)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}

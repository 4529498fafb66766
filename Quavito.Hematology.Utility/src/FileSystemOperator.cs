/*
 * Wraps common System.IO file and directory work (creating, deleting, moving and copying files and
 * directories, building paths and names, checking disk space and volume type) as static calls that
 * log and return a flag or fallback value instead of throwing most I/O exceptions. Many of the
 * methods can grant Everyone a FullControl access rule, either by building a fresh rule or by
 * using the shared rule and FileSecurity template built when the class is loaded. Failures are
 * recorded through GenericLogger and, in most methods, copied into LastErrorMsg, which many calls
 * reset on entry. Create, delete, copy and move of single files, and directory creation with the
 * three-argument CreateDir, serialize on one shared lock object. Path text is normalized by
 * TransPath, which CombinePath and GetFileNameNoRepeat run on every path they produce.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using Quavito.Hematology.Logger;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 提供文件系统操作的方法
    /// </summary>
    public sealed class FileSystemOperator
    {
        /// <summary>
        /// 路径最长长度
        /// </summary>       
        public const int MaxPath = 256;

        /// <summary>
        /// 记录日志的阈值，一般情况下单次调用文件系统相关的耗时（不包括访问网络路径文件时发生的耗时），
        /// 超过此阈值时则记录日志。 （单位 毫秒）
        /// </summary>
        private const int LongOptTimeThreshold = 2000;

        /// <summary>
        /// 不允许实例化
        /// </summary>
        private FileSystemOperator()
        {

        }

        /// <summary>
        /// 维护路径分隔字符与替换字符串的映射
        /// </summary>
        static private readonly SortedDictionary<string, string> PathSeparatorChars
            = new SortedDictionary<string, string>();

        /// <summary>
        /// 维护非法字符与替换字符串的映射
        /// </summary>
        static private readonly SortedDictionary<string, string> InvalidPathChars
            = InitInvalidCharsTable();
        
        /// <summary>
        /// 定义Everyone全权限SID
        /// </summary>
        static private readonly SecurityIdentifier EveryoneSid= new SecurityIdentifier(
            WellKnownSidType.WorldSid, null);
        
        /// <summary>
        /// 定义Everyone有全权限的ACE项
        /// </summary>
        static private readonly FileSystemAccessRule EveryoneFullctrlrule = CreateEveryOneFileFullCtrlRule();

        // 最近一次操作的错误信息
        static private ThreadObject<string> lasterrormsg = new ThreadObject<string>();
        /// <summary>
        /// 最近一次操作出现错误或异常时的错误信息
        /// </summary>
        /// <remarks>
        /// FileSystemOperator类并不使用此属性来描述自己是否能正常工作
        /// </remarks>
        static public string LastErrorMsg
        {
            get
            {
                // Starts as empty so a failed lookup in the holder still yields an empty string
                // rather than whatever TryGetObject leaves in the out value.
                string errormsg = string.Empty;
                // When the holder has no stored message, the getter falls back to an empty string,
                // so callers never receive null from it.
                if(lasterrormsg.TryGetObject(out errormsg))
                {
                    return errormsg;
                }
                return string.Empty;
            }
            private set
            {
                // Every failure path in this class stores its message through this setter; many
                // public methods also write an empty string here on entry so a message from an
                // earlier call is not mistaken for the current one.
                lasterrormsg.AddObject(value);
            }
        }

        /// <summary>
        /// 获取可供其他文件或目录使用的默认安全属性
        /// </summary>
        static private readonly FileSecurity Everyonefsecurity=CreateEveryOneFileSecurity();

        /// <summary>
        /// 获取可供其他文件或目录使用的默认安全属性
        /// </summary>
        static public FileSecurity EveryOneFileSecurity
        {
            get
            {
                // Hands out the single static instance built at class load, the same object
                // CreateFile passes to File.Create, so rules a caller adds to it also affect every
                // later file created with the Everyone option.
                return Everyonefsecurity;
            }
        }

        /// <summary>
        /// 文件操作的同步对象
        /// </summary>
        static private readonly object SyncObject = new object();


        /// <summary>
        /// 将指定的字符串数组写入文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="lines"></param>
        /// <returns></returns>
        static public bool WriteAllLines(string filePath, string []lines)
        {
            
            try
            {
                // File.WriteAllLines creates or overwrites the file; any exception it throws skips
                // the ACL step and lands in one of the catches below.
                File.WriteAllLines(filePath, lines);
                // The return value of SetFileEveryoneFullCtrl is not checked, so the method still
                // returns true when the ACL change fails; that failure shows only in the log and
                // in LastErrorMsg.
                SetFileEveryoneFullCtrl(filePath);
                return true;
            }
            catch(ArgumentNullException ex)
            {
                // ArgumentNullException is caught before ArgumentException, and the more specific
                // I/O exceptions before IOException, because C# requires derived types first;
                // every branch here only logs and returns false, leaving LastErrorMsg untouched.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch(ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch(PathTooLongException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch(DirectoryNotFoundException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch(FileNotFoundException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch(IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch(NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch(UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch(System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// 尝试获取当前用户临时文件夹下用于创建临时文件的文件名称
        /// </summary>
        static public string TryGetTempFileName()
        {
            try
            {
                // Path.GetTempFileName creates a zero-byte file with a unique name in the user's
                // temp folder and returns its full path; on IOException the empty string is
                // returned instead.
                return Path.GetTempFileName();
            }
            catch(IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 连接两个字符串表示的路径，并根据需要分配分隔符
        /// </summary>
        /// <param name="path1">第一个路径名</param>
        /// <param name="path2">第二个路径名</param>
        /// <returns>合并后的路径名</returns>
        static public string CombinePath(string path1, string path2)
        {
            // Null is rejected with an exception rather than a false flag, unlike most methods
            // here, so callers must pass real strings.
            if (path1 == null)
            {
                throw new ArgumentNullException("path1");
            }
            if (path2 == null)
            {
                throw new ArgumentNullException("path2");
            }

            // An empty part adds nothing, so the other part is only normalized; when both are
            // empty the result is the empty string.
            if (path2.Length == 0)
            {
                return TransPath(path1);
            }
            if (path1.Length == 0)
            {
                return TransPath(path2);
            }
            // A separator is inserted only when path1 does not already end in one or in a drive
            // colon: "dir" + "a.txt" gives "dir\a.txt", while "C:" + "a.txt" gives "C:a.txt" and
            // "dir\" + "a.txt" gives "dir\a.txt" with no doubled separator.
            char temp = path1[path1.Length - 1];
            const char VolumeSeparatorChar = ':';
            if (temp != Path.DirectorySeparatorChar
                && temp != Path.AltDirectorySeparatorChar
                && temp != VolumeSeparatorChar)
            {
                return TransPath(path1 + Path.DirectorySeparatorChar + path2);
            }
            return TransPath(path1 + path2);
        }

        /// <summary>
        /// 转化文件或目录名称
        /// </summary>
        static public string TransName([NotNull]string orgFileName)
        {
            // Produces a single name component: after trimming, each invalid file-name character
            // and each path separator character is replaced by its "0u" code taken from the two
            // lookup tables.
            if (orgFileName == null)
            {
                throw new ArgumentNullException("orgFileName");
            }
            StringBuilder result = new StringBuilder(orgFileName.Trim());

            // Keys are single characters and the replacement text holds only '0', 'u' and digits,
            // none of which are invalid name characters, so the dictionary order has no effect on
            // the result.
            foreach (KeyValuePair<string, string> c in InvalidPathChars)
            {
                result.Replace(c.Key, c.Value);
            }

            // Separators are replaced here as well, so a name such as "a\b" becomes "a0u092b" and
            // cannot be read as two path levels.
            foreach (KeyValuePair<string, string> c in PathSeparatorChars)
            {
                result.Replace(c.Key, c.Value);
            }
            return result.ToString();
        }

        /// <summary>
        /// 转化路径
        /// </summary>
        /// <param name="path">待转化的路径</param>
        /// <returns>转化后的路径</returns>
        static public string TransPath([NotNull]string path)
        {
            // Normalizes a whole path in stages: trim, replace invalid name characters, drop stray
            // drive colons, turn '/' into '\', strip spaces beside separators, collapse doubled
            // separators, then cut to MaxPath characters.
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            StringBuilder result = new StringBuilder(path.Trim());

            // Only the non-separator table is applied, so '\', '/' and ':' survive this step and
            // are handled by the steps below.
            foreach (KeyValuePair<string, string> c in InvalidPathChars)
            {
                result.Replace(c.Key, c.Value);
            }

            // 如果起始字符是磁盘卷分隔符，则去掉此字符
            const char VolumeSeparatorChar = ':';

            // Strips any run of leading colons, so "::C:\a" becomes "C:\a"; without it the drive
            // letter would not sit at index 0 for the next step.
            while (result.Length > 0)
            {
                if (result[0] != VolumeSeparatorChar)
                {
                    break;
                }
                result.Remove(0, 1);
            }

            // 除头部外，去掉其余的磁盘卷分隔符
            for (int i = 2; i < result.Length;)
            {
                // Scanning starts at index 2 so a drive colon at index 1 is kept while every later
                // colon is removed, e.g. "C:\a:b" becomes "C:\ab".
                if (result[i] != VolumeSeparatorChar)
                {
                    ++i;
                    continue;
                }
                // The index is not advanced after a removal because the next character has shifted
                // into position i and must be checked too, which handles runs such as "::".
                result.Remove(i, 1);
            }

            // 将AltDirectorySeparatorChar转化为DirectorySeparatorChar
            // 从第3个位置开始进行转化，确保UNC路径的前两个字符不会被转化
            if (result.Length >= 2)
            {
                // 替换头两个以外的所有分隔符
                result.Replace("/", "\\", 2, result.Length - 2);
            }


            // 每部分的路径不允许由空格开头和结尾
            // ' \' to '\'
            // '\ ' to '\'
            // 去掉中间的重复出现的DirectorySeparatorChar，但不包括头两个字符
            // '\\' to '\'
            

            // 去掉每部分路径头尾的空格，并去掉中间的重复出现的DirectorySeparatorChar，
            // 去掉重复的过程需要处理多次
            int oldLength;
            // Each Replace pass can create new matches (e.g. "a  \b" loses only one space per
            // pass), so the loop repeats until a pass leaves the length unchanged; tracing " C:/a
            // //b " gives "C:/a //b", then "C:\a \\b", then "C:\a\\b", then "C:\a\b".
            do
            {
                // Length is the only progress measure, which works because every replacement in
                // the loop body shortens the text by one character.
                oldLength = result.Length;
                if (result.Length >= 2)
                {
                    // Space removal runs over the whole string, but the doubled-separator collapse
                    // below starts at index 2 so a UNC prefix "\\" at the start is preserved.
                    result.Replace(" " + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar.ToString());
                    result.Replace(Path.DirectorySeparatorChar + " ", Path.DirectorySeparatorChar.ToString());

                    // 替换头两个以外的所有连续的重复分隔符
                    result.Replace(Path.DirectorySeparatorChar.ToString() + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar.ToString(), 2, result.Length - 2);
                }
            } while (oldLength != result.Length);
            
            // 将路径名长度限制在MaxPath之内             
            if (result.Length > MaxPath)
            {
                // Keeps only the first MaxPath (256) characters; anything beyond is dropped
                // without notice, so two long inputs that share their first 256 characters map to
                // the same path.
                result.Remove(MaxPath, result.Length - MaxPath);
            }
            return result.ToString();
        }

        /// <summary>
        /// 尝试获取文件的路径名（不包括文件名）
        /// </summary>
        /// <param name="path">文件的路径名</param>
        /// <param name="outpath">文件路径名</param>
        /// <returns>操作是否成功</returns>
        static public bool TryGetDirPath(string path, out string outpath)
        {
            // For a root such as "C:\", Path.GetDirectoryName returns null, so this can return
            // true with outpath set to null rather than the empty default.
            outpath = string.Empty;
            if (path == null)
            {
                LastErrorMsg = "the path is null";
                return false;
            }
            try
            {
                outpath = Path.GetDirectoryName(path);
                return true;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (PathTooLongException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 尝试获取文件父目录的目录名称
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="outname">文件父目录名称</param>
        /// <returns>操作是否成功</returns>
        static public bool TryGetDirName(string path, out string outname)
        {
            outname = string.Empty;
            if (path == null)
            {
                LastErrorMsg = "the path is null";
                return false;
            }
            try
            {
                // Takes the last component of the parent path, e.g. "C:\data\x.txt" gives "data";
                // for a root path the parent is null, DirectoryInfo then throws
                // ArgumentNullException, and that is caught as ArgumentException, returning false.
                outname = new DirectoryInfo(Path.GetDirectoryName(path)).Name;
                return true;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (PathTooLongException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
        }
        
        /// <summary>
        /// 创建一个指定路径的目录
        /// </summary>
        /// <param name="dirpath">指定目录的路径</param>
        /// <returns>操作是否成功</returns>
        static public bool CreateDir(string dirpath)
        {
            // Unlike the three-argument overload this version takes no lock, and it always uses
            // the Everyone option: a new directory gets the rule, an existing one is checked and
            // patched.
            LastErrorMsg = string.Empty;
            dirpath = dirpath ?? string.Empty;
            dirpath = dirpath.Trim();
            if (string.IsNullOrEmpty(dirpath))
            {
                return false;
            }
            bool failed = false;
            try
            {
                // Existence is read once here; another process creating the directory after this
                // check makes Create or the ACL step act on whatever is there by then.
                DirectoryInfo target = new DirectoryInfo(dirpath);
                bool exist = target.Exists;
                if (!exist)
                {
                    SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    // ContainerInherit plus ObjectInherit makes the rule flow to subdirectories
                    // and files created later inside the new directory.
                    InheritanceFlags inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                    FileSystemAccessRule accessRule = new FileSystemAccessRule(
                     everyone, FileSystemRights.FullControl, inheritanceFlags, PropagationFlags.None, AccessControlType.Allow);
                    DirectorySecurity accessControl = new DirectorySecurity();
                    accessControl.AddAccessRule(accessRule);
                    //创建
                    target.Create(accessControl);
                }
                else
                {
                    // For an existing directory the ACL is checked and, when needed, patched; that
                    // helper swallows its own exceptions, so this branch reports success even if
                    // the ACL could not be changed.
                    CheckAndFitDirectoryAccessControl(target);
                }
            }
            catch (ArgumentException ex)
            {
                // LogAndSetLastError both logs and fills LastErrorMsg, matching what the other
                // methods write out inline.
                LogAndSetLastError(ex);
                failed = true;
            }
            catch (IOException ex)
            {
                LogAndSetLastError(ex);
                failed = true;
            }
            catch (System.Security.SecurityException ex)
            {
                LogAndSetLastError(ex);
                failed = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                LogAndSetLastError(ex);
                failed = true;
            }
            catch (NotSupportedException ex)
            {
                LogAndSetLastError(ex);
                failed = true;
            }
            return !failed;
        }


        /// <summary>
        /// Defaults forced to true, so an existing directory has its ACL checked whenever
        /// everyoneopt is set.
        /// </summary>
        static public bool CreateDir(string dirpath, bool everyoneopt)
        {
            return CreateDir(dirpath, everyoneopt, true);
        }

        /// <summary>
        /// 创建一个指定路径的目录
        /// </summary>
        /// <param name="dirpath">指定目录的路径</param>
        /// <returns>操作是否成功</returns>
        static public bool CreateDir(string dirpath, bool everyoneopt, bool forced)
        {
            // Null and whitespace-only paths are treated alike: trimmed to empty and rejected with
            // false, with LastErrorMsg left empty.
            LastErrorMsg = string.Empty;
            if (dirpath == null)
            {
                dirpath = string.Empty;
            }
            dirpath = dirpath.Trim();
            if (string.IsNullOrEmpty(dirpath))
            {
                return false;
            }
            bool failed = false;
            DirectoryInfo target = null;
            bool checkNeeded = false;
            // Creation runs under SyncObject so it does not interleave with other locked file
            // operations in this class.
            lock (SyncObject)
            {
                try
                {
                    if (!everyoneopt)
                    {
                        // Without the Everyone option, Directory.CreateDirectory also creates
                        // missing parents and the new directory takes the default inherited ACL.
                        if (!Directory.Exists(dirpath))
                        {
                            Directory.CreateDirectory(dirpath);
                        }                       
                    }
                    else
                    {
                        target = new DirectoryInfo(dirpath);
                        SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                        InheritanceFlags inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                        FileSystemAccessRule accessRule = new FileSystemAccessRule(
                            everyone, FileSystemRights.FullControl, inheritanceFlags, PropagationFlags.None, AccessControlType.Allow);                        
                        // A missing directory is created with the inheritable Everyone rule
                        // already in its security descriptor, so no separate ACL write follows.
                        if (!target.Exists)
                        {
                            DirectorySecurity accessControl = new DirectorySecurity();
                            accessControl.AddAccessRule(accessRule);
                            target.Create(accessControl);
                        }
                        else if(forced)
                        {
                            // Only a flag is set here; the check itself runs after the lock is
                            // released, so callers waiting on SyncObject are not held up by a
                            // possibly slow ACL read and write.
                            checkNeeded = true;
                        }
                    }
                }
                catch (ArgumentException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (IOException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (System.Security.SecurityException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (UnauthorizedAccessException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch(NotSupportedException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
            }
            // target is non-null only on the Everyone branch, and checkNeeded only when the
            // directory already existed and forced was true; the check's own failures are logged
            // but do not change the returned value.
            if(target != null)
            {
                if(checkNeeded)
                {
                    CheckAndFitDirectoryAccessControl(target);
                }
            }
            return !failed;
        }

        /// <summary>
        /// 删除一个指定目录
        /// </summary>
        /// <param name="dirpath">指定目录的路径</param>
        /// <param name="recursive">如果为false,则删除指定目录,如果为true,则删除该目录下的所有子目录</param>
        /// <returns>操作是否成功</returns>
        static public bool DeleteDir(string dirpath, bool recursive)
        {
            // Deleting a null, empty or whitespace path is treated as success, since there is
            // nothing to remove.
            LastErrorMsg = string.Empty;
            if (dirpath == null)
            {
                dirpath = string.Empty;
            }
            dirpath = dirpath.Trim();
            if (string.IsNullOrEmpty(dirpath))
            {
                return true;
            }
            bool failed = false;
            try
            {
                if (Directory.Exists(dirpath))
                {
                    // A missing directory also counts as success; with recursive false a non-empty
                    // directory makes Directory.Delete throw IOException, which returns false.
                    Directory.Delete(dirpath, recursive);
                }
                return true;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch(IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch(System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;            
            }
            catch(UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch(NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            return !failed;
        }

        /// <summary>
        /// 创建一个指定路径的文件
        /// </summary>
        /// <param name="filepath">指定文件的路径</param>
        /// <param name="everyoneopt">新创建的文件授权everyone全权限选项</param>
        /// <returns>操作是否成功</returns>
        static public bool CreateFile(string filepath, bool everyoneopt)
        {
            // Defaults forced to true, so with everyoneopt an existing file has the Everyone rule
            // added.
            return CreateFile(filepath, everyoneopt, true);
        }

        /// <summary>
        /// 创建一个指定路径的文件
        /// </summary>
        /// <param name="filepath">指定文件的路径</param>
        /// <param name="everyoneopt">新创建的文件授权everyone全权限选项</param>
        /// <param name="forced">文件已存在时是否强制设置everyone全权限</param>
        /// <returns>操作是否成功</returns>
        static public bool CreateFile(string filepath, bool everyoneopt, bool forced)
        {
            // A null or whitespace path returns false before the lock is taken, with LastErrorMsg
            // left empty.
            LastErrorMsg = string.Empty;
            if (filepath == null)
            {
                return false;
            }
            filepath = filepath.Trim();
            if (string.IsNullOrEmpty(filepath))
            {
                return false;
            }
            lock (SyncObject)
            {
                bool failed = false;
                try
                {
                    // Existence is read once inside the lock; the branches below decide on that
                    // snapshot.
                    bool exist = File.Exists(filepath);
                    if (!everyoneopt)
                    {
                        if (!exist)
                        {
                            // OpenOrCreate with an immediately disposed stream yields an empty
                            // file with default security and no content written.
                            using (FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                            {
                            }
                        }
                        
                    }
                    else
                    {
                        // Behaviour with everyoneopt set: existing and forced adds the rule,
                        // existing and not forced leaves the file alone, missing creates it with
                        // the shared Everyone template; the ACL call's false result is not
                        // checked, so this still returns true if it fails.
                        if(exist && forced != false)
                        {
                            SetFileEveryoneFullCtrl(filepath);
                        }
                        else if (!exist)
                        {
                            // File.Create with a FileSecurity applies that security descriptor at
                            // creation; 1024 is the stream buffer size.
                            using (FileStream fs = File.Create(filepath, 1024, FileOptions.None, Everyonefsecurity))
                            {
                            }
                        }
                    }
                }
                catch (ArgumentException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (IOException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (System.Security.SecurityException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (UnauthorizedAccessException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (NotSupportedException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                return !failed;
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <returns>操作是否成功</returns>
        static public bool DeleteFile(string filepath)
        {
            // As with DeleteDir, an empty path is a no-op success.
            LastErrorMsg = string.Empty;
            if (filepath == null)
            {
                filepath = string.Empty;
            }
            filepath = filepath.Trim();
            if (string.IsNullOrEmpty(filepath))
            {
                return true;
            }
            lock (SyncObject)
            {
                bool failed = false;
                try
                {
                    // File.Delete does not throw when the file is already absent, so a missing
                    // file also returns true.
                    File.Delete(filepath);
                    return true;
                }
                catch (ArgumentException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (IOException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (System.Security.SecurityException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (UnauthorizedAccessException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (NotSupportedException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                return !failed;
            }
        }

        /// <summary>
        /// 将一个指定完整路径的文件或者目录移动到另外一个指定完整路径的文件或者目录
        /// </summary>
        /// <param name="srcdir">原始文件或者目录</param>
        /// <param name="desdir">目的文件或者目录</param>
        /// <param name="everyoneopt">是否递归设置权限</param>
        /// <returns>操作是否成功。如果目的文件或目的目录已经存在,则操作失败</returns>
        static public bool MoveDirectory(string srcdir, string desdir,bool everyoneopt)
        {
            // These early returns report false without setting LastErrorMsg, so callers cannot
            // tell a missing source from an existing destination by the message.
            if (string.IsNullOrEmpty(srcdir)
                || !Directory.Exists(srcdir))
            {
                return false;
            }
            if (string.IsNullOrEmpty(desdir))
            {
                return false;
            }

            // Directory.Move would also fail on an existing destination; the check here turns that
            // into a plain false instead of a logged exception.
            if (Directory.Exists(desdir))
            {
                return false;
            }
            bool result = false;
            try
            {
                LastErrorMsg = string.Empty;
                //移动文件
                Directory.Move(srcdir, desdir);
                // With everyoneopt, an inheritable Everyone FullControl rule is merged into the
                // moved directory's existing ACL instead of replacing it.
                if (everyoneopt)
                {
                    DirectoryInfo accesstarger = new DirectoryInfo(desdir);
                    SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    InheritanceFlags inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                    FileSystemAccessRule accessRule = new FileSystemAccessRule(
                    everyone, FileSystemRights.FullControl, inheritanceFlags, PropagationFlags.None, AccessControlType.Allow);
                    DirectorySecurity accessControl =  accesstarger.GetAccessControl();
                    bool everyoneModified = false;
                    // ModifyAccessRule with Add merges the new rule into any matching Allow entry
                    // for Everyone; the out flag reports whether the security object was changed.
                    accessControl.ModifyAccessRule(AccessControlModification.Add, accessRule, out everyoneModified);
                    accesstarger.SetAccessControl(accessControl);
                    // A false flag is only logged; the move itself has already happened, so the
                    // method still returns true.
                    if (!everyoneModified)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(
                            "ModifyAccessRule failed! Path:" + desdir);
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                // All exceptions are logged and stored, but those
                // ExceptionHelper.IsCritialException flags are rethrown instead of being turned
                // into false.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }

            return result;
        }

        static public bool Move(string srcFilePath, string desFilePath)
        {
            // Null paths make File.Move throw ArgumentNullException, caught as ArgumentException;
            // SecurityException is not among the catches here, so it reaches the caller.
            LastErrorMsg = string.Empty;
            lock (SyncObject)
            {
                bool failed = false;
                try
                {
                    //移动文件
                    File.Move(srcFilePath, desFilePath);
                    return true;
                }
                catch (IOException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (ArgumentException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (UnauthorizedAccessException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (NotSupportedException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                return !failed;
            }          
        }

        /// <summary>
        /// 拷贝文件夹
        /// </summary>
        /// <param name="srcdir">源文件夹</param>
        /// <param name="desdir">目的文件夹</param>
        /// <param name="recursion">是否遍历子目录</param>
        /// <returns>操作是否成功</returns>
        static public bool CopyDirectory(string srcdir, string desdir, bool recursion)
        {
            // Copies depth-first: the destination directory first, then its files with overwrite,
            // then each subdirectory by recursion when requested; the first failure returns false
            // and leaves whatever was already copied in place.
            if (string.IsNullOrEmpty(srcdir)
                || !Directory.Exists(srcdir))
            {
                return false;
            }
            if (string.IsNullOrEmpty(desdir))
            {
                return false;
            }
            // Uses the non-Everyone create, so the destination takes default security and an
            // existing destination is accepted as is.
            if (!CreateDir(desdir, false))  
            {
                return false;
            }
            // Directory.GetFiles and GetDirectories are called outside any try, so their
            // exceptions propagate to the caller rather than becoming false.
            string[] files = Directory.GetFiles(srcdir);
            foreach (string file in files)
            {
                string desFile = Path.Combine(desdir, Path.GetFileName(file));
                // Each file keeps its name under the destination; overwrite is true, so files
                // already there are replaced.
                if (!CopyFile(file, desFile, true))
                {
                    return false;
                }
            }
            if (recursion)
            {
                string[] childdir = Directory.GetDirectories(srcdir);
                foreach (string childChildDir in childdir)
                {
                    DirectoryInfo info = new DirectoryInfo(childChildDir);
                    string desChaildChaildDir = Path.Combine(desdir, info.Name);
                    // Each subdirectory is copied under the same name below desdir, passing
                    // recursion on so the whole tree is walked.
                    if (!CopyDirectory(childChildDir, desChaildChaildDir, recursion))
                    {
                        return false;
                    }
                }
            }
            return true;           
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="sourcePath">源文件路径</param>
        /// <param name="destinationPath">目标文件路径</param>
        /// <param name="overwrite">是否覆盖，如果为false且目标文件存在则拷贝过程失败</param>
        [Eclogue.SystemStability("该方法已经采用新的方法实现，若发现问题请联系李明")]
        static public bool CopyFileWithShareWrite(
            string sourcePath, string destinationPath, bool overwrite)
        {
            // Defaults everyoneopt to false, so the copied file keeps default security.
            return CopyFileWithShareWrite(sourcePath, destinationPath, overwrite, false);
        }

        /// <summary>
        /// 可以拷贝共享写权限打开的某些著名的日志文件
        /// </summary>
        /// <param name="sourcePath">源文件路径</param>
        /// <param name="destinationPath">目标文件路径</param>
        /// <param name="overwrite">是否覆盖，如果为false且目标文件存在则拷贝过程失败</param>
        /// <param name="everyoneopt">是否给予EveryOne所有权限</param>        
        [Eclogue.SystemStability("该方法已经采用新的方法实现，若发现问题请联系李明")]
        static public bool CopyFileWithShareWrite(
            string sourcePath, string destinationPath, bool overwrite, bool everyoneopt)
        {
            try
            {
                // Opening the source with FileShare.ReadWrite lets it be read while another
                // process holds it open for writing, which File.Copy may refuse.
                using (FileStream source = File.Open(sourcePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (FileStream destination = new FileStream(destinationPath,
                    overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
                {
                    source.CopyTo(destination);
                }
                // Both streams are closed before the ACL is touched; without everyoneopt the
                // result is true, otherwise it is whatever SetFileEveryoneFullCtrl returns.
                return !everyoneopt || SetFileEveryoneFullCtrl(destinationPath);
            }
            catch(ArgumentNullException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }            
            catch (PathTooLongException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (DirectoryNotFoundException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex); 
                return false;
            }
            catch (FileNotFoundException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex); 
                return false;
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
        }        

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="srcfilepath">源文件路径</param>
        /// <param name="desfilepath">目标文件路径</param>
        /// <param name="overwrite">是否覆盖，如果为false且目标文件存在则拷贝过程失败</param>
        /// <returns>操作是否成功</returns>        
        static public bool CopyFile(string srcfilepath, string desfilepath, bool overwrite)
        {
            // Defaults everyoneopt to false, so the copy takes the default security of its new
            // location.
            return CopyFile(srcfilepath, desfilepath, overwrite, false);
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="srcfilepath">源文件路径</param>
        /// <param name="desfilepath">目标文件路径</param>
        /// <param name="overwrite">是否覆盖，如果为false且目标文件存在则拷贝过程失败</param>
        /// <param name="everyoneopt">拷贝后是否赋予everyone全权限选项</param>
        /// <returns>操作是否成功</returns>
        static public bool CopyFile(string srcfilepath, string desfilepath, bool overwrite, bool everyoneopt)
        {
            // LastErrorMsg is reset inside the lock, so the message reflects this copy and not one
            // waiting behind it.
            lock (SyncObject)
            {
                LastErrorMsg = string.Empty;
                bool failed = false;
                try
                {
                    File.Copy(srcfilepath, desfilepath, overwrite);
                    if (everyoneopt)
                    {
                        // SetFileEveryoneFullCtrl takes no lock, so calling it while holding
                        // SyncObject cannot block; its result becomes this method's result.
                        return SetFileEveryoneFullCtrl(desfilepath);
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (ArgumentException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (IOException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (System.Security.SecurityException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (UnauthorizedAccessException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                catch (NotSupportedException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    LastErrorMsg = ex.Message;
                    failed = true;
                }
                return !failed;            
            }
        }

        /// <summary>
        /// 尝试将文件的属性设置为可写
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <returns>操作是否成功</returns>
        static public bool TrySetFileCanWrite(string filepath)
        {
            // Missing or empty paths return false without setting LastErrorMsg.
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
                string fileroot = Path.GetPathRoot(filepath);
                DriveInfo fileDisk = new DriveInfo(fileroot);
                // Only fixed, RAM and removable drives are handled; network, optical and other
                // drive types return false without trying the change.
                if (fileDisk.DriveType != DriveType.Fixed
                    && fileDisk.DriveType != DriveType.Ram
                    && fileDisk.DriveType != DriveType.Removable)
                {
                    return false;
                }

                FileInfo writablefile = new FileInfo(filepath);
                // Clears just the ReadOnly bit and keeps the rest, e.g. ReadOnly|Archive becomes
                // Archive.
                writablefile.Attributes = (writablefile.Attributes & ~FileAttributes.ReadOnly);
                FileSecurity fileSecurity = writablefile.GetAccessControl();
                SecurityIdentifier creatorOwner = new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null);

                // Adds an Allow WriteData entry for the Creator Owner SID to the file's existing
                // ACL and writes the ACL back.
                FileSystemAccessRule writedata = new FileSystemAccessRule(creatorOwner,
                    FileSystemRights.WriteData,
                    AccessControlType.Allow);
                fileSecurity.AddAccessRule(writedata);
                writablefile.SetAccessControl(fileSecurity);
                return true;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (System.Security.SecurityException ex)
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
        }

        /// <summary>
        /// 获取目录所在磁盘剩余空间
        /// </summary>
        /// <param name="dir">目录</param>
        /// <param name="size">磁盘大小（字节）</param>
        /// <returns>操作是否成功</returns>
        static public bool GetDiskSpace(FileSystemInfo dir, out long size)
        {
            // size is zeroed first so it is defined on every failure path.
            size = 0;
            if (dir == null)
            {
                LastErrorMsg = "ArgumentException dir is null.";
                return false;
            }

            try
            {
                // The directory's root is matched against each drive's root rather than asking
                // DriveInfo for the path directly.
                string dirDisk = Directory.GetDirectoryRoot(dir.FullName);
                DriveInfo[] drives = DriveInfo.GetDrives();
                
                foreach (DriveInfo disk in drives)
                {
                    // OrdinalIgnoreCase lets "c:\" and "C:\" match.
                    if (string.Equals(dirDisk, Directory.GetDirectoryRoot(disk.RootDirectory.FullName), StringComparison.OrdinalIgnoreCase))
                    {
                        // AvailableFreeSpace is in bytes; the first matching drive wins.
                        size = disk.AvailableFreeSpace;
                        return true;
                    }
                }
                // Reached when no drive root matches, such as a path on a volume not listed by
                // DriveInfo.GetDrives; CurrentCulture only affects formatting of this message.
                LastErrorMsg = string.Format(CultureInfo.CurrentCulture,
                    "The disk '{0}' is not exist.", dirDisk);
                return false;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return false;
            }
            catch (System.Security.SecurityException ex)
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
        }

        /// <summary>
        /// 获取指定时间点的临时文件名 YYYYMMDDhhmmss_suffix(可选)
        /// </summary>
        /// <param name="time">时间</param>
        /// <param name="extension">文件名扩展名</param>
        /// <param name="suffixes">文件名后缀（多个后缀使用'_'拼接）</param>
        /// <returns>临时文件名</returns>
        static public string GetDateTimeTempFileName(DateTime time, string extension, params string[] suffixes)
        {
            // 时间必须使用InvariantCulture，中国大陆的地区设定和欧美的内置文化格式不同
            string timestr = time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            // Suffixes are joined with '_' and appended after one more '_': suffixes "a","b" with
            // extension ".log" give the 14-digit stamp followed by "_a_b.log"; no suffixes give
            // the stamp plus extension.
            string suffix = string.Join("_", suffixes);
            // Only a fully empty join skips the underscore; suffixes "", "" join to "_", so the
            // name gets two underscores.
            string str = string.IsNullOrEmpty(suffix) ? timestr : timestr + '_' + suffix;
            // The extension is appended as given, so it must carry its own leading dot.
            return str + extension;
        }

        /// <summary>
        /// 获取文件名称（不包含扩展名）
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <param name="defaultName">默认文件名称</param>
        /// <returns>文件名</returns>
        [Obsolete("If needed, replace using SafePath.GetFileNameWithoutExtension")]
        static public string GetFileNameWithoutExtension(string filepath,string defaultName)
        {
            try
            {
                // defaultName is used only when Path rejects the path with ArgumentException; a
                // null filepath gives null, not defaultName.
                return Path.GetFileNameWithoutExtension(filepath);
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return defaultName;
            }
        }

        /// <summary>
        /// 获取以指定名称和.扩展名组成的不重复的文件名称
        /// </summary>
        /// <param name="filepath">文件名(包含路径)</param>
        /// <returns>构成的不重复的文件名称</returns>
        static public string GetFileNameNoRepeat(string filepath)
        {
            // Splits the full path into directory and name and defers to the two-argument
            // overload; a path with no directory part yields an empty dir, which that overload
            // rejects.
            if (string.IsNullOrEmpty(filepath))
            {
                return string.Empty;
            }
            try
            {
                string dir = Path.GetDirectoryName(filepath);
                string filename = Path.GetFileName(filepath);
                return GetFileNameNoRepeat(dir, filename);
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return string.Empty;
            }
            catch (PathTooLongException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取指定的目录中不重复的文件名称
        /// </summary>
        /// <param name="dir">指定的目录</param>
        /// <param name="fileName">指定的文件名</param>
        /// <returns>指定的目录中不重复的文件名称</returns>
        static public string GetFileNameNoRepeat(string dir, string fileName)
        {
            // Returns empty for an empty part or a directory that does not exist, so an empty
            // string means no name could be chosen.
            if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            if (!Directory.Exists(dir))
            {
                return string.Empty;
            }
            try
            {
                string filename = Path.GetFileNameWithoutExtension(fileName);
                string extention = Path.GetExtension(fileName);
                // The returned path goes through CombinePath and therefore TransPath, so it can
                // differ in text from the input, e.g. '/' becomes '\'.
                string file = CombinePath(dir, fileName);
                int i = 0;
                // Counts upward until a free name is found: when "report.txt" and "report(1).txt"
                // exist, the result ends in "report(2).txt"; nothing is created, so another writer
                // can still take the name before the caller uses it.
                while (File.Exists(file))
                {
                    string next = CombinePath(dir, string.Format("{0}({1}){2}", filename, ++i, extention));
                    // If the path is long enough that TransPath cuts it at MaxPath, successive
                    // candidates can come out identical; returning empty then stops the loop from
                    // repeating forever.
                    if (next == file)
                    {
                        return string.Empty;
                    }
                    file = next;
                }
                return file;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return string.Empty;
            }
            catch (PathTooLongException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// 设置文件夹EveryoneFullCtrl权限
        /// </summary>
        /// <param name="dirpath">文件夹路径</param>
        /// <param name="recursion">是否遍历子目录</param>
        /// <returns>操作是否成功</returns>
        static public bool SetDirEveryoneFullCtrl(string dirpath, bool recursion)
        {
            // Works bottom-up: subdirectories by recursion, then files, then the directory itself;
            // the first failure returns false and leaves items already changed as they are.
            LastErrorMsg = string.Empty;
            bool failed = false;
            try
            {
                // An empty path is raised as ArgumentNullException so it flows into the
                // ArgumentException catch and sets LastErrorMsg like any other bad argument.
                if (string.IsNullOrEmpty(dirpath))
                {
                    throw new ArgumentNullException("dirpath");
                }
                DirectoryInfo dir = new DirectoryInfo(dirpath);
                // The shared rule carries no inheritance flags, so with recursion each child gets
                // its own explicit entry; without recursion only the named directory changes.
                if (recursion)
                {
                    DirectoryInfo[] childdir = dir.GetDirectories();
                    FileInfo[] childfile = dir.GetFiles();
                    if (childdir != null && childdir.Length > 0)
                    {
                        foreach (DirectoryInfo item in childdir)
                        {
                            if (!SetDirEveryoneFullCtrl(item.FullName, recursion))
                            {
                                return false;
                            }
                        }
                    }
                    if (childfile != null && childfile.Length > 0)
                    {
                        foreach (FileInfo item in childfile)
                        {
                            if (!SetFileEveryoneFullCtrl(item.FullName))
                            {
                                return false;
                            }
                        }
                    }
                }
                // The ACL is written back only when no Everyone FullControl rule is found, which
                // avoids a needless write on directories already set.
                DirectorySecurity accessControl = dir.GetAccessControl();
                if (!HaveEveryoneFullctrlrule(accessControl))
                {
                    accessControl.AddAccessRule(EveryoneFullctrlrule);
                    dir.SetAccessControl(accessControl);
                }
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (DirectoryNotFoundException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (SystemException ex)
            {
                // SystemException comes last so any other system exception also becomes a false
                // result rather than escaping.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;                
                failed = true;
            }
            return !failed;
        }

        /// <summary>
        /// 设置特定文件EveryoneFullCtrl权限
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <returns></returns>
        static public bool SetFileEveryoneFullCtrl(string filepath)
        {
            LastErrorMsg = string.Empty;
            bool failed = false;
            try
            {
                // Only the Access section is read, so the write-back touches the discretionary ACL
                // and not the owner or audit entries.
                FileSecurity origElogFs = File.GetAccessControl(filepath, AccessControlSections.Access);

                // A file already holding an Everyone FullControl rule, explicit or inherited, is
                // left unchanged and reports success.
                if (!HaveEveryoneFullctrlrule(origElogFs))
                {
                    origElogFs.AddAccessRule(EveryoneFullctrlrule);
                    File.SetAccessControl(filepath, origElogFs);
                }                
                return !failed;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (SEHException ex)
            {                
                // SEHException 表示不是系统错误的Win32异常https://msdn.microsoft.com/zh-cn/library/system.runtime.interopservices.sehexception.aspx
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;
            }
            catch(SystemException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                LastErrorMsg = ex.Message;
                failed = true;            
            }

            return !failed;
        }

        /// <summary>
        /// 判断远程路径是否正确
        /// \\ip\test
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        static public bool IsRemotePathValid(string path)
        {
            // Five characters is the shortest form that passes every check below, e.g. "\\h\s".
            if (string.IsNullOrEmpty(path) || path.Length < 5)
            {
                return false;
            }

            // The path must start with exactly two backslashes; a third at index 2 is rejected.
            if(!path.StartsWith("\\\\"))
            {
                return false;
            }

            if('\\' == path[2])
            {
                return false;
            }

            // The next backslash after the host name must exist and be followed by at least one
            // character, so "\\srv\" fails and "\\srv\data" passes.
            int index = path.IndexOf("\\", 3);
            if (index < 0 ||(index + 1) >= path.Length)
            {
                return false;
            }

            // A doubled backslash anywhere after the prefix means an empty component and is
            // rejected.
            if (path.IndexOf("\\\\", 3) >= 0)
            {
                return false;
            }

            // Backslash is allowed here because it separates the host and share; the colon is
            // rejected, so drive-style text cannot appear in the path.
            char[] invalidChars = { '/', ':', '*', '?', '"', '<', '>', '|' };
            return path.IndexOfAny(invalidChars) < 0;
        }

        /// <summary>
        /// 检查本地盘符是否为SSD
        /// </summary>
        /// <remarks>
        /// 卷包含的所有物理硬盘均为SSD时返回true
        /// </remarks>        
        static public bool CheckVolumeIsSSD(string volumeFileName)
        {
            // Every opened handle goes into this list so the finally block can close it on every
            // return path, including the early false returns.
            var nativeHandles = new List<IntPtr>();
            bool isSSD = true;
            // Opening with no access rights is enough for the device queries used here; any
            // physical disk that cannot be opened makes the whole answer false.
            try 
            {
                // 使用Access.None打开卷，避免出现Access Denied问题
                var nativeHandle = Kernel32NativeMethods.CreateFile(
                    volumeFileName,
                    Kernel32NativeMethods.AccessType.NONE,
                    Kernel32NativeMethods.FileShareMode.FILE_SHARE_WRITE,
                    IntPtr.Zero,
                    Kernel32NativeMethods.CreationDisposition.OPEN_EXISTING,
                    Kernel32NativeMethods.FileFlagsAndAttributes.NONE,
                    IntPtr.Zero);
                // A volume that cannot be opened is reported as not SSD, with only a trace entry.
                if (nativeHandle == Kernel32NativeMethods.InvalidHandleValue)
                {
                    GenericLogger<TraceLogger>.RecordInfo("CheckVolumeIsSSD:nativeHandle is InvalidHandleValue");
                    return false;
                }
                nativeHandles.Add(nativeHandle);

                //根据盘符获取物理硬盘列表
                var volumeDiskExtents = GetVolumeDiskExtents(nativeHandle);
                // When the disk list cannot be obtained, the volume handle itself is asked
                // directly.
                if (volumeDiskExtents == null)
                {
                    // 无法获取物理硬盘列表时，直接使用卷句柄判断
                    return Kernel32NativeMethods.IsSSD(nativeHandle);
                }
                
                //SSD处理：根据物理硬盘列表，获得物理硬盘的句柄列表                
                foreach (var volumeDiskExtent in volumeDiskExtents)
                {
                    var deviceNumber = volumeDiskExtent.DiskNumber;

                    // Each extent's disk number is turned into a physical-disk device name and
                    // opened separately.
                    var physicDiskFileName = Kernel32NativeMethods.GeneratePhysicalDiskName((int)deviceNumber);
                    var physicDiskHandle = Kernel32NativeMethods.CreateFile(
                        physicDiskFileName,
                        Kernel32NativeMethods.AccessType.READ_CONTROL,
                        Kernel32NativeMethods.FileShareMode.FILE_SHARE_WRITE,
                        IntPtr.Zero,
                        Kernel32NativeMethods.CreationDisposition.OPEN_EXISTING,
                        Kernel32NativeMethods.FileFlagsAndAttributes.NONE,
                        IntPtr.Zero);
                    if (physicDiskHandle == Kernel32NativeMethods.InvalidHandleValue)
                    {
                        var errorCode = Kernel32NativeMethods.GetLastError();
                        GenericLogger<TraceLogger>.RecordInfo(
                            "CheckVolumeIsSSD:physicDiskHandle is InvalidHandleValue,error Num:{0}",
                            errorCode);
                        // One unopenable disk ends the check with false, even if the disks before
                        // it were SSD.
                        return false;
                    }
                    var isCurrentDiskSSD = Kernel32NativeMethods.IsSSD(physicDiskHandle);
                    GenericLogger<TraceLogger>.RecordInfo(
                        "CheckVolumeIsSSD: disk {0} is SSD:{1}",
                        physicDiskFileName,
                        isCurrentDiskSSD);
                    nativeHandles.Add(physicDiskHandle);
                    // The result is an AND over all disks, so a volume spanning an SSD and a
                    // spinning disk is false; an empty extent list leaves it true.
                    isSSD = isCurrentDiskSSD && isSSD;
                }
                return isSSD;
            }
            finally
            {
                // Handles are closed in the order they were opened and the list entries zeroed
                // after closing.
                for (int i = 0; i < nativeHandles.Count; i++)
                {
                    Kernel32NativeMethods.CloseHandle(nativeHandles[i]);
                    nativeHandles[i] = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// 获取磁盘卷包含的所有物理磁盘的信息
        /// </summary>
        /// <remarks>
        /// 返回值为null表示获取失败
        /// </remarks>
        static public List<VolumeDiskExtent> GetVolumeDiskExtents(IntPtr nativeHandle)
        {
            // The query starts with a buffer the size of one native VolumeDiskExtents structure
            // and hands the converter and the more-data retry delegate to the helper;
            // CheckVolumeIsSSD treats a null result as failure.
            var ioctlCode = IoControlCodes.Instance.IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS;

            // 信息必须是通过变长的方式获得的，因为磁盘卷上不定长
            var volumeDiskExtents = IoControlNativeMethods.DeviceIoControlGetVariableLengthValue<List<VolumeDiskExtent>>(
                nativeHandle,
                ioctlCode,
                (uint)Marshal.SizeOf(typeof(IoControlNativeMethods.VolumeDiskExtents)),
                VolumeDiskExtent.FromNativeVolumeDiskExtents,
                IoControlNativeMethods.DeviceIoControlRetryWhenMoreData,
                null);
            return volumeDiskExtents;
        }

        #region helper function

        /// <summary>
        /// 检查文件夹名称是否合法
        /// 
        /// 以下是从MSDN上拷贝过来的，认为对应用来说不重要的一些检查
        /// 不接受的路径格式
        /// C:\com1.txt ;
        /// C:\com1.txt,txt ;
        /// C:\com1.txt\123.txt ;        
        /// </summary>        
        /// <returns>文件名的合法性</returns>
        static public bool IsFolderNameValid(string path)
        {
            // Checks a single folder name, not a path, so any separator or drive colon makes it
            // invalid.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            // Rejects separators plus the wildcard, quote, angle-bracket and pipe characters;
            // control characters are not in this list.
            char[] invalidChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
            return path.IndexOfAny(invalidChars) < 0;
          
        }

        /// <summary>
        /// 记录日志并设置最后错误消息
        /// </summary>
        /// <param name="exception">需要记录的异常</param>
        static private void LogAndSetLastError(Exception exception)
        {
            // A null exception is ignored, so LastErrorMsg keeps its previous value in that case.
            if (exception == null)
            {
                return;
            }
            GenericLogger<ExceptionLogger>.RecordInfo(exception);
            LastErrorMsg = exception.Message;
        }

        /// <summary>
        /// Logs like LogAndSetLastError but leaves LastErrorMsg alone, for paths whose failures
        /// should not be reported to the caller.
        /// </summary>
        static private void Log(Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            GenericLogger<ExceptionLogger>.RecordInfo(exception);
        }

        /// <summary>
        /// A null rule, which happens when an entry is not a FileSystemAccessRule, never matches.
        /// </summary>
        static private bool IsMatchAccessRule(FileSystemAccessRule rule, SecurityIdentifier sid,
            FileSystemRights rights)
        {
            // 只需要检查是否具有everyone 完全控制权限，其他权限是不需要检查的
            if (rule == null || sid == null)
            {
                return false;
            }
            // IdentityReference compares by value, so a rule read back from an ACL matches a
            // freshly built SID; only identity and rights are compared, and rights must be equal
            // exactly, not merely include FullControl.
            bool result = rule.IdentityReference == sid  // IdentityReference包含SID
                && rule.FileSystemRights == rights;// 权限项
            return result;
        }

        /// <summary>
        /// Patches an existing directory so Everyone holds an inheritable FullControl rule,
        /// swallowing and logging its own errors; it writes a trace entry only when a change was
        /// needed and either failed or took at least LongOptTimeThreshold (2000 ms).
        /// </summary>
        static private void CheckAndFitDirectoryAccessControl(DirectoryInfo dir)
        {
            bool everyoneNeedModified = false;
            bool everyoneModified = false;
            bool useFitResult = false;

            long useSpend = 0;
            Stopwatch sw = null;
            try
            {
                if (dir == null)
                {
                    return;
                }
                sw = new Stopwatch();
                sw.Start();
                // The stopwatch starts before the ACL read so the logged time covers both the read
                // and any write.
                DirectorySecurity accessControl = dir.GetAccessControl();
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // 检查everyone是否已经含有完全控制权限
                FileSystemRights actualRights = FileSystemRights.FullControl;              
                // Asking for rules typed as SecurityIdentifier lets each entry be compared with
                // the Everyone SID directly; explicit and inherited rules are both searched.
                var rules = accessControl.GetAccessRules(true, true, EveryoneSid.GetType());
                foreach (AuthorizationRule item in rules)
                {
                    var rule = item as FileSystemAccessRule;
                    bool haveEveryoneRule = IsMatchAccessRule(rule, everyone, actualRights);
                    if (haveEveryoneRule)
                    {
                        everyoneModified = true;
                        break;
                    }
                }
                everyoneNeedModified = !everyoneModified;
                // Reached only when no matching rule was found; everyoneModified then records
                // whether ModifyAccessRule changed the security object, before the ACL is written
                // back.
                if (everyoneNeedModified)
                {
                    InheritanceFlags inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                    FileSystemAccessRule accessRule = new FileSystemAccessRule(
                     everyone, actualRights, inheritanceFlags, PropagationFlags.None, AccessControlType.Allow);
                    accessControl.ModifyAccessRule(AccessControlModification.Add, accessRule, out everyoneModified);
                    dir.SetAccessControl(accessControl);
                }
            }
            catch (ArgumentException ex)
            {
                Log(ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                Log(ex);
            }
            catch (PlatformNotSupportedException ex)
            {
                Log(ex);
            }
            catch (IOException ex)
            {
                Log(ex);
            }
            catch (SystemException ex)
            {
                Log(ex);
            }
            finally
            {
                // For a null directory the stopwatch was never made, so the elapsed time stays 0
                // and nothing is logged.
                if (sw != null)
                {
                    sw.Stop();
                    useSpend = sw.ElapsedMilliseconds;
                }
                // Example: a needed change that succeeded in 150 ms is not logged, one that
                // succeeded in 2300 ms is, and one whose change was not applied is logged
                // regardless of time.
                useFitResult = everyoneNeedModified && (useSpend >= LongOptTimeThreshold || !everyoneModified);
                GenericLogger<TraceLogger>.RecordInfoIf(useFitResult,
                    "FSOperator, fit directory {0} access, used {1} ms, modify access ok is {2}.", dir, useSpend, everyoneModified);
            }
            
        }

        /// <summary>
        /// 初始化非法字符表
        /// </summary>
        /// <returns>非法字符表</returns>
        static private SortedDictionary<string, string> InitInvalidCharsTable()
        {
            // Sorts Path.GetInvalidFileNameChars into two tables: separators and the drive colon
            // go to PathSeparatorChars, all others to the returned table.
            SortedDictionary<string, string> table = new SortedDictionary<string, string>();
            char[] invalidCharsInPath = Path.GetInvalidFileNameChars();
            CultureInfo provider = CultureInfo.InvariantCulture;
            foreach (char item in invalidCharsInPath)
            {
                // PathSeparatorChars is declared above InvalidPathChars, and static initializers
                // run in textual order, so it already exists when this runs during type
                // initialization.
                if (item != Path.DirectorySeparatorChar
                    && item != Path.AltDirectorySeparatorChar
                    && item != Path.VolumeSeparatorChar)
                {
                    // Each character maps to "0u" plus its code as three decimal digits, e.g. '*'
                    // (42) becomes "0u042"; a code of 1000 or more would give four digits.
                    table.Add(
                        new string(item, 1),
                        string.Format(provider, "0u{0:d3}", (int)item));
                    continue;
                }
                // Separators get the same "0u" code form but are kept apart so TransPath can leave
                // them in place while TransName replaces them.
                PathSeparatorChars.Add(
                    new string(item, 1),
                    string.Format(provider, "0u{0:d3}", (int)item));
            }

            return table;

        }

        /// <summary>
        /// 创建everyone对于文件的完全控制权的FileSecurity
        /// </summary>
        /// <returns>everyone对于文件的完全控制权的FileSecurity</returns>
        static private FileSecurity CreateEveryOneFileSecurity()
        {
            // Builds a descriptor holding only the Everyone file rule, used as the template for
            // files created by CreateFile.
            FileSecurity result = new FileSecurity();
            result.AddAccessRule(CreateEveryOneFileFullCtrlRule());
            return result;
        }

        /// <summary>
        /// 创建Everyone对文件的完全控制权规则
        /// </summary>
        /// <returns>Everyone对文件的完全控制权规则</returns>
        static private FileSystemAccessRule CreateEveryOneFileFullCtrlRule()
        {
            // This depends on EveryoneSid being initialized first, which holds because EveryoneSid
            // is declared above both fields that call here; the rule has no inheritance flags, as
            // it targets files.
            FileSystemAccessRule result = new FileSystemAccessRule(
            EveryoneSid, FileSystemRights.FullControl, AccessControlType.Allow);
            return result;
        }
       
        /// <summary>
        /// Returns true as soon as any rule, explicit or inherited, grants Everyone exactly
        /// FullControl; a rule with other rights, even a superset, does not count.
        /// </summary>
        static private bool HaveEveryoneFullctrlrule(FileSystemSecurity fss)
        {
            var rules = fss.GetAccessRules(true, true, EveryoneSid.GetType());
            foreach (AuthorizationRule rule in rules)
            {
                FileSystemAccessRule faRule = rule as FileSystemAccessRule;
                if (faRule != null
                    && faRule.IdentityReference == EveryoneSid
                    && faRule.FileSystemRights == FileSystemRights.FullControl)
                {
                    return true;
                }
            }
            return false;
        }        

        #endregion
    }
}

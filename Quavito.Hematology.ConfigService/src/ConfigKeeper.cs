/*
 * Keeps XML configuration files for a fixed table of config types, for named per-file configs and
 * for caller-given paths, caching each as an XmlDocument on a FileTypeItem and mapping it to and
 * from ConfigStoreDictionary trees. Most public members hold a cross-process named mutex that
 * Initializes creates, so Initializes must run first, and each lock is released by the thread that
 * took it. Loading repairs leftover .prep and .back files, moves unreadable files to rotating
 * .error slots and can create a file holding a Version element. Saving writes a .prep copy, moves
 * the current file to .back or deletes it, then renames the copy into place.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using Microsoft.Win32;

namespace Quavito.Hematology.ConfigService
{
    /// <summary>
    /// 策略函数：
    /// ConfigKeeper的初始化函数用Initializes首个原子函数语句.
    /// 因没有引入资源访问同步， 所以调用都应该在一个调度线程
    /// 执行到Remove关键词的函数将会删除相关文件， 这些函数包括:RemoveAll,RemoveConfigFile.
    /// 错误记录函数目前保留了10个： MaxErrorFileCount
    /// 
    /// 原子操作：
    /// XmlDoc的载入和存储
    /// </summary>
    public static class ConfigKeeper
    {
        /// <summary>
        /// "B"格式标识：{08f274be-f8dd-4e56-b706-0a0dd9f81faa}
        /// </summary>
        public const string GuidFmt = "B";
        
        /// <summary>
        /// Root element name written into, and required of, files opened by an explicit path;
        /// ReadFile refuses a file whose document element has a different name.
        /// </summary>
        private const string XmlRootNameCustomPath = "CstmRoot";
        /// <summary>
        /// Root element name of UserSetWithFileConfig files, used when such items are built from a
        /// file name during lookup, restore, split and load-all.
        /// </summary>
        private const string XmlRootNameWithFileName = "UserSetWithFileRoot";
        /// <summary>
        /// Name of the version element kept as a direct child of each root. New files get
        /// ConfigVersion there, backups carry it, and upgrades read it and then overwrite it with
        /// the target version.
        /// </summary>
        private const string VersionStr = "Version";       
        /// <summary>
        /// Attribute that marks an element as an array container. BuildXmlByArrayConfig sets it
        /// with an empty value, and ReadToConfigNode compares its presence with the expected node
        /// style to decide whether a subtree has to be rebuilt.
        /// </summary>
        private const string ArrayFlagName = "array";
        /// <summary>
        /// Suffix of quarantined unreadable files; SaveXmlToErrorFile names them as base name plus
        /// zero-padded slot number plus this suffix, e.g. UserSetConfig03.error.
        /// </summary>
        private const string ErrorFileSuffx = ".error";
        /// <summary>
        /// Extension that MakeFixedFileName appends when a name lacks it, and the search pattern
        /// LoadAllConfigFiles uses to find per-file configs in the user root.
        /// </summary>
        private const string ConfigFileSuffx = ".xml";
        /// <summary>
        /// Appended to the full file name, e.g. UserSetConfig.xml.prep; CoherenceSave writes the
        /// new content here first, so a crash during the write leaves the current file intact.
        /// </summary>
        private const string PrepFileSuffx = ".prep";
        /// <summary>
        /// Appended to the full file name, e.g. UserSetConfig.xml.back; it holds the previous
        /// content after a save with needBack, and LoadXml renames it back when the current file
        /// can't be read.
        /// </summary>
        private const string BackFileSuffx = ".back";

        /// <summary>
        /// Slot count for SaveXmlToErrorFile, which with 10 produces the two-digit slots 00 to 09;
        /// DeleteFileWithSure reuses it as its polling limit.
        /// </summary>
        private const int MaxErrorFileCount = 10;
        /// <summary>
        /// Fixed config types with their file names and root names. Lookups scan this array and
        /// take the first entry of a type, and the entries themselves carry the cached XmlDoc for
        /// their type, so clearing XmlDoc on them drops that cache. VersionManage passes false in
        /// the position where the path overloads pass !readOnly.
        /// </summary>
        private static readonly FileTypeItem[] FileItemMapDefaultTable = new FileTypeItem[]
        {
            new FileTypeItem(ConfigType.EnvironmentConfig, "EnvironmentConfig.xml",
                             "EvnRoot"),
            new FileTypeItem(ConfigType.VersionManage, "VersionManage.xml", 
                             "UpdateRoot", false),
            new FileTypeItem(ConfigType.UserSetConfig, "UserSetConfig.xml", 
                             "UserSetRoot"),
            new FileTypeItem(ConfigType.UILayoutConfig, "UILayoutConfig.xml", 
                             "UiSetRoot"),
            new FileTypeItem(ConfigType.DebugConfig, "DebugConfig.xml",
                             "UpdateRoot")
        };

        /// <summary>
        /// Guards only the Initializes overloads inside this process; file and document access is
        /// serialized by the named mutex instead.
        /// </summary>
        private static readonly object SyncObject = new object();       
        /// <summary>
        /// Built once when the class is initialized; grants the world SID full control and is
        /// applied by CreateAndSaveFile when it creates a file.
        /// </summary>
        private static readonly FileSecurity Everyonefsecurity
            = CreateFileSecurity();       
        /// <summary>
        /// Per-file config items keyed by lower-cased file name with .xml, e.g. panel.xml. LoadXml
        /// adds an item after a successful load, PrivateGetFileTypeItem hands it to later callers,
        /// and CleanMemoryCache, PrivateCleanAllCache and PrivateCleanCache drop entries.
        /// </summary>
        private static readonly Dictionary<string, FileTypeItem> FileItemMapCfgWithFileTable
            = new Dictionary<string, FileTypeItem>();

        /// <summary>
        /// Named mutex shared by every process that passes the same identity. It stays null until
        /// Initializes, and OperateMutx uses it directly, so locking members need Initializes to
        /// have run.
        /// </summary>
        private static Mutex xmldocMtx;
        /// <summary>
        /// Set by the first successful Initializes; StrIdentity formats it into the registry subkey
        /// and the mutex name.
        /// </summary>
        private static Guid identity = Guid.Empty;
        /// <summary>
        /// Copied from the target item's CanWrite before each load in the Get and Update paths.
        /// AddNode refuses to create elements while it is false, which keeps missing nodes from
        /// being added to documents of items that aren't writable.
        /// </summary>
        private static bool canAddNode = false;
        /// <summary>
        /// The item a Get call is working on; AddNode passes it as sender so OnXmlNodeChanged can
        /// mark that item dirty.
        /// </summary>
        private static FileTypeItem readingnewnodesender = null;
        /// <summary>
        /// Schema version given to Initializes; it is written into new files, the backup root and
        /// upgraded files.
        /// </summary>
        private static string configVersion = string.Empty;
        /// <summary>
        /// Filled lazily from the registry unless set; GetFilePath combines it with the names of
        /// items that aren't writable.
        /// </summary>
        private static string rootReadOnlyPath = string.Empty;
        /// <summary>
        /// Filled lazily from the registry unless set; root for writable items, for RemoveAll, for
        /// .error searches and for per-file discovery.
        /// </summary>
        private static string rootUserSetPath = string.Empty;
        /// <summary>
        /// Last exception seen, set by HandleInnerException and cleared at the start of most public
        /// members. CoherenceSave hands it to SaveFailedEvent subscribers, and LoadAllConfigFiles
        /// puts its message into the error text.
        /// </summary>
        private static Exception innerLastException = null;
        /// <summary>
        /// Registry view for HKLM access, e.g. Registry64 to read the 64-bit hive from a 32-bit
        /// process; set by the three-argument Initializes.
        /// </summary>
        private static RegistryView actualRegistryView = RegistryView.Default;
        
        /// <summary>
        /// 通知订阅者ConfigKeeper对象的UpdateConfigData行为成功后的操作行为
        /// </summary>
        public static event EventHandler<ConfigEventArgs> UpdateAction;

        /// <summary>
        /// 当写XML到文件时发生异常时的通知订阅者
        /// 订阅者可以取消保存.异常类型：共享冲突， 架构类型不符合， 文件IO异常。
        /// 通知方式是阻塞的，当订阅者返回后KM将会继续执行其他订阅者通知
        /// CancelSaveType.Default和CancelSaveType.Develop的操作是一样的， 一定不要
        /// 将CancelSaveType.Default直接当成CancelSaveType.Develop这样做可能造成无限try问题
        /// </summary>
        public static event EventHandler<SaveFailedEventArgs> SaveFailedEvent;

        /// <summary>
        /// Raised by AddNode after it appends an element. Get calls attach OnXmlNodeChanged for
        /// their duration, so reading a file that lacks nodes marks the item dirty and the
        /// filled-in nodes are saved before the call returns.
        /// </summary>
        private static event EventHandler<EventArgs> ReadAddNewNode;

        /// <summary>
        /// 设置ConfigKeeper的配置文件所存的目录，但不支持运行时刻修改，因它是不原子操作的。
        /// 设置目录应用于ConigType.EnvironmentConfig的配置读写所在目录.
        /// 当使用默认EnvironmentConfigRootPath值将会按照： {HKEY_LOCAL_MACHINE}\SOFTWARE\{08f274be-f8dd-4e56-b706-0a0dd9f81faa}\子键， 按照规则读取. 
        /// 规则：
        /// 1:如果是默认值或被设置，则从键值中读出.
        /// 2:否则从子键{08f274be-f8dd-4e56-b706-0a0dd9f81faa}\SystemConfig\ReadOnlyConfigRootPath默认读取
        /// 3:读出的字符串以目录分隔符分割， 并替换掉CPU架构类型和系统类型和系统字节数类型和操作系统类型标识字段.// CPU：{CPU}, CPU的类型（x86）
        /// // 系统： {SYSTEM}, 系统版本：（XP）
        /// // 系统字节数： {SYSBIT}, 系统的字节数类型（32）
        /// // 操作系统： {OS}, 操作系统类型（win）
        /// </summary>
        public static string ReadOnlyConfigRootPath
        {
            get
            {
                // Holds the named mutex while filling the cache so the registry is read by one
                // caller at a time. Members that already hold the mutex can read this property,
                // because the owning thread may wait on a Mutex again as long as each wait is
                // matched by a release.
                OperateMutx(true);
                try
                {                    
                    if (string.IsNullOrEmpty(rootReadOnlyPath))
                    {
                        // Reads the value named SystemConfig under HKLM\SOFTWARE\{identity}
                        // through actualRegistryView. A missing key throws from
                        // GetConfigPathByReg; a missing value yields null, which is returned and
                        // makes the next call read the registry again.
                        rootReadOnlyPath = GetConfigPathByReg("SOFTWARE\\" + StrIdentity, "SystemConfig");
                    }

                    return rootReadOnlyPath;
                }
                catch (Exception e)
                {
                    ConfigLogger.Error("ReadOnlyConfigRootPath:failed");
                    ConfigLogger.RecordInfo(e);

                    throw;
                }
                finally
                {
                    OperateMutx(false);
                }
            }
            set
            {
                OperateMutx(true);
                try
                {
                    // Null or empty is rejected; any other string is stored as given, without
                    // checking that the folder exists, and GetFilePath combines it with file names
                    // from then on.
                    if (string.IsNullOrEmpty(value))
                    {
                        ConfigLogger.Error("ReadOnlyConfigRootPath:set value is empty");
                        throw new ArgumentNullException("value");
                    }
                    else
                    {
                        rootReadOnlyPath = value;
                    }
                }
                finally
                {
                    OperateMutx(false);
                }
            }
        }

        //当使用默认UserConfigRootPath值将会按照： {HKEY_LOCAL_MACHINE}\SOFTWARE\{08f274be-f8dd-4e56-b706-0a0dd9f81faa}\UserConfig\UserConfigRootPath， 按照规则读取. 
        public static string UserConfigRootPath
        {
            get
            {                       
                OperateMutx(true);
                try
                {                    
                    if (string.IsNullOrEmpty(rootUserSetPath))
                    {
                        // Same lookup as the read-only root, but for the value named UserConfig.
                        rootUserSetPath = GetConfigPathByReg("SOFTWARE\\" + StrIdentity, "UserConfig");                                            
                    }

                    return rootUserSetPath;
                }
                catch (Exception e)
                {
                    ConfigLogger.Error("UserConfigRootPath:failed");
                    ConfigLogger.RecordInfo(e);

                    throw;
                }
                finally
                {
                    OperateMutx(false);
                }
            }
            set
            {
                OperateMutx(true);
                try
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        ConfigLogger.Error("UserConfigRootPath:set value is empty");
                        throw new ArgumentNullException("value");
                    }
                    else
                    {
                        rootUserSetPath = value;
                    }
                }
                finally
                {
                    OperateMutx(false);
                }            
            }
        }

        /// <summary>
        /// 配置的文件的版本表示
        /// </summary>
        public static string ConfigVersion
        {
            get
            {
                // While configVersion is empty this reads the Version element of the VersionManage
                // file through GetAppVerByConfig, which takes the mutex and can throw; a non-empty
                // result is kept for later calls.
                if (string.IsNullOrEmpty(configVersion))
                {
                    configVersion = GetAppVerByConfig(ConfigType.VersionManage);
                }
                
                return configVersion;
            }
        }

        /// <summary>
        /// 配置log相关的Tag和ConfigLogLevel
        /// </summary>
        public static IConfigLogger Logger
        {
            get
            {
                return ConfigLogger.Logger;
            }
            set
            {
                ConfigLogger.Logger = value;  
            }
        }


        /// <summary>
        /// Shared switch read by AddNode. Each Get and Update path assigns it from the item's
        /// CanWrite before loading, so its value belongs to the latest such call.
        /// </summary>
        internal static bool CanAddNode
        {
            get
            {
                return canAddNode;
            }
            set
            {
                canAddNode = value;
            }
        }

        internal static string StrIdentity
        {
            get
            {
                const string format = "B";
                // The B format gives 32 hex digits with hyphens inside braces, 38 characters in
                // all; this same text is used in the registry path and in the mutex name.
                return identity.ToString(format);
            }
        }

        /// <summary>
        /// 初始化函数，必须先被调用,如果Mutex创建失败将抛出异常.
        /// 如果成功后续应用程序将认为KM组件被初始化
        /// </summary>
        /// <param name="targetIdentity">程序的唯一ID,4字节以上</param>
        /// <param name="cfgVersion">配置的架构版本字符串</param>
        public static void Initializes(Guid targetIdentity, string cfgVersion)
        {
            // Both arguments are checked before the lock is taken, so a bad argument changes no
            // state.
            if (Guid.Empty == targetIdentity)
            {
                throw new ArgumentNullException("targetIdentity");
            }
            
            VersionNumber version = new VersionNumber(cfgVersion);
            if (!version.IsValid())
            {
                throw new ArgumentException("cfgVersion");
            }

            bool hasLock = false;
            try
            {
                // Enter with a ref flag sets hasLock only once the lock is held, so the finally
                // exits only what was entered.
                Monitor.Enter(SyncObject, ref hasLock);
                // True when the mutex exists and can be taken and released, so a repeated call
                // returns here and keeps the first identity and version. Only a missing or
                // disposed mutex leads to a new one.
                if (IsInitialized())
                {
                    return;
                }
                
                // Identity is stored before InitNamedMutex because the mutex name is built from
                // StrIdentity.
                identity = targetIdentity;
                configVersion = cfgVersion;

                // Creates the named mutex, or opens it when another process has already made it,
                // and publishes it to readers of xmldocMtx.
                Interlocked.Exchange(ref xmldocMtx, InitNamedMutex());
                if (null == xmldocMtx)
                {
                    throw new InvalidOperationException();
                }
            }
            finally
            {
                if (hasLock)
                {
                    Monitor.Exit(SyncObject);
                }
            }
        }

        /// <summary>
        /// 初始化函数,如果Mutex创建失败将抛出异常.
        /// 如果成功后续应用程序将认为KM组件被初始化
        /// </summary>
        /// <param name="targetIdentity">程序的唯一ID,4字节以上</param>
        /// <param name="cfgVersion">配置的架构版本字符串</param>
        /// <param name="registryView">操作注册表所用的访问顺序</param>
        public static void Initializes(Guid targetIdentity, string cfgVersion,
                                       RegistryView registryView = RegistryView.Default)
        {
            // A call with two arguments binds to the other overload, since C# prefers the
            // candidate that needs no default arguments, so this body runs only when a view is
            // passed. The view is stored even when the other overload returned early as already
            // initialized; roots already cached keep the value read with the old view.
            Initializes(targetIdentity, cfgVersion);

            bool hasLock = false;
            try
            {
                Monitor.Enter(SyncObject, ref hasLock);
                actualRegistryView = registryView;
            }
            finally
            {
                if (hasLock)
                {
                    Monitor.Exit(SyncObject);
                }
            }
        
        }

        /// <summary>
        /// 创建文件的路径文件目录，包括自己.如果文件已经存在不会引发异常
        /// </summary>
        /// <param name="path">目标文件</param>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static bool CreateFileDir(string path)
        {
            // Creates the parent folder of path, not path itself: for C:\cfg\a.xml it makes C:\cfg
            // together with missing ancestors. A new folder gets a world full-control rule
            // inherited by subfolders and files; an existing folder has the rule merged into its
            // ACL. Returns true at once when path names an existing file, and any failure is
            // rethrown after being recorded.
            OperateMutx(true);
            bool isok = false;
            try
            {
                CleanInnerException();

                if (File.Exists(path))
                {
                    isok =  true;
                    return true;
                }

                //转换到目录
                DirectoryInfo dirinfo = Directory.GetParent(path);
                SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                //continer_inherit表示子目录可继续, 表示子文件可继续
                InheritanceFlags f = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                //propagation_none表示文件可全权操作
                FileSystemAccessRule fsar = new FileSystemAccessRule(securityIdentifier,
                                                                     FileSystemRights.FullControl,
                                                                     f,
                                                                     PropagationFlags.None,
                                                                     AccessControlType.Allow);
                if (!dirinfo.Exists)
                {
                    DirectorySecurity ds = new DirectorySecurity();
                    ds.AddAccessRule(fsar);
                    dirinfo.Create(ds);
                }
                else
                {
                    //以防万一使用相同的文件访问规则.
                    DirectorySecurity ds = dirinfo.GetAccessControl();
                    bool changed = false;

                    // Add merges the rule into existing entries; changed false is only logged, and
                    // the method still reports success.
                    ds.ModifyAccessRule(AccessControlModification.Add, fsar, out changed);
                    dirinfo.SetAccessControl(ds);
                    if (!changed)
                    {
                        ConfigLogger.Error("ModifyAccessRule failed! Path:" + path);
                    }
                }

                isok = true;
                return true;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("CreateFileDir is failed for {0}!",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isok, "CreateFileDir is failed!");

            }

        }

        /// <summary>
        /// Marked obsolete as an error, so code calling it doesn't compile. The body builds a new
        /// document with the item's root and a Version element and writes it through the save path,
        /// where an existing file is moved to .back.
        /// </summary>
        [Obsolete("此函数后续不再维护，请使用者调整实现.", true)] 
        /// <summary>
        /// 用于创建单个UserSetConfig文件， 如果文件已经存在则

        /// 抛出异常。调用Remove关键词的函数将会删除相关文件
        /// </summary>
        /// <param name="fileinfo">创建的文件节点记录项</param>
        /// <returns>返回成功与否标志</returns>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static bool CreateUserConfigFile(FileTypeItem fileinfo)
        {
            if (null == fileinfo)
            {
                ConfigLogger.Warning("CreateUserConfigFile: fileinfo is null");
                return false;
            }

            if (!fileinfo.CanWrite)
            {
                ConfigLogger.Warning("CreateUserConfigFile: config can't write!");
                return false;
            }

            bool isok = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();

                ConfigLogger.Trace(fileinfo, "CreateUserConfigFile: begin!");
                isok = PrivateCreateUserConfigFile(fileinfo);
                
                return isok;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("CreateUserConfigFile:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isok, "CreateUserConfigFile failed");
                ConfigLogger.Trace(fileinfo, "CreateUserConfigFile: end!");
            }
        }


        /// <summary>
        ///用于创建XmlConfigFile文件， 必须保证XmlDoc存在
        /// </summary>
        /// <param name="fileinfo">创建的文件节点记录项</param>
        /// <returns>返回成功与否标志</returns>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static bool CreateFileByXmlDoc(FileTypeItem fileinfo)
        {
            // Writes the item's cached document to its file through CoherenceSave, keeping it
            // cached on success; returns false when the item isn't writable or holds no document.
            if (null == fileinfo)
            {
                ConfigLogger.Warning("CreateFileByXmlDoc failed, fileinfo is null");
                return false;
            }

            bool isok = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();

                ConfigLogger.Trace(fileinfo, "CreateFileByXmlDoc:begin!");
                isok = PrivateCreateFileByXmlDoc(fileinfo);

                return isok;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("CreateFileByXmlDoc:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isok, "CreateFileByXmlDoc failed");
                ConfigLogger.Trace(fileinfo, "CreateFileByXmlDoc:end!");
            }
        }

        /// <summary>
        /// 删除ConfigKeeper所在目录的所有文件，危险的函数， 其他函数应防止直接调用.
        /// </summary>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static void RemoveAll()
        {
            // Drops all cached documents first: LoadXml rebuilds a missing file from a cached
            // document, so a cache left in place would bring deleted files back on the next read.
            // Then deletes each file directly in the user root, including .prep, .back and .error
            // files.
            bool isok = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();

                ConfigLogger.Warning("RemoveAll:begin!");
                PrivateCleanAllCache();

                if (!Directory.Exists(UserConfigRootPath))
                {
                    isok = true;
                    return;
                }

                // GetFiles returns full paths of files in this folder only; subfolders are left
                // alone.
                var pathfiles = Directory.GetFiles(UserConfigRootPath); //只查自己，不查根目录
                if ((null == pathfiles) || (0 >= pathfiles.Length))
                {
                    isok = true;
                    return;
                }

                bool delret = true;
                
                isok = true;
                string path = string.Empty;
                foreach (var pathfile in pathfiles)
                {
                    // Path.Combine returns its second argument when that is rooted, so path is the
                    // same full path GetFiles returned.
                    path = Path.Combine(UserConfigRootPath, pathfile);
                    // File.Delete throws for a file held open by another handle; such an exception
                    // leaves the loop through the catch below, and later files stay in place.
                    delret = DeleteFileWithSure(path);
                    ConfigLogger.Error(!delret,
                                             "RemoveAll: delete file failed {0}",
                                             path);
                    // Accumulates with AND, so one failed delete makes the result false while the
                    // loop goes on to the remaining files.
                    isok = isok && delret ? true : false; //只要一个fail， 结果都认为fail
                }
            }
            catch (Exception e)
            {
                ConfigLogger.Error("RemoveAll:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Warning("RemoveAll:end, successful is {0}!", isok);
            }
        }

        /// <summary>
        /// 删除配置文件， 这对于ConfigType.EnvironmentConfig类型是非法的
        /// </summary>
        /// <param name="type"></param>
        /// <param name="cleanCache">删除文件后是否清除内存XML缓存</param>
        /// <param name="fileName">only for ConfigWithFile</param>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static bool RemoveConfigFile(ConfigType type, 
                                            bool cleanCache, 
                                            string fileName)
        {
            // Deletes the file of a fixed type, or of a per-file config when type is
            // UserSetWithFileConfig and fileName names it, together with its .prep, .back and
            // matching .error files.
            bool isok = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();

                ConfigLogger.Warning("RemoveConfigFile:begin!");

                // For fixed types fileName is ignored; for per-file configs it is normalized to
                // end in .xml, and the names of default files or names with invalid characters
                // give null.
                var fileitem = PrivateGetFileTypeItem(type, fileName);                   
                if (null == fileitem)  //null时所有返回false,保证上层出错处理统一
                {
                    ConfigLogger.Warning("RemoveConfigFile: it's failed,fileItem is null, type is {0}, fileName is {1}!", type, fileName);
                    return isok;
                }

                // Without cleanCache a cached document survives, and LoadXml would later rebuild
                // the deleted file from it.
                if (cleanCache)
                {
                    PrivateCleanCache(fileitem.FileName);
                }

                // No user root folder means there is nothing to delete, which counts as success.
                if (!Directory.Exists(UserConfigRootPath))
                {
                    return true;
                }

                string path = GetFilePath(fileitem);
                // Stops at the first failed delete, in the order .error files, .prep, .back, then
                // the file itself.
                isok = PrivateRemoveConfigFile(path);

                return isok;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("RemoveConfigFile:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Warning("RemoveConfigFile:end, successful is {0}, type is {1},cleanCache is {2}, fileName is {3}!", isok, type, cleanCache, fileName);

            }
        }

        /// <summary>
        /// 删除配置文件， 这对于ConfigType.EnvironmentConfig类型是非法的
        /// </summary>
        /// <param name="path">如果相对路径将根于exe所在目录</param>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static bool RemoveConfigFile(string path)
        {
            // Deletes the file at path with its .prep and .back siblings and the .error files of
            // that base name in the user root. The cache is cleared only when path resolves to the
            // same full path as a file of that name directly under UserConfigRootPath.
            bool isok = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();

                ConfigLogger.Warning("RemoveConfigFile:begin!");

                // Empty when path ends with a separator, in which case nothing is deleted.
                string filename = Path.GetFileName(path); // length can not > 255
                if (string.IsNullOrEmpty(filename))
                {
                    ConfigLogger.Error("RemoveConfigFile:there is no filename!");                  
                    return false;
                }       

                // GetFullPath resolves a relative path against the process's current directory;
                // the comparison ignores case, so C:\Cfg\A.xml and c:\cfg\a.XML match.
                string path1 = Path.GetFullPath(path);                
                string path2 = Path.Combine(UserConfigRootPath, filename);
                path2 = Path.GetFullPath(path2);

                if (string.Compare(path2, path1, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    PrivateCleanCache(filename);
                }

                // A missing folder means there is nothing to delete and counts as success.
                if (!Directory.Exists(Path.GetDirectoryName(path1)))
                {
                    return true;
                }

                isok = PrivateRemoveConfigFile(path);
                
                return isok;
            }
            catch (UnauthorizedAccessException e)
            {
                ConfigLogger.Error("RemoveConfigFile:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                return false;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("RemoveConfigFile:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Warning("RemoveConfigFile:end, successful is {0}, path is {1}!", isok, path);

            }
        }
        
        /// <summary>
        /// 清除已经载入到ConfigKeeper XmlDocument缓存, 如果文件的obj未dispose
        /// 则调用本函数可能会引发异常
        /// </summary>
        /// <param name="filetype"></param>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static void CleanMemoryCache(ConfigType filetype)
        {
            // Drops cached documents so the next read goes to disk. For UserSetWithFileConfig each
            // registered per-file item loses its document and the registry is emptied; for other
            // types only the table entry's document is dropped. Unsaved changes in a dropped
            // document are lost.
            OperateMutx(true);
            try
            {
                ConfigLogger.Warning("CleanMemoryCache begin, filetype is {0}", filetype);
                if (ConfigType.UserSetWithFileConfig == filetype)
                {
                    foreach (var withfileItem in FileItemMapCfgWithFileTable.Values)
                    {
                        if ((null != withfileItem) && (null != withfileItem.XmlDoc))
                        {
                            withfileItem.XmlDoc.NodeChanged -= OnXmlNodeChanged;
                            withfileItem.XmlDoc = null;                                                                                   
                        }
                    }

                    FileItemMapCfgWithFileTable.Clear();
                }
                else
                {
                    // A type missing from the table is logged, and the method returns without
                    // throwing.
                    var fileitem = PrivateGetFileTypeItem(filetype);
                    if (null == fileitem)
                    {
                        ConfigLogger.Error("CleanMemoryCache failed, fileitem is null, type is {0}", filetype);
                        return;
                    }

                    if (null != fileitem.XmlDoc)
                    {
                        fileitem.XmlDoc.NodeChanged -= OnXmlNodeChanged;
                        fileitem.XmlDoc = null;
                    }
                }
            }
            catch (Exception e)
            {
                ConfigLogger.Error("CleanMemoryCache:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Warning("CleanMemoryCache end, filetype is {0}", filetype);
            }
        }

        /// <summary>
        /// 备份当前的配置集，有备份目录和文件名构成，带文件的配置集也需要备份
        /// 目录的概念在此是无效的.
        /// </summary>
        /// <param name="backupPath">被备份目录(建议以.km作为扩展名)，用"\"或者"/"或者"\\"分割</param>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static bool BackupConfig(string backupPath)
        {
            // Writes one XML file holding each writable config as escaped text: a BackupRoot with
            // a Version child and one File element per config carrying ConfigType and
            // ConfigFileName attributes. GetAllConfigFiles first loads the default writable files
            // from disk, creating missing ones, and the per-file configs found in the user root.
            bool isok = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();
                ConfigLogger.Trace(ConfigLogLevel.TraceDefault, "BackupConfig:begin.");

                // Ensures the folder of backupPath exists; when backupPath already names a file it
                // returns true, and Save below overwrites that file.
                if (!CreateFileDir(backupPath))
                {
                    return isok;
                }

                XmlDocument xdoc = new XmlDocument();
                XmlDeclaration dcn = xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xdoc.AppendChild(dcn);
                XmlElement root = xdoc.CreateElement("BackupRoot");
                xdoc.AppendChild(root);
                XmlElement versionNode = xdoc.CreateElement(VersionStr);
                versionNode.InnerText = ConfigVersion;
                root.AppendChild(versionNode);

                List<FileTypeItem> items = null;
                VersionNumber ver = null;
                string error = string.Empty;
                
                // Fails when any file can't be loaded or has a Version that doesn't parse, and
                // then nothing is written.
                if (!GetAllConfigFiles(out items, out ver, out error))
                {
                    return isok;
                }

                XmlDocument cardoc = null;

                foreach (var item in items)
                {
                    if (item.CanWrite)
                    {
                        cardoc = item.XmlDoc;
                        XmlElement mainlynode = xdoc.CreateElement("File");
                        mainlynode.SetAttribute("ConfigType", item.FileType.ToString());
                        mainlynode.SetAttribute("ConfigFileName", item.FileName);
                        // OuterXml becomes element text, so it is stored escaped, e.g.
                        // <UserSetRoot> as &lt;UserSetRoot&gt;; RestoreConfig reads InnerText and
                        // parses it back.
                        mainlynode.InnerText = cardoc.OuterXml; //多一个本地目录标志，但无妨
                        root.AppendChild(mainlynode);
                    }
                }

                xdoc.Save(backupPath);
                isok = true;
                return isok;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("BackupConfig:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                const int tempLevel = (int)ConfigLogLevel.TraceDefault;
                ConfigLogger.Trace((ConfigLogLevel)tempLevel,
                                   "BackupConfig:end, isOK is {0}.",
                                   isok);
            }
        }

        /// <summary>
        /// 通过备份文件还原配置集
        /// </summary>
        /// <param name="backupPath"> </param>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static bool RestoreConfig(string backupPath)
        {
            bool isOk = false;
            // Checked before the mutex, so a missing backup returns false without touching any
            // state.
            if (!File.Exists(backupPath))
            {
                ConfigLogger.Warning("RestoreConfig:file is not exist, backupPath is {0}.", backupPath);
                return isOk;
            }

            OperateMutx(true);
            try
            {
                CleanInnerException();
                ConfigLogger.Trace(ConfigLogLevel.TraceDefault, "RestoreConfig:begin.");

                XmlDocument xdoc = new XmlDocument();
                // Every File entry is parsed and assigned before any file is written, so a
                // malformed entry throws before the disk changes.
                xdoc.Load(backupPath);

                XmlElement rootNode = xdoc.DocumentElement;
                var cardocs = GetElementsByName(rootNode, "File");

                List<FileTypeItem> items = new List<FileTypeItem>();
                foreach(var cardoc in cardocs)
                {
                    XmlDocument newereadXmlDoc = new XmlDocument();
                    newereadXmlDoc.LoadXml(cardoc.InnerText);
                    // Enum.Parse throws for a name that isn't a ConfigType member, which aborts
                    // the whole restore.
                    var type = (ConfigType)Enum.Parse(typeof(ConfigType), cardoc.GetAttribute("ConfigType"));
                    var configWithFileName = cardoc.GetAttribute("ConfigFileName");

                    // Fixed types reuse the shared table entry, so its cached document is
                    // replaced. For UserSetWithFileConfig this lookup passes an empty name and
                    // gets null, and a fresh item is built from the saved file name instead.
                    FileTypeItem fileitem = PrivateGetFileTypeItem(type);
                    if (null != fileitem)
                    {
                        items.Add(fileitem);
                    }
                    else
                    {
                        if (type == ConfigType.UserSetWithFileConfig)
                        {
                            fileitem = new FileTypeItem(type, 
                                                        configWithFileName,
                                                         XmlRootNameWithFileName);
                            items.Add(fileitem);
                        }
                    }

                    if (null != fileitem)
                    {
                       fileitem.XmlDoc = newereadXmlDoc;
                    }
                }

                // Removes stale .prep and .back files first, so CoherenceSave's move and rename
                // steps don't meet leftovers.
                PrivateCleanPrepAndBack(items);
                // Saves with needBack false, so each current file is deleted instead of kept as
                // .back; a failure on one file doesn't stop the others but makes the result false.
                isOk = WriteConfigToFiles(items);

                return isOk;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("RestoreConfig:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                const int tempLevel = (int)ConfigLogLevel.TraceDefault;
                ConfigLogger.Trace((ConfigLogLevel)tempLevel,
                                   "RestoreConfig:ready to clean, isOK is {0}.",
                                   isOk);
                // Drops every cached document, including the ones just assigned, so later reads
                // load the restored files; this happens before the mutex is released.
                PrivateCleanAllCache();
                OperateMutx(false);
                ConfigLogger.Trace((ConfigLogLevel)tempLevel,
                                   "RestoreConfig:end, isOK is {0}.",
                                    isOk);
            }
        }

        /// <summary>
        /// Obsolete as an error. Encrypts the whole document element of a type's file with the RSA
        /// key in the named key container and saves the result to savepath; the config file itself
        /// stays unencrypted.
        /// </summary>
        [Obsolete("此函数后续不再维护，请使用者调整实现.", true)]
        /// <summary>
        /// 指定文件的一段加密，这段必须有根节点XmlDocument.DocumentElement
        /// </summary>
        /// <param name="type"></param>
        /// <param name="key">保存到can中的公钥和私钥的容器名</param>
        /// <param name="savepath">加密后的文件路径</param>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        /// <returns></returns>
        public static bool EncryptConfig(ConfigType type,
                                         string key,
                                         string savepath)
        {
            bool isOk = false;
            FileTypeItem fileItem = PrivateGetFileTypeItem(type);
            if (null == fileItem)
            {
                ConfigLogger.Warning(
                    "EncryptConfig failed, fileItem is null, type is {0}, savepath is {1}", 
                    type,
                    savepath);
                return isOk;
            }
            OperateMutx(true);

            try
            {
                CleanInnerException();
                const int tempLevel = (int)ConfigLogLevel.TraceDefault;
                ConfigLogger.Trace((ConfigLogLevel)tempLevel,
                                   "EncryptConfig:begin, type is {0}, savepath is {1}",
                                   type,
                                   savepath);
                if (!LoadXml(fileItem))
                {
                    return isOk;
                }

                var xdoc = fileItem.XmlDoc;

                // 防止任何处理导致的isDirty标志
                fileItem.DocIsDirty = false;                
                // With the dirty flag cleared SaveXml writes nothing, but resetDocAfterSave true
                // drops the item's cached document. xdoc still refers to it, so the encryption
                // changes only this detached document, and the next load re-reads the plain file.
                SaveXml(fileItem, true);
                
                XmlElement root = xdoc.DocumentElement;

                //CspParameters是密匙对保存到某个特定文件中去 或者保
                //存在特定的系统的RSA CryptoServiceProvider 类说白了就是存储信息．这里
                //只需要在公钥密钥对容器上保存信息．
                CspParameters cspParams = new CspParameters();
                // RSACryptoServiceProvider with these parameters opens the RSA key pair stored in
                // the container of that name, or creates and stores one when the container is new.
                cspParams.KeyContainerName = key;

                using (RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider(cspParams))
                {
                    EncryptedXml eXml = new EncryptedXml(xdoc);
                    eXml.AddKeyNameMapping(key, rsaKey); //用密钥对容器的信息加密
                    // Encrypt generates a symmetric session key, encrypts the root's outer XML
                    // with it, wraps the session key with the RSA key mapped to this name and
                    // records the name in the key info.
                    EncryptedData eData = eXml.Encrypt(root, key);//EncryptedData容器含加密后的信息
                    // false replaces the whole element, not only its content, so the saved file's
                    // root is the EncryptedData element.
                    EncryptedXml.ReplaceElement(root, eData, false);
                }

                // savepath names a file, so CreateFileDir creates its parent folder.
                if (!Directory.Exists(savepath))
                {
                    CreateFileDir(savepath);
                }

                xdoc.Save(savepath);

                isOk = true;
                return isOk;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("EncryptConfig:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                const int tempLevel = (int)ConfigLogLevel.TraceDefault;
                ConfigLogger.Trace((ConfigLogLevel)tempLevel,
                                   "EncryptConfig:end, type is {0}, savepath is {1}, isOK is {2}",
                                   type,
                                   savepath,
                                   isOk);
            }
        }

        /// <summary>
        /// Obsolete as an error. Loads srcpath, decrypts its EncryptedData elements with the RSA
        /// key from the named container and saves the plain document to savepath.
        /// </summary>
        [Obsolete("此函数后续不再维护，请使用者调整实现.", true)]
        /// <summary>
        /// 指定文件的解密
        /// </summary>
        /// <param name="srcpath">解密前的文件路径</param>
        /// <param name="key">保存到can中的公钥和私钥的容器名</param>
        /// <param name="savepath">解密后的文件路径</param>
        /// <returns></returns>
        public static bool DecryptConfig(string srcpath,
                                         string key, 
                                         string savepath)
        {
            bool isOk = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();
                const int tempLevel = (int)ConfigLogLevel.TraceDefault;
                ConfigLogger.Trace((ConfigLogLevel)tempLevel,
                                   "DecryptConfig:begin, srcpath is {0}, savepath is {1}",
                                   srcpath,
                                   savepath);
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(srcpath);
                
                CspParameters cspParams = new CspParameters();
                cspParams.KeyContainerName = key;

                using (RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider(cspParams))
                {
                    EncryptedXml eXml = new EncryptedXml(xdoc);
                    eXml.AddKeyNameMapping(key, rsaKey);
                    // DecryptDocument finds each EncryptedData element, unwraps its session key
                    // through the key-name mapping and replaces the element with the decrypted
                    // XML.
                    eXml.DecryptDocument();
                }

                if (!Directory.Exists(savepath))
                {
                    CreateFileDir(savepath);
                }

                xdoc.Save(savepath);

                isOk = true;
                return isOk;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("DecryptConfig:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                PrivateCleanAllCache();
                OperateMutx(false);
                const int tempLevel = (int)ConfigLogLevel.TraceDefault;
                ConfigLogger.Trace((ConfigLogLevel)tempLevel,
                                   "DecryptConfig:end, successful is {0}, srcpath is {1}, savepath is {2}",
                                   isOk,
                                   srcpath,
                                   savepath);
            }
        }

        /// <summary>
        /// Obsolete as an error. Returns the shared table entry itself for a fixed type, or null;
        /// changes made through it affect what the keeper caches and how it resolves paths.
        /// </summary>
        [Obsolete("此函数无法保证UserSetWithFileConfig类型的正确性，不再支持使用.", true)]
        /// <summary>
        /// 获取不能写的ConfigKeeper内的FilTypeItem， 不支持colone， 不能取出进行设置
        /// </summary>
        /// <param name="type">可以设置Config.ReadOnly为false,但给UserSetConfig类型设置没有意义,因PsKm创建的文件都是可写的，且大部分函数对ReadOnly的类型都不能用</param>
        public static FileTypeItem GetFileTypeItem(ConfigType type)
        {
            FileTypeItem item = null;
            foreach (FileTypeItem it in FileItemMapDefaultTable)
            {
                if (type == it.FileType)
                {
                    item = it;
                    break;
                }
            }

            return item;
        }

        /// <summary>
        /// 把指定类型的config文件读出数据映射到IConfigData对象中，只适用于文件不需指定名字的ConfigType,否则将出错
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        public static bool GetConfigData(ConfigType type, IConfigData data)
        {
            // Fills data from its template element in a fixed type's file. The file is loaded or
            // created, a missing template element is built from data's current values, and
            // subtrees whose shape doesn't match the store are rebuilt; additions made while
            // reading mark the item dirty and are saved before returning. Data implementing
            // IConfigDataWithFile is routed to its own per-file config.
            bool isok = false;
            if ((null == data))
            {
                ConfigLogger.Error("GetConfigData failed, type is {0}, data is {1}", type, data);
                return isok;
            }

            if (string.IsNullOrEmpty(data.TemplateName))
            {
                ConfigLogger.Error("GetConfigData failed, type is {0}, data.TemplateName is {1}", type, data.TemplateName);
                return isok;
            }

            var store = data.ToStoreObject();
            if (null == store)
            {
                ConfigLogger.Error("GetConfigData failed, type is {0}, data.TemplateName is {1}, nodes is null", type, data.TemplateName);
                return false;
            }

            // Null for a type missing from the table, for UserSetWithFileConfig with data that
            // doesn't name a file, and for a per-file name that is invalid or belongs to a default
            // file.
            var fileitem = PrivateGetFileTypeItem(type, data);            
            if (null == fileitem)
            {
                ConfigLogger.Error("GetConfigData failed, fileItem is null, type is {0}, data is {1}", type, data.TemplateName);
                return false;
            }

            OperateMutx(true);
            try
            {
                CleanInnerException();
                CanAddNode = fileitem.CanWrite;

                // May create the file when it is missing and the item is writable.
                if (!LoadXml(fileitem))
                {
                    ConfigLogger.Trace(fileitem,
                                       "GetConfigData:LoadXml failed, fileItem is null, type is {0}, data is {1}",
                                        type, data.TemplateName);
                    return false;
                }

                // From here until the finally detaches, AddNode marks this item dirty.
                AttachAddingNewNodeEvent(fileitem);

                XmlDocument xdoc = fileitem.XmlDoc;
                // The indexer returns the first direct child with that name; EncodeName escapes
                // characters that aren't allowed in names, e.g. My Set becomes My_x0020_Set.
                XmlElement mainnode = xdoc.DocumentElement[XmlConvert.EncodeName(data.TemplateName)];
                if (null == mainnode)
                {
                    // No template element: it is built from the store, so data keeps the values it
                    // had and ToConfigObject isn't called.
                    isok = BuildXmlByConfigNode(xdoc.DocumentElement,
                                                data.TemplateName,
                                                new ConfigNode(store));
                }
                else
                {
                    // Reads existing values into the store, rebuilding mismatched parts from it;
                    // the values are copied back into data only when reading succeeded.
                    isok = ReadToConfigNode(mainnode, store);

                    isok = isok ? data.ToConfigObject(store) : false;                    
                }

                // A failed read that already changed the document drops the cache instead of
                // saving a half-built tree.
                if (!isok && fileitem.DocIsDirty)
                {
                    fileitem.XmlDoc = null;
                    fileitem.DocIsDirty = false;
                    ConfigLogger.Error("GetConfigData:doc is dirty but is not ok, type is {0}, data.TemplateName is {1}", type, data.TemplateName);
                    return isok;
                }

                if (fileitem.DocIsDirty)
                {
                    ConfigLogger.Error("GetConfigData: data is {0}, type is {1}, adjust nodes", data.TemplateName, fileitem.FileType);
                }


                // Writes only when the item is dirty. With isok false the resetDocAfterSave
                // argument drops the cache even after a successful write, and a failed save drops
                // it as well.
                bool svedev = SaveXml(fileitem, !isok);
                isok = (svedev && isok) ? true : false;
                
                return isok;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("GetConfigData:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                // Detached in the finally, so a failed or throwing call doesn't leave the handler
                // or the sender in place.
                DetachAddingNewNodeEvent();
                OperateMutx(false);
                ConfigLogger.Error(!isok, "GetConfigData: failed, type is {0}, data.TemplateName is {1}", type, data.TemplateName);
            }
        }

        /// <summary>
        /// 把指定类型的config文件载入对象config文件， 如果不存在将抛出异常，只适用于文件不需指定名字的ConfigType,否则将出错
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        public static bool UpdateConfigData(ConfigType type, IConfigData data)
        {
            // Writes data's store into its template element of a writable file: an existing
            // element is emptied and rebuilt, a missing one is built, and the document is saved
            // with a .back copy of the previous file. UpdateAction is raised only after a
            // successful save.
            bool isok = false;
            if ((null == data))
            {
                ConfigLogger.Error("UpdateConfigData failed, type is {0}, data is {1}", type, data);
                return isok;
            }

            if (string.IsNullOrEmpty(data.TemplateName))
            {
                ConfigLogger.Error("UpdateConfigData failed, type is {0}, data.TemplateName is {1}", type, data.TemplateName);
                return isok;
            }

            var fileitem = PrivateGetFileTypeItem(type, data);
            if (null == fileitem)
            {
                ConfigLogger.Error("UpdateConfigData failed, fileItem is null, type is {0}, data is {1}", type, data.TemplateName);
                return isok;
            }

            if (!fileitem.CanWrite)
            {
                ConfigLogger.Error("UpdateConfigData failed, fileItem is readonly, type is {0}, data.TemplateName is {1}", type, data.TemplateName);
                return isok;
            }

            // A null store counts as nothing to write: it returns true without loading, saving or
            // raising UpdateAction.
            var store = data.ToStoreObject();
            if (null == store)
            {
                ConfigLogger.Error("UpdateConfigData finish, nodes is null, type is {0}, data is {1}", type, data.TemplateName);
                return true;
            }
            
            OperateMutx(true);
            try
            {
                CleanInnerException();
                
                ConfigLogger.Trace(fileitem, "UpdateConfigData:begin, type is {0}, data is {1}", type, data.TemplateName);
                //允许同时写的文件才可以允许添加节点， 不允许写的文件添加节点应该报错
                CanAddNode = fileitem.CanWrite;
                if (!LoadXml(fileitem))
                {
                    ConfigLogger.Error("UpdateConfigData:LoadXml failed, fileItem is null, type is {0}, data is {1}", type, data.TemplateName);
                    return isok;
                }

                // PrivateGetElement splits on '/', so a template name holding a slash is looked up
                // as a nested path, unlike the indexer lookup in GetConfigData.
                XmlElement mainnode = PrivateGetElement(fileitem.XmlDoc, data.TemplateName) as XmlElement;
                if (null != mainnode)
                {
                    // UpdateToConfigDoc first removes each child and attribute of the element, so
                    // elements under it that the store doesn't describe are dropped.
                    isok = UpdateToConfigDoc(mainnode, store);
                }
                else
                {
                    isok = BuildXmlByConfigNode(fileitem.XmlDoc.DocumentElement,
                                                data.TemplateName,
                                                new ConfigNode(store));
                }

                // A failed rebuild leaves a partly cleared element, so the cached document is
                // dropped and the file stays as it was.
                if (!isok)
                {
                    fileitem.XmlDoc = null;
                    fileitem.DocIsDirty = false;
                    ConfigLogger.Error("UpdateConfigData:doc is dirty but is not ok, type is {0}, data.TemplateName is {1}", type, data.TemplateName);
                    return isok;
                }
                
                // Set by hand because this path doesn't attach the node-added event, and SaveXml
                // skips writing unless the flag is set.
                fileitem.DocIsDirty = isok;
                bool svedev = SaveXml(fileitem);
                isok = (svedev && isok) ? true : false;                
            }
            catch (Exception e)
            {
                ConfigLogger.Error("UpdateConfigData:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isok, "UpdateConfigData: failed, type is {0}, data is {1}", type, data.TemplateName);
                ConfigLogger.Trace(fileitem, "UpdateConfigData: end, type is {0}, data is {1}", type, data.TemplateName);
            }

            // Raised after the finally has released the mutex, so subscribers run without holding
            // it.
            if (isok)
            {
                RaiseUpdateAction(new ConfigEventArgs(type, data));
            }

            return isok;
        }

        /// <summary>
        /// 和GetConfigData(ConfigType type, IConfigData data)功能类似
        /// 不过此方案提供对User类型的配置集以文件指定的方案的支持.
        /// 如果文件不存在将创建文件， 当类型ConfigType.VersionManage时应用UpdateConfigData
        /// </summary>
        /// <param name="path">绝对或者a相对路径， 如果目录不存在将会创建</param>
        /// <param name="data">数据对象</param>
        /// <returns></returns>
        public static bool GetConfigData(string path, IConfigData data)
        {
            // readOnly false here, so a missing file is created.
            return GetConfigData(path, data, false);
        }

        /// <summary>
        /// 和GetConfigData(ConfigType type, IConfigData data)功能类似
        /// 不过此方案提供对User类型的配置集以文件指定的方案的支持
        /// </summary>
        /// <param name="path">绝对或者a相对路径， 如果目录不存在将会创建</param>
        /// <param name="data">数据对象</param>
        /// <param name="readOnly">是否可以写， 如果文件不存在并且是只读不创建</param>
        public static bool GetConfigData(string path, 
                                         IConfigData data, 
                                         bool readOnly)
        {
            FileTypeItem fileItem = null;            
            return GetConfigData(path, data, readOnly, out fileItem);
        }

        /// <summary>
        /// 和GetConfigData(ConfigType type, IConfigData data)功能类似
        /// 不过此方案提供对User类型的配置集以文件指定的方案的支持
        /// </summary>
        /// <param name="path">绝对或者a相对路径， 如果目录不存在将会创建</param>
        /// <param name="data">数据对象</param>
        /// <param name="readOnly">是否可以写， 如果文件不存在并且是只读不创建</param>
        /// <param name="outFileItem">读取时对应的FileTypeItem</param>
        /// <returns></returns>
        public static bool GetConfigData(string path,
                                         IConfigData data,
                                         bool readOnly,
                                         out FileTypeItem outFileItem)
        {
            // Reads data from a file at a caller-given path. A new item is built on each call, so
            // nothing is cached between calls and an existing file is read from disk each time.
            outFileItem = null;
            bool isOk = false;
            if (null == data)
            {
                ConfigLogger.Error("GetConfigData: failed, readonly is {0}, data is null, path is {1}", readOnly, path);
                return isOk;
            }

            if (string.IsNullOrEmpty(path))
            {
                ConfigLogger.Error("GetConfigData: failed, readonly is {0}, data is {1}, path is empty", readOnly, data.TemplateName);
                return isOk;
            }
            
            try
            {
                // CstmRoot is required as the root, and !readOnly fills the item's writable flag,
                // so with readOnly true a missing file isn't created, missing nodes can't be added
                // and nothing is saved.
                FileTypeItem item = new FileTypeItem(ConfigType.UserSetConfig, path,
                                                     XmlRootNameCustomPath,
                                                     !readOnly);
                // IsCustomPath makes GetFilePath return the path as given instead of combining it
                // with a root; relative paths are then resolved by the file APIs against the
                // current directory.
                item.IsCustomPath = true;
                isOk = GetConfigData(item, data);
                // The caller receives the item with its loaded document for later use with the
                // FileTypeItem overloads.
                outFileItem = isOk ? item : null;
                return isOk;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("GetConfigData:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                ConfigLogger.Error(!isOk, "GetConfigData: failed, readonly is {0}, data is {1}, isOK is {2}, path is {3}", readOnly, data.TemplateName, isOk, path);
            }
        }

        /// <summary>
        /// 获取FileTypeItem描述的file节点映射到IConfigData对象中， 节点的采用的配置文件以FileItem指定
        /// 如果文件不存在会创建文件
        /// </summary>
        /// <param name="fileItem">从外部设置参数</param>
        /// <param name="data">数据对象</param>
        /// <returns></returns>
        public static bool GetConfigData(FileTypeItem fileItem,
                                         IConfigData data)
        {
            // Same flow as the type overload, but on a caller-owned item whose cached document
            // persists between calls for as long as the caller keeps the item.
            bool isOk = false;

            if ((null == fileItem))
            {
                ConfigLogger.Error("GetConfigData: failed, fileItem is null, data is {0}", data);
                return isOk;
            }

            if ((null == data))
            {
                ConfigLogger.Error("GetConfigData: failed, data is null, fileItem.type is {0}", fileItem.FileType);
                return isOk;
            }

            if (string.IsNullOrEmpty(data.TemplateName))
            {
                ConfigLogger.Error("GetConfigData: failed, data.TemplateName is null, fileItem.type is {0}", fileItem.FileType);
                return isOk;
            }

            bool svedev = false;
            var store = data.ToStoreObject();
            if (null == store)
            {
                ConfigLogger.Error("GetConfigData: failed, data is {0}, fileItem.type is {1}, nodes is null", data.TemplateName, fileItem.FileType);
                return false;
            }
           
            OperateMutx(true);
            try
            {
                CleanInnerException();
                CanAddNode = fileItem.CanWrite;
                if (!LoadXml(fileItem))
                {
                    ConfigLogger.Trace(fileItem,
                                       "GetConfigData: LoadXml failed, data is {0}, fileItem.type is {1}",
                                        data.TemplateName, fileItem.FileType);
                    return false;
                }

                AttachAddingNewNodeEvent(fileItem);
                var xmldoc = fileItem.XmlDoc;
                XmlElement mainnode = xmldoc.DocumentElement[XmlConvert.EncodeName(data.TemplateName)];
                if (null == mainnode)
                {
                    isOk = BuildXmlByConfigNode(xmldoc.DocumentElement,
                                                data.TemplateName,
                                                new ConfigNode(store));

                }
                else
                {
                    isOk = ReadToConfigNode(mainnode, store);
                    isOk = isOk ? data.ToConfigObject(store) : false;
                }

                if (fileItem.DocIsDirty)
                {
                    ConfigLogger.Error("GetConfigData: data is {0}, fileItem.type is {1}, adjust nodes", data.TemplateName, fileItem.FileType);
                }

                if (!isOk && fileItem.DocIsDirty)
                {
                    fileItem.XmlDoc = null;
                    fileItem.DocIsDirty = false;
                    ConfigLogger.Error("GetConfigData:doc is dirty but is not ok, type is {0}, data.TemplateName is {1}", fileItem.FileType, data.TemplateName);
                    return isOk;
                }
                
                svedev = SaveXml(fileItem, !isOk);
                // Same result as svedev && isOk.
                isOk = (!svedev || !isOk) ? false : isOk;
                return isOk;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("GetConfigData:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                DetachAddingNewNodeEvent();
                OperateMutx(false);
                ConfigLogger.Error(!isOk, "GetConfigData: failed data is {0}, fileItem.type is {1}", data.TemplateName, fileItem.FileType);

            }
        }

         /// <summary>
         /// 和UpDateConfigData(ConfigType type, IConfigData data)功能类似
         /// 不过此方案提供对User类型的配置集以文件指定的方案的支持
         /// </summary>
         /// <param name="path">绝对或者a相对路径， 如果目录不存在将会创建</param>
         /// <param name="data">数据对象</param>
        public static bool UpdateConfigData(string path, IConfigData data)
        {
            FileTypeItem fileItem = null;
            return UpdateConfigData(path, data, out fileItem);
        }

        /// <summary>
        /// 和UpDateConfigData(ConfigType type, IConfigData data)功能类似
        /// 不过此方案提供对User类型的配置集以文件指定的方案的支持
        /// </summary>
        /// <param name="path">绝对或者a相对路径， 如果目录不存在将会创建</param>
        /// <param name="data">数据对象</param>
        /// <param name="outFileItem">更新时对应的FileTypeItem</param>
        /// <returns></returns>
        public static bool UpdateConfigData(string path, 
                                            IConfigData data,
                                            out FileTypeItem outFileItem)
        {
            // Builds a fresh custom-path item with the CstmRoot root on each call, so the file is
            // read from disk, rewritten, and created when it is missing and the item is writable.
            bool isOk = false;
            outFileItem = null;
            if (null == data)
            {
                ConfigLogger.Error("UpdateConfigData failed, data is null, path is {0}", path);
                return isOk;
            }

            if (string.IsNullOrEmpty(path))
            {
                ConfigLogger.Error("UpdateConfigData failed, data is {0}, path is {1}", data.TemplateName, path);
                return isOk;
            }
            
            try
            {
                FileTypeItem item = new FileTypeItem(ConfigType.UserSetConfig,
                                                     path, 
                                                     XmlRootNameCustomPath);
                item.IsCustomPath = true;
                isOk = UpdateConfigData(item, data);
                outFileItem = isOk ? item : null;
                return isOk;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("UpdateConfigData:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                ConfigLogger.Error(!isOk, "UpdateConfigData failed, data is {0}, path is {1}", data.TemplateName, path);
            }
        }
                
        /// <summary>
        /// 把指定的类型的文件config载入对象config文件，如果不存在将抛出异常
        /// </summary>
        /// <param name="fileItem">更新时对应的FileTypeItem文件项</param>
        /// <param name="data"></param>
        public static bool UpdateConfigData(FileTypeItem fileItem, IConfigData data)
        {
            // Unlike the type overload this doesn't check CanWrite. On an item that isn't writable
            // CanAddNode is false, so AddNode refuses to create elements, any rebuild that needs
            // one fails and drops the cached document, and SaveXml skips the item as well.
            bool isOk = false;
            if (null == data)
            {
                ConfigLogger.Error("UpdateConfigData failed, data is null, fileItem is {0}", fileItem);
                return isOk;
            }

            if (null == fileItem)
            {
                ConfigLogger.Error("UpdateConfigData failed, data is {0}, fileItem is {1}", data.TemplateName, fileItem);
                return isOk;
            }

            if (string.IsNullOrEmpty(data.TemplateName))
            {
                ConfigLogger.Error("UpdateConfigData failed, data is {0}, fileItem.type is {1}", data.TemplateName, fileItem.FileType);
                return isOk;
            }

            var store = data.ToStoreObject();
            if (null == store)
            {
                ConfigLogger.Error("UpdateConfigData failed, data is {0}, fileItem.type is {1}, nodes is null", data.TemplateName, fileItem.FileType);
                // A null store counts as success, with no load, save or event.
                return true;
            }
            
            OperateMutx(true);
            try
            {
                CleanInnerException();
                ConfigLogger.Trace(fileItem, "UpdateConfigData: begin, data is {0}, fileItem.type is {1}", data.TemplateName, fileItem.FileType);
                CanAddNode = fileItem.CanWrite;
                if (!LoadXml(fileItem))
                {
                    ConfigLogger.Trace(fileItem,
                                       "UpdateConfigData: LoadXml failed, data is {0}, fileItem.type is {1}", 
                                        data.TemplateName, fileItem.FileType);
                    return false;
                }

                XmlElement mainnode = PrivateGetElement(fileItem.XmlDoc, data.TemplateName) as XmlElement;
                if (null != mainnode)
                {
                    isOk = UpdateToConfigDoc(mainnode, store);
                }
                else
                {
                    isOk = BuildXmlByConfigNode(fileItem.XmlDoc.DocumentElement,
                                                data.TemplateName,
                                                new ConfigNode(store));
                }

                if (!isOk)
                {
                    fileItem.XmlDoc = null;
                    fileItem.DocIsDirty = false;
                    ConfigLogger.Error("UpdateConfigData:doc is dirty but is not ok, fileItem.type is {0}, data.TemplateName is {1}",
                                       fileItem.FileType, data.TemplateName);
                    return isOk;
                }
                
                fileItem.DocIsDirty = isOk;
                bool svedev = SaveXml(fileItem);
                isOk = (svedev && isOk) ? true : false;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("UpdateConfigData:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isOk, "UpdateConfigData: failed, data is {0}, fileItem.type is {1}, isOK is {2}", data.TemplateName, fileItem.FileType, isOk);
                ConfigLogger.Trace(fileItem, "UpdateConfigData: end, data is {0}, fileItem.type is {1}, isOK is {2}", data.TemplateName, fileItem.FileType, isOk);
            }

            if (isOk)
            {
                // Raised after the mutex is released; the event carries the item's type, which is
                // UserSetConfig for items built by the path overloads.
                RaiseUpdateAction(new ConfigEventArgs(fileItem.FileType, data));
            }

            return isOk;
        }

        /// <summary>
        /// 读取变量xpath在根type下的值， 这种提取方式不适合： ConfigType.VersionManage
        /// 存在一个config套其他config形式的情况
        /// </summary>
        /// <param name="type"></param>
        /// <param name="xpath">相对专属根目录的路径，"/"分割标识目录深度</param>
        /// <exception cref="Exception">各种异常发生时， 调用则抛出</exception>
        public static string GetSingleConfig(ConfigType type,
                                             string xpath)
        {
            // Returns the text of an element reached by a slash-separated path below the root of a
            // fixed type's file, or an empty string when the type, the file or the element is
            // missing. A missing file of a writable type is created by LoadXml.
            string valuestr = string.Empty;
            bool isok = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();
                
                FileTypeItem fileItem = PrivateGetFileTypeItem(type);
                if (null == fileItem)
                {
                    ConfigLogger.Warning("GetSingleConfig:failed, fileItem is null, type is {0}, xpath is {1}", type, xpath);
                    return valuestr;
                }
                
                if (!LoadXml(fileItem))
                {
                    ConfigLogger.Trace(fileItem,
                                       "GetSingleConfig:LoadXml failed, type is {0}, xpath is {1}",
                                        type, xpath);
                    return valuestr;
                }
                
                // Example: xpath Display/Color yields root[Display][Color]; if either step is
                // missing the result is null and an empty string is returned.
                XmlElement element = PrivateGetElement(fileItem.XmlDoc, xpath) as XmlElement;
                if (null != element)
                {
                    valuestr = element.InnerText;
                }
                else
                {
                    ConfigLogger.Trace(fileItem,
                                       "GetSingleConfig:Element not exist, type is {0}, xpath is {1}",
                                        type, xpath);
                }

                if (null == valuestr)
                {
                    valuestr = string.Empty;
                }

                isok = true;
                return valuestr;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("GetSingleConfig:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isok, "GetSingleConfig is failed, type is {0}, xpath is {1}", type, xpath);
            }
        }
        
        /// <summary>
        /// 关于fileItem.FileName的备注：可以是指定的文件， 也可以没有扩展名， 
        /// 也就是没有扩展名， 还含有扩展名， 但扩展名的大小写不做区分.
        /// 
        /// 获取FileTypeItem的相对路径， 不带扩展名（内部没有设置扩展名.xml没有意义）
        /// 如果是长名字的配置集合如-->ConfigType.UserSetWithFileConfig将带上扩展名        
        /// </summary>
        /// <returns></returns>
        public static string GetFilePath(FileTypeItem fileItem)
        {
            // Resolves the on-disk path: custom-path items return FileName unchanged, items that
            // aren't writable go under ReadOnlyConfigRootPath and writable ones under
            // UserConfigRootPath, e.g. UserSetConfig.xml under the user root. Reading either root
            // takes the mutex and may read the registry.
            string rootPath = string.Empty;
            if(null == fileItem)
            {
                return rootPath;
            }
            if (fileItem.IsCustomPath)
            {
                return fileItem.FileName;
            }

            if (!fileItem.CanWrite)
            {
                rootPath = ReadOnlyConfigRootPath;
            }
            else
            {
                rootPath = UserConfigRootPath;
            }
            return Path.Combine(rootPath, fileItem.FileName);
        }

        /// <summary>
        /// 读取变量xpath取出根doc下的节点, 如果不存在将返回null
        /// </summary>
        /// <param name="xmldoc"></param>
        /// <param name="xpath">相对专属配置doc的路径，"/"分割标识目录深度</param>
        public static IXPathNavigable GetElement(IXPathNavigable xmldoc,
                                                 string xpath)
        {
            // Public wrapper that takes the mutex and clears the last exception around the walk in
            // PrivateGetElement.
            XmlDocument xdoc = xmldoc as XmlDocument;
            if(null == xmldoc)
            {
                throw new ArgumentNullException("xmldoc");
            }

            if(string.IsNullOrEmpty(xpath))
            {
                throw new ArgumentNullException("xpath");
            }

            OperateMutx(true);
            try
            {
                CleanInnerException();
                return PrivateGetElement(xdoc, xpath);
            }
            catch (Exception e)
            {
                ConfigLogger.Error("GetElement:failed for {0}.",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);

                throw;
            }
            finally
            {
                OperateMutx(false);
            }                   
        }
        
        /// <summary>
        /// Walks direct children from the document element, one encoded name per '/'-separated
        /// segment; empty segments are dropped, so Display//Color equals Display/Color. It returns
        /// the last element only when every segment matched, and null when any segment is missing
        /// or the path has no segments, such as '/'.
        /// </summary>
        private static IXPathNavigable PrivateGetElement(IXPathNavigable xmldoc, string xpath)
        {
             XmlDocument xdoc = xmldoc as XmlDocument;
            if(null == xmldoc)
            {
                throw new ArgumentNullException("xmldoc");
            }

            if(string.IsNullOrEmpty(xpath))
            {
                throw new ArgumentNullException("xpath");
            }
            
            string[] nodenames = xpath.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (null == nodenames)
            {
                return null;
            }
            else
            {
                for (int i = 0;
                     i < nodenames.Length;
                     i++)
                {
                    nodenames[i] = XmlConvert.EncodeName(nodenames[i]);
                }
            }

            XmlElement node = null;
            XmlElement tempnode = null;

            node = xdoc.DocumentElement;
            for (int i = 0;
                 i < nodenames.Length;
                 i++)
            {
                tempnode = node[nodenames[i]];
                if (null == tempnode)
                {
                    break;
                }
                else
                {
                    node = tempnode;
                }
            }

            return tempnode;
        }

        private static void RaiseUpdateAction(ConfigEventArgs e)
        {
            // Copying the delegate before the test means a subscriber removed on another thread
            // between the test and the call can't cause a null invocation; the sender is null
            // because the class is static.
            EventHandler<ConfigEventArgs> copy = UpdateAction;
            if (null != copy)
            {
                copy(null, e);
            }
        }  

        private static void RaiseSaveFailedEvent(SaveFailedEventArgs args)
        {
            // Runs on the saving thread while the mutex is held; subscribers decide through the
            // CancelSave value of the args whether CoherenceSave tries again.
            EventHandler<SaveFailedEventArgs> copy = SaveFailedEvent;
            if (null != copy)
            {
                copy(null, args);
            }
        } 

        private static void RaiseAddingNewNode(object sender, EventArgs e)
        {
            // The sender is the item set by AttachAddingNewNodeEvent, or null when no Get call is
            // attached.
            EventHandler<EventArgs> copy = ReadAddNewNode;
            if (null != copy)
            {
                copy(sender, e);
            }

        }

        private static void AttachAddingNewNodeEvent(FileTypeItem fileitem)
        {
            // Paired with DetachAddingNewNodeEvent in the caller's finally, so the handler lives
            // for one Get call.
            readingnewnodesender = fileitem;
            ReadAddNewNode += OnXmlNodeChanged;
        }

        private static void DetachAddingNewNodeEvent()
        {
            readingnewnodesender = null;
            // Assigning null removes all handlers at once, which is allowed for a field-like event
            // inside its own class.
            ReadAddNewNode = null; //用+，-的时候，有其他线程设置过会出错
        }

        /// <summary>
        /// mutex对象名以Global\为前缀将名字范围扩展到所有session中
        /// </summary>
        /// <returns></returns>
        private static Mutex InitNamedMutex()
        {
            // Opens or creates a mutex named Global\ plus the identity text, so processes in every
            // session that use the same identity share one lock. The access rule lets the world
            // SID wait on it, release it and read its security. It is created unowned, so the
            // first OperateMutx(true) takes ownership.
            bool isExist;

            // 1. add a persistent security descriptor to the mutex
            MutexSecurity mutexSecurity = new MutexSecurity();

            var securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            MutexRights mrights = MutexRights.Modify            // unlock需要
                                | MutexRights.ReadPermissions   // 创建时这个权限没有，导致创建失败
                                | MutexRights.Synchronize;      // lock和waitone需要
            MutexAccessRule allowEveryoneRule
                = new MutexAccessRule(securityIdentifier,
                                      mrights,
                                      AccessControlType.Allow);
            mutexSecurity.AddAccessRule(allowEveryoneRule);

            return new Mutex(false, "Global\\" + StrIdentity, out isExist, mutexSecurity);
        }
        
        private static bool IsInitialized()
        {
            // A null mutex means Initializes hasn't succeeded. Otherwise a lock and release shows
            // the handle is still usable, and a disposed handle reports false so Initializes makes
            // a new one; other exceptions from OperateMutx propagate.
            if (null == xmldocMtx)
            {
                return false;
            }

            bool hasLock = false;
            try
            {
                OperateMutx(true);
                hasLock = true;
                return true;
            }
            catch (ObjectDisposedException e)
            {
                ConfigLogger.Error("IsInit: ObjectDisposed");
                ConfigLogger.RecordInfo(e);
                return false;
            }
            finally
            {
                if (hasLock)
                {
                    OperateMutx(false);
                }
            }
        }

        /// <summary>
        /// Waits on or releases the named mutex. WaitOne has no timeout, so a caller blocks for as
        /// long as another thread or process holds the lock. Release has to come from the owning
        /// thread; from any other thread ReleaseMutex throws, and the exception is rethrown.
        /// </summary>
        private static bool OperateMutx(bool islock)
        {
            bool isok = false;            
            try
            {
                if (islock)
                {
                    xmldocMtx.WaitOne();
                }
                else
                {
                    xmldocMtx.ReleaseMutex();
                }

                isok = true;
            }
            catch (AbandonedMutexException e)
            {
                // An abandoned mutex still passes ownership to the waiting thread, so this counts
                // as acquired and the matching release is still needed.
                isok = true;
                ConfigLogger.Error("OperateMutx: Thread exits without releasing the mutex!");
                ConfigLogger.RecordInfo(e);
            }
            catch (Exception e)
            {
                ConfigLogger.Error("OperateMutx: failed");
                ConfigLogger.RecordInfo(e);

                throw;
            }

            return isok;
        }

        private static void CleanInnerException()
        {
            // Cleared at the start of public members so CoherenceSave and LoadAllConfigFiles
            // report errors from the current call.
            innerLastException = null;
        }

        private static void HandleInnerException(Exception exp)
        {            
            innerLastException = exp;
        }

        private static bool LoadXml(FileTypeItem fileItem)
        {          
            // Default load: the cached document is used when present, and a missing file is
            // created.
            return LoadXml(fileItem, false);
        }

        /// <summary>
        /// contains the location, name of an XML file from which to load the document.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool LoadXml(FileTypeItem fileItem, bool reload)
        {
            bool isFailedForFile = false;
            return LoadXml(fileItem, reload, true, out isFailedForFile);
        }


        /// <param name="fileItem"></param>
        /// <param name="reload"></param>
        /// <param name="createNew"></param>
        /// <param name="isFailedForXmlRoot">true:表示文件错误需要终止， 
        ///                         false:表示因可以以默认路径创建新文件进而修复文件
        /// </param>
        /// <returns></returns>
        private static bool LoadXml(FileTypeItem fileItem, bool reload, bool createNew, out bool isFailedForXmlRoot)
        {
            // Loads an item's document, repairing or recreating its file as needed, and returns
            // false instead of throwing. isFailedForXmlRoot is true when the file parsed but its
            // root name is wrong; such a file is left in place and not replaced, and
            // LoadAllConfigFiles skips it.
            ConfigLogger.CheckAndInitLogger();

            string path = GetFilePath(fileItem);
            bool existFile = false;
            bool isOk = false;
            isFailedForXmlRoot = false;
            bool retry;
            try
            {
                existFile = File.Exists(path);
                // When the file exists this deletes a stale .prep once per item; when it is
                // missing, a .prep left by an interrupted save, written and flushed before the
                // current file was moved, is renamed into place.
                RepairSaveException(fileItem, path, false, ref existFile);

                // With a cached document and no reload, an existing file isn't re-read, so changes
                // made on disk by others stay unseen; a missing file is rewritten from the cache.
                if (((null != fileItem.XmlDoc)) && (!reload))
                {
                    if (existFile)
                    {
                        isOk = true;
                        return true;
                    }

                    ConfigLogger.Warning(
                        "LoadXml:the file is not exist, will use cache to rebuild file {0}",
                        path);

                    isOk = PrivateCreateFileByXmlDoc(fileItem);


                    ConfigLogger.Warning(
                        "LoadXml:the file is not exist, successful is {0}, use cache to rebuild the file {1}",
                        isOk,
                        path);
                    return isOk;
                }

                //防止死循环
                retry = false;
                do
                {
                    //第一次加载要检验XmlRootName，表示文件没有问题的机制
                    //如果检验失败将判断是否有Back的文件，如果有还原后再检验XmlRootName
                    if (existFile && ReadFile(fileItem, out isFailedForXmlRoot))
                    {
                        isOk = true;
                        return true;
                    }

                    if (existFile)
                    {
                        // A readable file with the wrong root stops here, so a file of another
                        // kind is neither quarantined nor overwritten.
                        if (isFailedForXmlRoot)
                        {
                            return false;
                        }
                    }

                    if (existFile)
                    {
                        // Any other read failure moves the file to an .error slot; when the move
                        // works the file counts as absent.
                        existFile = SaveXmlToErrorFile(path, MaxErrorFileCount) ? false : existFile;
                    }

                    retry = false;                    
                    if (!existFile)
                    {
                        // Falls back to the .back copy left by an earlier save. Renaming consumes
                        // it, so after a second failed read there is normally no .back left and
                        // the loop ends.
                        RepairSaveException(fileItem, path, true, ref existFile);
                        retry = existFile;
                    }
                    
                    if (!retry)
                    {
                        // The unreadable file couldn't be moved aside, so it isn't overwritten.
                        if (existFile)
                        {
                            ConfigLogger.Error(
                                "LoadXml: failed,the file {0} exist, but can't move to error file",
                                path);
                            return false;
                        }                                               
                    }
                }
                while (retry); //end while

                //如果调用者以前是正常创建对应节点， 也就意味着它知道使用方式，反之调用者不知道使用方式将加载文件出错
                if (!fileItem.CanWrite)
                {
                    ConfigLogger.Error(
                        "LoadXml:the file is not exist, and can't rebuild file {0}",
                        path);

                    return false;
                }

                // With createNew false, as in upgrades and load-all, a missing file is reported as
                // false instead of being created.
                if (createNew)
                {
                    isOk = PrivateCreateUserConfigFile(fileItem);
                    ConfigLogger.Error(
                            "LoadXml:the file is not exist, successful is {0}, rebuild the file {1}",
                            isOk,
                            path);
                }
                
                return isOk;
            }
            catch (Exception e)
            {
                // Any exception drops the cached document and is recorded, and the caller sees
                // false.
                fileItem.XmlDoc = null;
                HandleInnerException(e);
                ConfigLogger.Trace(ConfigLogLevel.Error,
                                         "LoadXml:faile for {0}",
                                         e.Message);
                ConfigLogger.RecordInfo(e);
                isOk = false;
                return false;
            }
            finally
            {
                ConfigLogger.Error(!isOk,
                    "LoadXml is failed, reload is {0}, exitfile is {1},isFailedForXmlRoot is {2}, file {3}",
                    reload,
                    existFile,
                    isFailedForXmlRoot,
                    path);

                // Successful per-file loads are registered under their lower-cased fixed name, so
                // later lookups by name reuse this item and its cache.
                if (isOk && 
                    fileItem.FileType == ConfigType.UserSetWithFileConfig)
                {
                    string fixedName;
                    MakeFixedFileName(fileItem.FileName, out fixedName);
                    FileItemMapCfgWithFileTable[fixedName] = fileItem;
                }
            }
        }

        // 此方法必须保证Repair操作
        private static bool ReadFile(FileTypeItem fileItem, out bool isFailedForXmlRoot)
        {
            // Reads the file into a new document and checks the root name; on any failure the
            // item's document is set back to null. PreserveWhitespace keeps the file's formatting
            // when the document is saved again.
            bool isOk = false;
            isFailedForXmlRoot = false;
            string path = string.Empty;
            try
            {
                path = GetFilePath(fileItem);

                fileItem.XmlDoc = new XmlDocument();
                fileItem.XmlDoc.PreserveWhitespace = true;
                // Opened for reading; FileStream with these arguments shares read access only, so
                // a writer holding the file makes the open fail.
                using(FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    fileItem.XmlDoc.Load(fs);
                }
        
                // Example: a UserSetConfig item expects UserSetRoot, so a file whose root is
                // UiSetRoot parses fine but fails here with isFailedForXmlRoot set.
                if (fileItem.XmlRoot != fileItem.XmlDoc.DocumentElement.Name)
                {
                    isFailedForXmlRoot = true;
                    string strerr = string.Format("xmlroot expectd:{0}, actual is {1}",
                                                  fileItem.XmlRoot,
                                                  fileItem.XmlDoc.DocumentElement.Name);
                    ConfigLogger.Error(strerr);
                    HandleInnerException(new ArgumentException(strerr));
                    return isOk;
                }

                isOk = true;
                return isOk;
            }
            catch (Exception e)
            {
                HandleInnerException(e);
                ConfigLogger.Error("ReadFile:faile for {0}, path is {1}",
                                   e.Message,
                                   path);
                ConfigLogger.RecordInfo(e);
                
                return isOk;
            }
            finally
            {
                if (!isOk)
                {
                    fileItem.XmlDoc = null;
                    ConfigLogger.Error("load xml is failed, the path is {0}", path);
                }
            }
        }

        private static void OnXmlNodeChanged(object sender, EventArgs e)
        {
            // Marks the item passed as sender dirty so SaveXml writes it; senders that aren't
            // FileTypeItem are ignored.
            FileTypeItem item = sender as FileTypeItem;
            if (null != item)
            {
                item.DocIsDirty = true;
            }
        }
        
        private static string GetAppVerByConfig(ConfigType type)
        {
            // Reads the Version text of a type's file under the mutex; a missing type, file or
            // element yields an empty string. Exceptions aren't caught here and reach the caller
            // after the mutex is released.
            string singlename = VersionStr;
            string valuestr = string.Empty;
            bool isok = false;
            OperateMutx(true);
            try
            {
                CleanInnerException();

                FileTypeItem fileItem = PrivateGetFileTypeItem(type);
                if (null == fileItem)
                {
                    ConfigLogger.Error("GetAppVerByConfig:failed, fileItem is null, type is {0}", type);
                    return valuestr;
                }

                if (!LoadXml(fileItem))
                {
                    ConfigLogger.Warning(
                        "GetAppVerByConfig:LoadXml failed, fileItem is null, type is {0}",
                        type);
                    return valuestr;
                }

                XmlElement element = PrivateGetElement(fileItem.XmlDoc, singlename) as XmlElement;
                if (null != element)
                {
                    valuestr = element.InnerText;
                }

                if (null == valuestr)
                {
                    valuestr = string.Empty;
                }

                isok = true;
                return valuestr;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isok, "GetSingleConfig is failed, type is {0}, xpath is {1}", type, singlename);
            }
        }

        /// <summary>
        /// 获得目标文件的描述项
        /// </summary>
        /// <param name="type"></param>
        private static FileTypeItem PrivateGetFileTypeItem(ConfigType type)
        {
            // An empty name makes the UserSetWithFileConfig case return null.
            return PrivateGetFileTypeItem(type, string.Empty);
        }

        /// <summary>
        /// 注意互斥访问
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static FileTypeItem PrivateGetFileTypeItem(ConfigType type, 
                                                           IConfigData data)
        {
            // Data that names its own file goes to the per-file config whatever type was passed;
            // UserSetWithFileConfig without a named file has nothing to resolve and gives null.
            IConfigDataWithFile configWithFile = data as IConfigDataWithFile;
            if (null == configWithFile)
            {
                return type != ConfigType.UserSetWithFileConfig
                                             ? PrivateGetFileTypeItem(type, string.Empty)
                                             : null;
            }
            else
            {
                return PrivateGetFileTypeItem(ConfigType.UserSetWithFileConfig, 
                                              configWithFile.FileName);
            }
        }

        //注意互斥处理
        private static FileTypeItem PrivateGetFileTypeItem(ConfigType type,
                                                            string fileName)
        {
            // Fixed types are found by scanning the table, ignoring fileName. For
            // UserSetWithFileConfig the name is normalized, e.g. Panel to Panel.xml with key
            // panel.xml; names matching a default file are refused, a registered item is reused,
            // and otherwise a new unregistered item is returned, which LoadXml registers after a
            // successful load.
            FileTypeItem item = null;
            if (type != ConfigType.UserSetWithFileConfig)
            {
                foreach (FileTypeItem it in FileItemMapDefaultTable)
                {
                    if (type == it.FileType)
                    {
                        item = it;
                        break;
                    }
                }

                return item;
            }

            string lowName; 
            fileName = MakeFixedFileName(fileName, out lowName);
            if (string.IsNullOrEmpty(fileName))
            {
                return item;
            }

            foreach (FileTypeItem it in FileItemMapDefaultTable)
            {
                // Example: usersetconfig becomes usersetconfig.xml, which matches
                // UserSetConfig.xml ignoring case, so the name is refused.
                if (
                    string.Compare(it.FileName, lowName, StringComparison.CurrentCultureIgnoreCase)
                    == 0)
                {
                    ConfigLogger.Error("{0} is default name, can't be use with {1}", fileName, type);
                    return null;
                }
            }

            if (FileItemMapCfgWithFileTable.TryGetValue(lowName, out item))
            {
                return item;
            }

            item = new FileTypeItem(ConfigType.UserSetWithFileConfig,
                                    fileName,
                                    XmlRootNameWithFileName);
            return item;
        }

        /// <summary>
        /// Returns the name with .xml appended when it doesn't already end in .xml in any case, and
        /// gives its lower-cased form through lowFileName, using the current culture: Panel gives
        /// Panel.xml and panel.xml, Panel.XML keeps its case and gives panel.xml. Empty input or
        /// invalid file name characters, which include the path separators, give empty strings for
        /// both.
        /// </summary>
        private static string MakeFixedFileName(string srcFileName, out string lowFileName)
        {
            lowFileName = string.Empty;
            if (string.IsNullOrEmpty(srcFileName))
            {
                ConfigLogger.Error("FixedFileName is empty");
                return string.Empty;
            }

            char[] invalidchars = Path.GetInvalidFileNameChars();
            int index = srcFileName.IndexOfAny(invalidchars);
            if (0 <= index)
            {
                ConfigLogger.Error("FileName contain invalid file name chars, srcFileName is {0}", srcFileName);
                return string.Empty;
            }
            string lowsrc;
            lowsrc = srcFileName;

            lowsrc = srcFileName.ToLower(CultureInfo.CurrentCulture);
            if (!lowsrc.EndsWith(ConfigFileSuffx, StringComparison.CurrentCulture))
            {
                srcFileName += ConfigFileSuffx;
            }

            lowFileName = srcFileName.ToLower(CultureInfo.CurrentCulture);

            return srcFileName;
        }

        /// <summary>
        /// Forces a write of the cached document even when nothing changed by setting the dirty
        /// flag; the document stays cached on success and is dropped by SaveXml on failure.
        /// </summary>
        private static bool PrivateCreateFileByXmlDoc(FileTypeItem fileinfo)
        {
            if (null == fileinfo)
            {
                ConfigLogger.Error("PrivateCreateFileByXmlDoc failed,fileinfo is null.");
                return false;
            }

            if (!fileinfo.CanWrite || (null == fileinfo.XmlDoc))
            {                 
                ConfigLogger.Error(
                    "PrivateCreateFileByXmlDoc failed,CanWrite is {0}, doc is {1}",
                    fileinfo.CanWrite,
                    fileinfo.XmlDoc);
                return false;
            }          

            fileinfo.DocIsDirty = true;
            return SaveXml(fileinfo, false);
        }
        
        /// <summary>
        /// Replaces the item's document with a new one holding only the declaration, the item's
        /// root and a Version element with ConfigVersion, e.g. UserSetRoot containing Version, and
        /// writes it; an existing file is moved to .back by the save.
        /// </summary>
        private static bool PrivateCreateUserConfigFile(FileTypeItem fileinfo)
        {
            if (null == fileinfo)
            {
                ConfigLogger.Error("PrivateCreateUserConfigFile failed for fileinfo is null.");
                return false;
            }

            if (!fileinfo.CanWrite)
            {
                ConfigLogger.Error("PrivateCreateUserConfigFile failed for fileinfo can't write.");
                return false;
            }

            fileinfo.XmlDoc = null;
            XmlDocument xdoc = new XmlDocument();
            xdoc.PreserveWhitespace = true;
            
            XmlDeclaration dcn = xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xdoc.AppendChild(dcn);
            XmlElement root = xdoc.CreateElement(fileinfo.XmlRoot);
            xdoc.AppendChild(root);
            XmlElement ver = xdoc.CreateElement(VersionStr);
            ver.InnerText = ConfigVersion;
            root.AppendChild(ver);
            
            fileinfo.XmlDoc = xdoc;
            if (!PrivateCreateFileByXmlDoc(fileinfo))
            {
                fileinfo.XmlDoc = null;
                ConfigLogger.Trace(fileinfo,
                                  "PrivateCreateUserConfigFile failed for PrivateCreateFileByXmlDoc is failed.");
                return false;
            }
            
            return true;          
        }
        
        private static bool CreateAndSaveFile(string filepath, XmlDocument doc)
        {
            // FileMode.Create creates or truncates the file, FileShare.None keeps others out while
            // writing, and the world full-control security applies when the file is newly created.
            // Flush(true) pushes the data through to the disk before the stream closes, so the
            // later rename moves complete content.
            FileSystemRights fsr = FileSystemRights.ReadData
                | FileSystemRights.WriteData
                | FileSystemRights.AppendData
                | FileSystemRights.ReadExtendedAttributes
                | FileSystemRights.WriteExtendedAttributes
                | FileSystemRights.ReadAttributes
                | FileSystemRights.WriteAttributes
                | FileSystemRights.ReadPermissions;           //allow to read file

            using (FileStream fsw = new FileStream(filepath,
                                                   FileMode.Create,
                                                   fsr,
                                                   FileShare.None,
                                                   1024,
                                                   FileOptions.None,
                                                   Everyonefsecurity))
            {

                doc.Save(fsw);
                fsw.Flush(true); // 注意buffer 1024刷新
            }

            return true;          
        }

        private static bool SaveFile(XmlDocument doc, string path)
        {
            // Tries the write once; on failure it ensures the parent folder exists and tries once
            // more, letting a second failure propagate. The usual case is the first save into a
            // user root that doesn't exist yet.
            try
            {
                return CreateAndSaveFile(path, doc);              
            }
            catch (Exception exp)
            {
                ConfigLogger.RecordInfo(exp);
                // CreateFileDir returns true without creating folders when the file itself exists.
                if (!CreateFileDir(path))
                {
                    throw;
                }
                return CreateAndSaveFile(path, doc);
            }
        }

        /// <summary>
        /// Moves an unreadable file into the first free .error slot beside it, or into the slot
        /// with the oldest last-write time when all are taken. Returns true when the source is gone
        /// afterwards, including when it vanished before the move, and false on other errors, which
        /// keeps LoadXml from overwriting the file.
        /// </summary>
        private static bool SaveXmlToErrorFile(string path, int maxFileCount)
        {
            // Starts at the largest date, so the first occupied slot checked becomes the
            // candidate.
            DateTime date = DateTime.MaxValue;
            // Digits for slot numbers: 10 has two digits, so the format is D2 and slots run from
            // 00 to 09.
            int j = maxFileCount.ToString(CultureInfo.InvariantCulture).Length;
            
            string tempName = string.Empty;  // 初始化必须避免出错处理出现异常
            string accessName = string.Empty;
            try
            {
                ConfigLogger.Error(
                    "SaveXmlToErrorFile:begin to backup the config to error record is failed. path is {0}",
                    path);
                string filename = Path.GetFileNameWithoutExtension(path);
                string fileNameExt = Path.GetFileName(path); //self1.ext

                // Folder part with its trailing separator, e.g. C:\cfg\ for
                // C:\cfg\UserSetConfig.xml.
                string dirpath = path.Substring(0, path.Length - fileNameExt.Length);

                for (int i = 0; i < MaxErrorFileCount; i++)
                {
                    string format = string.Format(CultureInfo.InvariantCulture, "D{0}", j);
                    string tempNo = i.ToString(format, CultureInfo.InvariantCulture);
                    string tempStr = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}",
                                                        filename, tempNo, ErrorFileSuffx);
                    tempName = Path.Combine(dirpath, tempStr);

                    if (!File.Exists(tempName))
                    {
                        File.Move(path, tempName);
                        return true;
                    }

                    // Tracks the slot written longest ago, which is replaced when no slot is free.
                    DateTime temptime = File.GetLastWriteTime(tempName);
                    if (temptime < date)
                    {
                        date = temptime;
                        accessName = tempName;
                    }
                }

                tempName = accessName;
                File.Delete(tempName);
                File.Move(path, tempName);

                ConfigLogger.Error(
                    "SaveXmlToErrorFile:end to backup the config to error record is failed. path is {0}, error path is {1}",
                    path,
                    tempName);

                return true;
            }
            catch (FileNotFoundException e)
            {
                ConfigLogger.Error(
                    "SaveXmlToErrorFile:failed for source file not exist, so will be ok. path is {0}, error path is {1}",
                    path,
                    tempName);
                ConfigLogger.RecordInfo(e);

                return true;
            }
            catch (Exception e)
            {
                ConfigLogger.Error(
                    "backup the config to error record is failed. path is {0}, error path is {1}",                    
                    path,
                    tempName);
                ConfigLogger.RecordInfo(e);
                
                return false;
            }
           
        }

        private static bool SaveXml(FileTypeItem fileItem)
        {
            return SaveXml(fileItem, false);
        }

        /// <summary>
        /// Saves a dirty document of a writable item through CoherenceSave with a .back copy. After
        /// a failure, or when resetDocAfterSave is true, the cached document is dropped and the
        /// dirty flag cleared; after success the flag is cleared and, unless reset was asked for,
        /// the document stays cached.
        /// </summary>
        private static bool SaveXml(FileTypeItem fileItem, bool resetDocAfterSave)
        {
            bool isOk = false;
            try
            {
                if (!fileItem.CanWrite)
                {
                    // SaveXml doesn't write items that aren't writable, so the argument is
                    // replaced by the dirty flag: a dirty document is discarded to make the next
                    // load re-read the file, and a clean one is kept.
                    resetDocAfterSave = fileItem.DocIsDirty;
                    isOk = true;
                    return true;
                }

                if (!fileItem.DocIsDirty)
                {
                    isOk = true;
                    return true;
                }

                if (null == fileItem.XmlDoc)
                {
                    ConfigLogger.Error("CloseXml is failed for fileItem.XmlDoc is null, file is {0}", fileItem.FileName);
                    return false;
                }

                isOk = CoherenceSave(fileItem, true);
                return isOk;
            }
            finally
            {
                resetDocAfterSave = (!isOk) ? true : resetDocAfterSave;
                // The dirty flag survives only a failure; on success it is cleared.
                fileItem.DocIsDirty = (!isOk && fileItem.DocIsDirty) ? true : false;
                if (resetDocAfterSave && (null != fileItem.XmlDoc))
                {
                    fileItem.XmlDoc.NodeChanged -= OnXmlNodeChanged;
                    fileItem.XmlDoc = null;
                    fileItem.DocIsDirty = false;
                }
            }
        }

        /// <summary>
        /// 写入并保存prep，删除back，s-->back的连贯过程
        /// </summary>
        /// <param name="fileItem"></param>
        /// <param name="needBack"></param>
        /// <returns></returns>
        private static bool CoherenceSave(FileTypeItem fileItem, bool needBack)
        {
            // Replaces a file so that a crash at any point leaves a readable file, a .prep or a
            // .back that LoadXml can use. For a.xml: write a.xml.prep, delete a.xml.back, move
            // a.xml to a.xml.back or delete it when needBack is false, then rename a.xml.prep to
            // a.xml. Each step runs only when the previous one succeeded.
            string path = GetFilePath(fileItem);  // Here can't use utype path, because may be this file of ConfigWithFile type.
            string pathPrep = path + PrepFileSuffx;
            string pathBack = path + BackFileSuffx;
            SaveFailedEventArgs sfargs = null;
            bool isok = false;
            bool isSuccDel = false;
            bool isSuccBack = false;
            bool isSuccSave = false;
            try
            {
                do
                {
                    try
                    {
                        sfargs = null;
                        isok = false;
                        isSuccDel = false;
                        isSuccBack = false;
                        isSuccSave = false;

                        // SaveFile returns true or throws; it may create the missing folder and
                        // retry once.
                        if (SaveFile(fileItem.XmlDoc, pathPrep))
                        {
                            isSuccSave = true;
                        }

                        isSuccDel = isSuccSave && DeleteFileWithSure(pathBack);
                        isSuccBack = isSuccDel && MoveToBack(path, pathBack, needBack);

                        if (isSuccBack)
                        {
                            // File.Move fails when the target exists, which is why the current
                            // file was moved or deleted first.
                            File.Move(pathPrep, path);

                            isok = true;
                            return isok;
                        }
                    }
                    catch (Exception e)
                    {
                        ConfigLogger.Error("CoherenceSave:Save failed for {0}",
                                           e.Message);
                        ConfigLogger.RecordInfo(e);
                        HandleInnerException(e);
                    }

                    // Subscribers get the last recorded exception, which may come from an earlier
                    // step of this call, or be null when a step returned false without throwing.
                    sfargs = new SaveFailedEventArgs(innerLastException);
                    // The whole sequence repeats while a subscriber sets CancelSave to Again, and
                    // stops for any other value or when nobody subscribes.
                    RaiseSaveFailedEvent(sfargs);
                }
                while ((null != sfargs) && (CancelSaveType.Again == sfargs.CancelSave));

                // An incomplete .prep is removed. A completed .prep left by a later failed step
                // stays, and LoadXml deletes it or promotes it depending on whether the current
                // file exists.
                if (!isSuccSave)
                {
                    File.Delete(pathPrep);
                }

                return false;
            }
            catch (Exception e)
            {
                ConfigLogger.Error("CoherenceSave:deleting prep file failed for {0}",
                                   e.Message);
                ConfigLogger.RecordInfo(e);
                HandleInnerException(e);
                return false;
            }
            finally
            {
                ConfigLogger.Error(!isok, 
                                    "CoherenceSave failed, path is {0}, successfulSave is {1}, successfulDel is {2}, successfulBack is {3}, needBack is {4}", 
                                    path, 
                                    isSuccSave, 
                                    isSuccDel, 
                                    isSuccBack, 
                                    needBack);

            }
        }

        /// <summary>
        /// Deletes .error files, then .prep, then .back, then the file itself, stopping at the
        /// first delete that doesn't take.
        /// </summary>
        private static bool PrivateRemoveConfigFile(string path)
        {
            bool isok = false;

            //删除错误文件
            string filename = Path.GetFileNameWithoutExtension(path);
            // Pattern for .error files of this base name, e.g. UserSetConfig*.error matches
            // UserSetConfig00.error; the search below runs in UserConfigRootPath whatever folder
            // path is in.
            filename = string.Format("{0}*{1}", filename, ErrorFileSuffx);
            string pathPrep = path + PrepFileSuffx;
            string pathBack = path + BackFileSuffx;

            string[] pathfiles = Directory.GetFiles(UserConfigRootPath, filename);
            if (null != pathfiles && 0 < pathfiles.Length)
            {
                foreach (string pathfile in pathfiles)
                {
                    File.Delete(pathfile);
                }
            }

            //删除Prep文件
            if (!DeleteFileWithSure(pathPrep))
            {
                ConfigLogger.Error("RemoveConfigFile:failed for {0}.", pathPrep);
                return isok;
            }

            //删除Back文件
            if (!DeleteFileWithSure(pathBack))
            {
                ConfigLogger.Error("RemoveConfigFile:failed for {0}.", pathBack);
                return isok;
            }

            //删除文件
            isok = DeleteFileWithSure(path);
            ConfigLogger.Error(!isok, "RemoveConfigFile:failed for {0}.", path);

            return isok;           
        }

        /// <summary>
        /// Deletes and then polls until the file is gone, because a deleted file can stay visible
        /// while other handles to it are open. File.Delete doesn't fail for a missing file but
        /// throws for one in use. With a limit of 10 it checks ten times with nine 100 ms sleeps
        /// between, about 0.9 s, before returning false.
        /// </summary>
        private static bool DeleteFileWithSure(string filepath)
        {
            int maxCount = MaxErrorFileCount;
            int count = 0 ;

            File.Delete(filepath);
            do
            {
                if (!File.Exists(filepath))
                {
                    return true;
                } 

                ++count;
                if (count >= maxCount)
                {
                    return false; //最后还是存在文件
                }

                Thread.Sleep(100);
            }
            while(count <= maxCount);

            return false;
        }

        /// <summary>
        /// A missing current file, as on the first save, needs nothing done. With needBack the file
        /// is renamed to .back, which the caller has just deleted because the rename fails when the
        /// target exists; without it the file is deleted.
        /// </summary>
        private static bool MoveToBack(string srcpath, string backpath, bool needBack)
        {
            if (!File.Exists(srcpath))
            {
                return true;
            }
            
            if (needBack)
            {
                File.Move(srcpath, backpath);
                return true;
            }

            return DeleteFileWithSure(srcpath);
        }

        /// <summary>
        /// 修复文件写入时出现异常的状态
        /// </summary>
        /// <param name="fileItem"></param>
        /// <param name="path"></param>
        /// <param name="useBack"></param>
        /// <param name="existFile"></param>
        private static void RepairSaveException(FileTypeItem fileItem,
                                                string path,
                                                bool useBack,
                                                ref bool existFile)
        {
            // With existFile true it deletes a leftover .prep once per item, guarded by
            // DoneInitRepair, since the current file is intact. With existFile false it renames
            // .prep, or .back when useBack is true, to the file name and sets existFile. Errors
            // are logged and swallowed, leaving existFile unchanged.
            try
            {
                if (existFile)
                {
                    string tempPath = path + PrepFileSuffx;
                    if (!fileItem.DoneInitRepair)
                    {
                        fileItem.DoneInitRepair = true;

                        if (File.Exists(tempPath))
                        {
                            ConfigLogger.Warning(
                                "RepairSaveExceptionFile:the file exist , delete prep file to repair the file {0}",
                                path);

                            bool delret = DeleteFileWithSure(tempPath);
                            ConfigLogger.Error(!delret,
                                "RepairSaveExceptionFile:the file exist , delete prep file  is failed");            
                        }                                                
                    }
                }
                else
                {
                    string fpath = path + (useBack ? BackFileSuffx : PrepFileSuffx);
                    bool existRepair = File.Exists(fpath);

                    ConfigLogger.Error(
                                "RepairSaveExceptionFile:begin try it, useBack is {0}, repaire exist is {1}, the repaired  file is {2}",
                                useBack,
                                existRepair,
                                path);

                    if (existRepair)
                    {
                        File.Move(fpath, path);
                        existFile = true;

                        ConfigLogger.Error(
                                "RepairSaveExceptionFile:repaired, useBack is {0}, repaire exist is {1}, the repaired  file is {2}",
                                useBack,
                                existRepair,
                                path);
                    }
                }
            }
            catch (Exception e)
            {
                ConfigLogger.Error(
                    "RepairSaveExceptionFile:failed for {0}",
                                e.Message);
                ConfigLogger.RecordInfo(e);
            }
        }
        
        /// <summary>
        /// Collects direct child elements whose name equals the encoded name exactly, case
        /// included, in document order, and returns an empty list when there are none; deeper
        /// descendants aren't searched.
        /// </summary>
        private static List<XmlElement> GetElementsByName(XmlElement parentnode,
                                                            string name)
        {
            List<XmlElement> Nodes = new List<XmlElement>();
            if (!parentnode.HasChildNodes)
            {
                return Nodes;
            }

            //handle invalid char
            name = XmlConvert.EncodeName(name);
            XmlNodeList nodes = parentnode.ChildNodes;
            for (int i = 0;
                 i < nodes.Count;
                 i++)
            {
                if ((XmlNodeType.Element == nodes[i].NodeType)
                    && (nodes[i].Name == name))
                {
                    Nodes.Add((XmlElement)nodes[i]);
                }
            }

            return Nodes;
        }       

        /// <summary>
        /// Appends a child element with the encoded name, plus text when value isn't empty, then
        /// raises the node-added event so an attached Get call marks its item dirty. Returns null
        /// while CanAddNode is false, which callers treat as failure.
        /// </summary>
        private static XmlElement AddNode(XmlElement parentNode, string name, string value)
        {
            if((null == parentNode) || (!CanAddNode))
            {
                return null;
            }
             
            XmlElement element = null;
            string sname = XmlConvert.EncodeName(name);
            element = parentNode.OwnerDocument.CreateElement(sname);
            if (!string.IsNullOrEmpty(value))
            {
                string svalue = value;
                element.InnerText = svalue;
            }
            parentNode.AppendChild(element);

            RaiseAddingNewNode(readingnewnodesender, new EventArgs());

            return element;
        }

        /// <summary>
        /// Reads one store entry from the first matching element; later elements of the same name
        /// are ignored. Callers reach it only with at least one element, so index 0 exists.
        /// </summary>
        private static bool ReadByConfigNode(List<XmlElement> xmlnodes, string name, ConfigNode curnode)
        {            
            bool isOk = true;
            switch (curnode.NodeStye)
            {
                case ConfigNodeStyle.ValueStyle:
                    curnode.ValueNode = xmlnodes[0].InnerText;
                    break;
                case ConfigNodeStyle.EmbedStyle:
                    isOk = ReadToConfigNode(xmlnodes[0], curnode.EmbedNode) && isOk ? true : false;
                    break;
                case ConfigNodeStyle.ArrayStyle:
                    isOk = ReadArrayToConfigNode(xmlnodes[0], name, curnode) && isOk ? true : false;
                    break;
                default:
                    break;
            }

            return isOk;
        }

        /// <summary>
        /// Resizes the store's array to the number of same-named children of the container, then
        /// reads each child. Example: 3 entries in memory and 5 in the file add 2 clones of
        /// ArrayDescribeNode; 4 in memory and 2 in the file remove the last 2. After resizing both
        /// counts match, so index i is valid in both lists.
        /// </summary>
        private static bool ReadArrayToConfigNode(XmlElement curxmlnode,
                                                  string arrayname,
                                                  ConfigNode curnode)
        {
            if (null == curxmlnode)
            {
                return false;
            }

            List<ConfigNode> curarraynode = curnode.ArrayNode;            
            List<XmlElement> nodelist = GetElementsByName(curxmlnode, arrayname);
            int differcount = curarraynode.Count - nodelist.Count;

            int i;
            if (differcount > 0)
            {
                curarraynode.RemoveRange(curarraynode.Count - differcount, differcount);
            }
            else if (differcount < 0)
            {
                differcount = -differcount;
                for (i = 0; i < differcount; i++)
                {
                    // Clones of the describing node give the new entries their default shape.
                    curarraynode.Add(curnode.ArrayDescribeNode.Clone());
                }
            }

            bool isOk = true;
            switch (curnode.ArrayDescribeNode.NodeStye)
            {
                case ConfigNodeStyle.ValueStyle:
                    for (i = 0; i < nodelist.Count; i++)
                    {
                        curarraynode[i].ValueNode = nodelist[i].InnerText;
                    }
                    break;
                case ConfigNodeStyle.EmbedStyle:
                    for (i = 0; i < curarraynode.Count; i++)
                    {
                        isOk = ReadToConfigNode(nodelist[i], curarraynode[i].EmbedNode) && isOk ? true : false;
                    }
                    break;
                case ConfigNodeStyle.ArrayStyle:
                    for (i = 0; i < curarraynode.Count; i++)
                    {
                        isOk = ReadArrayToConfigNode(nodelist[i], arrayname, curarraynode[i]) && isOk ? true : false;
                    }
                    break;
                default:
                    break;
            }

            return isOk;
        }
        
        /// <summary>
        /// Writes an array as a container carrying the array attribute, whose children reuse the
        /// array's name, e.g. Items holding one Items element per entry; an empty list leaves just
        /// the marked container.
        /// </summary>
        private static bool BuildXmlByArrayConfig(XmlElement parentnode, 
                                                  string arrayname, 
                                                  List<ConfigNode> arraynodes)
        {
            if (null == parentnode)
            {
                return false;
            }

            bool isok = true;
            XmlElement curnode = null;
            //如果自已不存在，则创建， 存在则也要新建
            curnode = AddNode(parentnode, arrayname, string.Empty);
            if (null == curnode)
            {
                return false;
            }

            curnode.SetAttribute(ArrayFlagName, string.Empty);
            for (int i = 0; i < arraynodes.Count; i++)
            {
                isok = BuildXmlByConfigNode(curnode, arrayname, arraynodes[i]) && isok ? true : false;
            }

            return isok;
        }

        /// <summary>
        /// Builds the element for one store entry: a value becomes an element with text, an
        /// embedded set becomes an element with one child per key built recursively, and an array
        /// becomes a marked container. Results are combined with AND, so building continues after a
        /// failure and the failure is still reported.
        /// </summary>
        private static bool BuildXmlByConfigNode(XmlElement parentnode,
                                                 string curnodename,
                                                 ConfigNode curnode)
        {
            if (null == parentnode)
            {
                return false;
            }

            bool isok = true;
            XmlElement element = null;

            switch (curnode.NodeStye)
            {
                case  ConfigNodeStyle.ValueStyle :
                    {
                    element = AddNode(parentnode, curnodename, curnode.ValueNode);
                    isok = ((null != element) && isok) ? true : false;
                    }
                    break;
                case  ConfigNodeStyle.EmbedStyle :
                    {
                    // When AddNode refuses, element is null and each recursive call for a child
                    // returns false.
                    element = AddNode(parentnode, curnodename, string.Empty);

                    foreach (var it in curnode.EmbedNode)
                    {
                        var finded = BuildXmlByConfigNode(element, it.Key, it.Value);

                        isok = (finded && isok) ? true : false;
                    }
                    }
                    break;
                case  ConfigNodeStyle.ArrayStyle :
                    {
                    var finded = BuildXmlByArrayConfig(parentnode, curnodename, curnode.ArrayNode);

                    isok = (finded && isok) ? true : false;
                    }
                    break;
                default:
                    break;
            }

            return isok;
        }

        /// <summary>
        /// For each store key, reads the matching child element or rebuilds it. A key with no
        /// element, or whose element's array marker disagrees with the expected style, has all
        /// elements of that name removed and rebuilt from the store's current values, so memory
        /// keeps those values and, in Get calls, the item becomes dirty.
        /// </summary>
        private static bool ReadToConfigNode(XmlElement parentNode,
                                             ConfigStoreDictionary nodes)
        {
            if (null == parentNode)
            {
                return false;
            }

            bool isok = true;
            foreach( var it in nodes)
            {
                bool finded = true;
                List<XmlElement> curelements = GetElementsByName(parentNode, it.Key);
                bool struFail = (0 >= curelements.Count);
                //不存在， 或者需要数组但文件节点非数组，或者当件节点是数组但需要非数组
                struFail = (struFail
                            || ((!curelements[0].HasAttribute(ArrayFlagName))
                                && (ConfigNodeStyle.ArrayStyle == it.Value.NodeStye))    //目录结构要求是多目录层级， 但实际是单层级
                            || (curelements[0].HasAttribute(ArrayFlagName)
                                && (ConfigNodeStyle.ArrayStyle != it.Value.NodeStye)));   // 目录结构是单目录层级，但实际是多层级

                // 内存中的多了或少， 配置文件中采用类型无效，都需要重做目录
                if (struFail)
                {
                    foreach (var child in curelements)
                    {
                        parentNode.RemoveChild(child);
                    }

                    finded = BuildXmlByConfigNode(parentNode, it.Key, it.Value);                    
                }
                else
                {
                    finded = ReadByConfigNode(curelements, it.Key, nodes[it.Key]);
                }

                isok = (finded && isok) ? true : false;
            }

            return isok;
        }

        /// <summary>
        /// Replaces the element's contents with the store: XmlElement.RemoveAll drops child nodes
        /// and attributes, then each key is built afresh in store order.
        /// </summary>
        private static bool UpdateToConfigDoc(XmlElement parentNode, ConfigStoreDictionary nodes)
        {
            if (null == parentNode)
            {
                return false;
            }

            bool isok = true;
            
            parentNode.RemoveAll();
            
            foreach (var it in nodes)
            {
                var finded = BuildXmlByConfigNode(parentNode, it.Key, it.Value);

                isok = (finded && isok) ? true : false;
            }

            return isok;
        }     

        /// <summary>
        /// Reads a string value from HKLM through the chosen view. A missing subkey throws
        /// ArgumentException, a missing value returns null, and a value of another kind makes the
        /// cast throw; the subkey is closed in the finally.
        /// </summary>
        private static string GetConfigPathByReg(string regkeypath, string fieldname)
        {
            RegistryKey regsoft = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, actualRegistryView);
            RegistryKey regsub = null;
            try
            {
                regsub = regsoft.OpenSubKey(regkeypath);
                if (null == regsub)
                {
                    throw new ArgumentException(string.Empty, "regkeypath");
                }

                return (string)regsub.GetValue(fieldname);
            }
            finally
            {
                if (null != regsub)
                {
                    regsub.Close();
                }
            }
        }

        /// <summary>
        /// Grants the world SID full control with no inheritance flags, for files that
        /// CreateAndSaveFile creates.
        /// </summary>
        private static FileSecurity CreateFileSecurity()
        {
            SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            FileSystemAccessRule fsar = new FileSystemAccessRule(securityIdentifier,
                                                                 FileSystemRights.FullControl,
                                                                 AccessControlType.Allow);
            FileSecurity fsecurity = new FileSecurity();
            fsecurity.AddAccessRule(fsar);

            return fsecurity;
        }
        
        /// <summary>
        /// 清理掉小于指定目标版本的所有配置文件， 这个函数作为供其他机制补助函数.
        /// 清理掉小于指定目标版本的所有配置文件， 这个函数作为供其他机制补助函数(清理过期配置文件)
        /// >=步骤：
        /// 1：遍历所有配置文件返回FileTypeItem  ver
        /// 2：依次检查目地版本哪个文件比目标版本小
        /// 3：都大于，什么也不做
        /// 4：曾在>，删除config文件目录
        /// </summary>
        /// <param name="strTargetVersion"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool CleanGarbageConfig(string strTargetVersion, out string error)
        {
            // Deletes the contents of the user root when the oldest Version among the loaded
            // config files is lower than the target. Example: files at 1.0 and 2.0 with target 1.5
            // give oldest 1.0, which is lower, so RemoveAll runs; files at 2.0 and 2.5 stay.
            // Loading creates missing default files before the check, and exceptions return false
            // with their message in error.
            error = string.Empty;
            VersionNumber targetVer = VersionNumber.Empty;
            if (!TryParseVersion(strTargetVersion, out targetVer, out error))
            {
                ConfigLogger.Error("CleanGarbageConfig:failed for strTargetVersion is invalid, strTargetVersion is {0}.", strTargetVersion);
                return false;
            }

            OperateMutx(true);

            try
            {
                CleanInnerException();
                ConfigLogger.Warning("CleanGarbageConfig:begin, targetVersion is {0}.", strTargetVersion);
                
                List<FileTypeItem> fileItems = null;
                VersionNumber eldestFileVer = VersionNumber.Empty;
                if (GetAllConfigFiles(out fileItems, out eldestFileVer, out error))
                {
                    if ((eldestFileVer < targetVer)
                        && Directory.Exists(UserConfigRootPath))
                    {
                        ConfigLogger.Warning(
                            "RemoveAll: targetVer {0}, eldestFileVer {1}, delete dir {2}",
                            targetVer, 
                            eldestFileVer, 
                            UserConfigRootPath);
                        // RemoveAll takes the mutex again on this thread, which the Mutex allows,
                        // and clears the caches before deleting.
                        RemoveAll();
                    }
                    return true;
                }
                
                ConfigLogger.Warning("CleanGarbageConfig:failed for GetAllConfigFiles, strTargetVersion is {0}.", strTargetVersion);
                return false;
            }
            catch (Exception exp)
            {
                error = exp.Message;
                ConfigLogger.Error("CleanGarbageConfig:failed for {0}.", exp.Message);
                ConfigLogger.RecordInfo(exp);
                HandleInnerException(exp);
                return false;
            }
            finally
            {
                PrivateCleanAllCache();
                OperateMutx(false);
                ConfigLogger.Warning("CleanGarbageConfig:end , targetVersion is {0}.", strTargetVersion);
            }
        }

        /// <param name="handles"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool UpgradeConfigFrame(UpgradeHandleCollection handles, out string error)
        {
            // Upgrades each writable config file to ConfigVersion in one pass: load the set,
            // remove stale .prep and .back files, compare the oldest file version with the target,
            // run the handlers on the in-memory documents, stamp the target version and write all
            // files without .back copies.
            error = string.Empty;
            if (null == handles)
            {
                error = "handles is the null argument.";
                ConfigLogger.Error("UpgradeConfigFrame failed, error is {0}.", error);
                return false;
            }
            
            // Explicit conversion from the string; a version that VersionNumber rejects fails
            // before the mutex is taken.
            VersionNumber desVersion = (VersionNumber)ConfigVersion;            
            if (!desVersion.IsValid())
            {
                error = "The configVersion  argument is invalid.";
                ConfigLogger.Error("UpgradeConfigFrame failed, error is {0}.", error);
                return false;
            }

            bool isOk = false;
            OperateMutx(true);

            try
            {
                CleanInnerException();
                ConfigLogger.Warning("UpgradeConfigFrame: begin to upgrade config.");

                VersionNumber eldestFileVer = VersionNumber.Empty;
                List<FileTypeItem> fileItems = null;

                if (!GetAllConfigFiles(out fileItems, out eldestFileVer, out error))
                {                    
                    return false;
                }

                PrivateCleanPrepAndBack(fileItems);

                // An oldest version equal to the target means nothing to do, and no file is
                // rewritten.
                if (eldestFileVer == desVersion)
                {
                    isOk = true;
                    return true;
                }

                if (eldestFileVer > desVersion)
                {
                    error = "desVersion < eldestversion";
                    ConfigLogger.Error(error);
                    return false;
                }

                // Files are written only when every handler succeeded; a handler failure leaves
                // the config files unchanged, and the finally drops the partly upgraded documents.
                if (PerformUpgrade(fileItems, eldestFileVer, desVersion, handles, out error)
                    && WriteConfigToFiles(fileItems))
                {
                    isOk = true;
                    return true;
                }

                return false;
            }
            catch (Exception exp)
            {
                error = exp.Message;
                ConfigLogger.RecordInfo(exp);
                HandleInnerException(exp);
                return false;
            }
            finally
            {
                PrivateCleanAllCache();
                OperateMutx(false);
                ConfigLogger.Warning("UpgradeConfigFrame: end to upgrade config, isOk is {0}.", isOk);
            }
        }

        /// <summary>
        /// Upgrades one file at a caller-given path. The file is loaded with reload and without
        /// being created, so the upgrade never makes an absent file appear.
        /// </summary>
        public static bool UpgradeConfigFrame(string path, 
                                              UpgradeHandleCollection handles,
                                              bool readOnly,
                                              out FileTypeItem fileItem,
                                              out string error)
        {
            error = string.Empty;
            fileItem = null;
            if (null == handles)
            {
                error = "handles is the null argument.";
                ConfigLogger.Error("UpgradeConfigFrame failed, error is {0}, path is {1}.", error, path);
                return false;
            }

            VersionNumber desVersion = (VersionNumber)ConfigVersion;
            if (!desVersion.IsValid())
            {
                error = "The configVersion  argument is invalid.";
                ConfigLogger.Error("UpgradeConfigFrame failed, error is {0}, path is {1}.", error, path);
                return false;
            }

            bool isOk = false;
            bool isFailedForFile = false;            
            OperateMutx(true);

            try
            {
                CleanInnerException();
                ConfigLogger.Warning("UpgradeConfigFrame: begin to upgrade config, path is {0}.", path);

                FileTypeItem item = new FileTypeItem(ConfigType.UserSetConfig, 
                                                    path,
                                                    XmlRootNameCustomPath, !readOnly);
                item.IsCustomPath = true;
                fileItem = item;

                VersionNumber curFileVer = VersionNumber.Empty;
                if (!LoadXml(item, true, false, out isFailedForFile))
                {
                    error = string.Format(CultureInfo.InvariantCulture,
                                                    "Open file failed:{0}", item.FileName);
                    // A missing file with readOnly false counts as nothing to upgrade: the result
                    // is true, fileItem holds no document and error still describes the failed
                    // open.
                    isOk = (!File.Exists(path) && !readOnly) ? true : false;
                    return isOk;
                }
                
                // A second item built with the three-argument constructor takes over the loaded
                // document and is the one upgraded and written; both items share that document, so
                // fileItem's document shows the upgrade.
                FileTypeItem temp = new FileTypeItem(ConfigType.UserSetConfig, 
                                                    path,
                                                    XmlRootNameCustomPath);
                temp.IsCustomPath = true;
                temp.XmlDoc = item.XmlDoc;
                item = temp;
                
                List<FileTypeItem> fileItems = new List<FileTypeItem>(1);
                fileItems.Add(item);

                // Runs after the load, so a .prep or .back that LoadXml didn't use is removed
                // before the write.
                PrivateCleanPrepAndBack(fileItems);

                if (!PrivateGetUpgradeVersion(item, out curFileVer, out error))
                {
                    return false;
                }
                
                if (curFileVer == desVersion)
                {
                    isOk = true;
                    return true;
                }

                if (curFileVer > desVersion)
                {
                    error = "desVersion < eldestversion";
                    ConfigLogger.Error(error);
                    return false;
                }

                if (PerformUpgrade(fileItems, curFileVer, desVersion, handles, out error)
                    && WriteConfigToFiles(fileItems))
                {
                    isOk = true;
                    return true;
                }

                return isOk;
            }
            catch (Exception exp)
            {
                error = exp.Message;
                ConfigLogger.RecordInfo(exp);
                HandleInnerException(exp);
                return false;
            }
            finally
            {
                fileItem = !isOk ? null : fileItem;
                PrivateCleanAllCache();
                OperateMutx(false);
                ConfigLogger.Warning("UpgradeConfigFrame: end to upgrade config, isOk is {0} , path is {1}.", isOk, path);
            }
        }

        /// <summary>
        /// Obsolete as an error. Compares the Version in the table entry's cached document with
        /// desVersion without loading the file, so it returns false unless that document is already
        /// cached; types that aren't writable also give false.
        /// </summary>
        [Obsolete("此函数后续不再维护，升级框架保证升级动作的执行，请调整使用其他方案.", true)]
        /// <summary>
        /// 查示策略是否需要实行升级
        /// 估计不使用通过fileitem引用进来的指针在更新xmldoc的时候效果是无法获得效果的
        /// </summary>
        /// <param name="desVersion"></param>
        /// <param name="filetype"></param>
        /// <returns></returns>
        public static bool NeedExecuteAction(VersionNumber desVersion, ConfigType filetype)
        {
            string error = string.Empty;
            if (!desVersion.IsValid())
            {
                throw new ArgumentException("desVersion is not valid");
            }

            VersionNumber curVersion = desVersion;
            VersionNumber fileVersion = VersionNumber.Empty;

            FileTypeItem item = PrivateGetFileTypeItem(filetype);
            if (null == item)
            {
                error = string.Format("can not upgrade, config:{0} is not exist", filetype);
                ConfigLogger.Error("NeedExecuteAction:failed, error is {0}.", error); 
                return false;
            }

            if (!item.CanWrite)
            {
                error = "can not upgrade readonly config";
                ConfigLogger.Error("NeedExecuteAction:failed, error is {0}.", error);
                return false;
            }

            if (!PrivateGetUpgradeVersion(item, out fileVersion, out error))
            {
                error = string.Format("can not upgrade, config:{0} version is invalid", filetype);
                ConfigLogger.Error("NeedExecuteAction:failed, error is {0}.", error);
                return false;
            }

            return (fileVersion < curVersion) ? true : false;
        }

        #region obsolete region
        /// <summary>
        /// Obsolete as an error; same checks and result as PrivateGetUpgradeVersion.
        /// </summary>
        [Obsolete("此函数后续不再维护，升级框架保证升级动作的执行，请调整使用其他方案.", true)]
        public static bool GetUpgradeVersion(FileTypeItem item, 
                                                    out VersionNumber version,
                                                    out string error)
        {
            version = VersionNumber.Empty;
            error = string.Empty;

            if (null == item)
            {
                error = "GetUpgradeVersion:item is null";
                ConfigLogger.Error("GetUpgradeVersion:failed, error is {0}.", error); 
                return false;
            }

            if (null == item.XmlDoc)
            {
                error = "GetUpgradeVersion:item.XmlDoc is null";
                ConfigLogger.Error("GetUpgradeVersion:failed, error is {0}.", error); 
                return false;
            }

            version = VersionNumber.Empty;
            error = string.Empty;
            
            XmlElement ver = (XmlElement)item.XmlDoc.DocumentElement.SelectSingleNode(VersionStr);
            if (null == ver)
            {
                error = string.Format(CultureInfo.InvariantCulture,
                                      "not find the Version node:{0}.", item.FileName);
                ConfigLogger.Error("GetUpgradeVersion:failed, error is {0}.", error); 
                return false;
            }

            return TryParseVersion(ver.InnerText, out version, out error);
        }
        #endregion

        #region Opration for file with function
        /// <summary>
        /// Compares two names after normalization, so Panel and panel.XML both become panel.xml and
        /// are equal.
        /// </summary>
        public static bool IsConfigWithFileName(string fileItemWithName, string configWithName)
        {
            if (string.IsNullOrEmpty(fileItemWithName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(configWithName))
            {
                return false;
            }

            string fixedNameDes = string.Empty;
            string fixedNameSrc = string.Empty;
            MakeFixedFileName(fileItemWithName, out fixedNameDes);
            MakeFixedFileName(configWithName, out fixedNameSrc);

            return fixedNameDes == fixedNameSrc;
        }

        public static bool SplitToConfigWithFileName(FileTypeItem srcFileItem, string desFileName, string configName)
        {
            // Defaults: the source node is removed, a missing source node counts as success, and
            // an existing destination node is overwritten.
            return SplitToConfigWithFileName(srcFileItem, desFileName, configName, 
                                                false, true, true);
        }

        /// <summary>
        /// Moves or copies the element at configName from a source document into a per-file config
        /// named desFileName. When the source belongs to a set from LoadAllConfigFiles that holds
        /// the destination, saving is left to whoever writes the set; otherwise the destination is
        /// loaded or created here and saved at once. Changes to the source document aren't saved
        /// here.
        /// </summary>
        public static bool SplitToConfigWithFileName(FileTypeItem srcFileItem, string desFileName, string configName,
                                                     bool notDelSrc, bool ignoreSrcNotExist, bool overwrite)
        {
            if (null == srcFileItem)
            {
                ConfigLogger.Warning("SplitToConfigWithFileName: srcFileItem is null!");
                return false;
            }

            if (string.IsNullOrEmpty(desFileName))
            {
                ConfigLogger.Warning("SplitToConfigWithFileName: desFileName is empty!");
                return false;
            }

            if (string.IsNullOrEmpty(configName))
            {
                ConfigLogger.Warning("SplitToConfigWithFileName: configName is empty!");
                return false;
            }

            bool isOK = false;            
            OperateMutx(true);
            string lowerNameDesFile;            
            try
            {
                var fixedName = MakeFixedFileName(desFileName, out lowerNameDesFile);
                // lowerNameDesFile is empty when the name contains invalid characters.
                if (string.IsNullOrEmpty(lowerNameDesFile))
                {
                    ConfigLogger.Warning("SplitToConfigWithFileName:desFileName is invalid, srcFileItem is {0}, desFileName is {1}, configName is {2}", srcFileItem, desFileName, configName);
                    return isOK;
                }

                var dict = srcFileItem.Owner as Dictionary<string, FileTypeItem>;
                FileTypeItem desFileItem = null;
                if ((null == dict) || (!dict.TryGetValue(lowerNameDesFile, out desFileItem)))
                {
                    desFileItem = new FileTypeItem(ConfigType.UserSetWithFileConfig,
                                                    fixedName,
                                                    XmlRootNameWithFileName);
                    // A new per-file item is created on disk when missing, and LoadXml registers
                    // it in the per-file cache.
                    if (!LoadXml(desFileItem))
                    {
                        ConfigLogger.Warning("SplitToConfigWithFileName:LoadXml failed, srcFileItem is {0}, desFileName is {1}, configName is {2}", srcFileItem, desFileName, configName);
                        return isOK;
                    }
                }

                isOK = PrivateSplitToConfigFile(srcFileItem, desFileItem, configName,
                                                notDelSrc, ignoreSrcNotExist, overwrite);
                return isOK;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isOK, "SplitToConfigWithFileName:failed, srcFileItem is {0}, desFileName is {1}, configName is {2}", srcFileItem, desFileName, configName);
            }                        
        }

        /// <summary>
        /// Same as SplitToConfigWithFileName, with a fixed type's file as destination; outside a
        /// loaded set it works on a clone of the table entry, loaded here.
        /// </summary>
        public static bool SplitToDefaultConfigFile(FileTypeItem srcFileItem, ConfigType defaultType, string configName,
                                             bool notDelSrc, bool ignoreSrcNotExist, bool overwrite)
        {
            if (null == srcFileItem)
            {
                ConfigLogger.Warning("SplitToDefaultConfigFile: srcFileItem is null!");
                return false;
            }

            if (string.IsNullOrEmpty(configName))
            {
                ConfigLogger.Warning("SplitToDefaultConfigFile: configName is empty!");
                return false;
            }

            bool isOK = false;
            string desFileName = string.Empty;
            OperateMutx(true);
            string lowerNameDesFile;
            try
            {
                var item = PrivateGetFileTypeItem(defaultType);
                if (null == item)
                {
                    ConfigLogger.Warning("SplitToDefaultConfigFile: defaultType {0} is not default type!", defaultType);
                    return false;
                }

                desFileName = item.FileName;
                MakeFixedFileName(desFileName, out lowerNameDesFile);
                if (string.IsNullOrEmpty(lowerNameDesFile))
                {
                    ConfigLogger.Warning("SplitToDefaultConfigFile:desFileName is invalid, srcFileItem is {0}, desFileName is {1}, configName is {2}", srcFileItem, desFileName, configName);
                    return isOK;
                }

                var dict = srcFileItem.Owner as Dictionary<string, FileTypeItem>;
                FileTypeItem desFileItem = null;
                if ((null == dict) || (!dict.TryGetValue(lowerNameDesFile, out desFileItem)))
                {
                    desFileItem = item.Clone();
                    if (!LoadXml(desFileItem))
                    {
                        ConfigLogger.Warning("SplitToDefaultConfigFile:LoadXml failed, srcFileItem is {0}, desFileName is {1}, configName is {2}", srcFileItem, desFileName, configName);
                        return isOK;
                    }
                }

                isOK = PrivateSplitToConfigFile(srcFileItem, desFileItem, configName,
                                                notDelSrc, ignoreSrcNotExist, overwrite);
                return isOK;
            }
            finally
            {
                OperateMutx(false);
                ConfigLogger.Error(!isOK, "SplitToDefaultConfigFile:failed, srcFileItem is {0}, desFileName is {1}, configName is {2}", srcFileItem, desFileName, configName);
            }
        }
        #endregion
        
        #region Private Upgrade
        /// <summary>
        /// Returns true for any pair, so the choice in PerformUpgrade depends on the version checks
        /// alone.
        /// </summary>
        private static bool PrivateNeedExecuteAction(IUpgradable upgradeAction, FileTypeItem fileItem)
        {
            return true;
        }
         

        /// <summary>
        /// Reads the Version child of the root from the item's cached document and parses it; a
        /// missing document, a missing element or unparsable text returns false with a message in
        /// error.
        /// </summary>
        private static bool PrivateGetUpgradeVersion(FileTypeItem item,
                                                     out VersionNumber version,
                                                     out string error)
        {
            version = VersionNumber.Empty;
            error = string.Empty;

            if (null == item)
            {
                error = "GetUpgradeVersion:item is null";
                ConfigLogger.Error("GetUpgradeVersion failed for FileTypeItem is null."); 
                return false;
            }

            if (null == item.XmlDoc)
            {
                error = "GetUpgradeVersion:item.XmlDoc is null";
                ConfigLogger.Error("GetUpgradeVersion failed for xml doc is null."); 
                return false;
            }

            version = VersionNumber.Empty;
            error = string.Empty;

            XmlElement ver = (XmlElement)item.XmlDoc.DocumentElement.SelectSingleNode(VersionStr);
            if (null == ver)
            {
                error = string.Format(CultureInfo.InvariantCulture,
                                      "not find the Version node:{0}.", item.FileName);
                ConfigLogger.Error("GetUpgradeVersion failed for {0}.", error); 
                return false;
            }

            return TryParseVersion(ver.InnerText, out version, out error);
        }

        /// <summary>
        /// Empty input fails before VersionNumber is built; otherwise VersionNumber.IsValid
        /// decides, and version holds the parsed value even when it is invalid.
        /// </summary>
        private static bool TryParseVersion(string strversion,
                                            out VersionNumber version,
                                            out string error)
        {
            version = VersionNumber.Empty;
            error = string.Empty;

            if (string.IsNullOrEmpty(strversion))
            {
                error = string.Format(CultureInfo.InvariantCulture,
                                      "the string of the version is empty.");
                ConfigLogger.Error("TryParseVersion failed for {0}.", error);                       
                return false;
            }

            version = new VersionNumber(strversion);
            if (!version.IsValid())
            {
                error = string.Format(CultureInfo.InvariantCulture,
                                      "the error of the version: {0}.", strversion);
                ConfigLogger.Error("TryParseVersion failed for {0}.", error);                       
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the config set and finds its oldest Version. Example: versions 2.1, 1.9 and 2.0
        /// give 1.9. A Version missing or unparsable in any file fails the whole call; with no
        /// files the version stays Empty.
        /// </summary>
        private static bool GetAllConfigFiles(out List<FileTypeItem> fileItems,
                                              out VersionNumber eldestVersion,
                                              out string error)
        {
            fileItems = new List<FileTypeItem>();
            eldestVersion = VersionNumber.Empty;
            error = string.Empty;

            Dictionary<string, FileTypeItem> fileItemsNeedUpgrage = new Dictionary<string, FileTypeItem>();
            if (!LoadAllConfigFiles(out fileItemsNeedUpgrage, out error))
            {
                ConfigLogger.Error("GetAllConfigFiles failed for {0}.", error);                       
                return false;
            }

            VersionNumber eachVersion;
            foreach (FileTypeItem item in fileItemsNeedUpgrage.Values)
            {
                eachVersion = VersionNumber.Empty;
                if (!PrivateGetUpgradeVersion(item, out eachVersion, out error))
                {
                    ConfigLogger.Error("GetAllConfigFiles failed for {0}.", error);                       
                    return false;
                }

                // The first file sets the value while it is still Empty; after that only a lower
                // version replaces it.
                if (VersionNumber.IsEmty(eldestVersion) || (eldestVersion > eachVersion))
                {
                    eldestVersion = eachVersion;
                }                                               
            }
                        
            fileItems = new List<FileTypeItem>(fileItemsNeedUpgrage.Values);                      
            return true;
        }        
        
        //注意同步
        private static bool LoadAllConfigFiles(out Dictionary<string, FileTypeItem> outFileItems, out string error)
        {
            // Builds a set keyed by lower-cased file name. Each writable table entry is reloaded
            // from disk, created when missing, and a clone is stored with its Owner set to the
            // set; entries that aren't writable are left out. Each other *.xml file in the user
            // root is then loaded as a per-file config without creating anything, and its item
            // joins the set.
            Dictionary<string, FileTypeItem> fileItems = new Dictionary<string, FileTypeItem>();
            outFileItems = fileItems;
            error = string.Empty;
            FileTypeItem newItem = null;
            bool isFailedForFile = false;

            ConfigLogger.Error("LoadAllConfigFiles:begin search and read file.");
            string[] filenames = null;
            if (Directory.Exists(UserConfigRootPath))
            {
                string s = string.Format("*{0}", ConfigFileSuffx);
                // The listing is taken before the table files are reloaded, so a table file
                // created during this call isn't listed, and listed table files are skipped by the
                // key check below.
                filenames = Directory.GetFiles(UserConfigRootPath,
                                               s,
                                               SearchOption.TopDirectoryOnly);
            }

            foreach (FileTypeItem item in FileItemMapDefaultTable)
            {
                if (item.CanWrite)
                {                  
                    // Dropping the document and passing reload true forces a fresh read from disk.
                    item.XmlDoc = null;
                    if (LoadXml(item, true))
                    {
                        FileTypeItem temp = item.Clone();
                        temp.Owner = fileItems;
                        string lowerName = string.Empty;
                        
                        MakeFixedFileName(item.FileName, out lowerName); 
                        // Stored under the lower-cased name, e.g. usersetconfig.xml.
                        fileItems[lowerName] = temp;
                    }
                    else
                    {
                        error = null == innerLastException ? string.Empty :
                                                            innerLastException.Message;
                        error = string.Format(CultureInfo.InvariantCulture,
                                                      "Open file failed for{0}, file is {1}.",
                                                      error,
                                                      item.FileName);

                        ConfigLogger.Error("LoadAllConfigFiles is failed, error is {0}.", error);
                        return false;
                    }
                }
            }

            if ((null == filenames) || (0 >= filenames.Length))
            {
             ConfigLogger.Error("LoadAllConfigFiles:search file's count is 0.");
                return true;
            }              


            string lowName;
            foreach (string filename in filenames)
            {
                lowName = string.Empty;

                string fname = MakeFixedFileName(Path.GetFileName(filename), out lowName);
                
                // Skips names already in the set, which keeps table files from being loaded a
                // second time as per-file configs.
                if (!fileItems.ContainsKey(fname.ToLower(CultureInfo.CurrentCulture)))
                {
                    newItem = new FileTypeItem(ConfigType.UserSetWithFileConfig,
                                                   fname,
                                                   XmlRootNameWithFileName);
                    if (LoadXml(newItem, true, false, out isFailedForFile))
                    {
                        newItem.Owner = fileItems;
                        fileItems[lowName] = newItem;
                    }
                    else
                    {
                        // isFailedForFile marks a readable file with the wrong root, and a file no
                        // longer present was moved to .error by LoadXml; both are skipped, while
                        // other failures abort the call.
                        if (isFailedForFile || (!File.Exists(filename)))
                        {
                            ConfigLogger.Error(
                                "LoadAllWithFileConfigFiles skip file for xml root or savetoerrorfile, isFailedForXmlRoot is {0}.",
                                isFailedForFile);
                            continue;
                        }

                        error = null == innerLastException ? string.Empty :
                                                            innerLastException.Message;
                        error = string.Format(CultureInfo.InvariantCulture,
                                                      "Open file failed for{0}, file is {1}.",
                                                      error,
                                                      filename);

                        ConfigLogger.Error("LoadAllWithFileConfigFiles is failed, error is {0}.", error);
                        return false;
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// 执行升级动作
        /// </summary>
        /// <param name="fileItems"></param>
        /// <param name="eldestVersion"></param>
        /// <param name="desVersion"></param>
        /// <returns></returns>
        private static bool PerformUpgrade(List<FileTypeItem> fileItems, 
                                      VersionNumber eldestVersion,
                                      VersionNumber desVersion,
                                      UpgradeHandleCollection handles,
                                      out string error)
        {
            // For each item, runs each handler whose Version lies between the oldest file version
            // and the target, inclusive, and is above that item's own Version, in collection
            // order. Example: oldest 1.0, target 3.0, handlers 1.0, 2.0, 3.0 and 4.0, item at 2.0:
            // only 3.0 runs. A read-only item, an unreadable Version or a failed Execute stops the
            // upgrade with false before any version is stamped.
            error = string.Empty;            
                                                           
            VersionNumber curVersion = VersionNumber.Empty;
           
            foreach (var item in fileItems)
            {
                if (!item.CanWrite)
                {
                    error = "can not upgrade readonly config";
                    ConfigLogger.Error("Upgrade failed, error is {0}.", error);                    
                    return false;
                }

                if (!PrivateGetUpgradeVersion(item, out curVersion, out error))
                {
                    ConfigLogger.Error("Upgrade failed, error is {0}.", error);                    
                    return false;
                }

                foreach (IUpgradable bg in handles)
                {
                    if ((!(bg.Version < eldestVersion))  //在文件最小值与目地版本最大值之间执行action
                       && (!(bg.Version > desVersion)))
                    {
                        if ((curVersion < bg.Version)
                           && PrivateNeedExecuteAction(bg, item)
                           && (!bg.Execute(item, item.XmlDoc, out error)))
                        {
                            ConfigLogger.Error("Upgrade failed, action ver is {0}, file name is {1}, error is {2}.", bg.Version, item.FileName, error);                    
                            return false;
                        }
                        //继续执行就近策略
                    }
                }
            }

            return UpgradeFilesVersion(fileItems, desVersion, out error);
        }

        private static bool UpgradeFilesVersion(List<FileTypeItem> fileItems,
                                                VersionNumber desVersion, out string error)
        {
            // Writes the target into the Version element of each writable item;
            // PrivateGetUpgradeVersion has already found that element in each item passed here.
            error = string.Empty;

            XmlElement ver;
            foreach (var item in fileItems)
            {
                if (item.CanWrite)
                {
                    ver = item.XmlDoc.DocumentElement[VersionStr];
                    ver.InnerText = (string)desVersion;
                }
            }

            return true;
        }
        
        //注意同步调用
        private static bool WriteConfigToFiles(List<FileTypeItem> fileItems)
        {
            // Saves each item with needBack false, so each current file is deleted instead of kept
            // as .back, and the dirty flag isn't consulted. One failure makes the result false
            // without stopping the rest.
            ConfigLogger.Warning("WriteConfigToFiles:begin to save the config files.");
            
            bool isOk = true; 
            try
            {
                foreach (var item in fileItems)
                {
                    //写入并保存prep，删除back，back<-cur的连贯过程
                    if (!CoherenceSave(item, false))
                    {
                        ConfigLogger.Error("WriteConfigToFiles:it failed to save the config file {0}.", item.FileName);
                        isOk = false;
                    }
                }

                return isOk;
            }
            finally
            {
                ConfigLogger.Warning("WriteConfigToFiles:end to save the config files, successful is {0}.", isOk);
            }
        }

        private static void PrivateCleanAllCache()
        {             
            // Drops all cached documents: the per-file registry is emptied and each table entry
            // loses its document, so the next read of a config goes to disk.
            FileItemMapCfgWithFileTable.Clear();

            foreach (FileTypeItem fileItem in FileItemMapDefaultTable)
            {
                fileItem.XmlDoc = null;
            }
        }

        // only for ConfigWithFile
        private static void PrivateCleanCache(string fileName)
        {
            // Table names match only in full, ignoring case, e.g. usersetconfig.xml but not
            // usersetconfig; other names are normalized and removed from the per-file registry.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            foreach (FileTypeItem fileItem in FileItemMapDefaultTable)
            {
                if (
                    0 == string.Compare(fileItem.FileName, fileName, StringComparison.CurrentCultureIgnoreCase))
                {
                    fileItem.XmlDoc = null;
                    return;
                }
            }

            string lowerName;
            fileName = MakeFixedFileName(fileName, out lowerName);
            if (!string.IsNullOrEmpty(lowerName))
            {
                FileItemMapCfgWithFileTable.Remove(lowerName);
            }
        }

        /// <summary>
        /// 清理掉可能存在的Prep
        /// 和清理掉已经存在的Back文件
        /// 特别注意： 在文件不存在情况下这二种类型的文件不应该删除
        /// </summary>
        /// <param name="fileItems"></param>
        private static void PrivateCleanPrepAndBack(List<FileTypeItem> fileItems)
        {
            // Deletes the .prep and .back of each item; File.Delete ignores missing files, and an
            // exception stops the loop, with the logged flags showing how far the last item got.
            ConfigLogger.Warning("PrivateCleanPrepAndBack:begin to clean the prep and back files.");
            
            bool isok = false;            
            bool isPrepSuccess = false;
            bool isBackSuccess = false;
            string path = string.Empty;
            try
            {
                string pathPrep;
                string pathBack;
                foreach (FileTypeItem fileItem in fileItems)
                {
                    isPrepSuccess = false;
                    isBackSuccess = false;
                    path = GetFilePath(fileItem);
                    pathPrep = path + PrepFileSuffx;
                    pathBack = path + BackFileSuffx;
                    File.Delete(pathPrep);
                    isPrepSuccess = true;

                    File.Delete(pathBack);
                    isBackSuccess = true;
                }

                isok = true;
                return;
            }
            finally
            {
                ConfigLogger.Warning(
                    "PrivateCleanPrepAndBack:end to clean the prep and back files, successful is {0}, prepSuccessful is {1}, backSuccessful is {2}, path is {3}.",
                    isok,
                    isPrepSuccess,
                    isBackSuccess,
                    path);
            }
        }

        /// <summary>
        /// Copies the inner XML of the source element into a destination element of the same name
        /// appended directly under the destination root, so configName A/B ends up as a top-level
        /// B. An existing destination element is replaced only with overwrite. The source element
        /// is removed unless notDelSrc, also when the destination was kept.
        /// </summary>
        private static bool PrivateSplitToConfigFile(FileTypeItem srcFileItem, FileTypeItem desFileItem, string configName,
                                                     bool notDelSrc, bool ignoreSrcNotExist, bool overwrite)
        {           
            if (string.IsNullOrEmpty(configName))
            {
                ConfigLogger.Warning("SplitToConfigFile: configName is empty!");
                return false;
            }

            bool isOK = false;
            XmlNode srcNode = GetElement(srcFileItem.XmlDoc, configName) as XmlNode;
            if (null == srcNode)
            {
                ConfigLogger.Warning("SplitToConfigFile: configName {0} not exist, ignoreSrcNotExist is {1}!", configName, ignoreSrcNotExist);
                isOK = ignoreSrcNotExist; //Src配置没有指定configWith配置集， 这个是不需要关心
                return isOK;
            }
            
            bool neednew = false;
            XmlElement desNode = GetElement(desFileItem.XmlDoc, configName) as XmlElement;
            if (null == desNode)
            {
                neednew = true;
                desNode = desFileItem.XmlDoc.CreateElement(srcNode.Name);
                // InnerXml carries the children and text but not the source element's own
                // attributes.
                desNode.InnerXml = srcNode.InnerXml;
                desFileItem.XmlDoc.DocumentElement.AppendChild(desNode);
            }
            else if (overwrite)
            {
                neednew = true;
                desNode.InnerXml = srcNode.InnerXml;
            }

            // A destination outside a loaded set is saved here, and only when it changed; one
            // inside a set is saved together with the set.
            if (null == desFileItem.Owner)
            {
                if (neednew && !PrivateCreateFileByXmlDoc(desFileItem))
                {
                    ConfigLogger.Warning("SplitToConfigFile:PrivateCreateFileByXmlDoc failed, srcFileItem is {0}, desFileName is {1}, configName is {2}", srcFileItem.FileName, desFileItem.FileName, configName);
                    return isOK;
                }
            }     
           
            if (!notDelSrc)
            {
                srcNode.ParentNode.RemoveChild(srcNode);
            }
            
            isOK = true;
            return isOK;
        }
        #endregion
    }
}

/*
 * Command-line entry point that sets a UI culture, then either restores print templates from a
 * backup folder or upgrades the print template folder from a folder of new templates. An upgrade
 * first checks whether the target holds any earlier templates. If it holds none, the new set is
 * copied in whole. Otherwise the template configuration file is merged, the two versions are
 * compared, the user picks a replacement rule through dialogs, the current templates are backed up
 * and then replaced. Each copy runs inside a modal ReplaceForm whose Result is read afterwards,
 * and the XML helpers log errors instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Quavito.Hematology.Utility;
using PrintPlatform.Common;

namespace TemplateUpgrade
{
    class Program
    {
        /// <summary>
        /// Expects the language, then the command ("comeback" or "upgrade"), then an optional third
        /// and fourth argument; with fewer than two arguments the program exits without doing
        /// anything. Folders are resolved against the executable's folder: NewTemplate and
        /// BackupTemplate sit inside it, and PrintTemplate sits one level up beside it. STAThread
        /// is needed because Windows Forms dialogs run on this thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //新模板存放路径
            string newTemplatePath = Path.Combine(Application.StartupPath, @"NewTemplate");

            //打印模板存放路径
            string templatePath = Path.Combine(Application.StartupPath, @"..\PrintTemplate");

            //备份模板存放路径
            string backupPath = Path.Combine(Application.StartupPath, @"BackupTemplate");

            //合法的参数个数
            if (args.Length >= 2)
            {
                // The culture is set before any dialog is created, so each form applies its
                // localized resources for the chosen UI culture.
                SetLanguage(args[0]);

                // Only a third argument equal to "3201", compared after lowering case, turns this
                // on; it matters only on a first upgrade, where it replaces the
                // notice-and-progress flow with a direct directory copy.
                bool supportOld = false;
                if (args.Length >= 3)
                {
                    if ("3201" == args[2].ToLower())
                    {
                        supportOld = true;
                    }
                    else
                    {
                        supportOld = false;
                    }
                }

                bool showResult = false;
                // A fourth argument of "showresult" in any letter case makes Comeback and Upgrade
                // end with a success or failure message; the first-upgrade paths never show one.
                if (args.Length >= 4)
                {
                    if ("SHOWRESULT" == args[3].ToUpper())
                    {
                        showResult = true;
                    }
                    else
                    {
                        showResult = false;
                    }
                }

                // Command names are matched case-insensitively; any other command falls to the
                // default branch and the program ends.
                switch (args[1].ToLower())
                {
                    case "comeback":
                        {
                            // Copies from the backup folder into the print template folder, the
                            // reverse direction of the backup that Upgrade makes.
                            Comeback(backupPath, templatePath, showResult);
                            break;
                        }
                    case "upgrade":
                        {
                            // A target with no Version.xml, no TemplateConfig.xml and no template
                            // in its immediate subfolders counts as a first upgrade, so there is
                            // nothing to back up or merge.
                            if (IsFirstUpgrade(templatePath))
                            {
                                if (supportOld)
                                {
                                    // Copies the new templates over with no notice dialog, no
                                    // backup and no progress window.
                                    FileSystemOperator.CopyDirectory(newTemplatePath, templatePath, true);
                                }
                                else
                                {
                                    FirstUpgrade(newTemplatePath, templatePath);
                                }
                            }
                            else
                            {
                                Upgrade(newTemplatePath, templatePath, backupPath, showResult);
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Copies every file from src into des under rule All through a modal progress dialog.
        /// Files already in des are overwritten and files that exist only in des are left alone.
        /// The dialog's Result is not read, so the caller carries on whatever the outcome.
        /// </summary>
        private static void Backup(string src, string des)
        {
            ReplaceForm backup = new ReplaceForm();
            backup.Text = ResourceManager.GetString("Backuping");
            backup.SrcDir = src;
            backup.DesDir = des;
            backup.ReplaceType = ReplaceType.All;
            backup.ShowDialog();
        }

        /// <summary>
        /// Asks for confirmation first: only a Yes answer starts the copy, and any other answer
        /// leaves the templates untouched. The copy uses rule All, so each backed-up file
        /// overwrites its counterpart.
        /// </summary>
        private static void Comeback(string src, string des, bool showResult)
        {
            ComebackForm comebackForm = new ComebackForm();
            if (DialogResult.Yes == comebackForm.ShowDialog())
            {
                ReplaceForm comeback = new ReplaceForm();
                comeback.Text = ResourceManager.GetString("Comebacking");
                comeback.SrcDir = src;
                comeback.DesDir = des;
                comeback.ReplaceType = ReplaceType.All;
                comeback.ShowDialog();

                if (showResult)
                {
                    // Result is true only when the background copy finished without an exception;
                    // by the time ShowDialog has returned the worker has completed, so the value
                    // is final.
                    String message = comeback.Result ? ResourceManager.GetString("ComebackSuccess")
                                                      : ResourceManager.GetString("ComebackFail");
                    MessageBox.Show(message, ResourceManager.GetString("TipsTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Order matters here. The configuration file is merged before the version check, so it is
        /// updated even if the user then declines. The backup is taken after the rule is chosen and
        /// before any file is replaced, so Comeback can restore the state from before the upgrade.
        /// </summary>
        private static void Upgrade(string srcDir, string desDir, string backupDir, bool showResult)
        {
            // This list is filled only when the Single rule is chosen and confirmed; under every
            // other rule it stays empty.
            List<FileInfo> fileList = new List<FileInfo>();
            //添加新模板
            UpdateTemplateConfig(srcDir, desDir);

            // Asks only when the installed templates are at the same or a newer version than the
            // new ones; a No answer ends the upgrade before any backup or copy.
            if (CurrentIsNew(srcDir, desDir))
            {
                GoonUpgradeForm goonForm = new GoonUpgradeForm();

                if (DialogResult.No == goonForm.ShowDialog())
                {
                    return;
                }
            }

            ReplaceType rt = ReplaceType.All;
            // Repeats until the user leaves UpgradeForm with a rule other than Single, or picks
            // Single and confirms a file selection with OK. Leaving the file selection any other
            // way returns to the rule choice.
            do
            {
                fileList.Clear();
                UpgradeForm upgrade = new UpgradeForm();
                upgrade.Des = desDir;
                upgrade.ShowDialog();
                rt = upgrade.ReplaceType;

                if (ReplaceType.Single == rt)
                {
                    TemplateForm tf = new TemplateForm();
                    tf.DesDir = desDir;
                    if (DialogResult.OK == tf.ShowDialog())
                    {
                        fileList = tf.GetFileList();
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            while (true);


            Backup(desDir, backupDir);

            ReplaceForm replace = new ReplaceForm();
            replace.Text = ResourceManager.GetString("Upgrading");
            replace.SrcDir = srcDir;
            replace.DesDir = desDir;
            replace.ReplaceType = rt;
            // The list is consulted only under the Single rule, where files in destination
            // subfolders that already exist are overwritten only if they appear in it.
            replace.FileList = fileList;
            replace.ShowDialog();

            if (showResult)
            {
                String message = replace.Result ? ResourceManager.GetString("UpgradeSuccess")
                                                 : ResourceManager.GetString("UpgradeFail");

                MessageBox.Show(message, ResourceManager.GetString("TipsTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Overwrites the destination TemplateConfig.xml with the source one only when their
        /// template groups differ. Two configurations match when they have the same group names and
        /// each group lists the same document names, order ignored. Source {A: [x, y]} against
        /// destination {A: [y, x]} is a match and nothing is copied, while an extra group B or a
        /// third document in A triggers the copy. Errors are logged and swallowed.
        /// </summary>
        private static void UpdateTemplateConfig(string srcDir, string desDir)
        {
            try
            {
                string srcFile = FileSystemOperator.CombinePath(srcDir, "TemplateConfig.xml");
                string desFile = FileSystemOperator.CombinePath(desDir, "TemplateConfig.xml");

                // A missing or unreadable file yields an empty map. A destination without a config
                // therefore differs from any non-empty source and receives a copy, while two
                // unreadable files compare as equal.
                Dictionary<string, List<String>> srcTemplates = GetTemplates(srcFile);
                Dictionary<string, List<String>> desTemplates = GetTemplates(desFile);

                bool templateChanged = false;
                if (srcTemplates.Keys.Count != desTemplates.Keys.Count)
                {
                    templateChanged = true;
                }
                else
                {
                    foreach (var pair in srcTemplates)
                    {
                        if (desTemplates.ContainsKey(pair.Key)
                            && (pair.Value.Count == desTemplates[pair.Key].Count)
                            && pair.Value.TrueForAll(p => desTemplates[pair.Key].Contains(p)))
                        {
                            continue;
                        }
                        else
                        {
                            templateChanged = true;
                            break;
                        }
                    }
                }

                if (templateChanged)
                {
                    File.Copy(srcFile, desFile, true);
                    FileSystemOperator.SetFileEveryoneFullCtrl(desFile);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (IOException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }

        /// <summary>
        /// Maps each child element of the root that has child nodes to the docName attributes of
        /// its element children, keyed by its name attribute. Elements without child nodes are
        /// skipped, and two groups with the same name merge into one list. On any error the
        /// exception is logged and whatever was collected so far is returned, so the result is
        /// never null.
        /// </summary>
        private static Dictionary<string, List<string>> GetTemplates(string tempConfigFile)
        {
            Dictionary<String, List<String>> templates = new Dictionary<string, List<string>>();
            try
            {
                XmlDocument tempConfigDoc = new XmlDocument();
                // With no resolver, external entities and DTD references named in the file are not
                // fetched.
                tempConfigDoc.XmlResolver = null;
                tempConfigDoc.Load(tempConfigFile);

                if (!tempConfigDoc.DocumentElement.HasChildNodes)
                {
                    return templates;
                }

                // OfType keeps only elements, so text and comment nodes under the root are
                // ignored.
                foreach (XmlElement element in tempConfigDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    if (element.HasChildNodes)
                    {
                        string key = element.GetAttribute("name");
                        if (!templates.ContainsKey(key))
                        {
                            templates[key] = new List<string>();
                        }

                        foreach (XmlElement ele in element.ChildNodes.OfType<XmlElement>())
                        {
                            templates[key].Add(ele.GetAttribute("docName"));
                        }
                    }
                }
            }
            catch (XmlException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (UnauthorizedAccessException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (IOException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            return templates;
        }

        /// <summary>
        /// Sets both the UI culture and the formatting culture of the current thread. "chinese" in
        /// any letter case selects zh-CN, and every other value, "english" included, selects en-US.
        /// </summary>
        private static void SetLanguage(string lang)
        {
            switch (lang.ToLower())
            {
                case "chinese":
                    {
                        CultureInfo newCulture = new CultureInfo("zh-CN");
                        Thread.CurrentThread.CurrentUICulture = newCulture;
                        Thread.CurrentThread.CurrentCulture = newCulture;
                        break;
                    }
                case "english":
                    {
                        CultureInfo newCulture = new CultureInfo("en-US");
                        Thread.CurrentThread.CurrentUICulture = newCulture;
                        Thread.CurrentThread.CurrentCulture = newCulture;
                        break;
                    }
                default:
                    {
                        CultureInfo newCulture = new CultureInfo("en-US"); ;
                        Thread.CurrentThread.CurrentUICulture = newCulture;
                        Thread.CurrentThread.CurrentCulture = newCulture;
                        break;
                    }
            }
        }

        /// <summary>
        /// Reads the version attribute of the root element and parses it as a Version such as
        /// "2.1.0"; a missing file, bad XML or unparsable text is logged and gives null.
        /// </summary>
        private static Version GetVersion(string versionFile)
        {
            Version ver = null;
            try
            {
                //get first element
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(versionFile);
                XmlElement firstElement = xmlDoc.DocumentElement;

                //get version
                string versionText = firstElement.GetAttribute("version");
                ver = new Version(versionText);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }

            return ver;
        }

        /// <summary>
        /// Returns true when the installed Version.xml is at the same or a higher version than the
        /// new one. Installed 2.1 against new 2.0 gives true, and so does 2.0 against 2.0, while
        /// 1.9 against 2.0 gives false. If either version cannot be read the answer is false, so
        /// the upgrade proceeds without asking.
        /// </summary>
        private static bool CurrentIsNew(string src, string des)
        {
            string desVersionFile = null;
            string srcVersionFile = null;
            // Path.Combine can throw for paths with invalid characters; that case is logged and
            // treated as not newer.
            try
            {
                desVersionFile = Path.Combine(des, "Version.xml");
                srcVersionFile = Path.Combine(src, "Version.xml");
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

            Version desVer = GetVersion(desVersionFile);
            Version srcVer = GetVersion(srcVersionFile);

            //when cann't get version, return false
            if (null == desVer || null == srcVer)
            {
                return false;
            }

            if (0 <= desVer.CompareTo(srcVer))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断该模板文件是否是地区化定制的模板
        /// </summary>
        /// <param name="file">模板文件</param>
        /// <returns></returns>
        public static bool TemplateIsChanged(string file)
        {
            // Decides whether the existing template may be overwritten under the NotChanged rule.
            // A file that cannot be loaded counts as changed and is kept. Otherwise only a root
            // IsChanged attribute equal to "true", in any letter case, counts as changed.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            string hasModify = null;
            try
            {
                xmlDoc.Load(file);
                XmlElement firstElement = xmlDoc.DocumentElement;
                hasModify = firstElement.GetAttribute("IsChanged");
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                return true;
            }

            if (hasModify == null)
            {
                return true;
            }

            if (hasModify.ToLower().Equals("true"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取模板名称
        /// </summary>
        /// <param name="file">模板文件的完整路径</param>
        /// <returns></returns>
        public static string GetTemplateName(string file)
        {
            // Returns the root element's Name attribute, or null after logging when the file
            // cannot be loaded or parsed.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(file);
                XmlElement firstElement = xmlDoc.DocumentElement;
                return firstElement.GetAttribute("Name");
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                return null;
            }
        }

        /// <summary>
        /// 判断 文件 是否在 目录 内
        /// </summary>
        /// <param name="file">文件</param>
        /// <param name="dir">目录</param>
        /// <returns></returns>
        public static bool FileIsInDirectory(FileInfo file, DirectoryInfo dir)
        {
            // Matches by file name only, using exact case-sensitive comparison, and only against
            // *.xml files lying directly in dir. A non-XML file therefore never counts as present,
            // and a directory that cannot be listed gives false.
            FileInfo[] files = null;
            try
            {
                files = dir.GetFiles("*.xml");
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

            foreach (FileInfo f in files)
            {
                if (f.Name == file.Name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断模板升级转换工具是否是第一次使用
        /// </summary>
        /// <param name="desDir">打印模板目录</param>
        /// <returns>true 首次使用, false 不是首次使用</returns>
        private static bool IsFirstUpgrade(string desDir)
        {
            //目标目录中无数据, 则返回首次升级
            if (string.IsNullOrEmpty(desDir) || !Directory.Exists(desDir))
            {
                return true;
            }

            //如果目标路径含有 Version.xml, 则肯定不是首次升级
            String versionFile = Path.Combine(desDir, "Version.xml");
            if (File.Exists(versionFile))
            {
                return false;
            }

            //如果目标路径含有 TemplateConfig.xml, 则肯定不是首次升级
            String templateConfigFile = Path.Combine(desDir, "TemplateConfig.xml");
            if (File.Exists(templateConfigFile))
            {
                return false;
            }

            //如果第一层目录含有模板 则肯定不是第一次升级
            if (HasXmlTpl(desDir))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断文件是否第一层目录里是否含有 xml 模板
        /// </summary>
        /// <param name="desDir">目标目录</param>
        /// <returns>true 包含, false 不包含 或者 出错</returns>
        private static bool HasXmlTpl(string desDir)
        {
            // Scans only the *.xml files in the immediate subfolders of desDir, not desDir itself
            // and not deeper levels, and stops at the first file whose root element is named
            // Template. Any exception, such as one malformed file, ends the whole scan with false,
            // so files after it are not examined.
            try
            {
                var tplRootDir = new DirectoryInfo(desDir);
                var dirs = tplRootDir.GetDirectories();
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;

                foreach (var dir in dirs)
                {
                    var xmlFiles = dir.GetFiles("*.xml");
                    foreach (var file in xmlFiles)
                    {
                        // Load replaces the previous contents, so one XmlDocument serves every
                        // file.
                        xmlDocument.Load(file.FullName);
                        var rootElement = xmlDocument.DocumentElement;
                        if ("Template" == rootElement.Name)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            return false;
        }

        /// <summary>
        /// 首次升级
        /// </summary>
        /// <param name="srcDir">新模板目录</param>
        /// <param name="desDir">目标模板目录</param>
        private static void FirstUpgrade(string srcDir, string desDir)
        {
            // The notice's DialogResult is not read, so the replacement that follows runs whether
            // the user presses OK or Cancel.
            ReplaceNoticeForm notice = new ReplaceNoticeForm();
            notice.ShowDialog();

            ReplaceForm raplace = new ReplaceForm();
            raplace.Text = ResourceManager.GetString("Replaceing");
            raplace.SrcDir = srcDir;
            raplace.DesDir = desDir;
            // Rule All with no file list: every source file is copied over its counterpart in
            // desDir.
            raplace.ReplaceType = ReplaceType.All;
            raplace.ShowDialog();
        }
    }
}

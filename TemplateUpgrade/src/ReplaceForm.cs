/*
 * Modal dialog that copies a source folder tree into a destination on a BackgroundWorker while a
 * progress bar tracks the share of files handled. Callers set SrcDir, DesDir, ReplaceType and, for
 * the Single rule, FileList, then call ShowDialog. The Load event starts the worker, progress
 * reports update the bar on the UI thread, and completion stores the outcome in Result and closes
 * the form, which returns from ShowDialog. Subfolders missing at the destination are copied whole,
 * files in existing subfolders are overwritten according to the rule, and files in the source root
 * are always overwritten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using Quavito.Hematology.Utility;
using PrintPlatform.Common;

namespace TemplateUpgrade
{
    public class ReplaceForm : Form
    {        
        #region 成员变量

        /// <summary>
        /// Set from the worker's return value on completion; false until then and whenever the copy
        /// failed.
        /// </summary>
        private bool result;

        private BackgroundWorker fileWorker;

        private string srcDir;

        private string desDir;

        /// <summary>
        /// Read only by the Single rule, from the worker thread, so it must be set before
        /// ShowDialog when that rule is used.
        /// </summary>
        private List<FileInfo> fileList;

        private ReplaceType replaceType;

        private IContainer components;

        private ProgressBar progressBar;

        #endregion

        #region 构造函数
        public ReplaceForm()
        {
            InitializeComponent();

            //初始化进度条
            progressBar.Minimum = 0;
            // The 0 to 100 range with step 1 matches the whole-number percentages the worker
            // reports.
            progressBar.Maximum = 100;
            progressBar.Step = 1;
        }
        #endregion

        #region 属性

        public bool Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        public string SrcDir
        {
            get { return srcDir; }
            set { srcDir = value; }
        }

        public string DesDir
        {
            get { return desDir; }
            set { desDir = value; }
        }

        public List<FileInfo> FileList
        {
            get { return fileList; }
            set { fileList = value; }
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public ReplaceType ReplaceType
        {
            get { return replaceType; }
            set { replaceType = value; }
        }
        #endregion

        // 用于 F4 按键的处理, 否则按键后窗体会关闭
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Each command key is echoed to the console before it is handled.
            Console.WriteLine(keyData);
            // Returning true marks Alt+F4 as handled so it never reaches the form; every other key
            // goes to the base handling.
            if (keyData == (Keys.F4 | Keys.Alt))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region 新旧目录处理函数
        /// <summary>
        /// Returns every descendant folder, listing a folder's direct children before their own
        /// descendants: a root holding A (which holds A1) and B yields [A, B, A1].
        /// </summary>
        private List<DirectoryInfo> GetAllSubDirs(DirectoryInfo rootDir)
        {
            List<DirectoryInfo> dirs = new List<DirectoryInfo>();

            DirectoryInfo[] sonDirs = rootDir.GetDirectories();
            dirs.AddRange(sonDirs);

            foreach (DirectoryInfo d in sonDirs)
            {
                dirs.AddRange(GetAllSubDirs(d));
            }

            return dirs;
        }

        /// <summary>
        /// 替换 file, 源目录是 src, 目标目录是 des
        /// </summary>
        /// <param name="src">源目录</param>
        /// <param name="des">目标目录</param>
        /// <param name="rt">替换的规则</param>
        /// <returns>替换结果</returns>
        private bool Replace(BackgroundWorker worker, string src, string des, ReplaceType rt)
        {
            // Returns false without touching anything when the worker or either path is missing.
            // An empty source tree returns true before the destination is created.
            if (null == worker || String.IsNullOrEmpty(src) || String.IsNullOrEmpty(des))
            {
                return false;
            }

            try
            {
                //统计文件个数
                int filesCount = 0;
                
                int fileIndex = 0;
                int currentPercent = 0;

                DirectoryInfo srcDir = new DirectoryInfo(src);
                List<DirectoryInfo> srcDirs = GetAllSubDirs(srcDir);
                var srcFiles = srcDir.GetFiles();

                //统计文件个数
                foreach (DirectoryInfo dInfo in srcDirs)
                {
                    filesCount += dInfo.GetFiles().Length;
                }
                filesCount += srcFiles.Length;

                if (0 == filesCount)
                {
                    return true;
                }

                FileSystemOperator.CreateDir(des, true);
                foreach (DirectoryInfo dInfo in srcDirs)
                {
                    // Maps a source subfolder to the destination by swapping the source root path
                    // for des: with source X\New and des X\Tpl, X\New\Blood becomes X\Tpl\Blood.
                    string desDirPath = dInfo.FullName.Replace(srcDir.FullName, des);
                    if (!Directory.Exists(desDirPath))
                    {
                        FileSystemOperator.CreateDir(desDirPath, true);
                        //直接复制整个目录
                        foreach (FileInfo fInfo in dInfo.GetFiles())
                        {
                            var desFilePath = Path.Combine(desDirPath, fInfo.Name);
                            fInfo.CopyTo(desFilePath, true);
                            FileSystemOperator.SetFileEveryoneFullCtrl(desFilePath);

                            //更新进度条
                            ++fileIndex;
                            // Percentages use integer division over the total counted beforehand,
                            // so with 3 files the bar moves to 33, 66 and 100; Math.Min keeps the
                            // value at or below the bar's maximum.
                            currentPercent = Math.Min(100, fileIndex * 100 / filesCount);
                            worker.ReportProgress(currentPercent);
                        }
                    }
                    else
                    {
                        //先创建目录
                        FileSystemOperator.CreateDir(desDirPath, true);
                        //目录存在则 按文件是否在替换范围进行判断
                        foreach (FileInfo fInfo in dInfo.GetFiles())
                        {
                            string desFilePath = Path.Combine(desDirPath, fInfo.Name);
                            if (FileNeedReplace(fInfo, desFilePath, rt))
                            {
                                fInfo.CopyTo(desFilePath, true);
                            }
                            // Permissions are set on the destination file even when it was kept
                            // rather than replaced.
                            FileSystemOperator.SetFileEveryoneFullCtrl(desFilePath);

                            //更新进度条
                            ++fileIndex;
                            currentPercent = Math.Min(100, fileIndex * 100 / filesCount);
                            worker.ReportProgress(currentPercent);
                        }
                    }
                }

                //主目录文件替换
                foreach (FileInfo fInfo in srcFiles)
                {
                    // Root-level files are copied whatever the rule, so anything placed there
                    // always takes the new version.
                    fInfo.CopyTo(Path.Combine(des, fInfo.Name), true);
                    FileSystemOperator.SetFileEveryoneFullCtrl(Path.Combine(des, fInfo.Name));

                    //更新进度条
                    ++fileIndex;
                    currentPercent = Math.Min(100, fileIndex * 100 / filesCount);
                    worker.ReportProgress(currentPercent);
                }
            }
            catch (Exception e)
            {
                // Any exception stops the copy partway, leaves the files already copied in place
                // and makes the result false.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断文件是否需要被替换
        /// </summary>
        /// <param name="file">新文件</param>
        /// <param name="filePath">旧文件路径</param>
        /// <returns></returns>
        private bool FileNeedReplace(FileInfo file, string filePath, ReplaceType rt)
        {
            // A destination file counts as absent, and is replaced, when FileIsInDirectory finds
            // no *.xml of the same name there, which covers every non-XML file. Otherwise All
            // replaces, AllNot keeps, NotChanged replaces only templates not marked as changed,
            // Single replaces only listed files, and any other rule keeps.
            FileInfo desFile = new FileInfo(filePath);
            //*1* 文件不存在
            if (!Program.FileIsInDirectory(file, desFile.Directory))
            {
                return true;
            }

            switch (rt)
            {
                case ReplaceType.All:
                    {
                        return true;
                    }
                case ReplaceType.AllNot:
                    {
                        return false;
                    }
                case ReplaceType.NotChanged:
                    {
                        if (!Program.TemplateIsChanged(filePath))
                        {
                            return true;
                        }
                        return false;
                    }
                case ReplaceType.Single:
                    {
                        if (FileIsInList(filePath, fileList))
                        {
                            return true;
                        }
                        return false;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        private static bool FileIsInList(string filePath, List<FileInfo> fileList)
        {
            foreach (FileInfo file in fileList)
            {
                // Both sides are normalized with Path.GetFullPath before an exact, case-sensitive
                // string comparison.
                if (Path.GetFullPath(file.FullName) == Path.GetFullPath(filePath))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 主窗体UI事件
        private void ReplaceForm_Load(object sender, EventArgs e)
        {
            StartFileWorker();
        }

        /// <summary>
        /// Fills the bar, drops the worker reference and closes the form, which ends the caller's
        /// ShowDialog.
        /// </summary>
        private void CloseForm()
        {
            if (null != progressBar)
            {
                progressBar.Value = progressBar.Maximum;
            }

            fileWorker = null;

            this.Close();
          
        }
        #endregion

        #region 文件复制线程事件及管理

        /// <summary>
        /// Runs on a thread-pool thread, so it touches no controls and reports progress through the
        /// worker instead.
        /// </summary>
        private void OnFilesWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            WorkerArgs args = e.Argument as WorkerArgs;

            //文件线程函数
            e.Result = Replace(worker, args.SrcDir, args.DesDir, args.OperateType);

            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void OnFileWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result carries the bool returned by Replace; it is read here on the UI thread
            // before the form closes.
            result = (bool)e.Result;
            CloseForm();
        }

        private void OnProcessChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the bar can be set directly.
            progressBar.Value = e.ProgressPercentage;
        }

        private void StartFileWorker()
        {
            fileWorker = new BackgroundWorker();
            fileWorker.WorkerReportsProgress = true;
            fileWorker.WorkerSupportsCancellation = false;

            fileWorker.DoWork += OnFilesWork;
            fileWorker.RunWorkerCompleted += OnFileWorkerCompleted;
            fileWorker.ProgressChanged += OnProcessChanged;

            // The directories and the rule are packed into WorkerArgs at start; fileList is not,
            // and FileNeedReplace reads the form's field instead.
            fileWorker.RunWorkerAsync(new WorkerArgs(srcDir, desDir, replaceType));
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReplaceForm));
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 1;
            this.progressBar.Style = ProgressBarStyle.Continuous;
            // 
            // ReplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReplaceForm";
            this.TopMost = true;
            this.Load += new EventHandler(this.ReplaceForm_Load);
            this.ResumeLayout(false);
        }

        //内部线程文件传参类
        #region 线程传参类
        private class WorkerArgs
        {
            /// <summary>
            /// These values reach the worker as DoWork's argument.
            /// </summary>
            private string srcDir;
            private string desDir;
            private ReplaceType operateType;
            
            public WorkerArgs(string fromDir, string toDir, ReplaceType type)
            {
                srcDir = fromDir;
                desDir = toDir;
                operateType = type;
            }

            public string SrcDir
            {
                set { srcDir = value; }
                get { return srcDir; }
            }

            public string DesDir
            {
                set { desDir = value; }
                get { return desDir; }
            }

            public ReplaceType OperateType
            {
                get { return operateType; }
                set { operateType = value; }
            }
        }
        #endregion
    }
}

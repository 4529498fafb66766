/*
 * FolderSelectDialog wraps a FolderBrowserDialog and can remember the last confirmed folder
 * between runs. When RestoreDirectory is set and no initial folder is given, ShowDialog seeds the
 * browser from a one-line Unicode text file in the local application data folder. After an OK it
 * overwrites that file with the chosen path. The wrapper owns the browser dialog and disposes it
 * once.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.Windows.Forms;
    using System.IO;

    public class FolderSelectDialog : IDisposable
    {    
        /// <summary>
        /// The file sits directly in LocalApplicationData, not in a subfolder.
        /// </summary>
        private const string saveFileName = "defaultpath.cfg";

        private FolderBrowserDialog browserDlg;
        private bool isDisposed;

        public FolderSelectDialog()
        {
            browserDlg = new FolderBrowserDialog();    
        }
        
        public string FolderName
        {
            get { return browserDlg.SelectedPath; }
        }

        public string Title
        {
            get { return browserDlg.Description; }
            // A null description is stored as an empty string.
            set { browserDlg.Description = (string.IsNullOrEmpty(value)) ? string.Empty : value; }
        }

        /// <summary>
        /// This property shares SelectedPath with FolderName, so setting it also changes FolderName
        /// until the user picks another folder.
        /// </summary>
        public string InitialDirectory
        {
            get { return browserDlg.SelectedPath; }
            set { browserDlg.SelectedPath = (string.IsNullOrEmpty(value)) ? string.Empty : value; }
        }
        
        public bool RestoreDirectory { get; set; }

        private static string SaveFileName
        {
            get
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                path = Path.Combine(path, saveFileName);
                return path;
            }
        }

        public bool ShowDialog()
        {
            bool result = false;
            DialogResult share = DialogResult.No;

            //如果设置了打开上次保存状态的属性，而初始文件名为空时，尝试读入上次状态信息
            if (RestoreDirectory && string.IsNullOrEmpty(InitialDirectory))
            {
                string tempPath = ReadDefaultDirectory();
                if (!string.IsNullOrEmpty(tempPath))
                {
                    browserDlg.SelectedPath = tempPath;
                }
            }

            //打开文件选择框
            share = browserDlg.ShowDialog();
            // Any result other than OK, including Cancel, returns false and leaves the saved file
            // untouched.
            result = (DialogResult.OK == share);

            //用户单击了对话框"确定"，记录状态
            if (result && RestoreDirectory)
            {
                SaveDefaultDirectory(FolderName);
            }

            return result;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// isDisposed makes repeated calls do nothing. browserDlg is set to null here, so the other
        /// members must not be used after Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            if (browserDlg != null)
            {
                browserDlg.Dispose();
                browserDlg = null;
            }

            isDisposed = true;
        }

        private static string ReadDefaultDirectory()
        {
            string path = SaveFileName;
            // A missing file yields an empty string, and ShowDialog then keeps the browser's own
            // starting folder.
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            string filePath = string.Empty;
            FileStream inputFile = null;
            StreamReader reader = null;
            try
            {
                // FileShare.None makes a concurrent open of the same file fail with an exception,
                // which reaches ShowDialog's caller.
                inputFile = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None);
                reader = new StreamReader(inputFile, System.Text.Encoding.Unicode);
                // Only the first line is read. An empty file gives null, which ShowDialog treats
                // as empty.
                filePath = reader.ReadLine();
                return filePath;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                if (inputFile != null)
                {
                    inputFile.Close();
                    inputFile = null;
                }
            }
        }

        private static void SaveDefaultDirectory(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            FileStream outputFile = null;
            StreamWriter writer = null;
            try
            {
                // FileMode.Create truncates earlier content, so the file only ever holds the
                // latest folder.
                outputFile = File.Open(SaveFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                writer = new StreamWriter(outputFile, System.Text.Encoding.Unicode);
                writer.WriteLine(path);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
                if (outputFile != null)
                {
                    outputFile.Close();
                    outputFile = null;
                }
            }
        }                
    }
}

/*
 * Dialog that lists every .xml file under DesDir, subfolders included, as paths relative to
 * DesDir, and returns the checked ones as FileInfo objects. DesDir must be set before the form is
 * shown, because Load fills the list from it, and GetFileList joins each checked path back onto
 * DesDir.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PrintPlatform.Common;

namespace TemplateUpgrade
{
    /// <summary>
    /// 列出打印模板目录下的全部模板文件，选中的文件将被替换
    /// </summary>
    public partial class TemplateForm : Form
    {
        private string desDir;

        public TemplateForm()
        {
            InitializeComponent();
            buttonOK.Text = ResourceManager.GetString("OK");
            buttonCancel.Text = ResourceManager.GetString("Cancel");
        }

        public string DesDir
        {
            get { return desDir; }
            set { desDir = value; }
        }

        public List<FileInfo> GetFileList()
        {
            List<FileInfo> files = new List<FileInfo>();
            foreach (object item in checkedListBoxFiles.CheckedItems)
            {
                files.Add(new FileInfo(Path.Combine(desDir, item.ToString())));
            }
            return files;
        }

        private void TemplateForm_Load(object sender, EventArgs e)
        {
            // A missing or null DesDir leaves the list empty, so GetFileList returns an empty
            // list.
            if (!Directory.Exists(desDir))
            {
                return;
            }
            // The root ends in exactly one separator, so Substring drops it as well: root C:\T
            // plus file C:\T\a\b.xml gives a\b.xml.
            string root = Path.GetFullPath(desDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string file in Directory.GetFiles(desDir, "*.xml", SearchOption.AllDirectories))
            {
                checkedListBoxFiles.Items.Add(Path.GetFullPath(file).Substring(root.Length));
            }
        }
    }
}

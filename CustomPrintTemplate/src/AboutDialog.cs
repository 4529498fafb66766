/*
 * Shows the about box: the constructor lays out the designer controls, puts a fixed description
 * into the read-only text box, and appends the contents of Version.ini from the startup folder to
 * the version label's resource text.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Text;

namespace CustomPrintTemplate
{
    internal partial class AboutDialog : Form
    {
        public AboutDialog()
        {
            this.InitializeComponent();
            //描述
            string stringDesc = "www.petclinicsuite.example";
            this.textBoxDescription.Text = stringDesc;

            //Version.ini--aboutdialog--更改产品版本号时使用注意修改aboutDialog版本号
            string versionFile = Path.Combine(Application.StartupPath, "Version.ini");
            // Stays empty when Version.ini is absent, so the label then keeps only its resource
            // text.
            string strVersion = string.Empty;
            if (File.Exists(versionFile))
            {
                // The file is opened read-only with FileShare.Read, so other readers can open it
                // at the same time.
                using (FileStream fs = File.Open(versionFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        StringBuilder sb = new StringBuilder();
                        // Peek returns -1 at end of stream, so an empty file leaves strVersion
                        // empty; otherwise the whole file, line breaks included, is appended.
                        if (sr.Peek() >= 0)
                        {
                            sb.Append(sr.ReadToEnd());
                        }
                        strVersion = sb.ToString();
                    }
                }
            }
            this.labelVersion.Text = this.labelVersion.Text + strVersion;
        }
        #region 属性
        /// <summary>
        /// 获取程序集版本
        /// </summary>
        public string AssemblyVersion
        {
            // Reads the version of the assembly running this code and formats it as dot-separated
            // numbers, such as 1.0.0.0.
            get
            {
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                return assembly.GetName().Version.ToString();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}

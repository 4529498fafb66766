/*
 * Implements the wizard page where the user picks head, body and tail business objects by type
 * name. On Load, each list is filled from the TypeName attributes in its XML file under
 * MainForm.BusinessObjPath. Each list's TextChanged handler keeps a validity flag. Step2_Leave
 * turns those flags into Valid and reports the first invalid choice. UpdateInfo copies the three
 * chosen names onto controller.info.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using PrintPlatform.Common;

namespace CustomPrintTemplate
{
    public class Step2 : BaseStep
    {
        #region 成员
        /// <summary>
        /// Read once when the page is constructed; later changes to MainForm.BusinessObjPath do not
        /// reach it.
        /// </summary>
        private string bsFilePath = MainForm.BusinessObjPath;
        private string[] headBsObjFileName;           // 头部业务对象查找文件
        private string[] bodyBsObjFileName;           // 表身业务对象查找文件
        private string[] tailBsObjFileName;           // 尾部业务对象查找文件
        private bool headValid = true;                // 头部业务对象是否有效
        private bool bodyValid = true;                // 表身业务对象是否有效
        private bool tailValid = true;                // 尾部业务对象是否有效
        #endregion

        public Step2()
        {
            InitializeComponent();
            // Each list names one file in bsFilePath; InitBsSelection reads every listed file in
            // order, so adding names adds more items to the same list.
            headBsObjFileName = new string[1] { "HeadBusinessObj.xml" };
            bodyBsObjFileName = new string[1] { "BodyBusinessObj.xml" };
            tailBsObjFileName = new string[1] { "TailBusinessObj.xml" };
        }

        /// <summary>
        /// 页面加载时执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Step2_Load(object sender, EventArgs e)
        {
            // Cleared first so a repeated Load does not keep items from an earlier fill.
            this.comboBoxHead.Items.Clear();
            this.comboBoxBody.Items.Clear();
            this.comboBoxTail.Items.Clear();

            InitBsSelection(this.comboBoxHead, headBsObjFileName);
            InitBsSelection(this.comboBoxBody, bodyBsObjFileName);
            InitBsSelection(this.comboBoxTail, tailBsObjFileName);
        }

        /// <summary>
        /// Stores the list text as shown, so an empty string is stored when nothing is selected.
        /// </summary>
        public override void UpdateInfo()
        {
            if (controller == null)
                return;
            if (controller.info == null)
                return;
            controller.info.HeadBsObjName = this.comboBoxHead.Text;
            controller.info.BodyBsObjName = this.comboBoxBody.Text;
            controller.info.TailBsObjName = this.comboBoxTail.Text;
        }

        /// <summary>
        /// 初始化业务对象
        /// </summary>
        private void InitBsSelection(ComboBox combox, string[] fileNames)
        {
            if (fileNames.Length == 0)
                return;
            for (int i = 0; i < fileNames.Length; i++)
            {
                // The folder and file name are joined with a backslash; a missing file is skipped
                // silently.
                string file = this.bsFilePath + "\\" + fileNames[i];
                if (!File.Exists(file))
                {
                    continue;
                }
                XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the file.
                doc.XmlResolver = null;
                try
                {
                    doc.Load(file);
                }
                catch
                {
                    // One message is shown and break ends the loop, so any later files are not
                    // read; items already added stay.
                    MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILEERROR"));
                    break;
                }
                XmlElement root = doc.DocumentElement;
                // Matches only direct child elements of the root named BusinessObjs. Each adds its
                // TypeName attribute (an empty string when absent), and duplicates are not
                // filtered.
                XmlNodeList nodeList = root.SelectNodes("BusinessObjs");
                if (nodeList.Count == 0)
                    continue;
                foreach (XmlNode node in nodeList)
                {
                    XmlElement element = node as XmlElement;
                    combox.Items.Add(element.GetAttribute("TypeName"));
                }
            }
        }

        /// <summary>
        /// Does nothing; this page's validity comes only from Step2_Leave.
        /// </summary>
        public override void CheckValid()
        {
        }

        private void Step2_Leave(object sender, EventArgs e)
        {
            // The flags come from the three TextChanged handlers, so Valid reflects the last text
            // each list held.
            this.Valid = (this.headValid && this.bodyValid && this.tailValid);
            if (((WizardForm)this.Parent.Parent).BtnCancel.ContainsFocus)
                return;

            // Only the first invalid list (head, then body, then tail) is reported, and focus
            // returns to it.
            if (!headValid)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_HEADERROR"));
                this.comboBoxHead.Focus();
                return;
            }

            if (!bodyValid)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BODYERROR"));
                this.comboBoxBody.Focus();
                return;
            }

            if (!tailValid)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_TAILERROR"));
                this.comboBoxTail.Focus();
                return;
            }
        }

        private void comboBoxHead_TextChanged(object sender, EventArgs e)
        {
            string name = this.comboBoxHead.Text;
            // Valid when nothing is chosen or the text exactly equals one of the loaded items.
            if (this.comboBoxHead.Items.Contains(name) ||
                string.IsNullOrEmpty(name))
            {
                this.headValid = true;
                return;
            }
            this.headValid = false;
            return;
        }

        private void comboBoxBody_TextChanged(object sender, EventArgs e)
        {
            string name = this.comboBoxBody.Text;
            if (this.comboBoxBody.Items.Contains(name) ||
                string.IsNullOrEmpty(name))
            {
                this.bodyValid = true;
                return;
            }
            this.bodyValid = false;
            return;
        }

        private void comboBoxTail_TextChanged(object sender, EventArgs e)
        {
            string name = this.comboBoxTail.Text;
            if (this.comboBoxTail.Items.Contains(name) ||
                string.IsNullOrEmpty(name))
            {
                this.tailValid = true;
                return;
            }
            this.tailValid = false;
            return;
        }

        #region 自动生成未改动

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step2));
            this.groupBoxBsObj = new System.Windows.Forms.GroupBox();
            this.lblTail = new System.Windows.Forms.Label();
            this.lblBody = new System.Windows.Forms.Label();
            this.lblHead = new System.Windows.Forms.Label();
            this.comboBoxTail = new System.Windows.Forms.ComboBox();
            this.comboBoxBody = new System.Windows.Forms.ComboBox();
            this.comboBoxHead = new System.Windows.Forms.ComboBox();
            this.groupBoxBsObj.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxBsObj
            // 
            this.groupBoxBsObj.AccessibleDescription = null;
            this.groupBoxBsObj.AccessibleName = null;
            resources.ApplyResources(this.groupBoxBsObj, "groupBoxBsObj");
            this.groupBoxBsObj.BackgroundImage = null;
            this.groupBoxBsObj.Controls.Add(this.lblTail);
            this.groupBoxBsObj.Controls.Add(this.lblBody);
            this.groupBoxBsObj.Controls.Add(this.lblHead);
            this.groupBoxBsObj.Controls.Add(this.comboBoxTail);
            this.groupBoxBsObj.Controls.Add(this.comboBoxBody);
            this.groupBoxBsObj.Controls.Add(this.comboBoxHead);
            this.groupBoxBsObj.Font = null;
            this.groupBoxBsObj.Name = "groupBoxBsObj";
            this.groupBoxBsObj.TabStop = false;
            // 
            // lblTail
            // 
            this.lblTail.AccessibleDescription = null;
            this.lblTail.AccessibleName = null;
            resources.ApplyResources(this.lblTail, "lblTail");
            this.lblTail.Font = null;
            this.lblTail.Name = "lblTail";
            // 
            // lblBody
            // 
            this.lblBody.AccessibleDescription = null;
            this.lblBody.AccessibleName = null;
            resources.ApplyResources(this.lblBody, "lblBody");
            this.lblBody.Font = null;
            this.lblBody.Name = "lblBody";
            // 
            // lblHead
            // 
            this.lblHead.AccessibleDescription = null;
            this.lblHead.AccessibleName = null;
            resources.ApplyResources(this.lblHead, "lblHead");
            this.lblHead.Font = null;
            this.lblHead.Name = "lblHead";
            // 
            // comboBoxTail
            // 
            this.comboBoxTail.AccessibleDescription = null;
            this.comboBoxTail.AccessibleName = null;
            resources.ApplyResources(this.comboBoxTail, "comboBoxTail");
            this.comboBoxTail.BackgroundImage = null;
            this.comboBoxTail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTail.Font = null;
            this.comboBoxTail.FormattingEnabled = true;
            this.comboBoxTail.Name = "comboBoxTail";
            this.comboBoxTail.TextChanged += new System.EventHandler(this.comboBoxTail_TextChanged);
            // 
            // comboBoxBody
            // 
            this.comboBoxBody.AccessibleDescription = null;
            this.comboBoxBody.AccessibleName = null;
            resources.ApplyResources(this.comboBoxBody, "comboBoxBody");
            this.comboBoxBody.BackgroundImage = null;
            this.comboBoxBody.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBody.Font = null;
            this.comboBoxBody.FormattingEnabled = true;
            this.comboBoxBody.Name = "comboBoxBody";
            this.comboBoxBody.TextChanged += new System.EventHandler(this.comboBoxBody_TextChanged);
            // 
            // comboBoxHead
            // 
            this.comboBoxHead.AccessibleDescription = null;
            this.comboBoxHead.AccessibleName = null;
            resources.ApplyResources(this.comboBoxHead, "comboBoxHead");
            this.comboBoxHead.BackgroundImage = null;
            this.comboBoxHead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHead.Font = null;
            this.comboBoxHead.FormattingEnabled = true;
            this.comboBoxHead.Name = "comboBoxHead";
            this.comboBoxHead.TextChanged += new System.EventHandler(this.comboBoxHead_TextChanged);
            // 
            // Step2
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBoxBsObj);
            this.Font = null;
            this.Name = "Step2";
            this.Load += new System.EventHandler(this.Step2_Load);
            this.Leave += new System.EventHandler(this.Step2_Leave);
            this.groupBoxBsObj.ResumeLayout(false);
            this.groupBoxBsObj.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 组件
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxBsObj;
        private System.Windows.Forms.ComboBox comboBoxTail;
        private System.Windows.Forms.ComboBox comboBoxBody;
        private System.Windows.Forms.ComboBox comboBoxHead;
        private System.Windows.Forms.Label lblTail;
        private System.Windows.Forms.Label lblBody;
        private System.Windows.Forms.Label lblHead;
        #endregion

     }
}

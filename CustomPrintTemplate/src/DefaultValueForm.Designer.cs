using System.Drawing;
using System.Windows.Forms;

namespace CustomPrintTemplate
{
    partial class DefaultValueForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 树形操作菜单控件
        /// </summary>
        private TreeView treeViewControl;

        /// <summary>
        /// 参数操作面板
        /// </summary>
        private Panel panelView;
        private Button btnOK;
        private Button btnCancel;
        private Button btnApply;
        private Button btnDefault;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultValueForm));
            this.treeViewControl = new TreeView();
            this.panelView = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.btnApply = new Button();
            this.btnDefault = new Button();
            this.SuspendLayout();
            // 
            // treeViewControl
            // 
            resources.ApplyResources(this.treeViewControl, "treeViewControl");
            this.treeViewControl.Name = "treeViewControl";
            this.treeViewControl.AfterSelect += new TreeViewEventHandler(this.treeViewControl_AfterSelect);
            // 
            // panelView
            // 
            resources.ApplyResources(this.panelView, "panelView");
            this.panelView.Name = "panelView";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnDefault
            // 
            resources.ApplyResources(this.btnDefault, "btnDefault");
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // DefaultValueForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panelView);
            this.Controls.Add(this.treeViewControl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultValueForm";
            this.Load += new System.EventHandler(this.DefaultValueForm_Load);
            this.ResumeLayout(false);
        }
    }
}

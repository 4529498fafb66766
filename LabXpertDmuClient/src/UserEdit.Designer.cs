using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Res = LabXpertDmuClient.Properties.Resources;

namespace LabXpertDmuClient
{
    partial class UserEdit
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEdit));
            this.btnCancel = new MRButton();
            this.btnOK = new MRButton();
            this.lblLogName = new MRLabel();
            this.txtLogName = new MRTextBox();
            this.txtName = new MRTextBox();
            this.lblName = new MRLabel();
            this.cmbxUserRole = new MRComboBox();
            this.lblUserRole = new MRLabel();
            this.lblRemark = new MRLabel();
            this.txtRemark = new MRTextBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(385, 321);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(205, 321);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // lblLogName
            // 
            this.lblLogName.AutoSize = true;
            this.lblLogName.BackColor = System.Drawing.Color.Azure;
            this.lblLogName.Identifier = null;
            this.lblLogName.Image = null;
            this.lblLogName.Location = new System.Drawing.Point(44, 92);
            this.lblLogName.Name = "lblLogName";
            this.lblLogName.PageRepeatPrint = false;
            this.lblLogName.PrintId = null;
            this.lblLogName.Size = new System.Drawing.Size(58, 21);
            this.lblLogName.TabIndex = 8;
            this.lblLogName.Text = "用户名";
            this.lblLogName.UseMnemonic = false;
            // 
            // txtLogName
            // 
            this.txtLogName.Identifier = null;
            this.txtLogName.Location = new System.Drawing.Point(179, 89);
            this.txtLogName.MaxLength = 20;
            this.txtLogName.Name = "txtLogName";
            this.txtLogName.PageRepeatPrint = false;
            this.txtLogName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtLogName.PrintId = null;
            this.txtLogName.ReadOnly = true;
            this.txtLogName.Size = new System.Drawing.Size(348, 29);
            this.txtLogName.TabIndex = 0;
            // 
            // txtName
            // 
            this.txtName.Identifier = null;
            this.txtName.Location = new System.Drawing.Point(179, 136);
            this.txtName.MaxLength = 20;
            this.txtName.Name = "txtName";
            this.txtName.PageRepeatPrint = false;
            this.txtName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.PrintId = null;
            this.txtName.Size = new System.Drawing.Size(348, 29);
            this.txtName.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Azure;
            this.lblName.Identifier = null;
            this.lblName.Image = null;
            this.lblName.Location = new System.Drawing.Point(44, 139);
            this.lblName.Name = "lblName";
            this.lblName.PageRepeatPrint = false;
            this.lblName.PrintId = null;
            this.lblName.Size = new System.Drawing.Size(52, 21);
            this.lblName.TabIndex = 14;
            this.lblName.Text = "姓  名";
            this.lblName.UseMnemonic = false;
            // 
            // cmbxUserRole
            // 
            this.cmbxUserRole.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbxUserRole.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbxUserRole.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbxUserRole.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbxUserRole.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbxUserRole.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbxUserRole.AdvancedProperty.Trim = TrimMode.Both;
            this.cmbxUserRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxUserRole.FormattingEnabled = true;
            this.cmbxUserRole.Location = new System.Drawing.Point(179, 188);
            this.cmbxUserRole.MaxLength = 20;
            this.cmbxUserRole.Name = "cmbxUserRole";
            this.cmbxUserRole.ReadOnly = false;
            this.cmbxUserRole.Size = new System.Drawing.Size(348, 29);
            this.cmbxUserRole.TabIndex = 1;
            // 
            // lblUserRole
            // 
            this.lblUserRole.AutoSize = true;
            this.lblUserRole.BackColor = System.Drawing.Color.Azure;
            this.lblUserRole.Identifier = null;
            this.lblUserRole.Image = null;
            this.lblUserRole.Location = new System.Drawing.Point(44, 191);
            this.lblUserRole.Name = "lblUserRole";
            this.lblUserRole.PageRepeatPrint = false;
            this.lblUserRole.PrintId = null;
            this.lblUserRole.Size = new System.Drawing.Size(58, 21);
            this.lblUserRole.TabIndex = 18;
            this.lblUserRole.Text = "用户组";
            this.lblUserRole.UseMnemonic = false;
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.BackColor = System.Drawing.Color.Azure;
            this.lblRemark.Identifier = null;
            this.lblRemark.Image = null;
            this.lblRemark.Location = new System.Drawing.Point(44, 238);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.PageRepeatPrint = false;
            this.lblRemark.PrintId = null;
            this.lblRemark.Size = new System.Drawing.Size(52, 21);
            this.lblRemark.TabIndex = 20;
            this.lblRemark.Text = "备  注";
            this.lblRemark.UseMnemonic = false;
            // 
            // txtRemark
            // 
            this.txtRemark.Identifier = null;
            this.txtRemark.Location = new System.Drawing.Point(179, 235);
            this.txtRemark.MaxLength = 100;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.PageRepeatPrint = false;
            this.txtRemark.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtRemark.PrintId = null;
            this.txtRemark.Size = new System.Drawing.Size(348, 29);
            this.txtRemark.TabIndex = 2;
            // 
            // UserEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(623, 387);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.cmbxUserRole);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtLogName);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.lblUserRole);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblLogName);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = Res.LOGO1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(623, 387);
            this.MinimizeBox = false;
            this.Name = "UserEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "编辑";
            this.Controls.SetChildIndex(this.lblLogName, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.lblUserRole, 0);
            this.Controls.SetChildIndex(this.lblRemark, 0);
            this.Controls.SetChildIndex(this.txtLogName, 0);
            this.Controls.SetChildIndex(this.txtName, 0);
            this.Controls.SetChildIndex(this.cmbxUserRole, 0);
            this.Controls.SetChildIndex(this.txtRemark, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private MRLabel lblLogName;
        private MRTextBox txtLogName;
        private MRTextBox txtName;
        private MRLabel lblName;
        private MRComboBox cmbxUserRole;
        private MRLabel lblUserRole;
        private MRLabel lblRemark;
        private MRTextBox txtRemark;
    }
}

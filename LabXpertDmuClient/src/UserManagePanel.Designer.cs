namespace LabXpertDmuClient
{
    partial class UserManagePanel
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserManagePanel));
            this.mrSplitContainer1 = new Quavito.Hematology.PublicControls.MRSplitContainer();
            this.dgvUserList = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.dgvtxtLogName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtxtUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtxtRole = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtxtRemark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnChangePassWord = new Quavito.Hematology.PublicControls.MRButton();
            this.mrPanel1 = new Quavito.Hematology.PublicControls.MRPanel();
            this.btnReSetPassword = new Quavito.Hematology.PublicControls.MRButton();
            this.btnDelUser = new Quavito.Hematology.PublicControls.MRButton();
            this.btnChangeUserInfo = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAddUser = new Quavito.Hematology.PublicControls.MRButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mrSplitContainer1)).BeginInit();
            this.mrSplitContainer1.Panel1.SuspendLayout();
            this.mrSplitContainer1.Panel2.SuspendLayout();
            this.mrSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUserList)).BeginInit();
            this.mrPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mrSplitContainer1
            // 
            this.mrSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.mrSplitContainer1.Name = "mrSplitContainer1";
            // 
            // mrSplitContainer1.Panel1
            // 
            this.mrSplitContainer1.Panel1.Controls.Add(this.dgvUserList);
            // 
            // mrSplitContainer1.Panel2
            // 
            this.mrSplitContainer1.Panel2.Controls.Add(this.btnChangePassWord);
            this.mrSplitContainer1.Panel2.Controls.Add(this.mrPanel1);
            this.mrSplitContainer1.Panel2MinSize = 180;
            this.mrSplitContainer1.Size = new System.Drawing.Size(900, 506);
            this.mrSplitContainer1.SplitterDistance = 684;
            this.mrSplitContainer1.TabIndex = 0;
            // 
            // dgvUserList
            // 
            this.dgvUserList.AllowUserToAddRows = false;
            this.dgvUserList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvUserList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvtxtLogName,
            this.dgvtxtUserName,
            this.dgvtxtRole,
            this.dgvtxtRemark});
            this.dgvUserList.CrossHeadText = null;
            this.dgvUserList.Identifier = null;
            this.dgvUserList.Location = new System.Drawing.Point(0, 10);
            this.dgvUserList.MultiSelect = false;
            this.dgvUserList.Name = "dgvUserList";
            this.dgvUserList.PageRepeatPrint = false;
            this.dgvUserList.PrintId = null;
            this.dgvUserList.ReadOnly = true;
            this.dgvUserList.RowHeadersVisible = false;
            this.dgvUserList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvUserList.Size = new System.Drawing.Size(681, 484);
            this.dgvUserList.TabIndex = 0;
            this.dgvUserList.VirtualModeSortedColumn = null;
            this.dgvUserList.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // dgvtxtLogName
            // 
            this.dgvtxtLogName.HeaderText = "登录名";
            this.dgvtxtLogName.Name = "dgvtxtLogName";
            this.dgvtxtLogName.ReadOnly = true;
            this.dgvtxtLogName.Width = 150;
            // 
            // dgvtxtUserName
            // 
            this.dgvtxtUserName.HeaderText = "用户姓名";
            this.dgvtxtUserName.Name = "dgvtxtUserName";
            this.dgvtxtUserName.ReadOnly = true;
            this.dgvtxtUserName.Width = 160;
            // 
            // dgvtxtRole
            // 
            this.dgvtxtRole.HeaderText = "用户组";
            this.dgvtxtRole.Name = "dgvtxtRole";
            this.dgvtxtRole.ReadOnly = true;
            this.dgvtxtRole.Width = 150;
            // 
            // dgvtxtRemark
            // 
            this.dgvtxtRemark.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvtxtRemark.HeaderText = "备注";
            this.dgvtxtRemark.Name = "dgvtxtRemark";
            this.dgvtxtRemark.ReadOnly = true;
            // 
            // btnChangePassWord
            // 
            this.btnChangePassWord.BackColor = System.Drawing.Color.Transparent;
            this.btnChangePassWord.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnChangePassWord.BackgroundImage")));
            this.btnChangePassWord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnChangePassWord.ConstHeight = 34;
            this.btnChangePassWord.FlatAppearance.BorderSize = 0;
            this.btnChangePassWord.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnChangePassWord.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChangePassWord.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnChangePassWord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangePassWord.Image = null;
            this.btnChangePassWord.Location = new System.Drawing.Point(10, 40);
            this.btnChangePassWord.Name = "btnChangePassWord";
            this.btnChangePassWord.Size = new System.Drawing.Size(196, 34);
            this.btnChangePassWord.TabIndex = 0;
            this.btnChangePassWord.Text = "修改密码";
            this.btnChangePassWord.UseVisualStyleBackColor = false;
            this.btnChangePassWord.Click += new System.EventHandler(this.BtnChangePassWord_Click);
            // 
            // mrPanel1
            // 
            this.mrPanel1.Controls.Add(this.btnReSetPassword);
            this.mrPanel1.Controls.Add(this.btnDelUser);
            this.mrPanel1.Controls.Add(this.btnChangeUserInfo);
            this.mrPanel1.Controls.Add(this.btnAddUser);
            this.mrPanel1.Location = new System.Drawing.Point(10, 80);
            this.mrPanel1.Name = "mrPanel1";
            this.mrPanel1.Size = new System.Drawing.Size(199, 296);
            this.mrPanel1.TabIndex = 0;
            // 
            // btnReSetPassword
            // 
            this.btnReSetPassword.BackColor = System.Drawing.Color.Transparent;
            this.btnReSetPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReSetPassword.BackgroundImage")));
            this.btnReSetPassword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnReSetPassword.ConstHeight = 34;
            this.btnReSetPassword.FlatAppearance.BorderSize = 0;
            this.btnReSetPassword.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnReSetPassword.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnReSetPassword.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnReSetPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReSetPassword.Image = null;
            this.btnReSetPassword.Location = new System.Drawing.Point(0, 143);
            this.btnReSetPassword.Name = "btnReSetPassword";
            this.btnReSetPassword.Size = new System.Drawing.Size(196, 34);
            this.btnReSetPassword.TabIndex = 3;
            this.btnReSetPassword.Text = "重置密码";
            this.btnReSetPassword.UseVisualStyleBackColor = false;
            this.btnReSetPassword.Click += new System.EventHandler(this.BtnReSetPassword_Click);
            // 
            // btnDelUser
            // 
            this.btnDelUser.BackColor = System.Drawing.Color.Transparent;
            this.btnDelUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelUser.BackgroundImage")));
            this.btnDelUser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDelUser.ConstHeight = 34;
            this.btnDelUser.FlatAppearance.BorderSize = 0;
            this.btnDelUser.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDelUser.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDelUser.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDelUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelUser.Image = null;
            this.btnDelUser.Location = new System.Drawing.Point(0, 96);
            this.btnDelUser.Name = "btnDelUser";
            this.btnDelUser.Size = new System.Drawing.Size(196, 34);
            this.btnDelUser.TabIndex = 2;
            this.btnDelUser.Text = "删除";
            this.btnDelUser.UseVisualStyleBackColor = false;
            this.btnDelUser.Click += new System.EventHandler(this.BtnDelUser_Click);
            // 
            // btnChangeUserInfo
            // 
            this.btnChangeUserInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnChangeUserInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnChangeUserInfo.BackgroundImage")));
            this.btnChangeUserInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnChangeUserInfo.ConstHeight = 34;
            this.btnChangeUserInfo.FlatAppearance.BorderSize = 0;
            this.btnChangeUserInfo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnChangeUserInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChangeUserInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnChangeUserInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeUserInfo.Image = null;
            this.btnChangeUserInfo.Location = new System.Drawing.Point(0, 49);
            this.btnChangeUserInfo.Name = "btnChangeUserInfo";
            this.btnChangeUserInfo.Size = new System.Drawing.Size(196, 34);
            this.btnChangeUserInfo.TabIndex = 1;
            this.btnChangeUserInfo.Text = "编辑";
            this.btnChangeUserInfo.UseVisualStyleBackColor = false;
            this.btnChangeUserInfo.Click += new System.EventHandler(this.BtnChangeUserInfo_Click);
            // 
            // btnAddUser
            // 
            this.btnAddUser.BackColor = System.Drawing.Color.Transparent;
            this.btnAddUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddUser.BackgroundImage")));
            this.btnAddUser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddUser.ConstHeight = 34;
            this.btnAddUser.FlatAppearance.BorderSize = 0;
            this.btnAddUser.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddUser.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddUser.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddUser.Image = null;
            this.btnAddUser.Location = new System.Drawing.Point(0, 2);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(196, 34);
            this.btnAddUser.TabIndex = 0;
            this.btnAddUser.Text = "新增";
            this.btnAddUser.UseVisualStyleBackColor = false;
            this.btnAddUser.Click += new System.EventHandler(this.BtnAddUser_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "登录名";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "用户姓名";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "用户组";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "备注";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // UserManagePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.mrSplitContainer1);
            this.Name = "UserManagePanel";
            this.Size = new System.Drawing.Size(900, 506);
            this.mrSplitContainer1.Panel1.ResumeLayout(false);
            this.mrSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mrSplitContainer1)).EndInit();
            this.mrSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUserList)).EndInit();
            this.mrPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRSplitContainer mrSplitContainer1;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvUserList;
        private Quavito.Hematology.PublicControls.MRPanel mrPanel1;
        private Quavito.Hematology.PublicControls.MRButton btnChangePassWord;
        private Quavito.Hematology.PublicControls.MRButton btnReSetPassword;
        private Quavito.Hematology.PublicControls.MRButton btnDelUser;
        private Quavito.Hematology.PublicControls.MRButton btnChangeUserInfo;
        private Quavito.Hematology.PublicControls.MRButton btnAddUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxtLogName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxtUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxtRole;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxtRemark;
    }
}

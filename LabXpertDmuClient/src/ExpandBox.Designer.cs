namespace LabXpertDmuClient
{
    partial class ExpandBox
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
            this.lblTextMan = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnEdit = new CommandMenuItem();
            this.btnExpand = new CommandMenuItem();
            this.SuspendLayout();
            // 
            // lblTextMan
            // 
            this.lblTextMan.BackColor = System.Drawing.Color.White;
            this.lblTextMan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTextMan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTextMan.Identifier = null;
            this.lblTextMan.Image = null;
            this.lblTextMan.Location = new System.Drawing.Point(3, 28);
            this.lblTextMan.Name = "lblTextMan";
            this.lblTextMan.PageRepeatPrint = false;
            this.lblTextMan.PrintId = null;
            this.lblTextMan.Size = new System.Drawing.Size(178, 180);
            this.lblTextMan.TabIndex = 1;
            this.lblTextMan.UseMnemonic = false;
            this.lblTextMan.Paint += new System.Windows.Forms.PaintEventHandler(this.OnLblTextManPaint);
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(37, 48, 64);
            this.lblTitle.Identifier = null;
            this.lblTitle.Image = null;
            this.lblTitle.Location = new System.Drawing.Point(5, 1);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.PageRepeatPrint = false;
            this.lblTitle.PrintId = null;
            this.lblTitle.Size = new System.Drawing.Size(107, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "标题";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.UseMnemonic = false;
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.AvaiableImg = Properties.Resources.GroupBox_Edit_Available;
            this.btnEdit.BackColor = System.Drawing.Color.Transparent;
            this.btnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnEdit.CheckedBackColor = System.Drawing.Color.FromArgb(57, 94, 133);
            this.btnEdit.CheckedForeColor = System.Drawing.Color.White;
            this.btnEdit.FloatBackColor = System.Drawing.Color.FromArgb(216, 230, 248);
            this.btnEdit.FloatImg = Properties.Resources.GroupBox_Edit_Float;
            this.btnEdit.FocusBackColor = System.Drawing.Color.FromArgb(152, 206, 148);
            this.btnEdit.FocusImg = Properties.Resources.GroupBox_Edit_Focus;
            this.btnEdit.ForeColor = System.Drawing.Color.White;
            this.btnEdit.Identifier = null;
            this.btnEdit.Image = Properties.Resources.GroupBox_Edit_Available;
            this.btnEdit.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.InvalidImg = Properties.Resources.GroupBox_Edit_Invalid;
            this.btnEdit.Location = new System.Drawing.Point(115, 2);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(0);
            this.btnEdit.MinWith = 0;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.PageRepeatPrint = false;
            this.btnEdit.PressBackColor = System.Drawing.Color.FromArgb(188, 200, 216);
            this.btnEdit.PressImg = Properties.Resources.GroupBox_Edit_Press;
            this.btnEdit.PrintId = null;
            this.btnEdit.Size = new System.Drawing.Size(26, 23);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnEdit.UseMnemonic = false;
            this.btnEdit.Click += new System.EventHandler(this.OnbtnEdit_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpand.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnExpand.AvaiableImg = Properties.Resources.ExpandBox_Available;
            this.btnExpand.BackColor = System.Drawing.Color.Transparent;
            this.btnExpand.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExpand.CheckedBackColor = System.Drawing.Color.FromArgb(57, 94, 133);
            this.btnExpand.CheckedForeColor = System.Drawing.Color.White;
            this.btnExpand.FloatBackColor = System.Drawing.Color.FromArgb(216, 230, 248);
            this.btnExpand.FloatImg = Properties.Resources.ExpandBox_Float;
            this.btnExpand.FocusBackColor = System.Drawing.Color.FromArgb(152, 206, 148);
            this.btnExpand.FocusImg = Properties.Resources.ExpandBox_Focus;
            this.btnExpand.ForeColor = System.Drawing.Color.White;
            this.btnExpand.Identifier = null;
            this.btnExpand.Image = Properties.Resources.ExpandBox_Available;
            this.btnExpand.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnExpand.InvalidImg = Properties.Resources.ExpandBox_Invalid;
            this.btnExpand.Location = new System.Drawing.Point(148, 2);
            this.btnExpand.Margin = new System.Windows.Forms.Padding(0);
            this.btnExpand.MinWith = 0;
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.PageRepeatPrint = false;
            this.btnExpand.PressBackColor = System.Drawing.Color.FromArgb(188, 200, 216);
            this.btnExpand.PressImg = Properties.Resources.ExpandBox_Press;
            this.btnExpand.PrintId = null;
            this.btnExpand.Size = new System.Drawing.Size(26, 23);
            this.btnExpand.TabIndex = 1;
            this.btnExpand.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnExpand.UseMnemonic = false;
            this.btnExpand.Click += new System.EventHandler(this.OnbtnExpand_Click);
            // 
            // ExpandBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnExpand);
            this.Controls.Add(this.lblTextMan);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExpandBox";
            this.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.Size = new System.Drawing.Size(184, 211);
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRLabel lblTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblTextMan;
        private CommandMenuItem btnExpand;
        private CommandMenuItem btnEdit;
    }
}

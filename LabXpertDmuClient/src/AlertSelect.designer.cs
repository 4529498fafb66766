using Quavito.Hematology.PublicControls;
namespace LabXpertDmuClient
{
    partial class AlertSelect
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
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertSelect));
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.mrGroupBoxW = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.mrGroupBoxR = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.mrGroupBoxP = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.mrGroupBoxCrp = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(704, 815);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(514, 815);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // mrGroupBoxW
            // 
            this.mrGroupBoxW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.mrGroupBoxW.BackColor = System.Drawing.Color.Transparent;
            this.mrGroupBoxW.Location = new System.Drawing.Point(21, 44);
            this.mrGroupBoxW.Name = "mrGroupBoxW";
            this.mrGroupBoxW.Size = new System.Drawing.Size(320, 758);
            this.mrGroupBoxW.TabIndex = 3;
            this.mrGroupBoxW.TabStop = false;
            // 
            // mrGroupBoxR
            // 
            this.mrGroupBoxR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.mrGroupBoxR.BackColor = System.Drawing.Color.Transparent;
            this.mrGroupBoxR.Location = new System.Drawing.Point(356, 44);
            this.mrGroupBoxR.Name = "mrGroupBoxR";
            this.mrGroupBoxR.Size = new System.Drawing.Size(310, 758);
            this.mrGroupBoxR.TabIndex = 4;
            this.mrGroupBoxR.TabStop = false;
            // 
            // mrGroupBoxP
            // 
            this.mrGroupBoxP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.mrGroupBoxP.BackColor = System.Drawing.Color.Transparent;
            this.mrGroupBoxP.Location = new System.Drawing.Point(681, 44);
            this.mrGroupBoxP.Name = "mrGroupBoxP";
            this.mrGroupBoxP.Size = new System.Drawing.Size(310, 758);
            this.mrGroupBoxP.TabIndex = 5;
            this.mrGroupBoxP.TabStop = false;
            // 
            // mrGroupBoxCrp
            // 
            this.mrGroupBoxCrp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.mrGroupBoxCrp.BackColor = System.Drawing.Color.Transparent;
            this.mrGroupBoxCrp.Location = new System.Drawing.Point(1003, 44);
            this.mrGroupBoxCrp.Name = "mrGroupBoxCrp";
            this.mrGroupBoxCrp.Size = new System.Drawing.Size(310, 758);
            this.mrGroupBoxCrp.TabIndex = 5;
            this.mrGroupBoxCrp.TabStop = false;
            // 
            // AlertSelect
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1332, 860);
            this.Controls.Add(this.mrGroupBoxCrp);
            this.Controls.Add(this.mrGroupBoxP);
            this.Controls.Add(this.mrGroupBoxR);
            this.Controls.Add(this.mrGroupBoxW);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;        
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1332, 860);
            this.MinimizeBox = false;
            this.Name = "AlertSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择报警";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.mrGroupBoxW, 0);
            this.Controls.SetChildIndex(this.mrGroupBoxR, 0);
            this.Controls.SetChildIndex(this.mrGroupBoxP, 0);
            this.Controls.SetChildIndex(this.mrGroupBoxCrp, 0);
            this.ResumeLayout(false);

        }

        #endregion
        private MRButton btnCancel;
        private MRButton btnOK;
        private MRGroupBox mrGroupBoxW;
        private MRGroupBox mrGroupBoxR;
        private MRGroupBox mrGroupBoxP;
        private MRGroupBox mrGroupBoxCrp;
    }
}

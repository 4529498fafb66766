using Quavito.Hematology.PublicControls;
using Quavito.Hematology.HostClient;
namespace Quavito.Hematology.HostClient
{
    partial class NextSampleEditor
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

            if (disposing && NormalFont != null)
            {
                NormalFont.Dispose();
            }

            if (disposing && BlodFont != null)
            {
                BlodFont.Dispose();
            }


            base.Dispose(disposing);
        }

        # region 控件初始化
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NextSampleEditor));
            this.lblNextSampleDesc = new Quavito.Hematology.PublicControls.MRLabel();
            this.mrFlowCaptionBar1 = new Quavito.Hematology.PublicControls.MRFlowCaptionBar();
            this.gpbxAnalyzeModel = new MRGroupBox();
            this.pnlAnalyzeModel = new System.Windows.Forms.Panel();
            this.btnSave = new Quavito.Hematology.HostClient.MRPlainButton();
            this.txtSampleNo = new Quavito.Hematology.PublicControls.MRTextBox();
            this.grpSampleNo = new MRGroupBox();
            this.chkManualEdit = new MRCheckBox();
            this.gpbxAnalyzeModel.SuspendLayout();
            this.grpSampleNo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNextSampleDesc
            // 
            this.lblNextSampleDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNextSampleDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblNextSampleDesc.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblNextSampleDesc.Identifier = null;
            this.lblNextSampleDesc.Image = null;
            this.lblNextSampleDesc.Location = new System.Drawing.Point(3, 3);
            this.lblNextSampleDesc.Name = "lblNextSampleDesc";
            this.lblNextSampleDesc.PageRepeatPrint = false;
            this.lblNextSampleDesc.PrintId = null;
            this.lblNextSampleDesc.Size = new System.Drawing.Size(235, 27);
            this.lblNextSampleDesc.TabIndex = 0;
            this.lblNextSampleDesc.Text = "修改设置下一样本";
            this.lblNextSampleDesc.UseMnemonic = false;
            // 
            // mrFlowCaptionBar1
            // 
            this.mrFlowCaptionBar1.FirstTabLeft = 191;
            this.mrFlowCaptionBar1.ItemSize = 100;
            this.mrFlowCaptionBar1.Location = new System.Drawing.Point(-25, 59);
            this.mrFlowCaptionBar1.LogoLeft = 18;
            this.mrFlowCaptionBar1.Name = "mrFlowCaptionBar1";
            this.mrFlowCaptionBar1.SelectedItem = -1;
            this.mrFlowCaptionBar1.Size = new System.Drawing.Size(400, 40);
            this.mrFlowCaptionBar1.TabIndex = 1;
            this.mrFlowCaptionBar1.Text = "mrFlowCaptionBar1";
            this.mrFlowCaptionBar1.ToolWidth = 480;
            // 
            // gpbxAnalyzeModel
            // 
            this.gpbxAnalyzeModel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbxAnalyzeModel.BackColor = System.Drawing.Color.Transparent;
            this.gpbxAnalyzeModel.Controls.Add(this.pnlAnalyzeModel);
            this.gpbxAnalyzeModel.Location = new System.Drawing.Point(3, 133);
            this.gpbxAnalyzeModel.Name = "gpbxAnalyzeModel";
            this.gpbxAnalyzeModel.Size = new System.Drawing.Size(348, 299);
            this.gpbxAnalyzeModel.TabIndex = 1;
            this.gpbxAnalyzeModel.TabStop = false;
            this.gpbxAnalyzeModel.Text = "模式选择";
            // 
            // pnlAnalyzeModel
            // 
            this.pnlAnalyzeModel.AutoScroll = true;
            this.pnlAnalyzeModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAnalyzeModel.Location = new System.Drawing.Point(3, 17);
            this.pnlAnalyzeModel.Name = "pnlAnalyzeModel";
            this.pnlAnalyzeModel.Size = new System.Drawing.Size(342, 279);
            this.pnlAnalyzeModel.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSave.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(99)))), ((int)(((byte)(179)))), ((int)(((byte)(219)))));
            this.btnSave.ConstHeight = 34;
            this.btnSave.DisplayWidth = 107;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.FloatColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(230)))), ((int)(((byte)(232)))));
            this.btnSave.FocusColor = System.Drawing.Color.FromArgb(((int)(((byte)(99)))), ((int)(((byte)(179)))), ((int)(((byte)(219)))));
            this.btnSave.Image = null;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.InvalidColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(230)))), ((int)(((byte)(232)))));
            this.btnSave.Location = new System.Drawing.Point(244, 20);
            this.btnSave.Name = "btnSave";
            this.btnSave.NormalColor = System.Drawing.Color.White;
            this.btnSave.ShowBorder = true;
            this.btnSave.Size = new System.Drawing.Size(107, 34);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "修改";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.OnbtnSave_Click);
            // 
            // txtSampleNo
            // 
            this.txtSampleNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.txtSampleNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSampleNo.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSampleNo.Identifier = null;
            this.txtSampleNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSampleNo.Location = new System.Drawing.Point(16, 29);
            this.txtSampleNo.MaxLength = 127;
            this.txtSampleNo.Name = "txtSampleNo";
            this.txtSampleNo.PageRepeatPrint = false;
            this.txtSampleNo.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSampleNo.PrintId = null;
            this.txtSampleNo.Size = new System.Drawing.Size(326, 33);
            this.txtSampleNo.TabIndex = 0;
            this.txtSampleNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSampleNo_KeyDown);
            // 
            // grpSampleNo
            // 
            this.grpSampleNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSampleNo.BackColor = System.Drawing.Color.Transparent;
            this.grpSampleNo.Controls.Add(this.txtSampleNo);
            this.grpSampleNo.Location = new System.Drawing.Point(3, 57);
            this.grpSampleNo.Name = "grpSampleNo";
            this.grpSampleNo.Size = new System.Drawing.Size(348, 69);
            this.grpSampleNo.TabIndex = 2;
            this.grpSampleNo.TabStop = false;
            this.grpSampleNo.Text = "#样本编号";
            // 
            // chkManualEdit
            // 
            this.chkManualEdit.AutoSize = true;
            this.chkManualEdit.BackColor = System.Drawing.Color.Transparent;
            this.chkManualEdit.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.chkManualEdit.Image = null;
            this.chkManualEdit.Location = new System.Drawing.Point(16, 28);
            this.chkManualEdit.Name = "chkManualEdit";
            this.chkManualEdit.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkManualEdit.Size = new System.Drawing.Size(86, 16);
            this.chkManualEdit.TabIndex = 3;
            this.chkManualEdit.Text = "#手动编辑";
            this.chkManualEdit.UseVisualStyleBackColor = false;
            this.chkManualEdit.CheckedChanged += new System.EventHandler(this.OnChkManualEditCheckedChanged);
            // 
            // NextSampleEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.chkManualEdit);
            this.Controls.Add(this.grpSampleNo);
            this.Controls.Add(this.gpbxAnalyzeModel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblNextSampleDesc);
            this.Name = "NextSampleEditor";
            this.Size = new System.Drawing.Size(354, 438);
            this.gpbxAnalyzeModel.ResumeLayout(false);
            this.grpSampleNo.ResumeLayout(false);
            this.grpSampleNo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        # endregion // 控件初始化

        private Quavito.Hematology.HostClient.MRPlainButton btnSave;
        private Quavito.Hematology.PublicControls.MRTextBox txtSampleNo;
        private MRLabel lblNextSampleDesc;
        private Quavito.Hematology.PublicControls.MRFlowCaptionBar mrFlowCaptionBar1;
        private MRGroupBox gpbxAnalyzeModel;
        private MRGroupBox grpSampleNo;
        private System.Windows.Forms.Panel pnlAnalyzeModel;
        private MRCheckBox chkManualEdit;
        private bool isEditSaving;
        }
}
